/*
 * Spreads JournalName rows over two databases: the one DatabaseFactory.CreateDatabase() returns
 * with no argument and the one it returns for UserId. Insert and Update choose the target from the
 * item's IsSelf flag, with true meaning the UserId database. Single reads try the parameterless
 * database and then the UserId one, while Delete tries the UserId database first and falls back
 * when no row was removed. List queries run against both databases and concatenate the results,
 * and rows are mapped through an IDataReader overload and a DataRow overload that differ in how
 * they treat an unparsable NFJournalId.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using Ixririo.EvleVo.Model;

using EvleVo.KMS.Clients.Business;
using EvleVo.KMS.Clients.Configuration;
using EvleVo.KMS.Clients.DataAccess.Databases;
using EvleVo.KMS.Clients.Model;

namespace EvleVo.KMS.Clients.DataAccess
{
    public class JournalNameDAL : PhysicalData<JournalName>
    {
        #region SQL Templates
        /// <summary>
        /// The same lookup text serves both databases; each @ name the concatenation produces must
        /// match a name passed to AddInParameter.
        /// </summary>
        private const string SQL_SELECT_JOURNALNAME_ITEM_BYJOURNALNAMEID = "SELECT JournalId, NFJournalId, FullName, ForeignName, APAName, ISO4Name, SCIName, IsSelf, DateCreated, LastUpdate, PubMedName FROM JournalName WHERE JournalId  =  @" + "JournalId";
        private const string SQL_INSERT_JOURNALNAME_ITEM = "INSERT INTO JournalName (JournalId, NFJournalId, FullName, ForeignName, APAName, ISO4Name, SCIName, IsSelf, DateCreated, LastUpdate, PubMedName) VALUES (@" + "JournalId" + ", @" + "NFJournalId" + ", @" + "FullName" + ", @" + "ForeignName" + ", @" + "APAName" + ", @" + "ISO4Name" + ", @" + "SCIName" + ", @" + "IsSelf" + ", @" + "DateCreated" + ", @" + "LastUpdate" + ", @" + "PubMedName" + ")";
        /// <summary>
        /// Every column except JournalId is rewritten, DateCreated included, so the caller must
        /// carry the stored DateCreated through or it is overwritten.
        /// </summary>
        private const string SQL_UPDATE_JOURNALNAME_ITEM_BYJOURNALNAMEID = "UPDATE JournalName SET NFJournalId = @" + "NFJournalId" + ", FullName = @" + "FullName" + ", ForeignName = @" + "ForeignName" + ", APAName = @" + "APAName" + ", ISO4Name = @" + "ISO4Name" + ", SCIName = @" + "SCIName" + ", IsSelf = @" + "IsSelf" + ", DateCreated = @" + "DateCreated" + ", LastUpdate = @" + "LastUpdate" + ", PubMedName = @" + "PubMedName" + " where JournalId = @" + "JournalId";
        private const string SQL_DELETE_JOURNALNAME_ITEM_BYJOURNALNAMEID = "DELETE FROM JournalName WHERE JournalId = @" + "JournalId" + "";
        /// <summary>
        /// string.Format fills {0} with the query terms and {1} with the sort order as text; the
        /// one formatted string is sent to both databases.
        /// </summary>
        private const string SQL_SELECT_JOURNALNAME_ITEMS = "SELECT JournalId, NFJournalId, FullName, ForeignName, APAName, ISO4Name, SCIName, IsSelf, DateCreated, LastUpdate, PubMedName FROM JournalName {0} {1}";
        #endregion SQL Templates 

        #region CommonData implementation
        /// <summary>
        /// 读取一条记录
        /// </summary>
        /// <param name="itemId"></param>
        /// <returns></returns>
        public override JournalName SelectItemByItemId(Guid itemId)
        {
            // The parameterless database is searched first; a hit returns at once and the UserId
            // database is never queried.
            Database database = DatabaseFactory.CreateDatabase();

            using (DbCommand dbCommand = database.GetSqlStringCommand(SQL_SELECT_JOURNALNAME_ITEM_BYJOURNALNAMEID))
            {
                database.AddInParameter(dbCommand, "JournalId", DbType.String, itemId);

                using (IDataReader reader = database.ExecuteReader(dbCommand))
                {
                    if (reader.Read())
                    {
                        return CreateJournalNameByIDataReader(reader);
                    }
                }
            }


            // Reached only when the first database had no row. The method returns null only when
            // neither database holds the id.
            database = DatabaseFactory.CreateDatabase(UserId);
            using (DbCommand dbCommand = database.GetSqlStringCommand(SQL_SELECT_JOURNALNAME_ITEM_BYJOURNALNAMEID))
            {
                database.AddInParameter(dbCommand, "JournalId", DbType.String, itemId);

                using (IDataReader reader = database.ExecuteReader(dbCommand))
                {
                    if (reader.Read())
                    {
                        return CreateJournalNameByIDataReader(reader);
                    }
                    return null;
                }
            }
        }

        /// <summary>
        /// 插入一条记录
        /// </summary>
        /// <param name="item"></param>
        public override void Insert(JournalName item)
        {
            Database database = null;
            // IsSelf routes the row: true writes to the UserId database and false to the
            // parameterless one, the same rule Update uses.
            if (item.IsSelf)
                database = DatabaseFactory.CreateDatabase(UserId);
            else
                database = DatabaseFactory.CreateDatabase();

            using (DbCommand dbCommand = database.GetSqlStringCommand(SQL_INSERT_JOURNALNAME_ITEM))
            {
                database.AddInParameter(dbCommand, "JournalId", DbType.String, item.JournalId);
                database.AddInParameter(dbCommand, "NFJournalId", DbType.String, item.NFJournalId);
                database.AddInParameter(dbCommand, "FullName", DbType.String, item.FullName);
                database.AddInParameter(dbCommand, "ForeignName", DbType.String, item.ForeignName);
                database.AddInParameter(dbCommand, "APAName", DbType.String, item.APAName);
                database.AddInParameter(dbCommand, "ISO4Name", DbType.String, item.ISO4Name);
                database.AddInParameter(dbCommand, "SCIName", DbType.String, item.SCIName);
                // IsSelf is also stored in the row, so the flag a row carries matches the database
                // it was written to.
                database.AddInParameter(dbCommand, "IsSelf", DbType.Boolean, item.IsSelf);
                // DateCreated and LastUpdate are taken from the item as given; nothing here stamps
                // the current time.
                database.AddInParameter(dbCommand, "DateCreated", DbType.DateTime, item.DateCreated);
                database.AddInParameter(dbCommand, "LastUpdate", DbType.DateTime, item.LastUpdate);
                database.AddInParameter(dbCommand, "PubMedName", DbType.String, item.PubMedName);

                database.ExecuteNonQuery(dbCommand);
            }
        }

        /// <summary>
        /// 根据主键更新一条记录
        /// </summary>
        /// <param name="item"></param>
        public override void Update(JournalName item)
        {
            Database database = null;
            // The row must already live in the database the item's current IsSelf selects. If the
            // flag differs from the one the row was stored with, the UPDATE matches no row there
            // and nothing changes.
            if (item.IsSelf)
                database = DatabaseFactory.CreateDatabase(UserId);
            else
                database = DatabaseFactory.CreateDatabase();

            using (DbCommand dbCommand = database.GetSqlStringCommand(SQL_UPDATE_JOURNALNAME_ITEM_BYJOURNALNAMEID))
            {
                database.AddInParameter(dbCommand, "JournalId", DbType.String, item.JournalId);
                database.AddInParameter(dbCommand, "NFJournalId", DbType.String, item.NFJournalId);
                database.AddInParameter(dbCommand, "FullName", DbType.String, item.FullName);
                database.AddInParameter(dbCommand, "ForeignName", DbType.String, item.ForeignName);
                database.AddInParameter(dbCommand, "APAName", DbType.String, item.APAName);
                database.AddInParameter(dbCommand, "ISO4Name", DbType.String, item.ISO4Name);
                database.AddInParameter(dbCommand, "SCIName", DbType.String, item.SCIName);
                database.AddInParameter(dbCommand, "IsSelf", DbType.Boolean, item.IsSelf);
                database.AddInParameter(dbCommand, "DateCreated", DbType.DateTime, item.DateCreated);
                database.AddInParameter(dbCommand, "LastUpdate", DbType.DateTime, item.LastUpdate);
                database.AddInParameter(dbCommand, "PubMedName", DbType.String, item.PubMedName);

                // The affected-row count is discarded, so a JournalId that matches nothing updates
                // nothing and raises no error.
                database.ExecuteNonQuery(dbCommand);
            }
        }

        /// <summary>
        /// 根据主键删除一条记录
        /// </summary>
        /// <param name="itemId"></param>
        public override void Delete(Guid itemId)
        {
            // Delete starts with the UserId database, the reverse of the order SelectItemByItemId
            // reads in.
            Database database = DatabaseFactory.CreateDatabase(UserId);
            // result holds the number of rows removed from the UserId database; the -1 is
            // overwritten by ExecuteNonQuery before the check.
            int result = -1;
            using (DbCommand dbCommand = database.GetSqlStringCommand(SQL_DELETE_JOURNALNAME_ITEM_BYJOURNALNAMEID))
            {
                database.AddInParameter(dbCommand, "JournalId", DbType.String, itemId);

                result = database.ExecuteNonQuery(dbCommand);
            }
            // Zero rows removed means the id was not in the UserId database, so the same DELETE is
            // repeated on the parameterless one. Example: an id stored only there gives result 0
            // in the first pass and is removed by the second, while an id found in the UserId
            // database stops after one pass.
            if(result<1)
            {
                database = DatabaseFactory.CreateDatabase();
                using (DbCommand dbCommand = database.GetSqlStringCommand(SQL_DELETE_JOURNALNAME_ITEM_BYJOURNALNAMEID))
                {
                    database.AddInParameter(dbCommand, "JournalId", DbType.String, itemId);

                    database.ExecuteNonQuery(dbCommand);
                }
            }
        }



        /// <summary>
        /// 根据条件查询符合条件的JournalName集合
        /// </summary>
        /// <param name="queryTerms">查询条件</param>
        /// <param name="sortOrder">排序</param>
        /// <returns></returns>
        public override List<JournalName> SelectItemSetByQueryTerms(QueryTerms queryTerms, SortOrder sortOrder)
        {
            // Built empty first, so if neither database matches, an empty list is returned.
            List<JournalName> itemList = new List<JournalName>();

            // The parameterless database is queried first and its rows appended, then the UserId
            // database with the same SQL. Sorting applies within each part only: with a name sort
            // the list runs A to Z over the first database's rows, then A to Z again over the
            // second's, and an id stored in both appears twice.
            Database database = DatabaseFactory.CreateDatabase();
            // The query and sort text reach the database verbatim through string.Format, with no
            // parameters bound.
            DataSet ds = database.ExecuteDataSet(CommandType.Text, string.Format(SQL_SELECT_JOURNALNAME_ITEMS, queryTerms, sortOrder));
            foreach (DataRow reader in ds.Tables[0].Rows)
            {
                itemList.Add(CreateJournalNameByIDataReader(reader));
            }
            database = DatabaseFactory.CreateDatabase(UserId);
            ds = database.ExecuteDataSet(CommandType.Text, string.Format(SQL_SELECT_JOURNALNAME_ITEMS, queryTerms, sortOrder));
            foreach (DataRow reader in ds.Tables[0].Rows)
            {
                itemList.Add(CreateJournalNameByIDataReader(reader));
            }

            return itemList;
        }

        /// <summary>
        /// 创建JournalName对象并赋值
        /// </summary>
        /// <param name="reader"></param>
        /// <returns></returns>
        private static JournalName CreateJournalNameByIDataReader(IDataReader reader)
        {
            // Maps the reader's current row, so the caller must have called Read and got true
            // first.
            JournalName item = new JournalName();

            // JournalId must parse as a Guid, or FormatException ends the mapping of this row.
            item.JournalId = new Guid(reader["JournalId"].ToString());

            // A NULL NFJournalId is skipped and the property left unassigned; a non-NULL value
            // that does not parse throws FormatException here, unlike in the DataRow overload.
            if (reader["NFJournalId"] != DBNull.Value)
                item.NFJournalId = new Guid(reader["NFJournalId"].ToString());

            item.FullName = reader["FullName"].ToString();
            item.ForeignName = reader["ForeignName"].ToString();
            item.APAName = reader["APAName"].ToString();
            item.ISO4Name = reader["ISO4Name"].ToString();
            item.SCIName = reader["SCIName"].ToString();
            // bool.Parse accepts only the text True or False in any case, which is what
            // Boolean.ToString yields, so the column value must come back as a Boolean.
            item.IsSelf = bool.Parse(reader["IsSelf"].ToString());
            // These are unboxing casts, so a NULL date arrives as DBNull and throws
            // InvalidCastException.
            item.DateCreated = (DateTime)reader["DateCreated"];
            item.LastUpdate = (DateTime)reader["LastUpdate"];
            // Text columns are copied with ToString and do not throw on NULL.
            item.PubMedName = reader["PubMedName"].ToString();

            return item;
        }

        private static JournalName CreateJournalNameByIDataReader(DataRow reader)
        {
            // Serves the DataSet rows from both databases in SelectItemSetByQueryTerms, so a row
            // that throws here ends the whole list query.
            JournalName item = new JournalName();

            // As in the reader overload, an unparsable JournalId throws FormatException.
            item.JournalId = new Guid(reader["JournalId"].ToString());

            // Besides NULL, an unparsable value is caught and passed to EventLogProcess.Write.
            // NFJournalId is then left unassigned while the rest of the row still maps, so one bad
            // value does not stop the list query.
            if (reader["NFJournalId"] != null && reader["NFJournalId"] != DBNull.Value)
                try { item.NFJournalId = new Guid(reader["NFJournalId"].ToString()); }
                catch (Exception e) { EventLogProcess.Write(e); }

            item.FullName = reader["FullName"].ToString();
            item.ForeignName = reader["ForeignName"].ToString();
            item.APAName = reader["APAName"].ToString();
            item.ISO4Name = reader["ISO4Name"].ToString();
            item.SCIName = reader["SCIName"].ToString();
            // The same Boolean text rule as the reader overload applies to IsSelf.
            item.IsSelf = bool.Parse(reader["IsSelf"].ToString());
            // Unboxing casts as in the reader overload: a NULL date throws InvalidCastException
            // and stops the list query.
            item.DateCreated = (DateTime)reader["DateCreated"];
            item.LastUpdate = (DateTime)reader["LastUpdate"];
            item.PubMedName = reader["PubMedName"].ToString();

            return item;
        }
        #endregion CommonData implementation



        public override void UpdateByOldId(JournalName item)
        {
            throw new NotImplementedException();
        }

        public override List<JournalName> SelectItemSetByQueryTerms(QueryTerms queryTerms, SortOrder sortOrder, SearchedItemHandler OnSearchedItem)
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

        public override JournalName SelectItemByItemId(int itemId)
        {
            throw new NotImplementedException();
        }

        public override void Delete(int itemId, int groupId)
        {
            throw new NotImplementedException();
        }
    }
}
