namespace EvleVo.KMS.Clients.UI.Controls
{
    /// <summary>
    /// 改变List
    /// </summary>
    public delegate void ListRemoveChangeHandle<S, T>(S souces, T Item);
}
