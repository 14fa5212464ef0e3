/*
 * WPS implementation of IWordAddInAssistant. Connection stores the application in WpsGlobals, and
 * StartUp subscribes to document open, before-close and change events and starts the WPS remoting
 * service. Opening a document, and the first change event, build per-document state in WpsGlobals
 * dictionaries keyed by MemoryDataKey; closing removes most of those entries. After initialisation
 * and after each change, ChangeCurrentStyle reads the document's style into the static styleName
 * and raises CStyleEvent for subscribers. The menu methods forward to WpsButtonEventController,
 * and a few of them refresh the style afterwards.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Threading;
using Word = Microsoft.Office.Interop.Word;

using EvleVo.KMS.Clients.Model;
using EvleVo.KMS.Clients;
using System.Runtime.Serialization.Formatters.Binary;
using System.Runtime.Remoting;
using Microsoft.Win32;
using Ixririo.EvleVo.Model.RefStyle;

namespace EvleVo.KMS.Clients.OfficeAddin
{
    public class WpsAddInAssistant : IWordAddInAssistant
    {
        #region 事件
        private Action go;
        public event Action CStyleEvent
        {
            // Lock-free add: a combined delegate is built from the value just read, and
            // CompareExchange stores it only if go still holds that value. If another thread
            // changed go in between, the loop retries with the newer delegate, so no concurrent
            // subscription is lost.
            add
            {
                Action action = this.go;
                Action comparand;
                do
                {
                    comparand = action;
                    Action value2 = (Action)Delegate.Combine(comparand, value);
                    action = Interlocked.CompareExchange<Action>(ref this.go, value2, comparand);
                }
                while (action != comparand);
            }
            // Same compare-and-retry loop as add, using Delegate.Remove; removing a handler that
            // is not subscribed leaves go unchanged.
            remove
            {
                Action action = this.go;
                Action comparand;
                do
                {
                    comparand = action;
                    Action value2 = (Action)Delegate.Remove(comparand, value);
                    action = Interlocked.CompareExchange<Action>(ref this.go, value2, comparand);
                }
                while (action != comparand);
            }
        }
        /// <summary>
        /// Invokes every subscriber in subscription order; does nothing when none are subscribed.
        /// </summary>
        private void TriggerChangeStyle()
        {
            if (this.go != null)
                this.go();
        }

        /// <summary>
        /// Delegate.Combine does not remove duplicates, so subscribing the same handler twice makes
        /// it run twice on each style change.
        /// </summary>
        public void SubscibeChangeStyleEvent(Action e)
        {
            this.CStyleEvent += e;
        }
        #endregion

        /// <summary>
        /// 连接word
        /// </summary>
        public void Connection(object application)
        {
            // Must run before the document events fire, because Document_Init reads
            // WpsGlobals.WordApplication.ActiveDocument, which Init sets.
            this.Init(application);
        }

        public void StartUp(object application)
        {
            // Casting to the events interface is how the Word interop exposes application events;
            // the handlers attached here drive all per-document bookkeeping below.
            Word.ApplicationEvents4_Event events = (Word.ApplicationEvents4_Event)application;
            events.DocumentOpen += WordApplication_DocumentOpen;
            events.DocumentBeforeClose += WordApplication_DocumentBeforeClose;
            events.DocumentChange += WordApplication_DocumentChange;
            WpsService.StartRemotingForWordServer();
        }

        /// <summary>
        /// 初始化Addin
        /// </summary>
        private void Init(object application)
        {
            // Once any handler is attached, unhandled exceptions on Windows Forms UI threads go to
            // it instead of the default error dialog; this handler does nothing with them.
            Application.ThreadException += (sender, e) =>
            {
            };
            try
            {
                Application.EnableVisualStyles();
                // SetCompatibleTextRenderingDefault throws if any window has already been created;
                // the surrounding try logs that case and skips the assignment after it.
                Application.SetCompatibleTextRenderingDefault(false);
                // The as cast leaves WordApplication null if application is not a
                // Word.Application.
                WpsGlobals.WordApplication = application as Word.Application;
            }
            catch (Exception ex)
            {
                EventLogProcess.Write(ex);
            }
        }

        public static bool StartByWord
        {
            get
            {
                // Missing key, missing value, or any text other than "true" in some casing gives
                // false; "True" and "TRUE" both give true.
                using (RegistryKey config = Registry.CurrentUser.OpenSubKey(@"Software\EvleVo\KMS", RegistryKeyPermissionCheck.ReadSubTree))
                {
                    if (config != null)
                    {
                        object obj = config.GetValue("StartByWord");
                        if (obj != null)
                        {
                            return obj.ToString().ToUpper() == "TRUE";
                        }
                    }
                    return false;
                }
            }
        }

        public void WordApplication_DocumentOpen(Word.Document document)
        {
            // The entry starts as false and is added only if absent; Document_Init later sets it
            // to true, even when initialisation fails.
            lock (WpsGlobals.InitComplete)
            {
                if (!WpsGlobals.InitComplete.ContainsKey(WpsGlobals.MemoryDataKey))
                    WpsGlobals.InitComplete.Add(WpsGlobals.MemoryDataKey, false);
            }

            try
            {
                Document_Init();
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Static, so the style name is shared by every assistant instance and reflects whichever
        /// document was refreshed last.
        /// </summary>
        public static string styleName = string.Empty;

        /// <summary>
        /// Per instance: lets DocumentChange run Document_Init only on the first change event.
        /// </summary>
        private bool isFirst = true;

        private void Document_Init()
        {
            try
            {
                try
                {
                    if (StartByWord)
                    {
                        WpsButtonEventController.EvleVoWordAddIn_GoToEvleVo_Click();
                    }
                    List<Word.Field> _Fields = new List<Word.Field>();
                    List<string> _FieldsCodeList = new List<string>();
                    // Only add-in fields are kept. A code starting with "ADDIN EvleVo.Ref." goes
                    // into both lists; codes exactly equal to the PublicStore, Bib or Proofread
                    // names go into the field list only. For example, "ADDIN EvleVo.Ref.abc" lands
                    // in both, while "ADDIN EvleVo.Bib" lands in the field list alone.
                    foreach (Word.Field field in WpsGlobals.WordApplication.ActiveDocument.Fields)
                    {
                        if (field.Type == Word.WdFieldType.wdFieldAddin)
                        {
                            string _fieldCodeText = field.Code.Text;
                            if (_fieldCodeText.StartsWith("ADDIN EvleVo.Ref."))
                            {
                                _FieldsCodeList.Add(_fieldCodeText);
                                _Fields.Add(field);
                            }
                            else if (field.Code.Text.Equals("ADDIN EvleVo.PublicStore") ||
                                field.Code.Text.Equals("ADDIN EvleVo.Bib") ||
                                field.Code.Text.Equals("ADDIN EvleVo.Proofread"))
                            {
                                _Fields.Add(field);
                            }
                        }
                    }
                    //多文档修改，将域集合放入字典中
                    WpsGlobals.Fields[WpsGlobals.MemoryDataKey] = _Fields;
                    // Unlike Fields, FieldsCodeList is a single global list, so it is replaced by
                    // the codes of whichever document was scanned last.
                    WpsGlobals.FieldsCodeList = _FieldsCodeList;
                    //当关闭文档后再打开，“[计算文献出错]弹窗”窗口中显示的文献数量需重置
                    if (WpsGlobals.BibTotalInDoc.ContainsKey(WpsGlobals.MemoryDataKey))
                        WpsGlobals.BibTotalInDoc[WpsGlobals.MemoryDataKey] = 0;
                    else
                        WpsGlobals.BibTotalInDoc.Add(WpsGlobals.MemoryDataKey, 0);

                    ChangeCurrentStyle();
                }
                catch
                {
                    // A failure while scanning fields or refreshing the style is only written to
                    // debug output; memory initialisation below still runs.
                    DebugHelper.Output("文档打开时读取文档域，初始化或者处理客户端随word启动出错。", "*");
                }

                WpsMemoryDataManage _memoryManage = new WpsMemoryDataManage();
                _memoryManage.InitMemory();
                /***************以下两条语句用于初始化工程助手修改的样式（修改节或者样式的字体、行间距等属性 ）用作保存并退出 进入工程助手***************/
                WpsDocStyleInfoManage.DocAndStyleInfoSerialization();

                lock (WpsGlobals.InitComplete)
                {
                    WpsGlobals.InitComplete[WpsGlobals.MemoryDataKey] = true;
                }
            }
            catch (Exception ex)
            {
                // Marking the key complete here as well ensures the flag never stays false after
                // an attempt, even a failed one.
                WpsGlobals.InitComplete[WpsGlobals.MemoryDataKey] = true;
                EventLogProcess.Write(ex);
            }
        }

        public string GetCurrtenStyle()
        {
            // Returns a fixed placeholder message when no style has been read yet.
            if (string.IsNullOrEmpty(styleName))
                return "暂无使用的样式";
            return styleName;
        }

        public void ChangeCurrentStyle()
        {
            WpsStyle asStyle = new WpsStyle();
            styleName = asStyle.GetDocStyle();

            int wordVersion = WordInstaller.GetWordVersion(Win32APIs.GetUserSid(Environment.UserName));
            // Worked example: version 12 or higher raises CStyleEvent. Version 11, or any lower or
            // unknown value, only logs.
            if (wordVersion > 11)//office2007以上版本不通过插件弹出框，客户端直接刷新样式序号
            {
                TriggerChangeStyle();
            }
            else
            {
                EventLogProcess.Write("未知的 Word 版本");
                DebugHelper.Output("Microsoft Word版本不受支持。", "*");
            }
        }

        static void StopThread()
        {
            WpsService.StopRemotingService(3);
        }

        private void WordApplication_DocumentBeforeClose(Word.Document document, ref bool cancel)
        {
            try
            {
                // Only the first DocumentStyle whose path matches is removed; the loop exits right
                // after Remove so enumeration does not continue over the changed collection.
                foreach (DocumentStyle documentStyle in WpsGlobals.DocumentStyles)
                {
                    if (documentStyle.DocumentPath.Equals(document.FullName))
                    {
                        WpsGlobals.DocumentStyles.Remove(documentStyle);
                        break;
                    }
                }
                //关闭的时候，将关闭的文档信息保存
                WpsDocStyleInfoManage.DocAndStyleInfoSerialization(true);
                //关闭的时候清除关闭的文档信息 BibTotalInDoc DictMemoryData BibTableAccessor._dictBibs Fields
                WpsGlobals.BibTotalInDoc.Remove(WpsGlobals.MemoryDataKey);
                // Removing a key that is not present is not an error for these dictionaries, so
                // closing a document that was never initialised still reaches the end.
                WpsGlobals.DictMemoryData.Remove(WpsGlobals.MemoryDataKey);
                WpsGlobals.BibTableAccessor._dictBibs.Remove(WpsGlobals.MemoryDataKey);
                WpsGlobals.Fields.Remove(WpsGlobals.MemoryDataKey);
                WpsGlobals.DocumentActivedTime.Remove(WpsGlobals.MemoryDataKey);
            }
            catch (Exception e)
            {
                EventLogProcess.Write(e);
            }
        }

        private void WordApplication_DocumentChange()
        {
            int wordVersion = WordInstaller.GetWordVersion(Win32APIs.GetUserSid(Environment.UserName));
            // Runs Document_Init once per instance on the first change, except when the version is
            // 11 or 12.
            if (isFirst && wordVersion != 11 && wordVersion != 12)
            {
                isFirst = false;
                Document_Init();
            }
            try
            {
                if (WpsGlobals.ActiveDocument == null)
                {
                    // This return leaves the whole method, so the style serialisation and
                    // ChangeCurrentStyle below are skipped when there is no active document.
                    return;
                }

                string _memoryKey = WpsGlobals.MemoryDataKey;

                if (!WpsGlobals.DocumentActivedTime.ContainsKey(_memoryKey))
                {
                    // Only the first activation is recorded; later activations of the same key
                    // keep the original time.
                    WpsGlobals.DocumentActivedTime.Add(_memoryKey, DateTime.Now);
                }

                // A missing DictMemoryData entry marks a key seen for the first time; everything
                // in this block sets up empty per-key state that other code indexes without
                // checking.
                if (!WpsGlobals.DictMemoryData.ContainsKey(_memoryKey))
                {
                    //在此处加判断，防止对象为null情况，引发关闭客户端错误
                    if (WpsGlobals.BibTableAccessor == null)
                        WpsGlobals.BibTableAccessor = new BibTableAccessor();

                    if (WpsGlobals.MemoryDataProcessor == null)
                        WpsGlobals.MemoryDataProcessor = new WpsMemoryDataProcessor();

                    //多文档修改，将加载文档列表加入到集合中
                    if (!WpsGlobals.DictMemoryData.ContainsKey(_memoryKey))
                    {
                        WpsGlobals.DictMemoryData.Add(_memoryKey, new List<MemoryData>());
                    }

                    // Document_Init may already have filled Fields for this key on open, and the
                    // check keeps that list.
                    if (!WpsGlobals.Fields.ContainsKey(_memoryKey))
                    {
                        WpsGlobals.Fields.Add(_memoryKey, new List<Word.Field>());
                    }

                    if (!WpsGlobals.BibTableAccessor._dictBibs.ContainsKey(_memoryKey))
                    {
                        WpsGlobals.BibTableAccessor._dictBibs.Add(_memoryKey, new List<Bibliography>());
                    }

                    //一定要检查数据在多文档情况下相应的添加或删除，或者动态清空操作对应修改，否则数据累加越来越多，也会导致客户端卡死
                    if (WpsGlobals.BibTotalInDoc.ContainsKey(WpsGlobals.MemoryDataKey))
                        WpsGlobals.BibTotalInDoc[WpsGlobals.MemoryDataKey] = 0;
                    else
                        WpsGlobals.BibTotalInDoc.Add(WpsGlobals.MemoryDataKey, 0);

                    if (!WpsGlobals.CurrentField.ContainsKey(_memoryKey))
                    {
                        WpsGlobals.CurrentField.Add(_memoryKey, null);
                    }

                    if (!WpsGlobals.CurrentCursor.ContainsKey(_memoryKey))
                    {
                        WpsGlobals.CurrentCursor.Add(_memoryKey, null);
                    }

                    if (!WpsGlobals.IsFootNoteStartPartialUpdate.ContainsKey(_memoryKey))
                    {
                        WpsGlobals.IsFootNoteStartPartialUpdate.Add(_memoryKey, false);
                    }
                }
            }
            catch (Exception e)
            {
                EventLogProcess.Write(e);
            }
            /***************以下两条语句用于初始化工程助手修改的样式（修改节或者样式的字体、行间距等属性 ）用作保存并退出 进入工程助手***************/

            WpsDocStyleInfoManage.DocAndStyleInfoSerialization();

            // This runs even when the block above threw, because the catch only logs.
            ChangeCurrentStyle();
        }


        #region —— 共同菜单
        public void GoToEvleVo()
        {
            WpsButtonEventController.EvleVoWordAddIn_GoToEvleVo_Click();
        }
        public void InsertBibilography()
        {
            WpsButtonEventController.EvleVoWordAddIn_InsertBibilography();
            // Refreshing after the insert lets CStyleEvent subscribers see any style the insert
            // applied.
            ChangeCurrentStyle();//刷新样式列表
        }
        public void EditBibilography()
        {
            WpsButtonEventController.EvleVoWordAddIn_EditBibilography_Click();
        }

        public void ClearFieldCode()
        {
            WpsButtonEventController.EvleVoWordAddIn_ClearFieldCode_Click();
        }
        #endregion

        #region —— 应用菜单

        /// <summary>
        /// 查找文献
        /// </summary>
        public void InDBSearch()
        {
            WpsButtonEventController.EvleVoWordAddIn_InDBSearch_Click();
        }

        /// <summary>
        /// 保存并格式化
        /// </summary>
        public void FormatBibilography()
        {
            DebugHelper.Lanuch(new string[] { "devuser" });
            WpsButtonEventController.EvleVoWordAddIn_FormatBibilography_Click();
            // As with insert, the style is re-read after formatting so subscribers are updated.
            ChangeCurrentStyle(); //刷新样式列表
        }

        /// <summary>
        /// 查找文献格式
        /// </summary>
        public void ReferenceFormatBibilography()
        {
            WpsButtonEventController.EvleVoWordAddIn_ReferenceFormatBibilography_Click();
        }
        /// <summary>
        /// 点击无格式化按钮之后，自动FormatAllBibliographyFields
        /// </summary>
        public void NoFormat()
        {
            WpsButtonEventController.EvleVoWordAddIn_NoFormat_Click();
        }
        #endregion

        #region —— 维护菜单

        /// <summary>
        /// 导入文献
        /// </summary>
        public void ImportToDB()
        {
            WpsButtonEventController.EvleVoWordAddIn_ImportToDB_Click();
        }

        /// <summary>
        /// 索引文献
        /// </summary>
        public void IndexBibilography()
        {
            WpsButtonEventController.EvleVoWordAddIn_IndexBibilography_Click();
        }

        /// <summary>
        /// 搜索索引文献
        /// </summary>
        public void SearchBibilography()
        {
            WpsButtonEventController.EvleVoWordAddIn_SearchBibilography_Click();
        }

        /// <summary>
        /// 搜索上一处
        /// </summary>
        public void SearchForPre()
        {
            WpsButtonEventController.EvleVoWordAddIn_SearchForPre_Click();
        }

        /// <summary>
        /// 搜索下一处
        /// </summary>
        public void SearchForNext()
        {
            WpsButtonEventController.EvleVoWordAddIn_SearchForNext_Click();
        }

        /// <summary>
        /// 简单校验
        /// </summary>
        public void ProofJusttime()
        {
            WpsButtonEventController.EvleVoWordAddIn_ProofJusttime_Click();
        }

        /// <summary>
        /// 对比校验
        /// </summary>
        public void ProofBackground()
        {
            WpsButtonEventController.EvleVoWordAddIn_ProofBackground_Click();
        }
        #endregion
    }
}
