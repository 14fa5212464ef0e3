/*
 * Runs a keyword search against one online database and lets the user save chosen hits as
 * references. The constructor builds the page, wraps the resolver in a Searcher and subscribes to
 * its data and notify events. Those events arrive on the searcher's threads and are passed to the
 * UI thread with BeginInvoke. Search clears the list and starts the searcher. AddHits fills rows
 * whose Tag holds the model reference. SaveHits converts checked rows and stores them in the
 * folder selected in the tree.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using EvleVo.KMS.Clients.Business;
using EvleVo.KMS.Clients.Model;
using EvleVo.Proofread.Server.Common.Model;
using Bibliography = EvleVo.KMS.Clients.Model.Bibliography;
using Folder = Ixririo.EvleVo.Model.Folder;

namespace EvleVo.KMS.Clients.UI.Controls
{
    /// <summary>
    /// The search page of one online database (or one topic subscription) in the literature tab
    /// bar: it holds the searcher that runs the database's resolver, a keyword box, the hits the
    /// searcher fills in, and saves the checked hits as references.
    /// </summary>
    public class AlertAndSearchControl : UserControl, ILiteratureContent
    {
        private readonly TextBox txtKeywords = new TextBox();
        /// <summary>
        /// Check boxes let the user pick which hits to save. Each row's Tag carries the model
        /// reference it was built from.
        /// </summary>
        private readonly ListView hits = new ListView { Dock = DockStyle.Fill, View = View.Details, CheckBoxes = true, FullRowSelect = true };
        private readonly Label lblMessage = new Label { Dock = DockStyle.Bottom, Height = 22 };

        public AlertAndSearchControl(OnlineDatabase database, OnlineDatabase searchDatabase, Resolvers resolver, int searchType,
            string keywords, string author, string title, string source, string year, Image logo, string caption, bool autoSearch)
        {
            Database = database;
            SearchType = searchType;
            SearcherItem = new Searcher(resolver);
            BackColor = SystemColors.Window;
            // The title column is 360 pixels wide and the other three columns are 150.
            foreach (string column in new[] { "标题", "作者", "来源", "年" })
                hits.Columns.Add(column, column == "标题" ? 360 : 150);
            Panel bar = new Panel { Dock = DockStyle.Top, Height = 30 };
            txtKeywords.SetBounds(5, 4, 300, 23);
            txtKeywords.Text = keywords;
            Button search = new Button { Text = "检索" };
            search.SetBounds(310, 3, 75, 25);
            search.Click += delegate { Search(); };
            Button save = new Button { Text = "保存为题录" };
            save.SetBounds(390, 3, 100, 25);
            save.Click += delegate { SaveHits(); };
            bar.Controls.AddRange(new Control[] { txtKeywords, search, save });
            // Docking is laid out from the last added control back to the first. The caption added
            // last sits at the very top, the keyword bar sits below it, the message sits at the
            // bottom, and the list added first fills what remains.
            Controls.Add(hits);
            Controls.Add(lblMessage);
            Controls.Add(bar);
            Controls.Add(new Label { Dock = DockStyle.Top, Height = 24, Text = caption ?? database.Name, Image = logo, ImageAlign = ContentAlignment.MiddleLeft, TextAlign = ContentAlignment.MiddleCenter });
            // The searcher reports from its own threads; the handle lets them hand over to this one.
            CreateHandle();
            // The change type is ignored; every reported batch of items is appended to the list on
            // the UI thread.
            SearcherItem.SearcherDataChangeEvent += (sender, changeType, items) => BeginInvoke((MethodInvoker)delegate { AddHits(items); });
            SearcherItem.SearcherNotifyEvent += sender =>
            {
                // Error codes are checked before the processing status. When none applies, message
                // stays null and the label shows the hit count, read on the UI thread.
                string message = sender.SearcherErrorCode == EnumSearcherErrorCode.NoRecode ? "没有检索到结果。"
                    : sender.SearcherErrorCode == EnumSearcherErrorCode.ResolverError ? "该数据库没有可用的解析器。"
                    : sender.SearcherErrorCode == EnumSearcherErrorCode.AccessDenied ? "无权访问该数据库。"
                    : sender.SearcherErrorCode == EnumSearcherErrorCode.NetwordTimeout ? "请求超时。"
                    : sender.SearcherStatus == EnumSearcherStatus.Processing ? "正在检索…" : null;
                BeginInvoke((MethodInvoker)delegate { lblMessage.Text = message ?? "共" + hits.Items.Count + "条"; });
            };
            // The search runs only after both handlers are attached, so the first results and
            // status already reach the page.
            if (autoSearch)
                Search();
        }

        public OnlineDatabase Database { get; private set; }

        public int SearchType { get; private set; }

        public Searcher SearcherItem { get; private set; }

        /// <summary>The page is known by its searcher's id.</summary>
        public Guid Uniqueidentifier
        {
            // The id comes from the searcher, and the setter discards any value.
            get { return SearcherItem.SearcherID; }
            set { }
        }

        private void Search()
        {
            // Blank or whitespace keywords only show a prompt. The earlier hits stay in the list.
            if (txtKeywords.Text.Trim().Length == 0)
            {
                lblMessage.Text = "请输入关键词。";
                return;
            }
            // The list is cleared before the search starts, because new hits arrive later through
            // AddHits.
            hits.Items.Clear();
            SearcherItem.SimpleSearch(txtKeywords.Text.Trim());
        }

        private void AddHits(List<NFSearchResult> items)
        {
            foreach (NFSearchResult item in items)
            {
                // A hit without a parsed reference gets a new one with a fresh id, built from its
                // title and link.
                Ixririo.EvleVo.Model.Bibliography b = item.Bibligraphy ?? new Ixririo.EvleVo.Model.Bibliography { BibliographyId = Guid.NewGuid(), Title = item.Title, Url = item.Uri };
                List<string> authors = new List<string>();
                foreach (Ixririo.EvleVo.Model.Author author in b.Authors ?? new Ixririo.EvleVo.Model.Author[0])
                    authors.Add(author.FullName);
                // A year of 0 is shown as an empty cell.
                hits.Items.Add(new ListViewItem(new[] { b.Title, string.Join("; ", authors.ToArray()), b.Media, b.Year == 0 ? "" : b.Year.ToString() }) { Tag = b });
            }
            lblMessage.Text = "共" + hits.Items.Count + "条";
        }

        /// <summary>Saves the checked hits as references into the folder chosen in the tree.</summary>
        private void SaveHits()
        {
            if (hits.CheckedItems.Count == 0)
            {
                lblMessage.Text = "请勾选要保存的题录。";
                return;
            }
            // When the tree selection is not a Folder, a new empty Folder is passed instead.
            Folder folder = EvleVoApplication.Application.SelectedCurrentNode as Folder ?? new Folder();
            int count = 0;
            // The checked rows are copied first, because removing a row changes CheckedItems while
            // the loop walks it.
            foreach (ListViewItem row in new List<ListViewItem>(System.Linq.Enumerable.Cast<ListViewItem>(hits.CheckedItems)))
            {
                Bibliography bibliography = ModelConvertor.ConvertBibliography((Ixririo.EvleVo.Model.Bibliography)row.Tag);
                bibliography.Version = 1;
                BuinessSpace.BLLBibliography.Create(bibliography, folder);
                hits.Items.Remove(row);
                count++;
            }
            lblMessage.Text = "已保存" + count + "条题录。";
        }
    }
}
