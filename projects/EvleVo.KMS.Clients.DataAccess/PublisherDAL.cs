/*
 * Maps the Publisher table to Publisher objects and back, through single-row lookup, insert,
 * update, delete and a filtered list query. Each of these operations gets a Database from
 * DatabaseFactory.CreateDatabase() with no arguments, builds a parameterised command from one of
 * the SQL constants, and disposes it with a using block. Rows become objects through the two
 * private CreatePublisherByIDataReader overloads, one for IDataReader and one for DataRow, and
 * both skip any column that holds DBNull. None of the writes here raises a change event.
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
    /// 出版社数据接口的访问类
    /// </summary>
    public class PublisherDAL : PhysicalData<Publisher>
    {
        #region Sql语句定义
        /// <summary>
        /// SQL选择Statement定义 - 选择一个PUBLISHER
        /// </summary>
        private const string SQL_SELECT_PUBLISHER_ITEM_BYATTACHMENTID = "SELECT PublisherId, PublisherName, PublisherEnName, PublisherOldName, PublisherOldEnName, CityId FROM Publisher WHERE PublisherId = @PublisherId";


        /// <summary>
        /// SQL插入Statement定义 - 插入一个出版社实体
        /// </summary>
        private const string SQL_INSERT_PUBLISHER_ITEM = "INSERT INTO Publisher(PublisherId, PublisherName, PublisherEnName, PublisherOldName, PublisherOldEnName, CityId) VALUES (@PublisherId, @PublisherName, @PublisherEnName, @PublisherOldName, @PublisherOldEnName, @CityId)";

        /// <summary>
        /// SQL更新Statement定义 - 根据PublisherId更新一个出版社实体
        /// </summary>
        private const string SQL_UPDATE_PUBLISHER_ITEM_BYATTACHMENTID = "UPDATE Publisher SET PublisherName=@PublisherName, PublisherEnName=@PublisherEnName, PublisherOldName=@PublisherOldName, PublisherOldEnName=@PublisherOldEnName, CityId=@CityId WHERE PublisherId = @PublisherId";

        /// <summary>
        /// SQL删除Statement定义 - 根据PublisherId删除一个出版社实体
        /// </summary>
        private const string SQL_DELETE_PUBLISHER_ITEM_BYATTACHMENTID = "DELETE FROM Publisher WHERE PublisherId = @PublisherId";

        /// <summary>
        /// SQL查询Statement定义 - 查询出版社列表
        /// </summary>
        private const string SQL_SELECT_PUBLISHER_ITEMS = "SELECT PublisherId, PublisherName, PublisherEnName, PublisherOldName, PublisherOldEnName, CityId FROM Publisher {0} {1}";
        #endregion


        #region PhysicalData方法重写

        /// <summary>
        /// 根据出版社ID获取一个出版社实体对象
        /// </summary>
        /// <param name="itemId">出版社ID</param>
        /// <returns>一个PUBLISHER实体对象</returns>
        public override Publisher SelectItemByItemId(Guid itemId)
        {
            // Obtained with no arguments; every implemented method in this class gets its database
            // this way rather than passing this.UserId.
            Database database = EvleVo.KMS.Clients.DataAccess.Databases.DatabaseFactory.CreateDatabase();

            using (DbCommand dbCommand = database.GetSqlStringCommand(SQL_SELECT_PUBLISHER_ITEM_BYATTACHMENTID))
            {
                // The Guid is bound with DbType.String, as PublisherId and CityId are in the
                // writes.
                database.AddInParameter(dbCommand, "PublisherId", DbType.String, itemId);

                using (IDataReader dataReader = database.ExecuteReader(dbCommand))
                {
                    // Only the first matching row is mapped, and returning here still disposes the
                    // reader and the command; with no row, null is returned.
                    if (dataReader.Read())
                    {
                        return CreatePublisherByIDataReader(dataReader);
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// 插入一个出版社实体
        /// </summary>
        /// <param name="item">出版社对象</param>
        public override void Insert(Publisher item)
        {
            Database database = EvleVo.KMS.Clients.DataAccess.Databases.DatabaseFactory.CreateDatabase();

            using (DbCommand dbCommand = database.GetSqlStringCommand(SQL_INSERT_PUBLISHER_ITEM))
            {
                // Parameters are added in alphabetical order rather than in placeholder order,
                // each named after its placeholder. PublisherId comes from the caller; nothing is
                // generated here.
                database.AddInParameter(dbCommand, "CityId", DbType.String, item.CityId);
                database.AddInParameter(dbCommand, "PublisherEnName", DbType.String, item.PublisherEnName);
                database.AddInParameter(dbCommand, "PublisherId", DbType.String, item.PublisherId);
                database.AddInParameter(dbCommand, "PublisherName", DbType.String, item.PublisherName);
                database.AddInParameter(dbCommand, "PublisherOldEnName", DbType.String, item.PublisherOldEnName);
                database.AddInParameter(dbCommand, "PublisherOldName", DbType.String, item.PublisherOldName);

                // Errors thrown by the statement are not caught here and reach the caller.
                database.ExecuteNonQuery(dbCommand);
            };
        }

        /// <summary>
        /// 更新一个出版社实体
        /// </summary>
        /// <param name="item">出版社信息</param>
        public override void Update(Publisher item)
        {
            Database database = EvleVo.KMS.Clients.DataAccess.Databases.DatabaseFactory.CreateDatabase();

            using (DbCommand dbCommand = database.GetSqlStringCommand(SQL_UPDATE_PUBLISHER_ITEM_BYATTACHMENTID))
            {
                // These are the same six parameters as Insert. PublisherId is used only by the
                // WHERE clause, so it picks the row and is never changed. The affected-row count
                // from ExecuteNonQuery is discarded, so an ID with no row updates nothing and
                // raises no error.
                database.AddInParameter(dbCommand, "CityId", DbType.String, item.CityId);
                database.AddInParameter(dbCommand, "PublisherEnName", DbType.String, item.PublisherEnName);
                database.AddInParameter(dbCommand, "PublisherId", DbType.String, item.PublisherId);
                database.AddInParameter(dbCommand, "PublisherName", DbType.String, item.PublisherName);
                database.AddInParameter(dbCommand, "PublisherOldEnName", DbType.String, item.PublisherOldEnName);
                database.AddInParameter(dbCommand, "PublisherOldName", DbType.String, item.PublisherOldName);

                database.ExecuteNonQuery(dbCommand);
            };
        }

        public override void UpdateId(object item, object oldItem)
        {
            throw new NotImplementedException();
        }

        public override void UpdateByOldId(Publisher item)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// 删除一个出版社对象
        /// </summary>
        /// <param name="itemId">需要删除的出版社ID</param>
        public override void Delete(Guid itemId)
        {
            Database database = EvleVo.KMS.Clients.DataAccess.Databases.DatabaseFactory.CreateDatabase();

            using (DbCommand dbCommand = database.GetSqlStringCommand(SQL_DELETE_PUBLISHER_ITEM_BYATTACHMENTID))
            {
                // Deleting an ID that has no row removes nothing and raises no error, since the
                // result of ExecuteNonQuery is not checked.
                database.AddInParameter(dbCommand, "PublisherId", DbType.String, itemId);
                database.ExecuteNonQuery(dbCommand);
            }
        }

        /// <summary>
        /// 根据条件和排序方式，返回一个出版社的列表
        /// </summary>
        /// <param name="queryTerms">查询条件</param>
        /// <param name="sortOrder">排序方式</param>
        /// <returns>出版社列表</returns>
        public override List<Publisher> SelectItemSetByQueryTerms(QueryTerms queryTerms, SortOrder sortOrder)
        {
            List<Publisher> lstPublisher = new List<Publisher>();
            Database database = EvleVo.KMS.Clients.DataAccess.Databases.DatabaseFactory.CreateDatabase();
            
            // The ToString results of queryTerms and sortOrder fill the {0} and {1} slots after
            // FROM Publisher, and a null argument formats as empty text, so if both render empty
            // every publisher is returned. The full result is loaded into a DataSet and only
            // Tables[0] is mapped.
            foreach (DataRow dataReader in database.ExecuteDataSet(CommandType.Text,string.Format(SQL_SELECT_PUBLISHER_ITEMS, queryTerms, sortOrder)).Tables[0].Rows)
            {
                // Every row produces an entry, because the mapper always returns a new Publisher.
                lstPublisher.Add(CreatePublisherByIDataReader(dataReader));
            }
            
            return lstPublisher;
        }

        public override List<Publisher> SelectItemSetByQueryTerms(QueryTerms queryTerms, SortOrder sortOrder, SearchedItemHandler OnSearchedItem)
        {
            throw new NotImplementedException();
        }
        #endregion

        #region 私有方法
        /// <summary>
        /// 通过IDataReader创建一个Publisher对象
        /// </summary>
        /// <param name="reader">IDataReader数据读取器</param>
        /// <returns>一个出版社对象</returns>
        private static Publisher CreatePublisherByIDataReader(IDataReader reader)
        {
            // Each column is compared with DBNull.Value before use, so a SQL null leaves that
            // property as a new Publisher holds it instead of throwing or becoming an empty
            // string. Guid columns are read through ToString and parsed, so a non-null value that
            // is not valid GUID text still throws FormatException.
            Publisher PublisherItem = new Publisher();
            if (reader["CityId"] != DBNull.Value)
            {
                PublisherItem.CityId = new Guid(reader["CityId"].ToString() );
            }
            if (reader["PublisherEnName"] != DBNull.Value)
            {
                PublisherItem.PublisherEnName = reader["PublisherEnName"].ToString();
            }
            if (reader["PublisherId"] != DBNull.Value)
            {
                PublisherItem.PublisherId = new Guid(reader["PublisherId"].ToString());
            }
            if (reader["PublisherName"] != DBNull.Value)
            {
                PublisherItem.PublisherName = reader["PublisherName"].ToString();
            }
            if (reader["PublisherOldEnName"] != DBNull.Value)
            {
                PublisherItem.PublisherOldEnName = reader["PublisherOldEnName"].ToString();
            }
            if (reader["PublisherOldName"] != DBNull.Value)
            {
                PublisherItem.PublisherOldName = reader["PublisherOldName"].ToString();
            }
            return PublisherItem;
        }

        /// <summary>
        /// Applies the same column checks as the IDataReader overload to a DataRow from the list
        /// query. DataRow's indexer also yields DBNull.Value for nulls, and the two overloads must
        /// be kept in step when columns change.
        /// </summary>
        private static Publisher CreatePublisherByIDataReader(DataRow reader)
        {
            Publisher PublisherItem = new Publisher();
            if (reader["CityId"] != DBNull.Value)
            {
                PublisherItem.CityId = new Guid(reader["CityId"].ToString());
            }
            if (reader["PublisherEnName"] != DBNull.Value)
            {
                PublisherItem.PublisherEnName = reader["PublisherEnName"].ToString();
            }
            if (reader["PublisherId"] != DBNull.Value)
            {
                PublisherItem.PublisherId = new Guid(reader["PublisherId"].ToString());
            }
            if (reader["PublisherName"] != DBNull.Value)
            {
                PublisherItem.PublisherName = reader["PublisherName"].ToString();
            }
            if (reader["PublisherOldEnName"] != DBNull.Value)
            {
                PublisherItem.PublisherOldEnName = reader["PublisherOldEnName"].ToString();
            }
            if (reader["PublisherOldName"] != DBNull.Value)
            {
                PublisherItem.PublisherOldName = reader["PublisherOldName"].ToString();
            }
            return PublisherItem;
        }
        #endregion

        #region 过期方法
        public override void Delete(int itemId)
        {
            throw new NotImplementedException();
        }

        public override Publisher SelectItemByItemId(int itemId)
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
