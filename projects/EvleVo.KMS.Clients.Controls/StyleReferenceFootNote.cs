/*
 * User control that edits the footnote numbering and repeat rules held in
 * StyleGeneral.Journal.FootNote. Load shows the stored rules in two radio groups and hides the
 * numbering group for author-year styles; each radio handler writes its rule back and sets
 * StyleGeneral.IsChanged.
 */
using System;
using System.Windows.Forms;

using Ixririo.EvleVo.Model.RefStyle;

namespace EvleVo.KMS.Clients.Controls
{
    /// <summary>
    /// 脚注。
    /// </summary>
    public partial class StyleReferenceFootNote : UserControl
    {
        /// <summary>
        /// 创建脚注实例。
        /// </summary>
        public StyleReferenceFootNote()
        {
            InitializeComponent();
        }

        private void StyleReferenceFootNote_Load(object sender, EventArgs e)
        {
            // The CheckedChanged handlers are detached while the stored rules are shown, so
            // setting Checked here neither writes the rules back nor marks the style changed.
            StyleGeneral.IsFirst = true;
            //编号
            rdoSerialNum.CheckedChanged -= new System.EventHandler(this.rdoSerialNum_CheckedChanged);
            rdoAgainNum.CheckedChanged -= new System.EventHandler(this.rdoAgainNum_CheckedChanged);
            //重复
            rdoSingle.CheckedChanged -= new System.EventHandler(this.rdoSingle_CheckedChanged);
            rdoMerge.CheckedChanged -= new System.EventHandler(this.rdoMerge_CheckedChanged);
            // Author-year styles have no numbering choice, so that group is hidden and the repeat
            // group moves up into its place at y 4; otherwise the repeat group goes back to y 78,
            // below it.
            if (StyleGeneral.Journal.General.RefSystem == ReferenceSystem.AuthorYear)
            {
                gbNumber.Visible = false;
                gbRepeat.Location = new System.Drawing.Point(0, 4);
            }
            else
            {
                gbNumber.Visible = true;
                gbRepeat.Location = new System.Drawing.Point(0, 78);
                // A rule other than these two cases leaves the current check as it is, which at
                // first is continuous numbering.
                switch (StyleGeneral.Journal.FootNote.RefNumRule)
                {
                    case RefNumberRule.SerialNum:
                        rdoSerialNum.Checked = true;
                        break;
                    case RefNumberRule.AgainNum:
                        rdoAgainNum.Checked = true;
                        break;
                }
            }
            switch (StyleGeneral.Journal.FootNote.RefRepeatRule)
            {
                case FootNoteRepeatRule.Single:
                    rdoSingle.Checked = true;
                    break;
                case FootNoteRepeatRule.Merge:
                    rdoMerge.Checked = true;
                    break;
            }

            // Reattached only after both groups are set, so only later changes update the style.
            rdoSerialNum.CheckedChanged += new System.EventHandler(this.rdoSerialNum_CheckedChanged);
            rdoAgainNum.CheckedChanged += new System.EventHandler(this.rdoAgainNum_CheckedChanged);
            rdoSingle.CheckedChanged += new System.EventHandler(this.rdoSingle_CheckedChanged);
            rdoMerge.CheckedChanged += new System.EventHandler(this.rdoMerge_CheckedChanged);
        }

        private void rdoSerialNum_CheckedChanged(object sender, EventArgs e)
        {
            StyleGeneral.Journal.FootNote.RefNumRule = RefNumberRule.SerialNum;
            StyleGeneral.IsChanged = true;
        }

        private void rdoAgainNum_CheckedChanged(object sender, EventArgs e)
        {
            StyleGeneral.Journal.FootNote.RefNumRule = RefNumberRule.AgainNum;
            StyleGeneral.IsChanged = true;
        }

        private void rdoSingle_CheckedChanged(object sender, EventArgs e)
        {
            StyleGeneral.Journal.FootNote.RefRepeatRule = FootNoteRepeatRule.Single;
            StyleGeneral.IsChanged = true;
        }

        private void rdoMerge_CheckedChanged(object sender, EventArgs e)
        {
            StyleGeneral.Journal.FootNote.RefRepeatRule = FootNoteRepeatRule.Merge;
            StyleGeneral.IsChanged = true;
        }
    }
}
