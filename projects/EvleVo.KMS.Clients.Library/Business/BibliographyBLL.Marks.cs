using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using EvleVo.KMS.Clients.Model;
using System.Transactions;
using EvleVo.KMS.Clients;
using Ixririo.EvleVo.Model;
using Bibliography = EvleVo.KMS.Clients.Model.Bibliography;

namespace EvleVo.KMS.Clients.Business
{
    public partial class BibliographyBLL
    {
        /// <summary>
        /// This has no user filter, so deleted records of every user are returned, newest first.
        /// </summary>
        public List<Bibliography> GetBibliographiesByDelete(SearchedItemHandler OnSearchItem)
        {
            QueryTerms query = new QueryTerms(new Term(typeof(Bibliography), "Deleted", ItemDeleted.Deleted, MatchMode.Equals));
            query.Add(new Term(typeof(Bibliography), "Reserve", 0, MatchMode.Equals));
            SortOrder sortOrder = new SortOrder(new SortField(typeof(Bibliography), "DateCreated", SortDirection.Descending));
            return bibliographyDAL.SelectItemSetByQueryTerms(query, sortOrder, OnSearchItem);
        }
        /// <summary>
        /// The criteria come from GetQueryOnSearchBibliographies. No user filter is added here.
        /// </summary>
        public static List<Bibliography> SearchBibliographiesByFolderID(Guid folderID)
        {
            SortOrder sortOrder = new SortOrder(new SortField(typeof(Bibliography), "DateCreated", SortDirection.Descending));
            return bibliographyDAL.SelectItemSetByQueryTerms(GetQueryOnSearchBibliographies(folderID), sortOrder);
        }
        /// <summary>
        /// Folder membership is matched through the BibliographyXFolder link table. Records with an
        /// empty LocalFulltext are excluded.
        /// </summary>
        public static List<Bibliography> SearchBibliographiesByFolderIDHaveFullText(Guid folderID)
        {
            QueryTerms query = new QueryTerms(new Term(typeof(Bibliography), "BibliographyId",
                new Term(typeof(BibliographyXFolder), "FolderId", folderID, MatchMode.Equals), MatchMode.In));
            query.Add(new Term(typeof(Bibliography), "Deleted", ItemDeleted.None, MatchMode.Equals));
            query.Add(new QueryTerms(new Term(typeof(Bibliography), "LocalFulltext", String.Empty, MatchMode.Unequals)));
            query.Add(new Term(typeof(Bibliography), "Reserve", 0, MatchMode.Equals));
            SortOrder sortOrder = new SortOrder(new SortField(typeof(Bibliography), "DateCreated", SortDirection.Descending));
            return bibliographyDAL.SelectItemSetByQueryTerms(query, sortOrder);
        }
        /// <summary>
        /// Unlike the other folder queries, there is no Reserve condition here. Only non-sample,
        /// undeleted records are returned.
        /// </summary>
        public static List<Bibliography> SearchNoDelNoSampleByFolderID(Guid folderID)
        {
            QueryTerms query = new QueryTerms(new Term(typeof(Bibliography), "BibliographyId",
                new Term(typeof(BibliographyXFolder), "FolderId", folderID, MatchMode.Equals), MatchMode.In));
            query.Add(new Term(typeof(Bibliography), "Deleted", ItemDeleted.None, MatchMode.Equals));
            query.Add(new Term(typeof(Bibliography), "IsSample", false, MatchMode.Equals));
            SortOrder sortOrder = new SortOrder(new SortField(typeof(Bibliography), "DateCreated", SortDirection.Descending));
            return bibliographyDAL.SelectItemSetByQueryTerms(query, sortOrder);
        }
        public List<Bibliography> SearchBibliographiesByDateCreated(DateTime dateCreated, Guid userId)
        {
            List<Bibliography> bibliographyList = new List<Bibliography>();
            // Only the day part is passed as text, so records from any time on that day should
            // match. For example, a value at 14:30 is reduced to its date.
            QueryTerms query = new QueryTerms(new Term(typeof(Bibliography), "DateCreated", dateCreated.ToString("yyyy-MM-dd"), MatchMode.StartsWith));
            query.Add(new Term(typeof(Bibliography), "Deleted", ItemDeleted.None, MatchMode.Equals));
            query.Add(new QueryTerms(new Term(typeof(Bibliography), "UserId", userId, MatchMode.Equals)));
            query.Add(new Term(typeof(Bibliography), "Reserve", 0, MatchMode.Equals));
            SortOrder sortOrder = new SortOrder(new SortField(typeof(Bibliography), "DateCreated", SortDirection.Descending));
            bibliographyList = bibliographyDAL.SelectItemSetByQueryTerms(query, sortOrder);
            return bibliographyList;
        }
        public  List<Bibliography> SearchBibliographiesByStar(Guid userId)
        {
            List<Bibliography> bibliographyList = new List<Bibliography>();
            QueryTerms query = new QueryTerms(new Term(typeof(Bibliography), "Star", 0, MatchMode.Greater));
            query.Add(new Term(typeof(Bibliography), "Deleted", ItemDeleted.None, MatchMode.Equals));
            query.Add(new QueryTerms(new Term(typeof(Bibliography), "UserId", userId, MatchMode.Equals)));
            query.Add(new Term(typeof(Bibliography), "Reserve", 0, MatchMode.Equals));
            // Unlike the other lists, this one is ordered by Star rather than by creation date.
            SortOrder sortOrder = new SortOrder(new SortField(typeof(Bibliography), "Star", SortDirection.Descending));
            bibliographyList = bibliographyDAL.SelectItemSetByQueryTerms(query, sortOrder);
            return bibliographyList;
        }
        public List<Bibliography> SearchBibliographiesByNoTag(Guid userId)
        {
            List<Bibliography> bibliographyList = new List<Bibliography>();
            // The tag condition is a raw SQL subquery over the bibliography–tag relationship
            // table. Renaming that table or column breaks it without a compile error.
            QueryTerms query = new QueryTerms(new Term(typeof(Bibliography), "BibliographyId", "SELECT BibliographyId FROM [Relationship-Bibliography^Tag]", MatchMode.NotIn));
            query.Add(new Term(typeof(Bibliography), "Deleted", ItemDeleted.None, MatchMode.Equals));
            query.Add(new QueryTerms(new Term(typeof(Bibliography), "UserId", userId, MatchMode.Equals)));
            query.Add(new Term(typeof(Bibliography), "Reserve", 0, MatchMode.Equals));
            SortOrder sortOrder = new SortOrder(new SortField(typeof(Bibliography), "DateCreated", SortDirection.Descending));
            bibliographyList = bibliographyDAL.SelectItemSetByQueryTerms(query, sortOrder);
            return bibliographyList;
        }
        public List<Bibliography> SearchBibliographiesByLatestRead(Guid userId)
        {
            List<Bibliography> bibliographyList = new List<Bibliography>();
            // Attachments are fetched for everyone and filtered per item afterwards. Each one
            // costs a separate bibliography lookup.
            List<Attachment> attatchmentList = attachmentBLL.SelectAttachmentByLastAccessTime();
            Bibliography bibliography;
            foreach (Attachment attachment in attatchmentList)
            {
                bibliography = GetBibliographyByBibliograpyId(attachment.BibliographyId);
                // Each qualifying attachment adds its bibliography, so a bibliography with several
                // attachments appears once per attachment. The order follows the attachment list.
                // The deleted check is on the attachment, not on the bibliography.
                if(bibliography != null && bibliography.UserId == userId && attachment.Deleted == ItemDeleted.None && bibliography.Reserve == 0)
                {
                    bibliographyList.Add(bibliography);
                }
            }
            return bibliographyList;

        }
        public List<Bibliography> SearchBibliographiesByAuditing(Guid userId)
        {
            List<Bibliography> bibliographyList = new List<Bibliography>();
            // Only records whose Integerity exceeds 10 are returned, with the highest first.
            QueryTerms query = new QueryTerms(new Term(typeof(Bibliography), "Integerity", 10, MatchMode.Greater));
            query.Add(new Term(typeof(Bibliography), "Deleted", ItemDeleted.None, MatchMode.Equals));
            query.Add(new QueryTerms(new Term(typeof(Bibliography), "UserId", userId, MatchMode.Equals)));
            query.Add(new Term(typeof(Bibliography), "Reserve", 0, MatchMode.Equals));
            SortOrder sortOrder = new SortOrder(new SortField(typeof(Bibliography), "Integerity", SortDirection.Descending));
            bibliographyList = bibliographyDAL.SelectItemSetByQueryTerms(query, sortOrder);
            return bibliographyList;
        }
        public List<Bibliography> SearchBibliographiesByNoRead(Guid userId)
        {
            List<Bibliography> bibliographyList = new List<Bibliography>();
            QueryTerms query = new QueryTerms(new Term(typeof(Bibliography), "IsRead", false, MatchMode.Equals));
            query.Add(new Term(typeof(Bibliography), "Deleted", ItemDeleted.None, MatchMode.Equals));
            query.Add(new QueryTerms(new Term(typeof(Bibliography), "UserId", userId, MatchMode.Equals)));
            query.Add(new Term(typeof(Bibliography), "Reserve", 0, MatchMode.Equals));
            SortOrder sortOrder = new SortOrder(new SortField(typeof(Bibliography), "DateCreated", SortDirection.Descending));
            bibliographyList = bibliographyDAL.SelectItemSetByQueryTerms(query, sortOrder);
            List<Bibliography> noReadBibliographylist = new List<Bibliography>();
            foreach (Bibliography bibo in bibliographyList)
            {
                // An unread item is returned only if it has local full text or a file. Null and
                // empty full text both count as absent, as does an empty FileId.
                if (!string.IsNullOrEmpty(bibo.LocalFulltext) || bibo.FileId != Guid.Empty)
                {
                    noReadBibliographylist.Add(bibo);
                }
            }
            return noReadBibliographylist;
        }
        public  List<Bibliography> SearchBibliographiesByNote(Guid userId)
        {
            List<Bibliography> bibliographyList = new List<Bibliography>();
            List<Note> noteList = new List<Note>();
            
            // All notes are loaded with no filter or order. The user, deleted and reserve checks
            // happen per note below, so cost grows with the whole note table.
            noteList = noteDAL.SelectItemSetByQueryTerms(new QueryTerms(), new SortOrder());
            List<string> bibliographyIdList = new List<string>();
            foreach (Note note in noteList)
            {
                if (note.IsPDFNote)
                {
                    // A PDF note counts only if parsing its bibliography yields at least one note.
                    // A null result is treated the same as an empty one.
                    List<Note> noteSourceList = FDFParser.GetNoteList(note.BibliographyId);
                    if (noteSourceList == null || noteSourceList.Count <= 0)
                    {
                        continue;
                    }
                }
                Bibliography bibliography = GetBibliographyByBibliograpyId(note.BibliographyId);
                // A bibliography must be live, non-reserved and owned by the user. The note itself
                // must also be undeleted.
                if (bibliography != null && bibliography.Deleted == ItemDeleted.None && bibliography.Reserve == 0 && bibliography.UserId == userId && note.Deleted == ItemDeleted.None)
                {
                        // This deduplicates by id string, so the first qualifying note decides the
                        // position. Later notes on the same bibliography are skipped.
                        if (!bibliographyIdList.Contains(bibliography.BibliographyId.ToString()))
                        {
                            bibliographyList.Add(bibliography);
                            bibliographyIdList.Add(bibliography.BibliographyId.ToString());
                        }
                }
            }
            
            return bibliographyList;
        }
        public string GetBibliographyShowStr(Bibliography bibliography)
        {
            // A null bibliography yields an empty string instead of throwing.
            if (bibliography == null)
                return string.Empty;
            StringBuilder displayAuthorNameStr = new StringBuilder();
            StringBuilder bibliographyShowStr = new StringBuilder();
            if (bibliography.Authors != null)
            {
                foreach (Ixririo.EvleVo.Model.Author authorkey in bibliography.Authors)
                {
                    // Names are joined with a bare comma and no space.
                    displayAuthorNameStr.Append(authorkey.FullName + ",");
                }
                if (displayAuthorNameStr.Length > 0)
                {
                    // This drops the trailing comma, so "A,B," becomes "A,B". With no authors, the
                    // builder stays empty and nothing is removed.
                    displayAuthorNameStr.Remove(displayAuthorNameStr.Length - 1, 1);
                }
            }
            // The overload fills bibliographyShowStr in place, using the joined author names.
            GetBibliographyShowStr(bibliography, bibliographyShowStr, displayAuthorNameStr);

            return bibliographyShowStr.ToString();
        }
       
    }
}
