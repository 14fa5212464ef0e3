using System;
using System.Drawing;
using System.IO;
using System.Web;
using System.Windows.Forms;
using EvleVo.KMS.Clients.Configuration;
using EvleVo.KMS.Clients.UI.Controls;

namespace EvleVo.KMS.Clients.UI
{
    /// <summary>
    /// The addresses of the user's pages on the group web site (the same the group toolbar opens): the personal space
    /// and the internal messages (the inbox), with the user's token.
    /// </summary>
    public static class UrlTool
    {
        private static string Token()
        {
            return HttpUtility.UrlEncode(UserContext.CookieValue);
        }

        /// <summary>The user's personal web space.</summary>
        public static string GetOwnCenterUrl()
        {
            return EvleVo.KMS.Clients.Configuration.Application.ServiceUris.GroupUri + "Groups/UserIndex.aspx?GroupId=0&uid=" + UserContext.Current.UserIdInt + "&.token=" + Token();
        }

        /// <summary>The user's internal messages.</summary>
        public static string GetInMessageUrl()
        {
            return EvleVo.KMS.Clients.Configuration.Application.ServiceUris.GroupUri + "Index.aspx?GroupId=0&UserIdInt=" + UserContext.Current.UserIdInt + "&folder=inbox&type=1&.token=" + Token();
        }
    }

    /// <summary>
    /// The options: the general settings (updates, start, closing, full texts, where attachments are kept) and the
    /// reminders; OK saves them.
    /// </summary>
    public class SystemSetting : Form
    {
        private readonly TabControl tabs = new TabControl { Dock = DockStyle.Fill };
        private readonly CheckBox chkAutoUpdate = new CheckBox { Text = "启动时自动检查软件更新", AutoSize = true };
        private readonly CheckBox chkNoHelp = new CheckBox { Text = "启动时不显示使用向导", AutoSize = true };
        private readonly CheckBox chkClose = new CheckBox { Text = "关闭主窗口时退出程序（否则隐藏到托盘）", AutoSize = true };
        private readonly CheckBox chkDownload = new CheckBox { Text = "自动下载全文", AutoSize = true };
        private readonly TextBox txtAttachment = new TextBox();
        private readonly RemindSetting remind = new RemindSetting { Dock = DockStyle.Fill };
        /// <summary>The proofreading report's format, edited on the proofreading page (ProofReadFormat) and saved by OK.</summary>
        public static Ixririo.EvleVo.Model.RefStyle.ProofReadStyleSetting stylesetting;

        public SystemSetting()
            : this(0)
        {
        }

        /// <param name="page">The page opened first.</param>
        public SystemSetting(int page)
        {
            Text = "选项";
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(520, 400);
            MinimizeBox = false;
            MaximizeBox = false;
            TabPage general = new TabPage("常规");
            int y = 15;
            foreach (CheckBox box in new[] { chkAutoUpdate, chkNoHelp, chkClose, chkDownload })
            {
                box.Location = new Point(15, y);
                general.Controls.Add(box);
                y += 30;
            }
            general.Controls.Add(new Label { Text = "附件保存位置：", AutoSize = true, Location = new Point(15, y + 5) });
            txtAttachment.SetBounds(15, y + 25, 470, 23);
            general.Controls.Add(txtAttachment);
            TabPage reminders = new TabPage("提醒");
            reminders.Controls.Add(remind);
            tabs.TabPages.Add(general);
            tabs.TabPages.Add(reminders);
            stylesetting = new EvleVo.KMS.Clients.Business.ProofReadStyleSerializationBLL().ProofReadSettingDeserialization();
            TabPage proofread = new TabPage("校对格式");
            proofread.Controls.Add(new ProofReadFormat { Dock = DockStyle.Fill });
            tabs.TabPages.Add(proofread);
            // The proofreading base style (kept in stylesetting, saved by OK) and its download/upload.
            TabPage proofreadStyle = new TabPage("校对样式");
            proofreadStyle.Controls.Add(new ProofReadStyle { Dock = DockStyle.Fill });
            tabs.TabPages.Add(proofreadStyle);
            TabPage plugIn = new TabPage("插件");
            plugIn.Controls.Add(new PlugInSetting { Dock = DockStyle.Fill });
            tabs.TabPages.Add(plugIn);
            // The RSS settings (repeat filter, screening keywords; saved as they change): page 6, which the RSS
            // tree's "RSS订阅设置" node opens (LiteratureTakeTree).
            TabPage rss = new TabPage("RSS订阅设置");
            rss.Controls.Add(new RepeatRssSetting { Dock = DockStyle.Fill });
            tabs.TabPages.Add(rss);
            if (page == 6)
                tabs.SelectedTab = rss;
            else if (page > 0 && page < tabs.TabPages.Count)
                tabs.SelectedIndex = page;
            Panel buttons = new Panel { Dock = DockStyle.Bottom, Size = new Size(520, 40) };
            Button ok = new Button { Text = "确定" };
            ok.SetBounds(352, 7, 75, 26);
            ok.Click += ok_Click;
            Button cancel = new Button { Text = "取消", DialogResult = DialogResult.Cancel };
            cancel.SetBounds(435, 7, 75, 26);
            buttons.Controls.AddRange(new Control[] { ok, cancel });
            Controls.Add(tabs);
            Controls.Add(buttons);
            AcceptButton = ok;
            CancelButton = cancel;
            Load += delegate
            {
                chkAutoUpdate.Checked = EvleVo.KMS.Clients.Updating.Configuration.AutoUpdate;
                chkNoHelp.Checked = Setting.IsShowHelp;
                chkClose.Checked = Setting.OnFormCloseClew && Setting.OnFormClose;
                chkDownload.Checked = Setting.IsAutoDownloadFullFile;
                txtAttachment.Text = Setting.AttachmentPath;
            };
        }

        private void ok_Click(object sender, EventArgs e)
        {
            string path = txtAttachment.Text.Trim();
            try
            {
                if (path.Length == 0 || !Path.IsPathRooted(path))
                    throw new ArgumentException(path);
                Directory.CreateDirectory(path);
            }
            catch (Exception)
            {
                MessageBox.Show("附件保存位置不是有效的文件夹。", Text, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                tabs.SelectedIndex = 0;
                return;
            }
            // Updating.exe keeps the automatic update flag (the setter starts it from the program's folder).
            if (chkAutoUpdate.Checked != EvleVo.KMS.Clients.Updating.Configuration.AutoUpdate)
                EvleVo.KMS.Clients.Updating.Configuration.AutoUpdate = chkAutoUpdate.Checked;
            Setting.IsShowHelp = chkNoHelp.Checked;
            Setting.OnFormCloseClew = true;
            Setting.OnFormClose = chkClose.Checked;
            Setting.IsAutoDownloadFullFile = chkDownload.Checked;
            Setting.AttachmentPath = path;
            remind.Apply();
            new EvleVo.KMS.Clients.Business.ProofReadStyleSerializationBLL().ProofReadSettingSerialization(stylesetting);
            DialogResult = DialogResult.OK;
        }
    }
}
