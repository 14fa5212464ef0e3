namespace EvleVo.KMS.Clients.UI.Controls
{
    /// <summary>
    /// 工具菜单栏
    /// </summary>
    partial class CusToolMenu
    {
        /// <summary> 
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.FlowLayoutPanel toolStrip1;
        /// <summary>
        /// 插到到word按钮
        /// </summary>
        private System.Windows.Forms.PictureBox tlBtnInsertToWord;
        /// <summary>
        /// 新建题录按钮
        /// </summary>
        private System.Windows.Forms.PictureBox tlBtnCreateTiLu;
        /// <summary>
        /// 添加文件按钮
        /// </summary>
        private System.Windows.Forms.PictureBox tlBtnAddWenJian;
        /// <summary>
        /// 导入题录按钮
        /// </summary>
        private System.Windows.Forms.PictureBox tlBtnImportTiLu;
        /// <summary>
        /// 分享按钮
        /// </summary>
        private System.Windows.Forms.PictureBox tlBtnShare;
        /// <summary>
        /// 帮助按钮
        /// </summary>
        private System.Windows.Forms.PictureBox tlBtnOnLineHelp;
        /// <summary>
        /// 添加标签按钮
        /// </summary>
        private System.Windows.Forms.PictureBox PictureBoxAddTag;

        private System.Windows.Forms.PictureBox tlBtnSystemMessag;

        private System.Windows.Forms.PictureBox tlBtnOwnCenter;

        private System.Windows.Forms.PictureBox tlBtnInMessage;

        private System.Windows.Forms.PictureBox tlBtnOwnCG;

        private System.Windows.Forms.ToolTip toolTip1;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CusToolMenu));
            this.toolStrip1 = new System.Windows.Forms.FlowLayoutPanel();
            this.tlBtnInsertToWord = new System.Windows.Forms.PictureBox();
            this.tlBtnCreateTiLu = new System.Windows.Forms.PictureBox();
            this.PictureBoxAddTag = new System.Windows.Forms.PictureBox();
            this.tlBtnAddWenJian = new System.Windows.Forms.PictureBox();
            this.tlBtnImportTiLu = new System.Windows.Forms.PictureBox();
            this.tlBtnShare = new System.Windows.Forms.PictureBox();
            this.tlBtnOnLineHelp = new System.Windows.Forms.PictureBox();
            this.tlBtnOwnCenter = new System.Windows.Forms.PictureBox();
            this.tlBtnInMessage = new System.Windows.Forms.PictureBox();
            this.tlBtnOwnCG = new System.Windows.Forms.PictureBox();
            this.tlBtnSystemMessag = new System.Windows.Forms.PictureBox();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.toolStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tlBtnInsertToWord)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tlBtnCreateTiLu)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PictureBoxAddTag)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tlBtnAddWenJian)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tlBtnImportTiLu)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tlBtnShare)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tlBtnOnLineHelp)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tlBtnOwnCenter)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tlBtnInMessage)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tlBtnOwnCG)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tlBtnSystemMessag)).BeginInit();
            this.SuspendLayout();
            // 
            // toolStrip1
            // 
            this.toolStrip1.BackColor = System.Drawing.Color.Transparent;
            this.toolStrip1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.toolStrip1.Controls.Add(this.tlBtnInsertToWord);
            this.toolStrip1.Controls.Add(this.tlBtnCreateTiLu);
            this.toolStrip1.Controls.Add(this.PictureBoxAddTag);
            this.toolStrip1.Controls.Add(this.tlBtnAddWenJian);
            this.toolStrip1.Controls.Add(this.tlBtnImportTiLu);
            this.toolStrip1.Controls.Add(this.tlBtnShare);
            this.toolStrip1.Controls.Add(this.tlBtnOnLineHelp);
            this.toolStrip1.Controls.Add(this.tlBtnOwnCenter);
            this.toolStrip1.Controls.Add(this.tlBtnInMessage);
            this.toolStrip1.Controls.Add(this.tlBtnOwnCG);
            this.toolStrip1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(772, 66);
            this.toolStrip1.TabIndex = 0;
            this.toolStrip1.Text = "toolStrip1";

            // 
            // tlBtnInsertToWord
            // 
            this.tlBtnInsertToWord.Image = ((System.Drawing.Image)(resources.GetObject("tlBtnInsertToWord.Image")));
            this.tlBtnInsertToWord.Location = new System.Drawing.Point(1, 1);
            this.tlBtnInsertToWord.Margin = new System.Windows.Forms.Padding(1, 1, 1, 1);
            this.tlBtnInsertToWord.Name = "tlBtnInsertToWord";
            this.tlBtnInsertToWord.Size = new System.Drawing.Size(69, 63);
            this.tlBtnInsertToWord.TabIndex = 0;
            this.tlBtnInsertToWord.TabStop = false;
            this.tlBtnInsertToWord.Click += new System.EventHandler(this.tlBtnInsertToWord_Click);
            this.tlBtnInsertToWord.MouseDown += new System.Windows.Forms.MouseEventHandler(this.tlBtnInsertToWord_MouseDown);
            this.tlBtnInsertToWord.MouseLeave += new System.EventHandler(this.tlBtnInsertToWord_MouseLeave);
            this.tlBtnInsertToWord.MouseMove += new System.Windows.Forms.MouseEventHandler(this.tlBtnInsertToWord_MouseMove);
            // 
            // tlBtnCreateTiLu
            // 
            this.tlBtnCreateTiLu.Image = ((System.Drawing.Image)(resources.GetObject("tlBtnCreateTiLu.Image")));
            this.tlBtnCreateTiLu.Location = new System.Drawing.Point(72, 1);
            this.tlBtnCreateTiLu.Margin = new System.Windows.Forms.Padding(1, 1, 1, 1);
            this.tlBtnCreateTiLu.Name = "tlBtnCreateTiLu";
            this.tlBtnCreateTiLu.Size = new System.Drawing.Size(59, 63);
            this.tlBtnCreateTiLu.TabIndex = 1;
            this.tlBtnCreateTiLu.TabStop = false;
            this.tlBtnCreateTiLu.Click += new System.EventHandler(this.tlBtnCreateTiLu_Click);
            this.tlBtnCreateTiLu.MouseDown += new System.Windows.Forms.MouseEventHandler(this.tlBtnCreateTiLu_MouseDown);
            this.tlBtnCreateTiLu.MouseLeave += new System.EventHandler(this.tlBtnCreateTiLu_MouseLeave);
            this.tlBtnCreateTiLu.MouseMove += new System.Windows.Forms.MouseEventHandler(this.tlBtnCreateTiLu_MouseMove);
            // 
            // PictureBoxAddTag
            // 
            this.PictureBoxAddTag.Image = ((System.Drawing.Image)(resources.GetObject("PictureBoxAddTag.Image")));
            this.PictureBoxAddTag.Location = new System.Drawing.Point(133, 1);
            this.PictureBoxAddTag.Margin = new System.Windows.Forms.Padding(1, 1, 1, 1);
            this.PictureBoxAddTag.Name = "PictureBoxAddTag";
            this.PictureBoxAddTag.Size = new System.Drawing.Size(59, 63);
            this.PictureBoxAddTag.TabIndex = 2;
            this.PictureBoxAddTag.TabStop = false;
            this.PictureBoxAddTag.Click += new System.EventHandler(this.PictureBoxAddTag_Click);
            this.PictureBoxAddTag.MouseDown += new System.Windows.Forms.MouseEventHandler(this.PictureBoxAddTag_MouseDown);
            this.PictureBoxAddTag.MouseLeave += new System.EventHandler(this.PictureBoxAddTag_MouseLeave);
            this.PictureBoxAddTag.MouseMove += new System.Windows.Forms.MouseEventHandler(this.PictureBoxAddTag_MouseMove);
            // tlBtnAddWenJian
            // 
            this.tlBtnAddWenJian.Image = ((System.Drawing.Image)(resources.GetObject("tlBtnAddWenJian.Image")));
            this.tlBtnAddWenJian.Location = new System.Drawing.Point(194, 1);
            this.tlBtnAddWenJian.Margin = new System.Windows.Forms.Padding(1, 1, 1, 1);
            this.tlBtnAddWenJian.Name = "tlBtnAddWenJian";
            this.tlBtnAddWenJian.Size = new System.Drawing.Size(59, 63);
            this.tlBtnAddWenJian.TabIndex = 3;
            this.tlBtnAddWenJian.TabStop = false;
            this.tlBtnAddWenJian.Click += new System.EventHandler(this.tlBtnAddWenJian_Click);
            this.tlBtnAddWenJian.MouseDown += new System.Windows.Forms.MouseEventHandler(this.tlBtnAddWenJian_MouseDown);
            this.tlBtnAddWenJian.MouseLeave += new System.EventHandler(this.tlBtnAddWenJian_MouseLeave);
            this.tlBtnAddWenJian.MouseMove += new System.Windows.Forms.MouseEventHandler(this.tlBtnAddWenJian_MouseMove);
            // 
            // tlBtnImportTiLu
            // 
            this.tlBtnImportTiLu.Image = ((System.Drawing.Image)(resources.GetObject("tlBtnImportTiLu.Image")));
            this.tlBtnImportTiLu.Location = new System.Drawing.Point(255, 1);
            this.tlBtnImportTiLu.Margin = new System.Windows.Forms.Padding(1, 1, 1, 1);
            this.tlBtnImportTiLu.Name = "tlBtnImportTiLu";
            this.tlBtnImportTiLu.Size = new System.Drawing.Size(59, 63);
            this.tlBtnImportTiLu.TabIndex = 4;
            this.tlBtnImportTiLu.TabStop = false;
            this.tlBtnImportTiLu.Click += new System.EventHandler(this.tlBtnImportTiLu_Click);
            this.tlBtnImportTiLu.MouseDown += new System.Windows.Forms.MouseEventHandler(this.tlBtnImportTiLu_MouseDown);
            this.tlBtnImportTiLu.MouseLeave += new System.EventHandler(this.tlBtnImportTiLu_MouseLeave);
            this.tlBtnImportTiLu.MouseMove += new System.Windows.Forms.MouseEventHandler(this.tlBtnImportTiLu_MouseMove);
            // 
            // tlBtnShare
            // 
            this.tlBtnShare.Image = ((System.Drawing.Image)(resources.GetObject("tlBtnShare.Image")));
            this.tlBtnShare.Location = new System.Drawing.Point(316, 1);
            this.tlBtnShare.Margin = new System.Windows.Forms.Padding(1, 1, 1, 1);
            this.tlBtnShare.Name = "tlBtnShare";
            this.tlBtnShare.Size = new System.Drawing.Size(59, 63);
            this.tlBtnShare.TabIndex = 5;
            this.tlBtnShare.TabStop = false;
            this.tlBtnShare.Click += new System.EventHandler(this.tlBtnShare_Click);
            this.tlBtnShare.MouseDown += new System.Windows.Forms.MouseEventHandler(this.tlBtnShare_MouseDown);
            this.tlBtnShare.MouseLeave += new System.EventHandler(this.tlBtnShare_MouseLeave);
            this.tlBtnShare.MouseMove += new System.Windows.Forms.MouseEventHandler(this.tlBtnShare_MouseMove);
            // 
            // tlBtnOnLineHelp
            // 
            this.tlBtnOnLineHelp.Image = ((System.Drawing.Image)(resources.GetObject("tlBtnOnLineHelp.Image")));
            this.tlBtnOnLineHelp.Location = new System.Drawing.Point(377, 1);
            this.tlBtnOnLineHelp.Margin = new System.Windows.Forms.Padding(1, 1, 1, 1);
            this.tlBtnOnLineHelp.Name = "tlBtnOnLineHelp";
            this.tlBtnOnLineHelp.Size = new System.Drawing.Size(59, 63);
            this.tlBtnOnLineHelp.TabIndex = 6;
            this.tlBtnOnLineHelp.TabStop = false;
            this.tlBtnOnLineHelp.Click += new System.EventHandler(this.tlBtnOnLineHelp_Click);
            this.tlBtnOnLineHelp.MouseDown += new System.Windows.Forms.MouseEventHandler(this.tlBtnOnLineHelp_MouseDown);
            this.tlBtnOnLineHelp.MouseLeave += new System.EventHandler(this.tlBtnOnLineHelp_MouseLeave);
            this.tlBtnOnLineHelp.MouseMove += new System.Windows.Forms.MouseEventHandler(this.tlBtnOnLineHelp_MouseMove);
            // 
            // tlBtnOwnCenter
            // 
            this.tlBtnOwnCenter.Location = new System.Drawing.Point(438, 1);
            this.tlBtnOwnCenter.Margin = new System.Windows.Forms.Padding(1, 1, 1, 1);
            this.tlBtnOwnCenter.Name = "tlBtnOwnCenter";
            this.tlBtnOwnCenter.Size = new System.Drawing.Size(59, 63);
            this.tlBtnOwnCenter.TabIndex = 7;
            this.tlBtnOwnCenter.TabStop = false;
            this.tlBtnOwnCenter.Click += new System.EventHandler(this.tlBtnOwnCenter_Click);
            this.tlBtnOwnCenter.MouseDown += new System.Windows.Forms.MouseEventHandler(this.tlBtnOwnCenter_MouseDown);
            this.tlBtnOwnCenter.MouseLeave += new System.EventHandler(this.tlBtnOwnCenter_MouseLeave);
            this.tlBtnOwnCenter.MouseMove += new System.Windows.Forms.MouseEventHandler(this.tlBtnOwnCenter_MouseMove);
            // 
            // tlBtnInMessage
            // 
            this.tlBtnInMessage.Location = new System.Drawing.Point(499, 1);
            this.tlBtnInMessage.Margin = new System.Windows.Forms.Padding(1, 1, 1, 1);
            this.tlBtnInMessage.Name = "tlBtnInMessage";
            this.tlBtnInMessage.Size = new System.Drawing.Size(59, 63);
            this.tlBtnInMessage.TabIndex = 8;
            this.tlBtnInMessage.TabStop = false;
            this.tlBtnInMessage.Click += new System.EventHandler(this.tlBtnInMessage_Click);
            this.tlBtnInMessage.MouseDown += new System.Windows.Forms.MouseEventHandler(this.tlBtnInMessage_MouseDown);
            this.tlBtnInMessage.MouseLeave += new System.EventHandler(this.tlBtnInMessage_MouseLeave);
            this.tlBtnInMessage.MouseMove += new System.Windows.Forms.MouseEventHandler(this.tlBtnInMessage_MouseMove);
            // 
            // tlBtnOwnCG
            // 
            this.tlBtnOwnCG.Location = new System.Drawing.Point(560, 1);
            this.tlBtnOwnCG.Margin = new System.Windows.Forms.Padding(1, 1, 1, 1);
            this.tlBtnOwnCG.Name = "tlBtnOwnCG";
            this.tlBtnOwnCG.Size = new System.Drawing.Size(59, 63);
            this.tlBtnOwnCG.TabIndex = 9;
            this.tlBtnOwnCG.TabStop = false;
            this.tlBtnOwnCG.Click += new System.EventHandler(this.tlBtnOwnCG_Click);
            this.tlBtnOwnCG.MouseDown += new System.Windows.Forms.MouseEventHandler(this.tlBtnOwnCG_MouseDown);
            this.tlBtnOwnCG.MouseLeave += new System.EventHandler(this.tlBtnOwnCG_MouseLeave);
            this.tlBtnOwnCG.MouseMove += new System.Windows.Forms.MouseEventHandler(this.tlBtnOwnCG_MouseMove);
            // 
            // tlBtnSystemMessag
            // 
            this.tlBtnSystemMessag.Location = new System.Drawing.Point(438, 1);
            this.tlBtnSystemMessag.Margin = new System.Windows.Forms.Padding(1, 1, 1, 1);
            this.tlBtnSystemMessag.Name = "tlBtnSystemMessag";
            this.tlBtnSystemMessag.Size = new System.Drawing.Size(59, 63);
            this.tlBtnSystemMessag.TabIndex = 0;
            this.tlBtnSystemMessag.TabStop = false;
            this.tlBtnSystemMessag.Click += new System.EventHandler(this.tlBtnSystemMessag_Click);
            this.tlBtnSystemMessag.MouseDown += new System.Windows.Forms.MouseEventHandler(this.tlBtnSystemMessag_MouseDown);
            this.tlBtnSystemMessag.MouseLeave += new System.EventHandler(this.tlBtnSystemMessag_MouseLeave);
            this.tlBtnSystemMessag.MouseMove += new System.Windows.Forms.MouseEventHandler(this.tlBtnSystemMessag_MouseMove);
            // 
            // CusToolMenu
            // 
            this.Controls.Add(this.toolStrip1);
            this.Name = "CusToolMenu";
            this.Size = new System.Drawing.Size(772, 66);
            this.toolStrip1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.tlBtnInsertToWord)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tlBtnCreateTiLu)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PictureBoxAddTag)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tlBtnAddWenJian)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tlBtnImportTiLu)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tlBtnShare)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tlBtnOnLineHelp)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tlBtnOwnCenter)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tlBtnInMessage)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tlBtnOwnCG)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tlBtnSystemMessag)).EndInit();
            this.ResumeLayout(false);

        }


        #endregion

    }
}
