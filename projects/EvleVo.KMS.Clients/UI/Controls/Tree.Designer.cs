namespace EvleVo.KMS.Clients.UI.Controls
{
    partial class Tree
    {
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.TreeNode treeNode1 = new System.Windows.Forms.TreeNode("所有文献");
            System.Windows.Forms.TreeNode treeNode2 = new System.Windows.Forms.TreeNode("未读文献");
            System.Windows.Forms.TreeNode treeNode3 = new System.Windows.Forms.TreeNode("最近10篇");
            System.Windows.Forms.TreeNode treeNode4 = new System.Windows.Forms.TreeNode("最近一周");
            System.Windows.Forms.TreeNode treeNode5 = new System.Windows.Forms.TreeNode("最近一月");
            System.Windows.Forms.TreeNode treeNode6 = new System.Windows.Forms.TreeNode("最近添加", new System.Windows.Forms.TreeNode[] {
            treeNode3,
            treeNode4,
            treeNode5});
            System.Windows.Forms.TreeNode treeNode7 = new System.Windows.Forms.TreeNode("最近阅读");
            System.Windows.Forms.TreeNode treeNode8 = new System.Windows.Forms.TreeNode("高价值度文献");
            System.Windows.Forms.TreeNode treeNode9 = new System.Windows.Forms.TreeNode("待审核文献");
            System.Windows.Forms.TreeNode treeNode10 = new System.Windows.Forms.TreeNode("有笔记文献");
            System.Windows.Forms.TreeNode treeNode11 = new System.Windows.Forms.TreeNode("个人成果");
            System.Windows.Forms.TreeNode treeNode12 = new System.Windows.Forms.TreeNode("分享文献");
            System.Windows.Forms.TreeNode treeNode13 = new System.Windows.Forms.TreeNode("来源于分享");
            System.Windows.Forms.TreeNode treeNode14 = new System.Windows.Forms.TreeNode("分享属性", new System.Windows.Forms.TreeNode[] {
            treeNode12,
            treeNode13});
            System.Windows.Forms.TreeNode treeNode15 = new System.Windows.Forms.TreeNode("快捷分类", new System.Windows.Forms.TreeNode[] {
            treeNode14});
            System.Windows.Forms.TreeNode treeNode16 = new System.Windows.Forms.TreeNode("无标签");
            System.Windows.Forms.TreeNode treeNode17 = new System.Windows.Forms.TreeNode("标签", new System.Windows.Forms.TreeNode[] {
            treeNode16});
            System.Windows.Forms.TreeNode treeNode18 = new System.Windows.Forms.TreeNode("共享题录文件夹");
            System.Windows.Forms.TreeNode treeNode19 = new System.Windows.Forms.TreeNode("团队协作", new System.Windows.Forms.TreeNode[] {
            treeNode18});
            System.Windows.Forms.TreeNode treeNode20 = new System.Windows.Forms.TreeNode("最近10篇");
            System.Windows.Forms.TreeNode treeNode21 = new System.Windows.Forms.TreeNode("最近一周");
            System.Windows.Forms.TreeNode treeNode22 = new System.Windows.Forms.TreeNode("最近一月");
            System.Windows.Forms.TreeNode treeNode23 = new System.Windows.Forms.TreeNode("最新共享", new System.Windows.Forms.TreeNode[] {
            treeNode20,
            treeNode21,
            treeNode22});
            System.Windows.Forms.TreeNode treeNode24 = new System.Windows.Forms.TreeNode("自己共享");
            System.Windows.Forms.TreeNode treeNode25 = new System.Windows.Forms.TreeNode("别人共享");
            System.Windows.Forms.TreeNode treeNode26 = new System.Windows.Forms.TreeNode("系统消息");
            System.Windows.Forms.TreeNode treeNode27 = new System.Windows.Forms.TreeNode("快捷分类", new System.Windows.Forms.TreeNode[] {
            treeNode23,
            treeNode24,
            treeNode25,
            treeNode26});
            System.Windows.Forms.TreeNode treeNode28 = new System.Windows.Forms.TreeNode("回收站");
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Tree));
            this.ContextMenuFolder = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.ContextMenuFCreateB = new System.Windows.Forms.ToolStripMenuItem();
            this.ContextMenuFImportFile = new System.Windows.Forms.ToolStripMenuItem();
            this.ContextMenuImportBib = new System.Windows.Forms.ToolStripMenuItem();
            this.ContextMenuFExportBib = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.ContextMenuFCreate = new System.Windows.Forms.ToolStripMenuItem();
            this.ContextMenuFDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.ContextMenuFRename = new System.Windows.Forms.ToolStripMenuItem();
            this.ContextMenuFState = new System.Windows.Forms.ToolStripMenuItem();
            this.ContextMenuFMove = new System.Windows.Forms.ToolStripMenuItem();
            this.ContextMenuFCopy = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.ContextMenuFSort = new System.Windows.Forms.ToolStripMenuItem();
            this.升序ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.降序ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ContextMenuFUpMove = new System.Windows.Forms.ToolStripMenuItem();
            this.ContextMenuFDownMove = new System.Windows.Forms.ToolStripMenuItem();
            this.ContextMenuFLeftMove = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.ContextMenuFShare = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator10 = new System.Windows.Forms.ToolStripSeparator();
            this.ContextMenuRead = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator12 = new System.Windows.Forms.ToolStripSeparator();
            this.ContextMenuBibAutoUpdate = new System.Windows.Forms.ToolStripMenuItem();
            this.ContextMenuFHead = new System.Windows.Forms.ToolStripMenuItem();
            this.共享属性ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.公开非公开ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.非公开ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.全文下载ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.conMenuChangeTOCG = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.形成过人成果报表ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuShareFolder = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.ContextMenuSFAddB = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.ContextMenuSFCreateF = new System.Windows.Forms.ToolStripMenuItem();
            this.ContextMenuSFDeleteF = new System.Windows.Forms.ToolStripMenuItem();
            this.ContextMenuSFRenameF = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.ContextMenuSFSort = new System.Windows.Forms.ToolStripMenuItem();
            this.ContextMenuSFSortAsc = new System.Windows.Forms.ToolStripMenuItem();
            this.ContextMenuSFSortDesc = new System.Windows.Forms.ToolStripMenuItem();
            this.ContextMenuSFUpMove = new System.Windows.Forms.ToolStripMenuItem();
            this.ContextMenuSFDownMove = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            this.ContextMenuSFCopyB = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
            this.ContextMenuSFManageU = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator9 = new System.Windows.Forms.ToolStripSeparator();
            this.ContextMenuSFInviteU = new System.Windows.Forms.ToolStripMenuItem();
            this.ContextMenuSFInviteR = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator11 = new System.Windows.Forms.ToolStripSeparator();
            this.ContextMenuSFQuit = new System.Windows.Forms.ToolStripMenuItem();
            this.ContextMenuRecycle = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.MenuRecycleRevertAll = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuRecycleRevertSelected = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.MenuRecycleDeleteAll = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuRecycleDelecteSelected = new System.Windows.Forms.ToolStripMenuItem();
            this.ContextMenuBuild = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.MenuRefurbish = new System.Windows.Forms.ToolStripMenuItem();
            this.ContextMenuSearch = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.MenuDeleteSearch = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItemSaveSearch = new System.Windows.Forms.ToolStripMenuItem();
            this.Navigate = new System.Windows.Forms.TreeView();
            this.Image = new System.Windows.Forms.ImageList(this.components);
            this.ContextMenuFolder.SuspendLayout();
            this.conMenuChangeTOCG.SuspendLayout();
            this.contextMenuShareFolder.SuspendLayout();
            this.ContextMenuRecycle.SuspendLayout();
            this.ContextMenuBuild.SuspendLayout();
            this.ContextMenuSearch.SuspendLayout();
            this.SuspendLayout();
            // 
            // ContextMenuFolder
            // 
            this.ContextMenuFolder.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ContextMenuFCreateB,
            this.ContextMenuFImportFile,
            this.ContextMenuImportBib,
            this.ContextMenuFExportBib,
            this.toolStripSeparator1,
            this.ContextMenuFCreate,
            this.ContextMenuFDelete,
            this.ContextMenuFRename,
            this.ContextMenuFState,
            this.ContextMenuFMove,
            this.ContextMenuFCopy,
            this.toolStripSeparator2,
            this.ContextMenuFSort,
            this.ContextMenuFUpMove,
            this.ContextMenuFDownMove,
            this.ContextMenuFLeftMove,
            this.toolStripSeparator3,
            this.ContextMenuFShare,
            this.toolStripSeparator10,
            this.ContextMenuRead,
            this.toolStripSeparator12,
            this.ContextMenuBibAutoUpdate,
            this.ContextMenuFHead,
            this.共享属性ToolStripMenuItem,
            this.全文下载ToolStripMenuItem});
            this.ContextMenuFolder.Name = "ContextMenuFolder";
            this.ContextMenuFolder.Size = new System.Drawing.Size(173, 474);
            this.ContextMenuFolder.Opening += new System.ComponentModel.CancelEventHandler(this.ContextMenuFolder_Opening);
            // 
            // ContextMenuFCreateB
            // 
            this.ContextMenuFCreateB.Name = "ContextMenuFCreateB";
            this.ContextMenuFCreateB.Size = new System.Drawing.Size(172, 22);
            this.ContextMenuFCreateB.Text = "新建题录(&N)...";
            this.ContextMenuFCreateB.ToolTipText = "创建新题录(Ctrl+N)";
            this.ContextMenuFCreateB.Click += new System.EventHandler(this.CreateBibliographyMenuItem_Click);
            // 
            // ContextMenuFImportFile
            // 
            this.ContextMenuFImportFile.Name = "ContextMenuFImportFile";
            this.ContextMenuFImportFile.Size = new System.Drawing.Size(172, 22);
            this.ContextMenuFImportFile.Text = "导入文件(&P)...";
            this.ContextMenuFImportFile.ToolTipText = "把已收集的全文文件导入到EvleVo题录数据库";
            this.ContextMenuFImportFile.Click += new System.EventHandler(this.ImportFileMenuItem_Click);
            // 
            // ContextMenuImportBib
            // 
            this.ContextMenuImportBib.Name = "ContextMenuImportBib";
            this.ContextMenuImportBib.Size = new System.Drawing.Size(172, 22);
            this.ContextMenuImportBib.Text = "导入题录(&I)";
            this.ContextMenuImportBib.ToolTipText = "把其它文献管理软件中的题录、粘贴板中的题录导入到NoteFIrsr题录数据库";
            this.ContextMenuImportBib.Click += new System.EventHandler(this.ImportBibliographyMenuItem_Click);
            // 
            // ContextMenuFExportBib
            // 
            this.ContextMenuFExportBib.Name = "ContextMenuFExportBib";
            this.ContextMenuFExportBib.Size = new System.Drawing.Size(172, 22);
            this.ContextMenuFExportBib.Text = "导出题录(&E)";
            this.ContextMenuFExportBib.ToolTipText = "导出题录到文件";
            this.ContextMenuFExportBib.Click += new System.EventHandler(this.ExportBibliographyMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(169, 6);
            // 
            // ContextMenuFCreate
            // 
            this.ContextMenuFCreate.Name = "ContextMenuFCreate";
            this.ContextMenuFCreate.Size = new System.Drawing.Size(172, 22);
            this.ContextMenuFCreate.Text = "新建文件夹(&W)";
            this.ContextMenuFCreate.ToolTipText = "创建文件夹";
            this.ContextMenuFCreate.Click += new System.EventHandler(this.CreateFolderMenuItem_Click);
            // 
            // ContextMenuFDelete
            // 
            this.ContextMenuFDelete.Name = "ContextMenuFDelete";
            this.ContextMenuFDelete.Size = new System.Drawing.Size(172, 22);
            this.ContextMenuFDelete.Text = "删除文件夹(&D)";
            this.ContextMenuFDelete.ToolTipText = "删除选中文件夹";
            this.ContextMenuFDelete.Click += new System.EventHandler(this.DeleteFolderMenuItem_Click);
            // 
            // ContextMenuFRename
            // 
            this.ContextMenuFRename.Name = "ContextMenuFRename";
            this.ContextMenuFRename.Size = new System.Drawing.Size(172, 22);
            this.ContextMenuFRename.Text = "文件夹重命名(&R)";
            this.ContextMenuFRename.ToolTipText = "重命名选中文件夹";
            this.ContextMenuFRename.Click += new System.EventHandler(this.RenameFolderMenuItem_Click);
            // 
            // ContextMenuFState
            // 
            this.ContextMenuFState.Name = "ContextMenuFState";
            this.ContextMenuFState.Size = new System.Drawing.Size(172, 22);
            this.ContextMenuFState.Text = "文件夹信息统计(&S)";
            this.ContextMenuFState.ToolTipText = "显示文件夹信息统计";
            this.ContextMenuFState.Visible = false;
            this.ContextMenuFState.Click += new System.EventHandler(this.StateFolderMenuItem_Click);
            // 
            // ContextMenuFMove
            // 
            this.ContextMenuFMove.Name = "ContextMenuFMove";
            this.ContextMenuFMove.Size = new System.Drawing.Size(172, 22);
            this.ContextMenuFMove.Text = "文件夹移动(&M)";
            this.ContextMenuFMove.ToolTipText = "移动选中文件夹到...";
            this.ContextMenuFMove.Visible = false;
            this.ContextMenuFMove.Click += new System.EventHandler(this.MoveFolderMenuItem_Click);
            // 
            // ContextMenuFCopy
            // 
            this.ContextMenuFCopy.Name = "ContextMenuFCopy";
            this.ContextMenuFCopy.Size = new System.Drawing.Size(172, 22);
            this.ContextMenuFCopy.Text = "文件夹复制(&C)";
            this.ContextMenuFCopy.ToolTipText = "复制选中文件夹到...";
            this.ContextMenuFCopy.Visible = false;
            this.ContextMenuFCopy.Click += new System.EventHandler(this.CopyFolderMenuItem_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(169, 6);
            this.toolStripSeparator2.Visible = false;
            // 
            // ContextMenuFSort
            // 
            this.ContextMenuFSort.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.升序ToolStripMenuItem,
            this.降序ToolStripMenuItem});
            this.ContextMenuFSort.Name = "ContextMenuFSort";
            this.ContextMenuFSort.Size = new System.Drawing.Size(172, 22);
            this.ContextMenuFSort.Text = "子文件夹排序(&O)";
            this.ContextMenuFSort.ToolTipText = "排序子文件夹";
            this.ContextMenuFSort.Visible = false;
            // 
            // 升序ToolStripMenuItem
            // 
            this.升序ToolStripMenuItem.Name = "升序ToolStripMenuItem";
            this.升序ToolStripMenuItem.Size = new System.Drawing.Size(94, 22);
            this.升序ToolStripMenuItem.Text = "升序";
            this.升序ToolStripMenuItem.Click += new System.EventHandler(this.SortFolderMenuItem_Click);
            // 
            // 降序ToolStripMenuItem
            // 
            this.降序ToolStripMenuItem.Name = "降序ToolStripMenuItem";
            this.降序ToolStripMenuItem.Size = new System.Drawing.Size(94, 22);
            this.降序ToolStripMenuItem.Text = "降序";
            this.降序ToolStripMenuItem.Click += new System.EventHandler(this.降序ToolStripMenuItem_Click);
            // 
            // ContextMenuFUpMove
            // 
            this.ContextMenuFUpMove.Name = "ContextMenuFUpMove";
            this.ContextMenuFUpMove.Size = new System.Drawing.Size(172, 22);
            this.ContextMenuFUpMove.Text = "向上移动(&U)";
            this.ContextMenuFUpMove.ToolTipText = "向上移动选中文件夹";
            this.ContextMenuFUpMove.Click += new System.EventHandler(this.UpMoveFolderMenuItem_Click);
            // 
            // ContextMenuFDownMove
            // 
            this.ContextMenuFDownMove.Name = "ContextMenuFDownMove";
            this.ContextMenuFDownMove.Size = new System.Drawing.Size(172, 22);
            this.ContextMenuFDownMove.Text = "向下移动(&B)";
            this.ContextMenuFDownMove.ToolTipText = "向下移动选中文件夹";
            this.ContextMenuFDownMove.Click += new System.EventHandler(this.DownMoveFolderMenuItem_Click);
            // 
            // ContextMenuFLeftMove
            // 
            this.ContextMenuFLeftMove.Name = "ContextMenuFLeftMove";
            this.ContextMenuFLeftMove.Size = new System.Drawing.Size(172, 22);
            this.ContextMenuFLeftMove.Text = "向左移动(&L)";
            this.ContextMenuFLeftMove.ToolTipText = "向左移动选中文件夹";
            this.ContextMenuFLeftMove.Click += new System.EventHandler(this.LeftMoveFolderMenuItem_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(169, 6);
            this.toolStripSeparator3.Visible = false;
            // 
            // ContextMenuFShare
            // 
            this.ContextMenuFShare.Name = "ContextMenuFShare";
            this.ContextMenuFShare.Size = new System.Drawing.Size(172, 22);
            this.ContextMenuFShare.Text = "题录分享到(&H)";
            this.ContextMenuFShare.ToolTipText = "选中文件夹共享属性";
            this.ContextMenuFShare.Visible = false;
            this.ContextMenuFShare.Click += new System.EventHandler(this.ContextMenuFShare_Click);
            // 
            // toolStripSeparator10
            // 
            this.toolStripSeparator10.Name = "toolStripSeparator10";
            this.toolStripSeparator10.Size = new System.Drawing.Size(169, 6);
            // 
            // ContextMenuRead
            // 
            this.ContextMenuRead.Name = "ContextMenuRead";
            this.ContextMenuRead.Size = new System.Drawing.Size(172, 22);
            this.ContextMenuRead.Text = "标为已读";
            this.ContextMenuRead.Click += new System.EventHandler(this.ContextMenuRead_Click);
            // 
            // toolStripSeparator12
            // 
            this.toolStripSeparator12.Name = "toolStripSeparator12";
            this.toolStripSeparator12.Size = new System.Drawing.Size(169, 6);
            // 
            // ContextMenuBibAutoUpdate
            // 
            this.ContextMenuBibAutoUpdate.Name = "ContextMenuBibAutoUpdate";
            this.ContextMenuBibAutoUpdate.Size = new System.Drawing.Size(172, 22);
            this.ContextMenuBibAutoUpdate.Text = "题录自动更新";
            this.ContextMenuBibAutoUpdate.Click += new System.EventHandler(this.ContextMenuBibAutoUpdate_Click);
            // 
            // ContextMenuFHead
            // 
            this.ContextMenuFHead.Name = "ContextMenuFHead";
            this.ContextMenuFHead.Size = new System.Drawing.Size(172, 22);
            this.ContextMenuFHead.Text = "列表头管理器(&B)";
            this.ContextMenuFHead.ToolTipText = "以指定列表头显示题录信息";
            this.ContextMenuFHead.Visible = false;
            // 
            // 共享属性ToolStripMenuItem
            // 
            this.共享属性ToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.公开非公开ToolStripMenuItem,
            this.非公开ToolStripMenuItem});
            this.共享属性ToolStripMenuItem.Name = "共享属性ToolStripMenuItem";
            this.共享属性ToolStripMenuItem.Size = new System.Drawing.Size(172, 22);
            this.共享属性ToolStripMenuItem.Text = "共享属性";
            // 
            // 公开非公开ToolStripMenuItem
            // 
            this.公开非公开ToolStripMenuItem.Name = "公开非公开ToolStripMenuItem";
            this.公开非公开ToolStripMenuItem.Size = new System.Drawing.Size(106, 22);
            this.公开非公开ToolStripMenuItem.Text = "公开";
            this.公开非公开ToolStripMenuItem.Click += new System.EventHandler(this.DoShareFolderMenuItem_Click);
            // 
            // 非公开ToolStripMenuItem
            // 
            this.非公开ToolStripMenuItem.Name = "非公开ToolStripMenuItem";
            this.非公开ToolStripMenuItem.Size = new System.Drawing.Size(106, 22);
            this.非公开ToolStripMenuItem.Text = "非公开";
            this.非公开ToolStripMenuItem.Click += new System.EventHandler(this.DoNotShareFolderMenuItem_Click);
            // 
            // 全文下载ToolStripMenuItem
            // 
            this.全文下载ToolStripMenuItem.Name = "全文下载ToolStripMenuItem";
            this.全文下载ToolStripMenuItem.Size = new System.Drawing.Size(172, 22);
            this.全文下载ToolStripMenuItem.Text = "全文自动下载";
            this.全文下载ToolStripMenuItem.Click += new System.EventHandler(this.全文下载ToolStripMenuItem_Click);
            // 
            // conMenuChangeTOCG
            // 
            this.conMenuChangeTOCG.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.形成过人成果报表ToolStripMenuItem});
            this.conMenuChangeTOCG.Name = "conMenuChangeTOCG";
            this.conMenuChangeTOCG.Size = new System.Drawing.Size(167, 48);
            // 
            // 形成过人成果报表ToolStripMenuItem
            // 
            this.形成过人成果报表ToolStripMenuItem.Name = "形成过人成果报表ToolStripMenuItem";
            this.形成过人成果报表ToolStripMenuItem.Size = new System.Drawing.Size(166, 22);
            this.形成过人成果报表ToolStripMenuItem.Text = "形成个人成果报表";
            this.形成过人成果报表ToolStripMenuItem.Click += new System.EventHandler(this.形成过人成果报表ToolStripMenuItem_Click);
            // 
            // contextMenuShareFolder
            // 
            this.contextMenuShareFolder.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ContextMenuSFAddB,
            this.toolStripSeparator5,
            this.ContextMenuSFCreateF,
            this.ContextMenuSFDeleteF,
            this.ContextMenuSFRenameF,
            this.toolStripSeparator6,
            this.ContextMenuSFSort,
            this.ContextMenuSFUpMove,
            this.ContextMenuSFDownMove,
            this.toolStripSeparator7,
            this.ContextMenuSFCopyB,
            this.toolStripSeparator8,
            this.ContextMenuSFManageU,
            this.toolStripSeparator9,
            this.ContextMenuSFInviteU,
            this.ContextMenuSFInviteR,
            this.toolStripSeparator11,
            this.ContextMenuSFQuit});
            this.contextMenuShareFolder.Name = "contextMenuShareFolder";
            this.contextMenuShareFolder.Size = new System.Drawing.Size(167, 304);
            this.contextMenuShareFolder.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuShareFolder_Opening);
            // 
            // ContextMenuSFAddB
            // 
            this.ContextMenuSFAddB.Name = "ContextMenuSFAddB";
            this.ContextMenuSFAddB.Size = new System.Drawing.Size(166, 22);
            this.ContextMenuSFAddB.Text = "添加共享题录";
            this.ContextMenuSFAddB.Click += new System.EventHandler(this.ContextMenuSFAddB_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(163, 6);
            // 
            // ContextMenuSFCreateF
            // 
            this.ContextMenuSFCreateF.Name = "ContextMenuSFCreateF";
            this.ContextMenuSFCreateF.Size = new System.Drawing.Size(166, 22);
            this.ContextMenuSFCreateF.Text = "新建共享文件夹";
            this.ContextMenuSFCreateF.Click += new System.EventHandler(this.ContextMenuSFCreateF_Click);
            // 
            // ContextMenuSFDeleteF
            // 
            this.ContextMenuSFDeleteF.Name = "ContextMenuSFDeleteF";
            this.ContextMenuSFDeleteF.Size = new System.Drawing.Size(166, 22);
            this.ContextMenuSFDeleteF.Text = "删除共享文件夹";
            this.ContextMenuSFDeleteF.Click += new System.EventHandler(this.ContextMenuSFDeleteF_Click);
            // 
            // ContextMenuSFRenameF
            // 
            this.ContextMenuSFRenameF.Name = "ContextMenuSFRenameF";
            this.ContextMenuSFRenameF.Size = new System.Drawing.Size(166, 22);
            this.ContextMenuSFRenameF.Text = "共享文件夹重命名";
            this.ContextMenuSFRenameF.Click += new System.EventHandler(this.ContextMenuSFRenameF_Click);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new System.Drawing.Size(163, 6);
            // 
            // ContextMenuSFSort
            // 
            this.ContextMenuSFSort.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ContextMenuSFSortAsc,
            this.ContextMenuSFSortDesc});
            this.ContextMenuSFSort.Name = "ContextMenuSFSort";
            this.ContextMenuSFSort.Size = new System.Drawing.Size(166, 22);
            this.ContextMenuSFSort.Text = "子文件夹排序";
            this.ContextMenuSFSort.Visible = false;
            // 
            // ContextMenuSFSortAsc
            // 
            this.ContextMenuSFSortAsc.Name = "ContextMenuSFSortAsc";
            this.ContextMenuSFSortAsc.Size = new System.Drawing.Size(94, 22);
            this.ContextMenuSFSortAsc.Text = "升序";
            this.ContextMenuSFSortAsc.Click += new System.EventHandler(this.ContextMenuSFSortAsc_Click);
            // 
            // ContextMenuSFSortDesc
            // 
            this.ContextMenuSFSortDesc.Name = "ContextMenuSFSortDesc";
            this.ContextMenuSFSortDesc.Size = new System.Drawing.Size(94, 22);
            this.ContextMenuSFSortDesc.Text = "降序";
            this.ContextMenuSFSortDesc.Click += new System.EventHandler(this.ContextMenuSFSortDesc_Click);
            // 
            // ContextMenuSFUpMove
            // 
            this.ContextMenuSFUpMove.Name = "ContextMenuSFUpMove";
            this.ContextMenuSFUpMove.Size = new System.Drawing.Size(166, 22);
            this.ContextMenuSFUpMove.Text = "向上移动";
            this.ContextMenuSFUpMove.Click += new System.EventHandler(this.ContextMenuSFUpMove_Click);
            // 
            // ContextMenuSFDownMove
            // 
            this.ContextMenuSFDownMove.Name = "ContextMenuSFDownMove";
            this.ContextMenuSFDownMove.ShowShortcutKeys = false;
            this.ContextMenuSFDownMove.Size = new System.Drawing.Size(166, 22);
            this.ContextMenuSFDownMove.Text = "向下移动";
            this.ContextMenuSFDownMove.Click += new System.EventHandler(this.ContextMenuSFDownMove_Click);
            // 
            // toolStripSeparator7
            // 
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            this.toolStripSeparator7.Size = new System.Drawing.Size(163, 6);
            // 
            // ContextMenuSFCopyB
            // 
            this.ContextMenuSFCopyB.Name = "ContextMenuSFCopyB";
            this.ContextMenuSFCopyB.Size = new System.Drawing.Size(166, 22);
            this.ContextMenuSFCopyB.Text = "复制为个人题录";
            this.ContextMenuSFCopyB.Click += new System.EventHandler(this.ContextMenuSFCopyB_Click);
            // 
            // toolStripSeparator8
            // 
            this.toolStripSeparator8.Name = "toolStripSeparator8";
            this.toolStripSeparator8.Size = new System.Drawing.Size(163, 6);
            // 
            // ContextMenuSFManageU
            // 
            this.ContextMenuSFManageU.Name = "ContextMenuSFManageU";
            this.ContextMenuSFManageU.Size = new System.Drawing.Size(166, 22);
            this.ContextMenuSFManageU.Text = "共享用户管理";
            this.ContextMenuSFManageU.Click += new System.EventHandler(this.ContextMenuSFManageU_Click);
            // 
            // toolStripSeparator9
            // 
            this.toolStripSeparator9.Name = "toolStripSeparator9";
            this.toolStripSeparator9.Size = new System.Drawing.Size(163, 6);
            // 
            // ContextMenuSFInviteU
            // 
            this.ContextMenuSFInviteU.Name = "ContextMenuSFInviteU";
            this.ContextMenuSFInviteU.Size = new System.Drawing.Size(166, 22);
            this.ContextMenuSFInviteU.Text = "邀请共享成员";
            this.ContextMenuSFInviteU.Click += new System.EventHandler(this.ContextMenuSFInviteU_Click);
            // 
            // ContextMenuSFInviteR
            // 
            this.ContextMenuSFInviteR.Name = "ContextMenuSFInviteR";
            this.ContextMenuSFInviteR.Size = new System.Drawing.Size(166, 22);
            this.ContextMenuSFInviteR.Text = "邀请记录";
            this.ContextMenuSFInviteR.Click += new System.EventHandler(this.ContextMenuSFInviteR_Click);
            // 
            // toolStripSeparator11
            // 
            this.toolStripSeparator11.Name = "toolStripSeparator11";
            this.toolStripSeparator11.Size = new System.Drawing.Size(163, 6);
            // 
            // ContextMenuSFQuit
            // 
            this.ContextMenuSFQuit.Name = "ContextMenuSFQuit";
            this.ContextMenuSFQuit.Size = new System.Drawing.Size(166, 22);
            this.ContextMenuSFQuit.Text = "退出共享群组";
            this.ContextMenuSFQuit.Click += new System.EventHandler(this.ContextMenuSFQuit_Click);
            // 
            // ContextMenuRecycle
            // 
            this.ContextMenuRecycle.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MenuRecycleRevertAll,
            this.MenuRecycleRevertSelected,
            this.toolStripSeparator4,
            this.MenuRecycleDeleteAll,
            this.MenuRecycleDelecteSelected});
            this.ContextMenuRecycle.Name = "ContextMenuRecycle";
            this.ContextMenuRecycle.Size = new System.Drawing.Size(137, 98);
            this.ContextMenuRecycle.Opening += new System.ComponentModel.CancelEventHandler(this.ContextMenuRecycle_Opening);
            // 
            // MenuRecycleRevertAll
            // 
            this.MenuRecycleRevertAll.Enabled = false;
            this.MenuRecycleRevertAll.Name = "MenuRecycleRevertAll";
            this.MenuRecycleRevertAll.Size = new System.Drawing.Size(136, 22);
            this.MenuRecycleRevertAll.Text = "恢复所有(&A)";
            this.MenuRecycleRevertAll.Click += new System.EventHandler(this.MenuRecycleRevertAll_Click);
            // 
            // MenuRecycleRevertSelected
            // 
            this.MenuRecycleRevertSelected.Name = "MenuRecycleRevertSelected";
            this.MenuRecycleRevertSelected.Size = new System.Drawing.Size(136, 22);
            this.MenuRecycleRevertSelected.Text = "恢复选中(&S)";
            this.MenuRecycleRevertSelected.Click += new System.EventHandler(this.MenuRecycleRevertSelected_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(133, 6);
            // 
            // MenuRecycleDeleteAll
            // 
            this.MenuRecycleDeleteAll.Name = "MenuRecycleDeleteAll";
            this.MenuRecycleDeleteAll.Size = new System.Drawing.Size(136, 22);
            this.MenuRecycleDeleteAll.Text = "删除所有(&D)";
            this.MenuRecycleDeleteAll.Click += new System.EventHandler(this.MenuRecycleDeleteAll_Click);
            // 
            // MenuRecycleDelecteSelected
            // 
            this.MenuRecycleDelecteSelected.Name = "MenuRecycleDelecteSelected";
            this.MenuRecycleDelecteSelected.Size = new System.Drawing.Size(136, 22);
            this.MenuRecycleDelecteSelected.Text = "删除选中(&M)";
            this.MenuRecycleDelecteSelected.Click += new System.EventHandler(this.MenuRecycleDelecteSelected_Click);
            // 
            // ContextMenuBuild
            // 
            this.ContextMenuBuild.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MenuRefurbish});
            this.ContextMenuBuild.Name = "ContextMenuBuild";
            this.ContextMenuBuild.Size = new System.Drawing.Size(137, 26);
            this.ContextMenuBuild.Opening += new System.ComponentModel.CancelEventHandler(this.ContextMenuBuild_Opening);
            // 
            // MenuRefurbish
            // 
            this.MenuRefurbish.Name = "MenuRefurbish";
            this.MenuRefurbish.Size = new System.Drawing.Size(136, 22);
            this.MenuRefurbish.Text = "刷新作者(&R)";
            this.MenuRefurbish.ToolTipText = "重新加载子文件夹";
            this.MenuRefurbish.Click += new System.EventHandler(this.MenuRefurbish_Click);
            // 
            // ContextMenuSearch
            // 
            this.ContextMenuSearch.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MenuDeleteSearch,
            this.MenuItemSaveSearch});
            this.ContextMenuSearch.Name = "ContextMenuSearch";
            this.ContextMenuSearch.Size = new System.Drawing.Size(137, 48);
            this.ContextMenuSearch.Opening += new System.ComponentModel.CancelEventHandler(this.ContextMenuSearch_Opening);
            // 
            // MenuDeleteSearch
            // 
            this.MenuDeleteSearch.Name = "MenuDeleteSearch";
            this.MenuDeleteSearch.Size = new System.Drawing.Size(136, 22);
            this.MenuDeleteSearch.Text = "删除检索(&D)";
            this.MenuDeleteSearch.Click += new System.EventHandler(this.MenuDeleteSearch_Click);
            // 
            // MenuItemSaveSearch
            // 
            this.MenuItemSaveSearch.Name = "MenuItemSaveSearch";
            this.MenuItemSaveSearch.Size = new System.Drawing.Size(136, 22);
            this.MenuItemSaveSearch.Text = "保存检索(&S)";
            this.MenuItemSaveSearch.Click += new System.EventHandler(this.MenuItemSaveSearch_Click);
            // 
            // Navigate
            // 
            this.Navigate.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.Navigate.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Navigate.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Navigate.HideSelection = false;
            this.Navigate.ImageIndex = 4;
            this.Navigate.ImageList = this.Image;
            this.Navigate.LabelEdit = true;
            this.Navigate.Location = new System.Drawing.Point(0, 0);
            this.Navigate.Name = "Navigate";
            treeNode1.ContextMenuStrip = this.ContextMenuFolder;
            treeNode1.ImageKey = "PublicFolder";
            treeNode1.Name = "NodeBibliography";
            treeNode1.SelectedImageKey = "PublicFolder";
            treeNode1.Text = "所有文献";
            treeNode2.ContextMenuStrip = this.ContextMenuFolder;
            treeNode2.Name = "NoReadNode";
            treeNode2.Tag = EvleVo.KMS.Clients.Configuration.TreeViewIndex.NoReadLiterature;
            treeNode2.Text = "未读文献";
            treeNode3.ImageKey = "Build1.png";
            treeNode3.Name = "RecentNode";
            treeNode3.SelectedImageKey = "Build1.png";
            treeNode3.Tag = EvleVo.KMS.Clients.Configuration.TreeViewIndex.LatestTen;
            treeNode3.Text = "最近10篇";
            treeNode4.ImageKey = "Build1.png";
            treeNode4.Name = "LastWeekNode";
            treeNode4.SelectedImageKey = "Build1.png";
            treeNode4.Tag = EvleVo.KMS.Clients.Configuration.TreeViewIndex.LatestWeek;
            treeNode4.Text = "最近一周";
            treeNode5.ImageKey = "Build1.png";
            treeNode5.Name = "LastMonthNode";
            treeNode5.SelectedImageKey = "Build1.png";
            treeNode5.Tag = EvleVo.KMS.Clients.Configuration.TreeViewIndex.LatestMonth;
            treeNode5.Text = "最近一月";
            treeNode6.ImageKey = "Build";
            treeNode6.Name = "NodeNewBibliographies";
            treeNode6.SelectedImageKey = "Build";
            treeNode6.Text = "最近添加";
            treeNode7.ImageKey = "Build";
            treeNode7.Name = "RecentlyReadNode";
            treeNode7.SelectedImageKey = "Build";
            treeNode7.Tag = EvleVo.KMS.Clients.Configuration.TreeViewIndex.LatestRead;
            treeNode7.Text = "最近阅读";
            treeNode8.ImageKey = "Build";
            treeNode8.Name = "NoteBibliographyStart";
            treeNode8.SelectedImageKey = "Build";
            treeNode8.Tag = EvleVo.KMS.Clients.Configuration.TreeViewIndex.GreatWorthBib;
            treeNode8.Text = "高价值度文献";
            treeNode9.Name = "AuditingNode";
            treeNode9.Tag = EvleVo.KMS.Clients.Configuration.TreeViewIndex.AuditingLiterature;
            treeNode9.Text = "待审核文献";
            treeNode9.ToolTipText = "没有标为正确的文献";
            treeNode10.Name = "HaveNoteNode";
            treeNode10.Tag = EvleVo.KMS.Clients.Configuration.TreeViewIndex.NoteLiterature;
            treeNode10.Text = "有笔记文献";
            treeNode11.ContextMenuStrip = this.conMenuChangeTOCG;
            treeNode11.Name = "OwnerLiteratureNode";
            treeNode11.Tag = EvleVo.KMS.Clients.Configuration.TreeViewIndex.OwnerLiterature;
            treeNode11.Text = "个人成果";
            treeNode12.ImageKey = "Build1.png";
            treeNode12.Name = "SharedDocumentsNode";
            treeNode12.SelectedImageKey = "Build1.png";
            treeNode12.Tag = EvleVo.KMS.Clients.Configuration.TreeViewIndex.ShareBib;
            treeNode12.Text = "分享文献";
            treeNode13.ImageKey = "Build1.png";
            treeNode13.Name = "FromSharingNode";
            treeNode13.SelectedImageKey = "Build1.png";
            treeNode13.Tag = EvleVo.KMS.Clients.Configuration.TreeViewIndex.OriginateShare;
            treeNode13.Text = "来源于分享";
            treeNode14.ImageKey = "Build";
            treeNode14.Name = "SharePropertyNode";
            treeNode14.SelectedImageKey = "Build";
            treeNode14.Text = "分享属性";
            treeNode15.ImageKey = "Build";
            treeNode15.Name = "FastClassificationNode";
            treeNode15.SelectedImageKey = "Build";
            treeNode15.Text = "快捷分类";
            treeNode16.ImageKey = "Build1.png";
            treeNode16.Name = "NoTagNode";
            treeNode16.SelectedImageKey = "Build1.png";
            treeNode16.Tag = EvleVo.KMS.Clients.Configuration.TreeViewIndex.NoTag;
            treeNode16.Text = "无标签";
            treeNode17.ImageKey = "Build";
            treeNode17.Name = "TagNode";
            treeNode17.SelectedImageKey = "Build";
            treeNode17.Text = "标签";
            treeNode18.ContextMenuStrip = this.contextMenuShareFolder;
            treeNode18.ImageKey = "PublicFolder";
            treeNode18.Name = "NodeShareBibliography";
            treeNode18.SelectedImageKey = "PublicFolder";
            treeNode18.Text = "共享题录文件夹";
            treeNode19.ImageKey = "EvleVo";
            treeNode19.Name = "NodeEvleVoShare";
            treeNode19.SelectedImageKey = "EvleVo";
            treeNode19.Text = "团队协作";
            treeNode20.ImageKey = "Build1.png";
            treeNode20.Name = "ShareRecentNode";
            treeNode20.SelectedImageKey = "Build1.png";
            treeNode20.Tag = EvleVo.KMS.Clients.Configuration.TreeViewIndex.ShareLatestTen;
            treeNode20.Text = "最近10篇";
            treeNode21.ImageKey = "Build1.png";
            treeNode21.Name = "ShareLastWeekNode";
            treeNode21.SelectedImageKey = "Build1.png";
            treeNode21.Tag = EvleVo.KMS.Clients.Configuration.TreeViewIndex.ShareLatestWeek;
            treeNode21.Text = "最近一周";
            treeNode22.ImageKey = "Build1.png";
            treeNode22.Name = "ShareLastMonthNode";
            treeNode22.SelectedImageKey = "Build1.png";
            treeNode22.Tag = EvleVo.KMS.Clients.Configuration.TreeViewIndex.ShareLatestMonth;
            treeNode22.Text = "最近一月";
            treeNode23.ImageKey = "Build1.png";
            treeNode23.Name = "NodeShareByNew";
            treeNode23.SelectedImageKey = "Build1.png";
            treeNode23.Tag = EvleVo.KMS.Clients.Configuration.TreeViewIndex.ShareByNew;
            treeNode23.Text = "最新共享";
            treeNode24.ImageKey = "Build1.png";
            treeNode24.Name = "NodeShareByOwn";
            treeNode24.SelectedImageKey = "Build1.png";
            treeNode24.Tag = EvleVo.KMS.Clients.Configuration.TreeViewIndex.ShareByOwn;
            treeNode24.Text = "自己共享";
            treeNode25.ImageKey = "Build1.png";
            treeNode25.Name = "NodeShareByOther";
            treeNode25.SelectedImageKey = "Build1.png";
            treeNode25.Tag = EvleVo.KMS.Clients.Configuration.TreeViewIndex.ShareByOther;
            treeNode25.Text = "别人共享";
            treeNode26.ImageKey = "Build1.png";
            treeNode26.Name = "NodeShareSystemInformation";
            treeNode26.SelectedImageKey = "Build1.png";
            treeNode26.Tag = EvleVo.KMS.Clients.Configuration.TreeViewIndex.ShareSystemInformation;
            treeNode26.Text = "系统消息";
            treeNode27.ImageKey = "Build";
            treeNode27.Name = "ShareFastclassificationNode";
            treeNode27.SelectedImageKey = "Build";
            treeNode27.Text = "快捷分类";
            treeNode28.ContextMenuStrip = this.ContextMenuRecycle;
            treeNode28.ImageKey = "Recyle";
            treeNode28.Name = "NodeRecyle";
            treeNode28.SelectedImageIndex = 3;
            treeNode28.Tag = EvleVo.KMS.Clients.Configuration.TreeViewIndex.Recycle;
            treeNode28.Text = "回收站";
            this.Navigate.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
            treeNode1,
            treeNode2,
            treeNode6,
            treeNode7,
            treeNode8,
            treeNode9,
            treeNode10,
            treeNode11,
            treeNode15,
            treeNode17,
            treeNode19,
            treeNode27,
            treeNode28});
            this.Navigate.SelectedImageIndex = 4;
            this.Navigate.ShowNodeToolTips = true;
            this.Navigate.Size = new System.Drawing.Size(328, 359);
            this.Navigate.TabIndex = 0;
            this.Navigate.BeforeLabelEdit += new System.Windows.Forms.NodeLabelEditEventHandler(this.Navigate_BeforeLabelEdit);
            this.Navigate.AfterLabelEdit += new System.Windows.Forms.NodeLabelEditEventHandler(this.Navigate_AfterLabelEdit);
            this.Navigate.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.Navigate_AfterSelect);
            this.Navigate.NodeMouseDoubleClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.Navigate_NodeMouseDoubleClick);
            this.Navigate.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Navigate_KeyDown);
            this.Navigate.MouseClick += new System.Windows.Forms.MouseEventHandler(this.Navigate_MouseClick);
            // 
            // Image
            // 
            // The image list's pictures are not in the source (no resources): blank pictures stand in for them,
            // one for each key named below.
            for (int i = 0; i < 8; i++) this.Image.Images.Add(new System.Drawing.Bitmap(16, 16));
            this.Image.TransparentColor = System.Drawing.Color.Transparent;
            this.Image.Images.SetKeyName(0, "Build1.png");
            this.Image.Images.SetKeyName(1, "PrivateFolder");
            this.Image.Images.SetKeyName(2, "Search");
            this.Image.Images.SetKeyName(3, "Recyle");
            this.Image.Images.SetKeyName(4, "Build");
            this.Image.Images.SetKeyName(5, "PublicFolder");
            this.Image.Images.SetKeyName(6, "EvleVo");
            this.Image.Images.SetKeyName(7, "ShareFolder");
            // 
            // Tree
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.Navigate);
            this.Name = "Tree";
            this.Size = new System.Drawing.Size(328, 359);
            this.Load += new System.EventHandler(this.Tree_Load);
            this.ContextMenuFolder.ResumeLayout(false);
            this.conMenuChangeTOCG.ResumeLayout(false);
            this.contextMenuShareFolder.ResumeLayout(false);
            this.ContextMenuRecycle.ResumeLayout(false);
            this.ContextMenuBuild.ResumeLayout(false);
            this.ContextMenuSearch.ResumeLayout(false);
            this.ResumeLayout(false);
        }

    }
}
