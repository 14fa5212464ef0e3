/*
 * Reads and writes rows of the KnowledgeCard table for one user. Each implemented operation gets a
 * Database from DatabaseFactory.CreateDatabase(this.UserId), builds a parameterised text command
 * from one of the SQL constants, and disposes it with a using block. Rows come back through an
 * IDataReader for a single lookup or a DataSet for the list query, and are mapped by the two
 * CreateKnowledgeCardDataReader overloads, which read the same fifteen columns. Insert, Update and
 * Delete publish their changes through DataChangeEvent<KnowledgeCard>. Update and Delete first
 * call SelectItemByItemId so the event can carry the row as it was before the write.
 */
using System;
using System.Collections.Generic;
using EvleVo.KMS.Clients.Business;
using EvleVo.KMS.Clients.DataAccess.Databases;
using EvleVo.KMS.Clients.Model;
using System.Data.Common;
using System.Data;

namespace EvleVo.KMS.Clients.DataAccess
{
    /// <summary>
    /// 知识卡片数据接口的访问类
    /// </summary>
    public class KnowledgeCardDAL : PhysicalData<KnowledgeCard>
    {
        #region Sql语句定义
        /// <summary>
        /// SQL选择Statement定义 - 选择一个KNOWLEDGECARD
        /// </summary>
        private const string SQL_SELECT_KNOWLEDGECARD_ITEM_BYCARDID = "SELECT CardID,FolderID,CardName,Tags,SourceAddress,Remarks,CreatedDate,LastUpdateDate,LastAccessDate,CardType,FileType,ReservedFieldInt,ReservedFieldString,IsDeleted,IsShared FROM KnowledgeCard WHERE CardID=@CardID";


        /// <summary>
        /// SQL插入Statement定义 - 插入一个知识卡片实体
        /// </summary>
        private const string SQL_INSERT_KNOWLEDGECARD_ITEM = "INSERT INTO KnowledgeCard(CardID,FolderID,CardName,Tags,SourceAddress,Remarks,CreatedDate,LastUpdateDate,LastAccessDate,CardType,FileType,ReservedFieldInt,ReservedFieldString,IsDeleted,IsShared ) VALUES(@CardID,@FolderID,@CardName,@Tags,@SourceAddress,@Remarks,@CreateDate,@LastUpdateDate,@LastAccessDate,@CardType,@FileType,@ReservedFieldInt,@ReservedFieldString,@IsDeleted,@IsShared)";

        /// <summary>
        /// SQL更新Statement定义 - 根据CardID更新一个知识卡片实体
        /// </summary>
        private const string SQL_UPDATE_KNOWLEDGECARD_ITEM_BYCARDID = "UPDATE KnowledgeCard SET FolderID=@FolderID,CardName=@CardName,Tags=@Tags,SourceAddress=@SourceAddress,Remarks=@Remarks,CreatedDate=@CreatedDate,LastUpdateDate=@LastUpdateDate,LastAccessDate=@LastAccessDate,CardType=@CardType,FileType=@FileType,ReservedFieldInt=@ReservedFieldInt,ReservedFieldString=@ReservedFieldString,IsDeleted=@IsDeleted,IsShared=@IsShared WHERE CardID=@CardID";

        /// <summary>
        /// SQL删除Statement定义 - 根据CardID删除一个知识卡片实体
        /// </summary>
        private const string SQL_DELETE_KNOWLEDGECARD_ITEM_BYCARDID = "DELETE FROM KnowledgeCard WHERE CardID=@CardID";

        /// <summary>
        /// SQL查询Statement定义 - 查询知识卡片列表
        /// </summary>
        private const string SQL_SELECT_KNOWLEDGECARD_ITEM = "SELECT  CardID,FolderID,CardName,Tags,SourceAddress,Remarks,CreatedDate,LastUpdateDate,LastAccessDate,CardType,FileType,ReservedFieldInt,ReservedFieldString,IsDeleted,IsShared FROM KnowledgeCard {0} {1}";

