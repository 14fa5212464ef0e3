namespace EvleVo.KMS.Clients.Model
{
    /// <summary>
    /// Values are implicit. Add is 0.
    /// </summary>
    public enum EnumDataChangeType
    {
        /// <summary>
        /// 插入
        /// </summary>
        Add,
        /// <summary>
        /// 变更
        /// </summary>
        Change
    }
}
