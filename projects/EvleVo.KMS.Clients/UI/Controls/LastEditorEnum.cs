namespace EvleVo.KMS.Clients.UI.Controls
{
    /// <summary>
    /// 编辑类型
    /// </summary>
    public enum LastEditorEnum
    {
        /// <summary>
        /// 文本框编辑
        /// </summary>
        Textbox = 0,

        /// <summary>
        /// 表单编辑
        /// </summary>
        Form = 1,

        /// <summary>
        /// 未设置
        /// </summary>
        None = 2
    }
}
