/*
 * Shows and edits the selected bibliography through a tab strip whose three buttons host a
 * metadata editor, a notes control and an attachment control. The child controls are created in
 * the Load handler rather than in InitializeComponent, so they stay null until the control first
 * loads. Load also subscribes to the application's selection-change event, and Dispose removes
 * that subscription. Each selection change passes the first selected bibliography to every pane
 * and applies the application's edit permission, while SetTabPage lets callers switch tabs by
 * name.
 */
using EvleVo.KMS.Clients.Model;
using System.Windows.Forms;

namespace EvleVo.KMS.Clients.UI.Controls
{
    public class BibliographyInfoEdit : UserControl
    {
        /// <summary>
        /// Public, but assigned only in Load, so outside code that reads it before the control
        /// loads gets null.
        /// </summary>
        public BibliographyEditor_New bibliographyEditor_New;
        private NoteControl_New noteControl_New;
        private AttachmentControl attachmentControl;
        private CitationsControl citation;
        private BDCitationsControl bDcitation;
        private System.ComponentModel.IContainer components;
        private TreeTabCustomControl treeTabCustomControl;

        public BibliographyInfoEdit()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Only the first item drives the panes: with two bibliographies selected, the second is
        /// ignored. The editor's read-only state is the inverse of IsEditBibliography on the
        /// application.
        /// </summary>
        private void Application_SelectedBibliographyChange(System.Collections.Generic.List<Bibliography> selectedBibs, params object[] objs)
        {
            if (selectedBibs != null && selectedBibs.Count > 0)
            {
                bibliographyEditor_New.ReadOnly = !EvleVoApplication.Application.IsEditBibliography;

                bibliographyEditor_New.BibliographySource = selectedBibs[0];
                this.noteControl_New.BibliographySouce = selectedBibs[0];
                // The inner note control may not exist yet, so its context menu and toolbar are
                // toggled only when it is present.
                if (this.noteControl_New.noteControl != null)
                {
                    this.noteControl_New.noteControl.editContextMenuStrip.Enabled = EvleVoApplication.Application.IsEditBibliography;
                    this.noteControl_New.noteControl.toolStrip1.Enabled = EvleVoApplication.Application.IsEditBibliography;
                    this.noteControl_New.toolStripDropDownButton1.Enabled = EvleVoApplication.Application.IsEditBibliography;
                }
                this.attachmentControl.BibliographySource = selectedBibs[0];
                attachmentControl.contextMenuStrip1.Enabled = EvleVoApplication.Application.IsEditBibliography;
                this.citation.BibliographySource = selectedBibs[0];
            }
            else
            {
                // A null or empty selection clears every pane's source and locks the metadata
                // editor.
                bibliographyEditor_New.ReadOnly = true;
                bibliographyEditor_New.BibliographySource = null;
                this.noteControl_New.BibliographySouce = null;
                this.attachmentControl.BibliographySource = null;
                this.citation.BibliographySource = null;
            }
        }

        /// <summary>
        /// Maps a tab name to a button index on the tab strip: metadata is 0, notes 1 and
        /// attachments 2, matching the order in which Load adds the buttons. Unknown names leave
        /// the current tab unchanged.
        /// </summary>
        public void SetTabPage(string name)
        {
            switch (name)
            {
                case "附件":
                    treeTabCustomControl.SelectButtonIndex = 2;
                    break;
                case "笔记":
                    treeTabCustomControl.SelectButtonIndex = 1;
                    break;
                case "元数据":
                    treeTabCustomControl.SelectButtonIndex = 0;
                    break;
                default:
                    break;
            }
        }

        private void BibliographyInfoEdit_Leave(object sender, System.EventArgs e)
        {
            if (treeTabCustomControl.SelectButtonIndex == 1)
            {
                bool temp = noteControl_New.isEdit;
            }
        }

