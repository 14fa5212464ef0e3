/*
 * Reads and writes ShareCardFolder rows: folders keyed by an integer ShareCardFolderID and tied to
 * a GroupIDInt. Insert, Update and both working Delete overloads raise DataChangeEvent
 * notifications after their statement runs. The update and delete paths read the row first so the
 * event can carry its state from before the change. A single folder is read through an IDataReader
 * and a list through a DataTable, with one mapper per source that converts every column without
 * NULL checks. Update and Delete(int, int) match on both folder id and group, while the single
 * lookup and Delete(int) match on the folder id alone.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EvleVo.KMS.Clients.Business;
using EvleVo.KMS.Clients.DataAccess.Databases;
using EvleVo.KMS.Clients.Model;


namespace EvleVo.KMS.Clients.DataAccess
{
    public class ShareCardFolderDAL : PhysicalData<ShareCardFolder>
    {

        /// <summary>
        /// Filters by folder id only. GroupIDInt is returned but not used as a filter, so if two
        /// groups shared an id, the lookup would map whichever row came first.
        /// </summary>
        private const string SQL_SHARECARDFOLDER_ITEM_BYFolderID = @"select ShareCardFolderID,GroupIDInt, ShareCardParentFolderID, ShareCardFolderName, CreatedDate, UpdatedDate, ShareUserIdInt, ShareFolderSet from ShareCardFolder where ShareCardFolderID=@ShareCardFolderID";
        /// <summary>
        /// 插入
        /// </summary>
        private const string SQL_INSERT_SHARECARDFOLDER_ITEM = @"insert into  ShareCardFolder(
                                                                            ShareCardFolderID,
                                                                            GroupIDInt, 
                                                                            ShareCardParentFolderID, 
                                                                            ShareCardFolderName, 
                                                                            CreatedDate, 
                                                                            UpdatedDate, 
                                                                            ShareUserIdInt, 
                                                                            ShareFolderSet 
                                                                            )values
                                                                            (
                                                                            @ShareCardFolderID,
                                                                            @GroupIDInt, 
                                                                            @ShareCardParentFolderID, 
                                                                            @ShareCardFolderName, 
                                                                            @CreatedDate, 
                                                                            @UpdatedDate, 
                                                                            @ShareUserIdInt, 
                                                                            @ShareFolderSet
                                                                            )";
        /// <summary>
        /// 更新
        /// </summary>        
        private const string SQL_UPDATE_SHARECARDFOLDER_ITEM_BYCARDID = @"update ShareCardFolder set 
                                                                                ShareCardParentFolderID= @ShareCardParentFolderID, 
                                                                                ShareCardFolderName=@ShareCardFolderName, 
                                                                                CreatedDate=@CreatedDate, 
                                                                                UpdatedDate= @UpdatedDate, 
                                                                                ShareUserIdInt= @ShareUserIdInt, 
                                                                                ShareFolderSet=@ShareFolderSet  where ShareCardFolderID=@ShareCardFolderID and GroupIDInt= @GroupIDInt";
        /// <summary>
        /// 删除
        /// </summary>
        private const string SQL_DELETE_SHARECARDFOLDER_ITEM_BYCARDID = "DELETE from ShareCardFolder where ShareCardFolderID=@ShareCardFolderID";

        /// <summary>
        /// The {0} and {1} slots take the ToString text of the query terms and the sort order.
        /// </summary>
        private const string SQL_SELECT_SHARECARDFOLDER_ITEM = "select ShareCardFolderID,GroupIDInt, ShareCardParentFolderID, ShareCardFolderName, CreatedDate, UpdatedDate, ShareUserIdInt, ShareFolderSet from ShareCardFolder {0} {1}";

        /// <summary>
        /// 删除sql
        /// </summary>
        private const string SQL_DELETE_BY_ID = "delete from ShareCardFolder where ShareCardFolderID=@ShareCardFolderID and GroupIDInt=@GroupIDInt";

        public override ShareCardFolder SelectItemByItemId(Guid itemId)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Returns the folder with this id, or null when none exists. Update and Delete(int) call
        /// it before writing so they can hand the prior state to DataChangeEvent.
        /// </summary>
        public override ShareCardFolder SelectItemByItemId(int itemId)
        {
            Database db = DatabaseFactory.CreateDatabase(UserId);
            using (System.Data.Common.DbCommand command = db.GetSqlStringCommand(SQL_SHARECARDFOLDER_ITEM_BYFolderID))
            {
                db.AddInParameter(command, "@ShareCardFolderID", System.Data.DbType.Int32, itemId);
                using (System.Data.IDataReader reader = db.ExecuteReader(command))
                {
                    if (reader.Read())
                    {
                        return CreateShareCardFolderDataReader(reader);
                    }
                    else
                    {
                        return null;
                    }
                }
            }
        }

        /// <summary>
        /// 行集
        /// </summary>
        /// <param name="reader"></param>
        /// <returns></returns>
        private ShareCardFolder CreateShareCardFolderDataReader(System.Data.IDataReader reader)
        {
            // No column is checked for DBNull. A NULL numeric column gives empty text, which
            // Convert.ToInt32 rejects, and a NULL date cannot be converted either, so any NULL
            // except in ShareCardFolderName makes this throw.
            ShareCardFolder item = new ShareCardFolder();

            item.ShareCardFolderID = Convert.ToInt32(reader["ShareCardFolderID"].ToString());
            item.GroupIDInt = Convert.ToInt32(reader["GroupIDInt"].ToString());
            item.ShareCardParentFolderID = Convert.ToInt32(reader["ShareCardParentFolderID"].ToString());
            item.ShareCardFolderName = reader["ShareCardFolderName"].ToString();
            item.CreatedDate = Convert.ToDateTime(reader["CreatedDate"]);
            item.UpdatedDate = Convert.ToDateTime(reader["UpdatedDate"]);
            item.ShareUserIdInt = Convert.ToInt32(reader["ShareUserIdInt"].ToString());
            item.ShareFolderSet = Convert.ToInt32(reader["ShareFolderSet"].ToString());

            return item;
        }

        /// <summary>
        /// 新增
        /// </summary>
        /// <param name="item"></param>
        public override void Insert(ShareCardFolder item)
        {
            // The caller supplies ShareCardFolderID; this insert does not generate one.
            Database db = DatabaseFactory.CreateDatabase(UserId);

            using (System.Data.Common.DbCommand command = db.GetSqlStringCommand(SQL_INSERT_SHARECARDFOLDER_ITEM))
            {
                db.AddInParameter(command, "@ShareCardFolderID", System.Data.DbType.Int32, item.ShareCardFolderID);
                db.AddInParameter(command, "@GroupIDInt", System.Data.DbType.Int32, item.GroupIDInt);
                db.AddInParameter(command, "@ShareCardParentFolderID", System.Data.DbType.Int32, item.ShareCardParentFolderID);
                db.AddInParameter(command, "@ShareCardFolderName", System.Data.DbType.String, item.ShareCardFolderName);
                db.AddInParameter(command, "@CreatedDate", System.Data.DbType.DateTime, item.CreatedDate);
                db.AddInParameter(command, "@UpdatedDate", System.Data.DbType.DateTime, item.UpdatedDate);
                db.AddInParameter(command, "@ShareUserIdInt", System.Data.DbType.Int32, item.ShareUserIdInt);
                db.AddInParameter(command, "@ShareFolderSet", System.Data.DbType.Int32, item.ShareFolderSet);

                db.ExecuteNonQuery(command);

                // OnAdd runs only after ExecuteNonQuery returns, so an insert that throws raises
                // no event.
                DataChangeEvent<ShareCardFolder>.OnAdd(item);
            }
        }

        /// <summary>
        /// 更新
        /// </summary>
        /// <param name="item"></param>
        public override void Update(ShareCardFolder item)
        {
            // The stored row is read before the update so OnUpdate receives the old and the new
            // state together. It is read by id only, so oldItem is null when no folder has that
            // id.
            ShareCardFolder oldItem = SelectItemByItemId(item.ShareCardFolderID);
            Database db = DatabaseFactory.CreateDatabase(UserId);

            using (System.Data.Common.DbCommand command = db.GetSqlStringCommand(SQL_UPDATE_SHARECARDFOLDER_ITEM_BYCARDID))
            {
                db.AddInParameter(command, "@GroupIDInt", System.Data.DbType.Int32, item.GroupIDInt);
                db.AddInParameter(command, "@ShareCardParentFolderID", System.Data.DbType.Int32, item.ShareCardParentFolderID);
                db.AddInParameter(command, "@ShareCardFolderName", System.Data.DbType.String, item.ShareCardFolderName);
                db.AddInParameter(command, "@CreatedDate", System.Data.DbType.DateTime, item.CreatedDate);
                db.AddInParameter(command, "@UpdatedDate", System.Data.DbType.DateTime, item.UpdatedDate);
                db.AddInParameter(command, "@ShareUserIdInt", System.Data.DbType.Int32, item.ShareUserIdInt);
                db.AddInParameter(command, "@ShareFolderSet", System.Data.DbType.Int32, item.ShareFolderSet);
                // Folder id and group together select the row. If item.GroupIDInt differs from the
                // stored group, no row is updated, yet OnUpdate is still raised afterwards.
                db.AddInParameter(command, "@ShareCardFolderID", System.Data.DbType.Int32, item.ShareCardFolderID);

                db.ExecuteNonQuery(command);

                DataChangeEvent<ShareCardFolder>.OnUpdate(oldItem, item);
            }
        }

        public override void UpdateId(object item, object oldItem)
        {
            throw new NotImplementedException();
        }

        public override void UpdateByOldId(ShareCardFolder item)
        {
            throw new NotImplementedException();
        }

        public override void Delete(Guid itemId)
        {

            throw new NotImplementedException();
        }

        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="itemId"></param>
        public override void Delete(int itemId)
        {
            Database db = DatabaseFactory.CreateDatabase(UserId);
            // The folder is loaded before deletion because afterwards it no longer exists to
            // report to OnDelete.
            ShareCardFolder item = SelectItemByItemId(itemId);
            using (System.Data.Common.DbCommand command = db.GetSqlStringCommand(SQL_DELETE_SHARECARDFOLDER_ITEM_BYCARDID))
            {
                db.AddInParameter(command, "ShareCardFolderID", System.Data.DbType.String, itemId);

                db.ExecuteNonQuery(command);
            }
            // Raised after the command's using block has ended, once the row has been deleted.
            DataChangeEvent<ShareCardFolder>.OnDelete(item);
        }

        /// <summary>
        /// Maps every row of the first result table of the formatted query. No match gives an empty
        /// list, never null.
        /// </summary>
        public override List<ShareCardFolder> SelectItemSetByQueryTerms(QueryTerms queryTerms, SortOrder sortOrder)
        {
            List<ShareCardFolder> items = new List<ShareCardFolder>();
            Database db = DatabaseFactory.CreateDatabase(UserId);

            System.Data.DataTable table = db.ExecuteDataSet(System.Data.CommandType.Text, string.Format(SQL_SELECT_SHARECARDFOLDER_ITEM, queryTerms, sortOrder)).Tables[0];
            ShareCardFolder shareCardFolder;
            foreach (System.Data.DataRow row in table.Rows)
            {
                shareCardFolder = CreateShareCardFolderDataReader(row);
                if (shareCardFolder != null)
                {
                    items.Add(shareCardFolder);
                }
            }
            return items;
        }


        /// <summary>
        /// Does the same column mapping as the reader version, but from a DataTable row; a column
        /// added to one mapper must be added to the other.
        /// </summary>
        private ShareCardFolder CreateShareCardFolderDataReader(System.Data.DataRow row)
        {
            ShareCardFolder item = new ShareCardFolder();

            item.ShareCardFolderID = Convert.ToInt32(row["ShareCardFolderID"].ToString());
            item.GroupIDInt = Convert.ToInt32(row["GroupIDInt"].ToString());
            item.ShareCardParentFolderID = Convert.ToInt32(row["ShareCardParentFolderID"].ToString());
            item.ShareCardFolderName = row["ShareCardFolderName"].ToString();
            item.CreatedDate = Convert.ToDateTime(row["CreatedDate"]);
            item.UpdatedDate = Convert.ToDateTime(row["UpdatedDate"]);
            item.ShareUserIdInt = Convert.ToInt32(row["ShareUserIdInt"].ToString());
            item.ShareFolderSet = Convert.ToInt32(row["ShareFolderSet"].ToString());
            return item;

        }


        public override List<ShareCardFolder> SelectItemSetByQueryTerms(QueryTerms queryTerms, SortOrder sortOrder, SearchedItemHandler OnSearchedItem)
        {
            throw new NotImplementedException();
        }




        /// <summary>
        /// Deletes only when a folder with both this id and this group exists. Finding it first
        /// through QueryTerms lets OnDelete carry the deleted folder. A missing pair leaves both
        /// the table and the listeners untouched.
        /// </summary>
        public override void Delete(int itemId, int groupId)
        {
            Database db = DatabaseFactory.CreateDatabase(UserId);
            QueryTerms qt = new QueryTerms();
            qt.Add(new Term(typeof(ShareCardFolder), "ShareCardFolderID", itemId, MatchMode.Equals));
            qt.Add(new Term(typeof(ShareCardFolder), "GroupIDInt", groupId, MatchMode.Equals));
            // A new SortOrder is passed because only whether a match exists and which row comes
            // first matter here.
            List<ShareCardFolder> lstShareCardFolders = this.SelectItemSetByQueryTerms(qt, new SortOrder());
            if (lstShareCardFolders.Count > 0)
            {
                using (System.Data.Common.DbCommand command = db.GetSqlStringCommand(SQL_DELETE_BY_ID))
                {
                    db.AddInParameter(command, "ShareCardFolderID", System.Data.DbType.String, itemId);
                    db.AddInParameter(command, "GroupIDInt", System.Data.DbType.String, groupId);
                    db.ExecuteNonQuery(command);
                }
                // If several rows shared this id and group, the DELETE removes all of them but
                // only the first is reported.
                DataChangeEvent<ShareCardFolder>.OnDelete(lstShareCardFolders[0]);
            }
        }


    }
}
