using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using EvleVo.KMS.Clients.Business;
using EvleVo.KMS.Clients.Model;
using Ixririo.EvleVo.Model;
using Bibliography = EvleVo.KMS.Clients.Model.Bibliography;
using BibliographyAutoUpdate = EvleVo.KMS.Clients.Model.BibliographyAutoUpdate;
using File = System.IO.File;

namespace EvleVo.KMS.Clients.UI
{
    /// <summary>A reference update or full-text download task as a row: the reference's title and the task's state.</summary>
    internal class TaskRow
    {
        private static readonly Dictionary<string, string> States = new Dictionary<string, string>
        {
            { "B_TemporaryKeep", "暂存" }, { "B_WaitProcess", "等待更新" }, { "B_Processing", "正在更新" }, { "B_NotFound", "未找到官方数据" },
            { "B_WaitForArtificialRegeneration", "等待人工处理" }, { "B_Complete", "更新完成" }, { "B_UserNameOrPassError", "用户名或密码错误" }, { "B_IPError", "IP未授权" },
            { "F_UnSubmit", "等待下载" }, { "F_Searching", "正在检索" }, { "F_Downloading", "正在下载" }, { "F_Download", "下载完成" },
            { "F_NotFound", "未找到全文" }, { "F_DownloadError", "下载失败" }, { "F_UserNameOrPassError", "用户名或密码错误" }, { "F_IPError", "IP未授权" }
        };

        public string Title { get; set; }
        public string State { get; set; }
        public string Source { get; set; }
        public string StartDate { get; set; }
        public string CompleteDate { get; set; }

        public TaskRow(Guid bibliographyId, object state, string source, DateTime start, DateTime complete)
        {
            Bibliography bibliography = BuinessSpace.BLLBibliography.GetBibliographyByBibliograpyId(bibliographyId);
            Title = bibliography == null ? bibliographyId.ToString() : bibliography.Title;
            string name;
            State = States.TryGetValue(state.ToString(), out name) ? name : state.ToString();
            Source = source;
            StartDate = start == DateTime.MinValue ? string.Empty : start.ToString("yyyy-MM-dd HH:mm");
            CompleteDate = complete == DateTime.MinValue ? string.Empty : complete.ToString("yyyy-MM-dd HH:mm");
        }

        public static List<TaskRow> Of(List<BibliographyAutoUpdate> updates)
        {
            return updates.ConvertAll(u => new TaskRow(u.BibliographyID, u.State, u.Souce, u.StartDate, u.CompleteDate));
        }

        public static List<TaskRow> Of(List<DownLoadFullFile> downloads)
        {
            return downloads.ConvertAll(d => new TaskRow(d.BibliographyID, d.State, d.Souce, d.StartDate, d.CompleteDate));
        }
    }

    /// <summary>The records of the automatic reference updates and of the full-text downloads.</summary>
    public class UpdateAndDownloadRecord : ListDialog
    {
        private static UpdateAndDownloadRecord instance;
        private readonly ComboBox cboKind = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };

        public static UpdateAndDownloadRecord Instance
        {
            get
            {
                if (instance == null || instance.IsDisposed)
                    instance = new UpdateAndDownloadRecord();
                return instance;
            }
        }

        /// <summary>0 shows the reference updates, 1 the full-text downloads.</summary>
        public int Page
        {
            get { return cboKind.SelectedIndex; }
            set { cboKind.SelectedIndex = value; }
        }

