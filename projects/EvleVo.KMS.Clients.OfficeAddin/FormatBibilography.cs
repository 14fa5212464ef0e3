/*
 * Dialog for choosing a citation style and then formatting the whole document. On load it replaces
 * Globals.Style with a fresh WordStyle and binds the combo box to that style's used-style names.
 * It restores the two options from the saved StyleInfo and checks both when none is saved. Picking
 * a name, or fetching a style from the main client through the More button, passes the Journal to
 * SetJournalStyle, which stores it in Globals.Journals under the current key and rebinds the list.
 * OK applies the selection once more, saves the options, and has the bibliography manager format
 * the full document.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using EvleVo.KMS.Clients.Model;
using Ixririo.EvleVo.Model.RefStyle;

namespace EvleVo.KMS.Clients.OfficeAddin
{
    /// <summary>
    /// 选择格式样式的界面
    /// </summary>
    public class FormatBibilography : Form
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button btnChooseMoreStyle;
        private System.Windows.Forms.ComboBox cmbUsedStyle;
        private System.Windows.Forms.CheckBox ck_inStepClient;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.CheckBox ck_missingWarn;

        /// <summary>
        /// FormatBibilography_Load replaces this value, so the dialog works with the new WordStyle
        /// rather than the Globals.Style captured here.
        /// </summary>
        private WordStyle CurrentStyle = Globals.Style;
        private FieldProcess ProcessField = new FieldProcess();
        /// <summary>
        /// Remote connection to the client application. It is used to check whether proofreading is
        /// available and to fetch styles by name or by the client's current selection.
        /// </summary>
        private RemotingClient Connection = new RemotingClient();
        /// <summary>
        /// 当前使用样式集合
        /// </summary>
        private List<string> Style_List = new List<string>();


        public FormatBibilography()
        {
            InitializeComponent();
        }

        private void FormatBibilography_Load(object sender, EventArgs e)
        {
            WordStyle w = new WordStyle();
            Globals.Style = w;
            CurrentStyle = w;
            // Style_List and the combo box share the same UsedStyles list. OK later saves this
            // list into StyleInfo.
            Style_List = CurrentStyle.UsedStyles;
            cmbUsedStyle.DataSource = Style_List;

            StyleInfo si = CurrentStyle.UsingStyle;
            if (si != null)
            {
                ck_inStepClient.Checked = si.IsUseSynClient;
                ck_missingWarn.Checked = si.IsUseMissingWarn;
            }
            else
            {
                ck_inStepClient.Checked = true;
                ck_missingWarn.Checked = true;
            }

            // When proofreading is not available, the report option is forced off and disabled.
            if (!Connection.IsProofRead())
            {
                ck_missingWarn.Checked = false;
                ck_missingWarn.Enabled = false;
            }
        }

        private void btnChooseMoreStyle_Click(object sender, EventArgs e)
        {
            try
            {
                IntPtr ipHandle = ButtonEventController.Connection.GetMainWindowHandle();

                // IsIconic returns nonzero for a minimized window. The window is restored without
                // activation and then brought to the front so the user can pick a style there.
                if (Win32APIs.IsIconic(ipHandle) != new IntPtr(0))
                {
                    Win32APIs.ShowWindow(ipHandle, Win32APIs.WindowState.SW_SHOWNOACTIVATE);
                }
                Win32APIs.SetForegroundWindow(ipHandle);

                Journal jrl = Connection.GetStyle(GetStyleMode.Selected); 
                    
                // A null Journal leaves both the current style and the main window as they are.
                // Otherwise the main window is minimized again and the style is applied.
                if (jrl != null)
                {
                    Win32APIs.ShowWindow(ipHandle, Win32APIs.WindowState.SW_MINIMIZE);
                    SetJournalStyle(jrl, false);
                }
            }
            catch (Exception ex)
            {
               // Failures here are only logged, and the dialog stays open.
               EventLogProcess.Write(ex);
            }
        }

        private void cmbUsedStyle_SelectedIndexChanged(object sender, EventArgs e)
        {
            SetJournalStyle(Connection.GetStyleByName(cmbUsedStyle.SelectedValue.ToString()), false);
        }

        /// <summary>
        /// 根据Combox的选中配置文件路径来获取配置文件。
        /// 若为false则表示这条记录已经删除
        /// </summary>
        /// <returns></returns>
        private bool SetJournalStyle(Journal jouranlStyle, bool isSetValue)
        {
            if (jouranlStyle == null)
            {
                return false;
            }

            // Only btnOk_Click passes true. The checkbox states are therefore saved to UsingStyle
            // when the user confirms, not on every selection change.
            if (isSetValue) //改变之前要将样式设置中对话框中的值存起来
            {
                StyleInfo si = new StyleInfo();
                si.StyleList = Style_List;
                si.IsUseMissingWarn = ck_missingWarn.Checked;
                si.IsUseSynClient = ck_inStepClient.Checked;
                CurrentStyle.UsingStyle = si;
            }
            // Stores the Journal as the style for the current memory-data key before ChangeStyle
            // switches the style by its name.
            Globals.Journals[Globals.MemoryDataKey] = jouranlStyle;
            CurrentStyle.ChangeStyle(jouranlStyle.General.StyleName);
            // A new data source raises SelectedIndexChanged under Mono even when the selection stays,
            // which would come back here without end.
            cmbUsedStyle.SelectedIndexChanged -= cmbUsedStyle_SelectedIndexChanged;
            cmbUsedStyle.DataSource = CurrentStyle.UsedStyles;
            cmbUsedStyle.SelectedIndexChanged += cmbUsedStyle_SelectedIndexChanged;
            return true;
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            DebugHelper.Lanuch("devuser");
            try
            {
                //如果没有选中任何样式，关闭当前对话框
                if (cmbUsedStyle.SelectedValue == null)
                {
                    this.Close();
                    return;
                }
                // A null Journal from GetStyleByName makes SetJournalStyle return false. The error
                // is shown and the dialog stays open so the user can choose again.
                if (!SetJournalStyle(Connection.GetStyleByName(cmbUsedStyle.SelectedValue.ToString()), true))
                {
                    MessageBox.Show(Globals.ActiveWindow,
                        "当前选择样式文件损坏或不存在,请重新选择。",
                         "EvleVo", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                AbstractBibliographyManage toolAction = BibliographyFactory.CreateBibliographyManageInstance(null);
                // The two checkboxes pass straight through as the options for syncing with the
                // client and for the proofreading report.
                toolAction.FormatFullDocument(ck_inStepClient.Checked, ck_missingWarn.Checked);

                // The form is hidden rather than closed, so the caller still holds a live form
                // after OK.
                this.Hide();
            }
            catch (Exception ex)
            {
                // The user sees only a generic message. The exception message, stack trace and
                // source are written to the event log under the "EvleVo" source.
                MessageBox.Show(string.Format("格式化时程序出现错误"), "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);

                string cation = "EvleVo";
                string message = "  {0}\n  {1}\n  {2}";
                string Message = ex.Message.TrimStart(' ');
                string Stack = ex.StackTrace.TrimStart(' ');
                System.Diagnostics.EventLog.WriteEntry(cation, string.Format(message, Message, Stack, ex.Source.TrimStart(' ')));
                cation = "EvleVo";
                message = "  {0}\n  {1}\n  {2}";
                Message = ex.Message.TrimStart(' ');
                Stack = ex.StackTrace.TrimStart(' ');
                System.Diagnostics.EventLog.WriteEntry(cation, string.Format(message, Message, Stack, ex.Source.TrimStart(' ')));
            }
        }

        /// <summary>
        /// 释放所有正在使用的资源。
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

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.btnChooseMoreStyle = new System.Windows.Forms.Button();
            this.cmbUsedStyle = new System.Windows.Forms.ComboBox();
            this.ck_inStepClient = new System.Windows.Forms.CheckBox();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOk = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label2 = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.ck_missingWarn = new System.Windows.Forms.CheckBox();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnChooseMoreStyle
            // 
            this.btnChooseMoreStyle.Location = new System.Drawing.Point(268, 18);
            this.btnChooseMoreStyle.Name = "btnChooseMoreStyle";
            this.btnChooseMoreStyle.Size = new System.Drawing.Size(82, 23);
            this.btnChooseMoreStyle.TabIndex = 2;
            this.btnChooseMoreStyle.Text = "更多(M)...";
            this.btnChooseMoreStyle.UseVisualStyleBackColor = true;
            this.btnChooseMoreStyle.Click += new System.EventHandler(this.btnChooseMoreStyle_Click);
            // 
            // cmbUsedStyle
            // 
            this.cmbUsedStyle.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbUsedStyle.FormattingEnabled = true;
            this.cmbUsedStyle.Location = new System.Drawing.Point(88, 20);
            this.cmbUsedStyle.Name = "cmbUsedStyle";
            this.cmbUsedStyle.Size = new System.Drawing.Size(167, 20);
            this.cmbUsedStyle.TabIndex = 1;
            this.cmbUsedStyle.SelectedIndexChanged += new System.EventHandler(this.cmbUsedStyle_SelectedIndexChanged);
            // 
            // ck_inStepClient
            // 
            this.ck_inStepClient.AutoSize = true;
            this.ck_inStepClient.Location = new System.Drawing.Point(8, 20);
            this.ck_inStepClient.Name = "ck_inStepClient";
            this.ck_inStepClient.Size = new System.Drawing.Size(162, 16);
            this.ck_inStepClient.TabIndex = 0;
            this.ck_inStepClient.Text = "与客户端同步题录数据(&C)";
            this.ck_inStepClient.UseVisualStyleBackColor = true;
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(294, 127);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "取消";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnOk
            // 
            this.btnOk.Location = new System.Drawing.Point(213, 127);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 2;
            this.btnOk.Text = "确定";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.cmbUsedStyle);
            this.groupBox1.Controls.Add(this.btnChooseMoreStyle);
            this.groupBox1.Location = new System.Drawing.Point(13, 13);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(356, 54);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "选择样式";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(8, 23);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(77, 12);
            this.label2.TabIndex = 0;
            this.label2.Text = "引文样式(&S):";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.ck_missingWarn);
            this.groupBox2.Controls.Add(this.ck_inStepClient);
            this.groupBox2.Location = new System.Drawing.Point(13, 73);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(356, 48);
            this.groupBox2.TabIndex = 1;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "选项";
            // 
            // ck_missingWarn
            // 
            this.ck_missingWarn.AutoSize = true;
            this.ck_missingWarn.Location = new System.Drawing.Point(200, 19);
            this.ck_missingWarn.Name = "ck_missingWarn";
            this.ck_missingWarn.Size = new System.Drawing.Size(72, 16);
            this.ck_missingWarn.TabIndex = 1;
            this.ck_missingWarn.Text = "校对报告";
            this.ck_missingWarn.UseVisualStyleBackColor = true;
            // 
            // FormatBibilography
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(382, 162);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.btnOk);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormatBibilography";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "更换引文样式";
            this.Load += new System.EventHandler(this.FormatBibilography_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
