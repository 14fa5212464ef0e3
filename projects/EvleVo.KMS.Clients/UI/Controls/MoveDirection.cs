namespace EvleVo.KMS.Clients.UI.Controls
{
    /// <summary>
    /// 移动方向
    /// </summary>
    public enum MoveDirection
    {
        /// <summary>
        /// 向上
        /// </summary>
        Up = 0,

        /// <summary>
        /// 向下
        /// </summary>
        Dowm = 1
    }
}
