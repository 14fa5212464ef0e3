/*
 * Connects the main window to the rest of the client and drives its startup. DelegateRegister
 * fills static callback slots on EvleVoService and on many business and control classes, so code
 * that cannot see the form can still reach the bibliography list, folder tree, details panel and
 * tray icon. The layout helpers collapse and restore the tree and details panels, keeping the old
 * sizes in MemoryTreeWidth and MemoryDetailsHeight. LoadSystem may launch the IE updater,
 * registers these callbacks and the menu events, and, for users outside the offline role, starts
 * synchronization, transfers and a one-minute timer that polls system messages and runs full-text
 * search. Several helpers marshal onto the UI thread with Invoke, so they can be called from
 * worker threads.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Net;
using System.Threading;
using System.Web;
using System.Windows.Forms;
using Ixririo.EvleVo.Model;
using Ixririo.EvleVo.Tool;
using EvleVo.KMS.Clients.Business;
using EvleVo.KMS.Clients.Configuration;
using EvleVo.KMS.Clients.Model;
using EvleVo.KMS.Clients.Resources;
using EvleVo.KMS.Clients.UI.Controls;
using BuinessSpace = EvleVo.KMS.Clients.Business;
using AddinUpdate = EvleVo.KMS.Clients.Business.AddinUpdate;
using Attachment = Ixririo.EvleVo.Model.Attachment;
using MessageBox = System.Windows.Forms.MessageBox;
using System.Drawing;

namespace EvleVo.KMS.Clients.UI
{
    /// <summary>
    ///     文件窗口
    /// </summary>
    public partial class MainForm : Form
    {
        /// <summary>
        ///     注册委托
        /// </summary>
        public void DelegateRegister()
        {
            // Adds the Normal run state to StateList before any handler is registered. Each call
            // to DelegateRegister adds one more entry.
            StateList.Add(EvleVoRunstate.Normal);
            // Each assignment with = replaces the handler that EvleVoService held before, so the
            // last registration wins. OnEditBibliography is assigned twice below, both times with
            // EditBibliography.
            EvleVoService.OnGetStateList = new GetStateListHandler(GetStateListService);
            EvleVoService.OnGetMainWindow = new GetMainfromHandler(GetMainFormHandler);
            EvleVoService.OnGetSelectionBibliograhies = new GetSelectionBibliographiesHandler(GetSelectedBibliographies);   //查寻插入书目
            EvleVoService.OnImportBibliographies = new ImportBibliographiesHandler(ImportBibliographies);  //插入文件书目
            EvleVoService.OnAutoImportBibliographies = new AutoImportBibliographiesHandler(AutoImportBibliographies);
            EvleVoService.OnEditBibliography = new EditBibliographyHandler(EditBibliography);    //编辑插入书目信息
            EvleVoService.OnGetStyle = new GetStyleHandler(GetStyle);
            EvleVoService.OnInsertBibliograhy = new InsertBibliographyHandler(InsertBibliographyService);
            EvleVoService.OnGetJournalName = new GetJournalNameHandler(GetJournalName);
            EvleVoService.OnGetCountryEnName = new GetCountryEnNameHandler(GetCountryEnName);
            EvleVoService.OnGetCityEnName = new GetCityEnNameHandler(GetCityEnName);
            EvleVoService.OnGetPublisherEnName = new GetPublisherEnNameHandler(GetPublisherEnName);
            EvleVoService.OnGetGrantDrgreeUnitEnName = new GetGrantDrgreeUnitEnNameHandler(GetGrantDrgreeUnitEnName);
            EvleVoService.OnCreateBibliography = new CreateBibliographyHandler(CreateBibliography);
            EvleVoService.OnGetBibliography = new GetBibliographyHandler(GetBibliography);
            EvleVoService.OnEditBibliography = new EditBibliographyHandler(EditBibliography);
            EvleVoService.OnGetStyleByName = new GetStyleByNameHandler(GetStyleByName);
            EvleVoService.OnGetJournalNamesById = new GetJournalNamesByIdHandler(GetJournalNamesById);
            EvleVoService.OnProofReadNumber = new ProofReadNumberHandler(ProofReadNumber);
            EvleVoService.OnGetProofSetting = new GetProofReadSettingHandler(GetProofReadSetting);
            EvleVoService.OnAddInNumber = new AddInNumberHandler(AddInNumber);
            EvleVoService.OnGetVersion = new GetVersionHandler(GetVersion);
            EvleVoService.OnGetProduct = new GetProductHandler(GetProduct);
            EvleVoService.OnProofread = new ProofreadHandler(Proofread); //校对
            EvleVoService.OnBackgroundProofRead = new BackgroundProofReadHandler(BackgroundProofRead);
            EvleVoService.OnIsDownLoad = new IsDownLoad(IsAutoBibliography);
            EvleVoService.OnIsShowInformation = new IsShowInfor(IsShowInformation);

            //检测文献自动更新
            EvleVo.KMS.Clients.Business.BackgroundProofRead.OnCheckHost += new BuinessSpace.CheckHostHandler(CheckWebURL);
            // This line and the one above use +=, unlike the EvleVoService slots. Calling
            // DelegateRegister a second time would attach CheckWebURL and
            // SiteSearch_OnGetInnerHtml again, and each would then run once per attachment.
            EvleVo.KMS.Clients.Business.SiteSearch.OnGetInnerHtml += new BuinessSpace.GetInnerHtmlHanlder(SiteSearch_OnGetInnerHtml);
            EvleVoService.OnIsProofRead = new IsProofRead(IsProofRead);


            // The table, the note page and the attachment page all send an edited bibliography
            // back through BibliographyList.UpdateItem, so every edit path refreshes the same list
            // row.
            BibliographyTable.AfterEditHandle = delegate(Bibliography bibliography)
            { BibliographyList.UpdateItem(bibliography); };
            // The delegate reads EvleVoTree.IsEnabled each time it is called, so the table follows
            // the tree's current state rather than a value captured here.
            BibliographyTable.isEnabled = delegate { return EvleVoTree.IsEnabled; };
            BibliographyDetails.pageNote.UpdateBib = delegate(Bibliography bibliography)
            { BibliographyList.UpdateItem(bibliography); };
            BibliographyDetails.pageAttachement.UpdateBibliography = delegate(Bibliography bibliography)
            { BibliographyList.UpdateItem(bibliography); };
            BibliographyList.ViewSelectedAndAllCountEvent = new UI.Controls.ViewSelectedAndAllCount(ViewSelectedAndAllCountService);
            // When the list asks for it, the details panel is emptied, for example when no
            // bibliography remains selected.
            BibliographyList.ClearDetails = delegate
            {
                BibliographyDetails.Clear();
            };   //清空详细显示

            // These predicates let BibliographiesList ask what kind of tree node is selected
            // without holding a reference to the tree. Each one is evaluated at call time.
            BibliographiesList.IsBibliographyRootNote = delegate { return EvleVoTree.IsBibliographyRootNote; };
            BibliographiesList.IsBibliographyType = delegate { return EvleVoTree.IsBibliographyType; };
            BibliographiesList.IsRecycle = delegate { return EvleVoTree.IsRecycle; };
            BibliographiesList.IsAuthor = delegate { return EvleVoTree.IsAuthors; };
            // Viewing a bibliography and inserting a note are both forwarded to the details panel,
            // which shows or edits the entry that was passed in.
            BibliographiesList.ViewBibliography = delegate(Bibliography bibliography)
            { BibliographyDetails.Event_SelectedBibliography(bibliography); };
            BibliographiesList.InsertsNote = delegate(Bibliography bibliography)
            { BibliographyDetails.Event_InsertNote(bibliography); };

            BibliographiesList.SelectedTag = delegate(string value, Bibliography current)
            { BibliographyDetails.SelectedTabPage(value, current); };


            // The tree's context actions are routed to the list's own click handlers, with the
            // original sender and event arguments, so both menus share one implementation.
            Tree.RevertAll = delegate(object sender, EventArgs e)
            { BibliographyList.RevertAll_Click(sender, e); };
            Tree.RevertSelect = delegate(object sender, EventArgs e)
            { BibliographyList.RevertSelected_Click(sender, e); };
            Tree.DeleteAll = delegate(object sender, EventArgs e)
            { BibliographyList.DeleteAll_Click(sender, e); };
            Tree.DeleteSelect = delegate(object sender, EventArgs e)
            { BibliographyList.DeleteSelected_Click(sender, e); };
            // The tree turns the duplicate-search toolbar button on or off through this callback.
            Tree.BottonEnabled = delegate(bool isEnabled) { ButtonReapeterSearch.Enabled = isEnabled; };
            BibliographiesList.SelectedTreeNode = delegate { return EvleVoTree.Navigate.SelectedNode; };

            // AttachmentManager gets the current selection and the active detail tab lazily, so it
            // always sees what is selected when it runs.
            AttachmentManager.CurrentBibliography = delegate { return BibliographyList.GetSelectedBibliography(); };
            AttachmentManager.CurrentPage = delegate { return BibliographyDetails.SelectedTabPage(); };
            AttachmentManager.ViewBibliography = delegate(Bibliography bibliography)
            { BibliographyDetails.Event_SelectedBibliography(bibliography); };

            // MenuItemBatDelAttachment_Click later calls Proxies.CURRENTFOLDER to find which
            // folder's list to reload after deleting attachments.
            Proxies.CURRENTFOLDER = delegate { return EvleVoTree.CurrentFolder; };
            // The folder path is resolved from the tree at call time for the attachment manager,
            // the file import and the bibliography import alike.
            AttachmentManager.SelectedPath = delegate { return EvleVoTree.GetFolderPath(); };
            ImportFile.SelectedPath = delegate { return EvleVoTree.GetFolderPath(); };
            ImportBibliography.folderPath = delegate { return EvleVoTree.GetFolderPath(); };
            FolderBrowser.LoadTree = delegate(TreeStatus treeStatus) { EvleVoTree.Load_Folder(treeStatus); };
            // With isAll true the list returns every bibliography it holds; with false it returns
            // only the selected ones.
            PageNote.selectedBibliography = delegate(bool isAll)
            {
                return isAll ? BibliographyList.GetAllBibliographies() : BibliographyList.GetSelectedBibliographies();
            };
            // The operation code from uploads and downloads is ignored. Every report, whatever the
            // operation, refreshes the bibliography's row.
            EvleVo.KMS.Clients.Business.UpLoad.UpdateBib = delegate(Bibliography bibliography, int opration)
            { BibliographyList.UpdateItem(bibliography); };
            EvleVo.KMS.Clients.Business.DownLoad.UpdateBib = delegate(Bibliography bibliography, int opration)
            { BibliographyList.UpdateItem(bibliography); };
            proofReadList1.suspendEvent += new EvleVo.KMS.Clients.Business.SuspendEvent(EvleVo.KMS.Clients.Business.BackgroundProofRead.SuspendEventClick);
            // Both the proofreading service and Synchronization end up in ShowNotifyProofRead.
            // That method sleeps for three seconds, so the notifying thread is held for that time.
            EvleVo.KMS.Clients.Business.BackgroundProofRead.ShowNotify = delegate(string title, string text) { ShowNotifyProofRead(title, text); };
            BuinessSpace.Synchronization.ShowNotify = new ShowNotifyIcon(ShowNotifyProofRead);

            //搜索统计不符合标准的条目          
            ShowProofReadReportTest.SearchId = delegate(Guid bibliographyId)
            {
                SearchBibliographyById(bibliographyId);
            };
            //IE插件更新发消息
            EvleVo.KMS.Clients.Business.AddinUpdate.IEAddinUpdateComplete += new AddinUpdate.IEAddinUpdateCompleteHandle(AddinUpdate_IEAddinUpdateComplete);
            //插入邀请分享文献
            ShareBibliographyChoose.AddBibliographies = delegate(List<Bibliography> bibliographies)
            {
                // Bibliographies accepted from a share invitation are inserted straight into the
                // visible list.
                BibliographyList.InsertBibliography(bibliographies);
            };
            //文献自动更新处理
            BibliographyAutoUpdateProcess.ShowNotify = delegate(string title, string text)
            {
                // Here the Tag holds the message text itself, while ShowNotifyProofRead and
                // SystemMessageUpdate store fixed marker strings. The 3000 ms given to
                // ShowBalloonTip is only a timeout hint to the shell.
                notifyIcon.Tag = text;
                notifyIcon.ShowBalloonTip(3000, title, text, ToolTipIcon.Info);
            };

            // Makes the main window visible again and brings it to the front when an import asks
            // for it.
            ImportBibliography.Methodinvoker = delegate
            {
                Show();
                Activate();
            };
            
            // The title is "EvleVo" followed directly by GetAssemblyVersion's text, with no
            // separator added here.
            GetPopedomFromService.setMainText = delegate { this.Text = "EvleVo" + GetAssemblyVersion(); };
        }

        /// <summary>
        /// 浏览器控件获取网页源代码
        /// 为解决页面还未读取完成时,获取到的源代码不正确的问题
        /// 循环获取多次,直到本次导航的网页读取完成
        /// </summary> 
        /// <param name="url"></param>
        /// <returns></returns>
        private string SiteSearch_OnGetInnerHtml(string url)
        {
            // Fetches a page's HTML through a WebBrowser control and returns it once DocumentCompleted
            // has stored this navigation's body in InnerHtml.
            string result = string.Empty;
            string html;
            // The WebBrowser is a control, so it is created on the UI thread through Invoke. The
            // DocumentCompleted handler is attached only while WebProxy is still null, so it is
            // added once for the browser's lifetime. This method must run off the UI thread: its
            // polling loop sleeps, and DocumentCompleted plus the Invoke inside its handler both
            // need the UI thread to be free. Run on the UI thread, the loop would never end.
            if (WebProxy == null)
            {
                Invoke(new MethodInvoker(delegate
                {
                    WebProxy = new WebBrowser();
                    // On the first call this navigation is followed by the Navigate in the next
                    // Invoke, which starts the page load again for the same url.
                    WebProxy.Navigate(url);
                    WebProxy.DocumentCompleted += new WebBrowserDocumentCompletedEventHandler(WebProxy_DocumentCompleted);
                }));
            }
            result = string.Empty;
            // InnerHtml is cleared on the UI thread together with the navigation. The loop below
            // waits until DocumentCompleted stores the new body.
            Invoke(new MethodInvoker(delegate
            {
                InnerHtml = null;
                WebProxy.Navigate(url);
            }));
            // This polls once a second and has no timeout. It returns after the page has finished
            // loading, so the calling thread blocks until then.
            while ((html = InnerHtml) == null)
            {
                Thread.Sleep(1000);
            }
            result = html;
            return result;
        }

        void WebProxy_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            // DocumentCompleted runs on the UI thread, and Invoke from there runs the delegate at
            // once. The result is written through the same marshaled path that the polling code
            // reads.
            Invoke(new MethodInvoker(delegate
           {
               // A null body text is stored as an empty string. Only a non-null value ends the
               // wait loop in SiteSearch_OnGetInnerHtml, so an empty page still counts as
               // finished.
               InnerHtml = WebProxy.Document.Body.InnerHtml ?? string.Empty;
           }));
        }
        /// <summary>
        /// 设置窗口最大化
        /// </summary>
        private void SetMaxStyle()
        {
            // Wrapped in Invoke so that other threads can ask for the window to be maximized and
            // focused.
            Invoke(new MethodInvoker(delegate
            {
                WindowState = FormWindowState.Maximized;
                Activate();
            }));
        }

        /// <summary>
        /// 设置查询的样式
        /// </summary>
        private void SetSearchStyle()
        {
            // Collapses the details area and the tree, so the list gets most of the window, then
            // calls ActiveForm with the window handle.
            Invoke(new MethodInvoker(delegate
            {
                HiddenDetails();
                HiddenTree();
                ActiveForm(Handle, 5);
            }));
        }

        /// <summary>
        /// 隐藏导航器
        /// </summary>
        private void HiddenTree()
        {
            // The width is remembered so that DisplayTree can restore it. The tree shrinks to the
            // width of the toggle button. Unlike HiddenOrDisplayNavigate, this leaves
            // SplitterLightRight enabled.
            MemoryTreeWidth = PanelTree.Width;
            PanelTree.Width = ButtonViewAndDisplayTree.Width;
            TreeState = TreeState.HiddenTree;
        }

        /// <summary>
        /// 隐藏详细信息区
        /// </summary>
        private void HiddenDetails()
        {
            // The height is remembered for DisplayDetails. The panel is kept at 10 px rather than
            // 0, and KeepWidth saves that 10 unchanged.
            MemoryDetailsHeight = PanelDetails.Height;
            PanelDetails.Height = 10;
        }

        /// <summary>
        /// 恢复导航区
        /// </summary>
        private void DisplayTree()
        {
            // int.MinValue is treated as "no width remembered", so the tree is left as it is until
            // HiddenTree or the toggle has stored a width. SplitterLightRight is not touched here.
            if (MemoryTreeWidth != int.MinValue)
            {
                PanelTree.Width = MemoryTreeWidth;
                TreeState = TreeState.ViewTree;

            }
        }

        /// <summary>
        /// 恢复详细信息区
        /// </summary>
        private void DisplayDetails()
        {
            // Same rule as DisplayTree: the height is restored only if HiddenDetails has stored a
            // value other than int.MinValue.
            if (MemoryDetailsHeight != int.MinValue)
            {
                PanelDetails.Height = MemoryDetailsHeight;
            }
        }

        /// <summary>
        ///     导航器状态
        /// </summary>
        private void HiddenOrDisplayNavigate()
        {
            // Toggles between the two states. Hiding shrinks the tree to the width of
            // PanelViewAndHiddenTree and disables the splitter, so the collapsed panel cannot be
            // dragged open. Any other TreeState value changes nothing.
            if (TreeState == TreeState.ViewTree)
            {
                MemoryTreeWidth = PanelTree.Width;
                PanelTree.Width = PanelViewAndHiddenTree.Width;
                TreeState = TreeState.HiddenTree;
                SplitterLightRight.Enabled = false;
            }
            else if (TreeState == TreeState.HiddenTree)
            {
                // This branch restores MemoryTreeWidth without the int.MinValue check that
                // DisplayTree makes. It relies on the ViewTree branch or HiddenTree having stored
                // a width first.
                PanelTree.Width = MemoryTreeWidth;
                TreeState = TreeState.ViewTree;
                SplitterLightRight.Enabled = true;
            }
        }

        /// <summary>
        ///     绑定资源文件
        /// </summary>
        private void BindResources()
        {
            ButtonAddWord.BackgroundImage = Resources.InsertToWord;
            ButtonPersonalPage.BackgroundImage = Resources.PersonalPage;
            ButtonInsertToWord.Image = Resources.InsertToWord;
            ButtonSearch.Image = Resources.BibliographySearch;
            ButtonReapeterSearch.Image = Resources.SearchResult;
            ButtonSearchSetting.Image = Resources.SetSearchCriteria;
            menuItemNewBibliograhy.Image = Resources.NewBibliography;
            MenuItemFolderState.Image = Resources.FolderStatistics;
            MenuItemExportBibliography.Image = Resources.ExportBibliography;
            MenuItemUpMove.Image = Resources.arrow_up;
            MenuItemDownMove.Image = Resources.arrow_down;
            MenuItemLeftMove.Image = Resources.arrow_left;
            MenuItemShareFolder.Image = Resources.ShareFolder;
            MenuItemCreateBibliography.Image = Resources.NewBibliography;
            MenuItemEditBibliography.Image = Resources.EditBibliography;
            MenuItemDeleteCurrentBibliography.Image = Resources.DeleteFromCurrent;
            MenuItemDeleteAllBibliography.Image = Resources.DeleteFromAll;
            MenuItemCreateAttachment.Image = Resources.AddAttachment;
            MenuItemMark.Image = Resources.Mark;
            MenuItemShare.Image = Resources.ShareFolder;
            MenuItemLocalSearch.Image = Resources.Search;
            menuItemStyleManager.Image = Resources.StyleManager;
            menuItemHome.Image = Resources.Home;
            menuItemOptions.Image = Resources.Options;
            MenuItemSoftRegister.Image = Resources.RegisterSoftware;
            MenuItemUserRegister.Image = Resources.UserRegister;
            MenuItemAbout.Image = Resources.AboutEvleVo;
            menuItemExit.Image = Resources.Exit;

            ButtonCreateBibliography.Image = Resources.NewBibliography;
            StripBtnHelp.Image = Resources.helpP;
            Icon = Resources.EvleVo;
            // The sync status image is set inside a try block. If it fails, the exception is
            // logged and the button keeps its previous image while the rest of the form loads.
            try
            {
                btnSyncStatus.Image = Resources.SyncReady;
            }
            catch (Exception ex)
            {
                EventLogProcess.Write(ex);
            }
        }

        /// <summary>
        ///     恢复上次窗口位置
        /// </summary>
        private void LoadWidth(out int rigthWidth, out int downHeight, out int treeWidth)
        {
            // The out values are set to zero first so that they are defined even when reading
            // Setting throws.
            rigthWidth = 0; downHeight = 0; treeWidth = 0;
            try
            {
                rigthWidth = Setting.RightWidth;
                downHeight = Setting.DownHeight;
                treeWidth = Setting.TreeWidth;
                // A negative saved width falls back to a seventh of the form width. For example, a
                // 1400 px form gives 200. A negative height falls back to a third of PanelRight,
                // so 600 gives 200. treeWidth has no such correction.
                if (rigthWidth < 0)
                {
                    rigthWidth = Width / 7;
                }
                if (downHeight < 0)
                {
                    downHeight = PanelRight.Height / 3;
                }
            }
            catch
            {
                // When reading fails, the first two values get the same fallbacks. treeWidth keeps
                // whatever was read before the failure, and stays 0 if nothing was read.
                rigthWidth = Width / 7;
                downHeight = PanelRight.Height / 3;
            }
        }

        /// <summary>
        /// 补足关闭系统时移动框的宽，高不正确的问题
        /// </summary>
        private void KeepWidth()
        {
            Setting.RightWidth = PanelRight.Width;
            // A details height of 0 is stored as 300, so a panel that had shrunk to nothing
            // reopens at a usable size next time.
            Setting.DownHeight = PanelDetails.Height == 0 ? 300 : PanelDetails.Height;
            Setting.TreeWidth = PanelTree.Width;
        }

        /// <summary>
        /// 显示校对提示气泡
        /// </summary>
        /// <param name="title"></param>
        /// <param name="text"></param>
        private void ShowNotifyProofRead(string title, string text)
        {
            // The icon is made visible so the balloon can appear even if the tray icon was hidden.
            // The 20000 ms passed to ShowBalloonTip is a hint that the shell may shorten.
            notifyIcon.Visible = true;
            notifyIcon.ShowBalloonTip(20000, title, text, ToolTipIcon.Info);
            // The Tag marks this balloon as a proofreading notice, while Text shows the message as
            // the tray tooltip when it fits.
            notifyIcon.Tag = "ShowNotifyProofRead";
            try
            {
                // Setting NotifyIcon.Text throws ArgumentException when the text is longer than
                // the limit. In that case the previous tooltip stays in place.
                notifyIcon.Text = text;
            }
            catch (ArgumentException)
            {
            }
            // Blocks the calling thread for three seconds after every notice. Notices arriving one
            // after another are therefore spaced at least that far apart. If called on the UI
            // thread, the window freezes for that time.
            Thread.Sleep(3000);
        }

        /// <summary>
        ///     关闭设计器
        /// </summary>
        private void CloseDesgionLayout()
        {
            // Each container gets ResumeLayout(false) and then PerformLayout, so its pending
            // layout is applied once. The form itself is resumed last, so its own layout runs
            // after all of its children have settled.
            PanelMenu.ResumeLayout(false);
            PanelMenu.PerformLayout();
            MainMenu.ResumeLayout(false);
            MainMenu.PerformLayout();
            ((ISupportInitialize)(ButtonPersonalPage)).EndInit();
            ((ISupportInitialize)(ButtonAddWord)).EndInit();
            PanelStatue.ResumeLayout(false);
            PanelStatue.PerformLayout();
            statusBar.ResumeLayout(false);
            statusBar.PerformLayout();
            PanelTree.ResumeLayout(false);
            PanelTree.PerformLayout();
            toolTree.ResumeLayout(false);
            toolTree.PerformLayout();
            PanelViewAndHiddenTree.ResumeLayout(false);
            PanelViewAndHiddenTree.PerformLayout();
            PanelRight.ResumeLayout(false);
            panel1.ResumeLayout(false);
            panel1.PerformLayout();
            ((ISupportInitialize)(BibliographyList)).EndInit();
            toolList.ResumeLayout(false);
            toolList.PerformLayout();
            PanelDetails.ResumeLayout(false);
            toolbar.ResumeLayout(false);
            toolbar.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }

        /// <summary>
        ///     恢复上次窗口位置
        /// </summary>
        private void RevertLastLayout()
        {
            // LoadWidth supplies the saved sizes. In the designer, fixed sizes are used instead,
            // so the saved settings do not affect the layout being edited.
            int rightWidth = 0;
            int downHeight = 0;
            int treeWidth = 0;
            LoadWidth(out rightWidth, out downHeight, out treeWidth);
            if (DesignMode)
            {
                PanelRight.Location = new Point(500, 55);
                PanelDetails.Size = new Size(703, 400);
                PanelTree.Size = new Size(200, 515);
                return;
            }
            // The saved right width becomes PanelRight's X position at a top of 55. The details
            // panel keeps a fixed width of 703, and only its height is restored.
            PanelRight.Location = new Point(rightWidth, 55);
            PanelDetails.Size = new Size(703, downHeight);
            PanelTree.Size = new Size(treeWidth, 515);
            ButtonViewAndDisplayTree.Location = new Point(0, 195);
        }

        /// <summary>
        ///     加载数据
        /// </summary>
        private void LoadData()
        {
            // Registers every folder id returned by BLLFolder.Display in the CacheData singleton.
            // Nothing else from the folders is cached here.
            List<Ixririo.EvleVo.Model.Folder> folders = BLLFolder.Display();
            foreach (Ixririo.EvleVo.Model.Folder folder in folders)
            {
                CacheData.GetInstance().AddFolder(folder.FolderId);
            }
        }

        /// <summary>
        /// 设置状态栏显示当前使用的样式
        /// </summary>
        /// <param name="document"></param>
        private void SetStyle(EvleVo.KMS.Clients.Model.DocumentStyle document)
        {
            // A null document clears both the status text and the tooltip.
            if (document == null)
            {
                CurrentDocumentStyle.Text = string.Empty;
                CurrentDocumentStyle.ToolTipText = string.Empty;
                return;
            }
            // An empty or null CurrentStyle shows a placeholder instead. The tooltip joins the
            // document name and the shown text with full-width parentheses. For example,
            // "Paper.docx" with style "APA" gives "Paper.docx（APA）".
            CurrentDocumentStyle.Text = string.IsNullOrEmpty(document.CurrentStyle) ? "暂无使用的样式" : document.CurrentStyle;
            string tipText = document.DocumentName + "（" + CurrentDocumentStyle.Text + "）";
            CurrentDocumentStyle.ToolTipText = tipText;
            // Update and Refresh force the status bar to repaint right away instead of waiting for
            // the next paint message.
            Update();
            Refresh();
        }


        /// <summary>
        /// 无限次显示任务栏消息.
        /// </summary>
        /// <param name="obj">消息类型</param>
        private void notifyIcontimerTickProcess(object obj)
        {
            // The timer callback runs off the UI thread, so the context menu is shown through
            // Invoke. obj must be a boxed Point, otherwise the cast in ShowNotifyContextMenuInvoke
            // throws InvalidCastException.
            Invoke(new TimerCallback(ShowNotifyContextMenuInvoke), new object[] { obj });
        }

        /// <summary>
        /// 入口函数.
        /// </summary>
        /// <param name="obj">信息.</param>
        private void ShowNotifyContextMenuInvoke(object obj)
        {
            Point p = (Point) obj;
            // The tray icon's ContextMenuStrip opens at the given screen point. The strip must
            // already be assigned.
            notifyIcon.ContextMenuStrip.Show(p);
        }

        #region 快捷菜单事件

        /// <summary>
        /// 查找重复条目显示处理
        /// </summary>
        private void MenuItemSearchReapeter_Click(object sender, EventArgs e)
        {
            // Opens the duplicate finder as a modal dialog owned by this form, so the main window
            // waits until it closes. The dialog handlers below follow the same pattern.
            var form = new DuplicateBibliography();
            form.ShowDialog(this);
        }



        private void menuItemAttachmentManager_Click(object sender, EventArgs e)
        {
            var manager = new AttachmentManager();
            manager.ShowDialog(this);
        }

        private void menuItemStyleManager_Click(object sender, EventArgs e)
        {
            var styleManager = new StyleManager();
            styleManager.ShowDialog(this);
        }

        private void menuItemOptions_Click(object sender, EventArgs e)
        {
            SystemSetting setting = new SystemSetting();
            setting.ShowDialog(this);

        }

        private void menuItemOnlineDatabaseManager_Click(object sender, EventArgs e)
        {
            OnlineDatabaseManager nlineFrm = new OnlineDatabaseManager();
            nlineFrm.ShowDialog(this);
        }



        /// <summary>
        /// 退出系统
        /// </summary>
        private void menuItemExit_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void menuItemHome_Click(object sender, EventArgs e)
        {
            // Opens the product home page through the shell, so the user's default browser handles
            // it.
            System.Diagnostics.Process.Start("http://www.homepage.example/");
        }
        #endregion

        #region  Event

        /// <summary>
        /// 删除失效附件链接
        /// </summary>
        /// <param name="sender">当前对象</param>
        /// <param name="e">事件参数</param>
        private void MenuItemBatDelAttachment_Click(object sender, EventArgs e)
        {
            // Nothing is deleted unless the user confirms with OK. Cancel leaves every attachment
            // in place.
            DialogResult result = System.Windows.Forms.MessageBox.Show("附件链接删除后不可恢复，确认删除?", "失效链接删除", MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk);
            if (result == DialogResult.OK)
            {
                // A null or empty result ends the scan with the same "nothing found" message as a
                // scan that deletes nothing.
                List<Bibliography> list = BuinessSpace.BLLBibliography.GetBibliographiesByNoDeleted();
                if (list == null || list.Count <= 0)
                {
                    System.Windows.Forms.MessageBox.Show("没有发现失效链接。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
                int n = 0;
                foreach (var item in list)
                {
                    if (item == null)
                    { continue; }

                    List<Attachment> attacts = BuinessSpace.BLLAttachment.GetAttachmentsByBibliographyId(item.BibliographyId);
                    if (attacts == null || attacts.Count <= 0)
                    { continue; }
                    foreach (var attachment in attacts)
                    {
                        if (attachment == null)
                        { continue; }

                        // Only attachments other than WebLink and Relevant are checked against the
                        // file system. The address of those two types is not treated as a local
                        // path here.
                        if (attachment.Type == AttachmentType.WebLink || attachment.Type == AttachmentType.Relevant)
                        { continue; }

                        // An attachment counts as dead when its address is empty or no file exists
                        // there. It is deleted and counted. For example, one missing PDF and one
                        // web link on the same entry give n = 1.
                        if (string.IsNullOrEmpty(attachment.Address) || !File.Exists(attachment.Address))
                        {
                            BuinessSpace.BLLAttachment.Delete(attachment, item);
                            n += 1;
                            // 判断是否为当前附件，为当前附件则将LocalFullText置为空
                            if (item.LocalFulltext == attachment.Address)
                            {
                                item.LocalFulltext = "";
                                BuinessSpace.BLLBibliography.Update(item);
                            }
                        }

                    }
                }
                // n stays 0 when every local attachment still exists, and the user sees the same
                // message as for an empty list.
                if (n <= 0)
                {
                    MessageBox.Show("没有发现失效链接。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }

                MessageBox.Show("删除完成，共删除" + n + "条失效附件链接。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                // After deleting, the currently selected folder is reloaded, so rows show the
                // updated attachment state. The null checks cover a proxy that is not registered
                // and a tree with no folder selected.
                if (EvleVo.KMS.Clients.UI.Controls.Proxies.CURRENTFOLDER != null)
                {
                    Folder folder = EvleVo.KMS.Clients.UI.Controls.Proxies.CURRENTFOLDER();
                    if (folder != null)
                    {
                        List<Bibliography> bibliographies = BuinessSpace.BibliographyBLL.SearchBibliographiesByFolderID(folder.FolderId);
                        BibliographyList.SetDatasource(bibliographies);
                    }
                }
            }
        }


        private void ButtonViewAndDisplayTree_Click(object sender, EventArgs e)
        {
            // The button toggles the tree; see HiddenOrDisplayNavigate for how the width and the
            // splitter change.
            HiddenOrDisplayNavigate();
        }


        /// <summary>
        /// 加载程序
        /// </summary>
        private void LoadSystem()
        {
            

            #region patch 2011-05-17
            // Launches Updating.exe quietly only when the IE upgrade entry is set to run from the
            // application automatically, and only when the next due date is today or has passed.
            if ((Configuration.GetUpgrade(Productes.IE).UpdateOn == "Application") && Configuration.GetUpgrade(Productes.IE).UpdateType == "Autorun")
            {
                DateTime lastUpdateTime = Configuration.GetUpgrade(Productes.IE).LastUpdate;
                // FrequencyOfUpdate is a day count held as text and parsed as a double. For
                // example, a last update on the 1st with "7" gives a due date of the 8th. A date
                // that has already passed also triggers a launch.
                DateTime nextUpdateTime = lastUpdateTime.AddDays(double.Parse(Configuration.GetUpgrade(Productes.IE).FrequencyOfUpdate));
                if (nextUpdateTime.Date <= DateTime.Now.Date)
                {
                    // LastUpdate is moved to now before the updater starts, so the next due date
                    // is counted from this launch. A FrequencyOfUpdate that is not a number makes
                    // double.Parse throw out of LoadSystem before any registration.
                    Configuration.GetUpgrade(Productes.IE).LastUpdate = DateTime.Now;
                    System.Diagnostics.ProcessStartInfo psi = new System.Diagnostics.ProcessStartInfo(Path.Combine(Application.StartupPath, "Updating.exe"));
                    psi.Arguments = "/q";
                    System.Diagnostics.Process.Start(psi);
                }
            }

            #endregion

            // Callbacks are registered before synchronization and the transfer services start.
            // Their ShowNotify and UpdateBib hooks are therefore set by the time they first fire.
            DelegateRegister();

            RegisterMenuEvent();

            #region 同步

            // Users in the "Offline Users" role get none of the background services below; for
            // them only the sync status button is hidden.
            if (!Configuration.UserContext.Current.IsInRole("Offline Users"))
            {
                // The synchronization event handlers are attached before Start, so events raised
                // early in the first run still reach the form.
                BuinessSpace.Synchronization.ItemSynchronizing += new ItemSynchronizingEventHandler(Synchronization_ItemSynchronizing);
                BuinessSpace.Synchronization.ItemSynchronized += new ItemSynchronizedEventHandler(Synchronization_ItemSynchronized);
                BuinessSpace.Synchronization.ItemConflicted += new ItemConflictedEventHandler(Synchronization_ItemConflicted);
                BuinessSpace.Synchronization.SynchronizeError += new SynchronizeErrorEventHandler(Synchronization_SynchronizeError);
                BuinessSpace.Synchronization.Start();//开始同步
                UpLoad.UploadFileStrat();
                AddinUpdate.IEAddinUpdate();
                BibliographyAutoUpdateProcess.BibliographyAutoUpdate();
                DownLoad.DownloadFileStrat();
                DownLoadStyle.DownLoadStyleStart();
                //全文检索
                System.Timers.Timer timer = new System.Timers.Timer();
                // A 60000 ms interval with AutoReset gives one tick a minute. Elapsed runs on a
                // thread-pool thread, not the UI thread.
                timer.Interval = 60000;
                timer.AutoReset = true;
                timer.Elapsed += new System.Timers.ElapsedEventHandler(timer_Elapsed);
                timer.Start();
                //发送异常日志
                EventLogProcess.SendAllExpception();
            }
            else
            {
                btnSyncStatus.Visible = false;
            }
            #endregion 同步
            // The license check and the overdue notice run for offline and online users alike,
            // after synchronization has been set up.
            CheckLicense();
            OverDueTip();

        }
        void timer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            // Each tick starts a new thread to fetch messages and then runs
            // FullTextSearch.StartSearch on the timer thread. Exceptions from the tick and from
            // the message thread are swallowed, so a failed poll simply waits for the next minute.
            try
            {
                Thread thrd;
                ThreadStart ths = () =>
                {
                    try
                    {
                        List<Ixririo.EvleVo.Model.SystemMessage> messagesList = EvleVo.KMS.Clients.Business.SystemMessage.GetNewMessages();

                        // On the worker thread InvokeRequired is true, so the message list is
                        // passed to SystemMessageUpdate on the UI thread. An exception thrown
                        // there comes back through Invoke and is swallowed by the catch block.
                        if (this.InvokeRequired)
                        {
                            SystemMessageUpdateHandle shandle = new SystemMessageUpdateHandle(this.SystemMessageUpdate);
                            this.Invoke(shandle, new object[] { messagesList });
                        }
                        else
                        {
                            this.SystemMessageUpdate(messagesList);
                        }
                    }
                    catch { }
                };
                thrd = new Thread(ths);
                thrd.Start();
                FullTextSearch.StartSearch();
            }
            catch { }
        }



        private void SystemMessageUpdate(List<Ixririo.EvleVo.Model.SystemMessage> messagesList)
        {
            // Only a non-empty list raises the balloon. The Tag marks it as a system-message
            // notice, in contrast to the marker string and message text stored by the other
            // notices. A null list throws inside this method, and the worker thread's catch
            // absorbs it.
            if (messagesList.Count > 0)
            {
                notifyIcon.ShowBalloonTip(3000, "系统消息", "你有新的邀请信息,点击查看", ToolTipIcon.Info);
                notifyIcon.Tag = "SystemMessage";
            }
        }

        #endregion

    }
}
