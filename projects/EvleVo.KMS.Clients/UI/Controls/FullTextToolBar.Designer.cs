using System;
using System.Drawing;
using System.Windows.Forms;

namespace EvleVo.KMS.Clients.UI.Controls
{
    public class FullTextToolBar : System.Windows.Forms.UserControl
    {
        private System.ComponentModel.IContainer components;

        private MyPictureBox tsb_draw;
        private MyPictureBox tsb_select;
        private MyPictureBox tsb_print;
        private MyPictureBox tsb_firstPage;
        private MyPictureBox tsb_prePage;
        private MyPictureBox tsb_nextPage;
        private MyPictureBox tsb_lastPage;
        private MyPictureBox tsb_leftRot;
        private MyPictureBox tsb_rightRot;
        private MyPictureBox tsb_zoomIn;
        private MyPictureBox tsb_zoomOut;
        private MyPictureBox tsb_addComment;
        private MyPictureBox tsb_handTool;

        private System.Windows.Forms.ToolStripMenuItem ttsi_highlight;
        private System.Windows.Forms.ToolStripMenuItem tsi_squiggly;
        private System.Windows.Forms.ToolStripMenuItem tsi_arrow;
        private System.Windows.Forms.ToolStripMenuItem tsi_line;
        private System.Windows.Forms.ToolStripMenuItem tsi_zoomInTool;
        private System.Windows.Forms.ToolStripMenuItem tsi_magnifier;
        private System.Windows.Forms.ToolStripMenuItem tsi_zoomOutTool;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip2;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip3;
        private System.Windows.Forms.ToolStripMenuItem 高亮显示ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem1;

