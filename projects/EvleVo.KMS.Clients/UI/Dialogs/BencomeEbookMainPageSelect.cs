using System.Windows.Forms;
using EvleVo.KMS.Clients.Model;

namespace EvleVo.KMS.Clients.UI
{
    /// <summary>Chooses the e-book's home page among the cards of the folder made into a book; OK needs a card.</summary>
    public class BencomeEbookMainPageSelect : CardTreeDialog
    {
        public BencomeEbookMainPageSelect()
            : base("选择主页")
        {
        }

        /// <summary>The folder made into a book (Guid.Empty: the uncategorized cards).</summary>
        public KnowledgeCardFolder SelectFolder { get; set; }

        /// <summary>The card selected first.</summary>
        public KnowledgeCard DefaultSelectCard { get; set; }

        /// <summary>The card chosen.</summary>
        public KnowledgeCard SelectCard { get; private set; }

        protected override void LoadTree()
        {
            tree.LoadTree(SelectFolder, true);
        }

        protected override bool IsSelectedFirst(TreeNode node)
        {
            KnowledgeCard card = node.Tag as KnowledgeCard;
            return DefaultSelectCard != null && card != null && card.CardId == DefaultSelectCard.CardId;
        }

        protected override bool Accept(TreeNode node)
        {
            if (!(node != null && node.Tag is KnowledgeCard))
            {
                MessageBox.Show(this, "请选择知识卡片", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return false;
            }
            SelectCard = (KnowledgeCard)node.Tag;
            return true;
        }
    }
}
