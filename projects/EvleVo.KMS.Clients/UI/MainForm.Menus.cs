/*
 * Wires the main window's menus, tray icon and toolbar buttons. Menu clicks go to handlers on the
 * folder tree (EvleVoTree) and the bibliography list (BibliographyList). The folder, bibliography,
 * file and create drop-downs each set their items' Enabled state from those controls' selection
 * properties just before they open. Other handlers run the update check, the license and expiry
 * prompts, the Word insertion through a remoting proxy, and the recent-search submenu, which is
 * rebuilt from stored LocalSearched records and replays a search into the list. Closing is shared
 * by FormClosing, the _Exists flag and the tray menu: when _Exists is set, the close goes through;
 * otherwise the user or a saved setting may turn the close into a hide to the tray.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using EvleVo.KMS.Clients.Model;
using EvleVo.KMS.Clients.Business;
using BuinessSpace = EvleVo.KMS.Clients.Business;
using System.Text.RegularExpressions;
using Ixririo.EvleVo.Model;
using Ixririo.EvleVo.Tool;
using System.Web;
using EvleVo.KMS.Clients.Updating;
using System.Reflection;
using EvleVo.KMS.Clients.OfficeAddin;
using EvleVo.KMS.Clients.Configuration;
namespace EvleVo.KMS.Clients.UI
{
    /// <summary>
    /// 软件主界面类
    /// </summary>
    public partial class MainForm : Form
    {
        /// <summary>
        /// 注册菜单事件(因为菜单比较多，避免在设计器窗体视图里面注册)
        /// </summary>
        void RegisterMenuEvent()
        {
            // Each call adds another subscription to every item, so this method must run once per
            // form; a second call would make each click run its handler twice. The handlers belong
            // to the tree and list controls, so both controls must exist before this runs.
            this.MenuItemCopyBibliography.Click += new EventHandler(this.BibliographyList.LinkToFolder_Click);
            this.MenuItemCopyBIBTEX.Click += new EventHandler(this.BibliographyList.CopyBIBTEXT_Click);
            this.MenuItemCreateBibliography.Click += new EventHandler(this.EvleVoTree.CreateBibliographyMenuItem_Click);
            this.MenuItemCreateFile.Click += new EventHandler(this.BibliographyList.InsertFileSlaveItem_Click);
            this.MenuItemCreateFolder.Click += new EventHandler(this.EvleVoTree.CreateFolderMenuItem_Click);
            this.MenuItemCreateNote.Click += new EventHandler(this.BibliographyList.InsertNoteClick);
            this.MenuItemCreateURL.Click += new EventHandler(this.BibliographyList.InsertUILSlaveItem_Click);
            this.MenuItemDeleteAllBibliography.Click += new EventHandler(this.BibliographyList.DeleteAllBibliography);
            this.MenuItemDeleteCurrentBibliography.Click += new EventHandler(this.BibliographyList.DeleteFromCurrentFolder);
            this.MenuItemDeleteFolder.Click += new EventHandler(this.EvleVoTree.DeleteFolderMenuItem_Click);
            this.MenuItemDoShareFolder.Click += new EventHandler(this.EvleVoTree.DoShareFolderMenuItem_Click);
            this.MenuItemDontSahreFolder.Click += new EventHandler(this.EvleVoTree.DonetShareFolderMenuItem_Click);
            this.MenuItemDoShareBibliography.Click += new EventHandler(this.BibliographyList.DoShareMenuItem_Click);
            this.MenuItemDownMove.Click += new EventHandler(this.EvleVoTree.DownMoveFolderMenuItem_Click);
            this.MenuItemEditBibliography.Click += new EventHandler(this.BibliographyList.ModifyBibliography);
            this.MenuItemExportBibliography.Click += new EventHandler(this.EvleVoTree.ExportBibliographyMenuItem_Click);
            this.MenuItemFolderCopy.Click += new EventHandler(this.EvleVoTree.CopyFolderMenuItem_Click);
            this.MenuItemFolderMove.Click += new EventHandler(this.EvleVoTree.MoveFolderMenuItem_Click);
            this.MenuItemFolderState.Click += new EventHandler(this.EvleVoTree.StateFolderMenuItem_Click);
            this.MenuItemImportBibliography.Click += new EventHandler(this.EvleVoTree.ImportBibliographyMenuItem_Click);
            this.MenuItemLeftMove.Click += new EventHandler(this.EvleVoTree.LeftMoveFolderMenuItem_Click);
            // MenuItemImportFile, MenuItemFileMenu_ImportFile and the 全文文件导入 item all reach the
            // same tree handler, ImportFileMenuItem_Click. Their Enabled states are set separately
            // in the folder, file and create drop-downs.
            this.MenuItemImportFile.Click += new EventHandler(this.EvleVoTree.ImportFileMenuItem_Click);
            this.MenuItemMark1.Click += new EventHandler(this.BibliographyList.ToolStripMenuItem1_Click);
            this.MenuItemMark2.Click += new EventHandler(this.BibliographyList.toolStripMenuItem2_Click);
            this.MenuItemMark3.Click += new EventHandler(this.BibliographyList.toolStripMenuItem3_Click);
            this.MenuItemMark4.Click += new EventHandler(this.BibliographyList.toolStripMenuItem4_Click);
            this.MenuItemMark5.Click += new EventHandler(this.BibliographyList.toolStripMenuItem5_Click);
            this.MenuItemMark0.Click += new EventHandler(this.BibliographyList.toolStripMenuItem0_Click);
            this.MenuItemMoveBibliography.Click += new EventHandler(this.BibliographyList.MoveToFolder_Click);
            this.menuItemNewBibliograhy.Click += new EventHandler(this.BibliographyList.CreateBibliography);
            this.MenuItemNontShareBibliography.Click += new EventHandler(this.BibliographyList.DonetShareMenuItem_Click);
            this.MenuItemRename.Click += new EventHandler(this.EvleVoTree.RenameFolderMenuItem_Click);
            this.MenuItemReverseSelect.Click += new EventHandler(this.BibliographyList.ReverseSelectItem_Click);
            this.MenuItemSelectAll.Click += new EventHandler(this.BibliographyList.SelectAllItem_Click);
            // The ascending item uses SortFolderMenuItem_Click and the descending item its own
            // handler. MenuFolder_DropDownOpening enables both together from MenuItemSortSon.
            this.升序ToolStripMenuItem.Click += new EventHandler(this.EvleVoTree.SortFolderMenuItem_Click);
            this.降序ToolStripMenuItem.Click += new EventHandler(this.EvleVoTree.降序ToolStripMenuItem_Click);
            this.MenuItemUpMove.Click += new EventHandler(this.EvleVoTree.UpMoveFolderMenuItem_Click);
            this.MenuItemFileMenu_ImportFile.Click += new EventHandler(this.EvleVoTree.ImportFileMenuItem_Click);
            this.全文文件导入ToolStripMenuItem.Click += new EventHandler(this.EvleVoTree.ImportFileMenuItem_Click);
        }


        /// <summary>
        /// 鼠标经过PictureBox的事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e">事件参数</param> 
        void ButtonPersonalPage_MouseEnter(object sender, EventArgs e)
        {
            (sender as PictureBox).BorderStyle = BorderStyle.FixedSingle;
        }

        /// <summary>
        /// 鼠标离开PictureBox的事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e">事件参数</param> 
        void ButtonPersonalPage_MouseLeave(object sender, EventArgs e)
        {
            (sender as PictureBox).BorderStyle = BorderStyle.None;
        }

        /// <summary>
        /// 搜索关键字文本框按键按下
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void ComboSearchKeyword_KeyDown(object sender, KeyEventArgs e)
        {
            // Only Enter starts a search; other keys reach the text box unchanged.
            if (e.KeyCode == Keys.Enter)
            {
                Search();
            }
        }



        /// <summary>
        /// 任务栏菜单开始软件自动更新
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        /// <CreateTime>2012年09月05日</CreateTime>
        void MenuItemSoftUpdate_Click(object sender, EventArgs e)
        {
            // The menu path into the same update check that StartUpdate runs.
            StartUpdate();
        }


        /// <summary>
        /// 启动升级程序
        /// </summary>
        /// <CreateTime>2012年09月06日</CreateTime>
        void StartUpdate()
        {
            // The download URL from the service also serves as the identity of the offered version
            // and is what Setting.Reminded stores. An empty URL means there is nothing to offer,
            // so the method stops without a prompt.
            Service service = new Service();

            string url = service.GetDownloadURL();
            if (string.IsNullOrEmpty(url)) return;

            // Compares case-insensitively with the URL the user earlier chose not to be reminded
            // about. A stored value that differs only in letter case suppresses the prompt; any
            // different URL prompts again.
            if (url.ToLower() == EvleVo.KMS.Clients.Configuration.Setting.Reminded.ToLower())
            {
                return;
            }

            DialogResult result = DialogResult.No;
            // Invoke runs the question on the form's UI thread and blocks until it returns, so
            // result is set before the check below. result starts as No, so any answer other than
            // Yes counts as declining.
            this.Invoke((MethodInvoker)(() =>
            {
                result = MessageBox.Show("发现新版本,是否进行更新?\r\n更新在后台执行,更新期间用户可继续进行工作。", "EvleVo 更新",
                    MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk);
            }));


            if (result == DialogResult.Yes)
            {
                // Yes starts the download with SPDownloaded as the completion callback and returns
                // without touching Setting.Reminded.
                service.DownloadSP(url, new UpateCompleteHandler(this.SPDownloaded));
                return;
            }
            else
            {
                // On No, the user chooses whether to be asked again. Answering No stores this URL
                // so the check at the top silences it on later runs; answering Yes falls through
                // and clears the stored value.
                if (MessageBox.Show("下次启动后是否进行再次提醒？\r\n该选择只是针对于目前新版本。", "EvleVo", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk)
                    == DialogResult.No)
                {
                    Setting.Reminded = url;
                    return;
                }
            }
            // An empty Reminded value matches no URL, so the next check prompts for any offered
            // version, this one included.
            Setting.Reminded = string.Empty;
        }



        /// <summary>
        /// 菜单的文件下，根据树是否是正规文件夹来判断是否允许许导入
        /// </summary>
        /// <CreateTime>2012年09月29日</CreateTime>
        void MenuFile_DropDownOpening(object sender, EventArgs e)
        {
            // Import is offered only for a regular folder or the bibliography root node, the same
            // rule the create drop-down applies.
            MenuItemFileMenu_ImportFile.Enabled = EvleVoTree.IsSelectedFolder || EvleVoTree.IsBibliographyRootNote;
        }

        /// <summary>
        /// 任务栏菜单软件注册
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        /// <CreateTime>2012年09月05日</CreateTime>
        void MenuItemSoftRegister_Click(object sender, EventArgs e)
        {
            RegisterSoftware rs = new RegisterSoftware();
            // Only an OK result changes the title to the professional-edition caption; Update and
            // Refresh repaint it immediately.
            if (rs.ShowDialog(this) == DialogResult.OK)
            {
                this.Text = "EvleVo-专业版";
                this.Update();
                this.Refresh();
            }
        }

        /// <summary>
        /// 打开关于
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        /// <CreateTime>2012年09月05日</CreateTime>
        void MenuItemAbout_Click(object sender, EventArgs e)
        {
            AboutBox frmAbout = new AboutBox();
            // The About box is shown modally and owned by this form.
            frmAbout.ShowDialog(this);
        }

        /// <summary>
        /// 任务栏菜单用户注册
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        /// <CreateTime>2012年09月05日</CreateTime>
        void MenuItemUserRegister_Click(object sender, EventArgs e)
        {
            // Process.Start hands the sign-up address to the shell, which opens it with the
            // default handler, normally the browser; the call does not wait for it.
            Process.Start("http://passport.vendor.example/signup.aspx");
        }

        /// <summary>
        /// 任务栏菜单修改密码
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        /// <CreateTime>2012年09月05日</CreateTime>
        void MenuItemUpdatePass_Click(object sender, EventArgs e)
        {
            // Opens the password-change page the same way as the sign-up item.
            Process.Start("http://passport.vendor.example/ChangePassword.aspx");
        }

        /// <summary>
        /// 文件夹菜单事件
        /// </summary>
        /// <CreateDate>2011/6/27</CreateDate>
        void MenuFolder_DropDownOpening(object sender, EventArgs e)
        {
            //	除了根节点、基础书者之外都可以复制
            this.MenuItemFolderCopy.Enabled = EvleVoTree.IsSelectedFolder && !EvleVoTree.IsBTop;
            // 我的组织，自己的数据库，选择文件夹才可以可用
            this.MenuItemCreateFolder.Enabled = EvleVoTree.IsSelectedFolder || EvleVoTree.IsBibliographyRootNote;
            // Creating a folder and creating a new bibliography share one rule: a regular folder
            // or the bibliography root must be selected.
            this.menuItemNewBibliograhy.Enabled = EvleVoTree.IsSelectedFolder || EvleVoTree.IsBibliographyRootNote;
            //	定制根目录、FTP资源和基础题录不允许删除
            this.MenuItemDeleteFolder.Enabled = !EvleVoTree.IsBTop
                && EvleVoTree.IsSelectedFolder;
            //	最后一个位置不允许往下移动
            this.MenuItemDownMove.Enabled = !EvleVoTree.IsFoot && EvleVoTree.IsSelectedFolder && !EvleVoTree.IsBTop;
            // Export depends on the node being exportable, a bibliography type node or an authors
            // node, regardless of IsSelectedFolder.
            this.MenuItemExportBibliography.Enabled = EvleVoTree.IsExport || EvleVoTree.IsBibliographyType || EvleVoTree.IsAuthors;
            //	文件夹才允许导入
            this.MenuItemImportBibliography.Enabled = EvleVoTree.IsSelectedFolder;
            //	文件夹样类型允许定制
            this.MenuItemHead.Enabled = EvleVoTree.IsSelectedFolder || EvleVoTree.IsBibliographyType || EvleVoTree.IsAuthors;
            //	文件夹才允许导入独立文件
            this.MenuItemImportFile.Enabled = EvleVoTree.IsSelectedFolder || EvleVoTree.IsBibliographyRootNote;
            //	FTP资源和基础题录根节点的第二级文件夹不允许左移
            this.MenuItemLeftMove.Enabled = EvleVoTree.CanLeftMove;
            // Moving a folder needs only a selected regular folder, unlike copy and rename, which
            // also exclude IsBTop nodes.
            this.MenuItemFolderMove.Enabled = EvleVoTree.IsSelectedFolder;
            // 文件夹可用，定制根目录禁用
            this.MenuItemRename.Enabled = EvleVoTree.IsSelectedFolder && !EvleVoTree.IsBTop;
            // 文件夹才能共享，定制根目录和FTP资源禁用,我的组织里也不允许共享
            this.MenuItemShareFolder.Enabled = EvleVoTree.IsSelectedFolder;
            // Share and unshare are split by IsShared, so for a selected folder exactly one of
            // them is enabled, and neither is enabled otherwise.
            this.MenuItemDoShareFolder.Enabled = EvleVoTree.IsSelectedFolder && !EvleVoTree.IsShared;
            this.MenuItemDontSahreFolder.Enabled = EvleVoTree.IsSelectedFolder && EvleVoTree.IsShared;
            //	只有正规文件夹允许排序
            this.MenuItemSortSon.Enabled = (EvleVoTree.IsSelectedFolder || EvleVoTree.IsBibliographyRootNote) && EvleVoTree.IsHaveChildren;
            // Both sort directions copy the parent item's state. The parent needs a folder or root
            // node that has children, so a leaf folder shows both directions disabled.
            this.升序ToolStripMenuItem.Enabled = this.MenuItemSortSon.Enabled;
            this.降序ToolStripMenuItem.Enabled = this.MenuItemSortSon.Enabled;
            // 文件夹样类型并且对外才允许修改状态值
            this.MenuItemFolderState.Enabled = (EvleVoTree.IsSelectedFolder
                || EvleVoTree.IsBibliographyType || EvleVoTree.IsAuthors) && EvleVoTree.IsExport;
            // 除了正规文件夹的顶层文件夹和定制文件夹，允许上移
            this.MenuItemUpMove.Enabled = EvleVoTree.IsSelectedFolder && !EvleVoTree.IsTop && !EvleVoTree.IsBTop;

            // 添加索引类型菜单
            EvleVoTree.CustomerHeader(this.MenuItemHead);
        }

        /// <summary>
        /// 书目菜单下拉时
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void MenuBibliography_DropDownOpening(object sender, EventArgs e)
        {
            //	文件夹（除了基础题录）或者题录类型允许创建
            this.MenuItemCreateBibliography.Enabled = BibliographyList.IsFolderOrBibliographyNode;
            // Edit, note and attachment creation need the same three conditions: a suitable node
            // kind, at least one item in the list, and IsEdit. Delete-all drops the IsEdit
            // requirement.
            this.MenuItemEditBibliography.Enabled = BibliographyList.IsFolderOrBibNodeOrAuthorOrSample
                && BibliographyList.IsHasItem && BibliographyList.IsEdit;
            // Deleting from the current folder is narrower and is allowed only on folder or author
            // nodes with items.
            this.MenuItemDeleteCurrentBibliography.Enabled = BibliographyList.IsFolderOrAuthor && BibliographyList.IsHasItem;
            this.MenuItemDeleteAllBibliography.Enabled = BibliographyList.IsFolderOrBibNodeOrAuthorOrSample
                && BibliographyList.IsHasItem;
            this.MenuItemCreateNote.Enabled = BibliographyList.IsFolderOrBibNodeOrAuthorOrSample && BibliographyList.IsHasItem && BibliographyList.IsEdit;
            this.MenuItemCreateAttachment.Enabled = BibliographyList.IsFolderOrBibNodeOrAuthorOrSample && BibliographyList.IsHasItem && BibliographyList.IsEdit;
            // The file and URL items copy the attachment item's Enabled value computed just above,
            // so that assignment must stay before them.
            this.MenuItemCreateFile.Enabled = MenuItemCreateAttachment.Enabled;
            this.MenuItemCreateURL.Enabled = MenuItemCreateAttachment.Enabled;
            this.MenuItemShare.Enabled = BibliographyList.IsFolderOrBibliographyNode && BibliographyList.IsHasItem;
            this.MenuItemCopyBibliography.Enabled = BibliographyList.IsFolderOrBibliographyNodeOrSample && BibliographyList.IsHasItem;
            // Moving is also blocked while the tree's bibliography root is selected, even when the
            // list has items.
            this.MenuItemMoveBibliography.Enabled = BibliographyList.IsFolderOrBibliographyNode && BibliographyList.IsHasItem
                && !EvleVoTree.IsBibliographyRootNote;
            this.MenuItemMark.Enabled = BibliographyList.IsFolderOrBibNodeOrAuthorOrSample
                && BibliographyList.IsHasItem && BibliographyList.IsEdit;
            // Also rebuilds the recent-search submenu, so it stays current whenever this menu
            // opens.
            LoadSearched();
        }

        /// <summary>
        /// 主窗口正在关闭时
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Only a user-initiated close goes through the prompts. Other close reasons, such as
            // Windows shutdown or an application exit call, skip straight to the cleanup below.
            if (e.CloseReason == CloseReason.UserClosing)
            {
                // Offline users do not synchronize. For other users, Download being false is
                // treated as a sync still in progress, and a forced exit must be confirmed; the
                // default button is Cancel, so pressing Enter keeps the window open.
                if (!Configuration.UserContext.Current.IsInRole("Offline Users") && !BuinessSpace.Synchronization.Download)
                {
                    DialogResult ret = MessageBox.Show("正在进行数据同步，现在关闭可能会导致数据丢失。是否强制退出？", "提示",
                        MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button2);
                    if (ret == DialogResult.OK)
                    {
                        // Confirming the forced exit sets _Exists so that the hide-or-close
                        // question below is skipped.
                        this._Exists = true;
                    }
                    else
                    {
                        e.Cancel = true;
                        return;
                    }
                }

                // The tray exit item also sets _Exists, so closing from there is never turned into
                // a hide.
                if (!this._Exists)
                {
                    bool isClose = false;
                    // With OnFormCloseClew false, the user is asked every time.
                    // ApplicationCloseQuestion returns the choice through isClose, and Cancel
                    // aborts the close entirely. Otherwise the saved OnFormClose choice decides
                    // without asking.
                    if (!Setting.OnFormCloseClew)
                    {
                        ApplicationCloseQuestion questionDialog = new ApplicationCloseQuestion();
                        if (questionDialog.ShowDialog(this, out isClose) == DialogResult.Cancel)
                        {
                            e.Cancel = true;
                            return;
                        }
                    }
                    else
                    {
                        isClose = Setting.OnFormClose;
                    }

                    if (!isClose)
                    {
                        // Choosing not to close hides the window and cancels the close, so the
                        // process keeps running behind the tray icon.
                        this.Hide();
                        e.Cancel = true;
                        return;
                    }
                }
            }
            // Every close that reaches this point is final. It hides the window, saves the width
            // through KeepWidth, stops the client service listener, and removes the document/style
            // info file.
            this.Hide();
            KeepWidth();

            ClientService.GetInstance().StopListening(10);

            // The path is built from the Personal special folder, the user's Documents folder, so
            // the file belongs to the current Windows user.
            string fileName = string.Format("{0}\\EvleVo\\Data\\DocAndStyleInfo.txt", Environment.GetFolderPath(Environment.SpecialFolder.Personal));
            if (File.Exists(fileName))
            {
                File.Delete(fileName);
            }
        }

        /// <summary>
        /// 个人主页按钮点击
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void ButtonPersonalPage_Click(object sender, EventArgs e)
        {
            // 自动登录到个人主页
            Process.Start(string.Format("http://passport.vendor.example/signin.aspx?account={0}&password={1}&hash=true",
                Configuration.UserContext.Current.Account, System.Web.Security.FormsAuthentication.HashPasswordForStoringInConfigFile(Configuration.UserContext.Current.Password, "MD5")));
        }

        /// <summary>
        /// 插入题录到 Word 的按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void ButtonInsertToWord_Click(object sender, EventArgs e)
        {
            // GetSelectedBibliographies may return null or an empty list. Both cases stop here
            // with a hint to select at least one entry.
            List<Bibliography> bibList = BibliographyList.GetSelectedBibliographies();
            if (bibList == null || bibList.Count == 0)
            {
                MessageBox.Show("请至少选择一条题录后再进行此操作。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            // The proxy is created once and cached in WordService. Activator.GetObject only builds
            // a remoting proxy without contacting the add-in, so an unreachable add-in first shows
            // up at the call inside the try below.
            if (WordService == null)
            {
                WordService =
                    Activator.GetObject(typeof(IOfficeService), string.Format(OfficeService.ServiceUrl, ShareDataRW.OfficeAddinServicesPort)) as IOfficeService;
            }
            // 将 Word 置顶，以便用户查看它
            try
            {
                // Asks the add-in for the active document's window. A minimized window (IsIconic
                // nonzero) is restored without activation and then brought to the foreground, so
                // the user sees the insertion.
                IntPtr handle = WordService.GetActiveDocumentWindowHandle();
                if (Win32APIs.IsIconic(handle) != IntPtr.Zero)
                {
                    Win32APIs.ShowWindow(handle, Win32APIs.WindowState.SW_SHOWNOACTIVATE);
                }
                Win32APIs.SetForegroundWindow(handle);
            }
            catch (Exception)
            {
                // Any failure to reach Word ends the insert here and advises reopening Word and
                // the program.
                MessageBox.Show("插入失败，请尝试重新打开您的Word文档和EvleVo程序后再试。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            try
            {
                if (bibList == null || bibList.Count == 0) return;

                // The whole selection is serialized by EvleVoConvert as a Bibliography[] into one
                // string, which the add-in's Insert receives. A failure in either step is reported
                // with the exception message.
                string text = EvleVoConvert.ConvertObject(bibList.ToArray(), typeof(Bibliography[]));

                WordService.Insert(text);
            }
            catch (Exception x)
            {
                MessageBox.Show(string.Format("插入到 Word 文档时程序出现错误,详细信息 \r{0}", x.Message),
                    "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// 搜索历史记录菜单下拉时
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void MenuSearch_DropDownOpening(object sender, EventArgs e)
        {
            // Rebuilt on every opening, so newly saved searches appear.
            LoadSearched();
        }

        void LoadSearched()
        {
            // Clearing first prevents duplicate entries, because this runs each time either the
            // search menu or the bibliography menu opens.
            this.MenuItemMemorySearch.DropDownItems.Clear();
            List<LocalSearched> itemsDate = BuinessSpace.BLLLocalSearched.GetLocalSearchedAll();
            int position = 0;
            // Walks the stored searches from the last to the first and stops after three. With
            // five saved entries A to E, the menu shows E, D, C in that order; with no entries the
            // submenu stays empty.
            for (int i = itemsDate.Count; i > 0; i--)
            {
                if (position != 3)
                {
                    ToolStripMenuItem item = new ToolStripMenuItem();
                    item.Text = itemsDate[i - 1].Name;
                    // The LocalSearched record is kept in Tag, so ToolSearchClicked can replay it
                    // without another lookup.
                    item.Tag = itemsDate[i - 1];
                    MenuItemMemorySearch.DropDownItems.Add(item);
                    item.Click += new EventHandler(this.ToolSearchClicked);
                    position++;
                }
                else
                {
                    break;
                }
            }
        }

        void ToolSearchClicked(object sender, EventArgs e)
        {
            ToolStripMenuItem item = sender as ToolStripMenuItem;
            // If the Tag is not a LocalSearched, the list is left as it is.
            LocalSearched search = item.Tag as LocalSearched;
            if (search != null)
            {
                // Replays the stored search type, fields and term across all bibliographies. The
                // result is kept in the form's bibliographies field and also bound to the list.
                bibliographies = BuinessSpace.BLLBibliography.SearchByTermInAll(search.SearchType, search.SearchFields, search.Name);
                BibliographyList.SetDatasource(bibliographies);
            }
        }

        void menuItemSyncToggle_Click(object sender, EventArgs e)
        {
            // Normal, Stopped and Aborted are treated as idle, so the toggle starts a sync.
            if (BuinessSpace.Synchronization.Status == SynchronizeStatus.Normal
                || BuinessSpace.Synchronization.Status == SynchronizeStatus.Stopped
                || BuinessSpace.Synchronization.Status == SynchronizeStatus.Aborted)
            {
                BuinessSpace.Synchronization.Start();
            }
            if (BuinessSpace.Synchronization.Status == SynchronizeStatus.Runing)
            {
                // Stop only requests the stop. The message tells the user the sync will wind down
                // over the next few minutes.
                BuinessSpace.Synchronization.Stop();
                MessageBox.Show("注意: 此操作并不会立即停止同步程序，在接下来的几分钟内同步程序将尝试停止。",
                    "同步程序", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            if (BuinessSpace.Synchronization.Status == SynchronizeStatus.Failed)
            {
                // A Failed sync cannot be restarted from this menu; the user only gets a notice.
                MessageBox.Show("由于同步过程中产生错误，因此无法重新启动同步程序。", "同步程序", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }


        /// <summary>
        /// 切换选中项
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void BibliographyList_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// 点击任务按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void BackTaskToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The background-task view comes from GetInstance and is shown modally without an
            // owner window.
            ViewBackMission.GetInstance().ShowDialog();
        }

        /// <summary>
        /// 管理器菜单
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void menuItemJournalNameManager_Click(object sender, EventArgs e)
        {
            // The journal-name manager is a new modal dialog owned by this form each time.
            JournalNameManager jnm = new JournalNameManager();
            jnm.ShowDialog(this);
        }

        void MenuItemAutoDownloadFullText_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// 主窗体，创建FTP题录的
        /// </summary>
        void ButtonCreateBibliography_Click(object sender, EventArgs e)
        {
            // Forwards to the list's create handler with the original sender and arguments, the
            // same handler that menuItemNewBibliograhy uses.
            BibliographyList.CreateBibliography(sender, e);
        }

        /// <summary>
        /// 通过题录的guid搜索某个题录
        /// </summary>
        /// <param name="bibliographyId">题录Guid值</param>
        void SearchBibliographyById(Guid bibliographyId)
        {
            // Looks the entry up by its current id first, then retries with the value as an old
            // id. If the entry is missing, deleted or in the recycle bin, a notice is shown and
            // nothing is navigated.
            Bibliography bib = BuinessSpace.BLLBibliography.GetBibliographyByBibliograpyId(bibliographyId);
            if (bib == null)
            {
                bib = BuinessSpace.BLLBibliography.GetBibliographyByOldId(bibliographyId);
            }
            if (bib == null || (bib.Deleted == ItemDeleted.DeletedToRecycle || bib.Deleted == ItemDeleted.Deleted))
            {
                MessageBox.Show("该题录已被删除或存放在回收站中。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            // Selects the bibliography root node (NodeBibliography under NodeEvleVo) so the list
            // can hold the entry, then selects the entry by id and brings the form forward.
            EvleVoTree.Navigate.SelectedNode = EvleVoTree.Navigate.Nodes["NodeEvleVo"].Nodes["NodeBibliography"];
            BibliographyList.SelectedBibliographyById(bibliographyId);
            this.Activate();
        }

        /// <summary>
        /// 点击帮助菜单
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void StripBtnHelp_Click(object sender, EventArgs e)
        {
            try
            {
                // Help.ShowHelp opens whatever Helper.HelpNamespace names. Any exception is
                // reported to the user as a missing help file.
                Help.ShowHelp(this, Helper.HelpNamespace);
            }
            catch (Exception)
            {
                MessageBox.Show("抱歉,系统找不到帮助文件,建议您重新安装EvleVo程序或者联系技术支持。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        /// <summary>
        /// 点击帮助菜单
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void MenuItemGuide_Click(object sender, EventArgs e)
        {
            ShowHelpText showhelptd = new ShowHelpText();
            // The guide text window is shown modally without an owner.
            showhelptd.ShowDialog();
        }

        /// <summary>
        /// 获取快速键
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void MainForm_KeyDown(object sender, KeyEventArgs e)
        {
            // F1 goes to the same help handler as the help button. The form receives keys typed in
            // a focused child control only when KeyPreview is on.
            if (e.KeyCode == Keys.F1)
            {
                StripBtnHelp_Click(sender, e);
            }
        }

        /// <summary>
        ///  当升级插件完成之后，给予显示提示
        /// </summary>
        /// <param name="args"></param>
        /// <CreateTime>2012年09月05日</CreateTime>
        void AddinUpdate_IEAddinUpdateComplete(IEAddinUpdateCompleteEventArgs args)
        {
            // Success is decided by comparing UpdateResult with the fixed error text 插件更新出错; any
            // other text counts as success and becomes the balloon body.
            if (args.UpdateResult == "插件更新出错")
            {
                // 3000 is the balloon timeout in milliseconds. The error balloon has an empty
                // title, while the success balloon has one.
                this.notifyIcon.ShowBalloonTip(3000, "", args.UpdateResult, ToolTipIcon.Error);
                this.notifyIcon.Tag = "AddinUpdate";
            }
            else
            {
                this.notifyIcon.ShowBalloonTip(3000, "更新成功", args.UpdateResult, ToolTipIcon.Info);
                this.notifyIcon.Tag = "AddinUpdate";
            }
        }

        /// <summary>
        /// 因为以前合作伙伴使用的是临时的授权码
        /// 因此让合作伙伴续费到期之后，需要客户正式的购买，那么给予个正式的授权码
        /// </summary>
        /// <CreateTime>2013年10月15日</CreateTime>
        void CheckLicense()
        {
            // Pauses the calling thread for five seconds before any check is made.
            Thread.Sleep(5000);
            // No prompt is shown for an organization license, for an authorized license while
            // online, or for an authorized education license. Offline clients skip the rest
            // entirely, so only an online client without authorization gets further.
            if (Configuration.License.Type == LicenseType.Organization)
            {
                return;
            }
            if (Configuration.License.IsAuthorized && !Configuration.Network.WorkOffline)
            {
                return;
            }
            if (Configuration.License.IsAuthorized && Configuration.License.Type == LicenseType.Education)
            {
                return;
            }
            if (!Configuration.Network.WorkOffline)
            {
                // 当前应用的授权数量和客户端已经使用的授权数量
                int maxNum = Configuration.Popedom.LicenseMaxNumber;
                // maxNum is the number of licenses allowed and currentNum the number already used.
                // With 3 allowed and 1 used, 2 remain and the prompt can appear; with 3 of 3 used,
                // the difference is 0 and the method returns.
                int currentNum = Configuration.UserContext.Current.LicenseNumber;
                if (maxNum <= 0)
                {
                    return;
                }

                // 剩余授权数量
                if (maxNum - currentNum <= 0)
                {
                    return;
                }
                if (!Configuration.License.IsAuthorized)
                {
                    if (Configuration.UserContext.Current.IsInRole("Paid Users") || Configuration.UserContext.Current.IsInRole(
                        "Organizational Users"))
                    {
                        // Paid or organizational users without a serial number stop here, because
                        // the registration request needs it.
                        if (string.IsNullOrEmpty(EvleVo.KMS.Clients.Configuration.License.SerialNumber))
                        {
                            return;
                        }


                        // LicenseTip is a format string filled with maxNum and currentNum. An
                        // empty result suppresses the prompt.
                        string msg = string.Format(Configuration.Popedom.LicenseTip, maxNum, currentNum);
                        if (string.IsNullOrEmpty(msg))
                        {
                            return;
                        }
                        if (MessageBox.Show(msg, this.Text, MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk)
                           == DialogResult.Yes)
                        {
                            // Up to four attempts are made. Each failure before the fourth retries
                            // immediately; the fourth failure shows a message and ends the loop.
                            int times = 0;
                            while (true)
                            {
                                try
                                {
                                    times++;
                                    string registrationCode = this.synchronize.GetRegistrationCode(Configuration.UserContext.SessionId, EvleVo.KMS.Clients.Configuration.License.SerialNumber);
                                    // The code fetched for this session and serial number goes to
                                    // Register. Success is judged afterwards by IsAuthorized, not
                                    // by the call returning normally.
                                    Configuration.License.Register(registrationCode, 0);
                                    if (Configuration.License.IsAuthorized)
                                    {
                                        // Organizational users keep their license type. Other
                                        // users have the popedom license updated and the type
                                        // switched to Official.
                                        if (!Configuration.UserContext.Current.IsInRole("Organizational Users"))
                                        {
                                            Configuration.Popedom.UpdateLicense();
                                            Configuration.License.Type = LicenseType.Official;
                                        }
                                        this.Text = "EvleVo" + GetAssemblyVersion();
                                        this.Update();
                                        this.Refresh();

                                        // The used count is raised locally by one, for example
                                        // from 1 to 2, to account for the seat just taken.
                                        Configuration.UserContext.Current.LicenseNumber = ++currentNum;
                                        MessageBox.Show("本地软件授权成功，感谢使用 EvleVo 客户端软件。", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                    }
                                }
                                catch (InvalidRequestException x)
                                {
                                    if (times >= 4)
                                    {
                                        // LicenseNumberExceed gets its own explanation that basic
                                        // functions remain available. Any other request error
                                        // shows its type code.
                                        if (x.Type == InvalidRequestType.LicenseNumberExceed)
                                        {
                                            MessageBox.Show("无法完成对本地 EvleVo 客户端软件的授权，" +
                                             "由于您的 EvleVo 客户端软件的授权已经超过限制，" +
                                             "但是您尚可以使用 EvleVo 客户端软件的基本功能，" +
                                             "请访问 EvleVo 网站获取更多信息。"
                                             , this.Text, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                        }
                                        else
                                        {
                                            MessageBox.Show(string.Format("暂时无法完成对本地 EvleVo 客户端软件的授权，服务器返回以下错误代码: " +
                                                "{0}，请访问 EvleVo 网站获取或者联系技术支持人员寻求帮助。", x.Type), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                        }
                                        break;
                                    }
                                    else
                                    {
                                        continue;
                                    }
                                }
                                catch (Exception)
                                {
                                    if (times >= 4)
                                    {
                                        MessageBox.Show("暂时无法完成本地 EvleVo 客户端的授权，" +
                                            "请稍后再试。", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                        break;
                                    }
                                    else
                                    {
                                        continue;
                                    }
                                }
                                // Reached after an attempt that threw nothing, whether or not
                                // IsAuthorized became true, so an answer that does not authorize
                                // is not retried.
                                break;
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// 超期提示
        /// </summary>
        /// <CreateTime>2014年8月5日</CreateTime>
        void OverDueTip()
        {
            //检查授权
            if (Configuration.License.IsAuthorized && !Configuration.License.Overdue())
            {
                // RemmindDay is free text. The value 从不 turns reminders off; otherwise each run of
                // digits in it is read as a day threshold.
                string remindDay = Setting.RemmindDay;
                if (remindDay == "从不")
                {
                    return;
                }
                List<int> reminds = new List<int>();
                // Each run of digits becomes one number, so "30,7" gives [30, 7]. A run too large
                // for int fails Parse and is logged and skipped.
                foreach (Match val in Regex.Matches(remindDay, "\\d+"))
                {
                    try
                    {
                        reminds.Add(int.Parse(val.Value));
                    }
                    catch (Exception ex)
                    {
                        EventLogProcess.Write(ex);
                    }
                }

                if (reminds.Count > 0)
                {
                    // day1 is the first number, and day2 is the second number or -1 when only one
                    // is given.
                    int day1 = reminds[0];
                    int day2 = -1;

                    if (reminds.Count > 1)
                    {
                        day2 = reminds[1];
                    }

                    // Reminds when PayRemindDay lies between day2 and day1 inclusive, or equals 0.
                    // With "30,7", 12 days left reminds and 5 does not; with only "30", any value
                    // from -1 to 30 reminds.
                    if ((Configuration.UserContext.Current.PayRemindDay <= day1
                        && Configuration.UserContext.Current.PayRemindDay >= day2) ||
                        Configuration.UserContext.Current.PayRemindDay == 0)
                    {
                        foreach (NFLicense license in Configuration.Popedom.RemindLicense)
                        {
                            // The message comes from the first RemindLicense entry whose Values
                            // text equals day1, with PayRemindDay filled into its Description. An
                            // empty message ends the method silently.
                            if (license.Values == day1.ToString())
                            {
                                string msg = string.Format(license.Description, Configuration.UserContext.Current.PayRemindDay);
                                if (string.IsNullOrEmpty(msg))
                                {
                                    return;
                                }
                                MessageBox.Show(msg, "提示"
                                                , MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                break;
                            }
                        }
                    }
                }
                else
                {
                    // When the setting contains no numbers, each RemindLicense entry defines a
                    // ten-day window ending at its Values. Entries are tried from the last to the
                    // first, and the first match is shown.
                    NFLicense[] licenses = Configuration.Popedom.RemindLicense;
                    int lastVal = -1;

                    for (int i = licenses.Length - 1; i > -1; i--)
                    {
                        NFLicense license = licenses[i];
                        try
                        {
                            int currentVal = int.Parse(license.Values);
                            // For example, Values "30" gives the window 20 to 30, so PayRemindDay
                            // 25 shows that entry. PayRemindDay 0 always matches the first entry
                            // tried.
                            lastVal = currentVal - 10;
                            if ((Configuration.UserContext.Current.PayRemindDay <= currentVal && Configuration.UserContext.Current.PayRemindDay >= lastVal) ||
                                Configuration.UserContext.Current.PayRemindDay == 0)
                            {
                                string msg = string.Format(license.Description, Configuration.UserContext.Current.PayRemindDay);
                                if (string.IsNullOrEmpty(msg))
                                {
                                    break;
                                }
                                MessageBox.Show(msg, "提示"
                                                , MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                break;
                            }
                        }
                        catch
                        {
                            // A Values text that is not a number ends the search instead of moving
                            // on to the next entry.
                            break;
                        }
                    }
                }
            }
        }

        void MainForm_Activated(object sender, EventArgs e)
        {
        }

        void ButtonCreateBibliography_DropDownOpening(object sender, EventArgs e)
        {
            // Manual add and full-text import both require a regular folder or the bibliography
            // root to be selected.
            手动添加ToolStripMenuItem.Enabled = EvleVoTree.IsSelectedFolder || EvleVoTree.IsBibliographyRootNote;
            全文文件导入ToolStripMenuItem.Enabled = EvleVoTree.IsSelectedFolder || EvleVoTree.IsBibliographyRootNote;
        }

        void notifyIcon_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                Point point = Control.MousePosition;
                // A single left click only schedules a one-shot callback 500 ms later, passing the
                // click position as state; Timeout.Infinite prevents repeats. The
                // System.Threading.Timer callback runs on a thread-pool thread.
                notifyIcontimer = new System.Threading.Timer(this.notifyIcontimerTickProcess, point, 500, Timeout.Infinite);
            }
        }

        void notifyIcon_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                // A double click disposes the pending single-click timer, so its callback does not
                // run if it has not fired yet. Then the window is restored.
                if (notifyIcontimer != null)
                {
                    notifyIcontimer.Dispose();
                    notifyIcontimer = null;
                }

                try
                {
                    // Restores a minimized window without activating it and then brings it
                    // forward. Failures are ignored, and Show still runs.
                    IntPtr handle = this.Handle;
                    if (Win32APIs.IsIconic(handle) != IntPtr.Zero)
                    {
                        Win32APIs.ShowWindow(handle, Win32APIs.WindowState.SW_SHOWNOACTIVATE);
                    }
                    Win32APIs.SetForegroundWindow(handle);
                }
                catch (Exception)
                {
                }

                this.Show();
            }
        }

        private void 显示系统ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // Same restore sequence as the tray double click, followed by Show.
                IntPtr handle = this.Handle;
                if (Win32APIs.IsIconic(handle) != IntPtr.Zero)
                {
                    Win32APIs.ShowWindow(handle, Win32APIs.WindowState.SW_SHOWNOACTIVATE);
                }
                Win32APIs.SetForegroundWindow(handle);
            }
            catch (Exception)
            {
            }
            this.Show();
        }
        private void 隐藏系统ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Hiding keeps the process and the tray icon alive; nothing is closed.
            this.Hide();
        }
        private void 退出系统ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Setting _Exists before Close makes FormClosing skip the hide-or-close question, so
            // this exit really ends the window.
            this._Exists = true;
            this.Close();
        }
    }

}
