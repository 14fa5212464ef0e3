namespace EvleVo.KMS.Clients.Model
{
    /// <summary>
    /// NotStart is 2, not 0. A default value reads as Doing.
    /// </summary>
    public enum ProofReadState
    {
        /// <summary>
        /// 正在校对中
        /// </summary>
        Doing = 0,
        /// <summary>
        /// 已提交
        /// </summary>
        Finish = 1,
        /// <summary>
        /// 还未更新
        /// </summary>
        NotStart = 2,
        /// <summary>
        /// 已撤回
        /// </summary>
        Error = 3,
        /// <summary>
        /// 已校审
        /// </summary>
        PassOff = 4,
        /// <summary>
        /// 正在校审中
        /// </summary>
        PassOffing = 5
    }
}
