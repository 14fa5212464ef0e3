/*
 * Stores SystemMessage records in a SystemMessage table with parameterised SQL and announces each
 * change through DataChangeEvent<SystemMessage>. Insert raises OnAdd after its statement runs.
 * Update and Delete first load the stored row through SelectItemByItemId, so subscribers receive
 * the prior state, and they raise no event when that row was missing. Every event call sits in a
 * try block with an empty catch, so a failing handler never reaches the caller, and the write it
 * followed stays done. Rows are rebuilt by two matching helpers: one reads an IDataReader for
 * single lookups, and one reads a DataRow for list queries.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Transactions;
using System.Data;

using EvleVo.KMS.Clients.Business;
using EvleVo.KMS.Clients.DataAccess.Databases;
using Ixririo.EvleVo.Model;

namespace EvleVo.KMS.Clients.DataAccess
{
    using SystemMessage = Ixririo.EvleVo.Model.SystemMessage;
    /// <summary>
    /// 数据操作类
    /// </summary>
    public class SystemMessageDAL : PhysicalData<SystemMessage>
    {
        # region SQLScript

        /// <summary>
        /// 通过主键获取消息
        /// </summary>
        private const string SQL_SELECT_INVITEINFOS_ITEM_BYATTACHMENTID = "SELECT [SystemMessageID],[Version], [MessageType], [Owner], [Sender], [MessageContent], [RelateData], [ReadState] FROM [SystemMessage] WHERE [SystemMessageID]=@SystemMessageID";

        /// <summary>
        /// 插入系统消息
        /// </summary>
        private const string SQL_INSERT_INVITEINFOS_ITEM = "INSERT INTO [SystemMessage] ([SystemMessageID],[Version], [MessageType], [Owner], [Sender], [MessageContent], [RelateData], [ReadState]) VALUES(@SystemMessageID, @Version, @MessageType, @Owner, @Sender, @MessageContent, @RelateData, @ReadState)";

        /// <summary>
        /// 通过SystemMessageID更新SystemMessage
        /// </summary>
        private const string SQL_UPDATE_INVITEINFOS_ITEM_BYATTACHMENTID = "UPDATE [SystemMessage] SET [Version]=@Version, [MessageType]=@MessageType, [Owner]=@Owner, [Sender]=@Sender, [MessageContent]=@MessageContent, [RelateData]=@RelateData, [ReadState]=@ReadState WHERE [SystemMessageID]=@SystemMessageID";

        /// <summary>
        /// 通过systemID删除systemMessage
        /// </summary>
        private const string SQL_DELETE_INVITEINFOS_ITEM_BYATTACHMENTID = "DELETE FROM [SystemMessage] WHERE [SystemMessageID] = @SystemMessageID";

        /// <summary>
        /// 查询systemMessage
        /// </summary>
        private const string SQL_SELECT_INVITEINFOS_ITEMS = @"SELECT [SystemMessageID],[Version], [MessageType], [Owner], [Sender], [MessageContent], [RelateData], [ReadState] FROM [SystemMessage] {0} {1}";
        # endregion

        /// <summary>
        /// 查询信息
        /// </summary>
        /// <param name="itemId">Systemid</param>
        public override Ixririo.EvleVo.Model.SystemMessage SelectItemByItemId(Guid itemId)
        {
            // A fresh Database is created per call from the inherited UserId.
            Database db = DatabaseFactory.CreateDatabase(UserId);
            using (DbCommand dbCommand = db.GetSqlStringCommand(SQL_SELECT_INVITEINFOS_ITEM_BYATTACHMENTID))
            {
                // The Guid key is bound as DbType.String, the same type Insert, Update and Delete
                // use for SystemMessageID.
                db.AddInParameter(dbCommand, "SystemMessageID", DbType.String, itemId);
                using (IDataReader dataReader = db.ExecuteReader(dbCommand))
                {
                    // Only the first matching row is mapped; with no match the method returns null
                    // once the reader and command are disposed.
                    if (dataReader.Read())
                    {
                        return CreateMessageByIDataReader(dataReader);
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// 插入信息
        /// </summary>
        public override void Insert(Ixririo.EvleVo.Model.SystemMessage item)
        {
            Database db = DatabaseFactory.CreateDatabase(UserId);

            using (DbCommand dbCommand = db.GetSqlStringCommand(SQL_INSERT_INVITEINFOS_ITEM))
            {
                // MessageType and ReadState are bound as Int32 and Version as Int64; the mapping
                // helpers cast or convert them back from the stored values.
                db.AddInParameter(dbCommand, "Version", DbType.Int64, item.Version);
                db.AddInParameter(dbCommand, "MessageType", DbType.Int32, item.MessageType);
                db.AddInParameter(dbCommand, "Sender", DbType.String, item.Sender);
                db.AddInParameter(dbCommand, "Owner", DbType.String, item.Owner);
                db.AddInParameter(dbCommand, "MessageContent", DbType.String, item.MessageContent);
                db.AddInParameter(dbCommand, "RelateData", DbType.String, item.RelateData);
                db.AddInParameter(dbCommand, "ReadState", DbType.Int32, item.ReadState);
                db.AddInParameter(dbCommand, "SystemMessageID", DbType.String, item.SystemMessageID);
                db.ExecuteNonQuery(dbCommand);
            }

            // 数据变化事件
            try
            {
                // Reached only if ExecuteNonQuery returned without throwing. Any exception from a
                // subscriber is swallowed, so the insert is never reported as failed because of a
                // handler.
                DataChangeEvent<SystemMessage>.OnAdd(item);
            }
            catch { }
        }

        /// <summary>
        /// 更新信息
        /// </summary>
        public override void Update(Ixririo.EvleVo.Model.SystemMessage item)
        {
            Database db = DatabaseFactory.CreateDatabase(UserId);
            // The stored row is read before it is overwritten, so OnUpdate can receive both
            // versions. This read must stay ahead of ExecuteNonQuery; after the update it would
            // return the new data and old and new would be identical.
            SystemMessage oldItem = SelectItemByItemId(item.SystemMessageID);
            using (DbCommand dbCommand = db.GetSqlStringCommand(SQL_UPDATE_INVITEINFOS_ITEM_BYATTACHMENTID))
            {
                db.AddInParameter(dbCommand, "Version", DbType.Int64, item.Version);
                db.AddInParameter(dbCommand, "MessageType", DbType.Int32, item.MessageType);
                db.AddInParameter(dbCommand, "Sender", DbType.String, item.Sender);
                db.AddInParameter(dbCommand, "Owner", DbType.String, item.Owner);
                db.AddInParameter(dbCommand, "MessageContent", DbType.String, item.MessageContent);
                db.AddInParameter(dbCommand, "RelateData", DbType.String, item.RelateData);
                db.AddInParameter(dbCommand, "ReadState", DbType.Int32, item.ReadState);
                db.AddInParameter(dbCommand, "SystemMessageID", DbType.String, item.SystemMessageID);
                // The affected-row count is ignored; success is judged only by the absence of an
                // exception.
                db.ExecuteNonQuery(dbCommand);
            }

            // 数据变化事件
            try
            {
                // If no row existed for the id, oldItem is null: the UPDATE matched nothing and no
                // event is raised.
                if (oldItem != null)
                {
                    DataChangeEvent<SystemMessage>.OnUpdate(oldItem, item);
                }
            }
            catch { }
        }

        public override void UpdateId(object item, object oldItem)
        {
            throw new NotImplementedException();
        }

        public override void UpdateByOldId(Ixririo.EvleVo.Model.SystemMessage item)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// 删除信息
        /// </summary>
        /// <param name="itemId">Systemid</param>
        public override void Delete(Guid itemId)
        {
            Database db = DatabaseFactory.CreateDatabase(UserId);
            // Fetched before the DELETE, because afterwards the row is gone and OnDelete would
            // have nothing to hand to subscribers.
            SystemMessage item = SelectItemByItemId(itemId);
            using (DbCommand dbCommand = db.GetSqlStringCommand(SQL_DELETE_INVITEINFOS_ITEM_BYATTACHMENTID))
            {
                db.AddInParameter(dbCommand, "SystemMessageID", DbType.String, itemId);
                db.ExecuteNonQuery(dbCommand);
            }

            // 数据变化事件
            try
            {
                // For an unknown id, item is null, the DELETE removes nothing and no event fires.
                if (item != null)
                {
                    DataChangeEvent<SystemMessage>.OnDelete(item);
                }
            }
            catch { }
        }

        public override List<Ixririo.EvleVo.Model.SystemMessage> SelectItemSetByQueryTerms(QueryTerms queryTerms, SortOrder sortOrder)
        {
            List<SystemMessage> itemSet = new List<SystemMessage>();
            Database db = DatabaseFactory.CreateDatabase(UserId);
            // The string forms of queryTerms and sortOrder are inserted verbatim into {0} and {1}
            // of the select template, and the entire result is buffered in a DataSet.
            DataSet dataSet = db.ExecuteDataSet(CommandType.Text, string.Format(SQL_SELECT_INVITEINFOS_ITEMS, queryTerms, sortOrder));
            // Only the first result table is mapped; no rows yields an empty list rather than
            // null.
            foreach (DataRow row in dataSet.Tables[0].Rows)
            {
                SystemMessage item = CreateMessageByIDataReader(row);
                itemSet.Add(item);
            }
            return itemSet;
        }

        public override List<Ixririo.EvleVo.Model.SystemMessage> SelectItemSetByQueryTerms(QueryTerms queryTerms, SortOrder sortOrder, SearchedItemHandler OnSearchedItem)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// 通过Reader返回Message
        /// </summary>
        /// <param name="reader">IDataReader</param>
        /// <returns>SystemMessage</returns>
        private SystemMessage CreateMessageByIDataReader(IDataReader reader)
        {
            // Each column is copied only when it is not DBNull; a null column leaves the default
            // of a new SystemMessage.
            SystemMessage item = new SystemMessage();
            if (reader["Version"] != DBNull.Value)
            {
                // Convert.ToInt64 accepts any numeric column type, such as int, bigint or decimal,
                // unlike the direct casts used for the enum columns.
                item.Version = Convert.ToInt64(reader["Version"]);
            }
            if (reader["MessageType"] != DBNull.Value)
            {
                // A direct cast from object is an unboxing: the stored value must be boxed as the
                // enum's underlying type, or InvalidCastException is thrown.
                item.MessageType = (MessageType)(reader["MessageType"]);
            }
            if (reader["Owner"] != DBNull.Value)
            {
                // Guid columns are parsed from their text form; a value that is not a Guid throws
                // FormatException.
                item.Owner = new Guid(reader["Owner"].ToString());
            }
            if (reader["Sender"] != DBNull.Value)
            {
                item.Sender = new Guid(reader["Sender"].ToString());
            }
            if (reader["MessageContent"] != DBNull.Value)
            {
                item.MessageContent = reader["MessageContent"].ToString();
            }
            if (reader["RelateData"] != DBNull.Value)
            {
                item.RelateData = reader["RelateData"].ToString();
            }
            if (reader["ReadState"] != DBNull.Value)
            {
                item.ReadState = (ReadState)(reader["ReadState"]);
            }
            if (reader["SystemMessageID"] != DBNull.Value)
            {
                item.SystemMessageID = new Guid(reader["SystemMessageID"].ToString());
            }

            return item;
        }

        /// <summary>
        /// DataRow counterpart of the reader helper, used for list queries; its checks and casts
        /// match line for line, so a schema change must be applied to both.
        /// </summary>
        private SystemMessage CreateMessageByIDataReader(DataRow reader)
        {
            SystemMessage item = new SystemMessage();
            if (reader["Version"] != DBNull.Value)
            {
                item.Version = Convert.ToInt64(reader["Version"]);
            }
            if (reader["MessageType"] != DBNull.Value)
            {
                item.MessageType = (MessageType)(reader["MessageType"]);
            }
            if (reader["Owner"] != DBNull.Value)
            {
                item.Owner = new Guid(reader["Owner"].ToString());
            }
            if (reader["Sender"] != DBNull.Value)
            {
                item.Sender = new Guid(reader["Sender"].ToString());
            }
            if (reader["MessageContent"] != DBNull.Value)
            {
                item.MessageContent = reader["MessageContent"].ToString();
            }
            if (reader["RelateData"] != DBNull.Value)
            {
                item.RelateData = reader["RelateData"].ToString();
            }
            if (reader["ReadState"] != DBNull.Value)
            {
                // Same unboxing rule as MessageType: the DataSet column type must match the enum's
                // underlying type exactly.
                item.ReadState = (ReadState)(reader["ReadState"]);
            }
            if (reader["SystemMessageID"] != DBNull.Value)
            {
                item.SystemMessageID = new Guid(reader["SystemMessageID"].ToString());
            }

            return item;
        }

        public override void Delete(int itemId)
        {
            throw new NotImplementedException();
        }

        public override SystemMessage SelectItemByItemId(int itemId)
        {
            throw new NotImplementedException();
        }

        public override void Delete(int itemId, int groupId)
        {
            throw new NotImplementedException();
        }

    }
}
