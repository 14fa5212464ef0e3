/*
 * Callback signature with no parameters and no result, raised when a selected index changes.
 */
namespace EvleVo.KMS.Clients.UI.Controls
{
    public delegate void SelectedIndexChanged();
}
