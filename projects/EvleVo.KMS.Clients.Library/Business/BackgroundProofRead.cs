/*
 * Runs a polling worker thread that takes stored proof-reading tasks one at a time and, for each
 * bibliography linked to a task, checks its URL field and stores one report row per check.
 * BackgroundProofReadStart launches the loop. SuspendEventClick, called from another thread,
 * records task ids in a shared locked dictionary, and the loop polls that dictionary through
 * PassOffProofRead before and during each task. A task's state moves to Doing, then to Finish, or
 * to Error when it is suspended or an exception escapes, and each change is written back through
 * ProofReadBLL. Failures are appended to a log file in the user directory rather than stopping the
 * loop.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using EvleVo.KMS.Clients.Model;
using Ixririo.EvleVo.Model.RefStyle;
using System.Xml.Serialization;
using Ixririo.EvleVo.Analyzer;
using Ixririo.EvleVo.Model;
using EvleVo.KMS.Clients;
using EvleVo.KMS.Clients.Configuration;
using File = System.IO.File;
using ItemType = Ixririo.EvleVo.Model.RefStyle.ItemType;
namespace EvleVo.KMS.Clients.Business
{
    ///后台校对处理模块
    public class BackgroundProofRead
    {
        /// <summary>
        /// The data-access helpers are static, so every worker instance and the static suspend
        /// handler share the same objects.
        /// </summary>
        private static ProofReadBLL BllProofRead = new ProofReadBLL();
        private static BibliographyBLL BllBibliography = new BibliographyBLL();
        private static ProofReadReportBLL BllProofReadReport = new ProofReadReportBLL();
        /// <summary>
        /// Suspension requests keyed by task id. SuspendEventClick writes them, and
        /// PassOffProofRead reads and clears them on the worker thread, so every access locks this
        /// dictionary itself.
        /// </summary>
        private static Dictionary<Guid, EvleVo.KMS.Clients.Model.ProofRead> SuspendProofRead = new Dictionary<Guid, EvleVo.KMS.Clients.Model.ProofRead>();

        //右下角提示信息窗口
        public static ShowNotifyIcon ShowNotify = new ShowNotifyIcon((title,text)=>{});
        //校对风格封装对象
        public static ProofReadStyleSerializationBLL BllProofReadStyle = new ProofReadStyleSerializationBLL();
        //url地址超时检测
        public static CheckHostHandler OnCheckHost = null;
        //背景处理逻辑
        private void BackgroundProcess()
        {
            // The loop has no exit; it ends only with the process, and the thread's background
            // flag lets the process end without waiting for it.
            while (true)
            {//如果没有任务执行线程休息6秒  
                EvleVo.KMS.Clients.Model.ProofRead pr = null;
                try
                {
                    // A failed fetch is logged and leaves pr null, so it is handled like an empty
                    // queue and retried after the pause.
                    pr = BllProofRead.GetProofReadByProofReadState();
                }
                catch (Exception fetchEx)
                {
                    ExceptionLogFile(fetchEx);
                }
                if (pr == null)
                {
                    Thread.Sleep(6 * 1000);
                    continue;
                }
                else
                {
                    try
                    {
                        //如果任务刚从暂停状态启开始，则删除记录过的校对报告
                        if (pr.ProofReadState == ProofReadState.Doing)
                        {
                            // The test reads the state as fetched, before it is overwritten just
                            // below, so only a task that was already Doing has these reports
                            // removed.
                            BllProofReadReport.DelProofReadReport(pr.ProofReadId, "inrealtimeReport");
                        }
                        //任务设置为处理中

                        pr.ProofReadState = ProofReadState.Doing;
                        BllProofRead.UpdateProofRead(pr);
                        List<BibliographyXProofRead> bpr = BllProofRead.GetBibliographyXProofReadBYProofReadId(pr.ProofReadId);
                        // A task with no linked bibliographies finishes at once. Its elapsed time
                        // is recorded as 0, its finish date equals its submit date, and no
                        // notification is shown.
                        if (bpr == null || bpr.Count <= 0)
                        {
                            pr.ProofReadState = ProofReadState.Finish;
                            pr.EmployDate = 0;
                            pr.FinishDate = pr.SubmitDate;
                            BllProofRead.UpdateProofRead(pr);
                            continue;
                        }
                        else
                        {
                            // PassOffProofRead already marks a suspended task as Error and saves
                            // it, so the loop only has to move on.
                            if (PassOffProofRead(pr))//校对有没有中断，中断则跳过这次校对
                            {
                                continue;
                            }
                            //校对中断标记，如果被中断则不给任务设置校对
                            bool IsPassOffProofRead = false;
                            foreach (var item in bpr)
                            {
                                if (PassOffProofRead(pr))//校对有没有中断，中断则跳出这次校对
                                {
                                    IsPassOffProofRead = true;
                                    break;
                                }
                                // A bibliography is looked up by id first and then by its old id.
                                // When neither lookup finds it, the item is skipped without a
                                // report.
                                Ixririo.EvleVo.Model.Bibliography b = BllBibliography.GetBibliographyByBibliograpyId(item.BiliographyId);
                                if (b == null)
                                {
                                    b = BllBibliography.GetBibliographyByOldId(item.BiliographyId);
                                }

                                if (b != null)
                                {
                                    // Empty editor-group XML yields null and skips the item. XML
                                    // that fails to deserialize throws and sends the whole task to
                                    // the Error handler below.
                                    EditorGroups groups = GetEditorGroups(item.EditorGroups);
                                    if (groups == null)
                                    {
                                        continue;
                                    }
                                    // Holds the field names already handled for this bibliography,
                                    // so a field that appears in several groups is checked only
                                    // once.
                                    List<string> context = new List<string>();
                                    for (int i = 0; i < groups.Count; i++)
                                    {
                                        if (groups[i].Type == ItemType.Field)
                                        {
                                            if (context.Contains(groups[i].Context))
                                            {
                                                continue;
                                            }
                                            context.Add(groups[i].Context);
                                            // Only the Url field is checked. Any other field name
                                            // reaches default, whose continue moves to the next
                                            // group.
                                            switch (groups[i].Context)
                                            {
                                                case "Url"://字段 检测url地址是否可用
                                                    // No report is written unless both the style setting
                                                    // and the Popedom flag allow URL checks.
                                                    if (BllProofReadStyle.GetCheckUrl()&& Popedom.UrlValidate)//正式版检测
                                                    {
                                                        string errorMessage = string.Empty;
                                                        //Url 检测
                                                        CheckUrlMode result = CheckUrlMode.Success;
                                                        try
                                                        {
                                                            // An empty URL is reported as None without any
                                                            // network probe. An exception from the probe is
                                                            // reported as Error with its message.
                                                            if (string.IsNullOrEmpty(b.Url))
                                                            {
                                                                result = CheckUrlMode.None;
                                                            }
                                                            else
                                                            {
                                                                result = CheckURL(b.Url);
                                                            }
                                                        }
                                                        catch (Exception ex)
                                                        {
                                                            errorMessage = ex.Message;
                                                            result = CheckUrlMode.Error;
                                                        }
                                                        
                                                        // One report is written per URL check. Report holds
                                                        // the enum name, e.g. "Success" or "None", and
                                                        // ExceptionReport stays empty unless the probe
                                                        // threw.
                                                        ProofReadReport prr2 = new ProofReadReport()
                                                        {
                                                            ProofReadReportId = System.Guid.NewGuid(),
                                                            ProofReadId = pr.ProofReadId,
                                                            BibliographyId = b.BibliographyId,
                                                            FieldName = groups[i].Context,
                                                            Report = result.ToString(),
                                                            ExceptionReport = errorMessage
                                                        };
                                                        BllProofReadReport.CreateProofReadReport(prr2);//记录报告
                                                    }
                                                    break;
                                                default:
                                                    continue;
                                            }

                                        }
                                    }
                                }
                            }

                            // Suspension is checked again after the last item, so a request that
                            // arrives during the final check still stops the task instead of
                            // finishing it.
                            if (!IsPassOffProofRead && !PassOffProofRead(pr))
                            {
                                pr.ProofReadState = ProofReadState.Finish;
                                pr.FinishDate = DateTime.Now;
                                // Elapsed time is truncated to whole seconds; a task submitted
                                // 90.7 seconds ago records 90.
                                pr.EmployDate = (int)(DateTime.Now - pr.SubmitDate).TotalSeconds;
                                BllProofRead.UpdateProofRead(pr);
                                if (ShowNotify != null)
                                {
                                    ShowNotify("后台校对", pr.FileName + " 文稿的引文校对已经完成。");
                                }
                            }
                        }
                    }
                    //记录日志，修改任务状态为异常状态
                    catch (Exception ex)
                    {
                        // Any exception marks the task Error and records its timing. The save is
                        // guarded, so a second failure is only logged and the loop keeps running.
                        ExceptionLogFile(ex);
                        pr.ProofReadState = ProofReadState.Error;
                        pr.FinishDate = DateTime.Now;
                        pr.EmployDate = (int)(DateTime.Now - pr.SubmitDate).TotalSeconds;
                        try
                        {
                            BllProofRead.UpdateProofRead(pr);
                        }
                        catch (Exception updateEx)
                        {
                            ExceptionLogFile(updateEx);
                        }
                    }
                }
            }
        }

        //将xml的编辑组信息转换为EditorGroups对象
        private EditorGroups GetEditorGroups(string xml)
        {
            // Null or empty XML returns null, which the caller treats as nothing to check for that
            // item.
            if (string.IsNullOrEmpty(xml))
            {
                return null;
            }
            using (MemoryStream stream = new MemoryStream(Encoding.UTF8.GetBytes(xml)))
            {
                XmlSerializer serializer = new XmlSerializer(typeof(EditorGroups));
                // The as cast yields null when the deserialized object is not EditorGroups.
                return serializer.Deserialize(stream) as EditorGroups;
            }
        }

        public CheckUrlMode CheckURL(string url)
        {
            // The host of the CheckHost setting is probed first. If it cannot be reached, the target URL is
            // reported as Error without being probed, which separates a local network outage from
            // a dead link. OnCheckHost must be assigned before URL checks run.
            if (OnCheckHost(System.Configuration.ConfigurationManager.AppSettings["CheckHost"], 3, 10000, 3000) == CheckUrlMode.Success)
            {
                // The target URL is probed only when the check host answers, and its result is
                // returned unchanged.
                return OnCheckHost(url, 3, 110000, 5000);
            }
            return CheckUrlMode.Error;
        }

        /// <summary>
        /// 启动后台校对线程,此方法是给调用线程调用的
        /// </summary>
        public static void BackgroundProofReadStart()
        {
            // Each call creates its own worker instance and thread, while the BLL objects and the
            // suspension dictionary are static and shared among them.
            BackgroundProofRead backproofread = new BackgroundProofRead();
            Thread backgroundThread = new Thread(new ThreadStart(backproofread.BackgroundProcess));
            backgroundThread.Name = "backgroundProofRead";
            // A background thread does not keep the process alive when the application exits.
            backgroundThread.IsBackground = true;
            backgroundThread.Start();
        }
        public static void SuspendEventClick(object sender, SuspendEventArgs e)
        {
            // Events without a task are ignored, and a repeated request for the same id keeps the
            // first entry.
            if (e.Prooread == null)
            {
                return;
            }
            //将被终止的任务添加进list，然后通过校对处理类判断该列表如果有此任务则终止。
            lock (SuspendProofRead)
            {
                if (!SuspendProofRead.ContainsKey(e.Prooread.ProofReadId))
                {
                    SuspendProofRead.Add(e.Prooread.ProofReadId, e.Prooread);
                }
            }
        }

        /// <summary>
        /// 判断校对任务是否已终止
        /// </summary>
        /// <param name="pr"></param>
        /// <returns></returns>
        public bool PassOffProofRead(EvleVo.KMS.Clients.Model.ProofRead pr)
        {
            //终止任务
            bool suspended;
            lock (SuspendProofRead)
            {
                // The lock is held only for the lookup; the slower clean-up below runs outside it.
                suspended = SuspendProofRead.ContainsKey(pr.ProofReadId);
            }
            if (suspended)
            {
                // The worker thread pauses 5 seconds before the task is marked, so each stop takes
                // at least that long.
                Thread.Sleep(5000);
                pr.ProofReadState = ProofReadState.Error;
                pr.OffhandReport = string.Empty;
                // Unlike the restart path in the worker loop, this call passes no report kind.
                BllProofReadReport.DelProofReadReport(pr.ProofReadId);
                BllProofRead.UpdateProofRead(pr);
                lock (SuspendProofRead)
                {
                    // The id is removed only after the state is saved, so a later run of the same
                    // task is not stopped by this old request.
                    SuspendProofRead.Remove(pr.ProofReadId);
                }
                //提示校对已终止
                if (ShowNotify != null)
                {
                    ShowNotify("后台校对", pr.FileName + " 文稿的校对已终止。");
                }
                // True tells the caller the task was stopped and already saved in Error state.
                return true;
            }
            return false;
        }

        //记录线程异常类
        private void ExceptionLogFile(Exception ex)
        {
            // The log lives in the current user's directory. An existing file gets a separator
            // line and the new entry appended; otherwise the file is created with the entry alone.
            string fileName = UserContext.Current.Directory + "\\BackgroundProofRead.log";
            try
            {
                // A null InnerException adds an empty line, since string concatenation treats null
                // as empty.
                string errorMessage = ex.Message + Environment.NewLine + ex.Source + Environment.NewLine + ex.InnerException + Environment.NewLine + "记录时间" + DateTime.Now;
                if (File.Exists(fileName))
                {
                    StreamWriter sw = new StreamWriter(fileName, true, Encoding.UTF8);
                    sw.WriteLine(Environment.NewLine + "------------------------------------");
                    sw.Write(errorMessage);
                    sw.Close();
                }
                else
                {
                    StreamWriter sw = File.CreateText(fileName);
                    sw.Write(errorMessage);
                    sw.Close();
                }

            }
            catch (Exception e)
            {
                // A failure while writing the log goes to EventLogProcess instead of being
                // rethrown here into the worker loop.
                EventLogProcess.Write(e);
            }
        }
    }

    /// <summary>
    /// 任务暂停事件变量
    /// </summary>
    public class SuspendEventArgs : EventArgs
    {
        /// <summary>
        /// The task named in a suspend request. SuspendEventClick ignores the event when this is
        /// null.
        /// </summary>
        public EvleVo.KMS.Clients.Model.ProofRead Prooread{get;set;}
        public SuspendEventArgs(EvleVo.KMS.Clients.Model.ProofRead proofRead):base()
        {
            this.Prooread = proofRead;
        }
    }
}
