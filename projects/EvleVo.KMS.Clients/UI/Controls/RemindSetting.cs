/*
 * Shows two reminder settings: how many days before a paid expiry to be reminded, and a period
 * from one week to two months for what counts as newest. Load fills the combo with the saved
 * choice, one entry per remind licence and a final never option, then checks the radio button that
 * matches the saved period. Apply writes the combo text and the checked period back to Setting, so
 * it relies on Load having filled the controls first.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Ixririo.EvleVo.Model;

namespace EvleVo.KMS.Clients.UI.Controls
{
    public class RemindSetting : UserControl
    {
        private IContainer components;
        private GroupBox groupBox4;
        private ComboBox comboBox1;
        private Label label2;
        private GroupBox groupBox1;
        private RadioButton radOneMonth;
        private RadioButton radTwoWeek;
        private RadioButton radOneWeek;
        private RadioButton radTwoMonth;

        public RemindSetting()
        {
            InitializeComponent();
        }

        private void RemindSetting_Load(object sender, EventArgs e)
        {
            List<string> dataSource = new List<string>();

            NFLicense[] remindLicense = Configuration.Popedom.RemindLicense;

            // The saved choice goes first so it becomes the selected item once the list is bound;
            // an empty one is skipped.
            string val = Setting.RemmindDay;
            if (!string.IsNullOrEmpty(val))
                dataSource.Add(val);
            for (int i = 0; i < remindLicense.Length; i++)
            {
                NFLicense rnfl = remindLicense[i];
                try
                {
                    // Each licence's Values must parse as an integer; otherwise the exception is
                    // logged and that licence adds no entry.
                    int day = int.Parse(rnfl.Values);
                    // The lower bound is day minus 10, floored to 1: "30" gives "30天-20天", while
                    // "10" gives "10天-1天" because day - 10 is not positive.
                    string value = string.Format("{0}天-{1}天", rnfl.Values, (day - 10 > 0 ? day - 10 : 1));

                    // Skips duplicates, including an entry equal to the saved choice already at
                    // the front.
                    if (!dataSource.Contains(value))
                        dataSource.Add(value);
                }
                catch (Exception ex)
                {
                    EventLogProcess.Write(ex);
                }
            }
            // The never option is appended last unless the saved choice already has that text.
            if (!dataSource.Contains("从不"))
                dataSource.Add("从不");

            comboBox1.DataSource = dataSource;

            val = Setting.NewRemindDate;
            // A null, empty or unrecognised saved value falls to the default, so one radio button
            // is checked after every load.
            switch (val)
            {
                case "一周":
                    radOneWeek.Checked = true;
                    break;
                case "二周":
                    radTwoWeek.Checked = true;
                    break;
                case "一月":
                    radOneMonth.Checked = true;
                    break;
                case "二月":
                    radTwoMonth.Checked = true;
                    break;
                default:
                    radOneWeek.Checked = true;
                    break;
            }
        }

        public void Apply()
        {
            // The combo's display text is stored as-is, for example "30天-20天" or "从不", and Load
            // puts it first next time.
            Setting.RemmindDay = comboBox1.Text;
            // Maps the checked button back to the same strings Load matches on, which keeps the
            // two methods in step.
            if (radOneWeek.Checked)
                Setting.NewRemindDate = "一周";
            else if (radTwoWeek.Checked)
                Setting.NewRemindDate = "二周";
            else if (radOneMonth.Checked)
                Setting.NewRemindDate = "一月";
            else if (radTwoMonth.Checked)
                Setting.NewRemindDate = "二月";
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.groupBox4 = new GroupBox();
            this.comboBox1 = new ComboBox();
            this.label2 = new Label();
            this.groupBox1 = new GroupBox();
            this.radOneMonth = new RadioButton();
            this.radTwoMonth = new RadioButton();
            this.radTwoWeek = new RadioButton();
            this.radOneWeek = new RadioButton();
            this.groupBox4.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.comboBox1);
            this.groupBox4.Controls.Add(this.label2);
            this.groupBox4.Location = new Point(0, 65);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new Size(417, 54);
            this.groupBox4.TabIndex = 6;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "付费过期提醒";
            // 
            // comboBox1
            // 
            this.comboBox1.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBox1.FormattingEnabled = true;
            this.comboBox1.Location = new Point(139, 20);
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.Size = new Size(259, 20);
            this.comboBox1.TabIndex = 1;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new Point(9, 23);
            this.label2.Name = "label2";
            this.label2.Size = new Size(113, 12);
            this.label2.TabIndex = 0;
            this.label2.Text = "请在以下天数提醒我";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.radOneMonth);
            this.groupBox1.Controls.Add(this.radTwoMonth);
            this.groupBox1.Controls.Add(this.radTwoWeek);
            this.groupBox1.Controls.Add(this.radOneWeek);
            this.groupBox1.Location = new Point(1, 3);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new Size(417, 54);
            this.groupBox1.TabIndex = 7;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "最新时限设置";
            // 
            // radOneMonth
            // 
            this.radOneMonth.AutoSize = true;
            this.radOneMonth.Location = new Point(220, 21);
            this.radOneMonth.Name = "radOneMonth";
            this.radOneMonth.Size = new Size(47, 16);
            this.radOneMonth.TabIndex = 0;
            this.radOneMonth.TabStop = true;
            this.radOneMonth.Text = "一月";
            this.radOneMonth.UseVisualStyleBackColor = true;
            // 
            // radTwoMonth
            // 
            this.radTwoMonth.AutoSize = true;
            this.radTwoMonth.Location = new Point(322, 21);
            this.radTwoMonth.Name = "radTwoMonth";
            this.radTwoMonth.Size = new Size(47, 16);
            this.radTwoMonth.TabIndex = 0;
            this.radTwoMonth.TabStop = true;
            this.radTwoMonth.Text = "二月";
            this.radTwoMonth.UseVisualStyleBackColor = true;
            // 
            // radTwoWeek
            // 
            this.radTwoWeek.AutoSize = true;
            this.radTwoWeek.Location = new Point(115, 21);
            this.radTwoWeek.Name = "radTwoWeek";
            this.radTwoWeek.Size = new Size(47, 16);
            this.radTwoWeek.TabIndex = 0;
            this.radTwoWeek.TabStop = true;
            this.radTwoWeek.Text = "二周";
            this.radTwoWeek.UseVisualStyleBackColor = true;
            // 
            // radOneWeek
            // 
            this.radOneWeek.AutoSize = true;
            this.radOneWeek.Location = new Point(14, 21);
            this.radOneWeek.Name = "radOneWeek";
            this.radOneWeek.Size = new Size(47, 16);
            this.radOneWeek.TabIndex = 0;
            this.radOneWeek.TabStop = true;
            this.radOneWeek.Text = "一周";
            this.radOneWeek.UseVisualStyleBackColor = true;
            // 
            // RemindSetting
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.groupBox4);
            this.Name = "RemindSetting";
            this.Size = new Size(420, 280);
            this.Load += new EventHandler(this.RemindSetting_Load);
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
