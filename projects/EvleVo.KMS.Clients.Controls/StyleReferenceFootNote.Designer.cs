namespace EvleVo.KMS.Clients.Controls
{
    partial class StyleReferenceFootNote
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
            this.gbRepeat = new System.Windows.Forms.GroupBox();
            this.rdoMerge = new System.Windows.Forms.RadioButton();
            this.rdoSingle = new System.Windows.Forms.RadioButton();
            this.gbNumber = new System.Windows.Forms.GroupBox();
            this.rdoAgainNum = new System.Windows.Forms.RadioButton();
            this.rdoSerialNum = new System.Windows.Forms.RadioButton();
            this.gbRepeat.SuspendLayout();
            this.gbNumber.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbRepeat
            // 
            this.gbRepeat.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gbRepeat.Controls.Add(this.rdoMerge);
            this.gbRepeat.Controls.Add(this.rdoSingle);
            this.gbRepeat.Location = new System.Drawing.Point(0, 78);
            this.gbRepeat.Name = "gbRepeat";
            this.gbRepeat.Size = new System.Drawing.Size(403, 66);
            this.gbRepeat.TabIndex = 3;
            this.gbRepeat.TabStop = false;
            this.gbRepeat.Text = "如果同一个条题录在同一页的脚注中重复出现";
            // 
            // rdoMerge
            // 
            this.rdoMerge.AutoSize = true;
            this.rdoMerge.Location = new System.Drawing.Point(33, 42);
            this.rdoMerge.Name = "rdoMerge";
            this.rdoMerge.Size = new System.Drawing.Size(95, 16);
            this.rdoMerge.TabIndex = 1;
            this.rdoMerge.Text = "合并认作一条";
            this.rdoMerge.UseVisualStyleBackColor = true;
            this.rdoMerge.CheckedChanged += new System.EventHandler(this.rdoMerge_CheckedChanged);
            // 
            // rdoSingle
            // 
            this.rdoSingle.AutoSize = true;
            this.rdoSingle.Checked = true;
            this.rdoSingle.Location = new System.Drawing.Point(33, 20);
            this.rdoSingle.Name = "rdoSingle";
            this.rdoSingle.Size = new System.Drawing.Size(71, 16);
            this.rdoSingle.TabIndex = 0;
            this.rdoSingle.TabStop = true;
            this.rdoSingle.Text = "独立对待";
            this.rdoSingle.UseVisualStyleBackColor = true;
            this.rdoSingle.CheckedChanged += new System.EventHandler(this.rdoSingle_CheckedChanged);
            // 
            // gbNumber
            // 
            this.gbNumber.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gbNumber.Controls.Add(this.rdoAgainNum);
            this.gbNumber.Controls.Add(this.rdoSerialNum);
            this.gbNumber.Location = new System.Drawing.Point(0, 4);
            this.gbNumber.Name = "gbNumber";
            this.gbNumber.Size = new System.Drawing.Size(403, 68);
            this.gbNumber.TabIndex = 2;
            this.gbNumber.TabStop = false;
            this.gbNumber.Text = "编号";
            // 
            // rdoAgainNum
            // 
            this.rdoAgainNum.AutoSize = true;
            this.rdoAgainNum.Location = new System.Drawing.Point(31, 37);
            this.rdoAgainNum.Name = "rdoAgainNum";
            this.rdoAgainNum.Size = new System.Drawing.Size(95, 16);
            this.rdoAgainNum.TabIndex = 10;
            this.rdoAgainNum.Text = "按页重新编号";
            this.rdoAgainNum.UseVisualStyleBackColor = true;
            this.rdoAgainNum.CheckedChanged += new System.EventHandler(this.rdoAgainNum_CheckedChanged);
            // 
            // rdoSerialNum
            // 
            this.rdoSerialNum.AutoSize = true;
            this.rdoSerialNum.Checked = true;
            this.rdoSerialNum.Location = new System.Drawing.Point(31, 15);
            this.rdoSerialNum.Name = "rdoSerialNum";
            this.rdoSerialNum.Size = new System.Drawing.Size(71, 16);
            this.rdoSerialNum.TabIndex = 9;
            this.rdoSerialNum.TabStop = true;
            this.rdoSerialNum.Text = "连续编号";
            this.rdoSerialNum.UseVisualStyleBackColor = true;
            this.rdoSerialNum.CheckedChanged += new System.EventHandler(this.rdoSerialNum_CheckedChanged);
            // 
            // StyleReferenceFootNote
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.gbRepeat);
            this.Controls.Add(this.gbNumber);
            this.Name = "StyleReferenceFootNote";
            this.Size = new System.Drawing.Size(403, 513);
            this.Load += new System.EventHandler(this.StyleReferenceFootNote_Load);
            this.gbRepeat.ResumeLayout(false);
            this.gbRepeat.PerformLayout();
            this.gbNumber.ResumeLayout(false);
            this.gbNumber.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox gbRepeat;
        private System.Windows.Forms.RadioButton rdoMerge;
        private System.Windows.Forms.RadioButton rdoSingle;
        private System.Windows.Forms.GroupBox gbNumber;
        private System.Windows.Forms.RadioButton rdoAgainNum;
        private System.Windows.Forms.RadioButton rdoSerialNum;
    }
}
