/*
 * Tab pages that each show one part of a bibliography record, and every one is driven by
 * Show(bibliography) and reset by Clear. PageNote loads the record's notes from
 * BuinessSpace.BLLNote into a list. Selecting a note loads its rich text into the NoteControl
 * editor, and save, create, delete and rename write back through BLLNote and then call the
 * UpdateBib delegate so the owner can refresh the record. The other pages show the folders holding
 * the record, two BibliographyEditor views restricted to one layout group each, and an icon-only
 * full-text tab. Note content is stored as RTF text, converted with Encoding.Default in both
 * directions.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using EvleVo.KMS.Clients;
using EvleVo.KMS.Clients.Controls;
using EvleVo.KMS.Clients.Model;
using EvleVo.KMS.Clients.Resources;
using Ixririo.EvleVo.Model;
using static EvleVo.KMS.Clients.UI.BuinessSpace;
using System.IO;
using System.Drawing;

namespace EvleVo.KMS.Clients.UI.Controls
{
    /// <summary>
    /// Keeps the current record in the bibliography field, which Show sets before any note action
    /// can run. The handlers return early or disable items while it is null.
    /// </summary>
    public class PageNote : MyPage
    {
        /// <summary>
        /// Static, so each new PageNote reassigns it in Inlization, and every instance then refers
        /// to the newest list.
        /// </summary>
        public static ListView listNote;
        public NoteControl notecontrol;
        private SplitContainer notesplit;
        /// <summary>
        /// Static copy of UpdateBib, refreshed each time Show runs on any instance.
        /// </summary>
        public static RefurbishBib RefurbishBib;
        ContextMenuStrip ContextMenuNote = new ContextMenuStrip();
        ToolStripMenuItem 新建ToolStripMenuItem = new ToolStripMenuItem();
        ToolStripMenuItem 删除ToolStripMenuItem1 = new ToolStripMenuItem();
        ToolStripMenuItem 命名ToolStripMenuItem1 = new ToolStripMenuItem();
        /// <summary>
        /// Static delegate invoked with false when the context menu opens; an empty or null result
        /// disables all three menu items.
        /// </summary>
        public static GridItemDatas selectedBibliography;
        /// <summary>
        /// Null until Show or InsertNote supplies a record; NoteDataBind dereferences it, so
        /// callers check it first.
        /// </summary>
        private Bibliography bibliography;
        /// <summary>
        /// Position of the selected list item, recorded on selection and used by rename to reselect
        /// the item after the list is rebuilt.
        /// </summary>
        private int noteindex;
        /// <summary>
        /// Optional callback, checked for null before each call, that receives the record after a
        /// note is saved, created or deleted.
        /// </summary>
        public RefurbishBib UpdateBib;
        private Dictionary<int, Note> IndexToNote = new Dictionary<int, Note>();

        public PageNote()
        {
            Text = "笔记";
            Inlization();
        }

        /// <summary>
        /// Builds the page: a SplitContainer with the editor in Panel1 and the note list in Panel2,
        /// a context menu with create, delete and rename, and the list's selection and key
        /// handlers.
        /// </summary>
        public void Inlization()
        {
            listNote = new ListView();
            // The bibliography field is still null during construction; NoteDataBind later hands
            // the real record to notecontrol.bib.
            notecontrol = new NoteControl(bibliography);
            notesplit = new SplitContainer();
            // These buttons are wired to the same handlers as the matching menu items, so both
            // routes share the same guards.
            ToolStripItem saveItem = new ToolStripButton("保存");
            ToolStripItem creatItem = new ToolStripButton("新建");
            ToolStripItem deleteItem = new ToolStripButton("删除");

            notesplit = new SplitContainer();

            // Layout is suspended while the split container is filled and docked, then resumed in
            // reverse order so the page lays out once.
            this.notesplit.Panel1.SuspendLayout();
            this.notesplit.Panel2.SuspendLayout();
            this.notesplit.SuspendLayout();
            this.SuspendLayout();
            //
            // notesplit
            //
            this.notesplit.Dock = System.Windows.Forms.DockStyle.Fill;
            this.notesplit.Location = new System.Drawing.Point(0, 0);
            this.notesplit.Name = "splitContainer1";
            this.notesplit.Panel1.Controls.Add(notecontrol);
            this.notesplit.Panel2.Controls.Add(listNote);
            // Gives the editor pane in Panel1 an initial width of 220 pixels.
            this.notesplit.SplitterDistance = 220;
            this.notesplit.TabIndex = 0;
            this.Controls.Add(this.notesplit);

            this.notesplit.Panel1.ResumeLayout(false);
            this.notesplit.Panel2.ResumeLayout(false);
            this.notesplit.ResumeLayout(false);
            this.ResumeLayout(false);

            新建ToolStripMenuItem.Name = "新建ToolStripMenuItem";
            新建ToolStripMenuItem.Size = new System.Drawing.Size(94, 22);
            新建ToolStripMenuItem.Text = "新建";
            新建ToolStripMenuItem.Click += new System.EventHandler(this.createItem_Click);


            删除ToolStripMenuItem1.Name = "删除ToolStripMenuItem1";
            删除ToolStripMenuItem1.Size = new System.Drawing.Size(94, 22);
            删除ToolStripMenuItem1.Text = "删除";
            删除ToolStripMenuItem1.Click += new System.EventHandler(this.deleteItem_Click);

            命名ToolStripMenuItem1.Name = "命名ToolStripMenuItem1";
            命名ToolStripMenuItem1.Size = new System.Drawing.Size(94, 22);
            命名ToolStripMenuItem1.Text = "重命名";
            命名ToolStripMenuItem1.Click += new System.EventHandler(this.命名ToolStripMenuItem1_Click);


            ContextMenuNote.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
                新建ToolStripMenuItem,删除ToolStripMenuItem1, 命名ToolStripMenuItem1});
            ContextMenuNote.Name = "CMSNote";
            ContextMenuNote.Size = new System.Drawing.Size(95, 70);
            // Enabled states are recomputed each time the menu opens instead of being tracked as
            // the selection changes.
            ContextMenuNote.Opening += new System.ComponentModel.CancelEventHandler(this.ContextMenuNote_Opening);
           

            saveItem.DisplayStyle = ToolStripItemDisplayStyle.Text;
            creatItem.DisplayStyle = ToolStripItemDisplayStyle.Text;
            deleteItem.DisplayStyle = ToolStripItemDisplayStyle.Text;


            saveItem.Click += new EventHandler(saveItem_Click);
            creatItem.Click += new EventHandler(createItem_Click);
            deleteItem.Click += new EventHandler(deleteItem_Click);

            // Every selection change, including the change to no selection, reloads or clears the
            // editor.
            listNote.SelectedIndexChanged += new EventHandler(listNote_SelectedIndexChanged);
            listNote.ContextMenuStrip = ContextMenuNote;
            listNote.Dock = DockStyle.Fill;
            notecontrol.Dock = DockStyle.Fill;

            listNote.KeyDown += new KeyEventHandler(listNote_KeyDown);

            // Keeping the highlight visible while the editor has focus, and allowing one selection
            // only, lets every handler work on SelectedItems[0].
            listNote.HideSelection = false;
            listNote.MultiSelect = false;
            listNote.ShowItemToolTips = true;
            // List view shows only each item's Text, so the title subitem added in NoteDataBind is
            // not displayed.
            listNote.View = System.Windows.Forms.View.List;
        }

       

        /// <summary>
        /// Switches the editor toolbar, editor, note list and context menu on or off together.
        /// </summary>
        public void IsEnabled(bool isabled)
        {
            notecontrol.toolStripBar.Enabled = isabled;
            notecontrol.rtbDocument.Enabled = isabled;
            listNote.Enabled = isabled;
            ContextMenuNote.Enabled = isabled;
        }

        /// <summary>
        /// Routes the Delete key through the same handler as the menu item, so the confirmation box
        /// and null guards still apply.
        /// </summary>
        void listNote_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
            {
                deleteItem_Click(sender, e);//Delete
            }
        }



        /// <summary>
        /// Create needs a record plus a non-empty result from selectedBibliography; delete and
        /// rename also need a selected note. Example: with a record, two selected rows and no note
        /// selected, only create is enabled. When the record is set but selectedBibliography is
        /// null, the items keep the states they had last time.
        /// </summary>
        void ContextMenuNote_Opening(object sender, EventArgs e)
        {
            if (bibliography != null)
            {
                if (selectedBibliography != null)
                {
                    List<Bibliography> bibs = selectedBibliography(false);
                    if (bibs != null && bibs.Count > 0)
                    {
                        if (listNote.Items.Count == 0 || listNote.SelectedItems == null || listNote.SelectedItems.Count == 0)
                        {

                            新建ToolStripMenuItem.Enabled = true;
                            删除ToolStripMenuItem1.Enabled = false;
                            命名ToolStripMenuItem1.Enabled = false;
                        }
                        else
                        {
                            新建ToolStripMenuItem.Enabled = true;
                            删除ToolStripMenuItem1.Enabled = true;
                            命名ToolStripMenuItem1.Enabled = true;
                        }
                    }
                    else
                    {
                        新建ToolStripMenuItem.Enabled = false;
                        删除ToolStripMenuItem1.Enabled = false;
                        命名ToolStripMenuItem1.Enabled = false;
                    }
                }
            }
            else
            {
                新建ToolStripMenuItem.Enabled = false;
                删除ToolStripMenuItem1.Enabled = false;
                命名ToolStripMenuItem1.Enabled = false;
            }
        }

        /// <summary>
        /// A selected note is fetched again from BLLNote by NoteId rather than read from the item's
        /// Tag, so the editor shows the stored content.
        /// </summary>
        void listNote_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (listNote.SelectedItems != null && listNote.SelectedItems.Count > 0)
            {
                // Recorded before loading so that rename can restore this position after
                // NoteDataBind rebuilds the list.
                this.noteindex = listNote.SelectedIndices[0];
                this.notecontrol.tsbtnSave.Enabled = true;
                this.notecontrol.tsbtnCreat.Enabled = true;
                this.notecontrol.Enabled = true;
                ListViewItem item = listNote.SelectedItems[0];
                Note note = item.Tag as Note;
                if (note != null)
                {
                    note = BuinessSpace.BLLNote.GetNote(note.NoteId);
                    if (note != null)
                    {
                        // Empty content, as on a note with no saved RTF, clears the editor instead
                        // of being parsed as RTF.
                        if (note.Content.Length > 0)
                        {
                            // Encoding.Default mirrors the save paths, which turn the editor's RTF
                            // bytes into a string with the same encoding.
                            byte[] buff = Encoding.Default.GetBytes(note.Content);
                            MemoryStream ms = new MemoryStream(buff, false);
                            notecontrol.rtbDocument.LoadFile(ms, RichTextBoxStreamType.RichText);
                        }
                        else
                        {
                            notecontrol.rtbDocument.Text = string.Empty;
                        }
                    }
                    else
                    {
                        // The note is no longer in storage, so the editor is cleared and saving is
                        // disabled.
                        notecontrol.rtbDocument.Text = string.Empty;
                        notecontrol.tsbtnSave.Enabled = false;
                    }
                }
            }
            else
            {
                // No selection: the editor is emptied and saving is disabled.
                notecontrol.rtbDocument.Text = string.Empty;
                notecontrol.tsbtnSave.Enabled = false;
            }
        }

        /// <summary>
        /// Needs a record and a selected note, then asks for confirmation. After deleting, it
        /// selects the neighbour above the removed item, or the new first item. Example: deleting
        /// index 3 of 5 selects index 2, and deleting index 0 selects the new index 0. That
        /// selection fires the change handler, which loads the neighbour's content.
        /// </summary>
        private void deleteItem_Click(object sender, EventArgs e)
        {
            Bibliography bib = this.bibliography;
            if (bib == null) return;
            if (listNote.SelectedItems == null || listNote.SelectedItems.Count == 0)
                return;
            if (MessageBox.Show("确定要删除笔记吗?", "提示", MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk) == DialogResult.OK)
            {
                ListViewItem item = listNote.SelectedItems[0];
                Note note = item.Tag as Note;
                // The index is read before the item is removed, because Remove detaches the item
                // from the list.
                int itemindex = item.Index;
                if (note != null)
                {
                    BuinessSpace.BLLNote.Delete(note, bib);
                    listNote.Items.Remove(item);

                    // Resets the bullet button and the editor's bullet state so that formatting
                    // from the deleted note does not carry over.
                    notecontrol.tsbtnBullets.Checked = false;
                    notecontrol.rtbDocument.SelectionBullet = notecontrol.tsbtnBullets.Checked;

                    if (listNote.Items.Count > 0)
                    {
                        if (itemindex == 0)
                        {
                            listNote.Items[0].Selected = true;
                        }
                        else
                        {
                            listNote.Items[itemindex - 1].Selected = true;
                        }
                    }
                }


            }
            // Runs whenever both guards pass, whether or not the user confirmed, and marks the
            // record EnRichment before handing it to the callback.
            if (UpdateBib != null)
            {
                bib.ReadyState = BibliographyReadyState.EnRichment;
                UpdateBib(bib);                
            }
            // Deleting the last note leaves nothing to select, so the editor is emptied and saving
            // disabled here.
            if (listNote.Items.Count == 0)
            {
                notecontrol.rtbDocument.Text = string.Empty;
                notecontrol.tsbtnSave.Enabled = false;
            }

        }

        /// <summary>
        /// Passes the current record to InsertNote, which does nothing while it is null.
        /// </summary>
        public void createItem_Click(object sender, EventArgs e)
        {
            
            this.InsertNote(bibliography);
        }

        /// <summary>
        /// Writes the editor's RTF into a MemoryStream, decodes the bytes with Encoding.Default and
        /// stores the string in the selected note through BLLNote.Update.
        /// </summary>
        private void saveItem_Click(object sender, EventArgs e)
        {
            if (bibliography == null) return;
            if (listNote.SelectedItems != null && listNote.SelectedItems.Count > 0)
            {
                ListViewItem item = listNote.SelectedItems[0];
                Note note = item.Tag as Note;
                if (note != null)
                {
                    MemoryStream ss = new MemoryStream();
                    notecontrol.rtbDocument.SaveFile(ss, RichTextBoxStreamType.RichText);
                    byte[] bytes = ss.ToArray();
                    string content = Encoding.Default.GetString(bytes, 0, bytes.Length);
                    note.Content = content;
                    BuinessSpace.BLLNote.Update(note, bibliography);
                    if (UpdateBib != null)
                    {
                        UpdateBib(bibliography);
                    }
                }
            }
        }

        /// <summary>
        /// The FormClosing handler validates the title and can cancel the close, so ShowDialog
        /// returns OK only once those checks pass. The length limit of 100 is checked here
        /// afterwards, and an over-long title leaves the note unchanged.
        /// </summary>
        private void 命名ToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            if (listNote.SelectedItems != null && listNote.SelectedItems.Count > 0)
            {
                ListViewItem item = listNote.SelectedItems[0];
                Note note = item.Tag as Note;
                if (note != null)
                {
                    // The dialog opens with the current title as its initial text.
                    TypeBox typeBox = new TypeBox("重命名", "请输入新标题(&T):", note.Title);
                    typeBox.FormClosing += new FormClosingEventHandler(typeBox_FormClosing);
                    if (typeBox.ShowDialog() == DialogResult.OK)
                    {
                        if (typeBox.Text.Length > 100)
                        {
                            MessageBox.Show("笔记标题不能超过100个字符。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            return;
                        }
                        note.Title = typeBox.Text;
                        try
                        {
                            if (bibliography != null)
                            {
                                BuinessSpace.BLLNote.Update(note, bibliography);
                                // NoteDataBind clears and refills the list and selects its last
                                // item, so the renamed note's position is selected again through
                                // noteindex.
                                NoteDataBind();
                                listNote.Focus();
                                listNote.Items[noteindex].Selected = true;
                            }
                        }
                        catch (System.Exception ex)
                        {

                            // Failures from the update or the rebind are written to the event log
                            // and are not rethrown.
                            EventLogProcess.Write(ex);
                        }
                    }
                }
            }
            else
            {

                MessageBox.Show("请先选中要重命名笔记。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        /// <summary>
        /// Checks only an OK close. An empty title cancels the close. A title that differs from the
        /// current one is looked up among the record's notes, and a match cancels the close so the
        /// user can enter another title.
        /// </summary>
        private void typeBox_FormClosing(object sender, FormClosingEventArgs e)
        {
            if ((sender as TypeBox).DialogResult == DialogResult.OK)
            {
                TypeBox text = sender as TypeBox;
                string title = text.Text;
                if (string.IsNullOrEmpty(text.Text))
                {
                    MessageBox.Show("笔记标题不能为空,请重新输入笔记标题。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    e.Cancel = true;
                }
                Bibliography bib = this.bibliography;
                if (bib != null)
                {
                    ListViewItem item = listNote.SelectedItems[0];
                    Note dbNote = item.Tag as Note;
                    // Keeping the same title skips the duplicate lookup, so it is not rejected as
                    // clashing with itself.
                    if (dbNote != null && text.Text != dbNote.Title)
                    {
                        if (BuinessSpace.BLLNote.GetNoteByTitleAndBibliographyId(title, bib.BibliographyId).Count > 0)
                        {
                            MessageBox.Show("笔记标题已经存在,请重新输入笔记标题。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            e.Cancel = true;
                        }
                    }
                }


            }
        }

        /// <summary>
        /// Clear empties the list first, so Save starts disabled. NoteDataBind selects the last
        /// note, then the first item is selected, and since only one item can be selected the first
        /// note is the one that ends up loaded. Example: with 3 notes, index 2 is selected and then
        /// index 0, and each selection fires the change handler that loads content and enables
        /// Save.
        /// </summary>
        public override void Show(Bibliography bibliography)
        {
            this.bibliography = bibliography;
            Clear();
            
            if (bibliography != null)
            {
                this.notecontrol.rtbDocument.ReadOnly = false;
                listNote.Enabled = true; ;
            }
            else
            {
                this.notecontrol.rtbDocument.ReadOnly = true;
                listNote.Enabled = false;
            }
            // Create is re-enabled after Clear disabled it, even for a null record; InsertNote
            // then returns at once.
            this.notecontrol.tsbtnCreat.Enabled = true;
            if (listNote.SelectedItems != null && listNote.SelectedItems.Count > 0)
            {
                this.notecontrol.tsbtnSave.Enabled = true;
            }
            else
            {
                this.notecontrol.tsbtnSave.Enabled = false;
            }
            if (bibliography != null)
            {
                NoteDataBind();
            }
            if (listNote.Items.Count > 0)
            {
                listNote.Items[0].Selected = true;
            }
            if (listNote.Items.Count == 0)
            {
                notecontrol.rtbDocument.Text = string.Empty;
            }

            // Publishes this page's callback through the static RefurbishBib field.
            RefurbishBib = UpdateBib;
            if (listNote.Items.Count > 0)
            {
                listNote.Items[0].Selected = true;
            }
            notecontrol.rtbDocument.BackColor = Color.White;
        }
 
        /// <summary>
        /// 绑定显示数据
        /// </summary>
        public void NoteDataBind()
        {
            listNote.Items.Clear();
            // Needs a non-null bibliography: Show and rename check it first, and InsertNote
            // assigns it only after its own null check.
            List<Note> notesource = BuinessSpace.BLLNote.GetNotesByBibliographyId(bibliography.BibliographyId);
            if (notesource.Count > 0)
            {
                foreach (var item in notesource)
                {
                    ListViewItem lvItem = new ListViewItem();
                    // The Note is kept in Tag, and the other handlers read it back with an "as
                    // Note" cast.
                    lvItem.Tag = item;
                    lvItem.Text = item.Title;
                    lvItem.SubItems.Add(item.Title);
                    listNote.Items.Add(lvItem);
                }
                // Selecting the last item fires the change handler, which loads that note into the
                // editor.
                listNote.Items[listNote.Items.Count - 1].Selected = true;
                this.notecontrol.rtbDocument.ReadOnly = false;
            }
            // Keeps the editor's own record reference in step with the page's record.
            notecontrol.bib = bibliography;
            
        }

        /// <summary>
        /// 清除显示
        /// </summary>
        public override void Clear()
        {
            // Leaves the editor read-only with create and save disabled; Show re-enables what the
            // record allows.
            listNote.Items.Clear();
            notecontrol.rtbDocument.Text = string.Empty;
            notecontrol.rtbDocument.ReadOnly = true;
            notecontrol.tsbtnCreat.Enabled = false;
            notecontrol.tsbtnSave.Enabled = false;
        }
         
        /// <summary>
        /// 创建一条笔记
        /// </summary>
        public void InsertNote(Bibliography bibliography)
        {
            // Needs a record. When a note is selected, the editor's RTF is first saved into it as
            // saveItem_Click does, so pending edits are kept before the editor is cleared for the
            // new note.
            if (bibliography == null) return;
            this.bibliography = bibliography;
            if (listNote.SelectedItems != null && listNote.SelectedItems.Count > 0)
            {
                ListViewItem item = listNote.SelectedItems[0];
                Note note = item.Tag as Note;
                MemoryStream ss = new MemoryStream();
                notecontrol.rtbDocument.SaveFile(ss, RichTextBoxStreamType.RichText);
                byte[] bytes = ss.ToArray();
                string content = Encoding.Default.GetString(bytes, 0, bytes.Length);
                note.Content = content;
                BuinessSpace.BLLNote.Update(note, bibliography);
                if (UpdateBib != null)
                {
                    UpdateBib(bibliography);
                }
                notecontrol.rtbDocument.Text = string.Empty;
            }
            // Clears the editor and bullet state, so the new note starts from an empty document.
            notecontrol.rtbDocument.Text = string.Empty;
            notecontrol.tsbtnBullets.Checked = false;
            notecontrol.rtbDocument.SelectionBullet = notecontrol.tsbtnBullets.Checked;
            Note newNote = new Note();
            newNote.NoteId = Guid.NewGuid();
            newNote.DateCreated = DateTime.Now;
            newNote.LastUpdate = DateTime.Now;
            newNote.Content = string.Empty;
            // The base title is "Note-" plus the record title. At 98 characters or more it is cut
            // at the first space, or to 50 characters if there is no space. Example: "Note-Deep
            // Learning for ..." becomes "Note-Deep".
            newNote.Title = string.Format("Note-{0}", bibliography.Title);
            if (newNote.Title.Length >= 98)
            {
                if (newNote.Title.IndexOf(" ") != -1)
                {
                    string[] ss = newNote.Title.Split(' ');
                    newNote.Title = ss[0];
                }
                else
                {
                    newNote.Title = newNote.Title.Substring(0, 50);
                }
            }
            // Looks up existing notes with the same title in this record, here through a new
            // NoteBLL instance.
            Business.NoteBLL noteBLL = new Business.NoteBLL();
            List<Note> notes = noteBLL.GetNotesByTitleAndBibliographyId(newNote.Title, bibliography.BibliographyId);
            // Each match's title has the base title and the brackets removed, and the rest is
            // parsed as a number; anything that fails to parse counts as 0. Example: for "Note-X"
            // and "Note-X(2)", "" gives 0 and "2" gives 2, so the new title is "Note-X(3)". If
            // only "Note-X" exists, the result is "Note-X(1)".
            if (notes.Count > 0)
            {
                int lastIndex = 0;
                foreach (Note note in notes)
                {
                    int repeatIndex = 0;
                    try
                    {
                        string title = note.Title.Replace(newNote.Title, "");
                        title = title.Replace("(", "");
                        title = title.Replace(")", "");
                        repeatIndex = int.Parse(title);
                    }
                    catch
                    {
                        repeatIndex = 0;
                    }
                    if (lastIndex < repeatIndex)
                    {
                        lastIndex = repeatIndex;
                    }
                }
                if (lastIndex > 0)
                {
                    lastIndex++;
                }
                else
                {
                    lastIndex = 1;
                }
                newNote.Title = newNote.Title + "(" + lastIndex + ")";
                // If the suffix pushes the title to 100 characters or more, the title is cut again
                // and the suffix re-added. It is cut at the first space when that space is within
                // the first 90 characters, and otherwise cut to 50 characters. Example: 50
                // characters plus "(12)" gives 54, under the limit of 100 that rename enforces.
                if (newNote.Title.Length >= 100)
                {
                    if (newNote.Title.IndexOf(" ") != -1 && newNote.Title.IndexOf(" ") <= 90)
                    {
                        string[] ss = newNote.Title.Split(' ');
                        newNote.Title = ss[0];
                    }
                    else
                    {
                        newNote.Title = newNote.Title.Substring(0, 50);
                    }
                    newNote.Title = newNote.Title + "(" + lastIndex + ")";
                }
 
            }
             
            // The editor was cleared above, so the stored content is the RTF of an empty document
            // rather than an empty string.
            MemoryStream rStream = new MemoryStream();
            notecontrol.rtbDocument.SaveFile(rStream, RichTextBoxStreamType.RichText);
            byte[] rb = rStream.ToArray();
            string rs = Encoding.Default.GetString(rb, 0, rb.Length);
            newNote.Content = rs;
            BuinessSpace.BLLNote.Create(newNote, bibliography);
            
            NoteDataBind();
            
            // After rebinding, the last list item is selected and loaded, as NoteDataBind also
            // does.
            listNote.Items[listNote.Items.Count - 1].Selected = true;
            if (UpdateBib != null)
            {
               UpdateBib(bibliography);
            }
        }
    }

    /// <summary>
    /// Lists the folders that contain the record as large icons. Each item's tooltip shows the
    /// folder path under the root "题录".
    /// </summary>
    public class PageLocation : MyPage
    {
        private System.Windows.Forms.ListView ListLocation;
        private System.Windows.Forms.ImageList ImageForTreeView;
        public PageLocation()
        {
            ListLocation = new System.Windows.Forms.ListView();
            this.ListLocation.View = System.Windows.Forms.View.LargeIcon;
            this.ListLocation.Dock = DockStyle.Fill;
            ListLocation.ShowItemToolTips = true;
            
            this.Controls.Add(this.ListLocation);
            Text = "位置";
        }

        public override void Show(Bibliography bibliography)
        {
            // A null record returns before Clear, so the previous folder list stays on screen.
            if (bibliography == null) return;
            // The image list is built on the first Show and reused on later calls.
            if (ImageForTreeView == null)
            {
                ImageForTreeView = new System.Windows.Forms.ImageList();
                ImageForTreeView.Images.Add("PublicFolder", Resources.PublicFolder);//成员文件夹图标
                ImageForTreeView.Images.Add("PrivateFolder", Resources.PrivateFolder);//个人文件夹图标
                ListLocation.LargeImageList = this.ImageForTreeView;
                ListLocation.SmallImageList = this.ImageForTreeView;
            }
            Clear();
            // Each key is a containing folder, and the value holds other folders that are printed
            // before it in the tooltip.
            Dictionary<Folder, Folder[]> dicFolders = BLLFolder.GetLoactionFullPath(bibliography.BibliographyId);
            if (dicFolders != null)
            {
                foreach (KeyValuePair<Folder, Folder[]> item in dicFolders)
                {
                    ListViewItem lvItem = new ListViewItem();
                    lvItem.Text = item.Key.Name;
                    lvItem.Tag = item.Key;
                    if (item.Key.Shared)
                    {
                        lvItem.ImageKey = "PublicFolder";
                    }
                    else
                    {
                        lvItem.ImageKey = "PrivateFolder";
                    }
                    string FolderTips = string.Empty;
                    // The array is walked from last to first. Example: the value [B, A] with key K
                    // gives the tooltip "题录\A\B\K\".
                    for (int i = item.Value.Length - 1; i > -1; i--)
                    {
                        Folder folder = item.Value[i];
                        FolderTips += string.Format("{0}\\", folder.Name);
                    }
                    FolderTips = string.Format("题录\\{0}{1}\\", FolderTips, item.Key.Name);
                    lvItem.ToolTipText = FolderTips;
                    ListLocation.Items.Add(lvItem);
                }
            }
            else
            {
                // With no location data, a single root entry "题录" is shown with the public folder
                // icon.
                ListViewItem lvItem = new ListViewItem();
                lvItem.Text = "题录";
                lvItem.ImageKey = "PublicFolder";
                lvItem.ToolTipText = "题录\\";
                ListLocation.Items.Add(lvItem);
            }
            ListLocation.Scrollable = true;
        }

        public override void Clear()
        {
            ListLocation.Items.Clear();
        }
 
    }

    /// <summary>
    /// Wraps a BibliographyEditor that shows only the Layout002 group in modify mode, with its save
    /// mode set to SaveNow.
    /// </summary>
    public class PageNF : MyPage
    {
        public BibliographyEditor dataGridView;
        public PageNF()
        {
            Text = "共享和更新";
            dataGridView = new BibliographyEditor(SaveOperationEnum.SaveNow);
            dataGridView.Groups = new Layout[] { Ixririo.EvleVo.Model.Layout.Layout002_DOI基本信息 };
            dataGridView.OperationMode = OperationType.Modify;
            dataGridView.Dock = DockStyle.Fill;
            this.Controls.Add(this.dataGridView);
        }

        /// <summary>
        /// A null record is ignored, so the editor keeps showing its previous source.
        /// </summary>
        public override void Show(Bibliography bibliography)
        {
            if (bibliography == null) return;
            this.dataGridView.BibliographySource = bibliography;
        }

        public override void Clear()
        {
            this.dataGridView.ClearControl(); 
        }
 
    }
    /// <summary>
    /// Wraps a BibliographyEditor for the custom-field layout group in modify mode, with its save
    /// mode set to SaveNow.
    /// </summary>
    public class PageCustom : MyPage
    {
        public BibliographyEditor dataGridView;
        public PageCustom()
        {
            Text = "自定义字段";
            dataGridView = new BibliographyEditor(SaveOperationEnum.SaveNow);
            dataGridView.Groups = new Layout[] { Ixririo.EvleVo.Model.Layout.Layout003_自定义字段 };
            dataGridView.Dock = DockStyle.Fill;
            dataGridView.OperationMode = OperationType.Modify;
            this.Controls.Add(this.dataGridView);
        }

        /// <summary>
        /// A null record is ignored, leaving the previous source bound.
        /// </summary>
        public override void Show(Bibliography bibliography)
        {
            if (bibliography == null) return;
            this.dataGridView.BibliographySource = bibliography;
        }

        public override void Clear()
        {
            this.dataGridView.ClearControl(); 
        }
 
    }

    /// <summary>
    /// Icon-only tab with no text, a height of 1 and a tooltip, shown through image 0.
    /// </summary>
    public class PageOpenFullText : MyPage
    {
        private Bibliography currentBibliography;
        public PageOpenFullText()
        {
            this.Height = 1;
            this.ImageIndex = 0;
            this.Text = null;
            this.ToolTipText = "打开全文文件";
        }

        /// <summary>
        /// Only stores the record, and Clear has nothing to reset.
        /// </summary>
        public override void Show(Bibliography bibliography)
        {
            this.currentBibliography = bibliography;
        }

        public override void Clear()
        {
        }
    }


}
