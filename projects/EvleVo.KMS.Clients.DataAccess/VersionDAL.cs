/*
 * Keeps the version and creation date of the data store in a Version table, using the database
 * that DatabaseFactory selects for the inherited UserId. It also answers whether a table or column
 * exists in that store. Insert and Update write the version text and date, and the query-terms
 * search maps each row through a DataRow mapper. The Guid lookup, the Guid delete, UpdateByOldId
 * and the handler-based search return at once without touching the database, while the remaining
 * overrides and the system-data existence checks throw NotImplementedException.
 */
using System;
using System.Data;
using System.Data.Common;
using EvleVo.KMS.Clients.Business;
using EvleVo.KMS.Clients.DataAccess.Databases;
using EvleVo.KMS.Clients.Model;

namespace EvleVo.KMS.Clients.DataAccess
{
     public class VersionDAL
        : PhysicalData<VersionModel>,EvleVo.KMS.Clients.IDataAccess.IExistsTabel
    {
        #region SQL Command Template

        /// <summary>
        /// Has no WHERE clause, so it would return every row in Version.
        /// </summary>
        private const string SQL_SELECT_STYLE_ITEM_BYSTYLEID = @"SELECT Version, CreateDate FROM Version ";
        private const string SQL_INSERT_STYLE_ITEM = @"INSERT INTO Version (Version, CreateDate ) VALUES (@Version, @CreateDate)";
        /// <summary>
        /// With no WHERE clause, every row in Version receives these values.
        /// </summary>
        private const string SQL_UPDATE_STYLE_ITEM_BYSTYLEID = @"UPDATE Version SET Version = @Version, CreateDate = @CreateDate";
        private const string SQL_DELETE_STYLE_ITEM_BYSTYLEID = @"DELETE FROM Version WHERE Version = @Version";
        private const string SQL_SELECT_STYLE_ITEMS = @"SELECT Version, CreateDate FROM Version {0} {1}";

        #endregion


        /// <summary>
        /// Returns null without querying; versions are not addressed by Guid.
        /// </summary>
        public override VersionModel SelectItemByItemId(Guid itemId)
        {
            return null;
        }

        /// <summary>
        /// CreateDate is bound as DateTime, so the mapper reads it back as a DateTime value.
        /// </summary>
        public override void Insert(VersionModel item)
        {
            Database database = DatabaseFactory.CreateDatabase(base.UserId);

            using (DbCommand dbCommand = database.GetSqlStringCommand(SQL_INSERT_STYLE_ITEM))
            {
                database.AddInParameter(dbCommand, "Version", DbType.String, item.Version);
                database.AddInParameter(dbCommand, "CreateDate", DbType.DateTime, item.CreateDate);
                database.ExecuteNonQuery(dbCommand);
            }
        }

        /// <summary>
        /// Overwrites every row of the Version table, because the update statement has no WHERE
        /// clause.
        /// </summary>
        public override void Update(VersionModel item)
        {
            Database database = DatabaseFactory.CreateDatabase(base.UserId);
            using (DbCommand dbCommand = database.GetSqlStringCommand(SQL_UPDATE_STYLE_ITEM_BYSTYLEID))
            {
                database.AddInParameter(dbCommand, "Version", DbType.String, item.Version);
                database.AddInParameter(dbCommand, "CreateDate", DbType.DateTime, item.CreateDate);

                database.ExecuteNonQuery(dbCommand);
            }
        }

        /// <summary>
        /// Does nothing and returns; no row is removed.
        /// </summary>
        public override void Delete(Guid itemId)
        {
            return;
        }

        /// <summary>
        /// Builds the select from the template with the string forms of queryTerms and sortOrder,
        /// reads the first table and maps each row. An empty table gives an empty list.
        /// </summary>
        public override System.Collections.Generic.List<VersionModel> SelectItemSetByQueryTerms(QueryTerms queryTerms, SortOrder sortOrder)
        {
            System.Collections.Generic.List<VersionModel> styleInfoList
                = new System.Collections.Generic.List<VersionModel>();
            Database database = DatabaseFactory.CreateDatabase(base.UserId);
            DataSet ds = database.ExecuteDataSet(CommandType.Text, string.Format(SQL_SELECT_STYLE_ITEMS, queryTerms, sortOrder));
            foreach (DataRow rdr in ds.Tables[0].Rows)
                styleInfoList.Add(CreateStyleByIDataReader(rdr));
            return styleInfoList;
        }

        private static VersionModel CreateStyleByIDataReader(DataRow reader)
        {
            VersionModel item = new VersionModel();
            // A DataRow gives DBNull, not null, for a null column. A null Version therefore passes
            // this check and becomes the empty string that DBNull.ToString() returns.
            if (reader["Version"] != null)
               item.Version = reader["Version"].ToString();

            // CreateDate is unboxed directly, so the provider must return the column as a
            // DateTime.
            if (reader["CreateDate"] != DBNull.Value)
                item.CreateDate = (DateTime)reader["CreateDate"];
            return item;
        }

        /// <summary>
        /// Returns without touching the database.
        /// </summary>
        public override void UpdateByOldId(VersionModel item)
        {
            return;
        }

        public override System.Collections.Generic.List<VersionModel> SelectItemSetByQueryTerms(QueryTerms queryTerms, SortOrder sortOrder, SearchedItemHandler OnSearchedItem)
        {
            // Returns null rather than an empty list, so callers of this overload must check for
            // null.
            return null;

        }

        public override void UpdateId(object item, object oldItem)
        {
            throw new NotImplementedException();
        }

        public override void Delete(int itemId)
        {
            throw new NotImplementedException();
        }

        public override VersionModel SelectItemByItemId(int itemId)
        {
            throw new NotImplementedException();
        }

        public override void Delete(int itemId, int groupId)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Counts entries in the SQLite catalogue with this name. Any count above zero gives true.
        /// </summary>
        public bool IsExistsTableInUserData(string tableName)
        {
            // sqlite_master lists indexes, views and triggers as well as tables, so an index or
            // view with this name also makes the result true.
            string sql = "select count(0) from sqlite_master where name=@Name";

            Database database = DatabaseFactory.CreateDatabase(base.UserId);

            using (DbCommand dbCommand = database.GetSqlStringCommand(sql))
            {
                database.AddInParameter(dbCommand, "Name", DbType.String, tableName);
                int returnValue = Convert.ToInt32(database.ExecuteScalar(dbCommand));
                return returnValue == 0 ? false : true;
            }
        }
        /// <summary>
        /// Tries to select the named column from the named table. Success means both exist, and any
        /// exception gives false.
        /// </summary>
        public bool IsExistsColumnsInUserData(string tblName, string cluName)
        {
            // Both names are bracket-quoted before being joined into the SQL, because identifiers
            // cannot be passed as parameters.
            string sql = "select " + QuoteIdentifier(cluName) + " from " + QuoteIdentifier(tblName);

            Database database = DatabaseFactory.CreateDatabase(base.UserId);

            using (DbCommand dbCommand = database.GetSqlStringCommand(sql))
            {
                try
                {
                    database.ExecuteScalar(dbCommand);
                    return true;
                }
                catch (Exception)
                {

                    // Every failure lands here, including a missing table, a missing column or a
                    // failed connection, so false does not tell these cases apart.
                    return false;
                }
            }

        }

        /// <summary>
        /// Wraps the name in square brackets and doubles any closing bracket inside it. For
        /// example, a]b becomes [a]]b], and null becomes [].
        /// </summary>
        private static string QuoteIdentifier(string name)
        {
            return "[" + (name ?? string.Empty).Replace("]", "]]") + "]";
        }

        #region IExistsTabel 成员


        /// <summary>
        /// The system-data checks of IExistsTabel throw NotImplementedException; only the user-data
        /// checks above are implemented.
        /// </summary>
        public bool IsExistsTableInSysData(string tablName)
        {
            throw new NotImplementedException();
        }

        public bool IsExistsCoumnsInSysData(string tblName, string cluName)
        {
            throw new NotImplementedException();
        }

        #endregion
    }
}
