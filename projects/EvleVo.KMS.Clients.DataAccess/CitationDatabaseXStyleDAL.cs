/*
 * Adds and removes rows in the link table between citation databases and styles. Each call opens
 * its own Database for UserId and binds both ids as string parameters.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using EvleVo.KMS.Clients.Business;
using EvleVo.KMS.Clients.DataAccess.Databases;
using EvleVo.KMS.Clients.Model;

namespace EvleVo.KMS.Clients.DataAccess
{
    /// <summary>
    /// 引注库与引注样式对应关系数据访问类
    /// </summary>
    public class CitationDatabaseXStyleDAL : RelationshipData<CitationDatabaseXStyle>
    {
        /// <summary>
        /// Inserts one CitationDatabaseId and StyleId pair; no check for an existing pair is made
        /// before the INSERT.
        /// </summary>
        public override void Add(CitationDatabaseXStyle relationship)
        {
            Database db = DatabaseFactory.CreateDatabase(UserId);
            // The table name contains a hyphen and a caret, so it has to stay inside square
            // brackets.
            using (DbCommand cmd = db.GetSqlStringCommand(
                "INSERT INTO [Relationship-CitationDatabase^Style] (CitationDatabaseId, StyleId) VALUES (@CitationDatabaseId, @StyleId)"))
            {
                db.AddInParameter(cmd, "CitationDatabaseId", DbType.String, relationship.CitationDatabaseId);
                db.AddInParameter(cmd, "StyleId", DbType.String, relationship.StyleId);

                db.ExecuteNonQuery(cmd);
            }
        }

        /// <summary>
        /// Removes only the row matching both ids; a pair that is absent deletes nothing and raises
        /// no error.
        /// </summary>
        public override void Remove(CitationDatabaseXStyle relationship)
        {
            Database db = DatabaseFactory.CreateDatabase(UserId);
            using (DbCommand cmd = db.GetSqlStringCommand(
                "DELETE FROM [Relationship-CitationDatabase^Style] WHERE CitationDatabaseId = @CitationDatabaseId AND StyleId = @StyleId"))
            {
                db.AddInParameter(cmd, "CitationDatabaseId", DbType.String, relationship.CitationDatabaseId);
                db.AddInParameter(cmd, "StyleId", DbType.String, relationship.StyleId);

                db.ExecuteNonQuery(cmd);
            }
        }

        public override List<CitationDatabaseXStyle> SelectItemSetByQueryTerms(QueryTerms queryTerms, SortOrder sortOrder)
        {
            throw new NotImplementedException();
        }
    }
}
