namespace EvleVo.KMS.Clients.Controls
{
    partial class StyleMultiLanguage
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
            this.tctlMultiLanguage = new System.Windows.Forms.TabControl();
            this.SuspendLayout();
            // 
            // tctlMultiLanguage
            // 
            this.tctlMultiLanguage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tctlMultiLanguage.Location = new System.Drawing.Point(0, 0);
            this.tctlMultiLanguage.Name = "tctlMultiLanguage";
            this.tctlMultiLanguage.SelectedIndex = 0;
            this.tctlMultiLanguage.Size = new System.Drawing.Size(419, 507);
            this.tctlMultiLanguage.TabIndex = 0;
            this.tctlMultiLanguage.SelectedIndexChanged += new System.EventHandler(this.tctlMultiLanguage_SelectedIndexChanged);
            // 
            // StyleMultiLanguage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.tctlMultiLanguage);
            this.Name = "StyleMultiLanguage";
            this.Size = new System.Drawing.Size(419, 507);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.TabControl tctlMultiLanguage;
    }
}
