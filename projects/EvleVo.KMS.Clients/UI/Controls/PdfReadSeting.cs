/*
 * A Windows Forms control with two radio buttons choosing whether full-text PDFs open in an
 * internal or an external program. The choice shown is preselected from a per-user setting when
 * the control is constructed.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using EvleVo.KMS.Clients.Configuration;

namespace EvleVo.KMS.Clients.UI.Controls
{
    public class PdfReadSeting : UserControl
    {
        #region 变量
        private IContainer components = null;
        private GroupBox groupBox1;
        private RadioButton rdoOpenOut;
        private RadioButton rdoOpenIn;
        #endregion

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // InitializeComponent never assigns components, so it stays null here and only the
            // base disposal runs.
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
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.rdoOpenOut = new System.Windows.Forms.RadioButton();
            this.rdoOpenIn = new System.Windows.Forms.RadioButton();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.rdoOpenOut);
            this.groupBox1.Controls.Add(this.rdoOpenIn);
            this.groupBox1.Location = new System.Drawing.Point(3, 3);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(421, 69);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "全文pdf阅读器设置";
            // 
            // rdoOpenOut
            // 
            this.rdoOpenOut.AutoSize = true;
            this.rdoOpenOut.Location = new System.Drawing.Point(184, 31);
            this.rdoOpenOut.Name = "rdoOpenOut";
            this.rdoOpenOut.Size = new System.Drawing.Size(119, 16);
            this.rdoOpenOut.TabIndex = 0;
            this.rdoOpenOut.TabStop = true;
            this.rdoOpenOut.Text = "在外部软件中打开";
            this.rdoOpenOut.UseVisualStyleBackColor = true;
            this.rdoOpenOut.CheckedChanged += new System.EventHandler(this.rdoOpenOut_CheckedChanged);
            // 
            // rdoOpenIn
            // 
            this.rdoOpenIn.AutoSize = true;
            this.rdoOpenIn.Checked = true;
            this.rdoOpenIn.Location = new System.Drawing.Point(34, 31);
            this.rdoOpenIn.Name = "rdoOpenIn";
            this.rdoOpenIn.Size = new System.Drawing.Size(119, 16);
            this.rdoOpenIn.TabIndex = 0;
            this.rdoOpenIn.TabStop = true;
            this.rdoOpenIn.Text = "在内部软件中打开";
            this.rdoOpenIn.UseVisualStyleBackColor = true;
            this.rdoOpenIn.CheckedChanged += new System.EventHandler(this.rdoOpenIn_CheckedChanged);
            // 
            // PdfReadSeting
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBox1);
            this.Name = "PdfReadSeting";
            this.Size = new System.Drawing.Size(427, 150);
            this.Load += new System.EventHandler(this.PdfReadSeting_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        #region 构造函数
        public PdfReadSeting()
        {
            InitializeComponent();
            // Must follow InitializeComponent, because the radio buttons it sets are created
            // there; the designer's default of rdoOpenIn checked is then overridden by the stored
            // value.
            IsVisible();
        }

        #endregion

        #region 界面事件处理方法
        private void PdfReadSeting_Load(object sender, EventArgs e)
        {

        }


        private void rdoOpenIn_CheckedChanged(object sender, EventArgs e)
        {

        }

        private void rdoOpenOut_CheckedChanged(object sender, EventArgs e)
        {

        }
        #endregion

        private void IsVisible() 
        {
            string value = ConfigurationTools.ReadUserSetting(EvleVo.KMS.Clients.Configuration.UserContext.Current.UserId, "WhereOpenPDF");
            if (!string.IsNullOrEmpty(value))
            {
                // Only the exact text "InOpenPDF" selects the internal option; any other non-empty
                // value selects the external one.
                if (value == "InOpenPDF")
                {
                    rdoOpenIn.Checked = true;
                    rdoOpenOut.Checked = false;
                }
                else
                {
                    rdoOpenIn.Checked = false;
                    rdoOpenOut.Checked = true;
                }
            }
            else
            { 
                // A missing or empty setting falls back to the internal option, matching the
                // designer default.
                rdoOpenIn.Checked = true;
                rdoOpenOut.Checked = false;
            }
        }

    }
}
