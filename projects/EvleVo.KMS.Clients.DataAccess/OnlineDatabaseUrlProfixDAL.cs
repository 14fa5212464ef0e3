/*
 * Keeps OnlineDatabaseUrlProfix rows, each pairing a URL prefix (UrlMainProfix) with an online
 * database id, an export flag, a resolver id and a last-update time, and adds the prefix delete
 * required by IURLPRofix. Update and DeleteByProfix find rows by UrlMainProfix instead of by a
 * Guid. Each method opens its own database; only DeleteByProfix passes UserId. Reads load a
 * DataSet and turn each row into an object through CreatePrifixByIDataReader.
 * GetOnlineOrderByResolverID groups rows by resolver to report the latest update time of each
 * resolver.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.Common;
using EvleVo.KMS.Clients.Business;
using System.Data;
using Ixririo.EvleVo.Model;
using EvleVo.KMS.Clients.DataAccess.Databases;
using System.Data.SQLite;

namespace EvleVo.KMS.Clients.DataAccess
{
    class OnlineDatabaseUrlProfixDAL : PhysicalData<OnlineDatabaseUrlProfix>, IDataAccess.IURLPRofix
    {
        #region ---------------------------SQL语句----------------------------------
        private const string SelectItem_Sql = "select * from OnlineDatabaseUrlProfix";
        private const string Delete_Sql = "delete from onlineDatabaseUrlProfix where UrlMainProfix = @UrlMainProfix";
        private const string Update_Sql = "update onlineDatabaseUrlProfix set OnlineDatabaseId =@OnlineDatabaseId ,ByExport=@ByExport,ResolverID=@ResolverID,LastUpdate=@LastUpdate where UrlMainProfix=@UrlMainProfix";
        private const string SelectOrder_Sql = @"SELECT * FROM [OnlineDatabaseUrlProfix] {0} {1}";
        /// <summary>
        /// There is no column list, so the five values fill the table's columns by position, and
        /// their order here must match the table definition.
        /// </summary>
        private const string Insert_Sql = "insert into OnlineDatabaseUrlProfix values(@OnlineDatabaseId,@UrlMainProfix,@ByExport,@ResolverID,@LastUpdate)";
        
        /// <summary>
        /// Within each ResolverID group, max(distinct resolverID) is that group's own id and
        /// max(lastupdate) is its latest time; these two expression texts are also the result
        /// column names read back in GetOnlineOrderByResolverID.
        /// </summary>
        private const string SelctItemByResolverID_Sql = "select max(distinct resolverID),max(lastupdate) from Onlinedatabaseurlprofix group by ResolverID";

        #endregion
        public override OnlineDatabaseUrlProfix SelectItemByItemId(System.Guid itemId)
        {
            throw new NotImplementedException();
        }

        public override OnlineDatabaseUrlProfix SelectItemByItemId(int itemId)
        {
            throw new NotImplementedException();
        }

        public override void Insert(OnlineDatabaseUrlProfix item)
        {
            Databases.Database oDatabase = DatabaseFactory.CreateDatabase();
            using (DbCommand oDbCommand = oDatabase.GetSqlStringCommand(Insert_Sql))
            {
                oDatabase.AddInParameter(oDbCommand, "OnlineDatabaseId", DbType.String, item.OnlineDatabaseId);
                oDatabase.AddInParameter(oDbCommand, "UrlMainProfix", DbType.String, item.UrlMainProfix);
                oDatabase.AddInParameter(oDbCommand, "ByExport", DbType.Boolean, item.ByExport);
                oDatabase.AddInParameter(oDbCommand, "ResolverID", DbType.String, item.ResolverID);
                // The parameter names must match the @ names in Insert_Sql; the position of each
                // name in VALUES decides which column it fills.
                oDatabase.AddInParameter(oDbCommand, "LastUpdate", DbType.DateTime, item.LastUpdate);
                oDatabase.ExecuteNonQuery(oDbCommand);
            }
        }

        /// <summary>
        /// UrlMainProfix is the key, so this method cannot change a prefix; it replaces only the
        /// other four fields of the matching row.
        /// </summary>
        public override void Update(OnlineDatabaseUrlProfix item)
        {
            Databases.Database oDatabase = DatabaseFactory.CreateDatabase();
            using (DbCommand oDbCommand = oDatabase.GetSqlStringCommand(Update_Sql))
            {
                oDatabase.AddInParameter(oDbCommand, "OnlineDatabaseId", DbType.String, item.OnlineDatabaseId);
                oDatabase.AddInParameter(oDbCommand, "ByExport", DbType.Boolean, item.ByExport);
                oDatabase.AddInParameter(oDbCommand, "ResolverID", DbType.String, item.ResolverID);
                oDatabase.AddInParameter(oDbCommand, "LastUpdate", DbType.DateTime, item.LastUpdate);
                oDatabase.AddInParameter(oDbCommand, "UrlMainProfix", DbType.String, item.UrlMainProfix);
                oDatabase.ExecuteNonQuery(oDbCommand);
            }
        }

        public override void UpdateId(object item, object oldItem)
        {
            throw new NotImplementedException();
        }

        public override void UpdateByOldId(OnlineDatabaseUrlProfix item)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// itemId is not used: the statement has no WHERE clause, so every row of the table is
        /// deleted.
        /// </summary>
        public override void Delete(Guid itemId)
        {
            Databases.Database oDatabase = DatabaseFactory.CreateDatabase();
            using (DbCommand oDbCommand = oDatabase.GetSqlStringCommand("delete from onlineDatabaseUrlProfix"))
            {
                oDatabase.ExecuteNonQuery(oDbCommand);
            }
        }

        public override void Delete(int itemId)
        {
            throw new NotImplementedException();
        }

        public override void Delete(int itemId, int groupId)
        {
            throw new NotImplementedException();
        }

        public override List<OnlineDatabaseUrlProfix> SelectItemSetByQueryTerms(QueryTerms queryTerms, SortOrder sortOrder)
        {
            Database database = DatabaseFactory.CreateDatabase();
            // The QueryTerms and SortOrder text fill the {0} and {1} placeholders of
            // SelectOrder_Sql after the table name.
            DataSet ds = database.ExecuteDataSet(CommandType.Text, string.Format(SelectOrder_Sql, queryTerms, sortOrder));

            List<OnlineDatabaseUrlProfix> list = new List<OnlineDatabaseUrlProfix>();
            DataTable dt = ds.Tables[0];
            foreach (DataRow reader in dt.Rows)
            {
                list.Add(CreatePrifixByIDataReader(reader));
            }
            return list;
        }

        /// <summary>
        /// Reads the columns by name, so the order of columns from SELECT * does not matter, but
        /// every named column must be present.
        /// </summary>
        private OnlineDatabaseUrlProfix CreatePrifixByIDataReader(DataRow row)
        {
            OnlineDatabaseUrlProfix prifix = new OnlineDatabaseUrlProfix();
            // Both Guid columns must hold GUID text, or new Guid throws FormatException.
            prifix.OnlineDatabaseId = new Guid(row["OnlineDatabaseId"].ToString());
            prifix.UrlMainProfix = row["UrlMainProfix"].ToString();
            // Convert.ToBoolean on the text accepts "True" or "False" in any letter case.
            prifix.ByExport = Convert.ToBoolean(row["ByExport"].ToString());
            prifix.ResolverID = new Guid(row["ResolverID"].ToString());
            prifix.LastUpdate = Convert.ToDateTime(row["LastUpdate"]);
            return prifix;
        }

        public override List<OnlineDatabaseUrlProfix> SelectItemSetByQueryTerms(QueryTerms queryTerms, SortOrder sortOrder, SearchedItemHandler OnSearchedItem)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Removes every row whose prefix equals proFix; if no row matches, nothing happens and
        /// nothing is reported.
        /// </summary>
        public void DeleteByProfix(string proFix)
        {
            Databases.Database oDatabase = DatabaseFactory.CreateDatabase(this.UserId);
            using (DbCommand oDbCommand = oDatabase.GetSqlStringCommand(Delete_Sql))
            {
                oDatabase.AddInParameter(oDbCommand, "UrlMainProfix", DbType.String, proFix);
                oDatabase.ExecuteNonQuery(oDbCommand);
            }
        }

      #region sync
        /// <summary>
        /// resolver最后更新时间 resolver
        /// </summary>
        public Dictionary<Guid, DateTime> GetOnlineOrderByResolverID()
        {
            Dictionary<Guid, DateTime> list = new Dictionary<Guid, DateTime>();
            Database database = DatabaseFactory.CreateDatabase();
            // string.Format with no arguments returns this brace-free SQL unchanged.
            DataSet ds = database.ExecuteDataSet(CommandType.Text, string.Format(SelctItemByResolverID_Sql));
            DataTable dt = ds.Tables[0];
            foreach (DataRow reader in dt.Rows)
            {
                // Dictionary.Add throws on a repeated key, and GROUP BY gives one row per
                // ResolverID, so each resolver is added once; for example, two rows for resolver R
                // with times t1 earlier than t2 give the single entry R mapped to t2.
                list.Add(new Guid(reader["max(distinct resolverID)"].ToString()), Convert.ToDateTime(reader["max(lastupdate)"]));
            }
            return list;
        }
        #endregion


    }
}
