/*
 * Reads and writes rows of the KnowledgeCardFolder table, which holds each folder's parent, name,
 * dates, two reserved fields and shared and deleted flags. Single lookups stream through an
 * IDataReader while set queries load a DataSet, so the row mapping exists twice and both copies
 * must be kept in step. Insert, Update and Delete each write through a new database for the
 * current UserId and then notify DataChangeEvent listeners; Update and Delete first read the
 * stored row so listeners also get its state before the change. UpdateId rewrites a folder's key
 * without notifying anyone.
 */
using EvleVo.KMS.Clients.Business;
using EvleVo.KMS.Clients.DataAccess.Databases;
using EvleVo.KMS.Clients.Model;
using System;
using System.Data;
using System.Data.Common;
using System.Data.SQLite;
namespace EvleVo.KMS.Clients.DataAccess
{
    class KnowledgeCardFolderDAL : PhysicalData<KnowledgeCardFolder>
    {
        /// <summary>
        /// Selects the same nine columns the mapping methods read, so a column added to the table
        /// must be added here, in the set query and in both mappers.
        /// </summary>
        private const string SQL_SELECT_KNOWLEDGECARDFOLDER_ITEM_FolderID = "select FolderID,ParentID,FolderName,CreatedDate,LastUpdateDate,ReservedFieldInt,ReservedFieldString,IsShared,IsDeleted from knowledgeCardfolder where FolderID=@FolderID";
        private const string SQL_INSERT_KNOWLEDGECARDFOLDER_ITEM = "insert into knowledgeCardFolder(FolderID,ParentID,FolderName,CreatedDate,LastUpdateDate,ReservedFieldInt,ReservedFieldString,IsShared,IsDeleted) values(@FolderID,@ParentID,@FolderName,@CreatedDate,@LastUpdateDate,@ReservedFieldInt,@ReservedFieldString,@IsShared,@IsDeleted)";
        private const string SQL_UPDATE_KNOWLEDGECARDFOLDER_ITEM_FolderID = "UPDATE KnowledgeCardFolder set ParentID=@ParentID,FolderName=@FolderName,CreatedDate=@CreatedDate, LastUpdateDate=@LastUpdateDate,ReservedFieldInt=@ReservedFieldInt,ReservedFieldString=@ReservedFieldString,IsShared=@IsShared,IsDeleted=@IsDeleted where FolderID=@FolderID";
        private const string SQL_DELETE_KNOWLEDGECARDFOLDER_ITEM_FolderID = "DELETE FROM KnowledgeCardFolder where FolderID=@FolderID";
        /// <summary>
        /// The {0} and {1} slots receive the string forms of the query terms and sort order in
        /// SelectItemSetByQueryTerms.
        /// </summary>
        private const string SQL_SELECT_KNOWLEDGECARDFOLDER_ITEMS = "select FolderID,ParentID,FolderName,CreatedDate,LastUpdateDate,ReservedFieldInt,ReservedFieldString,IsShared,IsDeleted from knowledgeCardfolder {0} {1}";

