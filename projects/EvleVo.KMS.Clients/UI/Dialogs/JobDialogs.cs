using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using EvleVo.KMS.Clients.Business;
using EvleVo.KMS.Clients.Configuration;
using EvleVo.KMS.Clients.ImportOrExport;
using EvleVo.KMS.Clients.Model;
using EvleVo.KMS.Clients.UI.Controls;
using Ixririo.EvleVo.Model;
using Bibliography = EvleVo.KMS.Clients.Model.Bibliography;
using KnowledgeCard = EvleVo.KMS.Clients.Model.KnowledgeCard;
using OnlineDatabase = EvleVo.KMS.Clients.Model.OnlineDatabase;
using BibliographyAutoUpdate = EvleVo.KMS.Clients.Model.BibliographyAutoUpdate;
using Folder = Ixririo.EvleVo.Model.Folder;
using Attachment = Ixririo.EvleVo.Model.Attachment;
using File = System.IO.File;

namespace EvleVo.KMS.Clients.UI
{
    /// <summary>The proper nouns that proofreading keeps as written: adds a typed name, deletes the chosen ones.</summary>
    public class ProperNounManager : ListDialog
    {
        private readonly TextBox txtName = new TextBox();
        private readonly ProperNounBLL bll = new ProperNounBLL();

        public ProperNounManager()
            : base("专有名词管理器", true)
        {
            SetColumns("专有名词", "ProperNounName", "状态", "IsConfirmationShow");
            txtName.SetBounds(10, 10, 200, 23);
            Button btnAdd = new Button { Text = "添加" };
            btnAdd.SetBounds(218, 7, 75, 26);
            btnAdd.Click += delegate { Add(); };
            buttons.Controls.AddRange(new Control[] { txtName, btnAdd });
            btnOK.Text = "删除";
            Load += delegate { Fill(bll.GetAllProperNounItems()); };
        }

