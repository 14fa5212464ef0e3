/*
 * Persists shared-folder records in the ShareFileFolder table, keyed by an integer FolderId and,
 * for Update and the two-argument Delete, also by GroupIdInt. Writes raise
 * DataChangeEvent<ShareFileFolder> notifications after the SQL runs. Insert passes the new item.
 * Update first reads the stored row so it can pass both the old and new copies. The deletes read
 * the row before removing it, so the event carries what was removed. Two
 * CreateShareFileFolderDataReader overloads copy the same nine columns, one for IDataReader
 * single-row reads and one for DataSet list reads.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using EvleVo.KMS.Clients.Business;
using EvleVo.KMS.Clients.DataAccess.Databases;
using EvleVo.KMS.Clients.Model;


namespace EvleVo.KMS.Clients.DataAccess
{

     /// <summary>
     /// Data access for shared folders, built on PhysicalData&lt;ShareFileFolder&gt;. FolderId is
     /// the int key used for lookups and deletes.
     /// </summary>
     public class ShareFileFolderDAL : PhysicalData<ShareFileFolder>
     {
          #region CRUD String
          /// <summary>
          /// 插入共享文件夹数据
          /// </summary>
          private const string SQL_INSERT_SHAREFILEFOLDER_ITEM = "insert into ShareFileFolder(" +
                                                                            "FolderId, " +
                                                                            "GroupIdInt, " +
                                                                            "ShareFolderSet, " +
                                                                            "FolderName, " +
                                                                            "ParentId, " +
                                                                            "Depict,"+
                                                                            "DateCreate, " +
                                                                            "CreatePeople, " +
                                                                            "LastUpdate) values (" +
                                                                            "@FolderId, " +
                                                                            "@GroupIdInt, " +
                                                                            "@ShareFolderSet, " +
                                                                            "@FolderName, " +
                                                                            "@ParentId, " +
                                                                            "@Depict,"+
                                                                            "@DateCreate, " +
                                                                            "@CreatePeople, " +
                                                                            "@LastUpdate)";

          /// <summary>
          /// 按照FolderId查询共享文件夹信息
          /// </summary>
          private const string SQL_SELECT_SHAREFILEFOLDER_ITEM_BYFolderId = "SELECT FolderId, " +
                                                                            "GroupIdInt, " +
                                                                            "ShareFolderSet, " +
                                                                            "FolderName, " +
                                                                            "ParentId, " +
                                                                            "Depict,"+
                                                                            "DateCreate, " +
                                                                            "CreatePeople, " +
                                                                            "LastUpdate " +
                                                                            "FROM ShareFileFolder " +
                                                                            "WHERE FolderId=@FolderId";

          /// <summary>
          /// 根据FolderId更新共享文件夹信息
          /// </summary>
          private const string SQL_UPDATE_SHAREFILEFOLDER_ITEM_BYFILEDID = "update ShareFileFolder set " +
                                                                                "ShareFolderSet=@ShareFolderSet, " +
                                                                                "FolderName= @FolderName, " +
                                                                                "ParentId=@ParentId,"+
                                                                                "Depict=@Depict,"+
                                                                                "DateCreate= @DateCreate, " +
                                                                                "CreatePeople= @CreatePeople, " +
                                                                                "LastUpdate=@LastUpdate where FolderId=@FolderId and GroupIdInt=@GroupIdInt";

          /// <summary>
          /// 按照FolderId删除共享文件夹信息
          /// </summary>
          private const string SQL_DELETE_SHAREFILEFOLDER_ITEM_BYFILEDID = "delete from ShareFileFolder where FolderId=@FolderId";

          /// <summary>
          /// 查询列表SQL
          /// </summary>
          private const string SQL_SELECT_SHAREFILEFOLDER_ITEMS = "SELECT FolderId, " +
                                                                    "GroupIdInt, " +
                                                                    "ShareFolderSet, " +
                                                                    "FolderName, " +
                                                                    "ParentId, " +
                                                                    "Depict,"+
                                                                    "DateCreate, " +
                                                                    "CreatePeople, " +
                                                                    "LastUpdate " +
                                                                    "FROM ShareFileFolder {0} {1}";
          /// <summary>
          /// 删除Sql
          /// </summary>
          private const string SQL_DELETE_BY_ID = "delete from ShareFileFolder where FolderId=@FolderId and GroupIdInt=@GroupIdInt";
          #endregion

          /// <summary>
          ///  按照FolderId查询共享文件夹信息
          /// </summary>
          /// <param name="itemId"></param>
          /// <returns></returns>
          public override ShareFileFolder SelectItemByItemId(Guid itemId)
          {
               throw new NotImplementedException();
          }

          /// <summary>
          /// 按照FolderId查询共享文件夹信息
          /// </summary>
          /// <param name="itemId"></param>
          /// <returns></returns>
          public override ShareFileFolder SelectItemByItemId(int itemId)
          {
               // Reads the first row with the given FolderId, across all groups, and returns null
               // when none exists. Update and Delete(int) call this to capture the row before they
               // change it.
               Database db = DatabaseFactory.CreateDatabase(UserId);
               using (DbCommand cmd = db.GetSqlStringCommand(SQL_SELECT_SHAREFILEFOLDER_ITEM_BYFolderId))
               {
                    db.AddInParameter(cmd, "@FolderId", DbType.Int32, itemId);
                    using (IDataReader reader = db.ExecuteReader(cmd))
                    {
                         if (reader.Read())
                         {
                              return CreateShareFileFolderDataReader(reader);
                         }
                    }
                    // This is reached only when Read found no row. The reader has already been
                    // disposed at this point.
                    return null;
               }
          }

          /// <summary>
          /// 根据reader返回实体对象
          /// </summary>
          /// <param name="reader"></param>
          /// <returns></returns>
          private ShareFileFolder CreateShareFileFolderDataReader(IDataReader reader)
          {
               // Maps the current reader row. Every integer column goes through ToString and then
               // Convert.ToInt32.
               ShareFileFolder shareFileFolder = new ShareFileFolder();
               // For a NULL column, ToString of DBNull gives an empty string and Convert.ToInt32
               // then throws FormatException. So FolderID, GroupIdInt, ShareFolderSet and ParentId
               // must all hold values.
               shareFileFolder.FolderId = Convert.ToInt32(reader["FolderID"].ToString());
               shareFileFolder.GroupIdInt = Convert.ToInt32(reader["GroupIdInt"].ToString());
               shareFileFolder.ShareFolderSet = Convert.ToInt32(reader["ShareFolderSet"].ToString());
               shareFileFolder.FolderName = reader["FolderName"].ToString();
               shareFileFolder.ParentId = Convert.ToInt32(reader["ParentId"].ToString());
               // Depict and FolderName may be NULL. They come back as empty strings.
               shareFileFolder.Depict = reader["Depict"].ToString();
               // The dates and CreatePeople are converted straight from the column value, so a
               // NULL in any of them throws InvalidCastException.
               shareFileFolder.DateCreate = Convert.ToDateTime(reader["DateCreate"]);
               shareFileFolder.CreatePeople = Convert.ToInt32(reader["CreatePeople"]);
               shareFileFolder.LastUpdate = Convert.ToDateTime(reader["LastUpdate"]);
               return shareFileFolder;
          }

          /// <summary>
          /// 添加共享文件夹信息
          /// </summary>
          /// <param name="item"></param>
          public override void Insert(ShareFileFolder item)
          {
               // Inserts all nine columns, including the caller-chosen FolderId and GroupIdInt,
               // and then notifies listeners.
               Database db = DatabaseFactory.CreateDatabase(UserId);
               using (DbCommand cmd = db.GetSqlStringCommand(SQL_INSERT_SHAREFILEFOLDER_ITEM))
               {
                    db.AddInParameter(cmd, "@FolderId", DbType.Int32, item.FolderId);
                    db.AddInParameter(cmd, "@GroupIdInt", DbType.Int32, item.GroupIdInt);
                    db.AddInParameter(cmd, "@ShareFolderSet", DbType.Int32, item.ShareFolderSet);
                    db.AddInParameter(cmd, "@FolderName", DbType.String, item.FolderName);
                    db.AddInParameter(cmd, "@ParentId", DbType.Int32, item.ParentId);
                    db.AddInParameter(cmd, "@Depict", DbType.String, item.Depict);
                    db.AddInParameter(cmd, "@DateCreate", DbType.DateTime, item.DateCreate);
                    db.AddInParameter(cmd, "@CreatePeople", DbType.Int32, item.CreatePeople);
                    db.AddInParameter(cmd, "@LastUpdate", DbType.DateTime, item.LastUpdate);
                    db.ExecuteNonQuery(cmd);
                    // OnAdd is raised only after ExecuteNonQuery returns. If the insert throws, no
                    // event fires.
                    DataChangeEvent<ShareFileFolder>.OnAdd(item);
               }
          }

          /// <summary>
          /// 根据FolderID更新共享文件夹信息
          /// </summary>
          /// <param name="item"></param>
          public override void Update(ShareFileFolder item)
          {
               // The stored copy is read before the update so OnUpdate can receive both versions.
               // It is found by FolderId alone, using the first matching row, and is null when no
               // row has that id.
               ShareFileFolder itemOld = SelectItemByItemId(item.FolderId);
               Database db = DatabaseFactory.CreateDatabase(UserId);
               using (DbCommand cmd = db.GetSqlStringCommand(SQL_UPDATE_SHAREFILEFOLDER_ITEM_BYFILEDID))
               {
                    // GroupIdInt appears only in the WHERE clause alongside FolderId, so this
                    // method cannot move a folder to another group. When no row has that FolderId
                    // and GroupIdInt pair, nothing changes and no error is raised.
                    db.AddInParameter(cmd, "@GroupIdInt", DbType.Int32, item.GroupIdInt);
                    db.AddInParameter(cmd, "@ShareFolderSet", DbType.Int32, item.ShareFolderSet);
                    db.AddInParameter(cmd, "@FolderName", DbType.String, item.FolderName);
                    db.AddInParameter(cmd, "@ParentId", DbType.Int32, item.ParentId);
                    db.AddInParameter(cmd, "@Depict", DbType.String, item.Depict);
                    db.AddInParameter(cmd, "@DateCreate", DbType.DateTime, item.DateCreate);
                    db.AddInParameter(cmd, "@CreatePeople", DbType.Int32, item.CreatePeople);
                    db.AddInParameter(cmd, "@LastUpdate", DbType.DateTime, item.LastUpdate);
                    db.AddInParameter(cmd, "@FolderId", DbType.Int32, item.FolderId);
                    db.ExecuteNonQuery(cmd);
                    // OnUpdate fires after the statement runs with the before and after copies. It
                    // fires whether or not a row matched, because the affected count is not
                    // checked.
                    DataChangeEvent<ShareFileFolder>.OnUpdate(itemOld, item);
               }
          }

          /// <summary>
          /// 根据FolderID更新id
          /// </summary>
          /// <param name="item"></param>
          /// <param name="oldItem"></param>
          public override void UpdateId(object item, object oldItem)
          {
               throw new NotImplementedException();
          }

          /// <summary>
          /// 根据FolderID更新对象
          /// </summary>
          /// <param name="item"></param>
          public override void UpdateByOldId(ShareFileFolder item)
          {
               throw new NotImplementedException();
          }

          /// <summary>
          /// 根据FolderID删除共享文件夹信息
          /// </summary>
          /// <param name="itemId"></param>
          public override void Delete(Guid itemId)
          {
               throw new NotImplementedException();
          }

          /// <summary>
          ///  根据FolderID删除共享文件夹信息
          /// </summary>
          /// <param name="itemId"></param>
          public override void Delete(int itemId)
          {
               Database db = DatabaseFactory.CreateDatabase(UserId);
               // The row is read before deletion so OnDelete can receive it. item is null when no
               // folder has this id.
               ShareFileFolder item = SelectItemByItemId(itemId);
               // This statement matches on FolderId only, so the folder is removed from every
               // group that uses that id.
               using (DbCommand cmd = db.GetSqlStringCommand(SQL_DELETE_SHAREFILEFOLDER_ITEM_BYFILEDID))
               {
                    db.AddInParameter(cmd, "FolderId", DbType.String, itemId);
                    db.ExecuteNonQuery(cmd);
               }
               // Raised after the command is disposed, carrying the copy read before deletion. It
               // fires even when item is null.
               DataChangeEvent<ShareFileFolder>.OnDelete(item);
          }

          /// <summary>
          /// 查询列表方法
          /// </summary>
          /// <param name="queryTerms"></param>
          /// <param name="sortOrder"></param>
          /// <returns></returns>
          public override List<ShareFileFolder> SelectItemSetByQueryTerms(QueryTerms queryTerms, SortOrder sortOrder)
          {
               // Builds the SELECT by placing the text of queryTerms and sortOrder into {0} and
               // {1}. It then maps each row of the first result table, and no rows gives an empty
               // list.
               List<ShareFileFolder> items = new List<ShareFileFolder>();
               Database db = DatabaseFactory.CreateDatabase(UserId);
               foreach (DataRow row in db.ExecuteDataSet(CommandType.Text, string.Format(SQL_SELECT_SHAREFILEFOLDER_ITEMS, queryTerms, sortOrder)).Tables[0].Rows)
               {
                    ShareFileFolder shareFileFolder = CreateShareFileFolderDataReader(row);
                    if (shareFileFolder != null)
                         items.Add(shareFileFolder);
               }
               return items;
          }
          /// <summary>
          /// 根据DataRow返回实体对象
          /// </summary>
          /// <param name="row"></param>
          /// <returns></returns>
          private ShareFileFolder CreateShareFileFolderDataReader(DataRow row)
          {
               // Applies the same mapping as the IDataReader overload to a DataSet row, with the
               // same NULL rules. The two overloads must be changed together when columns change.
               ShareFileFolder shareFileFolder = new ShareFileFolder();
               shareFileFolder.FolderId = Convert.ToInt32(row["FolderID"].ToString());
               shareFileFolder.GroupIdInt = Convert.ToInt32(row["GroupIdInt"].ToString());
               shareFileFolder.ShareFolderSet = Convert.ToInt32(row["ShareFolderSet"].ToString());
               shareFileFolder.FolderName = row["FolderName"].ToString();
               shareFileFolder.ParentId = Convert.ToInt32(row["ParentId"].ToString());
               shareFileFolder.Depict = row["Depict"].ToString();
               shareFileFolder.DateCreate = Convert.ToDateTime(row["DateCreate"]);
               shareFileFolder.CreatePeople = Convert.ToInt32(row["CreatePeople"]);
               shareFileFolder.LastUpdate = Convert.ToDateTime(row["LastUpdate"]);
               return shareFileFolder;
          }
          public override List<ShareFileFolder> SelectItemSetByQueryTerms(QueryTerms queryTerms, SortOrder sortOrder, SearchedItemHandler OnSearchedItem)
          {
               throw new NotImplementedException();
          }

          public override void Delete(int itemId, int groupId)
          {
               // Deletes one folder only within the given group, and only if that FolderId and
               // GroupIdInt pair exists.
               Database db = DatabaseFactory.CreateDatabase(UserId);
               QueryTerms queryTerms = new QueryTerms();
               // The two Equals terms restrict the lookup to the exact pair. For example, FolderId
               // 5 in group 2 does not match a row with FolderId 5 in group 3.
               queryTerms.Add(new Term(typeof(ShareFileFolder), "FolderId", itemId, MatchMode.Equals));
               queryTerms.Add(new Term(typeof(ShareFileFolder), "GroupIdInt", groupId, MatchMode.Equals));
               // A default SortOrder is passed. Only whether any row came back, and the first row,
               // are used.
               List<ShareFileFolder> item = SelectItemSetByQueryTerms(queryTerms, new SortOrder());
               if (item.Count > 0)
               {
                    // SQL_DELETE_BY_ID removes every row with this FolderId and GroupIdInt pair.
                    // Rows with the same FolderId in other groups are kept.
                    using (DbCommand cmd = db.GetSqlStringCommand(SQL_DELETE_BY_ID))
                    {
                         db.AddInParameter(cmd, "FolderID", DbType.String, itemId);
                         db.AddInParameter(cmd, "GroupIdInt", DbType.String, groupId);
                         db.ExecuteNonQuery(cmd);
                    }
                    // OnDelete receives the first matching row. For example, Delete(5, 2) with a
                    // stored row FolderId 5, GroupIdInt 2 deletes that row and raises one event,
                    // while Delete(5, 3) with no such row deletes nothing and raises no event.
                    DataChangeEvent<ShareFileFolder>.OnDelete(item[0]);
               }
          }
     }
}
