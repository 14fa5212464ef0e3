/*
 * Reads and writes rows of the CitationDatabase table as CitationDatabase objects: one row by
 * CitationDatabaseId, insert, update, delete, and a list filtered and sorted by caller-supplied
 * clauses. Every method opens its own Database through DatabaseFactory.CreateDatabase(UserId), so
 * the target follows the UserId inherited from PhysicalData and no connection state is shared
 * between calls. The single-row read streams through an IDataReader, while the list read loads a
 * whole DataSet, which is why the row-to-object mapping exists twice, once for each source type.
 * Insert and Update bind the same eight parameters, whose names must match the placeholders in the
 * SQL constants.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using EvleVo.KMS.Clients.Business;
using EvleVo.KMS.Clients.Model;
using EvleVo.KMS.Clients.DataAccess.Databases;
using Ixririo.EvleVo.Model;
using CitationDatabase = EvleVo.KMS.Clients.Model.CitationDatabase;

namespace EvleVo.KMS.Clients.DataAccess
{
    /// <summary>
    /// 引注库数据访问类
    /// </summary>
    public class CitationDatabaseDAL : PhysicalData<CitationDatabase>
    {
        #region Sql
        /// <summary>
        /// 查询引注库
        /// </summary>
        private const string SQL_SELECT_CITATIONDATABASE_ITEM_BYCITATIONDATABASEID =
            @"SELECT CitationDatabaseId, NFCitationDatabaseId, Name, Description, ""Order"", IsSelf, DateCreated, LastUpdate FROM CitationDatabase WHERE CitationDatabaseId = @CitationDatabaseId";
        /// <summary>
        /// 插入引注库
        /// </summary>
        private const string SQL_INSERT_CITATIONDATABASE_ITEM =
            @"INSERT INTO CitationDatabase (CitationDatabaseId, NFCitationDatabaseId, Name, Description, ""Order"", IsSelf, DateCreated, LastUpdate) VALUES (@CitationDatabaseId, @NFCitationDatabaseId, @Name, @Description, @Order, @IsSelf, @DateCreated, @LastUpdate)";
        /// <summary>
        /// 更新引注库
        /// </summary>
        private const string SQL_UPDATE_CITATIONDATABASE_ITEM_BYCITATIONDATABASEID =
            @"UPDATE CitationDatabase SET NFCitationDatabaseId = @NFCitationDatabaseId, Name = @Name, Description = @Description, ""Order"" = @Order, IsSelf = @IsSelf, DateCreated = @DateCreated, LastUpdate = @LastUpdate WHERE CitationDatabaseId = @CitationDatabaseId";
        /// <summary>
        /// 删除引注库
        /// </summary>
        private const string SQL_DELETE_CITATIONDATABASE_ITEM_BYCITATIONDATABASEID =
            @"DELETE FROM CitationDatabase WHERE CitationDatabaseId = @CitationDatabaseId";
        /// <summary>
        /// 查询引注库集合
        /// </summary>
        private const string SQL_SELECT_CITATIONDATABASE_ITEMS =
            @"SELECT CitationDatabaseId, NFCitationDatabaseId, Name, Description, ""Order"", IsSelf, DateCreated, LastUpdate FROM CitationDatabase {0} {1}";
        #endregion

        /// <summary>
        /// Returns the row whose CitationDatabaseId equals itemId, or null when no row matches;
        /// only the first row of the result is read.
        /// </summary>
        public override CitationDatabase SelectItemByItemId(Guid itemId)
        {
            // The Database is created for the inherited UserId, and the command is disposed by the
            // using block even when the method returns early.
            Database db = DatabaseFactory.CreateDatabase(UserId);
            using (DbCommand cmd = db.GetSqlStringCommand(SQL_SELECT_CITATIONDATABASE_ITEM_BYCITATIONDATABASEID))
            {
                db.AddInParameter(cmd, "CitationDatabaseId", DbType.String, itemId);
                using (IDataReader reader = db.ExecuteReader(cmd))
                {
                    // A single Read: when no row matches, the reader is empty, the if is skipped
                    // and the method falls through to return null.
                    if (reader.Read())
                    {
                        // Returning inside the using blocks still disposes both the reader and the
                        // command.
                        return CreateCitationByIDataReader(reader);
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// Writes all eight columns from item in one INSERT; CitationDatabaseId, DateCreated and
        /// LastUpdate must already be set by the caller, because nothing here generates them.
        /// </summary>
        public override void Insert(CitationDatabase item)
        {
            Database db = DatabaseFactory.CreateDatabase(UserId);
            using (DbCommand cmd = db.GetSqlStringCommand(SQL_INSERT_CITATIONDATABASE_ITEM))
            {
                db.AddInParameter(cmd, "CitationDatabaseId", DbType.String, item.CitationDatabaseId);
                db.AddInParameter(cmd, "NFCitationDatabaseId", DbType.String, item.NFCitationDatabaseId);
                db.AddInParameter(cmd, "Name", DbType.String, item.Name);
                db.AddInParameter(cmd, "Description", DbType.String, item.Description);
                // Order is a reserved SQL word, so the column is quoted in the SQL text; the
                // parameter name itself needs no quoting.
                db.AddInParameter(cmd, "Order", DbType.Int32, item.Order);
                db.AddInParameter(cmd, "IsSelf", DbType.Boolean, item.IsSelf);
                db.AddInParameter(cmd, "DateCreated", DbType.DateTime, item.DateCreated);
                db.AddInParameter(cmd, "LastUpdate", DbType.DateTime, item.LastUpdate);

                db.ExecuteNonQuery(cmd);
            }
        }

        /// <summary>
        /// Overwrites every column of the row matching item.CitationDatabaseId, DateCreated
        /// included, so the caller must pass the original creation time to keep it; an id with no
        /// row updates nothing and raises no error.
        /// </summary>
        public override void Update(CitationDatabase item)
        {
            Database db = DatabaseFactory.CreateDatabase(UserId);
            using (DbCommand cmd = db.GetSqlStringCommand(SQL_UPDATE_CITATIONDATABASE_ITEM_BYCITATIONDATABASEID))
            {
                db.AddInParameter(cmd, "CitationDatabaseId", DbType.String, item.CitationDatabaseId);
                db.AddInParameter(cmd, "NFCitationDatabaseId", DbType.String, item.NFCitationDatabaseId);
                db.AddInParameter(cmd, "Name", DbType.String, item.Name);
                db.AddInParameter(cmd, "Description", DbType.String, item.Description);
                db.AddInParameter(cmd, "Order", DbType.Int32, item.Order);
                db.AddInParameter(cmd, "IsSelf", DbType.Boolean, item.IsSelf);
                db.AddInParameter(cmd, "DateCreated", DbType.DateTime, item.DateCreated);
                db.AddInParameter(cmd, "LastUpdate", DbType.DateTime, item.LastUpdate);

                db.ExecuteNonQuery(cmd);
            }
        }

        /// <summary>
        /// Deletes by id; the affected-row count is ignored, so an id with no row is not an error.
        /// </summary>
        public override void Delete(Guid itemId)
        {
            Database db = DatabaseFactory.CreateDatabase(UserId);
            using (DbCommand cmd = db.GetSqlStringCommand(SQL_DELETE_CITATIONDATABASE_ITEM_BYCITATIONDATABASEID))
            {
                db.AddInParameter(cmd, "CitationDatabaseId", DbType.String, itemId);
                db.ExecuteNonQuery(cmd);
            }
        }

        /// <summary>
        /// string.Format places the text of queryTerms into {0} and sortOrder into {1} after FROM
        /// CitationDatabase; a null argument becomes an empty string, so passing both as null
        /// returns every row in the order the database gives.
        /// </summary>
        public override List<CitationDatabase> SelectItemSetByQueryTerms(QueryTerms queryTerms, SortOrder sortOrder)
        {
            List<CitationDatabase> items = new List<CitationDatabase>();
            Database db = DatabaseFactory.CreateDatabase(UserId);
            DataSet ds = db.ExecuteDataSet(CommandType.Text, string.Format(SQL_SELECT_CITATIONDATABASE_ITEMS, queryTerms, sortOrder));

            // Only the first table of the DataSet is read, and each DataRow is handed to the
            // DataRow overload of the mapper.
            foreach (DataRow reader in ds.Tables[0].Rows)
            {
                items.Add(CreateCitationByIDataReader(reader));
            }

            return items;
        }

        /// <summary>
        /// Maps the reader's current row; NFCitationDatabaseId keeps its default when the column is
        /// DBNull. The other columns are expected to hold values: ToString on DBNull gives an empty
        /// string, which the Guid constructor, int.Parse and bool.Parse reject, and the DateTime
        /// casts throw on DBNull.
        /// </summary>
        private static CitationDatabase CreateCitationByIDataReader(IDataReader reader)
        {
            CitationDatabase item = new CitationDatabase();
            item.CitationDatabaseId = new Guid(reader["CitationDatabaseId"].ToString());
            if (reader["NFCitationDatabaseId"] != DBNull.Value)
            {
                item.NFCitationDatabaseId = new Guid(reader["NFCitationDatabaseId"].ToString());
            }
            item.Name = reader["Name"].ToString();
            item.Description = reader["Description"].ToString();
            // Going through ToString means an int 3 becomes "3" and a bool true becomes "True",
            // which int.Parse and bool.Parse accept.
            item.Order = int.Parse(reader["Order"].ToString());
            item.IsSelf = bool.Parse(reader["IsSelf"].ToString());
            item.DateCreated = (DateTime)reader["DateCreated"];
            item.LastUpdate = (DateTime)reader["LastUpdate"];
            return item;
        }

        /// <summary>
        /// Same mapping for a DataRow from the list query. A DBNull cell reaches the Guid
        /// constructor as an empty string and throws; the catch logs it through EventLogProcess and
        /// leaves NFCitationDatabaseId at its default, so the row is still added to the list.
        /// </summary>
        private static CitationDatabase CreateCitationByIDataReader(DataRow reader)
        {
            CitationDatabase item = new CitationDatabase();
            item.CitationDatabaseId = new Guid(reader["CitationDatabaseId"].ToString());
            if (reader["NFCitationDatabaseId"] != null)
            {
                try
                {
                    item.NFCitationDatabaseId = new Guid(reader["NFCitationDatabaseId"].ToString());
                }
                catch (Exception ex)
                {
                    EventLogProcess.Write(ex);
                }
            }
            item.Name = reader["Name"].ToString();
            item.Description = reader["Description"].ToString();
            item.Order = int.Parse(reader["Order"].ToString());
            item.IsSelf = bool.Parse(reader["IsSelf"].ToString());
            item.DateCreated = (DateTime)reader["DateCreated"];
            item.LastUpdate = (DateTime)reader["LastUpdate"];
            return item;
        }

        public override void UpdateByOldId(CitationDatabase item)
        {
            throw new NotImplementedException();
        }

        public override List<CitationDatabase> SelectItemSetByQueryTerms(QueryTerms queryTerms, SortOrder sortOrder, SearchedItemHandler OnSearchedItem)
        {
            throw new NotImplementedException();
        }

        public override void UpdateId(object item, object oldItem)
        {
            throw new NotImplementedException();
        }

        public override void Delete(int itemId)
        {
            throw new NotImplementedException();
        }

        public override CitationDatabase SelectItemByItemId(int itemId)
        {
            throw new NotImplementedException();
        }

        public override void Delete(int itemId, int groupId)
        {
            throw new NotImplementedException();
        }
    }
}
