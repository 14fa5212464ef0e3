/*
 * A scrollable panel that draws one image scaled by a zoom factor. On each axis the image is
 * centred when its scaled size is smaller than the panel; otherwise the panel's auto-scroll offset
 * positions it. Setting the image or the zoom sets AutoScrollMinSize to the scaled size and
 * repaints, so the scroll bars follow the zoom. A right-click menu copies the image to the
 * clipboard.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace EvleVo.KMS.Clients.UI.Controls
{
    /// <summary>
    ///  包含图片的 panel,支持自动滚动和放大，缩小
    /// </summary>
    public class ImageCardShow : Panel
    {
        private Image sourceImage;
        private System.Drawing.Rectangle showRect;
        private double zoomFactor = 1;
        private IContainer components;

        public Image SourceImage
        {
            set
            {
                sourceImage = value;
                if (sourceImage != null)
                {
                    // The scroll extent is the scaled image size, e.g. a 400x300 image at factor
                    // 1.5 gives 600x450; assigning null keeps the old extent and does not repaint.
                    this.AutoScrollMinSize = new Size(Convert.ToInt32(sourceImage.Width * zoomFactor), Convert.ToInt32(sourceImage.Height * zoomFactor));
                    this.Invalidate();
                }
            }
            get { return sourceImage; }
        }


        public ImageCardShow()
        {
            InitializeComponent();
            // The same rectangle is reused by every paint, and OnPaint overwrites all four of its
            // fields before drawing.
            showRect = new System.Drawing.Rectangle(0, 0, 0, 0);
        }

        /// <summary>
        /// 缩放因子
        /// </summary>
        public double ZoomFactor
        {
            get { return this.zoomFactor; }
            set
            {
                // A factor of 10 or more is ignored and the previous factor stays in effect.
                if (value < 10)
                {
                    this.zoomFactor = value;
                    if (sourceImage != null)
                    {
                        this.AutoScrollMinSize = new Size(Convert.ToInt32(sourceImage.Width * zoomFactor), Convert.ToInt32(sourceImage.Height * zoomFactor));
                        this.Invalidate();
                    }
                }
            }
        }

        protected override void OnPaint(PaintEventArgs pe)
        {
            base.OnPaint(pe);
            if (sourceImage != null)
            {
                if (sourceImage.Width * zoomFactor < this.Width)
                {
                    // Centring example: a 500-pixel-wide panel with a 200-pixel image at factor
                    // 1.5 gives a width of 300, so X = (500 - 300) / 2 = 100.
                    showRect.X = Convert.ToInt32((this.Width - sourceImage.Width * zoomFactor) / 2);
                }
                else
                {
                    // AutoScrollPosition is zero or negative, so scrolling right moves the image
                    // left.
                    showRect.X = this.AutoScrollPosition.X;
                }
                if (sourceImage.Height * zoomFactor < this.Height)
                {
                    showRect.Y = Convert.ToInt32((this.Height - sourceImage.Height * zoomFactor) / 2);
                }
                else
                {
                    showRect.Y = this.AutoScrollPosition.Y;
                }
                showRect.Width = Convert.ToInt32(sourceImage.Width * zoomFactor);
                showRect.Height = Convert.ToInt32(sourceImage.Height * zoomFactor);
                pe.Graphics.DrawImage(sourceImage, showRect);
            }
        }

        protected override void OnResize(EventArgs eventargs)
        {
            base.OnResize(eventargs);
            // A repaint is needed because the centring in OnPaint depends on the current Width and
            // Height.
            this.Invalidate();
        }

        private void imageCopy_Click(object sender, EventArgs e)
        {
            try
            {
                if (sourceImage == null)
                {
                    return;
                }
                // Clipboard.SetImage throws ExternalException when the clipboard cannot be opened,
                // which the catch turns into a message box.
                Clipboard.SetImage(sourceImage);
            }
            catch (ExternalException)
            {
                MessageBox.Show("图像复制出错，请稍后再试", "错误提示");
            }
        }

        protected override void Dispose(bool disposing)
        {
            // The components container owns the context menu created in InitializeComponent.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        private ContextMenuStrip contextMenuStrip1;
        private ToolStripMenuItem imageCopy;

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.imageCopy = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.imageCopy});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(95, 26);
            // 
            // imageCopy
            // 
            this.imageCopy.Name = "imageCopy";
            this.imageCopy.Size = new System.Drawing.Size(94, 22);
            this.imageCopy.Text = "复制";
            this.imageCopy.Click += new System.EventHandler(this.imageCopy_Click);
            // 
            // ImageCardShow
            // 
            this.AutoScroll = true;
            this.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.ContextMenuStrip = this.contextMenuStrip1;
            this.contextMenuStrip1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

    }
}
