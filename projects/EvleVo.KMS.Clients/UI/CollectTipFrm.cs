/*
 * Shows a borderless tip window with a text at a given screen point. Setting Text or Point stores
 * the value and calls ChangePointAndFont, which copies the text into the auto-sized label, moves
 * the window, and sizes it to the label plus 10 pixels. The two-argument constructor fills the
 * point field before assigning Text, so both values are applied in one pass.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace EvleVo.KMS.Clients.UI
{
    public partial class CollectTipFrm : Form
    {
        public CollectTipFrm()
        {
            InitializeComponent();
        }
        private string text;

        public string Text
        {
            get { return text; }
            set 
            { 
                text = value;
                this.ChangePointAndFont();
            }
        }


        private Point point;

        public Point Point
        {
            get { return point; }
            set {
                point = value;
                this.ChangePointAndFont();
            }
        }

        

        public CollectTipFrm(String Text, Point p)
            : this()
        {
            // Assigns the field rather than the property, so the window is not moved before the
            // text is set. The Text setter that follows applies both values at once.
            this.point = p;
            this.Text = Text;
        }

        private void CollectTipFrm_Load(object sender, EventArgs e)
        {
            // Places the window again on Load, so the stored point holds once the form is shown.
            this.SetDesktopLocation(point.X, point.Y);
        }

        private void ChangePointAndFont()
        {
            this.label1.Text = text;
            this.SetDesktopLocation(point.X, point.Y);
            // The label is AutoSize, so its size follows the text. A 41x12 label gives a 51x22
            // window, and with no border the label's 3,4 offset stays inside it.
            this.Width = this.label1.Width + 10;
            this.Height = this.label1.Height + 10;
        }


      
    }
}
