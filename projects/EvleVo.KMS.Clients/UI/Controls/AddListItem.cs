/*
 * Callback signature for adding one Bibliography to a list.
 */
using EvleVo.KMS.Clients.Model;

namespace EvleVo.KMS.Clients.UI.Controls
{
    public delegate void AddListItem(Bibliography clientsBib);
}
