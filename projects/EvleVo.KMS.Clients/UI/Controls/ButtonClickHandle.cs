/*
 * Callback signature that receives the index of a clicked button.
 */
namespace EvleVo.KMS.Clients.UI.Controls
{
    public delegate void ButtonClickHandle(int index);
}
