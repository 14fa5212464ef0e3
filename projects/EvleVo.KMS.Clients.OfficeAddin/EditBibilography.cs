/*
 * Lets the user review and change the works cited by one Word citation field. GetDataFromNFField
 * reads the field at the cursor into _newFieldData, drops repeated works and fills the list. The
 * user then reorders, deletes, edits in the client or refreshes works, and sets author, year and
 * page display for each work. On each selection change, PageSet and CheckBoxSet save the checkbox
 * state into the previous row's show model and load the new row's. OK writes the field back,
 * updates the other fields that cite the selected work, or removes the field once it has no works,
 * and then reformats the document. The form is only ever hidden and is reused, so OK resets
 * isFirst, index and _Int_PreItemIndex for the next load.
 */
namespace EvleVo.KMS.Clients.OfficeAddin
{
    using EvleVo.KMS.Clients;
    using EvleVo.KMS.Clients.Model;
    using EvleVo.KMS.Clients.Resources;
    using Ixririo.EvleVo.Model;
    using Ixririo.EvleVo.Model.RefStyle;
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Text;
    using System.Windows.Forms;
    using Microsoft.Office.Interop.Word;
    using Bibliography = EvleVo.KMS.Clients.Model.Bibliography;
    using Field = Microsoft.Office.Interop.Word.Field;
    using Journal = Ixririo.EvleVo.Model.RefStyle.Journal;

    public partial class EditBibilography : Form
    {
        /// <summary>
        /// Row whose show model CheckBoxSet last loaded into the checkboxes. When the selection
        /// moves, the checkbox state is saved to this row's work before the new row's settings are
        /// loaded; -1 means there is nothing to save.
        /// </summary>
        private int _Int_PreItemIndex = -1;
        /// <summary>
        /// Works shown in the list, in row order with repeated ids removed. After each rebind, row
        /// i's Tag is element i of this list.
        /// </summary>
        private List<Bibliography> _bibliographies;
        /// <summary>
        /// The citation field being edited. GetDataFromNFField replaces it with the field read at
        /// the cursor. Its ShowModels hold display settings keyed by work id, and OK writes it back
        /// to the document.
        /// </summary>
        private FieldData _newFieldData = new FieldData();
        /// <summary>
        /// Last accepted state of the author checkbox. It is restored when unchecking would leave
        /// both author and year off.
        /// </summary>
        private bool authorcheck = false;
        /// <summary>
        /// Last accepted state of the year checkbox, used the same way as authorcheck.
        /// </summary>
        private bool yearcheck = false;
        private string pageTest = string.Empty;
        /// <summary>
        /// Row whose work PageSet writes the checkbox state into. SelectedIndexChanged updates it
        /// only after calling PageSet, so PageSet saves to the row that was selected before the
        /// change.
        /// </summary>
        private int index = -1;
        /// <summary>
        /// While true, selection changes only track index and do not save or load checkbox state.
        /// Load sets it to false and OK sets it back to true.
        /// </summary>
        private bool isFirst = true;

        public EditBibilography()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Swaps the selected work with the one above by removing it, inserting it one place higher
        /// and rebuilding the list. Both indices are set to the new position before the row is
        /// reselected. The selection event then sees the moved work as both the previous and the
        /// current row, so its checkbox state stays with it. Example: selecting row 2 moves its
        /// work to row 1 and leaves row 1 selected.
        /// </summary>
        private void btn_MoveUp_Click(object sender, EventArgs e)
        {
            if (this.listView.SelectedItems.Count != 0)
            {
                if (this.listView.IsHandleCreated)
                {
                    int selectedIndex = this.listView.SelectedIndices[0];
                    // Row 0 has nothing above it, so the click changes nothing.
                    if (selectedIndex != 0)
                    {
                        Bibliography item = this._bibliographies[selectedIndex].Clone() as Bibliography;
                        this._bibliographies.RemoveAt(selectedIndex);
                        this._bibliographies.Insert(selectedIndex - 1, item);
                        this._Int_PreItemIndex = selectedIndex - 1;
                        this.index = selectedIndex - 1;
                        this.BindDataToEditingBibliographyList(this._bibliographies);
                        this.listView.Items[selectedIndex - 1].Selected = true;
                    }
                }
            }
            else
            {
                Msg.ShowMsg("请选择题录！");
            }
        }

