/*
 * Defines an empty Windows Forms window, set up only by InitializeComponent, with a 295 by 276
 * client area, font-based scaling and its own name as the caption.
 */
using System.Windows.Forms;

namespace EvleVo.KMS.Clients.OfficeAddin
{
    public class TestShowData : Form
    {
        private System.ComponentModel.IContainer components;
        public TestShowData()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            // The container is released only on an explicit Dispose(true); the finalizer path
            // leaves managed objects alone.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #region 组件赋值

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // TestShowData
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(295, 276);
            this.Name = "TestShowData";
            this.Text = "TestShowData";
            this.ResumeLayout(false);

        }
        #endregion
    }
}
