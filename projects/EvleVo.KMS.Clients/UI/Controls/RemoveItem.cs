/*
 * Callback signature that passes the Bibliography to remove.
 */
using EvleVo.KMS.Clients.Model;

namespace EvleVo.KMS.Clients.UI.Controls
{
    public delegate void RemoveItem(Bibliography bibliograpy);
}