        private UpdateAndDownloadRecord()
            : base("题录更新及全文下载记录", false)
        {
            SetColumns("题录", "Title", "状态", "State", "来源库", "Source", "开始", "StartDate", "完成", "CompleteDate");
            btnOK.Visible = false;
            cboKind.Items.AddRange(new object[] { "题录更新记录", "全文下载记录" });
            cboKind.SetBounds(10, 8, 160, 23);
            buttons.Controls.Add(cboKind);
            cboKind.SelectedIndexChanged += delegate { Fill(Page == 1 ? TaskRow.Of(new FullTextSearch().GetAllList()) : TaskRow.Of(BibliographyAutoUpdateProcess.GetBibliographyAutoUpdateByState(new[] { BibliographyAutoUpdateState.B_NotFound,
                BibliographyAutoUpdateState.B_WaitForArtificialRegeneration, BibliographyAutoUpdateState.B_Complete, BibliographyAutoUpdateState.B_UserNameOrPassError, BibliographyAutoUpdateState.B_IPError }))); };
            cboKind.SelectedIndex = 0;
        }
    }

    /// <summary>The background tasks still to do: reference updates and full-text downloads waiting or running.</summary>
    public class ViewBackMission : ListDialog
    {
        private static ViewBackMission instance;

        public static ViewBackMission GetInstance()
        {
            if (instance == null || instance.IsDisposed)
                instance = new ViewBackMission();
            return instance;
        }

        private ViewBackMission()
            : base("全文同步任务", false)
        {
            SetColumns("题录", "Title", "状态", "State", "来源库", "Source", "开始", "StartDate");
            btnOK.Visible = false;
            Load += delegate
            {
                List<TaskRow> rows = TaskRow.Of(BibliographyAutoUpdateProcess.GetRenewalsPending());
                rows.AddRange(TaskRow.Of(BibliographyAutoUpdateProcess.GetRenewalsProcess()));
                rows.AddRange(TaskRow.Of(FullTextSearch.GetDownLoadFullFileByState(DownLoadFullFileState.F_UnSubmit)));
                rows.AddRange(TaskRow.Of(FullTextSearch.GetDownLoadFullFileByState(DownLoadFullFileState.F_Downloading)));
                Fill(rows);
            };
        }
    }

    /// <summary>Chooses the online databases the references are updated from (or their full texts downloaded from) and queues the tasks.</summary>
    public class OnlineDatabaseSelect : ListDialog
    {
        private readonly DatabaseSupportType supportType;

        public OnlineDatabaseSelect(DatabaseSupportType supportType)
            : base(supportType == DatabaseSupportType.FullTextDownload ? "选择全文下载数据库" : "选择题录更新数据库", true)
        {
            this.supportType = supportType;
            SetColumns("数据库", "DatabaseName", "说明", "DatabaseRemark");
            Load += delegate
            {
                Fill(ResolversBLL.GetAllResolvers().FindAll(r => supportType == DatabaseSupportType.FullTextDownload ? r.IsSupportFullFileDownload : r.IsSupportBibRenew));
                if (list.Items.Count == 0)
                    list.Items.Add(new ListViewItem("（没有可用的在线数据库）"));
            };
        }

        public List<BibliographyAutoUpdate> BibliographyAutoUpdateList { get; set; }

        /// <summary>The tasks take the chosen databases (their ids, '\uE666' between them) and are queued.</summary>
        protected override bool Accept()
        {
            List<Resolvers> chosen = Chosen<Resolvers>();
            if (chosen.Count == 0)
            {
                MessageBox.Show("请至少选择一个数据库。", Text, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return false;
            }
            if (BibliographyAutoUpdateList == null || BibliographyAutoUpdateList.Count == 0)
                return true;
            string databases = string.Join("\uE666", chosen.ConvertAll(r => r.ResolverID.ToString()).ToArray());
            foreach (BibliographyAutoUpdate item in BibliographyAutoUpdateList)
            {
                item.AccessDatabase = databases;
                item.ReferDate = DateTime.Now;
            }
            if (supportType == DatabaseSupportType.FullTextDownload)
                BibliographyAutoUpdateProcess.AutoInsertOrUpdateDownLoad(BibliographyAutoUpdateList);
            else
                BibliographyAutoUpdateProcess.AutoUpdateBibliography(BibliographyAutoUpdateList, BibliographyAutoUpdateRule.OfficialMetadate, 0);
            MessageBox.Show(string.Format("已添加{0}条{1}任务。", BibliographyAutoUpdateList.Count, supportType == DatabaseSupportType.FullTextDownload ? "全文下载" : "题录更新"), Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
            return true;
        }
    }

    /// <summary>Updates references from online databases: the references are queued on the databases chosen.</summary>
    public static class BibliographiesAutoUpdate
    {
        public static void OnBibliographiesAutoUpdate(Bibliography[] bibliographies)
        {
            List<BibliographyAutoUpdate> list = new List<BibliographyAutoUpdate>();
            foreach (Bibliography bibliography in bibliographies)
                list.Add(new BibliographyAutoUpdate { BibliographyAutoUpdateID = Guid.NewGuid(), BibliographyID = bibliography.BibliographyId });
            OnlineDatabaseSelect select = new OnlineDatabaseSelect(DatabaseSupportType.AutoUpdate);
            select.BibliographyAutoUpdateList = list;
            select.ShowDialog();
        }
    }

    /// <summary>
    /// The personal achievements report: the user's own works (marked as by the user), of a type and a span of years,
    /// in a table that can be saved as a tab-separated file.
    /// </summary>
    public class OwnerResultChangeToTable : ListDialog
    {
        private const string AllTypes = "全部类型";
        private readonly ComboBox cboType = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
        private readonly TextBox txtFrom = new TextBox { Text = "1" };
        private readonly TextBox txtTo = new TextBox { Text = "9999" };
        private readonly TextBox txtFile = new TextBox();
        private List<Bibliography> works = new List<Bibliography>();

        public OwnerResultChangeToTable()
            : base("个人成果报表", false)
        {
            SetColumns("类型", "Type", "标题", "Title", "作者", "AuthorsText", "年份", "Year", "来源", "Media");
            cboType.Items.Add(AllTypes);
            foreach (BibliographyType type in Enum.GetValues(typeof(BibliographyType)))
                cboType.Items.Add(type.ToString());
            cboType.SelectedIndex = 0;
            Panel filter = new Panel { Dock = DockStyle.Top, Height = 34 };
            Label l1 = new Label { Text = "年份：", AutoSize = true, Location = new Point(170, 10) };
            cboType.SetBounds(8, 6, 150, 23);
            txtFrom.SetBounds(215, 6, 50, 23);
            Label l2 = new Label { Text = "至", AutoSize = true, Location = new Point(270, 10) };
            txtTo.SetBounds(290, 6, 50, 23);
            Button search = new Button { Text = "生成报表" };
            search.SetBounds(350, 5, 80, 25);
            search.Click += delegate { Search(); };
            filter.Controls.AddRange(new Control[] { cboType, l1, txtFrom, l2, txtTo, search });
            Controls.Add(filter);
            filter.SendToBack();
            txtFile.Text = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "个人成果报表.txt");
            txtFile.SetBounds(10, 9, 380, 23);
            buttons.Controls.Add(txtFile);
            btnOK.Text = "导出";
            Load += delegate { Search(); };
        }

        private void Search()
        {
            int from, to;
            if (!int.TryParse(txtFrom.Text.Trim(), out from) || !int.TryParse(txtTo.Text.Trim(), out to) || from < 1 || to > 9999 || from > to)
            {
                MessageBox.Show("请输入正确的年份范围（1-9999，起始年份不大于结束年份）。", Text, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            works = BuinessSpace.BLLBibliography.GetBibliographiesByGreenOA(cboType.Text, from, to, "Year");
            Fill(works.ConvertAll(b => new WorkRow(b)));
        }

        /// <summary>Saves the table: a heading line, then a line a work, the fields separated by tabs.</summary>
        protected override bool Accept()
        {
            if (works.Count == 0)
            {
                MessageBox.Show("没有可以导出的个人成果。", Text, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return false;
            }
            StringBuilder table = new StringBuilder("类型\t标题\t作者\t年份\t来源\r\n");
            foreach (Bibliography work in works)
            {
                WorkRow row = new WorkRow(work);
                table.AppendFormat("{0}\t{1}\t{2}\t{3}\t{4}\r\n", row.Type, row.Title, row.AuthorsText, row.Year, row.Media);
            }
            File.WriteAllText(txtFile.Text, table.ToString(), Encoding.UTF8);
            MessageBox.Show(string.Format("已导出{0}条个人成果到 {1}", works.Count, txtFile.Text), Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
            return false;
        }

        private class WorkRow
        {
            public WorkRow(Bibliography work)
            {
                Type = BuinessSpace.BLLBibliography.GetDisplayName(work.Type.ToString());
                Title = work.Title;
                List<string> names = new List<string>();
                if (work.Authors != null)
                    foreach (Author author in work.Authors)
                        names.Add(author.FullName);
                AuthorsText = string.Join("; ", names.ToArray());
                Year = work.Year == null || work.Year <= 0 ? string.Empty : work.Year.ToString();
                Media = work.Media;
            }

            public string Type { get; set; }
            public string Title { get; set; }
            public string AuthorsText { get; set; }
            public string Year { get; set; }
            public string Media { get; set; }
        }
    }
}
