/*
 * Drives the dialog that edits the references of one citation field in a Word document.
 * GetDataFromNFField loads the field under the cursor into _newFieldData, drops duplicate
 * references and fills the list. The row buttons then reorder, remove, edit or re-fetch entries in
 * _bibliographies. The author, year and page checkboxes edit per-reference flags kept in
 * _newFieldData.ShowModels, matched by BibliographyId. Each selection change saves the flags of
 * the row being left and loads those of the new row. OK writes the list back into the field, or
 * deletes the field when the list is empty, then re-renders every citation field. Closing only
 * hides the form, so the same instance and its index fields carry over between showings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Diagnostics;
using Word = Microsoft.Office.Interop.Word;
using Ixririo.EvleVo.Model;
using Ixririo.WordFormatSample;
using EvleVo.KMS.Clients.Win32Help;
using System.Media;
using EvleVo.KMS.Clients.Model;
using EvleVo.KMS.Clients.Service;

namespace EvleVo.KMS.Clients.OfficeAddin
{
    public partial class EditBibilography : Form
    {
        /// <summary>
        /// Row whose flags CheckBoxSet last loaded into the checkboxes; -1 means there is no row to
        /// save into, so the next CheckBoxSet only loads.
        /// </summary>
        private int _Int_PreItemIndex = -1;
        /// <summary>
        /// References in display order with duplicates removed; PageSet copies this list into
        /// _newFieldData.Bibliographys, so the order here is the order written back to the field.
        /// </summary>
        private List<Bibliography> _bibliographies;
        /// <summary>
        /// Data of the citation field being edited; GetDataFromNFField replaces it through an out
        /// parameter on each load.
        /// </summary>
        private FieldData _newFieldData = new FieldData();
        string pageTest = string.Empty;
        /// <summary>
        /// Row that PageSet writes the checkbox state into; SelectedIndexChanged moves it to the
        /// new row only after PageSet has run for the old one.
        /// </summary>
        int index = -1;
        /// <summary>
        /// While true, SelectedIndexChanged skips PageSet and CheckBoxSet, so selections made while
        /// the list is being filled save nothing.
        /// </summary>
        bool isFirst = true;

        public EditBibilography()
        {
            InitializeComponent();
        }

        #region Action

        private void btn_MoveUp_Click(object sender, EventArgs e)
        {
            if (this.listView.SelectedItems.Count == 0)
            {
                Msg.ShowMsg("请选择题录！");
                return;
            }

            if (!this.listView.IsHandleCreated)
                return;
            // Only the first selected row is moved; at the top row there is nothing to swap with,
            // so the click does nothing.
            int preIndex = this.listView.SelectedIndices[0];
            if (preIndex == 0) return;
            // The clone is reinserted one slot higher. Its ShowModel is still found because the
            // lookup uses BibliographyId, not the row position.
            Bibliography preBib = (Bibliography)(this._bibliographies[preIndex].Clone());
            this._bibliographies.RemoveAt(preIndex);
            this._bibliographies.Insert(preIndex - 1, preBib);
            // Both indexes are set to the new position before rebinding. When the row is
            // reselected below, PageSet writes the checkboxes into this same reference, and
            // CheckBoxSet sees no change of row, so it neither saves nor reloads the flags.
            this._Int_PreItemIndex = preIndex - 1;
            this.index = preIndex - 1;
            
            BindDataToEditingBibliographyList(_bibliographies);
            this.listView.Items[preIndex - 1].Selected = true;
        }

        private void btn_MoveDown_Click(object sender, EventArgs e)
        {
            if (this.listView.SelectedItems.Count == 0)
            {
                Msg.ShowMsg("请选择题录！");
                return;
            }

            if (!this.listView.IsHandleCreated) return;
            // Mirrors btn_MoveUp_Click: on the last row nothing moves, otherwise the clone goes
            // one slot lower and the indexes follow it. For example, with 4 rows and row 1
            // selected, the reference ends at row 2 and row 2 is reselected.
            int nextIndex = this.listView.SelectedIndices[0];
            if (nextIndex == this._bibliographies.Count - 1) return;
            Bibliography nextBib = (Bibliography)(this._bibliographies[nextIndex].Clone());
            this._bibliographies.RemoveAt(nextIndex);
            this._bibliographies.Insert(nextIndex + 1, nextBib);
            this._Int_PreItemIndex = nextIndex + 1;
            this.index = nextIndex + 1;
            
            BindDataToEditingBibliographyList(_bibliographies);
            this.listView.Items[nextIndex + 1].Selected = true;
        }

        private void btn_del_Click(object sender, EventArgs e)
        {
            if (this.listView.SelectedItems.Count == 0)
            {
                Msg.ShowMsg("请选择题录！");
                return;
            }
            // The list and the ListView are cut at the same position, which keeps row i and
            // _bibliographies[i] paired for the other handlers.
            int i = this.listView.SelectedIndices[0];
            // PageSet writes nothing until a row is selected again, so the deleted row's flags go
            // into no other row.
            this.index = -1;
            // The reference's ShowModels go with it: a field cut down to one reference shows its
            // page only from a single ShowModel.
            this._newFieldData.ShowModels.RemoveAll(showModel => this._bibliographies[i].BibliographyId.Equals(showModel.BibId));
            this._bibliographies.RemoveAt(i);
            this.listView.Items.RemoveAt(i);
            _newFieldData.Bibliographys = this._bibliographies;
            // After a delete there is no "previous" row left to save into, so the next
            // CheckBoxSet only loads.
            this._Int_PreItemIndex = -1;
            // The next selection keeps the cursor in place. With 3 rows and row 0 deleted, the old
            // row 1 (now 0) is selected. With row 2 deleted, index 2 no longer exists, so row 1 is
            // selected. With no rows left, nothing is selected.
            if (this.listView.Items.Count - 1 >= i)
            {
                this.listView.Items[i].Selected = true;
            }
            else
            {
                if (this.listView.Items.Count > 0)
                {
                    this.listView.Items[i - 1].Selected = true;
                }
            }

        }

        private void btn_edit_Click(object sender, EventArgs e)
        {
            if (this.listView.SelectedItems.Count == 0)
            {
                Msg.ShowMsg("请选择题录！");
                return;
            }
            // The Tag set in BindDataToEditingBibliographyList gives the reference object behind
            // the selected row.
            int i = this.listView.SelectedIndices[0];
            Bibliography oldBib = this.listView.SelectedItems[0].Tag as Bibliography;

            #region 弹出主窗口

            // The main client window is brought forward for the edit: if minimized it is shown
            // without activation, then made the foreground window.
            IntPtr hwndMainWindow = ButtonEventController.Connection.GetMainWindowHandle();
            if (Win32APIs.IsIconic(hwndMainWindow) != IntPtr.Zero)
            {
                Win32APIs.ShowWindow(hwndMainWindow, Win32APIs.WindowState.SW_SHOWNOACTIVATE);
            }

            Win32APIs.SetForegroundWindow(hwndMainWindow);

            #endregion

            // The client edits the reference by id and returns the result; null means the client
            // does not hold that reference, and the list stays unchanged.
            Bibliography bib = ButtonEventController.Connection.EditBibliographyByBibliographyId(oldBib.BibliographyId);
            if (bib == null)
            {
                MessageBox.Show("该题录在当前客户端中不存在,请先导出或重新选择。", "EvleVo", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // The edited reference takes the old one's slot, so order and the index fields remain
            // valid.
            this._bibliographies.RemoveAt(i);
            this._bibliographies.Insert(i, bib);
            BindDataToEditingBibliographyList(_bibliographies);

            _newFieldData.Bibliographys = this._bibliographies;


            #region 将修改过之后的题录放入Globals.BibTableAccessor

            #region 更新文献字典

            // Every reference of this dialog is removed by id from the shared table under
            // Globals.MemoryDataKey, and then the current objects are appended. The shared table
            // then holds the versions shown here, including the one just edited.
            for (int j = 0; j < _bibliographies.Count; j++)
            {
                Globals.BibTableAccessor.Remove(Globals.MemoryDataKey, _bibliographies[j].BibliographyId);
            }

            Globals.BibTableAccessor._dictBibs[Globals.MemoryDataKey].AddRange(_bibliographies);

            #endregion

            #endregion
        }

        private void btn_Renew_Click(object sender, EventArgs e)
        {
            if (this.listView.SelectedItems.Count == 0)
            {
                Msg.ShowMsg("请选择题录！");
                return;
            }

            // Like editing, but the reference is fetched again from the client without opening an
            // editor; if the fetch returns null, the click changes nothing.
            int i = this.listView.SelectedIndices[0];
            Bibliography oldBib = this._bibliographies[i];
            Bibliography bib = ButtonEventController.Connection.GetBibliography(oldBib.BibliographyId);
            if (bib != null)
            {
                this._bibliographies.RemoveAt(i);
                this._bibliographies.Insert(i, bib);
                BindDataToEditingBibliographyList(_bibliographies);
                _newFieldData.Bibliographys = this._bibliographies;

                #region 将修改过之后的题录放入Globals.BibTableAccessor

                #region 更新文献字典
                for (int j = 0; j < _bibliographies.Count; j++)
                {
                    Globals.BibTableAccessor.Remove(Globals.MemoryDataKey, _bibliographies[j].BibliographyId);

                }

                Globals.BibTableAccessor._dictBibs[Globals.MemoryDataKey].AddRange(_bibliographies);

                #endregion 更新文献字典


                #endregion
            }


        }

        private void btn_ok_Click(object sender, EventArgs e)
        {
            try
            {
                #region 更改列表中的光标跳转方式

                // Selecting a different row raises SelectedIndexChanged, whose PageSet and
                // CheckBoxSet store the checkbox state of the row last shown before the field is
                // rewritten. With a single row there is no other row, and the direct PageSet call
                // below covers it.
                if (listView.Items.Count > 1)
                {
                    if (listView.Items[0].Selected)
                    {
                        listView.Items[1].Selected = true;
                    }
                    else
                    {
                        listView.Items[0].Selected = true;
                    }
                }
                #endregion

                FieldProcessor process = new FieldProcessor();
                // Copies the list and the checkbox and page values into _newFieldData, which is
                // what UpdateForData or the empty-list check reads next.
                PageSet();



                #region 处理引文域


                // An empty list means every reference was deleted, so the field itself is removed:
                // first its stored data by code, then the Word field if it was found.
                if (_newFieldData.Bibliographys.Count == 0)        //删除当前引文域
                {
                    Word.Field field = null;
                    process.GetFieldByCode(_newFieldData.FieldCode, out field);
                    process.Delete(_newFieldData.FieldCode);        //删除引文域对应的字典中的Value值
                    if (field != null)
                        field.Delete();
                    // If the document has three fields or fewer and each of them is one of the
                    // three add-in bookkeeping fields, no citation is left. The bibliography and
                    // proofreading fields are then removed as well.
                    List<Word.Field> fs = Globals.Fields[Globals.MemoryDataKey];
                    if (fs.Count <= 3)              //如果文章中的域个数为3个以下，则执行删除文章文末参考文献列表和名词解释列表
                    {                               //并直接关闭  编辑引文 窗口
                        bool isNotHaveRefList = true;
                        foreach (Word.Field f in fs)
                        {
                            if (!f.Code.Text.Equals("ADDIN EvleVo.PublicStore") && !f.Code.Text.Equals("ADDIN EvleVo.Bib") && !f.Code.Text.Equals("ADDIN EvleVo.Proofread"))
                            {
                                isNotHaveRefList = false;
                            }
                        }

                        if (isNotHaveRefList)
                        {
                            process.GetFieldByCode("ADDIN EvleVo.Bib", out field);
                            if (field != null)
                            {
                                process.Delete(field.Code.Text);
                                field.Delete();
                            }
                            process.GetFieldByCode("ADDIN EvleVo.Proofread", out field);
                            if (field != null)
                            {
                                process.Delete(field.Code.Text);
                                field.Delete();
                            }
                            // Close is turned into Hide by the FormClosing handler. This path
                            // returns before the state reset at the end of the try; the finally
                            // block still hides the form.
                            this.Close();
                            return;
                        }
                    }
                }
                else
                {
                    process.UpdateForData(_newFieldData.FieldCode, _newFieldData);        //更新引文域
                }


                #endregion


                #region 重新处理所有域字符

                // Every field is re-read and sorted, then re-rendered in the journal style's
                // reference system. This redraws numbering or author-year text across the
                // document, not only in the edited field.
                RefStyle.Journal journal = Globals.Journals[Globals.MemoryDataKey];
                BibliographyManage bibliographyManage = new BibliographyManage();
                bibliographyManage.JournalStyle = journal;
                bibliographyManage.ReadAllField(false);
                Globals.MemoryDataProcessor.Sort(Globals.MemoryDataKey);
                StyleInfo style = Globals.Style.UsingStyle;
                bibliographyManage.fieldTreatWith(journal.General.RefSystem, Globals.MemoryDataKey,
                   Globals.BibTableAccessor, Globals.MemoryDataProcessor, false, style.IsUseMissingWarn);
                #endregion

                // Resetting these makes the next GetDataFromNFField start without a previous row,
                // so no flags are carried into a different field.
                this.isFirst = true;
                this.index = -1;
                this._Int_PreItemIndex = -1;
            }
            catch (Exception ex)
            {
                EventLogProcess.Write(ex);
            }
            finally
            {
                // The dialog is hidden whether or not the update succeeded; any exception is only
                // logged.
                this.Hide();
            }
        }

        /// <summary>
        /// 页码切换
        /// </summary>
        private void PageSet()
        {
            // The field takes the dialog's list, with its order, deletions and edits.
            this._newFieldData.Bibliographys = this._bibliographies;
            if (_newFieldData.Bibliographys.Count == 1)
            {
                // With one reference, txtPage is copied only once the placeholder has been
                // replaced, so the placeholder never becomes page text. The flags go to
                // ShowModels[0] because that is the single reference's model.
                if (!txtPage.Text.Equals("(请输入页码)"))
                {
                    this._newFieldData.ShowModels[0].PageText = txtPage.Text;
                }

                this._newFieldData.ShowModels[0].IsShowAuthor = cboxAuthor.Checked;
                this._newFieldData.ShowModels[0].IsShowYear = cboxYear.Checked;
                this._newFieldData.ShowModels[0].IsShowPageScope = cboxPage.Checked;
            }


            // index is -1 before a row is selected and after a delete; the exception is logged
            // and the flags are not written for that row. As in CheckBoxSet, the ShowModel is
            // found by the row's reference: rows move, and a reference cited twice is shown once.
            try
            {
                Bibliography bib_Item = _bibliographies[index];
                ShowModel showModel = this._newFieldData.ShowModels.Find(showModel2 => bib_Item.BibliographyId.Equals(showModel2.BibId));
                showModel.IsShowAuthor = cboxAuthor.Checked;
                showModel.IsShowYear = cboxYear.Checked;
                showModel.IsShowPageScope = cboxPage.Checked;
            }
            catch (Exception e)
            {
                EventLogProcess.Write(e);
            }
            // The page text box stays usable only while the page checkbox is both checked and
            // enabled; setCheckBoxes can disable the checkbox while leaving it checked.
            if (cboxPage.Checked && cboxPage.Enabled)
            {
                txtPage.Enabled = true;
            }
            else
                txtPage.Enabled = false;

        }

        private void btn_cancel_Click(object sender, EventArgs e)
        {
            this.Hide();
        }

        private void listView_EditBibliographys_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Editing and moving need exactly one selected row. When several rows are selected, as
            // after the row switch in btn_ok_Click, all row buttons are turned off.
            if (this.listView.SelectedItems.Count != 1)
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

                // The move buttons are turned on away from the list ends; the move handlers also
                // check the ends themselves.
                if (this.listView.SelectedIndices[0] != this.listView.Items.Count - 1)
                {
                    btnMoveDown.Enabled = true;
                }
                if (this.listView.SelectedIndices[0] != 0)
                {
                    btnMoveUp.Enabled = true;
                }
            }

            RefStyle.Journal journal = Globals.Journals[Globals.MemoryDataKey];
            setCheckBoxes(journal);

            // PageSet runs first, while index still points at the row being left, and stores its
            // checkbox state. CheckBoxSet then loads the new row's flags.
            if (!isFirst)
            {

                PageSet();
                CheckBoxSet();
            }
            try
            {
                // index is updated last so the next change saves into this row. With nothing
                // selected, the lookup throws, the error is logged, and index keeps the previous
                // row.
                index = this.listView.SelectedIndices[0];
            }
            catch (Exception ex)
            {
                EventLogProcess.Write(ex);
            }

        }

        /// <summary>
        /// Last accepted author and year states; the CheckedChanged handlers revert to these when
        /// an uncheck would leave both boxes cleared.
        /// </summary>
        private bool authorcheck = false;
        private bool yearcheck = false;
        private void CheckBoxSet()
        {
            // Swaps the checkboxes between rows by saving the state for _Int_PreItemIndex and
            // loading it for the selected row. It does nothing until the list has a handle and a
            // selection.
            if (!this.listView.IsHandleCreated)
                return;
            if (this.listView.SelectedIndices.Count == 0)
            {
                return;
            }
            int now_Int_PreItemIndex = this.listView.SelectedIndices[0];
            if (now_Int_PreItemIndex < this._bibliographies.Count)
            {
                Bibliography bib_Item = this._bibliographies[now_Int_PreItemIndex];
                // With no previous row, as after a delete or a reset, the selected row's flags are
                // only loaded. A missing ShowModel makes this lookup throw, and the exception is
                // not caught here.
                if (this._Int_PreItemIndex == -1)
                {
                    ShowModel showModel = this._newFieldData.ShowModels.Find(
                        showModel2 => bib_Item.BibliographyId.Equals(showModel2.BibId));
                    this.cboxAuthor.Checked = showModel.IsShowAuthor;
                    this.cboxYear.Checked = showModel.IsShowYear;
                    this.cboxPage.Checked = showModel.IsShowPageScope;
                    authorcheck = showModel.IsShowAuthor;
                    yearcheck = showModel.IsShowYear;
                }
                else
                {
                    // When the row has changed, the old row's ShowModel takes the checkbox state
                    // before the new row's values are shown. If the old index is past the
                    // shortened list or a model is not found, the exception is logged and the swap
                    // stops.
                    if (this._Int_PreItemIndex != this.listView.SelectedIndices[0])
                    {
                        try
                        {
                            bib_Item = this._bibliographies[this._Int_PreItemIndex];
                            ShowModel showModel2 = this._newFieldData.ShowModels.Find(
                            showModel3 => bib_Item.BibliographyId.Equals(showModel3.BibId));
                            showModel2.IsShowAuthor = this.cboxAuthor.Checked;
                            showModel2.IsShowYear = this.cboxYear.Checked;
                            showModel2.IsShowPageScope = this.cboxPage.Checked;

                            this._Int_PreItemIndex = this.listView.SelectedIndices[0];
                            bib_Item = this._bibliographies[this._Int_PreItemIndex];
                            showModel2 = this._newFieldData.ShowModels.Find(
                            showModel3 => bib_Item.BibliographyId.Equals(showModel3.BibId));
                            this.cboxAuthor.Checked = showModel2.IsShowAuthor;
                            this.cboxYear.Checked = showModel2.IsShowYear;
                            this.cboxPage.Checked = showModel2.IsShowPageScope;
                            // The loaded values become the fallback for the checkbox revert logic,
                            // matching what is now on screen.
                            authorcheck = showModel2.IsShowAuthor;
                            yearcheck = showModel2.IsShowYear;
                        }
                        catch (Exception ex)
                        {
                            EventLogProcess.Write(ex);
                        }
                    }
                }
            }
            // Records the current row in every case that reaches here, so repeated events for the
            // same row are neither saved nor reloaded again.
            this._Int_PreItemIndex = this.listView.SelectedIndices[0];
        }



        #endregion

        /// <summary>
        /// 编辑引文关闭事件：取消关闭并隐藏本页面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void frm_EditBibilography_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Cancelling the close and hiding keeps the instance and its controls for the next
            // citation field; each showing relies on GetDataFromNFField to reload.
            e.Cancel = true;
            this.Hide();
        }
        /// <summary>
        /// 在ListView控件中以标题、作者和年份形式显示题录
        /// </summary>
        /// <param name="bibliographies"></param>
        private void BindDataToEditingBibliographyList(List<Bibliography> bibliographies)
        {
            // The list is copied, and the ListView is cleared and refilled in list order. Rows are
            // created unselected, so after a rebind row 0 is selected only when the list has
            // exactly one entry.
            List<Bibliography> insertBibliographies = new List<Bibliography>(bibliographies.ToArray());
            this.listView.Items.Clear();
            for (int j = 0; j < insertBibliographies.Count; j++)
            {
                StringBuilder authorNameBuilder = new StringBuilder();

                if (insertBibliographies[j].Authors != null)
                {
                    // Non-empty author names are joined with commas; for example, names A, empty,
                    // C give "A,C".
                    for (int len = 0; len < insertBibliographies[j].Authors.Length; len++)
                    {
                        if (!string.IsNullOrEmpty(insertBibliographies[j].Authors[len].FullName))
                        {
                            authorNameBuilder.Append(insertBibliographies[j].Authors[len].FullName);
                            if (len < insertBibliographies[j].Authors.Length - 1)
                            {
                                authorNameBuilder.Append(",");
                            }
                        }

                    }
                }

                ListViewItem dataSourceItem = new ListViewItem();
                // The image key is the reference type's name, matching the keys given to
                // bibImageList; the first, empty column carries only this icon.
                dataSourceItem.ImageKey = insertBibliographies[j].Type.ToString();
                dataSourceItem.SubItems.Add(new ListViewItem.ListViewSubItem(dataSourceItem,
                    insertBibliographies[j].Year.ToString()));
                dataSourceItem.SubItems.Add(new ListViewItem.ListViewSubItem(dataSourceItem, authorNameBuilder.ToString()));
                dataSourceItem.SubItems.Add(new ListViewItem.ListViewSubItem(dataSourceItem, insertBibliographies[j].Title));
                // Tag keeps the reference object for btn_edit_Click.
                dataSourceItem.Tag = insertBibliographies[j];
                this.listView.Items.Add(dataSourceItem);
            }

            if (this.listView.Items.Count > 0)
            {
                if (this.listView.SelectedItems.Count == 1 || this.listView.Items.Count == 1)
                {
                    this.listView.Items[0].Selected = true;
                }
            }
        }
        /// <summary>
        /// 从域中获取数据
        /// </summary>
        /// <returns></returns>
        public bool GetDataFromNFField()
        {
            try
            {
                string selectedFieldCode = string.Empty;
                // Clearing first means that a cursor outside a citation field leaves the list
                // null, which the check below reports.
                this._bibliographies = null;

                if (FieldProcess.JudgeCursorIsInNFDomain(Globals.WordApplication.Selection.Start,
                    Globals.WordApplication.Selection.End, out selectedFieldCode))
                {
                    FieldProcessor process = new FieldProcessor();
                    // The whole field data, including ShowModels, comes from the field whose code
                    // was found at the selection.
                    process.GetFieldDataByCode(selectedFieldCode, out this._newFieldData);

                    this._bibliographies = this._newFieldData.Bibliographys;
                }
                if (this._bibliographies == null)
                {
                    this.Hide();
                    MessageBox.Show(Globals.ActiveWindow, "请将光标放置在文中引文的两侧或文后文献列表中!", "EvleVo", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return false;
                }

                #region 域名处理
                if (this._bibliographies.Count == 1)
                {
                    // For a single reference, the stored page text is shown, or the placeholder
                    // when it is empty; the page checkbox takes the stored flag.
                    this.txtPage.Text = this._newFieldData.ShowModels[0].PageText;

                    if (string.IsNullOrEmpty(this._newFieldData.ShowModels[0].PageText))
                    {
                        this.txtPage.Text = "(请输入页码)";
                    }
                    pageTest = this.txtPage.Text;
                    this.cboxPage.Checked = this._newFieldData.ShowModels[0].IsShowPageScope;
                }

                #endregion

                #region 处理域名中存在的重复字段

                //域中的引文可能有重复的题录，只保留第一条
                List<Bibliography> tempBibliographys = new List<Bibliography>();
                // Keeps the first reference for each BibliographyId; ids a, b, a, c give a, b, c.
                // ShowModels are left as they are, and lookups by id find the first matching
                // model.
                foreach (Bibliography bib1 in this._bibliographies)
                {
                    if (tempBibliographys.Count == 0)
                    {
                        tempBibliographys.Add(bib1);
                    }
                    else
                    {
                        bool isHave = true;
                        foreach (Bibliography bib2 in tempBibliographys)
                        {
                            if (bib2.BibliographyId.Equals(bib1.BibliographyId))
                                isHave = false;
                        }
                        if (isHave)
                        {
                            tempBibliographys.Add(bib1);
                        }
                    }
                }
                this._bibliographies = tempBibliographys;
                BindDataToEditingBibliographyList(tempBibliographys);

                #endregion

                #region 初始化“显示作者、年份”的复选框

                // isFirst is cleared only after the list is bound and the checkboxes are set, so
                // the selection made during binding stores no flags.
                RefStyle.Journal journal = Globals.Journals[Globals.MemoryDataKey];
                setCheckBoxes(journal);
                this.isFirst = false;

                #endregion
            }
            catch (Exception ex)
            {
                // Any failure is traced and reported as false, with the dialog left as it was.
                Trace.TraceError("Msg: {0} \n StackMsg: {1} \n Source:{2} \n TargetSite: {3}",
                    new object[] { ex.Message, ex.StackTrace, ex.Source, ex.TargetSite });
                return false;
            }

            return true;
        }
        #region 旧代码仅做备份

        /// <summary>
        /// 域中数据处理
        /// </summary>
        /// <param name="doc"></param>
        /// <param name="field"></param>
        /// <param name="start"></param>
        /// <param name="end"></param>
        /// <returns></returns>
        private static string RefFieldProcess(Word.Document doc, Word.Field field, int start, ref int end)
        {
            // Lists the paragraphs of the field's result range as (counter, start, end) and
            // returns the counter of the first paragraph that contains start..end. An empty
            // selection is widened by one. For example, paragraphs 10–20 and 20–35 with start =
            // end = 22 give end 23 and return "1". Any exception is swallowed and an empty string
            // is returned.
            string fieldCode = string.Empty;
            try
            {
                List<KeyValuePair<string, KeyValuePair<int, int>>> rst =
                    new List<KeyValuePair<string, KeyValuePair<int, int>>>();
                Word.Range docRange = null;
                object fieldStart = field.Result.Start;
                object fieldEnd = field.Result.End;
                docRange = doc.Range(ref fieldStart, ref fieldEnd);

                int ck = 0;
                foreach (Word.Paragraph p in docRange.Paragraphs)
                {
                    KeyValuePair<int, int> value = new KeyValuePair<int, int>(p.Range.Start, p.Range.End);
                    KeyValuePair<string, KeyValuePair<int, int>> kv = new KeyValuePair<string, KeyValuePair<int, int>>(ck.ToString(), value);
                    rst.Add(kv);
                    ck++;
                }

                int key = 0;
                int lastEnd = 0;
                if (start == end)
                {
                    end = end + 1;
                }
                foreach (KeyValuePair<string, KeyValuePair<int, int>> kv in rst)
                {
                    KeyValuePair<int, int> v = kv.Value;
                    key = v.Key;
                    lastEnd = kv.Value.Value;

                    if (start >= key && end <= lastEnd)
                    {
                        fieldCode = kv.Key;
                        break;
                    }
                }

            }
            catch
            {
            }
            return fieldCode;
        }

        #endregion 旧代码仅备份
        /// <summary>
        /// 初始化“显示作者、年份”的复选框
        /// </summary>
        private void setCheckBoxes(RefStyle.Journal journal)
        {
            #region 初始化“显示作者，年份”复选框处理
            // The page checkbox is enabled only when there is exactly one reference, its PageScope
            // is empty and a row is selected; every other case disables the checkbox and the text
            // box.
            if (this._bibliographies.Count == 1)
            {
                if (string.IsNullOrEmpty(this._bibliographies[0].PageScope))
                {
                    if (this.listView.SelectedItems.Count > 0)  //如果listview中的item均不为选中状态，那么页码文本框灰化
                    {
                        this.cboxPage.Enabled = true;
                        this.txtPage.Enabled = true;
                    }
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
            }
            else
            {
                this.cboxPage.Enabled = false;
                this.txtPage.Enabled = false;
            }

            // Author and year can be toggled only in the author-year system with a row selected.
            // The serial-number system always disables them, and any other system leaves them as
            // they were.
            if (journal.General.RefSystem == RefStyle.ReferenceSystem.NameSystem)
            {
                if (this.listView.SelectedItems.Count > 0) //如果listview中的item均不为选中状态，那么作者和年份显示复选框灰化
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
            else if (journal.General.RefSystem == RefStyle.ReferenceSystem.SerialNumberSystem)
            {
                this.cboxAuthor.Enabled = false;
                this.cboxYear.Enabled = false;
            }

            // Keeps the page text box from staying editable once its checkbox is disabled.
            if (!this.cboxPage.Enabled)
            {
                this.txtPage.Enabled = false;
            }

            #endregion


        }

        private void frm_EditBibilography_Load(object sender, EventArgs e)
        {
            try
            {
                // SelectedIndices[0] throws when nothing is selected; the catch then selects row 0
                // and disables MoveUp, since row 0 cannot move up.
                int i = this.listView.SelectedIndices[0];
            }
            catch
            {
                if(this.listView.Items.Count > 0)
                {
                    this.listView.Items[0].Selected = true;
                    btnMoveUp.Enabled = false;
                }                
            }
            index = this.listView.SelectedIndices[0];
            isFirst = false;
            try
            {

                // The checkboxes start from the first ShowModel, and the revert fallbacks are
                // recorded from what is shown. A missing model is logged.
                this.cboxAuthor.Checked = this._newFieldData.ShowModels[0].IsShowAuthor;
                this.cboxYear.Checked = this._newFieldData.ShowModels[0].IsShowYear;
                this.cboxPage.Checked = this._newFieldData.ShowModels[0].IsShowPageScope;
                if (this.cboxPage.Checked)
                {
                    this.txtPage.Enabled = true;
                }
                else
                {
                    this.txtPage.Enabled = false;
                }
                yearcheck = this.cboxYear.Checked;
                authorcheck = this.cboxAuthor.Checked;
            }
            catch (Exception ex)
            {
                EvleVo.KMS.Clients.EventLogProcess.Write(ex);
            }
        }

        private void cboxPage_CheckedChanged(object sender, EventArgs e)
        {
            // Checking the page box moves focus to the text box. If it still holds the
            // placeholder, the five characters inside its parentheses are selected so typing
            // replaces them; otherwise all text is selected.
            if (this.cboxPage.Checked)
            {
                this.txtPage.Enabled = true;
                this.txtPage.Focus();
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
                this.txtPage.Enabled = false;
            }
        }

        private void cboxYear_CheckedChanged(object sender, EventArgs e)
        {
            // At least one of author and year must stay shown. Unchecking year while author is off
            // restores yearcheck and shows a message; setting Checked raises this handler again,
            // which then records the restored state.
            if ((!this.cboxYear.Checked) && (!this.cboxAuthor.Checked))
            {
                this.cboxYear.Checked = yearcheck;
                MessageBox.Show("作者和年度至少要有一个显示。", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {
                yearcheck = this.cboxYear.Checked;
            }
        }

        private void cboxAuthor_CheckedChanged(object sender, EventArgs e)
        {
            // Same rule as cboxYear_CheckedChanged, seen from the author box: the uncheck is
            // undone by restoring authorcheck.
            if ((!this.cboxAuthor.Checked) && (!this.cboxYear.Checked))
            {
                this.cboxAuthor.Checked = authorcheck;
                MessageBox.Show("作者和年度至少要有一个显示。", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {
                authorcheck = this.cboxAuthor.Checked;
            }
        }

        private void txtPage_TextChanged(object sender, EventArgs e)
        {
        }

    }
}
