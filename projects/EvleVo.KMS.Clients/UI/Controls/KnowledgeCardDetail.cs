/*
 * Edits the name, tags and remarks of one knowledge card. Assigning KnowledgeCardSouce fills the
 * boxes and the info label. The save button writes the edited values back into that same card
 * object, stores it through BLLKnowledgeCard and renames CardFileNode when one is set. The whole
 * layout is placed once, in the constructor, at fixed pixel positions.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using EvleVo.KMS.Clients.Model;

namespace EvleVo.KMS.Clients.UI.Controls
{
    /// <summary>The properties of a knowledge card under its content: name, tags and remarks, saved with the card.</summary>
    public class KnowledgeCardDetail : UserControl
    {
        private KnowledgeCard card;
        private readonly TextBox txtName = new TextBox();
        private readonly TextBox txtTags = new TextBox();
        private readonly TextBox txtRemarks = new TextBox { Multiline = true, ScrollBars = ScrollBars.Vertical };
        private readonly Label lblInfo = new Label();

        public KnowledgeCardDetail()
        {
            BackColor = SystemColors.Window;
            // The rows start at y 5, 33 and 61, with heights 23, 23 and 60, so the remarks box
            // ends at 121. That leaves the info label at 126, and the save button spans x 380 to
            // 455, flush with the boxes' right edge (70 + 385).
            AddRow("名称：", txtName, 5, 23);
            AddRow("标签：", txtTags, 33, 23);
            AddRow("备注：", txtRemarks, 61, 60);
            lblInfo.SetBounds(70, 126, 300, 20);
            Button save = new Button { Text = "保存" };
            save.SetBounds(380, 124, 75, 25);
            save.Click += save_Click;
            Controls.Add(lblInfo);
            Controls.Add(save);
        }

        private void AddRow(string label, TextBox box, int y, int height)
        {
            Label l = new Label { Text = label, TextAlign = ContentAlignment.MiddleRight };
            l.SetBounds(5, y, 60, 23);
            box.SetBounds(70, y, 385, height);
            Controls.Add(l);
            Controls.Add(box);
        }

        /// <summary>The tree node of the card, renamed when the card is.</summary>
        public TreeNode CardFileNode { get; set; }

        public KnowledgeCard KnowledgeCardSouce
        {
            get { return card; }
            set
            {
                card = value;
                // A null card empties every box and the label, and it makes save do nothing.
                txtName.Text = card == null ? string.Empty : card.CardName;
                txtTags.Text = card == null ? string.Empty : card.Tags;
                txtRemarks.Text = card == null ? string.Empty : card.Remarks;
                lblInfo.Text = card == null ? string.Empty : string.Format("{0}  {1:yyyy-MM-dd HH:mm}", card.FileType, card.CreatedDate);
            }
        }

        private void save_Click(object sender, EventArgs e)
        {
            if (card == null)
                return;
            // A name made only of spaces counts as empty and is refused before anything on the
            // card changes.
            if (txtName.Text.Trim().Length == 0)
            {
                MessageBox.Show("卡片名称不能为空。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            card.CardName = txtName.Text.Trim();
            card.Tags = txtTags.Text.Trim();
            // Only the remarks are stored untrimmed, so their leading spaces and line breaks are
            // kept.
            card.Remarks = txtRemarks.Text;
            BuinessSpace.BLLKnowledgeCard.UpdateKnowledgeCard(card, true);
            if (CardFileNode != null)
                CardFileNode.Text = card.CardName;
            // This shows the trimmed name that was saved, so "  A  " becomes "A".
            txtName.Text = card.CardName;
        }
    }
}
