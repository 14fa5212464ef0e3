/*
 * A dialog that edits the citation entries of the document field under the cursor: which entries
 * it holds, their order, and per-entry flags for showing author, year and page. GetDataFromNFField
 * must run first. It loads the field's FieldData into _newFieldData, removes duplicate entries
 * into _bibliographies and fills the list. Load then selects a row, and each later selection
 * change runs PageSet and CheckBoxSet, which store the checkbox flags into the ShowModel whose
 * BibId matches the previous row and load the new row's flags. OK writes the field back, or
 * deletes it when it has no entries left, passes the selected entry on to other fields citing it,
 * and rescans every field. Closing only hides the form, so index, _Int_PreItemIndex and isFirst
 * carry over between openings.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Windows.Forms;
using Ixririo.EvleVo.Model;
using EvleVo.KMS.Clients;
using EvleVo.KMS.Clients.Model;


using Word = Microsoft.Office.Interop.Word;
using System.Diagnostics;
using Ixririo.EvleVo.Model.RefStyle;
using Bibliography = EvleVo.KMS.Clients.Model.Bibliography;
using Journal = Ixririo.EvleVo.Model.RefStyle.Journal;

namespace EvleVo.KMS.Clients.OfficeAddin
{
    public partial class WpsEditBibilography : Form
    {
        /// <summary>
        /// Entries shown in the list, in row order: after every rebind, position i here is row i.
        /// After GetDataFromNFField this is a duplicate-free list, and it differs from
        /// _newFieldData.Bibliographys until PageSet, a deletion, an edit or a refresh assigns it
        /// there.
        /// </summary>
        private List<Bibliography> _bibliographies;
        /// <summary>
        /// Last accepted state of the author checkbox, restored when an uncheck would leave neither
        /// author nor year shown.
        /// </summary>
        private bool authorcheck;
        private bool yearcheck;
        /// <summary>
        /// -1 means there is no earlier row whose checkbox flags CheckBoxSet should save before it
        /// loads the new row's flags.
        /// </summary>
        private int _Int_PreItemIndex = -1;     //上一次选中项 
        /// <summary>
        /// The field being edited, keyed by FieldCode. Its ShowModels hold the display flags and
        /// are matched to entries by BibId, not by position.
        /// </summary>
        private FieldData _newFieldData = new FieldData();

        /// <summary>
        /// 构造函数
        /// </summary>
        public WpsEditBibilography()
        {
            this.InitializeComponent();
        }

        #region 窗口事件处理

        private void btn_MoveUp_Click(object sender, EventArgs e)
        {
            //上移题录
            if (this.listView.SelectedItems.Count == 0)
            {
                Msg.ShowMsg("请选择题录！");
                return;
            }

            if (!this.listView.IsHandleCreated)
                return;
            int itemIndex = this.listView.SelectedIndices[0];

            // The top row cannot move up; the selection handler also leaves this button disabled
            // for row 0.
            if (itemIndex == 0)
                return;

            // Example: with itemIndex 2, the entry leaves position 2 and its Clone is inserted at
            // 1, so the former row 1 becomes row 2.
            Bibliography bib = this._bibliographies[itemIndex].Clone() as Bibliography;
            this._bibliographies.RemoveAt(itemIndex);
            this._bibliographies.Insert(itemIndex - 1, bib);
            // The moved row stays the previous selection, so its flags are not saved into the
            // neighbour that took its old place.
            this._Int_PreItemIndex = itemIndex - 1;
            // PageSet writes the checkbox flags to the row at index, so it has to follow the entry
            // to its new position.
            this.index = itemIndex - 1;

            // Rebinding rebuilds every row; selecting the moved row raises SelectedIndexChanged,
            // and because _Int_PreItemIndex already equals that row, CheckBoxSet swaps no flags.
            this.BindDataToEditingBibliographyList(this._bibliographies);
            this.listView.Items[itemIndex - 1].Selected = true;
        }

        private void btn_MoveDown_Click(object sender, EventArgs e)
        {
            //下移
            if (this.listView.SelectedItems.Count == 0)
            {
                Msg.ShowMsg("请选择题录！");
                return;
            }

            if (!this.listView.IsHandleCreated)
                return;
            int itemIndex = this.listView.SelectedIndices[0];

            // The last row cannot move down.
            if (itemIndex == this._bibliographies.Count - 1)
                return;
            Bibliography bib = this._bibliographies[itemIndex].Clone() as Bibliography;
            this._bibliographies.RemoveAt(itemIndex);
            this._bibliographies.Insert(itemIndex + 1, bib);
            // Same reasoning as the move up: the moved entry keeps its flags and its neighbour's
            // are left alone.
            this._Int_PreItemIndex = itemIndex + 1;
            this.index = itemIndex + 1;

            this.BindDataToEditingBibliographyList(this._bibliographies);
            this.listView.Items[itemIndex + 1].Selected = true;
        }

        private void btn_del_Click(object sender, EventArgs e)
        {
            if (this.listView.SelectedItems.Count == 0)
            {
                Msg.ShowMsg("请选择题录！");
                return;
            }

            int itemIndex = this.listView.SelectedIndices[0];//listView当前选中项
            // PageSet writes nothing until a row is selected again, so the deleted row's flags go
            // into no other row.
            this.index = -1;
            // The entry's ShowModels go with it: a field cut down to one entry shows its page only
            // from a single ShowModel.
            this._newFieldData.ShowModels.RemoveAll(showModel =>
                this._bibliographies[itemIndex].BibliographyId.Equals(showModel.BibId));
            // The entry and its row are removed at the same position, so the list and the rows
            // stay aligned.
            this._bibliographies.RemoveAt(itemIndex);
            this.listView.Items.RemoveAt(itemIndex);

            // The field now refers to the shortened list; once it is empty, OK deletes the whole
            // field.
            this._newFieldData.Bibliographys = this._bibliographies;

            // CheckBoxSet stores the current checkboxes into this position before it loads the new
            // selection. After a deletion it is set to -1, so the new row's flags are only loaded.
            _Int_PreItemIndex = -1;
            // The row that moved into the deleted position is selected, or else the new last row.
            // Example: deleting row 2 of 3 leaves 2 rows, 1 >= 2 fails, and row 1 is selected. An
            // empty list gets no selection.
            if ((this.listView.Items.Count - 1) >= itemIndex)
            {
                this.listView.Items[itemIndex].Selected = true;
            }
            else if (this.listView.Items.Count > 0)
            {
                this.listView.Items[(itemIndex - 1)].Selected = true;
            }
        }

        private void btn_edit_Click(object sender, EventArgs e)
        {
            
            if (this.listView.SelectedItems.Count == 0)
            {
                Msg.ShowMsg("请选择题录！");
                return;
            }

            int itemIndex = this.listView.SelectedIndices[0];
            // The row's Tag holds the entry that BindDataToEditingBibliographyList stored for it.
            Bibliography bibliography = this.listView.SelectedItems[0].Tag as Bibliography;

            // The client's main window is restored without activation if it is minimized, then
            // brought to the front so that the edit can happen there.
            IntPtr handle = WpsButtonEventController.Connection.GetMainWindowHandle();
            if (Win32APIs.IsIconic(handle) != IntPtr.Zero)
            {
                Win32APIs.ShowWindow(handle, Win32APIs.WindowState.SW_SHOWNOACTIVATE);
            }
            Win32APIs.SetForegroundWindow(handle);

            // Returns the edited entry, or null when the client does not hold this entry; in that
            // case an error is shown and the list is left as it was.
            Bibliography newBib = WpsButtonEventController.Connection.EditBibliographyByBibliographyId(bibliography.BibliographyId);

            if (newBib == null)
            {
                MessageBox.Show("该题录在当前客户端中不存在,请先导出或重新选择。", "EvleVo", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            
            // Replacing the entry at the same position keeps the citation order.
            this._bibliographies.RemoveAt(itemIndex);
            this._bibliographies.Insert(itemIndex, newBib);

            this.BindDataToEditingBibliographyList(this._bibliographies);
            // Rebinding clears the selection, so the edited row is selected again: OK passes the
            // selected row's entry on to the other fields that cite it.
            this.listView.Items[itemIndex].Selected = true;
            _newFieldData.Bibliographys = _bibliographies;
            // Each entry's old copy is removed by id from the shared bibliography table under the
            // current document key, and then all current entries are appended, so the table holds
            // the dialog's versions.
            for (int i = 0; i < _bibliographies.Count; i++)
            {
                WpsGlobals.BibTableAccessor.Remove(WpsGlobals.MemoryDataKey, _bibliographies[i].BibliographyId);
            }
            WpsGlobals.BibTableAccessor._dictBibs[WpsGlobals.MemoryDataKey].AddRange(_bibliographies);           //当前窗口的BibTable数据加入编辑后的引文数据
      
        }

        private void btn_Renew_Click(object sender, EventArgs e)
        {
            //更新
            if (this.listView.SelectedItems.Count == 0)
            {
                Msg.ShowMsg("请选择题录！");
                return;
            }

            int itemIndex = this.listView.SelectedIndices[0];
            Bibliography bibliography = this._bibliographies[itemIndex];

            // The entry is fetched again by id. A null result leaves the list and the shared table
            // unchanged, with no message.
            Bibliography rebib = WpsButtonEventController.Connection.GetBibliography(bibliography.BibliographyId);
            if (rebib != null)
            {
                this._bibliographies.RemoveAt(itemIndex);
                this._bibliographies.Insert(itemIndex, rebib);

                // As after an edit: rebind, reselect the row, point the field at the list and
                // refresh the shared table.
                this.BindDataToEditingBibliographyList(this._bibliographies);
                this.listView.Items[itemIndex].Selected = true;
                _newFieldData.Bibliographys = _bibliographies;
                for (int i = 0; i < _bibliographies.Count; i++)
                {
                    WpsGlobals.BibTableAccessor.Remove(WpsGlobals.MemoryDataKey, _bibliographies[i].BibliographyId);
                }
                WpsGlobals.BibTableAccessor._dictBibs[WpsGlobals.MemoryDataKey].AddRange(_bibliographies);           //当前窗口的BibTable数据加入编辑后的引文数据
      
            }

        }

        private void btn_ok_Click(object sender, EventArgs e)
        {
            try
            {
                // Each change of selection raises SelectedIndexChanged, and once Load has cleared
                // isFirst, its PageSet stores the checkbox flags into the last selected row's
                // ShowModel before the field is written. If row 0 is the chosen row, row 1 joins
                // the selection and row 0 stays first in SelectedItems.
                if (this.listView.Items.Count > 1)
                {
                    if (this.listView.Items[0].Selected)
                    {
                        this.listView.Items[1].Selected = true;
                    }
                    else
                    {
                        this.listView.Items[0].Selected = true;
                        // The list selects several rows, so a chosen row stays selected beside
                        // row 0. Row 0 is let go again, so the chosen row's entry is the one
                        // UpdateOtherFieldData passes on to the other fields.
                        if (this.listView.SelectedItems.Count > 1)
                            this.listView.Items[0].Selected = false;
                    }

                }
                WpsFieldProcessor wpsFPro = new WpsFieldProcessor();
                // Copies the list into the field data and stores the checkbox flags once more;
                // this covers a single-row list, where the selection above was not changed.
                this.PageSet();

                // An empty list means the citation itself is deleted, both from the processor's
                // store and as a Word field.
                if (_newFieldData.Bibliographys.Count == 0)
                {
                    //移除域
                    Word.Field fi = null;
                    wpsFPro.GetFieldByCode(_newFieldData.FieldCode, ref fi);

                    wpsFPro.Delete(_newFieldData.FieldCode);
                    if (fi != null)
                    {
                        fi.Delete();
                    }
                    // If at most three fields remain and each is the store, bibliography or
                    // proofreading field, no citation is left. The bibliography list and
                    // proofreading fields are then deleted as well. removeAll starts true and is
                    // cleared by any field with another code.
                    List<Word.Field> fields = WpsGlobals.Fields[WpsGlobals.MemoryDataKey];
                    if (fields.Count <= 3)
                    {
                        bool removeAll = true;
                        foreach (Word.Field f in fields)
                        {
                            if (!f.Code.Text.Equals("ADDIN EvleVo.PublicStore") && !f.Code.Text.Equals("ADDIN EvleVo.Bib") &&!f.Code.Text.Equals("ADDIN EvleVo.Proofread"))
                            {
                                removeAll = false;
                            }
                        }
                        if (removeAll)
                        {
                            // fi is reused as the target of each lookup before that field is
                            // deleted.
                            wpsFPro.GetFieldByCode("ADDIN EvleVo.Bib", ref fi);
                            if (fi != null)
                            {
                                wpsFPro.Delete(fi.Code.Text);
                                fi.Delete();
                            }
                            wpsFPro.GetFieldByCode("ADDIN EvleVo.Proofread", ref fi);
                            if (fi != null)
                            {
                                wpsFPro.Delete(fi.Code.Text);
                                fi.Delete();
                            }
                            // Close is turned into Hide by FormClosing; returning here skips the
                            // rescan and the state reset below.
                            this.Close();
                            return;
                        }
                    } 
                }
                else
                {
                    // The edited field is written first, then the selected row's entry is passed
                    // on to every other field that cites it.
                    wpsFPro.UpdateForData(_newFieldData.FieldCode, _newFieldData);
                    UpdateOtherFieldData(wpsFPro, _newFieldData.FieldCode);         //更新其他的域

                }                

                // Rescans and reformats all citation fields so that numbering and text match the
                // new data.
                WpsEditBibilography.UpdateEditor();
                // Resetting the state means the next opening does not save flags while the list is
                // filled, and has no earlier row.
                this.isFirst = true;
                this.index = -1;
                this._Int_PreItemIndex = -1;
            }
            catch (Exception ex)
            {
                // Any failure is logged, and the finally block hides the form whether or not the
                // write succeeded.
                EvleVo.KMS.Clients.EventLogProcess.Write(ex);
            }
            finally
            {
                this.Hide();
            }
        }
       
        /// <summary>
        /// Builds a bibliography manager for the current journal style, footnote or not, and
        /// reloads all field information from the document. It sorts the memory data by position
        /// and then reformats the fields under the current reference system, with the style's
        /// missing-entry warning setting.
        /// </summary>
        private static void UpdateEditor()
        {
            Journal journal = WpsTools.GetJournal();
            WpsBibliographyManageAbstract manage = BibliographyFactory.CreateBibliographyManageInstanceForWps(journal.General.IsFootNote);
            manage.JournalStyle = journal;

            manage.ReadAllField(false);                                  //域信息扫描，重新加载域信息

            WpsGlobals.MemoryDataProcessor.Sort(WpsGlobals.MemoryDataKey);   //重新排队(order by MemoryData.MemoryDataIndex.Start)
            if (WpsGlobals.Style == null)
            {
                // Called when WpsGlobals.Style is null, before UsingStyle is read from it on the
                // next line.
                WpsStyle.GetInstance();
            }
            StyleInfo styleInfo = WpsGlobals.Style.UsingStyle;
            manage.fieldTreatWith(journal.General.RefSystem, WpsGlobals.MemoryDataKey, WpsGlobals.BibTableAccessor, WpsGlobals.MemoryDataProcessor, false, styleInfo.IsUseMissingWarn);
           
        }

        /// <summary>
        /// Formats the whole document with the style's client-sync and missing-warning settings,
        /// reading the style from a new WpsStyle rather than from WpsGlobals.Style.
        /// </summary>
        private static void Formatfull()
        {
            Journal journal = WpsTools.GetJournal();
            WpsBibliographyManageAbstract manage = BibliographyFactory.CreateBibliographyManageInstanceForWps(journal.General.IsFootNote);


            WpsStyle wpsstyle = new WpsStyle();
            StyleInfo styleInfo = wpsstyle.UsingStyle;
            manage.FormatFullDocument(styleInfo.IsUseSynClient, styleInfo.IsUseMissingWarn);

        }

        private void UpdateCurrentFieldData(WpsFieldProcessor fProcessor)
        {
            // Writes the edited field data under its own field code, as OK does before it updates
            // other fields.
            fProcessor.UpdateForData(_newFieldData.FieldCode, _newFieldData);
        }

        /// <summary>
        /// 更新域中的题录信息
        /// </summary>
        /// <param name="fProcessor"></param>
        /// <param name="fieldCode"></param>
        private void UpdateOtherFieldData(WpsFieldProcessor fProcessor, string fieldCode)
        {
            List<MemoryData> memories0 = WpsGlobals.DictMemoryData[WpsGlobals.MemoryDataKey];
            // SelectedItems[0] is the lowest selected row, which OK arranges to be the chosen row.
            Bibliography editingClientBibliography = this.listView.SelectedItems[0].Tag as Bibliography;
            // Memory records of every citation of this entry, across all fields of the document.
            List<MemoryData> memories = memories0.FindAll(m => m.BibliographyID == editingClientBibliography.BibliographyId);
            List<String> fCodes = new List<string>();
            FieldData fieldData = null;
            Bibliography b;
            foreach (MemoryData item in memories)
            {
                // The edited field is already written, and a field that cites the entry more than
                // once gives several records but is rewritten only once.
                if (item.FieldCode == fieldCode || fCodes.Contains(item.FieldCode))
                    continue;

                fCodes.Add(item.FieldCode);
                fProcessor.GetFieldDataByCode(item.FieldCode, ref fieldData);

                if (fieldData != null)
                {
                    // The field's first copy of the entry, found by id, is removed and the new
                    // version is appended, so in that field the entry moves to the end of its
                    // list.
                    b = fieldData.Bibliographys.Find(t => t.BibliographyId == item.BibliographyID);
                    fieldData.Bibliographys.Remove(b);
                    fieldData.Bibliographys.Add(editingClientBibliography);

                    fProcessor.UpdateForData(fieldData.FieldCode, fieldData);
                }
            }
        }

        private void PageSet()
        {
            // From here on, the field data and the dialog share the same list object.
            _newFieldData.Bibliographys = _bibliographies;
            if (_newFieldData.Bibliographys.Count == 1)
            {
                // The placeholder text is not saved as a page number.
                if(!txtPage.Text.Equals("(请输入页码)"))
                    _newFieldData.ShowModels[0].PageText = txtPage.Text;
                _newFieldData.ShowModels[0].IsShowAuthor = cboxAuthor.Checked;
                _newFieldData.ShowModels[0].IsShowYear = cboxYear.Checked;
                _newFieldData.ShowModels[0].IsShowPageScope = cboxPage.Checked;
            }

            try
            {
                // index is the last selected row. While it is -1 the indexer throws, the exception
                // is logged, and only the single-citation flags above apply. As in CheckBoxSet,
                // the ShowModel is found by the row's entry: rows move, and an entry cited twice
                // is shown once.
                Bibliography bib_Item = _bibliographies[index];
                ShowModel showModel = _newFieldData.ShowModels.Find(showModel2 =>
                    bib_Item.BibliographyId.Equals(showModel2.BibId));
                showModel.IsShowAuthor = cboxAuthor.Checked;
                showModel.IsShowYear = cboxYear.Checked;
                showModel.IsShowPageScope = cboxPage.Checked;
            }
            catch (Exception ex)
            {
                EvleVo.KMS.Clients.EventLogProcess.Write(ex);
            }

            // The page box is usable only while the page checkbox is both checked and enabled.
            if (cboxPage.Checked && cboxPage.Enabled)
                this.txtPage.Enabled = true;
            else
                this.txtPage.Enabled = false;
        }

        private void btn_cancel_Click(object sender, EventArgs e)
        {
           // Only hides the form; nothing is written to the document, and btnCancel's DialogResult
           // is Cancel.
           this.Hide();
        }

        private void listView_EditBibliographys_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Edit, delete and refresh need exactly one selected row; the move buttons also depend
            // on whether that row is first or last.
            if (this.listView.SelectedItems.Count == 0 || this.listView.SelectedItems.Count > 1)
            {
                btnEdit.Enabled = false;
                btnDelete.Enabled = false;
                btnRenew.Enabled = false;
                btnMoveDown.Enabled = false;
                btnMoveUp.Enabled = false;
            }
            else
            {
                btnEdit.Enabled = true;
                btnDelete.Enabled = true;
                btnRenew.Enabled = true;
                if (this.listView.SelectedIndices[0] != this.listView.Items.Count - 1)
                    this.btnMoveDown.Enabled = true;
                if (this.listView.SelectedIndices[0] != 0)
                    this.btnMoveUp.Enabled = true;
            }

            Ixririo.EvleVo.Model.RefStyle.Journal journal = WpsGlobals.Journals[WpsGlobals.MemoryDataKey];
            // Enables the checkboxes for the current selection and the document's reference system
            // before any flags are moved.
            setCheckBoxes(journal);
            // isFirst is true until Load runs and again after OK, so filling the list stores no
            // flags. PageSet runs before CheckBoxSet so the flags still shown in the boxes reach
            // the old row first, and only then are the new row's flags loaded.
            if (!this.isFirst)
            {
                this.PageSet();
                CheckBoxSet();
            }
            try
            {
                // index is updated last, so during PageSet above it still names the previous row;
                // with nothing selected it keeps its old value.
                if (this.listView.SelectedIndices.Count > 0)
                    this.index = listView.SelectedIndices[0];
            }
            catch (Exception ex)
            {
                EvleVo.KMS.Clients.EventLogProcess.Write(ex);
            }
        }

        private void CheckBoxSet()
        {
            if (!this.listView.IsHandleCreated)
                return;

            if (this.listView.SelectedIndices.Count == 0)
                return;

            int itemIndex = this.listView.SelectedIndices[0];
            // The position is checked against the list so a row without an entry is never read.
            if (itemIndex < this._bibliographies.Count)
            {
                Bibliography bib_Item = _bibliographies[itemIndex];
                // With no earlier row, the new row's flags are only loaded into the boxes and
                // remembered as the accepted states.
                if (this._Int_PreItemIndex == -1)
                {
                    ShowModel showModel = this._newFieldData.ShowModels.Find(showModel2 =>
                        bib_Item.BibliographyId.Equals(showModel2.BibId));
                    this.cboxAuthor.Checked = showModel.IsShowAuthor;
                    this.cboxYear.Checked = showModel.IsShowYear;
                    this.cboxPage.Checked = showModel.IsShowPageScope;
                    this.authorcheck = showModel.IsShowAuthor;
                    this.yearcheck =showModel.IsShowYear;
                }
                else
                {
                    // When the selection has moved, the boxes are first saved into the previous
                    // row's ShowModel and then loaded from the new row's.
                    if (this._Int_PreItemIndex != this.listView.SelectedIndices[0])
                    {
                        try
                        {
                            bib_Item = _bibliographies[_Int_PreItemIndex];
                            ShowModel showModel2 = this._newFieldData.ShowModels.Find(showModel =>
                             bib_Item.BibliographyId.Equals(showModel.BibId));
                            showModel2.IsShowAuthor =this.cboxAuthor.Checked;
                            showModel2.IsShowYear =this.cboxYear.Checked;
                            showModel2.IsShowPageScope =this.cboxPage.Checked;
                            this._Int_PreItemIndex = listView.SelectedIndices[0];
                            bib_Item = _bibliographies[_Int_PreItemIndex];
                            showModel2 = this._newFieldData.ShowModels.Find(showModel =>
                                 bib_Item.BibliographyId.Equals(showModel.BibId));
                            this.cboxAuthor.Checked=showModel2.IsShowAuthor;
                            this.cboxYear.Checked=showModel2.IsShowYear;
                            this.cboxPage.Checked= showModel2.IsShowPageScope;
                            this.authorcheck = showModel2.IsShowAuthor;
                            this.yearcheck = showModel2.IsShowYear;
                        }
                        catch (Exception ex)
                        {
                            // A failure, such as no ShowModel for an entry so that Find returns
                            // null, is logged and leaves the boxes as they were.
                            EvleVo.KMS.Clients.EventLogProcess.Write(ex);
                        }
                    }
                }
            }
            // Remembers the current row for the next selection change.
            this._Int_PreItemIndex = this.listView.SelectedIndices[0];
        }

        private void frm_EditBibilography_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The close is always cancelled and the form is only hidden, so the same instance and
            // its state are used again.
            e.Cancel = true;
            this.Hide();
        }
        #endregion

        #region 非窗口事件方法

        #region 数据格式转换

        private  void BindDataToEditingBibliographyList(List<Bibliography> bibliographies)
        {
            this.listView.Items.Clear();

            for (int i = 0; i < bibliographies.Count; i++)
            {
                StringBuilder sb = new StringBuilder();
                // Non-empty author names are joined with commas; for example, names A and B give
                // "A,B".
                if (bibliographies[i].Authors != null)
                {
                    for (int j = 0; j < bibliographies[i].Authors.Length; j++)
                    {
                        if (!string.IsNullOrEmpty(bibliographies[i].Authors[j].FullName))
                        {
                            sb.Append(bibliographies[i].Authors[j].FullName);
                            if (j < bibliographies[i].Authors.Length - 1)
                                sb.Append(",");
                        }

                    }
                }
                ListViewItem item = new ListViewItem();
                // The entry's type name picks the icon, matching the keys set on the image list,
                // such as Book or Journal.
                item.ImageKey = bibliographies[i].Type.ToString();
                // The first column stays empty beside the icon, and the year, authors and title
                // follow in column order.
                item.SubItems.Add(new ListViewItem.ListViewSubItem(item, bibliographies[i].Year.ToString()));
                item.SubItems.Add(new ListViewItem.ListViewSubItem(item, sb.ToString()));
                item.SubItems.Add(new ListViewItem.ListViewSubItem(item, bibliographies[i].Title));
                // Tag links the row to its entry for editing and for passing it on to other
                // fields.
                item.Tag = bibliographies[i];

                this.listView.Items.Add(item);

            }
            // The new rows start unselected, so in practice only a list of one row gets a
            // selection here; callers select a row themselves otherwise.
            if (listView.Items.Count > 0)
            {
                if (listView.SelectedItems.Count == 1 || listView.Items.Count == 1)
                {
                    listView.Items[0].Selected = true;
                }
            }
        }

        #endregion
        
        #region 从NF域中获取数据
        /// <summary>
        /// 从光标当前匹配的域中获取数据到编辑面板上
        /// NF域规则识别与光标定位;
        /// bibliography域规则识别与光标定位;
        /// </summary>
        /// <returns>true:成功获取到数据; false:未拾取到数据</returns>
        public bool GetDataFromNFField()
        {
            try
            {
                string fieldCode = String.Empty;

                // Checks whether the selection lies in a citation field, and gets that field's
                // code if it does.
                if (WpsFieldProcess.JudgeCursorIsInNFDomain(WpsGlobals.WordApplication.Selection.Start, WpsGlobals.WordApplication.Selection.End, ref fieldCode))
                {
                    WpsFieldProcessor fProcessor = new WpsFieldProcessor();
                    // Loads the field's stored data, entries and ShowModels, by its code.
                    fProcessor.GetFieldDataByCode(fieldCode, ref this._newFieldData);
                    this._bibliographies = this._newFieldData.Bibliographys;
                    
                }
                else
                {
                    this._bibliographies = null;
                }

                // This is null when the cursor is in no citation field.
                if (this._bibliographies == null)
                {
                    //　校对后是不会替换域的，打开编辑窗口后，要给出相应的提示信息。
                    this.Hide();
                    MessageBox.Show(WpsGlobals.ActiveWindow, "请将光标放置在文中引文的两侧或文后文献列表中!", "EvleVo", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

                    return false;
                }

                // The page number applies only to a single citation; an empty page shows the
                // placeholder, and pageTest keeps the text shown.
                if (_bibliographies.Count == 1)
                {
                    this.txtPage.Text = _newFieldData.ShowModels[0].PageText;
                    if (string.IsNullOrEmpty(_newFieldData.ShowModels[0].PageText))
                        this.txtPage.Text = "(请输入页码)";
                    pageTest = this.txtPage.Text;
                    this.cboxPage.Checked = _newFieldData.ShowModels[0].IsShowPageScope;
                }
                //去重
                List<Bibliography> listresult = new List<Bibliography>();
                bool flag_Add;
                // Keeps the first occurrence of each id in order; for example, ids A, B, A give A,
                // B.
                foreach (Bibliography pb in _bibliographies)
                {
                    if (listresult.Count == 0)
                    {
                        listresult.Add(pb);
                    }
                    else
                    {
                        flag_Add = true;
                        foreach (Bibliography pbnote in listresult)
                        {
                            if (pbnote.BibliographyId.Equals(pb.BibliographyId))
                            {
                                flag_Add = false;
                            }
                        }
                        if (flag_Add)
                        {
                            listresult.Add(pb);
                        }
                    }
                }

                // The list now holds unique entries while the field data keeps its own list until
                // PageSet assigns this one.
                this._bibliographies = listresult;
                this.BindDataToEditingBibliographyList(listresult);
                Ixririo.EvleVo.Model.RefStyle.Journal journal = WpsGlobals.Journals[WpsGlobals.MemoryDataKey];
                setCheckBoxes(journal);
            }
            catch (Exception ex)
            {
                // The error is traced and false returned; unlike the no-field case, the form is
                // not hidden here.
                Trace.TraceError("Msg: {0} \n StackMsg: {1} \n Source:{2} \n TargetSite: {3}", ex.Message, ex.StackTrace, ex.Source, ex.TargetSite);
                
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns, as a string, the position of the paragraph inside the field's result that
        /// contains the range from start to end, or an empty string when none does or any step
        /// throws. Example: with paragraphs 100–150 and 150–220 and start = end = 160, end becomes
        /// 161, the second paragraph matches and "1" is returned.
        /// </summary>
        private static String RefFieldProcess(Word.Document doc, Word.Field field, int start, ref int end)
        {
            String result = string.Empty;
            
            //校对数据检索
            try
            {
                List<KeyValuePair<String, KeyValuePair<int, int>>> verifyOffsets = new List<KeyValuePair<string, KeyValuePair<int, int>>>();
                Word.Range verifyRange = null;
                object s = field.Result.Start;
                object e = field.Result.End;
                verifyRange = doc.Range(ref s, ref e);
                int i = 0;
                foreach (Word.Paragraph paragraph in verifyRange.Paragraphs)
                {
                    KeyValuePair<int, int> searcher = new KeyValuePair<int, int>(paragraph.Range.Start, paragraph.Range.End);
                    KeyValuePair<String, KeyValuePair<int, int>> data = new KeyValuePair<string, KeyValuePair<int, int>>(i.ToString(), searcher);
                    verifyOffsets.Add(data);
                    ++i;
                }

                int searcherStart = 0;
                int searcherEnd = 0;
                // A cursor with no width is widened by one, and since end is passed by ref the
                // caller sees this. A cursor at 150 then falls into the paragraph 150–220 rather
                // than 100–150.
                if (start == end)
                    ++end;
                foreach (KeyValuePair<String, KeyValuePair<int, int>> item in verifyOffsets)
                {
                    searcherStart = item.Value.Key;
                    searcherEnd = item.Value.Value;
                    if (start >= searcherStart && end <= searcherEnd)
                    {
                        result = item.Key;
                        break;
                    }
                }

            }
            catch { }

            return result;
        }
        #endregion
        #endregion

        #region WINDOW窗口初始化
        /// <summary>
        /// Last selected row, whose ShowModel PageSet updates; -1 means none.
        /// </summary>
        private int index = -1;
        /// <summary>
        /// While true, the selection handler neither saves nor loads any flags.
        /// </summary>
        private bool isFirst = true;


        /// <summary>
        /// CheckBoxs初始化
        /// </summary>
        /// <param name="journal"></param>
        private void setCheckBoxes(Ixririo.EvleVo.Model.RefStyle.Journal journal)
        {
            //根据是否有页码规则设置页码框；
            if (_bibliographies.Count == 1)
            {
                // The page controls are usable only for a single entry with an empty PageScope,
                // and only while a row is selected.
                if (String.IsNullOrEmpty(_bibliographies[0].PageScope))
                {
                    if (this.listView.SelectedItems.Count > 0)
                    {
                        this.cboxPage.Enabled = true;
                        this.txtPage.Enabled = true;
                    }
                    else
                    {
                        this.cboxPage.Enabled = false;
                        this.txtPage.Enabled = false;
                    }
                }//else是互斥情况
                else
                {
                    this.cboxPage.Enabled = false;
                    this.txtPage.Enabled = false;
                }
            }
            else
            {
                this.cboxPage.Enabled = false;
                this.txtPage.Enabled = false;
            }

            //根据引文体系分类设置作者、年份的checkbox；
            if (journal.General.RefSystem == ReferenceSystem.CodeOrder)
            {
                //原则是题录的作者和年份均可由用户控制显示或隐藏，编辑对话框中的作者年份CheckBox 代表了选中项的开关状态
                if (this.listView.SelectedItems.Count > 0)
                {
                    this.cboxAuthor.Enabled = true;
                    this.cboxYear.Enabled = true;
                }
                else
                {
                    this.cboxAuthor.Enabled = false;
                    this.cboxYear.Enabled = false;
                }
            }
            else if (journal.General.RefSystem == ReferenceSystem.AuthorYear)
            {
                //作者-年份制下必须勾选作者和年份,禁止修改
                this.cboxAuthor.Enabled = false;
                this.cboxYear.Enabled = false;
            }

            // The page box never stays enabled while the page checkbox is disabled.
            if (!cboxPage.Enabled)
            {
                txtPage.Enabled = false;
            }
        }
        private void frm_EditBibilography_Load(object sender, EventArgs e)
        {
            //该事件在根据找到的控件来绑定数据，所以要始终保证有数据再显示；如果没找到数据直接调用close。直接调用Close方法系统会抛错。
            try
            {
                // Reading SelectedIndices[0] throws when no row is selected; the catch then
                // selects row 0 and disables moving up.
                int itemIndex = this.listView.SelectedIndices[0];
            }
            catch
            {
                if (this.listView.Items.Count > 0)
                {
                    this.listView.Items[0].Selected = true;
                    this.btnMoveUp.Enabled = false;
                }
            }
            // This requires a selected row, which is why data has to be loaded before the form is
            // shown.
            index = listView.SelectedIndices[0];
            // From here on, selection changes save and load the per-row flags.
            isFirst = false;
            try
            {
                // The initial boxes come from the first ShowModel.
                this.cboxAuthor.Checked = _newFieldData.ShowModels[0].IsShowAuthor;
                this.cboxYear.Checked = _newFieldData.ShowModels[0].IsShowYear;
                this.cboxPage.Checked = _newFieldData.ShowModels[0].IsShowPageScope;
                if (cboxPage.Checked)
                    this.txtPage.Enabled = true;
                else
                    this.txtPage.Enabled = false;
                // These become the accepted states that the author and year handlers restore.
                this.yearcheck = cboxYear.Checked;
                this.authorcheck = cboxAuthor.Checked;
            }
            catch (Exception ex)
            {
                EvleVo.KMS.Clients.EventLogProcess.Write(ex);
            }

        }
        #endregion

        #region 保存页码内容
        /// <summary>
        /// Set in GetDataFromNFField to the text shown in the page box at load.
        /// </summary>
        private string pageTest = string.Empty;

        private void cboxPage_CheckedChanged(object sender, EventArgs e)
        {
            if (cboxPage.Checked)
            {
                txtPage.Enabled = true;
                this.txtPage.Focus();
                // Select(1, 5) marks the five characters inside the placeholder's parentheses, so
                // typing replaces them.
                if (this.txtPage.Text.Equals("(请输入页码)"))
                {
                    this.txtPage.Select(1, 5);
                }
                else
                {
                    this.txtPage.SelectAll();
                }
            }
            else
            {
                txtPage.Enabled = false;
            }
        }
        #endregion

        #region 作者年份
        private void cboxYear_CheckedChanged(object sender, EventArgs e)
        {
            // Year cannot be unchecked while author is unchecked: the box returns to yearcheck,
            // which raises this handler again with the box checked, and a message is shown.
            if (!cboxYear.Checked)
            {
                if (!cboxAuthor.Checked)
                {
                    cboxYear.Checked = yearcheck;
                    MessageBox.Show("作者和年度至少要有一个显示。", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
            }
            yearcheck = cboxYear.Checked;
            
        }

        private void cboxAuthor_CheckedChanged(object sender, EventArgs e)
        {
            // Mirrors the year rule: author cannot be unchecked while year is unchecked, and the
            // box returns to authorcheck.
            if (!cboxAuthor.Checked)
            {
                if (!cboxYear.Checked)
                {
                    cboxAuthor.Checked = authorcheck;
                    MessageBox.Show("作者和年度至少要有一个显示。", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
            }
            authorcheck = cboxAuthor.Checked;
        }
        #endregion
    }

}
