/*
 * Stores configuration as key/value text pairs in the SystemConfigures table, using the database
 * that DatabaseFactory selects for the inherited UserId. Insert adds a pair, Update rewrites the
 * value for an existing key, and SelectItemSetByQueryTerms fills a query template and maps each
 * row through a DataRow mapper. Every lookup by id and every delete throws
 * NotImplementedException, so pairs can only be found through the query-terms search.
 */
using System;
using System.Data;
using System.Data.Common;
using EvleVo.KMS.Clients.Business;
using EvleVo.KMS.Clients.DataAccess.Databases;
using EvleVo.KMS.Clients.Model;

namespace EvleVo.KMS.Clients.DataAccess
{
    public class SystemConfiguresDAL :
        PhysicalData<SystemConfigures>
    {
        #region SQL Command Template

        private const string SQL_SELECT_CONFIGURES_ITEM_BYCITYID =
            @"SELECT [Key], [Value] FROM SystemConfigures WHERE Key = @Key";

        /// <summary>
        /// Key and Value are wrapped in square brackets so that they are read as column names.
        /// </summary>
        private const string SQL_INSERT_CONFIGURES_ITEM =
            @"INSERT INTO SystemConfigures ([Key], [Value]) VALUES (@Key, @Value)";

        /// <summary>
        /// Changes only Value; the row is chosen by Key.
        /// </summary>
        private const string SQL_UPDATE_CONFIGURES_ITEM_BYCITYID =
            @"UPDATE SystemConfigures SET [Value]=@Value WHERE [Key]=@Key";

        /// <summary>
        /// {0} and {1} receive the string forms of the query terms and sort order.
        /// </summary>
        private const string SQL_SELECT_CONFIGURES_ITEMS =
            @"SELECT [Key], [Value] FROM SystemConfigures {0} {1}";

        #endregion

        public override SystemConfigures SelectItemByItemId(Guid itemId)
        {
            throw new NotImplementedException();
        }
        /// <summary>
        /// Adds a new key/value pair; no existing row is replaced by this statement.
        /// </summary>
        public override void Insert(SystemConfigures item)
        {
            Database database = DatabaseFactory.CreateDatabase(base.UserId);

            using (DbCommand dbCommand = database.GetSqlStringCommand(SQL_INSERT_CONFIGURES_ITEM))
            {
                database.AddInParameter(dbCommand, "Key", DbType.String, item.Key);
                database.AddInParameter(dbCommand, "Value", DbType.String, item.Value);
                database.ExecuteNonQuery(dbCommand);
            }
        }
        /// <summary>
        /// If no row has this Key, the statement changes nothing and no row is inserted, so a new
        /// key must go through Insert.
        /// </summary>
        public override void Update(SystemConfigures item)
        {
            Database database = DatabaseFactory.CreateDatabase(base.UserId);
            using (DbCommand dbCommand = database.GetSqlStringCommand(SQL_UPDATE_CONFIGURES_ITEM_BYCITYID))
            {
                database.AddInParameter(dbCommand, "Key", DbType.String, item.Key);
                database.AddInParameter(dbCommand, "Value", DbType.String, item.Value);
                database.ExecuteNonQuery(dbCommand);
            }
        }
        public override void UpdateId(object item, object oldItem)
        {
            throw new NotImplementedException();
        }
        public override void UpdateByOldId(SystemConfigures item)
        {
            throw new NotImplementedException();
        }
        public override void Delete(Guid itemId)
        {
            throw new NotImplementedException();
        }
        /// <summary>
        /// Builds the select from the template, reads the first table of the DataSet and maps each
        /// row. An empty result gives an empty list.
        /// </summary>
        public override System.Collections.Generic.List<SystemConfigures> SelectItemSetByQueryTerms(QueryTerms queryTerms, SortOrder sortOrder)
        {
            System.Collections.Generic.List<SystemConfigures> userConfigListInfoList
                = new System.Collections.Generic.List<SystemConfigures>();
            Database database = DatabaseFactory.CreateDatabase(base.UserId);
            DataSet ds = database.ExecuteDataSet(CommandType.Text,
                string.Format(SQL_SELECT_CONFIGURES_ITEMS, queryTerms, sortOrder));
            foreach (DataRow rdr in ds.Tables[0].Rows)
                userConfigListInfoList.Add(CreateUserConfiguresByIDataReader(rdr));
            return userConfigListInfoList;
        }
        public override System.Collections.Generic.List<SystemConfigures> SelectItemSetByQueryTerms(QueryTerms queryTerms, SortOrder sortOrder, SearchedItemHandler OnSearchedItem)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Key and Value are copied only when not DBNull, so a null column leaves that property at
        /// its default.
        /// </summary>
        private static SystemConfigures CreateUserConfiguresByIDataReader(DataRow reader)
        {
            SystemConfigures item = new SystemConfigures();
            if (reader["Key"] != DBNull.Value)
                item.Key = reader["Key"].ToString();

            if (reader["Value"] != DBNull.Value)
                item.Value = reader["Value"].ToString();
            return item;
        }

        public override void Delete(int itemId)
        {
            throw new NotImplementedException();
        }

        public override SystemConfigures SelectItemByItemId(int itemId)
        {
            throw new NotImplementedException();
        }

        public override void Delete(int itemId, int groupId)
        {
            throw new NotImplementedException();
        }
    }
}
