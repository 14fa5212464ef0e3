/*
 * Implements the HTML editor's core editing functions against the MSHTML document that
 * HTMLEditorCore exposes, and every public method reads that property, so it must be set first.
 * Most editing and formatting calls simply forward a command to
 * HTMLEditorCore.CommandExtender.SendCommand and return its result. Selection-based operations
 * reposition the shared markup pointers markPointStart and markPointEnd to the current selection,
 * then insert a new element around it. Image insertion reads the file's pixel size and scales it
 * against configured limits before inserting an IMG. The font and colour dialogs are seeded from
 * GetCurrentStyle, and SaveTo exports every image plus the document HTML into one folder.
 */
using MSHTML;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using EvleVo.KMS.Clients.HTMLEdit.HTMLEditorCommon;
using EvleVo.KMS.Clients.HTMLEdit.HTMLEditorInterface;

namespace EvleVo.KMS.Clients.HTMLEdit.HTMLEditorExtender
{
    using Resources = EvleVo.KMS.Clients.UI.Resources;
    public partial class DefaultFunctionExtender : IHTMLEditorCoreFunctionExtender
    {
        /// <summary>
        /// Name of the HTML file that SaveTo writes inside the save folder, next to the exported
        /// images.
        /// </summary>
        private const string htmContent = "content.html";
        /// <summary>
        /// The three dialog fields start null; each dialog is created and configured on its first
        /// use and the same instance is reused on later calls.
        /// </summary>
        private ColorDialog colorDialog = null;
        private FontDialog fontDialog = null;
        private OpenFileDialog openFile = null;
        /// <summary>
        /// Backing field for HTMLEditorCore; the methods below dereference it without a null check.
        /// </summary>
        private IHTMLEditorCore _HTMLEditorCore = null;
        private Random random;

        /// <summary>
        /// Matches an opening or closing tag whose name begins with "sup", with any attributes,
        /// e.g. "&lt;sup&gt;", "&lt;/sup&gt;" or "&lt; sup class='a'&gt;".
        /// </summary>
        Regex supProcess = new Regex(@"\<\s*/?sup[^>]*\>");
        /// <summary>
        /// Same pattern as supProcess for tags beginning with "sub", e.g. "&lt;sub&gt;" or
        /// "&lt;/sub&gt;".
        /// </summary>
        Regex subProcess = new Regex(@"\<\s*/?sub[^>]*\>");
        #region IHTMLEditorCoreFunctionExtender 成员

        public IHTMLEditorCore HTMLEditorCore
        {
            get
            {
                return _HTMLEditorCore;
            }
            set
            {
                _HTMLEditorCore = value;
            }
        }

        /// <summary>
        /// 复制功能
        /// </summary>
        public bool Copy()
        {
            // The boolean result is whatever SendCommand reports for the standard copy command.
            return HTMLEditorCore.CommandExtender.SendCommand(Command_Standard.Copy);
        }
        /// <summary>
        /// Runs AutoSetImageSize over every image in the document so each one fits the configured
        /// maximum size; always returns true.
        /// </summary>
        private bool AutoSetAllImageSize()
        {
            foreach (IHTMLElement element in HTMLEditorCore.BaseHTMLDocument.images)
            {
                this.AutoSetImageSize(element as HTMLImg);
            }
            return true;
        }
        /// <summary>
        /// When the clipboard holds an image, nothing is pasted and false is returned. Otherwise a
        /// standard paste command is sent and its result returned.
        /// </summary>
        public bool Paste()
        {
            if (!Clipboard.ContainsImage())
            {
                // The HTML-format clipboard data is cast to string; a null or empty result counts
                // as no HTML, and the clipboard is left untouched.
                if (!string.IsNullOrEmpty((string)(Clipboard.GetData(DataFormats.Html))))
                {
                    // Clipboard.SetText replaces the clipboard contents with plain text only, so
                    // the paste that follows inserts the text without its HTML formatting.
                    Clipboard.SetText(Clipboard.GetText());
                }
                return HTMLEditorCore.CommandExtender.SendCommand(Command_Standard.Paste);
            }
            return false;
        }

        /// <summary>
        /// 剪切功能
        /// </summary>
        public bool Cut()
        {
            return HTMLEditorCore.CommandExtender.SendCommand(Command_Standard.Cut);
        }
        /// <summary>
        /// 撤销功能
        /// </summary>
        public bool Undo()
        {
            return HTMLEditorCore.CommandExtender.SendCommand(Command_Standard.Undo);
        }

        /// <summary>
        /// 恢复功能
        /// </summary>
        public bool Redo()
        {
            return HTMLEditorCore.CommandExtender.SendCommand(Command_Standard.Redo);
        }

