using System;
using System.Drawing;
using System.Windows.Forms;

using Ixririo.EvleVo.Model;
using UrlTemplatePattern = EvleVo.KMS.Clients.Model.UrlTemplatePattern;
using UrlMatchMode = EvleVo.KMS.Clients.Model.UrlMatchMode;

namespace EvleVo.KMS.Clients.Controls
{
    // Written for the build: one row of OnlineDatabaseEditUrlTemplates (pattern text, match mode, add and remove buttons).
    public class EditUrlTemplate : UserControl
    {
        private TextBox txtPattern = new TextBox();
        private ComboBox cmbMode = new ComboBox();
        private Button btnAdd = new Button();
        private Button btnRemove = new Button();

        public event ActionButtonClickEventHandler AddButtonClick;
        public event ActionButtonClickEventHandler RemoveButtonClick;

        public EditUrlTemplate()
        {
            // Child positions are laid out for this 767 px width. The anchors keep the right-hand
            // controls at the edge when the row is resized.
            this.Size = new Size(767, 27);
            this.txtPattern.Location = new Point(4, 3);
            this.txtPattern.Size = new Size(615, 21);
            this.txtPattern.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.cmbMode.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbMode.Items.AddRange(new object[] { "普通", "正则" });   // index = UrlMatchMode
            this.cmbMode.SelectedIndex = (int)UrlMatchMode.Normal;
            this.cmbMode.Location = new Point(625, 3);
            this.cmbMode.Size = new Size(80, 20);
            this.cmbMode.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnAdd.Text = "+";
            this.btnAdd.Location = new Point(711, 2);
            this.btnAdd.Size = new Size(25, 23);
            this.btnAdd.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            // The row itself is passed as sender so the host can tell which row was clicked.
            this.btnAdd.Click += delegate(object sender, EventArgs e) { if (AddButtonClick != null) AddButtonClick(this, e); };
            this.btnRemove.Text = "-";
            this.btnRemove.Location = new Point(739, 2);
            this.btnRemove.Size = new Size(25, 23);
            this.btnRemove.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnRemove.Click += delegate(object sender, EventArgs e) { if (RemoveButtonClick != null) RemoveButtonClick(this, e); };
            this.Controls.AddRange(new Control[] { this.txtPattern, this.cmbMode, this.btnAdd, this.btnRemove });
        }

        public bool RemoveButtonEnabled
        {
            get { return this.btnRemove.Enabled; }
            set { this.btnRemove.Enabled = value; }
        }

        /// <summary>
        /// Null while the pattern box is empty.
        /// </summary>
        public UrlTemplatePattern UrlTemplate
        {
            get
            {
                if (String.IsNullOrEmpty(this.txtPattern.Text))
                    return null;
                // Mode is cast from the selected index, so the combo's item order must follow
                // UrlMatchMode.
                return new UrlTemplatePattern { Pattern = this.txtPattern.Text, Mode = (UrlMatchMode)this.cmbMode.SelectedIndex };
            }
            set
            {
                // Needs a non-null value and a Mode within the two combo items; any other index
                // makes SelectedIndex throw.
                this.txtPattern.Text = value.Pattern;
                this.cmbMode.SelectedIndex = (int)value.Mode;
            }
        }
    }
}
