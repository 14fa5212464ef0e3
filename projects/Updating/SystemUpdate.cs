/*
 * Wizard that checks for patch packages, downloads them and installs them on a single worker
 * thread. Clicking Start swaps the welcome panel for the progress control and starts Start, which
 * fills the shared downloads list and byte counters, then calls DownloadPackages to save each file
 * under Personal\EvleVo\Updates, then InstallPackages to run each file and delete it on success.
 * Every outcome replaces the panel contents through Invoke and sets btnAction's text, which
 * btnAction_Click reads to decide whether to exit. Closing the form while the worker runs asks for
 * confirmation and aborts the thread.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Drawing;
using System.Net;
using System.IO;
using System.Threading;
using Microsoft.Win32;
using System.Diagnostics;
using EvleVo.KMS.Clients.Updating.Update;
using EvleVo.KMS.Clients.Updating.Properties;
using EvleVo.KMS.Clients.Updating.Controls;
using UpdatePatchOrDataView = Ixririo.EvleVo.Model.UpdatePatchOrDataView;

namespace EvleVo.KMS.Clients.Updating {
    /// <summary>
    /// 系统升级器
    /// </summary>
    public partial class SystemUpdate : Form {
        /// <summary>
        /// Download URLs in the order the service returned them; DownloadPackages and
        /// InstallPackages walk this same list, so install order matches download order.
        /// </summary>
        private List<string> downloads = new List<string>();
        /// <summary>
        /// Sum of view.Size over all packages and the denominator for download progress; with
        /// default unchecked arithmetic, a total above int.MaxValue wraps.
        /// </summary>
        private int downloadCountLength = 0;//应下载的字节数
        /// <summary>
        /// Incremented once per received byte across every file and never reset, so the ratio
        /// covers the whole batch, not the current file.
        /// </summary>
        private int downloadedLength = 0; //已下载的字节数
        private EvleVo.KMS.Clients.Updating.Controls.ProgressBar progressBar = new EvleVo.KMS.Clients.Updating.Controls.ProgressBar();
        private Information information = new Information();

        /// <summary>
        /// 初始化 SystemUpdate 类的新实例。
        /// </summary>
        public SystemUpdate() {
            InitializeComponent();

            progressBar.Dock = DockStyle.Fill;
            information.Dock = DockStyle.Fill;

            // Created once per form. A Thread can be started only once, so a second Start call
            // throws ThreadStateException.
            thread = new Thread(new ThreadStart(this.Start));
            thread.Name = "Updating";
        }

        /// <summary>
        /// 获取补丁包
        /// </summary>
        /// <param name="throwExceptions"></param>
        /// <returns></returns>
        public static UpdatePatchOrDataView[] GetPatchPackages(bool throwExceptions) {
            // Package ids come from the comma-separated Packages value, with empty entries
            // dropped: "a,,b," gives ["a","b"], while "a, b" keeps " b" with its space. A missing
            // value sends an empty array. A missing key leaves key null, so GetValue throws;
            // inside Start that lands in the general catch.
            Services services = new Services();
            RegistryKey key = Registry.LocalMachine.OpenSubKey(@"Software\EvleVo\KMS");
            object packages = key.GetValue("Packages");
            string[] ids = new string[] { };
            if (packages != null) {
                ids = packages.ToString().Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
            }
            return services.GetPatchPackages(ids);
        }

        private void SystemUpdate_Load(object sender, EventArgs e) {
            this.Icon = Properties.Resources.App;
            pictureBox.Image = Properties.Resources.Updating;

            information.Title = "欢迎使用 EvleVo 更新程序";
            information.Message = "本向导程序将引导您完成 EvleVo 客户端软件的更新过程，要完成更新可能需要暂时关闭 EvleVo 客户端软件，准备好后请点击“开始”按钮进行更新。";
            panel.Controls.Add(information);
        }

        private void btnAction_Click(object sender, EventArgs e) {
            // The button text serves as wizard state and is compared to exact literals, so the
            // designer text and the texts set in Start must match these strings.
            if (btnAction.Text == "开始") {
                btnAction.Enabled = false;
                panel.Controls.Clear();
                panel.Controls.Add(progressBar);
                thread.Start();
            }

            if (btnAction.Text == "完成" || btnAction.Text == "关闭")
                Application.Exit();
        }

        private void btnCancel_Click(object sender, EventArgs e) {
            // Goes through SystemUpdate_FormClosing, which decides whether the close proceeds.
            Close();
        }

        private void linkEvleVo_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
            // The target is built from the label text, so the label must hold a bare host name.
            Process.Start(string.Format("http://{0}/", linkEvleVo.Text));
        }


        #region 以下是异步线程方法
        /// <summary>
        /// 检查更新
        /// </summary>
        private Thread thread;
        void Start() {
            // WebExceptions get the network message and everything else the generic one. A
            // ThreadAbortException from FormClosing also enters the general catch and is rethrown
            // automatically when that handler ends.
            try {
                //检查更新
                progressBar.SendMessage("正在检查更新，请稍候...");
                UpdatePatchOrDataView[] views = SystemUpdate.GetPatchPackages(true);

                //下载更新
                progressBar.SendMessage("准备下载更新...");
                if (views.Length > 0) {
                    foreach (var view in views) {
                        downloads.Add(view.DownloadPath);
                        // The progress ratio is meaningful only if Size is in bytes, the same unit
                        // downloadedLength counts.
                        downloadCountLength += view.Size;

                        // Accumulates release notes per package: name, a separator line, the
                        // NewFunction text, then blank lines.
                        progressBar.NewFunctions += view.PatchName + Environment.NewLine +
                                                    "======================================" + Environment.NewLine +
                                                    view.NewFunction + Environment.NewLine + Environment.NewLine + Environment.NewLine;
                    }

                    //下载安装包
                    DownloadPackages();

                    //安装更新
                    progressBar.SendMessage("下载完成，准备安装更新...");
                    // Runs on this worker thread, including its retry/cancel dialog.
                    if (this.InstallPackages()) {
                        progressBar.SendMessage(2, "安装完成。");
                        // Pause so the final progress message is visible before the panel is
                        // replaced.
                        Thread.Sleep(1500);

                        this.Invoke(new MethodInvoker(() => {
                            this.btnCancel.Visible = false;
                            this.btnAction.Text = "完成";
                            this.btnAction.Enabled = true;
                            this.panel.Controls.Clear();

                            information.Title = "更新完成";
                            information.Message = "恭喜您，您的 EvleVo 客户端软件已经更新完成。";
                            panel.Controls.Add(information);
                        }));
                    }
                    else {
                        progressBar.SendMessage("安装失败。");
                        Thread.Sleep(1500);
                        this.Invoke(new MethodInvoker(() => {
                            this.btnCancel.Visible = false;
                            this.btnAction.Text = "关闭";
                            this.btnAction.Enabled = true;
                            this.panel.Controls.Clear();

                            information.Title = "更新失败";
                            information.Message = "抱歉，您的 EvleVo 客户端软件过程出现错误，无法完成更新，请稍候再试。";
                            panel.Controls.Add(information);
                        }));
                    }
                }
                else {
                    // No packages: only the panel changes, and the buttons keep the state
                    // btnAction_Click left them in.
                    this.Invoke(new MethodInvoker(() => {
                        this.panel.Controls.Clear();

                        information.Title = "更新完成";
                        information.Message = "没有检查到更新，请稍候再试。";
                        panel.Controls.Add(information);
                    }));
                }
            }
            catch (System.Net.WebException) {
                this.Invoke(new MethodInvoker(() => {
                    this.btnCancel.Visible = false;
                    this.btnAction.Text = "关闭";
                    this.btnAction.Enabled = true;
                    this.panel.Controls.Clear();

                    information.Title = "更新失败";
                    information.Message = "由于网络故障导致更新被中断，您可以等会儿再试一次。";
                    panel.Controls.Add(information);

                }));
            }
            catch (Exception) {
                this.Invoke(new MethodInvoker(() =>
                {
                    this.btnCancel.Visible = false;
                    this.btnAction.Text = "关闭";
                    this.btnAction.Enabled = true;
                    this.panel.Controls.Clear();

                    information.Title = "更新失败";
                    information.Message = "由于未知的错误导致更新被中断，您可以等会儿再试一次。";
                    panel.Controls.Add(information);
                }));
            }
        }

        private void DownloadPackages() {
            foreach (string download in downloads) {
                // Takes the text after the last '/', so ".../files/patch1.msp" becomes
                // "patch1.msp"; with no '/', LastIndexOf returns -1 and the whole string is used.
                // InstallPackages derives names the same way, and the two must match.
                string filename = download.Substring(download.LastIndexOf('/') + 1);
                progressBar.SendMessage(string.Format("正在下载 {0}", filename));
                byte[] data = this.DownloadFile(filename, download);

                progressBar.SendMessage(string.Format("保存 {0}", filename));
                this.SaveFile(filename, data);
            }
        }

        private byte[] DownloadFile(string filename, string downloadUri) {
            // The whole response is buffered in memory before SaveFile writes it.
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(downloadUri);
            using (HttpWebResponse response = (HttpWebResponse)request.GetResponse()) {
                using (Stream stream = response.GetResponseStream()) {
                    List<byte> bytes = new List<byte>();
                    int len;
                    byte[] data = new byte[1024];
                    do {
                        // Progress is reported before each read, and only when the server sends a
                        // Content-Length. For example, 512000 of 2048000 bytes gives 0.25 and
                        // "(500KB/2000KB)".
                        if (response.ContentLength > 0)
                            progressBar.SendMessage((float)this.downloadedLength / downloadCountLength, string.Format("正在下载 {0} ({1}KB/{2}KB)",
                                                    filename, this.downloadedLength / 1024, this.downloadCountLength / 1024));

                        // Read returns 0 only at the end of the stream, which ends the loop; short
                        // reads are normal, so only len bytes are copied.
                        len = stream.Read(data, 0, 1024);
                        for (int i = 0; i < len; i++) {
                            bytes.Add(data[i]);
                            this.downloadedLength++;

                        }
                    }
                    while (len > 0);
                    return bytes.ToArray();
                }
            }
        }

        private void SaveFile(string filename, byte[] bytes) {
            // InstallPackages rebuilds this exact folder path to find the files.
            string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "EvleVo" + Path.DirectorySeparatorChar + "Updates");
            if (!Directory.Exists(folder))
                Directory.CreateDirectory(folder);

            // FileMode.Create overwrites existing files, so two URLs ending in the same name leave
            // only the later download. The bytes are written directly to the FileStream.
            using (FileStream stream = new FileStream(Path.Combine(folder, filename), FileMode.Create, FileAccess.Write)) {
                using (StreamWriter writer = new StreamWriter(stream)) {
                    stream.Write(bytes, 0, bytes.Length);
                }
            }
        }

        private bool InstallPackages() {
            // Repeats until the FileMutex constructor reports exitingOrNew true. The using block
            // disposes the mutex on every pass, including on break, before any installer runs.
            bool exitingOrNew;
            while (true) {
                using (FileMutex mutex = new FileMutex(true, "EvleVo", out exitingOrNew)) {
                    if (exitingOrNew)
                        break;

                    // Cancel aborts installation with false; Retry loops back to try the mutex
                    // again.
                    if (MessageBox.Show("更新程序需要关闭您的 EvleVo 客户端软件才能继续，请关闭您的 EvleVo 客户端软件后继续。",
                        this.Text,
                        MessageBoxButtons.RetryCancel,
                        MessageBoxIcon.Asterisk) == DialogResult.Cancel)
                        return false;
                }
            }
            for (int i = 0; i < downloads.Count; i++) {
                string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "EvleVo" + Path.DirectorySeparatorChar + "Updates");
                string filename = downloads[i].Substring(downloads[i].LastIndexOf('/') + 1);
                // The label shows a one-based step, e.g. "(2/3)" when i is 1.
                progressBar.SendMessage((float)i / downloads.Count + 1, string.Format("正在安装 {0} ({1}/{2})", filename, i + 1, downloads.Count));

                //创建安装包进程启动器
                System.Diagnostics.ProcessStartInfo startInfo;
                // A case-insensitive extension check chooses the launcher: .msi goes to msiexec
                // /package, .msp to msiexec /update, both with /qn for no UI, and any other file
                // is executed directly. The path is quoted so spaces survive.
                if (filename.EndsWith(".msi", StringComparison.InvariantCultureIgnoreCase)) {
                    startInfo = new System.Diagnostics.ProcessStartInfo(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.System), "msiexec.exe"));
                    startInfo.Arguments = string.Format(@"/package ""{0}"" /qn", Path.Combine(folder, filename));
                }
                else if (filename.EndsWith(".msp", StringComparison.InvariantCultureIgnoreCase)) {
                    startInfo = new System.Diagnostics.ProcessStartInfo(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.System), "msiexec.exe"));
                    startInfo.Arguments = string.Format(@"/update ""{0}"" /qn", Path.Combine(folder, filename));
                }
                else
                    startInfo = new System.Diagnostics.ProcessStartInfo(Path.Combine(folder, filename));

                Process process = new Process();
                process.EnableRaisingEvents = true;
                process.StartInfo = startInfo;
                process.Start();
                // Blocks until each installer exits. Exit code 0 deletes the file; any other code,
                // including msiexec's 3010, returns false at once, leaving this file and later
                // ones in the folder while earlier packages stay installed.
                process.WaitForExit();
                if (process.ExitCode == 0)
                    File.Delete(Path.Combine(folder, filename));
                else
                    return false;
            }
            return true;
        }


        private void SystemUpdate_FormClosing(object sender, FormClosingEventArgs e) {
            // btnAction is disabled only while the worker runs, so closing before Start or after
            // completion skips the prompt. Yes aborts the thread; No sets Cancel and keeps the
            // form open.
            if (btnAction.Enabled ||
                MessageBox.Show("您正在取消本次更新进程，下次可能需要重新启动更新程序，您确认要取消吗?",
                this.Text,
                MessageBoxButtons.YesNo,
                MessageBoxIcon.Asterisk) == DialogResult.Yes) {
                progressBar.SendMessage("正在取消...");
                thread.Abort();
            }
            else
                e.Cancel = true;
        }
        #endregion
    }
}