        /// <summary>
        /// Mirrors btn_MoveUp_Click, moving the work one place lower.
        /// </summary>
        private void btn_MoveDown_Click(object sender, EventArgs e)
        {
            if (this.listView.SelectedItems.Count != 0)
            {
                if (this.listView.IsHandleCreated)
                {
                    int selectedIndex = this.listView.SelectedIndices[0];
                    // The last row has nothing below it, so the click changes nothing.
                    if (selectedIndex != this._bibliographies.Count - 1)
                    {
                        Bibliography item = this._bibliographies[selectedIndex].Clone() as Bibliography;
                        this._bibliographies.RemoveAt(selectedIndex);
                        this._bibliographies.Insert(selectedIndex + 1, item);
                        this._Int_PreItemIndex = selectedIndex + 1;
                        this.index = selectedIndex + 1;
                        this.BindDataToEditingBibliographyList(this._bibliographies);
                        this.listView.Items[selectedIndex + 1].Selected = true;
                    }
                }
            }
            else
            {
                Msg.ShowMsg("请选择题录！");
            }
        }

        private void btn_del_Click(object sender, EventArgs e)
        {
            if (this.listView.SelectedItems.Count != 0)
            {
                int index = this.listView.SelectedIndices[0];
                // PageSet writes nothing until a row is selected again, so the deleted row's
                // checkbox state goes into no other row.
                this.index = -1;
                // The work's show models go with it: a citation cut down to one work shows its
                // page only from a single show model.
                this._newFieldData.ShowModels.RemoveAll(delegate (ShowModel showModel) {
                    return this._bibliographies[index].BibliographyId.Equals(showModel.BibId);
                });
                // This must follow RemoveAll, because that predicate reads the work at index,
                // which this line removes.
                this._bibliographies.RemoveAt(index);
                this.listView.Items.RemoveAt(index);
                this._newFieldData.Bibliographys = this._bibliographies;
                // -1 makes CheckBoxSet load the newly selected row's settings without saving the
                // deleted row's checkbox state into any other row.
                this._Int_PreItemIndex = -1;
                // Selects the row that moved into the deleted row's place, or the new last row.
                // Example: with three rows, deleting row 2 leaves two rows; 1 >= 2 fails, so row 1
                // is selected. Nothing is selected once the list is empty.
                if ((this.listView.Items.Count - 1) >= index)
                {
                    this.listView.Items[index].Selected = true;
                }
                else if (this.listView.Items.Count > 0)
                {
                    this.listView.Items[index - 1].Selected = true;
                }
            }
            else
            {
                Msg.ShowMsg("请选择题录！");
            }
        }

