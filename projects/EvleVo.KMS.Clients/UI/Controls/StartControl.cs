/*
 * Builds a form of three labelled fields and a subscribe button, and fills the database list once
 * through OnlineDatabaseBLL when constructed. On a click, Subscribe checks the input and picks the
 * target group from the literature tree's selection, falling back to the node keyed by NoSetAlert.
 * It then hands a new Alert to that tree's CreateNode, so the form never writes the subscription
 * itself.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using EvleVo.KMS.Clients.Business;
using EvleVo.KMS.Clients.Model;

namespace EvleVo.KMS.Clients.UI.Controls
{
    /// <summary>
    /// The page of a new keyword subscription ("新建订阅" on a subscription group): an online database,
    /// the keywords and a name; "订阅" adds the subscription under the group chosen in the tree.
    /// </summary>
    public class StartControl : UserControl, ILiteratureContent
    {
        private readonly ComboBox cboDatabase = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, DisplayMember = "Name" };
        private readonly TextBox txtKeywords = new TextBox();
        private readonly TextBox txtName = new TextBox();

        public StartControl()
        {
            BackColor = SystemColors.Window;
            string[] labels = { "数据库：", "关键词：", "订阅名称：" };
            Control[] fields = { cboDatabase, txtKeywords, txtName };
            // Each row sits 35 pixels below the last: labels at x 20 and 90 wide, fields at x 115
            // and 300 wide, so row i = 2 lands at y 100.
            for (int i = 0; i < fields.Length; i++)
            {
                Label label = new Label { Text = labels[i], TextAlign = ContentAlignment.MiddleRight };
                label.SetBounds(20, 30 + i * 35, 90, 23);
                fields[i].SetBounds(115, 30 + i * 35, 300, 23);
                Controls.Add(label);
                Controls.Add(fields[i]);
            }
            Button subscribe = new Button { Text = "订阅" };
            subscribe.SetBounds(340, 140, 75, 26);
            subscribe.Click += delegate { Subscribe(); };
            Controls.Add(subscribe);
            // The items are the OnlineDatabase objects themselves, shown through DisplayMember
            // "Name" and read back in Subscribe through SelectedItem.
            foreach (OnlineDatabase database in new OnlineDatabaseBLL().GetEnabledIsAlertClientsOnlineDatabases())
                cboDatabase.Items.Add(database);
        }

        /// <summary>Identifies the tab the page stands in.</summary>
        public Guid Uniqueidentifier { get; set; }

        private void Subscribe()
        {
            OnlineDatabase database = cboDatabase.SelectedItem as OnlineDatabase;
            string keywords = txtKeywords.Text.Trim();
            // The keywords are trimmed first, so text of only spaces counts as empty, and then
            // nothing is created.
            if (database == null || keywords.Length == 0)
            {
                MessageBox.Show("请选择数据库并输入关键词。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            LiteratureTakeTree tree = EvleVoApplication.Application.HomeLiteratureTakeTree;
            // The tree view is found by control name among all nested children, and the code
            // assumes at least one match exists.
            TreeView view = (TreeView)tree.Controls.Find("tvLiteratureTake", true)[0];
            AlertGroup group = view.SelectedNode == null ? null : view.SelectedNode.Tag as AlertGroup;
            // When no node is selected, or the selected node's Tag is not an AlertGroup, the alert
            // goes to the group whose node key is the name of LiteratureTake.NoSetAlert.
            if (group == null)
                group = (AlertGroup)view.Nodes.Find(LiteratureTake.NoSetAlert.ToString(), true)[0].Tag;
            // A blank or whitespace-only name falls back to the keywords, so keywords "graphene"
            // with an empty name field give AlertName "graphene".
            tree.CreateNode(new Alert
            {
                AlertId = Guid.NewGuid(),
                GroupId = group.GroupId,
                AlertName = txtName.Text.Trim().Length == 0 ? keywords : txtName.Text.Trim(),
                OnlinedataBaseId = database.NFOnlineDatabaseId,
                SearchArea = SearchAreaEnum.All,
                SearchKeywords = keywords,
                DateCreate = DateTime.Now,
                LastUpdate = DateTime.Now,
                IsDeleted = "0"
            });
        }
    }
}
