using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace EvleVo.KMS.Clients.UI.Controls
{
    /// <summary>A tab bar whose tabs carry pages: the page of the selected tab is shown in PageHost, the home tab shows HomePage.</summary>
    public class PagedTabBar : TabBar
    {
        protected readonly Dictionary<Guid, ScrollBarItem> items = new Dictionary<Guid, ScrollBarItem>();

        /// <summary>Full texts open as tabs of the home tab bar only: the handler the TabBar joins is taken off again.</summary>
        public PagedTabBar()
        {
            EvleVoApplication.Application.AddView -= (AddViewHandle)Delegate.CreateDelegate(typeof(AddViewHandle), this, typeof(TabBar).GetMethod("Application_AddView", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic));
        }

        /// <summary>The panel the pages are shown in; set by the main window.</summary>
        public Panel PageHost { get; set; }

        /// <summary>The page of the home tab.</summary>
        public Control HomePage { get; set; }

        /// <summary>Opens a page as a tab with the given title and shows it.</summary>
        protected ScrollBarItem AddPage(Guid id, string title, Control page, ViewType barType)
        {
            ScrollBarItem item = new ScrollBarItem();
            item.Text = title;
            item.BarType = barType;
            item.IsClo = 1;
            item.LiteratureControlId = id;
            item.LiteratureFetchTab = page;
            items[id] = item;
            AddTabBar(item);
            ShowPage(item);
            return item;
        }

        /// <summary>Shows the page of the tab (the home page for the home tab).</summary>
        public void ShowPage(ScrollBarItem item)
        {
            Control page = item.BarType == ViewType.HomeView ? HomePage : item.LiteratureFetchTab;
            if (PageHost == null || page == null || PageHost.Controls.Contains(page))
                return;
            PageHost.Controls.Clear();
            page.Dock = DockStyle.Fill;
            PageHost.Controls.Add(page);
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

    /// <summary>The tab bar of the literature-gain area: one tab per open search or subscription page.</summary>
    public class LiteratureFetchTabBar : PagedTabBar
    {
        /// <summary>Opens a page as a tab with the given title.</summary>
        public void AddTabBar(string title, Control page)
        {
            Guid id = page is ILiteratureContent ? ((ILiteratureContent)page).Uniqueidentifier : Guid.NewGuid();
            AddPage(id, title, page, ViewType.LiteratureGain);
        }
    }

    /// <summary>The tab bar of the knowledge card area: one tab per opened card.</summary>
    public class KnowledgeTabBar : PagedTabBar
    {
        /// <summary>Opens the card's page as a tab named after the card.</summary>
        public void AddTabBar(EvleVo.KMS.Clients.Model.KnowledgeCard card, Control page)
        {
            AddPage(card.CardId, card.CardName, page, ViewType.KnowledgeCard).KnowledgeCard = card;
        }
    }
}