        private void Add()
        {
            string name = txtName.Text.Trim();
            if (name.Length == 0)
            {
                MessageBox.Show("请输入专有名词。", Text, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            if (bll.GetAllProperNounItems().Exists(p => p.ProperNounName == name))
            {
                MessageBox.Show("该专有名词已存在。", Text, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            bll.AddProperNoun(new ProperNoun { ProperNounName = name });
            txtName.Clear();
            Fill(bll.GetAllProperNounItems());
        }

        /// <summary>Deletes the checked proper nouns.</summary>
        protected override bool Accept()
        {
            List<int> ids = Chosen<ProperNoun>().ConvertAll(p => p.ProperNounId);
            if (ids.Count == 0)
            {
                MessageBox.Show("请勾选要删除的专有名词。", Text, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return false;
            }
            bll.DeleteProperNoun(ids);
            Fill(bll.GetAllProperNounItems());
            return false;
        }
    }

    /// <summary>
    /// Finds the references of the library that stand more than once (the same title), one numbered
    /// group each; "合并" keeps the checked reference of each group, moves the others' folders to it
    /// and deletes them.
    /// </summary>
    public class DuplicateBibliography : ListDialog
    {
        private readonly DuplicateBibliographyProcessor processor = new DuplicateBibliographyProcessor();
        private List<List<Bibliography>> groups = new List<List<Bibliography>>();

        public DuplicateBibliography()
            : base("重复题录处理", true)
        {
            SetColumns("组", "Group", "标题", "Title", "年份", "Year", "创建时间", "DateCreated");
            list.Columns[0].Width = 40;
            list.Columns[1].Width = 300;
            btnOK.Text = "合并";
            Load += delegate { Search(); };
        }

        private void Search()
        {
            groups = new List<List<Bibliography>>();
            List<string> seen = new List<string>();
            foreach (List<Bibliography> group in processor.Search(Guid.Empty))
            {
                List<string> ids = group.ConvertAll(b => b.BibliographyId.ToString());
                ids.Sort();
                if (!seen.Contains(string.Join(",", ids.ToArray())))
                {
                    seen.Add(string.Join(",", ids.ToArray()));
                    groups.Add(group);
                }
            }
            List<Bibliography> rows = new List<Bibliography>();
            groups.ForEach(rows.AddRange);
            Fill(rows);
            int row = 0;
            for (int g = 0; g < groups.Count; g++)
                foreach (Bibliography bibliography in groups[g])
                    list.Items[row++].Text = (g + 1).ToString();
        }

        protected override bool Accept()
        {
            List<Bibliography> chosen = Chosen<Bibliography>();
            List<Bibliography> deleted = new List<Bibliography>();
            foreach (List<Bibliography> group in groups)
            {
                List<Bibliography> kept = group.FindAll(chosen.Contains);
                if (kept.Count != 1)
                    continue;
                List<Bibliography> others = group.FindAll(b => b != kept[0]);
                processor.CheckRepeatedBibliographies(kept[0], others);
                deleted.AddRange(others);
            }
            if (deleted.Count == 0)
            {
                MessageBox.Show("请在每组中勾选一条要保留的题录。", Text, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return false;
            }
            EvleVoApplication.Application.OnRefreshBibliographyChange(deleted, RefreshBibOperation.Delete);
            // The reference list shows the chosen folder again, without the merged references.
            Folder current = EvleVoApplication.Application.SelectedCurrentNode as Folder;
            if (current != null)
                EvleVoApplication.Application.OnCurrentNodeChange(current);
            MessageBox.Show(string.Format("已合并{0}条重复题录。", deleted.Count), Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
            Search();
            return false;
        }
    }

    /// <summary>The full texts and attachments of all references.</summary>
    public class AttachmentManager : ListDialog
    {
        public static CurrentBibliography CurrentBibliography;
        public static CurrentTabPage CurrentPage;
        public static ViewBibliography ViewBibliography;
        public static SelectedFolderFullPath SelectedPath;

        public AttachmentManager()
            : base("全文与附件管理", false)
        {
            SetColumns("标题", "Title", "地址", "Address", "类型", "Type", "最后访问", "LastAccessTime");
            btnOK.Text = "删除失效";
            Button btnDelete = new Button { Text = "删除" };
            btnDelete.SetBounds(387, 7, 75, 26);
            btnDelete.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            btnDelete.Click += delegate { DeleteSelected(); };
            buttons.Controls.Add(btnDelete);
            list.DoubleClick += delegate
            {
                foreach (Attachment attachment in Chosen<Attachment>())
                    ProcesssURL.ProcessURLStart(attachment.Address);
            };
            Load += delegate { Fill(BuinessSpace.BLLAttachment.GetAttachments()); };
        }

        /// <summary>Deletes the chosen attachments (their records; the files stay).</summary>
        private void DeleteSelected()
        {
            List<Attachment> chosen = Chosen<Attachment>();
            if (chosen.Count == 0)
            {
                MessageBox.Show("请选择要删除的附件。", Text, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            if (MessageBox.Show(string.Format("确定删除选中的{0}个附件吗？", chosen.Count), Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                return;
            foreach (Attachment attachment in chosen)
                BuinessSpace.BLLAttachment.Delete(attachment, BuinessSpace.BLLBibliography.GetBibliographyByBibliograpyId(attachment.BibliographyId));
            Fill(BuinessSpace.BLLAttachment.GetAttachments());
        }

        /// <summary>Deletes the file attachments whose file no longer exists.</summary>
        protected override bool Accept()
        {
            int deleted = 0;
            foreach (Attachment attachment in BuinessSpace.BLLAttachment.GetAttachments())
            {
                if (attachment.Type != AttachmentType.URL && !string.IsNullOrEmpty(attachment.Address) && !File.Exists(attachment.Address))
                {
                    BuinessSpace.BLLAttachment.Delete(attachment, BuinessSpace.BLLBibliography.GetBibliographyByBibliograpyId(attachment.BibliographyId));
                    deleted++;
                }
            }
            MessageBox.Show(string.Format("已删除{0}个失效链接。", deleted), Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
            Fill(BuinessSpace.BLLAttachment.GetAttachments());
            return false;
        }
    }

    /// <summary>The counts of the references of a folder (or type) by reference type.</summary>
    public class FolderStatistics : ListDialog
    {
        public FolderStatistics()
            : base("文件夹统计", false)
        {
            SetColumns("类型", "Name", "数量", "Count", "比例", "Percent");
            btnOK.Visible = false;
            Load += delegate { Fill(BuinessSpace.BLLBibliography.Stat(EvleVoApplication.Application.GetdisplayAllBibliographies, "Type")); };
        }

        /// <summary>The folder, type or view whose references are counted.</summary>
        public object StatObject { get; set; }
    }

    /// <summary>Chooses the columns of the reference list and keeps them as the list head.</summary>
    public class CustomHeader : ListDialog
    {
        private readonly BibliographyHead head;

        public CustomHeader(BibliographyHead head)
            : base("自定义表头", true)
        {
            this.head = head ?? new BibliographyHead(Guid.NewGuid()) { Name = "自定义", Columnes = new List<string>() };
            SetColumns("字段", "Name");
            List<PropertyItem> fields = new List<PropertyItem>();
            foreach (PropertyInfo property in typeof(Bibliography).GetProperties())
                fields.Add(new PropertyItem { Name = property.Name });
            Fill(fields);
            foreach (ListViewItem row in list.Items)
                row.Checked = this.head.Columnes != null && this.head.Columnes.Contains(((PropertyItem)row.Tag).Name);
        }

        protected override bool Accept()
        {
            List<string> columns = new List<string>();
            foreach (PropertyItem item in Chosen<PropertyItem>())
                columns.Add(item.Name);
            head.Columnes = columns;
            head.Current = true;
            BuinessSpace.BLLHead.Edit(head);
            return true;
        }

        private class PropertyItem
        {
            public string Name { get; set; }
        }
    }
}
