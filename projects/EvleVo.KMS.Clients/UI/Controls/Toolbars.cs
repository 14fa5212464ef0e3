/*
 * Holds two toolbar controls. UserKnowledgeCard has three strip items that act on the
 * application-wide knowledge card tree: create a folder, run the import dialog and then reload, or
 * delete the selected node. Each action reads the tree's selection at click time and writes
 * through the BuinessSpace BLL objects before it changes the tree nodes. AlertToolStrip only sets
 * its colour.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using EvleVo.KMS.Clients.Model;

namespace EvleVo.KMS.Clients.UI.Controls
{
    /// <summary>The toolbar shown above the knowledge card area: new folder, import of files as cards, delete.</summary>
    public class UserKnowledgeCard : UserControl
    {
        public UserKnowledgeCard()
        {
            BackColor = Color.FromArgb(227, 236, 248);
            ToolStrip strip = new ToolStrip { GripStyle = ToolStripGripStyle.Hidden, Dock = DockStyle.Fill, BackColor = BackColor };
            strip.Items.Add("新建文件夹", null, delegate { CreateFolder(); });
            strip.Items.Add("导入卡片", null, delegate { Import(); });
            strip.Items.Add("删除", null, delegate { Delete(); });
            Controls.Add(strip);
        }

        /// <summary>
        /// Resolved on every access, so the actions use whatever tree the application holds at that
        /// moment, as registered by TreeTabViewControl.
        /// </summary>
        private static KnowledgeCardTree Tree { get { return EvleVoApplication.Application.EvleVoKnowledgeCardTree; } }

        /// <summary>Makes a folder (named "新建文件夹", numbered when the name is taken) in the selected folder.</summary>
        private void CreateFolder()
        {
            TreeNode parentNode = Tree.SelectedFolderNode;
            // With no folder node selected, parent stays null and the new node is added to the
            // tree's top-level Nodes.
            KnowledgeCardFolder parent = parentNode == null ? null : parentNode.Tag as KnowledgeCardFolder;
            KnowledgeCardFolder folder = new KnowledgeCardFolder { FolderId = Guid.NewGuid(), FolderName = "新建文件夹" };
            BuinessSpace.BLLKnowledgeCardFolder.AddKnowledgeCardFolder(folder, parent);
            // The node key is the folder id as a string, matching how nodes can later be found by
            // key.
            TreeNode node = (parentNode == null ? Tree.Nodes : parentNode.Nodes).Add(folder.FolderId.ToString(), folder.FolderName);
            node.Tag = folder;
            Tree.SelectedNode = node;
            // LabelEdit must be true before BeginEdit, which otherwise throws, so the user can
            // type the name at once.
            Tree.LabelEdit = true;
            node.BeginEdit();
        }

        private void Import()
        {
            // ShowDialog blocks until the import window closes, so the reload after it sees the
            // imported cards.
            new ImportKnowledgeCard().ShowDialog(this);
            Tree.LoadTree();
        }

        /// <summary>A card goes to the recycle bin; an empty folder is deleted.</summary>
        private void Delete()
        {
            TreeNode node = Tree.SelectedNode;
            // Only card and folder nodes can be deleted; any other node is ignored without a
            // message.
            if (node == null || !(node.Tag is KnowledgeCard || node.Tag is KnowledgeCardFolder))
                return;
            if (node.Tag is KnowledgeCardFolder && node.Nodes.Count > 0)
            {
                MessageBox.Show("只能删除空的文件夹。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            if (MessageBox.Show(string.Format("确定删除“{0}”吗？", node.Text), "提示", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                return;
            KnowledgeCard card = node.Tag as KnowledgeCard;
            if (card != null)
            {
                // Cards are only flagged as deleted and saved through UpdateKnowledgeCard, not
                // removed from the store.
                card.IsDeleted = 1;
                BuinessSpace.BLLKnowledgeCard.UpdateKnowledgeCard(card);
            }
            else
            {
                // Reached only for a folder with no child nodes, because non-empty folders
                // returned above.
                BuinessSpace.BLLKnowledgeCardFolder.DelKnowledgeCardFolder((KnowledgeCardFolder)node.Tag);
            }
            // The node leaves the tree only after the store call has returned.
            node.Remove();
        }
    }

    /// <summary>The toolbar shown above the topic alert (literature gain) area.</summary>
    public class AlertToolStrip : UserControl
    {
        public AlertToolStrip()
        {
            BackColor = Color.FromArgb(227, 236, 248);
        }
    }
}
