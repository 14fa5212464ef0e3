// Stand-in for the PDF-viewer ActiveX wrapper (an AxHost; no COM here): a control that shows a PDF's pages as their text, read with PdfPig.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using EvvaVan;
using UglyToad.PdfPig;
using UglyToad.PdfPig.Content;

namespace AxEvvaVan
{
    public class _DFoxitReaderSDKEvents_OnClickEvent
    {
        public int clientX;
        public int clientY;

        public _DFoxitReaderSDKEvents_OnClickEvent(int clientX, int clientY)
        {
            this.clientX = clientX;
            this.clientY = clientY;
        }
    }

    public class _DFoxitReaderSDKEvents_OnRButtonClickEvent
    {
        public int clientX;
        public int clientY;

        public _DFoxitReaderSDKEvents_OnRButtonClickEvent(int clientX, int clientY)
        {
            this.clientX = clientX;
            this.clientY = clientY;
        }
    }

    public class _DFoxitReaderSDKEvents_OnContextMenuIndexEvent
    {
        public int nIndex;

        public _DFoxitReaderSDKEvents_OnContextMenuIndexEvent(int nIndex)
        {
            this.nIndex = nIndex;
        }
    }

    public class _DFoxitReaderSDKEvents_OnShowSavePromptEvent
    {
        public bool bShow;
        public int nResult;

        public _DFoxitReaderSDKEvents_OnShowSavePromptEvent(bool bShow, int nResult)
        {
            this.bShow = bShow;
            this.nResult = nResult;
        }
    }

    public delegate void _DFoxitReaderSDKEvents_OnClickEventHandler(object sender, _DFoxitReaderSDKEvents_OnClickEvent e);

    public delegate void _DFoxitReaderSDKEvents_OnRButtonClickEventHandler(object sender, _DFoxitReaderSDKEvents_OnRButtonClickEvent e);

    public delegate void _DFoxitReaderSDKEvents_OnContextMenuIndexEventHandler(object sender, _DFoxitReaderSDKEvents_OnContextMenuIndexEvent e);

    public delegate void _DFoxitReaderSDKEvents_OnShowSavePromptEventHandler(object sender, _DFoxitReaderSDKEvents_OnShowSavePromptEvent e);

    /// <summary>
    /// Shows one page at a time, its characters at their places on a white sheet and its notes as
    /// yellow boxes. Page indexes count from 0; page coordinates are PDF units with y upwards.
    /// ZoomLevel is set to 0 (actual size), 1 (fit page), 2 (fit width) or a percentage, and reads
    /// back as the percentage shown. A left click raises OnClick, a right click OnRButtonClick and
    /// the menu given by SetContextMenuString (OnContextMenuIndex counts its entries from 1), a
    /// double click on a note opens it. Notes are kept in memory and go to and from FDF files; the
    /// PDF file itself is never written. The title bar, tool bar, module path, language, tools and
    /// unlock calls have nothing to act on here and change nothing.
    /// </summary>
    public class AxFoxitReaderSDK : ScrollableControl, ISupportInitialize
    {
        private const int PageMargin = 10;
        private const float PointPixels = 96f / 72f;
        private PdfDocument pdf;
        private string path = string.Empty;
        private readonly Dictionary<int, Page> pages = new Dictionary<int, Page>();
        private readonly Dictionary<int, List<Letter>> letters = new Dictionary<int, List<Letter>>();
        internal readonly List<Annot> Annots = new List<Annot>();
        /// <summary>The open note pop-up; a click on the page closes it.</summary>
        internal Form OpenPopup;
        private bool modified;
        private int curPage;
        private int zoomLevel = 2;
        private short rotate;
        private readonly Stack<int> back = new Stack<int>();
        private readonly Stack<int> forward = new Stack<int>();
        private ContextMenuStrip menu;

        public new event _DFoxitReaderSDKEvents_OnClickEventHandler OnClick;
        public event _DFoxitReaderSDKEvents_OnRButtonClickEventHandler OnRButtonClick;
        public event _DFoxitReaderSDKEvents_OnContextMenuIndexEventHandler OnContextMenuIndex;
        public event _DFoxitReaderSDKEvents_OnShowSavePromptEventHandler OnShowSavePrompt;
        public event EventHandler OnDocumentChange;

        public AxFoxitReaderSDK()
        {
            DoubleBuffered = true;
            AutoScroll = true;
            BackColor = Color.Gray;
        }

