using System.Drawing;
using System.Windows.Forms;
using EvleVo.KMS.Clients.Resources;

namespace EvleVo.KMS.Clients.UI
{
    public partial class RegisterSoftware : Form
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        private TextBox txtSerialNumber;
        private TextBox txtRegistrationCode;
        private Label lblSerialNumber;
        private Label lblRegistrationCode;
        private LinkLabel btnGetRegistrationCode;
        private Button btnRegister;
        private Button btnCancel;
        private Panel navigate;
        private LinkLabel btnCopyTo;

        private void InitializeComponent() {
            txtSerialNumber = new TextBox();
            txtRegistrationCode = new TextBox();
            lblSerialNumber = new Label();
            lblRegistrationCode = new Label();
            btnGetRegistrationCode = new LinkLabel();
            btnRegister = new Button();
            btnCancel = new Button();
            navigate = new Panel();
            btnCopyTo = new LinkLabel();
            SuspendLayout();
            // 
            // txtSerialNumber
            // 
            txtSerialNumber.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            txtSerialNumber.Location = new Point(83, 100);
            txtSerialNumber.Name = "txtSerialNumber";
            txtSerialNumber.ReadOnly = true;
            txtSerialNumber.Size = new Size(332, 21);
            txtSerialNumber.TabIndex = 2;
            // 
            // txtRegistrationCode
            // 
            txtRegistrationCode.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            txtRegistrationCode.Location = new Point(83, 127);
            txtRegistrationCode.Multiline = true;
            txtRegistrationCode.Name = "txtRegistrationCode";
            txtRegistrationCode.Size = new Size(332, 163);
            txtRegistrationCode.TabIndex = 5;
            txtRegistrationCode.TextChanged += txtRegisterCode_TextChanged;
            // 
            // lblSerialNumber
            // 
            lblSerialNumber.AutoSize = true;
            lblSerialNumber.Location = new Point(12, 104);
            lblSerialNumber.Name = "lblSerialNumber";
            lblSerialNumber.Size = new Size(65, 12);
            lblSerialNumber.TabIndex = 1;
            lblSerialNumber.Text = "序列号(&S):";
            // 
            // lblRegistrationCode
            // 
            lblRegistrationCode.AutoSize = true;
            lblRegistrationCode.Location = new Point(12, 131);
            lblRegistrationCode.Name = "lblRegistrationCode";
            lblRegistrationCode.Size = new Size(65, 12);
            lblRegistrationCode.TabIndex = 4;
            lblRegistrationCode.Text = "注册码(C):";
            // 
            // btnGetRegistrationCode
            // 
            btnGetRegistrationCode.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            btnGetRegistrationCode.AutoSize = true;
            btnGetRegistrationCode.Location = new Point(421, 131);
            btnGetRegistrationCode.Name = "btnGetRegistrationCode";
            btnGetRegistrationCode.Size = new Size(65, 12);
            btnGetRegistrationCode.TabIndex = 6;
            btnGetRegistrationCode.TabStop = true;
            btnGetRegistrationCode.Text = "获取注册码";
            btnGetRegistrationCode.LinkClicked += btnGetRegistrationCode_LinkClicked;
            // 
            // btnRegister
            // 
            btnRegister.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnRegister.BackColor = SystemColors.Control;
            btnRegister.Enabled = false;
            btnRegister.Location = new Point(259, 296);
            btnRegister.Name = "btnRegister";
            btnRegister.Size = new Size(75, 23);
            btnRegister.TabIndex = 7;
            btnRegister.Text = "注册(&R)";
            btnRegister.UseVisualStyleBackColor = false;
            btnRegister.Click += btnRegister_Click;
            // 
            // btnCancel
            // 
            btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnCancel.BackColor = SystemColors.Control;
            btnCancel.DialogResult = DialogResult.Cancel;
            btnCancel.Location = new Point(340, 296);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new Size(75, 23);
            btnCancel.TabIndex = 8;
            btnCancel.Text = "取消";
            btnCancel.UseVisualStyleBackColor = false;
            // 
            // navigate
            // 
            navigate.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            navigate.BackgroundImageLayout = ImageLayout.None;
            navigate.Location = new Point(0, 0);
            navigate.Name = "navigate";
            navigate.Size = new Size(498, 70);
            navigate.TabIndex = 0;
            // 
            // btnCopyTo
            // 
            btnCopyTo.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            btnCopyTo.AutoSize = true;
            btnCopyTo.Location = new Point(421, 104);
            btnCopyTo.Name = "btnCopyTo";
            btnCopyTo.Size = new Size(29, 12);
            btnCopyTo.TabIndex = 3;
            btnCopyTo.TabStop = true;
            btnCopyTo.Text = "复制";
            btnCopyTo.LinkClicked += btnCopyTo_LinkClicked;
            // 
            // RegisterSoftware
            // 
            AcceptButton = btnRegister;
            AutoScaleDimensions = new SizeF(6F, 12F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.FromArgb(218, 234, 255);
            CancelButton = btnCancel;
            ClientSize = new Size(498, 329);
            Controls.Add(navigate);
            Controls.Add(btnCancel);
            Controls.Add(btnRegister);
            Controls.Add(btnCopyTo);
            Controls.Add(btnGetRegistrationCode);
            Controls.Add(lblRegistrationCode);
            Controls.Add(lblSerialNumber);
            Controls.Add(txtRegistrationCode);
            Controls.Add(txtSerialNumber);
            FormBorderStyle = FormBorderStyle.FixedSingle;
            MaximizeBox = false;
            Name = "RegisterSoftware";
            StartPosition = FormStartPosition.CenterScreen;
            Text = "注册EvleVo软件";
            Load += RegisterSoftware_Load;
            ResumeLayout(false);
            PerformLayout();

        }

        #endregion
    }
}
