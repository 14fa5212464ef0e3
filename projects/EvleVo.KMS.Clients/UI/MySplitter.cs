/*
 * Frames the splitter bar with a pen-drawn line on each panel's inner edge, padding each panel by
 * the pen's width so child controls stay clear of the lines.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace EvleVo.KMS.Clients.UI
{
    public class MySplitter : SplitContainer
    {
        public MySplitter()
        {
            BordPen = new Pen(Color.FromArgb(255, 103, 138, 194), 1);
        }

        protected override void CreateHandle()
        {
            // All paddings use the pen width read here, so a pen assigned later changes the lines
            // but not these paddings.
            Padding = new Padding(0, (Int32)BordPen.Width, 0, 0);

            this.Panel1.Paint += Panel1_Paint;
            this.Panel1.Padding = new Padding(0, 0, (Int32)BordPen.Width, 0);

            this.Panel2.Paint += Panel2_Paint;
            this.Panel2.Padding = new Padding((Int32)BordPen.Width, 0, 0, 0);

            base.CreateHandle();
        }

        public Pen BordPen
        {
            get;
            set;
        }

        void Panel2_Paint(object sender, PaintEventArgs e)
        {
            e.Graphics.DrawLine(this.BordPen, 0, 0, 0, Panel2.Height - (Int32)BordPen.Width);
        }

        void Panel1_Paint(object sender, PaintEventArgs e)
        {
            // With a 1-pixel pen on a 200-pixel-wide panel, the line runs at x = 199, the last
            // column.
            e.Graphics.DrawLine(this.BordPen, Panel1.Width - BordPen.Width, 0, Panel1.Width - BordPen.Width, Panel1.Height - (Int32)BordPen.Width);
        }
    }
}