        /// <summary>Kept for the designer code; the stand-in has no ActiveX state.</summary>
        public AxHost.State OcxState { get; set; }

        /// <summary>
        /// Empty here, as is EndInit; in AxHost this pair defers setting up the hosted ActiveX
        /// control until the designer has finished assigning its properties.
        /// </summary>
        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        /// <summary>The open file's path, or empty; setting it opens that file, or closes the document when empty.</summary>
        public virtual string FilePath
        {
            get { return path; }
            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    CloseFile();
                }
                else
                {
                    OpenFile(value, string.Empty);
                }
            }
        }

        public int PageCount => pdf == null ? 0 : pdf.NumberOfPages;

        public int CurPage
        {
            get { return curPage; }
            set
            {
                curPage = Clamp(value);
                UpdateView();
            }
        }

        public int ZoomLevel
        {
            get { return (int)Math.Round(Scale / PointPixels * 100); }
            set
            {
                zoomLevel = value > 2 ? Math.Max(10, Math.Min(1600, value)) : Math.Max(0, value);
                UpdateView();
            }
        }

        /// <summary>Quarter turns clockwise, 0 to 3.</summary>
        public short Rotate
        {
            get { return rotate; }
            set
            {
                rotate = (short)((value % 4 + 4) % 4);
                UpdateView();
            }
        }

        public string CurrentTool { get; set; } = "Hand Tool";

        public bool OpenFile(string filePath, string password)
        {
            CloseFile();
            try
            {
                pdf = PdfDocument.Open(filePath, string.IsNullOrEmpty(password) ? null : new ParsingOptions { Password = password });
            }
            catch (Exception)
            {
                return false;
            }
            path = filePath;
            curPage = 0;
            back.Clear();
            forward.Clear();
            modified = false;
            AutoScrollPosition = Point.Empty;
            UpdateView();
            return true;
        }

        /// <summary>When notes changed since the file was opened, OnShowSavePrompt is raised first.</summary>
        public void CloseFile()
        {
            if (pdf == null)
            {
                return;
            }
            if (modified && OnShowSavePrompt != null)
            {
                OnShowSavePrompt(this, new _DFoxitReaderSDKEvents_OnShowSavePromptEvent(true, 0));
            }
            pdf.Dispose();
            pdf = null;
            path = string.Empty;
            pages.Clear();
            letters.Clear();
            Annots.Clear();
            modified = false;
            UpdateView();
        }

        internal void Changed()
        {
            modified = true;
            Invalidate();
            OnDocumentChange?.Invoke(this, EventArgs.Empty);
        }

        public void ShowTitleBar(bool bShow)
        {
        }

        public void ShowToolBar(bool bShow)
        {
        }

        public void SetModulePath(string modulePath)
        {
        }

        public void UnLockActiveX(string licenseId, string unlockCode)
        {
        }

        public void SetCurrentLanguageByString(string language)
        {
        }

        /// <summary>Comma-separated entries of the right-click menu.</summary>
        public void SetContextMenuString(string menuString)
        {
            menu?.Dispose();
            menu = new ContextMenuStrip();
            string[] entries = (menuString ?? string.Empty).Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < entries.Length; i++)
            {
                int index = i + 1;
                menu.Items.Add(entries[i], null, (sender, e) => OnContextMenuIndex?.Invoke(this, new _DFoxitReaderSDKEvents_OnContextMenuIndexEvent(index)));
            }
        }

        public PDFPageAnnots GetPageAnnots(int pageIndex)
        {
            return new PageAnnots(this, pageIndex);
        }

        public void ExportAnnotsToFDFFile(string fdfPath)
        {
            Fdf.Export(fdfPath, path, Annots);
        }

        public void ImportAnnotsFromFDFFile(string fdfPath)
        {
            List<Annot> read = Fdf.Import(fdfPath, this);
            Annots.AddRange(read);
            if (read.Count > 0)
            {
                Changed();
            }
        }

        private int Clamp(int pageIndex)
        {
            return Math.Max(0, Math.Min(PageCount - 1, pageIndex));
        }

        public void GoToPage(int pageIndex)
        {
            if (Clamp(pageIndex) != curPage)
            {
                back.Push(curPage);
                forward.Clear();
            }
            CurPage = pageIndex;
            AutoScrollPosition = Point.Empty;
        }

        /// <summary>Shows the page scrolled so that the point is at the top left.</summary>
        public void GoToPagePos(int pageIndex, float pageX, float pageY)
        {
            GoToPage(pageIndex);
            PointF p = ToClient(pageX, pageY);
            AutoScrollPosition = new Point(Math.Max(0, (int)p.X - PageMargin), Math.Max(0, (int)p.Y - PageMargin));
        }

        public void GoToNextPage()
        {
            GoToPage(curPage + 1);
        }

        public void GoToPrevPage()
        {
            GoToPage(curPage - 1);
        }

        public void GoBackwardStack()
        {
            if (back.Count > 0)
            {
                forward.Push(curPage);
                CurPage = back.Pop();
            }
        }

        public void GoForwardStack()
        {
            if (forward.Count > 0)
            {
                back.Push(curPage);
                CurPage = forward.Pop();
            }
        }

        public void ConvertClientCoordToPageCoord(int clientX, int clientY, ref int pageIndex, ref float pageX, ref float pageY)
        {
            PointF p = ToPage(clientX, clientY);
            pageIndex = curPage;
            pageX = p.X;
            pageY = p.Y;
        }

        /// <summary>
        /// pageIndex is ignored and the point is always mapped onto the current page, the only one
        /// drawn, unlike the real control, which maps onto the page it is given.
        /// </summary>
        public void ConvertPageCoordToClientCoord(int pageIndex, float pageX, float pageY, ref int clientX, ref int clientY)
        {
            PointF p = ToClient(pageX, pageY);
            clientX = (int)Math.Round(p.X);
            clientY = (int)Math.Round(p.Y);
        }

        /// <summary>Prints every page's text, each page fitted into the printer's margins.</summary>
        public void PrintWithDialog()
        {
            if (pdf == null)
            {
                return;
            }
            using (PrintDocument document = new PrintDocument { DocumentName = Path.GetFileName(path) })
            using (PrintDialog dialog = new PrintDialog { Document = document, UseEXDialog = true })
            {
                int next = 0;
                document.PrintPage += (sender, e) =>
                {
                    Page page = GetPage(next);
                    float s = Math.Min(e.MarginBounds.Width / (float)page.Width, e.MarginBounds.Height / (float)page.Height);
                    DrawLetters(e.Graphics, next, s, (x, y) => new PointF(e.MarginBounds.Left + (float)x * s, e.MarginBounds.Top + (float)(page.Height - y) * s));
                    e.HasMorePages = ++next < PageCount;
                };
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    document.Print();
                }
            }
        }

        private Page GetPage(int pageIndex)
        {
            Page page;
            if (!pages.TryGetValue(pageIndex, out page))
            {
                pages[pageIndex] = page = pdf.GetPage(pageIndex + 1);
            }
            return page;
        }

        private List<Letter> Letters(int pageIndex)
        {
            List<Letter> list;
            if (!letters.TryGetValue(pageIndex, out list))
            {
                try
                {
                    list = GetPage(pageIndex).Letters.Where(l => !string.IsNullOrWhiteSpace(l.Value)).ToList();
                }
                catch (Exception)
                {
                    list = new List<Letter>();
                }
                letters[pageIndex] = list;
            }
            return list;
        }

        private SizeF PageSize
        {
            get
            {
                if (pdf == null)
                {
                    return SizeF.Empty;
                }
                Page page = GetPage(curPage);
                return new SizeF((float)page.Width, (float)page.Height);
            }
        }

        /// <summary>Pixels per page unit.</summary>
        private float Scale
        {
            get
            {
                SizeF size = PageSize;
                float w = rotate % 2 == 1 ? size.Height : size.Width;
                float h = rotate % 2 == 1 ? size.Width : size.Height;
                if (w <= 0 || h <= 0)
                {
                    return PointPixels;
                }
                // Fitting the width leaves room for the vertical scroll bar the page then needs.
                float fitWidth = Math.Max(1, Width - SystemInformation.VerticalScrollBarWidth - 2 * PageMargin - 1) / w;
                switch (zoomLevel)
                {
                    case 0: return PointPixels;
                    case 1: return Math.Min(fitWidth, Math.Max(1, ClientSize.Height - 2 * PageMargin) / h);
                    case 2: return fitWidth;
                    default: return zoomLevel / 100f * PointPixels;
                }
            }
        }

        private PointF ToClient(double x, double y)
        {
            SizeF size = PageSize;
            float s = Scale;
            float u = (float)x * s, v = (size.Height - (float)y) * s, w = size.Width * s, h = size.Height * s;
            PointF r = rotate == 1 ? new PointF(h - v, u) : rotate == 2 ? new PointF(w - u, h - v) : rotate == 3 ? new PointF(v, w - u) : new PointF(u, v);
            return new PointF(r.X + PageMargin + AutoScrollPosition.X, r.Y + PageMargin + AutoScrollPosition.Y);
        }

        private PointF ToPage(float clientX, float clientY)
        {
            SizeF size = PageSize;
            float s = Scale, w = size.Width * s, h = size.Height * s;
            float rx = clientX - PageMargin - AutoScrollPosition.X, ry = clientY - PageMargin - AutoScrollPosition.Y;
            float u = rotate == 1 ? ry : rotate == 2 ? w - rx : rotate == 3 ? w - ry : rx;
            float v = rotate == 1 ? h - rx : rotate == 2 ? h - ry : rotate == 3 ? rx : ry;
            return new PointF(u / s, size.Height - v / s);
        }

        private RectangleF ClientRect(float x0, float y0, float x1, float y1)
        {
            PointF a = ToClient(x0, y0), b = ToClient(x1, y1);
            return RectangleF.FromLTRB(Math.Min(a.X, b.X), Math.Min(a.Y, b.Y), Math.Max(a.X, b.X), Math.Max(a.Y, b.Y));
        }

        private void UpdateView()
        {
            SizeF size = PageSize;
            float s = Scale;
            Size sheet = rotate % 2 == 1 ? new Size((int)(size.Height * s), (int)(size.Width * s)) : new Size((int)(size.Width * s), (int)(size.Height * s));
            AutoScrollMinSize = pdf == null ? Size.Empty : new Size(sheet.Width + 2 * PageMargin, sheet.Height + 2 * PageMargin);
            Invalidate();
        }

        /// <summary>Each character at its place, in a plain font of its size.</summary>
        private void DrawLetters(Graphics g, int pageIndex, float scale, Func<double, double, PointF> map)
        {
            Dictionary<int, Font> fonts = new Dictionary<int, Font>();
            foreach (Letter letter in Letters(pageIndex))
            {
                int size = Math.Max(1, (int)Math.Round(letter.PointSize * scale));
                Font font;
                if (!fonts.TryGetValue(size, out font))
                {
                    fonts[size] = font = new Font(FontFamily.GenericSansSerif, size, GraphicsUnit.World);
                }
                PointF p = map(letter.StartBaseLine.X, letter.StartBaseLine.Y);
                g.DrawString(letter.Value, font, Brushes.Black, p.X - size / 6f, p.Y - size);
            }
            foreach (Font font in fonts.Values)
            {
                font.Dispose();
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (pdf == null)
            {
                return;
            }
            SizeF size = PageSize;
            RectangleF sheet = ClientRect(0, 0, size.Width, size.Height);
            e.Graphics.FillRectangle(Brushes.White, sheet);
            e.Graphics.DrawRectangle(Pens.Black, sheet.X, sheet.Y, sheet.Width, sheet.Height);
            DrawLetters(e.Graphics, curPage, Scale, ToClient);
            foreach (Annot annot in Annots.Where(a => a.Page == curPage))
            {
                RectangleF box = ClientRect(annot.Left, annot.Bottom, annot.Right, annot.Top);
                e.Graphics.FillRectangle(Brushes.Yellow, box);
                e.Graphics.DrawRectangle(Pens.Orange, box.X, box.Y, box.Width, box.Height);
            }
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            UpdateView();
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (OpenPopup != null && !OpenPopup.IsDisposed)
            {
                OpenPopup.Close();
            }
            base.OnMouseDown(e);
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            if (e.Button == MouseButtons.Left)
            {
                OnClick?.Invoke(this, new _DFoxitReaderSDKEvents_OnClickEvent(e.X, e.Y));
            }
            else if (e.Button == MouseButtons.Right)
            {
                OnRButtonClick?.Invoke(this, new _DFoxitReaderSDKEvents_OnRButtonClickEvent(e.X, e.Y));
                if (menu != null && menu.Items.Count > 0)
                {
                    menu.Show(this, e.Location);
                }
            }
        }

        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            base.OnMouseDoubleClick(e);
            Annot hit = Annots.LastOrDefault(a => a.Page == curPage && ClientRect(a.Left, a.Bottom, a.Right, a.Top).Contains(e.Location));
            hit?.SetPopupOpen(true);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                pdf?.Dispose();
                menu?.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
