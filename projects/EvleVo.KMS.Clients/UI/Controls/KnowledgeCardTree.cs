using System;
using System.Collections.Generic;
using System.Windows.Forms;
using EvleVo.KMS.Clients.Model;

namespace EvleVo.KMS.Clients.UI.Controls
{
    /// <summary>The knowledge card tree: card folders with their cards.</summary>
    public class KnowledgeCardTree : TreeView
    {
        private bool loaded;

        public KnowledgeCardTree()
        {
            HideSelection = false;
            EvleVoApplication.Application.CurrentTreeTabChange += delegate(TreeTab old, TreeTab tab)
            {
                if (tab == TreeTab.KnowledgeCard && !loaded)
                    LoadTree();
            };
        }

        /// <summary>The root "知识卡片" with the card folders under it and each folder's cards (cards of no folder under the root).</summary>
        public void LoadTree()
        {
            loaded = true;
            BeginUpdate();
            Nodes.Clear();
            TreeNode root = Nodes.Add(Guid.Empty.ToString(), "知识卡片");
            root.Tag = KnowledgeCardFolderIndexEnum.KnowledgeCard;
            List<KnowledgeCardFolder> folders = BuinessSpace.BLLKnowledgeCardFolder.GetKnowledgeCaredFolders();
            AddFolders(root, Guid.Empty, folders);
            foreach (KnowledgeCard card in BuinessSpace.BLLKnowledgeCard.GetKnowledgeCardsByNoDel())
            {
                TreeNode parent = FindNode(Nodes, card.FolderId) ?? root;
                parent.Nodes.Add(card.CardId.ToString(), card.CardName).Tag = card;
            }
            root.Expand();
            EndUpdate();
            SelectedNode = root;
        }

        private void AddFolders(TreeNode parent, Guid parentId, List<KnowledgeCardFolder> folders)
        {
            foreach (KnowledgeCardFolder folder in folders)
            {
                if (folder.ParentId != parentId || folder.FolderId == Guid.Empty || folder.IsDeleted != 0)
                    continue;
                TreeNode node = parent.Nodes.Add(folder.FolderId.ToString(), folder.FolderName);
                node.Tag = folder;
                AddFolders(node, folder.FolderId, folders);
            }
        }

        /// <summary>A card opens in its own tab; a folder lists its cards on the home tab.</summary>
        protected override void OnAfterSelect(TreeViewEventArgs e)
        {
            base.OnAfterSelect(e);
            EvleVoApplication.Application.SelectedCardNode = e.Node.Tag;
            KnowledgeCard card = e.Node.Tag as KnowledgeCard;
            if (card != null)
                KnowledgeCardPages.Open(card, e.Node);
            else
                KnowledgeCardPages.List(e.Node);
        }

        /// <summary>A folder renamed in the tree is saved under its new name; an empty or taken name is refused.</summary>
        protected override void OnAfterLabelEdit(NodeLabelEditEventArgs e)
        {
            base.OnAfterLabelEdit(e);
            LabelEdit = false;
            KnowledgeCardFolder folder = e.Node.Tag as KnowledgeCardFolder;
            if (folder == null || e.Label == null)
                return;
            string old = folder.FolderName;
            folder.FolderName = e.Label.Trim();
            try
            {
                BuinessSpace.BLLKnowledgeCardFolder.UpdateFolder(folder);
            }
            catch (Exception ex)
            {
                folder.FolderName = old;
                e.CancelEdit = true;
                MessageBox.Show(ex.Message, "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        /// <summary>The node of the folder (or root) new cards and folders go into.</summary>
        public TreeNode SelectedFolderNode
        {
            get
            {
                TreeNode node = SelectedNode;
                if (node != null && node.Tag is KnowledgeCard)
                    node = node.Parent;
                return node ?? (Nodes.Count > 0 ? Nodes[0] : null);
            }
        }

        /// <summary>The path of the selected folder, its names joined by '\'.</summary>
        public string SelectedFolderPath
        {
            get { return SelectedNode == null ? string.Empty : SelectedNode.FullPath; }
        }

        /// <summary>The node of the folder (Guid.Empty: the root), or null.</summary>
        public TreeNode GetTreeNodeByFolder(KnowledgeCardFolder folder)
        {
            return FindNode(Nodes, folder.FolderId);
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
