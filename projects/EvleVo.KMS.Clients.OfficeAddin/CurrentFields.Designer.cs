namespace EvleVo.KMS.Clients.OfficeAddin
{
    partial class CurrentFields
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
            this.ListReferences = new System.Windows.Forms.ListBox();
            this.SuspendLayout();
            // 
            // ListReferences
            // 
            this.ListReferences.DisplayMember = "Title";
            this.ListReferences.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ListReferences.FormattingEnabled = true;
            this.ListReferences.ItemHeight = 12;
            this.ListReferences.Location = new System.Drawing.Point(0, 0);
            this.ListReferences.Name = "ListReferences";
            this.ListReferences.Size = new System.Drawing.Size(317, 196);
            this.ListReferences.TabIndex = 0;
            this.ListReferences.SelectedIndexChanged += new System.EventHandler(this.listBox_Fields_SelectedIndexChanged);
            this.ListReferences.DoubleClick += new System.EventHandler(this.listBox_Fields_DoubleClick);
            this.ListReferences.KeyDown += new System.Windows.Forms.KeyEventHandler(this.listBox_Fields_KeyDown);
            // 
            // CurrentFields
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(317, 197);
            this.Controls.Add(this.ListReferences);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CurrentFields";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "定位";
            this.Load += new System.EventHandler(this.frm_CurrentFields_Load);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.ListBox ListReferences;
    }
}
