/*
 * Routes tray-icon balloon clicks and menu clicks to windows, and shows a one-time balloon when
 * the form first hides. Whatever text is stored in notifyIcon.Tag when a balloon appears decides
 * which window a later click on it opens.
 */
using System;
using System.IO.Pipes;
using System.Windows.Forms;
using System.Xml.Serialization;
using Microsoft.Win32;
using EvleVo.Proofread.Server.Common.Model;
using EvleVo.KMS.Clients.Model;
using EvleVo.KMS.Clients.Resources;

namespace EvleVo.KMS.Clients.UI
{
    public partial class MainForm : Form
    {
        private void notifyIcon_BalloonTipClicked(object sender, EventArgs e)
        {
            // With no tag set, a click does nothing.
            if (notifyIcon.Tag == null)
                return;
            string tag = notifyIcon.Tag.ToString();
            if (tag.Equals("SystemMessage"))
            {
                if (!InviteSystemInformation.CurrentInstance.Visible)
                {
                    InviteSystemInformation.CurrentInstance.ShowDialog();
                }
                else
                {
                    InviteSystemInformation.CurrentInstance.Activate();
                }
                // Only this branch clears the tag; the other branches leave it set.
                notifyIcon.Tag = null;
            }
            else if (tag.EndsWith("等待人工处理。"))
            {
                // A tag ending with this suffix opens the shared log window, or brings it forward
                // if it is already visible.
                if (BibliographiesRenewalLog.CurrentInstance.Visible)
                {
                    BibliographiesRenewalLog.CurrentInstance.Activate();
                }
                else
                {
                    BibliographiesRenewalLog.CurrentInstance.ShowDialog();
                }
            }
            else
            {
                // Any other tag, including "AutoHide", restores the main form.
                this.Show();
                this.Activate();
            }
        }

        private void MainForm_VisibleChanged(object sender, EventArgs e)
        {
            // Once FirstShowHideTipMessage is true it is never reset here, so the hide balloon
            // appears at most once.
            if (!this.Visible && !FirstShowHideTipMessage)
            {
                notifyIcon.ShowBalloonTip(3000, "EvleVo",
                    "EvleVo已经自动隐藏，双击系统托盘区图标即可显示EvleVo", ToolTipIcon.Info);
                notifyIcon.Tag = "AutoHide";
                FirstShowHideTipMessage = true;
            }
        }

        private void 题录更新记录ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (BibliographiesRenewalLog.CurrentInstance.Visible)
            {
                BibliographiesRenewalLog.CurrentInstance.Activate();
            }
            else
            {
                BibliographiesRenewalLog.CurrentInstance.ShowDialog();
            }
        }

        private void 全文ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // A new dialog is built on each click, unlike the shared log instance.
            var FFDLog = new FullFileDownloadLog();
            FFDLog.ShowDialog();
        }

        protected override void Dispose(bool disposing)
        {
            // Designer components are released only on an explicit dispose, not from a finalizer.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
