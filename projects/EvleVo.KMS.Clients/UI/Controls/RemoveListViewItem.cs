/*
 * Callback signature for removing list view items, where the flag selects all of them.
 */
using EvleVo.KMS.Clients.Model;

namespace EvleVo.KMS.Clients.UI.Controls
{
    public delegate void RemoveListViewItem(bool isAll);
}
