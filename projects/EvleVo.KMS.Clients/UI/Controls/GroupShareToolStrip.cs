/*
 * Draws the group-sharing toolbar: a row of 60-pixel image buttons whose pictures switch between
 * normal, hover, pressed and disabled images, and whose clicks open group web pages, share
 * dialogs, the help file or the external browser. On Load the control subscribes to the group-tree
 * node-change event; ChangeNode sets each button's Enabled flag for the chosen node kind and then
 * calls EnabledChanged to repaint. Click reads the application's current tree node to work out a
 * group id, stores it in the groupId field, and dispatches on the button's Name. Card sharing runs
 * on a worker thread while a wait window blocks the UI thread, and the results are reported in a
 * detail message box. A separate message-count event drives the inbox button through the
 * isNoOrHaveMes flag.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using EvleVo.KMS.Clients.Business;
using EvleVo.KMS.Clients.Configuration;
using static EvleVo.KMS.Clients.Configuration.Application;
using EvleVo.KMS.Clients.Model;
using EvleVo.KMS.Clients.Resources;
using System.Web;
using System.Diagnostics;
using System.Threading;
using System.Resources;
using EvleVo;
namespace EvleVo.KMS.Clients.UI.Controls
{
    /// <summary>
    /// A UserControl rather than a ToolStrip: every button is a MyPictureBox, and all button
    /// behaviour is keyed on each box's Name string, so renaming a box in InitializeComponent
    /// silently breaks every switch in the mouse and click handlers.
    /// </summary>
    public class GroupShareToolStrip : UserControl
    {
        /// <summary>
        /// Container that Dispose releases; InitializeComponent creates it, but the buttons,
        /// tooltip and help provider are not added to it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// The eleven image buttons. Most of them share one MouseDown, MouseMove, MouseLeave and
        /// Click handler that switches on Name; tsOwnCenter, tsShareCount and tlBtnInMessage have
        /// their own click, and the last two also have their own hover and press handlers.
        /// </summary>
        private MyPictureBox tsShareBibliography;
        private MyPictureBox tsShareFile;
        private MyPictureBox tsShareCard;
        private MyPictureBox tsCreateGroup;
        private MyPictureBox tsSystemMessage;
        private MyPictureBox tsAskMember;
        private MyPictureBox tsOnLineHelp;
        private MyPictureBox tsShareNote;
        private MyPictureBox tsOwnCenter;
        private MyPictureBox tsShareCount;
        private MyPictureBox tlBtnInMessage;
        /// <summary>
        /// Group id worked out by the most recent Click from the current tree node; the invite,
        /// share-card and share-file actions use it after the node lookup in Click has set it.
        /// </summary>
        private int groupId;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // Only the designer container is disposed here, and only when disposing is true (that
            // is, when Dispose was called explicitly rather than from a finalizer).
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the buttons, registers each with toolBarContainer, and places them at x = 0, 60,
        /// 120 and so on, with a 2-pixel top margin. Because toolBarContainer is used here, the
        /// constructor must create it before calling this method. The image fields it assigns come
        /// from field initializers, which run before the constructor body, so they are already
        /// loaded. tsOwnCenter, tsShareCount and tlBtnInMessage start with the help image; the
        /// constructor then replaces it. Only tsOwnCenter gets its own MouseClick; tsShareCount and
        /// tlBtnInMessage get a full set of dedicated handlers.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.tsAskMember = new MyPictureBox();
            this.tsShareBibliography = new MyPictureBox();
            this.tsShareFile = new MyPictureBox();
            this.tsShareCard = new MyPictureBox();
            this.tsCreateGroup = new MyPictureBox();
            this.tsSystemMessage = new MyPictureBox();
            this.tsOnLineHelp = new MyPictureBox();
            this.tsShareNote = new MyPictureBox();
            this.tsOwnCenter = new MyPictureBox();
            this.tsShareCount = new MyPictureBox();
            this.tlBtnInMessage = new MyPictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.tsAskMember)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tsShareBibliography)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tsShareFile)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tsShareCard)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tsCreateGroup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tsSystemMessage)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tsOnLineHelp)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tsShareNote)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tsOwnCenter)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tsShareCount)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tlBtnInMessage)).BeginInit();
            this.SuspendLayout();
            toolBarContainer.MyPictureBoxs.Add(this.tsAskMember);
            toolBarContainer.MyPictureBoxs.Add(this.tsShareFile);
            toolBarContainer.MyPictureBoxs.Add(this.tsShareCard);
            toolBarContainer.MyPictureBoxs.Add(this.tsCreateGroup);
            toolBarContainer.MyPictureBoxs.Add(this.tsSystemMessage);
            toolBarContainer.MyPictureBoxs.Add(this.tsShareBibliography);
            toolBarContainer.MyPictureBoxs.Add(this.tsOnLineHelp);
            toolBarContainer.MyPictureBoxs.Add(this.tsShareNote);
            toolBarContainer.MyPictureBoxs.Add(this.tsOwnCenter);
            toolBarContainer.MyPictureBoxs.Add(this.tsShareCount);
            toolBarContainer.MyPictureBoxs.Add(this.tlBtnInMessage);
            // 
            // tsAskMember
            // 
            this.tsAskMember.Location = new System.Drawing.Point(300, 2);
            this.tsAskMember.Margin = new System.Windows.Forms.Padding(0, 2, 0, 0);
            this.tsAskMember.Name = "tsAskMember";
            this.tsAskMember.Size = new System.Drawing.Size(60, 60);
            this.tsAskMember.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.tsAskMember.MouseDown += new System.Windows.Forms.MouseEventHandler(this.tsAskMember_MouseDown);
            this.tsAskMember.MouseLeave += new System.EventHandler(this.tsShareBibliography_MouseLeave);
            this.tsAskMember.MouseMove += new System.Windows.Forms.MouseEventHandler(this.tsAskMember_MouseMove);
            this.tsAskMember.MouseClick += new System.Windows.Forms.MouseEventHandler(this.Click);
            // 
            // tsShareBibliography
            // 
            this.tsShareBibliography.Location = new System.Drawing.Point(0, 2);
            this.tsShareBibliography.Margin = new System.Windows.Forms.Padding(0, 2, 0, 0);
            this.tsShareBibliography.Name = "tsShareBibliography";
            this.tsShareBibliography.Size = new System.Drawing.Size(60, 60);
            this.tsShareBibliography.Image = shareBibliographyEnableFalse;
            this.tsShareBibliography.MouseDown += new System.Windows.Forms.MouseEventHandler(this.tsAskMember_MouseDown);
            this.tsShareBibliography.MouseLeave += new System.EventHandler(this.tsShareBibliography_MouseLeave);
            this.tsShareBibliography.MouseMove += new System.Windows.Forms.MouseEventHandler(this.tsAskMember_MouseMove);
            this.tsShareBibliography.MouseClick += new System.Windows.Forms.MouseEventHandler(this.Click);
            // 
            // tsShareFile
            // 
            this.tsShareFile.Location = new System.Drawing.Point(120, 2);
            this.tsShareFile.Margin = new System.Windows.Forms.Padding(0, 2, 0, 0);
            this.tsShareFile.Name = "tsShareFile";
            this.tsShareFile.Size = new System.Drawing.Size(60, 60);
            this.tsShareFile.MouseDown += new System.Windows.Forms.MouseEventHandler(this.tsAskMember_MouseDown);
            this.tsShareFile.MouseLeave += new System.EventHandler(this.tsShareBibliography_MouseLeave);
            this.tsShareFile.MouseMove += new System.Windows.Forms.MouseEventHandler(this.tsAskMember_MouseMove);
            this.tsShareFile.MouseClick += new System.Windows.Forms.MouseEventHandler(this.Click);
            this.tsShareFile.Image = shareFileEnableFalse;
            // 
            // tsShareCard
            // 
            this.tsShareCard.Location = new System.Drawing.Point(60, 2);
            this.tsShareCard.Margin = new System.Windows.Forms.Padding(0, 2, 0, 0);
            this.tsShareCard.Name = "tsShareCard";
            this.tsShareCard.Size = new System.Drawing.Size(60, 60);
            this.tsShareCard.Image = shareCardEnableFalse;
            this.tsShareCard.MouseDown += new System.Windows.Forms.MouseEventHandler(this.tsAskMember_MouseDown);
            this.tsShareCard.MouseLeave += new System.EventHandler(this.tsShareBibliography_MouseLeave);
            this.tsShareCard.MouseMove += new System.Windows.Forms.MouseEventHandler(this.tsAskMember_MouseMove);
            this.tsShareCard.MouseClick += new System.Windows.Forms.MouseEventHandler(this.Click);
            // 
            // tsShareNote
            // 
            this.tsShareNote.Location = new System.Drawing.Point(180, 2);
            this.tsShareNote.Margin = new System.Windows.Forms.Padding(0, 2, 0, 0);
            this.tsShareNote.Name = "tsShareNote";
            this.tsShareNote.Size = new System.Drawing.Size(60, 60);
            this.tsShareNote.Image = shareNoteEnableFlase;
            this.tsShareNote.MouseDown += new System.Windows.Forms.MouseEventHandler(this.tsAskMember_MouseDown);
            this.tsShareNote.MouseLeave += new System.EventHandler(this.tsShareBibliography_MouseLeave);
            this.tsShareNote.MouseMove += new System.Windows.Forms.MouseEventHandler(this.tsAskMember_MouseMove);
            this.tsShareNote.MouseClick += new System.Windows.Forms.MouseEventHandler(this.Click);
            // 
            // tsCreateGroup
            // 
            this.tsCreateGroup.Location = new System.Drawing.Point(240, 2);
            this.tsCreateGroup.Margin = new System.Windows.Forms.Padding(0, 2, 0, 0);
            this.tsCreateGroup.Name = "tsCreateGroup";
            this.tsCreateGroup.Size = new System.Drawing.Size(60, 60);
            this.tsCreateGroup.Image = createGroup;
            this.tsCreateGroup.MouseDown += new System.Windows.Forms.MouseEventHandler(this.tsAskMember_MouseDown);
            this.tsCreateGroup.MouseLeave += new System.EventHandler(this.tsShareBibliography_MouseLeave);
            this.tsCreateGroup.MouseMove += new System.Windows.Forms.MouseEventHandler(this.tsAskMember_MouseMove);
            this.tsCreateGroup.MouseClick += new System.Windows.Forms.MouseEventHandler(this.Click);
            // 
            // tsSystemMessage
            // 
            this.tsSystemMessage.Location = new System.Drawing.Point(360, 2);
            this.tsSystemMessage.Margin = new System.Windows.Forms.Padding(0, 2, 0, 0);
            this.tsSystemMessage.Name = "tsSystemMessage";
            this.tsSystemMessage.Size = new System.Drawing.Size(60, 60);
            this.tsSystemMessage.Image = systemMessage;
            this.tsSystemMessage.MouseDown += new System.Windows.Forms.MouseEventHandler(this.tsAskMember_MouseDown);
            this.tsSystemMessage.MouseLeave += new System.EventHandler(this.tsShareBibliography_MouseLeave);
            this.tsSystemMessage.MouseMove += new System.Windows.Forms.MouseEventHandler(this.tsAskMember_MouseMove);
            this.tsSystemMessage.MouseClick += new System.Windows.Forms.MouseEventHandler(this.Click);
            // 
            // tsOnLineHelp
            // 
            this.tsOnLineHelp.Location = new System.Drawing.Point(420, 2);
            this.tsOnLineHelp.Margin = new System.Windows.Forms.Padding(0, 2, 0, 0);
            this.tsOnLineHelp.Name = "tsOnLineHelp";
            this.tsOnLineHelp.Size = new System.Drawing.Size(60, 60);
            this.tsOnLineHelp.Image = onLineHelp;
            this.tsOnLineHelp.MouseDown += new System.Windows.Forms.MouseEventHandler(this.tsAskMember_MouseDown);
            this.tsOnLineHelp.MouseLeave += new System.EventHandler(this.tsShareBibliography_MouseLeave);
            this.tsOnLineHelp.MouseMove += new System.Windows.Forms.MouseEventHandler(this.tsAskMember_MouseMove);
            this.tsOnLineHelp.MouseClick += new System.Windows.Forms.MouseEventHandler(this.Click);
            // 
            // tsOwnCenter
            // 
            this.tsOwnCenter.Location = new System.Drawing.Point(540, 2);
            this.tsOwnCenter.Margin = new System.Windows.Forms.Padding(0, 2, 0, 0);
            this.tsOwnCenter.Name = "tsOwnCenter";
            this.tsOwnCenter.Size = new System.Drawing.Size(60, 60);
            this.tsOwnCenter.Image = onLineHelp;
            this.tsOwnCenter.MouseDown += new System.Windows.Forms.MouseEventHandler(this.tsAskMember_MouseDown);
            this.tsOwnCenter.MouseLeave += new System.EventHandler(this.tsShareBibliography_MouseLeave);
            this.tsOwnCenter.MouseMove += new System.Windows.Forms.MouseEventHandler(this.tsAskMember_MouseMove);
            this.tsOwnCenter.MouseClick += new System.Windows.Forms.MouseEventHandler(this.tsOwnCenter_MouseClick);
            // 
            // tsShareCount
            // 
            this.tsShareCount.Location = new System.Drawing.Point(480, 2);
            this.tsShareCount.Margin = new System.Windows.Forms.Padding(0, 2, 0, 0);
            this.tsShareCount.Name = "tsShareCount";
            this.tsShareCount.Size = new System.Drawing.Size(60, 60);
            this.tsShareCount.Image = onLineHelp;
            this.tsShareCount.MouseDown += new System.Windows.Forms.MouseEventHandler(this.tsShareCount_MouseDown);
            this.tsShareCount.MouseLeave += new System.EventHandler(this.tsShareCount_MouseLeave);
            this.tsShareCount.MouseMove += new System.Windows.Forms.MouseEventHandler(this.tsShareCount_MouseMove);
            this.tsShareCount.MouseClick += new System.Windows.Forms.MouseEventHandler(this.tsShareCount_MouseClick);
            // 
            // tlBtnInMessage
            // 
            this.tlBtnInMessage.Location = new System.Drawing.Point(600, 2);
            this.tlBtnInMessage.Margin = new System.Windows.Forms.Padding(0, 2, 0, 0);
            this.tlBtnInMessage.Name = "tlBtnInMessage";
            this.tlBtnInMessage.Size = new System.Drawing.Size(60, 60);
            this.tlBtnInMessage.Image = onLineHelp;
            this.tlBtnInMessage.MouseDown += new System.Windows.Forms.MouseEventHandler(this.tlBtnInMessage_MouseDown);
            this.tlBtnInMessage.MouseLeave += new System.EventHandler(this.tlBtnInMessage_MouseLeave);
            this.tlBtnInMessage.MouseMove += new System.Windows.Forms.MouseEventHandler(this.tlBtnInMessage_MouseMove);
            this.tlBtnInMessage.MouseClick += new System.Windows.Forms.MouseEventHandler(this.tlBtnInMessage_MouseClick);
            // 
            // GroupShareToolStrip
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Name = "GroupShareToolStrip";
            this.Size = new System.Drawing.Size(750, 93);
            this.Load += new System.EventHandler(this.GroupShareToolStrip_Load);
            ((System.ComponentModel.ISupportInitialize)(this.tsAskMember)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tsShareBibliography)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tsShareFile)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tsShareCard)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tsCreateGroup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tsSystemMessage)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tsOnLineHelp)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tsOwnCenter)).EndInit();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Base address for every group web page this control opens. Relative paths such as
        /// Groups/GroupSysMsg.aspx are appended to it directly, with no separator added. It is read
        /// once, when the control is constructed.
        /// </summary>
        string groupUri = ServiceUris.GroupUri;

        /// <summary>
        /// Four images per button. The plain one is shown when the button is enabled and idle,
        /// EnableFalse/Flase when it is disabled, Move while the mouse hovers over it, and Select
        /// while it is pressed. These are the assignments the handlers below make.
        /// </summary>
        Image shareNote = Resources.AddText;
        Image shareNoteEnableFlase = Resources.AddTextEnableFalse;
        Image shareNoteSelect = Resources.AddTextSelected;
        Image shareNoteMove = Resources.AddTextMove;
        /// <summary>
        /// Invite-member images. The constructor starts the button on the disabled image, matching
        /// Load, which leaves it disabled until a node is chosen.
        /// </summary>
        Image askMember = Resources.askMember;
        Image askMemberEnableFalse = Resources.askMemberEnableFalse;
        Image askMemberMove = Resources.askMemberMove;
        Image askMemberSelect = Resources.askMemberSelect;
        /// <summary>
        /// Help-button images. The plain one is also the placeholder that InitializeComponent puts
        /// on tsOwnCenter, tsShareCount and tlBtnInMessage until the constructor swaps in their own
        /// images.
        /// </summary>
        Image onLineHelp = Resources.cusOnLineHelp_Normal;
        Image onLineHelpEnableFlase = Resources.cusOnLineHelp_JiYong;
        Image onLineHelpMove = Resources.cusOnLineHelp_Move;
        Image onLineHelpSelect = Resources.cusOnLineHelp_JiHuo;

        /// <summary>
        /// Create-group images. Load enables this button and ChangeNode never changes its Enabled
        /// state, so the disabled image is shown only if other code disables it.
        /// </summary>
        Image createGroup = Resources.createGroup;
        Image createGroupEnableFalse = Resources.createGroupEnableFalse;
        Image createGroupMove = Resources.createGroupMove;
        Image createGroupSelect = Resources.createGroupSelect;

        /// <summary>
        /// Share-bibliography images. InitializeComponent starts the button on the disabled image;
        /// ChangeNode enables it only for the ShareBibliographyFolder node kind.
        /// </summary>
        Image shareBibliographyEnableFalse = Resources.shareBibliographyEnableFalse;
        Image shareBibliography = Resources.shareBibliography;
        Image shareBibliographyMove = Resources.shareBibliographyMove;
        Image shareBibliographySelect = Resources.shareBibliographySelect;

        /// <summary>
        /// Share-card images. This button is enabled only for ShareKnowledgeCardFolder nodes, and
        /// its click runs the threaded card-sharing flow.
        /// </summary>
        Image shareCard = Resources.shareCard;
        Image shareCardMove = Resources.shareCardMove;
        Image shareCardSelect = Resources.shareCardSelect;
        Image shareCardEnableFalse = Resources.shareCardEnableFalse;

        /// <summary>
        /// Share-file images. This button is enabled only for ShareFileFloder nodes.
        /// </summary>
        Image shareFile = Resources.shareFile;
        Image shareFileMove = Resources.shareFileMove;
        Image shareFileSelect = Resources.shareFileSelect;
        Image shareFileEnableFalse = Resources.shareFileEnableFalse;

        /// <summary>
        /// System-message images. Load enables this button, and its click navigates before any node
        /// lookup is done.
        /// </summary>
        Image systemMessage = Resources.systemMessage;
        Image systemMessageMove = Resources.systemMessageMove;
        Image systemMessageSelect = Resources.systemMessageSelect;
        Image systemMessageEnableFalse = Resources.systemMessageEnableFalse;

        /// <summary>
        /// Background strip painted behind all the buttons; the constructor assigns it.
        /// </summary>
        Image toolBack = Resources.ToolMenuBack;

        /// <summary>
        /// Personal-space button images. MouseDown shows the _JiHuo image and MouseMove shows the
        /// _Move image; the _JinYong image is not assigned anywhere in this control.
        /// </summary>
        Image GeRenKongJian_Normal = Resources.GeRenKongJian_Normal;
        Image GeRenKongJian_JiHuo = Resources.GeRenKongJian_JiHuo;
        Image GeRenKongJian_JinYong = Resources.GeRenKongJian_JinYong;
        Image GeRenKongJian_Move = Resources.GeRenKongJian_Move;

        /// <summary>
        /// Inbox images for when there are no new messages (isNoOrHaveMes is false).
        /// </summary>
        Image InMessage_Normal = Resources.InMessage_Normal;
        Image InMessage_JiHuo = Resources.InMessage_JiHuo;
        Image InMessage_Move = Resources.InMessage_Move;

        /// <summary>
        /// Inbox images for when new messages exist (isNoOrHaveMes is true). Hover uses _Move,
        /// press uses _JiHuo and idle uses _Normal.
        /// </summary>
        Image NewMessage_Normal = Resources.NewMessage_Normal;
        Image NewMessage_JiHuo = Resources.NewMessage_JiHuo;
        Image NewMessage_Move = Resources.NewMessage_Move;

        /// <summary>
        /// Share-statistics images. _JinYong is the one EnabledChanged shows when tsShareCount is
        /// disabled.
        /// </summary>
        Image ShareCount_Normal = Resources.ShareCount_Normal;
        Image ShareCount_JiHuo = Resources.ShareCount_JiHuo;
        Image ShareCount_JinYong = Resources.ShareCount_JinYong;
        Image ShareCount_Move = Resources.ShareCount_Move;
        /// <summary>
        /// Used only to hold the help-file path that the help button passes to Help.ShowHelp.
        /// </summary>
        HelpProvider Helper = new HelpProvider();
        /// <summary>
        /// One tooltip for the whole control. getStrTip attaches it to the UserControl itself
        /// rather than to each button, so only its text changes as the mouse moves.
        /// </summary>
        ToolTip toolTip1 = new ToolTip();

        /// <summary>
        /// 小组工具栏类
        /// </summary>
        public GroupShareToolStrip()
        {
            // Must come before InitializeComponent, which adds every button to
            // toolBarContainer.MyPictureBoxs; otherwise those calls would hit a null container.
            toolBarContainer = new MyPictureBoxContainer(this);
            // Builds the controls. The image fields it reads are already set by the field
            // initializers.
            InitializeComponent();
            // Replaces the help-image placeholder with the personal-space normal image.
            this.tsOwnCenter.Image = GeRenKongJian_Normal;
            this.BackgroundImage = toolBack;
            // Invite starts on its disabled image, consistent with Load setting its Enabled flag
            // to false.
            this.tsAskMember.Image = askMemberEnableFalse;
            // Share statistics starts on its normal image. Load does not change its Enabled flag,
            // so it stays enabled until ChangeNode decides otherwise.
            this.tsShareCount.Image = ShareCount_Normal;

            // From now on the inbox button's image follows the message count pushed by the
            // application; see Application_changeInMessageImg.
            EvleVoApplication.Application.changeInMessageImg += new ChangeInMessage(Application_changeInMessageImg);
            // isNoOrHaveMes starts out false and is changed only by the message-count handler, so
            // this picks the idle image unless that event has already run.
            if (!isNoOrHaveMes)//无新短信
            {
                this.tlBtnInMessage.Image = InMessage_Normal;
            }
            else
            {
                // Shown when the flag is already true at construction time.
                this.tlBtnInMessage.Image = NewMessage_Move;
            }


        }
        /// <summary>
        /// 小组分享工具栏容器
        /// </summary>
        MyPictureBoxContainer toolBarContainer;
        /// <summary>
        /// 判断是否有新短信
        /// </summary>
        bool isNoOrHaveMes = false;

        /// <summary>
        /// Handler for the application's message-count event. A count of zero clears the flag and
        /// shows the idle inbox image; any other value, including a negative one, sets the flag and
        /// shows the new-message image. The hover, leave and press handlers read the same flag so
        /// they stay consistent.
        /// </summary>
        private void Application_changeInMessageImg(int mesCount)
        {
            // For example, mesCount = 3 takes the else branch, so isNoOrHaveMes becomes true and
            // the icon switches to NewMessage_Normal.
            if (mesCount == 0)
            {
                isNoOrHaveMes = false;
                this.tlBtnInMessage.Image = InMessage_Normal;
            }
            else
            {
                isNoOrHaveMes = true;
                this.tlBtnInMessage.Image = NewMessage_Normal;
            }
        }
        /// <summary>
        /// 组件加载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void GroupShareToolStrip_Load(object sender, EventArgs e)
        {

            // Subscribed on Load rather than in the constructor, so node changes are tracked only
            // once the control has been loaded. Each node change then reaches ChangeNode.
            EvleVoApplication.Application.CrrentGroupNodeChange += new CurrentNodeChangeHandle(ChangeNode);
            //邀请成员
            this.tsAskMember.Enabled = false;
            // Starting state before any node is chosen: create group, system message and help are
            // usable, and the share and invite buttons are off. The share-note and statistics
            // buttons are not touched here.
            this.tsCreateGroup.Enabled = true;
            this.tsShareBibliography.Enabled = false;
            this.tsShareCard.Enabled = false;
            this.tsShareFile.Enabled = false;
            // Setting Enabled here does not repaint the images; the starting images were chosen in
            // InitializeComponent and the constructor to match these flags.
            this.tsSystemMessage.Enabled = true;
            this.tsOnLineHelp.Enabled = true;

        }
        /// <summary>
        /// 节点切换
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ChangeNode(object sender, object[] e)
        {
            // The node-change event sends the node kind as sender; any other sender type is
            // ignored and leaves every button as it was.
            if (sender is GroupShareEnum)
            {
                // Turns the boxed value into its name and parses it back, which yields the same
                // GroupShareEnum value for the switch.
                GroupShareEnum gse = (GroupShareEnum)Enum.Parse(typeof(GroupShareEnum), sender.ToString());

                // Statistics is switched on first for every node kind, so only GroupSearch and
                // CreateGroup, which turn it off again, end up with it disabled.
                tsShareCount.Enabled = true;
                // In most cases the four share buttons are disabled and invite is enabled. The
                // four folder kinds each enable their matching share button, and GroupClub and
                // GroupSearch disable invite as well. tsCreateGroup, tsSystemMessage and
                // tsOnLineHelp are never changed here.
                switch (gse)
                {
                    // Card categories (image, other, style, web) are not share folders, so no
                    // share action applies; only invite stays available.
                    case GroupShareEnum.CardImg:
                        //邀请成员
                        this.tsShareBibliography.Enabled = false;
                        this.tsShareFile.Enabled = false;
                        this.tsShareCard.Enabled = false;
                        this.tsAskMember.Enabled = true;
                        this.tsShareNote.Enabled = false;
                        break;
                    case GroupShareEnum.CardOther:
                        //邀请成员
                        this.tsShareBibliography.Enabled = false;
                        this.tsShareFile.Enabled = false;
                        this.tsShareCard.Enabled = false;
                        this.tsAskMember.Enabled = true;
                        this.tsShareNote.Enabled = false;
                        break;
                    case GroupShareEnum.CardStyle:
                        //邀请成员
                        this.tsShareBibliography.Enabled = false;
                        this.tsShareFile.Enabled = false;
                        this.tsShareCard.Enabled = false;
                        this.tsAskMember.Enabled = true;
                        this.tsShareNote.Enabled = false;
                        break;
                    case GroupShareEnum.CardWeb:
                        //邀请成员
                        this.tsShareBibliography.Enabled = false;
                        this.tsShareFile.Enabled = false;
                        this.tsShareCard.Enabled = false;
                        this.tsAskMember.Enabled = true;
                        this.tsShareNote.Enabled = false;
                        break;
                    // The club node turns off invite too, leaving only create group, system
                    // message, help and statistics usable.
                    case GroupShareEnum.GroupClub:
                        //邀请成员
                        this.tsShareBibliography.Enabled = false;
                        this.tsShareFile.Enabled = false;
                        this.tsShareCard.Enabled = false;
                        this.tsAskMember.Enabled = false;
                        this.tsShareNote.Enabled = false;
                        break;
                    // A single group node allows inviting members, with the group id resolved
                    // later in Click from the node's GroupInfo tag.
                    case GroupShareEnum.Group:
                        //邀请成员
                        this.tsShareBibliography.Enabled = false;
                        this.tsShareFile.Enabled = false;
                        this.tsShareCard.Enabled = false;
                        this.tsAskMember.Enabled = true;
                        this.tsShareNote.Enabled = false;
                        break;
                    // A bibliography listing, not a folder, so sharing a bibliography stays off
                    // here; only ShareBibliographyFolder turns it on.
                    case GroupShareEnum.ShareBibliography:
                        //邀请成员
                        this.tsShareBibliography.Enabled = false;
                        this.tsShareFile.Enabled = false;
                        this.tsShareCard.Enabled = false;
                        this.tsAskMember.Enabled = true;
                        this.tsShareNote.Enabled = false;
                        break;
                    case GroupShareEnum.ShareBibliographyNote:
                        //邀请成员
                        this.tsShareBibliography.Enabled = false;
                        this.tsShareFile.Enabled = false;
                        this.tsShareCard.Enabled = false;
                        this.tsAskMember.Enabled = true;
                        this.tsShareNote.Enabled = false;
                        break;
                    case GroupShareEnum.ShareKnowledgeCard:
                        //邀请成员
                        this.tsShareBibliography.Enabled = false;
                        this.tsShareFile.Enabled = false;
                        this.tsShareCard.Enabled = false;
                        this.tsAskMember.Enabled = true;
                        this.tsShareNote.Enabled = false;
                        break;
                    case GroupShareEnum.ShareFile:
                        //邀请成员
                        this.tsShareBibliography.Enabled = false;
                        this.tsShareFile.Enabled = false;
                        this.tsShareCard.Enabled = false;
                        this.tsAskMember.Enabled = true;
                        this.tsShareNote.Enabled = false;
                        break;
                    case GroupShareEnum.GroupBBS:
                        //邀请成员
                        this.tsShareBibliography.Enabled = false;
                        this.tsShareFile.Enabled = false;
                        this.tsShareCard.Enabled = false;
                        this.tsAskMember.Enabled = true;
                        this.tsShareNote.Enabled = false;
                        break;
                    case GroupShareEnum.GroupMember:
                        //邀请成员
                        this.tsShareBibliography.Enabled = false;
                        this.tsShareFile.Enabled = false;
                        this.tsShareCard.Enabled = false;
                        this.tsAskMember.Enabled = true;
                        this.tsShareNote.Enabled = false;
                        break;
                    // Share totals node: invite stays available and the share buttons are off.
                    case GroupShareEnum.ShareTotal:
                        //邀请成员
                        this.tsShareBibliography.Enabled = false;
                        this.tsShareFile.Enabled = false;
                        this.tsShareCard.Enabled = false;
                        this.tsAskMember.Enabled = true;
                        this.tsShareNote.Enabled = false;
                        break;
                    case GroupShareEnum.MyGroupCard:
                        //邀请成员
                        this.tsShareBibliography.Enabled = false;
                        this.tsShareFile.Enabled = false;
                        this.tsShareCard.Enabled = false;
                        this.tsAskMember.Enabled = true;
                        this.tsShareNote.Enabled = false;
                        break;
                    case GroupShareEnum.GroupManager:
                        //邀请成员
                        this.tsShareBibliography.Enabled = false;
                        this.tsShareFile.Enabled = false;
                        this.tsShareCard.Enabled = false;
                        this.tsAskMember.Enabled = true;
                        this.tsShareNote.Enabled = false;
                        break;
                    // Search is the most restrictive case: every share button, invite and
                    // statistics are disabled.
                    case GroupShareEnum.GroupSearch:
                        //邀请成员
                        this.tsShareBibliography.Enabled = false;
                        this.tsShareFile.Enabled = false;
                        this.tsShareCard.Enabled = false;
                        this.tsAskMember.Enabled = false;
                        this.tsShareNote.Enabled = false;
                        // Overrides the true set before the switch.
                        this.tsShareCount.Enabled = false;
                        break;
                    // CreateGroup changes only the statistics and share-card buttons. All other
                    // buttons keep whatever state the previous node left.
                    case GroupShareEnum.CreateGroup:
                        tsShareCount.Enabled = false;
                        this.tsShareCard.Enabled = false;
                        break;
                    // The All*, Top*, *ShareLast, *LastTen/Week/Month and *Owner/OtherShare cases
                    // below all give the same result as ShareBibliography.
                    case GroupShareEnum.AllBibliography:
                        //邀请成员
                        this.tsShareBibliography.Enabled = false;
                        this.tsShareFile.Enabled = false;
                        this.tsShareCard.Enabled = false;
                        this.tsAskMember.Enabled = true;
                        this.tsShareNote.Enabled = false;
                        break;
                    case GroupShareEnum.AllBibliographyNote:
                        //邀请成员
                        this.tsShareBibliography.Enabled = false;
                        this.tsShareFile.Enabled = false;
                        this.tsShareCard.Enabled = false;
                        this.tsAskMember.Enabled = true;
                        this.tsShareNote.Enabled = false;
                        break;
                    case GroupShareEnum.AllBibliographyFile:
                        //邀请成员
                        this.tsShareBibliography.Enabled = false;
                        this.tsShareFile.Enabled = false;
                        this.tsShareCard.Enabled = false;
                        this.tsAskMember.Enabled = true;
                        this.tsShareNote.Enabled = false;
                        break;
                    case GroupShareEnum.AllKnowledgeCard:
                        //邀请成员
                        this.tsShareBibliography.Enabled = false;
                        this.tsShareFile.Enabled = false;
                        this.tsShareCard.Enabled = false;
                        this.tsAskMember.Enabled = true;
                        this.tsShareNote.Enabled = false;
                        break;
                    // Folder node for bibliographies: the only case that enables
                    // tsShareBibliography, whose click opens ShareBibliographyChoose for the
                    // folder in the node's tag.
                    case GroupShareEnum.ShareBibliographyFolder:
                        //邀请成员
                        this.tsShareBibliography.Enabled = true;
                        this.tsShareFile.Enabled = false;
                        this.tsShareCard.Enabled = false;
                        this.tsAskMember.Enabled = true;
                        this.tsShareNote.Enabled = false;
                        break;
                    // Card folder node: the only case that enables tsShareCard, the entry point of
                    // the threaded card-sharing flow in Click.
                    case GroupShareEnum.ShareKnowledgeCardFolder:
                        //邀请成员
                        this.tsShareBibliography.Enabled = false;
                        this.tsShareFile.Enabled = false;
                        this.tsShareCard.Enabled = true;
                        this.tsAskMember.Enabled = true;
                        this.tsShareNote.Enabled = false;
                        break;
                    // File folder node: the only case that enables tsShareFile.
                    case GroupShareEnum.ShareFileFloder:
                        //邀请成员
                        this.tsShareBibliography.Enabled = false;
                        this.tsShareFile.Enabled = true;
                        this.tsShareCard.Enabled = false;
                        this.tsAskMember.Enabled = true;
                        this.tsShareNote.Enabled = false;
                        break;
                    // Note folder node: the only case that enables tsShareNote. Its click still
                    // requires the current node's tag to be a ShareBibFolder before it navigates.
                    case GroupShareEnum.ShareNoteFolder:
                        //邀请成员
                        this.tsShareBibliography.Enabled = false;
                        this.tsShareFile.Enabled = false;
                        this.tsShareCard.Enabled = false;
                        this.tsShareNote.Enabled = true;
                        this.tsAskMember.Enabled = true;
                        break;
                    // Top-ranked listings: the same result as the plain listings.
                    case GroupShareEnum.TopBibliography:
                        //邀请成员
                        this.tsShareBibliography.Enabled = false;
                        this.tsShareFile.Enabled = false;
                        this.tsShareCard.Enabled = false;
                        this.tsAskMember.Enabled = true;
                        this.tsShareNote.Enabled = false;
                        break;
                    case GroupShareEnum.TopBibliographyNote:
                        //邀请成员
                        this.tsShareBibliography.Enabled = false;
                        this.tsShareFile.Enabled = false;
                        this.tsShareCard.Enabled = false;
                        this.tsAskMember.Enabled = true;
                        this.tsShareNote.Enabled = false;
                        break;
                    case GroupShareEnum.TopFile:
                        //邀请成员
                        this.tsShareBibliography.Enabled = false;
                        this.tsShareFile.Enabled = false;
                        this.tsShareCard.Enabled = false;
                        this.tsAskMember.Enabled = true;
                        this.tsShareNote.Enabled = false;
                        break;
                    case GroupShareEnum.TopKnowledgeCard:
                        //邀请成员
                        this.tsShareBibliography.Enabled = false;
                        this.tsShareFile.Enabled = false;
                        this.tsShareCard.Enabled = false;
                        this.tsAskMember.Enabled = true;
                        this.tsShareNote.Enabled = false;
                        break;
                    // Note recency and ownership filters: the same result as the listings above.
                    case GroupShareEnum.NoteShareLast:
                        //邀请成员
                        this.tsShareBibliography.Enabled = false;
                        this.tsShareFile.Enabled = false;
                        this.tsShareCard.Enabled = false;
                        this.tsAskMember.Enabled = true;
                        this.tsShareNote.Enabled = false;
                        break;
                    case GroupShareEnum.NoteLastTenNode:
                        //邀请成员
                        this.tsShareBibliography.Enabled = false;
                        this.tsShareFile.Enabled = false;
                        this.tsShareCard.Enabled = false;
                        this.tsAskMember.Enabled = true;
                        this.tsShareNote.Enabled = false;
                        break;
                    case GroupShareEnum.NoteLastWeekNode:
                        //邀请成员
                        this.tsShareBibliography.Enabled = false;
                        this.tsShareFile.Enabled = false;
                        this.tsShareCard.Enabled = false;
                        this.tsAskMember.Enabled = true;
                        this.tsShareNote.Enabled = false;
                        break;
                    case GroupShareEnum.NoteLastMonthNode:
                        //邀请成员
                        this.tsShareBibliography.Enabled = false;
                        this.tsShareFile.Enabled = false;
                        this.tsShareCard.Enabled = false;
                        this.tsAskMember.Enabled = true;
                        this.tsShareNote.Enabled = false;
                        break;
                    case GroupShareEnum.NoteOwnerShare:
                        //邀请成员
                        this.tsShareBibliography.Enabled = false;
                        this.tsShareFile.Enabled = false;
                        this.tsShareCard.Enabled = false;
                        this.tsAskMember.Enabled = true;
                        this.tsShareNote.Enabled = false;
                        break;
                    case GroupShareEnum.NoteOtherShare:
                        //邀请成员
                        this.tsShareBibliography.Enabled = false;
                        this.tsShareFile.Enabled = false;
                        this.tsShareCard.Enabled = false;
                        this.tsAskMember.Enabled = true;
                        this.tsShareNote.Enabled = false;
                        break;
                    case GroupShareEnum.AllNote:
                        //邀请成员
                        this.tsShareBibliography.Enabled = false;
                        this.tsShareFile.Enabled = false;
                        this.tsShareCard.Enabled = false;
                        this.tsAskMember.Enabled = true;
                        this.tsShareNote.Enabled = false;
                        break;
                    // File recency and ownership filters: the same result.
                    case GroupShareEnum.FileShareLast:
                        //邀请成员
                        this.tsShareBibliography.Enabled = false;
                        this.tsShareFile.Enabled = false;
                        this.tsShareCard.Enabled = false;
                        this.tsAskMember.Enabled = true;
                        this.tsShareNote.Enabled = false;
                        break;
                    case GroupShareEnum.FileLastTenNode:
                        //邀请成员
                        this.tsShareBibliography.Enabled = false;
                        this.tsShareFile.Enabled = false;
                        this.tsShareCard.Enabled = false;
                        this.tsAskMember.Enabled = true;
                        this.tsShareNote.Enabled = false;
                        break;
                    case GroupShareEnum.FileLastWeekNode:
                        //邀请成员
                        this.tsShareBibliography.Enabled = false;
                        this.tsShareFile.Enabled = false;
                        this.tsShareCard.Enabled = false;
                        this.tsAskMember.Enabled = true;
                        this.tsShareNote.Enabled = false;
                        break;
                    case GroupShareEnum.FileLastMonthNode:
                        //邀请成员
                        this.tsShareBibliography.Enabled = false;
                        this.tsShareFile.Enabled = false;
                        this.tsShareCard.Enabled = false;
                        this.tsAskMember.Enabled = true;
                        this.tsShareNote.Enabled = false;
                        break;
                    case GroupShareEnum.FileOwnerShare:
                        //邀请成员
                        this.tsShareBibliography.Enabled = false;
                        this.tsShareFile.Enabled = false;
                        this.tsShareCard.Enabled = false;
                        this.tsAskMember.Enabled = true;
                        this.tsShareNote.Enabled = false;
                        break;
                    case GroupShareEnum.FileOtherShare:
                        //邀请成员
                        this.tsShareBibliography.Enabled = false;
                        this.tsShareFile.Enabled = false;
                        this.tsShareCard.Enabled = false;
                        this.tsAskMember.Enabled = true;
                        this.tsShareNote.Enabled = false;
                        break;
                    // Bibliography recency and ownership filters: the same result.
                    case GroupShareEnum.BibShareLast:
                        //邀请成员
                        this.tsShareBibliography.Enabled = false;
                        this.tsShareFile.Enabled = false;
                        this.tsShareCard.Enabled = false;
                        this.tsAskMember.Enabled = true;
                        this.tsShareNote.Enabled = false;
                        break;
                    case GroupShareEnum.BibLastTenNode:
                        //邀请成员
                        this.tsShareBibliography.Enabled = false;
                        this.tsShareFile.Enabled = false;
                        this.tsShareCard.Enabled = false;
                        this.tsAskMember.Enabled = true;
                        this.tsShareNote.Enabled = false;
                        break;
                    case GroupShareEnum.BibLastWeekNode:
                        //邀请成员
                        this.tsShareBibliography.Enabled = false;
                        this.tsShareFile.Enabled = false;
                        this.tsShareCard.Enabled = false;
                        this.tsAskMember.Enabled = true;
                        this.tsShareNote.Enabled = false;
                        break;
                    case GroupShareEnum.BibLastMonthNode:
                        //邀请成员
                        this.tsShareBibliography.Enabled = false;
                        this.tsShareFile.Enabled = false;
                        this.tsShareCard.Enabled = false;
                        this.tsAskMember.Enabled = true;
                        this.tsShareNote.Enabled = false;
                        break;
                    case GroupShareEnum.BibOwnerShare:
                        //邀请成员
                        this.tsShareBibliography.Enabled = false;
                        this.tsShareFile.Enabled = false;
                        this.tsShareCard.Enabled = false;
                        this.tsAskMember.Enabled = true;
                        this.tsShareNote.Enabled = false;
                        break;
                    case GroupShareEnum.BibOtherShare:
                        //邀请成员
                        this.tsShareBibliography.Enabled = false;
                        this.tsShareFile.Enabled = false;
                        this.tsShareCard.Enabled = false;
                        this.tsAskMember.Enabled = true;
                        this.tsShareNote.Enabled = false;
                        break;
                    // Card recency and ownership filters: the same result.
                    case GroupShareEnum.CardShareLast:
                        //邀请成员
                        this.tsShareBibliography.Enabled = false;
                        this.tsShareFile.Enabled = false;
                        this.tsShareCard.Enabled = false;
                        this.tsAskMember.Enabled = true;
                        this.tsShareNote.Enabled = false;
                        break;
                    case GroupShareEnum.CardLastTenNode:
                        //邀请成员
                        this.tsShareBibliography.Enabled = false;
                        this.tsShareFile.Enabled = false;
                        this.tsShareCard.Enabled = false;
                        this.tsAskMember.Enabled = true;
                        this.tsShareNote.Enabled = false;
                        break;
                    case GroupShareEnum.CardLastWeekNode:
                        //邀请成员
                        this.tsShareBibliography.Enabled = false;
                        this.tsShareFile.Enabled = false;
                        this.tsShareCard.Enabled = false;
                        this.tsAskMember.Enabled = true;
                        this.tsShareNote.Enabled = false;
                        break;
                    case GroupShareEnum.CardLastMonthNode:
                        //邀请成员
                        this.tsShareBibliography.Enabled = false;
                        this.tsShareFile.Enabled = false;
                        this.tsShareCard.Enabled = false;
                        this.tsAskMember.Enabled = true;
                        this.tsShareNote.Enabled = false;
                        break;
                    case GroupShareEnum.CardOwnerShare:
                        //邀请成员
                        this.tsShareBibliography.Enabled = false;
                        this.tsShareFile.Enabled = false;
                        this.tsShareCard.Enabled = false;
                        this.tsAskMember.Enabled = true;
                        this.tsShareNote.Enabled = false;
                        break;
                    case GroupShareEnum.CardOtherShare:
                        //邀请成员
                        this.tsShareBibliography.Enabled = false;
                        this.tsShareFile.Enabled = false;
                        this.tsShareCard.Enabled = false;
                        this.tsAskMember.Enabled = true;
                        this.tsShareNote.Enabled = false;
                        break;
                    // A GroupShareEnum value not listed above only keeps statistics enabled (set
                    // before the switch); every other button keeps its previous state.
                    default:
                        break;
                }
                // Enabled does not change the images by itself, so this repaint is required after
                // every switch; without it a button could be clickable yet show its disabled
                // image, or the reverse.
                EnabledChanged();
            }
        }
        /// <summary>
        /// 鼠标进入其他PictureBox图片
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tsShareBibliography_MouseLeave(object sender, EventArgs e)
        {
            // MouseLeave handler shared by nine buttons. It restores the idle image only for
            // enabled buttons, so a disabled button keeps its disabled image even if a hover image
            // was set earlier.
            MyPictureBox imgButton = sender as MyPictureBox;
            if (imgButton == null)
                return;
            Image img = null;
            // Dispatches on the control's Name, so the strings here must match the names given in
            // InitializeComponent.
            switch (imgButton.Name)
            {
                case "tsAskMember":
                    img = this.askMember;
                    break;
                case "tsCreateGroup":
                    img = createGroup;
                    break;
                case "tsShareBibliography":
                    img = shareBibliography;
                    break;
                case "tsShareCard":
                    img = shareCard;
                    break;
                case "tsShareFile":
                    img = shareFile;
                    break;
                case "tsSystemMessage":
                    img = systemMessage;
                    break;
                case "tsOnLineHelp":
                    img = onLineHelp;
                    break;
                case "tsShareNote":
                    img = shareNote;
                    break;
                // tsOwnCenter goes back to its own normal image; tsShareCount and tlBtnInMessage
                // are not handled here because they use their own leave handlers.
                case "tsOwnCenter":
                    img = GeRenKongJian_Normal;
                    break;
                default:
                    break;
            }
            // A name with no case (img stays null) leaves the image as it is.
            if (img != null)
            {
                if (imgButton.Enabled)
                    imgButton.Image = img;
            }

        }

        /// <summary>
        /// Repaints eight buttons from their current Enabled flags, choosing the normal or the
        /// disabled image. It overwrites any hover or pressed image still showing. tsOwnCenter and
        /// tlBtnInMessage are not in the list, so their images are untouched.
        /// </summary>
        private void EnabledChanged()
        {
            // Order does not matter; the list only fixes which buttons get repainted.
            List<MyPictureBox> imgButtonList = new List<MyPictureBox>();
            imgButtonList.Add(tsAskMember);
            imgButtonList.Add(tsShareCard);
            imgButtonList.Add(tsCreateGroup);
            imgButtonList.Add(tsShareBibliography);
            imgButtonList.Add(tsShareFile);
            imgButtonList.Add(tsSystemMessage);
            imgButtonList.Add(tsShareNote);
            imgButtonList.Add(tsShareCount);
            // The bound 8 matches the eight Add calls above; adding a button to the list without
            // raising the bound would leave the new button unpainted.
            for (int i = 0; i < 8; i++)
            {
                MyPictureBox imgButton = imgButtonList[i];
                // A null entry stops the loop, so every button after it would also be skipped.
                if (imgButton == null)
                    break;
                Image img = null;
                // Enabled buttons get their idle image, and the else branch gives disabled buttons
                // their disabled image.
                if (imgButton.Enabled)
                {
                    switch (imgButton.Name)
                    {
                        case "tsAskMember":
                            img = askMember;
                            break;
                        case "tsCreateGroup":
                            img = createGroup;
                            break;
                        case "tsShareBibliography":
                            img = shareBibliography;
                            break;
                        case "tsShareCard":
                            img = shareCard;

                            break;
                        case "tsShareFile":
                            img = shareFile;
                            break;
                        case "tsSystemMessage":
                            img = systemMessage;
                            break;
                        case "tsOnLineHelp":
                            img = onLineHelp;
                            break;
                        case "tsShareNote":
                            img = shareNote;
                            break;
                        // The statistics button's idle image has to be restored here because the
                        // shared MouseLeave handler does not cover it.
                        case "tsShareCount":
                            img = ShareCount_Normal;
                            break;
                        default:
                            break;
                    }
                }
                else
                {
                    // Disabled images. For example, when ChangeNode handles GroupSearch,
                    // tsShareCount and tsAskMember are both disabled, so they get
                    // ShareCount_JinYong and askMemberEnableFalse.
                    switch (imgButton.Name)
                    {
                        case "tsAskMember":
                            img = askMemberEnableFalse;
                            break;
                        case "tsCreateGroup":
                            img = createGroupEnableFalse;
                            break;
                        case "tsShareBibliography":
                            img = shareBibliographyEnableFalse;
                            break;
                        case "tsShareCard":
                            img = shareCardEnableFalse;
                            break;
                        case "tsShareFile":
                            img = shareFileEnableFalse;
                            break;
                        case "tsSystemMessage":
                            img = systemMessageEnableFalse;
                            break;
                        case "tsOnLineHelp":
                            img = onLineHelpEnableFlase;
                            break;
                        case "tsShareNote":
                            img = shareNoteEnableFlase;
                            break;
                        case "tsShareCount":
                            img = ShareCount_JinYong;
                            break;
                        default:
                            break;
                    }
                }
                // Only a button whose name matched a case is repainted.
                if (img != null)
                {
                    imgButton.Image = img;
                }
            }
        }

        /// <summary>
        /// 按钮对应操作
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Click(object sender, MouseEventArgs e)
        {
            // Shared click handler for most toolbar buttons. Help, create group and system message
            // are handled first and need no tree node. Every other button needs the current tree
            // node to resolve a group id, and runs only while enabled.
            string strurl = "";
            GroupInfo group = null;
            ShareBibFolder folder = null;
            EvleVo.KMS.Clients.Model.ShareCardFolder cardFolder = null;
            ShareFileFolder shareFileFolder = null;
            // Any sender that is not a MyPictureBox is ignored.
            MyPictureBox imgButton = sender as MyPictureBox;
            if (imgButton == null)
                return;
            // The help file is opened from the install folder whatever the button's Enabled state.
            if (imgButton.Name == "tsOnLineHelp")
            {
                try
                {
                    // For example, an InstallPath of C:\Apps gives C:\Apps\Data\Help.chm. Any
                    // exception from building the path or opening the file shows the message below
                    // instead.
                    Helper.HelpNamespace = System.IO.Path.Combine(Configuration.Configuration.InstallPath, @"Data\Help.chm");
                    Help.ShowHelp(this, Helper.HelpNamespace);
                }
                catch (Exception)
                {
                    MessageBox.Show("抱歉,系统找不到帮助文件,建议您重新安装EvleVo程序或者联系技术支持。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
                return;
            }
            // Create group and system message navigate the embedded group browser straight away,
            // without a node lookup or an Enabled check.
            if (imgButton.Name == "tsCreateGroup")
            {
                strurl = groupUri + "CreateGroup1.aspx";
                EvleVoApplication.Application.HomeGroupContentArea.webBrowser1.Url = new Uri(strurl);
                return;
            }
            if (imgButton.Name == "tsSystemMessage")
            {
                strurl = groupUri + "Groups/GroupSysMsg.aspx";
                EvleVoApplication.Application.HomeGroupContentArea.webBrowser1.Url = new Uri(strurl);
                return;
            }
            // Without a TreeNode as the current node there is no group context, so the click is
            // ignored.
            if (EvleVoApplication.Application.TeamWordCurrentNode is TreeNode)
            {
                TreeNode node = EvleVoApplication.Application.TeamWordCurrentNode as TreeNode;
                if (node != null)
                {
                    // Works out this.groupId from the node's tag: a GroupInfo gives its id
                    // directly, and the three folder types give the folder's group id, except for
                    // a folder whose id is 0, where the id is parsed from the node name instead.
                    if (node.Tag is GroupInfo)
                    {
                        group = node.Tag as GroupInfo;
                        this.groupId = group.GroupIdInt;
                    }
                    else if (node.Tag is ShareBibFolder)
                    {
                        folder = node.Tag as ShareBibFolder;
                        // Folder id 0 means there is no real folder yet, so the group id is read
                        // from the node name after its last underscore; for example, a node named
                        // "x_42" gives 42.
                        if (folder.ShareFolderId == 0)
                        {
                            //创建共享书目文件夹
                            this.groupId = Convert.ToInt32(node.Name.Substring(node.Name.LastIndexOf('_') + 1));
                        }
                        else
                            this.groupId = folder.GroupIdInt;
                    }
                    else if (node.Tag is ShareCardFolder)
                    {
                        cardFolder = node.Tag as ShareCardFolder;
                        // Same rule for card folders: an id of 0 makes the code parse the node
                        // name's suffix.
                        if (cardFolder.ShareCardFolderID == 0)
                        {
                            this.groupId = Convert.ToInt32(node.Name.Substring(node.Name.LastIndexOf('_') + 1));
                        }
                        else
                            this.groupId = cardFolder.GroupIDInt;
                    }
                    else if (node.Tag is ShareFileFolder)
                    {
                        // Same rule for file folders.
                        shareFileFolder = node.Tag as ShareFileFolder;
                        if (shareFileFolder.FolderId == 0)
                            //创建共享文件文件夹
                            this.groupId = Convert.ToInt32(node.Name.Substring(node.Name.LastIndexOf('_') + 1));
                        else
                            this.groupId = shareFileFolder.GroupIdInt;
                    }
                    else if (node.Name != "TeamworkNode" && node.Name != "group_GroupsSearchNode")
                    {
                        // Any other node except the two root nodes must end in "_<number>"; if it
                        // doesn't, Convert.ToInt32 throws. With no underscore at all, LastIndexOf
                        // returns -1, so the whole name is parsed.
                        string name = node.Name;
                        this.groupId = Convert.ToInt32(node.Name.Substring(name.LastIndexOf('_') + 1));
                    }
                }
            }
            else
                return;
            // From here on a disabled button does nothing; ChangeNode decides which actions are
            // live.
            if (imgButton.Enabled)
            {
                switch (imgButton.Name)
                {
                    case "tsAskMember":
                        // For example, groupId 42 gives Groups/Invitefriend.aspx?GroupId=42&type=1
                        // under groupUri.
                        strurl = groupUri + "Groups/Invitefriend.aspx?GroupId=" + this.groupId + "&type=1";
                        EvleVoApplication.Application.HomeGroupContentArea.webBrowser1.Url = new Uri(strurl);
                        break;
                    case "tsCreateGroup":
                        strurl = groupUri + "CreateGroup1.aspx";
                        EvleVoApplication.Application.HomeGroupContentArea.webBrowser1.Url = new Uri(strurl);
                        break;
                    case "tsShareBibliography":
                        // folder is set only when the current node's tag is a ShareBibFolder;
                        // otherwise the dialog receives null.
                        ShareBibliographyChoose shareBibliograph = new ShareBibliographyChoose(folder);
                        shareBibliograph.ShowDialog();
                        break;
                    case "tsShareCard":
                        // The card picker gets an empty starting list, the group id and the target
                        // folder id. cardFolder is set only when the current node's tag is a
                        // ShareCardFolder.
                        ShareCardBrowser cardbrowser = new ShareCardBrowser(true, new List<KnowledgeCard>(), this.groupId, cardFolder.ShareCardFolderID);
                        if (cardbrowser.ShowDialog() == DialogResult.OK)
                        {
                            // The cards the user picked. The worker below reads this list, and the
                            // result loops match the ids it reports back against it.
                            List<KnowledgeCard> Cards = cardbrowser.Cards;
                            List<string> successShareCount = new List<string>();
                            StringBuilder sb = new StringBuilder();
                            string mes = string.Empty;
                            //记录复制有错误的卡片
                            StringBuilder Missinglog = new StringBuilder();
                            // The folder is fetched by group and folder id only so that its name
                            // can go into the failure messages.
                            ShareCardFolderBLL bll = new ShareCardFolderBLL();
                            EvleVo.KMS.Clients.Model.ShareCardFolder folder1 = bll.GetFolderByGroupIDAndFolderId(cardFolder.GroupIDInt, cardFolder.ShareCardFolderID);
                            // cardCount1 counts cards that were shared, including those reported
                            // in combineCount; cardCount counts cards that were not synced or
                            // exceeded the space limit. Repeats are counted separately from
                            // sharedCards.
                            int cardCount1 = 0;
                            List<string> combineCount = new List<string>();
                            List<string> faildCount = new List<string>();
                            List<string> fullSIze = new List<string>();
                            List<string> sharedCards = new List<string>();
                            int cardCount = 0;
                            int isBusy = 1;
                            
                            
                            // Signalled by the worker when it finishes, including after an
                            // exception, so that ShowWait can return.
                            EventWaitHandle waitHandle = new EventWaitHandle(false, EventResetMode.ManualReset);
                            // The worker waits on this before starting; ShowWait receives both
                            // handles, so it controls when the work begins.
                            EventWaitHandle loadwait = new EventWaitHandle(false, EventResetMode.ManualReset);
                            // The worker fills successShareCount, combineCount, fullSIze,
                            // sharedCards and faildCount. The
                            // UI thread reads them only after ShowWait returns, so nothing else
                            // may touch these lists before then.
                            Thread thread = new Thread(delegate(object obj)
                            {
                                // Blocks until loadwait is set, so no sharing starts before the
                                // wait window has taken the handle.
                                loadwait.WaitOne();
                                EventWaitHandle waitHandle1 = obj as EventWaitHandle;
                                try
                                {
                                //如果没有同步记录，所有Cards都可以进行分享
                                    List<EvleVo.KMS.Clients.Model.Synchronization> SynList = EvleVo.KMS.Clients.Business.Synchronization.SelectItemSetByQueryTerms();
                                    // With no sync records, every selected card's id goes into the
                                    // array in list order and all of them are shared.
                                    if (SynList.Count == 0)
                                    {
                                        // The array is sized to Cards.Count and filled index by
                                        // index, so each card gets one slot.
                                        Guid[] cardGuida = new Guid[Cards.Count];
                                        int indexc = 0;
                                        foreach (KnowledgeCard card in Cards)
                                        {
                                            cardGuida[indexc] = card.CardId;
                                            indexc++;
                                        }
                                        //分享来自其他群组的卡片
                                        ShareCardSyn.ShareCardProcess(cardGuida, cardFolder.GroupIDInt, cardFolder.ShareCardFolderID, successShareCount, combineCount, fullSIze, sharedCards, out isBusy);
                                    }
                                    else
                                    {
                                        //每次分享时，去除同步记录中的Card
                                        List<KnowledgeCard> shareCards = new List<KnowledgeCard>(Cards);
                                        // A copy is used so that removing cards does not change
                                        // the Cards list the UI thread reads later for reporting.
                                        foreach (EvleVo.KMS.Clients.Model.Synchronization item in SynList)
                                        {
                                            KnowledgeCard chooseCard1 = null;
                                            // Choose returns the first card whose id equals the
                                            // record's ItemId. Each such card is recorded in
                                            // faildCount and left out of the share; a record that
                                            // matches no card changes nothing.
                                            if ((chooseCard1 = Choose(shareCards, item.ItemId)) != null)
                                            {
                                                faildCount.Add(chooseCard1.CardId.ToString());
                                                shareCards.Remove(chooseCard1);
                                            }
                                        }
                                        // Built from the reduced list, so its length equals the
                                        // number of cards left after removal.
                                        Guid[] cardGuids = new Guid[shareCards.Count];
                                        int index = 0;
                                        foreach (KnowledgeCard card in shareCards)
                                        {
                                            cardGuids[index] = card.CardId;
                                            index++;
                                        }
                                        //分享来自其他群组的卡片
                                        ShareCardSyn.ShareCardProcess(cardGuids, cardFolder.GroupIDInt, cardFolder.ShareCardFolderID, successShareCount, combineCount, fullSIze, sharedCards, out isBusy);
                                    }
                                }
                                catch { }
                                // Runs after the try/catch, so an exception inside the share still
                                // releases the UI thread; any lists not yet filled simply stay
                                // empty.
                                waitHandle1.Set();
                            });
                            thread.Start(waitHandle);
                            // Blocks the UI thread until waitHandle is set. Only after it returns
                            // are the result lists safe to read.
                            new OperationTip().ShowWait(waitHandle, loadwait, EvleVoApplication.Application.EvleVoMainForm);
                            GroupInfoBLL bll1 = new GroupInfoBLL();
                            // Takes the first group returned for the folder's group id; an empty
                            // result would make [0] throw.
                            GroupInfo group1 = bll1.getGroupListByGroupID(cardFolder.GroupIDInt)[0];
                            // Each success entry is a plain card id string; matching it against
                            // Cards counts only ids that the user actually picked.
                            if (successShareCount.Count > 0)
                            {
                                for (int i = 0; i < successShareCount.Count; i++)
                                {
                                    foreach (KnowledgeCard card in Cards)
                                    {
                                        if (card.CardId.ToString() == successShareCount[i])
                                        {
                                            cardCount1++;
                                        }
                                    }
                                }
                            }
                            // combineCount entries carry a suffix after the last dot; the part
                            // before it is the card id. These cards are counted as successes too.
                            if (combineCount.Count > 0)
                            {
                                for (int i = 0; i < combineCount.Count; i++)
                                {
                                    foreach (KnowledgeCard card in Cards)
                                    {
                                        // For example, an entry "<cardId>.7" is compared to cards
                                        // using "<cardId>"; an entry with no dot makes
                                        // Substring(0, -1) throw.
                                        if (card.CardId.ToString() == combineCount[i].Substring(0, combineCount[i].LastIndexOf('.')))
                                        {
                                            cardCount1++;
                                        }
                                    }
                                }
                            }
                            // Cards left out because of sync records are counted as failures, each
                            // with a line in the detail log.
                            if (faildCount.Count > 0)
                            {
                                for (int i = 0; i < faildCount.Count; i++)
                                {
                                    foreach (KnowledgeCard card in Cards)
                                    {
                                        if (card.CardId.ToString() == faildCount[i])
                                        {
                                            cardCount++;
                                            Missinglog.AppendFormat("知识卡片“{0}”由于该知识卡片尚未同步到服务器，在“{1}”群组的共享文件夹“{2}”分享失败。\r\n", card.CardName, group1.Name, folder1.ShareCardFolderName);
                                        }
                                    }
                                }
                            }
                            // Cards refused because the group's space limit was exceeded are also
                            // counted as failures.
                            if (fullSIze.Count > 0)
                            {
                                for (int i = 0; i < fullSIze.Count; i++)
                                {
                                    foreach (KnowledgeCard card in Cards)
                                    {
                                        if (card.CardId.ToString() == fullSIze[i])
                                        {
                                            cardCount++;
                                            Missinglog.AppendFormat("知识卡片“{0}”由于群组空间超限，在“{1}”群组的共享文件夹“{2}”分享失败。\r\n", card.CardName, group1.Name, folder1.ShareCardFolderName);
                                        }
                                    }
                                }
                            }
                            // sharedCards entries have the form "<cardId>.<folderId>", where the
                            // folder id names where the card was shared before.
                            if (sharedCards.Count > 0)
                            {
                                for (int i = 0; i < sharedCards.Count; i++)
                                {
                                    foreach (KnowledgeCard card in Cards)
                                    {
                                        if (card.CardId.ToString() == sharedCards[i].Substring(0,sharedCards[i].LastIndexOf('.')))
                                        {
                                            // The suffix after the last dot is converted to a
                                            // folder id and looked up so that the log line can
                                            // name that earlier folder.
                                            int copyId = Convert.ToInt32(sharedCards[i].Substring(sharedCards[i].LastIndexOf('.') + 1));
                                            EvleVo.KMS.Clients.Model.ShareCardFolder copyfolder = bll.GetFolderByGroupIDAndFolderId(cardFolder.GroupIDInt, copyId);
                                            Missinglog.AppendFormat("知识卡片“{0}”由于您已在“{1}”群组的共享文件夹“{2}”分享过，无法重复分享。\r\n", card.CardName, group1.Name,copyfolder.ShareCardFolderName);
                                        }
                                    }
                                }
                            }
                            // The summary is built from fragments that each end in a full-width
                            // comma; a zero count adds no fragment.
                            if (cardCount1 > 0)
                            {
                                sb.AppendFormat("{0}个卡片分享成功，", cardCount1);
                            }
                            // Repeats are counted from sharedCards.Count itself, not matched
                            // against Cards.
                            if (sharedCards.Count > 0)
                            {
                                sb.AppendFormat("{0}个卡片已被重复分享，", sharedCards.Count);
                            }
                            if (cardCount > 0)
                            {
                                sb.AppendFormat("{0}个卡片分享失败，", cardCount);
                            }
                            // Nothing succeeded, failed or repeated, so the empty result is
                            // reported as the server being busy.
                            if (cardCount1 == 0 && cardCount == 0 && sharedCards.Count == 0)
                            {
                                sb.Append("服务器繁忙，请稍后再试。");
                                Missinglog.Append("服务器无响应，请检查网络连接是否正确。");
                            }
                            // For example, 3 successes and 1 failure give "3个卡片分享成功，1个卡片分享失败，";
                            // the trailing comma is trimmed and "。" is appended.
                            mes = sb.ToString().TrimEnd('，') + "。";
                            // Shows the one-line summary together with the per-card detail log.
                            MessageDetailBox messageBox = new MessageDetailBox(mes, Missinglog.ToString());
                            messageBox.ShowDialog();
                            // The browser is refreshed to the folder's card list only when at
                            // least one plain success was reported; combined results alone do not
                            // trigger it.
                            if (successShareCount.Count > 0)
                            {
                                if (EvleVoApplication.Application.TeamWordCurrentNode != null)
                                {
                                    TreeNode currentnode = EvleVoApplication.Application.TeamWordCurrentNode as TreeNode;
                                    // pid is the node's tree depth minus 3; for example, a node at
                                    // Level 4 gives pid=1. GroupId and sid come from the card
                                    // folder.
                                    EvleVoApplication.Application.HomeGroupContentArea.webBrowser1.Url = new Uri(groupUri + "Groups/SharingCard/SharingknowledgeCard.aspx" + "?pid=" + (currentnode.Level - 3) + "&GroupId=" + cardFolder.GroupIDInt + "&sid=" + cardFolder.ShareCardFolderID);
                                }
                            }
                        }
                        break;
                    case "tsShareFile":
                        // The current node's tag decides whether the file dialog opens with
                        // manager rights.
                        TreeNode currentnode1 = EvleVoApplication.Application.TeamWordCurrentNode as TreeNode;
                        bool ismanager = false;
                        if (currentnode1.Tag is ShareFileFolder)
                        {
                            ShareFileFolder shareFilefloder = currentnode1.Tag as ShareFileFolder;
                            // The group is looked up in the cached group table by the folder's
                            // group id.
                            GroupInfo gp = GroupInfoCase.dicGroupInfo[shareFilefloder.GroupIdInt];
                            if (gp != null)
                            {
                                // The group owner or a listed manager gets manager rights in the
                                // ShareFile dialog; anyone else gets false.
                                if (new GroupTree().isManage(gp) || new GroupTree().isGroupZhu(gp))
                                {
                                    ismanager = true;
                                }
                            }
                        }
                        // shareFileFolder was taken from the node tag earlier in this handler; if
                        // the tag was another type, it is still null here.
                        ShareFile file = new ShareFile(shareFileFolder, ismanager);
                        file.ShowDialog();
                        break;
                    case "tsSystemMessage":
                        strurl = groupUri + "Groups/GroupSysMsg.aspx";
                        EvleVoApplication.Application.HomeGroupContentArea.webBrowser1.Url = new Uri(strurl);
                        break;
                    case "tsShareNote":
                        // Navigates only when the current node is a bibliography share folder;
                        // otherwise the click does nothing.
                        TreeNode currentNode = EvleVoApplication.Application.TeamWordCurrentNode as TreeNode;
                        if (currentNode != null)
                            if (currentNode.Tag is ShareBibFolder)
                                if (currentNode.Tag is ShareBibFolder)
                                {
                                    ShareBibFolder shareBibFolder = currentNode.Tag as ShareBibFolder;
                                    // Builds the add-note page URL: pid is the node level minus 3,
                                    // GroupId and ShareId come from the folder, and Isclear=true
                                    // is always sent.
                                    strurl = groupUri + "Groups/AddShareBibNote.aspx?pid=" + (currentNode.Level - 3) + "&GroupId=" + shareBibFolder.GroupIdInt + "&ShareId=" + shareBibFolder.ShareFolderId + "&Isclear=true";
                                    EvleVoApplication.Application.HomeGroupContentArea.webBrowser1.Url = new Uri(strurl);
                                }
                        break;
                }

            }
        }

        private void tsShareBibliography_EnabledChanged(object sender, EventArgs e)
        {
            MyPictureBox imgButton = sender as MyPictureBox;
            if (imgButton == null)
                return;
            Image img = null;
            switch (imgButton.Name)
            {
                case "tsAskMember":
                    img = askMemberEnableFalse;
                    break;
                case "tsCreateGroup":
                    img = createGroupEnableFalse;
                    break;
                case "tsShareBibliography":
                    img = shareBibliographyEnableFalse;
                    break;
                case "tsShareCard":
                    img = shareCardEnableFalse;
                    break;
                case "tsShareFile":
                    img = shareFileEnableFalse;
                    break;
                case "tsSystemMessage":
                    img = systemMessageEnableFalse;
                    break;
                case "tsOnLineHelp":
                    img = onLineHelpEnableFlase;
                    break;
                case "tsShareNote":
                    img = shareNoteEnableFlase;
                    break;
                default:
                    break;
            }
            if (imgButton.Enabled)
            {
                if (img != null && imgButton.Enabled)
                {
                    imgButton.Image = img;
                }
            }
            else
            {
                if (img != null)
                {
                    imgButton.Image = img;
                }
            }
        }
        /// <summary>
        /// 按钮鼠标移动
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tsAskMember_MouseMove(object sender, MouseEventArgs e)
        {
            // Shared hover handler: picks the button's hover image and sets the tooltip text for
            // it.
            MyPictureBox imgButton = sender as MyPictureBox;
            if (imgButton == null)
                return;
            Image img = null;
            // The tooltip text is set before the Enabled check below, so a disabled button gets
            // its text but keeps its current image.
            switch (imgButton.Name)
            {
                case "tsAskMember":
                    img = askMemberMove;
                    // e.X and e.Y are relative to the hovered button, not to the toolbar.
                    this.getStrTip("邀请成员", new System.Drawing.Point(e.X, e.Y));
                    break;
                case "tsCreateGroup":
                    img = createGroupMove;
                    this.getStrTip("创建群组", new System.Drawing.Point(e.X, e.Y));
                    break;
                case "tsShareBibliography":
                    img = shareBibliographyMove;
                    this.getStrTip("分享题录", new System.Drawing.Point(e.X, e.Y));
                    break;
                case "tsShareCard":
                    img = shareCardMove;
                    this.getStrTip("分享卡片", new System.Drawing.Point(e.X, e.Y));
                    break;
                case "tsShareFile":
                    img = shareFileMove;
                    this.getStrTip("分享文件", new System.Drawing.Point(e.X, e.Y));
                    break;
                case "tsSystemMessage":
                    img = systemMessageMove;
                    this.getStrTip("系统消息", new System.Drawing.Point(e.X, e.Y));
                    break;
                case "tsOnLineHelp":
                    img = onLineHelpMove;
                    this.getStrTip("在线帮助", new System.Drawing.Point(e.X, e.Y));
                    break;
                case "tsShareNote":
                    img = shareNoteMove;
                    this.getStrTip("分享笔记", new System.Drawing.Point(e.X, e.Y));
                    break;
                case "tsOwnCenter":
                    img = GeRenKongJian_Move;
                    this.getStrTip("个人空间", new System.Drawing.Point(e.X, e.Y));
                    break;
                default:
                    break;
            }
            // Only enabled buttons show the hover image; disabled ones keep the image that
            // EnabledChanged gave them.
            if (img != null)
            {
                if (imgButton.Enabled)
                {
                    imgButton.Image = img;
                }
            }
        }
        /// <summary>
        /// 鼠标按下
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tsAskMember_MouseDown(object sender, MouseEventArgs e)
        {
            // Shared press handler: shows the pressed image for an enabled button. The click
            // handler or MouseLeave later replaces it.
            MyPictureBox imgButton = sender as MyPictureBox;
            if (imgButton == null)
                return;
            Image img = null;
            switch (imgButton.Name)
            {
                case "tsAskMember":
                    img = askMemberSelect;
                    break;
                case "tsCreateGroup":
                    img = createGroupSelect;
                    break;
                case "tsShareBibliography":
                    img = shareBibliographySelect;
                    break;
                case "tsShareCard":
                    img = shareCardSelect;
                    break;
                case "tsShareFile":
                    img = shareFileSelect;
                    break;
                case "tsSystemMessage":
                    img = systemMessageSelect;
                    break;
                case "tsOnLineHelp":
                    img = onLineHelpSelect;
                    break;
                case "tsShareNote":
                    img = shareNoteSelect;
                    break;
                case "tsOwnCenter":
                    img = GeRenKongJian_JiHuo;
                    break;
                default:
                    break;
            }
            // A disabled button keeps its disabled image when pressed.
            if (imgButton.Enabled)
            {
                if (img != null)
                {
                    imgButton.Image = img;
                }
            }
        }

        /// <summary>
        /// Linear search that returns the first card with the given id, or null when none match or
        /// the list is empty.
        /// </summary>
        KnowledgeCard Choose(List<KnowledgeCard> cards, Guid guid)
        {
            foreach (KnowledgeCard card in cards)
            {
                if (card.CardId == guid)
                    return card;
            }
            return null;
        }

        /// <summary>
        /// Opens the user's personal page in the external browser rather than in the embedded group
        /// browser, passing the session cookie as a token.
        /// </summary>
        private void tsOwnCenter_MouseClick(object sender, MouseEventArgs e)
        {
            string PassPortUri = ServiceUris.GroupUri;
            // GroupId=0 with the current user's numeric id.
            string uri = PassPortUri + "Groups/UserIndex.aspx?GroupId=0&uid=" + UserContext.Current.UserIdInt;
            // The URI built above already contains a query, so the token is appended with "&".
            if (uri.Contains("?"))
            {
                // The cookie value is URL-encoded so that characters such as "&" or "=" in it
                // cannot break the query string.
                uri = uri + "&.token=" + HttpUtility.UrlEncode(UserContext.CookieValue);
            }
            else
            {
                uri = uri + "?.token=" + HttpUtility.UrlEncode(UserContext.CookieValue);
            }
            try
            {
                // Starting a process with a URL as FileName hands it to the shell, which opens the
                // default browser.
                ProcessStartInfo startInfo = new ProcessStartInfo();
                startInfo.FileName = uri;
                Process.Start(startInfo);
            }
            catch
            {
                // If the shell launch throws, a second launcher is tried; if that also fails, a
                // generic message is shown.
                try
                {
                    ProcesssURL.ProcessURLStart(uri);
                }
                catch
                {
                    MessageBox.Show("无法打开");
                }
            }
        }

        /// <summary>
        /// The inbox button picks its hover image and tooltip from isNoOrHaveMes instead of from
        /// its Enabled flag.
        /// </summary>
        private void tlBtnInMessage_MouseMove(object sender, MouseEventArgs e)
        {
            if (isNoOrHaveMes == false)
            {
                tlBtnInMessage.Image = InMessage_Move;
                this.getStrTip("内部短信", new System.Drawing.Point(e.X, e.Y));
            }
            else
            {
                tlBtnInMessage.Image = NewMessage_Move;
                this.getStrTip("有新短信", new System.Drawing.Point(e.X, e.Y));
            }
        }

        /// <summary>
        /// Restores the idle inbox image that matches the current message state.
        /// </summary>
        private void tlBtnInMessage_MouseLeave(object sender, EventArgs e)
        {

            if (isNoOrHaveMes == false)
            {
                tlBtnInMessage.Image = InMessage_Normal;
            }
            else
            {
                tlBtnInMessage.Image = NewMessage_Normal;
            }
        }

        /// <summary>
        /// Pressed image, again chosen by the message state.
        /// </summary>
        private void tlBtnInMessage_MouseDown(object sender, MouseEventArgs e)
        {
            if (isNoOrHaveMes == false)
            {
                tlBtnInMessage.Image = InMessage_JiHuo;
            }
            else
            {
                tlBtnInMessage.Image = NewMessage_JiHuo;
            }
        }

        /// <summary>
        /// Opens the inbox page in the external browser, scoped to a group when the current node
        /// belongs to one.
        /// </summary>
        private void tlBtnInMessage_MouseClick(object sender, MouseEventArgs e)
        {
            // Stays 0 when there is no current node or when it is the root, search or create-group
            // node.
            int groupId = 0;
            if (EvleVoApplication.Application.TeamWordCurrentNode != null)
            {
                TreeNode node = EvleVoApplication.Application.TeamWordCurrentNode as TreeNode;
                // For every other node the id comes from getGroupIDByNode, which throws if the
                // node matches none of its patterns.
                if (node.Name != "TeamworkNode" && node.Name != "group_GroupsSearchNode" && node.Name != "CreateGroup")
                {
                    groupId = getGroupIDByNode(node);
                }
                else
                    groupId = 0;
            }
            // The URL carries GroupId, UserIdInt, folder=inbox and type=1, then the URL-encoded
            // cookie value as the token.
            StringBuilder url = new StringBuilder();
            url.Append("http://passport.example/");
            url.AppendFormat("Index.aspx?GroupId={0}&UserIdInt={1}&folder=inbox&type=1&.token=",groupId,UserContext.Current.UserIdInt);
            url.Append(HttpUtility.UrlEncode(UserContext.CookieValue));

            // The same two-step launch as the personal-space button: the shell first, then the
            // fallback launcher.
            try
            {
                ProcessStartInfo startInfo = new ProcessStartInfo();
                startInfo.FileName = url.ToString();
                Process.Start(startInfo);
            }
            catch
            {
                try
                {
                    ProcesssURL.ProcessURLStart(url.ToString());
                }
                catch (Exception er)
                {
                    MessageBox.Show(er.StackTrace.ToString() + "---\n" + er.Message.ToString());
                    MessageBox.Show("无法打开");
                }
            }
        }

        /// <summary>
        /// Opens the share statistics page for the current node's group, but only for the group's
        /// owner or one of its managers.
        /// </summary>
        private void tsShareCount_MouseClick(object sender, MouseEventArgs e)
        {
            // With no current node the click does nothing.
            if (EvleVoApplication.Application.TeamWordCurrentNode != null)
            {
                TreeNode node = EvleVoApplication.Application.TeamWordCurrentNode as TreeNode;
                // The root node has no group and gets a prompt to pick a group instead.
                if (node.Name != "TeamworkNode")
                {
                    // Any node other than the root must resolve to a number, or getGroupIDByNode
                    // throws.
                    int groupId = getGroupIDByNode(node);

                    // An empty result list means an unknown group and ends the click silently.
                    List<GroupInfo> lists = BuinessSpace.BLLGroupInfo.getGroupListByGroupID(groupId);
                    if (lists.Count > 0)
                    {
                        GroupInfo group = lists[0];
                        bool zhu = isGroupZhu(group);
                        bool manage = isManage(group);
                        // Manager or owner: navigation goes through the application command rather
                        // than setting the browser Url directly.
                        if (manage == true || zhu == true)
                        {
                            EvleVoApplication.Application.OnExecCommand(ExecCommandEnum.TeamworkNavigating, true,
                                new object[] { ServiceUris.GroupUri + "Groups/GroupShareStat.aspx?groupid=" + group.GroupIdInt });
                        }
                        else
                            MessageBox.Show("分享统计只有管理员或群主可以访问", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                }
                else
                {
                    MessageBox.Show("请选择一个群组", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
            }
        }

        /// <summary>
        /// Finds a tree node's group id by trying known name prefixes first, each ending in
        /// "_&lt;id&gt;", and then the folder and group tag types.
        /// </summary>
        private int getGroupIDByNode(TreeNode node)
        {
            string groupid = "";
            // For example, "group_ForumNode_15" takes the part after the last underscore, which
            // gives 15.
            if (node.Name.StartsWith("group_AllBibNode_"))
            {
                groupid = node.Name.Substring(node.Name.LastIndexOf('_') + 1);
            }
            else if (node.Name.StartsWith("group_AllBibNode_"))
            {
                groupid = node.Name.Substring(node.Name.LastIndexOf('_') + 1);
            }
            else if (node.Name.StartsWith("group_AllFileNode_"))
            {
                groupid = node.Name.Substring(node.Name.LastIndexOf('_') + 1);
            }
            else if (node.Name.StartsWith("group_AllCardNode_"))
            {
                groupid = node.Name.Substring(node.Name.LastIndexOf('_') + 1);
            }
            else if (node.Name.StartsWith("group_ForumNode_"))
            {
                groupid = node.Name.Substring(node.Name.LastIndexOf('_') + 1);
            }
            else if (node.Name.StartsWith("group_MemberNode_"))
            {
                groupid = node.Name.Substring(node.Name.LastIndexOf('_') + 1);
            }
            else if (node.Name.StartsWith("group_ShareStatNode_"))
            {
                groupid = node.Name.Substring(node.Name.LastIndexOf('_') + 1);
            }
            else if (node.Name.StartsWith("group_CallingCardNode_"))
            {
                groupid = node.Name.Substring(node.Name.LastIndexOf('_') + 1);
            }
            else if (node.Name.StartsWith("group_ManageNode_"))
            {
                groupid = node.Name.Substring(node.Name.LastIndexOf('_') + 1);
            }
            else if (node.Name.StartsWith("group_RecentShareNode_"))
            {
                groupid = node.Name.Substring(node.Name.LastIndexOf('_') + 1);
            }
            else if (node.Name.StartsWith("group_LastTenNode_"))
            {
                groupid = node.Name.Substring(node.Name.LastIndexOf('_') + 1);
            }
            else if (node.Name.StartsWith("group_LastWeekNode_"))
            {
                groupid = node.Name.Substring(node.Name.LastIndexOf('_') + 1);
            }
            else if (node.Name.StartsWith("group_LastMonthNode_"))
            {
                groupid = node.Name.Substring(node.Name.LastIndexOf('_') + 1);
            }
            else if (node.Name.StartsWith("group_TheirShareNode_"))
            {
                groupid = node.Name.Substring(node.Name.LastIndexOf('_') + 1);
            }
            else if (node.Name.StartsWith("group_otherShare_"))
            {
                groupid = node.Name.Substring(node.Name.LastIndexOf('_') + 1);
            }
            else if (node.Name.StartsWith("group_TopBibliography_"))
            {
                groupid = node.Name.Substring(node.Name.LastIndexOf('_') + 1);
            }
            else if (node.Name.StartsWith("group_HotBibliographyNote_"))
            {
                groupid = node.Name.Substring(node.Name.LastIndexOf('_') + 1);
            }
            else if (node.Name.StartsWith("group_TopFile_"))
            {
                groupid = node.Name.Substring(node.Name.LastIndexOf('_') + 1);
            }
            else if (node.Name.StartsWith("group_TopKnowledgeCard_"))
            {
                groupid = node.Name.Substring(node.Name.LastIndexOf('_') + 1);
            }
            else if (node.Name.StartsWith("group_BibNote_"))
            {
                groupid = node.Name.Substring(node.Name.LastIndexOf('_') + 1);
            }
            else if (node.Name.StartsWith("group_CardStyle_"))
            {
                groupid = node.Name.Substring(node.Name.LastIndexOf('_') + 1);
            }
            else if (node.Name.StartsWith("group_CardImg_"))
            {
                groupid = node.Name.Substring(node.Name.LastIndexOf('_') + 1);
            }
            else if (node.Name.StartsWith("group_CardWeb_"))
            {
                groupid = node.Name.Substring(node.Name.LastIndexOf('_') + 1);
            }
            else if (node.Name.StartsWith("group_CardOther_"))
            {
                groupid = node.Name.Substring(node.Name.LastIndexOf('_') + 1);
            }
            else if (node.Tag is ShareFileFolder)
            {
                // Folder tags carry their group id directly, so names that are not matched above
                // still resolve through the tag.
                int ssub = ((ShareFileFolder)node.Tag).GroupIdInt;
                groupid = ssub.ToString();
            }
            else if (node.Tag is ShareCardFolder)
            {
                int ssub = ((ShareCardFolder)node.Tag).GroupIDInt;
                groupid = ssub.ToString();
            }
            else if (node.Tag is ShareBibFolder)
            {
                int ssub = ((ShareBibFolder)node.Tag).GroupIdInt;
                groupid = ssub.ToString();
            }
            else if (node.Tag is GroupInfo)
            {
                // A plain group node uses its GroupInfo id.
                groupid = ((GroupInfo)node.Tag).GroupIdInt.ToString();
            }
            // If no branch matched, groupid is still the empty string and Convert.ToInt32 throws a
            // FormatException.
            return Convert.ToInt32(groupid);
        }

        /// <summary>
        /// Unlike the shared hover handler, this sets the hover image whatever the Enabled state.
        /// </summary>
        private void tsShareCount_MouseMove(object sender, MouseEventArgs e)
        {
            tsShareCount.Image = ShareCount_Move;
            this.getStrTip("分享统计", new System.Drawing.Point(e.X, e.Y));
        }

        /// <summary>
        /// Restores the normal statistics image whatever the Enabled state, which can replace the
        /// disabled image until EnabledChanged runs again.
        /// </summary>
        private void tsShareCount_MouseLeave(object sender, EventArgs e)
        {
            tsShareCount.Image = ShareCount_Normal;
        }

        /// <summary>
        /// Pressed statistics image, set with no Enabled check.
        /// </summary>
        private void tsShareCount_MouseDown(object sender, MouseEventArgs e)
        {
            tsShareCount.Image = ShareCount_JiHuo;
        }

        /// <summary>
        /// Created once per control with the session id taken at construction time; isManage uses
        /// it to fetch manager lists.
        /// </summary>
        TeamWorkSynchronization teamWorkSynchronization = new TeamWorkSynchronization(UserContext.SessionId);
        /// <summary>
        /// 判断是否是群主
        /// </summary>
        /// <returns></returns>
        public bool isGroupZhu(GroupInfo group)
        {
            // Owner means the group's UserId equals the signed-in user's numeric id.
            if (group.UserId == UserContext.Current.UserIdInt)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// 判断是不是管理员
        /// </summary>
        /// <returns></returns>
        public bool isManage(GroupInfo group)
        {
            // The local ManagerIds field only gates the lookup; the actual manager list is fetched
            // again from the service for the group id.
            if (group.ManagerIds != null)
            {
                // Empty pieces are dropped, so "3,,8" gives ["3","8"]; a piece that is not a
                // number makes Convert.ToInt32 throw.
                string[] m = teamWorkSynchronization.GetGroupManagersId(group.GroupIdInt).Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                foreach (string manage in m)
                {
                    // A match counts only when the group's OwnerType is 0; with any other
                    // OwnerType the method returns false even for a listed manager.
                    if (Convert.ToInt32(manage) == UserContext.Current.UserIdInt && group.OwnerType == 0)
                    {
                        return true;
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// 根据指定的点显示提示语
        /// </summary>
        /// <param name="mes" >提示语</param>
        /// <param name="p">指定的点</param>
        private void getStrTip(string mes, Point p)
        {
            // x is the mouse position inside the hovered button. Every range between 0 and 660
            // sets the same text on the whole control; x outside that range leaves the tooltip
            // unchanged.
            int x = p.X;
            // For example, x = 30 falls in the first range and shows mes; x = 700 matches no range
            // and changes nothing.
            if (x >= 0 && x <= 60)
            {
                this.toolTip1.SetToolTip(this, mes);
            }
            else if (x >= 60 && x <= 120)
            {
                this.toolTip1.SetToolTip(this, mes);
            }
            else if (x >= 120 && x <= 180)
            {
                this.toolTip1.SetToolTip(this, mes);
            }
            else if (x >= 180 && x <= 240)
            {
                this.toolTip1.SetToolTip(this, mes);
            }
            else if (x >= 240 && x <= 300)
            {
                this.toolTip1.SetToolTip(this, mes);
            }
            else if (x >= 300 && x <= 360)
            {
                this.toolTip1.SetToolTip(this, mes);
            }
            else if (x >= 360 && x <= 420)
            {
                this.toolTip1.SetToolTip(this, mes);
            }
            else if (x >= 420 && x <= 460)
            {
                this.toolTip1.SetToolTip(this, mes);
            }
            else if (x >= 460 && x <= 480)
            {
                this.toolTip1.SetToolTip(this, mes);
            }
            else if (x >= 480 && x <= 540)
            {
                this.toolTip1.SetToolTip(this, mes);
            }
            else if (x >= 540 && x <= 600)
            {
                this.toolTip1.SetToolTip(this, mes);
            }
            else if (x >= 600 && x <= 660)
            {
                this.toolTip1.SetToolTip(this, mes);
            }
        }
    }
}