        /// <summary>
        /// SQL查询Statement定义 - 查询知识卡片的更新同步记录
        /// </summary>
        private const string SQL_SELECT_KNOWLEDGECARD_ITEM_BY_TYPE_AND_TYPE = "select * from synchronization where ItemType='KnowledgeCard' and OperationType='Update'";
        #endregion

        #region PhysicalData方法重写

        /// <summary>
        /// 根据卡片ID获取一个知识卡片实体对象
        /// </summary>
        /// <param name="itemId">知识卡片ID</param>
        /// <returns>一个KNOWLEDGECARD实体对象</returns>
        public override KnowledgeCard SelectItemByItemId(Guid itemId)
        {
            // The database is resolved afresh from this.UserId on every call; nothing is cached on
            // the instance.
            Database database = EvleVo.KMS.Clients.DataAccess.Databases.DatabaseFactory.CreateDatabase(this.UserId);


            using (DbCommand dbCommand = database.GetSqlStringCommand(SQL_SELECT_KNOWLEDGECARD_ITEM_BYCARDID))
            {
                // The Guid key is bound with DbType.String, matching how every CardID and FolderID
                // value in this class is bound.
                database.AddInParameter(dbCommand, "CardID", DbType.String, itemId);

                using (IDataReader dataReader = database.ExecuteReader(dbCommand))
                {
                    // Only the first row read is mapped and any further rows are ignored;
                    // returning from inside the nested using blocks still disposes the reader and
                    // then the command.
                    if (dataReader.Read())
                    {
                        return CreateKnowledgeCardDataReader(dataReader);
                    }
                }
                // Reached when the reader has no row, that is, when no card has this ID; Update
                // and Delete pass this null on to their change events.
                return null;
            }
        }

        /// <summary>
        /// 通过IDataReader创建一个KnowledgeCard对象
        /// </summary>
        /// <param name="reader">IDataReader数据读取器</param>
        /// <returns>一个知识卡片对象</returns>
        public static KnowledgeCard CreateKnowledgeCardDataReader(IDataReader reader)
        {
            // Columns are read by name, so the reader must expose all fifteen columns of the
            // SELECT constants. A DBNull in a text column becomes an empty string because
            // DBNull.ToString() returns "". A DBNull in a Guid column makes new Guid("") throw
            // FormatException, and a DBNull in a date or integer column makes Convert throw
            // InvalidCastException.
            KnowledgeCard knowledgeCardItem = new KnowledgeCard();
            knowledgeCardItem.CardId = new Guid(reader["CardID"].ToString());
            knowledgeCardItem.FolderId = new Guid(reader["FolderID"].ToString());
            knowledgeCardItem.CardName = reader["CardName"].ToString();
            knowledgeCardItem.Tags = reader["Tags"].ToString();
            knowledgeCardItem.SourceAddress = reader["SourceAddress"].ToString();
            knowledgeCardItem.Remarks = reader["Remarks"].ToString();
            knowledgeCardItem.CreatedDate = Convert.ToDateTime(reader["CreatedDate"]);
            knowledgeCardItem.LastUpdateDate = Convert.ToDateTime(reader["LastUpdateDate"]);
            knowledgeCardItem.LastAccessDate = Convert.ToDateTime(reader["LastAccessDate"]);
            // CardType, ReservedFieldInt, IsDeleted and IsShared are all carried as integers;
            // IsDeleted and IsShared are not turned into booleans here.
            knowledgeCardItem.CardType = Convert.ToInt32(reader["CardType"]);
            knowledgeCardItem.FileType = reader["FileType"].ToString();
            knowledgeCardItem.ReservedFieldInt = Convert.ToInt32(reader["ReservedFieldInt"]);
            knowledgeCardItem.ReservedFieldString = reader["ReservedFieldString"].ToString();
            knowledgeCardItem.IsDeleted = Convert.ToInt32(reader["IsDeleted"]);
            knowledgeCardItem.IsShared = Convert.ToInt32(reader["IsShared"]);
            return knowledgeCardItem;
        }

