using System;
using System.Collections.Generic;
using EvleVo.KMS.Clients.Configuration;
using Ixririo.EvleVo.Model;
using Bibliography = EvleVo.KMS.Clients.Model.Bibliography;

namespace EvleVo.KMS.Clients.Business
{
    // Written for the build from its callers (BibliographyBLL, ShareBibliographyBLL, the tree's
    // author and organisation nodes): an author row belongs to one bibliography.
    public class AuthorBLL
    {
        private static PhysicalData<Author> authorDAL = PhysicalData<Author>.GetInstance(UserContext.Current.UserId);

        public void Create(Author author, Guid bibliographyId)
        {
            Create(author, bibliographyId, true);
        }

        /// <summary>
        /// Stores the author under the bibliography; the bibliography's own synchronization
        /// carries its authors, so isShow queues nothing here.
        /// </summary>
        public void Create(Author author, Guid bibliographyId, bool isShow)
        {
            author.BibliographyId = bibliographyId;
            authorDAL.Insert(author);
        }

        public void Delete(Author author)
        {
            authorDAL.Delete(author.AuthorId);
        }

        /// <summary>
        /// Writes the author's IsSpell flag.
        /// </summary>
        public void UpdateSpell(Author author)
        {
            authorDAL.UpdateByOldId(author);
        }

        public List<Author> GetAuthorsByBibliographyId(Guid bibliographyId)
        {
            QueryTerms terms = new QueryTerms(new Term(typeof(Author), "BibliographyId", bibliographyId, MatchMode.Equals));
            return authorDAL.SelectItemSetByQueryTerms(terms, new SortOrder(new SortField(typeof(Author), "Order", SortDirection.Ascending)));
        }

        public List<Author> GetAuthorsByFullName(string fullName)
        {
            return authorDAL.SelectItemSetByQueryTerms(new QueryTerms(new Term(typeof(Author), "FullName", fullName, MatchMode.Contains)), new SortOrder());
        }

        /// <summary>
        /// The authors (or, with true, the organisations) of the user's bibliographies that are
        /// not deleted, ordered by full name.
        /// </summary>
        public List<Author> DisplayAuthors(bool isOrganization)
        {
            QueryTerms terms = new QueryTerms(new Term(typeof(Author), "IsOrganization", isOrganization, MatchMode.Equals));
            terms.Add(new Term(typeof(Author), "BibliographyId", new Term(typeof(Bibliography), "Deleted", ItemDeleted.None, MatchMode.Equals), MatchMode.In));
            return authorDAL.SelectItemSetByQueryTerms(terms, new SortOrder(new SortField(typeof(Author), "FullName", SortDirection.Ascending)));
        }
    }
}
