/*
 * Manages notes for bibliographies through a shared PhysicalData<Note> provider. Local writes and
 * their Synchronization.Synchronize record run inside a TransactionScope, so both commit together
 * through Complete. Notes come in two kinds: plain notes stored as rows, and a PDF note per
 * bibliography whose AttachInfo FDFParser turns into individual notes for counting and listing.
 * Writes tied to a sample bibliography are stored but not queued for synchronization. The
 * Synchronize overloads apply incoming changes straight to the provider without queuing outgoing
 * ones.
 */
using System;
using System.Transactions;
using System.Collections.Generic;

using EvleVo.KMS.Clients;

using Ixririo.EvleVo.Model;
using EvleVo.KMS.Clients.Model;

using ConfigurationTools = EvleVo.KMS.Clients.Configuration.ConfigurationTools;
using Bibliography = EvleVo.KMS.Clients.Model.Bibliography;

namespace EvleVo.KMS.Clients.Business
{
    /// <summary>
    /// Provides a set of high-level operations related to note management.
    /// </summary>
    public class NoteBLL
    {
        #region Fields

        /// <summary>
        /// Static and bound to the user current when the class is first used; a later change of
        /// user does not rebind it.
        /// </summary>
        private static PhysicalData<Note> noteDAL = PhysicalData<Note>.GetInstance(Configuration.UserContext.Current.UserId);

        #endregion

        #region Create, Update, Delete method

        public Note GetNote(Guid noteId)
        {
            return noteDAL.SelectItemByItemId(noteId);
        }

        /// <summary>
        /// Creates a note and synchronize.
        /// </summary>
        /// <param name="note">Note to create.</param>
        /// <param name="bibliography">Bibliography that the note is associated with.</param>
        public void Create(Note note, Bibliography bibliography)
        {
            if (note == null)
            {
                throw new ArgumentNullException("note");
            }

            // Only note is checked for null, but bibliography must also be non-null because its id
            // and IsSample are read. The timestamp uses local time.
            note.BibliographyId = bibliography.BibliographyId;
            note.LastUpdate = System.DateTime.Now;

            // If Insert or Synchronize throws, Complete is skipped, and disposing the scope rolls
            // back whatever enlisted in the ambient transaction.
            using (TransactionScope sqliteTransaction = new TransactionScope())
            {
                noteDAL.Insert(note);

                if (bibliography.IsSample == false)
                {
                    Synchronization.Synchronize(ItemType.Note, note.NoteId, OperationType.Insert);
                }

                sqliteTransaction.Complete();
            }
        }

        /// <summary>
        /// 同步时用
        /// </summary>
        public void Create(Note note)
        {
            if (note == null)
            {
                throw new ArgumentNullException("note");
            }

            // Inserts the note as given, with no timestamp, no bibliography id, no transaction and
            // no sync record, so the caller supplies every field.
            noteDAL.Insert(note);
        }

        public void Create(Guid bibId, Note note)
        {
            using (TransactionScope sqliteTransaction = new TransactionScope())
            {
                // Keeps at most one PDF note per bibliography. If one exists, the first returned
                // lends its NoteId so the update overwrites it; otherwise a new row is inserted.
                List<Note> notes = GetPDFNotes(bibId);
                if (notes.Count > 0)
                {
                    note.NoteId = notes[0].NoteId;
                    noteDAL.Update(note);
                }
                else
                {
                    noteDAL.Insert(note);
                }

                // Recorded as an Insert in both branches, and without an IsSample check.
                Synchronization.Synchronize(ItemType.Note, note.NoteId, OperationType.Insert);

                sqliteTransaction.Complete();
            }
        }

        /// <summary>
        /// Updates a note and synchronize.
        /// </summary>
        /// <param name="note">Note to update.</param>
        public void Update(Note note, Bibliography bibliography)
        {
            if (note == null)
            {
                throw new ArgumentNullException("note");
            }

            // Refreshes LastUpdate and reassigns the note to the given bibliography before the
            // update, so bibliography must be non-null.
            note.LastUpdate = System.DateTime.Now;
            note.BibliographyId = bibliography.BibliographyId;

            using (TransactionScope sqliteTransaction = new TransactionScope())
            {
                noteDAL.Update(note);

                if (bibliography.IsSample == false)
                {
                    Synchronization.Synchronize(ItemType.Note, note.NoteId, OperationType.Update);
                }

                sqliteTransaction.Complete();
            }
        }

        public void Update(Note note)
        {
            if (note == null)
            {
                throw new ArgumentNullException("note");
            }

            using (TransactionScope sqliteTransaction = new TransactionScope())
            {
                // Leaves LastUpdate and BibliographyId as the caller set them, and records an
                // Update without checking for a sample bibliography.
                noteDAL.Update(note);

                Synchronization.Synchronize(ItemType.Note, note.NoteId, OperationType.Update);

                sqliteTransaction.Complete();
            }
        }

