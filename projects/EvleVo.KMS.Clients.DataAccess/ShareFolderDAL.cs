/*
 * Maps ShareFolder objects to rows of a ShareFolder table using fixed SQL statements whose values
 * are passed as parameters. Each public method opens its own Database from the inherited UserId,
 * runs one statement and keeps nothing on the instance, so calls do not depend on one another.
 * Writes bind every column straight from the object. Reads rebuild objects through two matching
 * helpers: one reads a live IDataReader for single lookups, and the other reads a DataRow for
 * filtered lists. A column that comes back as DBNull leaves the matching property at whatever a
 * freshly constructed ShareFolder holds.
 */
using System;
using System.Collections.Generic;
using System.Transactions;
using System.Data.Common;
using System.Data;

using Ixririo.EvleVo.Model;
using EvleVo.KMS.Clients.DataAccess.Databases;

namespace EvleVo.KMS.Clients.DataAccess
{
    /// <summary>
    /// Serves the generic PhysicalData contract for ShareFolder keyed by a Guid ShareFolderId; the
    /// int-keyed overloads of that contract are not served by this class.
    /// </summary>
    public class ShareFolderDAL : EvleVo.KMS.Clients.Business.PhysicalData<ShareFolder>
    {

        # region SQL定义

        /// <summary>
        /// 根据ShareFolderId获取shareFolder信息
        /// </summary>
        private const string SQL_SELECT_SHAREFOLDER_ITEM_BYATTACHMENTID = "SELECT ShareFolderId, ShareFolderName, DateCreated, UserId, LastUpdate, [Order], ParentId, GroupId, Deleted, CustomString, Timestamp, Description FROM ShareFolder WHERE ShareFolderId = @ShareFolderId";

        /// <summary>
        /// 插入shareFolder信息
        /// </summary>
        private const string SQL_INSERT_SHAREFOLDER_ITEM = "INSERT INTO ShareFolder(ShareFolderId, ShareFolderName, DateCreated, UserId, LastUpdate, [Order], ParentId, GroupId, Deleted, CustomString, Timestamp, Description) VALUES (@ShareFolderId, @ShareFolderName, @DateCreated, @UserId, @LastUpdate, @Order, @ParentId, @GroupId, @Deleted, @CustomString, @Timestamp, @Description)";

        /// <summary>
        /// 更新shareFolder信息
        /// </summary>
        private const string SQL_UPDATE_SHAREFOLDER_ITEM_BYATTACHMENTID = "UPDATE ShareFolder SET ShareFolderName = @ShareFolderName, DateCreated = @DateCreated, UserId = @UserId, LastUpdate = @LastUpdate, [Order] = @Order, ParentId = @ParentId, GroupId = @GroupId, Deleted = @Deleted, CustomString = @CustomString, Timestamp = @Timestamp, Description = @Description WHERE ShareFolderId = @ShareFolderId";

        /// <summary>
        /// 删除分享的文件夹
        /// </summary>
        private const string SQL_DELETE_SHAREFOLDER_ITEM_BYATTACHMENTID = "DELETE FROM ShareFolder WHERE ShareFolderId = @ShareFolderId";

        /// <summary>
        /// Template for list queries: string.Format puts the text of a QueryTerms into {0} and the
        /// text of a SortOrder into {1}, so if both render as empty strings the statement selects
        /// every row with no filter or ordering.
        /// </summary>
        private const string SQL_SELECT_SHAREFOLDER_ITEMS = "SELECT ShareFolderId, ShareFolderName, DateCreated, UserId, LastUpdate, \"Order\", ParentId, GroupId, Deleted, CustomString, Timestamp, Description FROM ShareFolder {0} {1}";

        /// <summary>
        /// Removes every row of one group in a single statement; UpdateByOldId issues it.
        /// </summary>
        private const string SQL_DELETE_SHAREFOLDER_ITEM_GROUPID = @"DELETE FROM ShareFolder WHERE GroupId = @GroupId";
        # endregion

