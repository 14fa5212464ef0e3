/*
 * Callback signature that passes the Bibliography now selected as current.
 */
using EvleVo.KMS.Clients.Model;

namespace EvleVo.KMS.Clients.UI.Controls
{
    public delegate void SelectedCurrentBib(Bibliography currentBib);
}
