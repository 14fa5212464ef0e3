using System;
using System.Drawing;
using System.Windows.Forms;
using EvleVo.KMS.Clients.Business;
using EvleVo.KMS.Clients.Model;

namespace EvleVo.KMS.Clients.UI.Controls
{
    /// <summary>
    /// The search page of one online database (or one topic subscription) in the literature tab
    /// bar: it holds the searcher that runs the database's resolver.
    /// </summary>
    public class AlertAndSearchControl : UserControl, ILiteratureContent
    {
        public AlertAndSearchControl(OnlineDatabase database, OnlineDatabase searchDatabase, Resolvers resolver, int searchType,
            string keywords, string author, string title, string source, string year, Image logo, string caption, bool autoSearch)
        {
            Database = database;
            SearchType = searchType;
            SearcherItem = new Searcher(resolver);
            BackColor = SystemColors.Window;
            Controls.Add(new Label { Dock = DockStyle.Top, Height = 24, Text = caption ?? database.Name, Image = logo, ImageAlign = ContentAlignment.MiddleLeft, TextAlign = ContentAlignment.MiddleCenter });
        }

        public OnlineDatabase Database { get; private set; }

        public int SearchType { get; private set; }

        public Searcher SearcherItem { get; private set; }

        /// <summary>The page is known by its searcher's id.</summary>
        public Guid Uniqueidentifier
        {
            get { return SearcherItem.SearcherID; }
            set { }
        }
    }
}
