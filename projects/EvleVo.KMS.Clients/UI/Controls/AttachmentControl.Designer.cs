using System.ComponentModel;
using System.Windows.Forms;
using EvleVo.KMS.Clients.Controls;
using EvleVo.KMS.Clients.Model;
using System;
using Ixririo.EvleVo.Model;
using Ixririo.EvleVo.Tool;
using System.Collections.Generic;
using EvleVo.KMS.Clients.UI.Controls;
namespace EvleVo.KMS.Clients.UI.Controls
{
    partial class AttachmentControl
    {
        /// <summary> 
        /// 必需的设计器变量。
        /// </summary>
        private IContainer components = null;
        private System.Windows.Forms.ListView ListviewSlave;
        private System.Windows.Forms.ImageList SlavesImages;
        private ToolStripMenuItem 添加ToolStripMenuItem;
        private ToolStripMenuItem 文件ToolStripMenuItem1;
        private ToolStripMenuItem 网络连接UToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripMenuItem 重命名ToolStripMenuItem;
        private ToolStripMenuItem 编辑连接ToolStripMenuItem;
        private ToolStripMenuItem 删除ToolStripMenuItem1;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripMenuItem toolStripFullText;
        private ToolStripMenuItem toolStripURL;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem 打开ToolStripMenuItem;
        private ToolStripMenuItem 全部选择ToolStripMenuItem;
        private ToolStripMenuItem 查看方式ToolStripMenuItem;
        private ToolStripMenuItem 显示大图标ToolStripMenuItem;
        private ToolStripMenuItem 显示列表ToolStripMenuItem;
        public ContextMenuStrip contextMenuStrip1;
        private bool _isBindSlaves = false;
        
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

        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.ListviewSlave = new System.Windows.Forms.ListView();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.添加ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.文件ToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.网络连接UToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.重命名ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.编辑连接ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.删除ToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripFullText = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripURL = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.打开ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.全部选择ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.查看方式ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.显示大图标ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.显示列表ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.SlavesImages = new System.Windows.Forms.ImageList(this.components);
            this.contextMenuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // ListviewSlave
            // 
            this.ListviewSlave.ContextMenuStrip = this.contextMenuStrip1;
            this.ListviewSlave.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ListviewSlave.FullRowSelect = true;
            this.ListviewSlave.LabelEdit = true;
            this.ListviewSlave.LargeImageList = this.SlavesImages;
            this.ListviewSlave.Location = new System.Drawing.Point(0, 0);
            this.ListviewSlave.Name = "ListviewSlave";
            this.ListviewSlave.Size = new System.Drawing.Size(197, 561);
            this.ListviewSlave.SmallImageList = this.SlavesImages;
            this.ListviewSlave.TabIndex = 11;
            this.ListviewSlave.UseCompatibleStateImageBehavior = false;
            this.ListviewSlave.AfterLabelEdit += new System.Windows.Forms.LabelEditEventHandler(this.ListviewSlave_AfterLabelEdit);
            this.ListviewSlave.ItemMouseHover += new System.Windows.Forms.ListViewItemMouseHoverEventHandler(this.ListviewSlave_ItemMouseHover);
            this.ListviewSlave.DoubleClick += new System.EventHandler(this.ListviewSlave_DoubleClick);
            this.ListviewSlave.KeyUp += new System.Windows.Forms.KeyEventHandler(this.ListviewSlave_KeyUp);
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.添加ToolStripMenuItem,
            this.toolStripSeparator2,
            this.重命名ToolStripMenuItem,
            this.编辑连接ToolStripMenuItem,
            this.删除ToolStripMenuItem1,
            this.toolStripSeparator3,
            this.toolStripFullText,
            this.toolStripURL,
            this.toolStripSeparator1,
            this.打开ToolStripMenuItem,
            this.全部选择ToolStripMenuItem,
            this.查看方式ToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(143, 220);
            this.contextMenuStrip1.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStrip1_Opening);
            // 
            // 添加ToolStripMenuItem
            // 
            this.添加ToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.文件ToolStripMenuItem1,
            this.网络连接UToolStripMenuItem});
            this.添加ToolStripMenuItem.Name = "添加ToolStripMenuItem";
            this.添加ToolStripMenuItem.Size = new System.Drawing.Size(142, 22);
            this.添加ToolStripMenuItem.Text = "添加(&A)";
            // 
            // 文件ToolStripMenuItem1
            // 
            this.文件ToolStripMenuItem1.Name = "文件ToolStripMenuItem1";
            this.文件ToolStripMenuItem1.Size = new System.Drawing.Size(136, 22);
            this.文件ToolStripMenuItem1.Text = "文件(&F)";
            this.文件ToolStripMenuItem1.Click += new System.EventHandler(this.文件ToolStripMenuItem1_Click);
            // 
            // 网络连接UToolStripMenuItem
            // 
            this.网络连接UToolStripMenuItem.Name = "网络连接UToolStripMenuItem";
            this.网络连接UToolStripMenuItem.Size = new System.Drawing.Size(136, 22);
            this.网络连接UToolStripMenuItem.Text = "网络链接(&U)";
            this.网络连接UToolStripMenuItem.Click += new System.EventHandler(this.网络链接ToolStripMenuItem_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(139, 6);
            // 
            // 重命名ToolStripMenuItem
            // 
            this.重命名ToolStripMenuItem.Name = "重命名ToolStripMenuItem";
            this.重命名ToolStripMenuItem.Size = new System.Drawing.Size(142, 22);
            this.重命名ToolStripMenuItem.Text = "重命名(&R)";
            this.重命名ToolStripMenuItem.Click += new System.EventHandler(this.重命名ToolStripMenuItem_Click);
            // 
            // 编辑连接ToolStripMenuItem
            // 
            this.编辑连接ToolStripMenuItem.Name = "编辑连接ToolStripMenuItem";
            this.编辑连接ToolStripMenuItem.Size = new System.Drawing.Size(142, 22);
            this.编辑连接ToolStripMenuItem.Text = "编辑链接(&E)";
            this.编辑连接ToolStripMenuItem.Click += new System.EventHandler(this.编辑连接ToolStripMenuItem_Click);
            // 
            // 删除ToolStripMenuItem1
            // 
            this.删除ToolStripMenuItem1.Name = "删除ToolStripMenuItem1";
            this.删除ToolStripMenuItem1.Size = new System.Drawing.Size(142, 22);
            this.删除ToolStripMenuItem1.Text = "删除";
            this.删除ToolStripMenuItem1.Click += new System.EventHandler(this.删除ToolStripMenuItem1_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(139, 6);
            // 
            // toolStripFullText
            // 
            this.toolStripFullText.Name = "toolStripFullText";
            this.toolStripFullText.Size = new System.Drawing.Size(142, 22);
            this.toolStripFullText.Text = "设为全文文件";
            this.toolStripFullText.Click += new System.EventHandler(this.toolStripFullText_Click);
            // 
            // toolStripURL
            // 
            this.toolStripURL.Name = "toolStripURL";
            this.toolStripURL.Size = new System.Drawing.Size(142, 22);
            this.toolStripURL.Text = "设为默认URL";
            this.toolStripURL.Click += new System.EventHandler(this.toolStripURL_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(139, 6);
            // 
            // 打开ToolStripMenuItem
            // 
            this.打开ToolStripMenuItem.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.打开ToolStripMenuItem.Name = "打开ToolStripMenuItem";
            this.打开ToolStripMenuItem.Size = new System.Drawing.Size(142, 22);
            this.打开ToolStripMenuItem.Text = "打开(&O)";
            this.打开ToolStripMenuItem.Click += new System.EventHandler(this.ListviewSlave_DoubleClick);
            // 
            // 全部选择ToolStripMenuItem
            // 
            this.全部选择ToolStripMenuItem.Name = "全部选择ToolStripMenuItem";
            this.全部选择ToolStripMenuItem.Size = new System.Drawing.Size(142, 22);
            this.全部选择ToolStripMenuItem.Text = "全部选择(&S)";
            this.全部选择ToolStripMenuItem.Click += new System.EventHandler(this.全部选择ToolStripMenuItem_Click);
            // 
            // 查看方式ToolStripMenuItem
            // 
            this.查看方式ToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.显示大图标ToolStripMenuItem,
            this.显示列表ToolStripMenuItem});
            this.查看方式ToolStripMenuItem.Name = "查看方式ToolStripMenuItem";
            this.查看方式ToolStripMenuItem.Size = new System.Drawing.Size(142, 22);
            this.查看方式ToolStripMenuItem.Text = "查看方式";
            // 
            // 显示大图标ToolStripMenuItem
            // 
            this.显示大图标ToolStripMenuItem.Checked = true;
            this.显示大图标ToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.显示大图标ToolStripMenuItem.Name = "显示大图标ToolStripMenuItem";
            this.显示大图标ToolStripMenuItem.Size = new System.Drawing.Size(118, 22);
            this.显示大图标ToolStripMenuItem.Text = "显示图标";
            this.显示大图标ToolStripMenuItem.Click += new System.EventHandler(this.显示大图标ToolStripMenuItem_Click);
            // 
            // 显示列表ToolStripMenuItem
            // 
            this.显示列表ToolStripMenuItem.Name = "显示列表ToolStripMenuItem";
            this.显示列表ToolStripMenuItem.Size = new System.Drawing.Size(118, 22);
            this.显示列表ToolStripMenuItem.Text = "显示列表";
            this.显示列表ToolStripMenuItem.Click += new System.EventHandler(this.显示列表ToolStripMenuItem_Click);
            // 
            // SlavesImages
            // 
            this.SlavesImages.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            this.SlavesImages.ImageSize = new System.Drawing.Size(20, 20);
            this.SlavesImages.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // AttachmentControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.ListviewSlave);
            this.Name = "AttachmentControl";
            this.Size = new System.Drawing.Size(197, 561);
            this.contextMenuStrip1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private ToolTip toolTip1 = new ToolTip();
    }
}