        /// <summary>
        /// 插入一个知识卡片实体
        /// </summary>
        /// <param name="item">知识卡片对象</param>
        public override void Insert(KnowledgeCard item)
        {
            // Every column value, CardID included, comes from the caller's object; no key is
            // generated in this method.
            Database database = EvleVo.KMS.Clients.DataAccess.Databases.DatabaseFactory.CreateDatabase(this.UserId);


            using (DbCommand dbCommand = database.GetSqlStringCommand(SQL_INSERT_KNOWLEDGECARD_ITEM))
            {
                database.AddInParameter(dbCommand, "@CardID", DbType.String, item.CardId);
                database.AddInParameter(dbCommand, "@FolderID", DbType.String, item.FolderId);
                database.AddInParameter(dbCommand, "@CardName", DbType.String, item.CardName);
                database.AddInParameter(dbCommand, "@Tags", DbType.String, item.Tags);
                database.AddInParameter(dbCommand, "@SourceAddress", DbType.String, item.SourceAddress);
                database.AddInParameter(dbCommand, "@Remarks", DbType.String, item.Remarks);
                // The name is @CreateDate, not @CreatedDate, because it has to match the
                // placeholder in SQL_INSERT_KNOWLEDGECARD_ITEM, whereas the update statement uses
                // @CreatedDate. In the next lines an unset LastUpdateDate (DateTime.MinValue) is
                // stored as 1900-01-01 and an unset LastAccessDate as the current time, so a
                // year-1 value is never sent for either.
                database.AddInParameter(dbCommand, "@CreateDate", DbType.DateTime, item.CreatedDate);
                //非空处理
                database.AddInParameter(dbCommand, "@LastUpdateDate", DbType.DateTime, item.LastUpdateDate == DateTime.MinValue ? DateTime.Parse("1900-1-1") : item.LastUpdateDate);
                //非空处理
                database.AddInParameter(dbCommand, "@LastAccessDate", DbType.DateTime, item.LastAccessDate == DateTime.MinValue ? DateTime.Now : item.LastAccessDate);
                database.AddInParameter(dbCommand, "@CardType", DbType.Int32, item.CardType);
                database.AddInParameter(dbCommand, "@FileType", DbType.String, item.FileType);
                database.AddInParameter(dbCommand, "@ReservedFieldInt", DbType.Int32, item.ReservedFieldInt);
                database.AddInParameter(dbCommand, "@ReservedFieldString", DbType.String, item.ReservedFieldString);
                database.AddInParameter(dbCommand, "@IsDeleted", DbType.Int32, item.IsDeleted);
                database.AddInParameter(dbCommand, "@IsShared", DbType.Int32, item.IsShared);

                // OnAdd is raised only after ExecuteNonQuery returns; if the insert throws, no
                // event is published.
                database.ExecuteNonQuery(dbCommand);
                DataChangeEvent<KnowledgeCard>.OnAdd(item);
            };
        }

