/*
 * Displays a caller-supplied string in a fixed-size, read-only, scrollable text box that fills the
 * dialog, centred on its parent and kept out of the taskbar.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using EvleVo.KMS.Clients.Model;
using EvleVo.KMS.Clients.Resources;
using Ixririo.EvleVo.Tool;
using EvleVo.KMS.Clients.Configuration;
namespace EvleVo.KMS.Clients.UI
{
    public class ClipboardContext : Form
    {
        private System.ComponentModel.IContainer components;
        private TextBox textBoxContext;

        public ClipboardContext(string text)
        {
            InitializeComponent();
            this.Icon = Resources.EvleVo;
            // Must follow InitializeComponent, which creates textBoxContext; before that call the
            // field is null.
            this.textBoxContext.Text = text;
        }
        private void buttonSure_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        protected override void Dispose(bool disposing)
        {
            // Disposes the designer components only on explicit disposal, not when called from a
            // finalizer.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.textBoxContext = new TextBox();
            this.SuspendLayout();
            // 
            // textBoxContext
            // 
            this.textBoxContext.BackColor = SystemColors.Window;
            this.textBoxContext.Dock = DockStyle.Fill;
            this.textBoxContext.Location = new Point(0, 0);
            this.textBoxContext.Multiline = true;
            this.textBoxContext.Name = "textBoxContext";
            this.textBoxContext.ReadOnly = true;
            this.textBoxContext.ScrollBars = ScrollBars.Both;
            this.textBoxContext.Size = new Size(291, 187);
            this.textBoxContext.TabIndex = 0;
            // 
            // ClipboardContext
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(291, 187);
            this.Controls.Add(this.textBoxContext);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.Name = "ClipboardContext";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "查看";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
