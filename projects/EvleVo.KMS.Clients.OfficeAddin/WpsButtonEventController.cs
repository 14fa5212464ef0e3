// Written for the add-in (no file held it): the ribbon commands of the WPS host, as ButtonEventController does them for Word, over the Wps* classes and WpsGlobals.
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using EvleVo.KMS.Clients.Model;
using Word = Microsoft.Office.Interop.Word;

namespace EvleVo.KMS.Clients.OfficeAddin
{
    /// <summary>
    /// WPS 按钮事件
    /// </summary>
    class WpsButtonEventController
    {
        /// <summary>
        /// 连接到主程序
        /// </summary>
        internal static RemotingClient Connection = new RemotingClient();

        /// <summary>
        /// 定位域
        /// </summary>
        private static Word.Field locationField = null;

        /// <summary>
        /// 连接客户端；未连接时启动客户端。
        /// </summary>
        private static bool Connect()
        {
            // The static Connection is shared by every command. An existing connection lets the
            // command proceed at once.
            if (Connection.TestConnection())
            {
                return true;
            }
            try
            {
                // False is returned even when Start succeeds, so the current command stops and the
                // user must click again.
                Connection.Start(5);
            }
            catch (Exception e)
            {
                // Start failures are only logged; the user sees no message.
                EventLogProcess.Write(e);
            }
            return false;
        }

        private static void ShowClient()
        {
            IntPtr hWindowParent = Connection.GetMainWindowHandle();
            // A minimized client is restored without activation before being brought forward.
            // Without user32 these calls do nothing.
            if (Win32APIs.IsIconic(hWindowParent) != IntPtr.Zero)
            {
                Win32APIs.ShowWindow(hWindowParent, Win32APIs.WindowState.SW_SHOWNOACTIVATE);
            }
            Win32APIs.SetForegroundWindow(hWindowParent);
        }

        public static void EvleVoWordAddIn_GoToEvleVo_Click()
        {
            if (Connect())
            {
                ShowClient();
            }
        }

        public static void EvleVoWordAddIn_InsertBibilography()
        {
            if (!Connect())
            {
                return;
            }
            // With nothing selected in the client, the client is shown so the user can pick
            // references.
            Bibliography[] bibliographies = Connection.GetSelectedBibliographies();
            if (bibliographies == null || bibliographies.Length == 0)
            {
                ShowClient();
                return;
            }
            WpsBibliographyManageAbstract manage = BibliographyFactory.CreateBibliographyManageInstanceForWps();
            manage.Insert(bibliographies);
            // Runs after Insert so that the saved document and style information includes the new
            // citations.
            WpsDocStyleInfoManage.DocAndStyleInfoSerialization();
        }

        public static void EvleVoWordAddIn_EditBibilography_Click()
        {
            // This command does not check the connection first.
            new WpsEditBibilography().ShowDialog(WpsGlobals.ActiveWindow);
        }

        public static void EvleVoWordAddIn_ClearFieldCode_Click()
        {
            if (Msg.ShowMsg("清除标记后,所有的引文标记将转换为普通文本并且无法继续通过EvleVo软件管理,需要继续吗?",
                MessageBoxButtons.OKCancel) == DialogResult.Cancel) return;
            // Fields are unlinked first, then both caches for the current document key are
            // emptied, so nothing keeps referring to the removed fields.
            WpsCommonUtil<MemoryData>.AnalysisAllNFFieldAndUnLink();
            WpsGlobals.BibTableAccessor._dictBibs[WpsGlobals.MemoryDataKey].Clear();
            WpsGlobals.DictMemoryData[WpsGlobals.MemoryDataKey].Clear();
        }

        public static void EvleVoWordAddIn_InDBSearch_Click()
        {
            if (Connect())
            {
                ShowClient();
            }
        }

        public static void EvleVoWordAddIn_FormatBibilography_Click()
        {
            EvleVoWordAddIn_ReferenceFormatBibilography_Click();
        }

        public static void EvleVoWordAddIn_ReferenceFormatBibilography_Click()
        {
            if (!Connect())
            {
                return;
            }
            // Both flags passed to FormatFullDocument come from the style currently in use.
            StyleInfo style = new WpsStyle().UsingStyle;
            WpsBibliographyManageAbstract manage = BibliographyFactory.CreateBibliographyManageInstanceForWps();
            manage.FormatFullDocument(style.IsUseSynClient, style.IsUseMissingWarn);
            WpsDocStyleInfoManage.DocAndStyleInfoSerialization();
        }

        public static void EvleVoWordAddIn_NoFormat_Click()
        {
            // The field collection is taken before asking, and it is passed by ref to the removal
            // call.
            Word.Fields fields = WpsGlobals.ActiveDocument.Fields;
            if (Msg.ShowMsg("去除格式化将隐藏所有的引文标记,您可以通过更换引文样式来还原,需要继续吗?",
                MessageBoxButtons.OKCancel) == DialogResult.Cancel) return;
            WpsCommonUtil<MemoryData>.AnalysisAllNFFieldAndDeleteDispText(ref fields);
        }

        /// <summary>
        /// 将文档中的题录导入到客户端数据库
        /// </summary>
        public static void EvleVoWordAddIn_ImportToDB_Click()
        {
            if (!Connect())
            {
                return;
            }
            List<Bibliography> bibliographies = WpsGlobals.BibTableAccessor._dictBibs[WpsGlobals.MemoryDataKey];
            // Nothing is sent to the client when the document holds no bibliographies. The count
            // shown is the client's reply.
            if (bibliographies.Count > 0)
            {
                int count = Connection.ExportBibliographies(bibliographies.ToArray());
                Msg.ShowMsg(string.Format("已导入{0}条题录。", count));
            }
        }

        /// <summary>
        /// 定位到光标所在引文对应的参考文献
        /// </summary>
        public static void EvleVoWordAddIn_IndexBibilography_Click()
        {
            string fieldCode = string.Empty;
            Word.Field bibField = null;
            // Runs only when the cursor is inside an add-in field and a field with the "ADDIN
            // EvleVo.Bib" code exists; the field found is then selected.
            if (WpsCommonUtil<MemoryData>.JudgeCursorIsInNFDomain(WpsGlobals.WordApplication.Selection.Start, WpsGlobals.WordApplication.Selection.End, ref fieldCode)
                && WpsCommonUtil<MemoryData>.FindField("ADDIN EvleVo.Bib", ref bibField))
            {
                bibField.Select();
            }
        }

        public static void EvleVoWordAddIn_SearchBibilography_Click()
        {
            new WpsSearchBibliography().ShowDialog();
        }

        public static void EvleVoWordAddIn_SearchForPre_Click()
        {
            // Both navigation commands share locationField, which carries the current position
            // between clicks; they differ only in the flag.
            WpsCommonUtil<MemoryData>.LocationField(false, ref locationField);
        }

        public static void EvleVoWordAddIn_SearchForNext_Click()
        {
            WpsCommonUtil<MemoryData>.LocationField(true, ref locationField);
        }

        public static void EvleVoWordAddIn_ProofJusttime_Click()
        {
            // Proofreading reuses the Word controller's commands unchanged.
            ButtonEventController.EvleVoWordAddIn_ProofJusttime_Click();
        }

        public static void EvleVoWordAddIn_ProofBackground_Click()
        {
            ButtonEventController.EvleVoWordAddIn_ProofBackground_Click();
        }
    }
}
