namespace EvleVo.KMS.Clients.UI
{
    partial class JournalNameManager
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

        #region Windows 窗体设计器生成的代码

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(JournalNameManager));
            System.Windows.Forms.TreeNode treeNode1 = new System.Windows.Forms.TreeNode("期刊");
            System.Windows.Forms.TreeNode treeNode2 = new System.Windows.Forms.TreeNode("出版社");
            System.Windows.Forms.TreeNode treeNode3 = new System.Windows.Forms.TreeNode("学位授予单位");
            System.Windows.Forms.TreeNode treeNode4 = new System.Windows.Forms.TreeNode("城市");
            System.Windows.Forms.TreeNode treeNode5 = new System.Windows.Forms.TreeNode("国家");
            System.Windows.Forms.TreeNode treeNode6 = new System.Windows.Forms.TreeNode("媒体国家城市字典", new System.Windows.Forms.TreeNode[] {
            treeNode1,
            treeNode2,
            treeNode3,
            treeNode4,
            treeNode5});
            this.lsvJournalName = new System.Windows.Forms.ListView();
            this.colJournalName = new System.Windows.Forms.ColumnHeader();
            this.colForeignName = new System.Windows.Forms.ColumnHeader();
            this.colAPAName = new System.Windows.Forms.ColumnHeader();
            this.colSCIName = new System.Windows.Forms.ColumnHeader();
            this.colISO4Name = new System.Windows.Forms.ColumnHeader();
            this.colPubMedName = new System.Windows.Forms.ColumnHeader();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.btnClose = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.tstxtJournalName = new System.Windows.Forms.ToolStripTextBox();
            this.tsbtnSearch = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbtnAdd = new System.Windows.Forms.ToolStripButton();
            this.tsbtnUpdate = new System.Windows.Forms.ToolStripButton();
            this.tsbtnDel = new System.Windows.Forms.ToolStripButton();
            this.StripLabelStatue = new System.Windows.Forms.ToolStripLabel();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.linkLabelChinese = new System.Windows.Forms.LinkLabel();
            this.linkLabelChineseForeign = new System.Windows.Forms.LinkLabel();
            this.linkLabelForeign = new System.Windows.Forms.LinkLabel();
            this.labelAll = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.linkAll = new System.Windows.Forms.LinkLabel();
            this.label4 = new System.Windows.Forms.Label();
            this.tvDictionary = new System.Windows.Forms.TreeView();
            this.panel1.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // lsvJournalName
            // 
            this.lsvJournalName.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colJournalName,
            this.colForeignName,
            this.colAPAName,
            this.colSCIName,
            this.colISO4Name,
            this.colPubMedName});
            this.lsvJournalName.FullRowSelect = true;
            this.lsvJournalName.GridLines = true;
            this.lsvJournalName.HideSelection = false;
            this.lsvJournalName.LargeImageList = this.imageList1;
            this.lsvJournalName.Location = new System.Drawing.Point(176, 36);
            this.lsvJournalName.MultiSelect = false;
            this.lsvJournalName.Name = "lsvJournalName";
            this.lsvJournalName.ShowItemToolTips = true;
            this.lsvJournalName.Size = new System.Drawing.Size(665, 374);
            this.lsvJournalName.SmallImageList = this.imageList1;
            this.lsvJournalName.TabIndex = 1;
            this.lsvJournalName.UseCompatibleStateImageBehavior = false;
            this.lsvJournalName.View = System.Windows.Forms.View.Details;
            this.lsvJournalName.VirtualMode = true;
            this.lsvJournalName.RetrieveVirtualItem += new System.Windows.Forms.RetrieveVirtualItemEventHandler(this.lsvJournalName_RetrieveVirtualItem);
            this.lsvJournalName.SelectedIndexChanged += new System.EventHandler(this.lsvJournalName_SelectedIndexChanged);
            this.lsvJournalName.KeyDown += new System.Windows.Forms.KeyEventHandler(this.lsvJournalName_KeyDown);
            this.lsvJournalName.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.lsvJournalName_MouseDoubleClick);
            // 
            // colJournalName
            // 
            this.colJournalName.Text = "期刊名称";
            this.colJournalName.Width = 180;
            // 
            // colForeignName
            // 
            this.colForeignName.Text = "外文名称";
            this.colForeignName.Width = 120;
            // 
            // colAPAName
            // 
            this.colAPAName.Text = "APA缩写";
            this.colAPAName.Width = 87;
            // 
            // colSCIName
            // 
            this.colSCIName.Text = "SCI缩写";
            this.colSCIName.Width = 87;
            // 
            // colISO4Name
            // 
            this.colISO4Name.Text = "IS04缩写";
            this.colISO4Name.Width = 87;
            // 
            // colPubMedName
            // 
            this.colPubMedName.Text = "PubMed缩写";
            this.colPubMedName.Width = 87;
            // 
            // imageList1
            // 
            this.imageList1.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            this.imageList1.ImageSize = new System.Drawing.Size(1, 18);
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // btnClose
            // 
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Location = new System.Drawing.Point(766, 418);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 2;
            this.btnClose.Text = "关闭";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.toolStrip1);
            this.panel1.Location = new System.Drawing.Point(176, 8);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(665, 26);
            this.panel1.TabIndex = 3;
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tstxtJournalName,
            this.tsbtnSearch,
            this.toolStripSeparator1,
            this.tsbtnAdd,
            this.tsbtnUpdate,
            this.tsbtnDel,
            this.StripLabelStatue});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(665, 25);
            this.toolStrip1.TabIndex = 0;
            // 
            // tstxtJournalName
            // 
            this.tstxtJournalName.Name = "tstxtJournalName";
            this.tstxtJournalName.Size = new System.Drawing.Size(300, 25);
            this.tstxtJournalName.ToolTipText = "敲入回车开始检索";
            this.tstxtJournalName.KeyDown += new System.Windows.Forms.KeyEventHandler(this.TextBox_KeyDown);
            this.tstxtJournalName.TextChanged += new System.EventHandler(this.tstxtJournalName_TextChanged);
            // 
            // tsbtnSearch
            // 
            this.tsbtnSearch.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbtnSearch.Image = ((System.Drawing.Image)(resources.GetObject("tsbtnSearch.Image")));
            this.tsbtnSearch.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbtnSearch.Name = "tsbtnSearch";
            this.tsbtnSearch.Size = new System.Drawing.Size(23, 22);
            this.tsbtnSearch.ToolTipText = "搜索期刊名称信息";
            this.tsbtnSearch.Click += new System.EventHandler(this.tsbtnSearch_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // tsbtnAdd
            // 
            this.tsbtnAdd.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbtnAdd.Image = ((System.Drawing.Image)(resources.GetObject("tsbtnAdd.Image")));
            this.tsbtnAdd.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbtnAdd.Name = "tsbtnAdd";
            this.tsbtnAdd.Size = new System.Drawing.Size(23, 22);
            this.tsbtnAdd.ToolTipText = "创建期刊名称信息";
            this.tsbtnAdd.Click += new System.EventHandler(this.tsbtnAdd_Click);
            // 
            // tsbtnUpdate
            // 
            this.tsbtnUpdate.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbtnUpdate.Image = ((System.Drawing.Image)(resources.GetObject("tsbtnUpdate.Image")));
            this.tsbtnUpdate.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbtnUpdate.Name = "tsbtnUpdate";
            this.tsbtnUpdate.Size = new System.Drawing.Size(23, 22);
            this.tsbtnUpdate.Text = "=";
            this.tsbtnUpdate.ToolTipText = "修改期刊名称信息";
            this.tsbtnUpdate.Click += new System.EventHandler(this.tsbtnUpdate_Click);
            // 
            // tsbtnDel
            // 
            this.tsbtnDel.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbtnDel.Image = ((System.Drawing.Image)(resources.GetObject("tsbtnDel.Image")));
            this.tsbtnDel.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbtnDel.Name = "tsbtnDel";
            this.tsbtnDel.Size = new System.Drawing.Size(23, 22);
            this.tsbtnDel.ToolTipText = "删除期刊名称信息";
            this.tsbtnDel.Click += new System.EventHandler(this.tsbtnDel_Click);
            // 
            // StripLabelStatue
            // 
            this.StripLabelStatue.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.StripLabelStatue.Name = "StripLabelStatue";
            this.StripLabelStatue.Size = new System.Drawing.Size(71, 22);
            this.StripLabelStatue.Text = "正在检索...";
            // 
            // linkLabelChinese
            // 
            this.linkLabelChinese.AutoSize = true;
            this.linkLabelChinese.LinkArea = new System.Windows.Forms.LinkArea(0, 100);
            this.linkLabelChinese.Location = new System.Drawing.Point(343, 422);
            this.linkLabelChinese.Name = "linkLabelChinese";
            this.linkLabelChinese.Size = new System.Drawing.Size(11, 19);
            this.linkLabelChinese.TabIndex = 4;
            this.linkLabelChinese.TabStop = true;
            this.linkLabelChinese.Text = "0";
            this.linkLabelChinese.UseCompatibleTextRendering = true;
            this.linkLabelChinese.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelChinese_LinkClicked);
            // 
            // linkLabelChineseForeign
            // 
            this.linkLabelChineseForeign.AutoSize = true;
            this.linkLabelChineseForeign.LinkArea = new System.Windows.Forms.LinkArea(0, 100);
            this.linkLabelChineseForeign.Location = new System.Drawing.Point(543, 422);
            this.linkLabelChineseForeign.Name = "linkLabelChineseForeign";
            this.linkLabelChineseForeign.Size = new System.Drawing.Size(11, 19);
            this.linkLabelChineseForeign.TabIndex = 5;
            this.linkLabelChineseForeign.TabStop = true;
            this.linkLabelChineseForeign.Text = "0";
            this.linkLabelChineseForeign.UseCompatibleTextRendering = true;
            this.linkLabelChineseForeign.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelChineseForeign_LinkClicked);
            // 
            // linkLabelForeign
            // 
            this.linkLabelForeign.AutoSize = true;
            this.linkLabelForeign.LinkArea = new System.Windows.Forms.LinkArea(0, 100);
            this.linkLabelForeign.Location = new System.Drawing.Point(656, 422);
            this.linkLabelForeign.Name = "linkLabelForeign";
            this.linkLabelForeign.Size = new System.Drawing.Size(11, 19);
            this.linkLabelForeign.TabIndex = 6;
            this.linkLabelForeign.TabStop = true;
            this.linkLabelForeign.Text = "0";
            this.linkLabelForeign.UseCompatibleTextRendering = true;
            this.linkLabelForeign.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelForeign_LinkClicked);
            // 
            // labelAll
            // 
            this.labelAll.AutoSize = true;
            this.labelAll.Location = new System.Drawing.Point(174, 423);
            this.labelAll.Name = "labelAll";
            this.labelAll.Size = new System.Drawing.Size(53, 12);
            this.labelAll.TabIndex = 7;
            this.labelAll.Text = "全部期刊";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(379, 423);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(161, 12);
            this.label2.TabIndex = 9;
            this.label2.Text = "条，含有外文名称的中文期刊";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(576, 423);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(77, 12);
            this.label3.TabIndex = 10;
            this.label3.Text = "条，外文期刊";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(689, 423);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(17, 12);
            this.label1.TabIndex = 11;
            this.label1.Text = "条";
            // 
            // linkAll
            // 
            this.linkAll.AutoSize = true;
            this.linkAll.LinkArea = new System.Windows.Forms.LinkArea(0, 100);
            this.linkAll.Location = new System.Drawing.Point(229, 422);
            this.linkAll.Name = "linkAll";
            this.linkAll.Size = new System.Drawing.Size(11, 19);
            this.linkAll.TabIndex = 12;
            this.linkAll.TabStop = true;
            this.linkAll.Text = "0";
            this.linkAll.UseCompatibleTextRendering = true;
            this.linkAll.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkAll_LinkClicked);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(264, 422);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(77, 12);
            this.label4.TabIndex = 13;
            this.label4.Text = "条，中文期刊";
            // 
            // tvDictionary
            // 
            this.tvDictionary.HideSelection = false;
            this.tvDictionary.Location = new System.Drawing.Point(12, 8);
            this.tvDictionary.Name = "tvDictionary";
            treeNode1.Name = "NodeJournalName";
            treeNode1.Text = "期刊";
            treeNode2.Name = "NodePublisher";
            treeNode2.Text = "出版社";
            treeNode3.Name = "NodeGrantDrgreeUnit";
            treeNode3.Text = "学位授予单位";
            treeNode4.Name = "NodeCity";
            treeNode4.Text = "城市";
            treeNode5.Name = "NodeCountry";
            treeNode5.Text = "国家";
            treeNode6.Name = "NodeMediaCountryCityDictionary";
            treeNode6.Text = "媒体国家城市字典";
            this.tvDictionary.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
            treeNode6});
            this.tvDictionary.Size = new System.Drawing.Size(158, 402);
            this.tvDictionary.TabIndex = 14;
            this.tvDictionary.BeforeSelect += new System.Windows.Forms.TreeViewCancelEventHandler(this.tvDictionary_BeforeSelect);
            this.tvDictionary.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.tvDictionary_AfterSelect);
            // 
            // JournalNameManager
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(853, 453);
            this.Controls.Add(this.tvDictionary);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.linkAll);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.labelAll);
            this.Controls.Add(this.linkLabelForeign);
            this.Controls.Add(this.linkLabelChineseForeign);
            this.Controls.Add(this.linkLabelChinese);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.lsvJournalName);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "JournalNameManager";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "媒体国家城市字典";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.JournalNameManager_FormClosing);
            this.Load += new System.EventHandler(this.JournalNameManager_Load);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ListView lsvJournalName;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripTextBox tstxtJournalName;
        private System.Windows.Forms.ToolStripButton tsbtnSearch;
        private System.Windows.Forms.ToolStripButton tsbtnAdd;
        private System.Windows.Forms.ToolStripButton tsbtnUpdate;
        private System.Windows.Forms.ToolStripButton tsbtnDel;
        private System.Windows.Forms.ColumnHeader colJournalName;
        private System.Windows.Forms.ColumnHeader colAPAName;
        private System.Windows.Forms.ColumnHeader colSCIName;
        private System.Windows.Forms.ColumnHeader colISO4Name;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.ColumnHeader colForeignName;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.LinkLabel linkLabelChinese;
        private System.Windows.Forms.LinkLabel linkLabelChineseForeign;
        private System.Windows.Forms.LinkLabel linkLabelForeign;
        private System.Windows.Forms.Label labelAll;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ToolStripLabel StripLabelStatue;
        private System.Windows.Forms.LinkLabel linkAll;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TreeView tvDictionary;
        private System.Windows.Forms.ColumnHeader colPubMedName;
    }
}
