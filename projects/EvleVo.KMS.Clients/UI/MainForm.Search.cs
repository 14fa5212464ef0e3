/*
 * Handles the main window's synchronization callbacks, its startup sequence, navigation tree
 * selection and keyword search over bibliographies. The sync handlers push status icon changes
 * onto the UI thread through Invoke, write failures to a log file in the user directory, and ask
 * the user whether to re-download items that changed on the server. MainForm_Load queues
 * background work, loads the tree, and keeps an unread system-message count on one tree node
 * through data-change callbacks that share the NoReadState field and a captured node. Search reads
 * scope, types and fields from Setting, stores its hits in the bibliographies field for a later
 * refine search, and records each successful search through SaveSearchCondition.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Web;

using EvleVo.KMS.Clients.Model;
using EvleVo.KMS.Clients.Business;
using EvleVo.KMS.Clients.UI.Controls;

using EvleVo.KMS.Clients.UI;
using Ixririo.EvleVo.Model;
using System.Xml;

namespace EvleVo.KMS.Clients.UI
{
    [Serializable]
    public partial class MainForm : Form
    {
        /// <summary>
        /// Holds the last result set shown in the list. Search overwrites it, and
        /// picboxSearchResult_Click passes it back to SearchResult so a refine search narrows these
        /// hits. It stays null until the first search assigns it.
        /// </summary>
        List<Bibliography> bibliographies = null;

        #region 同步事件

        /// <summary>
        /// Sync error callback. It sets the status icon to the error image, decides how the
        /// synchronizer should continue through e.Next, and then appends the error to the log file.
        /// </summary>
        void Synchronization_SynchronizeError(SynchronizeErrorEventArgs e)
        {
            try
            {
                // Invoke runs the image change on the UI thread. If it throws, the exception goes
                // to the event log instead of escaping, so e.Next is still set and the error log
                // is still written.
                this.Invoke((MethodInvoker)(() =>
                {
                    this.btnSyncStatus.Image = Resources.SyncError;
                }));
            }
            catch (Exception ex)
            {
                EventLogProcess.Write(ex);
            }
            // res begins as Ignore and nothing changes it before the checks below, so e.Next
            // always ends as SynchronizeErrorNext.Ignore.
            DialogResult res = DialogResult.Ignore;
            //停止
            if (res == DialogResult.Abort)
                e.Next = SynchronizeErrorNext.Abort;
            //重试
            if (res == DialogResult.Retry)
                e.Next = SynchronizeErrorNext.Retry;
            //忽略
            if (res == DialogResult.Ignore)
                e.Next = SynchronizeErrorNext.Ignore;


            // The error is written to the log after e.Next has been chosen, so a logging failure
            // cannot change how the synchronizer continues.
            SynchronizeDaily(e);

        }

        //记录同步过程出现的异常信息
        private void SynchronizeDaily(SynchronizeErrorEventArgs e)
        {
            // Builds the log path by joining the current user's directory with a backslash and a
            // fixed file name.
            string direction = Configuration.UserContext.Current.Directory + "\\SynException.log";
            try
            {
                // Entry layout: the direction in brackets followed directly by the exception type
                // name, then the message, then the stack trace, each on its own line, then a time
                // label with DateTime.Now appended.
                string str = "[" + e.Direction + "]" +
                                e.Exception.GetType().Name +
                                Environment.NewLine
                                + e.Exception.Message + Environment.NewLine + e.Exception.StackTrace + Environment.NewLine +
                    "记录时间"
                                + DateTime.Now;
                // An existing file is opened for append with UTF-8 and gets a newline plus a
                // dashed separator before the new entry. A missing file is created by
                // File.CreateText and receives the entry with no separator.
                if (File.Exists(direction))
                {
                    StreamWriter sw = new StreamWriter(direction, true, Encoding.UTF8);
                    sw.WriteLine(Environment.NewLine + "------------------------------------");
                    sw.Write(str);
                    sw.Close();
                }
                else
                {
                    StreamWriter sw = File.CreateText(direction);
                    sw.Write(str);
                    sw.Close();
                }
            }
            catch (Exception ex)
            {
                // Any I/O failure, such as an unwritable directory, goes to the event log and is
                // not rethrown.
                EventLogProcess.Write(ex);
            }
        }

        /// <summary>
        /// Resolves conflicts for downloads only, so upload conflicts leave e.Process unchanged.
        /// Delete covers an item removed locally while the server holds a newer copy. NewAdd covers
        /// an item whose server copy is newer. Each branch asks a Yes/No question naming the item.
        /// Yes sets e.Process to Download, and No leaves it as it arrived.
        /// </summary>
        void Synchronization_ItemConflicted(ItemConflictedEventArgs e)
        {
            if (e.Direction == SynchronizeDirection.Download)
            {
                if (e.Operation == OperationType.Delete)
                {
                    // GetType() == typeof(...) matches only the exact runtime type, so a subclass
                    // of Folder, Bibliography, Note or Attachment matches none of these branches
                    // and gets no prompt.
                    if (e.ServerItem.GetType() == typeof(Folder))
                    {
                        Folder folder = e.ServerItem as Folder;
                        if (MessageBox.Show(string.Format("文件夹“{0}”在本地已经被删除，但服务器端存在较新版本，您是否要重新下载?", folder.Name), "同步程序", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk) == DialogResult.Yes)
                        {
                            e.Process = ConflictProcessing.Download;
                        }
                    }
                    if (e.ServerItem.GetType() == typeof(Bibliography))
                    {
                        Bibliography bibliography = e.ServerItem as Bibliography;
                        if (MessageBox.Show(string.Format("题录“{0}”在本地已经被删除，但服务器端存在较新版本，您是否要重新下载?", bibliography.Title), "同步程序", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk) == DialogResult.Yes)
                        {
                            e.Process = ConflictProcessing.Download;
                        }
                    }
                    if (e.ServerItem.GetType() == typeof(Note))
                    {
                        Note note = e.ServerItem as Note;
                        if (MessageBox.Show(string.Format("笔记“{0}”在本地已经被删除，但服务器端存在较新版本，您是否要重新下载?", note.Title), "同步程序",
                         MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk) == DialogResult.Yes)
                        {
                            e.Process = ConflictProcessing.Download;
                        }
                    }
                    if (e.ServerItem.GetType() == typeof(Attachment))
                    {
                        Attachment attachment = e.ServerItem as Attachment;
                        if (MessageBox.Show(string.Format("附件“{0}”在本地已经被删除，但服务器端存在较新版本，您是否要重新下载?", attachment.Title), "同步程序", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk) == DialogResult.Yes)
                        {
                            e.Process = ConflictProcessing.Download;
                        }
                    }
                }
                // The NewAdd branch repeats the same four exact-type checks with a different
                // message. Each item type is named by its Name or Title property.
                if (e.Operation == OperationType.NewAdd)
                {
                    if (e.ServerItem.GetType() == typeof(Folder))
                    {
                        Folder folder = e.ServerItem as Folder;
                        if (MessageBox.Show(string.Format("文件夹“{0}”在服务器端存在比本地更新的版本，您是否要重新下载?", folder.Name), "同步程序",
                            MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk) == DialogResult.Yes)
                        {
                            e.Process = ConflictProcessing.Download;
                        }
                    }
                    if (e.ServerItem.GetType() == typeof(Bibliography))
                    {
                        Bibliography bibliography = e.ServerItem as Bibliography;
                        if (MessageBox.Show(string.Format("题录“{0}”在服务器端存在比本地更新的版本，您是否要重新下载?", bibliography.Title), "同步程序",
                            MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk) == DialogResult.Yes)
                        {
                            e.Process = ConflictProcessing.Download;
                        }
                    }
                    if (e.ServerItem.GetType() == typeof(Note))
                    {
                        Note note = e.ServerItem as Note;
                        if (MessageBox.Show(string.Format("笔记“{0}”在服务器端存在比本地更新的版本，您是否要重新下载?", note.Title), "同步程序",
                            MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk) == DialogResult.Yes)
                        {
                            e.Process = ConflictProcessing.Download;
                        }
                    }
                    if (e.ServerItem.GetType() == typeof(Attachment))
                    {
                        Attachment attachment = e.ServerItem as Attachment;
                        if (MessageBox.Show(string.Format("附件“{0}”在服务器端存在比本地更新的版本，您是否要重新下载?", attachment.Title), "同步程序",
                                MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk) == DialogResult.Yes)
                        {
                            e.Process = ConflictProcessing.Download;
                        }
                    }
                }
            }

        }

        /// <summary>
        /// Runs after each item syncs. It puts the ready icon back, then refreshes the matching
        /// tree node for a Folder or ShareFolder. Other item types, and a null Item, change only
        /// the icon.
        /// </summary>
        void Synchronization_ItemSynchronized(ItemSynchronizedEventArgs e)
        {
            try
            {
                this.Invoke((MethodInvoker)(() =>
                {
                    this.btnSyncStatus.Image = Resources.SyncReady;
                }));
            }
            catch (Exception ex)
            {
                EventLogProcess.Write(ex);
            }
            if (e.Item != null)
            {
                // These are exact-type checks, so the second branch alone handles a ShareFolder
                // even if that type derives from Folder.
                if (e.Item.GetType() == typeof(Folder))
                {
                    EvleVoTree.SynchronizeFolder((Folder)e.Item);
                }
                if (e.Item.GetType() == typeof(ShareFolder))
                {
                    EvleVoTree.SynchronizaShareFolder((ShareFolder)e.Item);
                }
            }
        }

        /// <summary>
        /// Shows the upload or download icon while an item transfers. Any other direction leaves
        /// the icon as it was.
        /// </summary>
        void Synchronization_ItemSynchronizing(ItemSynchronizingEventArgs e)
        {
            if (e.Direction == SynchronizeDirection.Upload)
            {
                try
                {
                    this.Invoke((MethodInvoker)(() =>
                    {
                        this.btnSyncStatus.Image = Resources.SyncUpload;
                    }));
                }
                catch (Exception ex)
                {
                    EventLogProcess.Write(ex);
                }
            }
            if (e.Direction == SynchronizeDirection.Download)
            {
                try
                {
                    this.Invoke((MethodInvoker)(() =>
                    {
                        this.btnSyncStatus.Image = Resources.SyncDownload;
                    }));
                }
                catch (Exception ex)
                {
                    EventLogProcess.Write(ex);
                }
            }
        }
        #endregion
        /// <summary>
        /// 获取应用程序版本
        /// </summary>
        /// <returns></returns>
        private string GetAssemblyVersion()
        {
            string version = Configuration.Version;
            if (!string.IsNullOrEmpty(version) && version.Contains("."))
            {
                string[] version_arr = version.Split('.');
                version = string.Format("{0}.{1}", version_arr[0], version_arr[1]);
            }
            return version;
        }

        /// <summary>
        /// Startup sequence. The order matters: background loading is queued first, the tree is
        /// loaded and the loading screen closed, handlers are wired, optional dialogs and update
        /// checks run, and then the unread-message label is set up.
        /// </summary>
        private void MainForm_Load(object sender, EventArgs e)
        {
            // Stores the window handle as a 32-bit integer in shared data.
            ShareDataRW.MainWindowsHandle = this.Handle.ToInt32();

            // The version is appended directly after the prefix with no separator, for example a
            // version of "3.2" gives the prefix followed by "3.2".
            this.Text = "EvleVo" + GetAssemblyVersion();

            Loading.SendMessage("正在加载系统服务...");
            // LoadSystem runs on a thread-pool thread. Load does not wait for it, so the messages
            // below and Loading.Complete run while it may still be working.
            ThreadPool.QueueUserWorkItem((a) =>
            {
                LoadSystem();
            });

            this.BibliographyList.ResetHeader(false);

            // The AfterSelect handler is attached only after this tree load, so node selections
            // made during Load_Tree do not reach Navigate_AfterSelect.
            EvleVoTree.Load_Tree(TreeStatus.All);
            Loading.SendMessage("系统服务加载完成");
            Status.Text = "就绪";
            Loading.Complete();
            nd();

            //加载事件
            EvleVoTree.Navigate.AfterSelect += new TreeViewEventHandler(Navigate_AfterSelect);

            //首次运行软件运行帮助信息
            if (!Setting.IsShowHelp)
            {
                // ShowDialog is modal and blocks the rest of Load, including the update check and
                // the unread-count setup, until the help window closes.
                ShowHelpText showHelpText = new ShowHelpText();
                showHelpText.ShowDialog();
            }

            //自动执行检更新
            if (EvleVo.KMS.Clients.Updating.Configuration.AutoUpdate)
            {
                // The update check runs on the thread pool so it does not delay the form.
                ThreadPool.QueueUserWorkItem((a) =>
                {
                    StartUpdate();
                });
            }

            BuinessSpace.BLLInviteProcess.GetInviteInfosByReadState(false);

            // Seeds NoReadState, which the callbacks below and Navigate_AfterSelect keep
            // adjusting.
            NoReadState = EvleVo.KMS.Clients.Business.SystemMessage.GetUnReadCount();

            // Find with searchAllChildren true searches every level of the tree. Only the first
            // node with this name is used, and note stays null if there is none, which skips every
            // label update.
            var m = this.EvleVoTree.Navigate.Nodes.Find("NodeShareSystemInformation", true);

            System.Windows.Forms.TreeNode note = null;
            if (m != null && m.Length > 0)
            {
                note = m[0];
            }

            // The count is shown only when it is positive. Otherwise the node keeps the text it
            // was loaded with.
            if (NoReadState > 0 && note != null) {
                note.Text = string.Format("系统信息({0})", NoReadState);
            }

            // Each added system message raises the count and relabels the captured node, for
            // example 2 unread plus one new message gives the label with (3).
            DataChangeEvent<Ixririo.EvleVo.Model.SystemMessage>.RegisterAddEvent((systemMessage) => {
                NoReadState++;
                if (NoReadState > 0 && note != null) {
                    note.Text = string.Format("系统信息({0})", NoReadState);
                }
                else if (note != null) {
                    note.Text = string.Format("系统信息");
                }
            });
            // Only a change from unread to read lowers the count, and never below zero. When the
            // count reaches zero the label drops the number, for example (1) becomes the plain
            // label. Updates in other directions are ignored.
            DataChangeEvent<Ixririo.EvleVo.Model.SystemMessage>.RegisterDataUpdateEvent((oldItem, newIten) => {
                if (oldItem.ReadState == ReadState.No && newIten.ReadState == ReadState.Read) {
                    if (NoReadState > 0)
                    NoReadState--;
                    if (NoReadState > 0 && note != null) {
                        note.Text = string.Format("系统信息({0})", NoReadState);
                    }
                    else if (note != null) {
                        note.Text = string.Format("系统信息");
                    }
                }
            });
        }
        
        /// <summary>
        /// Switches the right-hand panes according to the selected node's Name. The three
        /// proofreading nodes show proofReadList1, hide the bibliography list and details, and
        /// collapse PanelDetails to height 0. The system-information node only clears the counter
        /// and the label, and leaves the panes as they were. Every other node restores the
        /// bibliography views.
        /// </summary>
        void Navigate_AfterSelect(object sender, TreeViewEventArgs e)
        {
            TreeNode select = e.Node;
            if (select == null)
            {
                return;
            }
            if (select.Name == "ProofReadNoRead" || select.Name == "ProofReadDoing" || select.Name == "ProofReadRecord")
            {
                proofReadList1.Visible = true;
                BibliographyList.Visible = false;
                BibliographyDetails.Visible = false;
                PanelDetails.Height = 0;
                toolStripLabel1.Text = "校对记录";
                bibliographyStat.Text = "";
            }
            else if (select.Name == "NodeShareSystemInformation")
            {
                // After this reset, the read-update callback no longer lowers the count, because
                // it decrements only while the count is above zero.
                NoReadState = 0;
                select.Text = "系统信息";
            }
            else
            {
                proofReadList1.Visible = false;
                BibliographyList.Visible = true;
                BibliographyDetails.Visible = true;
                // A collapsed panel (height 0) is reopened at 300. A panel with any other height
                // keeps the size the user left it at.
                PanelDetails.Height = PanelDetails.Height == 0 ? 300 : PanelDetails.Height;
                toolStripLabel1.Text = "题录";
            }
        }

        //重设光标播放搜索结果按钮
        private void picboxSearch_MouseLeave(object sender, EventArgs e)
        {
            ((PictureBox)sender).BorderStyle = BorderStyle.None;
        }

        /// <summary>
        /// Shows a single-line border while the pointer is over the search picture box, giving
        /// hover feedback. The handler just above removes the border again.
        /// </summary>
        private void picboxSearch_MouseEnter(object sender, EventArgs e)
        {
            ((PictureBox)sender).BorderStyle = BorderStyle.FixedSingle;
        }

        //重设光标播放设置搜索条件按钮
        private void picboxSetSearchCriteria_MouseEnter(object sender, EventArgs e)
        {
            ((PictureBox)sender).BorderStyle = BorderStyle.FixedSingle;
        }

        /// <summary>
        /// Removes the hover border when the pointer leaves. It pairs with
        /// picboxSetSearchCriteria_MouseEnter.
        /// </summary>
        private void picboxSetSearchCriteria_MouseLeave(object sender, EventArgs e)
        {
            ((PictureBox)sender).BorderStyle = BorderStyle.None;
        }

        //重设光标播放在检索结果中检索

        private void picboxSearchResult_MouseLeave(object sender, EventArgs e)
        {
            ((PictureBox)sender).BorderStyle = BorderStyle.None;
        }

        /// <summary>
        /// Adds the hover border for the refine-search picture box. It pairs with the leave handler
        /// just above.
        /// </summary>
        private void picboxSearchResult_MouseEnter(object sender, EventArgs e)
        {
            ((PictureBox)sender).BorderStyle = BorderStyle.FixedSingle;
        }

        /// <summary>
        /// Clicking the search picture runs the same Search that other triggers use.
        /// </summary>
        private void picboxSearch_Click(object sender, EventArgs e)
        {
            Search();
        }

        /// <summary>
        /// Runs a new keyword search in the scope stored in Setting. On success it shows the hits,
        /// adds the term to the dropdown history, enables the refine button and saves the search.
        /// On no hits it shows a message, disables refine and saves nothing.
        /// </summary>
        private void Search()
        {
            var term = ComboSearchKeyword.Text;
            // The placeholder prompt set by ComboSearchKeyword_Leave counts as no input, so it is
            // never sent as a search term.
            if (term == "请输入检索关键词" || string.IsNullOrEmpty(term))
            {
                MessageBox.Show("请输入检索关键词。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            string scope = Setting.BSearchScopes;
            // BType and BSearchFields are semicolon-separated lists, for example "a;b" becomes
            // ["a","b"]. Both arrays are passed to the business layer and copied into the saved
            // search record.
            string[] btype = Setting.BType.Split(';');
            string[] field = Setting.BSearchFields.Split(';');
            //获取当前选择的文件夹
            var selectFolder = EvleVoTree.Navigate.SelectedNode;
            // Recognises only "All", "CurrentFolder" and "CurrentAndChildren". Any other scope
            // value falls through the switch and does nothing: no search, no message.
            switch (scope)
            {
                case "All":
                    bibliographies = BuinessSpace.BLLBibliography.SearchByTermInAll(btype, field, term);
                    if (bibliographies.Count > 0)
                    {
                        BibliographyList.SetDatasource(bibliographies);
                        // Caps the dropdown history at 10 entries: with 10 items, index 0 is
                        // removed (leaving 9) before the new term is added (back to 10). Repeated
                        // terms are not checked, so the same term can appear more than once.
                        if (ComboSearchKeyword.Items.Count > 9)
                        {
                            ComboSearchKeyword.Items.RemoveAt(0);
                            ComboSearchKeyword.Items.Add(term);
                        }
                        else
                        {
                            ComboSearchKeyword.Items.Add(term);
                        }
                        ButtonReapeterSearch.Enabled = true;
                    }
                    else
                    {
                        MessageBox.Show("没有搜索到相关题录", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        ButtonReapeterSearch.Enabled = false;
                        // Returning here skips SaveSearchCondition, so searches with no hits never
                        // enter the saved history.
                        return;
                    }
                    //保存检索条件
                    LocalSearched localSearchByAll = new LocalSearched();
                    localSearchByAll.Name = term;
                    localSearchByAll.SearchTime = DateTime.Now;
                    localSearchByAll.SearchType = btype;
                    localSearchByAll.SearchFields = field;
                    // Every search gets a new Guid, so repeating a term creates a separate history
                    // record instead of replacing the old one.
                    localSearchByAll.LocalSearchedId = Guid.NewGuid();
                    SaveSearchCondition(localSearchByAll);
                    break;
                case "CurrentFolder":
                    // The selected node's Tag must hold a Folder or ShareFolder. Any other node,
                    // or no selection, asks the user to pick a folder and aborts without touching
                    // bibliographies.
                    if (selectFolder != null && (selectFolder.Tag is Folder || selectFolder.Tag is ShareFolder))
                    {
                        if (selectFolder.Tag is Folder)
                        {
                            Folder folder = selectFolder.Tag as Folder;
                            if (folder != null)
                            {
                                // A Folder with an empty Guid stands for the root of the user's
                                // own library, so it is searched with the same call as the "All"
                                // scope.
                                if (folder.FolderId == Guid.Empty)
                                {
                                    bibliographies = BuinessSpace.BLLBibliography.SearchByTermInAll(btype, field, term);
                                }
                                else
                                {
                                    bibliographies = BuinessSpace.BLLBibliography.SearchTermInCurrentFolder(btype, field, term, folder.FolderId);
                                }
                            }
                            else
                            {
                                MessageBox.Show("请选择文件夹", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                return;
                            }
                        }
                        if (selectFolder.Tag is ShareFolder)
                        {
                            ShareFolder shareFolder = selectFolder.Tag as ShareFolder;
                            if (shareFolder != null)
                            {
                                // A ShareFolder with an empty Guid likewise widens the search to
                                // all shared bibliographies.
                                if (shareFolder.ShareFolderId == Guid.Empty)
                                {
                                    bibliographies = BuinessSpace.BLLBibliography.SearchByTermInAllShareBibliographies(btype, field, term);
                                }
                                else
                                {
                                    bibliographies = BuinessSpace.BLLBibliography.SearchTermCurrentShareFolder(btype, field, term, shareFolder.ShareFolderId);
                                }
                            }
                            else
                            {
                                MessageBox.Show("请选择文件夹", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                return;
                            }
                        }
                    }
                    else
                    {
                        MessageBox.Show("请选择文件夹", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }
                    // bibliographies now holds this scope's result. The same display, history and
                    // save steps as the "All" scope follow.
                    if (bibliographies.Count > 0)
                    {
                        BibliographyList.SetDatasource(bibliographies);
                        if (ComboSearchKeyword.Items.Count > 9)
                        {
                            ComboSearchKeyword.Items.RemoveAt(0);
                            ComboSearchKeyword.Items.Add(term);
                        }
                        else
                        {
                            ComboSearchKeyword.Items.Add(term);
                        }
                        ButtonReapeterSearch.Enabled = true;
                    }
                    else
                    {
                        MessageBox.Show("没有搜索到相关题录", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        ButtonReapeterSearch.Enabled = false;
                        return;
                    }
                    //保存检索条件
                    LocalSearched localSearchCurrentFolder = new LocalSearched();
                    localSearchCurrentFolder.Name = term;
                    localSearchCurrentFolder.SearchTime = DateTime.Now;
                    localSearchCurrentFolder.SearchType = btype;
                    localSearchCurrentFolder.SearchFields = field;
                    localSearchCurrentFolder.LocalSearchedId = Guid.NewGuid();
                    SaveSearchCondition(localSearchCurrentFolder);
                    break;
                // Same structure as CurrentFolder, but the children variants receive the whole
                // Folder or ShareFolder object rather than only its id.
                case "CurrentAndChildren":
                    if (selectFolder != null && (selectFolder.Tag is Folder || selectFolder.Tag is ShareFolder))
                    {
                        if (selectFolder.Tag is Folder)
                        {
                            Folder folder = selectFolder.Tag as Folder;
                            if (folder != null)
                            {
                                if (folder.FolderId == Guid.Empty)
                                {
                                    bibliographies = BuinessSpace.BLLBibliography.SearchByTermInAll(btype, field, term);
                                }
                                else
                                {
                                    bibliographies = BuinessSpace.BLLBibliography.SearchByTermInCurrentFolderChildren(btype, field, term, folder);
                                }
                            }
                            else
                            {
                                MessageBox.Show("请选择文件夹", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                return;
                            }
                        }
                        if (selectFolder.Tag is ShareFolder)
                        {
                            ShareFolder shareFolder = selectFolder.Tag as ShareFolder;
                            if (shareFolder != null)
                            {
                                if (shareFolder.ShareFolderId == Guid.Empty)
                                {
                                    bibliographies = BuinessSpace.BLLBibliography.SearchByTermInAllShareBibliographies(btype, field, term);
                                }
                                else
                                {
                                    bibliographies = BuinessSpace.BLLBibliography.SearchByTermInCurrentFolderChildrenShareBibliographies(btype, field, term, shareFolder);
                                }
                            }
                            else
                            {
                                MessageBox.Show("请选择文件夹", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                return;
                            }
                        }

                    }
                    else
                    {
                        MessageBox.Show("请选择文件夹", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }
                    if (bibliographies.Count > 0)
                    {
                        BibliographyList.SetDatasource(bibliographies);
                        if (ComboSearchKeyword.Items.Count > 9)
                        {
                            ComboSearchKeyword.Items.RemoveAt(0);
                            ComboSearchKeyword.Items.Add(term);
                        }
                        else
                        {
                            ComboSearchKeyword.Items.Add(term);
                        }
                        ButtonReapeterSearch.Enabled = true;
                    }
                    else
                    {
                        MessageBox.Show("没有搜索到相关题录", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        ButtonReapeterSearch.Enabled = false;
                        return;
                    }
                    //保存检索条件
                    LocalSearched localSearchChildrenFolder = new LocalSearched();
                    localSearchChildrenFolder.Name = term;
                    localSearchChildrenFolder.SearchTime = DateTime.Now;
                    localSearchChildrenFolder.SearchType = btype;
                    localSearchChildrenFolder.SearchFields = field;
                    localSearchChildrenFolder.LocalSearchedId = Guid.NewGuid();
                    SaveSearchCondition(localSearchChildrenFolder);
                    break;
            }
        }

        //保存检索条件
        private void SaveSearchCondition(LocalSearched local)
        {
            // Trims saved searches before inserting a new one. When the stored count has reached
            // MaxSearchedCount, indexes 0 through (count − max) are examined. For example, with
            // max 10 and 10 stored only index 0 is examined, and with 12 stored indexes 0 to 2
            // are. Entries flagged IsSave are kept, so the stored count can remain above the
            // limit.
            int maxCount = Setting.MaxSearchedCount;
            var searchList = BuinessSpace.BLLLocalSearched.GetLocalSearchedAll();
            if (searchList.Count >= maxCount)
            {
                int max = searchList.Count - maxCount;
                for (int i = 0; i <= max; i++)
                {
                    if (!searchList[i].IsSave)
                        BuinessSpace.BLLLocalSearched.Delete(searchList[i].LocalSearchedId);
                }
            }
            // The insert comes after trimming so the new record is never among those examined. The
            // recent-search tree is reloaded afterwards so it includes the new record.
            BuinessSpace.BLLLocalSearched.Insert(local);
            //更新检索文件夹最近检索列表更新
            EvleVoTree.Load_Tree_SearchLately();
        }

        /// <summary>
        /// Leave and Enter together act as a placeholder: empty text becomes the prompt on leave,
        /// and the prompt is cleared on enter, so typed input never begins with it.
        /// </summary>
        private void ComboSearchKeyword_Leave(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(ComboSearchKeyword.Text))
            {
                ComboSearchKeyword.Text = "请输入检索关键词";
            }
        }

        private void ComboSearchKeyword_Enter(object sender, EventArgs e)
        {
            if (ComboSearchKeyword.Text == "请输入检索关键词")
            {
                ComboSearchKeyword.Text = string.Empty;
            }
        }

        /// <summary>
        /// Opens the search-conditions dialog modally. Search and the refine handler read scope,
        /// types and fields from Setting on every call, so nothing here has to be refreshed
        /// afterwards.
        /// </summary>
        private void picboxSetSearchCriteria_Click(object sender, EventArgs e)
        {
            SearchCondition searchCondition = new SearchCondition();
            searchCondition.ShowDialog();
        }


        /// <summary>
        /// Refines the previous hits. It sends the same Setting lists plus the current
        /// bibliographies to SearchResult, and the result replaces bibliographies, so each refine
        /// narrows the one before it. Scope is read but not used here, and nothing is saved to the
        /// search history.
        /// </summary>
        private void picboxSearchResult_Click(object sender, EventArgs e)
        {
            string scope = Setting.BSearchScopes;
            string[] btype = Setting.BType.Split(';');
            string[] field = Setting.BSearchFields.Split(';');
            var term = ComboSearchKeyword.Text;
            if (term == "请输入检索关键词" || string.IsNullOrEmpty(term))
            {
                MessageBox.Show("请输入检索关键词。", Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            bibliographies = BuinessSpace.BLLBibliography.SearchResult(term, field, btype, bibliographies);
            if (bibliographies.Count > 0)
            {
                BibliographyList.SetDatasource(bibliographies);
                // This cap tests for more than 10 items, so the history can grow to 11 here: 11
                // items, remove index 0 (10), add (11). Search itself keeps it at 10.
                if (ComboSearchKeyword.Items.Count > 10)
                {
                    ComboSearchKeyword.Items.RemoveAt(0);
                    ComboSearchKeyword.Items.Add(term);
                }
                else
                {
                    ComboSearchKeyword.Items.Add(term);
                }
                ButtonReapeterSearch.Enabled = true;
            }
            else
            {
                // On no hits, bibliographies becomes the empty result while the list keeps showing
                // the earlier hits, and refine is disabled until a search finds something again.
                MessageBox.Show("没有搜索到相关题录。", Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
                ButtonReapeterSearch.Enabled = false;
            }

        }
    }

}
