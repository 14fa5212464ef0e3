namespace EvleVo.KMS.Clients.Model
{
    /// <summary>
    /// Already is 0, so a default value reads as already read.
    /// </summary>
    public enum ReadState 
    {
        /// <summary>
        /// 已读
        /// </summary>
        Already,
        /// <summary>
        /// 未读
        /// </summary>
        Notread
    }
}
