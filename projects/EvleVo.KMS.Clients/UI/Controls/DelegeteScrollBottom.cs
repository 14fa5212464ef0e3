/*
 * Callback signature with no parameters and no result, for scrolling to the bottom.
 */
namespace EvleVo.KMS.Clients.UI.Controls
{
    public delegate void DelegeteScrollBottom();
}
