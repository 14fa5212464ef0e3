namespace EvleVo.KMS.Clients.UI.Controls
{
    partial class ProofReadFormat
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
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.cmbParagraphAfterUnit = new System.Windows.Forms.ComboBox();
            this.cmbParagraphBeforeUnit = new System.Windows.Forms.ComboBox();
            this.cmbLineSpacingUnit = new System.Windows.Forms.ComboBox();
            this.行距 = new System.Windows.Forms.Label();
            this.nupdLineSpacing = new System.Windows.Forms.NumericUpDown();
            this.label1 = new System.Windows.Forms.Label();
            this.nupdParagraphAfter = new System.Windows.Forms.NumericUpDown();
            this.label10 = new System.Windows.Forms.Label();
            this.nupdParagraphBefore = new System.Windows.Forms.NumericUpDown();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.cmbProofReadFontSize = new System.Windows.Forms.ComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.cmbProofReadWesternFontName = new System.Windows.Forms.ComboBox();
            this.cmbProofReadAsianFontName = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.groupBox3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nupdLineSpacing)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nupdParagraphAfter)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nupdParagraphBefore)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox3
            // 
            this.groupBox3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox3.Controls.Add(this.cmbParagraphAfterUnit);
            this.groupBox3.Controls.Add(this.cmbParagraphBeforeUnit);
            this.groupBox3.Controls.Add(this.cmbLineSpacingUnit);
            this.groupBox3.Controls.Add(this.行距);
            this.groupBox3.Controls.Add(this.nupdLineSpacing);
            this.groupBox3.Controls.Add(this.label1);
            this.groupBox3.Controls.Add(this.nupdParagraphAfter);
            this.groupBox3.Controls.Add(this.label10);
            this.groupBox3.Controls.Add(this.nupdParagraphBefore);
            this.groupBox3.Location = new System.Drawing.Point(3, 111);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(414, 104);
            this.groupBox3.TabIndex = 3;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "段前段后行距设置";
            // 
            // cmbParagraphAfterUnit
            // 
            this.cmbParagraphAfterUnit.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbParagraphAfterUnit.FormattingEnabled = true;
            this.cmbParagraphAfterUnit.ItemHeight = 12;
            this.cmbParagraphAfterUnit.Location = new System.Drawing.Point(242, 45);
            this.cmbParagraphAfterUnit.Name = "cmbParagraphAfterUnit";
            this.cmbParagraphAfterUnit.Size = new System.Drawing.Size(75, 20);
            this.cmbParagraphAfterUnit.TabIndex = 5;
            this.cmbParagraphAfterUnit.SelectedIndexChanged += new System.EventHandler(this.cmbParagraphAfterUnit_SelectedIndexChanged);
            // 
            // cmbParagraphBeforeUnit
            // 
            this.cmbParagraphBeforeUnit.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbParagraphBeforeUnit.FormattingEnabled = true;
            this.cmbParagraphBeforeUnit.Location = new System.Drawing.Point(242, 18);
            this.cmbParagraphBeforeUnit.Name = "cmbParagraphBeforeUnit";
            this.cmbParagraphBeforeUnit.Size = new System.Drawing.Size(75, 20);
            this.cmbParagraphBeforeUnit.TabIndex = 2;
            this.cmbParagraphBeforeUnit.SelectedIndexChanged += new System.EventHandler(this.cmbParagraphBeforeUnit_SelectedIndexChanged);
            // 
            // cmbLineSpacingUnit
            // 
            this.cmbLineSpacingUnit.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbLineSpacingUnit.FormattingEnabled = true;
            this.cmbLineSpacingUnit.Location = new System.Drawing.Point(242, 72);
            this.cmbLineSpacingUnit.Name = "cmbLineSpacingUnit";
            this.cmbLineSpacingUnit.Size = new System.Drawing.Size(75, 20);
            this.cmbLineSpacingUnit.TabIndex = 8;
            this.cmbLineSpacingUnit.SelectedIndexChanged += new System.EventHandler(this.cmbLineSpacingUnit_SelectedIndexChanged);
            // 
            // 行距
            // 
            this.行距.AutoSize = true;
            this.行距.Location = new System.Drawing.Point(29, 77);
            this.行距.Name = "行距";
            this.行距.Size = new System.Drawing.Size(53, 12);
            this.行距.TabIndex = 6;
            this.行距.Text = "行距(N):";
            // 
            // nupdLineSpacing
            // 
            this.nupdLineSpacing.DecimalPlaces = 1;
            this.nupdLineSpacing.Increment = new decimal(new int[] {
            5,
            0,
            0,
            65536});
            this.nupdLineSpacing.Location = new System.Drawing.Point(88, 72);
            this.nupdLineSpacing.Name = "nupdLineSpacing";
            this.nupdLineSpacing.Size = new System.Drawing.Size(148, 21);
            this.nupdLineSpacing.TabIndex = 7;
            this.nupdLineSpacing.ValueChanged += new System.EventHandler(this.nupdLineSpacing_ValueChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(29, 23);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(53, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "段前(&B):";
            // 
            // nupdParagraphAfter
            // 
            this.nupdParagraphAfter.DecimalPlaces = 1;
            this.nupdParagraphAfter.Increment = new decimal(new int[] {
            5,
            0,
            0,
            65536});
            this.nupdParagraphAfter.Location = new System.Drawing.Point(88, 45);
            this.nupdParagraphAfter.Name = "nupdParagraphAfter";
            this.nupdParagraphAfter.Size = new System.Drawing.Size(148, 21);
            this.nupdParagraphAfter.TabIndex = 4;
            this.nupdParagraphAfter.ValueChanged += new System.EventHandler(this.nupdParagraphAfter_ValueChanged);
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(29, 50);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(53, 12);
            this.label10.TabIndex = 3;
            this.label10.Text = "段后(&F):";
            // 
            // nupdParagraphBefore
            // 
            this.nupdParagraphBefore.DecimalPlaces = 1;
            this.nupdParagraphBefore.Increment = new decimal(new int[] {
            5,
            0,
            0,
            65536});
            this.nupdParagraphBefore.Location = new System.Drawing.Point(88, 18);
            this.nupdParagraphBefore.Name = "nupdParagraphBefore";
            this.nupdParagraphBefore.Size = new System.Drawing.Size(148, 21);
            this.nupdParagraphBefore.TabIndex = 1;
            this.nupdParagraphBefore.ValueChanged += new System.EventHandler(this.nupdParagraphBefore_ValueChanged);
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Controls.Add(this.cmbProofReadFontSize);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.cmbProofReadWesternFontName);
            this.groupBox1.Controls.Add(this.cmbProofReadAsianFontName);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Location = new System.Drawing.Point(3, 3);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(414, 102);
            this.groupBox1.TabIndex = 2;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "校对报告字体设置";
            // 
            // cmbProofReadFontSize
            // 
            this.cmbProofReadFontSize.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbProofReadFontSize.FormattingEnabled = true;
            this.cmbProofReadFontSize.Items.AddRange(new object[] {
            "初号",
            "小初",
            "一号",
            "小一",
            "二号",
            "小二",
            "三号",
            "小三",
            "四号",
            "小四",
            "五号",
            "小五",
            "六号",
            "小六",
            "七号",
            "八号"});
            this.cmbProofReadFontSize.Location = new System.Drawing.Point(88, 72);
            this.cmbProofReadFontSize.Name = "cmbProofReadFontSize";
            this.cmbProofReadFontSize.Size = new System.Drawing.Size(148, 20);
            this.cmbProofReadFontSize.TabIndex = 5;
            this.cmbProofReadFontSize.SelectedIndexChanged += new System.EventHandler(this.cmbProofReadFontSize_SelectedIndexChanged);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(29, 77);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(53, 12);
            this.label4.TabIndex = 4;
            this.label4.Text = "字号(&S):";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(5, 49);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(77, 12);
            this.label3.TabIndex = 2;
            this.label3.Text = "西文字体(&W):";
            // 
            // cmbProofReadWesternFontName
            // 
            this.cmbProofReadWesternFontName.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbProofReadWesternFontName.FormattingEnabled = true;
            this.cmbProofReadWesternFontName.Location = new System.Drawing.Point(88, 46);
            this.cmbProofReadWesternFontName.Name = "cmbProofReadWesternFontName";
            this.cmbProofReadWesternFontName.Size = new System.Drawing.Size(148, 20);
            this.cmbProofReadWesternFontName.TabIndex = 3;
            this.cmbProofReadWesternFontName.SelectedIndexChanged += new System.EventHandler(this.cmbProofReadWesternFontName_SelectedIndexChanged);
            // 
            // cmbProofReadAsianFontName
            // 
            this.cmbProofReadAsianFontName.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbProofReadAsianFontName.FormattingEnabled = true;
            this.cmbProofReadAsianFontName.Location = new System.Drawing.Point(88, 19);
            this.cmbProofReadAsianFontName.Name = "cmbProofReadAsianFontName";
            this.cmbProofReadAsianFontName.Size = new System.Drawing.Size(148, 20);
            this.cmbProofReadAsianFontName.TabIndex = 1;
            this.cmbProofReadAsianFontName.SelectedIndexChanged += new System.EventHandler(this.cmbProofReadAsianFontName_SelectedIndexChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(5, 23);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(77, 12);
            this.label2.TabIndex = 0;
            this.label2.Text = "中文字体(&A):";
            // 
            // ProofReadFormat
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox1);
            this.Name = "ProofReadFormat";
            this.Size = new System.Drawing.Size(420, 280);
            this.Load += new System.EventHandler(this.ProofReadFormat_Load);
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nupdLineSpacing)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nupdParagraphAfter)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nupdParagraphBefore)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.ComboBox cmbParagraphAfterUnit;
        private System.Windows.Forms.ComboBox cmbParagraphBeforeUnit;
        private System.Windows.Forms.ComboBox cmbLineSpacingUnit;
        private System.Windows.Forms.Label 行距;
        private System.Windows.Forms.NumericUpDown nupdLineSpacing;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.NumericUpDown nupdParagraphAfter;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.NumericUpDown nupdParagraphBefore;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.ComboBox cmbProofReadFontSize;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ComboBox cmbProofReadWesternFontName;
        private System.Windows.Forms.ComboBox cmbProofReadAsianFontName;
        private System.Windows.Forms.Label label2;
    }
}