        /// <summary>
        /// Deletes a note and synchronize.
        /// </summary>
        /// <param name="note">Note to delete.</param>
        /// <param name="bibliography">Bibliography that the note is associated with.</param>
        public void Delete(Note note, Bibliography bibliography)
        {
            using (TransactionScope sqliteTransaction = new TransactionScope())
            {
                // Builds the note's data file name from its id, page and position. For example,
                // page 3 at (10, 20) gives "{NoteId}_(3A10A20).nf" inside the user's note data
                // folder.
                string strfilename = note.NoteId + "_(" + note.PageIndex + "A" + note.CoordX + "A" + note.CoordY + ")";
                string dataPath = System.IO.Path.Combine(ConfigurationTools.GetUserNoteData(Configuration.UserContext.Current.UserId), strfilename + ".nf");
                // The file is removed before the row is deleted. File deletion is not part of the
                // transaction, so the file stays removed even if a later step throws.
                if (System.IO.File.Exists(dataPath))
                {
                    System.IO.File.Delete(dataPath);
                }

                noteDAL.Delete(note.NoteId);

                if (bibliography.IsSample == false)
                {
                    Synchronization.Synchronize(ItemType.Note, note.NoteId, OperationType.Delete);
                }

                sqliteTransaction.Complete();
            }
        }

        public void Delete(Guid noteId, Bibliography bibliography)
        {
            using (TransactionScope sqliteTransaction = new TransactionScope())
            {
                // Looks for a file named only by the id plus ".nf", without the page and
                // coordinate suffix that the other Delete overload uses.
                string dataPath = System.IO.Path.Combine(ConfigurationTools.GetUserNoteData(Configuration.UserContext.Current.UserId), noteId + ".nf");
                if (System.IO.File.Exists(dataPath))
                {
                    System.IO.File.Delete(dataPath);
                }

                noteDAL.Delete(noteId);

                if (bibliography.IsSample == false)
                {
                    Synchronization.Synchronize(ItemType.Note, noteId, OperationType.Delete);
                }

                sqliteTransaction.Complete();
            }
        }
        #endregion

        #region Select method
        public int GetNoteCountByBibId(Guid bibliographyId)
        {
            int noteCount = 0;

            QueryTerms queryTerms = new QueryTerms(new Term(typeof(Note), "BibliographyId", bibliographyId, MatchMode.Equals));
            // Reads every note of the bibliography, both PDF and plain, with no search handler.
            List<Note> notes = noteDAL.SelectItemSetByQueryTerms(queryTerms, new SortOrder(), null);

            if (notes.Count > 0)
            {
                Note pdfNote = null;
                Note nfNote = null;
                // If several notes of one kind exist, the last one seen wins.
                foreach (Note iNote in notes)
                {
                    if (iNote.IsPDFNote)
                    {
                        pdfNote = iNote;
                    }
                    else
                    {
                        nfNote = iNote;
                    }
                }

                if (nfNote != null)
                {
                    // The count starts from the plain note's NoteTemplateId, not from the number
                    // of plain rows.
                    noteCount = nfNote.NoteTemplateId;
                }

                if (pdfNote != null)
                {
                    List<string> lines;
                    // Adds the number of notes FDFParser extracts from the PDF note's AttachInfo;
                    // a null result adds nothing. For example, a NoteTemplateId of 2 plus 3 parsed
                    // notes gives 5.
                    notes = FDFParser.ReplaseContent(pdfNote.AttachInfo, out lines);
                    if (notes != null)
                    {
                        noteCount = noteCount + notes.Count;
                    }
                }
            }
            return noteCount;
        }

        public List<Note> GetNotesByBibliographyId(Guid bibliographyId)
        {
            QueryTerms queryTerms = new QueryTerms(new Term(typeof(Note), "BibliographyId", bibliographyId, MatchMode.Equals));
            queryTerms.Add(new Term(typeof(Note), "IsPDFNote", false, MatchMode.Equals));
            // Sorted newest first by LastUpdate; plain notes titled exactly "pdf" are then dropped
            // in memory.
            SortOrder sortOrder = new SortOrder(new SortField(typeof(Note), "LastUpdate", SortDirection.Descending));
            List<Note> result = new List<Note>();
            List<Note> notes = noteDAL.SelectItemSetByQueryTerms(queryTerms, sortOrder);
            foreach (Note note in notes)
            {
                if (note.Title != "pdf")
                {
                    result.Add(note);
                }
            }
            return result;
        }

        public List<Note> GetNotesByTitle(string title)
        {
            // Matches the exact title across all bibliographies, plain notes only.
            QueryTerms queryTerms = new QueryTerms(new Term(typeof(Note), "Title", title, MatchMode.Equals));
            queryTerms.Add(new Term(typeof(Note), "IsPDFNote", false, MatchMode.Equals));
            return noteDAL.SelectItemSetByQueryTerms(queryTerms, new SortOrder());
        }

