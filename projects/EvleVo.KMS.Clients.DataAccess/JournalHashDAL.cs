/*
 * Maps between JournalHash objects and the two-column JournalHash table, keyed by JournalId, using
 * a database obtained on each call from DatabaseFactory for the inherited UserId. Single reads map
 * the first reader row, and set reads map every row of a DataTable, through twin overloads that
 * follow identical rules. Insert, Update and Delete each run one parameterized statement and
 * return without raising a change notification.
 */
using System;
using System.Collections.Generic;
using EvleVo.KMS.Clients.Model;
using System.Data;
using System.Data.Common;
using EvleVo.KMS.Clients.Business;
using EvleVo.KMS.Clients.DataAccess.Databases;
using EvleVo.KMS.Clients.Resources;

namespace EvleVo.KMS.Clients.DataAccess
{
    /// <summary>
    /// 杂志哈希数据访问类
    /// </summary>
    public class JournalHashDAL : PhysicalData<JournalHash>
    {
        //JournalHash项的SQL
        #region SQL
        private const string SQL_SELECT_JOURNALHASH_ITEM_BYJOURNALNAMEID = "SELECT JournalId, JournalName FROM JournalHash WHERE JournalId  =  @JournalId";

        /// <summary>
        /// Both columns come from the item, so the caller must set JournalId before calling.
        /// </summary>
        private const string SQL_INSERT_JOURNALHASH_ITEM = "INSERT INTO JournalHash (JournalName, JournalId) VALUES (@JournalName,@JournalId)";

        /// <summary>
        /// Only JournalName changes; JournalId serves purely as the match key.
        /// </summary>
        private const string SQL_UPDATE_JOURNALHASH_ITEM_BYJOURNALNAMEID = "UPDATE JournalHash SET JournalName = @JournalName where JournalId = @JournalId";

        private const string SQL_DELETE_JOURNALHASH_ITEM_BYJOURNALNAMEID = "DELETE FROM JournalHash WHERE JournalId = @JournalId";

        /// <summary>
        /// SelectItemSetByQueryTerms fills the placeholders with the formatted query terms and sort
        /// order.
        /// </summary>
        private const string SQL_SELECT_JOURNALHASH_ITEMS = "SELECT JournalId, JournalName FROM JournalHash {0} {1}";
        #endregion

        /// <summary>
        /// 获取JournalHash项
        /// </summary>
        /// <param name="itemId">杂志ID</param>
        /// <returns>JournalHash项</returns>        
        public override JournalHash SelectItemByItemId(Guid itemId)
        {
            Database db = DatabaseFactory.CreateDatabase(UserId);
            using (DbCommand dbCommand = db.GetSqlStringCommand(SQL_SELECT_JOURNALHASH_ITEM_BYJOURNALNAMEID))
            {
                // The Guid is bound as a string parameter.
                db.AddInParameter(dbCommand, "JournalId", DbType.String, itemId);
                using (IDataReader dataReader = db.ExecuteReader(dbCommand))
                {
                    if (dataReader.Read())
                    {
                        return CreateJournalHashByIDataReader(dataReader);
                    }
                }
            }
            // Returned when no row has this id.
            return null;
        }

        /// <summary>
        /// 写入JournalHash项
        /// </summary>
        /// <param name="item">文献JournalHash项</param>
        public override void Insert(JournalHash item)
        {
            Database db = DatabaseFactory.CreateDatabase(UserId);
            using (DbCommand dbCommand = db.GetSqlStringCommand(SQL_INSERT_JOURNALHASH_ITEM))
            {
                db.AddInParameter(dbCommand, "JournalId", DbType.String, item.JournalID);
                db.AddInParameter(dbCommand, "JournalName", DbType.String, item.JournalName);
                db.ExecuteNonQuery(dbCommand);
            }
        }

