/*
 * Reacts to tray icon clicks and to events raised while local data synchronizes with the server,
 * keeping the main form's status button, progress text and trees current. A balloon click is
 * routed by the object stored in notifyIcon.Tag to the invite dialog, the download record dialog,
 * or a full-text view of a bibliography. A single left click starts a one-shot timer, and a double
 * click cancels it so that only the double-click action runs. The sync handlers may be called off
 * the UI thread, so most of them marshal through Invoke before touching controls. Conflicts are
 * resolved by asking the user, and errors are appended to a per-user log file.
 */
namespace EvleVo.KMS.Clients.UI
{
    using System;
    using System.Drawing;
    using System.IO;
    using System.Text;
    using System.Windows.Forms;
    using EvleVo.KMS.Client.ServiceProcess;
    using EvleVo.KMS.Clients.Business;
    using EvleVo.KMS.Clients.Model;
    using EvleVo.KMS.Clients.UI.Controls;
    using Ixririo.EvleVo.Model;
    using Bibliography = EvleVo.KMS.Clients.Model.Bibliography;
    using Folder = Ixririo.EvleVo.Model.Folder;
    using File = System.IO.File;
    using KnowledgeCardFolder = EvleVo.KMS.Clients.Model.KnowledgeCardFolder;
    using KnowledgeCard = EvleVo.KMS.Clients.Model.KnowledgeCard;
    using RSSSource = EvleVo.KMS.Clients.Model.RSSSource;
    using RSSSourceType = EvleVo.KMS.Clients.Model.RSSSourceType;

