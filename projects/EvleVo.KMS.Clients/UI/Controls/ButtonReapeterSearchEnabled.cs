/*
 * Callback signature that passes one flag setting a search button's enabled state.
 */
namespace EvleVo.KMS.Clients.UI.Controls
{
    public delegate void ButtonReapeterSearchEnabled(bool isEnabled);
}
