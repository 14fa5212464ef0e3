namespace EvleVo.KMS.Clients.UI.Controls
{
    partial class GroupTree
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.TreeNode treeNode1 = new System.Windows.Forms.TreeNode("团队协作");
            System.Windows.Forms.TreeNode treeNode2 = new System.Windows.Forms.TreeNode("群组搜索");
            System.Windows.Forms.TreeNode treeNode3 = new System.Windows.Forms.TreeNode("创建群组");
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GroupTree));
            this.GroupTreeView = new System.Windows.Forms.TreeView();
            this.imageGroup = new System.Windows.Forms.ImageList(this.components);
            this.contextMenuStripFolder = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.ToolStripMenuShareBib = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuShareFile = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuShareCard = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.ToolStripMenuCreateFolder = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuDelFolder = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuAgainName = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.ToolStripMenuRemoveUp = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuRemoveDown = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuStripGroup = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.ToolStripMenuInviteMember = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuVisitSpace = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.群发短信ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.ToolStripMenuShareStat = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuAgainGroupName = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.ToolStripMenuUpgradeGroup = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuDismissGroup = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.ToolStripMenuExitGroup = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuStripFolder.SuspendLayout();
            this.contextMenuStripGroup.SuspendLayout();
            this.SuspendLayout();
            // 
            // GroupTreeView
            // 
            this.GroupTreeView.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.GroupTreeView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.GroupTreeView.HideSelection = false;
            this.GroupTreeView.ImageIndex = 0;
            this.GroupTreeView.ImageList = this.imageGroup;
            this.GroupTreeView.LabelEdit = true;
            this.GroupTreeView.Location = new System.Drawing.Point(0, 0);
            this.GroupTreeView.Name = "GroupTreeView";
            treeNode1.ImageKey = "TemaWork";
            treeNode1.Name = "TeamworkNode";
            treeNode1.SelectedImageIndex = 11;
            treeNode1.Text = "团队协作";
            treeNode2.ImageKey = "GroupSearch";
            treeNode2.Name = "group_GroupsSearchNode";
            treeNode2.SelectedImageKey = "GroupSearch";
            treeNode2.Text = "群组搜索";
            treeNode3.ImageKey = "CreateGroup";
            treeNode3.Name = "CreateGroup";
            treeNode3.SelectedImageKey = "CreateGroup";
            treeNode3.Text = "创建群组";
            this.GroupTreeView.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
            treeNode1,
            treeNode2,
            treeNode3});
            this.GroupTreeView.SelectedImageIndex = 0;
            this.GroupTreeView.Size = new System.Drawing.Size(318, 528);
            this.GroupTreeView.TabIndex = 0;
            this.GroupTreeView.BeforeLabelEdit += new System.Windows.Forms.NodeLabelEditEventHandler(this.GroupTreeView_BeforeLabelEdit);
            this.GroupTreeView.AfterLabelEdit += new System.Windows.Forms.NodeLabelEditEventHandler(this.GroupTreeView_AfterLabelEdit);
            this.GroupTreeView.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.GroupTreeView_AfterSelect);
            this.GroupTreeView.MouseClick += new System.Windows.Forms.MouseEventHandler(this.GroupTreeView_MouseClick);
            // 
            // imageGroup
            // 
            // The image list's pictures are not in the source (no resources): blank pictures stand in for them,
            // one for each key named below.
            for (int i = 0; i < 22; i++) this.imageGroup.Images.Add(new System.Drawing.Bitmap(16, 16));
            this.imageGroup.TransparentColor = System.Drawing.Color.Transparent;
            this.imageGroup.Images.SetKeyName(0, "Folder");
            this.imageGroup.Images.SetKeyName(1, "ShareCard");
            this.imageGroup.Images.SetKeyName(2, "ShareBib");
            this.imageGroup.Images.SetKeyName(3, "ShareFolder");
            this.imageGroup.Images.SetKeyName(4, "GroupMember");
            this.imageGroup.Images.SetKeyName(5, "GroupManage");
            this.imageGroup.Images.SetKeyName(6, "GroupBBS");
            this.imageGroup.Images.SetKeyName(7, "GroupCard");
            this.imageGroup.Images.SetKeyName(8, "Group");
            this.imageGroup.Images.SetKeyName(9, "ShareCount");
            this.imageGroup.Images.SetKeyName(10, "GroupSearch");
            this.imageGroup.Images.SetKeyName(11, "TemaWork");
            this.imageGroup.Images.SetKeyName(12, "Index");
            this.imageGroup.Images.SetKeyName(13, "ShareFile");
            this.imageGroup.Images.SetKeyName(14, "BigIndex");
            this.imageGroup.Images.SetKeyName(15, "GroupCount");
            this.imageGroup.Images.SetKeyName(16, "CardStyle");
            this.imageGroup.Images.SetKeyName(17, "CardOther");
            this.imageGroup.Images.SetKeyName(18, "CardImg");
            this.imageGroup.Images.SetKeyName(19, "CardWeb");
            this.imageGroup.Images.SetKeyName(20, "BibNote");
            this.imageGroup.Images.SetKeyName(21, "CreateGroup");
            // 
            // contextMenuStripFolder
            // 
            this.contextMenuStripFolder.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ToolStripMenuShareBib,
            this.ToolStripMenuShareFile,
            this.ToolStripMenuShareCard,
            this.toolStripSeparator4,
            this.ToolStripMenuCreateFolder,
            this.ToolStripMenuDelFolder,
            this.ToolStripMenuAgainName,
            this.toolStripSeparator5,
            this.ToolStripMenuRemoveUp,
            this.ToolStripMenuRemoveDown});
            this.contextMenuStripFolder.Name = "contextMenuStripFolder";
            this.contextMenuStripFolder.Size = new System.Drawing.Size(143, 192);
            this.contextMenuStripFolder.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStripFolder_Opening);
            // 
            // ToolStripMenuShareBib
            // 
            this.ToolStripMenuShareBib.Name = "ToolStripMenuShareBib";
            this.ToolStripMenuShareBib.Size = new System.Drawing.Size(142, 22);
            this.ToolStripMenuShareBib.Text = "分享题录";
            this.ToolStripMenuShareBib.Click += new System.EventHandler(this.ToolStripMenuShareBib_Click);
            // 
            // ToolStripMenuShareFile
            // 
            this.ToolStripMenuShareFile.Name = "ToolStripMenuShareFile";
            this.ToolStripMenuShareFile.Size = new System.Drawing.Size(142, 22);
            this.ToolStripMenuShareFile.Text = "分享文件";
            this.ToolStripMenuShareFile.Click += new System.EventHandler(this.ToolStripMenuShareFile_Click);
            // 
            // ToolStripMenuShareCard
            // 
            this.ToolStripMenuShareCard.Name = "ToolStripMenuShareCard";
            this.ToolStripMenuShareCard.Size = new System.Drawing.Size(142, 22);
            this.ToolStripMenuShareCard.Text = "分享卡片";
            this.ToolStripMenuShareCard.Click += new System.EventHandler(this.ToolStripMenuShareCard_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(139, 6);
            // 
            // ToolStripMenuCreateFolder
            // 
            this.ToolStripMenuCreateFolder.Name = "ToolStripMenuCreateFolder";
            this.ToolStripMenuCreateFolder.Size = new System.Drawing.Size(142, 22);
            this.ToolStripMenuCreateFolder.Text = "新建文件夹";
            this.ToolStripMenuCreateFolder.Click += new System.EventHandler(this.ToolStripMenuCreateFolder_Click);
            // 
            // ToolStripMenuDelFolder
            // 
            this.ToolStripMenuDelFolder.Name = "ToolStripMenuDelFolder";
            this.ToolStripMenuDelFolder.Size = new System.Drawing.Size(142, 22);
            this.ToolStripMenuDelFolder.Text = "删除文件夹";
            this.ToolStripMenuDelFolder.Click += new System.EventHandler(this.ToolStripMenuDelFolder_Click);
            // 
            // ToolStripMenuAgainName
            // 
            this.ToolStripMenuAgainName.Name = "ToolStripMenuAgainName";
            this.ToolStripMenuAgainName.Size = new System.Drawing.Size(142, 22);
            this.ToolStripMenuAgainName.Text = "文件夹重命名";
            this.ToolStripMenuAgainName.Click += new System.EventHandler(this.ToolStripMenuAgainName_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(139, 6);
            // 
            // ToolStripMenuRemoveUp
            // 
            this.ToolStripMenuRemoveUp.Name = "ToolStripMenuRemoveUp";
            this.ToolStripMenuRemoveUp.Size = new System.Drawing.Size(142, 22);
            this.ToolStripMenuRemoveUp.Text = "向上移动";
            this.ToolStripMenuRemoveUp.Click += new System.EventHandler(this.ToolStripMenuRemoveUp_Click);
            // 
            // ToolStripMenuRemoveDown
            // 
            this.ToolStripMenuRemoveDown.Name = "ToolStripMenuRemoveDown";
            this.ToolStripMenuRemoveDown.Size = new System.Drawing.Size(142, 22);
            this.ToolStripMenuRemoveDown.Text = "向下移动";
            this.ToolStripMenuRemoveDown.Click += new System.EventHandler(this.ToolStripMenuRemoveDown_Click);
            // 
            // contextMenuStripGroup
            // 
            this.contextMenuStripGroup.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ToolStripMenuInviteMember,
            this.ToolStripMenuVisitSpace,
            this.toolStripSeparator1,
            this.群发短信ToolStripMenuItem,
            this.toolStripSeparator6,
            this.ToolStripMenuShareStat,
            this.ToolStripMenuAgainGroupName,
            this.toolStripSeparator2,
            this.ToolStripMenuUpgradeGroup,
            this.ToolStripMenuDismissGroup,
            this.toolStripSeparator3,
            this.ToolStripMenuExitGroup});
            this.contextMenuStripGroup.Name = "contextMenuStripGroup";
            this.contextMenuStripGroup.Size = new System.Drawing.Size(143, 204);
            this.contextMenuStripGroup.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStripGroup_Opening);
            // 
            // ToolStripMenuInviteMember
            // 
            this.ToolStripMenuInviteMember.Name = "ToolStripMenuInviteMember";
            this.ToolStripMenuInviteMember.Size = new System.Drawing.Size(142, 22);
            this.ToolStripMenuInviteMember.Text = "邀请成员";
            this.ToolStripMenuInviteMember.Click += new System.EventHandler(this.ToolStripMenuInviteMember_Click);
            // 
            // ToolStripMenuVisitSpace
            // 
            this.ToolStripMenuVisitSpace.Name = "ToolStripMenuVisitSpace";
            this.ToolStripMenuVisitSpace.Size = new System.Drawing.Size(142, 22);
            this.ToolStripMenuVisitSpace.Text = "访问群组空间";
            this.ToolStripMenuVisitSpace.Click += new System.EventHandler(this.ToolStripMenuVisitSpace_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(139, 6);
            // 
            // 群发短信ToolStripMenuItem
            // 
            this.群发短信ToolStripMenuItem.Name = "群发短信ToolStripMenuItem";
            this.群发短信ToolStripMenuItem.Size = new System.Drawing.Size(142, 22);
            this.群发短信ToolStripMenuItem.Text = "群发短信";
            this.群发短信ToolStripMenuItem.Click += new System.EventHandler(this.群发短信ToolStripMenuItem_Click);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new System.Drawing.Size(139, 6);
            // 
            // ToolStripMenuShareStat
            // 
            this.ToolStripMenuShareStat.Name = "ToolStripMenuShareStat";
            this.ToolStripMenuShareStat.Size = new System.Drawing.Size(142, 22);
            this.ToolStripMenuShareStat.Text = "分享统计";
            this.ToolStripMenuShareStat.Click += new System.EventHandler(this.ToolStripMenuShareStat_Click);
            // 
            // ToolStripMenuAgainGroupName
            // 
            this.ToolStripMenuAgainGroupName.Name = "ToolStripMenuAgainGroupName";
            this.ToolStripMenuAgainGroupName.Size = new System.Drawing.Size(142, 22);
            this.ToolStripMenuAgainGroupName.Text = "重命名";
            this.ToolStripMenuAgainGroupName.Click += new System.EventHandler(this.ToolStripMenuAgainGroupName_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(139, 6);
            // 
            // ToolStripMenuUpgradeGroup
            // 
            this.ToolStripMenuUpgradeGroup.Name = "ToolStripMenuUpgradeGroup";
            this.ToolStripMenuUpgradeGroup.Size = new System.Drawing.Size(142, 22);
            this.ToolStripMenuUpgradeGroup.Text = "升级该群";
            this.ToolStripMenuUpgradeGroup.Click += new System.EventHandler(this.ToolStripMenuUpgradeGroup_Click);
            // 
            // ToolStripMenuDismissGroup
            // 
            this.ToolStripMenuDismissGroup.Name = "ToolStripMenuDismissGroup";
            this.ToolStripMenuDismissGroup.Size = new System.Drawing.Size(142, 22);
            this.ToolStripMenuDismissGroup.Text = "解散该群";
            this.ToolStripMenuDismissGroup.Click += new System.EventHandler(this.ToolStripMenuDismissGroup_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(139, 6);
            // 
            // ToolStripMenuExitGroup
            // 
            this.ToolStripMenuExitGroup.Name = "ToolStripMenuExitGroup";
            this.ToolStripMenuExitGroup.Size = new System.Drawing.Size(142, 22);
            this.ToolStripMenuExitGroup.Text = "退出群组";
            this.ToolStripMenuExitGroup.Click += new System.EventHandler(this.ToolStripMenuExitGroup_Click);
            // 
            // GroupTree
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.GroupTreeView);
            this.Name = "GroupTree";
            this.Size = new System.Drawing.Size(318, 528);
            this.contextMenuStripFolder.ResumeLayout(false);
            this.contextMenuStripGroup.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        public System.Windows.Forms.TreeView GroupTreeView;
        private System.Windows.Forms.ImageList imageGroup;
        private System.Windows.Forms.ContextMenuStrip contextMenuStripFolder;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuShareBib;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuShareFile;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuShareCard;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuCreateFolder;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuDelFolder;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuAgainName;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuRemoveUp;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuRemoveDown;
        private System.Windows.Forms.ContextMenuStrip contextMenuStripGroup;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuInviteMember;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuVisitSpace;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuShareStat;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuAgainGroupName;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuUpgradeGroup;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuDismissGroup;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuExitGroup;
        private System.Windows.Forms.ToolStripMenuItem 群发短信ToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
    }
}
