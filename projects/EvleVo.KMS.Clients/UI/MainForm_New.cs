/*
 * Builds the main window: menus, toolbars, a tab bar, nested split panes, tray icon and status
 * bar, wiring their events to handlers.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using HtmlSearch;
using EvleVo;
using EvleVo.KMS.Clients.Configuration;
using Ixririo.EvleVo;
using Ixririo.EvleVo.Model;
using EvleVo.KMS.Clients.UI.Controls;
using EvleVo.KMS.Client.ServiceProcess;
using Ixririo.EvleVo.Tool;
using EvleVo.KMS.Clients;

namespace EvleVo.KMS.Clients.UI
{
    public partial class MainForm_New : System.Windows.Forms.Form
    {

        /// <summary>
        /// Layout is suspended before controls are configured and resumed at the end, so each panel
        /// lays out once with its final settings.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm_New));
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.文件BToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.查看BToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.系统消息ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.题录更新纪录ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.全文下载纪录ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.后台任务ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.视图ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.预览形式ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.列表形成ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.预览备注形式ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.列表备注形ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            this.显示隐藏悬浮工具ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.工具ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.标记SToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.帮助HToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.导入题录ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.新建题录ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.导出题录ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.关闭ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.关闭当前ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.关闭所有ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.退出ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.标为已读未读ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.失效链接删除ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.价值度标定ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem4 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem5 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem6 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.取消价值度标定ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.引文样式管理器ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.重复题录处理ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.字典管理ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.properNounManagerItem = new System.Windows.Forms.ToolStripMenuItem();
            this.在线数据库管理ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.附件管理ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.题录去重ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.模板ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.RSS清理ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.数据备份ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.选项ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem8 = new System.Windows.Forms.ToolStripSeparator();
            this.在线帮助ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.产品首页ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.软件注册ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.用户注册ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.修改密码ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.使用向导ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.关于ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolsPanel = new System.Windows.Forms.Panel();
            this.contentPanel = new System.Windows.Forms.Panel();
            this.notifyIcon = new System.Windows.Forms.NotifyIcon();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.显示系统ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.隐藏系统ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.退出系统ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.笔记模板ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.全文下行同步ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemSyncToggle = new System.Windows.Forms.ToolStripMenuItem();
            this.knowledgeCardBar = new EvleVo.KMS.Clients.UI.Controls.KnowledgeTabBar();
            this.LiteratureGainBar = new EvleVo.KMS.Clients.UI.Controls.LiteratureFetchTabBar();
            this.Status = new System.Windows.Forms.ToolStripStatusLabel();
            this.SynStatus = new System.Windows.Forms.ToolStripStatusLabel();
            this.leftRightPanel = new EvleVo.KMS.Clients.UI.MySplitter();
            this.bibliographyInfoEdit1 = new EvleVo.KMS.Clients.UI.Controls.BibliographyInfoEdit();
            this.bibliographiesList1 = new EvleVo.KMS.Clients.UI.Controls.ListBibliographies();
            this.groupContentArea = new EvleVo.KMS.Clients.UI.Controls.GroupContentControl();
            this.treeTabViewControl = new EvleVo.KMS.Clients.UI.Controls.TreeTabViewControl();
            this.bibAndMetadataPanel = new EvleVo.KMS.Clients.UI.MySplitter();
            this.optionScrollBar = new EvleVo.KMS.Clients.UI.Controls.TabBar();
            this.fullTextToolBar1 = new EvleVo.KMS.Clients.UI.Controls.FullTextToolBar();
            this.userKnowledgeCardTool = new EvleVo.KMS.Clients.UI.Controls.UserKnowledgeCard();
            this.userTeamworkTool = new EvleVo.KMS.Clients.UI.Controls.GroupShareToolStrip();
            this.pdfReaderControl = new EvleVo.KMS.Clients.UI.Controls.PDFReaderControl();
            this.cusToolMenu = new EvleVo.KMS.Clients.UI.Controls.CusToolMenu();
            this.alertToolStrip = new EvleVo.KMS.Clients.UI.Controls.AlertToolStrip();
            this.statusBar = new System.Windows.Forms.StatusStrip();
            this.btnSyncStatus = new System.Windows.Forms.ToolStripLabel();
            this.btnBackStatus = new System.Windows.Forms.ToolStripLabel();
            this.PanelStatue = new System.Windows.Forms.Panel();
            this.knowledgeCardPanel = new System.Windows.Forms.Panel();
            this.LiteratureGainPanel = new System.Windows.Forms.Panel();
            this.Helper = new System.Windows.Forms.HelpProvider();
            this.menuStrip1.SuspendLayout();
            this.toolsPanel.SuspendLayout();
            this.contentPanel.SuspendLayout();
            this.contextMenuStrip1.SuspendLayout();
            this.leftRightPanel.Panel1.SuspendLayout();
            this.leftRightPanel.Panel2.SuspendLayout();
            this.leftRightPanel.SuspendLayout();
            this.bibAndMetadataPanel.Panel1.SuspendLayout();
            this.bibAndMetadataPanel.Panel2.SuspendLayout();
            this.bibAndMetadataPanel.SuspendLayout();
            this.statusBar.SuspendLayout();
            this.PanelStatue.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.文件BToolStripMenuItem,
            this.视图ToolStripMenuItem,
            this.查看BToolStripMenuItem,
            this.模板ToolStripMenuItem,
            this.工具ToolStripMenuItem,
            this.帮助HToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(854, 24);
            this.menuStrip1.TabIndex = 0;
            this.menuStrip1.Text = "menuStrip1";

            this.menuStrip1.BackColor = System.Drawing.Color.FromArgb(209, 222, 239);
            // 
            // 文件BToolStripMenuItem
            // 

            this.文件BToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { this.新建题录ToolStripMenuItem, this.toolStripSeparator1, this.关闭ToolStripMenuItem, this.退出ToolStripMenuItem });
            this.文件BToolStripMenuItem.Name = "文件BToolStripMenuItem";
            this.文件BToolStripMenuItem.Size = new System.Drawing.Size(57, 20);
            this.文件BToolStripMenuItem.Text = "文件(&F)";
            this.文件BToolStripMenuItem.Click += new System.EventHandler(this.文件BToolStripMenuItem_Click);
            
            // 
            // 视图ToolStripMenuItem
            // 

            this.视图ToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { this.预览形式ToolStripMenuItem, this.列表形成ToolStripMenuItem, this.预览备注形式ToolStripMenuItem, this.列表备注形ToolStripMenuItem, this.toolStripSeparator7, this.显示隐藏悬浮工具ToolStripMenuItem });
            this.视图ToolStripMenuItem.Name = "视图ToolStripMenuItem";
            this.视图ToolStripMenuItem.Size = new System.Drawing.Size(57, 20);
            this.视图ToolStripMenuItem.Text = "视图(&V)";

            // 
            // 查看BToolStripMenuItem
            // 
            this.查看BToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.系统消息ToolStripMenuItem,
            this.toolStripMenuItem8,
            this.题录更新纪录ToolStripMenuItem,
            this.后台任务ToolStripMenuItem});
            this.查看BToolStripMenuItem.Name = "查看BToolStripMenuItem";
            this.查看BToolStripMenuItem.Size = new System.Drawing.Size(57, 20);
            this.查看BToolStripMenuItem.Text = "查看(&K)";
          
            // 
            // 题录更新纪录ToolStripMenuItem
            // 
            this.题录更新纪录ToolStripMenuItem.Name = "题录更新纪录ToolStripMenuItem";
            this.题录更新纪录ToolStripMenuItem.Size = new System.Drawing.Size(154, 22);
            this.题录更新纪录ToolStripMenuItem.Text = "题录更新及全文下载记录";
            this.题录更新纪录ToolStripMenuItem.Click += new System.EventHandler(this.题录更新纪录ToolStripMenuItem_Click);
            // 
            // 系统消息ToolStripMenuItem
            // 
            this.系统消息ToolStripMenuItem.Name = "系统消息ToolStripMenuItem";
            this.系统消息ToolStripMenuItem.Size = new System.Drawing.Size(154, 22);
            this.系统消息ToolStripMenuItem.Text = "系统消息(&I)";
            this.系统消息ToolStripMenuItem.Click += new System.EventHandler(this.系统消息ToolStripMenuItem_Click);

            // 
            // 全文下载纪录ToolStripMenuItem
            // 
            this.全文下载纪录ToolStripMenuItem.Name = "全文下载纪录ToolStripMenuItem";
            this.全文下载纪录ToolStripMenuItem.Size = new System.Drawing.Size(154, 22);
            this.全文下载纪录ToolStripMenuItem.Text = "全文下载纪录";
            this.全文下载纪录ToolStripMenuItem.Click += new System.EventHandler(this.全文下载纪录ToolStripMenuItem_Click);
            // 
            // 后台任务ToolStripMenuItem
            // 
            this.后台任务ToolStripMenuItem.Name = "后台任务ToolStripMenuItem";
            this.后台任务ToolStripMenuItem.Size = new System.Drawing.Size(154, 22);
            this.后台任务ToolStripMenuItem.Text = "全文同步任务";
            this.后台任务ToolStripMenuItem.Click += new System.EventHandler(this.后台任务ToolStripMenuItem_Click);


            // 
            // 预览形式ToolStripMenuItem
            // 
            this.预览形式ToolStripMenuItem.Name = "预览形式ToolStripMenuItem";
            this.预览形式ToolStripMenuItem.Size = new System.Drawing.Size(154, 22);
            this.预览形式ToolStripMenuItem.Text = "预览形式";
            this.预览形式ToolStripMenuItem.Click += new System.EventHandler(this.预览形式ToolStripMenuItem_Click);
            // 
            // 列表形成ToolStripMenuItem
            // 
            this.列表形成ToolStripMenuItem.Name = "列表形成ToolStripMenuItem";
            this.列表形成ToolStripMenuItem.Size = new System.Drawing.Size(154, 22);
            this.列表形成ToolStripMenuItem.Text = "列表形式";
            this.列表形成ToolStripMenuItem.Click += new System.EventHandler(this.列表形成ToolStripMenuItem_Click);
            // 
            // 预览备注形式ToolStripMenuItem
            // 
            this.预览备注形式ToolStripMenuItem.Name = "预览备注形式ToolStripMenuItem";
            this.预览备注形式ToolStripMenuItem.Size = new System.Drawing.Size(154, 22);
            this.预览备注形式ToolStripMenuItem.Text = "预览+备注形式";
            this.预览备注形式ToolStripMenuItem.Click += new System.EventHandler(this.预览备注形式ToolStripMenuItem_Click);
            // 
            // 显示隐藏悬浮工具ToolStripMenuItem
            // 
            this.显示隐藏悬浮工具ToolStripMenuItem.Name = "显示隐藏ToolStripMenuItem";
            this.显示隐藏悬浮工具ToolStripMenuItem.Size = new System.Drawing.Size(154, 22);
            this.显示隐藏悬浮工具ToolStripMenuItem.Text = "显示/隐藏悬浮工具";
            this.显示隐藏悬浮工具ToolStripMenuItem.Click += new System.EventHandler(this.显示隐藏悬浮工具ToolStripMenuItem_Click);
            // 
            // 列表备注形ToolStripMenuItem
            // 
            this.列表备注形ToolStripMenuItem.Name = "列表备注形ToolStripMenuItem";
            this.列表备注形ToolStripMenuItem.Size = new System.Drawing.Size(154, 22);
            this.列表备注形ToolStripMenuItem.Text = "列表+备注形式";
            this.列表备注形ToolStripMenuItem.Click += new System.EventHandler(this.列表备注形ToolStripMenuItem_Click);
            // 
            // 工具ToolStripMenuItem
            // 
            this.工具ToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.在线数据库管理ToolStripMenuItem,
            this.引文样式管理器ToolStripMenuItem,
            this.笔记模板ToolStripMenuItem,
            this.全文下行同步ToolStripMenuItem,
            this.题录去重ToolStripMenuItem,
            this.附件管理ToolStripMenuItem,
            this.字典管理ToolStripMenuItem,
            this.properNounManagerItem,
            this.失效链接删除ToolStripMenuItem,
            this.RSS清理ToolStripMenuItem,
            this.数据备份ToolStripMenuItem,
            this.toolStripSeparator4,
            this.选项ToolStripMenuItem});
            this.工具ToolStripMenuItem.Name = "工具ToolStripMenuItem";
            this.工具ToolStripMenuItem.Size = new System.Drawing.Size(58, 20);
            this.工具ToolStripMenuItem.Text = "工具(&T)";
            this.工具ToolStripMenuItem.DropDownOpening += new System.EventHandler(this.工具ToolStripMenuItem_DropDownOpening);
            // 
            // 失效链接删除ToolStripMenuItem
            // 
            this.失效链接删除ToolStripMenuItem.Name = "失效链接删除ToolStripMenuItem";
            this.失效链接删除ToolStripMenuItem.Size = new System.Drawing.Size(154, 22);
            this.失效链接删除ToolStripMenuItem.Text = "失效链接删除(&R)";
            this.失效链接删除ToolStripMenuItem.Click += new System.EventHandler(this.失效链接删除ToolStripMenuItem_Click);
            // 
            // 笔记模板ToolStripMenuItem
            // 
            this.笔记模板ToolStripMenuItem.Name = "笔记模板ToolStripMenuItem";
            this.笔记模板ToolStripMenuItem.Size = new System.Drawing.Size(154, 22);
            this.笔记模板ToolStripMenuItem.Text = "笔记模板(&T)";
            this.笔记模板ToolStripMenuItem.Click += new System.EventHandler(this.笔记模板ToolStripMenuItem_Click);
            // 
            // 全文下行同步ToolStripMenuItem
            // 
            this.全文下行同步ToolStripMenuItem.Name = "全文下行同步ToolStripMenuItem";
            this.全文下行同步ToolStripMenuItem.Size = new System.Drawing.Size(154, 22);
            this.全文下行同步ToolStripMenuItem.Text = "全文下行同步";
            this.全文下行同步ToolStripMenuItem.Click += new System.EventHandler(this.全文下行同步ToolStripMenuItem_Click);


            // 
            // 标记SToolStripMenuItem
            // 
            this.标记SToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.标为已读未读ToolStripMenuItem,
            this.toolStripSeparator2,
            this.价值度标定ToolStripMenuItem});
            this.标记SToolStripMenuItem.Name = "标记SToolStripMenuItem";
            this.标记SToolStripMenuItem.Size = new System.Drawing.Size(57, 20);
            this.标记SToolStripMenuItem.Text = "标记(&Q)";
            this.标记SToolStripMenuItem.Click += new System.EventHandler(this.标记SToolStripMenuItem_Click);
            // 
            // 帮助HToolStripMenuItem
            // 
            this.帮助HToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.在线帮助ToolStripMenuItem,
            this.产品首页ToolStripMenuItem,
            this.软件注册ToolStripMenuItem,
            this.用户注册ToolStripMenuItem,
            this.修改密码ToolStripMenuItem,
            this.toolStripSeparator5,
            this.关于ToolStripMenuItem});
            this.帮助HToolStripMenuItem.Name = "帮助HToolStripMenuItem";
            this.帮助HToolStripMenuItem.Size = new System.Drawing.Size(58, 20);
            this.帮助HToolStripMenuItem.Text = "帮助(&H)";
            // 
            // 导入题录ToolStripMenuItem
            // 
            this.导入题录ToolStripMenuItem.Name = "导入题录ToolStripMenuItem";
            this.导入题录ToolStripMenuItem.Size = new System.Drawing.Size(154, 22);
            this.导入题录ToolStripMenuItem.Text = "导入题录(&I)";
            this.导入题录ToolStripMenuItem.Click += new System.EventHandler(this.导入题录ToolStripMenuItem_Click);
            // 
            // 新建题录ToolStripMenuItem
            // 
            this.新建题录ToolStripMenuItem.Name = "新建题录ToolStripMenuItem";
            this.新建题录ToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.新建题录ToolStripMenuItem.Text = "新建题录(&N)";
            this.新建题录ToolStripMenuItem.Click += new System.EventHandler(this.新建题录ToolStripMenuItem_Click);
            // 
            // 导出题录ToolStripMenuItem
            // 
            this.导出题录ToolStripMenuItem.Name = "导出题录ToolStripMenuItem";
            this.导出题录ToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.导出题录ToolStripMenuItem.Text = "导出题录(&E)";
            this.导出题录ToolStripMenuItem.Click += new System.EventHandler(this.导出题录ToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(149, 6);
            // 
            // 关闭ToolStripMenuItem
            // 
            this.关闭ToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.关闭当前ToolStripMenuItem,
            this.关闭所有ToolStripMenuItem});
            this.关闭ToolStripMenuItem.Name = "关闭ToolStripMenuItem";
            this.关闭ToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.关闭ToolStripMenuItem.Text = "关闭";
            this.关闭ToolStripMenuItem.Click += new System.EventHandler(this.关闭ToolStripMenuItem_Click);
            // 
            // 退出ToolStripMenuItem
            // 
            this.退出ToolStripMenuItem.Name = "退出ToolStripMenuItem";
            this.退出ToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.退出ToolStripMenuItem.Text = "退出(&X)";
            this.退出ToolStripMenuItem.Click += new System.EventHandler(this.退出ToolStripMenuItem_Click);
            // 
            // 关闭当前ToolStripMenuItem
            // 
            this.关闭当前ToolStripMenuItem.Name = "关闭当前ToolStripMenuItem";
            this.关闭当前ToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.关闭当前ToolStripMenuItem.Text = "关闭当前(&W)";
            this.关闭当前ToolStripMenuItem.Click += new System.EventHandler(this.关闭当前ToolStripMenuItem_Click);
            // 
            // 关闭所有ToolStripMenuItem
            // 
            this.关闭所有ToolStripMenuItem.Name = "关闭所有ToolStripMenuItem";
            this.关闭所有ToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.关闭所有ToolStripMenuItem.Text = "关闭所有(&K)";
            this.关闭所有ToolStripMenuItem.Click += new System.EventHandler(this.关闭所有ToolStripMenuItem_Click);
            // 
            // 标为已读未读ToolStripMenuItem
            // 
            this.标为已读未读ToolStripMenuItem.Name = "标为已读未读ToolStripMenuItem";
            this.标为已读未读ToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.标为已读未读ToolStripMenuItem.Text = "标为已读/未读";
            this.标为已读未读ToolStripMenuItem.Click += new System.EventHandler(this.标为已读未读ToolStripMenuItem_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(149, 6);
            // 
            // 价值度标定ToolStripMenuItem
            // 
            this.价值度标定ToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem2,
            this.toolStripMenuItem3,
            this.toolStripMenuItem4,
            this.toolStripMenuItem5,
            this.toolStripMenuItem6,
            this.toolStripSeparator3,
            this.取消价值度标定ToolStripMenuItem});
            this.价值度标定ToolStripMenuItem.Name = "价值度标定ToolStripMenuItem";
            this.价值度标定ToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.价值度标定ToolStripMenuItem.Text = "价值度标定(&L)";
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Size = new System.Drawing.Size(158, 22);
            this.toolStripMenuItem2.Text = "1";
            this.toolStripMenuItem2.Click += new System.EventHandler(this.toolStripMenuItem2_Click);
            // 
            // toolStripMenuItem3
            // 
            this.toolStripMenuItem3.Name = "toolStripMenuItem3";
            this.toolStripMenuItem3.Size = new System.Drawing.Size(158, 22);
            this.toolStripMenuItem3.Text = "2";
            this.toolStripMenuItem3.Click += new System.EventHandler(this.toolStripMenuItem3_Click);
            // 
            // toolStripMenuItem4
            // 
            this.toolStripMenuItem4.Name = "toolStripMenuItem4";
            this.toolStripMenuItem4.Size = new System.Drawing.Size(158, 22);
            this.toolStripMenuItem4.Text = "3";
            this.toolStripMenuItem4.Click += new System.EventHandler(this.toolStripMenuItem4_Click);
            // 
            // toolStripMenuItem5
            // 
            this.toolStripMenuItem5.Name = "toolStripMenuItem5";
            this.toolStripMenuItem5.Size = new System.Drawing.Size(158, 22);
            this.toolStripMenuItem5.Text = "4";
            this.toolStripMenuItem5.Click += new System.EventHandler(this.toolStripMenuItem5_Click);
            // 
            // toolStripMenuItem6
            // 
            this.toolStripMenuItem6.Name = "toolStripMenuItem6";
            this.toolStripMenuItem6.Size = new System.Drawing.Size(158, 22);
            this.toolStripMenuItem6.Text = "5";
            this.toolStripMenuItem6.Click += new System.EventHandler(this.toolStripMenuItem6_Click);

            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(155, 6);

            // 
            // toolStripSeparator7
            // 
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            this.toolStripSeparator7.Size = new System.Drawing.Size(149, 6);


            // 
            // toolStripMenuItem8
            // 
            this.toolStripMenuItem8.Name = "toolStripMenuItem8";
            this.toolStripMenuItem8.Size = new System.Drawing.Size(149, 6);

            // 
            // 取消价值度标定ToolStripMenuItem
            // 
            this.取消价值度标定ToolStripMenuItem.Name = "取消价值度标定ToolStripMenuItem";
            this.取消价值度标定ToolStripMenuItem.Size = new System.Drawing.Size(158, 22);
            this.取消价值度标定ToolStripMenuItem.Text = "取消价值度标定";
            this.取消价值度标定ToolStripMenuItem.Click += new System.EventHandler(this.取消价值度标定ToolStripMenuItem_Click);
            // 
            // 引文样式管理器ToolStripMenuItem
            // 
            this.引文样式管理器ToolStripMenuItem.Name = "引文样式管理器ToolStripMenuItem";
            this.引文样式管理器ToolStripMenuItem.Size = new System.Drawing.Size(158, 22);
            this.引文样式管理器ToolStripMenuItem.Text = "参考文献样式管理器(&S)";
            this.引文样式管理器ToolStripMenuItem.Click += new System.EventHandler(this.引文样式管理器ToolStripMenuItem_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(155, 6);
            // 
            // 重复题录处理ToolStripMenuItem
            // 
            this.重复题录处理ToolStripMenuItem.Name = "重复题录处理ToolStripMenuItem";
            this.重复题录处理ToolStripMenuItem.Size = new System.Drawing.Size(158, 22);
            this.重复题录处理ToolStripMenuItem.Text = "重复题录处理(&D)";
            this.重复题录处理ToolStripMenuItem.Click += new System.EventHandler(this.重复题录处理ToolStripMenuItem_Click);
            // 
            // 字典管理ToolStripMenuItem
            // 
            this.字典管理ToolStripMenuItem.Name = "字典管理ToolStripMenuItem";
            this.字典管理ToolStripMenuItem.Size = new System.Drawing.Size(158, 22);
            this.字典管理ToolStripMenuItem.Text = "媒体国家城市字典(&J)";
            this.字典管理ToolStripMenuItem.Click += new System.EventHandler(this.字典管理ToolStripMenuItem_Click);
            // 
            // properNounManagerItem
            // 
            this.properNounManagerItem.Name = "properNounManagerItem";
            this.properNounManagerItem.Size = new System.Drawing.Size(158, 22);
            this.properNounManagerItem.Text = "专有名词管理器(&P)";
            this.properNounManagerItem.Click += new System.EventHandler(this.properNounManagerItem_Click);
            // 
            // 在线数据库管理ToolStripMenuItem
            // 
            this.在线数据库管理ToolStripMenuItem.Name = "在线数据库管理ToolStripMenuItem";
            this.在线数据库管理ToolStripMenuItem.Size = new System.Drawing.Size(158, 22);
            this.在线数据库管理ToolStripMenuItem.Text = "在线数据库(&O)";
            this.在线数据库管理ToolStripMenuItem.Click += new System.EventHandler(this.在线数据库管理ToolStripMenuItem_Click);

            // 
            // 题录去重ToolStripMenuItem
            // 
            this.题录去重ToolStripMenuItem.Name = "题录去重ToolStripMenuItem";
            this.题录去重ToolStripMenuItem.Size = new System.Drawing.Size(158, 22);
            this.题录去重ToolStripMenuItem.Text = "题录去重(&M)";
            this.题录去重ToolStripMenuItem.Click += new System.EventHandler(this.题录去重ToolStripMenuItem_Click);


            // 
            // 模板ToolStripMenuItem
            // 
            this.模板ToolStripMenuItem.Name = "模板ToolStripMenuItem";
            this.模板ToolStripMenuItem.Size = new System.Drawing.Size(158, 22);
            this.模板ToolStripMenuItem.Text = "模板(&M)";
            this.模板ToolStripMenuItem.Click += new System.EventHandler(this.模板ToolStripMenuItem_Click);
            // 
            // 附件管理ToolStripMenuItem
            // 
            this.附件管理ToolStripMenuItem.Name = "附件管理ToolStripMenuItem";
            this.附件管理ToolStripMenuItem.Size = new System.Drawing.Size(158, 22);
            this.附件管理ToolStripMenuItem.Text = "全文与附件管理(&M)";
            this.附件管理ToolStripMenuItem.Click += new System.EventHandler(this.附件管理ToolStripMenuItem_Click);
            // 
            // 选项ToolStripMenuItem
            // 
            this.选项ToolStripMenuItem.Name = "选项ToolStripMenuItem";
            this.选项ToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.O | System.Windows.Forms.Keys.Control)));
            this.选项ToolStripMenuItem.Size = new System.Drawing.Size(158, 22);
            this.选项ToolStripMenuItem.Text = "选项";
            this.选项ToolStripMenuItem.Click += new System.EventHandler(this.选项ToolStripMenuItem_Click);


            // 
            // RSS清理ToolStripMenuItem
            // 
            this.RSS清理ToolStripMenuItem.Name = "RSS清理ToolStripMenuItem";
            this.RSS清理ToolStripMenuItem.Size = new System.Drawing.Size(158, 22);
            this.RSS清理ToolStripMenuItem.Text = "RSS历史数据清理";
            this.RSS清理ToolStripMenuItem.Click += new System.EventHandler(this.RSS清理ToolStripMenuItem_Click);
            // 
            // 数据备份ToolStripMenuItem
            // 
            this.数据备份ToolStripMenuItem.Name = "数据备份ToolStripMenuItem";
            this.数据备份ToolStripMenuItem.Size = new System.Drawing.Size(158, 22);
            this.数据备份ToolStripMenuItem.Text = "数据备份";
            this.数据备份ToolStripMenuItem.Click += new System.EventHandler(this.数据备份ToolStripMenuItem_Click);
            // 
            // 在线帮助ToolStripMenuItem
            // 
            this.在线帮助ToolStripMenuItem.Name = "在线帮助ToolStripMenuItem";
            this.在线帮助ToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.在线帮助ToolStripMenuItem.Text = "在线帮助(&H)";
            this.在线帮助ToolStripMenuItem.Click += new System.EventHandler(this.在线帮助ToolStripMenuItem_Click);
            // 
            // 产品首页ToolStripMenuItem
            // 
            this.产品首页ToolStripMenuItem.Name = "产品首页ToolStripMenuItem";
            this.产品首页ToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.产品首页ToolStripMenuItem.Text = "产品首页(&F)";
            this.产品首页ToolStripMenuItem.Click += new System.EventHandler(this.产品首页ToolStripMenuItem_Click);
            // 
            // 软件注册ToolStripMenuItem
            // 
            this.软件注册ToolStripMenuItem.Name = "软件注册ToolStripMenuItem";
            this.软件注册ToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.软件注册ToolStripMenuItem.Text = "软件注册(&E)";
            this.软件注册ToolStripMenuItem.Click += new System.EventHandler(this.软件注册ToolStripMenuItem_Click);
            // 
            // 用户注册ToolStripMenuItem
            // 
            this.用户注册ToolStripMenuItem.Name = "用户注册ToolStripMenuItem";
            this.用户注册ToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.用户注册ToolStripMenuItem.Text = "用户注册(&R)";
            this.用户注册ToolStripMenuItem.Click += new System.EventHandler(this.用户注册ToolStripMenuItem_Click);
            // 
            // 修改密码ToolStripMenuItem
            // 
            this.修改密码ToolStripMenuItem.Name = "修改密码ToolStripMenuItem";
            this.修改密码ToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.修改密码ToolStripMenuItem.Text = "修改密码(&P)";
            this.修改密码ToolStripMenuItem.Click += new System.EventHandler(this.修改密码ToolStripMenuItem_Click);
            // 
            // 使用向导ToolStripMenuItem
            // 
            this.使用向导ToolStripMenuItem.Name = "使用向导ToolStripMenuItem";
            this.使用向导ToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.使用向导ToolStripMenuItem.Text = "使用向导(&G)";
            this.使用向导ToolStripMenuItem.Click += new System.EventHandler(this.使用向导ToolStripMenuItem_Click);

            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(149, 6);
            // 
            // 关于ToolStripMenuItem
            // 
            this.关于ToolStripMenuItem.Name = "关于ToolStripMenuItem";
            this.关于ToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.关于ToolStripMenuItem.Text = "关于(&A)";
            this.关于ToolStripMenuItem.Click += new System.EventHandler(this.关于ToolStripMenuItem_Click);

            // 
            // toolsPanel
            // 
            this.toolsPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right));
            this.toolsPanel.Controls.Add(this.userKnowledgeCardTool);
            this.toolsPanel.Controls.Add(this.userTeamworkTool);
            this.toolsPanel.Controls.Add(this.fullTextToolBar1);
            this.toolsPanel.Controls.Add(this.cusToolMenu);
            this.toolsPanel.Controls.Add(this.alertToolStrip);
            this.toolsPanel.Location = new System.Drawing.Point(0, 24);
            this.toolsPanel.Name = "toolsPanel";
            this.toolsPanel.Size = new System.Drawing.Size(854, 59);
            this.toolsPanel.TabIndex = 1;
            this.toolsPanel.Padding = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.toolsPanel.Paint += new System.Windows.Forms.PaintEventHandler(this.toolsPanel_Paint);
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
            // contentPanel
            // 
            this.contentPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right));
            this.contentPanel.Controls.Add(this.leftRightPanel);
            this.contentPanel.Location = new System.Drawing.Point(0, 106);
            this.contentPanel.Name = "contentPanel";
            this.contentPanel.Size = new System.Drawing.Size(854, 465);
            this.contentPanel.Padding = new System.Windows.Forms.Padding(1, 1, 1, 0);
            this.contentPanel.TabIndex = 3;
            this.contentPanel.BackColor = System.Drawing.Color.FromArgb(190, 218, 255);
            this.contentPanel.Paint += new System.Windows.Forms.PaintEventHandler(this.contentPanel_Paint);
            // 
            // leftRightPanel
            // 
            this.leftRightPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.leftRightPanel.Location = new System.Drawing.Point(0, 0);
            this.leftRightPanel.Name = "leftRightPanel";
            this.leftRightPanel.Paint += new System.Windows.Forms.PaintEventHandler(this.leftRightPanel_Paint);
            // 
            // leftRightPanel.Panel1
            // 
            this.leftRightPanel.Panel1.AutoScroll = true;
            this.leftRightPanel.Panel1.BackColor = System.Drawing.SystemColors.Window;
            this.leftRightPanel.Panel1.Controls.Add(this.treeTabViewControl);
            // 
            // leftRightPanel.Panel2
            // 
            this.leftRightPanel.Panel2.AutoScroll = true;
            this.leftRightPanel.Panel2.Controls.Add(this.bibAndMetadataPanel);
            this.leftRightPanel.Size = new System.Drawing.Size(852, 475);
            this.leftRightPanel.SplitterDistance = 120;
            this.leftRightPanel.TabIndex = 0;
            // 
            // knowledgeCardBar
            // 
            this.knowledgeCardBar.Dock = System.Windows.Forms.DockStyle.Top;
            this.knowledgeCardBar.BackColor = System.Drawing.SystemColors.Window;
            this.knowledgeCardBar.BtnSpacing = 2;
            this.knowledgeCardBar.BtnWidthLong = 160;
            this.knowledgeCardBar.BtnWidthShort = 100;
            this.knowledgeCardBar.CloseBtnImage = global::EvleVo.KMS.Clients.UI.Resources.TagClose;
            this.knowledgeCardBar.DefaultBackgroundImage = global::EvleVo.KMS.Clients.UI.Resources.ToolBackground;
            this.knowledgeCardBar.Location = new System.Drawing.Point(0, 0);
            this.knowledgeCardBar.MouseOverBackgroundImage = global::EvleVo.KMS.Clients.UI.Resources.ToolbarBackground;
            this.knowledgeCardBar.MouseOverCloseBtnImage = global::EvleVo.KMS.Clients.UI.Resources.DeleteAll;
            this.knowledgeCardBar.Name = "knowledgeCardBar";
            this.knowledgeCardBar.SelectedBackgroundImage = null;
            this.knowledgeCardBar.Size = new System.Drawing.Size(700, 23);
            this.knowledgeCardBar.TabIndex = 2;
            this.knowledgeCardBar.Text = "knowledgeCardBar";
            this.knowledgeCardBar.SelectedBackgroundImage = global::EvleVo.KMS.Clients.UI.Resources.Bottom;
            // 
            // knowledgeCardPanel
            // 
            this.knowledgeCardPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.knowledgeCardPanel.Location = new System.Drawing.Point(0, 23);
            this.knowledgeCardPanel.Padding = new System.Windows.Forms.Padding(0, 24, 0, 0);
            this.knowledgeCardPanel.Name = "knowledgeCard_Image";
            // 
            // LiteratureGainBar
            // 
            this.LiteratureGainBar.Dock = System.Windows.Forms.DockStyle.Top;
            this.LiteratureGainBar.BackColor = System.Drawing.SystemColors.Window;
            this.LiteratureGainBar.BtnSpacing = 2;
            this.LiteratureGainBar.BtnWidthLong = 160;
            this.LiteratureGainBar.BtnWidthShort = 100;
            this.LiteratureGainBar.CloseBtnImage = global::EvleVo.KMS.Clients.UI.Resources.TagClose;
            this.LiteratureGainBar.DefaultBackgroundImage = global::EvleVo.KMS.Clients.UI.Resources.ToolBackground;
            this.LiteratureGainBar.Location = new System.Drawing.Point(0, 0);
            this.LiteratureGainBar.MouseOverBackgroundImage = global::EvleVo.KMS.Clients.UI.Resources.ToolbarBackground;
            this.LiteratureGainBar.MouseOverCloseBtnImage = global::EvleVo.KMS.Clients.UI.Resources.DeleteAll;
            this.LiteratureGainBar.Name = "LiteratureGainBar";
            this.LiteratureGainBar.SelectedBackgroundImage = null;
            this.LiteratureGainBar.Size = new System.Drawing.Size(700, 23);
            this.LiteratureGainBar.TabIndex = 2;
            this.LiteratureGainBar.Text = "LiteratureGainBar";
            this.LiteratureGainBar.SelectedBackgroundImage = global::EvleVo.KMS.Clients.UI.Resources.Bottom;
            // 
            // LiteratureGainPanel
            // 
            this.LiteratureGainPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.LiteratureGainPanel.Location = new System.Drawing.Point(0, 23);
            this.LiteratureGainPanel.Padding = new System.Windows.Forms.Padding(0, 24, 0, 0);
            this.LiteratureGainPanel.Name = "LiteratureGainPanel";
            this.LiteratureGainPanel.BackColor = System.Drawing.SystemColors.Control;

            // 
            // statusBar  
            // 
            this.statusBar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Status,
            this.btnBackStatus,
            this.SynStatus,
            this.btnSyncStatus});
            this.statusBar.Location = new System.Drawing.Point(0, 0);
            this.statusBar.Name = "statusBar";
            this.statusBar.Size = new System.Drawing.Size(854, 22);
            this.statusBar.TabIndex = 1;
            this.statusBar.ShowItemToolTips = false;
            // 
            // Status
            // 
            this.Status.Name = "Status";
            this.Status.Text = "就绪";
            this.Status.Size = new System.Drawing.Size(600, 17);
            this.Status.Spring = true;
            this.Status.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            this.btnSyncStatus.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnSyncStatus.Image = ((System.Drawing.Image)(resources.GetObject("btnSyncStatus.Image")));
            this.btnSyncStatus.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnSyncStatus.Name = "btnSyncStatus";
            this.btnSyncStatus.Size = new System.Drawing.Size(32, 20);
            this.btnSyncStatus.Text = "toolStripSplitButton1";
            this.btnSyncStatus.AutoToolTip = true;

            // 
            // btnBackStatus
            // 
            this.btnBackStatus.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.ImageAndText;
            this.btnBackStatus.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnBackStatus.Name = "btnBackStatus";
            this.btnBackStatus.Size = new System.Drawing.Size(213, 20);
            this.btnBackStatus.Text = "正在进行题录自动更新或全文下载…    ";
            this.btnBackStatus.AutoToolTip = true;

            SynStatus.Name = "SynStatus";
            SynStatus.Text = "";
            SynStatus.Size = new System.Drawing.Size(50, 17);
            SynStatus.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            SynStatus.AutoToolTip = true;


            // 
            // menuItemSyncToggle
            // 
            this.menuItemSyncToggle.Name = "menuItemSyncToggle";
            this.menuItemSyncToggle.Size = new System.Drawing.Size(164, 22);
            this.menuItemSyncToggle.Text = "暂停/恢复同步(&T)";
            this.menuItemSyncToggle.Click += new System.EventHandler(this.menuItemSyncToggle_Click);
            // 
            // bibliographyInfoEdit1
            // 
            this.bibliographyInfoEdit1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.bibliographyInfoEdit1.Location = new System.Drawing.Point(0, 0);
            this.bibliographyInfoEdit1.Name = "bibliographyInfoEdit1";
            this.bibliographyInfoEdit1.Size = new System.Drawing.Size(372, 475);
            this.bibliographyInfoEdit1.TabIndex = 0;

            // 
            // bibliographiesList1
            // 
            this.bibliographiesList1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.bibliographiesList1.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.bibliographiesList1.Location = new System.Drawing.Point(0, 0);
            this.bibliographiesList1.Name = "bibliographiesList1";
            this.bibliographiesList1.Size = new System.Drawing.Size(188, 475);
            this.bibliographiesList1.TabIndex = 0;
            // 
            // groupContentArea
            // 
            this.groupContentArea.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupContentArea.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupContentArea.Location = new System.Drawing.Point(0, 0);
            this.groupContentArea.Name = "GroupContentArea";
            this.groupContentArea.Size = new System.Drawing.Size(188, 475);
            this.groupContentArea.TabIndex = 0;
            // 
            // treeTabViewControl
            // 
            this.treeTabViewControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeTabViewControl.Location = new System.Drawing.Point(0, 0);
            this.treeTabViewControl.Name = "treeTabViewControl";
            this.treeTabViewControl.Size = new System.Drawing.Size(284, 475);
            this.treeTabViewControl.TabIndex = 0;
            // 
            // bibAndMetadataPanel
            // 
            this.bibAndMetadataPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.bibAndMetadataPanel.Location = new System.Drawing.Point(0, 0);
            this.bibAndMetadataPanel.Name = "bibAndMetadataPanel";
            // 
            // bibAndMetadataPanel.Panel1
            // 
            this.bibAndMetadataPanel.Panel1.Controls.Add(this.bibliographiesList1);
            this.bibAndMetadataPanel.Panel1.BackColor = System.Drawing.SystemColors.Control;
            // 
            // bibAndMetadataPanel.Panel2
            // 
            this.bibAndMetadataPanel.Panel2.Controls.Add(this.bibliographyInfoEdit1);
            this.bibAndMetadataPanel.Panel2.BackColor = System.Drawing.SystemColors.Control;
            this.bibAndMetadataPanel.Size = new System.Drawing.Size(564, 475);
            this.bibAndMetadataPanel.SplitterDistance = 400;
            this.bibAndMetadataPanel.TabIndex = 0;
            // 
            // optionScrollBar
            // 
            this.optionScrollBar.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right));
            this.optionScrollBar.BackColor = System.Drawing.SystemColors.Window;
            this.optionScrollBar.BtnSpacing = 2;
            this.optionScrollBar.BtnWidthLong = 160;
            this.optionScrollBar.BtnWidthShort = 100;
            this.optionScrollBar.CloseBtnImage = global::EvleVo.KMS.Clients.UI.Resources.TagClose;
            this.optionScrollBar.DefaultBackgroundImage = global::EvleVo.KMS.Clients.UI.Resources.ToolBackground;
            this.optionScrollBar.Location = new System.Drawing.Point(0, 83);
            this.optionScrollBar.MouseOverBackgroundImage = global::EvleVo.KMS.Clients.UI.Resources.ToolbarBackground;
            this.optionScrollBar.MouseOverCloseBtnImage = global::EvleVo.KMS.Clients.UI.Resources.DeleteAll;
            this.optionScrollBar.Name = "optionScrollBar";
            this.optionScrollBar.SelectedBackgroundImage = null;
            this.optionScrollBar.Size = new System.Drawing.Size(854, 23);
            this.optionScrollBar.TabIndex = 2;
            this.optionScrollBar.Text = "scrollBar1";
            this.optionScrollBar.SelectedBackgroundImage = global::EvleVo.KMS.Clients.UI.Resources.Bottom;
            // 
            // fullTextToolBar1
            // 
            this.fullTextToolBar1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.fullTextToolBar1.Location = new System.Drawing.Point(0, 0);
            this.fullTextToolBar1.Name = "fullTextToolBar1";
            this.fullTextToolBar1.Size = new System.Drawing.Size(852, 62);
            this.fullTextToolBar1.TabIndex = 0;
            this.fullTextToolBar1.Visible = false;
            // 
            // userKnowledgeCardTool
            // 
            this.userKnowledgeCardTool.Dock = System.Windows.Forms.DockStyle.Fill;
            this.userKnowledgeCardTool.Location = new System.Drawing.Point(0, 0);
            this.userKnowledgeCardTool.Name = "userKnowledgeCardTool";
            this.userKnowledgeCardTool.Size = new System.Drawing.Size(852, 62);
            this.userKnowledgeCardTool.TabIndex = 0;
            this.userKnowledgeCardTool.Visible = false;
            // 
            // userTeamworkTool   工作组共享工具栏
            // 
            this.userTeamworkTool.Dock = System.Windows.Forms.DockStyle.Fill;
            this.userTeamworkTool.Location = new System.Drawing.Point(0, 0);
            this.userTeamworkTool.Name = "userTeamworkTool";
            this.userTeamworkTool.Size = new System.Drawing.Size(852, 62);
            this.userTeamworkTool.TabIndex = 0;
            this.userTeamworkTool.Visible = false;
            // 
            // Status
            // 
            this.Status.Name = "Status";
            this.Status.Size = new System.Drawing.Size(807, 17);
            this.Status.Spring = true;
            this.Status.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 

            // 
            // pdfReaderControl
            // 
            this.pdfReaderControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pdfReaderControl.Location = new System.Drawing.Point(0, 0);
            this.pdfReaderControl.Name = "PDFReader";
            this.pdfReaderControl.Size = new System.Drawing.Size(284, 475);
            this.pdfReaderControl.TabIndex = 0;

            // 
            // cusToolMenu
            // 
            this.cusToolMenu.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cusToolMenu.Location = new System.Drawing.Point(0, 0);
            this.cusToolMenu.Name = "cusToolMenu";
            this.cusToolMenu.Size = new System.Drawing.Size(852, 58);
            this.cusToolMenu.TabIndex = 0;
            this.cusToolMenu.Visible = true;
            // 
            // alertToolStrip
            //
            this.alertToolStrip.Dock = System.Windows.Forms.DockStyle.Fill;
            this.alertToolStrip.Location = new System.Drawing.Point(0, 0);
            this.alertToolStrip.Name = "alertToolStrip";
            this.alertToolStrip.Size = new System.Drawing.Size(852, 58);
            this.alertToolStrip.TabIndex = 0;
            this.alertToolStrip.Visible = true;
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
            this.contextMenuStrip1.Size = new System.Drawing.Size(153, 92);
            // 
            // 显示系统ToolStripMenuItem
            // 
            this.显示系统ToolStripMenuItem.Name = "显示系统ToolStripMenuItem";
            this.显示系统ToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.显示系统ToolStripMenuItem.Text = "显示系统";
            this.显示系统ToolStripMenuItem.Click += new System.EventHandler(this.显示系统ToolStripMenuItem_Click);
            // 
            // 隐藏系统ToolStripMenuItem
            // 
            this.隐藏系统ToolStripMenuItem.Name = "隐藏系统ToolStripMenuItem";
            this.隐藏系统ToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.隐藏系统ToolStripMenuItem.Text = "隐藏系统";
            this.隐藏系统ToolStripMenuItem.Click += new System.EventHandler(this.隐藏系统ToolStripMenuItem_Click);
            // 
            // 退出系统ToolStripMenuItem
            // 
            this.退出系统ToolStripMenuItem.Name = "退出系统ToolStripMenuItem";
            this.退出系统ToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.退出系统ToolStripMenuItem.Text = "退出系统";
            this.退出系统ToolStripMenuItem.Click += new System.EventHandler(this.退出系统ToolStripMenuItem_Click);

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
            // Helper
            // 
            this.Helper.HelpNamespace = "";

            // 
            // MainForm_New
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(854, 592);
            this.Controls.Add(this.optionScrollBar);
            this.Controls.Add(this.contentPanel);
            this.Controls.Add(this.toolsPanel);
            this.Controls.Add(this.menuStrip1);
            
            this.Controls.Add(this.PanelStatue);
            this.MainMenuStrip = this.menuStrip1;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Name = "EvleVo";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.toolsPanel.ResumeLayout(false);
            this.statusBar.ResumeLayout(false);
            this.statusBar.PerformLayout();
            this.PanelStatue.ResumeLayout(false);
            this.PanelStatue.PerformLayout();
            this.contentPanel.ResumeLayout(false);
            this.knowledgeCardPanel.ResumeLayout(false);
            this.contextMenuStrip1.ResumeLayout(false);
            this.leftRightPanel.Panel1.ResumeLayout(false);
            this.leftRightPanel.Panel2.ResumeLayout(false);
            this.leftRightPanel.ResumeLayout(false);
            this.bibAndMetadataPanel.Panel1.ResumeLayout(false);
            this.bibAndMetadataPanel.Panel2.ResumeLayout(false);
            this.bibAndMetadataPanel.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }




    }

}
