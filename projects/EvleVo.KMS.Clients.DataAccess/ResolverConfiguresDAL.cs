/*
 * Stores key/value settings for resolvers in the ResolverConfigures table, with each row keyed by
 * a ResolverID and a Key. Every method opens the default database from DatabaseFactory rather than
 * a per-user one. Reads go through two mappers with the same logic: one for IDataReader results
 * and one for DataSet rows. A column that is DBNull leaves the matching property at its default.
 */
using System;
using System.Collections.Generic;
using EvleVo.KMS.Clients.Business;
using EvleVo.KMS.Clients.DataAccess.Databases;
using System.Data.Common;
using System.Data;

namespace EvleVo.KMS.Clients.DataAccess
{
    public class ResolverConfiguresDAL : PhysicalData<Model.ResolverConfigures>
    {
        #region "实现基类
        // The SQL
        private const string SQL_SELECT_RESOLVERCONFIGURES_ITEM_BYFIELDID = "SELECT ResolverID, Key, Value FROM ResolverConfigures WHERE ResolverID = @ResolverID";
        /// <summary>
        /// One call adds one key/value row for a resolver.
        /// </summary>
        private const string SQL_INSERT_RESOLVERCONFIGURES_ITEM = "INSERT INTO ResolverConfigures(ResolverID, Key, Value) VALUES (@ResolverID, @Key, @Value)";
        /// <summary>
        /// Changes only Value; the row is located by ResolverID and Key together.
        /// </summary>
        private const string SQL_UPDATE_RESOLVERCONFIGURES_ITEM_BYFILEDID = "UPDATE ResolverConfigures SET Value=@Value WHERE ResolverID = @ResolverID and Key=@Key";
        /// <summary>
        /// Filters on ResolverID alone, so every key of that resolver is removed.
        /// </summary>
        private const string SQL_DELETE_RESOLVERCONFIGURES_ITEM_BYFILEDID = "DELETE FROM ResolverConfigures WHERE ResolverID = @ResolverID";
        /// <summary>
        /// {0} receives the query-terms text and {1} the sort text.
        /// </summary>
        private const string SQL_SELECT_RESOLVERCONFIGURES_ITEMS = "SELECT ResolverID, Key, Value FROM ResolverConfigures {0} {1}";

        public override Model.ResolverConfigures SelectItemByItemId(Guid itemId)
        {
            Database db = DatabaseFactory.CreateDatabase();
            using (DbCommand dc = db.GetSqlStringCommand(SQL_SELECT_RESOLVERCONFIGURES_ITEM_BYFIELDID))
            {
                // The Guid is bound with DbType.String, so it is compared against ResolverID as
                // text.
                db.AddInParameter(dc, "ResolverID", DbType.String, itemId);
                using (IDataReader dr = db.ExecuteReader(dc))
                {
                    // A resolver can own several key rows, but only the first row read is
                    // returned.
                    if (dr.Read())
                    {
                        Model.ResolverConfigures resolverConfigures = CreateResolverConfiguresByIDataReader(dr);
                        return resolverConfigures;
                    }
                }
            }

            // Null means no row exists for that ResolverID.
            return null;
        }


        public override void Insert(Model.ResolverConfigures item)
        {
            Database db = DatabaseFactory.CreateDatabase();
            using (DbCommand dc = db.GetSqlStringCommand(SQL_INSERT_RESOLVERCONFIGURES_ITEM))
            {
                db.AddInParameter(dc, "ResolverID", DbType.String, item.ResolverID);
                db.AddInParameter(dc, "Key", DbType.String, item.Key);
                db.AddInParameter(dc, "Value", DbType.String, item.Value);
                db.ExecuteNonQuery(dc);
            }
        }

        public override void Update(Model.ResolverConfigures item)
        {
            Database db = DatabaseFactory.CreateDatabase();
            using (DbCommand dc = db.GetSqlStringCommand(SQL_UPDATE_RESOLVERCONFIGURES_ITEM_BYFILEDID))
            {
                // All three values are bound, but ResolverID and Key only select the row to
                // change.
                db.AddInParameter(dc, "ResolverID", DbType.String, item.ResolverID);
                db.AddInParameter(dc, "Key", DbType.String, item.Key);
                db.AddInParameter(dc, "Value", DbType.String, item.Value);
                db.ExecuteNonQuery(dc);
            }
        }

        /// <summary>
        /// itemId is a ResolverID, not a single row's key.
        /// </summary>
        public override void Delete(Guid itemId)
        {
            Database db = DatabaseFactory.CreateDatabase();
            using (DbCommand dc = db.GetSqlStringCommand(SQL_DELETE_RESOLVERCONFIGURES_ITEM_BYFILEDID))
            {
                db.AddInParameter(dc, "ResolverID", DbType.String, itemId);
                db.ExecuteNonQuery(dc);
            }
        }

        public override List<Model.ResolverConfigures> SelectItemSetByQueryTerms(QueryTerms queryTerms, SortOrder sortOrder)
        {
            List<Model.ResolverConfigures> ResolverList = new List<Model.ResolverConfigures>();
            Database db = DatabaseFactory.CreateDatabase();
            // Both objects are inserted through their ToString text into the select.
            String SelectCmdText = String.Format(SQL_SELECT_RESOLVERCONFIGURES_ITEMS, queryTerms, sortOrder);
            DataSet ResolverDataSet = db.ExecuteDataSet(CommandType.Text, SelectCmdText);
            foreach (DataRow row in ResolverDataSet.Tables[0].Rows)
            {
                ResolverList.Add(CreateResolverConfiguresByIDataReader(row));
            }
            return ResolverList;
        }

        /// <summary>
        /// Each column is checked for DBNull before conversion, and ResolverID is rebuilt from its
        /// text as a Guid.
        /// </summary>
        private static Model.ResolverConfigures CreateResolverConfiguresByIDataReader(IDataReader reader)
        {
            Model.ResolverConfigures resolverConfigures = new Model.ResolverConfigures();
            if (reader["ResolverID"] != DBNull.Value)
            {
                resolverConfigures.ResolverID = new Guid(reader["ResolverID"].ToString());
            }
            if (reader["Key"] != DBNull.Value)
            {
                resolverConfigures.Key = reader["Key"].ToString();
            }
            if (reader["Value"] != DBNull.Value)
            {
                resolverConfigures.Value = reader["Value"].ToString();
            }
            return resolverConfigures;
        }

        /// <summary>
        /// Same mapping as the IDataReader overload, applied to rows of the DataSet.
        /// </summary>
        private static Model.ResolverConfigures CreateResolverConfiguresByIDataReader(DataRow reader)
        {
            Model.ResolverConfigures resolverConfigures = new Model.ResolverConfigures();
            if (reader["ResolverID"] != DBNull.Value)
            {
                resolverConfigures.ResolverID = new Guid(reader["ResolverID"].ToString());
            }
            if (reader["Key"] != DBNull.Value)
            {
                resolverConfigures.Key = reader["Key"].ToString();
            }
            if (reader["Value"] != DBNull.Value)
            {
                resolverConfigures.Value = reader["Value"].ToString();
            }
            return resolverConfigures;
        }
        #endregion "
    }
}
