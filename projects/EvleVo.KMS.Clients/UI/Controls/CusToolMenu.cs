/*
 * Drives a toolbar control whose picture boxes act as buttons: creating, importing and adding
 * bibliography entries, inserting the selected entries into Word, sharing them to group folders,
 * tagging, help, and several web pages. Each button swaps between normal, hover, pressed and
 * inactive images through the MouseMove, MouseDown, MouseLeave and Click handlers that the
 * designer part wires up. The constructor subscribes to events on EvleVoApplication.Application
 * for node change, selection change and message count. Those handlers enable or disable buttons
 * based on the current tree tab, the selected node, the selection and the offline role. Sharing
 * runs ShareBIB through a progress bar; ShareBIB fills the detailMes and TotalMes builders, and
 * the click handler then shows them in a detail dialog.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Threading;
using EvleVo.KMS.Clients.Model;
using EvleVo.KMS.Clients.OfficeAddin;
using System.IO;
using System.Diagnostics;
using EvleVo.KMS.Clients.Configuration;
using EvleVo.KMS.Clients.Resources;
using Ixririo.EvleVo.Model;
using EvleVo.KMS.Clients.Business;
using EvleVo.KMS.Clients.Controls;
using System.Drawing.Drawing2D;
using Bibliography = EvleVo.KMS.Clients.Model.Bibliography;
using Folder = Ixririo.EvleVo.Model.Folder;
using ProgressBar = EvleVo.KMS.Clients.Controls.ProgressBar;
using Synchronization = EvleVo.KMS.Clients.Business.Synchronization;



namespace EvleVo.KMS.Clients.UI.Controls
{
    /// <summary>
    /// 工具菜单栏
    /// </summary>
    public partial class CusToolMenu : UserControl
    {
        /// <summary>
        /// 新建题录按钮图标
        /// </summary>
        Image tlBtnCreateTiLu_Image = Resources.tlBtnCreateTiLu_Image;
        /// <summary>
        /// 添加文件按钮图标
        /// </summary>
        Image tlBtnAddWenJian_Image = Resources.tlBtnAddWenJian_Image;
        /// <summary>
        /// 导入题录按钮图标
        /// </summary>
        Image tlBtnImportTiLu_Image = Resources.tlBtnImportTiLu_Image;
        /// <summary>
        /// 插入到word按钮图标
        /// </summary>
        Image tlBtnInsertToWord_Image = Resources.tlBtnInsertToWord_Image;
        /// <summary>
        /// 分享按钮图标
        /// </summary>
        Image tlBtnShare_Image = Resources.tlBtnShare_Image;


        /// <summary>
        /// Inactive images for the buttons above. Whenever a state handler sets the matching
        /// button's Enabled to false, it also swaps in one of these, so the picture follows the
        /// enabled state.
        /// </summary>
        Image ShareToInactive = Resources.ShareToInactive;
        /// <summary>
        /// Normal image of the add-tag button. It is restored on leave and whenever a state handler
        /// enables that button again.
        /// </summary>
        Image AddTag = Resources.AddTag;
        Image InsertToWordInactive = Resources.InsertToWordInactive;
        Image CreateTiLuInactive = Resources.CreateTiLuInactive;
        Image AddFileInactive = Resources.AddFileInactive;
        Image ImportBibInactive = Resources.ImportBibInactive;
        Image AddTagInactive = Resources.AddTagInactive;
        /// <summary>
        /// Source image for the control's background, rescaled to the current size by OnResize and
        /// OnCreateControl.
        /// </summary>
        Image ToolMenuBack = Resources.ToolMenuBack;
        /// <summary>
        /// 鼠标set在   插入到Word  上图片
        /// </summary>
        Image InsertToWordMouseMove = Resources.InsertToWordMouseMove;
        /// <summary>
        /// 鼠标set在     新建题录上    图片
        /// </summary>
        Image CreateTiLuMouseMove = Resources.CreateTiLuMouseMove;
        /// <summary>
        /// 鼠标set在     添加文件 上图片
        /// </summary>
        Image AddWenJianMouseMove = Resources.AddWenJianMouseMove;
        /// <summary>
        /// 鼠标set在    导入题录上 图片
        /// </summary>
        Image ImportTiLuMouseMove = Resources.ImportTiLuMouseMove;
        /// <summary>
        /// 鼠标set在     分享上     图片
        /// </summary>
        Image ShareMouseMove = Resources.ShareMouseMove;
        /// <summary>
        /// Hover image of the add-tag button. It is also what a leave shows once while isClick is
        /// still set.
        /// </summary>
        Image AddTagMouseMove = Resources.AddTagMouseMove;

        /// <summary>
        /// 点击       插入到word     图片
        /// </summary>
        Image InsertToWordSelected = Resources.InsertToWordSelected;
        /// <summary>
        /// 点击     新建题录      图片
        /// </summary>
        Image CreateTiLuSelected = Resources.CreateTiLuSelected;
        /// <summary>
        /// 点击    添加文件    图片
        /// </summary>
        Image AddWenJianSelected = Resources.AddWenJianSelected;
        /// <summary>
        /// 点击     导入题录     图片
        /// </summary>
        Image ImportTiLuselected = Resources.ImportTiLuselected;
        /// <summary>
        /// 点击    分享      图片
        /// </summary>
        Image ShareToSelected = Resources.ShareToSelected;
        /// <summary>
        /// Pressed image of the add-tag button. It shows from MouseDown until the leave handler
        /// replaces it.
        /// </summary>
        Image AddTagSelected = Resources.AddTagSelected;
        /// <summary>
        /// System message button images: SystemMessageNormal at start and on leave,
        /// SystemMessageMove on hover, SystemMessageJinYong on MouseDown.
        /// </summary>
        Image SystemMessageNormal = Resources.cus_SystemMessageNormal;
        Image SystemMessageJinYong = Resources.cus_SystemMessageJinYong;
        Image SystemMessageJiHuo = Resources.cus_SystemMessageJiHuo;
        Image SystemMessageMove = Resources.cus_SystemMessageMove;
        /// <summary>
        /// Help button images: onlineHelpNormal at start and on leave, onlineHelpMove on hover,
        /// onlineHelpJiHuo on MouseDown.
        /// </summary>
        Image onlineHelpNormal = Resources.cusOnLineHelp_Normal;
        Image onlineHelpJiYong = Resources.cusOnLineHelp_JiYong;
        Image onlineHelpJiHuo = Resources.cusOnLineHelp_JiHuo;
        Image onlineHelpMove = Resources.cusOnLineHelp_Move;
        /// <summary>
        /// Images of tlBtnOwnCenter. The constructor sets GeRenKongJian_JinYong together with
        /// Enabled = false for offline users; the mouse handlers use _Normal on leave, _JiHuo on
        /// MouseDown and _Move on hover.
        /// </summary>
        Image GeRenKongJian_Normal = Resources.GeRenKongJian_Normal;
        Image GeRenKongJian_JiHuo = Resources.GeRenKongJian_JiHuo;
        Image GeRenKongJian_JinYong = Resources.GeRenKongJian_JinYong;
        Image GeRenKongJian_Move = Resources.GeRenKongJian_Move;
        /// <summary>
        /// First of two image sets for tlBtnInMessage. This InMessage_ set is used while
        /// isInMessageOrNoMessage is false, and the NewMessage_ set below while it is true; every
        /// handler of that button checks the flag before choosing an image.
        /// </summary>
        Image InMessage_Normal = Resources.InMessage_Normal;
        Image InMessage_JiHuo = Resources.InMessage_JiHuo;
        Image InMessage_Move = Resources.InMessage_Move;
        Image NewMessage_Normal = Resources.NewMessage_Normal;
        Image NewMessage_JiHuo = Resources.NewMessage_JiHuo;
        Image NewMessage_Move = Resources.NewMessage_Move;
        /// <summary>
        /// Images of tlBtnOwnCG: _Normal at start and on leave, _Move on hover, _Select on
        /// MouseDown.
        /// </summary>
        Image OwnCG_Normal = Resources.OwnCG_Normal;
        Image OwnCG_Move = Resources.OwnCG_Move;
        Image OwnCG_Select = Resources.OwnCG_Select;

        /// <summary>
        /// 容器
        /// </summary>
        private MyPictureBoxContainer toolBarContainer;

        /// <summary>
        /// 判断是否有消息
        /// </summary>
        private bool isInMessageOrNoMessage = false;

        /// <summary>
        /// 判断是否点击它
        /// </summary>
        private bool isClick = false;
        /// <summary>
        /// 共享题录的进度条
        /// </summary>
        private ProgressBar ShareBibProgressBar = null;
        /// <summary>
        /// Builders shared between tlBtnShare_Click and ShareBIB. The click handler creates fresh
        /// ones for each share; ShareBIB appends one line per problem entry to detailMes and the
        /// summary to TotalMes; the click handler reads both once the progress bar's Start returns.
        /// </summary>
        StringBuilder detailMes = null;
        StringBuilder TotalMes = null;

        /// <summary>
        /// Runs InitializeComponent first so every control exists, then replaces images, registers
        /// tooltips, applies the offline rule and subscribes to application events.
        /// </summary>
        public CusToolMenu()
        {
            InitializeComponent();
            // These assignments override the images InitializeComponent loaded from resources. The
            // owner-center, results and system message buttons get an image only here, and the
            // message button gets one below.
            this.tlBtnCreateTiLu.Image = this.tlBtnCreateTiLu_Image;
            this.tlBtnAddWenJian.Image = this.tlBtnAddWenJian_Image;
            this.tlBtnImportTiLu.Image = this.tlBtnImportTiLu_Image;
            this.tlBtnInsertToWord.Image = this.tlBtnInsertToWord_Image;
            this.tlBtnShare.Image = this.tlBtnShare_Image;
            this.PictureBoxAddTag.Image = AddTag;
            this.tlBtnSystemMessag.Image = SystemMessageNormal;
            this.tlBtnOnLineHelp.Image = onlineHelpNormal;
            this.tlBtnOwnCenter.Image = GeRenKongJian_Normal;
            this.tlBtnOwnCG.Image = OwnCG_Normal;
            // The tooltips give every button its hover text. They are registered once here and
            // stay the same whatever state the buttons are in.
            this.toolTip1.SetToolTip(this.tlBtnCreateTiLu, "新建题录");
            this.toolTip1.SetToolTip(this.tlBtnAddWenJian, "导入文件");
            this.toolTip1.SetToolTip(this.tlBtnImportTiLu, "导入题录");
            this.toolTip1.SetToolTip(this.tlBtnInsertToWord, "插入到Word\\WPS");
            this.toolTip1.SetToolTip(this.tlBtnShare, "分享到");
            this.toolTip1.SetToolTip(this.PictureBoxAddTag, "添加标签");
            this.toolTip1.SetToolTip(this.tlBtnOnLineHelp, "在线帮助");
            this.toolTip1.SetToolTip(this.tlBtnOwnCenter, "个人空间");
            this.toolTip1.SetToolTip(this.tlBtnOwnCG, "成果报表");
            this.toolTip1.SetToolTip(this.tlBtnInMessage, "内部短信");

            // Users in the "Offline Users" role get a disabled owner-center button with its
            // inactive image. A disabled control raises no Click, so its web page cannot be opened
            // from here.
            if (IsLocalUser())
            {
                this.tlBtnOwnCenter.Enabled = false;
                this.tlBtnOwnCenter.Image = GeRenKongJian_JinYong;
            }
            // The handlers are attached to the application-wide object, so the button states
            // follow tree node, selection and message count changes from this point on.
            EvleVoApplication.Application.CurrentNodeChange += new CurrentNodeChangeHandle(Application_CurrentNodeChange);//当前节点改变出触发事件
            EvleVoApplication.Application.SelectedBibliographyChange += new SelectedBibliographyChangeHandle(Application_SelectedBibliographyChange);//所选节点改变时触发事件
            EvleVoApplication.Application.changeInMessageImg += new ChangeInMessage(Application_changeInMessageImg);//改变内部短信图片
            // isInMessageOrNoMessage still holds its initial false here, so the plain message
            // image is shown until Application_changeInMessageImg reports a count.
            if (!this.isInMessageOrNoMessage)
            {
                this.tlBtnInMessage.Image = InMessage_Normal;
            }
            else
            {
                this.tlBtnInMessage.Image = NewMessage_Normal;
            }
        }
        /// <summary>
        /// 消息图片
        /// </summary>
        /// <param name="mesCount"></param>
        private void Application_changeInMessageImg(int mesCount)
        {
            // A count of exactly zero clears the flag and shows the plain image. Any other value,
            // including a negative one, sets the flag and shows the new-message image. The message
            // button's hover, leave and press handlers all choose their image set from this flag.
            if (mesCount == 0)
            {
                this.isInMessageOrNoMessage = false;
                this.tlBtnInMessage.Image = InMessage_Normal;
            }
            else
            {
                this.isInMessageOrNoMessage = true;
                this.tlBtnInMessage.Image = NewMessage_Normal;
            }
        }
        private void getStrTip(string mes,Point p)
        {
        }
        /// <summary>
        /// 判断是否未本地用户
        /// </summary>
        /// <returns></returns>
        private bool IsLocalUser()
        {
            // Offline mode is a role check on the current user. The state handlers below repeat
            // the same "Offline Users" test inline.
            return UserContext.Current.IsInRole("Offline Users");
        }
        /// <summary>
        /// 当选定题录改变时，改变工具栏中插入到Word按钮的可用状态
        /// </summary>
        /// <param name="selectedBibs"></param>
        void Application_SelectedBibliographyChange(List<Bibliography> selectedBibs, params object[] objs)
        {
            // Sets share, add-tag and insert from the kind of node selected. For a TreeViewIndex,
            // the recycle node disables insert and share; otherwise the selection decides share
            // and add-tag. A BibTag node only disables share. Any other node sets all three from
            // whether the selection is empty.
            if (EvleVoApplication.Application.SelectedCurrentNode is TreeViewIndex)
            {
                TreeViewIndex index = (TreeViewIndex)EvleVoApplication.Application.SelectedCurrentNode;
                //如果为回收站节点
                if (index == TreeViewIndex.Recycle)
                {
                    this.tlBtnInsertToWord.Enabled = false;
                    this.tlBtnInsertToWord.Image = this.InsertToWordInactive;
                    this.tlBtnShare.Enabled = false;
                    this.tlBtnShare.Image = ShareToInactive;
                }
                else
                {
                    // Insert-to-Word is left as it was on this path; only share and add-tag
                    // change.
                    if (selectedBibs.Count == 0)
                    {
                        this.tlBtnShare.Enabled = false;
                        this.tlBtnShare.Image = ShareToInactive;
                        this.PictureBoxAddTag.Enabled = false;
                        this.PictureBoxAddTag.Image = this.AddTagInactive;
                    }
                    else
                    {
                        // With a selection, add-tag is enabled. Share is enabled only when the
                        // user is online and isSample finds a non-sample entry.
                        this.PictureBoxAddTag.Enabled = true;
                        this.PictureBoxAddTag.Image = AddTag;
                        Bibliography bibliography = selectedBibs[0];
                        ////是否离线模式
                        if (UserContext.Current.IsInRole("Offline Users"))
                        {
                            this.tlBtnShare.Enabled = false;
                            this.tlBtnShare.Image = ShareToInactive;
                        }
                        else
                        {
                            this.tlBtnShare.Enabled = true;
                            this.tlBtnShare.Image = tlBtnShare_Image;
                        }

                        // This runs after the offline test, so it can only turn share off.
                        // Example: one sample entry plus one normal entry makes isSample true, so
                        // share keeps the state set above; two sample entries make it false and
                        // share is disabled.
                        if (!isSample(selectedBibs))
                        {
                            this.tlBtnShare.Enabled = false;
                            this.tlBtnShare.Image = ShareToInactive;
                        }
                    }
                }
            }
            else if (EvleVoApplication.Application.SelectedCurrentNode is Ixririo.EvleVo.Model.BibTag)
            {
                // A tag node touches only share; insert and add-tag keep whatever state the
                // previous event left them in.
                this.tlBtnShare.Enabled = false;
                this.tlBtnShare.Image = ShareToInactive;
            }
            else
            {
                // For other node kinds, an empty selection disables insert, share and add-tag
                // together.
                if (selectedBibs.Count == 0)
                {
                    this.tlBtnInsertToWord.Enabled = false;
                    this.tlBtnInsertToWord.Image = this.InsertToWordInactive;
                    this.tlBtnShare.Enabled = false;
                    this.tlBtnShare.Image = ShareToInactive;
                    this.PictureBoxAddTag.Enabled = false;
                    this.PictureBoxAddTag.Image = this.AddTagInactive;
                }
                else
                {
                    // A non-empty selection enables insert and add-tag at once, before the share
                    // rules below run.
                    this.tlBtnInsertToWord.Enabled = true;
                    this.tlBtnInsertToWord.Image = this.tlBtnInsertToWord_Image;
                    this.PictureBoxAddTag.Enabled = true;
                    this.PictureBoxAddTag.Image = AddTag;
                    if (selectedBibs.Count >= 0)
                    {
                        Bibliography bibliography = selectedBibs[0];
                        // A null first entry leaves share in the state it had before this event.
                        if (bibliography != null)
                        {
                            //是否离线模式
                            if (UserContext.Current.IsInRole("Offline Users"))
                            {
                                this.tlBtnShare.Enabled = false;
                                this.tlBtnShare.Image = ShareToInactive;
                            }
                            else
                            {
                                this.tlBtnShare.Enabled = true;
                                this.tlBtnShare.Image = tlBtnShare_Image;
                            }

                            if (!isSample(selectedBibs))
                            {
                                this.tlBtnShare.Enabled = false;
                                this.tlBtnShare.Image = ShareToInactive;
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// 判断选中的题录中是否包含例题
        /// </summary>
        /// <param name="seleCount"></param>
        /// <returns></returns>
        private bool isSample(List<Bibliography> seleCount)
        {
            // Returns true at the first entry whose IsSample is false, so true means at least one
            // selected entry is not a sample. Example: [sample, normal] returns true at the second
            // entry; [sample, sample] falls through to false.
            foreach (Bibliography bib in seleCount)
            {
                if (!bib.IsSample)
                {
                    return true;
                }
            }
            // An empty list also returns false, which disables share wherever the result is used.
            return false;
        }
        /// <summary>
        /// 当节点改变的时候 改变工具中的按钮可用状态
        /// </summary>
        void Application_CurrentNodeChange(object sender, params object[] objs)
        {
            // Acts only while the document management tab is current; on other tabs every button
            // keeps its state. sender is the new node and is tested as a Folder, while the index
            // test below reads the application's SelectedCurrentNode instead.
            if (EvleVoApplication.Application.CurrentTreeTab == TreeTab.DocumentManagement)
            {

                // Insert-to-Word follows whether anything is selected, for every node kind on this
                // tab, before the node-specific rules run.
                List<Bibliography> bibs = EvleVoApplication.Application.SelectedBibliographies;
                if (bibs == null || bibs.Count == 0)
                {
                    this.tlBtnInsertToWord.Enabled = false;
                    this.tlBtnInsertToWord.Image = this.InsertToWordInactive;
                }
                else
                {
                    this.tlBtnInsertToWord.Enabled = true;
                    this.tlBtnInsertToWord.Image = this.tlBtnInsertToWord_Image;
                }

                // For folder nodes, share and add-tag follow the selection and the offline role,
                // with no sample test on this path. Create, add-file and import are enabled, and
                // the return at the end skips the disabling that closes the method.
                if (sender is Folder)
                {
                    if (bibs == null || bibs.Count == 0)
                    {
                        this.tlBtnShare.Enabled = false;
                        this.PictureBoxAddTag.Enabled = false;
                        this.tlBtnShare.Image = ShareToInactive;
                        this.PictureBoxAddTag.Image = this.AddTagInactive;
                    }
                    else
                    {
                        this.PictureBoxAddTag.Enabled = true;
                        this.PictureBoxAddTag.Image = AddTag; 
                        Bibliography bibliography = bibs[0];
                        ////是否离线模式
                        if (UserContext.Current.IsInRole("Offline Users"))
                        {
                            this.tlBtnShare.Enabled = false;
                            this.tlBtnShare.Image = ShareToInactive;
                        }
                        else
                        {
                            this.tlBtnShare.Enabled = true;
                            this.tlBtnShare.Image = tlBtnShare_Image;
                        }
                    }
                    // Enabling these three again matters when the user moves from an index node,
                    // which disabled them, back to a folder.
                    this.tlBtnCreateTiLu.Enabled = true;
                    this.tlBtnAddWenJian.Enabled = true;
                    this.tlBtnImportTiLu.Enabled = true;
                    this.tlBtnCreateTiLu.Image = this.tlBtnCreateTiLu_Image;
                    this.tlBtnAddWenJian.Image = this.tlBtnAddWenJian_Image;
                    this.tlBtnImportTiLu.Image = this.tlBtnImportTiLu_Image;
                    // The folder whose FolderId and ParentId both equal Guid.Empty is treated as
                    // the all-documents root. Import and share are disabled there, even if the
                    // selection step above enabled share.
                    Folder folder = (Folder)sender;
                    //如果为全部文档
                    if (folder.FolderId == Guid.Empty && folder.ParentId == Guid.Empty)
                    {
                        this.tlBtnImportTiLu.Enabled = false;
                        this.tlBtnImportTiLu.Image = ImportBibInactive;
                        this.tlBtnShare.Enabled = false;
                        this.tlBtnShare.Image = ShareToInactive;
                    }
                    else
                    {
                        this.tlBtnImportTiLu.Enabled = true;
                        this.tlBtnImportTiLu.Image = this.tlBtnImportTiLu_Image;
                    }
                    // Returning here keeps create, add-file and import enabled for folders.
                    return;
                }
                else if (EvleVoApplication.Application.SelectedCurrentNode is TreeViewIndex)
                {
                    // For index nodes, add-tag is enabled first. With an empty selection the
                    // method returns early, so share and the create, add-file and import buttons
                    // keep their earlier state.
                    TreeViewIndex index = (TreeViewIndex)EvleVoApplication.Application.SelectedCurrentNode;
                    this.PictureBoxAddTag.Enabled = true;
                    this.PictureBoxAddTag.Image = AddTag;
                    if (EvleVoApplication.Application.SelectedBibliographies.Count > 0)
                    {
                        Bibliography bibliography = EvleVoApplication.Application.SelectedBibliographies[0];
                        ////是否离线模式
                        if (UserContext.Current.IsInRole("Offline Users"))
                        {
                            this.tlBtnShare.Enabled = false;
                            this.tlBtnShare.Image = ShareToInactive;
                        }
                        else
                        {
                            this.tlBtnShare.Enabled = true;
                            this.tlBtnShare.Image = tlBtnShare_Image;
                        }
                    }
                    else
                    {
                        return;
                    }
                    // On the recycle node, insert, add-tag and share are turned off after the
                    // selection step above has set them.
                    if (index == TreeViewIndex.Recycle)
                    {
                        this.tlBtnInsertToWord.Enabled = false;
                        this.tlBtnInsertToWord.Image = this.InsertToWordInactive;
                        this.PictureBoxAddTag.Enabled = false;
                        this.PictureBoxAddTag.Image = this.AddTagInactive;
                        this.tlBtnShare.Enabled = false;
                        this.tlBtnShare.Image = ShareToInactive;
                    }
                }
                // Reached for index nodes with a selection and for any node that is neither a
                // folder nor an index. Entries can only be created, added or imported inside a
                // folder.
                this.tlBtnCreateTiLu.Enabled = false;
                this.tlBtnAddWenJian.Enabled = false;
                this.tlBtnImportTiLu.Enabled = false;
                this.tlBtnCreateTiLu.Image = this.CreateTiLuInactive;
                this.tlBtnAddWenJian.Image = this.AddFileInactive;
                this.tlBtnImportTiLu.Image = this.ImportBibInactive;
            }
        }

        /// <summary>
        /// Rebuilds the background from ToolMenuBack at the new size. A zero width or height is
        /// skipped, so no empty image is requested.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            if (this.Width == 0 || this.Height == 0)
            {
                return;
            }
            this.BackgroundImage = ImageTools.DrawNewImage(ToolMenuBack, this.Width, this.Height);
        }

        /// <summary>
        /// Does the same as OnResize when the control is first created, since it may already have
        /// its final size and then see no resize.
        /// </summary>
        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            if (this.Width == 0 || this.Height == 0)
            {
                return;
            }
            this.BackgroundImage = ImageTools.DrawNewImage(ToolMenuBack, this.Width, this.Height);
        }

        /// <summary>
        /// 分享到按钮的点击事件
        /// </summary>
        private void tlBtnShare_Click(object sender, EventArgs e)
        {
            // Fresh builders for each share, so text from an earlier share never appears in this
            // dialog.
            detailMes = new StringBuilder("");
            TotalMes = new StringBuilder("");
            // Guards: if there are no share folders or no selected entries, the user is told and
            // nothing is shared.
            List<ShareBibFolder> folderList = BuinessSpace.BLLShareBibFolder.getAllFolder();
            if (folderList == null || folderList.Count <= 0)
            {
                MessageBox.Show("目前不存在共享文件夹，请添加共享文件夹后再共享题录。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            List<Bibliography> bibList = EvleVoApplication.Application.SelectedBibliographies;
            if (bibList == null || bibList.Count <= 0)
            {
                MessageBox.Show("目前没有题录可以共享，请添加共享题录后再进行共享。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            // ShareFolderBrowser lists the available share folders. The share continues only on OK
            // with at least one folder chosen.
            ShareFolderBrowser browser = new ShareFolderBrowser(folderList);

            if (browser.ShowDialog() == DialogResult.OK)
            {
                List<ShareBibFolder> forder = browser.ShareFolders;
                if (forder.Count <= 0)
                {
                    return;
                }

                // The dictionary keys "bibList" and "folder" must match the keys ShareBIB reads.
                // ShareBIB is handed to the progress bar's Start as a ParameterizedThreadStart and
                // reports progress through ShareBibProgressBar.
                ShareBibProgressBar = new ProgressBar("正在分享", "分享题录");
                Dictionary<string, object> parm = new Dictionary<string, object>();
                parm.Add("bibList", bibList);
                parm.Add("folder", forder);
                ParameterizedThreadStart share = new ParameterizedThreadStart(this.ShareBIB);
                ShareBibProgressBar.Start(share, parm);

                // TotalMes is read as soon as Start returns. It stays empty when ShareBIB wrote no
                // summary, for example when a group was missing or an exception ended it early;
                // then only the busy notice is shown.
                if (TotalMes.ToString() == string.Empty)
                {
                    MessageBox.Show("服务器繁忙，请稍后再试", "系统提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                // MessageDetailBox shows the summary together with the reason for each entry
                // collected in detailMes.
                MessageDetailBox da = new MessageDetailBox(TotalMes.ToString(), detailMes.ToString());
                da.ShowDialog();
                
            }
        }
        /// <summary>
        /// 分享题录
        /// </summary>
        /// <param name="dic1"></param>
        private void ShareBIB(object dic1)
        {
            // Unpacks the two lists packed by tlBtnShare_Click. The out arrays and dictionaries
            // declared next are overwritten by ShareBibProcess for each folder.
            Dictionary<string, object> dic = dic1 as Dictionary<string, object>;
            List<Bibliography> bibList = dic["bibList"] as List<Bibliography>;
            List<ShareBibFolder> forder = dic["folder"] as List<ShareBibFolder>;
            string[] hasError = null;
            string[] bigFile = null;
            string[] memoryNotEnough = null;
            Dictionary<string, string> notShare = null;
            Dictionary<string, string> sameBibShared = null;
            // The counters run across all folders. forError counts unsynced entries, forSample
            // samples, forSameShare valid hasError entries, forParaSame merges with someone else's
            // share, forBigSize and forMemoryNotEnough size and quota failures, and
            // forSameBibShared repeats of the user's own share.
            int forError = 0;
            int forSample = 0;
            int forSameShare = 0;
            int forParaSame = 0;
            int forBigSize = 0;
            int forMemoryNotEnough = 0;
            int forSameBibShared = 0;
            // Detail line template: {0} entry title, {1} reason, {2} group name, {3} folder name,
            // {4} closing text. Example: title A, reason 是样例例题, group G, folder F gives
            // 题录"A"由于是样例例题在"G"群组"F"文件夹中分享失败；.
            string str = "题录\"{0}\"由于{1}在\"{2}\"群组\"{3}\"文件夹{4}";
            try
            {
                foreach (ShareBibFolder item in forder)
                {
                    GroupInfo groupInfo = null;
                    // The folder's group must exist. If the lookup is empty, the user is told and
                    // the whole method returns, skipping the remaining folders and the summary, so
                    // TotalMes stays empty.
                    List<GroupInfo> groupinfoList = BuinessSpace.BLLGroupInfo.getGroupListByGroupID(item.GroupIdInt);
                    if (groupinfoList.Count == 0)
                    {
                        MessageBox.Show("分享的群组未存在", "系统提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }
                    groupInfo = groupinfoList[0];
                    List<Guid> bibIdList = new List<Guid>();
                    // k restarts for each folder, so progress runs up to 1 once per folder.
                    // Example: three entries report 0.333, 0.667 and 1.0 for each folder in turn.
                    int k = 0;
                    foreach (Bibliography bib in bibList)
                    {

                        k = k + 1;

                        ShareBibProgressBar.SendMessage((float)k / bibList.Count, "正在分享" + bib.Title);
                        // Sample entries are never sent. They are counted and described in
                        // detailMes once for every folder they were meant for.
                        if (bib.IsSample)
                        {
                            forSample = forSample + 1;
                            detailMes.Append(string.Format(str, bib.Title, "是样例例题", groupInfo.Name, item.ShareFolderName, "中分享失败；\r\n"));
                        }
                        else
                        {
                            // Only entries for which Synchronization.IsTongBuWanCheng returns true
                            // are sent. The rest are counted in forError with the 未同步到服务器 reason.
                            if (Synchronization.IsTongBuWanCheng(bib.BibliographyId))
                            {
                                bibIdList.Add(bib.BibliographyId);
                            }
                            else
                            {
                                forError = forError + 1;
                                detailMes.Append(string.Format(str, bib.Title, "未同步到服务器", groupInfo.Name, item.ShareFolderName, "中分享失败；"));
                                detailMes.Append("\r\n");
                            }
                        }
                    }
                    // One call per folder, with the IDs of the entries that passed the checks. The
                    // answer comes back in the out parameters, and the loops below read them
                    // before the next folder overwrites them.
                    ShareBibliographySyn.ShareBibProcess(bibIdList.ToArray(), item.GroupIdInt, item.ShareFolderId, out hasError, out notShare, out memoryNotEnough, out bigFile, out sameBibShared);
                    /*====分享成功的数量=======*/

                    foreach (string sameID in hasError)
                    {
                        // The chained comparison means: not blank after trimming, not null or
                        // empty, and not "0". Each entry that passes adds one to forSameShare,
                        // which the summaries report as shared successfully.
                        if (sameID.Trim() == "" != true && !string.IsNullOrEmpty(sameID) == true && !(sameID == ("0")) == true)
                        {
                            forSameShare = forSameShare + 1;
                        }
                    }
                    /*==题录重复是别人分享===*/
                    foreach (KeyValuePair<string, string> data in notShare)
                    {
                        // notShare keys are entry IDs and its values are folder IDs. A key that is
                        // also in sameBibShared is left to the loop over that dictionary further
                        // down, so it is not counted as a merge with someone else's share as well.
                        if (data.Key.Trim() == "" != true && !string.IsNullOrEmpty(data.Key.ToString()) == true && !(data.Key.Trim().ToString() == "0") == true)
                        {
                            bool mark = false;
                            foreach (KeyValuePair<string, string> value in sameBibShared)
                            {
                                //档案已经共享成功
                                if (data.Key == value.Key)
                                {
                                    mark = true;
                                    break;
                                }
                            }
                            if (mark == false)
                            {
                                // The key is parsed as a Guid and the value as an int folder ID,
                                // both to look up the names for the detail line. A value in
                                // another format throws; the outer catch then ends the share
                                // without a summary.
                                Bibliography BIB = BuinessSpace.BLLBibliography.GetBibliographyByBibliograpyId(new Guid(data.Key));
                                ShareBibFolder folder = BuinessSpace.BLLShareBibFolder.GetFolderByGroupIDAndFolderId(groupInfo.GroupIdInt, Convert.ToInt32(data.Value));
                                detailMes.Append(string.Format(str, BIB.Title, "已由他人", groupInfo.Name, folder.ShareFolderName, "中分享，题录数据和笔记被合并；\r\n"));
                                forParaSame = forParaSame + 1;
                            }
                        }
                    }

                    //群组空间超限
                    foreach (string im in memoryNotEnough)
                    {
                        // Quota failures: each valid ID is looked up for its title, described with
                        // the target folder, and counted in forMemoryNotEnough.
                        if (im.Trim() == "" != true && !string.IsNullOrEmpty(im) == true && !(im == "0") == true)
                        {
                            Bibliography bibMem = BuinessSpace.BLLBibliography.GetBibliographyByBibliograpyId(new Guid(im));
                            detailMes.Append(string.Format(str, bibMem.Title, "群组空间超限", groupInfo.Name, item.ShareFolderName, "分享失败；\r\n"));
                            forMemoryNotEnough = forMemoryNotEnough + 1;
                        }
                    }
                    /*文件超出20M限制的情况*/
                    foreach (string bigBIb in bigFile)
                    {
                        // Oversize failures are handled the same way and counted in forBigSize.
                        if (bigBIb.Trim() == "" != true && !string.IsNullOrEmpty(bigBIb) == true && !(bigBIb == "0") == true)
                        {
                            Bibliography Bibbigfile = BuinessSpace.BLLBibliography.GetBibliographyByBibliograpyId(new Guid(bigBIb));
                            detailMes.Append(string.Format(str, Bibbigfile.Title, "题录大于20M", groupInfo.Name, item.ShareFolderName, "分享失败；\r\n"));
                            forBigSize = forBigSize + 1;
                        }
                    }
                    /*自己共享到自己*/
                    foreach (KeyValuePair<string, string> data in sameBibShared)
                    {
                        // sameBibShared holds entries the user had already shared there. They are
                        // described as merged and counted in forSameBibShared, with the folder
                        // name taken from the returned folder ID.
                        if (data.Key.Trim() == "" != true && !string.IsNullOrEmpty(data.Key.Trim()) == true && !(data.Key.Trim() == "0") == true)
                        {
                            Bibliography BIB = BuinessSpace.BLLBibliography.GetBibliographyByBibliograpyId(new Guid(data.Key));
                            ShareBibFolder folder = BuinessSpace.BLLShareBibFolder.GetFolderByGroupIDAndFolderId(groupInfo.GroupIdInt, Convert.ToInt32(data.Value));
                            detailMes.Append(string.Format(str, BIB.Title, "重复", groupInfo.Name, folder.ShareFolderName, "中分享，题录数据和笔记被合并；\r\n"));
                            forSameBibShared = forSameBibShared + 1;
                        }

                    }
                }
                // With one folder, the summary lists each category whose count is above zero on
                // its own line ending in \r\n; a zero count adds an empty string.
                if (forder.Count == 1)
                {
                    TotalMes.Append(forSameShare <= 0 ? string.Empty : string.Format("{0}条分享成功；\r\n", forSameShare));
                    TotalMes.Append(forError <= 0 ? string.Empty : string.Format("失败{0}条\n失败原因:正在同步{1}条；\r\n", forError, forError));
                    TotalMes.Append(forSample <= 0 ? string.Empty : string.Format("{0}条为样例题录，分享失败；\r\n", forSample));
                    TotalMes.Append(forParaSame <= 0 ? string.Empty : string.Format("{0}条题录已被他人分享，题录数据和笔记被合并；\r\n", forParaSame));
                    TotalMes.Append(bigFile.Length <= 0 ? string.Empty : string.Format("{0}条文件由于超过20M无法分享，大文件只有管理员可以分享；\r\n", bigFile.Length));
                    TotalMes.Append(memoryNotEnough.Length <= 0 ? string.Empty : string.Format("{0}条题录分享失败（原因:群组空间已满）；\r\n", memoryNotEnough.Length));
                    TotalMes.Append(forSameBibShared <= 0 ? string.Empty : string.Format("{0}条题录已被自己重复分享，题录数据和笔记被合并；\r\n", forSameBibShared));

                    // Removes one character at the last "\r\n", which is its '\r', so the text
                    // ends in a bare '\n'. Example: "2条分享成功；\r\n" becomes "2条分享成功；\n".
                    if (TotalMes.ToString().Contains("\r\n"))
                        TotalMes.Remove(TotalMes.ToString().LastIndexOf("\r\n"), 1);
                }
                else
                {
                    // With several folders, the summary starts with the entry and folder counts,
                    // then gives success, failure and merge counts per share attempt rather than
                    // per entry.
                    TotalMes.Append(string.Format("{0}条题录在{1}个群组中\n", bibList.Count, forder.Count));
                    TotalMes.Append(forSameShare <= 0 ? string.Empty : string.Format("成功分享{0}次；\n", forSameShare));
                    // Failures add the big-file, quota, unsynced, sample and own-repeat counts.
                    // Example: one oversize entry and two samples give 失败分享3次.
                    int Totalmes = (forBigSize + forMemoryNotEnough + forError + forSample + forSameBibShared);
                    TotalMes.Append(Totalmes <= 0 ? string.Empty : string.Format("失败分享{0}次；\n", Totalmes));
                    TotalMes.Append(forParaSame <= 0 ? string.Empty : string.Format("由于已被他人或自己分享，题录数据和笔记合并{0}次；\n", forParaSame));
                    // Trims the ending: the last '；' is removed, then the last '\n', then a full
                    // stop is added. Example: "3条题录在2个群组中\n成功分享4次；\n" becomes
                    // "3条题录在2个群组中\n成功分享4次。".
                    TotalMes.Remove(TotalMes.ToString().LastIndexOf('；'), 1);
                    if (TotalMes.ToString().Contains("\n"))
                    {
                        TotalMes.Remove(TotalMes.ToString().LastIndexOf('\n'), 1);
                    }
                    TotalMes.Append("。");
                }
            }
            catch
            {

            }
        }
        /// <summary>
        /// 导入题录的点击事件
        /// </summary>
        private void tlBtnImportTiLu_Click(object sender, EventArgs e)
        {
            // isClick tells the next leave handler that runs to show the hover image once instead
            // of the normal one.
            this.isClick = true;
            ImportBibliography DaoRu = new ImportBibliography();
            DaoRu.ShowDialog();
            // After the modal import dialog closes, the normal image replaces the pressed one.
            this.tlBtnImportTiLu.Image = tlBtnImportTiLu_Image;
        }
        /// <summary>
        /// 添加文件的点击事件
        /// </summary>
        private void tlBtnAddWenJian_Click(object sender, EventArgs e)
        {
            this.isClick = true;
            ImportFile FileClick = new ImportFile();
            FileClick.ShowDialog();
            this.tlBtnAddWenJian.Image = tlBtnAddWenJian_Image;
        }
        /// <summary>
        /// 新建题录单击事件
        /// </summary>
        private void tlBtnCreateTiLu_Click(object sender, EventArgs e)
        {
            // isClick is set before any check, so it is set even when nothing is selected or the
            // node is not a folder.
            this.isClick = true;
            object seleNode = EvleVoApplication.Application.SelectedCurrentNode;
            if (seleNode == null)
                return;
            // New entries can only be created inside a Folder node. Other node kinds skip straight
            // to restoring the image.
            if (seleNode != null && seleNode is Ixririo.EvleVo.Model.Folder)
            {
                Ixririo.EvleVo.Model.Folder selectedFolder = seleNode as Ixririo.EvleVo.Model.Folder;
                if (selectedFolder == null)
                    return;

                // The new entry gets a fresh Guid, the folder's Shared flag, the current time, the
                // last inserted type from Setting, and version 1.
                Bibliography tempBib = new Bibliography(Guid.NewGuid());
                tempBib.Shared = selectedFolder.Shared;
                tempBib.DateCreated = DateTime.Now;
                tempBib.Type = Setting.LastInsertBibliographyType;
                tempBib.Version = 1;

                // GetInsertUI builds the insert dialog from the new entry and its target folder;
                // the dialog is shown modally.
                BibliographyOperation newForm = BibliographyOperation.GetInsertUI(tempBib, selectedFolder);
                //创建题录窗口

                 newForm.ShowDialog();
            }
            // Runs for folders and other node kinds alike; only a null node returns before it.
            this.tlBtnCreateTiLu.Image = tlBtnCreateTiLu_Image;
        }
        /// <summary>
        /// 插入到word的点击事件
        /// </summary>
        private void tlBtnInsertToWord_Click(object sender, EventArgs e)
        {
            // Needs at least one selected entry; otherwise the user is told and nothing is
            // contacted.
            List<Bibliography> bibs = EvleVoApplication.Application.SelectedBibliographies;
            if (bibs == null || bibs.Count == 0)
            {
                MessageBox.Show("请至少选择一条题录后再进行此操作。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            // First brings the Word window forward. The office service supplies its handle, a
            // minimized window is restored with SW_SHOWNOACTIVATE, and SetForegroundWindow then
            // raises it. Any failure here shows the exception details and a retry hint, and stops
            // before inserting.
            IOfficeService proxy = EvleVoApplication.Application.GetOfficeService();
            try
            {
                //获取Word活动文档窗口
                IntPtr ptr = proxy.GetActiveDocumentWindowHandle();
                //激活Word窗口
                if (Win32APIs.IsIconic(ptr) != IntPtr.Zero)
                {
                    Win32APIs.ShowWindow(ptr, Win32APIs.WindowState.SW_SHOWNOACTIVATE);
                }
                Win32APIs.SetForegroundWindow(ptr);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + ex.StackTrace + ex.Source);
                MessageBox.Show("插入失败，请尝试重新打开您的Word文档和EvleVo程序后再试。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            // The selection is serialized by EvleVoConvert.ConvertObject as a Bibliography[], and
            // the resulting string is passed to the office service's Insert. Errors are reported
            // with their message only.
            try
            {
                if (bibs == null || bibs.Count == 0)
                    return;

                //将选中的题录的信息保存到xml字符串之中
                string bibsXml = EvleVoConvert.ConvertObject(bibs.ToArray(), typeof(Bibliography[]));
                //调用word插件接口insert方法把题录插入到word中
                proxy.Insert(bibsXml);
            }
            catch (Exception err)
            {
                MessageBox.Show("插入到 Word 文档时程序出现错误,详细信息 \r" + err.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        /// <summary>
        /// 添加新的标签
        /// </summary>
        private void PictureBoxAddTag_Click(object sender, EventArgs e)
        {
            //利用辅助函数实现将标签功能
            if (EvleVoApplication.Application.SelectedBibliographies != null && EvleVoApplication.Application.SelectedBibliographies.Count > 0)
            {
                // Runs only with a selection. The entries are copied into a List<object> because
                // RefreshTagsInfo takes objects, and IsStart comes from Setting.DefaultIsStart.
                BibliographyAddTags dlg = new BibliographyAddTags();
                List<Object> seledGBs = new List<Object>();
                foreach (Bibliography bib in EvleVoApplication.Application.SelectedBibliographies)
                {
                    seledGBs.Add(bib);
                }
                dlg.RefreshTagsInfo(seledGBs);
                dlg.IsStart = Setting.DefaultIsStart;
                dlg.ShowDialog();
            }
        }
        /// <summary>
        /// 系统消息 单击事件
        /// </summary>
        private void tlBtnSystemMessag_Click(object sender, EventArgs e)
        {
            // Opens the InviteSystemInformation instance held in CurrentInstance as a modal
            // dialog.
            InviteSystemInformation.CurrentInstance.ShowDialog();
        }

        //********************************************下面是set图标变色时间**************************
        #region
        /// <summary>
        /// 鼠标set在      插入到Word    上  事件
        /// </summary>
        private void tlBtnInsertToWord_MouseMove(object sender, MouseEventArgs e)
        {
            // Each hover handler swaps in the hover image and passes the tip text and pointer
            // position to getStrTip.
            this.tlBtnInsertToWord.Image = InsertToWordMouseMove;
            getStrTip("插入到word", new Point(e.X, e.Y));
        }

        /// <summary>
        /// 鼠标set在   新建题录上 事件
        /// </summary>
        private void tlBtnCreateTiLu_MouseMove(object sender, MouseEventArgs e)
        {
            this.tlBtnCreateTiLu.Image = CreateTiLuMouseMove;
            getStrTip("新建题录", new Point(e.X, e.Y));
        }

        /// <summary>
        /// 鼠标set在     添加文件    上 事件
        /// </summary>
        private void tlBtnAddWenJian_MouseMove(object sender, MouseEventArgs e)
        {
            this.tlBtnAddWenJian.Image = AddWenJianMouseMove;
            getStrTip("导入文件", new Point(e.X, e.Y));
        }

        /// <summary>
        /// 鼠标set在   导入题录上 事件
        /// </summary>
        private void tlBtnImportTiLu_MouseMove(object sender, MouseEventArgs e)
        {
            this.tlBtnImportTiLu.Image = ImportTiLuMouseMove;
            getStrTip("导入题录", new Point(e.X, e.Y));

        }

        /// <summary>
        /// 鼠标set在    分享上  事件
        /// </summary>
        private void tlBtnShare_MouseMove(object sender, MouseEventArgs e)
        {
            this.tlBtnShare.Image = ShareMouseMove;
            getStrTip("分享到", new Point(e.X, e.Y));
        }

        private void PictureBoxAddTag_MouseMove(object sender, MouseEventArgs e)
        {
            this.PictureBoxAddTag.Image = AddTagMouseMove;
            getStrTip("添加标签", new Point(e.X, e.Y));
        }

        private void tlBtnSystemMessag_MouseMove(object sender, MouseEventArgs e)
        {
            // The system message button passes no tip text.
            this.tlBtnSystemMessag.Image = SystemMessageMove;
        }


        //***********************下面是鼠标离开时候图片显示**************************
        /// <summary>
        /// 鼠标离开     插入到word   上  时 图标显示
        /// </summary>
        private void tlBtnInsertToWord_MouseLeave(object sender, EventArgs e)
        {
            // Insert-to-Word does not use isClick, so leaving it always restores its normal image.
            this.tlBtnInsertToWord.Image = tlBtnInsertToWord_Image;
        }

        /// <summary>
        /// 鼠标离开 新建题录上 图标显示
        /// </summary>
        private void tlBtnCreateTiLu_MouseLeave(object sender, EventArgs e)
        {
            // If a click set isClick, the hover image is kept once and the flag is cleared. The
            // flag is shared, so whichever leave handler reads it first consumes a click made on
            // any of the three buttons that set it.
            if (this.isClick)
            {
                this.tlBtnCreateTiLu.Image = CreateTiLuMouseMove;
                this.isClick = false;
            }
            else
            {
                this.tlBtnCreateTiLu.Image = tlBtnCreateTiLu_Image;
            }
        }

        /// <summary>
        /// 鼠标离开 添加文件上 图标显示
        /// </summary>
        private void tlBtnAddWenJian_MouseLeave(object sender, EventArgs e)
        {
            // Same isClick rule as the create button.
            if (this.isClick)
            {
                this.tlBtnAddWenJian.Image = AddWenJianMouseMove;
                this.isClick = false;
            }
            else
            {
                this.tlBtnAddWenJian.Image = tlBtnAddWenJian_Image;
            }
        }
        /// <summary>
        /// 鼠标离开 导入题录上 图标显示
        /// </summary>
        private void tlBtnImportTiLu_MouseLeave(object sender, EventArgs e)
        {
            // Same isClick rule as the create button.
            if (this.isClick)
            {
                this.tlBtnImportTiLu.Image = ImportTiLuMouseMove;
                this.isClick = false;
            }
            else
            {
                this.tlBtnImportTiLu.Image = tlBtnImportTiLu_Image;
            }
        }
        /// <summary>
        /// 鼠标离开 分享上 图标显示
        /// </summary>
        private void tlBtnShare_MouseLeave(object sender, EventArgs e)
        {
            // tlBtnShare_Click never sets isClick, so this branch only sees a flag left by another
            // button's click.
            if (this.isClick)
            {
                this.tlBtnShare.Image = ShareMouseMove;
                this.isClick = false;
            }
            else
            {
                this.tlBtnShare.Image = tlBtnShare_Image;
            }
        }

        /// <summary>
        /// 鼠标离开  添加标签  上   图标显示
        /// </summary>
        private void PictureBoxAddTag_MouseLeave(object sender, EventArgs e)
        {
            // PictureBoxAddTag_Click does not set isClick either, so the same holds here as for
            // share.
            if (this.isClick)
            {
                this.PictureBoxAddTag.Image = AddTagMouseMove;
                this.isClick = false;
            }
            else
            {
                this.PictureBoxAddTag.Image = AddTag;
            }
        }

        /// <summary>
        /// 鼠标离开  系统消息  上   图标显示
        /// </summary>
        private void tlBtnSystemMessag_MouseLeave(object sender, EventArgs e)
        {

            // No isClick test; leaving always restores the normal system message image.
            this.tlBtnSystemMessag.Image = SystemMessageNormal;

        }

        //**********************下面是被点击时候图片的显示***************************

        /// <summary>
        /// 插入到word   上  点击图标显示
        /// </summary>
        private void tlBtnInsertToWord_MouseDown(object sender, MouseEventArgs e)
        {
            // MouseDown handlers show the pressed image until the click handler or MouseLeave
            // replaces it.
            this.tlBtnInsertToWord.Image = InsertToWordSelected;
        }


        /// <summary>
        /// 新建题录上  点击图标显示
        /// </summary>
        private void tlBtnCreateTiLu_MouseDown(object sender, MouseEventArgs e)
        {

            this.tlBtnCreateTiLu.Image = CreateTiLuSelected;
        }

        /// <summary>
        /// 添加文件上  点击图标显示
        /// </summary>
        private void tlBtnAddWenJian_MouseDown(object sender, MouseEventArgs e)
        {
            this.tlBtnAddWenJian.Image = AddWenJianSelected;
        }

        /// <summary>
        /// 导入题录上  点击图标显示
        /// </summary>
        private void tlBtnImportTiLu_MouseDown(object sender, MouseEventArgs e)
        {

            this.tlBtnImportTiLu.Image = ImportTiLuselected;
        }

        /// <summary>
        /// 分享  上   点击图标显示
        /// </summary>
        private void tlBtnShare_MouseDown(object sender, MouseEventArgs e)
        {
            this.tlBtnShare.Image = ShareToSelected;
        }

        /// <summary>
        /// 添加标签    上   点击图标显示
        /// </summary>
        private void PictureBoxAddTag_MouseDown(object sender, MouseEventArgs e)
        {

            this.PictureBoxAddTag.Image = AddTagSelected;
        }

        /// <summary>
        /// 系统消息    上   点击图标显示
        /// </summary>
        private void tlBtnSystemMessag_MouseDown(object sender, MouseEventArgs e)
        {
            // The system message button uses SystemMessageJinYong as its pressed image.
            this.tlBtnSystemMessag.Image = SystemMessageJinYong;
        }

        #endregion
        ///*****************************下面是在线帮助控件******************************
        #region 在线帮助

        private void tlBtnOnLineHelp_MouseMove(object sender, MouseEventArgs e)
        {
            // Help follows the same image cycle as the other buttons: hover here, normal on leave,
            // onlineHelpJiHuo while pressed.
            this.tlBtnOnLineHelp.Image = onlineHelpMove;
            getStrTip("在线帮助", new Point(e.X, e.Y));
        }

        private void tlBtnOnLineHelp_MouseLeave(object sender, EventArgs e)
        {
            this.tlBtnOnLineHelp.Image = onlineHelpNormal;
        }

        private void tlBtnOnLineHelp_MouseDown(object sender, MouseEventArgs e)
        {
            this.tlBtnOnLineHelp.Image = onlineHelpJiHuo;
        }

        /// <summary>
        /// 打开帮助文件
        /// </summary>
        private void tlBtnOnLineHelp_Click(object sender, EventArgs e)
        {
            try
            {
                // The help file is Data\Help.chm under Configuration.Configuration.InstallPath,
                // opened with Help.ShowHelp. Any exception becomes a message suggesting
                // reinstallation.
                string filepath = System.IO.Path.Combine(Configuration.Configuration.InstallPath, @"Data\Help.chm");
                System.Windows.Forms.Help.ShowHelp(this, filepath);
            }
            catch (Exception)
            {
                MessageBox.Show("抱歉,系统找不到帮助文件,建议您重新安装EvleVo程序或者联系技术支持。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }
        #endregion
        //*****************************下面是个人空间控件******************************

        #region 个人空间

        private void tlBtnOwnCenter_MouseMove(object sender, MouseEventArgs e)
        {
            // Hover, leave and press images for the owner-center button. Disabled controls raise
            // no mouse events, so these do not run for offline users.
            this.tlBtnOwnCenter.Image = GeRenKongJian_Move;
            getStrTip("个人空间", new Point(e.X, e.Y));
        }

        private void tlBtnOwnCenter_MouseLeave(object sender, EventArgs e)
        {
            this.tlBtnOwnCenter.Image = GeRenKongJian_Normal;
        }

        private void tlBtnOwnCenter_MouseDown(object sender, MouseEventArgs e)
        {
            this.tlBtnOwnCenter.Image = GeRenKongJian_JiHuo;
        }

        private void tlBtnOwnCenter_Click(object sender, EventArgs e)
        {
            // The URL comes from UrlTool.GetOwnCenterUrl. Process.Start is tried first; on any
            // failure ProcesssURL.ProcessURLStart is tried, and only if that also fails is the
            // browser message shown.
            string url = UrlTool.GetOwnCenterUrl();
            try
            {
                Process.Start(url);
            }
            catch
            {
                try
                {
                    ProcesssURL.ProcessURLStart(url);
                }
                catch (Exception)
                {
                    MessageBox.Show("打开页面失败，请检查你的浏览器设置");
                }
            }
        }
        #endregion
        //*****************************下面是内部短信控件******************************

        #region 内部短信

        private void tlBtnInMessage_MouseMove(object sender, MouseEventArgs e)
        {
            // Hover, leave and press all choose their image set from isInMessageOrNoMessage, so a
            // new-message state set by Application_changeInMessageImg survives mouse movement over
            // the button.
            if (!isInMessageOrNoMessage)
            {
                this.tlBtnInMessage.Image = InMessage_Move;
                getStrTip("内部短信", new Point(e.X, e.Y));
            }
            else
            {
                this.tlBtnInMessage.Image = NewMessage_Move;
                getStrTip("有新短信", new Point(e.X, e.Y));
            }
        }

        private void tlBtnInMessage_MouseLeave(object sender, EventArgs e)
        {
            if (!isInMessageOrNoMessage)
            {
                this.tlBtnInMessage.Image = InMessage_Normal;
            }
            else
            {
                this.tlBtnInMessage.Image = NewMessage_Normal;
            }
        }

        /// <summary>
        /// The pressed image also follows the flag: InMessage_JiHuo or NewMessage_JiHuo.
        /// </summary>
        private void tlBtnInMessage_MouseDown(object sender, MouseEventArgs e)
        {
            if (!isInMessageOrNoMessage)
            {
                this.tlBtnInMessage.Image = InMessage_JiHuo;
            }
            else
            {
                this.tlBtnInMessage.Image = NewMessage_JiHuo;
            }
        }

        private void tlBtnInMessage_Click(object sender, EventArgs e)
        {
            // Same two-step opening as the owner-center button, with the URL from
            // UrlTool.GetInMessageUrl. A final failure shows the stack trace and message, then a
            // short notice.
            string url = UrlTool.GetInMessageUrl();
            try
            {
                System.Diagnostics.Process.Start(url);
            }
            catch
            {
                try
                {
                    ProcesssURL.ProcessURLStart(url);
                }
                catch (Exception err)
                {
                    MessageBox.Show("" + err.StackTrace.ToString() + "---\n" + err.Message.ToString());
                    MessageBox.Show("无法打开");
                }
            }
        }
        #endregion

        #region 根据node获取groupId，供打开网页用(本来以为只有2种情况，但实际上需要多种，所以制造了这个小混乱=。=)
        /// <summary>
        /// Reads a group ID from a tree node. Prefixed node names carry the ID after their last
        /// '_'; folder and group nodes carry it in their Tag. Example: Name "group_ForumNode_42"
        /// yields "42" and returns 42. A node that matches no branch leaves str empty, and
        /// Convert.ToInt32 of an empty string throws FormatException.
        /// </summary>
        private int getGroupIDByNode(TreeNode node)
        {
            string str = "";
            if (node.Name.StartsWith("group_AllBibNode_"))
            {
                str = node.Name.Substring(node.Name.LastIndexOf('_') + 1);
            }
            else if (node.Name.StartsWith("group_AllBibNode_"))
            {
                str = node.Name.Substring(node.Name.LastIndexOf('_') + 1);
            }
            else if (node.Name.StartsWith("group_AllFileNode_"))
            {
                str = node.Name.Substring(node.Name.LastIndexOf('_') + 1);
            }
            else if (node.Name.StartsWith("group_AllCardNode_"))
            {
                str = node.Name.Substring(node.Name.LastIndexOf('_') + 1);
            }
            else if (node.Name.StartsWith("group_ForumNode_"))
            {
                str = node.Name.Substring(node.Name.LastIndexOf('_') + 1);
            }
            else if (node.Name.StartsWith("group_MemberNode_"))
            {
                str = node.Name.Substring(node.Name.LastIndexOf('_') + 1);
            }
            else if (node.Name.StartsWith("group_ShareStatNode_"))
            {
                str = node.Name.Substring(node.Name.LastIndexOf('_') + 1);
            }
            else if (node.Name.StartsWith("group_CallingCardNode_"))
            {
                str = node.Name.Substring(node.Name.LastIndexOf('_') + 1);
            }
            else if (node.Name.StartsWith("group_ManageNode_"))
            {
                str = node.Name.Substring(node.Name.LastIndexOf('_') + 1);
            }
            else if (node.Name.StartsWith("group_RecentShareNode_"))
            {
                str = node.Name.Substring(node.Name.LastIndexOf('_') + 1);
            }
            else if (node.Name.StartsWith("group_LastTenNode_"))
            {
                str = node.Name.Substring(node.Name.LastIndexOf('_') + 1);
            }
            else if (node.Name.StartsWith("group_LastWeekNode_"))
            {
                str = node.Name.Substring(node.Name.LastIndexOf('_') + 1);
            }
            else if (node.Name.StartsWith("group_LastMonthNode_"))
            {
                str = node.Name.Substring(node.Name.LastIndexOf('_') + 1);
            }
            else if (node.Name.StartsWith("group_TheirShareNode_"))
            {
                str = node.Name.Substring(node.Name.LastIndexOf('_') + 1);
            }
            else if (node.Name.StartsWith("group_otherShare_"))
            {
                str = node.Name.Substring(node.Name.LastIndexOf('_') + 1);
            }
            else if (node.Name.StartsWith("group_TopBibliography_"))
            {
                str = node.Name.Substring(node.Name.LastIndexOf('_') + 1);
            }
            else if (node.Name.StartsWith("group_HotBibliographyNote_"))
            {
                str = node.Name.Substring(node.Name.LastIndexOf('_') + 1);
            }
            else if (node.Name.StartsWith("group_TopFile_"))
            {
                str = node.Name.Substring(node.Name.LastIndexOf('_') + 1);
            }
            else if (node.Name.StartsWith("group_TopKnowledgeCard_"))
            {
                str = node.Name.Substring(node.Name.LastIndexOf('_') + 1);
            }
            else if (node.Name.StartsWith("group_BibNote_"))
            {
                str = node.Name.Substring(node.Name.LastIndexOf('_') + 1);
            }
            else if (node.Name.StartsWith("group_CardStyle_"))
            {
                str = node.Name.Substring(node.Name.LastIndexOf('_') + 1);
            }
            else if (node.Name.StartsWith("group_CardImg_"))
            {
                str = node.Name.Substring(node.Name.LastIndexOf('_') + 1);
            }
            else if (node.Name.StartsWith("group_CardWeb_"))
            {
                str = node.Name.Substring(node.Name.LastIndexOf('_') + 1);
            }
            else if (node.Name.StartsWith("group_CardOther_"))
            {
                str = node.Name.Substring(node.Name.LastIndexOf('_') + 1);
            }
            else if (node.Tag is ShareFileFolder)
            {
                // Tags are tested only after every name prefix has failed, so a prefixed name
                // takes priority over the node's Tag.
                int groupId = ((ShareFileFolder)node.Tag).GroupIdInt;
                str = groupId.ToString();
            }
            else if (node.Tag is ShareCardFolder)
            {
                int groupId = ((ShareCardFolder)node.Tag).GroupIDInt;
                str = groupId.ToString();
            }
            else if (node.Tag is ShareBibFolder)
            {
                int groupId = ((ShareBibFolder)node.Tag).GroupIdInt;
                str = groupId.ToString();
            }
            else if (node.Tag is GroupInfo)
            {
                str = ((GroupInfo)node.Tag).GroupIdInt.ToString();
            }
            // A suffix that is not an integer, such as "group_ForumNode_x", also throws
            // FormatException here.
            return Convert.ToInt32(str);
        }
        #endregion
        //*****************************下面是成果统计控件******************************

        #region 成果统计

        private void tlBtnOwnCG_MouseLeave(object sender, EventArgs e)
        {
            // Results button images: normal on leave, OwnCG_Move on hover, OwnCG_Select while
            // pressed.
            this.tlBtnOwnCG.Image = OwnCG_Normal;
        }

        private void tlBtnOwnCG_MouseMove(object sender, MouseEventArgs e)
        {
            this.tlBtnOwnCG.Image = OwnCG_Move;
        }

        private void tlBtnOwnCG_Click(object sender, EventArgs e)
        {
            // Opens OwnerResultChangeToTable modally. No state handler changes this button, so it
            // stays enabled.
            OwnerResultChangeToTable table = new OwnerResultChangeToTable();
            table.ShowDialog();
        }

        private void tlBtnOwnCG_MouseDown(object sender, MouseEventArgs e)
        {
            this.tlBtnOwnCG.Image = OwnCG_Select;
        }
        #endregion

    }
}
