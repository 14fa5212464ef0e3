/*
 * Stores and reads links between a bibliography and a keyword in the
 * [Relationship-Bibliography^Keyword] table, together with the keyword's Order and an IsForeign
 * flag. Add writes all four columns and Remove deletes by the id pair, each through a new database
 * for the current UserId. SelectItemSetByQueryTerms runs a SELECT extended with the text of its
 * query terms and sort order and turns each row into a BibliographyXKeyword. No state is kept
 * between calls.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using EvleVo.KMS.Clients.DataAccess.Databases;
using EvleVo.KMS.Clients.Model;
using EvleVo.KMS.Clients.Business;
using EvleVo.KMS.Clients.Resources;

namespace EvleVo.KMS.Clients.DataAccess
{
    public class BibliographyXKeywordDAL : RelationshipData<BibliographyXKeyword>
    {
        #region Update Action
        public override void Add(BibliographyXKeyword relationship)
        {
            Database database = DatabaseFactory.CreateDatabase(this.UserId);
            // Order is written as a double-quoted identifier because ORDER is an SQL keyword; the
            // SELECT quotes it the same way.
            using (DbCommand command = database.GetSqlStringCommand("INSERT INTO [Relationship-Bibliography^Keyword] (BibliographyId, KeywordId, \"Order\", IsForeign) VALUES (@BibliographyId, @KeywordId, @Order, @IsForeign)"))
            {
                database.AddInParameter(command, "BibliographyId", DbType.String, relationship.BibliographyId);
                database.AddInParameter(command, "KeywordId", DbType.String, relationship.KeywordId);
                database.AddInParameter(command, "Order", DbType.Int32, relationship.Order);
                database.AddInParameter(command, "IsForeign", DbType.Boolean, relationship.IsForeign);
                database.ExecuteNonQuery(command);
            }
        }

        public override void Remove(BibliographyXKeyword relationship)
        {
            Database database = DatabaseFactory.CreateDatabase(this.UserId);
            // Order and IsForeign take no part in the match, so every row with this id pair is
            // deleted whatever position or flag it holds.
            using (DbCommand command = database.GetSqlStringCommand("DELETE FROM [Relationship-Bibliography^Keyword] WHERE BibliographyId = @BibliographyId and KeywordId = @KeywordId"))
            {
                database.AddInParameter(command, "BibliographyId", DbType.String, relationship.BibliographyId);
                database.AddInParameter(command, "KeywordId", DbType.String, relationship.KeywordId);
                database.ExecuteNonQuery(command);
            }
        }
        #endregion

        #region Select Action
        public override List<BibliographyXKeyword> SelectItemSetByQueryTerms(QueryTerms queryTerms, SortOrder sortOrder)
        {
            List<BibliographyXKeyword> items = new List<BibliographyXKeyword>();

            Database database = DatabaseFactory.CreateDatabase(this.UserId);
            using (IDataReader reader = database.ExecuteReader(CommandType.Text, string.Format("SELECT BibliographyId, KeywordId, \"Order\", IsForeign FROM [Relationship-Bibliography^Keyword] {0} {1}", queryTerms, sortOrder)))
            {
                while (reader.Read())
                {
                    // Each row is mapped as soon as it is read, so a bad value in any row throws
                    // and the items already collected are discarded with the local list.
                    items.Add(BibliographyXKeywordDAL.CreateBibliographyXKeywordByIDataReader(reader));
                }
            }

            return items;
        }

        static BibliographyXKeyword CreateBibliographyXKeywordByIDataReader(IDataReader reader)
        {
            BibliographyXKeyword item = new BibliographyXKeyword();

            item.BibliographyId = new Guid(reader["BibliographyId"].ToString());
            item.KeywordId = new Guid(reader["KeywordId"].ToString());
            // Order and IsForeign are parsed from their string forms: Order must render as an
            // integer and IsForeign as "True" or "False" in any case, otherwise int.Parse or
            // bool.Parse throws FormatException; a NULL renders as an empty string and throws too.
            item.Order = int.Parse(reader["Order"].ToString());
            item.IsForeign = bool.Parse(reader["IsForeign"].ToString());

            return item;
        }
        #endregion
    }
}
