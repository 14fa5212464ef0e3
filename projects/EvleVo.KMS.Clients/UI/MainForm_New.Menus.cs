using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using EvleVo.KMS.Clients.Business;
using EvleVo.KMS.Clients.Configuration;
using EvleVo.KMS.Clients.UI.Controls;
using Folder = Ixririo.EvleVo.Model.Folder;

namespace EvleVo.KMS.Clients.UI
{
    /// <summary>
    /// The main window's start and the commands of its menus and tray icon.
    /// </summary>
    public partial class MainForm_New
    {
        /// <summary>Unread system messages, shown in brackets after the system message node.</summary>
        static int NoReadState = 0;

        /// <summary>Started by a left click on the tray icon; a double click within 500 ms cancels it.</summary>
        private System.Threading.Timer notifyIcontimer;

        /// <summary>Set when the window is to close rather than hide into the tray.</summary>
        private bool _Exists;

        private static SynchronizeProcess synchronize = new SynchronizeProcess();

        private static EZLogger logger { get { return EvleVoApplication.Application.Logger; } }

        public MainForm_New()
        {
            InitializeComponent();
            Icon = Resources.EvleVo;
            notifyIcon.Icon = Resources.EvleVo;

            // Menu items the layout builds but puts in no menu.
            文件BToolStripMenuItem.DropDownItems.Insert(1, 导入题录ToolStripMenuItem);
            // Inserted after the import item placed at index 1, so import comes before export.
            文件BToolStripMenuItem.DropDownItems.Insert(2, 导出题录ToolStripMenuItem);
            查看BToolStripMenuItem.DropDownItems.Insert(3, 全文下载纪录ToolStripMenuItem);
            menuStrip1.Items.Insert(3, 标记SToolStripMenuItem);
            工具ToolStripMenuItem.DropDownItems.Insert(5, 重复题录处理ToolStripMenuItem);
            帮助HToolStripMenuItem.DropDownItems.Insert(5, 使用向导ToolStripMenuItem);
            contextMenuStrip1.Items.Insert(2, menuItemSyncToggle);

            EvleVoApplication.Application.HomeTabBar = optionScrollBar;
            EvleVoApplication.Application.HomePDFReaderControl = pdfReaderControl;
            EvleVoApplication.Application.LiteratureGainTabBar = LiteratureGainBar;
            EvleVoApplication.Application.HomeGroupContentArea = groupContentArea;
            RegisterViews();
            RegisterTeamwork();

            // The handle shared at load time only exists once the form is created, so this work
            // waits for Load.
            Load += MainForm_New_Load;
            FormClosing += MainForm_New_FormClosing;
        }

        /// <summary>
        /// Loads the folder tree and the reference list, closes the splash, then starts the
        /// system's background work (sync, updates, the licence check) off the UI thread.
        /// </summary>
        private void MainForm_New_Load(object sender, EventArgs e)
        {
            // The window handle is shared so that a second start can bring this window forward.
            ShareDataRW.MainWindowsHandle = Handle.ToInt32();
            Text = "EvleVo" + GetAssemblyVersion();

            Loading.SendMessage("正在加载系统服务...");
            // LoadSystem runs on a pool thread while the tree below loads on the UI thread.
            ThreadPool.QueueUserWorkItem(a => LoadSystem());

            bibliographiesList1.ResetHeader(false);
            EvleVoApplication.Application.HomeTree.Load_Tree(TreeStatus.All);
            Loading.SendMessage("系统服务加载完成");
            Status.Text = "就绪";
            // The splash closes only after the header and the whole tree have loaded.
            Loading.Complete();

            // The start wizard, until the user ticks not to show it again.
            if (!Setting.IsShowHelp)
                new ShowHelpText().ShowDialog();

            if (EvleVo.KMS.Clients.Updating.Configuration.AutoUpdate)
            {
                // Updates are checked off the UI thread, so a slow check does not hold up the
                // window.
                ThreadPool.QueueUserWorkItem(a => StartUpdate());
            }

            NoReadState = EvleVo.KMS.Clients.Business.SystemMessage.GetUnReadCount();
            // Searches every level of the tree. When no node has that name, null is passed on.
            TreeNode[] nodes = EvleVoApplication.Application.HomeTree.Navigate.Nodes.Find("NodeShareSystemInformation", true);
            RefreshSystemMessage(nodes.Length > 0 ? nodes[0] : null);
        }

