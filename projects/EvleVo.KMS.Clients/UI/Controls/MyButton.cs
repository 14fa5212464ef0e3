/*
 * Paints a tab-style button onto a Graphics and area handed in by ReInit, rather than being a
 * control itself. InitbackImage renders three cached bitmaps (selected, hover, normal) by tiling
 * the matching source image to the parent's button size and drawing Text on it. DrawButton then
 * copies the cache that fits the current state. Nothing is painted until ReInit has received a
 * non-null parent and Graphics. A new Text rebuilds the caches, while Selected and MouseOn only
 * repaint from them.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace EvleVo.KMS.Clients.UI.Controls {

    /// <summary>
    /// 我的按钮
    /// </summary>
    public class MyButton {
        #region 私有成员

        private string _Title;

        /// <summary>
        /// 是否按钮被选中了
        /// </summary>
        private bool _Selected;

        private string _text;

        /// <summary>
        /// 是否扔鼠标停留在上面
        /// </summary>
        private bool _MouseOn;

        /// <summary>
        /// The three cached images are button-sized renders with Text baked in; each is disposed
        /// before it is replaced.
        /// </summary>
        private Image _CacheSelectedImage;

        private Image _CacheMouseOnImage;

        private Image _CacheButtonImage;

        /// <summary>
        /// Set only by ReInit when both the parent and the Graphics are non-null; every drawing
        /// method returns early while it is false.
        /// </summary>
        private bool _inited;

        private TreeTabCustomControl _customControl;

        private Rectangle _rectangle;

        private Graphics _g;

        private bool _reDraw = true;

        /// <summary>
        /// Text the caches were rendered with; a mismatch makes InitbackImage rebuild all three.
        /// </summary>
        private string _cachedText;
        #endregion 私有成员

        public MyButton() {
        }

        #region 公有属性

        public Control InnerControl { get; set; }

        public string Text {
            get {
                return _text;
            }
            set {
                // Only a real change rebuilds the caches, because the text is drawn into them.
                if(_text != value) {
                    _text = value;
                    InitbackImage();
                    DrawButton();
                }
            }
        }

        public Image ButtonImage {
            get;
            set;
        }

        public Image SelectedButtonImage {
            get;
            set;
        }

        public Image MouseOnButtonImage {
            get;
            set;
        }

        public bool Selected {
            get {
                return _Selected;
            }
            set {
                // Toggling only repaints from the existing caches; in DrawButton Selected takes
                // priority over MouseOn.
                if(this.Selected != value) {
                    this._Selected = value;

                    _reDraw = true;
                    this.DrawButton();
                }
            }
        }

        public bool MouseOn {
            get {
                return _MouseOn;
            }
            set {
                if(_MouseOn != value) {
                    this._MouseOn = value;

                    _reDraw = true;
                    this.DrawButton();
                }
            }
        }

        public TreeTabCustomControl Parent {
            get;
            set;
        }

        public TreeTab ButtonTreeTab {
            get;
            set;
        }

        public String Title{
            get {
                return _Title;
            }
            set {
                _Title = value;
            }
        }
        #endregion


        /// <summary>
        /// Must run before anything is drawn; calling it again rebuilds any cache whose size no
        /// longer matches the parent's button size.
        /// </summary>
        public void ReInit(TreeTabCustomControl customControl, Rectangle rectangle, Graphics g) {
            Parent = _customControl = customControl;
            _rectangle = rectangle;
            _g = g;
            _inited = _customControl != null && _g != null;
            InitbackImage();
            DrawButton();
        }

        private void InitbackImage() {
            if(!_inited) {
                return;
            }
            int width = 0;
            int height = 0;
            // Top-aligned tabs use the parent's ButtonWidth, other alignments the parent's full
            // Width; for example, bottom alignment on a 300-pixel-wide parent gives 300-pixel-wide
            // caches.
            if(Parent != null) {
                if(Parent.DisplayAlignment == TabAlignment.Top) {
                    width = Parent.ButtonWidth;
                } else {
                    width = Parent.Width;
                }
            } else {
                width = _rectangle.Width;
            }
            if(Parent != null) {
                height = Parent.ButtonHeight;
            } else {
                height = _rectangle.Height;
            }
            
            // Rebuilds the cached selected image only when no cache exists yet, its size differs from
            // the target size or the text changed, so repeated redraws reuse it. SelectedButtonImage must
            // be set before the button is initialised.
            if(_CacheSelectedImage == null || _CacheSelectedImage.Width != width || _CacheSelectedImage.Height != height || _cachedText != Text) {
                if(_CacheSelectedImage != null) {
                    _CacheSelectedImage.Dispose();
                    _CacheSelectedImage = null;
                }
                // The Graphics of the source image only supplies the resolution for the new
                // bitmap.
                using(Graphics g = Graphics.FromImage(SelectedButtonImage)) {
                    _CacheSelectedImage = new Bitmap(width, height, g);
                }
                DrawNewImage(_CacheSelectedImage, SelectedButtonImage);
            }
            if(_CacheMouseOnImage == null || _CacheMouseOnImage.Width != width || _CacheMouseOnImage.Height != height || _cachedText != Text) {
                if(_CacheMouseOnImage != null) {
                    _CacheMouseOnImage.Dispose();
                    _CacheMouseOnImage = null;
                }
                using(Graphics g = Graphics.FromImage(MouseOnButtonImage)) {
                    _CacheMouseOnImage = new Bitmap(width, height, g);
                }
                DrawNewImage(_CacheMouseOnImage, MouseOnButtonImage);
            }
            if(_CacheButtonImage == null || _CacheButtonImage.Width != width || _CacheButtonImage.Height != height || _cachedText != Text) {
                if(_CacheButtonImage != null) {
                    _CacheButtonImage.Dispose();
                    _CacheButtonImage = null;
                }
                using(Graphics g = Graphics.FromImage(ButtonImage)) {
                    _CacheButtonImage = new Bitmap(width, height, g);
                }
                DrawNewImage(_CacheButtonImage, ButtonImage);
            }
            // Stored after all three checks, so a text change rebuilds each cache in the same
            // call.
            _cachedText = Text;
           
        }

        /// <summary>
        /// Fills the target row by row, one source height apart: each row starts with the whole
        /// source at x = 0 and is extended to the right with a 20-pixel strip. For Bottom alignment
        /// the strip is the source's rightmost 20 columns; otherwise it stays a blank bitmap.
        /// Example: a 100-wide source in a 150-wide target places strips at x = 100, 120 and 140.
        /// </summary>
        private void DrawNewImage(Image tager, Image souces) {
            if(!_inited) {
                return;
            }
            Image sourcesEnd = new Bitmap((20), souces.Height);
            if(Parent.DisplayAlignment == TabAlignment.Bottom) {
                using(Graphics endG = Graphics.FromImage(sourcesEnd)) {
                    endG.DrawImage(souces, new Rectangle(0, 0, 20, souces.Height), new Rectangle(souces.Width - 20, 0, 20, souces.Height), GraphicsUnit.Pixel);
                }
            }
            using(Graphics g = Graphics.FromImage(tager)) {
                // The ellipse uses _rectangle in the cache's own coordinates before the source is
                // tiled over it.
                g.FillEllipse(new SolidBrush(Parent.BackColor), _rectangle);
                for(int j = 0; j < tager.Height; j += souces.Height) {
                    g.DrawImage(souces, new Point(0, j));
                    for(int i = souces.Width; i < tager.Width; i += sourcesEnd.Width) {
                        g.DrawImage(sourcesEnd, new Point(i, j));
                    }
                }
                if(Parent.DisplayAlignment == TabAlignment.Bottom) {
                    // Bottom-aligned tabs get a one-pixel line along the last row.
                    g.DrawLine(new Pen(Color.FromArgb(255, 103, 138, 194)), new Point(0, tager.Height - 1), new Point(tager.Width - 1, tager.Height - 1));
                }
                // Text is drawn at a fixed (3, 3) offset in the parent's Font, with no centring or
                // wrapping.
                g.DrawString(Text, Parent.Font, Brushes.Black, new Point(3, 3));
            }
        }

        /// <summary>
        /// Picks the cache by priority Selected, then MouseOn, then normal. It paints an ellipse of
        /// the parent's BackColor over _rectangle on the shared Graphics, then scales the chosen
        /// cache into that rectangle.
        /// </summary>
        public virtual void DrawButton() {
            if(!_inited) {
                return;
            }
            Image image = null;
            if(Selected) {
                image = _CacheSelectedImage;
            } else if(MouseOn) {
                image = _CacheMouseOnImage;
            } else {
                image = _CacheButtonImage;
            }
            _g.FillEllipse(new SolidBrush(Parent.BackColor), _rectangle);
            _g.DrawImage(image, _rectangle);
        }
    }
}
