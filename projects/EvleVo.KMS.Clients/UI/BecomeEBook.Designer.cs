namespace EvleVo.KMS.Clients.UI
{
    partial class BecomeEBook
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.txtSavePlace = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.txtExportNote = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.txtCHMTitle = new EvleVo.KMS.Clients.UI.Controls.ByteLengthTextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.txtCHMHome = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.cboCHMConfigurator = new System.Windows.Forms.ComboBox();
            this.ckIsOpenFile = new System.Windows.Forms.CheckBox();
            this.btnSure = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnChosePlace = new System.Windows.Forms.Button();
            this.btnChooseHome = new System.Windows.Forms.Button();
            this.button1 = new System.Windows.Forms.Button();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(20, 20);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(59, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "保存位置:";
            // 
            // txtSavePlace
            // 
            this.txtSavePlace.Location = new System.Drawing.Point(85, 17);
            this.txtSavePlace.Name = "txtSavePlace";
            this.txtSavePlace.ReadOnly = true;
            this.txtSavePlace.Size = new System.Drawing.Size(296, 21);
            this.txtSavePlace.TabIndex = 1;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(20, 55);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(59, 12);
            this.label2.TabIndex = 0;
            this.label2.Text = "导出节点:";
            // 
            // txtExportNote
            // 
            this.txtExportNote.Location = new System.Drawing.Point(85, 52);
            this.txtExportNote.Name = "txtExportNote";
            this.txtExportNote.ReadOnly = true;
            this.txtExportNote.Size = new System.Drawing.Size(296, 21);
            this.txtExportNote.TabIndex = 1;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(26, 90);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(53, 12);
            this.label3.TabIndex = 0;
            this.label3.Text = "CHM标题:";
            // 
            // txtCHMTitle
            // 
            this.txtCHMTitle.Location = new System.Drawing.Point(85, 87);
            this.txtCHMTitle.MaxLength = 100;
            this.txtCHMTitle.Name = "txtCHMTitle";
            this.txtCHMTitle.Size = new System.Drawing.Size(296, 21);
            this.txtCHMTitle.TabIndex = 1;
            this.txtCHMTitle.TextChanged += new System.EventHandler(this.txtCHMTitle_TextChanged_1);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(26, 125);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(53, 12);
            this.label4.TabIndex = 0;
            this.label4.Text = "CHM主页:";
            // 
            // txtCHMHome
            // 
            this.txtCHMHome.Location = new System.Drawing.Point(85, 122);
            this.txtCHMHome.Name = "txtCHMHome";
            this.txtCHMHome.ReadOnly = true;
            this.txtCHMHome.Size = new System.Drawing.Size(296, 21);
            this.txtCHMHome.TabIndex = 1;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(2, 161);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(77, 12);
            this.label5.TabIndex = 2;
            this.label5.Text = "CHM生成配置:";
            // 
            // cboCHMConfigurator
            // 
            this.cboCHMConfigurator.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboCHMConfigurator.FormattingEnabled = true;
            this.cboCHMConfigurator.Items.AddRange(new object[] {
            "目录+索引+搜索",
            "目录+索引",
            "目录+搜索",
            "目录"});
            this.cboCHMConfigurator.Location = new System.Drawing.Point(85, 158);
            this.cboCHMConfigurator.Name = "cboCHMConfigurator";
            this.cboCHMConfigurator.Size = new System.Drawing.Size(296, 20);
            this.cboCHMConfigurator.TabIndex = 3;
            // 
            // ckIsOpenFile
            // 
            this.ckIsOpenFile.AutoSize = true;
            this.ckIsOpenFile.Checked = true;
            this.ckIsOpenFile.CheckState = System.Windows.Forms.CheckState.Checked;
            this.ckIsOpenFile.Location = new System.Drawing.Point(85, 184);
            this.ckIsOpenFile.Name = "ckIsOpenFile";
            this.ckIsOpenFile.Size = new System.Drawing.Size(186, 16);
            this.ckIsOpenFile.TabIndex = 4;
            this.ckIsOpenFile.Text = "形成完成时打开生成的CHM文件";
            this.ckIsOpenFile.UseVisualStyleBackColor = true;
            // 
            // btnSure
            // 
            this.btnSure.Location = new System.Drawing.Point(206, 206);
            this.btnSure.Name = "btnSure";
            this.btnSure.Size = new System.Drawing.Size(75, 23);
            this.btnSure.TabIndex = 5;
            this.btnSure.Text = "确定";
            this.btnSure.UseVisualStyleBackColor = true;
            this.btnSure.Click += new System.EventHandler(this.btnSure_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(308, 206);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 6;
            this.btnCancel.Text = "取消";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnChosePlace
            // 
            this.btnChosePlace.Location = new System.Drawing.Point(387, 15);
            this.btnChosePlace.Name = "btnChosePlace";
            this.btnChosePlace.Size = new System.Drawing.Size(35, 23);
            this.btnChosePlace.TabIndex = 7;
            this.btnChosePlace.Text = "....";
            this.btnChosePlace.UseVisualStyleBackColor = true;
            this.btnChosePlace.Click += new System.EventHandler(this.btnChosePlace_Click);
            // 
            // btnChooseHome
            // 
            this.btnChooseHome.Location = new System.Drawing.Point(387, 120);
            this.btnChooseHome.Name = "btnChooseHome";
            this.btnChooseHome.Size = new System.Drawing.Size(35, 23);
            this.btnChooseHome.TabIndex = 7;
            this.btnChooseHome.Text = "....";
            this.btnChooseHome.UseVisualStyleBackColor = true;
            this.btnChooseHome.Click += new System.EventHandler(this.btnChooseHome_Click);
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(387, 50);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(35, 23);
            this.button1.TabIndex = 8;
            this.button1.Text = "....";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // progressBar1
            // 
            this.progressBar1.Location = new System.Drawing.Point(4, 235);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(418, 23);
            this.progressBar1.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
            this.progressBar1.TabIndex = 9;
            this.progressBar1.Visible = false;
            // 
            // BecomeEBook
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(430, 235);
            this.Controls.Add(this.progressBar1);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.btnChooseHome);
            this.Controls.Add(this.btnChosePlace);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnSure);
            this.Controls.Add(this.ckIsOpenFile);
            this.Controls.Add(this.cboCHMConfigurator);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.txtCHMHome);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.txtCHMTitle);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.txtExportNote);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.txtSavePlace);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "BecomeEBook";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "形成电子书";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.BecomeEBook_FormClosing);
            this.Load += new System.EventHandler(this.BecomeEBook_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox txtSavePlace;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox txtExportNote;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox txtCHMTitle;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox txtCHMHome;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.ComboBox cboCHMConfigurator;
        private System.Windows.Forms.CheckBox ckIsOpenFile;
        private System.Windows.Forms.Button btnSure;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnChosePlace;
        private System.Windows.Forms.Button btnChooseHome;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.ProgressBar progressBar1;
    }
}