        /// <summary>Closing by the user hides the window into the tray unless the exit was chosen.</summary>
        private void MainForm_New_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Other close reasons, such as shutdown or Application.Exit, always close. A user
            // close also goes through when exit was chosen or when both close settings are on.
            if (e.CloseReason == CloseReason.UserClosing && !_Exists && !(Setting.OnFormCloseClew && Setting.OnFormClose))
            {
                Hide();
                e.Cancel = true;
                return;
            }
            // Hiding the tray icon before exit keeps a stale icon from lingering in the
            // notification area.
            notifyIcon.Visible = false;
        }

        /// <summary>Registers the window's handlers with the services that call back into it.</summary>
        private void DelegateRegister()
        {
            // A handle of 0 means none has been shared yet, so callers get IntPtr.Zero.
            EvleVoService.OnGetMainWindow = delegate { return ShareDataRW.MainWindowsHandle == 0 ? IntPtr.Zero : new IntPtr(ShareDataRW.MainWindowsHandle); };
            EvleVoService.OnGetVersion = delegate { return EvleVo.KMS.Clients.Configuration.Application.Version; };
            EvleVoService.OnGetProduct = delegate { return ConfigurationTools.SingleProducte.ToString(); };
            AddinUpdate.IEAddinUpdateComplete += new AddinUpdate.IEAddinUpdateCompleteHandle(AddinUpdate_IEAddinUpdateComplete);
            BibliographyAutoUpdateProcess.ShowNotify = delegate(string title, string text)
            {
                notifyIcon.Tag = text;
                // The balloon is asked to stay 3000 ms. Tag keeps the text after the balloon goes.
                notifyIcon.ShowBalloonTip(3000, title, text, ToolTipIcon.Info);
            };
            GetPopedomFromService.setMainText = delegate { Text = "EvleVo" + GetAssemblyVersion(); };
            ServiceDelegateRegister();
            // These are the browser add-on handlers defined in the browser part of this class.
            EvleVoService.OnCreateBibliography = CreateBibliography; EvleVoService.OnGetSourceFileBySaveType = GetSourceFileBySaveType;
            ImportFile.SelectedPath = delegate { return EvleVoApplication.Application.HomeTree.Navigate.SelectedNode == null ? string.Empty : EvleVoApplication.Application.HomeTree.Navigate.SelectedNode.FullPath; };
            // Both hold the same delegate, so the selected path is read when an import runs, not
            // now.
            ImportBibliography.folderPath = ImportFile.SelectedPath;
            // Brings the window to the front after an import has been started from elsewhere.
            ImportBibliography.Methodinvoker = delegate { Show(); Activate(); };
            EvleVoService.OnImportBibFile = ImportBibliography.ImportBibFile;
            ImportBibliography.ImportTodoList();
        }

