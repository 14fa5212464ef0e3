using System;
using System.Windows.Forms;
using EvleVo.KMS.Clients.Model;

namespace EvleVo.KMS.Clients.UI.Controls
{
    /// <summary>The knowledge card tree: card folders with their cards.</summary>
    public class KnowledgeCardTree : TreeView
    {
        /// <summary>The path of the selected folder, its names joined by '\'.</summary>
        public string SelectedFolderPath
        {
            get { return SelectedNode == null ? string.Empty : SelectedNode.FullPath; }
        }

        private TreeNode FindNode(TreeNodeCollection nodes, Guid id)
        {
            TreeNode[] found = nodes.Find(id.ToString(), true);
            return found.Length > 0 ? found[0] : null;
        }

        /// <summary>Shows a folder the sync brought: added, renamed or, when deleted, removed.</summary>
        public void SynchronizeFolder(KnowledgeCardFolder folder)
        {
            Invoke((MethodInvoker)delegate
            {
                TreeNode node = FindNode(Nodes, folder.FolderId);
                if (folder.IsDeleted != 0)
                {
                    if (node != null)
                        node.Remove();
                    return;
                }
                if (node == null)
                {
                    TreeNode parent = FindNode(Nodes, folder.ParentId);
                    node = (parent == null ? Nodes : parent.Nodes).Add(folder.FolderId.ToString(), folder.FolderName);
                }
                node.Text = folder.FolderName;
                node.Tag = folder;
            });
        }

        /// <summary>Shows a card the sync brought in its folder, or removes it when deleted.</summary>
        public void SynchronizeCardFile(KnowledgeCard card)
        {
            Invoke((MethodInvoker)delegate
            {
                TreeNode node = FindNode(Nodes, card.CardId);
                if (card.IsDeleted != 0)
                {
                    if (node != null)
                        node.Remove();
                    return;
                }
                if (node == null)
                {
                    TreeNode parent = FindNode(Nodes, card.FolderId);
                    node = (parent == null ? Nodes : parent.Nodes).Add(card.CardId.ToString(), card.CardName);
                }
                node.Text = card.CardName;
                node.Tag = card;
            });
        }
    }
}
