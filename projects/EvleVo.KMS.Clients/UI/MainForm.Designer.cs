namespace EvleVo.KMS.Clients.UI
{
    partial class MainForm
    {
        #region Designer Generated Code

        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器 
        /// 修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.PanelMenu = new System.Windows.Forms.Panel();
            this.MainMenu = new System.Windows.Forms.MenuStrip();
            this.MenuFile = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItemFileMenu_ImportFile = new System.Windows.Forms.ToolStripMenuItem();
            this.separator1 = new System.Windows.Forms.ToolStripSeparator();
            this.menuItemExit = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuFolder = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemNewBibliograhy = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.MenuItemCreateFolder = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItemDeleteFolder = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItemRename = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItemFolderState = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
            this.MenuItemImportFile = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItemImportBibliography = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItemExportBibliography = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripSeparator();
            this.MenuItemFolderMove = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItemFolderCopy = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItemUpMove = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItemDownMove = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItemLeftMove = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItemSortSon = new System.Windows.Forms.ToolStripMenuItem();
            this.升序ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.降序ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem4 = new System.Windows.Forms.ToolStripSeparator();
            this.MenuItemShareFolder = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItemDoShareFolder = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItemDontSahreFolder = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem5 = new System.Windows.Forms.ToolStripSeparator();
            this.MenuItemHead = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuBibliography = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItemCreateBibliography = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItemEditBibliography = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItemDeleteCurrentBibliography = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItemDeleteAllBibliography = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem6 = new System.Windows.Forms.ToolStripSeparator();
            this.MenuItemCreateNote = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItemCreateAttachment = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItemCreateFile = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItemCreateURL = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem7 = new System.Windows.Forms.ToolStripSeparator();
            this.MenuItemCopyBIBTEX = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem8 = new System.Windows.Forms.ToolStripSeparator();
            this.MenuItemMark = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItemMark0 = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItemMark1 = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItemMark2 = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItemMark3 = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItemMark4 = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItemMark5 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem9 = new System.Windows.Forms.ToolStripSeparator();
            this.MenuItemSelectAll = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItemReverseSelect = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem15 = new System.Windows.Forms.ToolStripSeparator();
            this.MenuItemShare = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItemDoShareBibliography = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItemNontShareBibliography = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem16 = new System.Windows.Forms.ToolStripSeparator();
            this.MenuItemCopyBibliography = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItemMoveBibliography = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem12 = new System.Windows.Forms.ToolStripSeparator();
            this.MenuItemMemorySearch = new System.Windows.Forms.ToolStripMenuItem();
            this.查看ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.题录更新记录ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.全文ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.后台任务ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuTool = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemOnlineDatabaseManager = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemStyleManager = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemAttachmentManager = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemJournalNameManager = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem18 = new System.Windows.Forms.ToolStripSeparator();
            this.MenuItemSearchReapeter = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItemBatDelAttachment = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem11 = new System.Windows.Forms.ToolStripSeparator();
            this.BackTaskToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem13 = new System.Windows.Forms.ToolStripSeparator();
            this.menuItemOptions = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItemHelp = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolMenuHelp = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemHome = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItemSoftUpdate = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItemSoftRegister = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItemUserRegister = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItemUpdatePass = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItemGuide = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem21 = new System.Windows.Forms.ToolStripSeparator();
            this.MenuItemAbout = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuSearch = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItemLocalSearch = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItemBibliographyUpdate = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem17 = new System.Windows.Forms.ToolStripSeparator();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.ButtonPersonalPage = new System.Windows.Forms.PictureBox();
            this.ButtonAddWord = new System.Windows.Forms.PictureBox();
            this.PanelStatue = new System.Windows.Forms.Panel();
            this.statusBar = new System.Windows.Forms.StatusStrip();
            this.Status = new System.Windows.Forms.ToolStripStatusLabel();
            this.btnSyncStatus = new System.Windows.Forms.ToolStripSplitButton();
            this.menuItemSyncToggle = new System.Windows.Forms.ToolStripMenuItem();
            this.PanelTree = new System.Windows.Forms.Panel();
            this.EvleVoTree = new Controls.Tree();
            this.toolTree = new System.Windows.Forms.ToolStrip();
            this.toolStripLabel2 = new System.Windows.Forms.ToolStripLabel();
            this.PanelViewAndHiddenTree = new System.Windows.Forms.Panel();
            this.ButtonViewAndDisplayTree = new System.Windows.Forms.Button();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.PanelRight = new System.Windows.Forms.Panel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.proofReadList1 = new Controls.ProofReadList();
            this.BibliographyList = new Controls.BibliographiesList();
            this.toolList = new System.Windows.Forms.ToolStrip();
            this.toolStripLabel1 = new System.Windows.Forms.ToolStripLabel();
            this.bibliographyStat = new System.Windows.Forms.ToolStripLabel();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.PanelDetails = new System.Windows.Forms.Panel();
            this.BibliographyDetails = new Controls.BibliographyTable();
            this.ImagesListviewHeight = new System.Windows.Forms.ImageList(this.components);
            this.SplitterLightRight = new System.Windows.Forms.Splitter();
            this.ButtonInsertToWord = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.ComboSearchKeyword = new System.Windows.Forms.ToolStripComboBox();
            this.ButtonSearch = new System.Windows.Forms.ToolStripButton();
            this.ButtonSearchSetting = new System.Windows.Forms.ToolStripButton();
            this.ButtonReapeterSearch = new System.Windows.Forms.ToolStripButton();
            this.toolbar = new System.Windows.Forms.ToolStrip();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.ButtonCreateBibliography = new System.Windows.Forms.ToolStripDropDownButton();
            this.手动添加ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.从数据库导入ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.全文文件导入ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripLabel3 = new System.Windows.Forms.ToolStripLabel();
            this.CurrentDocumentStyle = new System.Windows.Forms.ToolStripTextBox();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.StripBtnHelp = new System.Windows.Forms.ToolStripButton();
            this.notifyIcon = new System.Windows.Forms.NotifyIcon(this.components);
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.显示系统ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.隐藏系统ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.退出系统ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.Helper = new System.Windows.Forms.HelpProvider();
            this.PanelMenu.SuspendLayout();
            this.MainMenu.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ButtonPersonalPage)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ButtonAddWord)).BeginInit();
            this.PanelStatue.SuspendLayout();
            this.statusBar.SuspendLayout();
            this.PanelTree.SuspendLayout();
            this.toolTree.SuspendLayout();
            this.PanelViewAndHiddenTree.SuspendLayout();
            this.PanelRight.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.proofReadList1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.BibliographyList)).BeginInit();
            this.toolList.SuspendLayout();
            this.PanelDetails.SuspendLayout();
            this.toolbar.SuspendLayout();
            this.contextMenuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // PanelMenu
            // 
            this.PanelMenu.Controls.Add(this.MainMenu);
            this.PanelMenu.Dock = System.Windows.Forms.DockStyle.Top;
            this.PanelMenu.Location = new System.Drawing.Point(0, 0);
            this.PanelMenu.Name = "PanelMenu";
            this.PanelMenu.Size = new System.Drawing.Size(854, 30);
            this.PanelMenu.TabIndex = 0;
            // 
            // MainMenu
            // 
            this.MainMenu.Dock = System.Windows.Forms.DockStyle.Fill;
            this.MainMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MenuFile,
            this.MenuFolder,
            this.MenuBibliography,
            this.查看ToolStripMenuItem,
            this.MenuTool,
            this.MenuItemHelp,
            this.MenuSearch});
            this.MainMenu.Location = new System.Drawing.Point(0, 0);
            this.MainMenu.Name = "MainMenu";
            this.MainMenu.Size = new System.Drawing.Size(854, 30);
            this.MainMenu.TabIndex = 0;
            // 
            // MenuFile
            // 
            this.MenuFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MenuItemFileMenu_ImportFile,
            this.separator1,
            this.menuItemExit});
            this.MenuFile.Name = "MenuFile";
            this.MenuFile.Size = new System.Drawing.Size(58, 26);
            this.MenuFile.Text = "文件(&F)";
            this.MenuFile.DropDownOpening += new System.EventHandler(this.MenuFile_DropDownOpening);
            // 
            // MenuItemFileMenu_ImportFile
            // 
            this.MenuItemFileMenu_ImportFile.Name = "MenuItemFileMenu_ImportFile";
            this.MenuItemFileMenu_ImportFile.Size = new System.Drawing.Size(139, 22);
            this.MenuItemFileMenu_ImportFile.Text = "导入文件(&P)";
            this.MenuItemFileMenu_ImportFile.ToolTipText = "把已收集的全文文件导入到EvleVo题录数据库";
            // 
            // separator1
            // 
            this.separator1.Name = "separator1";
            this.separator1.Size = new System.Drawing.Size(136, 6);
            // 
            // menuItemExit
            // 
            this.menuItemExit.Name = "menuItemExit";
            this.menuItemExit.Size = new System.Drawing.Size(139, 22);
            this.menuItemExit.Text = "退出(&X)";
            this.menuItemExit.Click += new System.EventHandler(this.menuItemExit_Click);
            // 
            // MenuFolder
            // 
            this.MenuFolder.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItemNewBibliograhy,
            this.toolStripMenuItem1,
            this.MenuItemCreateFolder,
            this.MenuItemDeleteFolder,
            this.MenuItemRename,
            this.MenuItemFolderState,
            this.toolStripMenuItem2,
            this.MenuItemImportFile,
            this.MenuItemImportBibliography,
            this.MenuItemExportBibliography,
            this.toolStripMenuItem3,
            this.MenuItemFolderMove,
            this.MenuItemFolderCopy,
            this.MenuItemUpMove,
            this.MenuItemDownMove,
            this.MenuItemLeftMove,
            this.MenuItemSortSon,
            this.toolStripMenuItem4,
            this.MenuItemShareFolder,
            this.toolStripMenuItem5,
            this.MenuItemHead});
            this.MenuFolder.Name = "MenuFolder";
            this.MenuFolder.Size = new System.Drawing.Size(74, 26);
            this.MenuFolder.Text = "文件夹(&O)";
            this.MenuFolder.DropDownOpening += new System.EventHandler(this.MenuFolder_DropDownOpening);
            // 
            // menuItemNewBibliograhy
            // 
            this.menuItemNewBibliograhy.Name = "menuItemNewBibliograhy";
            this.menuItemNewBibliograhy.Size = new System.Drawing.Size(210, 22);
            this.menuItemNewBibliograhy.Text = "新建题录(&N)...";
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(207, 6);
            // 
            // MenuItemCreateFolder
            // 
            this.MenuItemCreateFolder.Name = "MenuItemCreateFolder";
            this.MenuItemCreateFolder.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.W | System.Windows.Forms.Keys.Control)));
            this.MenuItemCreateFolder.Size = new System.Drawing.Size(210, 22);
            this.MenuItemCreateFolder.Text = "新建文件夹(&W)";
            // 
            // MenuItemDeleteFolder
            // 
            this.MenuItemDeleteFolder.Name = "MenuItemDeleteFolder";
            this.MenuItemDeleteFolder.Size = new System.Drawing.Size(210, 22);
            this.MenuItemDeleteFolder.Text = "删除文件夹(&D)";
            // 
            // MenuItemRename
            // 
            this.MenuItemRename.Name = "MenuItemRename";
            this.MenuItemRename.ShortcutKeys = System.Windows.Forms.Keys.F2;
            this.MenuItemRename.Size = new System.Drawing.Size(210, 22);
            this.MenuItemRename.Text = "文件夹重命名(&R)";
            // 
            // MenuItemFolderState
            // 
            this.MenuItemFolderState.Name = "MenuItemFolderState";
            this.MenuItemFolderState.Size = new System.Drawing.Size(210, 22);
            this.MenuItemFolderState.Text = "文件夹信息统计(&S)";
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Size = new System.Drawing.Size(207, 6);
            // 
            // MenuItemImportFile
            // 
            this.MenuItemImportFile.Name = "MenuItemImportFile";
            this.MenuItemImportFile.Size = new System.Drawing.Size(210, 22);
            this.MenuItemImportFile.Text = "导入文件(&P)";
            this.MenuItemImportFile.ToolTipText = "把已收集的全文文件导入到EvleVo题录数据库";
            // 
            // MenuItemImportBibliography
            // 
            this.MenuItemImportBibliography.Name = "MenuItemImportBibliography";
            this.MenuItemImportBibliography.Size = new System.Drawing.Size(210, 22);
            this.MenuItemImportBibliography.Text = "导入题录(&I)";
            this.MenuItemImportBibliography.ToolTipText = "把其它文献管理软件中的题录、粘贴板中的题录导入到NoteFIrsr题录数据库";
            // 
            // MenuItemExportBibliography
            // 
            this.MenuItemExportBibliography.Name = "MenuItemExportBibliography";
            this.MenuItemExportBibliography.Size = new System.Drawing.Size(210, 22);
            this.MenuItemExportBibliography.Text = "导出题录(&E)";
            // 
            // toolStripMenuItem3
            // 
            this.toolStripMenuItem3.Name = "toolStripMenuItem3";
            this.toolStripMenuItem3.Size = new System.Drawing.Size(207, 6);
            // 
            // MenuItemFolderMove
            // 
            this.MenuItemFolderMove.Name = "MenuItemFolderMove";
            this.MenuItemFolderMove.Size = new System.Drawing.Size(210, 22);
            this.MenuItemFolderMove.Text = "文件夹移动(&M)";
            // 
            // MenuItemFolderCopy
            // 
            this.MenuItemFolderCopy.Name = "MenuItemFolderCopy";
            this.MenuItemFolderCopy.Size = new System.Drawing.Size(210, 22);
            this.MenuItemFolderCopy.Text = "文件夹复制(&C)";
            // 
            // MenuItemUpMove
            // 
            this.MenuItemUpMove.Name = "MenuItemUpMove";
            this.MenuItemUpMove.ShortcutKeys = ((System.Windows.Forms.Keys)((((System.Windows.Forms.Keys.RButton | System.Windows.Forms.Keys.MButton)
                        | System.Windows.Forms.Keys.Space)
                        | System.Windows.Forms.Keys.Control)));
            this.MenuItemUpMove.Size = new System.Drawing.Size(210, 22);
            this.MenuItemUpMove.Text = "向上移动(&U)";
            // 
            // MenuItemDownMove
            // 
            this.MenuItemDownMove.Name = "MenuItemDownMove";
            this.MenuItemDownMove.ShortcutKeys = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.Back | System.Windows.Forms.Keys.Space)
                        | System.Windows.Forms.Keys.Control)));
            this.MenuItemDownMove.Size = new System.Drawing.Size(210, 22);
            this.MenuItemDownMove.Text = "向下移动(&B)";
            // 
            // MenuItemLeftMove
            // 
            this.MenuItemLeftMove.Name = "MenuItemLeftMove";
            this.MenuItemLeftMove.ShortcutKeys = ((System.Windows.Forms.Keys)((((System.Windows.Forms.Keys.LButton | System.Windows.Forms.Keys.MButton)
                        | System.Windows.Forms.Keys.Space)
                        | System.Windows.Forms.Keys.Control)));
            this.MenuItemLeftMove.Size = new System.Drawing.Size(210, 22);
            this.MenuItemLeftMove.Text = "向左移动(&L)";
            // 
            // MenuItemSortSon
            // 
            this.MenuItemSortSon.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.升序ToolStripMenuItem,
            this.降序ToolStripMenuItem});
            this.MenuItemSortSon.Name = "MenuItemSortSon";
            this.MenuItemSortSon.Size = new System.Drawing.Size(210, 22);
            this.MenuItemSortSon.Text = "子文件夹排序(&O)";
            // 
            // 升序ToolStripMenuItem
            // 
            this.升序ToolStripMenuItem.Name = "升序ToolStripMenuItem";
            this.升序ToolStripMenuItem.Size = new System.Drawing.Size(100, 22);
            this.升序ToolStripMenuItem.Text = "升序";
            // 
            // 降序ToolStripMenuItem
            // 
            this.降序ToolStripMenuItem.Name = "降序ToolStripMenuItem";
            this.降序ToolStripMenuItem.Size = new System.Drawing.Size(100, 22);
            this.降序ToolStripMenuItem.Text = "降序";
            // 
            // toolStripMenuItem4
            // 
            this.toolStripMenuItem4.Name = "toolStripMenuItem4";
            this.toolStripMenuItem4.Size = new System.Drawing.Size(207, 6);
            this.toolStripMenuItem4.Visible = false;
            // 
            // MenuItemShareFolder
            // 
            this.MenuItemShareFolder.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MenuItemDoShareFolder,
            this.MenuItemDontSahreFolder});
            this.MenuItemShareFolder.Name = "MenuItemShareFolder";
            this.MenuItemShareFolder.Size = new System.Drawing.Size(210, 22);
            this.MenuItemShareFolder.Text = "共享属性(&H)";
            this.MenuItemShareFolder.Visible = false;
            // 
            // MenuItemDoShareFolder
            // 
            this.MenuItemDoShareFolder.Name = "MenuItemDoShareFolder";
            this.MenuItemDoShareFolder.Size = new System.Drawing.Size(141, 22);
            this.MenuItemDoShareFolder.Text = "文件共享(&S)";
            // 
            // MenuItemDontSahreFolder
            // 
            this.MenuItemDontSahreFolder.Name = "MenuItemDontSahreFolder";
            this.MenuItemDontSahreFolder.Size = new System.Drawing.Size(141, 22);
            this.MenuItemDontSahreFolder.Text = "取消共享(&D)";
            // 
            // toolStripMenuItem5
            // 
            this.toolStripMenuItem5.Name = "toolStripMenuItem5";
            this.toolStripMenuItem5.Size = new System.Drawing.Size(207, 6);
            // 
            // MenuItemHead
            // 
            this.MenuItemHead.Name = "MenuItemHead";
            this.MenuItemHead.Size = new System.Drawing.Size(210, 22);
            this.MenuItemHead.Text = "列表头管理器(&B)";
            // 
            // MenuBibliography
            // 
            this.MenuBibliography.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MenuItemCreateBibliography,
            this.MenuItemEditBibliography,
            this.MenuItemDeleteCurrentBibliography,
            this.MenuItemDeleteAllBibliography,
            this.toolStripMenuItem6,
            this.MenuItemCreateNote,
            this.MenuItemCreateAttachment,
            this.toolStripMenuItem7,
            this.MenuItemCopyBIBTEX,
            this.toolStripMenuItem8,
            this.MenuItemMark,
            this.toolStripMenuItem9,
            this.MenuItemSelectAll,
            this.MenuItemReverseSelect,
            this.toolStripMenuItem15,
            this.MenuItemShare,
            this.toolStripMenuItem16,
            this.MenuItemCopyBibliography,
            this.MenuItemMoveBibliography,
            this.toolStripMenuItem12,
            this.MenuItemMemorySearch});
            this.MenuBibliography.Name = "MenuBibliography";
            this.MenuBibliography.Size = new System.Drawing.Size(62, 26);
            this.MenuBibliography.Text = "题录(&N)";
            this.MenuBibliography.DropDownOpening += new System.EventHandler(this.MenuBibliography_DropDownOpening);
            // 
            // MenuItemCreateBibliography
            // 
            this.MenuItemCreateBibliography.Name = "MenuItemCreateBibliography";
            this.MenuItemCreateBibliography.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.N | System.Windows.Forms.Keys.Control)));
            this.MenuItemCreateBibliography.Size = new System.Drawing.Size(192, 22);
            this.MenuItemCreateBibliography.Text = "新建题录(&N)";
            // 
            // MenuItemEditBibliography
            // 
            this.MenuItemEditBibliography.Name = "MenuItemEditBibliography";
            this.MenuItemEditBibliography.Size = new System.Drawing.Size(192, 22);
            this.MenuItemEditBibliography.Text = "编辑题录(&E)";
            // 
            // MenuItemDeleteCurrentBibliography
            // 
            this.MenuItemDeleteCurrentBibliography.Name = "MenuItemDeleteCurrentBibliography";
            this.MenuItemDeleteCurrentBibliography.Size = new System.Drawing.Size(192, 22);
            this.MenuItemDeleteCurrentBibliography.Text = "从当前文件夹删除(&D)";
            // 
            // MenuItemDeleteAllBibliography
            // 
            this.MenuItemDeleteAllBibliography.Name = "MenuItemDeleteAllBibliography";
            this.MenuItemDeleteAllBibliography.Size = new System.Drawing.Size(192, 22);
            this.MenuItemDeleteAllBibliography.Text = "从所有文件夹删除(&L)";
            // 
            // toolStripMenuItem6
            // 
            this.toolStripMenuItem6.Name = "toolStripMenuItem6";
            this.toolStripMenuItem6.Size = new System.Drawing.Size(189, 6);
            // 
            // MenuItemCreateNote
            // 
            this.MenuItemCreateNote.Name = "MenuItemCreateNote";
            this.MenuItemCreateNote.Size = new System.Drawing.Size(192, 22);
            this.MenuItemCreateNote.Text = "添加笔记(&R)";
            // 
            // MenuItemCreateAttachment
            // 
            this.MenuItemCreateAttachment.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MenuItemCreateFile,
            this.MenuItemCreateURL});
            this.MenuItemCreateAttachment.Name = "MenuItemCreateAttachment";
            this.MenuItemCreateAttachment.Size = new System.Drawing.Size(192, 22);
            this.MenuItemCreateAttachment.Text = "添加附件(&F)";
            // 
            // MenuItemCreateFile
            // 
            this.MenuItemCreateFile.Name = "MenuItemCreateFile";
            this.MenuItemCreateFile.Size = new System.Drawing.Size(124, 22);
            this.MenuItemCreateFile.Text = "文件";
            // 
            // MenuItemCreateURL
            // 
            this.MenuItemCreateURL.Name = "MenuItemCreateURL";
            this.MenuItemCreateURL.Size = new System.Drawing.Size(124, 22);
            this.MenuItemCreateURL.Text = "网络链接";
            // 
            // toolStripMenuItem7
            // 
            this.toolStripMenuItem7.Name = "toolStripMenuItem7";
            this.toolStripMenuItem7.Size = new System.Drawing.Size(189, 6);
            // 
            // MenuItemCopyBIBTEX
            // 
            this.MenuItemCopyBIBTEX.Name = "MenuItemCopyBIBTEX";
            this.MenuItemCopyBIBTEX.Size = new System.Drawing.Size(192, 22);
            this.MenuItemCopyBIBTEX.Text = "复制为BibTex格式(&X)";
            // 
            // toolStripMenuItem8
            // 
            this.toolStripMenuItem8.Name = "toolStripMenuItem8";
            this.toolStripMenuItem8.Size = new System.Drawing.Size(189, 6);
            // 
            // MenuItemMark
            // 
            this.MenuItemMark.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MenuItemMark0,
            this.MenuItemMark1,
            this.MenuItemMark2,
            this.MenuItemMark3,
            this.MenuItemMark4,
            this.MenuItemMark5});
            this.MenuItemMark.Name = "MenuItemMark";
            this.MenuItemMark.Size = new System.Drawing.Size(192, 22);
            this.MenuItemMark.Text = "价值等级(&T)";
            // 
            // MenuItemMark0
            // 
            this.MenuItemMark0.Name = "MenuItemMark0";
            this.MenuItemMark0.Size = new System.Drawing.Size(132, 22);
            this.MenuItemMark0.Text = "取消";
            this.MenuItemMark0.ToolTipText = "取消标记的价值等级";
            // 
            // MenuItemMark1
            // 
            this.MenuItemMark1.ForeColor = System.Drawing.Color.Gray;
            this.MenuItemMark1.Name = "MenuItemMark1";
            this.MenuItemMark1.ShortcutKeys = ((System.Windows.Forms.Keys)((((System.Windows.Forms.Keys.LButton | System.Windows.Forms.Keys.ShiftKey)
                        | System.Windows.Forms.Keys.Space)
                        | System.Windows.Forms.Keys.Control)));
            this.MenuItemMark1.Size = new System.Drawing.Size(132, 22);
            this.MenuItemMark1.Text = "①";
            this.MenuItemMark1.ToolTipText = "一星";
            // 
            // MenuItemMark2
            // 
            this.MenuItemMark2.ForeColor = System.Drawing.Color.Black;
            this.MenuItemMark2.Name = "MenuItemMark2";
            this.MenuItemMark2.ShortcutKeys = ((System.Windows.Forms.Keys)((((System.Windows.Forms.Keys.RButton | System.Windows.Forms.Keys.ShiftKey)
                        | System.Windows.Forms.Keys.Space)
                        | System.Windows.Forms.Keys.Control)));
            this.MenuItemMark2.Size = new System.Drawing.Size(132, 22);
            this.MenuItemMark2.Text = "②";
            this.MenuItemMark2.ToolTipText = "二星";
            // 
            // MenuItemMark3
            // 
            this.MenuItemMark3.ForeColor = System.Drawing.Color.DarkSeaGreen;
            this.MenuItemMark3.Name = "MenuItemMark3";
            this.MenuItemMark3.ShortcutKeys = ((System.Windows.Forms.Keys)((((((System.Windows.Forms.Keys.LButton | System.Windows.Forms.Keys.RButton)
                        | System.Windows.Forms.Keys.ShiftKey)
                        | System.Windows.Forms.Keys.Space)
                        | System.Windows.Forms.Keys.Control))));
            this.MenuItemMark3.Size = new System.Drawing.Size(132, 22);
            this.MenuItemMark3.Text = "③";
            this.MenuItemMark3.ToolTipText = "三星";
            // 
            // MenuItemMark4
            // 
            this.MenuItemMark4.ForeColor = System.Drawing.Color.Orange;
            this.MenuItemMark4.Name = "MenuItemMark4";
            this.MenuItemMark4.ShortcutKeys = ((System.Windows.Forms.Keys)((((System.Windows.Forms.Keys.MButton | System.Windows.Forms.Keys.ShiftKey)
                        | System.Windows.Forms.Keys.Space)
                        | System.Windows.Forms.Keys.Control)));
            this.MenuItemMark4.Size = new System.Drawing.Size(132, 22);
            this.MenuItemMark4.Text = "④";
            this.MenuItemMark4.ToolTipText = "四星";
            // 
            // MenuItemMark5
            // 
            this.MenuItemMark5.ForeColor = System.Drawing.Color.Coral;
            this.MenuItemMark5.Name = "MenuItemMark5";
            this.MenuItemMark5.ShortcutKeys = ((System.Windows.Forms.Keys)((((((System.Windows.Forms.Keys.LButton | System.Windows.Forms.Keys.MButton)
                        | System.Windows.Forms.Keys.ShiftKey)
                        | System.Windows.Forms.Keys.Space)
                        | System.Windows.Forms.Keys.Control))));
            this.MenuItemMark5.Size = new System.Drawing.Size(132, 22);
            this.MenuItemMark5.Text = "⑤";
            this.MenuItemMark5.ToolTipText = "五星";
            // 
            // toolStripMenuItem9
            // 
            this.toolStripMenuItem9.Name = "toolStripMenuItem9";
            this.toolStripMenuItem9.Size = new System.Drawing.Size(189, 6);
            // 
            // MenuItemSelectAll
            // 
            this.MenuItemSelectAll.Name = "MenuItemSelectAll";
            this.MenuItemSelectAll.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.A | System.Windows.Forms.Keys.Control)));
            this.MenuItemSelectAll.Size = new System.Drawing.Size(192, 22);
            this.MenuItemSelectAll.Text = "全部选择(&A)";
            // 
            // MenuItemReverseSelect
            // 
            this.MenuItemReverseSelect.Name = "MenuItemReverseSelect";
            this.MenuItemReverseSelect.Size = new System.Drawing.Size(192, 22);
            this.MenuItemReverseSelect.Text = "反向选择(&I)";
            // 
            // toolStripMenuItem15
            // 
            this.toolStripMenuItem15.Name = "toolStripMenuItem15";
            this.toolStripMenuItem15.Size = new System.Drawing.Size(189, 6);
            this.toolStripMenuItem15.Visible = false;
            // 
            // MenuItemShare
            // 
            this.MenuItemShare.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MenuItemDoShareBibliography,
            this.MenuItemNontShareBibliography});
            this.MenuItemShare.Name = "MenuItemShare";
            this.MenuItemShare.Size = new System.Drawing.Size(192, 22);
            this.MenuItemShare.Text = "共享属性(&S)";
            this.MenuItemShare.Visible = false;
            // 
            // MenuItemDoShareBibliography
            // 
            this.MenuItemDoShareBibliography.Name = "MenuItemDoShareBibliography";
            this.MenuItemDoShareBibliography.Size = new System.Drawing.Size(124, 22);
            this.MenuItemDoShareBibliography.Text = "题录共享";
            // 
            // MenuItemNontShareBibliography
            // 
            this.MenuItemNontShareBibliography.Name = "MenuItemNontShareBibliography";
            this.MenuItemNontShareBibliography.Size = new System.Drawing.Size(124, 22);
            this.MenuItemNontShareBibliography.Text = "取消共享";
            // 
            // toolStripMenuItem16
            // 
            this.toolStripMenuItem16.Name = "toolStripMenuItem16";
            this.toolStripMenuItem16.Size = new System.Drawing.Size(189, 6);
            // 
            // MenuItemCopyBibliography
            // 
            this.MenuItemCopyBibliography.Name = "MenuItemCopyBibliography";
            this.MenuItemCopyBibliography.Size = new System.Drawing.Size(192, 22);
            this.MenuItemCopyBibliography.Text = "复制到其他文件夹(&C)";
            // 
            // MenuItemMoveBibliography
            // 
            this.MenuItemMoveBibliography.Name = "MenuItemMoveBibliography";
            this.MenuItemMoveBibliography.Size = new System.Drawing.Size(192, 22);
            this.MenuItemMoveBibliography.Text = "移动到其他文件夹(&M)";
            // 
            // toolStripMenuItem12
            // 
            this.toolStripMenuItem12.Name = "toolStripMenuItem12";
            this.toolStripMenuItem12.Size = new System.Drawing.Size(189, 6);
            // 
            // MenuItemMemorySearch
            // 
            this.MenuItemMemorySearch.Name = "MenuItemMemorySearch";
            this.MenuItemMemorySearch.Size = new System.Drawing.Size(192, 22);
            this.MenuItemMemorySearch.Text = "最近3次检索(&T)";
            // 
            // 查看ToolStripMenuItem
            // 
            this.查看ToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.题录更新记录ToolStripMenuItem,
            this.全文ToolStripMenuItem,
            this.后台任务ToolStripMenuItem});
            this.查看ToolStripMenuItem.Name = "查看ToolStripMenuItem";
            this.查看ToolStripMenuItem.Size = new System.Drawing.Size(60, 26);
            this.查看ToolStripMenuItem.Text = "查看(&K)";
            // 
            // 题录更新记录ToolStripMenuItem
            // 
            this.题录更新记录ToolStripMenuItem.Name = "题录更新记录ToolStripMenuItem";
            this.题录更新记录ToolStripMenuItem.Size = new System.Drawing.Size(148, 22);
            this.题录更新记录ToolStripMenuItem.Text = "题录更新记录";
            this.题录更新记录ToolStripMenuItem.Click += new System.EventHandler(this.题录更新记录ToolStripMenuItem_Click);
            // 
            // 全文ToolStripMenuItem
            // 
            this.全文ToolStripMenuItem.Name = "全文ToolStripMenuItem";
            this.全文ToolStripMenuItem.Size = new System.Drawing.Size(148, 22);
            this.全文ToolStripMenuItem.Text = "全文下载记录";
            this.全文ToolStripMenuItem.Click += new System.EventHandler(this.全文ToolStripMenuItem_Click);
            // 
            // 后台任务ToolStripMenuItem
            // 
            this.后台任务ToolStripMenuItem.Name = "后台任务ToolStripMenuItem";
            this.后台任务ToolStripMenuItem.Size = new System.Drawing.Size(148, 22);
            this.后台任务ToolStripMenuItem.Text = "后台任务";
            this.后台任务ToolStripMenuItem.Click += new System.EventHandler(this.BackTaskToolStripMenuItem_Click);
            // 
            // MenuTool
            // 
            this.MenuTool.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItemOnlineDatabaseManager,
            this.menuItemStyleManager,
            this.menuItemAttachmentManager,
            this.menuItemJournalNameManager,
            this.toolStripMenuItem18,
            this.MenuItemSearchReapeter,
            this.MenuItemBatDelAttachment,
            this.toolStripMenuItem11,
            this.BackTaskToolStripMenuItem,
            this.toolStripMenuItem13,
            this.menuItemOptions});
            this.MenuTool.Name = "MenuTool";
            this.MenuTool.Size = new System.Drawing.Size(59, 26);
            this.MenuTool.Text = "工具(&T)";
            // 
            // menuItemOnlineDatabaseManager
            // 
            this.menuItemOnlineDatabaseManager.Name = "menuItemOnlineDatabaseManager";
            this.menuItemOnlineDatabaseManager.Size = new System.Drawing.Size(199, 22);
            this.menuItemOnlineDatabaseManager.Text = "在线数据库(&O)";
            this.menuItemOnlineDatabaseManager.Click += new System.EventHandler(this.menuItemOnlineDatabaseManager_Click);
            // 
            // menuItemStyleManager
            // 
            this.menuItemStyleManager.Name = "menuItemStyleManager";
            this.menuItemStyleManager.Size = new System.Drawing.Size(199, 22);
            this.menuItemStyleManager.Text = "参考文献样式管理器(&S)";
            this.menuItemStyleManager.Click += new System.EventHandler(this.menuItemStyleManager_Click);
            // 
            // menuItemAttachmentManager
            // 
            this.menuItemAttachmentManager.Name = "menuItemAttachmentManager";
            this.menuItemAttachmentManager.Size = new System.Drawing.Size(199, 22);
            this.menuItemAttachmentManager.Text = "附件管理器(&T)";
            this.menuItemAttachmentManager.Click += new System.EventHandler(this.menuItemAttachmentManager_Click);
            // 
            // menuItemJournalNameManager
            // 
            this.menuItemJournalNameManager.Name = "menuItemJournalNameManager";
            this.menuItemJournalNameManager.Size = new System.Drawing.Size(199, 22);
            this.menuItemJournalNameManager.Text = "媒体国家城市字典(&J)";
            this.menuItemJournalNameManager.Click += new System.EventHandler(this.menuItemJournalNameManager_Click);
            // 
            // toolStripMenuItem18
            // 
            this.toolStripMenuItem18.Name = "toolStripMenuItem18";
            this.toolStripMenuItem18.Size = new System.Drawing.Size(196, 6);
            // 
            // MenuItemSearchReapeter
            // 
            this.MenuItemSearchReapeter.Name = "MenuItemSearchReapeter";
            this.MenuItemSearchReapeter.Size = new System.Drawing.Size(199, 22);
            this.MenuItemSearchReapeter.Text = "查找重复题录(&D)";
            this.MenuItemSearchReapeter.Click += new System.EventHandler(this.MenuItemSearchReapeter_Click);
            // 
            // MenuItemBatDelAttachment
            // 
            this.MenuItemBatDelAttachment.Name = "MenuItemBatDelAttachment";
            this.MenuItemBatDelAttachment.Size = new System.Drawing.Size(199, 22);
            this.MenuItemBatDelAttachment.Text = "失效链接删除(&R)";
            this.MenuItemBatDelAttachment.Click += new System.EventHandler(this.MenuItemBatDelAttachment_Click);
            // 
            // toolStripMenuItem11
            // 
            this.toolStripMenuItem11.Name = "toolStripMenuItem11";
            this.toolStripMenuItem11.Size = new System.Drawing.Size(196, 6);
            // 
            // BackTaskToolStripMenuItem
            // 
            this.BackTaskToolStripMenuItem.Name = "BackTaskToolStripMenuItem";
            this.BackTaskToolStripMenuItem.Size = new System.Drawing.Size(199, 22);
            this.BackTaskToolStripMenuItem.Text = "后台任务查看(&B)";
            this.BackTaskToolStripMenuItem.Visible = false;
            this.BackTaskToolStripMenuItem.Click += new System.EventHandler(this.BackTaskToolStripMenuItem_Click);
            // 
            // toolStripMenuItem13
            // 
            this.toolStripMenuItem13.Name = "toolStripMenuItem13";
            this.toolStripMenuItem13.Size = new System.Drawing.Size(196, 6);
            this.toolStripMenuItem13.Visible = false;
            // 
            // menuItemOptions
            // 
            this.menuItemOptions.Name = "menuItemOptions";
            this.menuItemOptions.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.O | System.Windows.Forms.Keys.Control)));
            this.menuItemOptions.Size = new System.Drawing.Size(199, 22);
            this.menuItemOptions.Text = "选项";
            this.menuItemOptions.Click += new System.EventHandler(this.menuItemOptions_Click);
            // 
            // MenuItemHelp
            // 
            this.MenuItemHelp.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ToolMenuHelp,
            this.menuItemHome,
            this.MenuItemSoftUpdate,
            this.MenuItemSoftRegister,
            this.MenuItemUserRegister,
            this.MenuItemUpdatePass,
            this.MenuItemGuide,
            this.toolStripMenuItem21,
            this.MenuItemAbout});
            this.MenuItemHelp.Name = "MenuItemHelp";
            this.MenuItemHelp.Size = new System.Drawing.Size(61, 26);
            this.MenuItemHelp.Text = "帮助(&H)";
            // 
            // ToolMenuHelp
            // 
            this.ToolMenuHelp.Name = "ToolMenuHelp";
            this.ToolMenuHelp.Size = new System.Drawing.Size(141, 22);
            this.ToolMenuHelp.Text = "在线帮助(&H)";
            this.ToolMenuHelp.Click += new System.EventHandler(this.StripBtnHelp_Click);
            // 
            // menuItemHome
            // 
            this.menuItemHome.Name = "menuItemHome";
            this.menuItemHome.Size = new System.Drawing.Size(141, 22);
            this.menuItemHome.Text = "产品首页(&F)";
            this.menuItemHome.Click += new System.EventHandler(this.menuItemHome_Click);
            // 
            // MenuItemSoftUpdate
            // 
            this.MenuItemSoftUpdate.Name = "MenuItemSoftUpdate";
            this.MenuItemSoftUpdate.Size = new System.Drawing.Size(141, 22);
            this.MenuItemSoftUpdate.Text = "系统更新(&U)";
            this.MenuItemSoftUpdate.Visible = false;
            this.MenuItemSoftUpdate.Click += new System.EventHandler(this.MenuItemSoftUpdate_Click);
            // 
            // MenuItemSoftRegister
            // 
            this.MenuItemSoftRegister.Name = "MenuItemSoftRegister";
            this.MenuItemSoftRegister.Size = new System.Drawing.Size(141, 22);
            this.MenuItemSoftRegister.Text = "软件注册(&S)";
            this.MenuItemSoftRegister.Click += new System.EventHandler(this.MenuItemSoftRegister_Click);
            // 
            // MenuItemUserRegister
            // 
            this.MenuItemUserRegister.Name = "MenuItemUserRegister";
            this.MenuItemUserRegister.Size = new System.Drawing.Size(141, 22);
            this.MenuItemUserRegister.Text = "用户注册(&R)";
            this.MenuItemUserRegister.Click += new System.EventHandler(this.MenuItemUserRegister_Click);
            // 
            // MenuItemUpdatePass
            // 
            this.MenuItemUpdatePass.Name = "MenuItemUpdatePass";
            this.MenuItemUpdatePass.Size = new System.Drawing.Size(141, 22);
            this.MenuItemUpdatePass.Text = "修改密码(&P)";
            this.MenuItemUpdatePass.Click += new System.EventHandler(this.MenuItemUpdatePass_Click);
            // 
            // MenuItemGuide
            // 
            this.MenuItemGuide.Name = "MenuItemGuide";
            this.MenuItemGuide.Size = new System.Drawing.Size(141, 22);
            this.MenuItemGuide.Text = "使用向导(&G)";
            this.MenuItemGuide.Click += new System.EventHandler(this.MenuItemGuide_Click);
            // 
            // toolStripMenuItem21
            // 
            this.toolStripMenuItem21.Name = "toolStripMenuItem21";
            this.toolStripMenuItem21.Size = new System.Drawing.Size(138, 6);
            // 
            // MenuItemAbout
            // 
            this.MenuItemAbout.Name = "MenuItemAbout";
            this.MenuItemAbout.Size = new System.Drawing.Size(141, 22);
            this.MenuItemAbout.Text = "关于(&A)...";
            this.MenuItemAbout.Click += new System.EventHandler(this.MenuItemAbout_Click);
            // 
            // MenuSearch
            // 
            this.MenuSearch.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MenuItemLocalSearch,
            this.MenuItemBibliographyUpdate,
            this.toolStripMenuItem17});
            this.MenuSearch.Name = "MenuSearch";
            this.MenuSearch.Size = new System.Drawing.Size(59, 26);
            this.MenuSearch.Text = "检索(&S)";
            this.MenuSearch.Visible = false;
            this.MenuSearch.DropDownOpening += new System.EventHandler(this.MenuSearch_DropDownOpening);
            // 
            // MenuItemLocalSearch
            // 
            this.MenuItemLocalSearch.Name = "MenuItemLocalSearch";
            this.MenuItemLocalSearch.Size = new System.Drawing.Size(174, 22);
            this.MenuItemLocalSearch.Text = "本地数据库检索(&L)";
            // 
            // MenuItemBibliographyUpdate
            // 
            this.MenuItemBibliographyUpdate.Name = "MenuItemBibliographyUpdate";
            this.MenuItemBibliographyUpdate.Size = new System.Drawing.Size(174, 22);
            this.MenuItemBibliographyUpdate.Text = "题录更新(&U)";
            // 
            // toolStripMenuItem17
            // 
            this.toolStripMenuItem17.Name = "toolStripMenuItem17";
            this.toolStripMenuItem17.Size = new System.Drawing.Size(171, 6);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.BackColor = System.Drawing.Color.Transparent;
            this.label4.Location = new System.Drawing.Point(75, 42);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(53, 12);
            this.label4.TabIndex = 6;
            this.label4.Text = "用户中心";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.BackColor = System.Drawing.Color.Transparent;
            this.label3.Location = new System.Drawing.Point(4, 42);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(65, 12);
            this.label3.TabIndex = 5;
            this.label3.Text = "插入到Word";
            // 
            // ButtonPersonalPage
            // 
            this.ButtonPersonalPage.BackColor = System.Drawing.Color.Transparent;
            this.ButtonPersonalPage.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ButtonPersonalPage.Location = new System.Drawing.Point(88, 6);
            this.ButtonPersonalPage.Name = "ButtonPersonalPage";
            this.ButtonPersonalPage.Size = new System.Drawing.Size(30, 30);
            this.ButtonPersonalPage.TabIndex = 4;
            this.ButtonPersonalPage.TabStop = false;
            this.ButtonPersonalPage.Click += new System.EventHandler(this.ButtonPersonalPage_Click);
            this.ButtonPersonalPage.MouseEnter += new System.EventHandler(this.ButtonPersonalPage_MouseEnter);
            this.ButtonPersonalPage.MouseLeave += new System.EventHandler(this.ButtonPersonalPage_MouseLeave);
            // 
            // ButtonAddWord
            // 
            this.ButtonAddWord.BackColor = System.Drawing.Color.Transparent;
            this.ButtonAddWord.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ButtonAddWord.Location = new System.Drawing.Point(22, 6);
            this.ButtonAddWord.Name = "ButtonAddWord";
            this.ButtonAddWord.Size = new System.Drawing.Size(30, 30);
            this.ButtonAddWord.TabIndex = 4;
            this.ButtonAddWord.TabStop = false;
            this.ButtonAddWord.MouseEnter += new System.EventHandler(this.ButtonPersonalPage_MouseEnter);
            this.ButtonAddWord.MouseLeave += new System.EventHandler(this.ButtonPersonalPage_MouseLeave);
            // 
            // PanelStatue
            // 
            this.PanelStatue.Controls.Add(this.statusBar);
            this.PanelStatue.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.PanelStatue.Location = new System.Drawing.Point(0, 570);
            this.PanelStatue.Name = "PanelStatue";
            this.PanelStatue.Size = new System.Drawing.Size(854, 22);
            this.PanelStatue.TabIndex = 3;
            // 
            // statusBar
            // 
            this.statusBar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Status,
            this.btnSyncStatus});
            this.statusBar.Location = new System.Drawing.Point(0, 0);
            this.statusBar.Name = "statusBar";
            this.statusBar.Size = new System.Drawing.Size(854, 22);
            this.statusBar.TabIndex = 1;
            // 
            // Status
            // 
            this.Status.Name = "Status";
            this.Status.Size = new System.Drawing.Size(807, 17);
            this.Status.Spring = true;
            this.Status.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // btnSyncStatus
            // 
            this.btnSyncStatus.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnSyncStatus.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItemSyncToggle});
            this.btnSyncStatus.Image = ((System.Drawing.Image)(resources.GetObject("btnSyncStatus.Image")));
            this.btnSyncStatus.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnSyncStatus.Name = "btnSyncStatus";
            this.btnSyncStatus.Size = new System.Drawing.Size(32, 20);
            this.btnSyncStatus.Text = "toolStripSplitButton1";
            // 
            // menuItemSyncToggle
            // 
            this.menuItemSyncToggle.Name = "menuItemSyncToggle";
            this.menuItemSyncToggle.Size = new System.Drawing.Size(168, 22);
            this.menuItemSyncToggle.Text = "暂停/恢复同步(&T)";
            this.menuItemSyncToggle.Click += new System.EventHandler(this.menuItemSyncToggle_Click);
            // 
            // PanelTree
            // 
            this.PanelTree.Controls.Add(this.EvleVoTree);
            this.PanelTree.Controls.Add(this.toolTree);
            this.PanelTree.Controls.Add(this.PanelViewAndHiddenTree);
            this.PanelTree.Dock = System.Windows.Forms.DockStyle.Left;
            this.PanelTree.Location = new System.Drawing.Point(0, 55);
            this.PanelTree.Name = "PanelTree";
            this.PanelTree.Size = new System.Drawing.Size(200, 515);
            this.PanelTree.TabIndex = 10;
            // 
            // EvleVoTree
            // 
            this.EvleVoTree.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.EvleVoTree.Dock = System.Windows.Forms.DockStyle.Fill;
            this.EvleVoTree.Location = new System.Drawing.Point(0, 25);
            this.EvleVoTree.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.EvleVoTree.Name = "EvleVoTree";
            this.EvleVoTree.Size = new System.Drawing.Size(192, 490);
            this.EvleVoTree.TabIndex = 10;
            // 
            // toolTree
            // 
            this.toolTree.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripLabel2});
            this.toolTree.Location = new System.Drawing.Point(0, 0);
            this.toolTree.Name = "toolTree";
            this.toolTree.Size = new System.Drawing.Size(192, 25);
            this.toolTree.TabIndex = 8;
            // 
            // toolStripLabel2
            // 
            this.toolStripLabel2.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.toolStripLabel2.Name = "toolStripLabel2";
            this.toolStripLabel2.Size = new System.Drawing.Size(46, 22);
            this.toolStripLabel2.Text = "文件夹";
            // 
            // PanelViewAndHiddenTree
            // 
            this.PanelViewAndHiddenTree.BackColor = System.Drawing.SystemColors.ActiveBorder;
            this.PanelViewAndHiddenTree.Controls.Add(this.ButtonViewAndDisplayTree);
            this.PanelViewAndHiddenTree.Controls.Add(this.toolStrip1);
            this.PanelViewAndHiddenTree.Dock = System.Windows.Forms.DockStyle.Right;
            this.PanelViewAndHiddenTree.Location = new System.Drawing.Point(192, 0);
            this.PanelViewAndHiddenTree.Name = "PanelViewAndHiddenTree";
            this.PanelViewAndHiddenTree.Size = new System.Drawing.Size(8, 515);
            this.PanelViewAndHiddenTree.TabIndex = 4;
            // 
            // ButtonViewAndDisplayTree
            // 
            this.ButtonViewAndDisplayTree.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.ButtonViewAndDisplayTree.BackColor = System.Drawing.SystemColors.Control;
            this.ButtonViewAndDisplayTree.Cursor = System.Windows.Forms.Cursors.Hand;
            this.ButtonViewAndDisplayTree.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.ButtonViewAndDisplayTree.Location = new System.Drawing.Point(0, 195);
            this.ButtonViewAndDisplayTree.Name = "ButtonViewAndDisplayTree";
            this.ButtonViewAndDisplayTree.Size = new System.Drawing.Size(8, 124);
            this.ButtonViewAndDisplayTree.TabIndex = 2;
            this.ButtonViewAndDisplayTree.UseVisualStyleBackColor = true;
            this.ButtonViewAndDisplayTree.Click += new System.EventHandler(this.ButtonViewAndDisplayTree_Click);
            // 
            // toolStrip1
            // 
            this.toolStrip1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(8, 515);
            this.toolStrip1.TabIndex = 1;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // PanelRight
            // 
            this.PanelRight.BackColor = System.Drawing.SystemColors.Control;
            this.PanelRight.Controls.Add(this.panel1);
            this.PanelRight.Controls.Add(this.splitter1);
            this.PanelRight.Controls.Add(this.PanelDetails);
            this.PanelRight.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PanelRight.Location = new System.Drawing.Point(200, 55);
            this.PanelRight.Name = "PanelRight";
            this.PanelRight.Size = new System.Drawing.Size(654, 515);
            this.PanelRight.TabIndex = 11;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.proofReadList1);
            this.panel1.Controls.Add(this.BibliographyList);
            this.panel1.Controls.Add(this.toolList);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(654, 410);
            this.panel1.TabIndex = 11;
            // 
            // proofReadList1
            // 
            this.proofReadList1.AlternateRowBackColor = System.Drawing.Color.WhiteSmoke;
            this.proofReadList1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.proofReadList1.FullRowSelect = true;
            this.proofReadList1.GridLines = true;
            this.proofReadList1.Location = new System.Drawing.Point(0, 25);
            this.proofReadList1.Name = "proofReadList1";
            this.proofReadList1.ShowGroups = false;
            this.proofReadList1.ShowItemToolTips = true;
            this.proofReadList1.ShowSortIndicators = false;
            this.proofReadList1.Size = new System.Drawing.Size(654, 385);
            this.proofReadList1.TabIndex = 3;
            this.proofReadList1.UseAlternatingBackColors = true;
            this.proofReadList1.UseCompatibleStateImageBehavior = false;
            this.proofReadList1.View = System.Windows.Forms.View.Details;
            this.proofReadList1.Visible = false;
            // 
            // BibliographyList
            // 
            this.BibliographyList.AlternateRowBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(245)))), ((int)(((byte)(245)))));
            this.BibliographyList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.BibliographyList.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.BibliographyList.FullRowSelect = true;
            this.BibliographyList.GridLines = true;
            this.BibliographyList.HideSelection = false;
            this.BibliographyList.Location = new System.Drawing.Point(0, 25);
            this.BibliographyList.Name = "BibliographyList";
            this.BibliographyList.OwnerDraw = true;
            this.BibliographyList.ShowGroups = false;
            this.BibliographyList.ShowImagesOnSubItems = true;
            this.BibliographyList.ShowItemToolTips = true;
            this.BibliographyList.Size = new System.Drawing.Size(654, 385);
            this.BibliographyList.TabIndex = 2;
            this.BibliographyList.UseAlternatingBackColors = true;
            this.BibliographyList.UseCompatibleStateImageBehavior = false;
            this.BibliographyList.View = System.Windows.Forms.View.Details;
            this.BibliographyList.VirtualMode = true;
            this.BibliographyList.SelectedIndexChanged += new System.EventHandler(this.BibliographyList_SelectedIndexChanged);
            // 
            // toolList
            // 
            this.toolList.ImageScalingSize = new System.Drawing.Size(31, 31);
            this.toolList.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripLabel1,
            this.bibliographyStat});
            this.toolList.Location = new System.Drawing.Point(0, 0);
            this.toolList.Name = "toolList";
            this.toolList.Size = new System.Drawing.Size(654, 25);
            this.toolList.TabIndex = 1;
            // 
            // toolStripLabel1
            // 
            this.toolStripLabel1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.toolStripLabel1.Name = "toolStripLabel1";
            this.toolStripLabel1.Size = new System.Drawing.Size(33, 22);
            this.toolStripLabel1.Text = "题录";
            // 
            // bibliographyStat
            // 
            this.bibliographyStat.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.bibliographyStat.Name = "bibliographyStat";
            this.bibliographyStat.Size = new System.Drawing.Size(0, 22);
            // 
            // splitter1
            // 
            this.splitter1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.splitter1.Location = new System.Drawing.Point(0, 410);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(654, 5);
            this.splitter1.TabIndex = 10;
            this.splitter1.TabStop = false;
            // 
            // PanelDetails
            // 
            this.PanelDetails.Controls.Add(this.BibliographyDetails);
            this.PanelDetails.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.PanelDetails.Location = new System.Drawing.Point(0, 415);
            this.PanelDetails.Name = "PanelDetails";
            this.PanelDetails.Size = new System.Drawing.Size(654, 100);
            this.PanelDetails.TabIndex = 3;
            // 
            // BibliographyDetails
            // 
            this.BibliographyDetails.Dock = System.Windows.Forms.DockStyle.Fill;
            this.BibliographyDetails.Location = new System.Drawing.Point(0, 0);
            this.BibliographyDetails.Name = "BibliographyDetails";
            this.BibliographyDetails.SelectedIndex = 0;
            this.BibliographyDetails.ShowToolTips = true;
            this.BibliographyDetails.Size = new System.Drawing.Size(654, 100);
            this.BibliographyDetails.TabIndex = 0;
            // 
            // ImagesListviewHeight
            // 
            this.ImagesListviewHeight.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ImagesListviewHeight.ImageStream")));
            this.ImagesListviewHeight.TransparentColor = System.Drawing.Color.Transparent;
            this.ImagesListviewHeight.Images.SetKeyName(0, "2.png");
            // 
            // SplitterLightRight
            // 
            this.SplitterLightRight.Location = new System.Drawing.Point(200, 55);
            this.SplitterLightRight.Name = "SplitterLightRight";
            this.SplitterLightRight.Size = new System.Drawing.Size(2, 515);
            this.SplitterLightRight.TabIndex = 12;
            this.SplitterLightRight.TabStop = false;
            // 
            // ButtonInsertToWord
            // 
            this.ButtonInsertToWord.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ButtonInsertToWord.Image = ((System.Drawing.Image)(resources.GetObject("ButtonInsertToWord.Image")));
            this.ButtonInsertToWord.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ButtonInsertToWord.Name = "ButtonInsertToWord";
            this.ButtonInsertToWord.Size = new System.Drawing.Size(101, 22);
            this.ButtonInsertToWord.Text = "插入到 Word";
            this.ButtonInsertToWord.ToolTipText = "将选中题录作为引文插入到word文档";
            this.ButtonInsertToWord.Click += new System.EventHandler(this.ButtonInsertToWord_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            this.toolStripSeparator1.Visible = false;
            // 
            // ComboSearchKeyword
            // 
            this.ComboSearchKeyword.AutoToolTip = true;
            this.ComboSearchKeyword.IntegralHeight = false;
            this.ComboSearchKeyword.Name = "ComboSearchKeyword";
            this.ComboSearchKeyword.Size = new System.Drawing.Size(135, 25);
            this.ComboSearchKeyword.Text = "请输入检索关键词";
            this.ComboSearchKeyword.ToolTipText = "敲入回车开始检索";
            this.ComboSearchKeyword.Enter += new System.EventHandler(this.ComboSearchKeyword_Enter);
            this.ComboSearchKeyword.Leave += new System.EventHandler(this.ComboSearchKeyword_Leave);
            this.ComboSearchKeyword.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ComboSearchKeyword_KeyDown);
            // 
            // ButtonSearch
            // 
            this.ButtonSearch.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.ButtonSearch.Image = ((System.Drawing.Image)(resources.GetObject("ButtonSearch.Image")));
            this.ButtonSearch.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ButtonSearch.Name = "ButtonSearch";
            this.ButtonSearch.Size = new System.Drawing.Size(23, 22);
            this.ButtonSearch.Text = "检索题录";
            this.ButtonSearch.Click += new System.EventHandler(this.picboxSearch_Click);
            // 
            // ButtonSearchSetting
            // 
            this.ButtonSearchSetting.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.ButtonSearchSetting.Image = ((System.Drawing.Image)(resources.GetObject("ButtonSearchSetting.Image")));
            this.ButtonSearchSetting.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ButtonSearchSetting.Name = "ButtonSearchSetting";
            this.ButtonSearchSetting.Size = new System.Drawing.Size(23, 22);
            this.ButtonSearchSetting.Text = "设置检索条件";
            this.ButtonSearchSetting.Click += new System.EventHandler(this.picboxSetSearchCriteria_Click);
            // 
            // ButtonReapeterSearch
            // 
            this.ButtonReapeterSearch.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.ButtonReapeterSearch.Enabled = false;
            this.ButtonReapeterSearch.Image = ((System.Drawing.Image)(resources.GetObject("ButtonReapeterSearch.Image")));
            this.ButtonReapeterSearch.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ButtonReapeterSearch.Name = "ButtonReapeterSearch";
            this.ButtonReapeterSearch.Size = new System.Drawing.Size(23, 22);
            this.ButtonReapeterSearch.Text = "在结果中检索";
            this.ButtonReapeterSearch.Click += new System.EventHandler(this.picboxSearchResult_Click);
            // 
            // toolbar
            // 
            this.toolbar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ButtonInsertToWord,
            this.toolStripSeparator1,
            this.ComboSearchKeyword,
            this.ButtonSearch,
            this.ButtonSearchSetting,
            this.ButtonReapeterSearch,
            this.toolStripSeparator2,
            this.ButtonCreateBibliography,
            this.toolStripSeparator4,
            this.toolStripLabel3,
            this.CurrentDocumentStyle,
            this.toolStripSeparator3,
            this.StripBtnHelp});
            this.toolbar.Location = new System.Drawing.Point(0, 30);
            this.toolbar.Name = "toolbar";
            this.toolbar.Size = new System.Drawing.Size(854, 25);
            this.toolbar.TabIndex = 3;
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
            // 
            // ButtonCreateBibliography
            // 
            this.ButtonCreateBibliography.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.手动添加ToolStripMenuItem,
            this.从数据库导入ToolStripMenuItem,
            this.全文文件导入ToolStripMenuItem});
            this.ButtonCreateBibliography.Image = ((System.Drawing.Image)(resources.GetObject("ButtonCreateBibliography.Image")));
            this.ButtonCreateBibliography.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ButtonCreateBibliography.Name = "ButtonCreateBibliography";
            this.ButtonCreateBibliography.Size = new System.Drawing.Size(85, 22);
            this.ButtonCreateBibliography.Text = "添加题录";
            this.ButtonCreateBibliography.DropDownOpening += new System.EventHandler(this.ButtonCreateBibliography_DropDownOpening);
            // 
            // 手动添加ToolStripMenuItem
            // 
            this.手动添加ToolStripMenuItem.Name = "手动添加ToolStripMenuItem";
            this.手动添加ToolStripMenuItem.Size = new System.Drawing.Size(160, 22);
            this.手动添加ToolStripMenuItem.Text = "手动添加";
            this.手动添加ToolStripMenuItem.Click += new System.EventHandler(this.ButtonCreateBibliography_Click);
            // 
            // 从数据库导入ToolStripMenuItem
            // 
            this.从数据库导入ToolStripMenuItem.Name = "从数据库导入ToolStripMenuItem";
            this.从数据库导入ToolStripMenuItem.Size = new System.Drawing.Size(160, 22);
            this.从数据库导入ToolStripMenuItem.Text = "文献数据库导入";
            this.从数据库导入ToolStripMenuItem.ToolTipText = "从知网、万方、Springer等数据库导入文献";
            this.从数据库导入ToolStripMenuItem.Click += new System.EventHandler(this.menuItemOnlineDatabaseManager_Click);
            // 
            // 全文文件导入ToolStripMenuItem
            // 
            this.全文文件导入ToolStripMenuItem.Name = "全文文件导入ToolStripMenuItem";
            this.全文文件导入ToolStripMenuItem.Size = new System.Drawing.Size(160, 22);
            this.全文文件导入ToolStripMenuItem.Text = "全文文件导入";
            this.全文文件导入ToolStripMenuItem.ToolTipText = "把已收集的全文文件导入到EvleVo题录数据库";
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripLabel3
            // 
            this.toolStripLabel3.Name = "toolStripLabel3";
            this.toolStripLabel3.Size = new System.Drawing.Size(107, 22);
            this.toolStripLabel3.Text = "当前文档引文样式:";
            // 
            // CurrentDocumentStyle
            // 
            this.CurrentDocumentStyle.BackColor = System.Drawing.SystemColors.Window;
            this.CurrentDocumentStyle.Name = "CurrentDocumentStyle";
            this.CurrentDocumentStyle.ReadOnly = true;
            this.CurrentDocumentStyle.Size = new System.Drawing.Size(130, 25);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 25);
            // 
            // StripBtnHelp
            // 
            this.StripBtnHelp.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.StripBtnHelp.Image = ((System.Drawing.Image)(resources.GetObject("StripBtnHelp.Image")));
            this.StripBtnHelp.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.StripBtnHelp.Name = "StripBtnHelp";
            this.StripBtnHelp.Size = new System.Drawing.Size(23, 22);
            this.StripBtnHelp.ToolTipText = "EvleVo 帮助(F1)";
            this.StripBtnHelp.Click += new System.EventHandler(this.StripBtnHelp_Click);
            // 
            // notifyIcon
            // 
            this.notifyIcon.BalloonTipIcon = System.Windows.Forms.ToolTipIcon.Info;
            this.notifyIcon.ContextMenuStrip = this.contextMenuStrip1;
            this.notifyIcon.Text = "EvleVo";
            this.notifyIcon.Visible = true;
            this.notifyIcon.BalloonTipClicked += new System.EventHandler(this.notifyIcon_BalloonTipClicked);
            this.notifyIcon.MouseClick += new System.Windows.Forms.MouseEventHandler(this.notifyIcon_MouseClick);
            this.notifyIcon.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.notifyIcon_MouseDoubleClick);
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.AllowMerge = false;
            this.contextMenuStrip1.DropShadowEnabled = false;
            this.contextMenuStrip1.ImeMode = System.Windows.Forms.ImeMode.Off;
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.显示系统ToolStripMenuItem,
            this.隐藏系统ToolStripMenuItem,
            this.退出系统ToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.ShowItemToolTips = false;
            this.contextMenuStrip1.Size = new System.Drawing.Size(125, 70);
            // 
            // 显示系统ToolStripMenuItem
            // 
            this.显示系统ToolStripMenuItem.Name = "显示系统ToolStripMenuItem";
            this.显示系统ToolStripMenuItem.Size = new System.Drawing.Size(124, 22);
            this.显示系统ToolStripMenuItem.Text = "显示系统";
            this.显示系统ToolStripMenuItem.Click += new System.EventHandler(this.显示系统ToolStripMenuItem_Click);
            // 
            // 隐藏系统ToolStripMenuItem
            // 
            this.隐藏系统ToolStripMenuItem.Name = "隐藏系统ToolStripMenuItem";
            this.隐藏系统ToolStripMenuItem.Size = new System.Drawing.Size(124, 22);
            this.隐藏系统ToolStripMenuItem.Text = "隐藏系统";
            this.隐藏系统ToolStripMenuItem.Click += new System.EventHandler(this.隐藏系统ToolStripMenuItem_Click);
            // 
            // 退出系统ToolStripMenuItem
            // 
            this.退出系统ToolStripMenuItem.Name = "退出系统ToolStripMenuItem";
            this.退出系统ToolStripMenuItem.Size = new System.Drawing.Size(124, 22);
            this.退出系统ToolStripMenuItem.Text = "退出系统";
            this.退出系统ToolStripMenuItem.Click += new System.EventHandler(this.退出系统ToolStripMenuItem_Click);
            // 
            // Helper
            // 
            this.Helper.HelpNamespace = "";
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(854, 592);
            this.Controls.Add(this.SplitterLightRight);
            this.Controls.Add(this.PanelRight);
            this.Controls.Add(this.PanelTree);
            this.Controls.Add(this.PanelStatue);
            this.Controls.Add(this.toolbar);
            this.Controls.Add(this.PanelMenu);
            this.MainMenuStrip = this.MainMenu;
            this.Name = "MainForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "EvleVo";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Activated += new System.EventHandler(this.MainForm_Activated);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.VisibleChanged += new System.EventHandler(this.MainForm_VisibleChanged);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.MainForm_KeyDown);
            this.PanelMenu.ResumeLayout(false);
            this.PanelMenu.PerformLayout();
            this.MainMenu.ResumeLayout(false);
            this.MainMenu.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ButtonPersonalPage)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ButtonAddWord)).EndInit();
            this.PanelStatue.ResumeLayout(false);
            this.PanelStatue.PerformLayout();
            this.statusBar.ResumeLayout(false);
            this.statusBar.PerformLayout();
            this.PanelTree.ResumeLayout(false);
            this.PanelTree.PerformLayout();
            this.toolTree.ResumeLayout(false);
            this.toolTree.PerformLayout();
            this.PanelViewAndHiddenTree.ResumeLayout(false);
            this.PanelViewAndHiddenTree.PerformLayout();
            this.PanelRight.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.proofReadList1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.BibliographyList)).EndInit();
            this.toolList.ResumeLayout(false);
            this.toolList.PerformLayout();
            this.PanelDetails.ResumeLayout(false);
            this.toolbar.ResumeLayout(false);
            this.toolbar.PerformLayout();
            this.contextMenuStrip1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }


        #endregion
    }
}
