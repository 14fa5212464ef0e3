/*
 * Stores ShareBibFolder records keyed by an integer ShareFolderId, optionally scoped by
 * GroupIdInt, and announces each change through DataChangeEvent<ShareBibFolder>. Insert raises
 * OnAdd after writing. Update and both Delete methods first read the existing row so the event can
 * carry the state from before the change. Every call gets its own Database from DatabaseFactory
 * for the current UserId. Two mapping methods, one for an IDataReader and one for a DataRow, turn
 * rows into models; they read the same ten columns and must be kept alike.
 */
using System;
using System.Collections.Generic;
using System.Data;
using EvleVo.KMS.Clients.Business;
using EvleVo.KMS.Clients.Model;
using EvleVo.KMS.Clients.DataAccess.Databases;
using System.Data.Common;

namespace EvleVo.KMS.Clients.DataAccess
{
    /// <summary>
    /// ShareBibFolder data transfer class(table: ShareBibFolder)
    /// </summary>
    public class ShareBibFolderDAL:PhysicalData<ShareBibFolder>
    {
        #region SQL Definition
        private const string SQL_SELECT_ShareBibFolder_ITEM_BYFOLDER = @"select ShareFolderId, ShareFolderName, ShareFolderSet, Description, GroupIdInt, UserId, ParentId, CustomString, DateCreated, LastUpdate from ShareBibFolder where ShareFolderId=@ShareFolderId";

        private const string SQL_INSERT_ShareBibFolder_ITEM = @"insert into ShareBibFolder (
                                                                    ShareFolderId, 
                                                                    ShareFolderName, 
                                                                    ShareFolderSet, 
                                                                    Description, 
                                                                    GroupIdInt, 
                                                                    UserId, 
                                                                    ParentId, 
                                                                    CustomString, 
                                                                    DateCreated, 
                                                                    LastUpdate) values (
                                                                    @ShareFolderId, 
                                                                    @ShareFolderName, 
                                                                    @ShareFolderSet, 
                                                                    @Description, 
                                                                    @GroupIdInt, 
                                                                    @UserId, 
                                                                    @ParentId, 
                                                                    @CustomString, 
                                                                    @DateCreated, 
                                                                    @LastUpdate
                                                                    )";

        /// <summary>
        /// The WHERE clause requires both ShareFolderId and GroupIdInt to match. An Update carrying
        /// a GroupIdInt that differs from the stored row therefore changes nothing, and neither key
        /// column is ever rewritten.
        /// </summary>
        private const string SQL_UPDATE_ShareBibFolder_ITEM_BYCARDID = @"update ShareBibFolder set
                                                                            ShareFolderName= @ShareFolderName, 
                                                                            ShareFolderSet=@ShareFolderSet, 
                                                                            Description= @Description, 
                                                                            UserId=UserId, 
                                                                            ParentId= @ParentId, 
                                                                            CustomString= @CustomString, 
                                                                            DateCreated=@DateCreated, 
                                                                            LastUpdate=@LastUpdate where ShareFolderId=@ShareFolderId and GroupIdInt=@GroupIdInt";

        private const string SQL_DELETE_ShareBibFolder_ITEM_BYCARDID = @"delete from ShareBibFolder where ShareFolderId=@ShareFolderId";

        private const string SQL_SELECT_ShareBibFolder_ITEM = @"select ShareFolderId, ShareFolderName, ShareFolderSet, Description, GroupIdInt, UserId, ParentId, CustomString, DateCreated, LastUpdate from ShareBibFolder {0} {1}";

        /// <summary>
        /// Unlike the delete-by-id statement above, this one is limited to one group. Delete(int,
        /// int) uses it.
        /// </summary>
        private const string SQL_DELETE_BY_ID = "delete from ShareBibFolder where ShareFolderId=@shareFolderId and GroupIdInt=@groupIdInt";

        #endregion

        #region IDAL Member
        /// <summary>
        /// Returns the first row with this id, or null when none exists. Update and Delete(int)
        /// rely on this method to capture the old state for their events.
        /// </summary>
        public override ShareBibFolder SelectItemByItemId(int itemId)
        {
            Database database = DatabaseFactory.CreateDatabase(this.UserId);
            using (DbCommand sqlCommand = database.GetSqlStringCommand(SQL_SELECT_ShareBibFolder_ITEM_BYFOLDER))
            {
                database.AddInParameter(sqlCommand, "@ShareFolderId", DbType.Int32, itemId);
                using (IDataReader reader = database.ExecuteReader(sqlCommand))
                {
                    if (reader.Read())
                        return this.CreateShareBibFolderDataReader(reader);
                }
            }
            return null;
        }

