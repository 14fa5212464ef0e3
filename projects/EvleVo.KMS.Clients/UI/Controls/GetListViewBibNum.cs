/*
 * Callback signature that returns an integer count of bibliographies in a list view.
 */
namespace EvleVo.KMS.Clients.UI.Controls
{
    public delegate int GetListViewBibNum();
}
