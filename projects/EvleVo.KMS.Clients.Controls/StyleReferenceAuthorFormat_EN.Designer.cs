namespace EvleVo.KMS.Clients.Controls
{
    partial class StyleReferenceAuthorFormat_EN
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.panel3 = new System.Windows.Forms.Panel();
            this.rdoNameToUpper = new System.Windows.Forms.RadioButton();
            this.rdoNameFirstLetterToUpper = new System.Windows.Forms.RadioButton();
            this.rdoNameNoChange = new System.Windows.Forms.RadioButton();
            this.label7 = new System.Windows.Forms.Label();
            this.panel2 = new System.Windows.Forms.Panel();
            this.rdoFirstLetterAndSpace = new System.Windows.Forms.RadioButton();
            this.rdoFirstLetterAndSpot = new System.Windows.Forms.RadioButton();
            this.rdoFirstLetterCapitalization = new System.Windows.Forms.RadioButton();
            this.rdoNameKeepOld = new System.Windows.Forms.RadioButton();
            this.label6 = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.rdoFamilyNameCommaAndName = new System.Windows.Forms.RadioButton();
            this.rdoNameAndFamilyName = new System.Windows.Forms.RadioButton();
            this.rdoFamilyNameSpaceAndName = new System.Windows.Forms.RadioButton();
            this.label5 = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.txtLastAuthorSign = new System.Windows.Forms.TextBox();
            this.lblLastAuthorSign = new System.Windows.Forms.Label();
            this.txtAuthorBetweenSign = new System.Windows.Forms.TextBox();
            this.lblAuthorBetweenSign = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label2 = new System.Windows.Forms.Label();
            this.txtAuthroReplaceSign = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.nupAuthorNumber = new System.Windows.Forms.NumericUpDown();
            this.rdoShowAuthorF = new System.Windows.Forms.RadioButton();
            this.rdoShowAuthorT = new System.Windows.Forms.RadioButton();
            this.ttCue = new System.Windows.Forms.ToolTip(this.components);
            this.groupBox3.SuspendLayout();
            this.panel3.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nupAuthorNumber)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.panel3);
            this.groupBox3.Controls.Add(this.panel2);
            this.groupBox3.Controls.Add(this.panel1);
            this.groupBox3.Location = new System.Drawing.Point(3, 160);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(412, 227);
            this.groupBox3.TabIndex = 2;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "作者姓名";
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.rdoNameToUpper);
            this.panel3.Controls.Add(this.rdoNameFirstLetterToUpper);
            this.panel3.Controls.Add(this.rdoNameNoChange);
            this.panel3.Controls.Add(this.label7);
            this.panel3.Location = new System.Drawing.Point(6, 146);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(356, 72);
            this.panel3.TabIndex = 2;
            // 
            // rdoNameToUpper
            // 
            this.rdoNameToUpper.AutoSize = true;
            this.rdoNameToUpper.Location = new System.Drawing.Point(97, 51);
            this.rdoNameToUpper.Name = "rdoNameToUpper";
            this.rdoNameToUpper.Size = new System.Drawing.Size(83, 16);
            this.rdoNameToUpper.TabIndex = 2;
            this.rdoNameToUpper.Text = "姓全部大写";
            this.rdoNameToUpper.UseVisualStyleBackColor = true;
            this.rdoNameToUpper.CheckedChanged += new System.EventHandler(this.rdoNameToUpper_CheckedChanged);
            // 
            // rdoNameFirstLetterToUpper
            // 
            this.rdoNameFirstLetterToUpper.AutoSize = true;
            this.rdoNameFirstLetterToUpper.Location = new System.Drawing.Point(97, 29);
            this.rdoNameFirstLetterToUpper.Name = "rdoNameFirstLetterToUpper";
            this.rdoNameFirstLetterToUpper.Size = new System.Drawing.Size(95, 16);
            this.rdoNameFirstLetterToUpper.TabIndex = 1;
            this.rdoNameFirstLetterToUpper.Text = "姓首字母大写";
            this.rdoNameFirstLetterToUpper.UseVisualStyleBackColor = true;
            this.rdoNameFirstLetterToUpper.CheckedChanged += new System.EventHandler(this.rdoNameFirstLetterToUpper_CheckedChanged);
            // 
            // rdoNameNoChange
            // 
            this.rdoNameNoChange.AutoSize = true;
            this.rdoNameNoChange.Checked = true;
            this.rdoNameNoChange.Location = new System.Drawing.Point(97, 5);
            this.rdoNameNoChange.Name = "rdoNameNoChange";
            this.rdoNameNoChange.Size = new System.Drawing.Size(95, 16);
            this.rdoNameNoChange.TabIndex = 0;
            this.rdoNameNoChange.TabStop = true;
            this.rdoNameNoChange.Text = "姓大小写不变";
            this.rdoNameNoChange.UseVisualStyleBackColor = true;
            this.rdoNameNoChange.CheckedChanged += new System.EventHandler(this.rdoNameNoChange_CheckedChanged);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(8, 7);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(83, 12);
            this.label7.TabIndex = 5;
            this.label7.Text = "作者姓大小写:";
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.rdoFirstLetterAndSpace);
            this.panel2.Controls.Add(this.rdoFirstLetterAndSpot);
            this.panel2.Controls.Add(this.rdoFirstLetterCapitalization);
            this.panel2.Controls.Add(this.rdoNameKeepOld);
            this.panel2.Controls.Add(this.label6);
            this.panel2.Location = new System.Drawing.Point(6, 51);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(356, 90);
            this.panel2.TabIndex = 1;
            // 
            // rdoFirstLetterAndSpace
            // 
            this.rdoFirstLetterAndSpace.AutoSize = true;
            this.rdoFirstLetterAndSpace.Location = new System.Drawing.Point(97, 69);
            this.rdoFirstLetterAndSpace.Name = "rdoFirstLetterAndSpace";
            this.rdoFirstLetterAndSpace.Size = new System.Drawing.Size(167, 16);
            this.rdoFirstLetterAndSpace.TabIndex = 3;
            this.rdoFirstLetterAndSpace.TabStop = true;
            this.rdoFirstLetterAndSpace.Text = "名缩写为首字母大写和空格";
            this.ttCue.SetToolTip(this.rdoFirstLetterAndSpace, " ");
            this.rdoFirstLetterAndSpace.UseVisualStyleBackColor = true;
            this.rdoFirstLetterAndSpace.CheckedChanged += new System.EventHandler(this.rdoFirstLetterAndSpace_CheckedChanged);
            // 
            // rdoFirstLetterAndSpot
            // 
            this.rdoFirstLetterAndSpot.AutoSize = true;
            this.rdoFirstLetterAndSpot.Location = new System.Drawing.Point(97, 25);
            this.rdoFirstLetterAndSpot.Name = "rdoFirstLetterAndSpot";
            this.rdoFirstLetterAndSpot.Size = new System.Drawing.Size(161, 16);
            this.rdoFirstLetterAndSpot.TabIndex = 1;
            this.rdoFirstLetterAndSpot.TabStop = true;
            this.rdoFirstLetterAndSpot.Text = "名缩写为首字母大写和\".\"";
            this.ttCue.SetToolTip(this.rdoFirstLetterAndSpot, " ");
            this.rdoFirstLetterAndSpot.UseVisualStyleBackColor = true;
            this.rdoFirstLetterAndSpot.CheckedChanged += new System.EventHandler(this.rdoFirstLetterAndSpot_CheckedChanged);
            // 
            // rdoFirstLetterCapitalization
            // 
            this.rdoFirstLetterCapitalization.AutoSize = true;
            this.rdoFirstLetterCapitalization.Location = new System.Drawing.Point(97, 47);
            this.rdoFirstLetterCapitalization.Name = "rdoFirstLetterCapitalization";
            this.rdoFirstLetterCapitalization.Size = new System.Drawing.Size(131, 16);
            this.rdoFirstLetterCapitalization.TabIndex = 2;
            this.rdoFirstLetterCapitalization.TabStop = true;
            this.rdoFirstLetterCapitalization.Text = "名缩写为首字母大写";
            this.ttCue.SetToolTip(this.rdoFirstLetterCapitalization, " ");
            this.rdoFirstLetterCapitalization.UseVisualStyleBackColor = true;
            this.rdoFirstLetterCapitalization.CheckedChanged += new System.EventHandler(this.rdoFirstLetterCapitalization_CheckedChanged);
            // 
            // rdoNameKeepOld
            // 
            this.rdoNameKeepOld.AutoSize = true;
            this.rdoNameKeepOld.Checked = true;
            this.rdoNameKeepOld.Location = new System.Drawing.Point(97, 3);
            this.rdoNameKeepOld.Name = "rdoNameKeepOld";
            this.rdoNameKeepOld.Size = new System.Drawing.Size(71, 16);
            this.rdoNameKeepOld.TabIndex = 0;
            this.rdoNameKeepOld.TabStop = true;
            this.rdoNameKeepOld.Text = "名不缩写";
            this.ttCue.SetToolTip(this.rdoNameKeepOld, " ");
            this.rdoNameKeepOld.UseVisualStyleBackColor = true;
            this.rdoNameKeepOld.CheckedChanged += new System.EventHandler(this.rdoNameKeepOld_CheckedChanged);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(20, 5);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(71, 12);
            this.label6.TabIndex = 0;
            this.label6.Text = "作者名缩写:";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.rdoFamilyNameCommaAndName);
            this.panel1.Controls.Add(this.rdoNameAndFamilyName);
            this.panel1.Controls.Add(this.rdoFamilyNameSpaceAndName);
            this.panel1.Controls.Add(this.label5);
            this.panel1.Location = new System.Drawing.Point(6, 14);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(356, 35);
            this.panel1.TabIndex = 0;
            // 
            // rdoFamilyNameCommaAndName
            // 
            this.rdoFamilyNameCommaAndName.AutoSize = true;
            this.rdoFamilyNameCommaAndName.Location = new System.Drawing.Point(215, 9);
            this.rdoFamilyNameCommaAndName.Name = "rdoFamilyNameCommaAndName";
            this.rdoFamilyNameCommaAndName.Size = new System.Drawing.Size(59, 16);
            this.rdoFamilyNameCommaAndName.TabIndex = 3;
            this.rdoFamilyNameCommaAndName.TabStop = true;
            this.rdoFamilyNameCommaAndName.Text = "姓, 名";
            this.ttCue.SetToolTip(this.rdoFamilyNameCommaAndName, " ");
            this.rdoFamilyNameCommaAndName.UseVisualStyleBackColor = true;
            this.rdoFamilyNameCommaAndName.CheckedChanged += new System.EventHandler(this.rdoFamilyNameCommaAndName_CheckedChanged);
            // 
            // rdoNameAndFamilyName
            // 
            this.rdoNameAndFamilyName.AutoSize = true;
            this.rdoNameAndFamilyName.Location = new System.Drawing.Point(156, 9);
            this.rdoNameAndFamilyName.Name = "rdoNameAndFamilyName";
            this.rdoNameAndFamilyName.Size = new System.Drawing.Size(53, 16);
            this.rdoNameAndFamilyName.TabIndex = 2;
            this.rdoNameAndFamilyName.Text = "名 姓";
            this.ttCue.SetToolTip(this.rdoNameAndFamilyName, " ");
            this.rdoNameAndFamilyName.UseVisualStyleBackColor = true;
            this.rdoNameAndFamilyName.CheckedChanged += new System.EventHandler(this.rdoNameAndFamilyName_CheckedChanged);
            // 
            // rdoFamilyNameSpaceAndName
            // 
            this.rdoFamilyNameSpaceAndName.AutoSize = true;
            this.rdoFamilyNameSpaceAndName.Location = new System.Drawing.Point(97, 9);
            this.rdoFamilyNameSpaceAndName.Name = "rdoFamilyNameSpaceAndName";
            this.rdoFamilyNameSpaceAndName.Size = new System.Drawing.Size(53, 16);
            this.rdoFamilyNameSpaceAndName.TabIndex = 1;
            this.rdoFamilyNameSpaceAndName.Text = "姓 名";
            this.ttCue.SetToolTip(this.rdoFamilyNameSpaceAndName, " ");
            this.rdoFamilyNameSpaceAndName.UseVisualStyleBackColor = true;
            this.rdoFamilyNameSpaceAndName.CheckedChanged += new System.EventHandler(this.rdoFamilyNameSpaceAndName_CheckedChanged);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(8, 11);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(83, 12);
            this.label5.TabIndex = 0;
            this.label5.Text = "姓名显示格式:";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.txtLastAuthorSign);
            this.groupBox2.Controls.Add(this.lblLastAuthorSign);
            this.groupBox2.Controls.Add(this.txtAuthorBetweenSign);
            this.groupBox2.Controls.Add(this.lblAuthorBetweenSign);
            this.groupBox2.Location = new System.Drawing.Point(3, 78);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(412, 76);
            this.groupBox2.TabIndex = 1;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "作者分隔符";
            // 
            // txtLastAuthorSign
            // 
            this.txtLastAuthorSign.Location = new System.Drawing.Point(167, 46);
            this.txtLastAuthorSign.Name = "txtLastAuthorSign";
            this.txtLastAuthorSign.Size = new System.Drawing.Size(82, 21);
            this.txtLastAuthorSign.TabIndex = 3;
            this.txtLastAuthorSign.TextChanged += new System.EventHandler(this.txtLastAuthorSign_TextChanged);
            this.txtLastAuthorSign.Leave += new System.EventHandler(this.txtLastAuthorSign_Leave);
            // 
            // lblLastAuthorSign
            // 
            this.lblLastAuthorSign.AutoSize = true;
            this.lblLastAuthorSign.Location = new System.Drawing.Point(6, 49);
            this.lblLastAuthorSign.Name = "lblLastAuthorSign";
            this.lblLastAuthorSign.Size = new System.Drawing.Size(155, 12);
            this.lblLastAuthorSign.TabIndex = 2;
            this.lblLastAuthorSign.Text = "最后两个作者之间的分隔符:";
            this.ttCue.SetToolTip(this.lblLastAuthorSign, " ");
            // 
            // txtAuthorBetweenSign
            // 
            this.txtAuthorBetweenSign.Location = new System.Drawing.Point(167, 19);
            this.txtAuthorBetweenSign.Name = "txtAuthorBetweenSign";
            this.txtAuthorBetweenSign.Size = new System.Drawing.Size(82, 21);
            this.txtAuthorBetweenSign.TabIndex = 1;
            this.txtAuthorBetweenSign.TextChanged += new System.EventHandler(this.txtAuthorBetweenSign_TextChanged);
            this.txtAuthorBetweenSign.Leave += new System.EventHandler(this.txtAuthorBetweenSign_Leave);
            // 
            // lblAuthorBetweenSign
            // 
            this.lblAuthorBetweenSign.AutoSize = true;
            this.lblAuthorBetweenSign.Location = new System.Drawing.Point(30, 23);
            this.lblAuthorBetweenSign.Name = "lblAuthorBetweenSign";
            this.lblAuthorBetweenSign.Size = new System.Drawing.Size(131, 12);
            this.lblAuthorBetweenSign.TabIndex = 0;
            this.lblAuthorBetweenSign.Text = "作者之间的分隔符采用:";
            this.ttCue.SetToolTip(this.lblAuthorBetweenSign, " ");
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.txtAuthroReplaceSign);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.nupAuthorNumber);
            this.groupBox1.Controls.Add(this.rdoShowAuthorF);
            this.groupBox1.Controls.Add(this.rdoShowAuthorT);
            this.groupBox1.Location = new System.Drawing.Point(3, 3);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(412, 69);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "作者格式";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(349, 22);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(29, 12);
            this.label2.TabIndex = 4;
            this.label2.Text = "代替";
            this.ttCue.SetToolTip(this.label2, " ");
            // 
            // txtAuthroReplaceSign
            // 
            this.txtAuthroReplaceSign.Location = new System.Drawing.Point(291, 17);
            this.txtAuthroReplaceSign.Name = "txtAuthroReplaceSign";
            this.txtAuthroReplaceSign.Size = new System.Drawing.Size(52, 21);
            this.txtAuthroReplaceSign.TabIndex = 3;
            this.txtAuthroReplaceSign.TextChanged += new System.EventHandler(this.txtAuthroReplaceSign_TextChanged);
            this.txtAuthroReplaceSign.Leave += new System.EventHandler(this.txtAuthroReplaceSign_Leave);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(184, 22);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(101, 12);
            this.label1.TabIndex = 2;
            this.label1.Text = "作者，后面作者用";
            this.ttCue.SetToolTip(this.label1, " ");
            // 
            // nupAuthorNumber
            // 
            this.nupAuthorNumber.Location = new System.Drawing.Point(122, 17);
            this.nupAuthorNumber.Maximum = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.nupAuthorNumber.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nupAuthorNumber.Name = "nupAuthorNumber";
            this.nupAuthorNumber.Size = new System.Drawing.Size(56, 21);
            this.nupAuthorNumber.TabIndex = 1;
            this.nupAuthorNumber.Value = new decimal(new int[] {
            3,
            0,
            0,
            0});
            this.nupAuthorNumber.ValueChanged += new System.EventHandler(this.nupAuthorNumber_ValueChanged);
            // 
            // rdoShowAuthorF
            // 
            this.rdoShowAuthorF.AutoSize = true;
            this.rdoShowAuthorF.Location = new System.Drawing.Point(33, 43);
            this.rdoShowAuthorF.Name = "rdoShowAuthorF";
            this.rdoShowAuthorF.Size = new System.Drawing.Size(119, 16);
            this.rdoShowAuthorF.TabIndex = 5;
            this.rdoShowAuthorF.Text = "列出所有作者姓名";
            this.ttCue.SetToolTip(this.rdoShowAuthorF, " ");
            this.rdoShowAuthorF.UseVisualStyleBackColor = true;
            this.rdoShowAuthorF.CheckedChanged += new System.EventHandler(this.rdoShowAuthorF_CheckedChanged);
            // 
            // rdoShowAuthorT
            // 
            this.rdoShowAuthorT.AutoSize = true;
            this.rdoShowAuthorT.Checked = true;
            this.rdoShowAuthorT.Location = new System.Drawing.Point(33, 20);
            this.rdoShowAuthorT.Name = "rdoShowAuthorT";
            this.rdoShowAuthorT.Size = new System.Drawing.Size(83, 16);
            this.rdoShowAuthorT.TabIndex = 0;
            this.rdoShowAuthorT.TabStop = true;
            this.rdoShowAuthorT.Text = "只列出前面";
            this.ttCue.SetToolTip(this.rdoShowAuthorT, " ");
            this.rdoShowAuthorT.UseVisualStyleBackColor = true;
            this.rdoShowAuthorT.CheckedChanged += new System.EventHandler(this.rdoShowAuthorT_CheckedChanged);
            // 
            // ttCue
            // 
            this.ttCue.AutomaticDelay = 0;
            this.ttCue.AutoPopDelay = 32767;
            this.ttCue.BackColor = System.Drawing.Color.White;
            this.ttCue.InitialDelay = 0;
            this.ttCue.OwnerDraw = true;
            this.ttCue.ReshowDelay = 0;
            this.ttCue.Draw += new System.Windows.Forms.DrawToolTipEventHandler(this.ttCue_Draw);
            this.ttCue.Popup += new System.Windows.Forms.PopupEventHandler(this.ttCue_Popup);
            // 
            // StyleReferenceAuthorFormat_EN
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Name = "StyleReferenceAuthorFormat_EN";
            this.Size = new System.Drawing.Size(418, 506);
            this.Load += new System.EventHandler(this.StyleReferenceAuthorFormat_Load);
            this.groupBox3.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nupAuthorNumber)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TextBox txtLastAuthorSign;
        private System.Windows.Forms.TextBox txtAuthorBetweenSign;
        private System.Windows.Forms.Label lblLastAuthorSign;
        private System.Windows.Forms.ToolTip ttCue;
        private System.Windows.Forms.RadioButton rdoNameToUpper;
        private System.Windows.Forms.Label lblAuthorBetweenSign;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.RadioButton rdoNameAndFamilyName;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox txtAuthroReplaceSign;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.NumericUpDown nupAuthorNumber;
        private System.Windows.Forms.RadioButton rdoShowAuthorF;
        private System.Windows.Forms.RadioButton rdoShowAuthorT;
        private System.Windows.Forms.RadioButton rdoFamilyNameCommaAndName;
        private System.Windows.Forms.RadioButton rdoNameNoChange;
        private System.Windows.Forms.RadioButton rdoNameFirstLetterToUpper;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.RadioButton rdoFirstLetterAndSpace;
        private System.Windows.Forms.RadioButton rdoFirstLetterAndSpot;
        private System.Windows.Forms.RadioButton rdoFirstLetterCapitalization;
        private System.Windows.Forms.RadioButton rdoNameKeepOld;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.RadioButton rdoFamilyNameSpaceAndName;
        private System.Windows.Forms.Label label5;
    }
}