        /// <summary>
        /// Opens the selected work for editing in the client and puts the version it returns into
        /// that row.
        /// </summary>
        private void btn_edit_Click(object sender, EventArgs e)
        {
            if (this.listView.SelectedItems.Count != 0)
            {
                IntPtr mainWindowHandle;
                int selectedIndices = this.listView.SelectedIndices[0];
                Bibliography tag = this.listView.SelectedItems[0].Tag as Bibliography;
                // The client's main window is restored if it is minimized and then brought to the
                // front, so the user can see the editor.
                if (Win32APIs.IsIconic(mainWindowHandle = ButtonEventController.Connection.GetMainWindowHandle()) != IntPtr.Zero)
                {
                    Win32APIs.ShowWindow(mainWindowHandle, Win32APIs.WindowState.SW_SHOWNOACTIVATE);
                }
                Win32APIs.SetForegroundWindow(mainWindowHandle);
                // A null result means the client does not hold this work. The list and the field
                // data are then left unchanged.
                Bibliography bibliography = ButtonEventController.Connection.EditBibliographyByBibliographyId(tag.BibliographyId);
                if (bibliography == null)
                {
                    MessageBox.Show("该题录在当前客户端中不存在,请先导出或重新选择。", "EvleVo", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
                else
                {
                    this._bibliographies.RemoveAt(selectedIndices);
                    this._bibliographies.Insert(selectedIndices, bibliography);
                    this.BindDataToEditingBibliographyList(this._bibliographies);
                    // Rebinding clears the selection, so the edited row is selected again: OK
                    // passes the selected row's work on to the other citations of it.
                    this.listView.Items[selectedIndices].Selected = true;
                    this._newFieldData.Bibliographys = this._bibliographies;
                    // Each listed id is removed from the shared bibliography cache before the
                    // whole list is added. The edited work therefore replaces its cached entry
                    // instead of sitting beside it.
                    for (int i = 0; i < this._bibliographies.Count; i++)
                    {
                        Globals.BibTableAccessor.Remove(Globals.MemoryDataKey, this._bibliographies[i].BibliographyId);
                    }
                    Globals.BibTableAccessor._dictBibs[Globals.MemoryDataKey].AddRange(this._bibliographies);
                }
            }
            else
            {
                Msg.ShowMsg("请选择题录！");
            }
        }

        /// <summary>
        /// Works like btn_edit_Click, except that the stored version of the work is fetched without
        /// opening an editor. A null result leaves the row as it was.
        /// </summary>
        private void btn_Renew_Click(object sender, EventArgs e)
        {
            if (this.listView.SelectedItems.Count != 0)
            {
                int selectedIndices = this.listView.SelectedIndices[0];
                Bibliography bibliography = this._bibliographies[selectedIndices];
                Bibliography bibliography2 = ButtonEventController.Connection.GetBibliography(bibliography.BibliographyId);
                if (bibliography2 != null)
                {
                    this._bibliographies.RemoveAt(selectedIndices);
                    this._bibliographies.Insert(selectedIndices, bibliography2);
                    this.BindDataToEditingBibliographyList(this._bibliographies);
                    this.listView.Items[selectedIndices].Selected = true;
                    this._newFieldData.Bibliographys = this._bibliographies;
                    for (int i = 0; i < this._bibliographies.Count; i++)
                    {
                        Globals.BibTableAccessor.Remove(Globals.MemoryDataKey, this._bibliographies[i].BibliographyId);
                    }
                    Globals.BibTableAccessor._dictBibs[Globals.MemoryDataKey].AddRange(this._bibliographies);
                }
            }
            else
            {
                Msg.ShowMsg("请选择题录！");
            }
        }

        /// <summary>
        /// Saves the dialog's state into the document and hides the form, whether or not the save
        /// succeeds.
        /// </summary>
        private void btn_ok_Click(object sender, EventArgs e)
        {
            try
            {
                // Changing the selection raises SelectedIndexChanged, whose PageSet call stores
                // the checkbox state of the row held in index before anything is written.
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
                        // row 0. Row 0 is let go again, so the chosen row's work is the one
                        // UpdateOtherFieldData passes on to the other fields.
                        if (this.listView.SelectedItems.Count > 1)
                        {
                            this.listView.Items[0].Selected = false;
                        }
                    }
                }
                FieldProcessor processor = new FieldProcessor();
                // This runs before the count check, so Bibliographys reflects the rows deleted in
                // the dialog.
                this.PageSet();
                // All works were deleted, so the citation field itself is removed.
                if (this._newFieldData.Bibliographys.Count == 0)
                {
                    Field field = null;
                    processor.GetFieldByCode(this._newFieldData.FieldCode, ref field);
                    // When the processor cannot delete the field by its code, the Word field found
                    // for that code is deleted directly.
                    if (!processor.Delete(this._newFieldData.FieldCode) && field != null)
                    {
                        field.Delete();
                    }
                    List<Field> list = Globals.Fields[Globals.MemoryDataKey];
                    // If the only fields left are the three bookkeeping codes, the Bib and
                    // Proofread fields are removed too; PublicStore is kept.
                    if (list.Count <= 3)
                    {
                        bool onlyBookkeepingFields = true;
                        foreach (Field field2 in list)
                        {
                            if ((!field2.Code.Text.Equals("ADDIN EvleVo.PublicStore") && !field2.Code.Text.Equals("ADDIN EvleVo.Bib")) && !field2.Code.Text.Equals("ADDIN EvleVo.Proofread"))
                            {
                                onlyBookkeepingFields = false;
                            }
                        }
                        if (onlyBookkeepingFields)
                        {
                            processor.GetFieldByCode("ADDIN EvleVo.Bib", ref field);
                            if (field != null)
                            {
                                if (!processor.Delete(field.Code.Text))
                                {
                                    field.Delete();
                                }
                            }
                            processor.GetFieldByCode("ADDIN EvleVo.Proofread", ref field);
                            if (field != null)
                            {
                                if (!processor.Delete(field.Code.Text))
                                {
                                    field.Delete();
                                }
                            }
                            // Close raises FormClosing, which cancels the close and hides the
                            // form. The return skips UpdateEditor and the resets below, but the
                            // finally block still runs.
                            base.Close();
                            return;
                        }
                    }
                }
                else
                {
                    // The current field is written first. UpdateOtherFieldData then skips that
                    // field's code and updates only the other citations of the selected work.
                    this.UpdateCurrentFieldData(processor);
                    this.UpdateOtherFieldData(processor, this._newFieldData.FieldCode);
                }
                // Rereads every citation field and reformats, so numbering and the reference list
                // follow the changes.
                UpdateEditor();
                // Clears the selection tracking so the next GetDataFromNFField starts fresh and
                // calls Load again.
                this.isFirst = true;
                this.index = -1;
                this._Int_PreItemIndex = -1;
            }
            catch (Exception exception)
            {
                // A failure is only logged. Changes written to the document before it are kept,
                // and the form is still hidden.
                EventLogProcess.Write(exception);
            }
            finally
            {
                base.Hide();
            }
        }

