/*
 * Holds the add-in's shared static state for Word: the Word application, the in-memory citation
 * and reference tables, per-document dictionaries and the server connection. The citation table
 * and DictMemoryData are read under MemoryDataKey. That key is rebuilt from the active document's
 * path and name on every read, so it follows whichever document is active. ActiveDocument, and
 * everything built on it, reads WordApplication, which must be assigned before use. The footnote
 * flags are looked up through WordTools on each read rather than being cached.
 */
using System;
using System.Collections.Generic;
using Word = Microsoft.Office.Interop.Word;
using EvleVo.KMS.Clients.Model;
using System.Windows.Forms;
using System.IO;
using Ixririo.EvleVo.Model;
using Ixririo.EvleVo.Model.RefStyle;

namespace EvleVo.KMS.Clients.OfficeAddin
{
    /// <summary>
    /// 全局控制类
    /// </summary>
    public class Globals
    {
        internal const string REF_LIST_CODE_NAME                = "ADDIN EvleVo.Bib";
        internal const string Proofread_CODE_NAME               = "ADDIN EvleVo.Proofread";
        internal const string STYLE_FIELD_NAME = "ADDIN EvleVo.PublicStore";
        // 参考文献正文引用
        internal const string REF_INTEXT_CODE_NAME_PART1 = "ADDIN EvleVo.Ref.";
        // 参考文献正文引用字段域的前部分

        public static Word::Application WordApplication;
        /// <summary>
        /// Missing.Value is the value passed for optional arguments in Word COM interop calls.
        /// </summary>
        internal static object Missing = System.Reflection.Missing.Value;        
        internal static WordStyle Style = null;

        // 题录信息内存表
        internal static BibTableAccessor BibTableAccessor = null;

        // 参考文献内存表
        internal static MemoryDataProcessor MemoryDataProcessor = null;

        //字段代码列表
        internal static List<string> FieldsCodeList;

        //每份文件记录文件插入题录的个数
        internal static Dictionary<string, int> BibTotalInDoc = new Dictionary<string, int>();

        //每篇文档中每篇引题录参考文献的信息
        internal static Dictionary<string, List<MemoryData>> DictMemoryData = new Dictionary<string, List<MemoryData>>();

        //每份文件记录插入时候使用的参考文献过样式路径设置
        internal static JournalStyle Journals = new JournalStyle();

        // 题录插入列表序列
        internal static Dictionary<string, List<Word.Field>> Fields = new Dictionary<string, List<Word.Field>>();

        //判断是否是脚注部分局部更新
        internal static Dictionary<string, bool> IsFootNoteStartPartialUpdate = new Dictionary<string, bool>();

        //当前所定位的引文
        internal static Dictionary<string, string> CurrentField = new Dictionary<string, string>();
        //当前指针位置
        internal static Dictionary<string, int[]> CurrentCursor = new Dictionary<string, int[]>();

        // 记录切换文档的时间（用于查找上一个/下一个）
        internal static Dictionary<string, DateTime> DocumentActivedTime = new Dictionary<string, DateTime>();

        /// <summary>
        /// Created together with the class; BibliographyExtension and IsProofreadRole query it.
        /// </summary>
        internal static RemotingClient Connection = new RemotingClient();
        internal static List<DocumentStyle> DocumentStyles = new List<DocumentStyle>();

        internal static Dictionary<string, bool> InitComplete = new Dictionary<string, bool>();

        /// <summary>
        /// Static field initializers run before this body, so both tables are still null here and
        /// each is created once.
        /// </summary>
        static Globals()
        {
            if (BibTableAccessor == null)
            {
                BibTableAccessor = new BibTableAccessor();
            }
            if (MemoryDataProcessor == null)
            {
                MemoryDataProcessor = new MemoryDataProcessor();
            }
        }

        #region 属性
        internal static Microsoft.Office.Interop.Word.Document ActiveDocument
        {
            // Asks Word for the current document on every access, so WordApplication must already
            // be set.
            get { return Globals.WordApplication.ActiveDocument; }
        }
        internal static string MemoryDataKey
        {
            // For example, path C:\Docs and name a.docx give C:\Docs\a.docx.
            get { return string.Format(@"{0}{1}{2}", ActiveDocument.Path, @"\", ActiveDocument.Name); }
        }
        /// <summary>
        /// 得到活动文档所在窗口的句柄
        /// </summary>
        internal static IntPtr ActiveWindowHandle
        {
            get
            {
                //英文Word窗口名称：文档1 - Microsoft Word
                //中文Word窗口名称：文档1 - Word
                IntPtr hwnd = EvleVo.KMS.Clients.Win32APIs.FindWindow(null, string.Format("{0} - Microsoft Word", ActiveDocument.ActiveWindow.Caption));
                // FindWindow returns a zero handle when no window has that title, so the shorter
                // title form is tried next.
                if (hwnd.ToInt32() == 0)
                {
                    hwnd = EvleVo.KMS.Clients.Win32APIs.FindWindow(null, string.Format("{0} - Word", ActiveDocument.ActiveWindow.Caption));
                }
                return hwnd;
            }
        }

        /// <summary>
        /// 得到活动文档所在的窗口
        /// </summary>
        internal static NativeWindow ActiveWindow
        {
            get
            {
                IntPtr handle = ActiveWindowHandle;
                // No window found: dialogs get no owner (Mono's dialogs fail on an owner that is no window).
                if (handle == IntPtr.Zero)
                {
                    return null;
                }
                // A new wrapper is built on each read and is attached to the existing window
                // handle; no new window is created.
                NativeWindow window = new NativeWindow();
                window.AssignHandle(handle);

                return window;
            }
        }

        //每篇文档中最大引用个数
        internal static int MaxMemCount
        {
            get{
                // A fixed value; it does not read any setting.
                return 30;
            }
        }
        //跨页编排参考文献序号上标
        internal static bool IsCrossPageNum
        {
            get
            {
                // Looked up again on each read. The three footnote flags differ only in the
                // setting name they pass.
                return WordTools.GetFootNoteSettingByName("IsCrossPageNum");
            }
        }
        
        //连续引用同一文献时简洁参考文献
        internal static bool IsHandleRepeatBib
        {
            get
            {
                return WordTools.GetFootNoteSettingByName("IsHandleRepeatBib");
            }
        }
        //标准是脚注
        internal static bool IsFootNote
        {
            get
            {
                return WordTools.GetFootNoteSettingByName("IsFootNote");
            }
        }
        internal static bool IsProofreadRole
        {
            get
            {
                // Starts false and becomes true only if the product name, lowercased, equals
                // proofread; for example, Proofread and PROOFREAD both count.
                bool isProofread = false;
                try
                {
                    if (Connection.GetProduct().ToLower().Equals("proofread"))
                    {
                        isProofread = true;
                    }
                }catch(Exception ex)
                {
                    // A failing server call is logged and treated as not proofreading, so callers
                    // never see the exception.
                    EvleVo.KMS.Clients.EventLogProcess.Write(ex);
                }
                
                return isProofread;
            }
        }
        #endregion
    }
}