        /// <summary>
        /// No column is checked for DBNull, and this shapes how NULLs fail or pass. A NULL in an
        /// integer column becomes an empty string, which Convert.ToInt32 rejects with
        /// FormatException. A NULL date makes Convert.ToDateTime throw. NULL text columns become
        /// empty strings.
        /// </summary>
        private ShareBibFolder CreateShareBibFolderDataReader(IDataReader reader)
        {
            ShareBibFolder shareBibFolder = new ShareBibFolder();
            shareBibFolder.ShareFolderId = Convert.ToInt32(reader["ShareFolderId"].ToString());
            shareBibFolder.ShareFolderName =reader["ShareFolderName"].ToString();
            shareBibFolder.ShareFolderSet = Convert.ToInt32(reader["ShareFolderSet"].ToString());
            shareBibFolder.Description = reader["Description"].ToString();
            shareBibFolder.GroupIdInt = Convert.ToInt32(reader["GroupIdInt"].ToString());
            shareBibFolder.UserId = Convert.ToInt32(reader["UserID"].ToString());
            shareBibFolder.ParentId = Convert.ToInt32(reader["ParentID"].ToString());
            shareBibFolder.CustomString = reader["CusTomString"].ToString();
            shareBibFolder.DateCreated = Convert.ToDateTime(reader["DateCreated"]);
            shareBibFolder.LastUpdate = Convert.ToDateTime(reader["LastUpdate"]);
            return shareBibFolder;
        }
        public override void Insert(ShareBibFolder item)
        {
            Database database = DatabaseFactory.CreateDatabase(this.UserId);
            using (DbCommand sqlCommand = database.GetSqlStringCommand(SQL_INSERT_ShareBibFolder_ITEM))
            {
                database.AddInParameter(sqlCommand, "@ShareFolderId", DbType.Int32, item.ShareFolderId);
                database.AddInParameter(sqlCommand, "@ShareFolderName", DbType.String, item.ShareFolderName);
                database.AddInParameter(sqlCommand, "@ShareFolderSet", DbType.Int32, item.ShareFolderSet);
                database.AddInParameter(sqlCommand, "@Description", DbType.String, item.Description);
                database.AddInParameter(sqlCommand, "@GroupIdInt", DbType.Int32, item.GroupIdInt);
                database.AddInParameter(sqlCommand, "@UserId", DbType.Int32, item.UserId);
                database.AddInParameter(sqlCommand, "@ParentId", DbType.Int32, item.ParentId);
                database.AddInParameter(sqlCommand, "@CustomString", DbType.String, item.CustomString);
                database.AddInParameter(sqlCommand, "@DateCreated", DbType.DateTime, item.DateCreated);
                database.AddInParameter(sqlCommand, "@LastUpdate", DbType.DateTime, item.LastUpdate);
                database.ExecuteNonQuery(sqlCommand);
                // OnAdd is raised only after ExecuteNonQuery returns, so a failed insert throws
                // before any listener hears of it. The event receives the caller's own item.
                DataChangeEvent<ShareBibFolder>.OnAdd(item);
            }
        }

        public override void Update(ShareBibFolder item)
        {
            // The stored row is read before the update so that OnUpdate can get both the old and
            // the new values. It is null when no folder has this id.
            ShareBibFolder oldShareBibFolder = this.SelectItemByItemId(item.ShareFolderId);
            Database database = DatabaseFactory.CreateDatabase(this.UserId);
            using (DbCommand sqlCommand = database.GetSqlStringCommand(SQL_UPDATE_ShareBibFolder_ITEM_BYCARDID))
            {
                database.AddInParameter(sqlCommand, "@ShareFolderName", DbType.String, item.ShareFolderName);
                database.AddInParameter(sqlCommand, "@ShareFolderSet", DbType.Int32, item.ShareFolderSet);
                database.AddInParameter(sqlCommand, "@Description", DbType.String, item.Description);
                database.AddInParameter(sqlCommand, "@GroupIdInt", DbType.Int32, item.GroupIdInt);
                database.AddInParameter(sqlCommand, "@UserId", DbType.Int32, item.UserId);
                database.AddInParameter(sqlCommand, "@ParentId", DbType.Int32, item.ParentId);
                database.AddInParameter(sqlCommand, "@CustomString", DbType.String, item.CustomString);
                database.AddInParameter(sqlCommand, "@DateCreated", DbType.DateTime, item.DateCreated);
                database.AddInParameter(sqlCommand, "@LastUpdate", DbType.DateTime, item.LastUpdate);
                database.AddInParameter(sqlCommand, "@ShareFolderId", DbType.Int32, item.ShareFolderId);
                database.ExecuteNonQuery(sqlCommand);
                // OnUpdate fires once the statement has run without throwing, including when the
                // WHERE clause matched no row.
                DataChangeEvent<ShareBibFolder>.OnUpdate(oldShareBibFolder, item);
            }

        }

