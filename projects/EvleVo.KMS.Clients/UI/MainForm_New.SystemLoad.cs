/*
 * Startup and menu logic for the main window, split into a partial class. LoadSystem runs once at
 * load: it may launch the external updater, starts background services, wires synchronization
 * events for online users, copies default note templates on the thread pool, then runs the license
 * check and the expiry reminder in that order. StartUpdate, DownloadSP and SPDownloaded form the
 * package update path, which can close the window and hand over to Updating.exe. Tray balloons
 * record which notification was shown in notifyIcon.Tag. The remaining handlers open dialogs or
 * change the selected bibliography or card, save it and raise a refresh event.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using System.Reflection;
using Ixririo.EvleVo.Model;
using Timer = System.Timers.Timer;
using EvleVo.KMS.Clients.Business;
using EvleVo.KMS.Clients.Model;
using EvleVo.KMS.Clients.UI.Controls;
using EvleVo.KMS.Clients.Configuration;
using EvleVo.KMS.Clients.Delegates;
using System.Web;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Net.Sockets;
using Microsoft.Win32;
using System.Security.Policy;
using System.Data.SqlClient;
using HttpListenServiceConfig;
using System.ServiceProcess;
using System.IO;
using System.IO.Compression;
using KnowledgeCard = EvleVo.KMS.Clients.Model.KnowledgeCard;
using SystemMessage = Ixririo.EvleVo.Model.SystemMessage;
using Bibliography = EvleVo.KMS.Clients.Model.Bibliography;
using File = System.IO.File;
using Synchronization = EvleVo.KMS.Clients.Business.Synchronization;
using KnowledgeCardFolder = EvleVo.KMS.Clients.Model.KnowledgeCardFolder;
using Application = System.Windows.Forms.Application;
using License = EvleVo.KMS.Clients.Configuration.License;

namespace EvleVo.KMS.Clients.UI
{
    public partial class MainForm_New : Form
    {

        /// <summary>
        /// Shows the unread count in the node text when NoReadState is above zero, otherwise the
        /// bare label; a null node is ignored. From a worker thread the change is marshalled to the
        /// UI thread, and the method returns straight after so the control is never touched
        /// off-thread.
        /// </summary>
        private void RefreshSystemMessage(TreeNode node)
        {

            if(NoReadState > 0)
            {
                
                if(node != null)
                {
                    if (this.InvokeRequired)
                    {

                        // Invoke blocks until the UI thread has set the text, so the caller does
                        // not return before the node is updated.
                        this.Invoke(new MethodInvoker(delegate
                        {
                            node.Text = string.Format("系统信息({0})", NoReadState);
                        }));
                        return;

                    }
                    node.Text = string.Format("系统信息({0})", NoReadState);
                }
            }
            else
            {
                if (node != null)
                {
                    if (this.InvokeRequired)
                    {

                        this.Invoke(new MethodInvoker(delegate
                        {
                            node.Text = string.Format("系统信息");
                        }));
                        return;

                    }
                    node.Text = string.Format("系统信息");
                }
            }
        }

        /// <summary>
        /// The exact error text from the updater selects an Error balloon with no title; any other
        /// result is treated as success. Both paths set notifyIcon.Tag to "AddinUpdate" so code
        /// reading the tag can tell which balloon was last shown.
        /// </summary>
        private void AddinUpdate_IEAddinUpdateComplete(IEAddinUpdateCompleteEventArgs args)
        {
            if(args.UpdateResult == "插件更新出错")
            {
                notifyIcon.ShowBalloonTip(3000, "", args.UpdateResult, ToolTipIcon.Error);
                notifyIcon.Tag = "AddinUpdate";
                return;
            }
            notifyIcon.ShowBalloonTip(3000, "更新成功", args.UpdateResult, ToolTipIcon.Info);
            notifyIcon.Tag = "AddinUpdate";
        }

        /// <summary>
        /// The failure handler opens a modal dialog, so it must run on the UI thread; calls from
        /// other threads are forwarded there with a blocking Invoke.
        /// </summary>
        private void OnlineDatabaseLoginFailure(object sender, LoginEventArgs e, int loginFailureState)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(delegate
                                            {
                                                LoginFailureProcess(sender, e, loginFailureState);
                                            }));
                return;
            }
            LoginFailureProcess(sender, e, loginFailureState);
        }

        /// <summary>
        /// Only a sender of type Resolvers that supports user approval gets a dialog; any other
        /// sender, including null, is ignored. The dialog is shown modally first and Cancel sets
        /// e.Cancle. After it closes, loginFailureState picks one callback on the dialog: 1
        /// failure, 2 validated, 3 cancelled after login, and any other value calls none.
        /// </summary>
        private void LoginFailureProcess(object sender,LoginEventArgs e,int loginFailureState)
        {
            Resolvers resolver = sender as Resolvers;
            if (resolver!=null&&resolver.IsSupportUserApprove)
            {
                
                    OnlineDatabaseLogin loginDialog = new OnlineDatabaseLogin();
                    loginDialog.LoginEx = e.LoginExProcess;

                    loginDialog.CurrentResolver = sender as Resolvers;
                    if (loginDialog.ShowDialog(this) == DialogResult.Cancel)
                    {
                        e.Cancle = true;
                    }
                    switch (loginFailureState)
                    {
                        case 1:
                            //登录失败
                            loginDialog.onLoginFailure(sender, e);
                            break;
                        case 2:
                            //登录成功
                            loginDialog.onLoginValidate(sender, e);
                            break;
                        case 3:
                            //登录后cancel
                            loginDialog.onLoginValidateError(sender, e);
                            break;
                    }
                
            }
        }
       


        /// <summary>
        /// 进行一些系统加载
        /// </summary>
        private void LoadSystem()
        {
            //自动更新，加载时判断
            if (Configuration.Configuration.GetUpgrade(Productes.EvleVo).UpdateOn == "Application" && Configuration.Configuration.GetUpgrade(Productes.EvleVo).UpdateType == "Autorun")
            {
                // The next due date is the last update plus FrequencyOfUpdate days, compared by
                // date only. Example: last update on the 1st with frequency "7" is due from the
                // 8th, whatever the time of day.
                DateTime lastUpdate = Configuration.Configuration.GetUpgrade(Productes.EvleVo).LastUpdate;
                DateTime nextUpdate = lastUpdate.AddDays(double.Parse(Configuration.Configuration.GetUpgrade(Productes.EvleVo).FrequencyOfUpdate));
                if (nextUpdate.Date <= DateTime.Now.Date)
                {
                    // LastUpdate is stamped before the launch, so the following due date counts
                    // from today.
                    Configuration.Configuration.GetUpgrade(Productes.EvleVo).LastUpdate = DateTime.Now;

                    // The updater runs quietly with "/q" and is not awaited; the rest of startup
                    // continues alongside it.
                    ProcessStartInfo info = new ProcessStartInfo(Path.Combine(Application.StartupPath, "Updating.exe"));
                    info.Arguments = "/q";
                    Process.Start(info);
                }

            }

            
            DelegateRegister();

            BibliographyAutoUpdateProcess.BibliographyAutoProcess();

            #region//自动加载系统标签

            // Tag loading failures are swallowed so they cannot stop startup. Entries are split on
            // ';' with empties dropped, so "a;;b;" gives two tags.
            try
            {
                string systags = SystemTagBLL.SynGetSystemtag();
                if (!string.IsNullOrEmpty(systags))
                {
                    string[] systaglist = systags.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                    SystemTagBLL.AddSystagByTags(systaglist, 0);
                }
            }
            catch (Exception)
            {
            }
            #endregion

            //加载全文搜索
            FullTextSearch.StartSearch();

            // Everything in this branch needs the server. Users in the "Offline Users" role skip
            // it and instead get the sync status controls and the full-text download menu hidden.
            if (!Configuration.UserContext.Current.IsInRole("Offline Users"))
            {
                // The handlers are attached before Synchronization.Start so events raised by the
                // first run reach the form.
                Synchronization.ItemSynchronizing += Synchronization_ItemSynchronizing;
                Synchronization.ItemSynchronized += Synchronization_ItemSynchronized;
                Synchronization.ItemConflicted += Synchronization_ItemConflicted;
                Synchronization.SynchronizeError += Synchronization_SynchronizeError;
                Synchronization.ItemSynchronizingNum += Synchronization_ItemSynchronizingNum;

                //自动同步
                Synchronization.Start();
                //自动续费
                ResolversRenewal.Process();


                //自动上传全文文件
                UpLoadFile.UploadFileStrat();
                // The upload service reuses the synchronization progress handlers, so uploads and
                // synchronization report through the same path.
                UpLoadFile.ItemSynchronizing += Synchronization_ItemSynchronizing;
                UpLoadFile.ItemSynchronized += Synchronization_ItemSynchronized;

                //自动加载 ie plugs更新
                AddinUpdate.IEAddinUpdate();

                //执行下行操作

                if (Setting.IsAutoDownloadFullFile)
                {
                    // The full-text download only starts when the user setting for automatic
                    // download is on.
                    DownLoad.AutoDownLoadFile_New();
                }

                DownLoadStyle.DownLoadStyleStart();

                // Note template synchronization is queued to the thread pool so it does not hold
                // up the rest of the load.
                ThreadPool.QueueUserWorkItem(a =>
                {
                    NoteTemplateSny.Process();
                });

                //自动同步毕业书房
                EvleVo.KMS.Clients.Business.RemedySyn.RemedySyn.StartProcess();

                //定时操作 自动提交到全网检索
                System.Timers.Timer stimer = new System.Timers.Timer();
                // Fires every 60 seconds and repeats because AutoReset is true. Without a
                // SynchronizingObject, a System.Timers.Timer raises Elapsed on a thread-pool
                // thread, so timer_Elapsed cannot touch controls directly.
                stimer.Interval = 60000;
                stimer.AutoReset = true;
                stimer.Elapsed += timer_Elapsed;
                stimer.Start();

                //自动提交异常日志
                EventLogProcess.SendAllExpception();
                IEPlugExceLogProcess.SendAllIEPulgExpception();
            }
            else
            {
                SynStatus.Visible = false;
                btnSyncStatus.Visible = false;
                全文下行同步ToolStripMenuItem.Visible = false;
            }

            // Template copying is file work only, so it runs on the thread pool.
            ThreadPool.QueueUserWorkItem(a =>
            {
                DefaultTemplate();
            });

            #region 系统授权


            // CheckLicense starts with a five-second sleep and is called directly, so the calling
            // thread waits that long before OverDueTip runs.
            CheckLicense();


            #endregion

                OverDueTip();
        }

        /// <summary>
        /// Copies the two bundled note files from the install Data folder into the user's note
        /// folder. A file already present in the user folder is left alone, and a missing source is
        /// skipped. IsNoteLoad is set afterwards, so later starts skip the whole block; if a copy
        /// throws, the flag is not set and the next start tries again.
        /// </summary>
        private void DefaultTemplate()
        {
            if(!Setting.IsNoteLoad)
            {
                string UserNoteData=ConfigurationTools.GetUserNoteData(Configuration.UserContext.Current.UserId);
                string StyleNote = Path.Combine(Configuration.Configuration.InstallPath, "Data\\7e1d9cd2-a4e1-48f3-9e7e-615a29c70fc0.nf");
                string myTask = Path.Combine(Configuration.Configuration.InstallPath, "Data\\9f55ee13-06da-49ac-92a2-0a9b3557f863.nf");

                string styleNotePath = Path.Combine(UserNoteData, "7e1d9cd2-a4e1-48f3-9e7e-615a29c70fc0.nf");
                string taskNotePath = Path.Combine(UserNoteData, "9f55ee13-06da-49ac-92a2-0a9b3557f863.nf");

                if (File.Exists(StyleNote) && !File.Exists(styleNotePath))
                {
                    File.Copy(StyleNote, styleNotePath, true);
                
                }

                if (File.Exists(myTask) && !File.Exists(taskNotePath))
                {
                    File.Copy(myTask, taskNotePath, true);
                
                }

                Setting.IsNoteLoad = true;
            }
        }

        /// <summary>
        /// Returns early for an open license, for an authorized license while online, and for an
        /// authorized single license. Only online sessions can reach activation; an unauthorized
        /// offline session ends with nothing done.
        /// </summary>
        private void CheckLicense()
        {
            Thread.Sleep(5000);

            if (Configuration.License.Type == LicenseType.Open)
                return;

            if (Configuration.License.IsAuthorized && !Configuration.Network.WorkOffline)
                return;

            //远程授权
            if (Configuration.License.IsAuthorized && Configuration.License.Type == LicenseType.Single)
                return;

            if (!Configuration.Network.WorkOffline)
            {
                int maxoffline = Configuration.Popedom.LicenseMaxNumber;
                int offlinenum = Configuration.UserContext.Current.LicenseNumber;
                // Activation needs a positive maximum and at least one free slot. Example: maximum
                // 3 with 3 used gives 0 and returns; maximum 3 with 1 used continues.
                if (maxoffline <= 0 || (maxoffline - offlinenum) <= 0)
                    return;

                // The prompt is offered only to unauthorized paid or organizational users who have
                // a serial number. The tip text receives the maximum as {0} and the used count as
                // {1}, and an empty result means no prompt.
                if (!Configuration.License.IsAuthorized && (Configuration.UserContext.Current.IsInRole("Paid Users") || Configuration.UserContext.Current.IsInRole("Organizational Users")))
                {
                    if (string.IsNullOrEmpty(License.SerialNumber))
                        return;
                    string tips = string.Format(Configuration.Popedom.LicenseTip, maxoffline, offlinenum);
                    if (string.IsNullOrEmpty(tips))
                        return;

                    if (MessageBox.Show(tips, this.Text, MessageBoxButtons.YesNo, MessageBoxIcon.Information) == DialogResult.Yes)
                    {
                        // Retries run with no delay between them. Each attempt increments counter,
                        // and an exception while counter is below 4 loops again, so there are at
                        // most four attempts; the fourth failure shows a message. An attempt that
                        // throws nothing reaches the break whether or not the license became
                        // authorized.
                        int counter = 0;
                        while (true)
                        {
                            try
                            {
                                counter++;
                                //获得注册代码
                                string registerCode = synchronize.GetRegistrationCode(Configuration.UserContext.SessionId, EvleVo.KMS.Clients.Configuration.License.SerialNumber);
                                //注册许可证
                                Configuration.License.Register(registerCode, 0);
                                //如果许可证通过验证
                                if (Configuration.License.IsAuthorized)
                                {

                                    //续签
                                    if (!Configuration.UserContext.Current.IsInRole("Organizational Users"))
                                    {

                                        // Organizational users keep their license type; all other
                                        // users get the license updated and the type set to Free.
                                        Configuration.Popedom.UpdateLicense();

                                        Configuration.License.Type = LicenseType.Free;
                                    }

                                    string organizationname = (Configuration.UserContext.OrganizationName == null || Configuration.UserContext.OrganizationName.Count <= 0) ? string.Empty : Configuration.UserContext.OrganizationName[0];

                                    this.Text = "EvleVo" + GetAssemblyVersion() + (string.IsNullOrEmpty(organizationname) ? string.Empty : "_" + organizationname);


                                    this.Update();
                                    this.Refresh();

                                    // The used-license count is raised locally by one to match the
                                    // slot just taken.
                                    Configuration.UserContext.Current.LicenseNumber = offlinenum + 1;
                                    //成功激活提示
                                    MessageBox.Show("本地软件授权成功，感谢使用 EvleVo 客户端软件。", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                }
                            }
                            catch (InvalidRequestException exception)
                            {
                                // Once retries are used up, an AuthorizedOverrun rejection gets
                                // its own message, and any other rejection type is shown to the
                                // user as the error code.
                                if (counter < 4)
                                    continue;
                                //显示提示信息
                                if (exception.Type == InvalidRequestType.AuthorizedOverrun)
                                    MessageBox.Show("无法完成对本地 EvleVo 客户端软件的授权，由于您的 EvleVo 客户端软件的授权已经超过限制，但是您尚可以使用 EvleVo 客户端软件的基本功能，请访问 EvleVo 网站获取更多信息。", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                else
                                    MessageBox.Show(string.Format("暂时无法完成对本地 EvleVo 客户端软件的授权，服务器返回以下错误代码: {0}，请访问 EvleVo 网站获取或者联系技术支持人员寻求帮助。", exception.Type), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            }
                            catch
                            {
                                // Any other exception is retried the same way, then reported with
                                // a generic message.
                                if (counter < 4)
                                    continue;
                                //显示提示信息
                                MessageBox.Show("暂时无法完成本地 EvleVo 客户端的授权，请稍后再试。", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            }
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 过期提醒服务
        /// </summary>
        private void OverDueTip()
        {
            // Reminds only while the license is authorized and not overdue. A RemmindDay value of
            // "从不" ("never") turns reminders off.
            if (Configuration.License.IsAuthorized && !Configuration.License.Overdue())
            {

                string remminddays = Setting.RemmindDay;
                if (remminddays != "从不")
                {
                    List<int> days = new List<int>();
                    // Integers are pulled from the setting text in order. Example: "30-20" gives
                    // day1 30 and day2 20; a single number leaves day2 at -1.
                    MatchCollection matchs = Regex.Matches(remminddays, @"\d+");
                    foreach (Match match in matchs)
                    {
                        try
                        {
                            days.Add(int.Parse(match.Value));
                        }
                        catch (System.Exception ex)
                        {
                            EventLogProcess.Write(ex);
                        }
                    }

                    if (days.Count > 0)
                    {
                        int day1 = days[0];
                        int day2 = -1;
                        if (days.Count > 1)
                            day2 = days[1];

                        // A reminder is due when PayRemindDay lies in [day2, day1] inclusive, or
                        // is 0. Example: with "30-20", 25 qualifies and 15 does not; with just
                        // "30", any value from -1 to 30 qualifies.
                        if ((Configuration.UserContext.Current.PayRemindDay <= day1 && Configuration.UserContext.Current.PayRemindDay >= day2) || Configuration.UserContext.Current.PayRemindDay == 0)
                        {
                            // The first RemindLicense entry whose Values text equals day1 supplies
                            // the message, with PayRemindDay as {0}; only that one is shown.
                            foreach (NFLicense remind in Configuration.Popedom.RemindLicense)
                            {
                                if (remind.Values == day1.ToString())
                                {
                                    string tips = string.Format(remind.Description, Configuration.UserContext.Current.PayRemindDay);
                                    if (string.IsNullOrEmpty(tips))
                                        return;

                                    MessageBox.Show(tips, "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                    return;
                                }
                            }
                        }
                    }

                    else
                    {
                        // With no numbers in the setting, entries are tried from last to first,
                        // each covering a ten-day window ending at its own value. Example: Values
                        // "30" covers 20 to 30. The first match shows its message and stops, and a
                        // non-numeric Values ends the loop.
                        NFLicense[] licenses = Configuration.Popedom.RemindLicense;
                        int beforeDay = -1;
                        for (int i = licenses.Length - 1; i > -1; i--)
                        {
                            NFLicense license = licenses[i];
                            try
                            {
                                int day = int.Parse(license.Values);
                                beforeDay = day - 10;
                                    if ( (Configuration.UserContext.Current.PayRemindDay <= day && Configuration.UserContext.Current.PayRemindDay >= beforeDay) || Configuration.UserContext.Current.PayRemindDay == 0)
                                {
                                    string tips = string.Format(license.Description, Configuration.UserContext.Current.PayRemindDay);
                                    if (string.IsNullOrEmpty(tips))
                                        break;
                                    MessageBox.Show(tips, "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                    break;
                                }
                            }
                            catch
                            {
                                break;
                            }
                        }
                    }
                }
            }
        }

        private string GetAssemblyVersion()
        {
            string version = EvleVo.KMS.Clients.Configuration.Application.Version;
            if (!string.IsNullOrEmpty(version)&&version.Contains("."))
            {
                string[] versions = version.Split(new char[] { '.' });
                version = string.Format("{0}.{1}", versions[0], versions[1]);
            }
            return version;
        }

        private void SetAssembleVersion()
        {
        }

        /// <summary>
        /// An empty list does nothing; otherwise the same invitation balloon is always shown. The
        /// loop stops at the first InviteFeedback message, and the flag then picks which of two
        /// tags goes into notifyIcon.Tag.
        /// </summary>
        private void SystemMessageUpdate(List<SystemMessage> messagesList)
        {
            if (messagesList.Count > 0)
            {
                bool sysMessage = true;
                foreach (var allMessage in messagesList)
                {
                    if (allMessage.MessageType == MessageType.InviteFeedback)
                    {
                        sysMessage = false;
                        break;

                    }
                }
                notifyIcon.ShowBalloonTip(3000, "系统消息", "你有新的邀请信息,点击查看", ToolTipIcon.Info);
                if (sysMessage)
                {
                    notifyIcon.Tag = "SystemMessage_InviteFeedback";
                }
                else
                {
                    notifyIcon.Tag = "SystemMessage_Invite";
                }
            }
        }

        /// <summary>
        /// Takes the object-typed state that a TimerCallback delivers and forwards it to the UI
        /// thread. There, ShowNotifyContextMenuInvoke opens the tray menu at that point.
        /// </summary>
        private void notifyIcontimerTickProcess(object obj)
        {
            this.Invoke(new System.Threading.TimerCallback(ShowNotifyContextMenuInvoke), new object[] { obj });
        }

        private void ShowNotifyContextMenuInvoke(object obj)
        {
            // The state must be a boxed Point; anything else makes the cast throw.
            Point location = (Point)obj;
            notifyIcon.ContextMenuStrip.Show(location);
        }

        /// <summary>
        /// Returns true when a refresh is needed: either card is null, or any of the name, tags,
        /// reserved flag, remarks or deleted state differ. It returns false only when all five
        /// match.
        /// </summary>
        private bool IsRefurbish(KnowledgeCard oldCard, KnowledgeCard newCard)
        {
            if (oldCard == null || newCard == null)
                return true;
            if (oldCard.CardName == newCard.CardName &&
                oldCard.Tags == newCard.Tags &&
                oldCard.ReservedFieldInt == newCard.ReservedFieldInt &&
                oldCard.Remarks == newCard.Remarks &&
                oldCard.IsDeleted == newCard.IsDeleted)
                return false;
            return true;
        }

        private void StartUpdate()
        {
            logger.Info("=========================StartUpdate============================");
            EvleVo.KMS.Clients.Updating.Service server = new EvleVo.KMS.Clients.Updating.Service();
            string url = server.GetDownloadURL();
            logger.Info("Download URL:" + url);
            // When the reply splits into two or more parts, part 0 goes into the DownloadUrl
            // format together with the product name, and part 1 becomes the tip with
            // "#CurrentVersion#" replaced. Otherwise the raw reply is used as the URL and the tip
            // stays empty.
            string[] infos = url.Split(new string[] { "\uE666\uE666" }, StringSplitOptions.RemoveEmptyEntries);
            string updateTip = string.Empty;
            if (infos.Length > 1)
            {
                
                updateTip = infos[1].Replace("#CurrentVersion#", Configuration.Application.Version);
                url = string.Format(EvleVo.KMS.Clients.Updating.Configuration.DownloadUrl, infos[0], "EvleVo");
            }
            // Only URLs pointing into the EvleVo package folder count as an update; anything
            // else, including an empty reply, ends here without prompting.
            if (!string.IsNullOrEmpty(url) &&url.Contains("\\EvleVo\\Package"))
            {
                // A case-insensitive match with Setting.Reminded means the user asked not to be
                // reminded of this exact package; a different URL prompts again.
                if (url.ToLower() == Setting.Reminded.ToLower())
                    return;
                DialogResult updateAndTips = DialogResult.No;
                // The tip dialog is shown through Invoke so StartUpdate can be called off the UI
                // thread. Invoke blocks, so updateAndTips is set before it is read below.
                this.Invoke(new MethodInvoker(delegate
                {
                    updateAndTips = new UpdateTip(updateTip).ShowDialog();
                    
                }));
               
                if (updateAndTips == DialogResult.Yes)
                {
                    // SPDownloaded is passed as the callback that runs when the package download
                    // finishes.
                    server.DownloadSP(url, SPDownloaded);
                }
                else
                {
                    // Answering No stores the URL so this package is not offered again. Answering
                    // Yes clears the stored value so the next start reminds again.
                    if (MessageBox.Show("下次启动后是否进行再次提醒？\r\n该选择只是针对于目前新版本。", "EvleVo", MessageBoxButtons.YesNo, MessageBoxIcon.Information) == DialogResult.No)
                    {
                        Setting.Reminded = url;
                    }
                    else
                    {
                        Setting.Reminded = string.Empty;
                    }
                }
            }
        }
      
        /// <summary>
        /// Runs on the UI thread. On Yes it registers a FormClosed handler that starts Updating.exe
        /// with "setup" if the file exists, sets _Exists, then closes the form. The handler is
        /// added before Close so it runs during that close.
        /// </summary>
        private void SPDownloaded(string message)
        {

            this.Invoke(new MethodInvoker(delegate
            {

                DialogResult dr = MessageBox.Show("安装包下载完成,是否立即更新?\r\n更新需要关闭EvleVo,请保存相关工作。", "更新下载完成", MessageBoxButtons.YesNo, MessageBoxIcon.Information);
                if (dr == DialogResult.Yes)
                {

                    this.FormClosed += new FormClosedEventHandler(delegate
                                                                        {

                                                                            bool exists = File.Exists(Application.StartupPath + "\\Updating.exe");
                                                                            if (exists)
                                                                            {
                                                                                Process.Start(Path.Combine(Application.StartupPath, "Updating.exe"), "setup");
                                                                            }
                                                                        });
                    _Exists = true;
                    this.Close();
                }


            }));
        }

        private void 导入题录ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ImportBibliography importBib = new ImportBibliography();
            importBib.ShowDialog();
        }

        /// <summary>
        /// Does nothing unless the selected node is a Folder. The new bibliography gets a fresh
        /// Guid, the folder's Shared flag, the last used type and version 1 before the insert
        /// dialog opens.
        /// </summary>
        private void 新建题录ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            object select = EvleVoApplication.Application.SelectedCurrentNode;
            if (select == null)
                return;

            if (select != null && select is Folder)
            {
                Folder folder = select as Folder;
                if (folder == null)
                    return;

                Bibliography biblio = new Bibliography(System.Guid.NewGuid());
                biblio.Shared = folder.Shared;
                biblio.DateCreated = DateTime.Now;
                biblio.Type = Setting.LastInsertBibliographyType;
                biblio.Version = 1;
                BibliographyOperation bibeditUI = BibliographyOperation.GetInsertUI(biblio,folder);
                bibeditUI.ShowDialog();
            }

        }

        private void 关于ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            AboutBox box = new AboutBox();
            box.ShowDialog();
        }

        private void 使用向导ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowHelpText shtUI = new ShowHelpText();
            shtUI.ShowDialog();
        }

        private void 修改密码ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Process.Start("http://passport.product.example/ChangePassword.aspx");
        }

        /// <summary>
        /// If no browser can be started, the signup link is put on the clipboard and the user is
        /// told to paste it into a browser.
        /// </summary>
        private void 用户注册ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                Process.Start("http://passport.product.example/signup.aspx");
            }
            catch
            {
                Clipboard.SetText("http://passport.product.example/signup.aspx");
                MessageBox.Show("抱歉,可能由于您本地没有安装浏览器或者相关注册信息缺失,EvleVo 程序已将链接地址存入系统粘贴板,您可以打开现有的浏览器程序在在地址栏中 Ctrl + V 后访问。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }

        }

        private void 软件注册ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            RegisterSoftware registerUI = new RegisterSoftware();
            registerUI.ShowDialog();
        }

        private void 产品首页ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Process.Start("http://www.product.example/");
        }

        private void 附件管理ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            AttachmentManager attUI = new AttachmentManager();
            attUI.ShowDialog();
        }

        /// <summary>
        /// Any failure to open help is reported as a missing help file.
        /// </summary>
        public void 在线帮助ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                Help.ShowHelp(this, Helper.HelpNamespace);
            }
            catch (Exception)
            {
                MessageBox.Show("抱歉,系统找不到帮助文件,建议您重新安装EvleVo程序或者联系技术支持。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        private void 在线数据库管理ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            OnlineDatabaseManager onlineDatabaseManagerUI = new OnlineDatabaseManager();
            onlineDatabaseManagerUI.ShowDialog();
        }

        private void properNounManagerItem_Click(object sender, EventArgs e)
        {
            ProperNounManager properNounManagerUI = new ProperNounManager();
            properNounManagerUI.ShowDialog(this);
        }

        private void 字典管理ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Both handles are manual-reset and are handed only to the worker thread and
            // OperationTip.ShowWait. The worker waits on loadWait, shows the dialog on the UI
            // thread, then sets wh when the dialog closes.
            EventWaitHandle loadWait = new EventWaitHandle(false, EventResetMode.ManualReset);
            EventWaitHandle wh = new EventWaitHandle(false, EventResetMode.ManualReset);
            new Thread(delegate(object obj)
            {
                loadWait.WaitOne();
                EventWaitHandle owh = obj as EventWaitHandle;
                try
                {
                    // Mono's X11 windows serve one UI thread only, so the dialog is shown on the window's thread (over the wait tip).
                    Invoke((MethodInvoker)delegate
                    {
                        JournalNameManager jm = new JournalNameManager();
                        jm.ShowDialog(this);
                    });
                }
                catch
                {

                }
                // Dialog exceptions are swallowed above so this Set always runs.
                owh.Set();

            })
            {
                // A background thread does not keep the process alive after the window exits.
                IsBackground = true
            }.Start(wh);


            new OperationTip().ShowWait(wh, loadWait,EvleVoApplication.Application.EvleVoMainForm);

        }

        private void 重复题录处理ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DuplicateBibliography dB = new DuplicateBibliography();
            dB.ShowDialog();
        }

        private void 引文样式管理器ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            StyleManager styleM = new StyleManager();
            styleM.ShowDialog();
        }

        //取消星星
        private void 取消价值度标定ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Clears the rating on the first selected bibliography, saves it, and raises an Update
            // refresh for just that item.
            Bibliography selectbib = EvleVoApplication.Application.SelectedBibliographies[0];
            selectbib.Star = 0;
            BuinessSpace.BLLBibliography.UpdateBibliography(selectbib);
            EvleVoApplication.Application.OnRefreshBibliographyChange(new List<Bibliography> { selectbib }, RefreshBibOperation.Update);

        }

        #region 标星
        /// <summary>
        /// The star items are numbered down from the top: item 6 sets 5 stars, item 5 sets 4, and
        /// so on to item 2, which sets 1. Each one saves the record and refreshes that one
        /// bibliography.
        /// </summary>
        private void toolStripMenuItem6_Click(object sender, EventArgs e)
        {
            Bibliography selectbib = EvleVoApplication.Application.SelectedBibliographies[0];
            selectbib.Star = 5;
            BuinessSpace.BLLBibliography.UpdateBibliography(selectbib);
            List<Bibliography> list = new List<Bibliography>();
            list.Add(selectbib);
            EvleVoApplication.Application.OnRefreshBibliographyChange(list, RefreshBibOperation.Update);
        }

        private void toolStripMenuItem5_Click(object sender, EventArgs e)
        {
            Bibliography selectbib = EvleVoApplication.Application.SelectedBibliographies[0];
            selectbib.Star = 4;
            BuinessSpace.BLLBibliography.UpdateBibliography(selectbib);
            EvleVoApplication.Application.OnRefreshBibliographyChange(new List<Bibliography> { selectbib }, RefreshBibOperation.Update);
        }

        private void toolStripMenuItem4_Click(object sender, EventArgs e)
        {
            Bibliography selectbib = EvleVoApplication.Application.SelectedBibliographies[0];
            selectbib.Star = 3;
            BuinessSpace.BLLBibliography.UpdateBibliography(selectbib);

            EvleVoApplication.Application.OnRefreshBibliographyChange(new List<Bibliography> { selectbib }, RefreshBibOperation.Update);
        }

        private void toolStripMenuItem3_Click(object sender, EventArgs e)
        {
            Bibliography selectbib = EvleVoApplication.Application.SelectedBibliographies[0];
            selectbib.Star = 2;
            BuinessSpace.BLLBibliography.UpdateBibliography(selectbib);

            EvleVoApplication.Application.OnRefreshBibliographyChange(new List<Bibliography> { selectbib }, RefreshBibOperation.Update);
        }

        private void toolStripMenuItem2_Click(object sender, EventArgs e)
        {
            Bibliography selectbib = EvleVoApplication.Application.SelectedBibliographies[0];
            selectbib.Star = 1;
            BuinessSpace.BLLBibliography.UpdateBibliography(selectbib);

            EvleVoApplication.Application.OnRefreshBibliographyChange(new List<Bibliography> { selectbib }, RefreshBibOperation.Update);
        }

        #endregion

        /// <summary>
        /// 设置阅读状态
        /// </summary>
        private void 标为已读未读ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // On the document or teamwork tabs, toggles IsRead on the first selected bibliography;
            // a null or empty selection returns. On the knowledge card tab, the read mark is kept
            // in ReservedFieldInt.
            TreeTab tree = EvleVoApplication.Application.CurrentTreeTab;
            switch (tree)
            {
                case TreeTab.DocumentManagement:
                case TreeTab.Teamwork:
                    if (EvleVoApplication.Application.SelectedBibliographies == null ||
                        EvleVoApplication.Application.SelectedBibliographies.Count == 0)
                        return;

                    Bibliography selectbib = EvleVoApplication.Application.SelectedBibliographies[0];
                    List<Bibliography> bibList = new List<Bibliography>();
                    if (!selectbib.IsRead)
                    {
                        selectbib.IsRead = true;
                    }
                    else
                    {
                        selectbib.IsRead = false;
                    }
                    BuinessSpace.BLLBibliography.UpdateBibliography(selectbib);
                    bibList.Add(selectbib);
                    EvleVoApplication.Application.OnRefreshBibliographyChange(bibList, RefreshBibOperation.Update);
                    break;
                case TreeTab.KnowledgeCard:
                    if (EvleVoApplication.Application.SelectedCardNode is KnowledgeCard)
                    {
                        KnowledgeCard selectKnow = (KnowledgeCard)EvleVoApplication.Application.SelectedCardNode;

                        // Only 0 and 1 are swapped; any other value is saved unchanged.
                        if (selectKnow.ReservedFieldInt == 0)
                        {
                            selectKnow.ReservedFieldInt = 1;
                        }
                        else if (selectKnow.ReservedFieldInt == 1)
                        {
                            selectKnow.ReservedFieldInt = 0;
                        }

                        BuinessSpace.BLLKnowledgeCard.UpdateKnowledgeCard(selectKnow);

                        List<KnowledgeCardFolder> updateFolderList = new List<KnowledgeCardFolder>();
                        // When the card's folder cannot be found, an empty folder object is
                        // refreshed instead. The folder reload is queued to the thread pool, so it
                        // runs after this handler returns.
                        KnowledgeCardFolder knowledgeCardFolder = BuinessSpace.BLLKnowledgeCardFolder.GetKnowledgeCardFolderModel(selectKnow.FolderId);
                        if (knowledgeCardFolder == null)
                            knowledgeCardFolder = new KnowledgeCardFolder();
                        updateFolderList.Add(knowledgeCardFolder);
                        ThreadPool.QueueUserWorkItem(a =>
                        {
                            EvleVoApplication.Application.OnLoadKnowledgeCardFolder(updateFolderList, RefreshBibOperation.Update, null);
                        });
                    }
                    break;
            }

        }





    }
}