        /// <summary>
        /// Rereads all fields under the current journal style, sorts the memory data for this
        /// document and reformats citations by the style's reference system. The style's
        /// missing-warning flag is passed on.
        /// </summary>
        private static void UpdateEditor()
        {
            Journal journal = WordTools.GetJournal();
            AbstractBibliographyManage manage = BibliographyFactory.CreateBibliographyManageInstance(new bool?(journal.General.IsFootNote));
            manage.JournalStyle = journal;
            manage.ReadAllField(false);
            Globals.MemoryDataProcessor.Sort(Globals.MemoryDataKey);
            // The next line reads Globals.Style, so WordStyle.GetInstance is called first whenever
            // that value is null.
            if (Globals.Style == null)
            {
                WordStyle.GetInstance();
            }
            StyleInfo usingStyle = Globals.Style.UsingStyle;
            manage.fieldTreatWith(journal.General.RefSystem, Globals.MemoryDataKey, Globals.BibTableAccessor, Globals.MemoryDataProcessor, false, usingStyle.IsUseMissingWarn);
        }

        private static void Formatfull()
        {
            Journal journal = WordTools.GetJournal();
            AbstractBibliographyManage manage = BibliographyFactory.CreateBibliographyManageInstance(new bool?(journal.General.IsFootNote));
            WordStyle style = new WordStyle();
            StyleInfo usingStyle = style.UsingStyle;
            manage.FormatFullDocument(usingStyle.IsUseSynClient, usingStyle.IsUseMissingWarn);
        }

        private void UpdateCurrentFieldData(FieldProcessor fProcessor)
        {
            // Writes the edited field data back to the field that has the same code.
            fProcessor.UpdateForData(this._newFieldData.FieldCode, this._newFieldData);
        }

        /// <summary>
        /// Every other citation field that cites the selected work gets the edited entry in place
        /// of its old one. doneFieldCodes makes sure each field code is rewritten once even if it has
        /// several memory entries. Requires a selected row.
        /// </summary>
        private void UpdateOtherFieldData(FieldProcessor fProcessor, string fieldCode)
        {
            List<MemoryData> list = Globals.DictMemoryData[Globals.MemoryDataKey];
            Bibliography editingClientBibliography = this.listView.SelectedItems[0].Tag as Bibliography;
            List<MemoryData> citingEntries = list.FindAll(delegate (MemoryData m) {
                return m.BibliographyID == editingClientBibliography.BibliographyId;
            });
            List<string> doneFieldCodes = new List<string>();
            FieldData data = null;
            foreach (MemoryData entry in citingEntries)
            {
                // The field being edited is skipped here, because UpdateCurrentFieldData has
                // already written it.
                if ((entry.FieldCode != fieldCode) && !doneFieldCodes.Contains(entry.FieldCode))
                {
                    doneFieldCodes.Add(entry.FieldCode);
                    fProcessor.GetFieldDataByCode(entry.FieldCode, ref data);
                    if (data != null)
                    {
                        List<Bibliography> bibliographys = data.Bibliographys;
                        Predicate<Bibliography> match = delegate (Bibliography b) {
                            return b.BibliographyId == entry.BibliographyID;
                        };
                        // The old entry is removed and the edited work is appended, so it moves to
                        // the end of that field's list. Example: [A, B, C] with B edited becomes
                        // [A, C, B']. If no entry matches, nothing is removed and the work is
                        // still appended.
                        Bibliography item = bibliographys.Find(match);
                        data.Bibliographys.Remove(item);
                        data.Bibliographys.Add(editingClientBibliography);
                        fProcessor.UpdateForData(data.FieldCode, data);
                    }
                }
            }
        }