        /// <summary>
        /// 删除功能
        /// </summary>
        public bool Delete()
        {
            // Unlike the other commands, this one is sent by its string name with no UI and a null
            // value.
            return HTMLEditorCore.CommandExtender.SendCommand("Delete", false, null);
        }
        public bool SelectAll()
        {
            return HTMLEditorCore.CommandExtender.SendCommand(Command_Standard.SelectAll);
        }

        /// <summary>
        /// 清除格式
        /// </summary>
        public bool Regular()
        {
            // Sends removeformat, which strips inline formatting from the selection.
            return HTMLEditorCore.CommandExtender.SendCommand(Command_Html.removeformat);
        }

        /// <summary>
        /// 加粗功能
        /// </summary>
        public bool Bold()
        {
            return HTMLEditorCore.CommandExtender.SendCommand(Command_Html.bold);
        }
        /// <summary>
        /// 斜体功能
        /// </summary>
        public bool Italic()
        {
            OtherTool();
            return HTMLEditorCore.CommandExtender.SendCommand(Command_Html.italic);
        }

        /// <summary>
        /// 下划线功能
        /// </summary>
        public bool Underline()
        {
            return HTMLEditorCore.CommandExtender.SendCommand(Command_Html.underline);
        }

        /// <summary>
        /// 删除线功能
        /// </summary>
        public bool Strikeout()
        {
            return HTMLEditorCore.CommandExtender.SendCommand(Command_Html.strikethrough);
        }

        /// <summary>
        /// 其他工具栏
        /// </summary>
        private bool OtherTool()
        {
            return false;
        }
        /// <summary>
        /// 将元素插入到当前光标所在位置
        /// </summary>
        private bool InsertElementToCurrentPoint(IHTMLElement element)
        {
            IMarkupPointer Begin = null;
            IMarkupPointer End = null;
            IHTMLSelectionObject s = null;
            IHTMLTxtRange tr = null;
            HTMLEditorCore.BaseMarkupServices.CreateMarkupPointer(out Begin);
            HTMLEditorCore.BaseMarkupServices.CreateMarkupPointer(out End);

            s = HTMLEditorCore.BaseHTMLDocument.selection;
            tr = s.createRange() as IHTMLTxtRange;

            if (tr == null)
            {
                return false;
            }

            HTMLEditorCore.BaseMarkupServices.MovePointersToRange(tr, Begin, End);

            // InsertElement between Begin and End makes the element enclose whatever content lies
            // between the two pointers.
            HTMLEditorCore.BaseMarkupServices.InsertElement(element, Begin, End);

            return true;

        }
        /// <summary>
        /// Loads the file as a Bitmap only to read its pixel dimensions. Returns false when the
        /// file is missing or cannot be loaded as an image, since the exception is swallowed. The
        /// bitmap is disposed in the finally block, so the file is not kept open after the call.
        /// </summary>
        private bool GetImageSize(string filePath, ref Size imageSize)
        {
            try
            {
                if (!File.Exists(filePath))
                {
                    return false;
                }
                Image img = new Bitmap(filePath);
                try
                {
                    imageSize.Height = img.Size.Height;
                    imageSize.Width = img.Size.Width;
                }
                finally
                {
                    if (img != null)
                    {
                        img.Dispose();
                    }
                }
                return true;
            }
            catch (Exception)
            {
            }
            return false;
        }

        /// <summary>
        /// Cached size limits used by AutoSize; 0 means not loaded yet, so they are read from the
        /// settings on the first AutoSize call.
        /// </summary>
        private float MaxImageWidth = 0f;
        private float MaxImageHeigth = 0f;

        /// <summary>
        /// Shrinks a size in place while keeping its proportions; it never enlarges. Width is
        /// fitted first, then height. Example with 800x600 limits: 1000x1500 gets width scale 0.8,
        /// giving 800x1200. Height is still over 600, so it gets scale 0.5, giving 400x600. Values
        /// are truncated to int at each step.
        /// </summary>
        private void AutoSize(ref Size oldSize)
        {
            float scale = 0f;
            // A setting that parses to 0 leaves its field at 0, so the settings are read again on
            // the next call.
            if (MaxImageWidth == 0f || MaxImageHeigth == 0f)
            {
                // A missing settings entry is replaced by a fresh setting object. When the value
                // does not parse as a float, TryParse sets 0 and the default below applies.
                string jsonSet = (HTMLEditorCore.Settings[SettingKeyEnum.MaxImageWidth] ?? new HTMLEditorCoreSetting()).Value;
                if (!float.TryParse(jsonSet, out MaxImageWidth))
                {
                    MaxImageWidth = 800f;
                }
                jsonSet = (HTMLEditorCore.Settings[SettingKeyEnum.MaxImageHeight] ?? new HTMLEditorCoreSetting()).Value;
                if (!float.TryParse(jsonSet, out MaxImageHeigth))
                {
                    MaxImageHeigth = 600f;
                }
            }


            if (oldSize.Width > MaxImageWidth)
            {
                scale = MaxImageWidth / oldSize.Width;
                oldSize.Width = (int)(oldSize.Width * scale);
                oldSize.Height = (int)(oldSize.Height * scale);
            }
            if (oldSize.Height > MaxImageHeigth)
            {
                scale = MaxImageHeigth / oldSize.Height;
                oldSize.Width = (int)(oldSize.Width * scale);
                oldSize.Height = (int)(oldSize.Height * scale);
            }
        }

