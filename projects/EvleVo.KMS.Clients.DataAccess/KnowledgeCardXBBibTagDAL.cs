/*
 * Adds, removes and lists rows of the [Relationship-KnowledgeCard^Tag] link table, where each row
 * pairs a CardId with a BibTagId. Each method gets a database for the current UserId from
 * DatabaseFactory and runs one statement, so no state is kept between calls. The select formats
 * the QueryTerms and SortOrder text straight into the SQL and turns each returned row into an
 * object with the private mapper.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using EvleVo.KMS.Clients.DataAccess.Databases;
using Ixririo.EvleVo.Model;
using EvleVo.KMS.Clients.Business;

namespace EvleVo.KMS.Clients.DataAccess
{
    public class KnowledgeCardXBBibTagDAL : RelationshipData<KnowledgeCardXBBibTag>
    {
        public override void Add(KnowledgeCardXBBibTag knowledgecard)
        {
            Database database = DatabaseFactory.CreateDatabase(UserId);
            // Both values are bound by name as strings (DbType.String), so both IDs on the passed
            // object must be set before the insert.
            using (DbCommand commandCard = database.GetSqlStringCommand("INSERT INTO [Relationship-KnowledgeCard^Tag] (CardId, BibTagId) VALUES (@CardId, @BibTagId)"))
            {
                database.AddInParameter(commandCard, "CardId", DbType.String, knowledgecard.CardId);
                database.AddInParameter(commandCard, "BibTagId", DbType.String, knowledgecard.BibTagId);
                database.ExecuteNonQuery(commandCard);
            }
        }

        public override void Remove(KnowledgeCardXBBibTag knowledgecard)
        {
            Database database = DatabaseFactory.CreateDatabase(UserId);
            // The match is on both columns, so only this exact card/tag pairing is removed; when
            // no row matches, the statement changes nothing.
            using (DbCommand commandRelationShip = database.GetSqlStringCommand("DELETE FROM [Relationship-KnowledgeCard^Tag] WHERE CardId = @CardId and BibTagId = @BibTagId"))
            {
                database.AddInParameter(commandRelationShip, "CardId", DbType.String, knowledgecard.CardId);
                database.AddInParameter(commandRelationShip, "BibTagId", DbType.String, knowledgecard.BibTagId);
                database.ExecuteNonQuery(commandRelationShip);
            }
        }

        public override List<KnowledgeCardXBBibTag> SelectItemSetByQueryTerms(QueryTerms queryTerms, SortOrder sortOrder)
        {
            List<KnowledgeCardXBBibTag> resultlist = new List<KnowledgeCardXBBibTag>();
            Database database = DatabaseFactory.CreateDatabase(UserId);
            // string.Format uses each argument's ToString text, and a null argument formats as
            // empty text. With no terms and no sort, the result is a plain select of every link
            // row.
            using (IDataReader reader = database.ExecuteReader(System.Data.CommandType.Text, string.Format("SELECT CardId, BibTagId FROM [Relationship-KnowledgeCard^Tag] {0} {1}", queryTerms, sortOrder)))
            {
                while (reader.Read())
                {
                    resultlist.Add(CreateKnowledgeCardXKeywordByIDataReader(reader));
                }
            }
            return resultlist;
        }

        private static KnowledgeCardXBBibTag CreateKnowledgeCardXKeywordByIDataReader(IDataReader reader)
        {
            KnowledgeCardXBBibTag knowledgecard = new KnowledgeCardXBBibTag();
            // new Guid throws FormatException when the column text is not a GUID; a NULL column
            // gives empty text and also throws.
            knowledgecard.CardId = new Guid(reader["CardId"].ToString());
            knowledgecard.BibTagId = new Guid(reader["BibTagId"].ToString());
            return knowledgecard;
        }
    }
}
