namespace EvleVo.KMS.Clients.UI.Controls
{
    partial class KnowledgeCard_Other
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
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.knowledgeCardDetail1 = new KnowledgeCardDetail();
            this.SuspendLayout();
            // 
            // textBox1
            // 
            this.textBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBox1.BackColor = System.Drawing.SystemColors.Window;
            this.textBox1.Location = new System.Drawing.Point(2, 0);
            this.textBox1.Multiline = true;
            this.textBox1.Name = "textBox1";
            this.textBox1.ReadOnly = true;
            this.textBox1.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.textBox1.Size = new System.Drawing.Size(528, 450);
            this.textBox1.TabIndex = 0;
            // 
            // knowledgeCardDetail1
            // 
            this.knowledgeCardDetail1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.knowledgeCardDetail1.KnowledgeCardSouce = null;
            this.knowledgeCardDetail1.Location = new System.Drawing.Point(0, 453);
            this.knowledgeCardDetail1.Name = "knowledgeCardDetail1";
            this.knowledgeCardDetail1.Size = new System.Drawing.Size(530, 175);
            this.knowledgeCardDetail1.TabIndex = 1;
            // 
            // KnowledgeCard_Other
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(530, 628);
            this.Controls.Add(this.knowledgeCardDetail1);
            this.Controls.Add(this.textBox1);
            this.Name = "KnowledgeCard_Other";
            this.Text = "KnowledgeCard_Other";
            this.Load += new System.EventHandler(this.KnowledgeCard_Other_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.TextBox textBox1;
        private KnowledgeCardDetail knowledgeCardDetail1;
    }
}
