/*
 * Stores synchronization records, each tying an item id and item type to an operation type and a
 * creation time, in the Synchronization table. Each working method asks
 * DatabaseFactory.CreateDatabase for the handle of the user given by UserId, builds one command
 * and runs it. Ids and enum values are bound as strings. When reading,
 * CreateSynchronizationByIDataReader turns that stored text back into Guids and enum values.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;

using EvleVo.KMS.Clients.DataAccess.Databases;
using EvleVo.KMS.Clients.Model;

namespace EvleVo.KMS.Clients.DataAccess
{
    /// <summary>
    /// 类。 [SynchronizationDAL]数据访问类
    /// </summary>
    public class SynchronizationDAL : EvleVo.KMS.Clients.Business.PhysicalData<EvleVo.KMS.Clients.Model.Synchronization>
    {
        private const string SQL_SELECT_SYNCHRONIZATION_ITEM_BYSYNCHRONIZATIONID = "SELECT SynchronizationId, ItemType, ItemId, OperationType, DateCreated FROM Synchronization WHERE SynchronizationId = @SynchronizationId";
        private const string SQL_INSERT_SYNCHRONIZATION_ITEM = "INSERT INTO Synchronization (SynchronizationId, ItemType, ItemId, OperationType, DateCreated) VALUES (@SynchronizationId, @ItemType, @ItemId, @OperationType, @DateCreated)";
        private const string SQL_UPDATE_SYNCHRONIZATION_ITEM_BYSYNCHRONIZATIONID = "UPDATE Synchronization SET ItemType = @ItemType, ItemId = @ItemId, OperationType = @OperationType, DateCreated = @DateCreated WHERE SynchronizationId = @SynchronizationId";
        private const string SQL_DELETE_SYNCHRONIZATION_ITEM_BYSYNCHRONIZATIONID = "DELETE FROM Synchronization WHERE SynchronizationId = @SynchronizationId";
        /// <summary>
        /// The {0} and {1} slots take the text that the query terms and sort order produce, placed
        /// directly after the table name.
        /// </summary>
        private const string SQL_SELECT_SYNCHRONIZATION_ITEMS = "SELECT SynchronizationId, ItemType, ItemId, OperationType, DateCreated FROM Synchronization {0} {1}";

        #region 插入/更新/删除

        /// <summary>
        /// 插入Synchronization信息
        /// </summary>
        /// <param name="Synchronization">Synchronization集合</param>
        public override void Insert(EvleVo.KMS.Clients.Model.Synchronization item)
        {
            // Gets the factory's cached handle; a UserId other than the cached user's makes the
            // factory replace it before returning.
            Database database = DatabaseFactory.CreateDatabase(UserId);
            using (DbCommand command = database.GetSqlStringCommand(SQL_INSERT_SYNCHRONIZATION_ITEM))
            {
                // Guids and enum values are bound as DbType.String, the text form that
                // CreateSynchronizationByIDataReader parses back.
                database.AddInParameter(command, "SynchronizationId", DbType.String, item.SynchronizationId);
                database.AddInParameter(command, "ItemType", DbType.String, item.ItemType);
                database.AddInParameter(command, "ItemId", DbType.String, item.ItemId);
                database.AddInParameter(command, "OperationType", DbType.String, item.OperationType);
                database.AddInParameter(command, "DateCreated", DbType.DateTime, item.DateCreated);

                // The affected row count is not read, so the method returns normally whether or
                // not a row was written.
                database.ExecuteNonQuery(command);
            }
        }

        /// <summary>
        /// 更新Synchronization信息
        /// </summary>
        /// <param name="Synchronization">Synchronization结构</param>
        public override void Update(EvleVo.KMS.Clients.Model.Synchronization item)
        {
            Database database = DatabaseFactory.CreateDatabase(UserId);
            using (DbCommand command = database.GetSqlStringCommand(SQL_UPDATE_SYNCHRONIZATION_ITEM_BYSYNCHRONIZATIONID))
            {
                // Every column except the key is overwritten from the item. If no row has this
                // SynchronizationId, nothing changes and no error is raised.
                database.AddInParameter(command, "SynchronizationId", DbType.String, item.SynchronizationId);
                database.AddInParameter(command, "ItemType", DbType.String, item.ItemType);
                database.AddInParameter(command, "ItemId", DbType.String, item.ItemId);
                database.AddInParameter(command, "OperationType", DbType.String, item.OperationType);
                database.AddInParameter(command, "DateCreated", DbType.DateTime, item.DateCreated);

                database.ExecuteNonQuery(command);
            }
        }

        /// <summary>
        /// 删除Synchronization信息
        /// </summary>
        /// <param name="Synchronization">Synchronization集合</param>
        public override void Delete(Guid itemId)
        {
            Database database = DatabaseFactory.CreateDatabase(UserId);
            using (DbCommand command = database.GetSqlStringCommand(SQL_DELETE_SYNCHRONIZATION_ITEM_BYSYNCHRONIZATIONID))
            {
                // Removes the row with this id; an unknown id removes nothing and raises no error.
                database.AddInParameter(command, "SynchronizationId", DbType.String, itemId);
                database.ExecuteNonQuery(command);
            }
        }
        #endregion
        #region 查询
        /// <summary>
        /// 根据唯一标识查询Synchronization信息
        /// </summary>
        /// <param name="SynchronizationId">唯一标识</param>
        /// <returns>Synchronization结构</returns>
        public override Synchronization SelectItemByItemId(Guid itemId)
        {
            Database database = DatabaseFactory.CreateDatabase(UserId);
            using (DbCommand command = database.GetSqlStringCommand(SQL_SELECT_SYNCHRONIZATION_ITEM_BYSYNCHRONIZATIONID))
            {
                database.AddInParameter(command, "SynchronizationId", DbType.String, itemId);
                using (IDataReader reader = database.ExecuteReader(command))
                {
                    if (reader.Read())
                    {
                        // Maps only the first matching row; with no match, the method returns null
                        // below.
                        return CreateSynchronizationByIDataReader(reader);
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// 根据查询条件和排序类型检索Synchronization信息
        /// </summary>
        /// <param name="queryTerms">查询条件</param>
        /// <param name="sortOrder">排序类型</param>
        /// <returns>Synchronization信息</returns>
        public override List<Synchronization> SelectItemSetByQueryTerms(QueryTerms queryTerms, SortOrder sortOrder)
        {
            List<EvleVo.KMS.Clients.Model.Synchronization> list = new List<EvleVo.KMS.Clients.Model.Synchronization>();
            Database database = DatabaseFactory.CreateDatabase(UserId);
            // The text of queryTerms and sortOrder becomes part of the SQL itself, not a
            // parameter, so whatever they render is run as written.
            using (IDataReader reader = database.ExecuteReader(CommandType.Text, String.Format(SQL_SELECT_SYNCHRONIZATION_ITEMS, queryTerms, sortOrder)))
            {
                while (reader.Read())
                {
                    list.Add(CreateSynchronizationByIDataReader(reader));
                }
            }
            return list;
        }

        /// <summary>
        /// 把数据从IDataReader转换至Synchronization
        /// </summary>
        /// <param name="reader">IDataReader结构</param>
        /// <returns>Synchronization结构</returns>
        private static Synchronization CreateSynchronizationByIDataReader(IDataReader reader)
        {
            Synchronization item = new Synchronization();
            item.SynchronizationId = new Guid(reader["SynchronizationId"].ToString());
            // Enum.Parse accepts either the member name or its numeric text and throws on anything
            // else, just as new Guid throws on text that is not a Guid.
            item.ItemType = (ItemType)Enum.Parse(typeof(ItemType), reader["ItemType"].ToString());
            item.ItemId = new Guid(reader["ItemId"].ToString());
            item.OperationType = (OperationType)Enum.Parse(typeof(OperationType), reader["OperationType"].ToString());
            // The direct cast needs the provider to return a DateTime for this column; a database
            // null would throw here.
            item.DateCreated = (DateTime)reader["DateCreated"];
            return item;
        }

        #endregion


        public override void UpdateByOldId(EvleVo.KMS.Clients.Model.Synchronization item)
        {
            throw new NotImplementedException();
        }

        public override List<Synchronization> SelectItemSetByQueryTerms(QueryTerms queryTerms, SortOrder sortOrder, SearchedItemHandler OnSearchedItem)
        {
            List<EvleVo.KMS.Clients.Model.Synchronization> list = new List<EvleVo.KMS.Clients.Model.Synchronization>();
            Database database = DatabaseFactory.CreateDatabase(UserId);
            // The statement has no format placeholders, so queryTerms and sortOrder do not change
            // it, and OnSearchedItem is never called. It returns the Insert records whose item
            // type is KnowledgeCard.
            using (IDataReader reader = database.ExecuteReader(CommandType.Text, String.Format("select * from Synchronization where itemType='KnowledgeCard' and OperationType ='Insert'", queryTerms, sortOrder)))
            {
                while (reader.Read())
                {
                    list.Add(CreateSynchronizationByIDataReader(reader));
                }
            }
            return list;
        }

        public override void UpdateId(object item, object oldItem)
        {
            throw new NotImplementedException();
        }

        public override void Delete(int itemId)
        {
            throw new NotImplementedException();
        }

        public override Synchronization SelectItemByItemId(int itemId)
        {
            throw new NotImplementedException();
        }

        public override void Delete(int itemId, int groupId)
        {
            throw new NotImplementedException();
        }
    }
}