        #region One Query Action
        /// <summary>
        /// Get a knowledgeCardFolder item by its id.
        /// </summary>
        /// <param name="itemId">The id of the knowledgeCardFolder item.</param>
        /// <returns></returns>
        public override KnowledgeCardFolder SelectItemByItemId(Guid itemId)
        {
            Database database = DatabaseFactory.CreateDatabase(this.UserId);
            using (DbCommand selectItemCommand = database.GetSqlStringCommand(SQL_SELECT_KNOWLEDGECARDFOLDER_ITEM_FolderID))
            {
                // The Guid id is bound under DbType.String, the same way Insert writes FolderID.
                database.AddInParameter(selectItemCommand, "FolderID", DbType.String, itemId);
                using (IDataReader reader = database.ExecuteReader(selectItemCommand))
                {
                    // Only the first row is read; when no row matches, both the reader and command
                    // are disposed and null is returned.
                    if (reader.Read())
                    {
                        return CreateKnowledgeCardFolderReader(reader);
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// ParentId is parsed with new Guid, so a NULL parent renders as an empty string and throws
        /// FormatException; every row, even one without a parent, needs a Guid in ParentId. A NULL
        /// in the date, reserved int or flag columns makes Convert throw InvalidCastException,
        /// while a NULL FolderName or ReservedFieldString becomes an empty string.
        /// </summary>
        private KnowledgeCardFolder CreateKnowledgeCardFolderReader(IDataReader reader)
        {
            KnowledgeCardFolder item = new KnowledgeCardFolder();
            item.FolderId = new Guid(reader["FolderId"].ToString());
            item.ParentId = new Guid(reader["ParentId"].ToString());
            item.FolderName = reader["FolderName"].ToString();
            item.CreatedDate = Convert.ToDateTime(reader["CreatedDate"]);
            item.LastUpdateDate = Convert.ToDateTime(reader["LastUpdateDate"]);
            item.ReservedFieldInt = Convert.ToInt32(reader["ReservedFieldInt"]);
            item.ReservedFieldString = reader["ReservedFieldString"].ToString();
            item.IsShared = Convert.ToInt32(reader["IsShared"]);
            item.IsDeleted = Convert.ToInt32(reader["IsDeleted"]);
            return item;
        }
        /// <summary>
        /// Same mapping as the IDataReader overload, applied to a DataRow from
        /// SelectItemSetByQueryTerms; any column change has to be made in both.
        /// </summary>
        private KnowledgeCardFolder CreateKnowledgeCardFolderReader(DataRow reader)
        {
            KnowledgeCardFolder item = new KnowledgeCardFolder();
            item.FolderId = new Guid(reader["FolderId"].ToString());
            item.ParentId = new Guid(reader["ParentId"].ToString());
            item.FolderName = reader["FolderName"].ToString();
            item.CreatedDate = Convert.ToDateTime(reader["CreatedDate"]);
            item.LastUpdateDate = Convert.ToDateTime(reader["LastUpdateDate"]);
            item.ReservedFieldInt = Convert.ToInt32(reader["ReservedFieldInt"]);
            item.ReservedFieldString = reader["ReservedFieldString"].ToString();
            item.IsShared = Convert.ToInt32(reader["IsShared"]);
            item.IsDeleted = Convert.ToInt32(reader["IsDeleted"]);
            return item;
        }
        #endregion
        #region Create & Update & Delete
        /// <summary>
        /// Insert a new knowledgeCardFolder item into database.
        /// </summary>
        /// <param name="item">The knowledgeCardFolder item need to be inserted.</param>
        public override void Insert(KnowledgeCardFolder item)
        {
            Database database = DatabaseFactory.CreateDatabase(this.UserId);
            using (DbCommand command = database.GetSqlStringCommand(SQL_INSERT_KNOWLEDGECARDFOLDER_ITEM))
            {
                database.AddInParameter(command, "FolderID", DbType.String, item.FolderId);
                database.AddInParameter(command, "ParentID", DbType.String, item.ParentId);
                database.AddInParameter(command, "FolderName", DbType.String, item.FolderName);
                database.AddInParameter(command, "CreatedDate", DbType.DateTime, item.CreatedDate);
                database.AddInParameter(command, "LastUpdateDate", DbType.DateTime, item.LastUpdateDate);
                database.AddInParameter(command, "ReservedFieldInt", DbType.Int32, item.ReservedFieldInt);
                database.AddInParameter(command, "ReservedFieldString", DbType.String, item.ReservedFieldString);
                database.AddInParameter(command, "IsShared", DbType.Int32, item.IsShared);
                database.AddInParameter(command, "IsDeleted", DbType.Int32, item.IsDeleted);
                database.ExecuteNonQuery(command);

                // The event is raised only after ExecuteNonQuery returns, so an insert that throws
                // notifies no listener.
                DataChangeEvent<KnowledgeCardFolder>.OnAdd(item);
            }
        }

        /// <summary>
        /// Update a knowledgeCardFolder item.
        /// </summary>
        /// <param name="item">The knowledgeCardFolder item need to be updated. The old knowledgeCardFolder item is found by knowledgeCardFolder id of this parameter.</param>
        public override void Update(KnowledgeCardFolder item)
        {
            // Reading the stored row before writing gives OnUpdate the folder's previous state; if
            // no row has this FolderId, oldItem is null, the UPDATE changes nothing and the event
            // still fires.
            KnowledgeCardFolder oldItem = this.SelectItemByItemId(item.FolderId);

            Database database = DatabaseFactory.CreateDatabase(this.UserId);


            using (DbCommand command = database.GetSqlStringCommand(SQL_UPDATE_KNOWLEDGECARDFOLDER_ITEM_FolderID))
            {

                database.AddInParameter(command, "ParentID", DbType.String, item.ParentId);
                database.AddInParameter(command, "FolderName", DbType.String, item.FolderName);
                database.AddInParameter(command, "CreatedDate", DbType.DateTime, item.CreatedDate);
                database.AddInParameter(command, "LastUpdateDate", DbType.DateTime, item.LastUpdateDate);
                database.AddInParameter(command, "ReservedFieldInt", DbType.Int32, item.ReservedFieldInt);
                database.AddInParameter(command, "ReservedFieldString", DbType.String, item.ReservedFieldString);
                database.AddInParameter(command, "IsShared", DbType.String, item.IsShared);
                database.AddInParameter(command, "IsDeleted", DbType.String, item.IsDeleted);
                // FolderID is bound last, matching its place in the WHERE clause; it only picks
                // the row and is never changed here, which is what UpdateId is for.
                database.AddInParameter(command, "FolderID", DbType.String, item.FolderId);

                database.ExecuteNonQuery(command);

                DataChangeEvent<KnowledgeCardFolder>.OnUpdate(oldItem, item);
            }
        }

        /// <summary>
        /// item is the new FolderID value and oldItem the current one, both bound as strings. Only
        /// the FolderID column of that row is rewritten; ParentID values in other rows are left as
        /// they were, and no change event is raised.
        /// </summary>
        public override void UpdateId(Object item, Object oldItem)
        {
            string SQL_STRING = "update KnowledgeCardFolder set FolderID=@ID where FolderID=@FolderID";
            Database database = DatabaseFactory.CreateDatabase(this.UserId);
            using (DbCommand command = database.GetSqlStringCommand(SQL_STRING))
            {
                database.AddInParameter(command, "ID", DbType.String, item);
                database.AddInParameter(command, "FolderID", DbType.String, oldItem);
                database.ExecuteNonQuery(command);
            }
        }

        /// <summary>
        /// Delete a knowledgeCardFolder item.
        /// </summary>
        /// <param name="itemId">The id of knowledgeCardFolder item need to be deleted.</param>
        public override void Delete(Guid itemId)
        {
            Database database = DatabaseFactory.CreateDatabase(this.UserId);
            // The row is read before it is deleted so OnDelete receives its last state; for an
            // unknown id this is null, the DELETE removes nothing and the event still fires with
            // null.
            KnowledgeCardFolder oldItem = this.SelectItemByItemId(itemId);
            using (DbCommand command = database.GetSqlStringCommand(SQL_DELETE_KNOWLEDGECARDFOLDER_ITEM_FolderID))
            {
                database.AddInParameter(command, "FolderID", DbType.String, itemId);

                database.ExecuteNonQuery(command);

                DataChangeEvent<KnowledgeCardFolder>.OnDelete(oldItem);
            }
        }
        #endregion

        #region Query Action
        /// <summary>
        /// Get knowledgeCardFolder item set by query terms.
        /// </summary>
        /// <param name="queryTerms">The terms to find the knowledgeCardFolder items.</param>
        /// <param name="sortOrder">The sort type of knowledgeCardFolder item set.</param>
        /// <returns>The search result of knowledgeCardFolder items.</returns>
        public override System.Collections.Generic.List<KnowledgeCardFolder> SelectItemSetByQueryTerms(QueryTerms queryTerms, SortOrder sortOrder)
        {
            System.Collections.Generic.List<KnowledgeCardFolder> items = new System.Collections.Generic.List<KnowledgeCardFolder>();

            Database database = DatabaseFactory.CreateDatabase(this.UserId);
            // The whole result is loaded into the first table of a DataSet and then mapped row by
            // row, unlike SelectItemByItemId, which reads through a live reader.
            DataTable table = database.ExecuteDataSet(CommandType.Text, string.Format(KnowledgeCardFolderDAL.SQL_SELECT_KNOWLEDGECARDFOLDER_ITEMS, queryTerms, sortOrder)).Tables[0];
            KnowledgeCardFolder KnowledgeCardFolderItem;
            foreach (DataRow row in table.Rows)
            {
                KnowledgeCardFolderItem = CreateKnowledgeCardFolderReader(row);
                if (KnowledgeCardFolderItem != null)
                {
                    items.Add(KnowledgeCardFolderItem);
                }
            }
            return items;
        }
        #endregion
    }
}