        /// <summary>
        /// Deletes by id alone, so every row with this ShareFolderId goes, whatever its GroupIdInt.
        /// </summary>
        public override void Delete(int itemId)
        {
            Database database = DatabaseFactory.CreateDatabase(this.UserId);
            // The folder is read before it is deleted because afterwards nothing would be left to
            // pass to OnDelete. For an unknown id it is null, and OnDelete still receives that
            // null.
            ShareBibFolder shareBibFolder = this.SelectItemByItemId(itemId);
            using (DbCommand sqlCommand = database.GetSqlStringCommand(SQL_DELETE_ShareBibFolder_ITEM_BYCARDID))
            {
                // The parameter name comes from ModelDefinition and has to equal the
                // @ShareFolderId placeholder. The int id is bound with DbType.String.
                database.AddInParameter(sqlCommand, ModelDefinition.ShareBibFolder.ShareFolderId.Name, DbType.String, itemId);
                database.ExecuteNonQuery(sqlCommand);
            }
            // Raised after the command block, so it is reached only when ExecuteNonQuery did not
            // throw.
            DataChangeEvent<ShareBibFolder>.OnDelete(shareBibFolder);
        }

        public override List<ShareBibFolder> SelectItemSetByQueryTerms(QueryTerms queryTerms, SortOrder sortOrder)
        {
            List<ShareBibFolder> shareBibFolders = new List<ShareBibFolder>();
            Database database = DatabaseFactory.CreateDatabase(this.UserId);
            // The QueryTerms and SortOrder texts fill the {0} and {1} slots. The whole result is
            // buffered in a DataSet before mapping.
            DataRowCollection rowCollection = database.ExecuteDataSet(CommandType.Text, string.Format(SQL_SELECT_ShareBibFolder_ITEM, queryTerms, sortOrder)).Tables[0].Rows;
            foreach (DataRow row in rowCollection)
            {
                ShareBibFolder shareBibFolder = CreateShareBibFolderDataReader(row);
                if (shareBibFolder != null)
                    shareBibFolders.Add(shareBibFolder);
            }
            return shareBibFolders;
        }
        /// <summary>
        /// Row counterpart of the reader mapper, with the same column names and the same throwing
        /// behaviour on NULL values. The DataRow indexer also throws ArgumentException if a named
        /// column is absent from the table.
        /// </summary>
        private ShareBibFolder CreateShareBibFolderDataReader(DataRow row)
        {
            ShareBibFolder shareBibFolder = new ShareBibFolder();
            shareBibFolder.ShareFolderId = Convert.ToInt32(row["ShareFolderId"].ToString());
            shareBibFolder.ShareFolderName = row["ShareFolderName"].ToString();
            shareBibFolder.ShareFolderSet = Convert.ToInt32(row["ShareFolderSet"].ToString());
            shareBibFolder.Description = row["Description"].ToString();
            shareBibFolder.GroupIdInt = Convert.ToInt32(row["GroupIdInt"].ToString());
            shareBibFolder.UserId = Convert.ToInt32(row["UserID"].ToString());
            shareBibFolder.ParentId = Convert.ToInt32(row["ParentID"].ToString());
            shareBibFolder.CustomString = row["CusTomString"].ToString();
            shareBibFolder.DateCreated = Convert.ToDateTime(row["DateCreated"]);
            shareBibFolder.LastUpdate = Convert.ToDateTime(row["LastUpdate"]);
            return shareBibFolder;
        }

        /// <summary>
        /// Deletes a folder only within the given group. The lookup through QueryTerms doubles as
        /// an existence check: with no match, nothing is deleted and no event is raised. For
        /// example, Delete(5, 3) with folder 5 stored under group 7 finds no row and returns
        /// quietly.
        /// </summary>
        public override void Delete(int itemId, int groupId)
        {
            Database database = DatabaseFactory.CreateDatabase(this.UserId);
            QueryTerms queryTerms = new QueryTerms();
            queryTerms.Add(new Term(typeof(ShareBibFolder), ModelDefinition.ShareBibFolder.ShareFolderId.Name, itemId, MatchMode.Equals));
            queryTerms.Add(new Term(typeof(ShareBibFolder), ModelDefinition.ShareBibFolder.GroupIdInt.Name, groupId, MatchMode.Equals));
            // A default SortOrder is passed, and only the first match is later reported.
            List<ShareBibFolder> oldFolders = this.SelectItemSetByQueryTerms(queryTerms, new SortOrder());
            if (oldFolders.Count > 0)
            {
                using (DbCommand sqlCommand = database.GetSqlStringCommand(SQL_DELETE_BY_ID))
                {
                    // These names have no "@" prefix, unlike the other methods, and must still
                    // bind to @shareFolderId and @groupIdInt in SQL_DELETE_BY_ID.
                    database.AddInParameter(sqlCommand, "shareFolderId", DbType.String, itemId);
                    database.AddInParameter(sqlCommand, "groupIdInt", DbType.String, groupId);
                    database.ExecuteNonQuery(sqlCommand);
                }
                // Only oldFolders[0] is passed to OnDelete, although the statement removes every
                // row with this id and group.
                DataChangeEvent<ShareBibFolder>.OnDelete(oldFolders[0]);
            }
        }
        #endregion
    }
}
