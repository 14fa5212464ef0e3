// The update wizard's progress page: the step, its progress (0-1 download, 1-2 setup) and the new functions.
using System;
using System.Windows.Forms;

namespace EvleVo.KMS.Clients.Updating.Controls
{
    public class ProgressBar : UserControl
    {
        private Label label = new Label();
        private System.Windows.Forms.ProgressBar bar = new System.Windows.Forms.ProgressBar();
        private TextBox functions = new TextBox();
        private float value;

        public ProgressBar()
        {
            label.Dock = DockStyle.Top;
            bar.Dock = DockStyle.Top;
            bar.Maximum = 200;
            functions.Dock = DockStyle.Fill;
            functions.Multiline = true;
            functions.ReadOnly = true;
            functions.ScrollBars = ScrollBars.Vertical;
            Controls.Add(functions);
            Controls.Add(bar);
            Controls.Add(label);
        }

        /// <summary>The new functions of the packages being installed.</summary>
        public string NewFunctions { get; set; }

        public void SendMessage(string message)
        {
            SendMessage(value, message);
        }

        /// <summary>Shows the step; value runs from 0 to 2. May be called from any thread.</summary>
        public void SendMessage(float value, string message)
        {
            this.value = value;
            MethodInvoker show = () =>
            {
                label.Text = message;
                bar.Value = (int)(Math.Min(Math.Max(value, 0), 2) * 100);
                functions.Text = NewFunctions;
            };
            if (InvokeRequired) Invoke(show); else show();
        }
    }
}
