using System;
using System.Collections.Generic;
using System.Configuration;
using System.Drawing;
using System.Windows.Forms;
using EvleVo.KMS.Clients.HTMLEdit;
using EvleVo.KMS.Clients.Model;
using Note = Ixririo.EvleVo.Model.Note;

namespace EvleVo.KMS.Clients.UI.Controls
{
    /// <summary>
    /// The notes page of the reference details: a drop-down of the reference's notes, a command
    /// for a new note, and the note editor showing the chosen one (served by the local note server).
    /// </summary>
    public class NoteControl_New : UserControl
    {
        private Bibliography bibliographySouce;
        private readonly ToolStrip toolStrip = new ToolStrip { GripStyle = ToolStripGripStyle.Hidden };

        public NoteControl_New()
        {
            BackColor = SystemColors.Window;
            toolStripDropDownButton1 = new ToolStripDropDownButton { Text = "笔记" };
            toolStripNew = new ToolStripButton("新建笔记", null, delegate { NewNote(); });
            toolStrip.Items.Add(toolStripNew);
            toolStrip.Items.Add(toolStripDropDownButton1);
            Controls.Add(toolStrip);
            EvleVoApplication.Application.RefreshNote += Application_RefreshNote;
        }

        /// <summary>The note editor; made when the first reference is shown.</summary>
        public HTMLEditControl noteControl;

        public ToolStripDropDownButton toolStripDropDownButton1;

        public ToolStripButton toolStripNew;

        /// <summary>True while the shown note has unsaved edits.</summary>
        public bool isEdit
        {
            get { return noteControl != null && noteControl.IsCreate; }
        }

        /// <summary>The reference whose notes are listed; null empties the page.</summary>
        public Bibliography BibliographySouce
        {
            get { return bibliographySouce; }
            set
            {
                bibliographySouce = value;
                if (value == null)
                {
                    toolStripDropDownButton1.DropDownItems.Clear();
                    if (noteControl != null)
                        noteControl.Visible = false;
                    return;
                }
                if (noteControl == null)
                {
                    noteControl = new HTMLEditControl { Dock = DockStyle.Fill };
                    Controls.Add(noteControl);
                    noteControl.BringToFront();
                }
                noteControl.Visible = true;
                noteControl.bib = value;
                ShowNote(ListNotes(Guid.Empty));
            }
        }

        /// <summary>Lists the reference's notes (PDF annotations aside) in the drop-down; gives the one with the id, else the first.</summary>
        private Note ListNotes(Guid noteId)
        {
            toolStripDropDownButton1.DropDownItems.Clear();
            Note shown = null;
            foreach (Note note in BuinessSpace.BLLNote.GetNotesByBibliographyId(bibliographySouce.BibliographyId))
            {
                if (note.IsPDFNote)
                    continue;
                toolStripDropDownButton1.DropDownItems.Add(note.Title, null, delegate { ShowNote(note); });
                if (shown == null || note.NoteId == noteId)
                    shown = note;
            }
            toolStripDropDownButton1.Text = shown == null ? "笔记" : shown.Title;
            return shown;
        }

        /// <summary>Opens the note in the editor from the local note server (an empty page when there is none).</summary>
        private void ShowNote(Note note)
        {
            noteControl.CurrentNote = note;
            noteControl.IsCreate = false;
            noteControl.EditDocumentPath = note == null ? "about:blank"
                : string.Format("{0}Bibliography/{1}/Note/{2}/content.html", ConfigurationManager.AppSettings["ListenerPath"], note.BibliographyId, note.NoteId);
            if (note != null)
                toolStripDropDownButton1.Text = note.Title;
        }

        /// <summary>Starts a new note of the reference, titled after it as "Note-title", numbered when the title is taken.</summary>
        private void NewNote()
        {
            if (bibliographySouce == null || noteControl == null)
                return;
            Note note = new Note();
            note.Title = string.Format("Note-{0}", bibliographySouce.Title);
            int count = BuinessSpace.BLLNote.GetNotesByTitleAndBibliographyId(note.Title, bibliographySouce.BibliographyId).Count;
            if (count > 0)
                note.Title = note.Title + "(" + count + ")";
            noteControl.CurrentNote = note;
            noteControl.EditDocumentPath = "about:blank";
            noteControl.IsCreate = true;
            toolStripDropDownButton1.Text = note.Title;
        }

        /// <summary>A note saved (or the editing cancelled) lists the notes again and shows the saved one.</summary>
        private void Application_RefreshNote(Note note, RefreshBibOperation operation, params object[] objs)
        {
            if (bibliographySouce == null || noteControl == null || (note != null && note.BibliographyId != bibliographySouce.BibliographyId))
                return;
            BeginInvoke((MethodInvoker)delegate { ShowNote(ListNotes(note == null ? Guid.Empty : note.NoteId)); });
        }
    }
}
