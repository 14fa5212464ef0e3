/*
 * Shows install progress for an update in one of two modes, chosen by the UpdateSetup string that
 * must be assigned before the form loads. A value starting with "newinstaller" runs
 * UpdateProcess.ProcessVersionUpdate synchronously inside Load. Any other value queues
 * Service.SetupSP on the thread pool, and its completion and progress callbacks marshal every UI
 * change back through Invoke. Done closes the form and, if the checkbox is ticked, starts
 * EvleVo.exe from InstallPath once closing finishes.
 */
using System;
using System.Windows.Forms;
namespace EvleVo.KMS.Clients.Updating
{
    /// <summary>
    /// 升级程序
    /// </summary>
    public partial class Setup : Form
    {
        private string updateSetup;
        /// <summary>
        /// Instance used for SetupSP and NewFunction; the fully qualified UpdateProcess in
        /// Setup_Load names a type, not this field.
        /// </summary>
        private Service UpdateProcess = new Service();
        public Setup()
        {
            InitializeComponent();
            Icon = Properties.Resources.EvleVo;
        }
        /// <summary>
        /// 打开时携带的方法参数
        /// </summary>
        public string UpdateSetup
        {
            // Read only once, in Setup_Load; a null or empty value selects the SetupSP path.
            get { return updateSetup; }
            set { updateSetup = value; }
        }

        private void Setup_Load(object sender, EventArgs e)
        {
            //如果可以升级
            if (!string.IsNullOrEmpty(updateSetup) && updateSetup.StartsWith("newinstaller"))
            {
                // Runs on the UI thread, so the window cannot repaint until this returns; the
                // following Invoke calls execute directly on that same thread.
                bool result = EvleVo.KMS.Clients.Updating.UpdateProcess.ProcessVersionUpdate(updateSetup);
                if (result)
                {
                    this.Invoke(new MethodInvoker(delegate
                    {
                        Processbar.Value = Processbar.Maximum;
                        ButtonDone.Enabled=ButtonNewFunction.Enabled = true;
                        ButtonStop.Enabled = false;
                        LabelContext.Text = "更新完成";

                    }));
                }
                else
                {
                    this.Invoke(new MethodInvoker(delegate
                    {
                        LabelContext.Text = "更新失败，已还原为原始版本";
                        ButtonDone.Enabled = true;
                        ButtonNewFunction.Enabled = false;
                        ButtonStop.Enabled = false;

                    }));
                }
            }
            else
            {
                // Work runs on a pool thread so that Load can return and the form can appear;
                // every callback below therefore goes through Invoke.
                System.Threading.ThreadPool.QueueUserWorkItem(delegate
                {
                    UpdateProcess.SetupSP(new UpateCompleteHandler((messag) =>
                    {
                        this.Invoke(new MethodInvoker(delegate
                        {
                            
                            // Only this exact text counts as failure; any other message, including
                            // null, takes the success branch.
                            if (messag == "失败")
                            {
                                LabelContext.Text = "更新失败，已还原为原始版本";
                                ButtonDone.Enabled = true;
                                ButtonNewFunction.Enabled = false;
                                ButtonStop.Enabled = false;
                            }
                            else {
                                ButtonDone.Enabled=ButtonNewFunction.Enabled = true;
                                ButtonStop.Enabled = false;
                            }
                        }));
                    }), new StatueChangedHandler((message, current, all) =>
                    {
                        this.Invoke(new MethodInvoker(delegate
                        {
                            // Maximum is set before Value because Value throws when it exceeds
                            // Maximum. current is zero-based: current 2 of all 5 gives Value 3 and
                            // shows item 3 of 5.
                            Processbar.Maximum = all;
                            Processbar.Value = current + 1;
                            LabelPlan.Text = string.Format("正在安装第{0}个更新，一共有{1}个更新", current + 1, all);
                        }));
                    }));
                });
            }
        }

        private void ButtonDone_Click(object sender, EventArgs e)
        {
            // The handler is attached only if the box is ticked at click time. It silently skips a
            // missing EvleVo.exe, and a null InstallPath makes Path.Combine throw.
            if (this.CheckStartOnSetuped.Checked)
            {
                this.FormClosed += delegate
                {
                    string updatepath = System.IO.Path.Combine(Configuration.InstallPath, "EvleVo.exe");
                    if (System.IO.File.Exists(updatepath))
                    {
                        System.Diagnostics.Process.Start(updatepath);
                    }
                };
            }
            // Close (not Application.Exit, which under Mono skips FormClosed) so that the start above runs.
            Close();
        }

        private void ButtonNewFunction_Click(object sender, EventArgs e)
        {
            // Reachable only after a completion that enabled this button.
            UpdateProcess.NewFunction();
        }

        private void ButtonStop_Click(object sender, EventArgs e)
        {

        }
    }
}
