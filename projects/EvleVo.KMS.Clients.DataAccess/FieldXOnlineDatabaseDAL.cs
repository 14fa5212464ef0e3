/*
 * Stores links between fields and online databases in a two-column table. Add and Remove each
 * write or delete one pair, and the list read returns pairs filtered and sorted by caller-supplied
 * clauses. Each method creates its own Database for UserId; the list read streams through an
 * IDataReader and passes each row to the private mapper.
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
    /// 临时域与在线数据库对应关系数据访问类
    /// </summary>
    public class FieldXOnlineDatabaseDAL : RelationshipData<FieldXOnlineDatabase>
    {
        /// <summary>
        /// Inserts one FieldId and OnlineDatabaseId pair, with no check for an existing pair first.
        /// </summary>
        public override void Add(FieldXOnlineDatabase relationship)
        {
            Database db = DatabaseFactory.CreateDatabase(UserId);
            using (DbCommand cmd = db.GetSqlStringCommand(
                "INSERT INTO [Relationship-Field^OnlineDatabase] (FieldId, OnlineDatabaseId) VALUES (@FieldId, @OnlineDatabaseId)"))
            {
                db.AddInParameter(cmd, "FieldId", DbType.String, relationship.FieldId);
                db.AddInParameter(cmd, "OnlineDatabaseId", DbType.String, relationship.OnlineDatabaseId);

                db.ExecuteNonQuery(cmd);
            }
        }

        /// <summary>
        /// Deletes the row only when both FieldId and OnlineDatabaseId match; otherwise nothing is
        /// removed and no error is raised.
        /// </summary>
        public override void Remove(FieldXOnlineDatabase relationship)
        {
            Database db = DatabaseFactory.CreateDatabase(UserId);
            using (DbCommand cmd = db.GetSqlStringCommand(
                "DELETE FROM [Relationship-Field^OnlineDatabase] WHERE FieldId = @FieldId AND OnlineDatabaseId = @OnlineDatabaseId"))
            {
                db.AddInParameter(cmd, "FieldId", DbType.String, relationship.FieldId);
                db.AddInParameter(cmd, "OnlineDatabaseId", DbType.String, relationship.OnlineDatabaseId);

                db.ExecuteNonQuery(cmd);
            }
        }

        /// <summary>
        /// The text of queryTerms fills {0} and that of sortOrder fills {1} after the table name;
        /// null arguments become empty strings, so every pair comes back.
        /// </summary>
        public override List<FieldXOnlineDatabase> SelectItemSetByQueryTerms(QueryTerms queryTerms, SortOrder sortOrder)
        {
            List<FieldXOnlineDatabase> items = new List<FieldXOnlineDatabase>();
            Database db = DatabaseFactory.CreateDatabase(UserId);
            using (IDataReader reader = db.ExecuteReader(CommandType.Text,
                string.Format("SELECT FieldId, OnlineDatabaseId FROM [Relationship-Field^OnlineDatabase] {0} {1}",
                    queryTerms, sortOrder)))
            {
                // The reader is read to the end and disposed before the list is returned; an empty
                // result yields an empty list, never null.
                while (reader.Read())
                {
                    items.Add(CreateFieldXOnlineDatabaseByIDataReader(reader));
                }
            }
            return items;
        }

        /// <summary>
        /// Both columns must hold values: ToString on DBNull gives an empty string, which the Guid
        /// constructor rejects with an exception.
        /// </summary>
        private static FieldXOnlineDatabase CreateFieldXOnlineDatabaseByIDataReader(IDataReader reader)
        {
            FieldXOnlineDatabase item = new FieldXOnlineDatabase();
            item.FieldId = new Guid(reader["FieldId"].ToString());
            item.OnlineDatabaseId = new Guid(reader["OnlineDatabaseId"].ToString());
            return item;
        }
    }
}
