namespace EvleVo.KMS.Clients.UI.Controls
{
    /// <summary>
    /// Reading state. NotSet = 0 is the default of an unassigned field.
    /// </summary>
    public enum ShowState
    {
        /// <summary>
        /// 未设置
        /// </summary>
        NotSet = 0,

        /// <summary>
        /// 未读
        /// </summary>
        NotRead = 1,

        /// <summary>
        /// 在读
        /// </summary>
        Doing = 2,

        /// <summary>
        /// 已读
        /// </summary>
        Record = 3
    }
}
