namespace EvleVo.KMS.Clients.Business
{
    using EvleVo.KMS.Clients.Configuration;
    using EvleVo.KMS.Clients.Model;
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// file和bib关系
    /// </summary>
    public class FileXBibBll
    {
        /// <summary>
        /// The store is bound to the user id read when the class is first touched, so a later
        /// change of UserContext.Current does not reach it.
        /// </summary>
        static PhysicalData<FileXBib> fileXBibDAl = PhysicalData<FileXBib>.GetInstance(UserContext.Current.UserId);

        /// <summary>
        /// Gets the file x bibs.
        /// </summary>
        /// <returns></returns>
        public static List<FileXBib> GetFileXBibs()
        {
            // Results come back ordered by DateCreated.
            SortOrder sortorder = new SortOrder(new SortField(typeof(FileXBib), "DateCreated"));
            return fileXBibDAl.SelectItemSetByQueryTerms(new QueryTerms(), sortorder);
        }

        /// <summary>
        /// Updates the file X bib.
        /// </summary>
        /// <param name="item">The item.</param>
        public static void UpdateFileXBib(FileXBib item)
        {
            fileXBibDAl.Update(item);
        }

        /// <summary>
        /// Dels the file X bib by id.
        /// </summary>
        /// <param name="id">The id.</param>
        public static void DelFileXBibById(Guid id)
        {
            fileXBibDAl.Delete(id);
        }

        /// <summary>
        /// Adds the file X bib.
        /// </summary>
        /// <param name="bibId">The bib id.</param>
        /// <param name="localFullTextPath">The local full text item.</param>
        public static void AddFileXBib(Guid bibId, string localFullTextPath)
        {
            // Both terms must match exactly, so the same path under another bibliography counts as
            // a separate link.
            QueryTerms queryTerms = new QueryTerms(new Term(typeof(FileXBib), "BibliographyId", bibId, MatchMode.Equals));
            queryTerms.Add(new Term(typeof(FileXBib), "LocalPath", localFullTextPath, MatchMode.Equals));
            SortOrder sortOrder = new SortOrder();
            List<FileXBib> fileXBibs = fileXBibDAl.SelectItemSetByQueryTerms(queryTerms, sortOrder);
            // A link is inserted only when none exists for this bibliography and path, so calling
            // this twice adds one row.
            if (fileXBibs == null || fileXBibs.Count == 0)
            {
                FileXBib fileXBib = new FileXBib { BibliographyId = bibId, Id = Guid.NewGuid(), LocalPath = localFullTextPath };
                fileXBibDAl.Insert(fileXBib);
            }
        }
    }
}
