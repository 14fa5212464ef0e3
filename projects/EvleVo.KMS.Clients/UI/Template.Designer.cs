namespace EvleVo.KMS.Clients.UI
{
    partial class Template
    {
        private System.ComponentModel.IContainer components = null;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Template));
            System.Windows.Forms.TreeNode localTemplateNode = new System.Windows.Forms.TreeNode("NF本地模板");
            System.Windows.Forms.TreeNode journalTemplateNode = new System.Windows.Forms.TreeNode("期刊论文模板");
            System.Windows.Forms.TreeNode degreeTemplateNode = new System.Windows.Forms.TreeNode("学位论文模板");
            System.Windows.Forms.TreeNode experimentTemplateNode = new System.Windows.Forms.TreeNode("实验记录模板");
            System.Windows.Forms.TreeNode othersTemplateNode = new System.Windows.Forms.TreeNode("其他用途");
            System.Windows.Forms.TreeNode userTypeNode = new System.Windows.Forms.TreeNode("NF模板用途分类", new System.Windows.Forms.TreeNode[] {
            journalTemplateNode,
            degreeTemplateNode,
            experimentTemplateNode,
            othersTemplateNode});
            System.Windows.Forms.TreeNode userDefinedTemplateNode = new System.Windows.Forms.TreeNode("用户自定义模板");
            System.Windows.Forms.TreeNode writingSystemTemplateNode = new System.Windows.Forms.TreeNode("文字处理系统自带模板");
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.directorySearcher1 = new System.DirectoryServices.DirectorySearcher();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.添加模板ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.删除ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.btn_Add = new System.Windows.Forms.PictureBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel3 = new System.Windows.Forms.Panel();
            this.panel5 = new System.Windows.Forms.Panel();
            this.panel8 = new System.Windows.Forms.Panel();
            this.label2 = new System.Windows.Forms.Label();
            this.btn_close = new System.Windows.Forms.Button();
            this.btn_useTemplateCreate = new System.Windows.Forms.Button();
            this.panel7 = new System.Windows.Forms.Panel();
            this.lsv = new System.Windows.Forms.ListView();
            this.panel6 = new System.Windows.Forms.Panel();
            this.txt_find = new System.Windows.Forms.TextBox();
            this.btn_find = new System.Windows.Forms.Button();
            this.panel4 = new System.Windows.Forms.Panel();
            this.treeView1 = new System.Windows.Forms.TreeView();
            this.contextMenuStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.btn_Add)).BeginInit();
            this.panel1.SuspendLayout();
            this.panel3.SuspendLayout();
            this.panel5.SuspendLayout();
            this.panel8.SuspendLayout();
            this.panel7.SuspendLayout();
            this.panel6.SuspendLayout();
            this.panel4.SuspendLayout();
            this.SuspendLayout();
            // 
            // imageList1
            // 
            this.imageList1.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            this.imageList1.ImageSize = new System.Drawing.Size(20, 20);
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // directorySearcher1
            // 
            this.directorySearcher1.ClientTimeout = System.TimeSpan.Parse("-00:00:01");
            this.directorySearcher1.ServerPageTimeLimit = System.TimeSpan.Parse("-00:00:01");
            this.directorySearcher1.ServerTimeLimit = System.TimeSpan.Parse("-00:00:01");
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.添加模板ToolStripMenuItem,
            this.删除ToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(153, 70);
            this.contextMenuStrip1.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStrip1_Opening);
            // 
            // 添加模板ToolStripMenuItem
            // 
            this.添加模板ToolStripMenuItem.Name = "添加模板ToolStripMenuItem";
            this.添加模板ToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.添加模板ToolStripMenuItem.Text = "添加模板";
            this.添加模板ToolStripMenuItem.Click += new System.EventHandler(this.添加模板ToolStripMenuItem_Click);
            // 
            // 删除ToolStripMenuItem
            // 
            this.删除ToolStripMenuItem.Name = "删除ToolStripMenuItem";
            this.删除ToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.删除ToolStripMenuItem.Text = "删除";
            this.删除ToolStripMenuItem.Click += new System.EventHandler(this.删除ToolStripMenuItem_Click);
            // 
            // btn_Add
            // 
            this.btn_Add.Image = ((System.Drawing.Image)(resources.GetObject("btn_Add.Image")));
            this.btn_Add.Location = new System.Drawing.Point(321, 15);
            this.btn_Add.Name = "btn_Add";
            this.btn_Add.Size = new System.Drawing.Size(34, 26);
            this.btn_Add.TabIndex = 2;
            this.btn_Add.TabStop = false;
            this.toolTip1.SetToolTip(this.btn_Add, "添加模板");
            this.btn_Add.Click += new System.EventHandler(this.btn_Add_Click);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.panel3);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(615, 406);
            this.panel1.TabIndex = 1;
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.panel5);
            this.panel3.Controls.Add(this.panel4);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel3.Location = new System.Drawing.Point(0, 0);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(615, 406);
            this.panel3.TabIndex = 1;
            // 
            // panel5
            // 
            this.panel5.Controls.Add(this.panel8);
            this.panel5.Controls.Add(this.panel7);
            this.panel5.Controls.Add(this.panel6);
            this.panel5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel5.Location = new System.Drawing.Point(200, 0);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(415, 406);
            this.panel5.TabIndex = 1;
            // 
            // panel8
            // 
            this.panel8.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel8.Controls.Add(this.label2);
            this.panel8.Controls.Add(this.btn_close);
            this.panel8.Controls.Add(this.btn_useTemplateCreate);
            this.panel8.Location = new System.Drawing.Point(0, 331);
            this.panel8.Name = "panel8";
            this.panel8.Size = new System.Drawing.Size(415, 72);
            this.panel8.TabIndex = 2;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(19, 9);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(191, 12);
            this.label2.TabIndex = 2;
            this.label2.Text = "灰色部分模版,双击即可下载到本地";
            // 
            // btn_close
            // 
            this.btn_close.Location = new System.Drawing.Point(307, 34);
            this.btn_close.Name = "btn_close";
            this.btn_close.Size = new System.Drawing.Size(75, 23);
            this.btn_close.TabIndex = 1;
            this.btn_close.Text = "关闭";
            this.btn_close.UseVisualStyleBackColor = true;
            this.btn_close.Click += new System.EventHandler(this.btn_close_Click);
            // 
            // btn_useTemplateCreate
            // 
            this.btn_useTemplateCreate.Location = new System.Drawing.Point(21, 34);
            this.btn_useTemplateCreate.Name = "btn_useTemplateCreate";
            this.btn_useTemplateCreate.Size = new System.Drawing.Size(209, 23);
            this.btn_useTemplateCreate.TabIndex = 0;
            this.btn_useTemplateCreate.Text = "使用选中模版新建文稿";
            this.btn_useTemplateCreate.UseVisualStyleBackColor = true;
            this.btn_useTemplateCreate.Click += new System.EventHandler(this.btn_useTemplateCreate_Click);
            // 
            // panel7
            // 
            this.panel7.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel7.Controls.Add(this.lsv);
            this.panel7.Location = new System.Drawing.Point(0, 56);
            this.panel7.Name = "panel7";
            this.panel7.Size = new System.Drawing.Size(412, 278);
            this.panel7.TabIndex = 1;
            // 
            // lsv
            // 
            this.lsv.ContextMenuStrip = this.contextMenuStrip1;
            this.lsv.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lsv.FullRowSelect = true;
            this.lsv.GridLines = true;
            this.lsv.Location = new System.Drawing.Point(0, 0);
            this.lsv.Name = "lsv";
            this.lsv.Size = new System.Drawing.Size(412, 278);
            this.lsv.SmallImageList = this.imageList1;
            this.lsv.TabIndex = 0;
            this.lsv.UseCompatibleStateImageBehavior = false;
            this.lsv.View = System.Windows.Forms.View.Details;
            this.lsv.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.lsv_MouseDoubleClick);
            // 
            // panel6
            // 
            this.panel6.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel6.Controls.Add(this.btn_Add);
            this.panel6.Controls.Add(this.txt_find);
            this.panel6.Controls.Add(this.btn_find);
            this.panel6.Location = new System.Drawing.Point(0, 3);
            this.panel6.Name = "panel6";
            this.panel6.Size = new System.Drawing.Size(415, 56);
            this.panel6.TabIndex = 0;
            // 
            // txt_find
            // 
            this.txt_find.Location = new System.Drawing.Point(4, 15);
            this.txt_find.Name = "txt_find";
            this.txt_find.Size = new System.Drawing.Size(215, 21);
            this.txt_find.TabIndex = 0;
            this.txt_find.TextChanged += new System.EventHandler(this.txt_find_TextChanged);
            // 
            // btn_find
            // 
            this.btn_find.Location = new System.Drawing.Point(239, 13);
            this.btn_find.Name = "btn_find";
            this.btn_find.Size = new System.Drawing.Size(75, 23);
            this.btn_find.TabIndex = 1;
            this.btn_find.Text = "检索";
            this.btn_find.UseVisualStyleBackColor = true;
            this.btn_find.Click += new System.EventHandler(this.btn_find_Click);
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.treeView1);
            this.panel4.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel4.Location = new System.Drawing.Point(0, 0);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(200, 406);
            this.panel4.TabIndex = 0;
            // 
            // treeView1
            // 
            this.treeView1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.treeView1.Indent = 19;
            this.treeView1.ItemHeight = 20;
            this.treeView1.Location = new System.Drawing.Point(12, 12);
            this.treeView1.Name = "treeView1";
            localTemplateNode.Checked = true;
            localTemplateNode.Name = "localTemplate";
            localTemplateNode.Text = "NF本地模板";
            journalTemplateNode.Name = "journalTemplate";
            journalTemplateNode.Text = "期刊论文模板";
            degreeTemplateNode.Name = "degreeTemplate";
            degreeTemplateNode.Text = "学位论文模板";
            experimentTemplateNode.Name = "experimentTemplate";
            experimentTemplateNode.Text = "实验记录模板";
            othersTemplateNode.Name = "OthersTemplate";
            othersTemplateNode.Text = "其他用途";
            userTypeNode.Name = "userType";
            userTypeNode.Text = "NF模板用途分类";
            userDefinedTemplateNode.Name = "userDefinedTemplate";
            userDefinedTemplateNode.Text = "用户自定义模板";
            writingSystemTemplateNode.Name = "writingSystemTemplate";
            writingSystemTemplateNode.Text = "文字处理系统自带模板";
            this.treeView1.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
            localTemplateNode,
            userTypeNode,
            userDefinedTemplateNode,
            writingSystemTemplateNode});
            this.treeView1.Size = new System.Drawing.Size(182, 382);
            this.treeView1.TabIndex = 0;
            this.treeView1.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeView1_AfterSelect);
            // 
            // Template
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(615, 406);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Template";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "模板";
            this.Load += new System.EventHandler(this.Template_Load);
            this.contextMenuStrip1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.btn_Add)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.panel5.ResumeLayout(false);
            this.panel8.ResumeLayout(false);
            this.panel8.PerformLayout();
            this.panel7.ResumeLayout(false);
            this.panel6.ResumeLayout(false);
            this.panel6.PerformLayout();
            this.panel4.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ImageList imageList1;
        private System.DirectoryServices.DirectorySearcher directorySearcher1;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem 添加模板ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 删除ToolStripMenuItem;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Panel panel5;
        private System.Windows.Forms.Panel panel8;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button btn_close;
        private System.Windows.Forms.Button btn_useTemplateCreate;
        private System.Windows.Forms.Panel panel7;
        private System.Windows.Forms.ListView lsv;
        private System.Windows.Forms.Panel panel6;
        private System.Windows.Forms.PictureBox btn_Add;
        private System.Windows.Forms.TextBox txt_find;
        private System.Windows.Forms.Button btn_find;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.TreeView treeView1;
    }
}
