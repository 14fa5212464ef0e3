using System;
using System.Drawing;
using System.Windows.Forms;
using EvleVo.KMS.Clients.Model;
using EvleVo.KMS.Clients.UI.Controls;

namespace EvleVo.KMS.Clients.UI
{
    /// <summary>Chooses a knowledge card folder in a second card tree; OK needs a folder.</summary>
    public class MoveTo : Form
    {
        private readonly KnowledgeCardTree2 tree = new KnowledgeCardTree2 { Dock = DockStyle.Fill };

        public MoveTo()
        {
            Text = "选择文件夹";
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(320, 380);
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;
            Panel buttons = new Panel { Dock = DockStyle.Bottom, Height = 40 };
            Button ok = new Button { Text = "确定" };
            ok.SetBounds(152, 7, 75, 26);
            ok.Click += delegate
            {
                if (!(tree.SelectedNode != null && tree.SelectedNode.Tag is KnowledgeCardFolder))
                {
                    MessageBox.Show(this, "请选择文件夹", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
                SelectedFolder = (KnowledgeCardFolder)tree.SelectedNode.Tag;
                SelectedPath = tree.SelectedNode.FullPath;
                DialogResult = DialogResult.OK;
            };
            Button cancel = new Button { Text = "取消", DialogResult = DialogResult.Cancel };
            cancel.SetBounds(235, 7, 75, 26);
            buttons.Controls.AddRange(new Control[] { ok, cancel });
            Controls.Add(tree);
            Controls.Add(buttons);
            CancelButton = cancel;
            Load += delegate
            {
                tree.LoadTree(null, false);
                if (SelectedFolder == null)
                    return;
                foreach (TreeNode node in tree.AllNodes(tree.Nodes))
                {
                    KnowledgeCardFolder folder = node.Tag as KnowledgeCardFolder;
                    if (folder != null && (folder.FolderId == SelectedFolder.FolderId || (SelectedFolder.FolderId == Guid.Empty && folder.FolderId == KnowledgeCardTree2.NoSetGuid)))
                        tree.SelectedNode = node;
                }
            };
        }

        /// <summary>Whether a new folder may be made here; the callers choose an existing one.</summary>
        public bool IsCreateFolder { get; set; }

        /// <summary>The folder chosen (selected first when set); "未分类" has the id KnowledgeCardTree2.NoSetGuid.</summary>
        public KnowledgeCardFolder SelectedFolder { get; set; }

        /// <summary>The chosen folder's path, its names joined by '\'.</summary>
        public string SelectedPath { get; private set; }
    }
}