    public partial class MainForm_New : Form
    {
        /// <summary>
        /// 气泡点击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void notifyIcon_BalloonTipClicked(object sender, EventArgs e)
        {
            // A null Tag means no balloon context was recorded, so the click does nothing.
            if (notifyIcon.Tag != null)
            {
                // The string checks run before the type check, so any Tag whose text starts with
                // "SystemMessage" is treated as a system message, whatever its type.
                if (notifyIcon.Tag.ToString().StartsWith("SystemMessage"))
                {
                    // The invite-feedback suffix sets the flag before the dialog opens, so the
                    // dialog can read it when it shows.
                    if (notifyIcon.Tag.ToString().EndsWith("SystemMessage_InviteFeedback"))
                    {
                        InviteSystemInformation.CurrentInstance.IsOpenInvitePage = true;
                    }
                    // ShowDialog is modal and blocks until the dialog closes; if the dialog is
                    // already open it is only brought forward.
                    if (!InviteSystemInformation.CurrentInstance.Visible)
                    {
                        InviteSystemInformation.CurrentInstance.ShowDialog();
                    }
                    else
                    {
                        InviteSystemInformation.CurrentInstance.Activate();
                    }
                    // Only this branch clears Tag, so a later click on a stale balloon of another
                    // kind repeats its action.
                    notifyIcon.Tag = null;
                }
                else if (notifyIcon.Tag.ToString().EndsWith("\uE666"))
                {
                    // Tags ending with this marker open the shared download record dialog, unless
                    // it is already visible.
                    Activate();
                    var dlg = UpdateAndDownloadRecord.Instance;
                    if (!dlg.Visible)
                    {
                        dlg.ShowDialog();
                    }
                }
                else if (notifyIcon.Tag is Bibliography)
                {
                    // The form is shown and activated before the checks below, so the window comes
                    // up even when the full text cannot be opened.
                    Show();
                    Activate();
                    var bib = notifyIcon.Tag as Bibliography;
                    if (bib == null)
                    {
                        return;
                    }

                    // Each early return also skips the read-flag and attachment updates below, so
                    // a bibliography with no local file stays unread.
                    if (string.IsNullOrEmpty(bib.LocalFulltext))
                    {
                        return;
                    }

                    if (!File.Exists(bib.LocalFulltext))
                    {
                        return;
                    }


                    FileInfo info = new FileInfo(bib.LocalFulltext);
                    // The extension test is case-sensitive: "paper.pdf" opens in the built-in
                    // full-text view, while "paper.PDF" takes the else branch and goes to the
                    // associated program.
                    if (info.Extension == ".pdf")
                    {
                        // The bar item carries the id, path, view type and the bibliography
                        // itself, so the full-text view can find its source record.
                        var scroll = new ScrollBarItem();
                        scroll.BibId = bib.BibliographyId;
                        scroll.FullTextPath = bib.LocalFulltext;
                        scroll.BarType = ViewType.FullTextView;
                        scroll.Text = bib.LocalFulltext;
                        scroll.IsClo = 1;
                        scroll.MyBibliography = bib;
                        EvleVoApplication.Application.OnAddView(ViewType.FullTextView, scroll);
                    }
                    else
                    {
                        // Process.Start hands the path to the shell, and it throws when no program
                        // is registered for the extension; that case becomes a notice to the user.
                        try
                        {
                            System.Diagnostics.Process.Start(bib.LocalFulltext);
                        }
                        catch (Exception)
                        {
                            MessageBox.Show("没有应用程序与此操作的指定文件有关联！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        }
                    }
                    //修改已读
                    bool wasRead = bib.IsRead;
                    // wasRead is taken before the flag is set, so the list refresh below fires
                    // only when the state really changes from unread to read.
                    bib.IsRead = true;
                    BuinessSpace.BLLBibliography.UpdateBibliography(bib);

                    // Only the first matching full-text attachment gets a new access time; any
                    // further matches are left as they are.
                    var attachments = BuinessSpace.BLLAttachment.GetAttachmentsByAddressandType(AttachmentType.FullText, bib.LocalFulltext, bib.BibliographyId);
                    if (attachments != null && attachments.Count > 0 && attachments[0] != null)
                    {
                        attachments[0].LastAccessTime = DateTime.Now;
                        //修改附件表添加writedate，用于ui刷新
                        BuinessSpace.BLLAttachment.Update(attachments[0], bib);
                    }
                    // An already-read bibliography skips the refresh, because its row in the list
                    // would not change.
                    if (!wasRead)
                    {
                        //修改未读为已读，前端题录列表显示相互影响
                        EvleVoApplication.Application.OnRefreshBibliographyChange(new System.Collections.Generic.List<EvleVo.KMS.Clients.Model.Bibliography> { bib }, RefreshBibOperation.Update);
                    }

                }
                else
                {
                    // Tags of any other kind just bring the main window back.
                    Show();
                    Activate();
                }
            }
        }

        /// <summary>
        /// 左键单击托盘图标，延时处理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void notifyIcon_MouseClick(object sender, MouseEventArgs e)
        {
            // Right clicks are ignored here, and only the left button starts the delayed
            // single-click handling.
            if (e.Button == MouseButtons.Left)
            {
                //记录左键点击一次后的鼠标位置
                Point point = Control.MousePosition;
                // The due time is 500 ms and the period is -1, so the callback runs once and
                // receives the click position as its state, unless a double click disposes the
                // timer first.
                notifyIcontimer = new System.Threading.Timer(new System.Threading.TimerCallback(notifyIcontimerTickProcess), point, 500, -1);
                return;
            }
        }

        /// <summary>
        /// 双击显示窗口
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void notifyIcon_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // The double click shares the field with the single-click handler, so disposing the
            // timer here stops the pending single-click callback.
            if (e.Button == MouseButtons.Left)
            {
                if (notifyIcontimer != null)
                {
                    //停止左键点击一次的timer,否则会弹出窗口
                    notifyIcontimer.Dispose();
                    notifyIcontimer = null;
                }
                try
                {
                    // IsIconic returns nonzero for a minimized window, and only then is the window
                    // restored without activation before it is pushed to the foreground.
                    IntPtr state = Handle;
                    IntPtr flag = Win32APIs.IsIconic(state);
                    if (flag != IntPtr.Zero)
                    {
                        Win32APIs.ShowWindow(state, Win32APIs.WindowState.SW_SHOWNOACTIVATE);
                    }
                    Win32APIs.SetForegroundWindow(state);
                }
                catch (Exception)
                { }

                // Show runs even when the native calls above throw, because their exceptions are
                // swallowed.
                Show();
                return;
            }
        }

        /// <summary>
        /// 同步错误日志记录
        /// </summary>
        /// <param name="e"></param>
        private void SynchronizeDaily(SynchronizeErrorEventArgs e)
        {
            //保存错误日志
            string path = Configuration.UserContext.Current.Directory + "\\SynException.log";
            // Each entry holds the direction in brackets, the exception type, message, stack trace
            // and local time, for example "[Download]IOException" followed by those lines.
            try
            {
                string str = "[" + e.Direction + "]" + e.Exception.GetType().Name + Environment.NewLine
                      + e.Exception.Message + Environment.NewLine + e.Exception.StackTrace + Environment.NewLine
                      + "记录时间" + DateTime.Now;
                // An existing log gets a dashed separator line and then the entry appended in
                // UTF-8, while a missing log is created with the entry as its first content.
                if (File.Exists(path))   //如果文件存在则创建 StreamWriter 。
                {
                    StreamWriter sw = new StreamWriter(path, true, Encoding.UTF8);
                    sw.WriteLine(Environment.NewLine + "------------------------------------");
                    sw.Write(str);
                    sw.Close();
                }
                else              //如果文件不存在则创建该文件 
                {
                    //创建一个用于写入的 StreamWriter 
                    StreamWriter sw = File.CreateText(path);
                    //将 文本 附加到 StreamWriter
                    sw.Write(str);
                    //关闭 StreamWriter
                    sw.Close();
                }
            }
            catch (Exception ex)
            {
                // Failures while writing the log go to EventLogProcess, so logging never throws
                // back into the sync error handler.
                EventLogProcess.Write(ex);
            }

        }

        /// <summary>
        /// 同步冲突
        /// </summary>
        /// <param name="e">事件参数</param>
        private void Synchronization_ItemConflicted(ItemConflictedEventArgs e)
        {
            // Only download conflicts are handled here; for other directions e.Process keeps
            // whatever value the caller set.
            if (e.Direction == SynchronizeDirection.Download)
            {
                // A delete conflict means the item is gone locally but the server holds a newer
                // version; answering Yes asks for it to be downloaded again.
                if (e.Operation == OperationType.Delete)
                {
                    //文件夹
                    if (e.ServerItem.GetType() == typeof(Folder))
                    {
                        Folder folder = e.ServerItem as Folder;
                        if (MessageBox.Show(string.Format("文件夹“{0}”在本地已经被删除，但服务器端存在较新版本，您是否要重新下载?", folder.Name),
                            "同步程序", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk) == DialogResult.Yes)
                        {
                            e.Process = ConflictProcessing.DownloadData;
                        }
                    }
                    //题录
                    if (e.ServerItem.GetType() == typeof(Bibliography))
                    {
                        Bibliography bibliography = e.ServerItem as Bibliography;
                        if (MessageBox.Show(string.Format("题录“{0}”在本地已经被删除，但服务器端存在较新版本，您是否要重新下载?", bibliography.Title),
                            "同步程序", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk) == DialogResult.Yes)
                        {
                            e.Process = ConflictProcessing.DownloadData;
                        }
                    }
                    //笔记
                    if (e.ServerItem.GetType() == typeof(Note))
                    {
                        Note note = e.ServerItem as Note;
                        if (MessageBox.Show(string.Format("笔记“{0}”在本地已经被删除，但服务器端存在较新版本，您是否要重新下载?", note.Title),
                            "同步程序", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk) == DialogResult.Yes)
                        {
                            e.Process = ConflictProcessing.DownloadData;
                        }
                    }
                    //附件
                    if (e.ServerItem.GetType() == typeof(Attachment))
                    {
                        Attachment atta = e.ServerItem as Attachment;
                        if (MessageBox.Show(string.Format("附件“{0}”在本地已经被删除，但服务器端存在较新版本，您是否要重新下载?", atta.Title),
                            "同步程序", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk) == DialogResult.Yes)
                        {
                            e.Process = ConflictProcessing.DownloadData;
                        }
                    }
                }

                // An update conflict means the server version is newer than the local one; the
                // four item types are handled the same way as for delete.
                if (e.Operation == OperationType.Update)
                {
                    //文件夹
                    if (e.ServerItem.GetType() == typeof(Folder))
                    {
                        Folder folder = e.ServerItem as Folder;
                        // Answering No leaves e.Process unchanged, so the default conflict
                        // handling decides what happens to this item.
                        if (MessageBox.Show(string.Format("文件夹“{0}”在服务器端存在比本地更新的版本，您是否要重新下载?", folder.Name),
                            "同步程序", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk) == DialogResult.Yes)
                        {
                            e.Process = ConflictProcessing.DownloadData;
                        }
                    }
                    //题录
                    if (e.ServerItem.GetType() == typeof(Bibliography))
                    {
                        Bibliography bibliography = e.ServerItem as Bibliography;
                        if (MessageBox.Show(string.Format("题录“{0}”在服务器端存在比本地更新的版本，您是否要重新下载?", bibliography.Title),
                            "同步程序", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk) == DialogResult.Yes)
                        {
                            e.Process = ConflictProcessing.DownloadData;
                        }
                    }
                    //笔记
                    if (e.ServerItem.GetType() == typeof(Note))
                    {
                        Note note = e.ServerItem as Note;
                        if (MessageBox.Show(string.Format("笔记“{0}”在服务器端存在比本地更新的版本，您是否要重新下载?", note.Title),
                            "同步程序", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk) == DialogResult.Yes)
                        {
                            e.Process = ConflictProcessing.DownloadData;
                        }
                    }
                    //附件
                    if (e.ServerItem.GetType() == typeof(Attachment))
                    {
                        Attachment atta = e.ServerItem as Attachment;
                        if (MessageBox.Show(string.Format("附件“{0}”在服务器端存在比本地更新的版本，您是否要重新下载?", atta.Title),
                            "同步程序", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk) == DialogResult.Yes)
                        {
                            e.Process = ConflictProcessing.DownloadData;
                        }
                    }
                }
            }
        }

        #region 同步消息事件
        /// <summary>
        /// 同步消息事件
        /// </summary>
        /// <param name="e">同步消息事件参数</param>
        /// <remarks>
        /// 1.响应同步项的更新事件，
        /// 注意：在线程中使用itemTree控件要使用invoke方法
        /// </remarks>
        private void Synchronization_ItemSynchronized(ItemSynchronizedEventArgs e)
        {
            // The status button returns to the ready state only when no full-text uploads are
            // pending, so it keeps showing progress while UpLoadFile still has files queued.
            try
            {
                var flag = UpLoadFile.UpLoadFullFileList != null && UpLoadFile.UpLoadFullFileList.Count > 0;
                if (!flag)
                {
                    if (this.Created)
                    {
                        // Off the UI thread the change goes through Invoke, which runs it
                        // synchronously on the thread that owns the form.
                        if (this.InvokeRequired)
                        {
                            MethodInvoker invokerOut = new MethodInvoker(delegate
                            {
                                btnSyncStatus.Image = EvleVo.KMS.Clients.UI.Resources.SyncReady;
                                btnSyncStatus.ToolTipText = "同步已完成";
                            });
                            this.Invoke(invokerOut);
                        }
                        else
                        {
                            btnSyncStatus.Image = EvleVo.KMS.Clients.UI.Resources.SyncReady;
                            btnSyncStatus.ToolTipText = "同步已完成";
                        }
                    }
                    else
                    {
                        if (this.InvokeRequired)
                        {
                            btnSyncStatus.Image = EvleVo.KMS.Clients.UI.Resources.SyncReady;
                            btnSyncStatus.ToolTipText = "同步已完成";
                        }
                        else
                        {
                            btnSyncStatus.Image = EvleVo.KMS.Clients.UI.Resources.SyncReady;
                            btnSyncStatus.ToolTipText = "同步已完成";
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                EventLogProcess.Write(ex);
            }

            // Each synchronized item goes to the tree that shows its exact type, and an item of
            // any other type refreshes no tree.
            if (e.Item != null)
            {
                //刷新Tree
                if (e.Item.GetType() == typeof(Folder))
                {
                    // These tree calls run on the thread that raised the event, since only the
                    // status button update above goes through Invoke.
                    EvleVoApplication.Application.HomeTree.SynchronizeFolder_New((Folder)e.Item);
                }
                if (e.Item.GetType() == typeof(ShareCardFolder))
                {
                    // The group tree may be null, so every shared-folder and group update checks
                    // for it first; the home, card and alert trees are called without a check.
                    if (EvleVoApplication.Application.HomeGroupTree != null)
                    {
                        EvleVoApplication.Application.HomeGroupTree.SynchronizaCardFolder((ShareCardFolder)e.Item);
                    }

                }
                if (e.Item.GetType() == typeof(ShareFileFolder))
                {
                    if (EvleVoApplication.Application.HomeGroupTree != null)
                    {
                        EvleVoApplication.Application.HomeGroupTree.SynchronizaFileFolder((ShareFileFolder)e.Item);
                    }
                }
                if (e.Item.GetType() == typeof(ShareBibFolder))
                {
                    if (EvleVoApplication.Application.HomeGroupTree != null)
                    {
                        EvleVoApplication.Application.HomeGroupTree.SynchronizaBibFolder((ShareBibFolder)e.Item);
                    }
                }
                if (e.Item.GetType() == typeof(GroupInfo))
                {
                    if (EvleVoApplication.Application.HomeGroupTree != null)
                    {
                        EvleVoApplication.Application.HomeGroupTree.SynchronizaGroupInfo((GroupInfo)e.Item);
                    }
                }
                if (e.Item.GetType() == typeof(KnowledgeCardFolder))
                {
                    EvleVoApplication.Application.EvleVoKnowledgeCardTree.SynchronizeFolder((KnowledgeCardFolder)e.Item);
                }
                if (e.Item.GetType() == typeof(KnowledgeCard))
                {
                    EvleVoApplication.Application.EvleVoKnowledgeCardTree.SynchronizeCardFile((KnowledgeCard)e.Item);
                }
                if (e.Item.GetType() == typeof(Alert))
                {
                    EvleVoApplication.Application.HomeLiteratureTakeTree.SynchronizeAlert((Alert)e.Item);
                }
                if (e.Item.GetType() == typeof(AlertGroup))
                {
                    EvleVoApplication.Application.HomeLiteratureTakeTree.SynchronizeAlertGroup((AlertGroup)e.Item);
                }
                if (e.Item.GetType() == typeof(RSSSource))
                {
                    EvleVoApplication.Application.HomeLiteratureTakeTree.SynchronizeSource((RSSSource)e.Item);
                }
                if (e.Item.GetType() == typeof(RSSSourceType))
                {
                    EvleVoApplication.Application.HomeLiteratureTakeTree.SynchronizeSourceType((RSSSourceType)e.Item);
                }
            }
        }
        /// <summary>
        /// 同步消息开始事件
        /// </summary>
        /// <param name="e">同步消息事件参数</param>
        private void Synchronization_ItemSynchronizing(ItemSynchronizingEventArgs e)
        {
            // Upload and download each set their own icon with the same tooltip, so the user can
            // see which direction is running.
            if (e.Direction == SynchronizeDirection.Upload)
            {
                try
                {
                    if (this.Created)
                    {
                        if (this.InvokeRequired)
                        {
                            MethodInvoker invokerIn = new MethodInvoker(delegate
                            {
                                btnSyncStatus.Image = EvleVo.KMS.Clients.UI.Resources.SyncUpload;
                                btnSyncStatus.ToolTipText = "正在进行文献同步…";
                            });
                            // Invoke rethrows an exception from the delegate on this thread, where
                            // the catch below logs it.
                            this.Invoke(invokerIn);
                        }
                        else
                        {
                            btnSyncStatus.Image = EvleVo.KMS.Clients.UI.Resources.SyncUpload;
                            btnSyncStatus.ToolTipText = "正在进行文献同步…";
                        }
                    }
                    else
                    {
                        if (this.InvokeRequired)
                        {
                            btnSyncStatus.Image = EvleVo.KMS.Clients.UI.Resources.SyncUpload;
                            btnSyncStatus.ToolTipText = "正在进行文献同步…";
                        }
                        else
                        {
                            btnSyncStatus.Image = EvleVo.KMS.Clients.UI.Resources.SyncUpload;
                            btnSyncStatus.ToolTipText = "正在进行文献同步…";
                        }

                    }
                }
                catch (Exception ex)
                {
                    EventLogProcess.Write(ex);
                }
            }
            // A separate if instead of else if lets each direction be tested on its own; a
            // direction that is neither changes nothing.
            if (e.Direction == SynchronizeDirection.Download)
            {
                try
                {
                    if (this.Created)
                    {
                        if (this.InvokeRequired)
                        {
                            MethodInvoker invokerIn = new MethodInvoker(delegate
                            {
                                btnSyncStatus.Image = EvleVo.KMS.Clients.UI.Resources.SyncDownload;
                                btnSyncStatus.ToolTipText = "正在进行文献同步…";
                            });
                            this.Invoke(invokerIn);
                        }
                        else
                        {
                            btnSyncStatus.Image = EvleVo.KMS.Clients.UI.Resources.SyncDownload;
                            btnSyncStatus.ToolTipText = "正在进行文献同步…";
                        }

                    }
                    else
                    {
                        if (this.InvokeRequired)
                        {
                            btnSyncStatus.Image = EvleVo.KMS.Clients.UI.Resources.SyncDownload;
                            btnSyncStatus.ToolTipText = "正在进行文献同步…";
                        }
                        else
                        {
                            btnSyncStatus.Image = EvleVo.KMS.Clients.UI.Resources.SyncDownload;
                            btnSyncStatus.ToolTipText = "正在进行文献同步…";
                        }
                    }
                }
                catch (Exception ex)
                {
                    EventLogProcess.Write(ex);
                }
            }
        }

        /// <summary>
        /// 同步文件大小进度
        /// </summary>
        /// <param name="e"></param>
        private void Synchronization_ItemSynchronizingNum(SynchronizingNumEventArgs e)
        {
            // Only download progress is shown; upload progress events are ignored.
            if (e.Direction == SynchronizeDirection.Download)
            {
                try
                {
                    if (this.Created)
                    {
                        if (this.InvokeRequired)
                        {
                            MethodInvoker invokerIn = new MethodInvoker(delegate
                            {
                                // SurplusNum holds ready-made progress text: "45%" is shown as
                                // given, while a bare "%" or any text ending in "100%" clears the
                                // label because the transfer is done or has no figure.
                                if (e.SurplusNum == "%" || e.SurplusNum.EndsWith("100%"))
                                {
                                    SynStatus.Text = string.Empty;
                                }
                                else
                                {
                                    SynStatus.Text = e.SurplusNum;
                                }
                            });
                            // A null SurplusNum makes EndsWith throw inside the delegate, and
                            // Invoke passes that exception on to the catch below.
                            this.Invoke(invokerIn);
                        }
                        else
                        {
                            if (e.SurplusNum == "%" || e.SurplusNum.EndsWith("100%"))
                            {
                                SynStatus.Text = string.Empty;
                            }
                            else
                            {
                                SynStatus.Text = e.SurplusNum;
                            }
                        }
                    }
                    else
                    {
                        if (this.InvokeRequired)
                        {
                            if (e.SurplusNum == "%" || e.SurplusNum.EndsWith("100%"))
                            {
                                SynStatus.Text = string.Empty;
                            }
                            else
                            {
                                SynStatus.Text = e.SurplusNum;
                            }
                        }
                        else
                        {
                            if (e.SurplusNum == "%" || e.SurplusNum.EndsWith("100%"))
                            {
                                SynStatus.Text = string.Empty;
                            }
                            else
                            {
                                SynStatus.Text = e.SurplusNum;
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // A progress display error is logged and never stops the sync.
                    EventLogProcess.Write(ex);
                }
            }
        }

        /// <summary>
        /// 同步消息错误消息
        /// </summary>
        /// <param name="e">同步消息错误事件参数</param>
        private void Synchronization_SynchronizeError(SynchronizeErrorEventArgs e)
        {
            try
            {
                // The error icon replaces the current icon, and the tooltip is left as it was.
                if (this.Created)
                {
                    if (this.InvokeRequired)
                    {
                        MethodInvoker invokerOut = new MethodInvoker(delegate
                        {
                            btnSyncStatus.Image = EvleVo.KMS.Clients.UI.Resources.SyncError;
                        });
                        this.Invoke(invokerOut);
                    }
                    else
                    {
                        btnSyncStatus.Image = EvleVo.KMS.Clients.UI.Resources.SyncError;
                    }
                }
                else
                {
                    if (this.InvokeRequired)
                    {
                        btnSyncStatus.Image = EvleVo.KMS.Clients.UI.Resources.SyncError;
                    }
                    else
                    {
                        btnSyncStatus.Image = EvleVo.KMS.Clients.UI.Resources.SyncError;
                    }
                }
            }
            catch (Exception ex)
            {
                EventLogProcess.Write(ex);
            }

            // The result is set to Ignore here, so of the three checks below only the Ignore
            // branch sets e.Next.
            DialogResult result = DialogResult.Ignore;
            if (result == DialogResult.Abort)
            {
                e.Next = SynchronizeErrorNext.Abort;
            }
            if (result == DialogResult.Retry)
            {
                e.Next = SynchronizeErrorNext.Retry;
            }
            if (result == DialogResult.Ignore)
            {
                // e.Next tells the synchronizer how to go on after this error.
                e.Next = SynchronizeErrorNext.Ignore;
            }
            //同步错误日志记录
            SynchronizeDaily(e);
        }
        #endregion
    }
}
