/*
 * Lets the user install the Word and IE add-ins from a settings page, using each button's caption
 * as the only record of its state. On load, the Word and IE checks set each caption to either an
 * install label or the installed label. A click compares the caption against those labels to
 * choose install or uninstall, then rewrites the caption. The TextChanged handlers disable a
 * button whenever its caption becomes the installed label. Apply is empty, so all work happens in
 * the click handlers.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using EvleVo.KMS.Clients.OfficeAddin;
namespace EvleVo.KMS.Clients.UI.Controls
{
    public class PlugInSetting : UserControl
    {
        #region 常量
        private const string STRING_INTERNET_EXPLORER_MENU_EXT_NAME = "EvleVo保存题录";
        private const string STRING_EVLEVO_WORDADDIN_CLASS_NAME = "EvleVo.KMS.Clients.OfficeAddin.WordAddIn";
        #endregion
        #region 私有常量
        private const string SETUPWORD_BUTTON_CONTEXT = "安装(&I)";
        private const string SETUPIED_BUTTON_CONTEXT = "已安装";
        private const string SETUPIE_BUTTON_CONTEXT = "安装(&S)";
        /// <summary>
        /// Shared by both buttons as the installed caption; the click and TextChanged handlers
        /// compare against this exact string.
        /// </summary>
        private const string SETUPIIED_BUTTON_CONTEXT = "已安装";
        #endregion

        private IContainer components;
        private GroupBox groupBox1;
        private Button buttonWord;
        private Label label1;
        private GroupBox groupBox2;
        private Button buttonIE;
        private Label label2;

        public PlugInSetting()
        {
            InitializeComponent();
        }

        public void Apply()
        {
        }

        /// <summary>
        /// Both checks sit in one try, so an exception from the Word check also leaves the IE
        /// caption unset, and after the message the whole control is disabled.
        /// </summary>
        private void NFPlugInSetting_Load(object sender, EventArgs e)
        {
            try
            {
                // The Word check is passed the SID looked up for the current user name, while the
                // IE check below takes no argument.
                if (WordInstaller.IsSetupied(Win32APIs.GetUserSid(Environment.UserName)))
                {//已经安装了
                    buttonWord.Text = SETUPIIED_BUTTON_CONTEXT;
                }
                else
                {
                    buttonWord.Text = SETUPWORD_BUTTON_CONTEXT;
                }

                if (HtmlExtractor.HtmlExtractor.IsSetupied())
                {//已经安装了
                    buttonIE.Text = SETUPIIED_BUTTON_CONTEXT;
                }
                else
                {
                    buttonIE.Text = SETUPIE_BUTTON_CONTEXT;
                }
            }
            catch //如果被禁用
            {
                MessageBox.Show("请确认当前登录的Windows 用户对操作表有足够的权限再做此操作。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                Enabled = false;
            }
        }

        private void buttonWord_Click(object sender, EventArgs e)
        {
            if (buttonWord.Text == SETUPWORD_BUTTON_CONTEXT)
            {
                // Failures to start or wait for regsvr32 are swallowed, so the flow continues to
                // the Word process check and the installed caption whether or not registration
                // worked.
                try
                {
                    //加入进程等待，否则下面一段代码可能获取不到进程列表
                    System.Diagnostics.Process p= Process.Start(new ProcessStartInfo(Environment.GetFolderPath(Environment.SpecialFolder.System) + @"\regsvr32.exe", "AddInSupport.dll /s"));
                    p.WaitForExit();
                }
                catch
                {
                }
                // Word processes that are already running would not load the newly registered
                // add-in, which is what the prompt below warns about.
                Process[] wordProcesses = Process.GetProcessesByName("WINWORD");
                if (wordProcesses != null && wordProcesses.Length > 0)
                {
                    DialogResult ret = MessageBox.Show("安装程序检测到系统当中仍然有运行的Word 进程," +
                        "除非重新启动系统,否则这将会导致Word 插件不能正常加载,是否需要安装程序帮您结束掉" +
                        "Word 进程?", "EvleVo 安装程序", MessageBoxButtons.OKCancel,
                        MessageBoxIcon.Question);
                    if (ret == DialogResult.OK)
                    {
                        try
                        {
                            // The try wraps the whole loop, so the first process whose open or
                            // terminate throws stops the remaining ones from being ended; each is
                            // given exit code 0.
                            foreach (Process process in wordProcesses)
                            {
                                Win32APIs.TerminateProcess(Win32APIs.OpenProcess(
                                                               Win32APIs.PROCESS_TERMINATE,
                                                               false,
                                                               process.Id), 0);

                            }
                        }
                        catch
                        {
                        }
                    }
                }
                // Set even if the user cancelled the prompt or a termination failed; this also
                // raises buttonWord_TextChanged, which disables the button.
                buttonWord.Text = SETUPIIED_BUTTON_CONTEXT;
            }
            else if (buttonWord.Text == SETUPIIED_BUTTON_CONTEXT)
            {
                // Runs the same registration with /u to unregister it, again waiting for it to
                // finish and ignoring failures.
                try
                {
                    //加入进程等待，否则下面一段代码可能获取不到进程列表
                    System.Diagnostics.Process p = Process.Start(new ProcessStartInfo(Environment.GetFolderPath(Environment.SpecialFolder.System) + @"\regsvr32.exe", "AddInSupport.dll /s /u"));
                    p.WaitForExit();
                }
                catch
                {
                }
                buttonWord.Text = SETUPIE_BUTTON_CONTEXT;
            }
        }

        private void buttonIE_Click(object sender, EventArgs e)
        {
            if (buttonIE.Text == SETUPIE_BUTTON_CONTEXT)
            {
                // Unlike the Word path, install and uninstall here are not wrapped in try, so an
                // exception leaves the click handler and the caption is left unchanged.
                HtmlExtractor.HtmlExtractor.Install(Configuration.Configuration.InstallPath);
                buttonIE.Text = SETUPIIED_BUTTON_CONTEXT;
            }
            else if (buttonIE.Text == SETUPIIED_BUTTON_CONTEXT)
            {
                HtmlExtractor.HtmlExtractor.UnInstall(Configuration.Configuration.InstallPath);
                buttonIE.Text = SETUPIE_BUTTON_CONTEXT;
            }
        }

        /// <summary>
        /// Only disables; nothing here enables the button again if the caption changes back.
        /// </summary>
        private void buttonWord_TextChanged(object sender, EventArgs e)
        {
            if (buttonWord.Text == SETUPIIED_BUTTON_CONTEXT)
                buttonWord.Enabled = false;
        }
        private void buttonIE_TextChanged(object sender, EventArgs e)
        {
            if (buttonIE.Text == SETUPIIED_BUTTON_CONTEXT)
                buttonIE.Enabled = false;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Stacks the Word and IE group boxes at y 0 and y 91, each 83 high and anchored left and
        /// right so they widen with the control, and hooks the Load handler that sets the captions.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBox1 = new GroupBox();
            this.buttonWord = new Button();
            this.label1 = new Label();
            this.groupBox2 = new GroupBox();
            this.buttonIE = new Button();
            this.label2 = new Label();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.groupBox1.Controls.Add(this.buttonWord);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Location = new Point(0, 0);
            this.groupBox1.Margin = new Padding(3, 4, 3, 4);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Padding = new Padding(3, 4, 3, 4);
            this.groupBox1.Size = new Size(490, 83);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "微软Word插件";
            // 
            // buttonWord
            // 
            this.buttonWord.Location = new Point(9, 43);
            this.buttonWord.Margin = new Padding(3, 4, 3, 4);
            this.buttonWord.Name = "buttonWord";
            this.buttonWord.Size = new Size(87, 31);
            this.buttonWord.TabIndex = 2;
            this.buttonWord.UseVisualStyleBackColor = true;
            this.buttonWord.TextChanged += new EventHandler(this.buttonWord_TextChanged);
            this.buttonWord.Click += new EventHandler(this.buttonWord_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(7, 23);
            this.label1.Name = "label1";
            this.label1.Size = new Size(236, 16);
            this.label1.TabIndex = 1;
            this.label1.Text = "请点击下面的按钮安装或者卸载Word插件:";
            // 
            // groupBox2
            // 
            this.groupBox2.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.groupBox2.Controls.Add(this.buttonIE);
            this.groupBox2.Controls.Add(this.label2);
            this.groupBox2.Location = new Point(0, 91);
            this.groupBox2.Margin = new Padding(3, 4, 3, 4);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Padding = new Padding(3, 4, 3, 4);
            this.groupBox2.Size = new Size(490, 83);
            this.groupBox2.TabIndex = 3;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "微软IE插件";
            // 
            // buttonIE
            // 
            this.buttonIE.Location = new Point(9, 43);
            this.buttonIE.Margin = new Padding(3, 4, 3, 4);
            this.buttonIE.Name = "buttonIE";
            this.buttonIE.Size = new Size(87, 31);
            this.buttonIE.TabIndex = 5;
            this.buttonIE.UseVisualStyleBackColor = true;
            this.buttonIE.TextChanged += new EventHandler(this.buttonIE_TextChanged);
            this.buttonIE.Click += new EventHandler(this.buttonIE_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new Point(7, 23);
            this.label2.Name = "label2";
            this.label2.Size = new Size(214, 16);
            this.label2.TabIndex = 4;
            this.label2.Text = "请点击下面的按钮安装或者卸载IE插件:";
            // 
            // PlugInSetting
            // 
            this.AutoScaleDimensions = new SizeF(7F, 16F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Margin = new Padding(3, 4, 3, 4);
            this.Name = "PlugInSetting";
            this.Size = new Size(490, 373);
            this.Load += new EventHandler(this.NFPlugInSetting_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
