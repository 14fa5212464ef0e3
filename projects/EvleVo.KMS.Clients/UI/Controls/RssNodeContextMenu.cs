/*
 * Context menu for an RSS type tree node. It keeps the node given to its constructor and exposes
 * it read-only through TypeNode, so the menu's handlers can act on that node.
 */
using System.Windows.Forms;
using EvleVo.Proofread.Server.Common.Model;
using EvleVo.KMS.Clients.Resources;
using Ixririo.EvleVo.Tool;

namespace EvleVo.KMS.Clients.UI.Controls
{
    public partial class RssNodeContextMenu : ContextMenuStrip
    {
        private RssTypeTreeNode typeNode;

        public RssTypeTreeNode TypeNode
        {
            get { return typeNode; }
        }

        public RssNodeContextMenu(RssTypeTreeNode typeNode)
        {
            this.typeNode = typeNode;
            InitializeComponent();
        }
    }
}
