namespace EvleVo.KMS.Clients.UI.Controls
{
    /// <summary>
    /// 正在执行编辑器操作的代理方法
    /// </summary>
    /// <returns>返回正在编辑的命令字符串</returns>
    public delegate string OverEditorCommandHandle();
}
