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
    /// <summary>The proper nouns that proofreading keeps as written.</summary>
    public class ProperNounManager : ListDialog
    {
        public ProperNounManager()
            : base("专有名词管理器", false)
        {
            SetColumns("专有名词", "Name");
            btnOK.Visible = false;
            Load += delegate { Fill(new ProperNounBLL().GetAllProperNounItems()); };
        }
    }

    /// <summary>Finds the references of the library that stand more than once (the same title).</summary>
    public class DuplicateBibliography : ListDialog
    {
        public DuplicateBibliography()
            : base("重复题录处理", false)
        {
            SetColumns("标题", "Title", "年份", "Year", "创建时间", "DateCreated");
            btnOK.Visible = false;
            Load += delegate
            {
                List<Bibliography> duplicates = new List<Bibliography>();
                foreach (List<Bibliography> group in new DuplicateBibliographyProcessor().Search(Guid.Empty))
                    duplicates.AddRange(group);
                Fill(duplicates);
            };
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
            Load += delegate { Fill(BuinessSpace.BLLAttachment.GetAttachments()); };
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