        private void BibliographyInfoEdit_Load(object sender, System.EventArgs e)
        {
            bibliographyEditor_New = new BibliographyEditor_New();
            noteControl_New = new NoteControl_New();
            attachmentControl = new AttachmentControl();
            this.citation=new CitationsControl ();
            this.bDcitation = new BDCitationsControl();

            // These values replace the width of 150 and the bottom alignment set in
            // InitializeComponent.
            treeTabCustomControl.ButtonWidth = 57;
            treeTabCustomControl.ButtonHeight = 23;
            treeTabCustomControl.DisplayAlignment = System.Windows.Forms.TabAlignment.Top;
            treeTabCustomControl.BackColor = System.Drawing.SystemColors.Window;
            treeTabCustomControl.OnSelectIndexChange += new SelectButtonIndexChange(treeTabCustomControl_OnSelectIndexChange);

            // The order of these three Add calls fixes the indexes used by SetTabPage and by the
            // index-change handler.
            treeTabCustomControl.Buttons.Add(new MyButton { ButtonImage = EvleVo.KMS.Clients.Resources.Resources.Bib, SelectedButtonImage = EvleVo.KMS.Clients.Resources.Resources.BibSelected, MouseOnButtonImage = EvleVo.KMS.Clients.Resources.Resources.BibMouseMove, InnerControl = bibliographyEditor_New });
            treeTabCustomControl.Buttons.Add(new MyButton { ButtonImage = EvleVo.KMS.Clients.Resources.Resources.Note, SelectedButtonImage = EvleVo.KMS.Clients.Resources.Resources.NoteSelected, MouseOnButtonImage = EvleVo.KMS.Clients.Resources.Resources.NoteMouseMove, InnerControl = noteControl_New });
            treeTabCustomControl.Buttons.Add(new MyButton { ButtonImage = EvleVo.KMS.Clients.Resources.Resources.slave, SelectedButtonImage = EvleVo.KMS.Clients.Resources.Resources.slaveSelected, MouseOnButtonImage = EvleVo.KMS.Clients.Resources.Resources.slaveMouseMove, InnerControl = attachmentControl });
            // The designer sets -1, so this makes the metadata tab the first one shown.
            treeTabCustomControl.SelectButtonIndex = 0;
            // Subscribed here rather than in the constructor, and released in Dispose.
            EvleVoApplication.Application.SelectedBibliographyChange += Application_SelectedBibliographyChange;

            treeTabCustomControl.ButtonClick += new ButtonClickHandle(treeTabCustomControl_ButtonClick);

            this.DoubleBuffered = true;
        }

        private void treeTabCustomControl_OnSelectIndexChange(int newIndex, int oldIndex)
        {
            // Acts only when moving onto the metadata tab from another tab. For example, going
            // from index 1 to 0 refreshes, but going from 0 to 0 does nothing. Reassigning the
            // current source runs the BibliographySource setter again with the same value.
            if (newIndex != oldIndex && newIndex == 0 && oldIndex != 0)
            {
                bibliographyEditor_New.BibliographySource = bibliographyEditor_New.BibliographySource;
            }
        }

        private void treeTabCustomControl_ButtonClick(int index)
        {
            if (index == 3)
            {
                // Takes the first selected bibliography, or null when the selection is empty.
                this.citation.BibliographySourceNoSel = EvleVoApplication.Application.SelectedBibliographies.Count > 0 ? EvleVoApplication.Application.SelectedBibliographies[0] : null;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Removes the handler so the application object no longer holds a reference to
                // this control after disposal.
                EvleVoApplication.Application.SelectedBibliographyChange -= Application_SelectedBibliographyChange;
            }
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.treeTabCustomControl = new TreeTabCustomControl();
            this.SuspendLayout();
            // 
            // treeTabCustomControl
            // 
            this.treeTabCustomControl.ButtonWidth = 150;
            this.treeTabCustomControl.DisplayAlignment = System.Windows.Forms.TabAlignment.Bottom;
            this.treeTabCustomControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeTabCustomControl.Location = new System.Drawing.Point(0, 0);
            this.treeTabCustomControl.MouseOnButton = null;
            this.treeTabCustomControl.MouseOnButtonIndex = 0;
            this.treeTabCustomControl.Name = "treeTabCustomControl";
            this.treeTabCustomControl.SelectButton = null;
            this.treeTabCustomControl.SelectButtonIndex = -1;
            this.treeTabCustomControl.Size = new System.Drawing.Size(150, 629);
            this.treeTabCustomControl.TabIndex = 0;
            // 
            // BibliographyInfoEdit
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.treeTabCustomControl);
            this.Name = "BibliographyInfoEdit";
            this.Size = new System.Drawing.Size(150, 629);
            this.Load += new System.EventHandler(this.BibliographyInfoEdit_Load);
            this.Leave += new System.EventHandler(this.BibliographyInfoEdit_Leave);
            this.ResumeLayout(false);
        }
    }
}
