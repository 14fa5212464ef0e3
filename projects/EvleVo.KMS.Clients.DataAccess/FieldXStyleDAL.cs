/*
 * Adds and removes rows of the field-to-style link table, one row for each FieldId and StyleId
 * pair. Each call opens its own per-user Database and runs a single parameterized statement.
 */
using EvleVo.KMS.Clients.Business;
using EvleVo.KMS.Clients.DataAccess.Databases;
using EvleVo.KMS.Clients.Model;
using System;
using System.Data;
using System.Data.Common;

namespace EvleVo.KMS.Clients.DataAccess
{
    public class FieldXStyleDAL : RelationshipData<FieldXStyle>
    {

        public override void Add(FieldXStyle relationship)
        {
            Database database = DatabaseFactory.CreateDatabase(this.UserId);
            // The table name is bracketed because it contains the '-' and '^' characters.
            using (DbCommand dbCommand = database.GetSqlStringCommand("INSERT INTO [Relationship-Field^Style] (FieldId, StyleId) VALUES (@FieldId, @StyleId)"))
            {
                database.AddInParameter(dbCommand, "FieldId", DbType.String, relationship.FieldId);
                database.AddInParameter(dbCommand, "StyleId", DbType.String, relationship.StyleId);

                // Nothing checks whether the pair is already linked before the insert runs.
                database.ExecuteNonQuery(dbCommand);
            }
        }

        public override void Remove(FieldXStyle relationship)
        {
            Database database = DatabaseFactory.CreateDatabase(this.UserId);
            // The WHERE clause matches on both ids, so every row holding this exact pair is
            // deleted, and no other link of the same field or style is touched.
            using (DbCommand dbCommand = database.GetSqlStringCommand("DELETE FROM [Relationship-Field^Style] WHERE FieldId = @FieldId AND StyleId = @StyleId"))
            {
                database.AddInParameter(dbCommand, "FieldId", DbType.String, relationship.FieldId);
                database.AddInParameter(dbCommand, "StyleId", DbType.String, relationship.StyleId);
                database.ExecuteNonQuery(dbCommand);
            }
        }
    }
}
