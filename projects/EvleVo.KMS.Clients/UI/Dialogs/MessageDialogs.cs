using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using EvleVo.KMS.Clients.Business;
using Ixririo.EvleVo.Model;

namespace EvleVo.KMS.Clients.UI
{
    /// <summary>
    /// The system messages: the group invitations received (accepted or refused here) and those sent (with the answers
    /// they got). Opening a list marks its messages read.
    /// </summary>
    public class InviteSystemInformation : Form
    {
        private static InviteSystemInformation instance;

        public static InviteSystemInformation CurrentInstance
        {
            get
            {
                if (instance == null || instance.IsDisposed)
                    instance = new InviteSystemInformation();
                return instance;
            }
        }

        /// <summary>Opens on the invitations sent (their answers) rather than those received.</summary>
        public bool IsOpenInvitePage { get; set; }

        private readonly TabControl tabs = new TabControl { Dock = DockStyle.Fill };
        private readonly ListView invited = NewList("邀请人");
        private readonly ListView invite = NewList("被邀请人");
        private readonly Button btnAccept = new Button { Text = "接受" };
        private readonly Button btnRefuse = new Button { Text = "拒绝" };
        private readonly Button btnDelete = new Button { Text = "删除" };
        private readonly InviteSystemInformationBLL bll = new InviteSystemInformationBLL();

        private InviteSystemInformation()
        {
            Text = "系统消息";
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(640, 380);
            MinimizeBox = false;
            TabPage received = new TabPage("收到的邀请");
            received.Controls.Add(invited);
            TabPage sent = new TabPage("发出的邀请");
            sent.Controls.Add(invite);
            tabs.TabPages.Add(received);
            tabs.TabPages.Add(sent);
            Panel buttons = new Panel { Dock = DockStyle.Bottom, Height = 40 };
            Button close = new Button { Text = "关闭", DialogResult = DialogResult.Cancel };
            btnAccept.SetBounds(305, 7, 75, 26);
            btnRefuse.SetBounds(388, 7, 75, 26);
            btnDelete.SetBounds(471, 7, 75, 26);
            close.SetBounds(554, 7, 75, 26);
            buttons.Controls.AddRange(new Control[] { btnAccept, btnRefuse, btnDelete, close });
            Controls.Add(tabs);
            Controls.Add(buttons);
            CancelButton = close;
            btnAccept.Click += delegate { Answer(true); };
            btnRefuse.Click += delegate { Answer(false); };
            btnDelete.Click += delegate { Delete(); };
            tabs.SelectedIndexChanged += delegate { btnAccept.Enabled = btnRefuse.Enabled = tabs.SelectedIndex == 0; };
            Load += delegate
            {
                tabs.SelectedIndex = IsOpenInvitePage ? 1 : 0;
                IsOpenInvitePage = false;
                Fill();
            };
        }

        private static ListView NewList(string who)
        {
            ListView list = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true, HideSelection = false };
            list.Columns.Add(who, 110);
            list.Columns.Add("邮箱", 150);
            list.Columns.Add("内容", 200);
            list.Columns.Add("时间", 120);
            list.Columns.Add("状态", 60);
            return list;
        }

        private void Fill()
        {
            try
            {
                Fill(invited, bll.GetInviteInfos("invited"));
                Fill(invite, bll.GetInviteInfos("invite"));
            }
            catch (Exception ex)
            {
                EventLogProcess.Write(ex);
            }
        }

        private static void Fill(ListView list, List<InviteInfos> infos)
        {
            list.Items.Clear();
            foreach (InviteInfos info in infos)
            {
                ListViewItem row = new ListViewItem(new[] { info.ShowName, info.Email, info.Content, info.InviteTime.ToString("yyyy-MM-dd HH:mm"), info.ShowState }) { Tag = info };
                if (!info.ReadState)
                {
                    row.Font = new Font(list.Font, FontStyle.Bold);
                    EvleVo.KMS.Clients.Business.SystemMessage.ReadStateOperate(info.SystemMessageID, info.Version);
                    BuinessSpace.BLLInviteSystemInformation.ReadStateOperate(info.InviteID);
                }
                list.Items.Add(row);
            }
        }

        private InviteInfos Selected(ListView list)
        {
            if (list.SelectedItems.Count > 0)
                return list.SelectedItems[0].Tag as InviteInfos;
            MessageBox.Show("请先选择一条消息。", Text, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            return null;
        }

        /// <summary>Accepts or refuses the invitation selected; only one not yet answered can be.</summary>
        private void Answer(bool accept)
        {
            InviteInfos info = Selected(invited);
            if (info == null)
                return;
            if (info.State != AcceptState.NoDispose)
            {
                MessageBox.Show("该邀请已处理。", Text, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            bool done;
            try
            {
                done = accept ? bll.AcceptInvite(info.InviteID, info.RelateData) : bll.RefuseInvite(info.InviteID, info.RelateData);
            }
            catch (Exception ex)
            {
                EventLogProcess.Write(ex);
                done = false;
            }
            if (!done)
                new ServerErrorInformation().ShowDialog(this);
            Fill();
        }

        private void Delete()
        {
            InviteInfos info = Selected(tabs.SelectedIndex == 0 ? invited : invite);
            if (info == null)
                return;
            bll.DeleteInviteInfosItemByInviteID(new List<Guid> { info.InviteID });
            EvleVo.KMS.Clients.Business.SystemMessage.DeleteSystemMessage(info.SystemMessageID, info.Version);
            Fill();
        }
    }
}
