namespace EvleVo.KMS.Clients.UI.Controls
{
    /// <summary>
    /// 首次加载文档信息
    /// </summary>
    public enum MethodAfsterFirstLoad
    {
        /// <summary>
        /// 读取样式
        /// </summary>
        LoadExample,

        /// <summary>
        /// 加载布局
        /// </summary>
        LoadLayout,

        /// <summary>
        /// 未设置
        /// </summary>
        NoSet
    }
}
