/*
 * Stores and reads links between a bibliography and a BibTag in the
 * [Relationship-Bibliography^Tag] table, one row per pair. Add and Remove each open a database for
 * the current UserId and run a parameterized insert or delete keyed on both ids.
 * SelectItemSetByQueryTerms appends the text of its query terms and sort order to a fixed SELECT
 * and maps every returned row back into a BibliographyXBibTag. No state is kept between calls.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using EvleVo.KMS.Clients.DataAccess.Databases;
using Ixririo.EvleVo.Model;
using EvleVo.KMS.Clients.Business;
using EvleVo.KMS.Clients.Resources;

namespace EvleVo.KMS.Clients.DataAccess
{
    public class BibliographyXBibTagDAL : RelationshipData<BibliographyXBibTag>
    {
        #region Update Action
        public override void Add(BibliographyXBibTag relationship)
        {
            Database database = DatabaseFactory.CreateDatabase(this.UserId);
            using (DbCommand command = database.GetSqlStringCommand("INSERT INTO [Relationship-Bibliography^Tag] (BibliographyId, BibTagId) VALUES (@BibliographyId, @BibTagId)"))
            {
                database.AddInParameter(command, "BibliographyId", DbType.String, relationship.BibliographyId);
                database.AddInParameter(command, "BibTagId", DbType.String, relationship.BibTagId);
                database.ExecuteNonQuery(command);
            }
        }

        public override void Remove(BibliographyXBibTag relationship)
        {
            Database database = DatabaseFactory.CreateDatabase(this.UserId);
            // Both ids must match, so only this one link is removed and the bibliography's other
            // tags stay; a pair with no row deletes nothing and raises no error.
            using (DbCommand command = database.GetSqlStringCommand("DELETE FROM [Relationship-Bibliography^Tag] WHERE BibliographyId = @BibliographyId and BibTagId = @BibTagId"))
            {
                database.AddInParameter(command, "BibliographyId", DbType.String, relationship.BibliographyId);
                database.AddInParameter(command, "BibTagId", DbType.String, relationship.BibTagId);
                database.ExecuteNonQuery(command);
            }
        }
        #endregion

        #region Select Action
        public override List<BibliographyXBibTag> SelectItemSetByQueryTerms(QueryTerms queryTerms, SortOrder sortOrder)
        {
            List<BibliographyXBibTag> items = new List<BibliographyXBibTag>();

            Database database = DatabaseFactory.CreateDatabase(this.UserId);
            // The string forms of queryTerms and sortOrder are placed right after the table name,
            // so if both render empty every row is returned in the order the database gives.
            using (IDataReader reader = database.ExecuteReader(CommandType.Text, string.Format("SELECT BibliographyId, BibTagId FROM [Relationship-Bibliography^Tag] {0} {1}", queryTerms, sortOrder)))
            {
                while (reader.Read())
                {
                    items.Add(BibliographyXBibTagDAL.CreateBibliographyXKeywordByIDataReader(reader));
                }
            }
            return items;
        }

        static BibliographyXBibTag CreateBibliographyXKeywordByIDataReader(IDataReader reader)
        {
            BibliographyXBibTag item = new BibliographyXBibTag();

            // Each id is read through ToString and parsed back, so the column must hold a
            // well-formed Guid; a NULL renders as an empty string and new Guid throws
            // FormatException.
            item.BibliographyId = new Guid(reader["BibliographyId"].ToString());
            item.BibTagId = new Guid(reader["BibTagId"].ToString());
            return item;
        }
        #endregion
    }
}
