/*
 * Draws a set of MyPictureBox items over a parent control through an off-screen buffer, and routes
 * the parent's mouse events to them. Nothing is allocated until the parent's HandleCreated event
 * fires. At that point InitGraphic allocates a 2000x2000 buffer, tiles the parent's
 * BackgroundImage into a bitmap of the same size, attaches each box to this container and redraws.
 * ReDraw rebuilds the buffer from the background and the boxes, while Refresh and the parent's
 * Paint only copy the existing buffer to the screen. Mouse events are hit-tested against the
 * boxes' bounds, and the box last under the pointer is remembered so it can be told when the
 * pointer leaves.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace EvleVo.KMS.Clients.UI.Controls
{
    public class MyPictureBoxContainer : IMyPictureBoxContainer
    {
        /// <summary>
        /// Stays null until the parent's handle is created, so the Graphic getter needs that event
        /// to have fired first.
        /// </summary>
        private BufferedGraphics _graphic;
        private Graphics _graphicParent;

        private BufferedGraphicsContext _context;
        private Control _parent;
        public Graphics Graphic
        {
            get { return _graphic.Graphics; }
        }

        /// <summary>
        /// The box the pointer was last over, or null. It is used to send OnMouseLeave when the
        /// pointer moves to another box, to empty space or off the parent.
        /// </summary>
        MyPictureBox lastOnButton;

        /// <summary>
        /// Covers the whole buffer with the tiled background, then lets each box redraw in list
        /// order, so later boxes end up on top. It then copies the buffer to the parent. Any
        /// exception is dropped, including the one raised when the buffer does not exist yet.
        /// </summary>
        public void ReDraw()
        {
            try
            {
                using (Graphics tempG = _parent.CreateGraphics())
                {
                    _graphic.Graphics.DrawImage(newImage, new Point(0, 0));
                    foreach (MyPictureBox pb in MyPictureBoxs)
                    {
                        pb.ReDraw();
                    }
                    _graphic.Render(tempG);
                }
            }
            catch { }
        }

        /// <summary>
        /// Copies the current buffer to the screen without redrawing anything into it.
        /// </summary>
        public void Refresh()
        {
            try
            {
                using (Graphics tempG = _parent.CreateGraphics())
                {
                    _graphic.Render(tempG);
                }
            }
            catch { }
        }

        /// <summary>
        /// Only subscribes to the parent's events. Drawing waits for HandleCreated.
        /// </summary>
        public MyPictureBoxContainer(Control parent)
        {
            _parent = parent;

            MyPictureBoxs = new List<MyPictureBox>();
            parent.HandleCreated += new EventHandler(parent_HandleCreated);
            parent.Paint += new PaintEventHandler(parent_Paint);

            parent.MouseMove += new MouseEventHandler(parent_MouseMove);
            parent.MouseDown += new MouseEventHandler(parent_MouseDown);
            parent.MouseClick += new MouseEventHandler(parent_MouseClick);
            parent.MouseLeave += new EventHandler(parent_MouseLeave);
        }

        private void parent_MouseLeave(object sender, EventArgs e)
        {
            if (lastOnButton != null)
            {
                lastOnButton.OnMouseLeave();
            }
            lastOnButton = null;
        }

        private void parent_MouseDown(object sender, MouseEventArgs e)
        {
            Point clientP = new Point(0, 0);
            MyPictureBox pb = GetPointPB(e.Location, ref clientP);
            if (pb != null)
            {
                pb.OnMouseDown();
            }
        }

        private void parent_MouseClick(object sender, MouseEventArgs e)
        {
            Point clientP = new Point(0, 0);
            MyPictureBox pb = GetPointPB(e.Location, ref clientP);
            if (pb != null)
            {
                pb.OnMouseClick(clientP);
            }
        }

        private void parent_MouseMove(object sender, MouseEventArgs e)
        {
            Point clientP = new Point(0, 0);
            MyPictureBox pb = GetPointPB(e.Location, ref clientP);
            if (pb != null)
            {
                // The box receives the parent's coordinates, not the box-relative point that
                // GetPointPB computes.
                pb.OnMouseMove(e.X, e.Y);
                // A leave is sent to the previous box only when the pointer has moved directly
                // onto a different box.
                if (lastOnButton != null && lastOnButton != pb)
                {
                    lastOnButton.OnMouseLeave();
                }
                lastOnButton = pb;
            }
            else
            {
                if (lastOnButton != null)
                {
                    lastOnButton.OnMouseLeave();
                }
                lastOnButton = null;
            }
        }

        /// <summary>
        /// 得到特定点的MyPictureBox和对应的客户端坐标
        /// </summary>
        private MyPictureBox GetPointPB(Point p, ref Point clientPoint)
        {
            // Returns the first box in list order that contains the point. The bounds are strict,
            // so a point on a box's left or top edge misses it. For a box at (10,20) sized 30x40,
            // the point (15,25) hits it with clientPoint (5,5), while (10,25) misses.
            foreach (MyPictureBox b in MyPictureBoxs)
            {
                if (b.Location.X < p.X &&
                b.Location.X + b.Size.Width > p.X &&
                b.Location.Y < p.Y &&
                b.Location.Y + b.Size.Height > p.Y)
                {
                    clientPoint.X = p.X - b.Location.X;
                    clientPoint.Y = p.Y - b.Location.Y;

                    return b;
                }
            }
            return null;
        }

        void parent_Paint(object sender, PaintEventArgs e)
        {
            try
            {
                _graphic.Render(e.Graphics);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Creates the buffer context and a graphics object for the parent before InitGraphic uses
        /// both.
        /// </summary>
        void parent_HandleCreated(object sender, EventArgs e)
        {
            _context = new BufferedGraphicsContext();
            _graphicParent = _parent.CreateGraphics();

            InitGraphic();
        }

        Bitmap newImage;

        /// <summary>
        /// 背景图
        /// </summary>
        public Bitmap BackImage
        {
            get
            {
                return newImage;
            }
        }


        /// <summary>
        /// Disposes any earlier buffer, then rebuilds it at a fixed 2000x2000 whatever the parent's
        /// size. Anything beyond that area is not buffered.
        /// </summary>
        private void InitGraphic()
        {
            if (_graphic != null)
            {
                _graphic.Dispose();
            }
            _graphic = _context.Allocate(_graphicParent, new Rectangle(0, 0, 2000, 2000));
            newImage = new Bitmap(2000, 2000);

            // Reads the parent's BackgroundImage dimensions, so the parent needs a background
            // image by this point.
            DrawNewImage(newImage, _parent.BackgroundImage);

            _graphic.Graphics.DrawImage(newImage, new Point(0, 0));

            foreach (MyPictureBox item in MyPictureBoxs)
            {
                // Gives every box this container as its Parent before the first ReDraw.
                item.Parent = this;
            }
            ReDraw();
        }

        public List<MyPictureBox> MyPictureBoxs
        {
            get;
            set;
        }
        /// <summary>
        /// 复制图片以合适的长度
        /// </summary>
        private void DrawNewImage(Image tager, Image souces)
        {
            // Tiles the source image over the target, row by row. For a 300x200 source on the
            // 2000x2000 bitmap, the rows start at y = 0, 200 … 1800 and the columns at x = 0, 300
            // … 1800, and the last column is clipped.
            using (Graphics g = Graphics.FromImage(tager))
            {
                for (int y = 0; y < tager.Height; y += souces.Height)
                {
                    g.DrawImage(souces, new Point(0, y));
                    for (int x = souces.Width; x < tager.Width; x += souces.Width)
                    {
                        g.DrawImage(souces, new Point(x, y));
                    }
                }
            }
        }


    }
}
