/*
 * Shows an RSS source type as a tree node that builds its own subtree: the constructor stores the
 * type and options, optionally attaches a TypeNodeContextMenu, then calls BindSubNode, which adds
 * one RssTypeTreeNode per child type (recursing down the whole type hierarchy) and, when
 * ShowRSSSource is set, one RssSourceTreeNode per source of the type.
 */
using System.Windows.Forms;
using EvleVo.KMS.Clients.Business;

///RSS资源树

namespace EvleVo.KMS.Clients.UI.Controls
{
    /// <summary>
    /// RSS源类型树
    /// </summary>
    public class RssTypeTreeNode : TreeNode
    {

        private bool _ShowRSSSource;

        public bool ShowRSSSource
        {
            get { return _ShowRSSSource; }
            set { _ShowRSSSource = value; }
        }

        private bool _UseContextMenu;

        public bool UseContextMenu
        {
            get { return _UseContextMenu; }
            set { _UseContextMenu = value; }
        }

        private TypeNodeContextMenu contextMenu;

        private RSSSourceType _rssType;

        public RSSSourceType RssType
        {
            get { return _rssType; }
            set { _rssType = value; }
        }

        public RssTypeTreeNode(RSSSourceType type)
            : this(type, false, true)
        {

        }

        public RssTypeTreeNode(RSSSourceType type, bool ShowRSSSource)
            : this(type, ShowRSSSource, true)
        {
        }

        /// <summary>
        /// The fields must be assigned before BindSubNode runs, since it reads _rssType and
        /// ShowRSSSource; Tag holds the same type object as RssType.
        /// </summary>
        public RssTypeTreeNode(RSSSourceType type, bool ShowRSSSource, bool UseContextMenu)
        {
            _UseContextMenu = UseContextMenu;
            _rssType = type;
            this.ShowRSSSource = ShowRSSSource;
            this.Name = "RSSSourceType";
            this.Tag = type;
            if (UseContextMenu)
            {
                contextMenu = new TypeNodeContextMenu(this);
                this.ContextMenuStrip = contextMenu;
            }
            this.ToolTipText = "双击展开/收缩";
            BindSubNode();
        }
        
        public void BindSubNode()
        {
            // Clearing first lets BindSubNode be called again to rebuild the children without
            // duplicating them.
            this.Nodes.Clear();
            TreeNode typeNode;
            foreach(RSSSourceType type in _rssType.getAllSouceTypeByParentID())
            {
                // Children inherit ShowRSSSource but always get a context menu, because this
                // overload passes UseContextMenu as true whatever this node's setting is.
                typeNode = new RssTypeTreeNode(type, ShowRSSSource);
                this.Nodes.Add(typeNode);
            }
            
            if (ShowRSSSource)
            {
                TreeNode sourceNode;
                foreach (RSSSource source in _rssType.GetSouces())
                {
                    sourceNode = new RssSourceTreeNode(source);
                    this.Nodes.Add(sourceNode);
                }
            }
            this.Text = _rssType.Name;
        }
    }
   
}
