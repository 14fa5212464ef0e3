using System.Windows.Forms;
using EvleVo.KMS.Clients.Business;

namespace EvleVo.KMS.Clients.UI.Controls
{
    /// <summary>A feed in the RSS tree: its name, followed by the number of unread items in brackets.</summary>
    public class RssSourceTreeNode : TreeNode
    {
        public RssSourceTreeNode(RSSSource rssSource)
        {
            RssSource = rssSource;
            Tag = rssSource;
            Name = "RSSSource";
            ContextMenuStrip = new SourceNodeContextMenu(this);
            Bind();
        }

        public RSSSource RssSource { get; private set; }

        /// <summary>Shows the feed's name and its current unread count again.</summary>
        public void Bind()
        {
            Text = RssSource.Unread > 0 ? RssSource.SourceName + "(" + RssSource.Unread + ")" : RssSource.SourceName;
        }
    }
}
