using System;
using System.Collections.Generic;
using System.Windows.Forms;
using EvleVo.KMS.Clients.Model;

namespace EvleVo.KMS.Clients.UI.Controls
{
    /// <summary>
    /// A second knowledge card tree, apart from the main window's, to choose a card folder (MoveTo) or a card
    /// (BencomeEbookMainPageSelect) in: the folders with their subfolders, and with cards when asked.
    /// </summary>
    public class KnowledgeCardTree2 : TreeView
    {
        /// <summary>The folder id of the "未分类" node (the cards of no folder); callers take it as Guid.Empty.</summary>
        public static readonly Guid NoSetGuid = new Guid("6f1c2a4e-0000-4000-8000-000000000001");

        public KnowledgeCardTree2()
        {
            HideSelection = false;
        }

        /// <summary>
        /// With no folder: the root "知识卡片" with every folder and "未分类"; else that folder with its subfolders
        /// (the uncategorized one has none). With cards, each folder's cards stand under it.
        /// </summary>
        public void LoadTree(KnowledgeCardFolder top, bool cards)
        {
            BeginUpdate();
            Nodes.Clear();
            List<KnowledgeCardFolder> folders = BuinessSpace.BLLKnowledgeCardFolder.GetKnowledgeCaredFolders();
            if (top == null)
            {
                TreeNode root = Nodes.Add("知识卡片");
                Add(root, Guid.Empty, folders, false);
                root.Nodes.Add("未分类").Tag = new KnowledgeCardFolder { FolderId = NoSetGuid, FolderName = "未分类" };
                root.Expand();
            }
            else
            {
                TreeNode node = Nodes.Add(top.FolderName);
                node.Tag = top;
                Add(node, top.FolderId, top.FolderId == Guid.Empty ? new List<KnowledgeCardFolder>() : folders, cards);
                node.ExpandAll();
            }
            EndUpdate();
        }

        /// <summary>The nodes and all their descendants, in tree order.</summary>
        public IEnumerable<TreeNode> AllNodes(TreeNodeCollection nodes)
        {
            foreach (TreeNode node in nodes)
            {
                yield return node;
                foreach (TreeNode child in AllNodes(node.Nodes))
                    yield return child;
            }
        }

        private void Add(TreeNode node, Guid folderId, List<KnowledgeCardFolder> folders, bool cards)
        {
            foreach (KnowledgeCardFolder folder in folders)
            {
                if (folder.ParentId != folderId || folder.FolderId == Guid.Empty || folder.IsDeleted != 0)
                    continue;
                TreeNode child = node.Nodes.Add(folder.FolderName);
                child.Tag = folder;
                Add(child, folder.FolderId, folders, cards);
            }
            if (!cards)
                return;
            foreach (KnowledgeCard card in BuinessSpace.BLLKnowledgeCard.GetKnowledgeCardsByFolderId(folderId))
                if (card.IsDeleted == 0)
                    node.Nodes.Add(card.CardName).Tag = card;
        }
    }
}
