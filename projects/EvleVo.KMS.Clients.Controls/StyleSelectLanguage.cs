using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using Ixririo.EvleVo.Model.RefStyle;

namespace EvleVo.KMS.Clients.Controls
{
    // Written for the build: the dialog behind StyleMultiLanguageManager's Add button. It adds the chosen
    // language to the style's language list and to the open manager's list (its public lstLanguage).
    public class StyleSelectLanguage : Form
    {
        private LanguagePicker languagePicker = new LanguagePicker();
        private Button btnOK = new Button();
        private Button btnCancel = new Button();

        public StyleSelectLanguage()
        {
            this.Text = "添加语言方案";
            this.ClientSize = new Size(307, 80);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.languagePicker.ShowAllNeutralLanguages = true;
            this.languagePicker.Location = new Point(12, 12);
            this.languagePicker.Size = new Size(283, 20);
            this.btnOK.Text = "确定";
            this.btnOK.Location = new Point(139, 45);
            this.btnOK.Click += new EventHandler(btnOK_Click);
            this.btnCancel.Text = "取消";
            this.btnCancel.Location = new Point(220, 45);
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.Controls.AddRange(new Control[] { this.languagePicker, this.btnOK, this.btnCancel });
        }

        /// <summary>
        /// The OK button has no DialogResult of its own. An empty selection or a duplicate
        /// therefore returns with the dialog still open, and only the assignment at the end closes
        /// it.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            LanguagePicker.LanguageItem item = this.languagePicker.SelectedItem;
            if (item == null)
                return;
            string styleLanguage = StyleGeneral.Journal.General.StyleLanguage.LanguageName;
            List<LanguageSystem> lanList;
            // Languages are filed under the style's own language name. A missing list is created
            // and stored at once, even if nothing is added afterwards.
            if (!StyleGeneral.Journal.MutilLanguageSystem.TryGetValue(styleLanguage, out lanList))
            {
                lanList = new List<LanguageSystem>();
                StyleGeneral.Journal.MutilLanguageSystem.Add(styleLanguage, lanList);
            }
            foreach (LanguageSystem language in lanList)
            {
                // An entry with IsAvailible false does not block the choice. A second entry with
                // the same ISO name is then appended.
                if (language.ISOLanguageName == item.Name && language.IsAvailible)
                {
                    MessageBox.Show("该语言已经存在。", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
            }
            lanList.Add(new LanguageSystem { LanguageName = item.NativeName, ISOLanguageName = item.Name, IsAvailible = true });
            // Every open manager form gets the native name, so each list matches the entry just
            // added.
            foreach (Form form in Application.OpenForms)
            {
                if (form is StyleMultiLanguageManager)
                    ((StyleMultiLanguageManager)form).lstLanguage.Items.Add(item.NativeName);
            }
            StyleGeneral.IsChanged = true;
            this.DialogResult = DialogResult.OK;
        }
    }
}
