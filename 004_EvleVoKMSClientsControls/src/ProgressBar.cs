using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace EvleVo.KMS.Clients.Controls
{
    // Written for the build: the progress dialog the client's long jobs run under (CusToolMenu's sharing,
    // LiteratureTakeTree's feed removal). Start runs the job on its own thread and returns when it ends;
    // the job reports through SendMessage.
    public class ProgressBar : Form
    {
        private Label label = new Label();
        private System.Windows.Forms.ProgressBar bar = new System.Windows.Forms.ProgressBar();

        public ProgressBar(string message, string caption)
        {
            this.Text = caption;
            this.ClientSize = new Size(360, 64);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.ControlBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.label.Text = message;
            this.label.Location = new Point(12, 9);
            this.label.Size = new Size(336, 16);
            this.bar.Location = new Point(12, 32);
            this.bar.Size = new Size(336, 20);
            this.Controls.Add(this.label);
            this.Controls.Add(this.bar);
        }

        /// <summary>
        /// Runs start(parameter) on a new thread and shows the dialog until it ends.
        /// </summary>
        public void Start(ParameterizedThreadStart start, object parameter)
        {
            Thread thread = new Thread(delegate(object obj)
            {
                try
                {
                    start(obj);
                }
                finally
                {
                    this.BeginInvoke(new MethodInvoker(this.Close));
                }
            });
            thread.IsBackground = true;
            this.Shown += delegate { thread.Start(parameter); };
            this.ShowDialog();
        }

        /// <summary>
        /// Shows the progress (0 to 1) and the message; may be called from any thread.
        /// </summary>
        public void SendMessage(float value, string message)
        {
            MethodInvoker show = delegate
            {
                this.label.Text = message;
                this.bar.Value = (int)(Math.Min(Math.Max(value, 0), 1) * 100);
            };
            if (this.InvokeRequired)
                this.BeginInvoke(show);
            else
                show();
        }
    }
}