        /// <summary>
        /// Copies the checkbox and page settings into _newFieldData and sets whether the page box
        /// can be typed in.
        /// </summary>
        private void PageSet()
        {
            this._newFieldData.Bibliographys = this._bibliographies;
            // With a single work, ShowModels[0] is its model. The placeholder text is never stored
            // as a page.
            if (this._newFieldData.Bibliographys.Count == 1)
            {
                if (!this.txtPage.Text.Equals("(请输入页码)"))
                {
                    this._newFieldData.ShowModels[0].PageText = this.txtPage.Text;
                }
                this._newFieldData.ShowModels[0].IsShowAuthor = this.cboxAuthor.Checked;
                this._newFieldData.ShowModels[0].IsShowYear = this.cboxYear.Checked;
                this._newFieldData.ShowModels[0].IsShowPageScope = this.cboxPage.Checked;
            }
            // With index still -1 (no row yet selected), the list indexer throws. The exception is
            // logged and the other steps continue. As in CheckBoxSet, the show model is found by
            // the row's work: rows move, and a work cited twice is shown once.
            try
            {
                Bibliography bib_Item = this._bibliographies[this.index];
                ShowModel model = this._newFieldData.ShowModels.Find(delegate (ShowModel showModel) {
                    return bib_Item.BibliographyId.Equals(showModel.BibId);
                });
                model.IsShowAuthor = this.cboxAuthor.Checked;
                model.IsShowYear = this.cboxYear.Checked;
                model.IsShowPageScope = this.cboxPage.Checked;
            }
            catch (Exception exception)
            {
                EventLogProcess.Write(exception);
            }
            // The page box can be typed in only while the page checkbox is both checked and
            // enabled.
            if (this.cboxPage.Checked && this.cboxPage.Enabled)
            {
                this.txtPage.Enabled = true;
            }
            else
            {
                this.txtPage.Enabled = false;
            }
        }

        private void btn_cancel_Click(object sender, EventArgs e)
        {
            // Hides the form without writing anything to the document. The next GetDataFromNFField
            // reloads the field data from the document.
            base.Hide();
        }

        private void listView_EditBibliographys_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The row buttons act on one row, so they are disabled when no row or several rows are
            // selected.
            if ((this.listView.SelectedItems.Count == 0) || (this.listView.SelectedItems.Count > 1))
            {
                this.btnEdit.Enabled = false;
                this.btnDelete.Enabled = false;
                this.btnRenew.Enabled = false;
                this.btnMoveDown.Enabled = false;
                this.btnMoveUp.Enabled = false;
            }
            else
            {
                this.btnEdit.Enabled = true;
                this.btnDelete.Enabled = true;
                this.btnRenew.Enabled = true;
                // The move buttons are only enabled here. With a single row, both stay disabled
                // from the branch above.
                if (this.listView.SelectedIndices[0] != (this.listView.Items.Count - 1))
                {
                    this.btnMoveDown.Enabled = true;
                }
                if (this.listView.SelectedIndices[0] != 0)
                {
                    this.btnMoveUp.Enabled = true;
                }
            }
            Journal j = Globals.Journals[Globals.MemoryDataKey];
            // This is rerun on every change, because checkbox enablement depends on whether a row
            // is selected.
            this.setCheckBoxes(j);
            // PageSet runs while index still holds the previously selected row, and index is
            // updated only afterwards.
            if (!this.isFirst)
            {
                this.PageSet();
                this.CheckBoxSet();
            }
            try
            {
                // When the selection becomes empty, index keeps the last selected row, so the next
                // PageSet still saves to it.
                if (this.listView.SelectedIndices.Count > 0)
                {
                    this.index = this.listView.SelectedIndices[0];
                }
            }
            catch (Exception exception)
            {
                EventLogProcess.Write(exception);
            }
        }

