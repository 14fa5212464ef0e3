namespace EvleVo.KMS.Clients.UI.Controls
{
    partial class RepeatRssSetting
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

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RepeatRssSetting));
            this.ckNoRepeatRSS = new System.Windows.Forms.CheckBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.lvKeywordsList = new System.Windows.Forms.ListView();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.txtKeywords = new System.Windows.Forms.TextBox();
            this.btnAddKeywords = new System.Windows.Forms.Button();
            this.imgDelIcon = new System.Windows.Forms.ImageList(this.components);
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // ckNoRepeatRSS
            // 
            this.ckNoRepeatRSS.AutoSize = true;
            this.ckNoRepeatRSS.Location = new System.Drawing.Point(10, 23);
            this.ckNoRepeatRSS.Name = "ckNoRepeatRSS";
            this.ckNoRepeatRSS.Size = new System.Drawing.Size(168, 16);
            this.ckNoRepeatRSS.TabIndex = 0;
            this.ckNoRepeatRSS.Text = "自动过滤掉标题相同的信息";
            this.ckNoRepeatRSS.UseVisualStyleBackColor = true;
            this.ckNoRepeatRSS.CheckedChanged += new System.EventHandler(this.ckNoRepeatRSS_CheckedChanged);
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Controls.Add(this.ckNoRepeatRSS);
            this.groupBox1.Location = new System.Drawing.Point(1, 3);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(419, 53);
            this.groupBox1.TabIndex = 1;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Rss重复过滤设置";
            // 
            // groupBox2
            // 
            this.groupBox2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox2.Controls.Add(this.lvKeywordsList);
            this.groupBox2.Controls.Add(this.label2);
            this.groupBox2.Controls.Add(this.label1);
            this.groupBox2.Controls.Add(this.txtKeywords);
            this.groupBox2.Controls.Add(this.btnAddKeywords);
            this.groupBox2.Location = new System.Drawing.Point(1, 62);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(419, 218);
            this.groupBox2.TabIndex = 2;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Rss筛选关键词";
            // 
            // lvKeywordsList
            // 
            this.lvKeywordsList.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lvKeywordsList.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.lvKeywordsList.Location = new System.Drawing.Point(10, 103);
            this.lvKeywordsList.MultiSelect = false;
            this.lvKeywordsList.Name = "lvKeywordsList";
            this.lvKeywordsList.Size = new System.Drawing.Size(397, 112);
            this.lvKeywordsList.TabIndex = 9;
            this.lvKeywordsList.UseCompatibleStateImageBehavior = false;
            this.lvKeywordsList.SelectedIndexChanged += new System.EventHandler(this.lvScreenList_SelectedIndexChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label2.Location = new System.Drawing.Point(8, 88);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(101, 12);
            this.label2.TabIndex = 3;
            this.label2.Text = "已添加的关键词：";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.ForeColor = System.Drawing.SystemColors.AppWorkspace;
            this.label1.Location = new System.Drawing.Point(8, 46);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(281, 24);
            this.label1.TabIndex = 2;
            this.label1.Text = "可输入多个关键词，之间用分号分隔。\r\n订阅条目中当包含其中任何一个关键词时都会出现。";
            // 
            // txtKeywords
            // 
            this.txtKeywords.Location = new System.Drawing.Point(10, 22);
            this.txtKeywords.Name = "txtKeywords";
            this.txtKeywords.Size = new System.Drawing.Size(285, 21);
            this.txtKeywords.TabIndex = 1;
            this.txtKeywords.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtKeywords_KeyDown);
            // 
            // btnAddKeywords
            // 
            this.btnAddKeywords.Location = new System.Drawing.Point(312, 20);
            this.btnAddKeywords.Name = "btnAddKeywords";
            this.btnAddKeywords.Size = new System.Drawing.Size(75, 23);
            this.btnAddKeywords.TabIndex = 0;
            this.btnAddKeywords.Text = "增加关键词";
            this.btnAddKeywords.UseVisualStyleBackColor = true;
            this.btnAddKeywords.Click += new System.EventHandler(this.btnAddKeywords_Click);
            // 
            // imgDelIcon
            // 
            this.imgDelIcon.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgDelIcon.ImageStream")));
            this.imgDelIcon.TransparentColor = System.Drawing.Color.Transparent;
            this.imgDelIcon.Images.SetKeyName(0, "del.png");
            // 
            // RepeatRssSetting
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Name = "RepeatRssSetting";
            this.Size = new System.Drawing.Size(420, 280);
            this.Load += new System.EventHandler(this.RepeatRssSetting_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.CheckBox ckNoRepeatRSS;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.TextBox txtKeywords;
        private System.Windows.Forms.Button btnAddKeywords;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ListView lvKeywordsList;
        private System.Windows.Forms.ImageList imgDelIcon;
    }
}
