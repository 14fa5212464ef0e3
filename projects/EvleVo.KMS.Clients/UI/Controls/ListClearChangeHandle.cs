/*
 * Generic clear notification that takes only the source, of type S.
 */
namespace EvleVo.KMS.Clients.UI.Controls
{
    public delegate void ListClearChangeHandle<S, T>(S souces);
}
