using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using EvleVo.KMS.Clients.HTMLEdit;
using EvleVo.KMS.Clients.Model;
using Note = Ixririo.EvleVo.Model.Note;

namespace EvleVo.KMS.Clients.UI.Controls
{
    /// <summary>
    /// The notes page of the reference details: a drop-down of the reference's notes and the note
    /// editor showing the chosen one.
    /// </summary>
    public class NoteControl_New : UserControl
    {
        private Bibliography bibliographySouce;
        private readonly ToolStrip toolStrip = new ToolStrip { GripStyle = ToolStripGripStyle.Hidden };

        public NoteControl_New()
        {
            BackColor = SystemColors.Window;
            toolStripDropDownButton1 = new ToolStripDropDownButton { Text = "笔记" };
            toolStrip.Items.Add(toolStripDropDownButton1);
            Controls.Add(toolStrip);
        }

        /// <summary>The note editor; made when the first reference is shown.</summary>
        public HTMLEditControl noteControl;

        public ToolStripDropDownButton toolStripDropDownButton1;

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
                toolStripDropDownButton1.DropDownItems.Clear();
                if (value == null)
                {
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
                List<Note> notes = BuinessSpace.BLLNote.GetNotesByBibliographyId(value.BibliographyId);
                foreach (Note note in notes)
                {
                    Note item = note;
                    toolStripDropDownButton1.DropDownItems.Add(note.Title, null, delegate { noteControl.CurrentNote = item; });
                }
                noteControl.CurrentNote = notes.Count > 0 ? notes[0] : null;
            }
        }
    }
}
