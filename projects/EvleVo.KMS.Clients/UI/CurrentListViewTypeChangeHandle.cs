/*
 * Callback signature that passes the new ListViewType plus any number of extra arguments.
 */
using EvleVo.KMS.Clients.Model;

namespace EvleVo.KMS.Clients.UI
{
    public delegate void CurrentListViewTypeChangeHandle(ListViewType newlistView, params object[] objs);
}
