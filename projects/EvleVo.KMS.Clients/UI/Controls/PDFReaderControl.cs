/*
 * Hosts an ActiveX PDF viewer that shows a bibliography's full-text file and keeps its text-note
 * annotations in step with the note store. Assigning FilePath, directly or through the
 * application's view events, closes the current document and runs LoadPDF, which imports
 * previously saved annotation data when the file's stored hashes still match, or creates the
 * bibliography's PDF note record on first open. After loading, each viewer edit exports the
 * annotations to a temporary FDF file and rebuilds a note list from it; when the note texts differ
 * from the previous list, each note is written to its own file and a refresh is raised. When the
 * viewer asks to save, the raw FDF bytes are stored on the PDF note record and no dialog is shown.
 * Mouse and context-menu handlers add 32-unit square note annotations at the clicked page position
 * and switch zoom levels.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Text;
using System.Windows.Forms;
using EvvaVan;
using Ixririo.EvleVo.Model;
using AxEvvaVan;
using System.Globalization;
using System.Security.Cryptography;
using EvleVo.KMS.Clients.Model;
using EvleVo.KMS.Clients.Business;
using System.IO;
using System.Text.RegularExpressions;
using EvleVo.KMS.Clients.UI.Controls;
using EvleVo.KMS.Client.ServiceProcess;
using EvleVo.KMS.Clients.Configuration;
using File = System.IO.File;

namespace EvleVo.KMS.Clients.UI.Controls
{
	/// <summary>
	/// Derives from the ActiveX viewer host, so viewer methods such as OpenFile,
	/// ExportAnnotsToFDFFile and GetPageAnnots are called directly on this instance; note state
	/// lives in instance fields, except the static FDF path and byte markers.
	/// </summary>
	public class PDFReaderControl : AxFoxitReaderSDK 
    {
        /// <summary>
        /// FDF exchange file in the user's internet cache; LoadPDF, GetNoteList and SaveToDatabase
        /// all overwrite and reread this one path, and being static it is shared by every instance
        /// of the control.
        /// </summary>
        private static string tempFilePath = Path.Combine(System.Environment.GetFolderPath(Environment.SpecialFolder.InternetCache), "Note.fdf");
        /// <summary>
        /// Marks the start of an annotation's text in exported FDF bytes; ReplaseContent matches it
        /// byte by byte, beginning with its leading '/'.
        /// </summary>
        private static byte[] PrefixData = Encoding.ASCII.GetBytes("/Contents(");
        /// <summary>
        /// Closing ')' of a /Contents string; ReplaseContent does not take a ')' that directly
        /// follows the escape byte below as the end.
        /// </summary>
        private static byte EndPrefixData = 41;//)
        private static byte ZYPrefixData = 92;//\
        /// <summary>
        /// Start of a text-note dictionary written without spaces; ParserFDF(byte[]) only considers
        /// dictionaries that begin with exactly these bytes.
        /// </summary>
        private static byte[] PrefixNote = Encoding.ASCII.GetBytes("<</Type/Annot/Subtype/Text");

        /// <summary>
        /// Set when assigning FilePath throws, for example before the ActiveX control exists;
        /// OnCreateControl then runs LoadPDF for the stored path.
        /// </summary>
        private bool isNeedOpenFile = false;
        /// <summary>
        /// Set by every OnDocumentChange after loading and cleared by LoadPDF; OnShowSavePrompt
        /// writes to the database only while it is true.
        /// </summary>
        private bool isDocumentChanged = false;
        /// <summary>
        /// Last annotation collection fetched from the viewer; HitTest, RemoveEmptyAnnots, the
        /// click handlers and Application_AddView each reassign it before use.
        /// </summary>
        private PDFPageAnnots annots;
        private PDFAnnot currAnnot;
        //当鼠标右键时
        private int pageIndex;
        private float pageX;
        private float pageY;
        /// <summary>
        /// Armed from outside through IsAddNote; OnClick adds one note and then clears it.
        /// </summary>
        private bool isAddNote = false;
        private BibliographyBLL bibBll = new BibliographyBLL();
        /// <summary>
        /// Path as last assigned; the FilePath setter compares against this field, not the viewer's
        /// path, so clearing it lets the same path be opened again.
        /// </summary>
        private string filePath = string.Empty;
        /// <summary>
        /// Must be set before FilePath, since LoadPDF looks up and creates the PDF note record
        /// under this id.
        /// </summary>
        private Guid bibliographyId = Guid.Empty;
        private NoteBLL noteBll = new NoteBLL();
        /// <summary>
        /// 在修改前的笔记内容
        /// </summary>
        private List<Note> preNoteList = new List<Note>();
        private System.ComponentModel.IContainer components;
        private ContextMenuStrip contextMenuStrip1;
        private ToolStripMenuItem toolStripMenuItem1;
        private ToolStripMenuItem toolStripMenuItem2;
        private ToolStripMenuItem toolStripMenuItem3;
        private ToolStripMenuItem tsmi_preview;
        private ToolStripMenuItem tsmi_nextView;
        private ToolStripSeparator toolStripSeparator1;

        /// <summary>
        /// Wires the viewer's save-prompt, click and context-menu events and the application-wide
        /// view events; the latter set BibliographyId and FilePath when the user opens or switches
        /// full-text views.
        /// </summary>
        public PDFReaderControl()
		{
            InitializeComponent();
            this.OnShowSavePrompt += new _DFoxitReaderSDKEvents_OnShowSavePromptEventHandler(PDFReaderControl_OnShowSavePrompt);
            this.OnContextMenuIndex += new _DFoxitReaderSDKEvents_OnContextMenuIndexEventHandler(PDFReaderControl_OnContextMenuIndex);
            this.OnRButtonClick += new _DFoxitReaderSDKEvents_OnRButtonClickEventHandler(PDFReaderControl_OnRButtonClick);
            this.OnClick += new _DFoxitReaderSDKEvents_OnClickEventHandler(PDFReaderControl_OnClick);
            EvleVoApplication.Application.AddView += new AddViewHandle(Application_AddView);
            EvleVoApplication.Application.CurrentSelectedOptionChange += new CurrentSelectedOptionChangeHandle(Application_CurrentSelectedOptionChange);
        }

        /// <summary>
        /// 文献Id
        /// </summary>
        public Guid BibliographyId
        {
            get { return bibliographyId; }
            set { bibliographyId = value; }
        }
        /// <summary>
        /// 文档是否修改
        /// </summary>
        public bool IsDocumentChanged
        {
            get { return isDocumentChanged; }
            set { isDocumentChanged = value; }
        }
        /// <summary>
        /// 是否可以添加笔记,，当一次性添加完毕后将此属性修改为false
        /// </summary>
        public bool IsAddNote
        {
            get { return isAddNote; }
            set { isAddNote = value; }
        }

        /// <summary>
        /// 装载PDF文件或者获取装载路径；赋值为空则关闭文档
        /// </summary>
        public override string FilePath
        {
            get
            {
                try
                {
                    // Reads the viewer's own path so the field tracks it; before the ActiveX
                    // control exists the base property throws InvalidActiveXStateException and an
                    // empty path is returned instead.
                    filePath = base.FilePath;
                }
                catch (System.Windows.Forms.AxHost.InvalidActiveXStateException)
                {
                    filePath = string.Empty;
                }
                return filePath;
            }
            set
            {
                try
                {
                    // An unchanged path does nothing, so reassigning the open file never reloads
                    // it; callers clear filePath first to force a reload.
                    if (filePath != value)
                    {
                        // Uses the getter, which queries the viewer, to decide whether a document
                        // is open and must be closed first.
                        if (!string.IsNullOrEmpty(FilePath))
                        {
                            CloseFile();
                        }
                        filePath = value;
                        if (!string.IsNullOrEmpty(filePath))
                        {
                            LoadPDF();
                        }
                    }
                }
                catch (Exception)
                {
                    //文档未打开时会报错
                    filePath = value;
                    // Any failure in closing or loading leaves the new path stored and defers
                    // opening to OnCreateControl.
                    isNeedOpenFile = true;
                }
            }
        }
        /// <summary>
        /// Opens filePath and restores or initialises the bibliography's PDF note record; the
        /// OnDocumentChange handler is detached during the run so opening and importing annotations
        /// do not count as user edits.
        /// </summary>
        private void LoadPDF()
        {
            this.OnDocumentChange -= new EventHandler(PDFReaderControl_OnDocumentChange);
            bool result = OpenFile(filePath, string.Empty);
            // A failed open shows a message and returns before the handler is reattached, so no
            // change tracking happens until a later successful load.
            if (result == false)
            {
                MessageBox.Show("未能打开文件，请确认打开的是正确格式的PDF文件。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            // The bibliography's first PDF note is taken as its single annotation record; an empty
            // list means this is the first open of the file for that bibliography.
            List<Note> noteList = noteBll.GetPDFNotes(bibliographyId);
            if (noteList.Count > 0)
            {
                //数据校验是否匹配，相同的话就将附加信息加载
                Note pdfNote = noteList[0];
                if (pdfNote.AttachInfo != null)
                {
                    string md5Content = string.Empty;
                    string sha1Content = string.Empty;
                    // Hashes are computed exactly as when the record is created below, with both
                    // hash objects reading the same stream in turn, so the stored pair matches as
                    // long as the file bytes are unchanged.
                    using (FileStream fileStream = new FileStream(filePath, FileMode.Open, FileAccess.Read))
                    {
                        if (fileStream != null)
                        {

                            md5Content = Convert.ToBase64String(MD5.Create().ComputeHash(fileStream));
                            sha1Content = Convert.ToBase64String(SHA1.Create().ComputeHash(fileStream));
                        }
                    }
                    // When the hashes differ, for example after the file was replaced, no
                    // annotations are imported, though the document stays open.
                    if (md5Content.Trim() == pdfNote.DocumentMD5.Trim() && sha1Content.Trim() == pdfNote.DocumentSHA1.Trim())
                    {
                        // The stored FDF bytes go to the shared temp path because the viewer
                        // imports annotations from a file.
                        using (FileStream fileStream = new FileStream(tempFilePath, FileMode.Create))
                        {
                            fileStream.Write(pdfNote.AttachInfo, 0, pdfNote.AttachInfo.Length);
                            fileStream.Flush();
                        }
                        ImportAnnotsFromFDFFile(tempFilePath);
                    }
                }
            }
            else
            {
                // First open: creates the record that SaveToDatabase later fills with FDF bytes,
                // with title and content set to the fixed text "pdf" and hashes of the current
                // file.
                Note pdfNote = new Note();
                pdfNote.IsPDFNote = true;
                pdfNote.NoteId = Guid.NewGuid();
                pdfNote.Title = "pdf";
                pdfNote.Content = "pdf";
                pdfNote.BibliographyId = bibliographyId;
                using (FileStream fileStream = new FileStream(filePath, FileMode.Open, FileAccess.Read))
                {
                    if (fileStream != null)
                    {

                        pdfNote.DocumentMD5 = Convert.ToBase64String(MD5.Create().ComputeHash(fileStream));
                        pdfNote.DocumentSHA1 = Convert.ToBase64String(SHA1.Create().ComputeHash(fileStream));
                    }
                }
                noteBll.Create(bibliographyId, pdfNote);
            }
            //使用于第一次
            isDocumentChanged = false;
            // Reattached only after loading, so later edits set isDocumentChanged again.
            this.OnDocumentChange += new EventHandler(PDFReaderControl_OnDocumentChange);
        }
        //控件未完全创建时打开文件会报错，所以在创建完成后再打开
        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            // Runs on each creation and before any pending file is opened, since the viewer must
            // be configured first.
            Initialize();
            // Opens the file, re-imports the saved notes and attaches OnDocumentChange.
            if (isNeedOpenFile)
            {
                LoadPDF();
                isDocumentChanged = false;
            }
        }
        /// <summary>
        /// Hides the title and tool bars, resolves the module path and language file under the
        /// install path's Data folder, and sets the four context-menu strings.
        /// </summary>
        private void Initialize()
        {
            ShowTitleBar(false);
            ShowToolBar(false);
            SetModulePath(Path.Combine(Configuration.Configuration.InstallPath, @"Data"));
            UnLockActiveX("YOUR_FOXIT_LICENSE_ID", "YOUR_FOXIT_UNLOCK_CODE");
            string langStr = string.Format(@"{0}\Data\lang_zh_cn.xml", Configuration.Configuration.InstallPath);
            SetCurrentLanguageByString(langStr);
            // Entries are comma-separated and their order fixes the indexes OnContextMenuIndex
            // receives: 1 adds a note, 2 actual size, 3 fit width, 4 fit page.
            SetContextMenuString("添加注释,实际大小,适合宽度,适合页面");
        }
        /// <summary>
        /// 从FDF文本中解析文本类型的笔记
        /// </summary>
        /// <param name="fdfText"></param>
        /// <returns></returns>
        private List<Note> ParserFDF(string fdfText)
        {
            List<Note> result = new List<Note>();
            if (string.IsNullOrEmpty(fdfText))
            {
                return result;
            }
            // Named groups: update and date take the characters after "D:" up to '+', Pos the
            // /Rect numbers, content the text up to the first ')', pageIndex the /Page digits.
            string pattern = @"<<[^>]*/Type/Annot[^>]*/Subtype/Text[^>]*/M\(D:(?<update>[^>]*)\+[^>]*\)[^>]*/F 28[^>]*/Rect\[(?<Pos>[^>]*)\][^>]*/CreationDate\(D:(?<date>[^>]*)\+[^>]*\)[^>]*/Subj\(Note\)[^>]*/Contents\((?<content>[^)]*)\)[^>]*/Page\s(?<pageIndex>\d*)[^>]*>>";
            Regex regex = new Regex(pattern, RegexOptions.IgnoreCase);
            MatchCollection matachs = regex.Matches(fdfText);
            Note note = null;
            foreach (Match match in matachs)
            {
                note = new Note();
                note.NoteId = Guid.NewGuid();
                note.BibliographyId = this.bibliographyId;
                // '#' is stripped, so a content "#4#" becomes "4", the index form produced by
                // ReplaseContent.
                note.Content = match.Groups["content"].Value.Replace("#", "");
                note.Title = note.Content;
                note.DateCreated = DateParser(match.Groups["date"].Value);
                note.LastUpdate = DateParser(match.Groups["update"].Value);
                int pageIndex = 0;
                // A missing or unparsable page number leaves page 0.
                int.TryParse(match.Groups["pageIndex"].Value, out pageIndex);
                note.PageIndex = pageIndex;
                // Only the first two /Rect numbers are used: for Rect[442.000000 711.000000
                // 474.000000 743.000000], CoordX is 442 and CoordY is 711 after truncation. Fewer
                // than two numbers makes the indexing below throw.
                string[] poses = match.Groups["Pos"].Value.Trim().Split(new char[] { ' ' }, 4, StringSplitOptions.RemoveEmptyEntries);
                float x, y;
                float.TryParse(poses[0], out x);
                float.TryParse(poses[1], out y);
                note.CoordX = (int)x;
                note.CoordY = (int)y;
                note.IsPDFNote = true;
                result.Add(note);
            }
            return result;
        }
        /// <summary>
        /// Reads fixed positions of a PDF date body: characters 0-3 year, 4-5 month, 6-7 day, 8-9
        /// hour, 10-11 minute, 12-13 second. Text shorter than 14 characters throws from Substring,
        /// and a field that fails to parse stays 0, which DateTime rejects for month or day.
        /// </summary>
        private DateTime DateParser(string dateText)
        {
            int year = 0;
            int.TryParse(dateText.Substring(0, 4), out year);
            int month = 0;
            int.TryParse(dateText.Substring(4, 2), out month);
            int day = 0;
            int.TryParse(dateText.Substring(6, 2), out day);
            int hour = 0;
            int.TryParse(dateText.Substring(8, 2), out hour);
            int min = 0;
            int.TryParse(dateText.Substring(10, 2), out min);
            int sec = 0;
            int.TryParse(dateText.Substring(12, 2), out sec);
            return new DateTime(year, month, day, hour, min, sec);
        }
        /// <summary>
        /// Two notes count as the same when content, page and truncated coordinates all agree; ids
        /// and dates are ignored.
        /// </summary>
        private bool HasItem(Note note, List<Note> noteList)
        {
            bool result = false;
            foreach (Note item in noteList)
            {
                if (item.Content == note.Content && item.CoordX == note.CoordX && item.CoordY == note.CoordY && item.PageIndex == note.PageIndex)
                {
                    result = true; break;
                }
            }
            return result;
        }
        /// <summary>
        /// 将content按检测到的编码重新读取为字符串
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        private string ConvertContent(string text)
        {
            using (MemoryStream ms = new MemoryStream(Encoding.GetEncoding("ISO-8859-1").GetBytes(text)))
            {
                using (StreamReader reader = new StreamReader(ms, true))
                {
                    return reader.ReadToEnd();
                }
            }
        }
        /// <summary>
        /// Builds the current notes from the viewer's annotations. It returns null when export or
        /// parsing throws.
        /// </summary>
        private List<Note> GetNoteList()
        {
            List<Note> noteList = null;
            try
            {
                // RTF header and trailer wrapped around each note's converted text; the header
                // declares code page 936 and two fonts, and the trailer switches to font 1 before
                // closing the group.
                string rtfBeforText = @"{\rtf1\ansi\ansicpg936\deff0\deflang1033\deflangfe2052{\fonttbl{\f0\fswiss\fcharset0 Arial;}{\f1\fnil\fcharset134 \'cb\'ce\'cc\'e5;}}\viewkind4\uc1\pard\lang2052\f0\fs21 ";
                string rtfAfterText = @"\f1\par}";
                // Exports the viewer's current annotations, so the file reflects edits not yet
                // saved to the database.
                ExportAnnotsToFDFFile(tempFilePath);
                byte[] fdfData = System.IO.File.ReadAllBytes(tempFilePath);
                List<string> realContentList = null;

                List<Note> noteTemp = noteBll.GetPDFNotes(bibliographyId);
                // Every returned note gets the id of the bibliography's PDF note record, or one
                // fresh id shared by all of them when none exists yet; OnDocumentChange tells them
                // apart by page and position in the file name.
                Guid noteId = noteTemp.Count > 0 ? noteTemp[0].NoteId : Guid.NewGuid();

                //内容被替换成#X#的形式，List存储的就是被替换掉的真实内容
                noteList = FDFParser.ReplaseContent(fdfData, out realContentList);
                foreach (Note item in noteList)
                {
                    //重置笔记的ID
                    item.NoteId = noteId;
                    item.BibliographyId = bibliographyId;
                    // Each note's Content holds the index of its real text, so "4" picks
                    // realContentList[4]; a non-number or out-of-range index throws and the whole
                    // result becomes null.
                    item.Content = rtfBeforText + FDFParser.ParseTextToRTF(realContentList[int.Parse(item.Content)]) + rtfAfterText;
                }
            }
            catch
            {
                //分析内容出错则表示更新数据没有出现
                noteList = null;
            }
            return noteList;
        }
        /// <summary>
        /// 将文本格式为\XXXX格式的rtf文档
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        private string ParseTextToRTF(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return string.Empty;
            }
            if (text.Contains("\r\n"))
            {
                text = text.Replace("\r\n", "\v");
            }
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < text.Length; i++)
            {
                sb.AppendFormat(@"\u{0}\u", Convert.ToInt32(text[i]));
            }
            return sb.ToString();
        }

        /// <summary>
        /// 查找前缀，并且把后面的内容替换为“#x#”,将原先的内容保存为列表
        /// </summary>
        /// <param name="data"></param>
        /// <param name="realContentList"></param>
        /// <returns></returns>
        private List<Note> ReplaseContent(byte[] data, out List<string> realContentList)
        {
            List<string> contentList = new List<string>();
            for (int i = 0; i < data.Length; i++)
            {
                //如果第一个字符是“/”表示可能找到相应的前缀
                if (data[i] == PrefixData[0])
                {
                    //内容开始的下标
                    int preIndex = 0;
                    //要查找的结尾的下表
                    int endIndex = 0;
                    bool isPrefixFlag = true;
                    //判断前缀是否符合
                    for (int j = 1; j < PrefixData.Length; j++)
                    {
                        if (PrefixData[j] != data[i + j])
                        {
                            isPrefixFlag = false; break;
                        }
                    }
                    //如果前缀匹配
                    if (isPrefixFlag)
                    {
                        preIndex = i + PrefixData.Length;
                        // Scans for the closing ')', jumping over the byte after each backslash so
                        // an escaped "\)" stays inside the string.
                        for (int k = preIndex; k < data.Length; k++)
                        {
                            if (data[k] == ZYPrefixData)
                            {
                                //如果是转义则跳过下一个字节
                                k++;
                            }
                            else if (data[k] == EndPrefixData)
                            {
                                endIndex = k;
                                //表示已经找到结尾,并且将原先的内容替换为"#x#"的格式
                                int cenCountNum = endIndex - preIndex;
                                //数据为空时则会跳出当前循环
                                if (cenCountNum == 0)
                                {
                                    // An empty string, as in "/Contents()", is left unchanged and
                                    // gets no list entry.
                                    break;
                                }
                                byte[] realContentByte = new byte[cenCountNum];
                                System.Array.Copy(data, preIndex, realContentByte, 0, cenCountNum);
                                // Escapes are resolved before decoding so UTF-16 byte pairs and
                                // octal codes become their real bytes.
                                realContentByte = ByteDataProcess(realContentByte);
                                string replaceText = string.Format("#{0}#", contentList.Count);
                                //带有FE FF标记的为UTF-16编码
                                if (realContentByte.Length > 1 && realContentByte.Length % 2 == 0 && realContentByte[0] == 254 && realContentByte[1] == 255)
                                {
                                    // FE FF at the start of an even-length string is the UTF-16
                                    // big-endian mark; StreamReader detects it, decodes big-endian
                                    // and drops the mark.
                                    using (MemoryStream ms = new MemoryStream(realContentByte))
                                    {
                                        using (StreamReader reader = new StreamReader(ms, Encoding.GetEncoding("UTF-16")))
                                        {
                                            contentList.Add(reader.ReadToEnd());
                                        }
                                    }
                                }
                                else
                                {
                                    // Other strings go through byte-order-mark detection with
                                    // UTF-8 as the default.
                                    using (MemoryStream ms = new MemoryStream(realContentByte))
                                    {
                                        using (StreamReader reader = new StreamReader(ms, true))
                                        {
                                            contentList.Add(reader.ReadToEnd());
                                        }
                                    }
                                }
                                byte[] replaceData = Encoding.ASCII.GetBytes(replaceText);
                                // sub is how many bytes the string shrinks by, and i becomes the
                                // new position of the ')'. For 10 content bytes replaced by "#0#",
                                // sub is 7 and the ')' moves from endIndex to endIndex - 7.
                                int sub = cenCountNum - replaceData.Length;
                                //定位替换位置的前缀
                                i = (endIndex) - sub;

                                // A longer token, such as "#12#" over a 1-byte string, gives sub
                                // -3: the array grows by 50 bytes, the tail from the ')' onward
                                // moves right by 3, and the token fills the old string's place up
                                // to the moved ')'. The added bytes stay zero at the end.
                                if (sub < 0)
                                {
                                    byte[] newData = new byte[data.Length + 50];
                                    //将原先的数据全部复制
                                    Array.Copy(data, newData, data.Length);
                                    data = newData;
                                    //从后面往前替换
                                    for (int j = data.Length + sub - 1; j >= endIndex; j--)
                                    {
                                        data[j - sub] = data[j];
                                    }
                                    for (int j = i - replaceData.Length; j < i; j++)
                                    {
                                        data[j] = replaceData[j - (i - replaceData.Length)];
                                    }
                                    break;
                                }
                                // Shrinking case: the token fills the first bytes of the old
                                // string, ending just before the ')' at its new position i.
                                for (int j = i - replaceData.Length; j < i; j++)
                                {
                                    data[j] = replaceData[j - (i - replaceData.Length)];
                                }
                                // Shifts everything from the ')' leftward by sub bytes to close
                                // the gap behind the token.
                                for (int j = endIndex; j < data.Length && (j - sub > 0) && (j - sub < data.Length); j++)
                                {
                                    //替换为后一位数据到前面
                                    data[j - sub] = data[j];
                                }

                                //清除最后几个垃圾数据
                                for (int j = data.Length - 1 - sub; j < data.Length; j++)
                                {
                                    // The vacated tail is zeroed; the array keeps its length, so
                                    // zero bytes collect at the end and are never parsed as
                                    // dictionaries.
                                    data[j] = 0;
                                }
                                // Ends this string's scan; the outer loop resumes just past the
                                // moved ')'.
                                break;
                            }
                        }
                    }
                }
            }
            realContentList = contentList;
            // Parses the rewritten bytes, so each note's Content comes back as its list index.
            return ParserFDF(data);
        }

        /// <summary>
        /// 对数据处理，去掉转义符号
        /// </summary>
        /// <param name="data"></param>
        private byte[] ByteDataProcess(byte[] data)
        {
            List<byte> list = new List<byte>();
            for (int i = 0; i < data.Length; i++)
            {
                if (i + 1 < data.Length)
                {
                    //92表示转义字符
                    if (data[i] == 92)
                    {
                        switch (data[i + 1])
                        {
                            //换行
                            case 110:
                                list.Add(10);
                                i++;
                                continue;
                            //回车
                            case 114:
                                list.Add(13);
                                i++;
                                continue;
                            //制表符
                            case 116:
                                list.Add(9);
                                i++;
                                continue;
                            //退格符
                            case 98:
                                list.Add(8);
                                i++;
                                continue;
                            default:
                                #region 数字形式的转义
                                // One to three octal digits give one byte, as in PDF strings.
                                // For example, "\101" gives the byte 65 and "\000" a zero byte.
                                if (data[i + 1] >= 48 && data[i + 1] <= 55)
                                {
                                    int endInex = 0;
                                    //查找连续的数字
                                    StringBuilder sb = new StringBuilder();
                                    endInex = i + 1;
                                    // Stops after three digits or at the first non-octal byte, so
                                    // "\1012" gives byte 65 followed by '2'.
                                    for (; endInex < data.Length && endInex <= i + 3; endInex++)
                                    {
                                        if (data[endInex] >= 48 && data[endInex] <= 55)
                                        {
                                            sb.Append((char)data[endInex]);
                                        }
                                        else
                                        {
                                            break;
                                        }
                                    }
                                    if (sb.Length > 0)
                                    {
                                        //转为数值
                                        list.Add((byte)Convert.ToInt32(sb.ToString(), 8));
                                    }
                                    else
                                    {
                                        continue;
                                    }
                                    // Resumes at the first byte after the digits, which the
                                    // loop's i++ reaches next.
                                    i = endInex - 1;
                                    continue;
                                }
                                else
                                {
                                    list.Add(data[i + 1]);
                                    i++;
                                    continue;
                                }
                                #endregion
                        }
                    }
                    else if (data[i] == 92 && data[i + 1] == 92)
                    {
                        list.Add(92);
                        i++;
                        continue;
                    }
                }
                list.Add(data[i]);
            }
            return list.ToArray();
        }
        /// <summary>
        /// 获取文本类型的笔记
        /// </summary>
        /// <param name="fdfBytes"></param>
        /// <returns></returns>
        private List<Note> ParserFDF(byte[] fdfBytes)
        {
            //<< /Type /Annot /Subtype/Text/Rect [442.000000 711.000000 474.000000 743.000000]    /M(D:200624100119+08'00')/ F 28/Name(Note)/CreationDate(D:200624100119+08'00')/Subj(Note)/Contents(#4#)/Page 4 >>
            List<Note> noteList = new List<Note>();
            int dataLength = fdfBytes.Length;
            List<string> dataList = new List<string>();
            //先将<<类型的匹配
            for (int i = 0; i < dataLength; i++)
            {
                // -1 means no further dictionary and ends the scan.
                int preIndex = FindPrefix(PrefixNote, fdfBytes, i);
                if (preIndex == -1)
                {
                    break;
                }
                for (int j = preIndex; j < dataLength; j++)
                {
                    //说明匹配完毕>>
                    if (fdfBytes[j] == 62 && fdfBytes[j + 1] == 62)
                    {
                        // The slice includes the ">>" and is read as ASCII, so bytes above 127
                        // turn into '?'; readable text therefore depends on /Contents having been
                        // turned into ASCII tokens beforehand.
                        dataList.Add(Encoding.ASCII.GetString(fdfBytes, preIndex, j - preIndex + 2).Replace("\\", ""));
                        //继续进行解析数据
                        i = j + 2;
                        break;
                    }
                }
            }
            // Unlike the string overload's pattern, this one does not require /F 28 or
            // /Subj(Note); keys must still come in the order /M, /Rect, /CreationDate, /Contents,
            // /Page.
            string pattern = @"<<[^>]*/Type/Annot[^>]*/Subtype/Text[^>]*/M\(D:(?<update>[^>]*)\+[^>]*\)[^>]*/Rect\[(?<Pos>[^>]*)\][^>]*/CreationDate\(D:(?<date>[^>]*)\+[^>]*\)[^>]*/Contents\((?<content>[^)]*)\)[^>]*/Page\s(?<pageIndex>\d*)[^>]*>>";
            Regex regex = new Regex(pattern, RegexOptions.IgnoreCase);
            MatchCollection matachs = null;
            Note note = null;
            foreach (string item in dataList)
            {
                matachs = regex.Matches(item);
                note = null;
                foreach (Match match in matachs)
                {
                    note = new Note();
                    note.NoteId = Guid.NewGuid();
                    note.BibliographyId = this.bibliographyId;
                    // Content keeps only the token digits, so "#4#" becomes "4", which callers use
                    // as an index into realContentList.
                    note.Content = match.Groups["content"].Value.Replace("#", "");
                    note.DateCreated = DateParser(match.Groups["date"].Value);
                    note.LastUpdate = DateParser(match.Groups["update"].Value);
                    int pageIndex = 0;
                    int.TryParse(match.Groups["pageIndex"].Value, out pageIndex);
                    note.PageIndex = pageIndex;
                    // CoordX and CoordY are the first two /Rect numbers truncated toward zero;
                    // fewer than two numbers throws.
                    string[] poses = match.Groups["Pos"].Value.Trim().Split(new char[] { ' ' }, 4, StringSplitOptions.RemoveEmptyEntries);
                    float x, y;
                    float.TryParse(poses[0], out x);
                    float.TryParse(poses[1], out y);
                    note.CoordX = (int)x;
                    note.CoordY = (int)y;
                    note.IsPDFNote = true;
                    noteList.Add(note);
                }
            }
            return noteList;
        }
        /// <summary>
        /// 查找第一个索引
        /// </summary>
        /// <param name="prefixBytes">前缀</param>
        /// <param name="dataBytes">数据</param>
        /// <param name="startIndex">开始的下标</param>
        /// <returns></returns>
        private int FindPrefix(byte[] prefixBytes, byte[] dataBytes, int startIndex)
        {
            int result = -1;
            for (int i = startIndex; i < dataBytes.Length; i++)
            {
                //匹配<<
                if (dataBytes[i] == prefixBytes[0])
                {
                    bool isMatch = true;
                    for (int j = 1; j < prefixBytes.Length; j++)
                    {
                        if (prefixBytes[j] != dataBytes[i + j])
                        {
                            isMatch = false;
                            break;
                        }
                    }
                    if (isMatch)
                    {
                        result = i;
                        break;
                    }
                }
            }
            return result;
        }
        /// <summary>
        /// 比较导出的笔记列表与初始化加载是否一致
        /// </summary>
        /// <param name="currNotelist"></param>
        /// <param name="orgNoteList"></param>
        /// <returns></returns>
        private bool CompareNoteList(List<Note> currNotelist, List<Note> orgNoteList)
        {
            bool result = false;
            if (currNotelist.Count == orgNoteList.Count)
            {
                List<string> currData = new List<string>();
                foreach (Note item in currNotelist)
                {
                    currData.Add(item.Content);
                }
                List<string> orgData = new List<string>();
                foreach (Note item in orgNoteList)
                {
                    orgData.Add(item.Content);
                }
                currData.Sort();
                orgData.Sort();
                for (int i = 0; i < currData.Count; i++)
                {
                    if (currData[i] != orgData[i])
                    {
                        return result;
                    }
                }
                result = true;
            }
            return result;
        }
        /// <summary>
        /// 返回-1则表示未找到,否则表示找到
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        private int HitTest(int x, int y)
        {
            float pdfX0 = 0, pdfY0 = 0, pdfX1 = 0, pdfY1 = 0;
            int clientX0 = 0, clientY0 = 0, clientX1 = 0, clientY1 = 0;
            int result = -1;
            PDFAnnot currAnnot = null;
            annots = GetPageAnnots(CurPage);
            for (int i = 0; i < annots.GetAnnotsCount(); i++)
            {
                currAnnot = annots.GetAnnot(i);
                if (currAnnot != null && currAnnot.Subject == "Note")
                {
                    currAnnot.GetRect(ref pdfX0, ref pdfY0, ref pdfX1, ref pdfY1);
                    ConvertPageCoordToClientCoord(CurPage, pdfX0, pdfY0, ref clientX0, ref clientY0);
                    ConvertPageCoordToClientCoord(CurPage, pdfX1, pdfY1, ref clientX1, ref clientY1);
                    Rectangle rect = new Rectangle(clientX0, clientY0, clientX1 - clientX0, clientY1 - clientY0);
                    if (rect.Contains(x, y))
                    {
                        result = i; break;
                    }
                }
            }
            return result;
        }
        /// <summary>
        /// Removes the current page's "Note" annotations with empty text; they are collected first
        /// and removed after the loop, so removal does not shift the indexes still being read.
        /// </summary>
        private void RemoveEmptyAnnots()
        {
            PDFAnnot currAnnot = null;
            annots = GetPageAnnots(CurPage);
            List<PDFAnnot> removeList = new List<PDFAnnot>();
            for (int i = 0; i < annots.GetAnnotsCount(); i++)
            {
                currAnnot = annots.GetAnnot(i);
                if (currAnnot != null && currAnnot.Subject == "Note")
                {
                    if (string.IsNullOrEmpty(currAnnot.GetContents()))
                    {
                        removeList.Add(currAnnot);
                    }
                }
            }
            foreach (PDFAnnot item in removeList)
            {
                annots.RemoveAnnot(item);
            }
        }
        /// <summary>
        /// 保存数据到数据库
        /// </summary>
        private void SaveToDatabase()
        {
                // Stores the whole exported FDF file as the PDF note's AttachInfo, the same bytes
                // LoadPDF imports again when the file's hashes match.
                ExportAnnotsToFDFFile(tempFilePath);
                byte[] fdfData = File.ReadAllBytes(tempFilePath);
                //更新到数据库
                List<Note> noteList = noteBll.GetPDFNotes(bibliographyId);
                // Without a record nothing is saved; LoadPDF creates one on first open.
                if (noteList.Count > 0)
                {
                    Note pdfNote = noteList[0];
                    pdfNote.AttachInfo = fdfData;
                    noteBll.Update(pdfNote);
                    //刷新主窗口
                    List<Model.Bibliography> bibs = new List<Model.Bibliography>();
                    bibs.Add(bibBll.GetBibliographyByBibliograpyId(bibliographyId, true));
                    // Refreshes the reloaded bibliography in the main window as an update.
                    EvleVoApplication.Application.OnRefreshBibliographyChange(bibs, RefreshBibOperation.Update,false);
                }
        }

        /// <summary>
        /// 关闭文档
        /// </summary>
        public void SavaNoteChanges()
        {
            // Closes the viewer's document and clears filePath, so assigning the same path later
            // opens it again.
            if (!string.IsNullOrEmpty(filePath))
            {
                CloseFile();
                filePath = string.Empty;
            }
        }

        /// <summary>
        /// Zoom values: 0 actual size, 2 fit width, 1 fit page, the same mapping OnContextMenuIndex
        /// uses.
        /// </summary>
        private void toolStripMenuItem3_Click(object sender, EventArgs e)
        {
            ZoomLevel = 0;
        }

        private void toolStripMenuItem2_Click(object sender, EventArgs e)
        {
            ZoomLevel = 2;
        }

        private void toolStripMenuItem1_Click(object sender, EventArgs e)
        {
            ZoomLevel = 1;
        }

        /// <summary>
        /// These two handlers move forward and back through the viewer's view history.
        /// </summary>
        private void tsmi_nextView_Click(object sender, EventArgs e)
        {
            GoForwardStack();
        }

        private void tsmi_preview_Click(object sender, EventArgs e)
        {
            GoBackwardStack();
        }
        /// <summary>
        /// Runs for each viewer edit after LoadPDF; rebuilds the note list and acts only when its
        /// texts differ from the previous call's, so moving a note without changing its text writes
        /// nothing.
        /// </summary>
        private void PDFReaderControl_OnDocumentChange(object sender, EventArgs e)
        {
            isDocumentChanged = true;
            try
            {
                // If GetNoteList returns null, CompareNoteList throws, the empty catch below ends
                // the call, and preNoteList keeps its last value.
                List<Note> noteList = GetNoteList();
                bool isSame = CompareNoteList(noteList, preNoteList);
                // preNoteList starts empty, so the first change that leaves any note counts as
                // different.
                preNoteList = noteList;
                if (!isSame)
                {
                    if (noteList != null)
                    {
                        string fileName;
                        foreach (Note item in noteList)
                        {
                            // One file per note, named by record id, page and position: page 4 at
                            // 442,711 gives "<id>_(4A442A711).nf" in the current user's note
                            // folder.
                            fileName = item.NoteId + "_(" + item.PageIndex + "A" + item.CoordX + "A" + item.CoordY + ")";
                            NoteNativeMethods.ConvertSaveNoteContent(item, Path.Combine(ConfigurationTools.GetUserNoteData(Configuration.UserContext.Current.UserId), fileName + ".nf"));
                        }
                    }
                    EvleVoApplication application = EvleVoApplication.Application;
                    Note refreshNote = new Note();
                    refreshNote.BibliographyId = bibliographyId;
                    // The refresh carries only the bibliography id in a new Note, with the full
                    // rebuilt list as the extra argument.
                    application.OnRefreshNote(refreshNote, RefreshBibOperation.Update, new object[] { noteList });
                }
            }
            catch { }
        }
        /// <summary>
        /// On any selection change to a ScrollBarItem the open document is closed first, even when
        /// the new item is not a full-text view; failures while closing are ignored.
        /// </summary>
        private void Application_CurrentSelectedOptionChange(object oldObj, object newObj)
        {
            ScrollBarItem item = newObj as ScrollBarItem;
            if (item != null)
            {
                try
                {
                    CloseFile();
                    filePath = "";
                }
                catch { }
                if (item.BarType == ViewType.FullTextView)
                {
                    // The id is set before FilePath because the setter's LoadPDF reads it;
                    // filePath was just cleared, so even the same path reloads.
                    this.bibliographyId = item.BibId;
                    this.FilePath = item.FullTextPath;
                    // Page 0 means no saved page, and no jump is made.
                    if (item.CurrPageIndex != 0)
                    {
                        GoToPage(item.CurrPageIndex);
                    }
                }
            }
        }
        /// <summary>
        /// Opens the full-text file of a newly added view after checking it exists and ends in .pdf
        /// in any case, then, when the view points at a note, scrolls to it and opens the popup of
        /// the annotation at the same position.
        /// </summary>
        private void Application_AddView(ViewType viewType, object source)
        {
            if (viewType == ViewType.FullTextView)
            {
                ScrollBarItem item = source as ScrollBarItem;
                if (item != null && item.BarType == ViewType.FullTextView)
                {
                    if (!File.Exists(item.FullTextPath))
                    {
                        MessageBox.Show("文件已删除或未下载，无法进行查看。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }
                    if (!Path.GetExtension(item.FullTextPath).ToLower().Equals(".pdf"))
                    {
                        MessageBox.Show("文件格式错误，无法进行查看。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }
                    // The id is set before FilePath because the setter's LoadPDF reads it.
                    this.BibliographyId = item.BibId;
                    this.FilePath = item.FullTextPath;
                    if (item.MyNote != null)
                    {
                        // Scrolls to the note's page position with y raised by 20, then fetches
                        // that page's annotations.
                        GoToPagePos(item.MyNote.PageIndex, item.MyNote.CoordX, item.MyNote.CoordY + 20);
                        annots = GetPageAnnots(item.MyNote.PageIndex);
                        float pdfX0 = 0, pdfY0 = 0, pdfX1 = 0, pdfY1 = 0;
                        PDFAnnot currAnnot = null;
                        for (int i = 0; i < annots.GetAnnotsCount(); i++)
                        {
                            currAnnot = annots.GetAnnot(i);
                            if (currAnnot != null)
                            {
                                currAnnot.GetRect(ref pdfX0, ref pdfY0, ref pdfX1, ref pdfY1);
                                // Matches truncated x0 and y1 against the stored coordinates; the
                                // first match gets its popup opened and ends the handler, and no
                                // match leaves popups as they are.
                                if (((int)pdfX0) == item.MyNote.CoordX && ((int)pdfY1) == item.MyNote.CoordY)
                                {
                                    currAnnot.SetPopupOpen(true);
                                    return;
                                }
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Answers the viewer's save prompt itself: saves to the database only when a change was
        /// seen since the last load, and sets bShow to false so no dialog appears.
        /// </summary>
        private void PDFReaderControl_OnShowSavePrompt(object sender, _DFoxitReaderSDKEvents_OnShowSavePromptEvent e)
        {
            if (isDocumentChanged)
            {
                this.SaveToDatabase();
            }
            e.bShow = false;
            e.nResult = 0;
        }

        /// <summary>
        /// Adds one note at a left click only when IsAddNote is armed and the click is not on an
        /// existing note; the 32 by 32 rectangle starts at the click's page position, with a
        /// negative x clamped to 0.
        /// </summary>
        private void PDFReaderControl_OnClick(object sender, _DFoxitReaderSDKEvents_OnClickEvent e)
        {
            int index = HitTest(e.clientX, e.clientY);
            if (index == -1 && isAddNote)
            {
                ConvertClientCoordToPageCoord(e.clientX, e.clientY, ref pageIndex, ref pageX, ref pageY);
                if (pageX < 0)
                {
                    pageX = 0;
                }
                // Uses the annots collection of the page under the click.
                annots = GetPageAnnots(pageIndex);
                currAnnot = annots.AddAnnot(null, "Note", pageX, pageY, pageX + 32, pageY + 32);
                currAnnot.Author = Configuration.UserContext.Current.Username;
                // Disarms, so each IsAddNote = true yields a single note.
                isAddNote = false;
            }
        }

        /// <summary>
        /// Stores the right-click page position in the shared fields that OnContextMenuIndex reads
        /// for entry 1.
        /// </summary>
        private void PDFReaderControl_OnRButtonClick(object sender, _DFoxitReaderSDKEvents_OnRButtonClickEvent e)
        {
            ConvertClientCoordToPageCoord(e.clientX, e.clientY, ref pageIndex, ref pageX, ref pageY);
        }

        private void PDFReaderControl_OnContextMenuIndex(object sender, _DFoxitReaderSDKEvents_OnContextMenuIndexEvent e)
        {
            // Index values follow the strings set in Initialize; any other value is ignored.
            switch (e.nIndex)
            {
                // Uses the position saved in OnRButtonClick. The collection is taken from the page
                // index saved with the position.
                case 1:
                    if (pageX < 0)
                    {
                        pageX = 0;
                    }
                    annots = GetPageAnnots(pageIndex);
                    currAnnot = annots.AddAnnot(null, "Note", pageX, pageY, pageX + 32, pageY + 32);
                    currAnnot.Author = Configuration.UserContext.Current.Username;
                    break;
                case 2: ZoomLevel = 0; break; //实际大小
                case 3: ZoomLevel = 2; break; //适合宽度
                case 4: ZoomLevel = 1; break; //适合页面
            }
        }

        /// <summary>
        /// Frees the designer container's components, including the context menu, before the
        /// ActiveX host disposes itself.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer setup: builds six menu entries from resources, wires the click handlers of the
        /// five non-separator entries, and restores the ActiveX state saved in resources between
        /// BeginInit and EndInit.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PDFReaderControl));
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmi_preview = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmi_nextView = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.contextMenuStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmi_preview,
            this.tsmi_nextView,
            this.toolStripSeparator1,
            this.toolStripMenuItem1,
            this.toolStripMenuItem2,
            this.toolStripMenuItem3});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            resources.ApplyResources(this.contextMenuStrip1, "contextMenuStrip1");
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            resources.ApplyResources(this.toolStripMenuItem1, "toolStripMenuItem1");
            this.toolStripMenuItem1.Click += new System.EventHandler(this.toolStripMenuItem1_Click);
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            resources.ApplyResources(this.toolStripMenuItem2, "toolStripMenuItem2");
            this.toolStripMenuItem2.Click += new System.EventHandler(this.toolStripMenuItem2_Click);
            // 
            // toolStripMenuItem3
            // 
            this.toolStripMenuItem3.Name = "toolStripMenuItem3";
            resources.ApplyResources(this.toolStripMenuItem3, "toolStripMenuItem3");
            this.toolStripMenuItem3.Click += new System.EventHandler(this.toolStripMenuItem3_Click);
            // 
            // tsmi_preview
            // 
            this.tsmi_preview.Name = "tsmi_preview";
            resources.ApplyResources(this.tsmi_preview, "tsmi_preview");
            this.tsmi_preview.Click += new System.EventHandler(this.tsmi_preview_Click);
            // 
            // tsmi_nextView
            // 
            this.tsmi_nextView.Name = "tsmi_nextView";
            resources.ApplyResources(this.tsmi_nextView, "tsmi_nextView");
            this.tsmi_nextView.Click += new System.EventHandler(this.tsmi_nextView_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // PDFReaderControl
            // 
            this.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("$this.OcxState")));
            resources.ApplyResources(this, "$this");
            this.contextMenuStrip1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
        }
        /// <summary>
        /// A parameterless void delegate type, usable with Control.Invoke.
        /// </summary>
        private delegate void MethodInvoke();
    }
}