        /// <summary>
        /// Moves the checkboxes from one row's show model to another's. It saves the state into the
        /// row at _Int_PreItemIndex, then loads the selected row's model and its accepted author
        /// and year states.
        /// </summary>
        private void CheckBoxSet()
        {
            if (this.listView.IsHandleCreated && (this.listView.SelectedIndices.Count != 0))
            {
                int selectedIndex = this.listView.SelectedIndices[0];
                if (selectedIndex < this._bibliographies.Count)
                {
                    ShowModel model;
                    Bibliography bib_Item = this._bibliographies[selectedIndex];
                    // With no previous row, as after a delete, the selected row's settings are
                    // only loaded.
                    if (this._Int_PreItemIndex == -1)
                    {
                        ShowModel model2 = this._newFieldData.ShowModels.Find(delegate (ShowModel showModel2) {
                            return bib_Item.BibliographyId.Equals(showModel2.BibId);
                        });
                        this.cboxAuthor.Checked = model2.IsShowAuthor;
                        this.cboxYear.Checked = model2.IsShowYear;
                        this.cboxPage.Checked = model2.IsShowPageScope;
                        this.authorcheck = model2.IsShowAuthor;
                        this.yearcheck = model2.IsShowYear;
                    }
                    else if (this._Int_PreItemIndex != this.listView.SelectedIndices[0])
                    {
                        try
                        {
                            bib_Item = this._bibliographies[this._Int_PreItemIndex];
                            ShowModel model3 = this._newFieldData.ShowModels.Find(delegate (ShowModel showModel2) {
                                return bib_Item.BibliographyId.Equals(showModel2.BibId);
                            });
                            model3.IsShowAuthor = this.cboxAuthor.Checked;
                            model3.IsShowYear = this.cboxYear.Checked;
                            model3.IsShowPageScope = this.cboxPage.Checked;
                            this._Int_PreItemIndex = this.listView.SelectedIndices[0];
                            bib_Item = this._bibliographies[this._Int_PreItemIndex];
                            model = this._newFieldData.ShowModels.Find(delegate (ShowModel showModel2) {
                                return bib_Item.BibliographyId.Equals(showModel2.BibId);
                            });
                            this.cboxAuthor.Checked = model.IsShowAuthor;
                            this.cboxYear.Checked = model.IsShowYear;
                            this.cboxPage.Checked = model.IsShowPageScope;
                            this.authorcheck = model.IsShowAuthor;
                            this.yearcheck = model.IsShowYear;
                        }
                        catch (Exception exception)
                        {
                            EventLogProcess.Write(exception);
                        }
                    }
                }
                // The selected row is recorded as the previous row for the next change, including
                // when no branch above ran.
                this._Int_PreItemIndex = this.listView.SelectedIndices[0];
            }
        }

        /// <summary>
        /// Closing is turned into hiding, so the same instance and its fields are reused for the
        /// next citation. This also applies to the base.Close call in btn_ok_Click.
        /// </summary>
        private void frm_EditBibilography_FormClosing(object sender, FormClosingEventArgs e)
        {
            e.Cancel = true;
            base.Hide();
        }

        /// <summary>
        /// Rebuilds every row from the list. Each row's Tag holds its work, which btn_edit_Click
        /// and UpdateOtherFieldData read.
        /// </summary>
        private void BindDataToEditingBibliographyList(List<Bibliography> bibliographies)
        {
            this.listView.Items.Clear();
            for (int i = 0; i < bibliographies.Count; i++)
            {
                StringBuilder builder = new StringBuilder();
                if (bibliographies[i].Authors != null)
                {
                    // Non-empty author names are joined with commas. Example: names "A", "" and
                    // "B" give "A,B"; the empty name is skipped and the last name gets no comma.
                    for (int j = 0; j < bibliographies[i].Authors.Length; j++)
                    {
                        if (!string.IsNullOrEmpty(bibliographies[i].Authors[j].FullName))
                        {
                            builder.Append(bibliographies[i].Authors[j].FullName);
                            if (j < (bibliographies[i].Authors.Length - 1))
                            {
                                builder.Append(",");
                            }
                        }
                    }
                }
                // The work's type name is used as the ImageKey for bibImageList. The first column
                // shows only this icon, and year, authors and title follow in the designer's
                // column order.
                ListViewItem row = new ListViewItem {
                    ImageKey = bibliographies[i].Type.ToString()
                };
                string text = bibliographies[i].Year.ToString();
                row.SubItems.Add(new ListViewItem.ListViewSubItem(row, text));
                row.SubItems.Add(new ListViewItem.ListViewSubItem(row, builder.ToString()));
                row.SubItems.Add(new ListViewItem.ListViewSubItem(row, bibliographies[i].Title));
                row.Tag = bibliographies[i];
                this.listView.Items.Add(row);
            }
            if (this.listView.Items.Count > 0)
            {
                // Newly added rows start unselected, so in practice only a single-row list has its
                // row selected here.
                if ((this.listView.SelectedItems.Count == 1) || (this.listView.Items.Count == 1))
                {
                    this.listView.Items[0].Selected = true;
                }
            }
        }

