using System;
using System.Windows.Forms;
using EvleVo.KMS.Clients.Model;
using EvleVo.KMS.Clients.UI.Controls;

namespace EvleVo.KMS.Clients.UI
{
    /// <summary>Chooses a knowledge card folder in a second card tree; OK needs a folder.</summary>
    public class MoveTo : CardTreeDialog
    {
        public MoveTo()
            : base("选择文件夹")
        {
        }

        /// <summary>Whether a new folder may be made here; the callers choose an existing one.</summary>
        public bool IsCreateFolder { get; set; }

        /// <summary>The folder chosen (selected first when set); "未分类" has the id KnowledgeCardTree2.NoSetGuid.</summary>
        public KnowledgeCardFolder SelectedFolder { get; set; }

        /// <summary>The chosen folder's path, its names joined by '\'.</summary>
        public string SelectedPath { get; private set; }

        protected override void LoadTree()
        {
            tree.LoadTree(null, false);
        }

        protected override bool IsSelectedFirst(TreeNode node)
        {
            KnowledgeCardFolder folder = node.Tag as KnowledgeCardFolder;
            return SelectedFolder != null && folder != null
                && (folder.FolderId == SelectedFolder.FolderId || (SelectedFolder.FolderId == Guid.Empty && folder.FolderId == KnowledgeCardTree2.NoSetGuid));
        }

        protected override bool Accept(TreeNode node)
        {
            if (!(node != null && node.Tag is KnowledgeCardFolder))
            {
                MessageBox.Show(this, "请选择文件夹", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return false;
            }
            SelectedFolder = (KnowledgeCardFolder)node.Tag;
            SelectedPath = node.FullPath;
            return true;
        }
    }
}