        /// <summary>
        /// 更新一个知识卡片实体
        /// </summary>
        /// <param name="item">知识卡片信息</param>
        public override void Update(KnowledgeCard item)
        {
            //更新之前备份原有的数据
            KnowledgeCard oldItem = SelectItemByItemId(item.CardId);

            // oldItem had to be read before the write, because once ExecuteNonQuery runs the prior
            // values are gone and OnUpdate needs both versions. If no card has this ID, oldItem is
            // null, the UPDATE matches no rows, and OnUpdate still fires because the affected-row
            // count is not checked.
            Database database = EvleVo.KMS.Clients.DataAccess.Databases.DatabaseFactory.CreateDatabase(this.UserId);

            using (DbCommand dbCommand = database.GetSqlStringCommand(SQL_UPDATE_KNOWLEDGECARD_ITEM_BYCARDID))
            {
                database.AddInParameter(dbCommand, "@FolderID", DbType.String, item.FolderId);
                database.AddInParameter(dbCommand, "@CardName", DbType.String, item.CardName);
                database.AddInParameter(dbCommand, "@Tags", DbType.String, item.Tags);
                database.AddInParameter(dbCommand, "@SourceAddress", DbType.String, item.SourceAddress);
                database.AddInParameter(dbCommand, "@Remarks", DbType.String, item.Remarks);
                database.AddInParameter(dbCommand, "@CreatedDate", DbType.DateTime, item.CreatedDate);
                database.AddInParameter(dbCommand, "@LastUpdateDate", DbType.DateTime, item.LastUpdateDate);
                //非空处理
                database.AddInParameter(dbCommand, "@LastAccessDate", DbType.DateTime, item.LastAccessDate == DateTime.MinValue ? DateTime.Now : item.LastAccessDate);
                database.AddInParameter(dbCommand, "@CardType", DbType.Int32, item.CardType);
                database.AddInParameter(dbCommand, "@FileType", DbType.String, item.FileType);
                database.AddInParameter(dbCommand, "@ReservedFieldInt", DbType.Int32, item.ReservedFieldInt);
                database.AddInParameter(dbCommand, "@ReservedFieldString", DbType.String, item.ReservedFieldString);
                database.AddInParameter(dbCommand, "@IsDeleted", DbType.Int32, item.IsDeleted);
                database.AddInParameter(dbCommand, "@IsShared", DbType.Int32, item.IsShared);
                // CardID appears only in the WHERE clause, so it selects the row and is never
                // itself changed by this statement.
                database.AddInParameter(dbCommand, "@CardID", DbType.String, item.CardId);

                database.ExecuteNonQuery(dbCommand);

                // The event receives the row as read before the write, possibly null, and the
                // caller's object rather than a fresh read of the stored row.
                DataChangeEvent<KnowledgeCard>.OnUpdate(oldItem, item);
            };
        }

        public override void UpdateId(object item, object oldItem)
        {
            string strSQL = "UPDATE KnowledgeCard set CardID=@ID where CardID=@CardID";
            Database database = DatabaseFactory.CreateDatabase(this.UserId);                            
            using (DbCommand dbCommand = database.GetSqlStringCommand(strSQL))
            {
                database.AddInParameter(dbCommand, "ID", DbType.String, item);
                database.AddInParameter(dbCommand, "CardID", DbType.String, oldItem);
                database.ExecuteNonQuery(dbCommand);
            }
        }

        public override void UpdateByOldId(KnowledgeCard item)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// 删除一个知识卡片对象
        /// </summary>
        /// <param name="itemId">需要删除的知识卡片ID</param>
        public override void Delete(Guid itemId)
        {
            // The card is loaded before the DELETE so that OnDelete can carry its last contents.
            // If no card has this ID, oldItem is null and OnDelete is still raised after a DELETE
            // that removes nothing.
            Database database = EvleVo.KMS.Clients.DataAccess.Databases.DatabaseFactory.CreateDatabase(this.UserId);
            KnowledgeCard oldItem = SelectItemByItemId(itemId);

            using (DbCommand dbCommand = database.GetSqlStringCommand(SQL_DELETE_KNOWLEDGECARD_ITEM_BYCARDID))
            {
                database.AddInParameter(dbCommand, "CardID", DbType.String, itemId);
                database.ExecuteNonQuery(dbCommand);
            }
            DataChangeEvent<KnowledgeCard>.OnDelete(oldItem);
        }

