using System.Windows.Forms;
namespace EvleVo.KMS.Clients.Updating
{
    partial class Setup
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.ProgressBar Processbar;
        private System.Windows.Forms.Label LabelContext;
        private System.Windows.Forms.Label LabelPlan;
        private System.Windows.Forms.Button ButtonStop;
        private System.Windows.Forms.Button ButtonNewFunction;
        private System.Windows.Forms.Button ButtonDone;
        private System.Windows.Forms.CheckBox CheckStartOnSetuped;
        private System.Windows.Forms.PictureBox pictureBox1;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Setup));
            this.Processbar = new System.Windows.Forms.ProgressBar();
            this.LabelContext = new System.Windows.Forms.Label();
            this.LabelPlan = new System.Windows.Forms.Label();
            this.ButtonStop = new System.Windows.Forms.Button();
            this.ButtonNewFunction = new System.Windows.Forms.Button();
            this.ButtonDone = new System.Windows.Forms.Button();
            this.CheckStartOnSetuped = new System.Windows.Forms.CheckBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // Processbar
            // 
            this.Processbar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.Processbar.Location = new System.Drawing.Point(15, 114);
            this.Processbar.Name = "Processbar";
            this.Processbar.Size = new System.Drawing.Size(574, 23);
            this.Processbar.TabIndex = 0;
            // 
            // LabelContext
            // 
            this.LabelContext.AutoSize = true;
            this.LabelContext.Location = new System.Drawing.Point(13, 72);
            this.LabelContext.Name = "LabelContext";
            this.LabelContext.Size = new System.Drawing.Size(53, 12);
            this.LabelContext.TabIndex = 1;
            this.LabelContext.Text = "正在更新";
            // 
            // LabelPlan
            // 
            this.LabelPlan.AutoSize = true;
            this.LabelPlan.Location = new System.Drawing.Point(13, 93);
            this.LabelPlan.Name = "LabelPlan";
            this.LabelPlan.Size = new System.Drawing.Size(53, 12);
            this.LabelPlan.TabIndex = 1;
            this.LabelPlan.Text = "当前进度";
            // 
            // ButtonStop
            // 
            this.ButtonStop.Location = new System.Drawing.Point(349, 143);
            this.ButtonStop.Name = "ButtonStop";
            this.ButtonStop.Size = new System.Drawing.Size(75, 23);
            this.ButtonStop.TabIndex = 2;
            this.ButtonStop.Text = "中止更新";
            this.ButtonStop.UseVisualStyleBackColor = true;
            this.ButtonStop.Click += new System.EventHandler(this.ButtonStop_Click);
            // 
            // ButtonNewFunction
            // 
            this.ButtonNewFunction.Enabled = false;
            this.ButtonNewFunction.Location = new System.Drawing.Point(430, 143);
            this.ButtonNewFunction.Name = "ButtonNewFunction";
            this.ButtonNewFunction.Size = new System.Drawing.Size(75, 23);
            this.ButtonNewFunction.TabIndex = 2;
            this.ButtonNewFunction.Text = "查看新功能";
            this.ButtonNewFunction.UseVisualStyleBackColor = true;
            this.ButtonNewFunction.Click += new System.EventHandler(this.ButtonNewFunction_Click);
            // 
            // ButtonDone
            // 
            this.ButtonDone.Enabled = false;
            this.ButtonDone.Location = new System.Drawing.Point(511, 143);
            this.ButtonDone.Name = "ButtonDone";
            this.ButtonDone.Size = new System.Drawing.Size(75, 23);
            this.ButtonDone.TabIndex = 3;
            this.ButtonDone.Text = "完成";
            this.ButtonDone.UseVisualStyleBackColor = true;
            this.ButtonDone.Click += new System.EventHandler(this.ButtonDone_Click);
            // 
            // CheckStartOnSetuped
            // 
            this.CheckStartOnSetuped.AutoSize = true;
            this.CheckStartOnSetuped.Location = new System.Drawing.Point(15, 147);
            this.CheckStartOnSetuped.Name = "CheckStartOnSetuped";
            this.CheckStartOnSetuped.Size = new System.Drawing.Size(84, 16);
            this.CheckStartOnSetuped.TabIndex = 4;
            this.CheckStartOnSetuped.Text = "完成后启动";
            this.CheckStartOnSetuped.UseVisualStyleBackColor = true;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(2, 0);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(599, 61);
            this.pictureBox1.TabIndex = 5;
            this.pictureBox1.TabStop = false;
            // 
            // Setup
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(598, 178);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.CheckStartOnSetuped);
            this.Controls.Add(this.ButtonDone);
            this.Controls.Add(this.ButtonNewFunction);
            this.Controls.Add(this.ButtonStop);
            this.Controls.Add(this.LabelPlan);
            this.Controls.Add(this.LabelContext);
            this.Controls.Add(this.Processbar);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "Setup";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "EvleVo软件更新";
            this.Load += new System.EventHandler(this.Setup_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
