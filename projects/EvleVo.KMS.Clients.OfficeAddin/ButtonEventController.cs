/*
 * Handles the Word add-in's ribbon buttons. Each public static method is one button's entry point.
 * Most handlers first ask the shared remoting Connection whether the separate desktop client is
 * reachable and try to start it when it is not. They then raise the client's main window, or work
 * on the citation fields, bookmarks and per-document lists that Globals keeps under
 * Globals.MemoryDataKey. The static locationField and _IndexField carry navigation state from one
 * click to the next. Most handlers catch their own exceptions and turn them into message boxes or
 * log entries, and the messages differ by exception type.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using EvleVo.KMS.Clients;
using EvleVo.KMS.Clients.Exceptions;
using EvleVo.KMS.Clients.Model;
using Ixririo.EvleVo.Model.RefStyle;
using Word = Microsoft.Office.Interop.Word;
using System.Net;
namespace EvleVo.KMS.Clients.OfficeAddin
{
    /// <summary>
    /// Stateless apart from its static fields; every button handler is static, so all clicks in the
    /// add-in share one Connection and one set of navigation fields.
    /// </summary>
    class ButtonEventController
    {
        BibliographyManage ProcessBibliography = new BibliographyManage();


        /// <summary>
        /// 连接到主程序
        /// </summary>
        internal static RemotingClient Connection = new RemotingClient();
        /// <summary>
        /// 操作域类
        /// </summary>
        private static FieldProcessor ProcessField = new FieldProcessor();

        /// <summary>
        /// 定位域
        /// </summary>
        private static Word.Field locationField = null;

        /// <summary>
        /// 文献域记录索引
        /// </summary>
        private static Word.Field _IndexField = null;

        public static string stylename = string.Empty;
        #region "按钮事件（与ribbon.xml的onaction相关联）"

        #region "引文按钮"
        /// <summary>
        /// 创建代理类
        /// </summary>
        private static IEvleVoService Proxy
        {
            get
            {
                // The service URL template is filled with the loopback address and the port from
                // ShareDataRW, so the proxy always targets a service on the local machine.
                string url = string.Format(ClientService.ServiceUrl, IPAddress.Loopback.ToString(), ShareDataRW.ClientServicesPort);
                // Activator.GetObject only builds a .NET Remoting transparent proxy; no network
                // call happens until a member is invoked, so connection failures surface at the
                // first call rather than here.
                return Activator.GetObject(
                        typeof(IEvleVoService),
                        url)
                        as IEvleVoService;
            }
        }
        /// <summary>
        /// 切换到主窗体
        /// 如果服务程序未连接则启动
        /// </summary>

        public static void EvleVoWordAddIn_GoToEvleVo_Click()
        {
            Debug.WriteLine("EvleVoWordAddIn_GoToEvleVo_Click");
            // When connected, the handler only raises the client window. When not connected, it
            // starts the client and does nothing else in this click.
            if (Connection.TestConnection())
            {
                try
                {
                    // 得到客户端应用程序的主窗口句柄
                    IntPtr hWindowParent = Connection.GetMainWindowHandle();
                    // 如果最小化, 则还原主窗口
                    if (Win32APIs.IsIconic(hWindowParent) != IntPtr.Zero)
                    {
                        // IsIconic returns non-zero for a minimized window. SW_SHOWNOACTIVATE
                        // restores it without activating it, and activation is left to the
                        // SetForegroundWindow call that follows.
                        Win32APIs.ShowWindow(hWindowParent, Win32APIs.WindowState.SW_SHOWNOACTIVATE);
                    }
                    // 主窗口置为焦点
                    Win32APIs.SetForegroundWindow(hWindowParent);
                }
                catch
                {
                }
            }
            else
            {
                try
                {
                    // Each failure kind raised by Start gets its own message. Any other exception
                    // is only written to the event log, with no message shown.
                    Connection.Start();
                }
                catch (EvleVo.KMS.Clients.MainProgramNotFoundException)
                {
                    MessageBox.Show(Globals.ActiveWindow, "无法找到EvleVo客户端程序的位置,请先尝试重新安装EvleVo客户端软件,"
                        + "如果问题依旧,请联系我们的技术支持人员寻求帮助。", "EvleVo", MessageBoxButtons.OK,
                            MessageBoxIcon.Error);

                }
                catch (EvleVo.KMS.Clients.MainProgramFailsToStartException)
                {
                    MessageBox.Show(Globals.ActiveWindow, "EvleVo客户端启动失败,请先尝试重新安装EvleVo客户端软件,"
                        + "如果问题依旧,请联系我们的技术支持人员寻求帮助。", "EvleVo", MessageBoxButtons.OK,
                            MessageBoxIcon.Error);

                }
                catch (ServiceFailsToStartException)
                {
                    MessageBox.Show(Globals.ActiveWindow, "无法连接到EvleVo客户端,请确认您启动并且已经登录到EvleVo客户端,"
                        + "如果问题依旧,请联系我们的技术支持人员寻求帮助。", "EvleVo", MessageBoxButtons.OK,
                            MessageBoxIcon.Error);

                }
                catch (Exceptions.FieldDataException ex)
                {
                    MessageBox.Show(Globals.ActiveWindow, string.Format("插入过程中出现错误,详细信息。\r{0}。", ex.Message),
                        "EvleVo", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                catch (Exception e)
                {
                    EventLogProcess.Write(e);
                }
            }
        }

        /// <summary>
        /// 插入参考文献
        /// </summary>
        public static void InsertBibliography(Bibliography[] bibliographies)
        {
            // Serialization and the style refresh after the try block run whether or not Insert
            // succeeded, so document and style info are saved even after a failed insert.
            BibliographyManage manage = new BibliographyManage();
            try
            {
                manage.Insert(bibliographies);
            }
            catch (Exception error)
            {
                // The failure is reported to the user and then written to the application event
                // log under the source name used throughout this class.
                MessageBox.Show(Globals.ActiveWindow,
                    "抱歉,在插入过程中程序出现异常（不影响word正常工作）,请保存后重新打开文档后再试。",
                       "EvleVo", MessageBoxButtons.OK,
                        MessageBoxIcon.Asterisk);
                EventLog.WriteEntry("EvleVo", string.Format("  {0}\n  {1}\n  {2}",
                    error.Message.TrimStart(' '), error.StackTrace.TrimStart(' '), error.Source.TrimStart(' ')));
                System.Diagnostics.EventLog.WriteEntry("EvleVo", string.Format("  {0}\n  {1}\n  {2}",
                    error.Message.TrimStart(' '), error.StackTrace.TrimStart(' '), error.Source.TrimStart(' ')));
            }
            // Runs only after Insert returns or its exception is handled, so it saves the
            // document's state after the insertion.
            manage.DocAndStyleInfoSerialization();

            WordAddIn wordAddIn = new WordAddIn();
            // A fresh WordAddIn instance is created just to reapply the current style to the
            // document after insertion.
            wordAddIn.ChangeCurrentStyle();
        }

        /// <summary>
        /// 插入参考文献
        /// </summary>
        public static void EvleVoWordAddIn_InsertBibilography()
        {
            Debug.WriteLine("EvleVoWordAddIn_InsertBibilography");
            // Nothing is inserted when the client is not connected; the click only tries to start
            // the client, and the user has to click again afterwards.
            if (Connection.TestConnection())
            {
                try
                {
                    // 通过Iservice获取用户当前选择的参考文献
                    Bibliography[] newBibliographies = Connection.GetSelectedBibliographies();

                    // 如果没有选定文献, 则切换回文献管理窗口
                    if ((newBibliographies == null) || (newBibliographies.Length == 0))
                    {
                        // 得到客户端应用程序的主窗口句柄
                        IntPtr hWindowParent = Connection.GetMainWindowHandle();
                        // 如果最小化, 则还原主窗口
                        if (Win32APIs.IsIconic(hWindowParent) != IntPtr.Zero)
                        {
                            Win32APIs.ShowWindow(hWindowParent, Win32APIs.WindowState.SW_SHOWNOACTIVATE);
                        }
                        // 主窗口置为焦点
                        Win32APIs.SetForegroundWindow(hWindowParent);
                    }
                    // 已经选定文献, 则进行插入文献操作
                    else
                    {
                        //插入文献信息
                        InsertBibliography(newBibliographies);
                    }
                }
                catch (Exception exc)
                {
                    MessageBox.Show(Globals.ActiveWindow, "插入过程中出现错误",
                        "EvleVo", MessageBoxButtons.OK,
                        MessageBoxIcon.Error);
                    EventLogProcess.Write(exc);
                }
            }
            else
            {
                try
                {
                    Connection.Start();
                }
                catch (EvleVo.KMS.Clients.MainProgramNotFoundException)
                {
                    MessageBox.Show(Globals.ActiveWindow, "无法找到EvleVo客户端程序的位置,请先尝试重新安装EvleVo客户端软件,"
                        + "如果问题依旧,请联系我们的技术支持人员寻求帮助。", "EvleVo", MessageBoxButtons.OK,
                            MessageBoxIcon.Error);

                }
                catch (EvleVo.KMS.Clients.MainProgramFailsToStartException)
                {
                    MessageBox.Show(Globals.ActiveWindow, "EvleVo客户端启动失败,请先尝试重新安装EvleVo客户端软件,"
                        + "如果问题依旧,请联系我们的技术支持人员寻求帮助。", "EvleVo", MessageBoxButtons.OK,
                            MessageBoxIcon.Error);

                }
                catch (ServiceFailsToStartException)
                {
                    MessageBox.Show(Globals.ActiveWindow, "无法连接到EvleVo客户端,请确认您启动并且已经登录到EvleVo客户端,"
                        + "如果问题依旧,请联系我们的技术支持人员寻求帮助。", "EvleVo", MessageBoxButtons.OK,
                            MessageBoxIcon.Error);

                }
                catch (Exceptions.FieldDataException ex)
                {
                    MessageBox.Show(Globals.ActiveWindow, string.Format("插入过程中出现错误,详细信息。\r{0}。", ex.Message),
                        "EvleVo", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                catch (Exception e)
                {
                    EventLogProcess.Write(e);
                }
            }
        }


        #endregion

        #region "工具按钮"
        /// <summary>
        /// 编辑文献按钮
        /// </summary>
        public static void EvleVoWordAddIn_EditBibilography_Click()
        {
            try
            {
                //判断点击文档区域的域分类
                Word.Field fieldInList = null;
                // Looks up the bibliography at the current selection. When one is found, it is
                // edited through the client. When none is found, the local edit dialog for
                // non-reference-list fields is used instead.
                Bibliography bibInList = FieldProcess.GetBibliographyInReferenceList(
                                                    Globals.WordApplication.Selection.Start,
                                                    Globals.WordApplication.Selection.End, ref fieldInList);

                if (bibInList != null)
                {
                    // 得到客户端应用程序的主窗口句柄
                    IntPtr hWindowParent = Connection.GetMainWindowHandle();
                    // 如果最小化, 则还原主窗口
                    if (Win32APIs.IsIconic(hWindowParent) != IntPtr.Zero)
                    {
                        Win32APIs.ShowWindow(hWindowParent, Win32APIs.WindowState.SW_SHOWNOACTIVATE);
                    }
                    // 主窗口置为焦点
                    Win32APIs.SetForegroundWindow(hWindowParent);

                    // The client window is raised before this request. The call returns the edited
                    // record, or null when the id is unknown to the client, in which case the
                    // document is left unchanged.
                    Bibliography currentBib = Connection.EditBibliographyByBibliographyId(bibInList.BibliographyId);

                    if (currentBib == null)
                    {
                        MessageBox.Show("该题录在当前客户端中不存在,请先导出或重新选择。",
                               "EvleVo", MessageBoxButtons.OK,
                                MessageBoxIcon.Stop);
                        return;
                    }

                    //修改域数据
                    Word.Field field = FieldProcess.GetFieldInReferenceList(
                                                    Globals.WordApplication.Selection.Start,
                                                    Globals.WordApplication.Selection.End);
                    FieldData data = null;
                    if (field != null)
                    {
                        JsonParser jp = new JsonParser();
                        data = jp.ParseToFieldData(field.Data);
                    }
                    if (data != null)
                    {
                        // Builds a new list in the original order and replaces every entry whose
                        // id matches the edited record. For example, with entries A, B, A and B
                        // edited, the result is A, B', A.
                        List<Bibliography> alter = new List<Bibliography>();
                        foreach (Bibliography eachBib in data.Bibliographys)
                        {
                            if (eachBib.BibliographyId == currentBib.BibliographyId)
                            {
                                alter.Add(currentBib);
                            }
                            else
                            {
                                alter.Add(eachBib);
                            }
                        }
                        data.Bibliographys = alter;

                        FieldProcessor fieldProcessor = new FieldProcessor();
                        // The updated FieldData is written back into the field identified by its
                        // own FieldCode.
                        fieldProcessor.UpdateForData(data.FieldCode, data);

                        //更新文档数据，主要是对字段的排序和标记
                        Journal currentJournalStyle = Globals.Journals[Globals.MemoryDataKey];

                        BibliographyManage manage = new BibliographyManage();
                        manage.JournalStyle = currentJournalStyle;
                        // Re-reading all fields, then sorting the memory data, then applying
                        // fieldTreatWith must happen in this order, because numbering and display
                        // text are derived from the sorted in-memory list.
                        manage.ReadAllField(false);
                        Globals.MemoryDataProcessor.Sort(Globals.MemoryDataKey);
                        StyleInfo currentStyleInfo = Globals.Style.UsingStyle;
                        // The reference system of the current journal decides how citations are
                        // marked. The missing-reference warning flag is taken from the style
                        // currently in use.
                        manage.fieldTreatWith(currentJournalStyle.General.RefSystem,
                                                    Globals.MemoryDataKey,
                                                    Globals.BibTableAccessor,
                                                    Globals.MemoryDataProcessor,
                                                    false,
                                                    currentStyleInfo.IsUseMissingWarn);

                    }
                    Globals.BibTableAccessor._dictBibs[Globals.MemoryDataKey].Find(
                        delegate(Bibliography bib)
                        {
                            return bib.BibliographyId == bibInList.BibliographyId;
                        });
                }
                else
                {
                    EditBibilography editBib = new EditBibilography();
                    // The dialog opens only when GetDataFromNFField reports that it loaded data
                    // from the field at the cursor.
                    if (editBib.GetDataFromNFField())
                        editBib.ShowDialog(Globals.ActiveWindow);
                }
            }
            catch (EvleVo.KMS.Clients.MainProgramNotFoundException)
            {
                MessageBox.Show(Globals.ActiveWindow, "无法找到EvleVo客户端程序的位置,请先尝试重新安装EvleVo客户端软件,"
                         + "如果问题依旧,请联系我们的技术支持人员寻求帮助。", "EvleVo", MessageBoxButtons.OK,
                             MessageBoxIcon.Stop);
            }
            catch (EvleVo.KMS.Clients.MainProgramFailsToStartException)
            {
                MessageBox.Show(Globals.ActiveWindow, "EvleVo客户端启动失败,请先尝试重新安装EvleVo客户端软件,"
                    + "如果问题依旧,请联系我们的技术支持人员寻求帮助。", "EvleVo", MessageBoxButtons.OK,
                        MessageBoxIcon.Stop);
            }
            catch (EvleVo.KMS.Clients.ServiceFailsToStartException)
            {
                MessageBox.Show(Globals.ActiveWindow, "无法连接到EvleVo客户端,请确认您启动并且已经登录到EvleVo客户端,"
                    + "如果问题依旧,请联系我们的技术支持人员寻求帮助。", "EvleVo", MessageBoxButtons.OK,
                        MessageBoxIcon.Stop);
            }
            catch (Exception exc)
            {
                EventLogProcess.Write(exc);
            }
        }
        /// <summary>
        /// 清除域代码
        /// </summary>
        public static void EvleVoWordAddIn_ClearFieldCode_Click()
        {
            try
            {

                // The user must confirm, because this clears the document's in-memory lists and
                // unlinks the managed fields.
                if (Msg.ShowMsg("清除标记后,所有的引文标记将转换为普通文本并且无法继续通过EvleVo软件管理,需要继续吗?",
                    MessageBoxButtons.OKCancel) == DialogResult.Cancel) return;

                #region 书签方式清除个人数据库题录
                // The bookmarks are removed before the list is cleared, because their names are
                // built from the ids in that list. The name is "_nf" plus the Guid in "N" format,
                // which is 32 hex digits without hyphens.
                foreach (Bibliography bibilography in Globals.BibTableAccessor._dictBibs[Globals.MemoryDataKey])
                {
                    // Each deletion has its own try, so a bibliography without a bookmark does not
                    // stop the others from being removed.
                    try
                    {
                        object obj_nameIndex = String.Format("_nf{0}", bibilography.BibliographyId.ToString("N"));
                        Word.Bookmark bookmark = Globals.ActiveDocument.Bookmarks.Item(ref obj_nameIndex);
                        bookmark.Delete();
                    }
                    catch
                    { }
                }
                #endregion
                // After the bookmarks are gone, the bibliography list and the memory data for this
                // document are emptied.
                Globals.BibTableAccessor._dictBibs[Globals.MemoryDataKey].Clear();
                Globals.DictMemoryData[Globals.MemoryDataKey].Clear();
                // Every tracked field except the one whose code text equals the public-store
                // marker is unlinked. Word's Unlink replaces a field with its result text. The
                // field is also removed from the list, so only the marker field stays tracked.
                Globals.Fields[Globals.MemoryDataKey].RemoveAll(fd_Field =>
                {
                    if (!fd_Field.Code.Text.Equals("ADDIN EvleVo.PublicStore")) { fd_Field.Unlink(); return true; }
                    return false;
                });
                if (_IndexField != null)
                {
                    _IndexField = null;
                }
            }
            catch (Exception exc)
            {
                MessageBox.Show(Globals.ActiveWindow, "清除域代码过程出现错误,请重试。", "EvleVo", MessageBoxButtons.OK,
                       MessageBoxIcon.Error);
                // Failures are shown to the user and written through Trace. Nothing is written to
                // the event log here.
                Trace.TraceError("{0}" + Environment.NewLine + "{1}", new object[] { exc.Message, exc.StackTrace });
            }

        }
        /// <summary>
        /// 检索文献
        /// </summary>
        public static void EvleVoWordAddIn_InDBSearch_Click()
        {
            // Same flow as the go-to button, except that the client is started through the Start
            // overload with an argument.
            if (Connection.TestConnection())
            {
                try
                {
                    // 得到客户端应用程序的主窗口句柄
                    IntPtr hWindowParent = Connection.GetMainWindowHandle();
                    // 如果最小化, 则还原主窗口
                    if (Win32APIs.IsIconic(hWindowParent) != IntPtr.Zero)
                    {
                        Win32APIs.ShowWindow(hWindowParent, Win32APIs.WindowState.SW_SHOWNOACTIVATE);
                    }
                    // 主窗口置为焦点
                    Win32APIs.SetForegroundWindow(hWindowParent);

                }
                catch (Exception)
                {
                }
            }
            else
            {
                try
                {
                    Connection.Start(5);
                }
                catch (EvleVo.KMS.Clients.MainProgramNotFoundException)
                {
                    MessageBox.Show(Globals.ActiveWindow, "无法找到EvleVo客户端程序的位置,请先尝试重新安装EvleVo客户端软件,"
                         + "如果问题依旧,请联系我们的技术支持人员寻求帮助。", "EvleVo", MessageBoxButtons.OK,
                             MessageBoxIcon.Stop);
                }
                catch (EvleVo.KMS.Clients.MainProgramFailsToStartException)
                {
                    MessageBox.Show(Globals.ActiveWindow, "EvleVo客户端启动失败,请先尝试重新安装EvleVo客户端软件,"
                        + "如果问题依旧,请联系我们的技术支持人员寻求帮助。", "EvleVo", MessageBoxButtons.OK,
                            MessageBoxIcon.Stop);
                }
                catch (EvleVo.KMS.Clients.ServiceFailsToStartException)
                {
                    MessageBox.Show(Globals.ActiveWindow, "无法连接到EvleVo客户端,请确认您启动并且已经登录到EvleVo客户端,"
                        + "如果问题依旧,请联系我们的技术支持人员寻求帮助。", "EvleVo", MessageBoxButtons.OK,
                            MessageBoxIcon.Stop);
                }
                catch (Exception exc)
                {
                    EventLogProcess.Write(exc);
                }
            }
        }
        /// <summary>
        /// 格式化全文
        /// </summary>
        public static void EvleVoWordAddIn_FormatBibilography_Click()
        {
            // If the client is not running, the handler tries to start it. Start failures are
            // reported, and other errors are ignored so the handler can continue.
            if (!Connection.TestConnection())
            {
                try
                {

                    Connection.Start(5);
                }
                catch (EvleVo.KMS.Clients.MainProgramNotFoundException)
                {
                    MessageBox.Show(Globals.ActiveWindow, "无法找到EvleVo客户端程序的位置,请先尝试重新安装EvleVo客户端软件,"
                         + "如果问题依旧,请联系我们的技术支持人员寻求帮助。", "EvleVo", MessageBoxButtons.OK,
                             MessageBoxIcon.Stop);
                }
                catch (EvleVo.KMS.Clients.MainProgramFailsToStartException)
                {
                    MessageBox.Show(Globals.ActiveWindow, "EvleVo客户端启动失败,请先尝试重新安装EvleVo客户端软件,"
                        + "如果问题依旧,请联系我们的技术支持人员寻求帮助。", "EvleVo", MessageBoxButtons.OK,
                            MessageBoxIcon.Stop);
                }
                catch (EvleVo.KMS.Clients.ServiceFailsToStartException)
                {
                    MessageBox.Show(Globals.ActiveWindow, "无法连接到EvleVo客户端,请确认您启动并且已经登录到EvleVo客户端,"
                        + "如果问题依旧,请联系我们的技术支持人员寻求帮助。", "EvleVo", MessageBoxButtons.OK,
                            MessageBoxIcon.Stop);
                }
                catch (Exception)
                {
                }
            }

            // The connection is checked again after the start attempt. The format dialog opens
            // only if the client is now reachable, and any error from the dialog is swallowed.
            if (Connection.TestConnection())
            {
                try
                {
                    FormatBibilography format = new FormatBibilography();
                    format.ShowDialog(Globals.ActiveWindow);
                }
                catch (Exception)
                {
                }
            }
            // This serialization step runs even when the client could not be reached and no dialog
            // was shown.
            BibliographyManage manage = new BibliographyManage();
            manage.DocAndStyleInfoSerialization();
        }
        /// <summary>
        /// 用参考文献样式格式化全文
        /// </summary>
        public static void EvleVoWordAddIn_ReferenceFormatBibilography_Click()
        {
            if (!Connection.TestConnection())
            {
                try
                {

                    Connection.Start(5);
                }
                catch (EvleVo.KMS.Clients.MainProgramNotFoundException)
                {
                    MessageBox.Show(Globals.ActiveWindow, "无法找到EvleVo客户端程序的位置,请先尝试重新安装EvleVo客户端软件,"
                         + "如果问题依旧,请联系我们的技术支持人员寻求帮助。", "EvleVo", MessageBoxButtons.OK,
                             MessageBoxIcon.Stop);
                }
                catch (EvleVo.KMS.Clients.MainProgramFailsToStartException)
                {
                    MessageBox.Show(Globals.ActiveWindow, "EvleVo客户端启动失败,请先尝试重新安装EvleVo客户端软件,"
                        + "如果问题依旧,请联系我们的技术支持人员寻求帮助。", "EvleVo", MessageBoxButtons.OK,
                            MessageBoxIcon.Stop);
                }
                catch (EvleVo.KMS.Clients.ServiceFailsToStartException)
                {
                    MessageBox.Show(Globals.ActiveWindow, "无法连接到EvleVo客户端,请确认您启动并且已经登录到EvleVo客户端,"
                        + "如果问题依旧,请联系我们的技术支持人员寻求帮助。", "EvleVo", MessageBoxButtons.OK,
                            MessageBoxIcon.Stop);
                }
                catch (Exception)
                {
                }
            }

            // Formats the whole document with two flags from the style currently in use: whether
            // to synchronise with the client and whether to warn about missing references. Any
            // exception is swallowed without a message.
            if (Connection.TestConnection())
            {
                try
                {
                    BibliographyManage manage = new BibliographyManage();


                    WordStyle style = new WordStyle();
                    StyleInfo s = style.UsingStyle;
                    manage.FormatFullDocument(s.IsUseSynClient, s.IsUseMissingWarn);
                }
                catch (Exception)
                {
                }
            }
        }
        /// <summary>
        /// 去除格式化
        /// </summary>
        public static void EvleVoWordAddIn_NoFormat_Click()
        {
            try
            {
                // The Fields collection is read before the confirmation prompt, but nothing is
                // changed if the user cancels.
                Word.Fields fields = Globals.ActiveDocument.Fields;

                if (Msg.ShowMsg("去除格式化将隐藏所有的引文标记,您可以通过更换引文样式来还原,需要继续吗?",
                    MessageBoxButtons.OKCancel) == DialogResult.Cancel) return;

                // Passes every field of the document by ref to the shared helper, which removes
                // the display text of the managed fields while keeping the fields. The prompt says
                // the display can be restored by changing the citation style.
                CommonUtil<MemoryData>.AnalysisAllNFFieldAndDeleteDispText(ref fields);
            }
            catch (Exception exc)
            {
                MessageBox.Show(Globals.ActiveWindow, "去除格式化过程出现错误,请重试。", "EvleVo", MessageBoxButtons.OK,
                       MessageBoxIcon.Error);
                Trace.TraceError("{0}" + Environment.NewLine + "{1}", new object[] { exc.Message, exc.StackTrace });
            }
        }
        /// <summary>
        /// 保存引文到本地数据库
        /// </summary>
        public static void EvleVoWordAddIn_ImportToDB_Click()
        {
            try
            {
                BibliographyManage bibManageProc = new BibliographyManage();
                // Duplicates in the document's bibliography list are reduced first, so the success
                // and failure counts below are based on unique entries.
                List<Bibliography> bibList = bibManageProc.GetUniqueBibliographies(
                                    Globals.BibTableAccessor._dictBibs[Globals.MemoryDataKey]);

                if (bibList != null && bibList.Count > 0)
                {
                    // 得到客户端应用程序的主窗口句柄
                    IntPtr hWindowParent = Connection.GetMainWindowHandle();
                    // 如果最小化, 则还原主窗口
                    if (Win32APIs.IsIconic(hWindowParent) != IntPtr.Zero)
                    {
                        Win32APIs.ShowWindow(hWindowParent, Win32APIs.WindowState.SW_SHOWNOACTIVATE);
                    }
                    // 主窗口置为焦点
                    Win32APIs.SetForegroundWindow(hWindowParent);

                    // The return value is used as a count of exported items when positive and as
                    // an error flag when -1. Zero and other negative values show no message.
                    int ret = Connection.ExportBibliographies(bibList.ToArray());
                    if (ret > 0)
                    {
                        // After a successful export the client window is minimized again, so the
                        // result message appears over Word.
                        Win32APIs.ShowWindow(hWindowParent, Win32APIs.WindowState.SW_MINIMIZE);                       
                        string msg = string.Format("成功导入{0}条引文信息", ret);
                        // Failures are taken as the difference between the number sent and the
                        // number reported. For example, 10 unique entries with ret = 7 produce a
                        // success count of 7 and a failure count of 3.
                        msg = msg + ((bibList.Count - ret) > 0 ? (",失败" + (bibList.Count - ret).ToString() + "条。") : "。");
                        MessageBox.Show(Globals.ActiveWindow, msg,
                            "EvleVo", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    else if (ret == -1)
                    {
                        MessageBox.Show(Globals.ActiveWindow, "抱歉，题录导出失败。", "EvleVo", MessageBoxButtons.OK,
                              MessageBoxIcon.Error);
                    }
                }
                else
                {
                    // An empty or null unique list shows an informational message, and the client
                    // is never contacted.
                    MessageBox.Show(Globals.ActiveWindow, "文档中没有引文或没有活动文档。", "EvleVo", MessageBoxButtons.OK,
                         MessageBoxIcon.Information);
                }

            }
            catch (EvleVo.KMS.Clients.MainProgramNotFoundException)
            {
                MessageBox.Show(Globals.ActiveWindow, "无法找到EvleVo客户端程序的位置,请先尝试重新安装EvleVo客户端软件,"
                    + "如果问题依旧,请联系我们的技术支持人员寻求帮助。", "EvleVo", MessageBoxButtons.OK,
                        MessageBoxIcon.Error);
            }
            catch (EvleVo.KMS.Clients.MainProgramFailsToStartException)
            {
                MessageBox.Show(Globals.ActiveWindow, "EvleVo客户端启动失败,请先尝试重新安装EvleVo客户端软件,"
                    + "如果问题依旧,请联系我们的技术支持人员寻求帮助。", "EvleVo", MessageBoxButtons.OK,
                        MessageBoxIcon.Error);
            }
            catch (EvleVo.KMS.Clients.ServiceFailsToStartException)
            {
                MessageBox.Show(Globals.ActiveWindow, "无法连接到EvleVo客户端,请确认您启动并且已经登录到EvleVo客户端,"
                    + "如果问题依旧,请联系我们的技术支持人员寻求帮助。", "EvleVo", MessageBoxButtons.OK,
                        MessageBoxIcon.Error);
            }
            catch (Exception exc)
            {
                Trace.TraceError("{0}" + Environment.NewLine + "{1}", new object[] { exc.Message, exc.StackTrace });
            }
        }
        /// <summary>
        /// 定位文献
        /// </summary>
        public static void EvleVoWordAddIn_IndexBibilography_Click()
        {
            int versionBit;
            // The installed Word version is read for the current user's SID. Any value below 11
            // makes the handler refuse the action before touching the document.
            versionBit = WordInstaller.GetWordVersion(Win32APIs.GetUserSid(System.Environment.UserName));
            if (versionBit < 11)
            {
                MessageBox.Show(Globals.ActiveWindow, "对不起，您当前的word版本暂不支持此功能。", "EvleVo", MessageBoxButtons.OK,
                                        MessageBoxIcon.Information);
                return;
            }
            try
            {
                if (Globals.ActiveDocument == null)
                {
                    Msg.ShowMsg("系统出现异常,请关闭当前文档,重新打开。");
                    return;
                }
                
                int beginindex = Globals.WordApplication.Selection.Start;
                int endindex = Globals.WordApplication.Selection.End;
                string FieldCode = string.Empty;
                // When the cursor is inside a managed citation field, the handler jumps from the
                // citation to its reference entry. Otherwise it jumps from a reference-list entry
                // to its field.
                if (FieldProcess.JudgeCursorIsInNFDomain(beginindex, endindex, ref FieldCode))
                {
                    //显示关联的参考文献
                    Word.Field orgfield = FieldProcess.GetFieldInReferenceList(
                                                Globals.WordApplication.Selection.Start,
                                                Globals.WordApplication.Selection.End);
                    FieldData data = null;
                    // FieldData is filled from the field code returned by JudgeCursorIsInNFDomain.
                    // If nothing is found, data stays null and the handler does nothing more.
                    ProcessField.GetFieldDataByCode(FieldCode, ref data);

                    if (data != null && data.Bibliographys != null)
                    {
                        // With a single bibliography, the handler selects its bookmark directly.
                        // The name is built the same way as when clearing: "_nf" plus the Guid in
                        // "N" format.
                        if (data.Bibliographys.Count == 1)
                        {
                            object obj_nameIndex = String.Format("_nf{0}", data.Bibliographys[0].BibliographyId.ToString("N"));
                            Word.Bookmark bookmark = null;
                            // Exists is checked before Item, so a missing bookmark leads to the
                            // early return instead of a COM error.
                            if (Globals.ActiveDocument.Bookmarks.Exists(obj_nameIndex.ToString()))
                            {
                                bookmark = Globals.ActiveDocument.Bookmarks.Item(ref obj_nameIndex);
                            }
                            if (bookmark == null)
                            {
                                _IndexField = null;
                                return;
                            }
                            bookmark.Select();

                        }
                        else
                        {

                            // With several bibliographies, a chooser dialog is shown. The callback
                            // selects the chosen bookmark and records in b_save the last bookmark
                            // it found.
                            CurrentFields currentfields = new CurrentFields();
                            Word.Bookmark b_save = null;
                            currentfields.BindDataToThis(
                                data,
                                delegate(Guid guid_bibId)
                                {
                                    object obj_nameIndex = String.Format("_nf{0}", guid_bibId.ToString("N"));
                                    Word.Bookmark bookmark = null;
                                    if (Globals.ActiveDocument.Bookmarks.Exists(obj_nameIndex.ToString()))
                                    {
                                        bookmark = Globals.ActiveDocument.Bookmarks.Item(ref obj_nameIndex);
                                    }
                                    b_save = bookmark;
                                    if (bookmark == null)
                                    {
                                        _IndexField = null;
                                        return;
                                    }
                                    bookmark.Select();

                                }
                            );
                            // _IndexField is cleared only when the dialog is cancelled and no
                            // callback found a bookmark. If the callback succeeded at least once,
                            // cancelling keeps the state.
                            if (currentfields.ShowDialog() == DialogResult.Cancel && b_save == null)//当点击了取消并且没有定位文献时清空索引域
                            {
                                _IndexField = null;
                            }
                            currentfields.Activate();

                        }
                    }
                }
                else
                {
                    Journal JourStyle = Globals.Journals[Globals.MemoryDataKey];
                    // For author-year styles, the handler checks only the first memory entry. An
                    // empty author display text there means the document has not been formatted
                    // since its data changed, so locating is refused.
                    if ((JourStyle.General.RefSystem == ReferenceSystem.AuthorYear) &&
                        (Globals.DictMemoryData[Globals.MemoryDataKey].Count > 0) && string.IsNullOrEmpty(Globals.DictMemoryData[Globals.MemoryDataKey][0].AuthorDisplayText))
                    {
                        MessageBox.Show(Globals.ActiveWindow,"检测到文档数据和元数据不一致，请先进行格式化再定位","EvleVo",MessageBoxButtons.OK);
                        return;
                    }
                    Word.Field field = FieldProcess.GetFieldInReferenceList(
                                                        Globals.WordApplication.Selection.Start,
                                                        Globals.WordApplication.Selection.End);
                    // When no reference-list field is under the selection, nothing happens and no
                    // message is shown.
                    if (field != null)
                    {
                        //=============单纯跳转操作=========
                        field.Select();
                    }
                }
            }
            catch (Exception exc)
            {
                MessageBox.Show(Globals.ActiveWindow, "定位过程出现错误,请重试。", "EvleVo", MessageBoxButtons.OK,
                        MessageBoxIcon.Error);
                Trace.TraceError("{0}" + Environment.NewLine + "{1}", new object[] { exc.Message, exc.StackTrace });
            }

        }
        public static void EvleVoWordAddIn_SearchBibilography_Click()
        {
            // No try block and no connection check; the search dialog opens modally with no owner
            // window.
            SearchBibliography editing = new SearchBibliography();
            editing.ShowDialog();
        }
        /// <summary>
        /// 定位上一条参考文献
        /// </summary>
        public static void EvleVoWordAddIn_SearchForPre_Click()
        {
            try
            {
                LocationField(false);
            }
            catch (Exception exc)
            {
                MessageBox.Show(Globals.ActiveWindow, "定位过程出现错误,请重试。", "EvleVo", MessageBoxButtons.OK,
                        MessageBoxIcon.Error);
                Trace.TraceError("{0}" + Environment.NewLine + "{1}", new object[] { exc.Message, exc.StackTrace });
            }
        }

        /// <summary>
        /// 定位下一条参考文献
        /// </summary>
        public static void EvleVoWordAddIn_SearchForNext_Click()
        {
            try
            {
                LocationField(true);
            }
            catch (Exception exc)
            {
                MessageBox.Show(Globals.ActiveWindow, "定位过程出现错误,请重试。", "EvleVo", MessageBoxButtons.OK,
                        MessageBoxIcon.Error);
                Trace.TraceError("{0}" + Environment.NewLine + "{1}", new object[] { exc.Message, exc.StackTrace });
            }
        }
        /// <summary>
        /// 根据方向定位上一个或下一个参考文献
        /// </summary>
        /// <param name="Direction">当为真时，是下一个，否则是上一个</param>
        private static void LocationField(bool Direction)
        {
            // Direction true moves to the next field and false to the previous one. locationField
            // is passed by ref so the helper can store where it stopped, and the locate-button
            // state is then discarded.
            CommonUtil<MemoryData>.LocationField(Direction, ref locationField);
            _IndexField = null;
        }
        #endregion

        #region "校对按钮"
        /// <summary>
        /// 即时校对
        /// </summary>
        public static void EvleVoWordAddIn_ProofJusttime_Click()
        {
            try
            {
                // Uses its own RemotingClient instead of the shared Connection. Any exception from
                // the whole handler is swallowed without a message.
                RemotingClient connection = new RemotingClient();
                if (connection.TestConnection())
                {
                    // Only a client whose product string equals "proofread", compared
                    // case-insensitively, may run proofreading. Other products get a permission
                    // message.
                    if (connection.GetProduct().ToLower().Equals("proofread"))
                    {
                        // The default button is Button2, which is Cancel, so pressing Enter
                        // aborts.
                        if (System.Windows.Forms.MessageBox.Show(Globals.ActiveWindow, "生成校对报告前请先进行格式化,避免形成前后内容不一致,"
                            + "需要继续吗?", "提示",
                                        System.Windows.Forms.MessageBoxButtons.OKCancel,
                                        System.Windows.Forms.MessageBoxIcon.Question,
                                        System.Windows.Forms.MessageBoxDefaultButton.Button2) == DialogResult.Cancel)
                        {
                            return;
                        }
                        BibliographyManage manage = new BibliographyManage();
                        // Proofread fills the static
                        // ReferenceListGenerator.BackgroundProofreadList, which is read right
                        // after. An empty list means the document has no references.
                        manage.Proofread();
                        Bibliography[] tempProofreadList = new Bibliography[0];
                        ReferenceListGenerator tempProofGenerator = new ReferenceListGenerator();
                        tempProofreadList = ReferenceListGenerator.BackgroundProofreadList;
                        if (tempProofreadList.Length == 0)
                        {
                            MessageBox.Show(Globals.ActiveWindow, "当前文档没有任何参考文献。", "EvleVo", MessageBoxButtons.OK,
                                            MessageBoxIcon.Error);
                            return;
                        }

                    }
                    else
                    {
                        MessageBox.Show(Globals.ActiveWindow, "您当前不具备即时校对权限,如需开通,敬请访问 http://www.evlevo.example",
                                        "提示",
                                        MessageBoxButtons.OK,
                                        MessageBoxIcon.Information);
                    }

                }

            }
            catch 
            {

            }
        }
        /// <summary>
        /// 后台校对
        /// </summary>
        public static void EvleVoWordAddIn_ProofBackground_Click()
        {
            if (Connection.TestConnection())
            {
                try
                {
                    // Two checks must both pass: the product must be the proofreading product, and
                    // BackgroundProofRead must return true. Each failed check shows its own
                    // permission message.
                    if (Connection.GetProduct().ToLower().Equals("proofread"))
                    {
                        if (Connection.BackgroundProofRead())
                        {
                            WordStyle style = new WordStyle();
                            // The style is resolved by the name of the style currently in use in
                            // Word. If the client does not know that name, the client's default
                            // style is used.
                            Journal style2 = Connection.GetStyleByName(style.UsingStyleName);
                            if (style2 == null)
                            {
                                 style2 = Connection.GetStyle(GetStyleMode.Default);
                            }
                            // The full path of the active document is sent to the client together
                            // with the proofreading data.
                            string filename = ((Word._Document)Globals.WordApplication.ActiveDocument).FullName;
                            Dictionary<Guid, EditorGroups> templeateList = null;
                            Bibliography[] proofreadList = new Bibliography[0];
                            BibliographyManage manage = new BibliographyManage();
                            // Proofread fills both static collections used below: the bibliography
                            // list and the comparison strings in BackgroundProoFread.
                            manage.Proofread();
                            ReferenceListGenerator generator = new ReferenceListGenerator();
                            proofreadList = ReferenceListGenerator.BackgroundProofreadList;
                            if (proofreadList.Length == 0)
                            {
                                MessageBox.Show(Globals.ActiveWindow, "当前文档没有任何参考文献。", "EvleVo", MessageBoxButtons.OK,
                                                MessageBoxIcon.Error);
                                return;
                            }
                            if (proofreadList.Length > 0)
                            {
                                templeateList = new Dictionary<Guid, EditorGroups>();
                            }
                            // A duplicate BibliographyId makes Dictionary.Add throw. The outer
                            // catch reports it, so the balloon never appears and no
                            // proofread request is sent.
                            for (int i = 0; i < proofreadList.Length; i++)
                            {
                                //根据bib生成模板
                                EditorGroups tempTemplate = generator.GetTempleate(proofreadList[i], style2);
                                templeateList.Add(proofreadList[i].BibliographyId, tempTemplate);
                            }
                            //生成BIB的可比对字符串
                            Dictionary<Guid, string> ctkData = ReferenceListGenerator.BackgroundProoFread;
                            string title = ProofreadSetting.ProofreadTitleInfo;//校对报告标题
                            string[] pData = new string[] { title };//校对报告参数
                            // A temporary tray icon shows a start notice. The calling thread
                            // sleeps for 3 seconds while the balloon is visible, then the icon is
                            // hidden and the request is sent.
                            System.Windows.Forms.NotifyIcon notifyIcon = new System.Windows.Forms.NotifyIcon();
                            notifyIcon.Icon = KMS.Clients.Resources.Resources.EvleVo;
                            notifyIcon.Visible = true;
                            notifyIcon.ShowBalloonTip(5000, "后台校对", string.Format("开始对文档{0}进行后台校对,校对完成后可在客户端进行查看。", Globals.WordApplication.ActiveDocument.Name), System.Windows.Forms.ToolTipIcon.Info);
                            System.Threading.Thread.Sleep(3000);
                            notifyIcon.Visible = false;
                            // Sends the document path, the per-bibliography templates, the report
                            // title parameter and the comparison strings in one remoting call.
                            Connection.Proofread(filename,
                                templeateList, pData, ctkData);//对选中生成模板，生成文本；对参考文献生成可比对文本
                        }
                        else
                        {
                            MessageBox.Show(Globals.ActiveWindow, "您当前不具备后台校对权限,如需开通,敬请访问 http://www.evlevo.example",
                                            "EvleVo",
                                            MessageBoxButtons.OK,
                                            MessageBoxIcon.Error);
                        }
                    }
                    else
                    {
                        MessageBox.Show(Globals.ActiveWindow, "您当前不具备后台校对权限(编辑部用户具有该功能权限),如需开通,敬请访问 http://www.evlevo.example",
                                        "提示",
                                        MessageBoxButtons.OK,
                                        MessageBoxIcon.Information);
                    }
                }
                catch (Exception exc)
                {
                    MessageBox.Show(Globals.ActiveWindow, "后台校对过程出现错误,请重试。", "EvleVo", MessageBoxButtons.OK,
                            MessageBoxIcon.Error);
                    EventLogProcess.Write(exc);
                }
            }
            else
            {
                // When not connected, the handler only starts the client, outside any try block;
                // proofreading is not attempted in this click.
                Connection.Start();
            }
        }


        // 自动导入文章中的参考文献
        private static void ImportBibliographies()
        {
            // Runs only when the document has bibliographies and the client is reachable, and then
            // only for the proofreading product.
            if (Globals.BibTableAccessor._dictBibs[Globals.MemoryDataKey].Count > 0 &&
                Connection.TestConnection())
            {
                try
                {
                    DebugHelper.Lanuch(new string[] { "devuser" });
                    if (Connection.GetProduct().ToLower().Equals("proofread"))
                    {
                        BibliographyManage manage = new BibliographyManage();
                        List<Bibliography> bibList = manage.GetUniqueBibliographies(
                                                    Globals.BibTableAccessor._dictBibs[Globals.MemoryDataKey]);

                        if (bibList != null && bibList.Count > 0)
                        {
                            // The client imports the unique list and returns bibliography records,
                            // tagged with the active document's name.
                            List<Bibliography> bibListResult = Connection.AutoImportBibliographies(
                                                                bibList,
                                                                Globals.WordApplication.ActiveDocument.Name);
                            for (int i = 0; i < bibList.Count; i++)
                            {
                                try
                                {
                                    //剔除已经导入的参考文献信息
                                    Bibliography filterBib = bibListResult.Find(delegate (Bibliography temp)
                                    {
                                        return temp.BibliographyOldId == bibList[i].BibliographyOldId &&
                                                temp.BibliographyId == bibList[i].BibliographyId;
                                    });
                                    if (filterBib != null)
                                        bibListResult.Remove(filterBib);
                                }
                                catch (Exception error)
                                {
                                    // A failure while filtering one entry is logged, and the loop
                                    // moves on to the next entry.
                                    EventLogProcess.Write(error);
                                }
                            }
                            // The filtered list is applied to the document's fields, so fields
                            // whose records came back unchanged are left alone.
                            manage.UpdateFieldsBibliography(bibListResult);
                        }
                    }

                }
                catch (Exception error)
                {
                    EventLogProcess.Write(error);
                }
            }
        }
        #endregion

        #endregion


    }
}
