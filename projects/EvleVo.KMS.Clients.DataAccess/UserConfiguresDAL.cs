/*
 * Stores settings as key/value text pairs in the UserConfigures table of the database picked by
 * UserId. Insert and Update each run one parameterised statement, and reads go through
 * SelectItemSetByQueryTerms, which maps every returned row to a UserConfigures object.
 */
using System;
using System.Collections.Generic;
using EvleVo.KMS.Clients.Business;
using EvleVo.KMS.Clients.DataAccess.Databases;
using EvleVo.KMS.Clients.Model;

namespace EvleVo.KMS.Clients.DataAccess
{
    public class UserConfiguresDAL : PhysicalData<UserConfigures>
    {
        /// <summary>
        /// 选择
        /// </summary>
        private const string SQL_SELECT_CONFIGURES_ITEM_BYCITYID = "SELECT [Key], [Value] FROM UserConfigures WHERE Key = @Key";

        /// <summary>
        /// 插入
        /// </summary>
        private const string SQL_INSERT_CONFIGURES_ITEM = "INSERT INTO UserConfigures ([Key], [Value]) VALUES (@Key, @Value)";

        /// <summary>
        /// 更新
        /// </summary>
        private const string SQL_UPDATE_CONFIGURES_ITEM_BYCITYID = "UPDATE UserConfigures SET [Value]=@Value WHERE [Key]=@Key";

        /// <summary>
        /// Key and Value are bracketed because KEY and VALUE are reserved words in some SQL
        /// dialects. The {0} and {1} slots take the ToString text of the query terms and the sort
        /// order.
        /// </summary>
        private const string SQL_SELECT_CONFIGURES_ITEMS = "SELECT [Key], [Value] FROM UserConfigures {0} {1}";

        public override UserConfigures SelectItemByItemId(Guid itemId)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Adds a new pair without first checking whether the key already exists; whether a
        /// duplicate is rejected depends on the table itself.
        /// </summary>
        public override void Insert(UserConfigures item)
        {
            Database db = DatabaseFactory.CreateDatabase(UserId);

            using (System.Data.Common.DbCommand command = db.GetSqlStringCommand(SQL_INSERT_CONFIGURES_ITEM))
            {
                db.AddInParameter(command, "Key", System.Data.DbType.String, item.Key);
                db.AddInParameter(command, "Value", System.Data.DbType.String, item.Value);

                db.ExecuteNonQuery(command);
            }
        }

        /// <summary>
        /// Changes the value of an existing key only. If the key is absent, no row is affected and
        /// nothing is inserted, so new keys must go through Insert.
        /// </summary>
        public override void Update(UserConfigures item)
        {
            Database db = DatabaseFactory.CreateDatabase(UserId);

            using (System.Data.Common.DbCommand command = db.GetSqlStringCommand(SQL_UPDATE_CONFIGURES_ITEM_BYCITYID))
            {
                db.AddInParameter(command, "Key", System.Data.DbType.String, item.Key);
                db.AddInParameter(command, "Value", System.Data.DbType.String, item.Value);

                db.ExecuteNonQuery(command);
            }
        }

        public override void UpdateId(object item, object oldItem)
        {
            throw new NotImplementedException();
        }

        public override void UpdateByOldId(UserConfigures item)
        {
            throw new NotImplementedException();
        }


        public override void Delete(Guid itemId)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Returns every pair that matches the query terms, in the given sort order, or an empty
        /// list when none match.
        /// </summary>
        public override List<UserConfigures> SelectItemSetByQueryTerms(QueryTerms queryTerms, SortOrder sortOrder)
        {
            List<UserConfigures> items = new List<UserConfigures>();

            Database db = DatabaseFactory.CreateDatabase(UserId);
            System.Data.DataTable table = db.ExecuteDataSet(System.Data.CommandType.Text, string.Format(SQL_SELECT_CONFIGURES_ITEMS, queryTerms, sortOrder)).Tables[0];
            foreach (System.Data.DataRow row in table.Rows)
            {
                items.Add(CreateUserConfiguresByIDataReader(row));
            }
            return items;
        }

        public override List<UserConfigures> SelectItemSetByQueryTerms(QueryTerms queryTerms, SortOrder sortOrder, SearchedItemHandler OnSearchedItem)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// A NULL Key or Value leaves that property at its constructor value instead of turning it
        /// into empty text.
        /// </summary>
        private static UserConfigures CreateUserConfiguresByIDataReader(System.Data.DataRow reader)
        {
            UserConfigures item = new UserConfigures();
            if (reader["Key"] != DBNull.Value)
            {
                item.Key = reader["Key"].ToString();
            }
            if (reader["Value"] != DBNull.Value)
            {
                item.Value = reader["Value"].ToString();
            }
            return item;
        }

        public override void Delete(int itemId)
        {
            throw new NotImplementedException();
        }

        public override UserConfigures SelectItemByItemId(int itemId)
        {
            throw new NotImplementedException();
        }

        public override void Delete(int itemId, int groupId)
        {
            throw new NotImplementedException();
        }
    }
}
