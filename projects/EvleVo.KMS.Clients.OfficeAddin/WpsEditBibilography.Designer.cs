namespace EvleVo.KMS.Clients.OfficeAddin
{
    partial class WpsEditBibilography
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Clients.OfficeAddin.EditBibilography));
            this.tc_bibliographys = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.txtPage = new System.Windows.Forms.TextBox();
            this.cboxPage = new System.Windows.Forms.CheckBox();
            this.cboxYear = new System.Windows.Forms.CheckBox();
            this.cboxAuthor = new System.Windows.Forms.CheckBox();
            this.btnRenew = new System.Windows.Forms.Button();
            this.btnMoveDown = new System.Windows.Forms.Button();
            this.btnMoveUp = new System.Windows.Forms.Button();
            this.btnEdit = new System.Windows.Forms.Button();
            this.btnDelete = new System.Windows.Forms.Button();
            this.listView = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnYear = new System.Windows.Forms.ColumnHeader();
            this.columnAuthor = new System.Windows.Forms.ColumnHeader();
            this.clumTitle = new System.Windows.Forms.ColumnHeader();
            this.bibImageList = new System.Windows.Forms.ImageList(this.components);
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.tc_bibliographys.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tc_bibliographys
            // 
            this.tc_bibliographys.Controls.Add(this.tabPage1);
            this.tc_bibliographys.Location = new System.Drawing.Point(12, 12);
            this.tc_bibliographys.Name = "tc_bibliographys";
            this.tc_bibliographys.SelectedIndex = 0;
            this.tc_bibliographys.Size = new System.Drawing.Size(463, 264);
            this.tc_bibliographys.TabIndex = 0;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.txtPage);
            this.tabPage1.Controls.Add(this.cboxPage);
            this.tabPage1.Controls.Add(this.cboxYear);
            this.tabPage1.Controls.Add(this.cboxAuthor);
            this.tabPage1.Controls.Add(this.btnRenew);
            this.tabPage1.Controls.Add(this.btnMoveDown);
            this.tabPage1.Controls.Add(this.btnMoveUp);
            this.tabPage1.Controls.Add(this.btnEdit);
            this.tabPage1.Controls.Add(this.btnDelete);
            this.tabPage1.Controls.Add(this.listView);
            this.tabPage1.Location = new System.Drawing.Point(4, 21);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(455, 239);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "引文";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // txtPage
            // 
            this.txtPage.Location = new System.Drawing.Point(297, 214);
            this.txtPage.Name = "txtPage";
            this.txtPage.Size = new System.Drawing.Size(100, 21);
            this.txtPage.TabIndex = 9;
            this.txtPage.Text = "(请输入页码)";
            // 
            // cboxPage
            // 
            this.cboxPage.AutoSize = true;
            this.cboxPage.Enabled = false;
            this.cboxPage.Location = new System.Drawing.Point(201, 216);
            this.cboxPage.Name = "cboxPage";
            this.cboxPage.Size = new System.Drawing.Size(90, 16);
            this.cboxPage.TabIndex = 8;
            this.cboxPage.Text = "显示页码(&P)";
            this.cboxPage.UseVisualStyleBackColor = true;
            this.cboxPage.CheckedChanged += new System.EventHandler(this.cboxPage_CheckedChanged);
            // 
            // cboxYear
            // 
            this.cboxYear.AutoSize = true;
            this.cboxYear.Checked = true;
            this.cboxYear.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cboxYear.Enabled = false;
            this.cboxYear.Location = new System.Drawing.Point(105, 216);
            this.cboxYear.Name = "cboxYear";
            this.cboxYear.Size = new System.Drawing.Size(90, 16);
            this.cboxYear.TabIndex = 7;
            this.cboxYear.Text = "显示年度(&Y)";
            this.cboxYear.UseVisualStyleBackColor = true;
            this.cboxYear.CheckedChanged += new System.EventHandler(this.cboxYear_CheckedChanged);
            // 
            // cboxAuthor
            // 
            this.cboxAuthor.AutoSize = true;
            this.cboxAuthor.Checked = true;
            this.cboxAuthor.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cboxAuthor.Enabled = false;
            this.cboxAuthor.Location = new System.Drawing.Point(9, 216);
            this.cboxAuthor.Name = "cboxAuthor";
            this.cboxAuthor.Size = new System.Drawing.Size(90, 16);
            this.cboxAuthor.TabIndex = 6;
            this.cboxAuthor.Text = "显示作者(&A)";
            this.cboxAuthor.UseVisualStyleBackColor = true;
            this.cboxAuthor.CheckedChanged += new System.EventHandler(this.cboxAuthor_CheckedChanged);
            // 
            // btnRenew
            // 
            this.btnRenew.Location = new System.Drawing.Point(383, 64);
            this.btnRenew.Name = "btnRenew";
            this.btnRenew.Size = new System.Drawing.Size(65, 23);
            this.btnRenew.TabIndex = 3;
            this.btnRenew.Text = "更新(&R)";
            this.btnRenew.UseVisualStyleBackColor = true;
            this.btnRenew.Click += new System.EventHandler(this.btn_Renew_Click);
            // 
            // btnMoveDown
            // 
            this.btnMoveDown.Location = new System.Drawing.Point(383, 187);
            this.btnMoveDown.Name = "btnMoveDown";
            this.btnMoveDown.Size = new System.Drawing.Size(65, 23);
            this.btnMoveDown.TabIndex = 5;
            this.btnMoveDown.Text = "下 移";
            this.btnMoveDown.UseVisualStyleBackColor = true;
            this.btnMoveDown.Click += new System.EventHandler(this.btn_MoveDown_Click);
            // 
            // btnMoveUp
            // 
            this.btnMoveUp.Location = new System.Drawing.Point(383, 158);
            this.btnMoveUp.Name = "btnMoveUp";
            this.btnMoveUp.Size = new System.Drawing.Size(65, 23);
            this.btnMoveUp.TabIndex = 4;
            this.btnMoveUp.Text = "上 移";
            this.btnMoveUp.UseVisualStyleBackColor = true;
            this.btnMoveUp.Click += new System.EventHandler(this.btn_MoveUp_Click);
            // 
            // btnEdit
            // 
            this.btnEdit.Location = new System.Drawing.Point(383, 6);
            this.btnEdit.Name = "btnEdit";
            this.btnEdit.Size = new System.Drawing.Size(65, 23);
            this.btnEdit.TabIndex = 1;
            this.btnEdit.Text = "编辑(&E)";
            this.btnEdit.UseVisualStyleBackColor = true;
            this.btnEdit.Click += new System.EventHandler(this.btn_edit_Click);
            // 
            // btnDelete
            // 
            this.btnDelete.Location = new System.Drawing.Point(383, 35);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(65, 23);
            this.btnDelete.TabIndex = 2;
            this.btnDelete.Text = "删除(&D)";
            this.btnDelete.UseVisualStyleBackColor = true;
            this.btnDelete.Click += new System.EventHandler(this.btn_del_Click);
            // 
            // listView
            // 
            this.listView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnYear,
            this.columnAuthor,
            this.clumTitle});
            this.listView.FullRowSelect = true;
            this.listView.HideSelection = false;
            this.listView.LargeImageList = this.bibImageList;
            this.listView.Location = new System.Drawing.Point(6, 6);
            this.listView.Name = "listView";
            this.listView.ShowItemToolTips = true;
            this.listView.Size = new System.Drawing.Size(371, 204);
            this.listView.SmallImageList = this.bibImageList;
            this.listView.TabIndex = 0;
            this.listView.UseCompatibleStateImageBehavior = false;
            this.listView.View = System.Windows.Forms.View.Details;
            this.listView.SelectedIndexChanged += new System.EventHandler(this.listView_EditBibliographys_SelectedIndexChanged);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "";
            this.columnHeader1.Width = 22;
            // 
            // columnYear
            // 
            this.columnYear.Text = "年份";
            this.columnYear.Width = 46;
            // 
            // columnAuthor
            // 
            this.columnAuthor.Text = "作者";
            this.columnAuthor.Width = 135;
            // 
            // clumTitle
            // 
            this.clumTitle.Text = "标题";
            this.clumTitle.Width = 221;
            // 
            // bibImageList
            // 
            this.bibImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("bibImageList.ImageStream")));
            this.bibImageList.TransparentColor = System.Drawing.Color.Transparent;
            this.bibImageList.Images.SetKeyName(0, "Patent");
            this.bibImageList.Images.SetKeyName(1, "Reference");
            this.bibImageList.Images.SetKeyName(2, "Report");
            this.bibImageList.Images.SetKeyName(3, "Software");
            this.bibImageList.Images.SetKeyName(4, "Standard");
            this.bibImageList.Images.SetKeyName(5, "Ancient");
            this.bibImageList.Images.SetKeyName(6, "Archive");
            this.bibImageList.Images.SetKeyName(7, "Book");
            this.bibImageList.Images.SetKeyName(8, "Collection");
            this.bibImageList.Images.SetKeyName(9, "Conference");
            this.bibImageList.Images.SetKeyName(10, "Database");
            this.bibImageList.Images.SetKeyName(11, "Degree");
            this.bibImageList.Images.SetKeyName(12, "EBulletin");
            this.bibImageList.Images.SetKeyName(13, "General");
            this.bibImageList.Images.SetKeyName(14, "Journal");
            this.bibImageList.Images.SetKeyName(15, "Newspaper");
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(319, 282);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 1;
            this.btnOK.Text = "确定";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btn_ok_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(400, 282);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "取消";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btn_cancel_Click);
            // 
            // WpsEditBibilography
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(485, 315);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.tc_bibliographys);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "EditBibilography";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "编辑引文";
            this.Load += new System.EventHandler(this.frm_EditBibilography_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frm_EditBibilography_FormClosing);
            this.tc_bibliographys.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TabControl tc_bibliographys;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnDelete;
        private System.Windows.Forms.Button btnEdit;
        private System.Windows.Forms.ListView listView;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnYear;
        private System.Windows.Forms.ColumnHeader clumTitle;
        private System.Windows.Forms.ColumnHeader columnAuthor;
        private System.Windows.Forms.ImageList bibImageList;
        private System.Windows.Forms.Button btnMoveDown;
        private System.Windows.Forms.Button btnMoveUp;
        private System.Windows.Forms.Button btnRenew;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.CheckBox cboxYear;
        private System.Windows.Forms.CheckBox cboxAuthor;
        private System.Windows.Forms.CheckBox cboxPage;
        private System.Windows.Forms.TextBox txtPage;
    }
}
