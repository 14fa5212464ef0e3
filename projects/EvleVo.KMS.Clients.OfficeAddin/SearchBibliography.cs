/*
 * Dialog that searches the active document's citation records for a keyword and jumps to the
 * chosen citation. Search reads the document's MemoryData list from Globals.DictMemoryData, calls
 * GenerateTitleAuthorMediaTextInDoc and filters the list case-insensitively. It passes the hits to
 * BindDataToLst, which fills the list with author, media and title taken from
 * Globals.BibTableAccessor. Each row keeps its MemoryData in Tag, and selecting a row looks up the
 * Word field by that record's field code and selects it. Exceptions in these steps are written to
 * the event log rather than shown.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Office.Interop.Word;
using EvleVo.KMS.Clients.Model;
using Word = Microsoft.Office.Interop.Word;
using Ixririo.EvleVo.Model;
using Bibliography = EvleVo.KMS.Clients.Model.Bibliography;
using Field = Microsoft.Office.Interop.Word.Field;

namespace EvleVo.KMS.Clients.OfficeAddin
{
    /// <summary>
    /// 文档内查找题录
    /// </summary>
    public class SearchBibliography : System.Windows.Forms.Form
    {
        //需要记录信息
        List<MemoryData> _ls_MemData;
        /// <summary>
        /// Created in the constructor after InitializeComponent; only the selection handler uses
        /// it, to find fields.
        /// </summary>
        FieldProcessor _fProcessor;
        System.ComponentModel.IContainer components;
        System.Windows.Forms.TextBox txtKeyword;
        System.Windows.Forms.Button btnFind;
        System.Windows.Forms.Label label4;
        System.Windows.Forms.ListView lstResult;
        System.Windows.Forms.ColumnHeader title;
        System.Windows.Forms.ColumnHeader authorName;
        System.Windows.Forms.ColumnHeader media;

        /// <summary>
        /// 构造函数
        /// </summary>
        public SearchBibliography()
        {
            InitializeComponent();
            _fProcessor = new FieldProcessor();
        }

        /// <summary>
        /// 题录查找
        /// </summary>
        private void btn_Search_Click(object sender, EventArgs e)
        {
            Search();
        }

        private void Search()
        {
            try
            {
                // check
                string keyWord = this.txtKeyword.Text;
                // Only an empty box is refused. The initial hint text is searched as an ordinary
                // keyword unless the user replaces it.
                if (keyWord == "")
                {
                    Msg.ShowMsg("请输入要查找的关键词!");
                    return;
                }

                // 查找
                List<MemoryData> list = Globals.DictMemoryData[Globals.MemoryDataKey];

                // Runs before the filter below, which reads each record's TitleAuthorMedia. If the
                // active document has no entry in DictMemoryData, the indexer above throws and the
                // catch logs it.
                Globals.MemoryDataProcessor.GenerateTitleAuthorMediaTextInDoc(Globals.BibTableAccessor);

                List<MemoryData> findList = list.FindAll((MemoryData memData) =>
                {
                    // Upper-casing both sides makes the match case-insensitive; for example,
                    // keyword smith matches a record containing Smith.
                    return memData.TitleAuthorMedia.ToUpper().Contains(keyWord.ToUpper());
                });

                // FindAll returns an empty list rather than null when nothing matches. The
                // previous results are cleared so they are not left on screen.
                if (findList == null || findList.Count == 0)
                {
                    Msg.ShowMsg("没有找到匹配的引文");
                    lstResult.Items.Clear();
                    return;
                }

                // 数据显示
                _ls_MemData = findList;
                // Reads the hits from _ls_MemData, which was set just above.
                BindDataToLst();
            }
            catch (Exception ex)
            {
                EventLogProcess.Write(ex);
            }
        }

        private void lstResult_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                if (lstResult.SelectedItems.Count > 0)
                {
                    ListViewItem lvItem = lstResult.SelectedItems[0];
                    // Tag was set to the row's MemoryData in BindDataToLst.
                    MemoryData memData = lvItem.Tag as MemoryData;

                    string fieldCode = memData.FieldCode;
                    
                        Field field = null;
                        _fProcessor.GetFieldByCode(fieldCode, ref field);
                        // Moves the Word selection to the citation's field in the document.
                        field.Select();

                }
            }
            catch (Exception ex)
            {
                EventLogProcess.Write(ex);
            }
        }

        private void BindDataToLst()
        {
            try
            {
                // 绑定结果
                lstResult.Items.Clear();

                for (int i = 0; i < _ls_MemData.Count; i++)
                {
                    // Row order follows the filtered list; the first column is the author text
                    // from MemoryData.
                    ListViewItem lvItem = new ListViewItem(_ls_MemData[i].AuthorDisplayText);
                    lvItem.Tag = _ls_MemData[i];

                    // 从主内存中取得当前memData中BibliographyId对应的题录记录内容
                    Bibliography bibliography = Globals.BibTableAccessor.GetBibById(Globals.MemoryDataKey, _ls_MemData[i].BibliographyID);

                    //显示信息
                    lvItem.SubItems.Add(bibliography.Media);
                    // Title is added after media, matching the column order author, media, title
                    // set in InitializeComponent.
                    lvItem.SubItems.Add(bibliography.Title);

                    lstResult.Items.Add(lvItem);
                }
            }
            catch (Exception ex)
            {
                EventLogProcess.Write(ex);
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
            // 选择文本
            int length = string.IsNullOrEmpty(this.txtKeyword.Text) ? 0 : this.txtKeyword.Text.Length;
            // Selecting all the text on entry lets typing replace the hint in one go; a length of
            // 0 covers an empty box.
            this.txtKeyword.SelectionStart = 0;
            this.txtKeyword.SelectionLength = length;
        }

        private void txtKeyword_KeyUp(object sender, KeyEventArgs e)
        {
            // Pressing Enter in the box runs the same search as the button.
            if (e.KeyCode == Keys.Return)
            {
                Search();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.txtKeyword = new System.Windows.Forms.TextBox();
            this.btnFind = new System.Windows.Forms.Button();
            this.label4 = new System.Windows.Forms.Label();
            this.lstResult = new System.Windows.Forms.ListView();
            this.authorName = new System.Windows.Forms.ColumnHeader();
            this.media = new System.Windows.Forms.ColumnHeader();
            this.title = new System.Windows.Forms.ColumnHeader();
            this.SuspendLayout();
            // 
            // txtKeyword
            // 
            this.txtKeyword.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            this.txtKeyword.Location = new System.Drawing.Point(78, 11);
            this.txtKeyword.Name = "txtKeyword";
            this.txtKeyword.Size = new System.Drawing.Size(192, 21);
            this.txtKeyword.TabIndex = 1;
            this.txtKeyword.Text = "标题 / 作者 / 媒体";
            this.txtKeyword.TextChanged += new System.EventHandler(this.txtKeyword_TextChanged);
            this.txtKeyword.KeyUp += new System.Windows.Forms.KeyEventHandler(this.txtKeyword_KeyUp);
            this.txtKeyword.Enter += new System.EventHandler(this.txtKeyword_Enter);
            // 
            // btnFind
            // 
            this.btnFind.Location = new System.Drawing.Point(274, 5);
            this.btnFind.Name = "btnFind";
            this.btnFind.Size = new System.Drawing.Size(75, 23);
            this.btnFind.TabIndex = 2;
            this.btnFind.Text = "查找(&F)";
            this.btnFind.UseVisualStyleBackColor = true;
            this.btnFind.Click += new System.EventHandler(this.btn_Search_Click);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(8, 14);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(65, 12);
            this.label4.TabIndex = 0;
            this.label4.Text = "关键词(&k):";
            // 
            // lstResult
            // 
            this.lstResult.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.authorName,
            this.media,
            this.title});
            
            this.lstResult.FullRowSelect = true;
            this.lstResult.Location = new System.Drawing.Point(10, 32);
            this.lstResult.Name = "lstResult";
            this.lstResult.Size = new System.Drawing.Size(339, 217);
            this.lstResult.TabIndex = 3;
            this.lstResult.UseCompatibleStateImageBehavior = false;
            this.lstResult.View = System.Windows.Forms.View.Details;
            this.lstResult.SelectedIndexChanged += new System.EventHandler(this.lstResult_SelectedIndexChanged);
            // 
            // authorName 
            // 
            this.authorName.Tag = "";
            this.authorName.Text = "作者";
            // 
            // media
            // 
            this.media.Text = "媒体";
            // 
            // title
            // 
            this.title.Text = "标题";
            this.title.Width = 255;
            // 
            // SearchBibliography
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(363, 257);
            this.Controls.Add(this.lstResult);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.btnFind);
            this.Controls.Add(this.txtKeyword);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SearchBibliography";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "查找引文";
            this.Load += new System.EventHandler(this.frm_SearchBibliography_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion


    }
}
