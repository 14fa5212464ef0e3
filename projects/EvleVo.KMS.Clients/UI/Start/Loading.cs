using System.Drawing;
using System.Windows.Forms;

namespace EvleVo.KMS.Clients.UI
{
    /// <summary>
    /// The splash shown while the client starts: the first message opens it, each message shows
    /// what is being done, Complete closes it.
    /// </summary>
    public class Loading : Form
    {
        private static Loading current;
        private readonly Label lblMessage = new Label { Dock = DockStyle.Bottom, Height = 30, TextAlign = ContentAlignment.MiddleCenter };

        private Loading()
        {
            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.CenterScreen;
            ShowInTaskbar = false;
            TopMost = true;
            BackColor = Color.FromArgb(209, 222, 239);
            ClientSize = new Size(420, 160);
            Controls.Add(lblMessage);
            Controls.Add(new Label { Dock = DockStyle.Fill, Text = "EvleVo", Font = new Font(FontFamily.GenericSansSerif, 24F, FontStyle.Bold), TextAlign = ContentAlignment.MiddleCenter });
        }

        /// <summary>Shows the message on the splash, opening it first when it is not shown.</summary>
        public static void SendMessage(string message)
        {
            if (current == null || current.IsDisposed)
            {
                current = new Loading();
                current.Show();
            }
            current.lblMessage.Text = message;
            current.Refresh();
            Application.DoEvents();
        }

        /// <summary>Closes the splash.</summary>
        public static void Complete()
        {
            if (current != null && !current.IsDisposed)
            {
                current.Close();
                current.Dispose();
            }
            current = null;
        }
    }
}
