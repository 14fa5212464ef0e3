namespace EvleVo.Proofread.Server.Common.Model
{
    /// <summary>
    /// Stored as int with Append at 0, so an unset field means Append.
    /// </summary>
    public enum OperationMode : int
    {
        /// <summary>
        /// 追加模式，就是把本次会话需要添加的参数追加到后面，而不清除以前的参数
        /// </summary>
        Append = 0,

        /// <summary>
        /// 修改参数，就是在添加参数之前清空可见参数表
        /// </summary>
        Modify = 1
    }
}