        /// <summary>
        /// 根据条件和排序方式，返回一个知识卡片的列表
        /// </summary>
        /// <param name="queryTerms">查询条件</param>
        /// <param name="sortOrder">排序方式</param>
        /// <returns>知识卡片列表</returns>
        public override List<KnowledgeCard> SelectItemSetByQueryTerms(QueryTerms queryTerms, SortOrder sortOrder)
        {
            List<KnowledgeCard> lstKnowledgeCard = new List<KnowledgeCard>();
            // The whole result is loaded into a DataSet before mapping, and only Tables[0] is
            // read.
            Database database = EvleVo.KMS.Clients.DataAccess.Databases.DatabaseFactory.CreateDatabase(this.UserId);
            
            // The ToString results of queryTerms and sortOrder fill the {0} and {1} slots after
            // FROM KnowledgeCard, so each must render as a complete clause or as empty text for
            // the statement to parse. string.Format writes a null argument as empty text, so if
            // both render empty every card is selected.
            foreach (DataRow dataReader in database.ExecuteDataSet(CommandType.Text, string.Format(SQL_SELECT_KNOWLEDGECARD_ITEM, queryTerms, sortOrder)).Tables[0].Rows)
            {
                // Each DataRow goes through the DataRow overload, so the same DBNull rules apply
                // and one unconvertible row makes the whole list call throw.
                KnowledgeCard knowledgeCard = CreateKnowledgeCardDataReader(dataReader);
                if (knowledgeCard != null)
                {
                    lstKnowledgeCard.Add(knowledgeCard);
                }
            }

            return lstKnowledgeCard;
        }

        /// <summary>
        /// 通过DataRow数据行创建一个KnowledgeCard对象
        /// </summary>
        /// <param name="reader">DataRow数据行</param>
        /// <returns>一个知识卡片对象</returns>
        public static KnowledgeCard CreateKnowledgeCardDataReader(DataRow reader)
        {
            // Mirrors the IDataReader overload column for column, so the two must be changed
            // together whenever the KnowledgeCard columns change. DataRow's indexer returns
            // DBNull.Value for SQL nulls, which gives the same empty-string and exception outcomes
            // as the reader version.
            KnowledgeCard knowledgeCardItem = new KnowledgeCard();
            knowledgeCardItem.CardId = new Guid(reader["CardID"].ToString());
            knowledgeCardItem.FolderId = new Guid(reader["FolderID"].ToString());
            knowledgeCardItem.CardName = reader["CardName"].ToString();
            knowledgeCardItem.Tags = reader["Tags"].ToString();
            knowledgeCardItem.SourceAddress = reader["SourceAddress"].ToString();
            knowledgeCardItem.Remarks = reader["Remarks"].ToString();
            knowledgeCardItem.CreatedDate = Convert.ToDateTime(reader["CreatedDate"]);
            knowledgeCardItem.LastUpdateDate = Convert.ToDateTime(reader["LastUpdateDate"]);
            knowledgeCardItem.LastAccessDate = Convert.ToDateTime(reader["LastAccessDate"]);
            knowledgeCardItem.CardType = Convert.ToInt32(reader["CardType"]);
            knowledgeCardItem.FileType = reader["FileType"].ToString();
            knowledgeCardItem.ReservedFieldInt = Convert.ToInt32(reader["ReservedFieldInt"]);
            knowledgeCardItem.ReservedFieldString = reader["ReservedFieldString"].ToString();
            knowledgeCardItem.IsDeleted = Convert.ToInt32(reader["IsDeleted"]);
            knowledgeCardItem.IsShared = Convert.ToInt32(reader["IsShared"]);
            return knowledgeCardItem;
        }

        public override List<KnowledgeCard> SelectItemSetByQueryTerms(QueryTerms queryTerms, SortOrder sortOrder, SearchedItemHandler OnSearchedItem)
        {
            throw new NotImplementedException();
        }
        #endregion

        #region 过期方法
        public override void Delete(int itemId)
        {
            throw new NotImplementedException();
        }

        public override KnowledgeCard SelectItemByItemId(int itemId)
        {
            throw new NotImplementedException();
        }

        public override void Delete(int itemId, int groupId)
        {
            throw new NotImplementedException();
        }
        #endregion
    }
}
