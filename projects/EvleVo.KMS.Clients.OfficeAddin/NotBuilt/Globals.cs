/*
 * Holds the add-in's shared state as static members: ADDIN field code texts, the Word application
 * object, per-document dictionaries and helper objects. Most properties read
 * WordApplication.ActiveDocument on every access, so WordApplication must be assigned before they
 * are used, and each result follows whichever document is active at that moment. The static
 * constructor creates the table accessor and data processor, while Style, FieldsCodeList and
 * Fields start null until assigned.
 */
using System;
using System.Collections.Generic;
using Word = Microsoft.Office.Interop.Word;
using System.Windows.Forms;

using EvleVo.KMS.Clients.Model;

namespace EvleVo.KMS.Clients.OfficeAddin
{
    /// <summary>
    /// 全局量
    /// </summary>
    public class Globals
    {
        /// <summary>
        /// Exact field code texts of Word ADDIN fields, including the leading ADDIN keyword.
        /// </summary>
        internal const string REF_LIST_CODE_NAME = @"ADDIN EvleVo.Bib";
        internal const string Proofread_CODE_NAME = @"ADDIN EvleVo.Proofread";
        internal const string STYLE_FIELD_NAME = @"ADDIN EvleVo.PublicStore";
        internal const string REF_INTEXT_CODE_NAME_PART1 = @"ADDIN EvleVo.Ref.";
        
        /// <summary>
        /// Word2007 程序主体
        /// </summary>
        public static Word.Application WordApplication;
        /// <summary>
        /// The Reflection Missing value, which Word interop accepts in place of an omitted optional
        /// argument.
        /// </summary>
        internal static Object Missing = System.Reflection.Missing.Value;
        internal static WordStyle Style;
        internal static BibTableAccessor BibTableAccessor;
        internal static MemoryDataProcessor MemoryDataProcessor;
        internal static List<string> FieldsCodeList;
        internal static Dictionary<string, Int32> BibTotalInDoc = new Dictionary<string, int>();
        internal static Dictionary<string, List<MemoryData>> DictMemoryData = new Dictionary<string, List<MemoryData>>();

        internal static JournalStyle Journals = new JournalStyle();
        internal static Dictionary<string, List<Word.Field>> Fields;
        internal static RemotingClient Connection = new RemotingClient();
        internal static List<DocumentStyle> DocumentStyles = new List<DocumentStyle>();

        internal static Dictionary<string, bool> InitComplete = new Dictionary<string, bool>();
        /// <summary>
        /// 得到活动文档。
        /// </summary>
        internal static Word.Document ActiveDocument
        {
            get
            {
                return WordApplication.ActiveDocument;
            }
        }
        static Globals()
        {
            if (BibTableAccessor == null)
            {
                BibTableAccessor = new BibTableAccessor();
            }
            if(MemoryDataProcessor==null)
            {
                MemoryDataProcessor=new MemoryDataProcessor();
            }
        }
        /// <summary>
        /// 为每个文档创建惟一的hashtable内存数据源的key值。
        /// </summary>
        internal static String MemoryDataKey
        {
            get
            {
                String _key = "";
                // Joins the folder path and file name with the platform separator, e.g. Path
                // C:\Docs and Name a.docx give C:\Docs\a.docx.
                _key = ActiveDocument.Path + System.IO.Path.DirectorySeparatorChar + ActiveDocument.Name;
                return _key;
            }
        }
        /// <summary>
        /// 获取活动文档句柄。
        /// </summary>
        internal static IntPtr ActiveWindowHandle
        {
            get
            {
                // Searches by window title only, with a null class name, so the title must equal
                // the active window's caption plus this suffix exactly.
                return Win32APIs.FindWindow(null,
                    ActiveDocument.ActiveWindow.Caption + " - Microsoft Word");
            }
        }
        /// <summary>
        /// 获取活动文档本机窗体。
        /// </summary>
        internal static NativeWindow ActiveWindow
        {
            get
            {
                // Each access creates a new NativeWindow attached to the current handle, so
                // callers get a fresh wrapper every time.
                NativeWindow win = new NativeWindow();
                win.AssignHandle(ActiveWindowHandle);
                return win;
            }
        }
        /// <summary>
        /// 判断当前角色是否为纠错员。
        /// </summary>
        internal static bool IsProofreadRole
        {
            get
            {
                bool _isProofread = false;
                try
                {
                    // The comparison ignores case through ToLower, and a failing GetProduct call
                    // is logged and reported as false instead of propagating.
                    if (Connection.GetProduct().ToLower().Equals("proofread"))
                        _isProofread = true;
                }
                catch (Exception ex)
                {
                    EventLogProcess.Write(ex);
                }
                return _isProofread;
            }
        }
    }
}
