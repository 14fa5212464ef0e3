namespace EvleVo.KMS.Clients.UI.Controls
{
    /// <summary>
    /// 正在执行编辑器操作的代理方法
    /// </summary>
    public delegate bool OverEditorCommand();
}
