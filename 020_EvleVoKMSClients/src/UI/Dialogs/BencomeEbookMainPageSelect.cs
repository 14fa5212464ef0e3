using System;
using System.Drawing;
using System.Windows.Forms;
using EvleVo.KMS.Clients.Model;
using EvleVo.KMS.Clients.UI.Controls;

namespace EvleVo.KMS.Clients.UI
{
    /// <summary>Chooses the e-book's home page among the cards of the folder made into a book; OK needs a card.</summary>
    public class BencomeEbookMainPageSelect : Form
    {
        private readonly KnowledgeCardTree2 tree = new KnowledgeCardTree2 { Dock = DockStyle.Fill };

        public BencomeEbookMainPageSelect()
        {
            Text = "选择主页";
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
                if (!(tree.SelectedNode != null && tree.SelectedNode.Tag is KnowledgeCard))
                {
                    MessageBox.Show(this, "请选择知识卡片", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
                SelectCard = (KnowledgeCard)tree.SelectedNode.Tag;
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
                tree.LoadTree(SelectFolder, true);
                if (DefaultSelectCard == null)
                    return;
                foreach (TreeNode node in tree.AllNodes(tree.Nodes))
                {
                    KnowledgeCard card = node.Tag as KnowledgeCard;
                    if (card != null && card.CardId == DefaultSelectCard.CardId)
                        tree.SelectedNode = node;
                }
            };
        }

        /// <summary>The folder made into a book (Guid.Empty: the uncategorized cards).</summary>
        public KnowledgeCardFolder SelectFolder { get; set; }

        /// <summary>The card selected first.</summary>
        public KnowledgeCard DefaultSelectCard { get; set; }

        /// <summary>The card chosen.</summary>
        public KnowledgeCard SelectCard { get; private set; }
    }
}
