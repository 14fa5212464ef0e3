/*
 * Provides a small search window that finds citations in the current document by keyword and jumps
 * to them. Search rebuilds each record's combined title/author/media text, filters the memory data
 * case-insensitively, keeps the matches and lists them with author, media and title. Picking a row
 * selects the matching Word field through the field processor. Failures are written to the event
 * log instead of being shown.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using EvleVo.KMS.Clients.Model;
using Ixririo.EvleVo.Model;
using Word = Microsoft.Office.Interop.Word;
using Bibliography = EvleVo.KMS.Clients.Model.Bibliography;

namespace EvleVo.KMS.Clients.OfficeAddin
{
    /// <summary>
    /// 查询文献
    /// </summary>
    public partial class WpsSearchBibliography : Form
    {
        /// <summary>
        /// The last search's matches; BindDataToLst reads it, and each list row's Tag points to one
        /// of these records.
        /// </summary>
        List<MemoryData> _ls_MemData;

        /// <summary>
        /// Used to resolve a record's field code to its Word field when a row is picked.
        /// </summary>
        WpsFieldProcessor _fProcessor;

        /// <summary>
        /// SearchBibliography
        /// </summary>
        public WpsSearchBibliography()
        {
            InitializeComponent();
            _fProcessor = new WpsFieldProcessor();
        }

        /// <summary>
        /// 搜索
        /// </summary>
        /// <param name="sender">触发对象</param>
        /// <param name="e">辅助event</param>
        private void btn_Search_Click(object sender, EventArgs e)
        {
            Search();
        }

        private void Search()
        {
            try
            {
                string keyWord = txtKeyword.Text;
                // Only the empty string is rejected; the designer's preset hint text counts as a
                // keyword if left unchanged.
                if (keyWord == "")
                {
                    EvleVo.KMS.Clients.Msg.ShowMsg("请输入要查找的关键词!");
                    return;
                }
                var memorydata = WpsGlobals.DictMemoryData[WpsGlobals.MemoryDataKey];
                // The combined text is regenerated before filtering so matches use current
                // bibliography data.
                WpsGlobals.MemoryDataProcessor.GenerateTitleAuthorMediaTextInDoc(WpsGlobals.BibTableAccessor);
                // Both sides are upper-cased, so "smith" matches "Smith".
                List<MemoryData> dataFinded = memorydata.FindAll(memData => memData.TitleAuthorMedia.ToUpper().Contains(keyWord.ToUpper()));
                if (dataFinded == null || dataFinded.Count == 0)
                {
                    EvleVo.KMS.Clients.Msg.ShowMsg("没有找到匹配的引文");
                    // Clearing here keeps rows from an earlier search from staying visible after a
                    // failed one.
                    lstResult.Items.Clear();
                    return;
                }
                _ls_MemData = dataFinded;
                BindDataToLst();
            }
            catch(Exception ex)
            {
                EvleVo.KMS.Clients.EventLogProcess.Write(ex);
            }
        }

        /// <summary>
        /// 列表选项改变事件
        /// </summary>
        /// <param name="sender">触发对象</param>
        /// <param name="e">辅助event</param>
        private void lstResult_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                if (lstResult.SelectedItems.Count > 0)
                {
                    // The Tag holds the MemoryData stored by BindDataToLst; selecting its field
                    // moves the Word selection to the citation.
                    MemoryData memData = lstResult.SelectedItems[0].Tag as MemoryData;
                    string fieldCode = memData.FieldCode;
                    Word.Field field = null;
                    _fProcessor.GetFieldByCode(fieldCode, ref field);
                    field.Select();
                }
            }
            catch (Exception ex)
            {
                EvleVo.KMS.Clients.EventLogProcess.Write(ex);
            }
        }

        /// <summary>
        /// 绑定数据到查询列表
        /// </summary>
        private void BindDataToLst()
        {
            try
            {
                lstResult.Items.Clear();

                // Columns follow the designer order: author text first, then media and title from
                // the bibliography. An exception part-way leaves the rows added so far.
                for (int i = 0; i < _ls_MemData.Count; i++)
                {
                    ListViewItem item = new ListViewItem(_ls_MemData[i].AuthorDisplayText);
                    item.Tag = _ls_MemData[i];
                    Bibliography bib = WpsGlobals.BibTableAccessor.GetBibById(WpsGlobals.MemoryDataKey, _ls_MemData[i].BibliographyID);
                    item.SubItems.Add(bib.Media);
                    item.SubItems.Add(bib.Title);
                    lstResult.Items.Add(item);
                }
            }
            catch (Exception ex)
            {
                EvleVo.KMS.Clients.EventLogProcess.Write(ex);
            }
        }

        private void frm_SearchBibliography_Load(object sender, EventArgs e)
        {

        }

        private void txtKeyword_TextChanged(object sender, EventArgs e)
        {
            
        }

        private void txtKeyword_Enter(object sender, EventArgs e)
        {
            // Selects all current text on focus so typing replaces the hint at once.
            int txtLength = string.IsNullOrEmpty(txtKeyword.Text) ? 0 : txtKeyword.Text.Length;
            this.txtKeyword.SelectionStart = 0;
            this.txtKeyword.SelectionLength = txtLength;
        }

        private void txtKeyword_KeyUp(object sender, KeyEventArgs e)
        {
            // Pressing Enter runs the same search as the Find button.
            if (e.KeyCode == Keys.Enter)
            {
                this.Search();
            }
        }
    }
}
