using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace EvleVo.KMS.Clients.Controls
{
    /// <summary>
    /// A progress dialog for a long job: Start runs the job on a worker thread and shows the dialog
    /// until the job returns; the job reports its progress through SendMessage.
    /// </summary>
    public class ProgressBar : Form
    {
        private readonly System.Windows.Forms.ProgressBar bar = new System.Windows.Forms.ProgressBar();
        private readonly Label message = new Label();

        public ProgressBar(string text, string title)
        {
            Text = title;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ControlBox = false;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(360, 70);
            message.SetBounds(10, 8, 340, 20);
            message.Text = text;
            bar.SetBounds(10, 34, 340, 20);
            bar.Maximum = 100;
            Controls.Add(message);
            Controls.Add(bar);
        }

        /// <summary>Runs the job with its parameter and returns when it has ended.</summary>
        public void Start(ParameterizedThreadStart job, object parameter)
        {
            Thread thread = new Thread(delegate()
            {
                try
                {
                    job(parameter);
                }
                finally
                {
                    while (!IsHandleCreated)
                        Thread.Sleep(10);
                    BeginInvoke((MethodInvoker)Close);
                }
            });
            thread.IsBackground = true;
            thread.Start();
            ShowDialog();
        }

        /// <summary>Shows how far the job is (0 to 1) and what it is doing.</summary>
        public void SendMessage(float percent, string text)
        {
            MethodInvoker update = delegate
            {
                bar.Value = Math.Max(0, Math.Min(100, (int)(percent * 100)));
                message.Text = text;
            };
            if (IsHandleCreated && InvokeRequired)
                BeginInvoke(update);
            else
                update();
        }
    }
}
