using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using EvleVo.KMS.Clients.Business;
using EvleVo.KMS.Clients.Model;
using RSSSource = EvleVo.KMS.Clients.Business.RSSSource;
using RSSSourceItem = EvleVo.KMS.Clients.Business.RSSSourceItem;
using RSSSourceType = EvleVo.KMS.Clients.Business.RSSSourceType;

namespace EvleVo.KMS.Clients.UI.Controls
{
    /// <summary>The items of one feed (or, as the collect view, the collected items of all feeds), newest first.</summary>
    public class RSSSourceItemsListView : ListView
    {
        private RSSSource source;
        private bool isCollectView;

        public RSSSourceItemsListView()
        {
            View = View.Details;
            FullRowSelect = true;
            Columns.Add("标题", 420);
            Columns.Add("作者", 120);
            Columns.Add("日期", 120);
            DoubleClick += delegate
            {
                if (SelectedItems.Count > 0 && SelectedItems[0].Tag is RSSSourceItem)
                {
                    RSSSourceItem item = (RSSSourceItem)SelectedItems[0].Tag;
                    item.Read();
                    SelectedItems[0].Font = Font;
                    ProcesssURL.ProcessURLStart(item.Link);
                }
            };
            ContextMenuStrip = new ContextMenuStrip();
            ContextMenuStrip.Items.Add("标为已读", null, delegate { ForSelected(item => item.Read()); });
            ContextMenuStrip.Items.Add("收藏", null, delegate { ForSelected(item => item.Favorite()); });
            ContextMenuStrip.Items.Add("取消收藏", null, delegate { ForSelected(item => item.UnFavorite()); });
        }

        private void ForSelected(Action<RSSSourceItem> action)
        {
            foreach (ListViewItem row in SelectedItems)
                action((RSSSourceItem)row.Tag);
            Bind();
        }

        public RSSSource RSSSource
        {
            get { return source; }
            set { source = value; Bind(); }
        }

        public bool IsCollectView
        {
            get { return isCollectView; }
            set { isCollectView = value; Bind(); }
        }

        private void Bind()
        {
            Items.Clear();
            List<RSSSourceItem> items = isCollectView ? RSSSourceItem.GetCollect()
                : source == null || source.ID == Guid.Empty ? new List<RSSSourceItem>() : source.GetItems();
            foreach (RSSSourceItem item in items)
            {
                ListViewItem row = new ListViewItem(new[] { item.Title, item.Author, item.DateCreate.ToString("yyyy-MM-dd") });
                row.Tag = item;
                if ((item.Status & EnumItemStatus.Readed) == 0)
                    row.Font = new Font(Font, FontStyle.Bold);
                Items.Add(row);
            }
        }
    }

    /// <summary>The page of one feed in the literature tab bar: its items and their count.</summary>
    public class RSSFullSourceItem : UserControl, ILiteratureContent
    {
        public RSSSourceItemsListView rssSourceItemsListView1 = new RSSSourceItemsListView { Dock = DockStyle.Fill };
        public Label lblCountShow = new Label { Dock = DockStyle.Top, Height = 22, TextAlign = ContentAlignment.MiddleLeft };

        public RSSFullSourceItem()
        {
            Controls.Add(rssSourceItemsListView1);
            Controls.Add(lblCountShow);
        }

        public Guid Uniqueidentifier { get; set; }
    }

    /// <summary>The page of the journal feeds: one link per feed category; a link lists the category's feeds.</summary>
    public class RssSourceTypeLink : UserControl, ILiteratureContent
    {
        private readonly FlowLayoutPanel links = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown, AutoScroll = true, Padding = new Padding(20) };

        public RssSourceTypeLink(bool showAll)
        {
            BackColor = SystemColors.Window;
            Controls.Add(links);
            RSSSourceType root = new RSSSourceType(Guid.Empty, "Rss订阅");
            foreach (RSSSourceType type in root.getAllSouceTypeByParentID())
            {
                links.Controls.Add(new Label { Text = type.Name, AutoSize = true, Font = new Font(Font, FontStyle.Bold) });
                foreach (RSSSource source in type.GetSouces())
                {
                    string url = source.SourceUrl;
                    LinkLabel link = new LinkLabel { Text = source.SourceName, AutoSize = true };
                    link.LinkClicked += delegate { ProcesssURL.ProcessURLStart(url); };
                    links.Controls.Add(link);
                }
            }
        }

        public Guid Uniqueidentifier { get; set; }
    }
}
