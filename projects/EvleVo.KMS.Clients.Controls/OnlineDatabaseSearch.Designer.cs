namespace EvleVo.KMS.Clients.Controls
{
    partial class OnlineDatabaseSearch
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
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.checkEnabledInSearch = new System.Windows.Forms.CheckBox();
            this.txtSearchUrlTemplate = new System.Windows.Forms.TextBox();
            this.comboxEncoding = new System.Windows.Forms.ComboBox();
            this.numDepthOfDiscovery = new System.Windows.Forms.NumericUpDown();
            this.languagePicker1 = new EvleVo.KMS.Clients.Controls.LanguagePicker();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            ((System.ComponentModel.ISupportInitialize)(this.numDepthOfDiscovery)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(6, 24);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(77, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "搜索地址(&T):";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(6, 51);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(77, 12);
            this.label2.TabIndex = 1;
            this.label2.Text = "网站语言(&L):";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(6, 77);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(77, 12);
            this.label3.TabIndex = 2;
            this.label3.Text = "网站编码(&E):";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(6, 103);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(77, 12);
            this.label4.TabIndex = 3;
            this.label4.Text = "搜索深度(&D):";
            // 
            // checkEnabledInSearch
            // 
            this.checkEnabledInSearch.AutoSize = true;
            this.checkEnabledInSearch.Location = new System.Drawing.Point(89, 126);
            this.checkEnabledInSearch.Name = "checkEnabledInSearch";
            this.checkEnabledInSearch.Size = new System.Drawing.Size(234, 16);
            this.checkEnabledInSearch.TabIndex = 4;
            this.checkEnabledInSearch.Text = "允许通过此网站进行元数据自动更新(&U)";
            this.checkEnabledInSearch.UseVisualStyleBackColor = true;
            // 
            // txtSearchUrlTemplate
            // 
            this.txtSearchUrlTemplate.Location = new System.Drawing.Point(89, 20);
            this.txtSearchUrlTemplate.Name = "txtSearchUrlTemplate";
            this.txtSearchUrlTemplate.Size = new System.Drawing.Size(501, 21);
            this.txtSearchUrlTemplate.TabIndex = 5;
            this.txtSearchUrlTemplate.TextChanged += new System.EventHandler(this.txtSearchUrlTemplate_TextChanged);
            this.txtSearchUrlTemplate.KeyDown += new System.Windows.Forms.KeyEventHandler(this.TextBox_KeyDown);
            // 
            // comboxEncoding
            // 
            this.comboxEncoding.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboxEncoding.FormattingEnabled = true;
            this.comboxEncoding.Location = new System.Drawing.Point(89, 73);
            this.comboxEncoding.Name = "comboxEncoding";
            this.comboxEncoding.Size = new System.Drawing.Size(501, 20);
            this.comboxEncoding.TabIndex = 7;
            // 
            // numDepthOfDiscovery
            // 
            this.numDepthOfDiscovery.Location = new System.Drawing.Point(89, 99);
            this.numDepthOfDiscovery.Name = "numDepthOfDiscovery";
            this.numDepthOfDiscovery.Size = new System.Drawing.Size(501, 21);
            this.numDepthOfDiscovery.TabIndex = 8;
            // 
            // languagePicker1
            // 
            this.languagePicker1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.languagePicker1.FormattingEnabled = true;
            this.languagePicker1.Location = new System.Drawing.Point(89, 47);
            this.languagePicker1.Name = "languagePicker1";
            this.languagePicker1.SelectedItem = null;
            this.languagePicker1.ShowAllNeutralLanguages = false;
            this.languagePicker1.Size = new System.Drawing.Size(501, 20);
            this.languagePicker1.TabIndex = 9;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.numDepthOfDiscovery);
            this.groupBox1.Controls.Add(this.languagePicker1);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.comboxEncoding);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.txtSearchUrlTemplate);
            this.groupBox1.Controls.Add(this.checkEnabledInSearch);
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(596, 480);
            this.groupBox1.TabIndex = 10;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "搜索配置";
            // 
            // OnlineDatabaseSearch
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBox1);
            this.Name = "OnlineDatabaseSearch";
            this.Size = new System.Drawing.Size(596, 480);
            this.Load += new System.EventHandler(this.OnlineDatabaseSearch_Load);
            ((System.ComponentModel.ISupportInitialize)(this.numDepthOfDiscovery)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.CheckBox checkEnabledInSearch;
        private System.Windows.Forms.TextBox txtSearchUrlTemplate;
        private System.Windows.Forms.ComboBox comboxEncoding;
        private System.Windows.Forms.NumericUpDown numDepthOfDiscovery;
        private LanguagePicker languagePicker1;
        private System.Windows.Forms.GroupBox groupBox1;
    }
}