        /// <summary>
        /// 更新文献JournalHash项   
        /// </summary>
        /// <param name="item">文献JournalHash项</param>    
        public override void Update(JournalHash item)
        {
            Database db = DatabaseFactory.CreateDatabase(UserId);
            using (DbCommand dbCommand = db.GetSqlStringCommand(SQL_UPDATE_JOURNALHASH_ITEM_BYJOURNALNAMEID))
            {
                db.AddInParameter(dbCommand, "JournalId", DbType.String, item.JournalID);
                db.AddInParameter(dbCommand, "JournalName", DbType.String, item.JournalName);
                // An id with no row makes the UPDATE match nothing, and the method returns without
                // checking how many rows changed.
                db.ExecuteNonQuery(dbCommand);
            }
        }

        /// <summary>
        /// 删除JournalHash项   
        /// </summary>
        /// <param name="itemId">杂志ID</param>   
        public override void Delete(Guid itemId)
        {
            Database db = DatabaseFactory.CreateDatabase(UserId);
            using (DbCommand dbCommand = db.GetSqlStringCommand(SQL_DELETE_JOURNALHASH_ITEM_BYJOURNALNAMEID))
            {
                db.AddInParameter(dbCommand, "JournalId", DbType.String, itemId);
                // As with Update, an unknown id deletes nothing and passes silently.
                db.ExecuteNonQuery(dbCommand);
            }
        }

        /// <summary>
        /// 获取JournalHash项集合
        /// </summary>
        /// <param name="queryTerms">查询条件</param>
        /// <param name="sortOrder">排序条件</param>
        /// <returns>JournalHash项集合</returns>        
        public override List<JournalHash> SelectItemSetByQueryTerms(QueryTerms queryTerms, SortOrder sortOrder)
        {
            List<JournalHash> items = new List<JournalHash>();
            Database db = DatabaseFactory.CreateDatabase(UserId);
            // ToString output of queryTerms and sortOrder is spliced into the SQL text, and the
            // statement runs unparameterized.
            string sql = string.Format(SQL_SELECT_JOURNALHASH_ITEMS, queryTerms, sortOrder);
            // Only the first table is read; no rows yields an empty list.
            DataTable dtOuter = db.ExecuteDataSet(CommandType.Text, sql).Tables[0];
            foreach (DataRow dr in dtOuter.Rows)
            {
                items.Add(CreateJournalHashByIDataReader(dr));
            }
            return items;
        }

        /// <summary>
        /// Create a item of journal hash data from a IDataReader.
        /// </summary>
        /// <param name="reader"></param>
        /// <returns></returns>
        private static JournalHash CreateJournalHashByIDataReader(IDataReader reader)
        {
            JournalHash item = new JournalHash();
            // JournalId is not checked for DBNull. A NULL id formats to an empty string, and new
            // Guid throws FormatException, which propagates because only the name read below is
            // guarded.
            item.JournalID = new Guid(reader["JournalId"].ToString());
            // This compares with null, not DBNull. A SQL NULL arrives as DBNull.Value, passes the
            // check, and ToString turns it into an empty JournalName.
            if (reader["JournalName"]!=null)
            {
                try
                {
                    item.JournalName = reader["JournalName"].ToString();
                }
                catch(Exception e)
                {
                    // An exception while reading the name is logged and swallowed. The item is
                    // still returned with its id, and the name stays as a new JournalHash has it.
                    EventLogProcess.Write(e);
                }
            }
            return item;
        }

        /// <summary>
        /// Twin of the IDataReader overload, for rows of the DataTable in
        /// SelectItemSetByQueryTerms, with the same unchecked id parse and the same null test on
        /// the name.
        /// </summary>
        private static JournalHash CreateJournalHashByIDataReader(DataRow reader)
        {
            JournalHash item = new JournalHash();
            item.JournalID = new Guid(reader["JournalId"].ToString());
            if (reader["JournalName"] != null)
            {
                try
                {
                    item.JournalName = reader["JournalName"].ToString();
                }
                catch (Exception e)
                {
                    EventLogProcess.Write(e);
                }
            }
            return item;
        }
    }
}
