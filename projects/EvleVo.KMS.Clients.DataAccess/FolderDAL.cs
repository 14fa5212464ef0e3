/*
 * Reads and writes Folder rows in the current user's database. Each public method gets its own
 * Database from DatabaseFactory by UserId. The SQL quotes the "Order" column because ORDER is an
 * SQL keyword. Single reads go through an IDataReader and list reads through DataSet rows, and
 * each path has its own static mapper. The two mappers differ only on ParentId: the reader version
 * throws on unreadable text, while the DataRow version logs the error and leaves ParentId unset,
 * so one bad row cannot stop a whole list load.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Data.Common;
using EvleVo.KMS.Clients.Business;
using Ixririo.EvleVo.Model;
using EvleVo.KMS.Clients.DataAccess.Databases;


namespace EvleVo.KMS.Clients.DataAccess
{
    /// <summary>
    /// 文件夹表
    /// </summary>
    public class FolderDAL : PhysicalData<Folder>
    {
        #region Folder - 文件夹表

        /// <summary>
        /// 根据ID检索文件夹的SQL语句
        /// </summary>
        private const string SQL_SELECT_FOLDER_ITEM_BYFOLDERID = @"SELECT FolderId, Name, Description, ParentId, Shared, ""Order"", Deleted, DateCreated, LastUpdate FROM Folder WHERE FolderId = @FolderId";

        /// <summary>
        /// 插入新文件夹的SQL语句
        /// </summary>
        private const string SQL_INSERT_FOLDER_ITEM = @"INSERT INTO Folder (FolderId, Name, Description, ParentId, Shared, ""Order"", Deleted, DateCreated, LastUpdate) VALUES (@FolderId, @Name, @Description, @ParentId, @Shared, @Order,@Deleted, @DateCreated, @LastUpdate)";

        /// <summary>
        /// 更新文件夹的SQL语句
        /// </summary>
        private const string SQL_UPDATE_FOLDER_ITEM_BYFOLDERID = @"UPDATE Folder SET Name = @Name, Description = @Description, ParentId = @ParentId, Shared = @Shared, ""Order"" = @Order, Deleted = @Deleted, DateCreated = @DateCreated, LastUpdate = @LastUpdate WHERE FolderId = @FolderId";

        /// <summary>
        /// 根据ID删除文件夹的SQL语句
        /// </summary>
        private const string SQL_DELETE_FOLDER_ITEM_BYFOLDERID = @"DELETE FROM Folder WHERE FolderId = @FolderId";

        /// <summary>
        /// 加载所有文件夹的SQL语句
        /// </summary>
        private const string SQL_SELECT_FOLDER_ITEMS = @"SELECT FolderId, Name, Description, ParentId, Shared, ""Order"", Deleted, DateCreated, LastUpdate FROM Folder {0} {1}";

        /// <summary>
        /// Returns the folder with this id, or null when none exists.
        /// </summary>
        public override Folder SelectItemByItemId(Guid itemId)
        {
            //创建数据库管理对象
            Database database = DatabaseFactory.CreateDatabase(this.UserId);
            // The command is disposed after the reader, because the reader's using block closes
            // first.
            using (DbCommand dbCommand = database.GetSqlStringCommand(SQL_SELECT_FOLDER_ITEM_BYFOLDERID))
            {
                // The Guid key is bound with a string type so it matches the FolderId text column.
                database.AddInParameter(dbCommand, "FolderId", DbType.String, itemId);
                using (IDataReader reader = database.ExecuteReader(dbCommand))
                {
                    // Only the first matching row is mapped.
                    if (reader.Read())
                    {
                        return CreateFolderByIDataReader(reader);
                    }
                }
                // Reached only when the reader had no row.
                return null;
            }
        }

        public override void Insert(Folder item)
        {
            Database database = DatabaseFactory.CreateDatabase(this.UserId);
            using (DbCommand dbCommand = database.GetSqlStringCommand(SQL_INSERT_FOLDER_ITEM))
            {
                //FolderId, Name, Description, ParentId, Shared, Order, Deleted, DateCreated, LastUpdate
                database.AddInParameter(dbCommand, "FolderId", DbType.String, item.FolderId);
                database.AddInParameter(dbCommand, "Name", DbType.String, item.Name);
                database.AddInParameter(dbCommand, "Description", DbType.String, item.Description);
                // ParentId is passed exactly as the model holds it; the mappers read a NULL
                // ParentId back by leaving the property unset.
                database.AddInParameter(dbCommand, "ParentId", DbType.String, item.ParentId);
                // Stored as a boolean; the mappers read it back with bool.Parse on its text, so
                // the value must render as "True" or "False".
                database.AddInParameter(dbCommand, "Shared", DbType.Boolean, item.Shared);
                database.AddInParameter(dbCommand, "Order", DbType.Int32, item.Order);
                // Deleted is an enum bound with a string type, and it is read back with Enum.Parse
                // on the stored text.
                database.AddInParameter(dbCommand, "Deleted", DbType.String, item.Deleted);
                database.AddInParameter(dbCommand, "DateCreated", DbType.DateTime, item.DateCreated);
                database.AddInParameter(dbCommand, "LastUpdate", DbType.DateTime, item.LastUpdate);

                database.ExecuteNonQuery(dbCommand);
            }
        }

        /// <summary>
        /// FolderId appears only in the WHERE clause, so the key is never rewritten and an unknown
        /// id updates no rows without raising an error.
        /// </summary>
        public override void Update(Folder item)
        {
            Database database = DatabaseFactory.CreateDatabase(this.UserId);
            using (DbCommand dbCommand = database.GetSqlStringCommand(SQL_UPDATE_FOLDER_ITEM_BYFOLDERID))
            {
                //FolderId, Name, Description, ParentId, Shared, Order, Deleted, DateCreated, LastUpdate
                database.AddInParameter(dbCommand, "FolderId", DbType.String, item.FolderId);
                database.AddInParameter(dbCommand, "Name", DbType.String, item.Name);
                database.AddInParameter(dbCommand, "Description", DbType.String, item.Description);
                database.AddInParameter(dbCommand, "ParentId", DbType.String, item.ParentId);
                database.AddInParameter(dbCommand, "Shared", DbType.Boolean, item.Shared);
                database.AddInParameter(dbCommand, "Order", DbType.Int32, item.Order);
                database.AddInParameter(dbCommand, "Deleted", DbType.String, item.Deleted);
                database.AddInParameter(dbCommand, "DateCreated", DbType.DateTime, item.DateCreated);
                database.AddInParameter(dbCommand, "LastUpdate", DbType.DateTime, item.LastUpdate);

                database.ExecuteNonQuery(dbCommand);
            }
        }

        /// <summary>
        /// Only the one row is deleted; rows whose ParentId points at it are not touched here.
        /// </summary>
        public override void Delete(Guid itemId)
        {
            Database database = DatabaseFactory.CreateDatabase(this.UserId);
            using (DbCommand dbCommand = database.GetSqlStringCommand(SQL_DELETE_FOLDER_ITEM_BYFOLDERID))
            {
                //FolderId
                database.AddInParameter(dbCommand, "FolderId", DbType.String, itemId);

                database.ExecuteNonQuery(dbCommand);
            }
        }

        /// <summary>
        /// QueryTerms and SortOrder are formatted as text into the {0} and {1} slots of the select,
        /// so their string forms decide the filter and ordering.
        /// </summary>
        public override List<Folder> SelectItemSetByQueryTerms(QueryTerms queryTerms, SortOrder sortOrder)
        {
            //创建列表
            List<Folder> items = new List<Folder>();
            //创建数据库对象
            Database database = DatabaseFactory.CreateDatabase(this.UserId);

            //执行SQL
            foreach (DataRow row in database.ExecuteDataSet(CommandType.Text, string.Format(SQL_SELECT_FOLDER_ITEMS, queryTerms, sortOrder)).Tables[0].Rows)
            {
                //将查询到的行添加到列表后面
                items.Add(CreateFolderByIDataReader(row));
            }
            // The list is empty, not null, when nothing matches.
            return items;
        }

        /// <summary>
        /// Maps the current reader row; it is used by SelectItemByItemId.
        /// </summary>
        private static Folder CreateFolderByIDataReader(IDataReader reader)
        {
            //FolderId, Name, Description, ParentId, Shared, Order, Deleted, DateCreated, LastUpdate
            Folder item = new Folder();

            item.FolderId = new Guid(reader["FolderId"].ToString());
            item.Name = reader["Name"].ToString();
            // A NULL Description becomes an empty string through DBNull's ToString.
            item.Description = reader["Description"].ToString();
            // When ParentId is NULL, as for a top-level folder, the property keeps the value
            // Folder starts with.
            if (reader["ParentId"] != DBNull.Value)
            {
                // Unlike the DataRow mapper, unreadable ParentId text here throws FormatException
                // out of the lookup.
                item.ParentId = new Guid(reader["ParentId"].ToString());
            }
            // bool.Parse accepts only "True" or "False" text in any letter case; a numeric 1 or 0
            // would throw FormatException.
            item.Shared = bool.Parse(reader["Shared"].ToString());
            // int.Parse on the text form throws FormatException on NULL, because that gives an
            // empty string.
            item.Order = int.Parse(reader["Order"].ToString());
            // Enum.Parse accepts the member name or numeric text; an unknown name throws
            // ArgumentException.
            item.Deleted =(ItemDeleted)Enum.Parse(typeof(ItemDeleted), reader["Deleted"].ToString());
            // The column must come back as a DateTime for this cast to succeed.
            item.DateCreated = (DateTime)reader["DateCreated"];
            item.LastUpdate = (DateTime)reader["LastUpdate"];

            return item;
        }

        /// <summary>
        /// DataRow version of the mapper, used for list queries; every column but ParentId is
        /// handled as in the reader version.
        /// </summary>
        private static Folder CreateFolderByIDataReader(DataRow reader)
        {
            //FolderId, Name, Description, ParentId, Shared, Order, Deleted, DateCreated, LastUpdate
            Folder item = new Folder();

            item.FolderId = new Guid(reader["FolderId"].ToString());
            item.Name = reader["Name"].ToString();
            item.Description = reader["Description"].ToString();
            // ParentId is parsed only when the row really holds a value, so a root folder keeps
            // the default value.
            if (reader["ParentId"] != null && reader["ParentId"] != DBNull.Value)
            {
                // The Guid parse is wrapped so that one malformed ParentId does not abort the
                // whole list.
                try
                {
                    item.ParentId = new Guid(reader["ParentId"].ToString());
                }
                catch (Exception ex)
                {
                    // The error is only logged; the folder is still returned, but with ParentId
                    // left unset.
                    EventLogProcess.Write(ex);
                }
            }
            // The same bool.Parse rules apply as in the reader mapper.
            item.Shared = bool.Parse(reader["Shared"].ToString());
            item.Order = int.Parse(reader["Order"].ToString());
            // An unknown Deleted name still throws here, so only a bad ParentId is tolerated on
            // this path.
            item.Deleted = (ItemDeleted)Enum.Parse(typeof(ItemDeleted), reader["Deleted"].ToString());
            item.DateCreated = (DateTime)reader["DateCreated"];
            item.LastUpdate = (DateTime)reader["LastUpdate"];

            // Returns the filled folder to SelectItemSetByQueryTerms.
            return item;
        }
        #endregion
    }
}
