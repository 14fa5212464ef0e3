/*
 * Shows a group box with a caption label and two radio buttons for the reference rule, and hands
 * the buttons themselves to the host, which reads or sets Checked. Because both buttons sit in one
 * group box, checking one clears the other.
 */
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing.Design;

namespace EvleVo.KMS.Clients.Controls
{
    /// <summary>
    /// 双语格式
    /// </summary>
    public class StyleDoubleLanguageFormat : System.Windows.Forms.UserControl
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.GroupBox gbxDoubleLanguage;
        private RadioButton rabCnRule;
        private RadioButton rabEnRule;
        private Label labDoubleLanguage;
        
        public StyleDoubleLanguageFormat()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Must follow InitializeComponent, which creates both controls and sets the default
        /// captions these replace.
        /// </summary>
        public StyleDoubleLanguageFormat(string groupBoxText, string lableText)
        {
            InitializeComponent();
            this.gbxDoubleLanguage.Text = groupBoxText;
            this.labDoubleLanguage.Text = lableText;
        }

        /// <summary>
        /// Returns the live control, so callers can also subscribe to its events.
        /// </summary>
        public RadioButton RadioButtonEnRule
        {
            get { return rabEnRule; }
        }

        public RadioButton RadioButtonCnRule
        {
            get { return rabCnRule; }
        }

        protected override void Dispose( bool disposing )
        {
            if( disposing && components != null )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        private void InitializeComponent()
        {
            this.gbxDoubleLanguage = new System.Windows.Forms.GroupBox();
            this.rabCnRule = new System.Windows.Forms.RadioButton();
            this.rabEnRule = new System.Windows.Forms.RadioButton();
            this.labDoubleLanguage = new System.Windows.Forms.Label();
            this.gbxDoubleLanguage.SuspendLayout();
            this.SuspendLayout();
            this.gbxDoubleLanguage.Controls.Add(this.rabCnRule);
            this.gbxDoubleLanguage.Controls.Add(this.rabEnRule);
            this.gbxDoubleLanguage.Controls.Add(this.labDoubleLanguage);
            this.gbxDoubleLanguage.Location = new System.Drawing.Point(0, 2);
            this.gbxDoubleLanguage.Name = "gbxDoubleLanguage";
            this.gbxDoubleLanguage.Size = new System.Drawing.Size(414, 73);
            this.gbxDoubleLanguage.TabIndex = 3;
            this.gbxDoubleLanguage.TabStop = false;
            this.gbxDoubleLanguage.Text = "参考文献体的标题";
            this.rabCnRule.AutoSize = true;
            this.rabCnRule.Location = new System.Drawing.Point(136, 44);
            this.rabCnRule.Name = "rabCnRule";
            this.rabCnRule.Size = new System.Drawing.Size(167, 16);
            this.rabCnRule.TabIndex = 2;
            this.rabCnRule.TabStop = true;
            this.rabCnRule.Text = "所有参考文献采用中文规则";
            this.rabCnRule.UseVisualStyleBackColor = true;
            this.rabEnRule.AutoSize = true;
            this.rabEnRule.Location = new System.Drawing.Point(136, 22);
            this.rabEnRule.Name = "rabEnRule";
            this.rabEnRule.Size = new System.Drawing.Size(167, 16);
            this.rabEnRule.TabIndex = 1;
            this.rabEnRule.TabStop = true;
            this.rabEnRule.Text = "所有参考文献采用英文规则";
            this.rabEnRule.UseVisualStyleBackColor = true;
            this.labDoubleLanguage.AutoSize = true;
            this.labDoubleLanguage.Location = new System.Drawing.Point(18, 24);
            this.labDoubleLanguage.Name = "labDoubleLanguage";
            this.labDoubleLanguage.Size = new System.Drawing.Size(113, 12);
            this.labDoubleLanguage.TabIndex = 0;
            this.labDoubleLanguage.Text = "参考文献体的基调：";
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.gbxDoubleLanguage);
            this.Name = "StyleDoubleLanguageFormat";
            this.Size = new System.Drawing.Size(414, 78);
            this.gbxDoubleLanguage.ResumeLayout(false);
            this.gbxDoubleLanguage.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
