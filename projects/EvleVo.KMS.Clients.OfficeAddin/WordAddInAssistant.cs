/*
 * Connects a Word add-in to the running Word instance and keeps per-document state in the shared
 * Globals dictionaries, keyed by Globals.MemoryDataKey. Connection stores the Word application
 * object, and StartUp then hooks the document open, close and change events and starts the
 * remoting server. Opening a document, or the first change event, scans its add-in fields,
 * prepares in-memory bibliography data and marks the key's InitComplete flag; closing removes that
 * key's entries. After steps that can alter the style, ChangeCurrentStyle reads the document style
 * into the static styleName and raises CStyleEvent for subscribers. Button methods forward
 * straight to ButtonEventController.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using Microsoft.Office.Interop.Word;
using Microsoft.Win32;
using EvleVo.KMS.Clients.Model;

namespace EvleVo.KMS.Clients.OfficeAddin
{
    /// <summary>
    /// KMS 业务实现类。
    /// </summary>
    public class WordAddInAssistant : IWordAddInAssistant
    {
        /// <summary>
        /// Lets WordApplication_DocumentChange run Document_Init only on its first call for this
        /// instance, and only on Word versions other than 11 and 12.
        /// </summary>
        private bool isFirst = true;
        public WordAddInAssistant()
        {   
        }

        #region IWordAddInAssistant接口实现

        /// <summary>
        /// 连接插件。
        /// </summary>
        /// <param name="application">被连接的应用程序。</param>
        public void Connection(object application)
        {
            // Connection should run before StartUp, because the document handlers reach the open
            // document through Globals.WordApplication, which Init sets.
            Init(application);
           
        }

        /// <summary>
        /// 启动插件：订阅文档事件，启动供客户端调用的服务。
        /// </summary>
        /// <param name="application">被连接的应用程序。</param>
        public void StartUp(object application)
        {
            // The cast throws InvalidCastException if application does not implement the Word
            // events interface; in that case nothing is subscribed and the remoting server is not
            // started.
            ApplicationEvents4_Event events = (ApplicationEvents4_Event)application;
            events.DocumentOpen += WordApplication_DocumentOpen;
            events.DocumentBeforeClose += WordApplication_DocumentBeforeClose;
            events.DocumentChange += WordApplication_DocumentChange;
            Service.StartRemotingForWordServer();
        }

        /// <summary>
        /// 初始化插件。
        /// </summary>
        /// <param name="application">被连接的应用程序。</param>
        private void Init(object application)
        {
            // 捕获WinForms未处理异常
            System.Windows.Forms.Application.ThreadException += (sender, e) =>
            {
            };

            // SetCompatibleTextRenderingDefault throws InvalidOperationException once a WinForms
            // window exists; the catch logs it, and Globals.WordApplication is then left unset
            // because its assignment comes after that call.
            try
            {
                System.Windows.Forms.Application.EnableVisualStyles();
                System.Windows.Forms.Application.SetCompatibleTextRenderingDefault(false);
                // 连接当前Microsoft Word实例。
                Globals.WordApplication = application as Microsoft.Office.Interop.Word.Application;  //获取当前word进程的实例

            }
            catch (Exception e)
            {
                EventLogProcess.Write(e);
            }
        }

        /// <summary>
        /// 取得一个标识，指示当前客户端是否随 Word 启动
        /// </summary>
        public static bool StartByWord
        {
            // Reads the StartByWord value under HKCU\Software\EvleVo\KMS on every access. A
            // missing key or value gives false; otherwise the value's text is upper-cased and
            // compared, so "True" or "true" gives true while "1" or "yes" gives false.
            get
            {
                using (RegistryKey rkWordStartup = Registry.CurrentUser.OpenSubKey("Software\\EvleVo\\KMS", RegistryKeyPermissionCheck.ReadSubTree))
                {
                    if (rkWordStartup != null)
                    {
                        object obj = rkWordStartup.GetValue("StartByWord");
                        if (obj != null)
                        {
                            return obj.ToString().ToUpper() == "TRUE";
                        }
                    }
                    return false;
                }
            }
        }
        /// <summary>
        /// Shared by all instances: ChangeCurrentStyle writes it and GetCurrtenStyle reads it, so
        /// it holds the style of whichever document was refreshed last.
        /// </summary>
        public static string styleName=string.Empty;
        /// <summary>
        /// 打开文档时初始化
        /// </summary>
        /// <param name="document"></param>
        public void WordApplication_DocumentOpen(Microsoft.Office.Interop.Word.Document document)
        {
            // Registers this document's key as not yet initialized. An existing entry is left as
            // it is, so reopening a document does not reset it to false; Document_Init later sets
            // it true.
            lock (Globals.InitComplete)
            {
                if (!Globals.InitComplete.ContainsKey(Globals.MemoryDataKey))
                {
                    Globals.InitComplete.Add(Globals.MemoryDataKey, false);
                }
            }
            
            // Any exception that escapes Document_Init is discarded, so this handler never makes
            // the open event fail.
            try
            {
                Document_Init();
            }
            catch (Exception)
            {              
            }
        }

        /// <summary>
        /// 打开文档、新建文档、激活文档时初始化
        /// </summary>
        private void Document_Init()
        {
            // The outer try makes sure the InitComplete flag ends true even if memory setup or
            // serialization throws. The inner try lets a failed field scan or style refresh still
            // fall through to memory setup.
            try
            {
                try
                {
                    if (StartByWord)
                    {
                        ButtonEventController.EvleVoWordAddIn_GoToEvleVo_Click();
                    }
                    List<Field> tempContainKeyWords = new List<Field>();                
                    List<string> fieldsCodeList = new List<string>();
                    // Only add-in fields are kept. Codes starting with "ADDIN EvleVo.Ref." go into
                    // both lists, while the exact codes PublicStore, Bib and Proofread go only
                    // into the field list; for example "ADDIN EvleVo.Bib" is kept as a field but
                    // is not added to FieldsCodeList.
                    foreach (Microsoft.Office.Interop.Word.Field field in Globals.WordApplication.ActiveDocument.Fields)
                    {
                        if (field.Type == WdFieldType.wdFieldAddin)
                        {
                            string className = field.Code.Text;
                            if (className.StartsWith("ADDIN EvleVo.Ref."))
                            {
                                fieldsCodeList.Add(className);
                                tempContainKeyWords.Add(field);

                            }
                            else if (field.Code.Text.Equals("ADDIN EvleVo.PublicStore") || field.Code.Text.Equals("ADDIN EvleVo.Bib") ||field.Code.Text.Equals("ADDIN EvleVo.Proofread"))
                            {
                                tempContainKeyWords.Add(field);
                            }
                        }
                    }             
                    // Fields is stored per document key, but FieldsCodeList is a single global
                    // list that the most recently scanned document replaces.
                    Globals.Fields[Globals.MemoryDataKey] = tempContainKeyWords;
                    Globals.FieldsCodeList = fieldsCodeList;
                    // The bibliography count for this document restarts at 0 on every
                    // initialization.
                    if (Globals.BibTotalInDoc.ContainsKey(Globals.MemoryDataKey))
                    {
                        Globals.BibTotalInDoc[Globals.MemoryDataKey] = 0;
                    }
                    else
                    {
                        Globals.BibTotalInDoc.Add(Globals.MemoryDataKey, 0);
                    }      
                    ChangeCurrentStyle();
                }
                catch
                { 
                    DebugHelper.Output("文档打开时读取文档域，初始化或者处理客户端随word启动出错。", "*");
                }
                // 初始化参考文献串内存
                MemoryDataManage memoryData = new MemoryDataManage();
                memoryData.InitMemory();
                DocStyleInfoManage.DocAndStyleInfoSerialization();
                //文档内存数据已经准备好
                lock (Globals.InitComplete)
                {
                    Globals.InitComplete[Globals.MemoryDataKey] = true;
                }
            }
            catch (Exception error)
            {
                Globals.InitComplete[Globals.MemoryDataKey] = true;
                EventLogProcess.Write(error);
            }
        }

        /// <summary>
        /// 取得当前文档选择的样式
        /// </summary>
        /// <returns></returns>
        public string GetCurrtenStyle()
        {
            // Returns a fixed placeholder message when no style has been read yet or the read
            // returned an empty name.
            if (string.IsNullOrEmpty(styleName))
            {
                return "暂无使用的样式";
            }
            return styleName;
        }

        public void ChangeCurrentStyle()
        {
            
            WordStyle wordStyle = new WordStyle();
            styleName= wordStyle.GetDocStyle();            
          // Any version number above 11 raises CStyleEvent; for example, 12 or later fires it,
          // while 11 or lower only logs an unknown-version message.
          int  ver = WordInstaller.GetWordVersion(Win32APIs.GetUserSid(System.Environment.UserName));
          if (ver > 11)
          {
              TriggerChangeStyle();
          }
          else
          {
              EventLogProcess.Write("未知的 Word 版本");
              DebugHelper.Output("Microsoft Word版本不受支持。", "*");
          }
        }

        /// <summary>
        /// 关闭文档前清理文档样式与内存数据
        /// </summary>
        /// <param name="document"></param>
        /// <param name="cancel"></param>
        private void WordApplication_DocumentBeforeClose(Microsoft.Office.Interop.Word.Document document, ref bool cancel)
        {
            try
            {
                // 从集合中删除文档样式
                foreach (var style in Globals.DocumentStyles)
                {
                    // The break right after Remove ends the enumeration, so the loop never
                    // advances over the changed collection. Only the first style whose path
                    // matches the document's full path is removed.
                    if (style.DocumentPath.Equals(document.FullName))
                    {
                        Globals.DocumentStyles.Remove(style);
                        break;
                    }
                } 

                // Called after the removal, so it works with the style list that no longer holds
                // the closing document.
                DocStyleInfoManage.DocAndStyleInfoSerialization(true);
                // 删除当前内存字典和文献数量记录
                Globals.BibTotalInDoc.Remove(Globals.MemoryDataKey);
                Globals.DictMemoryData.Remove(Globals.MemoryDataKey);
                Globals.BibTableAccessor._dictBibs.Remove(Globals.MemoryDataKey);
                Globals.Fields.Remove(Globals.MemoryDataKey);
                Globals.DocumentActivedTime.Remove(Globals.MemoryDataKey);
            }
            catch(Exception error)
            {
                EventLogProcess.Write(error);
            }
        }

        /// <summary>
        /// 文档切换时或改变时处理
        /// </summary>
        private void WordApplication_DocumentChange()
        {
           // On the first change event, any version other than 11 and 12 runs the full
           // Document_Init; for example, version 16 initializes here once, while 12 skips it.
           // isFirst is cleared before the call, so later changes never repeat it.
           int   ver = WordInstaller.GetWordVersion(Win32APIs.GetUserSid(System.Environment.UserName));
            if (isFirst && ver != 11 && ver != 12)
            {
                isFirst = false;
                Document_Init();
            }

            
            try
            {
                // 当前的活动从文档为空时，不处理事件
                if (Globals.ActiveDocument == null)
                {
                    // Returning here leaves the whole method, so the serialization and style
                    // refresh at the end are skipped as well.
                    return;
                }
                string fullPath = Globals.MemoryDataKey;

                // Records the first activation time for each document key; later activations keep
                // the original time.
                if (!Globals.DocumentActivedTime.ContainsKey(fullPath))
                {
                    Globals.DocumentActivedTime.Add(fullPath, DateTime.Now);
                }

                // The per-document structures are created only the first time a key is missing
                // from DictMemoryData. The shared accessor and processor are created lazily on
                // this path because _dictBibs belongs to BibTableAccessor.
                if (!Globals.DictMemoryData.ContainsKey(fullPath))
                {
                    if (Globals.BibTableAccessor == null)
                    {
                        Globals.BibTableAccessor = new BibTableAccessor();
                    }
                    if (Globals.MemoryDataProcessor == null)
                    {
                        Globals.MemoryDataProcessor = new MemoryDataProcessor();
                    }

                    if (!Globals.DictMemoryData.ContainsKey(fullPath))
                        Globals.DictMemoryData.Add(fullPath, new List<MemoryData>());
                    if (!Globals.Fields.ContainsKey(fullPath))
                        Globals.Fields.Add(fullPath, new List<Field>());
                    if (!Globals.BibTableAccessor._dictBibs.ContainsKey(fullPath))
                        Globals.BibTableAccessor._dictBibs.Add(fullPath, new List<Bibliography>());
                    if (Globals.BibTotalInDoc.ContainsKey(Globals.MemoryDataKey))
                    {
                        Globals.BibTotalInDoc[Globals.MemoryDataKey] = 0;
                    }
                    else
                    {
                        Globals.BibTotalInDoc.Add(Globals.MemoryDataKey, 0);
                    }
                    if (!Globals.CurrentField.ContainsKey(fullPath))
                        Globals.CurrentField.Add(fullPath,null);
                    if (!Globals.CurrentCursor.ContainsKey(fullPath))
                        Globals.CurrentCursor.Add(fullPath, null);
                    if (!Globals.IsFootNoteStartPartialUpdate.ContainsKey(fullPath))
                        Globals.IsFootNoteStartPartialUpdate.Add(fullPath, false);
                }
            }
            catch (Exception e)
            {               
                EventLogProcess.Write(e);
            }
            // Exceptions in the block above are logged and execution continues here, so
            // serialization and the style refresh run on every change that has a non-null active
            // document.
            DocStyleInfoManage.DocAndStyleInfoSerialization();
            ChangeCurrentStyle();
        }
        #endregion    
        
        #region 功能实现        

        #region 按钮动作

        /// <summary>
        /// Each button method forwards to ButtonEventController. Only InsertBibilography and
        /// FormatBibilography refresh the style afterwards, which also raises CStyleEvent on
        /// supported versions.
        /// </summary>
        public void GoToEvleVo()
        {
            ButtonEventController.EvleVoWordAddIn_GoToEvleVo_Click();
        }

        public void InsertBibilography()
        {
            ButtonEventController.EvleVoWordAddIn_InsertBibilography();
            ChangeCurrentStyle();
        }

        public void EditBibilography()
        {
            ButtonEventController.EvleVoWordAddIn_EditBibilography_Click();
        }

        public void ClearFieldCode()
        {
            ButtonEventController.EvleVoWordAddIn_ClearFieldCode_Click();
        }

        public void InDBSearch()
        {
            ButtonEventController.EvleVoWordAddIn_InDBSearch_Click();
        }

        public void FormatBibilography()
        {            
            DebugHelper.Lanuch("devuser");
            ButtonEventController.EvleVoWordAddIn_FormatBibilography_Click();
            //有可能改变文档中样式，进行跟新
            ChangeCurrentStyle();
        }

        public void ReferenceFormatBibilography()
        {
            ButtonEventController.EvleVoWordAddIn_ReferenceFormatBibilography_Click();
        }

        public void NoFormat()
        {
            ButtonEventController.EvleVoWordAddIn_NoFormat_Click();
        }

        public void ImportToDB()
        {
            ButtonEventController.EvleVoWordAddIn_ImportToDB_Click();
        }

        public void IndexBibilography()
        {
            ButtonEventController.EvleVoWordAddIn_IndexBibilography_Click();
        }

        public void SearchBibilography ()
        {
            ButtonEventController.EvleVoWordAddIn_SearchBibilography_Click();
        }

        public void SearchForPre()
        {
            ButtonEventController.EvleVoWordAddIn_SearchForPre_Click();
        }

        public void SearchForNext()
        {
            ButtonEventController.EvleVoWordAddIn_SearchForNext_Click();
        }

        public void ProofJusttime()
        {
            ButtonEventController.EvleVoWordAddIn_ProofJusttime_Click();
        }

        public void ProofBackground()
        {
            ButtonEventController.EvleVoWordAddIn_ProofBackground_Click();
        }
        #endregion

        #region 事件订阅
        /// <summary>
        /// 改变样式时间，用于当改变样式控制事件
        /// </summary>
        public event Action CStyleEvent;

        /// <summary>
        /// With no subscribers the event is null and nothing happens; otherwise each subscribed
        /// action runs in subscription order on the calling thread.
        /// </summary>
        private void TriggerChangeStyle()
        {
            if (this.CStyleEvent != null)
            {
                this.CStyleEvent();
            }
        }

        public void SubscibeChangeStyleEvent(Action e)
        {
            // Adding the same action twice makes it run twice on each style change; nothing in
            // this class removes subscribers.
            CStyleEvent += e;
        }             
        #endregion
        #endregion     

        private static void StopService()
        {
            Service.StopRemotingService(3);
        }
    }
}