        public List<Note> GetNoteByTitleAndBibliographyId(string title, Guid bibId)
        {
            QueryTerms queryTerms = new QueryTerms(new Term(typeof(Note), "Title", title, MatchMode.Equals));
            queryTerms.Add(new Term(typeof(Note), "BibliographyId", bibId, MatchMode.Equals));
            queryTerms.Add(new Term(typeof(Note), "IsPDFNote", false, MatchMode.Equals));
            return noteDAL.SelectItemSetByQueryTerms(queryTerms, new SortOrder());
        }

        public List<Note> GetNotesByTitleAndBibliographyId(string title, Guid bibId)
        {
            // Matches titles containing the given text, whereas GetNoteByTitleAndBibliographyId
            // requires an exact title.
            QueryTerms queryTerms = new QueryTerms(new Term(typeof(Note), "Title", title, MatchMode.Contains));
            queryTerms.Add(new Term(typeof(Note), "BibliographyId", bibId, MatchMode.Equals));
            queryTerms.Add(new Term(typeof(Note), "IsPDFNote", false, MatchMode.Equals));
            return noteDAL.SelectItemSetByQueryTerms(queryTerms, new SortOrder());
        }

        public List<Note> GetPDFNotes(Guid bibId)
        {
            List<Note> notes = new List<Note>();
            QueryTerms queryTerms = new QueryTerms();
            queryTerms.Add(new Term(typeof(Note), "BibliographyId", bibId, MatchMode.Equals));
            // Selects the stored PDF note rows, not the notes parsed from them.
            queryTerms.Add(new Term(typeof(Note), "IsPDFNote", true, MatchMode.Equals));
            notes = noteDAL.SelectItemSetByQueryTerms(queryTerms, new SortOrder());
            return notes;
        }

        public List<Note> GetCustomAndPdfNotes(Guid bibId)
        {
            List<Note> notes = new List<Note>();
            QueryTerms queryTerms = new QueryTerms();
            queryTerms.Add(new Term(typeof(Note), "BibliographyId", bibId, MatchMode.Equals));
            queryTerms.Add(new Term(typeof(Note), "IsPDFNote", false, MatchMode.Equals));
            notes = noteDAL.SelectItemSetByQueryTerms(queryTerms, new SortOrder());

            // Appends the notes FDFParser builds for the bibliography after the stored plain
            // notes; exceptions from the parser reach the caller here.
            List<Note> pdfnotes = FDFParser.GetNoteList(bibId);
            foreach (Note note in pdfnotes)
            {
                notes.Add(note);
            }
            return notes;
        }

        public void DeletePDFNote(Bibliography bibliography)
        {
            List<Note> notes = GetPDFNotes(bibliography.BibliographyId);
            // Deletes only the first PDF note, through Delete, so its data file and sync record
            // are handled too.
            if (notes.Count > 0 && notes[0] != null)
            {
                Delete(notes[0], bibliography);
            }
        }
        #endregion Select method

        public void Synchronize(Note note)
        {
            if (note == null) { return; }
            // Whether the note exists is decided by the stored row. A missing note is inserted
            // unless flagged Deleted; a present one is deleted when flagged and updated otherwise.
            // Nothing is queued for synchronization and no transaction is opened.
            if (noteDAL.SelectItemByItemId(note.NoteId) == null)
            {
                if (note.Deleted != ItemDeleted.Deleted) { noteDAL.Insert(note); }
            }
            else
            {
                if (note.Deleted == ItemDeleted.Deleted) { noteDAL.Delete(note.NoteId); }
                else { noteDAL.Update(note); }
            }
        }

        public void Synchronize(Guid noteId, Note note, ChangeOperationType operation)
        {
            Note existsNote = noteDAL.SelectItemByItemId(noteId);
            // The Delete case ignores note and removes only an existing row. Insert and Update
            // both upsert and need a non-null note; any other operation value changes nothing.
            switch (operation)
            {
                case ChangeOperationType.Delete:
                    if (existsNote != null) { noteDAL.Delete(noteId); }
                    break;
                case ChangeOperationType.Insert:
                case ChangeOperationType.Update:
                    if (note != null)
                    {
                        if (existsNote != null) { noteDAL.Update(note); }
                        else { noteDAL.Insert(note); }
                    }
                    break;
            }
        }

        public List<Note> GetAllNotes()
        {
            List<Note> notelist = new List<Note>();
            QueryTerms queryTerms = new QueryTerms();
            // Keeps only rows whose Deleted value equals the text "None".
            queryTerms.Add(new Term(typeof(Note), "Deleted", "None", MatchMode.Equals));
            List<Note> notes = noteDAL.SelectItemSetByQueryTerms(queryTerms, new SortOrder());

            foreach (Note n in notes)
            {
                if (n.IsPDFNote)
                {
                    // Each PDF row expands into the notes parsed for its bibliography. A parser
                    // failure yields an empty list for that row, so the remaining notes still
                    // load.
                    List<Note> nl = new List<Note>();
                    try
                    {
                        nl = FDFParser.GetNoteList(n.BibliographyId);
                    }
                    catch
                    {
                    }
                    notelist.AddRange(nl);
                }
                else
                {
                    notelist.Add(n);
                }
            }
            return notelist;
        }
    }
}
