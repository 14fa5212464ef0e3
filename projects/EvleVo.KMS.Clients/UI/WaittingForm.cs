using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using EvleVo.KMS.Clients.Configuration;
using EvleVo.KMS.Clients.Model;
using Ixririo.EvleVo.Model;
using Ixririo.EvleVo.Tool;
using System.Threading;
using EvleVo.KMS.Clients.Business;
using EvleVo.KMS.Clients.Resources;
using RSSSourceItem = EvleVo.KMS.Clients.Business.RSSSourceItem;


namespace EvleVo.KMS.Clients.UI
{
    public partial class WaittingForm : Form
    {
        private EventWaitHandle waitHandle2 = new EventWaitHandle(false, EventResetMode.ManualReset);
        private List<RSSSourceItem> rssUnreadItemList;
        private List<RSSSourceItem> rssCollectItemList;
        private List<RSSSourceItem> rssNewItemList;
        private int itemCount;
        private Thread thread;
        public WaittingForm()
        {
            
            InitializeComponent();
            this.Icon = Resources.EvleVo;
            pictureBox2.Image = Resources.Waitting;
        }
        public WaittingForm(Thread  thread):this()
        {
            this.thread= thread;
        }
        private bool S;
        private bool isCanle;
        public bool IsCanle
        {
            get { return isCanle; }
            set { isCanle = value; }
        }
        /// <summary>
        /// Registers the RSS tab, then loads the counts on a background thread. That thread has
        /// this form's thread hide this form, show DelRssInfoFrm modally over the main form, then
        /// close this one. All four queries finish before the dialog opens.
        /// </summary>
        private void WaittingForm_Load(object sender, EventArgs e)
        {
            EvleVo.KMS.Clients.UI.Controls.RssSourceTypeLink rstl = new EvleVo.KMS.Clients.UI.Controls.RssSourceTypeLink(false);
            rstl.Dock = DockStyle.Fill;
            rstl.Location = new System.Drawing.Point(0, 0);
            // The tab and its logo are linked by this same GUID; both calls must use the same
            // value.
            rstl.Uniqueidentifier = new Guid("1188800c-1c5f-4fa5-851f-827ac63a04cb");

            EvleVoApplication.Application.LiteratureGainTabBar.AddTabBar("期刊RSS订阅", rstl);
            EvleVoApplication.Application.LiteratureGainTabBar.SetBarLogo(new Guid("1188800c-1c5f-4fa5-851f-827ac63a04cb"), KMS.Clients.Resources.Resources.RssSource);
            // Replaces any thread passed to the constructor, so cancel and close abort this fetch
            // thread. An abort lands in the empty catch, and the runtime re-raises it at the end
            // of the catch, ending the thread. Any other failure is shown and closes this form.
            thread = new Thread(()=>
            {
                try
                {
                    rssUnreadItemList = RSSSourceItem.GetUnRead();
                    rssCollectItemList = RSSSourceItem.GetCollect();

                    rssNewItemList = RSSSourceItem.GetNew();
                    itemCount = RSSSourceItem.GetAllItemCount();

                    // Mono's X11 windows serve one UI thread only, so the forms are handled on this form's thread.
                    // BeginInvoke posts there even before this form is fully shown, when Invoke would run them on this thread.
                    this.BeginInvoke((MethodInvoker)delegate
                    {
                        this.Hide();
                        DelRssInfoFrm d = new DelRssInfoFrm(rssCollectItemList, rssNewItemList, rssUnreadItemList,itemCount);
                        d.ShowDialog(EvleVoApplication.Application.EvleVoMainForm);
                        this.Close();
                    });
                }
                catch (ThreadAbortException)
                {

                }
                catch (Exception ex)
                {
                    this.BeginInvoke((MethodInvoker)delegate
                    {
                        MessageBox.Show(this, ex.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        this.Close();
                    });
                }
            });
            thread.Start(); 
        }

        #region 关闭窗口
        
        #region 华丽分割线
        public delegate void CloseFrm();

        /// <summary>
        /// 关闭窗口
        /// </summary>
        public void CloseThis(EventWaitHandle wait)
        {
            // ShowDialog blocks the caller until the form closes, so the wait and close below run
            // only afterwards.
            ShowDialog();
            wait.WaitOne();
            if (this.InvokeRequired)
            {
                this.Invoke(new CloseFrm(Close2));
                return;
            }
            this.Close();
        }
        private void Close2()
        {
            this.Close();
        }
        #endregion
        #endregion

        /// <summary>
        /// Aborts the fetch, sets IsCanle so the caller can tell the run was cancelled, then
        /// closes.
        /// </summary>
        private void btnCanle_Click(object sender, EventArgs e)
        {
            if (thread != null)
            {
                thread.Abort();
            }
            isCanle = true;
            this.Close();
        }

        /// <summary>
        /// A close with CloseReason.UserClosing while the fetch still runs is treated like the
        /// cancel button: abort the fetch and mark the run cancelled. The form's own close after
        /// the fetch has ended is no cancel.
        /// </summary>
        private void WaittingForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (e.CloseReason == CloseReason.UserClosing && thread != null && thread.IsAlive)
            {
                thread.Abort();
                isCanle = true;
            }
        }
    }
}