        /// <summary>
        /// Loads the citation field around the Word selection into the dialog. It must run before
        /// the form is shown. Returns false, after a message or a trace, when the cursor is not in
        /// a citation field or loading fails.
        /// </summary>
        public bool GetDataFromNFField()
        {
            FieldProcessor processor;
            string fieldCode = string.Empty;
            try
            {
                this._bibliographies = null;
                // When the selection lies in a citation field, its code is passed back through
                // fieldCode and that field's data replaces _newFieldData.
                if (FieldProcess.JudgeCursorIsInNFDomain(Globals.WordApplication.Selection.Start, Globals.WordApplication.Selection.End, ref fieldCode))
                {
                    processor = new FieldProcessor();
                    processor.GetFieldDataByCode(fieldCode, ref this._newFieldData);
                    this._bibliographies = this._newFieldData.Bibliographys;
                }
                // Still null means no citation field was found at the cursor.
                if (this._bibliographies == null)
                {
                    base.Hide();
                    MessageBox.Show(Globals.ActiveWindow, "请将光标放置在文中引文的两侧或文后文献列表中!", "EvleVo", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return false;
                }
                // Page text and the page checkbox apply only to a single-work citation. An empty
                // page is shown as the placeholder, which PageSet will not store.
                if (this._bibliographies.Count == 1)
                {
                    this.txtPage.Text = this._newFieldData.ShowModels[0].PageText;
                    if (string.IsNullOrEmpty(this._newFieldData.ShowModels[0].PageText))
                    {
                        this.txtPage.Text = "(请输入页码)";
                    }
                    this.pageTest = this.txtPage.Text;
                    this.cboxPage.Checked = this._newFieldData.ShowModels[0].IsShowPageScope;
                }
                // Duplicate ids are shown once, keeping the first occurrence; _bibliographies
                // holds the same rows, so row indices match.
                List<Bibliography> bibliographies = new List<Bibliography>();
                foreach (Bibliography bibliography in this._bibliographies)
                {
                    if (bibliographies.Count == 0)
                    {
                        bibliographies.Add(bibliography);
                    }
                    else
                    {
                        bool isNew = true;
                        foreach (Bibliography bibliography2 in bibliographies)
                        {
                            if (bibliography2.BibliographyId.Equals(bibliography.BibliographyId))
                            {
                                isNew = false;
                            }
                        }
                        if (isNew)
                        {
                            bibliographies.Add(bibliography);
                        }
                    }
                }
                // On OK, PageSet copies this list into _newFieldData, so the field is saved
                // without the repeated works.
                this._bibliographies = bibliographies;
                this.BindDataToEditingBibliographyList(bibliographies);
                Journal journal = Globals.Journals[Globals.MemoryDataKey];
                this.setCheckBoxes(journal);
                // A hidden form shown again does not raise Load, so its setup runs here.
                if (this.isFirst && base.IsHandleCreated && (this.listView.Items.Count > 0))
                {
                    this.frm_EditBibilography_Load(this, EventArgs.Empty);
                }
            }
            catch (Exception exception)
            {
                // The error is traced, and the caller gets false as if no field had been found.
                Trace.TraceError("Msg: {0} \n StackMsg: {1} \n Source:{2} \n TargetSite: {3}", new object[] { exception.Message, exception.StackTrace, exception.Source, exception.TargetSite });
                return false;
            }
            return true;
        }

        private static string RefFieldProcess(Document doc, Field field, int start, ref int end)
        {
            string str = string.Empty;
            try
            {
                List<KeyValuePair<string, KeyValuePair<int, int>>> list = new List<KeyValuePair<string, KeyValuePair<int, int>>>();
                Range range = null;
                object resultStart = field.Result.Start;
                object resultEnd = field.Result.End;
                range = doc.Range(ref resultStart, ref resultEnd);
                int paragraphIndex = 0;
                foreach (Paragraph paragraph in range.Paragraphs)
                {
                    KeyValuePair<int, int> pair = new KeyValuePair<int, int>(paragraph.Range.Start, paragraph.Range.End);
                    KeyValuePair<string, KeyValuePair<int, int>> item = new KeyValuePair<string, KeyValuePair<int, int>>(paragraphIndex.ToString(), pair);
                    list.Add(item);
                    paragraphIndex++;
                }
                int paragraphStart = 0;
                int paragraphEnd = 0;
                if (start == end)
                {
                    end++;
                }
                foreach (KeyValuePair<string, KeyValuePair<int, int>> entry in list)
                {
                    KeyValuePair<int, int> bounds = entry.Value;
                    paragraphStart = bounds.Key;
                    paragraphEnd = entry.Value.Value;
                    if ((start >= paragraphStart) && (end <= paragraphEnd))
                    {
                        str = entry.Key;
                        break;
                    }
                }
            }
            catch
            {
            }
            return str;
        }

        /// <summary>
        /// Enables the display checkboxes that fit the citation and the journal's reference system.
        /// Every option except page needs a selected row.
        /// </summary>
        private void setCheckBoxes(Journal journal)
        {
            // A page can be set only for a single work that has no page scope of its own.
            if (this._bibliographies.Count == 1)
            {
                if (string.IsNullOrEmpty(this._bibliographies[0].PageScope))
                {
                    this.cboxPage.Enabled = this.listView.SelectedItems.Count > 0;
                    this.txtPage.Enabled = this.listView.SelectedItems.Count > 0;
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
            // Author and year choices apply only to author-year citations. Numbered citations
            // disable them, and any other system leaves their state unchanged.
            if (journal.General.RefSystem == ReferenceSystem.AuthorYear)
            {
                this.cboxAuthor.Enabled = this.listView.SelectedItems.Count > 0;
                this.cboxYear.Enabled = this.listView.SelectedItems.Count > 0;
            }
            else if (journal.General.RefSystem == ReferenceSystem.CodeOrder)
            {
                this.cboxAuthor.Enabled = false;
                this.cboxYear.Enabled = false;
            }
            // The page box is never left usable while the page checkbox is disabled.
            if (!this.cboxPage.Enabled)
            {
                this.txtPage.Enabled = false;
            }
        }

        /// <summary>
        /// One-time setup for a newly loaded citation: it selects a row, starts index tracking and
        /// loads the checkboxes from the first show model.
        /// </summary>
        private void frm_EditBibilography_Load(object sender, EventArgs e)
        {
            try
            {
                // Reading the first selected index throws when nothing is selected. In that case
                // row 0 is selected, and move-up is disabled because row 0 cannot move up.
                this.listView.SelectedIndices[0].ToString();
            }
            catch
            {
                if (this.listView.Items.Count > 0)
                {
                    this.listView.Items[0].Selected = true;
                    this.btnMoveUp.Enabled = false;
                }
            }
            // Row 0 is selected while isFirst is still true, so the selection event saves nothing.
            // index is set here instead.
            this.index = this.listView.SelectedIndices[0];
            // From now on, selection changes save and load the per-row checkbox state.
            this.isFirst = false;
            try
            {
                ShowModel sm = this._newFieldData.ShowModels[0];
                this.cboxAuthor.Checked = sm.IsShowAuthor;
                this.cboxYear.Checked = sm.IsShowYear;
                this.cboxPage.Checked = sm.IsShowPageScope;
                if (this.cboxPage.Checked)
                {
                    this.txtPage.Enabled = true;
                }
                else
                {
                    this.txtPage.Enabled = false;
                }
                // Records the loaded states as the accepted ones that the two checkbox handlers
                // fall back to.
                this.yearcheck = this.cboxYear.Checked;
                this.authorcheck = this.cboxAuthor.Checked;
            }
            catch (Exception exception)
            {
                EventLogProcess.Write(exception);
            }
        }

        /// <summary>
        /// Checking the page option moves the focus to the page box and selects its text, ready to
        /// be typed over.
        /// </summary>
        private void cboxPage_CheckedChanged(object sender, EventArgs e)
        {
            if (this.cboxPage.Checked)
            {
                this.txtPage.Enabled = true;
                this.txtPage.Focus();
                if (this.txtPage.Text.Equals("(请输入页码)"))
                {
                    // The placeholder is seven characters long, so this selects the five
                    // characters inside its parentheses.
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

        /// <summary>
        /// Keeps at least one of author and year shown by undoing an uncheck that would turn both
        /// off.
        /// </summary>
        private void cboxYear_CheckedChanged(object sender, EventArgs e)
        {
            if (!this.cboxYear.Checked && !this.cboxAuthor.Checked)
            {
                // Setting Checked back to true raises this handler again, which then takes the
                // else branch. Example: author off and year on; unchecking year restores it to on,
                // and yearcheck stays true.
                this.cboxYear.Checked = this.yearcheck;
                MessageBox.Show("作者和年度至少要有一个显示。", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            else
            {
                this.yearcheck = this.cboxYear.Checked;
            }
        }

        /// <summary>
        /// Same rule as cboxYear_CheckedChanged, applied to the author checkbox.
        /// </summary>
        private void cboxAuthor_CheckedChanged(object sender, EventArgs e)
        {
            if (!this.cboxAuthor.Checked && !this.cboxYear.Checked)
            {
                this.cboxAuthor.Checked = this.authorcheck;
                MessageBox.Show("作者和年度至少要有一个显示。", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            else
            {
                this.authorcheck = this.cboxAuthor.Checked;
            }
        }
    }
}
