namespace EvleVo.KMS.Clients.Model
{
    /// <summary>
    /// AutoDownLoad is 0 and is the default.
    /// </summary>
    public enum PriorityType
    {
        /// <summary>
        /// 自动下载
        /// </summary>
        AutoDownLoad,
        /// <summary>
        /// 手动下载
        /// </summary>
        ManualDownLoad
    }
}
