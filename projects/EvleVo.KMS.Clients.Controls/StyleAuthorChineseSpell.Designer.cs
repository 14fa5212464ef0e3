namespace EvleVo.KMS.Clients.Controls
{
    public partial class StyleAuthorChineseSpell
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

        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.rdoFamilyNameAllLowerCase = new System.Windows.Forms.RadioButton();
            this.rdoFamilyNameFirstLetterCapitalization = new System.Windows.Forms.RadioButton();
            this.rdoFamilyNameAllCapitalization = new System.Windows.Forms.RadioButton();
            this.rdoMiddleNameAllLowerCase = new System.Windows.Forms.RadioButton();
            this.rdoMiddleNameFirstLetterCapitalization = new System.Windows.Forms.RadioButton();
            this.rdoMiddleNameAllCapitalization = new System.Windows.Forms.RadioButton();
            this.rdoNameAllLowerCase = new System.Windows.Forms.RadioButton();
            this.rdoNameFirstLetterCapitalization = new System.Windows.Forms.RadioButton();
            this.rdoNameAllCapitalization = new System.Windows.Forms.RadioButton();
            this.label5 = new System.Windows.Forms.Label();
            this.txtSeparator = new System.Windows.Forms.TextBox();
            this.rdoUserDefined = new System.Windows.Forms.RadioButton();
            this.rdoSpacesSeparator = new System.Windows.Forms.RadioButton();
            this.rdoNonSeparator = new System.Windows.Forms.RadioButton();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.btnClose = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.SuspendLayout();
            // 
            // rdoFamilyNameAllLowerCase
            // 
            this.rdoFamilyNameAllLowerCase.AutoSize = true;
            this.rdoFamilyNameAllLowerCase.Location = new System.Drawing.Point(184, 20);
            this.rdoFamilyNameAllLowerCase.Name = "rdoFamilyNameAllLowerCase";
            this.rdoFamilyNameAllLowerCase.Size = new System.Drawing.Size(71, 16);
            this.rdoFamilyNameAllLowerCase.TabIndex = 3;
            this.rdoFamilyNameAllLowerCase.TabStop = true;
            this.rdoFamilyNameAllLowerCase.Text = "全部小写";
            this.rdoFamilyNameAllLowerCase.UseVisualStyleBackColor = true;
            this.rdoFamilyNameAllLowerCase.CheckedChanged += new System.EventHandler(this.rdoFamilyNameAllLowerCase_CheckedChanged);
            // 
            // rdoFamilyNameFirstLetterCapitalization
            // 
            this.rdoFamilyNameFirstLetterCapitalization.AutoSize = true;
            this.rdoFamilyNameFirstLetterCapitalization.Location = new System.Drawing.Point(84, 20);
            this.rdoFamilyNameFirstLetterCapitalization.Name = "rdoFamilyNameFirstLetterCapitalization";
            this.rdoFamilyNameFirstLetterCapitalization.Size = new System.Drawing.Size(95, 16);
            this.rdoFamilyNameFirstLetterCapitalization.TabIndex = 2;
            this.rdoFamilyNameFirstLetterCapitalization.TabStop = true;
            this.rdoFamilyNameFirstLetterCapitalization.Text = "仅首字母大写";
            this.rdoFamilyNameFirstLetterCapitalization.UseVisualStyleBackColor = true;
            this.rdoFamilyNameFirstLetterCapitalization.CheckedChanged += new System.EventHandler(this.rdoFamilyNameFirstLetterCapitalization_CheckedChanged);
            // 
            // rdoFamilyNameAllCapitalization
            // 
            this.rdoFamilyNameAllCapitalization.AutoSize = true;
            this.rdoFamilyNameAllCapitalization.Location = new System.Drawing.Point(10, 20);
            this.rdoFamilyNameAllCapitalization.Name = "rdoFamilyNameAllCapitalization";
            this.rdoFamilyNameAllCapitalization.Size = new System.Drawing.Size(71, 16);
            this.rdoFamilyNameAllCapitalization.TabIndex = 1;
            this.rdoFamilyNameAllCapitalization.TabStop = true;
            this.rdoFamilyNameAllCapitalization.Text = "全部大写";
            this.rdoFamilyNameAllCapitalization.UseVisualStyleBackColor = true;
            this.rdoFamilyNameAllCapitalization.CheckedChanged += new System.EventHandler(this.rdoFamilyNameAllCapitalization_CheckedChanged);
            // 
            // rdoMiddleNameAllLowerCase
            // 
            this.rdoMiddleNameAllLowerCase.AutoSize = true;
            this.rdoMiddleNameAllLowerCase.Location = new System.Drawing.Point(184, 21);
            this.rdoMiddleNameAllLowerCase.Name = "rdoMiddleNameAllLowerCase";
            this.rdoMiddleNameAllLowerCase.Size = new System.Drawing.Size(71, 16);
            this.rdoMiddleNameAllLowerCase.TabIndex = 3;
            this.rdoMiddleNameAllLowerCase.TabStop = true;
            this.rdoMiddleNameAllLowerCase.Text = "全部小写";
            this.rdoMiddleNameAllLowerCase.UseVisualStyleBackColor = true;
            this.rdoMiddleNameAllLowerCase.CheckedChanged += new System.EventHandler(this.rdoMiddleNameAllLowerCase_CheckedChanged);
            // 
            // rdoMiddleNameFirstLetterCapitalization
            // 
            this.rdoMiddleNameFirstLetterCapitalization.AutoSize = true;
            this.rdoMiddleNameFirstLetterCapitalization.Location = new System.Drawing.Point(83, 21);
            this.rdoMiddleNameFirstLetterCapitalization.Name = "rdoMiddleNameFirstLetterCapitalization";
            this.rdoMiddleNameFirstLetterCapitalization.Size = new System.Drawing.Size(95, 16);
            this.rdoMiddleNameFirstLetterCapitalization.TabIndex = 2;
            this.rdoMiddleNameFirstLetterCapitalization.TabStop = true;
            this.rdoMiddleNameFirstLetterCapitalization.Text = "仅首字母大写";
            this.rdoMiddleNameFirstLetterCapitalization.UseVisualStyleBackColor = true;
            this.rdoMiddleNameFirstLetterCapitalization.CheckedChanged += new System.EventHandler(this.rdoMiddleNameFirstLetterCapitalization_CheckedChanged);
            // 
            // rdoMiddleNameAllCapitalization
            // 
            this.rdoMiddleNameAllCapitalization.AutoSize = true;
            this.rdoMiddleNameAllCapitalization.Location = new System.Drawing.Point(9, 21);
            this.rdoMiddleNameAllCapitalization.Name = "rdoMiddleNameAllCapitalization";
            this.rdoMiddleNameAllCapitalization.Size = new System.Drawing.Size(71, 16);
            this.rdoMiddleNameAllCapitalization.TabIndex = 1;
            this.rdoMiddleNameAllCapitalization.TabStop = true;
            this.rdoMiddleNameAllCapitalization.Text = "全部大写";
            this.rdoMiddleNameAllCapitalization.UseVisualStyleBackColor = true;
            this.rdoMiddleNameAllCapitalization.CheckedChanged += new System.EventHandler(this.rdoMiddleNameAllCapitalization_CheckedChanged);
            // 
            // rdoNameAllLowerCase
            // 
            this.rdoNameAllLowerCase.AutoSize = true;
            this.rdoNameAllLowerCase.Location = new System.Drawing.Point(184, 20);
            this.rdoNameAllLowerCase.Name = "rdoNameAllLowerCase";
            this.rdoNameAllLowerCase.Size = new System.Drawing.Size(71, 16);
            this.rdoNameAllLowerCase.TabIndex = 3;
            this.rdoNameAllLowerCase.TabStop = true;
            this.rdoNameAllLowerCase.Text = "全部小写";
            this.rdoNameAllLowerCase.UseVisualStyleBackColor = true;
            this.rdoNameAllLowerCase.CheckedChanged += new System.EventHandler(this.rdoNameAllLowerCase_CheckedChanged);
            // 
            // rdoNameFirstLetterCapitalization
            // 
            this.rdoNameFirstLetterCapitalization.AutoSize = true;
            this.rdoNameFirstLetterCapitalization.Location = new System.Drawing.Point(84, 20);
            this.rdoNameFirstLetterCapitalization.Name = "rdoNameFirstLetterCapitalization";
            this.rdoNameFirstLetterCapitalization.Size = new System.Drawing.Size(95, 16);
            this.rdoNameFirstLetterCapitalization.TabIndex = 2;
            this.rdoNameFirstLetterCapitalization.TabStop = true;
            this.rdoNameFirstLetterCapitalization.Text = "仅首字母大写";
            this.rdoNameFirstLetterCapitalization.UseVisualStyleBackColor = true;
            this.rdoNameFirstLetterCapitalization.CheckedChanged += new System.EventHandler(this.rdoNameFirstLetterCapitalization_CheckedChanged);
            // 
            // rdoNameAllCapitalization
            // 
            this.rdoNameAllCapitalization.AutoSize = true;
            this.rdoNameAllCapitalization.Location = new System.Drawing.Point(10, 20);
            this.rdoNameAllCapitalization.Name = "rdoNameAllCapitalization";
            this.rdoNameAllCapitalization.Size = new System.Drawing.Size(71, 16);
            this.rdoNameAllCapitalization.TabIndex = 1;
            this.rdoNameAllCapitalization.TabStop = true;
            this.rdoNameAllCapitalization.Text = "全部大写";
            this.rdoNameAllCapitalization.UseVisualStyleBackColor = true;
            this.rdoNameAllCapitalization.CheckedChanged += new System.EventHandler(this.rdoNameAllCapitalization_CheckedChanged);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(328, 21);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(29, 12);
            this.label5.TabIndex = 5;
            this.label5.Text = "分隔";
            // 
            // txtSeparator
            // 
            this.txtSeparator.Location = new System.Drawing.Point(223, 17);
            this.txtSeparator.Name = "txtSeparator";
            this.txtSeparator.Size = new System.Drawing.Size(100, 21);
            this.txtSeparator.TabIndex = 4;
            this.txtSeparator.TextChanged += new System.EventHandler(this.txtSeparator_TextChanged);
            this.txtSeparator.Leave += new System.EventHandler(this.txtSeparator_Leave);
            // 
            // rdoUserDefined
            // 
            this.rdoUserDefined.AutoSize = true;
            this.rdoUserDefined.Location = new System.Drawing.Point(184, 19);
            this.rdoUserDefined.Name = "rdoUserDefined";
            this.rdoUserDefined.Size = new System.Drawing.Size(35, 16);
            this.rdoUserDefined.TabIndex = 3;
            this.rdoUserDefined.TabStop = true;
            this.rdoUserDefined.Text = "用";
            this.rdoUserDefined.UseVisualStyleBackColor = true;
            this.rdoUserDefined.CheckedChanged += new System.EventHandler(this.rdoUserDefined_CheckedChanged);
            // 
            // rdoSpacesSeparator
            // 
            this.rdoSpacesSeparator.AutoSize = true;
            this.rdoSpacesSeparator.Location = new System.Drawing.Point(83, 19);
            this.rdoSpacesSeparator.Name = "rdoSpacesSeparator";
            this.rdoSpacesSeparator.Size = new System.Drawing.Size(83, 16);
            this.rdoSpacesSeparator.TabIndex = 2;
            this.rdoSpacesSeparator.TabStop = true;
            this.rdoSpacesSeparator.Text = "用空格分隔";
            this.rdoSpacesSeparator.UseVisualStyleBackColor = true;
            this.rdoSpacesSeparator.CheckedChanged += new System.EventHandler(this.rdoSpacesSeparator_CheckedChanged);
            // 
            // rdoNonSeparator
            // 
            this.rdoNonSeparator.AutoSize = true;
            this.rdoNonSeparator.Location = new System.Drawing.Point(9, 19);
            this.rdoNonSeparator.Name = "rdoNonSeparator";
            this.rdoNonSeparator.Size = new System.Drawing.Size(71, 16);
            this.rdoNonSeparator.TabIndex = 1;
            this.rdoNonSeparator.TabStop = true;
            this.rdoNonSeparator.Text = "无分隔符";
            this.rdoNonSeparator.UseVisualStyleBackColor = true;
            this.rdoNonSeparator.CheckedChanged += new System.EventHandler(this.rdoNonSeparator_CheckedChanged);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.rdoFamilyNameAllLowerCase);
            this.groupBox1.Controls.Add(this.rdoFamilyNameAllCapitalization);
            this.groupBox1.Controls.Add(this.rdoFamilyNameFirstLetterCapitalization);
            this.groupBox1.Location = new System.Drawing.Point(5, 8);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(363, 46);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "作者姓";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.rdoMiddleNameAllLowerCase);
            this.groupBox2.Controls.Add(this.rdoMiddleNameAllCapitalization);
            this.groupBox2.Controls.Add(this.rdoMiddleNameFirstLetterCapitalization);
            this.groupBox2.Location = new System.Drawing.Point(6, 58);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(363, 46);
            this.groupBox2.TabIndex = 1;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "作者中间名";
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.rdoNameAllLowerCase);
            this.groupBox3.Controls.Add(this.rdoNameAllCapitalization);
            this.groupBox3.Controls.Add(this.rdoNameFirstLetterCapitalization);
            this.groupBox3.Location = new System.Drawing.Point(5, 108);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(363, 46);
            this.groupBox3.TabIndex = 2;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "作者名";
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.label5);
            this.groupBox4.Controls.Add(this.rdoNonSeparator);
            this.groupBox4.Controls.Add(this.txtSeparator);
            this.groupBox4.Controls.Add(this.rdoSpacesSeparator);
            this.groupBox4.Controls.Add(this.rdoUserDefined);
            this.groupBox4.Location = new System.Drawing.Point(6, 158);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(363, 46);
            this.groupBox4.TabIndex = 3;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "中间名与名之间的分隔符";
            // 
            // btnClose
            // 
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Location = new System.Drawing.Point(285, 235);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 8;
            this.btnClose.Text = "确定";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // StyleAuthorChineseSpell
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(372, 275);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.groupBox4);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "StyleAuthorChineseSpell";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "汉语拼音作者格式编辑器";
            this.Load += new System.EventHandler(this.StyleAuthorChineseSpell_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.RadioButton rdoFamilyNameAllLowerCase;
        private System.Windows.Forms.RadioButton rdoFamilyNameFirstLetterCapitalization;
        private System.Windows.Forms.RadioButton rdoFamilyNameAllCapitalization;
        private System.Windows.Forms.RadioButton rdoMiddleNameAllLowerCase;
        private System.Windows.Forms.RadioButton rdoMiddleNameFirstLetterCapitalization;
        private System.Windows.Forms.RadioButton rdoMiddleNameAllCapitalization;
        private System.Windows.Forms.RadioButton rdoNameAllLowerCase;
        private System.Windows.Forms.RadioButton rdoNameFirstLetterCapitalization;
        private System.Windows.Forms.RadioButton rdoNameAllCapitalization;
        private System.Windows.Forms.RadioButton rdoUserDefined;
        private System.Windows.Forms.RadioButton rdoSpacesSeparator;
        private System.Windows.Forms.RadioButton rdoNonSeparator;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox txtSeparator;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.Button btnClose;
    }
}