        /// <summary>
        /// 通过shareFolderId查询信息
        /// </summary>
        public override Ixririo.EvleVo.Model.ShareFolder SelectItemByItemId(Guid itemId)
        {
            // A new Database is obtained on every call, keyed by the inherited UserId; nothing is
            // cached between calls.
            Database db = DatabaseFactory.CreateDatabase(UserId);
            using (DbCommand dbCommand = db.GetSqlStringCommand(SQL_SELECT_SHAREFOLDER_ITEM_BYATTACHMENTID))
            {
                // The Guid key is passed as DbType.String, the same type Insert, Update and Delete
                // use for the id, so lookups and writes bind the key the same way.
                db.AddInParameter(dbCommand, "ShareFolderId", DbType.String, itemId);
                using (IDataReader dataReader = db.ExecuteReader(dbCommand))
                {
                    // Only the first row is mapped. If nothing matches, control falls through to
                    // return null, so callers must check for null. Returning from inside the using
                    // blocks still disposes the reader and the command.
                    if (dataReader.Read())
                    {
                        return CreateShareFolderByIDataReader(dataReader);
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// 插入信息
        /// </summary>
        public override void Insert(Ixririo.EvleVo.Model.ShareFolder item)
        {
                // All twelve columns are bound from the item as given, including DateCreated,
                // LastUpdate and Timestamp; no value is generated or defaulted here, so the caller
                // must set them first.
                Database db = DatabaseFactory.CreateDatabase(UserId);
                using (DbCommand dbCommand = db.GetSqlStringCommand(SQL_INSERT_SHAREFOLDER_ITEM))
                {
                    // Each parameter name corresponds to one @ placeholder of
                    // SQL_INSERT_SHAREFOLDER_ITEM, though the names are not added in the
                    // statement's column order; adding a column means adding both the placeholder
                    // and a parameter here.
                    db.AddInParameter(dbCommand, "ShareFolderId", DbType.String, item.ShareFolderId);
                    db.AddInParameter(dbCommand, "ShareFolderName", DbType.String, item.ShareFolderName);
                    db.AddInParameter(dbCommand, "LastUpdate", DbType.DateTime, item.LastUpdate);
                    db.AddInParameter(dbCommand, "GroupId", DbType.String, item.GroupId);
                    db.AddInParameter(dbCommand, "Order", DbType.Int32, item.Order);
                    db.AddInParameter(dbCommand, "ParentId", DbType.String, item.ParentId);
                    db.AddInParameter(dbCommand, "Timestamp", DbType.DateTime, item.Timestamp);
                    db.AddInParameter(dbCommand, "UserId", DbType.String, item.UserId);
                    db.AddInParameter(dbCommand, "CustomString", DbType.String, item.CustomString);
                    db.AddInParameter(dbCommand, "DateCreated", DbType.DateTime, item.DateCreated);
                    // Deleted is written as a string, and both mapping helpers rebuild it from
                    // that text with Enum.Parse.
                    db.AddInParameter(dbCommand, "Deleted", DbType.String, item.Deleted);
                    db.AddInParameter(dbCommand, "Description", DbType.String, item.Description);
                    // The affected-row count is discarded, so the caller learns of a problem only
                    // if the call throws.
                    db.ExecuteNonQuery(dbCommand);
                }
        }

        /// <summary>
        /// 更新信息
        /// </summary>
        public override void Update(Ixririo.EvleVo.Model.ShareFolder item)
        {
                Database db = DatabaseFactory.CreateDatabase(UserId);
                // Rewrites every non-key column of the row matching ShareFolderId, DateCreated
                // included. Properties the caller left at default overwrite the stored values, and
                // an id with no row changes nothing without any signal, since the count is
                // ignored.
                using (DbCommand dbCommand = db.GetSqlStringCommand(SQL_UPDATE_SHAREFOLDER_ITEM_BYATTACHMENTID))
                {
                    db.AddInParameter(dbCommand, "ShareFolderId", DbType.String, item.ShareFolderId);
                    db.AddInParameter(dbCommand, "ShareFolderName", DbType.String, item.ShareFolderName);
                    db.AddInParameter(dbCommand, "LastUpdate", DbType.DateTime, item.LastUpdate);
                    db.AddInParameter(dbCommand, "GroupId", DbType.String, item.GroupId);
                    db.AddInParameter(dbCommand, "Order", DbType.Int32, item.Order);
                    db.AddInParameter(dbCommand, "ParentId", DbType.String, item.ParentId);
                    db.AddInParameter(dbCommand, "Timestamp", DbType.DateTime, item.Timestamp);
                    db.AddInParameter(dbCommand, "UserId", DbType.String, item.UserId);
                    db.AddInParameter(dbCommand, "CustomString", DbType.String, item.CustomString);
                    db.AddInParameter(dbCommand, "DateCreated", DbType.DateTime, item.DateCreated);
                    db.AddInParameter(dbCommand, "Deleted", DbType.String, item.Deleted);
                    db.AddInParameter(dbCommand, "Description", DbType.String, item.Description);
                    db.ExecuteNonQuery(dbCommand);
                }
        }

        public override void UpdateId(object item, object oldItem)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Despite its name, this deletes every row whose GroupId equals item.GroupId; no other
        /// property of item is read. For example, with three folders sharing one GroupId, all three
        /// are removed.
        /// </summary>
        public override void UpdateByOldId(Ixririo.EvleVo.Model.ShareFolder item)
        {
                Database db = DatabaseFactory.CreateDatabase(UserId);
                using (DbCommand dbCommand = db.GetSqlStringCommand(SQL_DELETE_SHAREFOLDER_ITEM_GROUPID))
                {
                    db.AddInParameter(dbCommand, "GroupId", DbType.String, item.GroupId);
                    db.ExecuteNonQuery(dbCommand);
                }
        }

        /// <summary>
        /// 删除信息
        /// </summary>
        public override void Delete(Guid itemId)
        {
                // Removes the rows whose ShareFolderId equals itemId; an unknown id deletes
                // nothing, and no error is raised in this method.
                Database db = DatabaseFactory.CreateDatabase(UserId);
                using (DbCommand dbCommand = db.GetSqlStringCommand(SQL_DELETE_SHAREFOLDER_ITEM_BYATTACHMENTID))
                {
                    db.AddInParameter(dbCommand, "ShareFolderId", DbType.String, itemId);
                    db.ExecuteNonQuery(dbCommand);
                }
        }

        public override List<ShareFolder> SelectItemSetByQueryTerms(QueryTerms queryTerms, SortOrder sortOrder)
        {
            List<ShareFolder> itemSet = new List<ShareFolder>();
            Database db = DatabaseFactory.CreateDatabase(UserId);
            // The ToString text of the filter and sort objects is spliced into the SQL by
            // string.Format, so whatever text they render becomes part of the statement as
            // written. The whole result is loaded into a DataSet before any mapping starts.
            DataSet dataSet = db.ExecuteDataSet(CommandType.Text, string.Format(SQL_SELECT_SHAREFOLDER_ITEMS, queryTerms, sortOrder));
            // Only the first table of the DataSet is read; an empty result gives an empty list,
            // never null.
            foreach (DataRow row in dataSet.Tables[0].Rows)
            {
                ShareFolder item = CreateShareFolderByIDataReader(row);
                itemSet.Add(item);
            }
            return itemSet;
        }

        public override List<ShareFolder> SelectItemSetByQueryTerms(QueryTerms queryTerms, SortOrder sortOrder, SearchedItemHandler OnSearchedItem)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// 通过reader返回folder
        /// </summary>
        private static ShareFolder CreateShareFolderByIDataReader(IDataReader reader)
        {
            // Each column is copied only when it is not DBNull. Guid columns are parsed from their
            // string form, so text that is not a Guid throws FormatException while the object is
            // being built.
            ShareFolder item = new ShareFolder();
            if (reader["ShareFolderId"] != DBNull.Value)
            {
                item.ShareFolderId = new Guid(reader["ShareFolderId"].ToString());
            }
            if (reader["ShareFolderName"] != DBNull.Value)
            {
                item.ShareFolderName = reader["ShareFolderName"].ToString();
            }
            if (reader["DateCreated"] != DBNull.Value)
            {
                item.DateCreated = (DateTime)(reader["DateCreated"]);
            }
            if (reader["UserId"] != DBNull.Value)
            {
                item.UserId = new Guid(reader["UserId"].ToString());
            }
            if (reader["LastUpdate"] != DBNull.Value)
            {
                item.LastUpdate = (DateTime)(reader["LastUpdate"]);
            }
            if (reader["Order"] != DBNull.Value)
            {
                // This is an unboxing cast: the column must arrive boxed as an Int32. A long,
                // short or decimal value would throw InvalidCastException.
                item.Order = (Int32)(reader["Order"]);
            }
            if (reader["ParentId"] != DBNull.Value)
            {
                item.ParentId = new Guid(reader["ParentId"].ToString());
            }
            if (reader["GroupId"] != DBNull.Value)
            {
                item.GroupId = new Guid(reader["GroupId"].ToString());
            }
            if (reader["Deleted"] != DBNull.Value)
            {
                // Enum.Parse accepts either a member name or numeric text. Numeric text is
                // accepted even when no member has that value, while an unrecognised name throws
                // ArgumentException.
                item.Deleted = (ItemDeleted)Enum.Parse(typeof(ItemDeleted), reader["Deleted"].ToString());
            }
            if (reader["CustomString"] != DBNull.Value)
            {
                item.CustomString = reader["CustomString"].ToString();
            }
            if (reader["Timestamp"] != DBNull.Value)
            {
                item.Timestamp = (DateTime)(reader["Timestamp"]);
            }
            if (reader["Description"] != DBNull.Value)
            {
                item.Description = reader["Description"].ToString();
            }

            return item;
        }

        /// <summary>
        /// DataRow counterpart of the reader helper, used by SelectItemSetByQueryTerms. Its null
        /// checks and conversions are the same line for line, so any column change must be made in
        /// both helpers.
        /// </summary>
        private static ShareFolder CreateShareFolderByIDataReader(DataRow reader)
        {
            ShareFolder item = new ShareFolder();
            if (reader["ShareFolderId"] != DBNull.Value)
            {
                item.ShareFolderId = new Guid(reader["ShareFolderId"].ToString());
            }
            if (reader["ShareFolderName"] != DBNull.Value)
            {
                item.ShareFolderName = reader["ShareFolderName"].ToString();
            }
            if (reader["DateCreated"] != DBNull.Value)
            {
                item.DateCreated = (DateTime)(reader["DateCreated"]);
            }
            if (reader["UserId"] != DBNull.Value)
            {
                item.UserId = new Guid(reader["UserId"].ToString());
            }
            if (reader["LastUpdate"] != DBNull.Value)
            {
                item.LastUpdate = (DateTime)(reader["LastUpdate"]);
            }
            if (reader["Order"] != DBNull.Value)
            {
                // Same unboxing rule as the reader helper: the DataSet column must hold Int32
                // values, or the cast throws.
                item.Order = (Int32)(reader["Order"]);
            }
            if (reader["ParentId"] != DBNull.Value)
            {
                item.ParentId = new Guid(reader["ParentId"].ToString());
            }
            if (reader["GroupId"] != DBNull.Value)
            {
                item.GroupId = new Guid(reader["GroupId"].ToString());
            }
            if (reader["Deleted"] != DBNull.Value)
            {
                // Same text-to-enum parse as in the reader helper: numeric text passes, and an
                // unknown name throws.
                item.Deleted = (ItemDeleted)Enum.Parse(typeof(ItemDeleted), reader["Deleted"].ToString());
            }
            if (reader["CustomString"] != DBNull.Value)
            {
                item.CustomString = reader["CustomString"].ToString();
            }
            if (reader["Timestamp"] != DBNull.Value)
            {
                item.Timestamp = (DateTime)(reader["Timestamp"]);
            }
            if (reader["Description"] != DBNull.Value)
            {
                item.Description = reader["Description"].ToString();
            }

            return item;
        }

        public override void Delete(int itemId)
        {
            throw new NotImplementedException();
        }

        public override ShareFolder SelectItemByItemId(int itemId)
        {
            throw new NotImplementedException();
        }

        public override void Delete(int itemId, int groupId)
        {
            throw new NotImplementedException();
        }
    }

}
