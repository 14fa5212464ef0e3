/*
 * Shared static state for running under WPS, laid out like Globals but using WpsStyle,
 * WpsMemoryDataProcessor, WpsJournalStyle and WpsTools. It keeps its own tables and connection,
 * separate from those in Globals. MemoryDataKey builds a per-document key from the active
 * document's path and name on each access.
 */
using System;
using System.Collections.Generic;
using Word = Microsoft.Office.Interop.Word;
using EvleVo.KMS.Clients.Model;
using System.Windows.Forms;
using System.IO;
using Ixririo.EvleVo.Model;

namespace EvleVo.KMS.Clients.OfficeAddin
{
    /// <summary>
    /// wps全局控制类
    /// </summary>
    public class WpsGlobals
    {
        public static Word.Application WordApplication;
        /// <summary>
        /// Passed for optional arguments in COM interop calls.
        /// </summary>
        internal static object Missing = System.Reflection.Missing.Value;
        
        internal static WpsStyle Style = null;

        // 题录信息内存表
        internal static BibTableAccessor BibTableAccessor = null;

        // 参考文献内存表
        internal static WpsMemoryDataProcessor MemoryDataProcessor = null;

        // 字段代码列表
        internal static List<string> FieldsCodeList;

        //每篇文档中每篇引题录参考文献的信息
        internal static Dictionary<string, List<MemoryData>> DictMemoryData = new Dictionary<string, List<MemoryData>>();

        //每份文件记录文件插入题录的个数
        internal static Dictionary<string, int> BibTotalInDoc = new Dictionary<string, int>();

        //每份文件记录插入时候使用的参考文献过样式路径设置
        internal static WpsJournalStyle Journals = new WpsJournalStyle();

        // 题录插入列表序列
        internal static Dictionary<string, List<Word.Field>> Fields = new Dictionary<string, List<Word.Field>>();

        // 记录切换文档的时间（用于查找上一个/下一个）
        internal static Dictionary<string, DateTime> DocumentActivedTime = new Dictionary<string, DateTime>();
        internal static Dictionary<string, bool> InitComplete = new Dictionary<string, bool>();

        internal static RemotingClient Connection = new RemotingClient();
        internal static List<DocumentStyle> DocumentStyles = new List<DocumentStyle>();

        /// <summary>
        /// The field initializers have already set both tables to null when this runs, so each is
        /// created once.
        /// </summary>
        static WpsGlobals()
        {
            if (BibTableAccessor == null)
            {
                BibTableAccessor = new BibTableAccessor();
            }
            if (MemoryDataProcessor == null)
            {
                MemoryDataProcessor = new WpsMemoryDataProcessor();
            }
        }

        internal static Word.Document ActiveDocument
        {
            // WordApplication must be assigned first; every read asks it for the current document.
            get { return WordApplication.ActiveDocument; }
        }
        internal static string MemoryDataKey
        {
            // Same key format as Globals.MemoryDataKey; for example, D:\Papers and b.wps give
            // D:\Papers\b.wps.
            get { return string.Format(@"{0}{1}{2}", ActiveDocument.Path, @"\", ActiveDocument.Name); }
        }

        //判断是否是脚注部分局部更新
        internal static Dictionary<string, bool> IsFootNoteStartPartialUpdate = new Dictionary<string, bool>();

        //当前所定位的引文
        internal static Dictionary<string, string> CurrentField = new Dictionary<string, string>();
        //当前指针位置
        internal static Dictionary<string, int[]> CurrentCursor = new Dictionary<string, int[]>();


        /// <summary>
        /// 得到活动文档所在窗口的句柄
        /// </summary>
        internal static IntPtr ActiveWindowHandle
        {
            get
            {
                // Only one title form is tried: the caption followed by the WPS suffix. FindWindow
                // gives a zero handle when no window matches.
                return EvleVo.KMS.Clients.Win32APIs.FindWindow(null, string.Format("{0} - WPS 文字", ActiveDocument.ActiveWindow.Caption));
            }
        }

        /// <summary>
        /// 得到活动文档所在的窗口
        /// </summary>
        internal static NativeWindow ActiveWindow
        {
            get
            {
                // A fresh wrapper is made on every read around the handle found above.
                NativeWindow window = new NativeWindow();
                window.AssignHandle(ActiveWindowHandle);
                return window;
            }
        }
        
        //跨页编排参考文献序号上标
        internal static bool IsCrossPageNum
        {
            get
            {
                return WpsTools.GetFootNoteSettingByName("IsCrossPageNum");
            }
        }
        
        //连续引用同一文献时简洁参考文献
        internal static bool IsHandleRepeatBib
        {
            get
            {
                return WpsTools.GetFootNoteSettingByName("IsHandleRepeatBib");
            }
        }
        //标准是脚注
        internal static bool IsFootNote
        {
            get
            {
                // The three footnote flags each go through WpsTools by setting name on every read.
                return WpsTools.GetFootNoteSettingByName("IsFootNote");
            }
        }

        internal static bool IsProofreadRole
        {
            get
            {
                bool isProofread = false;
                try
                {
                    // Compares the lowercased product name with proofread; any exception is logged
                    // and the result stays false.
                    if (Connection.GetProduct().ToLower().Equals("proofread"))
                    {
                        isProofread = true;
                    }
                }
                catch (Exception ex)
                {
                    EvleVo.KMS.Clients.EventLogProcess.Write(ex);
                }

                return isProofread;
            }
        }
    }
}
