using Ixririo.EvleVo.Model;
using UrlTemplatePattern = EvleVo.KMS.Clients.Model.UrlTemplatePattern;

namespace EvleVo.KMS.Clients.Controls
{
    partial class OnlineDatabaseEditUrlTemplates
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

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.label4 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.groupBox = new System.Windows.Forms.GroupBox();
            this.panelContainer = new System.Windows.Forms.Panel();
            this.panel = new System.Windows.Forms.Panel();
            this.groupBox.SuspendLayout();
            this.panelContainer.SuspendLayout();
            this.SuspendLayout();
            // 
            // label4
            // 
            this.label4.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(627, 4);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(59, 12);
            this.label4.TabIndex = 3;
            this.label4.Text = "匹配方式:";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(7, 4);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(71, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "特征字符串:";
            // 
            // groupBox
            // 
            this.groupBox.Controls.Add(this.panelContainer);
            this.groupBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox.Location = new System.Drawing.Point(0, 0);
            this.groupBox.Name = "groupBox";
            this.groupBox.Size = new System.Drawing.Size(779, 512);
            this.groupBox.TabIndex = 4;
            this.groupBox.TabStop = false;
            this.groupBox.Text = "网址特征";
            // 
            // panelContainer
            // 
            this.panelContainer.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panelContainer.AutoScroll = true;
            this.panelContainer.Controls.Add(this.label4);
            this.panelContainer.Controls.Add(this.label1);
            this.panelContainer.Controls.Add(this.panel);
            this.panelContainer.Location = new System.Drawing.Point(6, 12);
            this.panelContainer.Name = "panelContainer";
            this.panelContainer.Size = new System.Drawing.Size(767, 494);
            this.panelContainer.TabIndex = 0;
            // 
            // panel
            // 
            this.panel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel.Location = new System.Drawing.Point(0, 17);
            this.panel.Name = "panel";
            this.panel.Size = new System.Drawing.Size(767, 30);
            this.panel.TabIndex = 5;
            this.panel.ControlAdded += new System.Windows.Forms.ControlEventHandler(this.panel_ControlAdded);
            this.panel.ControlRemoved += new System.Windows.Forms.ControlEventHandler(this.panel_ControlRemoved);
            // 
            // EditUrlTemplates
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBox);
            this.Name = "EditUrlTemplates";
            this.Size = new System.Drawing.Size(779, 512);
            this.Load += new System.EventHandler(this.EditMetadata_Load);
            this.groupBox.ResumeLayout(false);
            this.panelContainer.ResumeLayout(false);
            this.panelContainer.PerformLayout();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.GroupBox groupBox;
        private System.Windows.Forms.Panel panelContainer;
        private System.Windows.Forms.Panel panel;

        #endregion
        /// <summary>
        /// 访问/设置网址特征
        /// </summary>
        public UrlTemplatePattern[] UrlTemplates
        {
            get { return GetUrlTemplates(); }
            set
            {
                if (value != null && value.Length > 0)
                {
                    panel.Controls.Clear();
                    foreach (UrlTemplatePattern t in value)
                    {
                        AddNewEditTemplate(t);
                    }
                }
            }
        }
    }
}
