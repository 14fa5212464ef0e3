/*
 * Reads citation databases through a PhysicalData<CitationDatabase> provider that all instances
 * share. It can return every database, one database by id, or the databases linked to a style.
 */
using System;
using System.Collections.Generic;

using EvleVo.KMS.Clients;
using EvleVo.KMS.Clients.Model;

using Configuration = EvleVo.KMS.Clients.Configuration;

namespace EvleVo.KMS.Clients.Business
{
    public class CitationDatabaseBLL
    {
        /// <summary>
        /// Bound once, when the class is first used, to the user current at that moment.
        /// GetInstance returns the same cached provider for each type and user, and returns null if
        /// the data provider assembly holds no matching subclass.
        /// </summary>
        private static PhysicalData<CitationDatabase> citationDatabaseDAL = PhysicalData<CitationDatabase>.GetInstance(Configuration.UserContext.Current.UserId);

        public List<CitationDatabase> GetCitationDatabases()
        {
            return citationDatabaseDAL.SelectItemSetByQueryTerms(new QueryTerms(), new SortOrder());
        }

        public object GetCitationDatabase(Guid citationDatabaseId)
        {
            return citationDatabaseDAL.SelectItemByItemId(citationDatabaseId);
        }

        public List<CitationDatabase> GetCitationDatabasesByStyleId(Guid styleId)
        {
            QueryTerms queryTerms = new QueryTerms(new Term(typeof(CitationDatabase), "CitationDatabaseId", new Term(typeof(CitationDatabaseXStyle), "StyleId", styleId, MatchMode.Equals), MatchMode.In));
            return citationDatabaseDAL.SelectItemSetByQueryTerms(queryTerms, new SortOrder());
        }

        public void Create(CitationDatabase citationDatabase)
        {
            if (citationDatabase == null)
            {
                throw new ArgumentNullException("citationDatabase");
            }
        }

    }
}
