using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace EvleVo.KMS.Clients.UI.Controls
{
    /// <summary>The tab bar of the literature-gain area: one tab per open search or subscription page.</summary>
    public class LiteratureFetchTabBar : TabBar
    {
        private readonly Dictionary<Guid, ScrollBarItem> items = new Dictionary<Guid, ScrollBarItem>();

        /// <summary>Opens a page as a tab with the given title.</summary>
        public void AddTabBar(string title, Control page)
        {
            Guid id = page is ILiteratureContent ? ((ILiteratureContent)page).Uniqueidentifier : Guid.NewGuid();
            ScrollBarItem item = new ScrollBarItem();
            item.Text = title;
            item.BarType = ViewType.LiteratureGain;
            item.IsClo = 1;
            item.LiteratureControlId = id;
            item.LiteratureFetchTab = page;
            items[id] = item;
            AddTabBar(item);
        }

        /// <summary>Gives the tab of the page with this id its logo.</summary>
        public void SetBarLogo(Guid id, Image logo)
        {
            ScrollBarItem item;
            if (items.TryGetValue(id, out item))
            {
                item.IcoBackImg = logo;
                item.IcoMouseDown = logo;
                item.IcoMoveUpImg = logo;
                item.IcoMouseSelect = logo;
                Refresh();
            }
        }
    }

    /// <summary>The tab bar of the knowledge card area.</summary>
    public class KnowledgeTabBar : TabBar
    {
    }
}
