using System.Drawing;
using System.Windows.Forms;

namespace EvleVo.KMS.Clients.UI.Controls
{
    /// <summary>
    /// A toolbar button that is not a window of its own: its container draws it into the parent's
    /// buffer at Location and hands it the parent's mouse events, which it raises as its own.
    /// </summary>
    public class MyPictureBox : PictureBox
    {
        /// <summary>The container that draws this box; set when the container's handle exists.</summary>
        public new IMyPictureBoxContainer Parent { get; set; }

        /// <summary>Draws the background under the box and then its image into the container's buffer.</summary>
        public void ReDraw()
        {
            if (Parent == null || Parent.Graphic == null)
                return;
            Rectangle rect = new Rectangle(Location, Size);
            if (Parent.BackImage != null)
                Parent.Graphic.DrawImage(Parent.BackImage, rect, rect, GraphicsUnit.Pixel);
            if (Image != null)
                Parent.Graphic.DrawImage(Image, Location.X, Location.Y, Image.Width, Image.Height);
        }

        public void OnMouseDown()
        {
            if (Enabled)
                OnMouseDown(new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
        }

        public void OnMouseClick(Point clientPoint)
        {
            if (!Enabled)
                return;
            OnClick(new MouseEventArgs(MouseButtons.Left, 1, clientPoint.X, clientPoint.Y, 0));
            OnMouseClick(new MouseEventArgs(MouseButtons.Left, 1, clientPoint.X, clientPoint.Y, 0));
        }

        public void OnMouseMove(int x, int y)
        {
            if (Enabled)
                OnMouseMove(new MouseEventArgs(MouseButtons.None, 0, x, y, 0));
        }

        public void OnMouseLeave()
        {
            OnMouseLeave(new System.EventArgs());
        }
    }
}