        private MyPictureBoxContainer toolBarContainer;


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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FullTextToolBar));
            this.tsb_handTool = new MyPictureBox();
            this.tsb_addComment = new MyPictureBox();
            this.tsb_draw = new MyPictureBox();
            this.tsb_select = new MyPictureBox();
            this.tsb_print = new MyPictureBox();
            this.tsb_firstPage = new MyPictureBox();
            this.tsb_prePage = new MyPictureBox();
            this.tsb_nextPage = new MyPictureBox();
            this.tsb_lastPage = new MyPictureBox();
            this.tsb_leftRot = new MyPictureBox();
            this.tsb_rightRot = new MyPictureBox();
            this.tsb_zoomIn = new MyPictureBox();
            this.tsb_zoomOut = new MyPictureBox();
            this.ttsi_highlight = new System.Windows.Forms.ToolStripMenuItem();
            this.tsi_arrow = new System.Windows.Forms.ToolStripMenuItem();
            this.tsi_line = new System.Windows.Forms.ToolStripMenuItem();
            this.tsi_squiggly = new System.Windows.Forms.ToolStripMenuItem();
            this.tsi_zoomInTool = new System.Windows.Forms.ToolStripMenuItem();
            this.tsi_magnifier = new System.Windows.Forms.ToolStripMenuItem();
            this.tsi_zoomOutTool = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.contextMenuStrip2 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.contextMenuStrip3 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            ((System.ComponentModel.ISupportInitialize)(this.tsb_handTool)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tsb_addComment)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tsb_draw)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tsb_select)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tsb_print)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tsb_firstPage)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tsb_prePage)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tsb_nextPage)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tsb_lastPage)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tsb_leftRot)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tsb_rightRot)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tsb_zoomIn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tsb_zoomOut)).BeginInit();
            this.contextMenuStrip1.SuspendLayout();
            this.contextMenuStrip2.SuspendLayout();
            this.contextMenuStrip3.SuspendLayout();
            this.SuspendLayout();

            this.toolBarContainer.MyPictureBoxs.Add(this.tsb_handTool);
            this.toolBarContainer.MyPictureBoxs.Add(this.tsb_addComment);
            this.toolBarContainer.MyPictureBoxs.Add(this.tsb_draw);
            this.toolBarContainer.MyPictureBoxs.Add(this.tsb_select);
            this.toolBarContainer.MyPictureBoxs.Add(this.tsb_print);
            this.toolBarContainer.MyPictureBoxs.Add(this.tsb_firstPage);
            this.toolBarContainer.MyPictureBoxs.Add(this.tsb_prePage);
            this.toolBarContainer.MyPictureBoxs.Add(this.tsb_nextPage);
            this.toolBarContainer.MyPictureBoxs.Add(this.tsb_lastPage);
            this.toolBarContainer.MyPictureBoxs.Add(this.tsb_leftRot);
            this.toolBarContainer.MyPictureBoxs.Add(this.tsb_rightRot);
            this.toolBarContainer.MyPictureBoxs.Add(this.tsb_zoomIn);
            this.toolBarContainer.MyPictureBoxs.Add(this.tsb_zoomOut);
            // 
            // tsb_handTool
            // 
            this.tsb_handTool.BackColor = System.Drawing.Color.Transparent;
            this.tsb_handTool.Image = ((System.Drawing.Image)(resources.GetObject("tsb_handTool.Image")));
            this.tsb_handTool.Location = new System.Drawing.Point(1, 1);
            this.tsb_handTool.Margin = new System.Windows.Forms.Padding(1, 1, 1, 1);
            this.tsb_handTool.Name = "tsb_handTool";
            this.tsb_handTool.Size = new System.Drawing.Size(45, 57);
            this.tsb_handTool.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.tsb_handTool.Click += new System.EventHandler(this.tsb_handTool_Click);
            this.tsb_handTool.MouseDown += new System.Windows.Forms.MouseEventHandler(this.tsb_handTool_MouseDown);
            this.tsb_handTool.MouseLeave += new System.EventHandler(this.tsb_handTool_MouseLeave);
            this.tsb_handTool.MouseMove += new System.Windows.Forms.MouseEventHandler(this.tsb_handTool_MouseMove);
            // 
            // tsb_addComment
            // 
            this.tsb_addComment.BackColor = System.Drawing.Color.Transparent;
            this.tsb_addComment.Image = ((System.Drawing.Image)(resources.GetObject("tsb_addComment.Image")));
            this.tsb_addComment.Location = new System.Drawing.Point(48, 1);
            this.tsb_addComment.Margin = new System.Windows.Forms.Padding(1, 1, 1, 1);
            this.tsb_addComment.Name = "tsb_addComment";
            this.tsb_addComment.Size = new System.Drawing.Size(59, 57);
            this.tsb_addComment.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.tsb_addComment.Click += new System.EventHandler(this.tsb_addComment_Click);
            this.tsb_addComment.MouseDown += new System.Windows.Forms.MouseEventHandler(this.tsb_addComment_MouseDown);
            this.tsb_addComment.MouseLeave += new System.EventHandler(this.tsb_addComment_MouseLeave);
            this.tsb_addComment.MouseMove += new System.Windows.Forms.MouseEventHandler(this.tsb_addComment_MouseMove);
            // 
            // tsb_draw
            // 
            this.tsb_draw.BackColor = System.Drawing.Color.Transparent;
            this.tsb_draw.Image = ((System.Drawing.Image)(resources.GetObject("tsb_draw.Image")));
            this.tsb_draw.Location = new System.Drawing.Point(109, 1);
            this.tsb_draw.Margin = new System.Windows.Forms.Padding(1, 1, 1, 1);
            this.tsb_draw.Name = "tsb_draw";
            this.tsb_draw.Size = new System.Drawing.Size(80, 57);
            this.tsb_draw.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.tsb_draw.MouseClick += new System.Windows.Forms.MouseEventHandler(this.tsb_draw_MouseClick);
            this.tsb_draw.MouseDown += new System.Windows.Forms.MouseEventHandler(this.tsb_draw_MouseDown);
            this.tsb_draw.MouseLeave += new System.EventHandler(this.tsb_draw_MouseLeave);
            this.tsb_draw.MouseMove += new System.Windows.Forms.MouseEventHandler(this.tsb_draw_MouseMove);
            // 
            // tsb_select
            // 
            this.tsb_select.BackColor = System.Drawing.Color.Transparent;
            this.tsb_select.Image = ((System.Drawing.Image)(resources.GetObject("tsb_select.Image")));
            this.tsb_select.Location = new System.Drawing.Point(191, 1);
            this.tsb_select.Margin = new System.Windows.Forms.Padding(1, 1, 1, 1);
            this.tsb_select.Name = "tsb_select";
            this.tsb_select.Size = new System.Drawing.Size(59, 57);
            this.tsb_select.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.tsb_select.Click += new System.EventHandler(this.tsb_select_Click);
            this.tsb_select.MouseDown += new System.Windows.Forms.MouseEventHandler(this.tsb_select_MouseDown);
            this.tsb_select.MouseLeave += new System.EventHandler(this.tsb_select_MouseLeave);
            this.tsb_select.MouseMove += new System.Windows.Forms.MouseEventHandler(this.tsb_select_MouseMove);
            // 
            // tsb_print
            // 
            this.tsb_print.BackColor = System.Drawing.Color.Transparent;
            this.tsb_print.Image = ((System.Drawing.Image)(resources.GetObject("tsb_print.Image")));
            this.tsb_print.Location = new System.Drawing.Point(252, 1);
            this.tsb_print.Margin = new System.Windows.Forms.Padding(1, 1, 1, 1);
            this.tsb_print.Name = "tsb_print";
            this.tsb_print.Size = new System.Drawing.Size(45, 57);
            this.tsb_print.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.tsb_print.Click += new System.EventHandler(this.tsb_print_Click);
            this.tsb_print.MouseDown += new System.Windows.Forms.MouseEventHandler(this.tsb_print_MouseDown);
            this.tsb_print.MouseLeave += new System.EventHandler(this.tsb_print_MouseLeave);
            this.tsb_print.MouseMove += new System.Windows.Forms.MouseEventHandler(this.tsb_print_MouseMove);
            // 
            // tsb_firstPage
            // 
            this.tsb_firstPage.BackColor = System.Drawing.Color.Transparent;
            this.tsb_firstPage.Image = ((System.Drawing.Image)(resources.GetObject("tsb_firstPage.Image")));
            this.tsb_firstPage.Location = new System.Drawing.Point(299, 1);
            this.tsb_firstPage.Margin = new System.Windows.Forms.Padding(1, 1, 1, 1);
            this.tsb_firstPage.Name = "tsb_firstPage";
            this.tsb_firstPage.Size = new System.Drawing.Size(45, 57);
            this.tsb_firstPage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.tsb_firstPage.Click += new System.EventHandler(this.tsb_firstPage_Click);
            this.tsb_firstPage.MouseDown += new System.Windows.Forms.MouseEventHandler(this.tsb_firstPage_MouseDown);
            this.tsb_firstPage.MouseLeave += new System.EventHandler(this.tsb_firstPage_MouseLeave);
            this.tsb_firstPage.MouseMove += new System.Windows.Forms.MouseEventHandler(this.tsb_firstPage_MouseMove);
            // 
            // tsb_prePage
            // 
            this.tsb_prePage.BackColor = System.Drawing.Color.Transparent;
            this.tsb_prePage.Image = ((System.Drawing.Image)(resources.GetObject("tsb_prePage.Image")));
            this.tsb_prePage.Location = new System.Drawing.Point(346, 1);
            this.tsb_prePage.Margin = new System.Windows.Forms.Padding(1, 1, 1, 1);
            this.tsb_prePage.Name = "tsb_prePage";
            this.tsb_prePage.Size = new System.Drawing.Size(45, 57);
            this.tsb_prePage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.tsb_prePage.Click += new System.EventHandler(this.tsb_prePage_Click);
            this.tsb_prePage.MouseDown += new System.Windows.Forms.MouseEventHandler(this.tsb_prePage_MouseDown);
            this.tsb_prePage.MouseLeave += new System.EventHandler(this.tsb_prePage_MouseLeave);
            this.tsb_prePage.MouseMove += new System.Windows.Forms.MouseEventHandler(this.tsb_prePage_MouseMove);
            // 
            // tsb_nextPage
            // 
            this.tsb_nextPage.BackColor = System.Drawing.Color.Transparent;
            this.tsb_nextPage.Image = ((System.Drawing.Image)(resources.GetObject("tsb_nextPage.Image")));
            this.tsb_nextPage.Location = new System.Drawing.Point(393, 1);
            this.tsb_nextPage.Margin = new System.Windows.Forms.Padding(1, 1, 1, 1);
            this.tsb_nextPage.Name = "tsb_nextPage";
            this.tsb_nextPage.Size = new System.Drawing.Size(45, 57);
            this.tsb_nextPage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.tsb_nextPage.Click += new System.EventHandler(this.tsb_nextPage_Click);
            this.tsb_nextPage.MouseDown += new System.Windows.Forms.MouseEventHandler(this.tsb_nextPage_MouseDown);
            this.tsb_nextPage.MouseLeave += new System.EventHandler(this.tsb_nextPage_MouseLeave);
            this.tsb_nextPage.MouseMove += new System.Windows.Forms.MouseEventHandler(this.tsb_nextPage_MouseMove);
            // 
            // tsb_lastPage
            // 
            this.tsb_lastPage.BackColor = System.Drawing.Color.Transparent;
            this.tsb_lastPage.Image = ((System.Drawing.Image)(resources.GetObject("tsb_lastPage.Image")));
            this.tsb_lastPage.Location = new System.Drawing.Point(440, 1);
            this.tsb_lastPage.Margin = new System.Windows.Forms.Padding(1, 1, 1, 1);
            this.tsb_lastPage.Name = "tsb_lastPage";
            this.tsb_lastPage.Size = new System.Drawing.Size(45, 57);
            this.tsb_lastPage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.tsb_lastPage.Click += new System.EventHandler(this.tsb_lastPage_Click);
            this.tsb_lastPage.MouseDown += new System.Windows.Forms.MouseEventHandler(this.tsb_lastPage_MouseDown);
            this.tsb_lastPage.MouseLeave += new System.EventHandler(this.tsb_lastPage_MouseLeave);
            this.tsb_lastPage.MouseMove += new System.Windows.Forms.MouseEventHandler(this.tsb_lastPage_MouseMove);
            // 
            // tsb_leftRot
            // 
            this.tsb_leftRot.BackColor = System.Drawing.Color.Transparent;
            this.tsb_leftRot.Image = ((System.Drawing.Image)(resources.GetObject("tsb_leftRot.Image")));
            this.tsb_leftRot.Location = new System.Drawing.Point(487, 1);
            this.tsb_leftRot.Margin = new System.Windows.Forms.Padding(1, 1, 1, 1);
            this.tsb_leftRot.Name = "tsb_leftRot";
            this.tsb_leftRot.Size = new System.Drawing.Size(45, 57);
            this.tsb_leftRot.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.tsb_leftRot.Click += new System.EventHandler(this.tsb_leftRot_Click);
            this.tsb_leftRot.MouseDown += new System.Windows.Forms.MouseEventHandler(this.tsb_leftRot_MouseDown);
            this.tsb_leftRot.MouseLeave += new System.EventHandler(this.tsb_leftRot_MouseLeave);
            this.tsb_leftRot.MouseMove += new System.Windows.Forms.MouseEventHandler(this.tsb_leftRot_MouseMove);
            // 
            // tsb_rightRot
            // 
            this.tsb_rightRot.BackColor = System.Drawing.Color.Transparent;
            this.tsb_rightRot.Image = ((System.Drawing.Image)(resources.GetObject("tsb_rightRot.Image")));
            this.tsb_rightRot.Location = new System.Drawing.Point(534, 1);
            this.tsb_rightRot.Margin = new System.Windows.Forms.Padding(1, 1, 1, 1);
            this.tsb_rightRot.Name = "tsb_rightRot";
            this.tsb_rightRot.Size = new System.Drawing.Size(45, 57);
            this.tsb_rightRot.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.tsb_rightRot.Click += new System.EventHandler(this.tsb_rightRot_Click);
            this.tsb_rightRot.MouseDown += new System.Windows.Forms.MouseEventHandler(this.tsb_rightRot_MouseDown);
            this.tsb_rightRot.MouseLeave += new System.EventHandler(this.tsb_rightRot_MouseLeave);
            this.tsb_rightRot.MouseMove += new System.Windows.Forms.MouseEventHandler(this.tsb_rightRot_MouseMove);
            // 
            // tsb_zoomIn
            // 
            this.tsb_zoomIn.BackColor = System.Drawing.Color.Transparent;
            this.tsb_zoomIn.Image = ((System.Drawing.Image)(resources.GetObject("tsb_zoomIn.Image")));
            this.tsb_zoomIn.Location = new System.Drawing.Point(581, 1);
            this.tsb_zoomIn.Margin = new System.Windows.Forms.Padding(1, 1, 1, 1);
            this.tsb_zoomIn.Name = "tsb_zoomIn";
            this.tsb_zoomIn.Size = new System.Drawing.Size(60, 57);
            this.tsb_zoomIn.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.tsb_zoomIn.MouseClick += new System.Windows.Forms.MouseEventHandler(this.tsb_zoomIn_MouseClick);
            this.tsb_zoomIn.MouseDown += new System.Windows.Forms.MouseEventHandler(this.tsb_zoomIn_MouseDown);
            this.tsb_zoomIn.MouseLeave += new System.EventHandler(this.tsb_zoomIn_MouseLeave);
            this.tsb_zoomIn.MouseMove += new System.Windows.Forms.MouseEventHandler(this.tsb_zoomIn_MouseMove);
            // 
            // tsb_zoomOut
            // 
            this.tsb_zoomOut.BackColor = System.Drawing.Color.Transparent;
            this.tsb_zoomOut.Image = ((System.Drawing.Image)(resources.GetObject("tsb_zoomOut.Image")));
            this.tsb_zoomOut.Location = new System.Drawing.Point(643, 1);
            this.tsb_zoomOut.Margin = new System.Windows.Forms.Padding(1, 1, 1, 1);
            this.tsb_zoomOut.Name = "tsb_zoomOut";
            this.tsb_zoomOut.Size = new System.Drawing.Size(60, 57);
            this.tsb_zoomOut.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.tsb_zoomOut.MouseClick += new System.Windows.Forms.MouseEventHandler(this.tsb_zoomOut_MouseClick);
            this.tsb_zoomOut.MouseDown += new System.Windows.Forms.MouseEventHandler(this.tsb_zoomOut_MouseDown);
            this.tsb_zoomOut.MouseLeave += new System.EventHandler(this.tsb_zoomOut_MouseLeave);
            this.tsb_zoomOut.MouseMove += new System.Windows.Forms.MouseEventHandler(this.tsb_zoomOut_MouseMove);
            // 
            // ttsi_highlight
            // 
            this.ttsi_highlight.Name = "ttsi_highlight";
            this.ttsi_highlight.Size = new System.Drawing.Size(106, 22);
            this.ttsi_highlight.Text = "高亮";
            this.ttsi_highlight.Click += new System.EventHandler(this.ttsi_highlight_Click);
            // 
            // tsi_arrow
            // 
            this.tsi_arrow.Name = "tsi_arrow";
            this.tsi_arrow.Size = new System.Drawing.Size(106, 22);
            this.tsi_arrow.Text = "箭头";
            this.tsi_arrow.Click += new System.EventHandler(this.tsi_arrow_Click);
            // 
            // tsi_line
            // 
            this.tsi_line.Name = "tsi_line";
            this.tsi_line.Size = new System.Drawing.Size(106, 22);
            this.tsi_line.Text = "直线";
            this.tsi_line.Click += new System.EventHandler(this.tsi_line_Click);
            // 
            // tsi_squiggly
            // 
            this.tsi_squiggly.Name = "tsi_squiggly";
            this.tsi_squiggly.Size = new System.Drawing.Size(106, 22);
            this.tsi_squiggly.Text = "波浪线";
            this.tsi_squiggly.Click += new System.EventHandler(this.tsi_squiggly_Click);
            // 
            // tsi_zoomInTool
            // 
            this.tsi_zoomInTool.Name = "tsi_zoomInTool";
            this.tsi_zoomInTool.Size = new System.Drawing.Size(118, 22);
            this.tsi_zoomInTool.Text = "放大工具";
            this.tsi_zoomInTool.Click += new System.EventHandler(this.tsi_zoomInTool_Click);
            // 
            // tsi_magnifier
            // 
            this.tsi_magnifier.Name = "tsi_magnifier";
            this.tsi_magnifier.Size = new System.Drawing.Size(118, 22);
            this.tsi_magnifier.Text = "放大镜";
            this.tsi_magnifier.Click += new System.EventHandler(this.tsi_magnifier_Click);
            // 
            // tsi_zoomOutTool
            // 
            this.tsi_zoomOutTool.Name = "tsi_zoomOutTool";
            this.tsi_zoomOutTool.Size = new System.Drawing.Size(118, 22);
            this.tsi_zoomOutTool.Text = "缩小工具";
            this.tsi_zoomOutTool.Click += new System.EventHandler(this.tsi_zoomOutTool_Click);
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ttsi_highlight,
            this.tsi_arrow,
            this.tsi_line, 
            this.tsi_squiggly});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(107, 92);
            // 
            // contextMenuStrip2
            // 
            this.contextMenuStrip2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsi_zoomInTool,
            this.tsi_magnifier});
            this.contextMenuStrip2.Name = "contextMenuStrip2";
            this.contextMenuStrip2.Size = new System.Drawing.Size(119, 48);
            // 
            // contextMenuStrip3
            // 
            this.contextMenuStrip3.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsi_zoomOutTool});
            this.contextMenuStrip3.Name = "contextMenuStrip3";
            this.contextMenuStrip3.Size = new System.Drawing.Size(119, 26);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(32, 19);

            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("toolStrip2.BackgroundImage")));
            this.Name = "FullTextToolBar";
            this.Size = new System.Drawing.Size(888, 62);
            ((System.ComponentModel.ISupportInitialize)(this.tsb_handTool)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tsb_addComment)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tsb_draw)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tsb_select)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tsb_print)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tsb_firstPage)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tsb_prePage)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tsb_nextPage)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tsb_lastPage)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tsb_leftRot)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tsb_rightRot)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tsb_zoomIn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tsb_zoomOut)).EndInit();
            this.contextMenuStrip1.ResumeLayout(false);
            this.contextMenuStrip2.ResumeLayout(false);
            this.contextMenuStrip3.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
        /// <summary>
        /// 工具栏
        /// </summary>
        private int rotateFlag = 1000;
        //正常
        private Image BibMenu_NormalHandle = Resources.BibMenu_NormalHandle;
        private Image BibMenu_NormalAddCommon = Resources.BibMenu_NormalAddCommon;
        private Image BibMenu_NormalDraw = Resources.BibMenu_NormalDraw;
        private Image BibMenu_NormalSelect = Resources.BibMenu_NormalSelect;
        private Image BibMenu_NormalPrint = Resources.BibMenu_NormalPrint;
        private Image BibMenu_NormalFirstPage = Resources.BibMenu_NormalFirstPage;
        private Image BibMenu_NormalPrePage = Resources.BibMenu_NormalPrePage;
        private Image BibMenu_NormalNextPage = Resources.BibMenu_NormalNextPage;
        private Image BibMenu_NormalLastPage = Resources.BibMenu_NormalLastPage;
        private Image BibMenu_NormalLeftRot = Resources.BibMenu_NormalLeftRot;
        private Image BibMenu_NormalRightRot = Resources.BibMenu_NormalRightRot;
        private Image BibMenu_NormalZoomOut = Resources.BibMenu_NormalZoomOut;
        private Image BibMenu_NormalZoomIn = Resources.BibMenu_NormalZoomIn;
        //悬浮
        private Image BibMenu_XuanFuHandle = Resources.BibMenu_XuanFuHandle;
        private Image BibMenu_XuanFuAddCommon = Resources.BibMenu_XuanFuAddCommon;
        private Image BibMenu_XuanFuDraw = Resources.BibMenu_XuanFuDraw;
        private Image BibMenu_XuanFuSelect = Resources.BibMenu_XuanFuSelect;
        private Image BibMenu_XuanFuPrit = Resources.BibMenu_XuanFuPrit;
        private Image BibMenu_XuanFuFirstPage = Resources.BibMenu_XuanFuFirstPage;
        private Image BibMenu_XuaanFuPrepage = Resources.BibMenu_XuaanFuPrepage;
        private Image BibMenu_XuanFuNextPage = Resources.BibMenu_XuanFuNextPage;
        private Image BibMenu_XuanFuLastPage = Resources.BibMenu_XuanFuLastPage;
        private Image BibMenu_XuanFuLeftRot = Resources.BibMenu_XuanFuLeftRot;
        private Image BibMenu_XuanFuRightRot = Resources.BibMenu_XuanFuRightRot;
        private Image BibMenu_XuanFuZoomOut = Resources.BibMenu_XuanFuZoomOut;
        private Image BibMenu_XuanFuZoomIn = Resources.BibMenu_XuanFuZoomIn;
        //激活
        private Image BibMenu_JiHuoHandle = Resources.BibMenu_JiHuoHandle;
        private Image BibMenu_JiHuoAddCommon = Resources.BibMenu_JiHuoAddCommon;
        private Image BibMenu_JiHuoDraw = Resources.BibMenu_JiHuoDraw;
        private Image BibMenu_JiHuoSelect = Resources.BibMenu_JiHuoSelect;
        private Image BibMenu_JiHuoPrint = Resources.BibMenu_JiHuoPrint;
        private Image BibMenu_JiHuoFirstPage = Resources.BibMenu_JiHuoFirstPage;
        private Image BibMenu_JiHuoPrePage = Resources.BibMenu_JiHuoPrePage;
        private Image BibMenu_JiHuoNextPage = Resources.BibMenu_JiHuoNextPage;
        private Image BibMenu_JiHuoLastPage = Resources.BibMenu_JiHuoLastPage;
        private Image BibMenu_JiHuoLeftRot = Resources.BibMenu_JiHuoLeftRot;
        private Image BibMenu_JiHuoRightRot = Resources.BibMenu_JiHuoRightRot;
        private Image BibMenu_JiHuoZoomOut = Resources.BibMenu_JiHuoZoomOut;

       


        public FullTextToolBar()
        {
            this.toolBarContainer = new MyPictureBoxContainer(this);
            this.InitializeComponent();
        }

        #region 工具栏点击事件

        #region  右键时点击单个工具

        /// <summary>
        /// 注释
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tsb_addComment_Click(object sender, EventArgs e)
        {
            if (EvleVoApplication.Application.CurrentView == ViewType.FullTextView)
            {
                EvleVoApplication.Application.HomePDFReaderControl.CurrentTool = "Hand Tool";
                EvleVoApplication.Application.HomePDFReaderControl.IsAddNote = true;
            }
        }
        /// <summary>
        /// 高亮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ttsi_highlight_Click(object sender, EventArgs e)
        {
            if (EvleVoApplication.Application.CurrentView == ViewType.FullTextView)
            {
                EvleVoApplication.Application.HomePDFReaderControl.CurrentTool = "Highlight Tool";
            }
        }
        /// <summary>
        /// 波浪线
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tsi_squiggly_Click(object sender, EventArgs e)
        {
            if (EvleVoApplication.Application.CurrentView == ViewType.FullTextView)
            {
                EvleVoApplication.Application.HomePDFReaderControl.CurrentTool = "Squiggly Tool";
            }
        }
        /// <summary>
        /// 箭头
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tsi_arrow_Click(object sender, EventArgs e)
        {
            if (EvleVoApplication.Application.CurrentView == ViewType.FullTextView)
            {
                EvleVoApplication.Application.HomePDFReaderControl.CurrentTool = "Arrow Tool";
            }
        }
        /// <summary>
        /// 直线
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tsi_line_Click(object sender, EventArgs e)
        {
            if (EvleVoApplication.Application.CurrentView == ViewType.FullTextView)
            {
                EvleVoApplication.Application.HomePDFReaderControl.CurrentTool = "Line Tool";
            }
        }
        /// <summary>
        /// 选择
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param> 
        private void tsb_select_Click(object sender, EventArgs e)
        {
            if (EvleVoApplication.Application.CurrentView == ViewType.FullTextView)
            {
                EvleVoApplication.Application.HomePDFReaderControl.CurrentTool = "Select Text Tool";
            }
        }
        /// <summary>
        /// 打印
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tsb_print_Click(object sender, EventArgs e)
        {
            if (EvleVoApplication.Application.CurrentView == ViewType.FullTextView)
            {
                EvleVoApplication.Application.HomePDFReaderControl.PrintWithDialog();
            }
        }
        /// <summary>
        /// 第一页
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tsb_firstPage_Click(object sender, EventArgs e)
        {
            if (EvleVoApplication.Application.CurrentView == ViewType.FullTextView)
            {
                EvleVoApplication.Application.HomePDFReaderControl.GoToPage(0);
            }
        }
        /// <summary>
        /// 上一页
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tsb_prePage_Click(object sender, EventArgs e)
        {
            if (EvleVoApplication.Application.CurrentView == ViewType.FullTextView)
            {
                EvleVoApplication.Application.HomePDFReaderControl.GoToPrevPage();
            }
        }
        /// <summary>
        /// 下一页
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tsb_nextPage_Click(object sender, EventArgs e)
        {
            if (EvleVoApplication.Application.CurrentView == ViewType.FullTextView)
            {
                EvleVoApplication.Application.HomePDFReaderControl.GoToNextPage();
            }
        }
        /// <summary>
        /// 最后页
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tsb_lastPage_Click(object sender, EventArgs e)
        {
            if (EvleVoApplication.Application.CurrentView == ViewType.FullTextView)
            {
                EvleVoApplication.Application.HomePDFReaderControl.GoToPage(EvleVoApplication.Application.HomePDFReaderControl.PageCount - 1);
            }
        }
        /// <summary>
        /// 左旋
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tsb_leftRot_Click(object sender, EventArgs e)
        {
            if (EvleVoApplication.Application.CurrentView == ViewType.FullTextView)
            {
                rotateFlag--;
                EvleVoApplication.Application.HomePDFReaderControl.Rotate = (short)(rotateFlag % 4);
            }
        }
        /// <summary>
        /// 右旋
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tsb_rightRot_Click(object sender, EventArgs e)
        {
            if (EvleVoApplication.Application.CurrentView == ViewType.FullTextView)
            {
                rotateFlag++;
                EvleVoApplication.Application.HomePDFReaderControl.Rotate = (short)(rotateFlag % 4);
            }

        }
        /// <summary>
        /// 放大
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tsb_zoomIn_ButtonClick(object sender, EventArgs e)
        {
            if (EvleVoApplication.Application.CurrentView == ViewType.FullTextView)
            {
                EvleVoApplication.Application.HomePDFReaderControl.ZoomLevel = (int)(EvleVoApplication.Application.HomePDFReaderControl.ZoomLevel * 1.25);
            }
        }
        /// <summary>
        /// 放大工具
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tsi_zoomInTool_Click(object sender, EventArgs e)
        {
            if (EvleVoApplication.Application.CurrentView == ViewType.FullTextView)
            {
                EvleVoApplication.Application.HomePDFReaderControl.CurrentTool = "ZoomIn Tool";
            }

        }
        /// <summary>
        /// 放大镜
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tsi_magnifier_Click(object sender, EventArgs e)
        {
            if (EvleVoApplication.Application.CurrentView == ViewType.FullTextView)
            {
                EvleVoApplication.Application.HomePDFReaderControl.CurrentTool = "Magnifier";
            }
        }
        /// <summary>
        /// 缩小工具
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tsi_zoomOutTool_Click(object sender, EventArgs e)
        {
            if (EvleVoApplication.Application.CurrentView == ViewType.FullTextView)
            {
                EvleVoApplication.Application.HomePDFReaderControl.CurrentTool = "ZoomOut Tool";

            }
        }
        /// <summary>
        /// 手型
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tsb_handTool_Click(object sender, EventArgs e)
        {
            if (EvleVoApplication.Application.CurrentView == ViewType.FullTextView)
            {
                EvleVoApplication.Application.HomePDFReaderControl.CurrentTool = "Hand Tool";
            }

        }
        #endregion

        #region 工具栏悬浮或激活状态
        //正常
        private void tsb_handTool_MouseLeave(object sender, EventArgs e)
        {
            this.tsb_handTool.Image = BibMenu_NormalHandle;
        }
        private void tsb_addComment_MouseLeave(object sender, EventArgs e)
        {
            this.tsb_addComment.Image = BibMenu_NormalAddCommon;
        }
        private void tsb_draw_MouseLeave(object sender, EventArgs e)
        {

            this.tsb_draw.Image = BibMenu_NormalDraw;
        }
        private void tsb_select_MouseLeave(object sender, EventArgs e)
        {
            this.tsb_select.Image = BibMenu_NormalSelect;
        }
        private void tsb_print_MouseLeave(object sender, EventArgs e)
        {
            this.tsb_print.Image = BibMenu_NormalPrint;
        }
        private void tsb_firstPage_MouseLeave(object sender, EventArgs e)
        {

            this.tsb_firstPage.Image = BibMenu_NormalFirstPage;
        }
        private void tsb_prePage_MouseLeave(object sender, EventArgs e)
        {
            this.tsb_prePage.Image = BibMenu_NormalPrePage;
        }
        private void tsb_nextPage_MouseLeave(object sender, EventArgs e)
        {
            this.tsb_nextPage.Image = BibMenu_NormalNextPage;
        }
        private void tsb_lastPage_MouseLeave(object sender, EventArgs e)
        {

            this.tsb_lastPage.Image = BibMenu_NormalLastPage;
        }
        private void tsb_leftRot_MouseLeave(object sender, EventArgs e)
        {
            this.tsb_leftRot.Image = BibMenu_NormalLeftRot;
        }
        private void tsb_rightRot_MouseLeave(object sender, EventArgs e)
        {

            this.tsb_rightRot.Image = BibMenu_NormalRightRot;
        }
        private void tsb_zoomIn_MouseLeave(object sender, EventArgs e)
        {
            this.tsb_zoomIn.Image = BibMenu_NormalZoomOut;
        }
        private void tsb_zoomOut_MouseLeave(object sender, EventArgs e)
        {

            this.tsb_zoomOut.Image = BibMenu_NormalZoomIn;
        }

        //悬浮
        private void tsb_handTool_MouseMove(object sender, MouseEventArgs e)
        {
            this.tsb_handTool.Image = this.BibMenu_XuanFuHandle;
        }
        private void tsb_addComment_MouseMove(object sender, MouseEventArgs e)
        {
            this.tsb_addComment.Image = this.BibMenu_XuanFuAddCommon;
        }
        private void tsb_draw_MouseMove(object sender, MouseEventArgs e)
        {
            this.tsb_draw.Image = this.BibMenu_XuanFuDraw;
        }
        private void tsb_select_MouseMove(object sender, MouseEventArgs e)
        {
            this.tsb_select.Image = this.BibMenu_XuanFuSelect;
        }
        private void tsb_print_MouseMove(object sender, MouseEventArgs e)
        {
            this.tsb_print.Image = this.BibMenu_XuanFuPrit;
        }
        private void tsb_firstPage_MouseMove(object sender, MouseEventArgs e)
        {
            this.tsb_firstPage.Image = this.BibMenu_XuanFuFirstPage;
        }
        private void tsb_prePage_MouseMove(object sender, MouseEventArgs e)
        {

            this.tsb_prePage.Image = this.BibMenu_XuaanFuPrepage;
        }
        private void tsb_nextPage_MouseMove(object sender, MouseEventArgs e)
        {
            this.tsb_nextPage.Image = this.BibMenu_XuanFuNextPage;
        }
        private void tsb_lastPage_MouseMove(object sender, MouseEventArgs e)
        {
            this.tsb_lastPage.Image = this.BibMenu_XuanFuLastPage;
        }
        private void tsb_leftRot_MouseMove(object sender, MouseEventArgs e)
        {
            this.tsb_leftRot.Image = this.BibMenu_XuanFuLeftRot;
        }
        private void tsb_rightRot_MouseMove(object sender, MouseEventArgs e)
        {
            this.tsb_rightRot.Image = this.BibMenu_XuanFuRightRot;
        }
        private void tsb_zoomIn_MouseMove(object sender, MouseEventArgs e)
        {
            this.tsb_zoomIn.Image = this.BibMenu_XuanFuZoomOut;
        }
        private void tsb_zoomOut_MouseMove(object sender, MouseEventArgs e)
        {
            this.tsb_zoomOut.Image = this.BibMenu_XuanFuZoomIn;
        }

        //点击
        private void tsb_handTool_MouseDown(object sender, MouseEventArgs e)
        {
            this.tsb_handTool.Image = this.BibMenu_JiHuoHandle;
        }
        private void tsb_addComment_MouseDown(object sender, MouseEventArgs e)
        {
            this.tsb_addComment.Image = this.BibMenu_JiHuoAddCommon;
        }
        private void tsb_draw_MouseDown(object sender, MouseEventArgs e)
        {
            this.tsb_draw.Image = this.BibMenu_JiHuoDraw;
        }
        private void tsb_select_MouseDown(object sender, MouseEventArgs e)
        {
            this.tsb_select.Image = this.BibMenu_JiHuoSelect;
        }
        private void tsb_print_MouseDown(object sender, MouseEventArgs e)
        {
            this.tsb_print.Image = this.BibMenu_JiHuoPrint;
        }
        private void tsb_firstPage_MouseDown(object sender, MouseEventArgs e)
        {
            this.tsb_firstPage.Image = this.BibMenu_JiHuoFirstPage;
        }
        private void tsb_prePage_MouseDown(object sender, MouseEventArgs e)
        {
            this.tsb_prePage.Image = this.BibMenu_JiHuoPrePage;
        }
        private void tsb_nextPage_MouseDown(object sender, MouseEventArgs e)
        {
            this.tsb_nextPage.Image = this.BibMenu_JiHuoNextPage;
        }
        private void tsb_lastPage_MouseDown(object sender, MouseEventArgs e)
        {
            this.tsb_lastPage.Image = this.BibMenu_JiHuoLastPage;

        }
        private void tsb_leftRot_MouseDown(object sender, MouseEventArgs e)
        {
            this.tsb_leftRot.Image = this.BibMenu_JiHuoLeftRot;
        }
        private void tsb_rightRot_MouseDown(object sender, MouseEventArgs e)
        {
            this.tsb_rightRot.Image = this.BibMenu_JiHuoRightRot;
        }
        private void tsb_zoomIn_MouseDown(object sender, MouseEventArgs e)
        {
            this.tsb_zoomIn.Image = this.BibMenu_JiHuoZoomOut;
        }
        private void tsb_zoomOut_MouseDown(object sender, MouseEventArgs e)
        {
            this.tsb_zoomOut.Image = Resources.BibMenu_JiHuoZoomIn;
        }
        #endregion

        #region 右键菜单
        /// <summary>
        /// 右键框
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tsb_draw_MouseClick(object sender, MouseEventArgs e)
        {

            if (e.X < 60)
            {
                if (EvleVoApplication.Application.CurrentView == ViewType.FullTextView)
                {
                    EvleVoApplication.Application.HomePDFReaderControl.CurrentTool = "Rectangle Tool";
                }
            }
            else
            {
                this.contextMenuStrip1.Show(this, new Point(this.tsb_draw.Location.X + 60, this.tsb_draw.Height));
            }

        }

        private void tsb_zoomIn_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.X < 45)
            {
                if (EvleVoApplication.Application.CurrentView == ViewType.FullTextView)
                {
                    EvleVoApplication.Application.HomePDFReaderControl.ZoomLevel = (int)(EvleVoApplication.Application.HomePDFReaderControl.ZoomLevel * 1.25);
                }
            }
            else
            {
                this.contextMenuStrip2.Show(this, new Point(this.tsb_zoomIn.Location.X + 40, this.tsb_zoomIn.Height));
            }
        }

        private void tsb_zoomOut_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.X < 45)
            {
                if (EvleVoApplication.Application.CurrentView == ViewType.FullTextView)
                {
                    EvleVoApplication.Application.HomePDFReaderControl.ZoomLevel = (int)(EvleVoApplication.Application.HomePDFReaderControl.ZoomLevel * 0.8);
                }
            }
            else
            {
                this.contextMenuStrip3.Show(this, new Point(this.tsb_zoomOut.Location.X + 40, this.tsb_zoomOut.Height));
            }
        }
        #endregion

        #endregion
    }
}
