/*
 * Shows the current proofreading base style and lets the user pick another through a StyleManager
 * dialog. It also moves styles between the local store and a server through the embedded
 * UpOrDownloadStyle control. The chosen name lives in SystemSetting.stylesetting.UseStyle: Load
 * reads it and btnBrowse_Click writes it. Each transfer runs on a thread-pool thread, while the UI
 * thread disables the grandparent window, shows the progress bar and starts timer1, which only
 * animates the bar and carries no real progress. Four events wired in InitializeComponent report
 * back; their handlers stop the timer, hide the bar, show a message box, re-enable the windows
 * unless the user retries, and return a DialogResult.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using EvleVo.KMS.Clients.UI.Controls;
using EvleVo.KMS.Clients.Business;
using EvleVo.KMS.Clients.Configuration;

namespace EvleVo.KMS.Clients.UI.Controls
{
    public class ProofReadStyle : UserControl
    {
        /// <summary>
        /// Owns timer1, because the timer is constructed with this container, so Dispose releases
        /// it together with the control.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private ComboBox cmbProofReadStyle;
        private Label label1;
        private Button btnBrowse;
        private GroupBox gbxProofReadStyle;
        private GroupBox groupBox1;
        private Button btnStyleDownLoad;
        private Label label2;
        private TextBox txtStyleName;
        private Label label3;
        private GroupBox groupBox2;
        private Button btnStyleUpLoad;
        private Label label4;
        private TextBox txtUpLoadStyleName;
        private Label label5;
        /// <summary>
        /// Shared by both transfers; it is shown only while a download or upload is running and is
        /// hidden again by every completion and exception handler.
        /// </summary>
        private ProgressBar UpOrDownLoadprogressBar;
        /// <summary>
        /// Drives the progress animation only; each tick adds 5 to the bar, independent of how much
        /// data has actually moved.
        /// </summary>
        private System.Windows.Forms.Timer timer1;
        /// <summary>
        /// Performs the actual download and upload and raises the completion and exception events
        /// that this control handles.
        /// </summary>
        private UpOrDownloadStyle UpOrDownLoadStyle;

        public ProofReadStyle()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Replaces the combo's contents with the single style chosen in the dialog and stores its
        /// name as the global base style; cancelling the dialog leaves both unchanged. The download
        /// and upload text boxes are not refreshed here and keep the name set in Load.
        /// </summary>
        private void btnBrowse_Click(object sender, EventArgs e)
        {
            StyleManager dlg = new StyleManager(DisplayFormat.ProofRead, string.Empty);
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                cmbProofReadStyle.Items.Clear();
                cmbProofReadStyle.Items.Add(dlg.SelectedStyle.Name);
                cmbProofReadStyle.SelectedIndex = 0;

                SystemSetting.stylesetting.UseStyle = dlg.SelectedStyle.Name;//用新的基准样式
            }
        }

        private void ProofReadStyle_Load(object sender, EventArgs e)
        {
            // An empty or null stored name falls back to Setting.DefaultStyle, so the combo and
            // both text boxes always receive a non-empty starting value.
            if (string.IsNullOrEmpty(SystemSetting.stylesetting.UseStyle))
            {
                SystemSetting.stylesetting.UseStyle = Setting.DefaultStyle;
            }
            // The combo holds only this one item, so index 0 always selects the stored style.
            cmbProofReadStyle.Items.Add(SystemSetting.stylesetting.UseStyle);
            cmbProofReadStyle.SelectedIndex = 0;
            this.txtStyleName.Text = SystemSetting.stylesetting.UseStyle;
            this.txtUpLoadStyleName.Text = SystemSetting.stylesetting.UseStyle;//默认当前使用的样式

            // The upload button starts disabled in InitializeComponent; only users in the
            // "publisher" role get it enabled here.
            if (EvleVo.KMS.Clients.Configuration.UserContext.Current.IsInRole("publisher"))
            {
                this.btnStyleUpLoad.Enabled = true;
            }
        }

        /// <summary>
        /// Prepares the UI first and then queues the download, so the window is locked before any
        /// completion or exception event can re-enable it.
        /// </summary>
        private void btnStyleDownLoad_Click(object sender, EventArgs e)
        {
            this.Invoke(new MethodInvoker(() =>
            {
                // Disabling the grandparent blocks the hosting window for the whole transfer; the
                // completion or exception handler turns it back on.
                this.Parent.Parent.Enabled = false;
                this.UpOrDownLoadprogressBar.Visible = true;
                this.UpOrDownLoadprogressBar.Value = 0;
                this.UpOrDownLoadprogressBar.Enabled = true;
                this.timer1.Enabled = true;
                this.timer1.Start();
            }));

            ThreadPool.QueueUserWorkItem((a) =>
            {
                // The name comes from the read-only download box, which Load filled with the
                // current base style.
                this.UpOrDownLoadStyle.Download(this.txtStyleName.Text);//开线程用于下载文件
            });
        }

        /// <summary>
        /// Queues the upload loop on a worker thread and then locks the UI and starts the progress
        /// animation, so the worker may already be running when the bar appears.
        /// </summary>
        private void btnStyleUpLoad_Click(object sender, EventArgs e)
        {
            ThreadPool.QueueUserWorkItem((a) =>
            {
                DialogResult retry;
                // Repeats the whole upload while the exception handler returns Retry; each pass
                // builds a new Style object with a new StyleId.
                do
                {
                retry = DialogResult.Abort;
                try
                {
                EvleVo.KMS.Clients.Business.StyleBLL styleManager = new StyleBLL();
                // Only the first match is used; an empty result makes styles[0] throw, which the
                // catch below turns into a failure dialog, and the loop then ends with Abort.
                List<EvleVo.KMS.Clients.Model.Style> styles = styleManager.GetStyleByName(txtStyleName.Text);

                StyleSerializationBLL styleSerializationBLL = new StyleSerializationBLL();
                string f = styleSerializationBLL.StyleUpLoad(styles[0].Name);
                Ixririo.EvleVo.Model.Style style = new Ixririo.EvleVo.Model.Style();
                style.Creater = EvleVo.KMS.Clients.Configuration.UserContext.Current.UserId;
                style.DateCreated = styles[0].DateCreated;
                style.Deleted = false;
                style.LastUpdate = styles[0].LastUpdate;
                style.Name = styles[0].Name;
                style.StyleId = Guid.NewGuid();
                style.TemplateFileName = f;
                // The local type is stored as text, so the matching StyleType member is found by
                // comparing each member's name with it; when nothing matches, style.Type keeps its
                // default value.
                Array arr = Enum.GetValues(typeof(Ixririo.EvleVo.Model.StyleType));
                foreach (Ixririo.EvleVo.Model.StyleType st in arr)
                {
                    if (st.ToString().Equals(styles[0].Type))
                    {
                        style.Type = st;
                    }
                }
                UpOrDownLoadStyle.Upload(EvleVo.KMS.Clients.Configuration.UserContext.Current.UserId.ToString(), style);	//开线程用于上传文件
                }
                catch (Exception ex)
                {
                    // The handler shows a message box, so it is marshalled to the UI thread with
                    // Invoke, and its DialogResult comes back to this worker thread to decide
                    // whether to loop.
                    retry = (DialogResult)this.Invoke(new Func<DialogResult>(() => UpOrDownLoadStyle_OnUploadException(ex)));
                }
                } while (retry == DialogResult.Retry);
            });

            this.Invoke(new MethodInvoker(() =>
            {
                this.Parent.Parent.Enabled = false;
                this.UpOrDownLoadprogressBar.Visible = true;
                // Resets the bar to its minimum so the timer animation starts from the left.
                this.UpOrDownLoadprogressBar.Value = this.UpOrDownLoadprogressBar.Minimum;
                this.Parent.Enabled = false;
                this.timer1.Enabled = true;
                this.timer1.Start();
            }));
        }

        private void DownLoadStyle_OnDownloadCompleteStyle()
        {
            timer1.Stop();
            timer1.Enabled = false;

            this.UpOrDownLoadprogressBar.Visible = false;
            MessageBox.Show("样式下载成功", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            this.Parent.Enabled = true;
            this.Parent.Parent.Enabled = true;
            Win32APIs.ShowWindow(this.Parent.Parent.Handle, Win32APIs.WindowState.SW_SHOWNOACTIVATE);
            Win32APIs.SetForegroundWindow(this.Parent.Parent.Handle);
        }

        /// <summary>
        /// Returns Abort for non-network errors and the user's choice for network errors; only a
        /// Cancel answer to the network prompt re-enables the windows. On Retry the bar stays
        /// hidden and the timer stays stopped.
        /// </summary>
        private DialogResult DownLoadStyle_OnDownloadException(Exception e)
        {
            this.UpOrDownLoadprogressBar.Visible = false;
            timer1.Stop();
            timer1.Enabled = false;

            DialogResult d = DialogResult.Abort;
            if (e.Equals(Ixririo.EvleVo.Model.Synchronization.ServerStatus.InvalidRequest) || e.GetType().Name == "WebException")
            {
                d = MessageBox.Show("网络连接不正常,下载失败", "提示", MessageBoxButtons.RetryCancel, MessageBoxIcon.Question);
                if (d != DialogResult.Retry)
                {
                    this.Parent.Parent.Enabled = true;
                    this.Parent.Enabled = true;
                }
            }
            else
            {
                MessageBox.Show("下载样式失败。详情请访问http://www.styleportal.example", "提示", MessageBoxButtons.OK,MessageBoxIcon.Asterisk);
                this.Parent.Parent.Enabled = true;
                this.Parent.Enabled = true;
            }
            Win32APIs.ShowWindow(this.Parent.Parent.Handle, Win32APIs.WindowState.SW_SHOWNOACTIVATE);
            Win32APIs.SetForegroundWindow(this.Parent.Parent.Handle);
            return d;
        }

        private void UpLoadStyle_OnUploadCompleteStyle()
        {
            timer1.Stop();
            timer1.Enabled = false;

            this.UpOrDownLoadprogressBar.Visible = false;
            MessageBox.Show("样式上传成功", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            this.Parent.Parent.Enabled = true;
            this.Parent.Enabled = true;
            Win32APIs.ShowWindow(this.Parent.Parent.Handle, Win32APIs.WindowState.SW_SHOWNOACTIVATE);
            Win32APIs.SetForegroundWindow(this.Parent.Parent.Handle);
        }

        private DialogResult UpLoadStyle_OnUploadException(Exception e)
        {
            timer1.Stop();
            timer1.Enabled = false;
            this.UpOrDownLoadprogressBar.Visible = false;
            DialogResult d = DialogResult.Abort;
            if (e.Equals(Ixririo.EvleVo.Model.Synchronization.ServerStatus.InvalidRequest) || e.GetType().Name == "WebException")
            {
                d = MessageBox.Show("网络连接不正常,上传失败", "提示", MessageBoxButtons.RetryCancel, MessageBoxIcon.Question);
                if (d != DialogResult.Retry)
                {
                    this.Parent.Parent.Enabled = true;
                    this.Parent.Enabled = true;
                }
                else
                {
                    this.timer1.Start();
                    this.timer1.Enabled = true;
                    this.UpOrDownLoadprogressBar.Enabled = true;
                    this.UpOrDownLoadprogressBar.Visible = true;
                }
            }
            else
            {
                MessageBox.Show("上传样式失败。详情请访问http://www.styleportal.example", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                this.Parent.Parent.Enabled = true;
                this.Parent.Enabled = true;
            }
            Win32APIs.ShowWindow(this.Parent.Parent.Handle, Win32APIs.WindowState.SW_SHOWNOACTIVATE);
            Win32APIs.SetForegroundWindow(this.Parent.Parent.Handle);
            return d;
        }

        private void UpOrDownLoadStyle_OnDownloadCompleteStyle()
        {
            timer1.Stop();
            timer1.Enabled = false;
            this.UpOrDownLoadprogressBar.Visible = false;
            MessageBox.Show("样式下载成功", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            this.Parent.Enabled = true;
            this.Parent.Parent.Enabled = true;
            Win32APIs.ShowWindow(this.Parent.Parent.Handle, Win32APIs.WindowState.SW_SHOWNOACTIVATE);
            Win32APIs.SetForegroundWindow(this.Parent.Parent.Handle);
        }

        /// <summary>
        /// Same logic as the upload exception handler, except that a Retry answer does not restart
        /// the timer or show the bar again; the windows stay disabled until a later event
        /// re-enables them.
        /// </summary>
        private DialogResult UpOrDownLoadStyle_OnDownloadException(Exception e)
        {
            this.UpOrDownLoadprogressBar.Visible = false;
            timer1.Stop();
            timer1.Enabled = false;

            DialogResult d = DialogResult.Abort;
            if (e.Equals(Ixririo.EvleVo.Model.Synchronization.ServerStatus.InvalidRequest) || e.GetType().Name == "WebException")
            {
                d = MessageBox.Show("网络连接不正常,下载失败", "提示", MessageBoxButtons.RetryCancel, MessageBoxIcon.Question);
                if (d != DialogResult.Retry)
                {
                    this.Parent.Parent.Enabled = true;
                    this.Parent.Enabled = true;
                }
            }
            else
            {
                MessageBox.Show("下载样式失败。详情请访问http://www.styleportal.example", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                this.Parent.Parent.Enabled = true;
                this.Parent.Enabled = true;
            }
            // Brings the grandparent window back to the front without activating it first, then
            // gives it the foreground, so focus returns to the host after the message box closes.
            Win32APIs.ShowWindow(this.Parent.Parent.Handle, Win32APIs.WindowState.SW_SHOWNOACTIVATE);
            Win32APIs.SetForegroundWindow(this.Parent.Parent.Handle);
            return d;
        }

        private void UpOrDownLoadStyle_OnUploadCompleteStyle()
        {
            timer1.Stop();
            timer1.Enabled = false;

            this.UpOrDownLoadprogressBar.Visible = false;
            MessageBox.Show("样式上传成功", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            this.Parent.Parent.Enabled = true;
            this.Parent.Enabled = true;
            Win32APIs.ShowWindow(this.Parent.Parent.Handle, Win32APIs.WindowState.SW_SHOWNOACTIVATE);
            Win32APIs.SetForegroundWindow(this.Parent.Parent.Handle);
        }

        /// <summary>
        /// Decides the retry loop in btnStyleUpLoad_Click: a network-type error asks the user, and
        /// on Retry keeps the windows disabled and restarts the timer and bar for the next attempt;
        /// any other error shows a plain failure message and returns Abort, which ends the loop.
        /// </summary>
        private DialogResult UpOrDownLoadStyle_OnUploadException(Exception e)
        {
            timer1.Stop();
            timer1.Enabled = false;
            this.UpOrDownLoadprogressBar.Visible = false;
            DialogResult d = DialogResult.Abort;
            // Network errors are recognised by the exception's simple type name, so any exception
            // class named WebException takes the retry path.
            if (e.Equals(Ixririo.EvleVo.Model.Synchronization.ServerStatus.InvalidRequest) || e.GetType().Name == "WebException")
            {
                d = MessageBox.Show("网络连接不正常,上传失败", "提示", MessageBoxButtons.RetryCancel, MessageBoxIcon.Question);
                if (d != DialogResult.Retry)
                {
                    this.Parent.Parent.Enabled = true;
                    this.Parent.Enabled = true;
                }
                else
                {
                    this.timer1.Start();
                    this.timer1.Enabled = true;
                    this.UpOrDownLoadprogressBar.Enabled = true;
                    this.UpOrDownLoadprogressBar.Visible = true;
                }
            }
            else
            {
                MessageBox.Show("上传样式失败。详情请访问http://www.styleportal.example", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                this.Parent.Parent.Enabled = true;
                this.Parent.Enabled = true;
            }
            Win32APIs.ShowWindow(this.Parent.Parent.Handle, Win32APIs.WindowState.SW_SHOWNOACTIVATE);
            Win32APIs.SetForegroundWindow(this.Parent.Parent.Handle);
            return d;
        }

        /// <summary>
        /// With the default Maximum of 100, a Value of 95 becomes 100 (95 + 5 is not greater than
        /// 100); on the next tick 100 + 5 exceeds 100, so the bar wraps back to 5 and the animation
        /// repeats.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            if (this.UpOrDownLoadprogressBar.Value + 5 > this.UpOrDownLoadprogressBar.Maximum)
            {
                this.UpOrDownLoadprogressBar.Value = 5;
            }
            else
            {
                this.UpOrDownLoadprogressBar.Value = this.UpOrDownLoadprogressBar.Value + 5;
            }
        }

        /// <summary>
        /// Disposing components also disposes timer1, which was created inside that container.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds and lays out the child controls and wires the Click, Tick, Load and transfer
        /// events; here the upload button starts disabled and the progress bar starts hidden.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.cmbProofReadStyle = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.btnBrowse = new System.Windows.Forms.Button();
            this.gbxProofReadStyle = new System.Windows.Forms.GroupBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.btnStyleDownLoad = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.txtStyleName = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.btnStyleUpLoad = new System.Windows.Forms.Button();
            this.label4 = new System.Windows.Forms.Label();
            this.txtUpLoadStyleName = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.UpOrDownLoadprogressBar = new System.Windows.Forms.ProgressBar();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.UpOrDownLoadStyle = new UpOrDownloadStyle();
            this.gbxProofReadStyle.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // cmbProofReadStyle
            // 
            this.cmbProofReadStyle.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbProofReadStyle.FormattingEnabled = true;
            this.cmbProofReadStyle.Location = new System.Drawing.Point(107, 22);
            this.cmbProofReadStyle.Name = "cmbProofReadStyle";
            this.cmbProofReadStyle.Size = new System.Drawing.Size(225, 20);
            this.cmbProofReadStyle.TabIndex = 0;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(6, 25);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(95, 12);
            this.label1.TabIndex = 1;
            this.label1.Text = "当前基准样式为:";
            // 
            // btnBrowse
            // 
            this.btnBrowse.Location = new System.Drawing.Point(338, 19);
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.Size = new System.Drawing.Size(69, 23);
            this.btnBrowse.TabIndex = 2;
            this.btnBrowse.Text = "修改";
            this.btnBrowse.UseVisualStyleBackColor = true;
            this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
            // 
            // gbxProofReadStyle
            // 
            this.gbxProofReadStyle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gbxProofReadStyle.Controls.Add(this.label1);
            this.gbxProofReadStyle.Controls.Add(this.btnBrowse);
            this.gbxProofReadStyle.Controls.Add(this.cmbProofReadStyle);
            this.gbxProofReadStyle.Location = new System.Drawing.Point(3, 3);
            this.gbxProofReadStyle.Name = "gbxProofReadStyle";
            this.gbxProofReadStyle.Size = new System.Drawing.Size(414, 56);
            this.gbxProofReadStyle.TabIndex = 3;
            this.gbxProofReadStyle.TabStop = false;
            this.gbxProofReadStyle.Text = "引文基准样式";
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Controls.Add(this.btnStyleDownLoad);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.txtStyleName);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Location = new System.Drawing.Point(3, 65);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(414, 56);
            this.groupBox1.TabIndex = 4;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "引文样式下载";
            // 
            // btnStyleDownLoad
            // 
            this.btnStyleDownLoad.Location = new System.Drawing.Point(336, 20);
            this.btnStyleDownLoad.Name = "btnStyleDownLoad";
            this.btnStyleDownLoad.Size = new System.Drawing.Size(75, 23);
            this.btnStyleDownLoad.TabIndex = 3;
            this.btnStyleDownLoad.Text = "下载";
            this.btnStyleDownLoad.UseVisualStyleBackColor = true;
            this.btnStyleDownLoad.Click += new System.EventHandler(this.btnStyleDownLoad_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(247, 27);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(89, 12);
            this.label2.TabIndex = 2;
            this.label2.Text = "样式更新到本地";
            // 
            // txtStyleName
            // 
            this.txtStyleName.BackColor = System.Drawing.Color.White;
            this.txtStyleName.Location = new System.Drawing.Point(89, 22);
            this.txtStyleName.Name = "txtStyleName";
            this.txtStyleName.ReadOnly = true;
            this.txtStyleName.Size = new System.Drawing.Size(152, 21);
            this.txtStyleName.TabIndex = 1;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(6, 27);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(77, 12);
            this.label3.TabIndex = 0;
            this.label3.Text = "把服务器上的";
            // 
            // groupBox2
            // 
            this.groupBox2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox2.Controls.Add(this.btnStyleUpLoad);
            this.groupBox2.Controls.Add(this.label4);
            this.groupBox2.Controls.Add(this.txtUpLoadStyleName);
            this.groupBox2.Controls.Add(this.label5);
            this.groupBox2.Location = new System.Drawing.Point(3, 127);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(414, 56);
            this.groupBox2.TabIndex = 5;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "引文样式上传";
            // 
            // btnStyleUpLoad
            // 
            this.btnStyleUpLoad.Enabled = false;
            this.btnStyleUpLoad.Location = new System.Drawing.Point(336, 20);
            this.btnStyleUpLoad.Name = "btnStyleUpLoad";
            this.btnStyleUpLoad.Size = new System.Drawing.Size(75, 23);
            this.btnStyleUpLoad.TabIndex = 3;
            this.btnStyleUpLoad.Text = "上传";
            this.btnStyleUpLoad.UseVisualStyleBackColor = true;
            this.btnStyleUpLoad.Click += new System.EventHandler(this.btnStyleUpLoad_Click);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(232, 27);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(101, 12);
            this.label4.TabIndex = 2;
            this.label4.Text = "样式上传到服务器";
            // 
            // txtUpLoadStyleName
            // 
            this.txtUpLoadStyleName.BackColor = System.Drawing.Color.White;
            this.txtUpLoadStyleName.Location = new System.Drawing.Point(60, 22);
            this.txtUpLoadStyleName.Name = "txtUpLoadStyleName";
            this.txtUpLoadStyleName.ReadOnly = true;
            this.txtUpLoadStyleName.Size = new System.Drawing.Size(167, 21);
            this.txtUpLoadStyleName.TabIndex = 1;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(6, 27);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(53, 12);
            this.label5.TabIndex = 0;
            this.label5.Text = "把本地的";
            // 
            // UpOrDownLoadprogressBar
            // 
            this.UpOrDownLoadprogressBar.Location = new System.Drawing.Point(3, 261);
            this.UpOrDownLoadprogressBar.Name = "UpOrDownLoadprogressBar";
            this.UpOrDownLoadprogressBar.Size = new System.Drawing.Size(414, 17);
            this.UpOrDownLoadprogressBar.TabIndex = 6;
            this.UpOrDownLoadprogressBar.Visible = false;
            // 
            // timer1
            // 
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // UpOrDownLoadStyle
            // 
            this.UpOrDownLoadStyle.Location = new System.Drawing.Point(397, 235);
            this.UpOrDownLoadStyle.Name = "UpOrDownLoadStyle";
            this.UpOrDownLoadStyle.Size = new System.Drawing.Size(20, 20);
            this.UpOrDownLoadStyle.TabIndex = 7;
            this.UpOrDownLoadStyle.OnUploadException += new UploadExceptionHanlder(this.UpOrDownLoadStyle_OnUploadException);
            this.UpOrDownLoadStyle.OnDownloadCompleteStyle += new DownloadCompleteStyleHandler(this.UpOrDownLoadStyle_OnDownloadCompleteStyle);
            this.UpOrDownLoadStyle.OnDownloadException += new DownloadExceptionHanlder(this.UpOrDownLoadStyle_OnDownloadException);
            this.UpOrDownLoadStyle.OnUploadCompleteStyle += new UploadCompleteStyleHandler(this.UpOrDownLoadStyle_OnUploadCompleteStyle);
            // 
            // ProofReadStyle
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.UpOrDownLoadStyle);
            this.Controls.Add(this.UpOrDownLoadprogressBar);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.gbxProofReadStyle);
            this.Name = "ProofReadStyle";
            this.Size = new System.Drawing.Size(420, 281);
            this.Load += new System.EventHandler(this.ProofReadStyle_Load);
            this.gbxProofReadStyle.ResumeLayout(false);
            this.gbxProofReadStyle.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
