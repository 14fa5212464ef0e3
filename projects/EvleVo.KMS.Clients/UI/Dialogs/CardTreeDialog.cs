using System.Drawing;
using System.Windows.Forms;
using EvleVo.KMS.Clients.UI.Controls;

namespace EvleVo.KMS.Clients.UI
{
    /// <summary>A choice in a second knowledge card tree with OK and Cancel; OK closes only on a node the dialog accepts.</summary>
    public abstract class CardTreeDialog : Form
    {
        protected readonly KnowledgeCardTree2 tree = new KnowledgeCardTree2 { Dock = DockStyle.Fill };

        protected CardTreeDialog(string title)
        {
            Text = title;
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
                if (Accept(tree.SelectedNode))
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
                LoadTree();
                foreach (TreeNode node in tree.AllNodes(tree.Nodes))
                    if (IsSelectedFirst(node))
                        tree.SelectedNode = node;
            };
        }

        /// <summary>Fills the tree when the dialog opens.</summary>
        protected abstract void LoadTree();

        /// <summary>Whether the node is the one selected when the dialog opens.</summary>
        protected abstract bool IsSelectedFirst(TreeNode node);

        /// <summary>Takes the chosen node (null: none); false, after telling why, keeps the dialog open.</summary>
        protected abstract bool Accept(TreeNode node);
    }
}
