namespace EvleVo.KMS.Clients.DataAccess.Databases
{
    /// <summary>
    /// 更新行为
    /// </summary>
    public enum UpdateBehavior
    {
        ///<summary>
        /// 出现错误回滚
        /// </summary>
        Standard,
        /// <summary>
        /// 继续更新
        /// </summary>
        Continue,
        ///<summary>
        /// 返回异常
        /// </summary>
        Transactional
    }
}
