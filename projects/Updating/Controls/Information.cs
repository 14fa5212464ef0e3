// The update wizard's page of a title and a message.
using System.Drawing;
using System.Windows.Forms;

namespace EvleVo.KMS.Clients.Updating.Controls
{
    public class Information : UserControl
    {
        private Label title = new Label();
        private Label message = new Label();

        public Information()
        {
            title.Dock = DockStyle.Top;
            title.Height = 30;
            title.Font = new Font(Font.FontFamily, 11F, FontStyle.Bold);
            message.Dock = DockStyle.Fill;
            // The Fill control is added first. Docking is laid out from the last added control, so
            // the Top title takes its 30 pixels first and the message fills the rest.
            Controls.Add(message);
            Controls.Add(title);
        }

        public string Title { get { return title.Text; } set { title.Text = value; } }

        public string Message { get { return message.Text; } set { message.Text = value; } }
    }
}
