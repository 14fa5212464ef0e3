/*
 * Callback signature that passes the RSS source list view together with its selected items.
 */
using System.Collections.Generic;
using EvleVo.KMS.Clients.Business;

namespace EvleVo.KMS.Clients.UI.Controls
{
    public delegate void SelectRSSSourceItemChangeHandle(RSSSourceItemsListView sender, List<RSSSourceItem> items);
}