        /// <summary>Each minute: fetches new system messages for the tray balloon (the full-text download loop, started once at load, polls its own queue).</summary>
        void timer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            try
            {
                // Elapsed already runs off the UI thread. The fetch runs on its own thread, and
                // only the list update is marshalled back.
                new Thread(() =>
                {
                    try
                    {
                        List<Ixririo.EvleVo.Model.SystemMessage> messagesList = EvleVo.KMS.Clients.Business.SystemMessage.GetNewMessages();
                        Invoke(new MethodInvoker(delegate { SystemMessageUpdate(messagesList); }));
                    }
                    catch { }
                }).Start();
            }
            catch { }
        }

        #region 托盘菜单

        private void 显示系统ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                IntPtr handle = this.Handle;
                // IsIconic is non-zero only when minimised. The window is restored without
                // activation, then brought forward.
                if (Win32APIs.IsIconic(handle) != IntPtr.Zero)
                {
                    Win32APIs.ShowWindow(handle, Win32APIs.WindowState.SW_SHOWNOACTIVATE);
                }
                Win32APIs.SetForegroundWindow(handle);
            }
            catch (Exception)
            {
            }
            // Runs even when the Win32 calls throw, so a hidden window still shows.
            this.Show();
        }

        private void 隐藏系统ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.Hide();
        }

        private void 退出系统ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Marks a real exit so FormClosing does not turn this close into a hide.
            this._Exists = true;
            this.Close();
        }

        void menuItemSyncToggle_Click(object sender, EventArgs e)
        {
            if (Synchronization.Status == SynchronizeStatus.Unstarted
                || Synchronization.Status == SynchronizeStatus.Stopped)
            {
                Synchronization.Start();
            }
            if (Synchronization.Status == SynchronizeStatus.Running)
            {
                Synchronization.Stop();
                MessageBox.Show("注意: 此操作并不会立即停止同步程序，在接下来的几分钟内同步程序将尝试停止。",
                    "同步程序", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            // A sync in error state is not restarted from this menu.
            if (Synchronization.Status == SynchronizeStatus.Error)
            {
                MessageBox.Show("由于同步过程中产生错误，因此无法重新启动同步程序。", "同步程序", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        #endregion

        #region 文件

        private void 文件BToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // A new reference needs a folder to go into.
            新建题录ToolStripMenuItem.Enabled = EvleVoApplication.Application.SelectedCurrentNode is Folder;
        }

        private void 导出题录ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            EvleVoApplication.Application.HomeTree.ExportBibliographyMenuItem_Click(sender, e);
        }

        private void 关闭ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Tab 0 is the home tab, which cannot be closed.
            关闭当前ToolStripMenuItem.Enabled = optionScrollBar.SelectIndex > 0;
        }

        private void 关闭当前ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            optionScrollBar.DeleteCurrentBar();
        }

        private void 关闭所有ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            optionScrollBar.CloseAllBar();
        }

        private void 退出ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this._Exists = true;
            this.Close();
        }

        #endregion

        #region 视图 查看 标记

        /// <summary>The list with the details of the selected reference under it.</summary>
        private void 预览形式ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SetView(false, "元数据", 预览形式ToolStripMenuItem);
        }

        /// <summary>The list alone.</summary>
        private void 列表形成ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SetView(true, null, 列表形成ToolStripMenuItem);
        }

        /// <summary>The list with the notes of the selected reference.</summary>
        private void 预览备注形式ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SetView(false, "笔记", 预览备注形式ToolStripMenuItem);
        }

        private void 列表备注形ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SetView(false, "笔记", 列表备注形ToolStripMenuItem);
        }

        private void SetView(bool listOnly, string page, ToolStripMenuItem item)
        {
            bibAndMetadataPanel.Panel2Collapsed = listOnly;
            if (page != null)
                bibliographyInfoEdit1.SetTabPage(page);
            // Only the chosen view is ticked. Separators and the floating tools toggle, which is
            // no view, are left alone.
            foreach (ToolStripItem other in 视图ToolStripMenuItem.DropDownItems)
                if (other is ToolStripMenuItem && other != 显示隐藏悬浮工具ToolStripMenuItem)
                    ((ToolStripMenuItem)other).Checked = other == item;
        }

        private void 显示隐藏悬浮工具ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            toolsPanel.Visible = !toolsPanel.Visible;
        }

        private void 系统消息ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // ShowDialog on a form that is already visible throws, so an open instance is only
            // activated.
            if (!InviteSystemInformation.CurrentInstance.Visible)
                InviteSystemInformation.CurrentInstance.ShowDialog();
            else
                InviteSystemInformation.CurrentInstance.Activate();
        }

        private void 题录更新纪录ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            var dlg = UpdateAndDownloadRecord.Instance;
            // The page resets to 0 only for this item. The full-text item sets 1 and passes its
            // own sender, so 1 stays.
            if (sender == 题录更新纪录ToolStripMenuItem)
                dlg.Page = 0;
            // The shared instance may already be showing, and ShowDialog on it would throw.
            if (!dlg.Visible)
                dlg.ShowDialog();
        }

        private void 全文下载纪录ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            UpdateAndDownloadRecord.Instance.Page = 1;
            题录更新纪录ToolStripMenuItem_Click(sender, e);
        }

        private void 后台任务ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ViewBackMission.GetInstance().ShowDialog();
        }

        /// <summary>The mark items act on the selected references, so they need a selection.</summary>
        private void 标记SToolStripMenuItem_Click(object sender, EventArgs e)
        {
            bool selected = EvleVoApplication.Application.SelectedBibliographies.Count > 0;
            标为已读未读ToolStripMenuItem.Enabled = selected;
            价值度标定ToolStripMenuItem.Enabled = selected;
        }

        #endregion

        #region 工具

        private void 工具ToolStripMenuItem_DropDownOpening(object sender, EventArgs e)
        {
            // Users in the "Offline Users" role do not get the full-text download.
            全文下行同步ToolStripMenuItem.Visible = !UserContext.Current.IsInRole("Offline Users");
        }

        /// <summary>Downloads the full texts of the references from the server.</summary>
        private void 全文下行同步ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DownLoad.AutoDownLoadFile_New();
            Status.Text = "正在进行全文下行同步…";
        }

        private void 题录去重ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            重复题录处理ToolStripMenuItem_Click(sender, e);
        }

        private void 选项ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            new SystemSetting().ShowDialog(this);
        }

        private void 数据备份ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // RecoverProcess copies each user's database under EvleVo_backup and queues all personal data for upload again.
            if (MessageBox.Show("将备份本地数据库，并把全部个人数据重新上传到服务器备份，是否继续？", "数据备份", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                // The backup runs on a pool thread. The status text is set back on the UI thread
                // once RecoverProcess returns.
                ThreadPool.QueueUserWorkItem(a =>
                {
                    new DataRecover().RecoverProcess();
                    Invoke(new MethodInvoker(delegate { Status.Text = "数据备份已开始，正在上传到服务器…"; }));
                });
            }
        }

        private void 失效链接删除ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            附件管理ToolStripMenuItem_Click(sender, e);
        }

        private void RSS清理ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            new WaittingForm().ShowDialog(this);
        }

        private void 笔记模板ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            模板ToolStripMenuItem_Click(sender, e);
        }

        private void 模板ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            new Template().ShowDialog(this);
        }

        #endregion

        #region 边框

        private static readonly Color BorderColor = Color.FromArgb(141, 178, 227);

        private void toolsPanel_Paint(object sender, PaintEventArgs e)
        {
            using (Pen pen = new Pen(BorderColor))
                e.Graphics.DrawLine(pen, 0, toolsPanel.Height - 1, toolsPanel.Width, toolsPanel.Height - 1);
        }

        private void contentPanel_Paint(object sender, PaintEventArgs e)
        {
            using (Pen pen = new Pen(BorderColor))
                e.Graphics.DrawRectangle(pen, 0, 0, contentPanel.Width - 1, contentPanel.Height - 1);
        }

        private void leftRightPanel_Paint(object sender, PaintEventArgs e)
        {
            using (Pen pen = new Pen(BorderColor))
                e.Graphics.DrawLine(pen, leftRightPanel.SplitterDistance, 0, leftRightPanel.SplitterDistance, leftRightPanel.Height);
        }

        #endregion
    }
}
