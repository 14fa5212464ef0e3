namespace EvleVo.KMS.Clients.UI.Controls
{
    /// <summary>
    /// 改变List
    /// </summary>
    public delegate void ListAddChangeHandle<S, T>(S souces, T Item);
}