        /// <summary>
        /// Takes the IMG element's current width and height, fits them with AutoSize, and writes
        /// the result into the inline style as pixel values, e.g. "400px".
        /// </summary>
        public void AutoSetImageSize(HTMLImg img)
        {
            Size originalSize = new Size(img.width, img.height);
            this.AutoSize(ref originalSize);
            img.style.width = originalSize.Width + "px";
            img.style.height = originalSize.Height + "px";
        }

        /// <summary>
        /// 插入图片
        /// </summary>
        public bool InsertImage(string ImagePath)
        {
            // An empty MaxImageCount setting is written back as "20", so later calls see that
            // value as the stored setting.
            if (HTMLEditorCore.Settings[SettingKeyEnum.MaxImageCount].Value == "")
            {
                HTMLEditorCore.Settings[SettingKeyEnum.MaxImageCount].Value = "20";
            }
            // int.Parse is used on the setting, so a non-numeric value throws. With a limit of 20
            // and 20 images already present, the insert is refused with a message.
            if (HTMLEditorCore.BaseHTMLDocument.images.length >= int.Parse(HTMLEditorCore.Settings[SettingKeyEnum.MaxImageCount].Value))
            {
                MessageBox.Show(HTMLEditorCore.EditWebBrowser, string.Format(Resources.HE_NM_ImageOutOfCount, HTMLEditorCore.Settings[SettingKeyEnum.MaxImageCount].Value), Resources.HE_NM_ImageOutOfCountTitle, MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                return false;
            }
            Size ImageSize = Size.Empty;
            bool b = false;
            if (System.IO.File.Exists(ImagePath))
            {
                if (this.GetImageSize(ImagePath, ref ImageSize))
                {
                    IHTMLImgElement element = HTMLEditorCore.BaseHTMLDocument.createElement("IMG") as IHTMLImgElement;

                    // ImageSize holds the file's real pixel size here, and AutoSize fits it to the
                    // configured maximum before it becomes the element's width and height
                    // attributes.
                    this.AutoSize(ref ImageSize);

                    element.width = ImageSize.Width;
                    element.height = ImageSize.Height;
                    b = InsertElementToCurrentPoint(element as IHTMLElement);
                    // src is set after the element is already in the document, as a file URL built
                    // by prefixing the local path.
                    element.src = "file://" + ImagePath;
                }
                else
                {
                    b = false;
                }

                return b;
            }

            return false;
        }
        /// <summary>
        /// Holds the last computed style fetched by CurrentStyle.
        /// </summary>
        IHTMLComputedStyle CurrentComputed;
        /// <summary>
        /// Creates the shared markup pointers on first use, moves the start pointer to the
        /// selection anchor, and asks the display services for the computed style at that point.
        /// Any COM failure returns null, which GetCurrentStyle treats as a signal to use default
        /// values.
        /// </summary>
        public IHTMLComputedStyle CurrentStyle()
        {
            if (this.markPointStart == null || this.markPointEnd == null)
            {
                this.HTMLEditorCore.BaseMarkupServices.CreateMarkupPointer(out this.markPointStart);
                this.HTMLEditorCore.BaseMarkupServices.CreateMarkupPointer(out this.markPointEnd);
            }
            try
            {
                this.HTMLEditorCore.BaseHTMLEditServices.MoveToSelectionAnchor(this.markPointStart);
                this.HTMLEditorCore.BaseDisplayServices.GetComputedStyle(this.markPointStart, out CurrentComputed);
                return CurrentComputed;
            }
            catch
            {
                return null;
            }
        }
        /// <summary>
        /// Moves both shared pointers to the selection anchor and returns currentStyle of the
        /// element that scopes the start pointer. GetCurrentStyle reads fontFamily and fontSize
        /// strings from it.
        /// </summary>
        public IHTMLCurrentStyle CurrentFontName()
        {
            IHTMLElement sss = null;
            IHTMLElement2 gggg = null;
            if (this.markPointStart == null || this.markPointEnd == null)
            {
                this.HTMLEditorCore.BaseMarkupServices.CreateMarkupPointer(out this.markPointStart);
                this.HTMLEditorCore.BaseMarkupServices.CreateMarkupPointer(out this.markPointEnd);
            }
            try
            {
                this.HTMLEditorCore.BaseHTMLEditServices.MoveToSelectionAnchor(this.markPointStart);
                this.HTMLEditorCore.BaseHTMLEditServices.MoveToSelectionAnchor(this.markPointEnd);
                this.markPointStart.CurrentScope(out sss);
                gggg = sss as IHTMLElement2;
                return gggg.currentStyle;
            }
            catch
            {
                this.markPointStart.CurrentScope(out sss);
                gggg = sss as IHTMLElement2;
                if (gggg != null)
                    return gggg.currentStyle;
                else
                    return null;
            }
        }
        /// <summary>
        /// 将标记的开始位置和结束位置移动到当前选择的两端
        /// </summary>
        private bool MoveMarkupPointToCurrent()
        {
            if (this.markPointStart == null || this.markPointEnd == null)
            {
                this.HTMLEditorCore.BaseMarkupServices.CreateMarkupPointer(out this.markPointStart);
                this.HTMLEditorCore.BaseMarkupServices.CreateMarkupPointer(out this.markPointEnd);
            }
            try
            {
                this.HTMLEditorCore.BaseHTMLEditServices.MoveToSelectionAnchor(this.markPointStart);
                this.HTMLEditorCore.BaseHTMLEditServices.MoveToSelectionEnd(this.markPointEnd);
                return true;
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// Display pointers used only by MoveDisplayPointToCurrent.
        /// </summary>
        IDisplayPointer dispPointStart;
        IDisplayPointer dispPointEnd;
        /// <summary>
        /// Shared by CurrentStyle, CurrentFontName, MoveMarkupPointToCurrent and the
        /// SelectIntoNewElement overloads. Each caller repositions them first, so their positions
        /// are only meaningful right after such a move.
        /// </summary>
        IMarkupPointer markPointStart = null;
        IMarkupPointer markPointEnd = null;

        /// <summary>
        /// 将定位的开始位置和结束位置移动到当前选择的两端
        /// </summary>
        private bool MoveDisplayPointToCurrent()
        {
            if (this.markPointStart == null || this.markPointEnd == null)
            {
                this.HTMLEditorCore.BaseDisplayServices.CreateDisplayPointer(out dispPointStart);
                this.HTMLEditorCore.BaseDisplayServices.CreateDisplayPointer(out dispPointEnd);
            }
            try
            {
                this.HTMLEditorCore.BaseHTMLEditServices.MoveToSelectionAnchorEx(dispPointStart);
                this.HTMLEditorCore.BaseHTMLEditServices.MoveToSelectionEndEx(dispPointEnd);
                return true;
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// Passed by reference as the second argument of createElement in SelectIntoNewElement;
        /// this class never changes it from 0.
        /// </summary>
        ushort missing = 0;
        /// <summary>
        /// 将选择的内容放到新建的指定元素中
        /// </summary>
        /// <param name="elementID">新建元素ID</param>
        /// <returns>成功时，返回新建的元素，否则为null</returns>
        public IHTMLElement SelectIntoNewElement(_ELEMENT_TAG_ID elementID)
        {
            IHTMLElement newElement = null;
            if (this.MoveMarkupPointToCurrent())
            {
                this.HTMLEditorCore.BaseMarkupServices.createElement(elementID, ref missing, out newElement);
                this.HTMLEditorCore.BaseMarkupServices.InsertElement(newElement, this.markPointStart, this.markPointEnd);
                return newElement;
            }

            return null;
        }
        /// <summary>
        /// Same wrapping as the overload above, but with an element the caller has already created;
        /// returns true once it is inserted.
        /// </summary>
        public bool SelectIntoNewElement(IHTMLElement newElement)
        {
            if (this.MoveMarkupPointToCurrent())
            {
                HTMLEditorCore.BaseMarkupServices.InsertElement(newElement, this.markPointStart, this.markPointEnd);
                return true;
            }
            return false;
        }

        /// <summary>
        /// 上标
        /// </summary>
        public bool Sup()
        {
            return HTMLEditorCore.CommandExtender.SendCommand(Command_Html.superscript);
        }
        /// <summary>
        /// 下标
        /// </summary>
        public bool Sub()
        {
            return HTMLEditorCore.CommandExtender.SendCommand(Command_Html.subscript);
        }

        #endregion
        /// <summary>
        /// 打开文件选择
        /// </summary>
        /// <param name="title">对象框标题</param>
        /// <param name="fileFilter">文件类型过滤,样例："All files (*.*)|*.*"</param>
        /// <param name="filePath">选择的文件路径组</param>
        /// <returns>若选择文件则为true，否则为false</returns>
        public bool SelectFile(string title, string fileFilter, out string[] filePath)
        {
            if (this.openFile == null)
            {
                this.openFile = new OpenFileDialog();
                this.openFile.CheckFileExists = true;
                this.openFile.CheckPathExists = true;
                this.openFile.DereferenceLinks = true;//如果该文件是一个快捷方式，则返回该快捷方式引用的文件的路径
                this.openFile.Multiselect = true;
                this.openFile.ShowHelp = false;
                this.openFile.ValidateNames = true;
            }
            openFile.Title = title;
            openFile.Filter = fileFilter;
            if (openFile.ShowDialog(this.HTMLEditorCore.EditWebBrowser) == DialogResult.OK)
            {
                filePath = openFile.FileNames;
                return true;
            }
            filePath = null;
            return false;
        }
        #region 下拉菜单功能
        /// <summary>
        /// Seeds a font dialog from the style at the selection, including colour and effects. On OK
        /// it wraps the selection in a new span and writes the chosen family, size, weight, style,
        /// decorations and colour into that span's inline style. Returns false on cancel or when
        /// the span cannot be created.
        /// </summary>
        public bool ChooseFontAndColor()
        {
            if (this.fontDialog == null)
            {
                this.fontDialog = new FontDialog();
                this.fontDialog.AllowScriptChange = false;
                this.fontDialog.AllowSimulations = true;
                this.fontDialog.AllowVectorFonts = true;
                this.fontDialog.AllowVerticalFonts = true;
                this.fontDialog.FontMustExist = true;
                this.fontDialog.ScriptsOnly = false;
                this.fontDialog.ShowColor = true;
                this.fontDialog.ShowEffects = true;
                this.fontDialog.ShowHelp = false;
            }

            CurrentStyle nowStyle = GetCurrentStyle();
            // The four style flags from the current selection are combined with bitwise OR, e.g.
            // bold and underline give Bold | Underline.
            FontStyle style = FontStyle.Regular;
            if (nowStyle.Bold)
            {
                style |= FontStyle.Bold;
            }
            if (nowStyle.Italic)
            {
                style |= FontStyle.Italic;
            }
            if (nowStyle.Underline)
            {
                style |= FontStyle.Underline;
            }
            if (nowStyle.StrikeOut)
            {
                style |= FontStyle.Strikeout;
            }
            fontDialog.Color = nowStyle.TextColor;
            // nowStyle.FontSize is passed as the Font size in points, the default unit of this
            // Font constructor.
            fontDialog.Font = new Font(nowStyle.FontName, nowStyle.FontSize, style);

            if (fontDialog.ShowDialog(this.HTMLEditorCore.EditWebBrowser) == DialogResult.OK)
            {
                IHTMLElement spanElement = SelectIntoNewElement(_ELEMENT_TAG_ID.TAGID_SPAN);
                if (spanElement == null)
                {
                    return false;
                }

                spanElement.style.fontFamily = fontDialog.Font.FontFamily.Name;

                // The size is written in points, e.g. 10.5 becomes "10.5pt".
                spanElement.style.fontSize = fontDialog.Font.Size + "pt";

                spanElement.style.fontWeight = (fontDialog.Font.Bold ? "Bold" : "Normal");

                spanElement.style.fontStyle = fontDialog.Font.Italic ? "Italic" : "Normal";

                // The boolean Font properties map directly onto IHTMLStyle's per-decoration flags.
                spanElement.style.textDecorationUnderline = fontDialog.Font.Underline;

                spanElement.style.textDecorationLineThrough = fontDialog.Font.Strikeout;

                // A named colour is written by name, e.g. "Red". An ARGB value of 0 leaves the
                // span's colour unset.
                if (fontDialog.Color.IsNamedColor)
                {
                    spanElement.style.color = fontDialog.Color.Name;
                }
                else if (fontDialog.Color.ToArgb() != 0)
                {
                    // ToArgb formatted as hex includes the alpha byte when it yields 8 digits.
                    // Example: opaque blue 0xFF0000FF gives "FF0000FF", which is cut to "0000FF"
                    // and written as "#0000FF".
                    string hexColor = fontDialog.Color.ToArgb().ToString("X");
                    if (hexColor.Length == 8)
                    {
                        hexColor = hexColor.Substring(2);
                    }


                    spanElement.style.color = "#" + hexColor;
                }

                return true;
            }
            return false;
        }

        public bool SetFont(string fontName)
        {
            return HTMLEditorCore.CommandExtender.SendCommand(Command_Html.fontname, fontName);
        }
        public bool SetFontSize(float fontSize)
        {
            // The size is sent with a "px" suffix, e.g. 12 becomes "12px".
            return HTMLEditorCore.CommandExtender.SendCommand(Command_Html.fontsize, fontSize + "px");
        }
        public bool SetFColor(int fontColor)
        {
            // The colour is sent to forecolor as the raw int.
            return HTMLEditorCore.CommandExtender.SendCommand(Command_Html.forecolor, fontColor);
        }
        /// <summary>
        /// Converts an ARGB int into a CSS colour string and sends it with backcolor.
        /// </summary>
        public bool SetBColor(int bgColor)
        {
            if (bgColor == 0)
            {
                // 0 is replaced by -16777216, which Color.FromArgb reads as alpha 255 with red,
                // green and blue all 0.
                bgColor = -16777216;
            }
            string colorHexString = bgColor.ToString("X");
            Color color = Color.FromArgb(bgColor);

            if (color.IsNamedColor)
            {
                colorHexString = color.Name;
            }
            else
            {
                //FF000000
                if (colorHexString.Length == 8)
                {
                    // Example: -16777216 formats as "FF000000"; dropping the alpha byte leaves
                    // "000000", and "#000000" is sent.
                    colorHexString = colorHexString.Substring(2);
                }
                colorHexString = "#" + colorHexString;
            }
            return HTMLEditorCore.CommandExtender.SendCommand(Command_Html.backcolor, colorHexString);
        }

        /// <summary>
        /// Each alignment value maps to its own justify command; any other value returns false
        /// without sending anything.
        /// </summary>
        public bool SetTextAlign(HTMLTextAlign textAlign)
        {
            switch (textAlign)
            {
                case HTMLTextAlign.Left: return HTMLEditorCore.CommandExtender.SendCommand(Command_Html.justifyleft);
                case HTMLTextAlign.Center: return HTMLEditorCore.CommandExtender.SendCommand(Command_Html.justifycenter);
                case HTMLTextAlign.Right: return HTMLEditorCore.CommandExtender.SendCommand(Command_Html.justifyright);
                case HTMLTextAlign.General: return HTMLEditorCore.CommandExtender.SendCommand(Command_Html.justifygeneral);
                case HTMLTextAlign.Full: return HTMLEditorCore.CommandExtender.SendCommand(Command_Html.justifyfull);
                case HTMLTextAlign.None: return HTMLEditorCore.CommandExtender.SendCommand(Command_Html.justifynone);
                default: return false;
            }
        }
        /// <summary>
        /// Combines two style sources: the computed style supplies colours and flags such as bold,
        /// italic and underline, while the current style supplies the font family and the font-size
        /// string. When the computed style is unavailable, defaults are returned: font "宋体" at size
        /// 14, white background and black text.
        /// </summary>
        public CurrentStyle GetCurrentStyle()
        {
            IHTMLComputedStyle computedStyle = CurrentStyle();
            IHTMLCurrentStyle currentFontName = CurrentFontName();
            if (computedStyle == null)
            {
                return new CurrentStyle()
                {
                    FontName = "宋体",
                    FontSize = 14,
                    backgroundColor = Color.White,
                    TextColor = Color.Black,
                };
            }
            // fontSize stays 0 unless a "pt" or "px" value parses as an integer, e.g. "12pt" gives
            // 12. Values such as "12.5pt" or "small" leave it at 0.
            int fontSize = 0;
            string fontSizeStr = currentFontName.fontSize as string;
            if (fontSizeStr.EndsWith("pt"))
            {
                fontSizeStr = fontSizeStr.Remove(fontSizeStr.Length - 2, 2);
                try
                {

                    if (!int.TryParse(fontSizeStr, out fontSize))
                    {
                        fontSize = 0;
                    }
                }
                catch { }
            }
            // A pixel value is converted to points using integer arithmetic, for example "16px" becomes 12.
            if (fontSizeStr.EndsWith("px"))
            {
                // After a "pt" suffix has been removed, the string no longer ends in "px", so at
                // most one of the two branches changes fontSize.
                fontSizeStr = fontSizeStr.Remove(fontSizeStr.Length - 2, 2);
                try
                {
                    if (!int.TryParse(fontSizeStr, out fontSize))
                    {
                        fontSize = 0;
                    }
                    fontSize = fontSize * 3 / 4;
                }
                catch { }

            }
            // FontName falls back to "宋体" when there is no current style or its family is empty.
            return new CurrentStyle()
            {
                FontName = (currentFontName == null ? "宋体" : (string.IsNullOrEmpty(currentFontName.fontFamily) ? "宋体" : currentFontName.fontFamily)),
                TextColor = Color.FromArgb((int)computedStyle.textColor),
                backgroundColor = Color.FromArgb((int)computedStyle.backgroundColor),
                Bold = computedStyle.bold,
                FontSize = fontSize == 0 ? computedStyle.fontSize / 20 : fontSize,
                FontWeight = computedStyle.fontWeight,
                HasBgColor = computedStyle.hasBgColor,
                Italic = computedStyle.italic,
                Overline = computedStyle.overline,
                SubScript = computedStyle.subScript,
                SuperScript = computedStyle.superScript,
                Underline = computedStyle.underline,
                StrikeOut = computedStyle.strikeOut,
            };
        }

        /// <summary>
        /// Shows a colour dialog limited to solid basic colours (no custom colour panel),
        /// preselected with the current background colour. On OK it applies the choice through
        /// SetBColor. Returns false in every case.
        /// </summary>
        public bool ChooseBlackColor()
        {
            if (this.colorDialog == null)
            {
                this.colorDialog = new ColorDialog();
                this.colorDialog.AllowFullOpen = false;
                this.colorDialog.AnyColor = false;
                this.colorDialog.SolidColorOnly = true;
            }
            CurrentStyle nowStyle = GetCurrentStyle();
            colorDialog.Color = nowStyle.backgroundColor;

            if (colorDialog.ShowDialog(this.HTMLEditorCore.EditWebBrowser) == DialogResult.OK)
            {
                SetBColor(colorDialog.Color.ToArgb());
            }
            return false;
        }
        #endregion
        #region 图片管理
        /// <summary>
        /// Rebuilds saveFolder from scratch by deleting any existing folder with its contents. Each
        /// image is written there under a random ten-character name, and its src is rewritten to
        /// that relative name. Finally the whole document HTML is written as content.html.
        /// Per-image failures are retried once and then ignored, so one bad image does not stop the
        /// export.
        /// </summary>
        public bool SaveTo(string saveFolder)
        {
            WebClient client = new WebClient();

            DirectoryInfo saveDirectory = new DirectoryInfo(saveFolder);
            if (saveDirectory.Exists)
            {
                saveDirectory.Delete(true);
            }
            saveDirectory.Create();

            // Loops until the recreated directory is visible on disk before any files are written
            // into it.
            while (!Directory.Exists(saveDirectory.FullName))
            {
                Directory.CreateDirectory(saveDirectory.FullName).Refresh();
            }
            if (!Directory.Exists(saveDirectory.FullName))
            {
                return false;
            }

            foreach (IHTMLElement element in HTMLEditorCore.BaseHTMLDocument.images)
            {

                IHTMLImgElement image = element as IHTMLImgElement;
                #region mimeType设置
                string mimeType = string.Empty;
                // Reading mimeType is wrapped in a try because the getter can throw; on failure
                // the value stays empty.
                try
                {
                    mimeType = image.mimeType ?? "";
                }
                catch
                {

                }
                if (!string.IsNullOrEmpty(mimeType))
                {
                    mimeType = mimeType.ToUpper();
                }
                else
                {
                    mimeType = string.Empty;
                }
                #endregion
                #region 资源提取

                string fileName = image.nameProp;
                if (string.IsNullOrEmpty(fileName))
                {
                    if (string.IsNullOrEmpty(image.src))
                    {
                        continue;
                    }
                    var uriFile = (new Uri(image.src)).AbsolutePath;
                    fileName = uriFile.Substring(uriFile.LastIndexOf('/') + 1);
                    fileName = fileName.Substring(0, fileName.LastIndexOf('.'));
                    mimeType = uriFile.Substring(uriFile.LastIndexOf('.')).ToLower();
                }
                else if (!string.IsNullOrEmpty(mimeType))
                {
                    // When a name exists and mimeType is non-empty, mimeType is replaced by the
                    // text after the name's last dot, e.g. "photo.gif" gives "gif".
                    mimeType = fileName.Substring(fileName.LastIndexOf('.') + 1);
                }
                // The format is chosen from the start of mimeType: gif, png and ico have their own
                // formats, and anything else falls back to JPEG. In every case fileName is
                // replaced by ten random characters plus a matching extension.
                System.Drawing.Imaging.ImageFormat imgFormat = System.Drawing.Imaging.ImageFormat.Jpeg;
                if (mimeType.StartsWith("gif"))
                {
                    imgFormat = System.Drawing.Imaging.ImageFormat.Gif;
                    fileName = RandomString(10) + ".gif";
                }
                else if (mimeType.StartsWith("png"))
                {
                    imgFormat = System.Drawing.Imaging.ImageFormat.Png;
                    fileName = RandomString(10) + ".png";
                }
                else if (mimeType.StartsWith("ico"))
                {
                    imgFormat = System.Drawing.Imaging.ImageFormat.Icon;
                    fileName = RandomString(10) + ".ico";
                }
                else
                {
                    imgFormat = System.Drawing.Imaging.ImageFormat.Jpeg;
                    fileName = RandomString(10) + ".jpg";
                }
                #endregion
                var uriString = image.src;
                var uri = new Uri(uriString);
                // src is rewritten before the file is saved, so the exported HTML refers to the
                // new relative name even if saving the image fails.
                image.src = fileName;
                // Local images are loaded from the file path and saved in the chosen format. When
                // the size comparison holds, the image is first redrawn at the IMG element's width
                // and height. The File.Exists check skips a name that has already been written.
                if (uri.Scheme == "file")
                {
                    try
                    {
                        if (!File.Exists(Path.Combine(saveDirectory.FullName, fileName)))
                        {
                            using (Image img = new Bitmap(uri.LocalPath))
                            {
                                if (img.Width > image.width || img.Width > image.height)
                                {
                                    using (Image srcImage = new Bitmap(img, image.width, image.height))
                                    {
                                        srcImage.Save(Path.Combine(saveDirectory.FullName, fileName), imgFormat);
                                        image.src = fileName;
                                    }
                                }
                                else
                                {
                                    img.Save(Path.Combine(saveDirectory.FullName, fileName), imgFormat);
                                    image.src = fileName;
                                }
                            }
                        }
                    }
                    catch (Exception)
                    {
                        // The same steps are retried once; a second failure is swallowed and the
                        // loop moves on to the next image.
                        try
                        {
                            if (!File.Exists(Path.Combine(saveDirectory.FullName, fileName)))
                            {
                                using (Image img = new Bitmap(uri.LocalPath))
                                {
                                    if (img.Width > image.width || img.Width > image.height)
                                    {
                                        using (Image srcImage = new Bitmap(img, image.width, image.height))
                                        {
                                            srcImage.Save(Path.Combine(saveDirectory.FullName, fileName), imgFormat);
                                            image.src = fileName;
                                        }
                                    }
                                    else
                                    {
                                        img.Save(Path.Combine(saveDirectory.FullName, fileName), imgFormat);
                                        image.src = fileName;
                                    }
                                }
                            }
                        }
                        catch (Exception)
                        {
                        }

                    }
                }
                else
                {
                    // Images with any other scheme are downloaded with WebClient straight into the
                    // target path, then loaded from there and saved again in the chosen format to
                    // the same path.
                    try
                    {
                        if (!File.Exists(Path.Combine(saveDirectory.FullName, fileName)))
                        {
                            client.DownloadFile(uriString, Path.Combine(saveDirectory.FullName, fileName));

                            using (Image img = new Bitmap(Path.Combine(saveDirectory.FullName, fileName)))
                            {
                                img.Save(Path.Combine(saveDirectory.FullName, fileName), imgFormat);
                                image.src = fileName;
                            }
                        }
                    }
                    catch (Exception)
                    {
                        // One retry of the download and re-save; any further failure is ignored.
                        try
                        {
                            if (!File.Exists(Path.Combine(saveDirectory.FullName, fileName)))
                            {
                                client.DownloadFile(uriString, Path.Combine(saveDirectory.FullName, fileName));
                                using (Image img = new Bitmap(Path.Combine(saveDirectory.FullName, fileName)))
                                {
                                    img.Save(Path.Combine(saveDirectory.FullName, fileName), imgFormat);
                                    image.src = fileName;
                                }
                            }
                        }
                        catch (Exception)
                        {
                        }

                    }
                }
            }
            // The written HTML is the document element's outerHTML, which by now holds the
            // rewritten image src values, encoded as UTF-8.
            File.WriteAllText(Path.Combine(saveDirectory.FullName, htmContent), HTMLEditorCore.BaseHTMLDocument.documentElement.outerHTML, Encoding.GetEncoding("Utf-8"));

            return true;
        }

        /// <summary>
        /// Both Open overloads return false without doing anything.
        /// </summary>
        public bool Open(string openFolder)
        {
            return false;
        }
        public bool Open(Uri openFolder)
        {
            return false;
        }
        #endregion
    }
}
