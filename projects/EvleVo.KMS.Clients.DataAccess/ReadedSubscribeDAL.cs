/*
 * Persists ReadedSubscribe records (DBID, PrimaryKey, PrimaryKeyHashCode, RecodeID) in the
 * ReadedSubscribe table. Lookup and deletion go by the PrimaryKey text, and update goes by the
 * integer RecodeID. Each call gets its own Database for UserId. Rows are mapped by one helper for
 * an IDataReader and a matching one for a DataRow. Insert passes NULL for RecodeID, so that value
 * is left to the database.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EvleVo.KMS.Clients.Model;
using EvleVo.KMS.Clients.Business;
using EvleVo.KMS.Clients.DataAccess.Databases;
using System.Data;
using System.Data.Common;
using EvleVo.KMS.Clients.IDataAccess;

namespace EvleVo.KMS.Clients.DataAccess
{
    public class ReadedSubscribeDAL : PhysicalData<ReadedSubscribe>, IReadedSubscribeDAL
    {
        /// <summary>
        /// select * is used, so the mappers find columns by name rather than by position.
        /// </summary>
        private string SQL_SELECT_ReadedSubscribe_ITEM_BYITEMID = "select * from ReadedSubscribe where PrimaryKey=@PrimaryKey";
        private string SQL_INSERT_ReadedSubscribe_ITEM = "insert into ReadedSubscribe(DBID,PrimaryKey,PrimaryKeyHashCode,RecodeID) values (@DBID,@PrimaryKey,@PrimaryKeyHashCode,null)";
        private string SQL_UPDATE_ReadedSubscribe_ITEM = "update ReadedSubscribe set DBID=@DBID,PrimaryKey=@PrimaryKey,PrimaryKeyHashCode=@PrimaryKeyHashCode where RecodeID=@RecodeID";
        private string SQL_SELECT_ReadedSubscribe = "select * from ReadedSubscribe {0} {1}";
        private string SQL_DELETE_ReadedSubscribe = "delete from ReadedSubscribe where PrimaryKey=@PrimaryKey";
        public override ReadedSubscribe SelectItemByItemId(Guid itemId)
        {
            throw new NotImplementedException();
        }
        /// <summary>
        /// Looks up by the PrimaryKey string and maps only the first matching row. If none matches,
        /// the reader is disposed and null is returned.
        /// </summary>
        public ReadedSubscribe SelectItemByItemIdString(string itemId)
        {
            Database database = DatabaseFactory.CreateDatabase(UserId);
            using (DbCommand command = database.GetSqlStringCommand(SQL_SELECT_ReadedSubscribe_ITEM_BYITEMID))
            {
                database.AddInParameter(command, "PrimaryKey", DbType.String, itemId);
                using (IDataReader reader = database.ExecuteReader(command))
                {
                    if (reader.Read())
                    {
                        return CreateAlertByIDataReader(reader);
                    }
                }
                return null;
            }
        }
        /// <summary>
        /// DBID must be valid Guid text. RecodeID goes through ToString, so a NULL becomes "" and
        /// Convert.ToInt32 throws FormatException. PrimaryKeyHashCode is converted directly, and a
        /// DBNull there throws InvalidCastException.
        /// </summary>
        private ReadedSubscribe CreateAlertByIDataReader(IDataReader reader)
        {
            ReadedSubscribe item = new ReadedSubscribe();
            item.DBID = new Guid(reader["DBID"].ToString());
            item.PrimaryKey = reader["PrimaryKey"].ToString();
            item.PrimaryKeyHashCode = Convert.ToInt32(reader["PrimaryKeyHashCode"]);
            item.RecodeID = Convert.ToInt32(reader["RecodeID"].ToString());
            return item;
        }

        public override ReadedSubscribe SelectItemByItemId(int itemId)
        {
            throw new NotImplementedException();
        }

        public override void Insert(ReadedSubscribe item)
        {
            Database database = DatabaseFactory.CreateDatabase(UserId);
            using (DbCommand command = database.GetSqlStringCommand(SQL_INSERT_ReadedSubscribe_ITEM))
            {
                // DBID is stored as its string form, which both mappers parse back with new Guid.
                database.AddInParameter(command, "DBID", DbType.String, item.DBID.ToString());
                database.AddInParameter(command, "PrimaryKey", DbType.String, item.PrimaryKey);
                // The hash code is whatever the caller computed; it is stored and read back
                // unchanged.
                database.AddInParameter(command, "PrimaryKeyHashCode", DbType.Int32, item.PrimaryKeyHashCode);
                database.ExecuteNonQuery(command);
            }
        }

        public override void Update(ReadedSubscribe item)
        {
            Database database = DatabaseFactory.CreateDatabase(UserId);
            using (DbCommand command = database.GetSqlStringCommand(SQL_UPDATE_ReadedSubscribe_ITEM))
            {
                database.AddInParameter(command, "DBID", DbType.String, item.DBID.ToString());
                database.AddInParameter(command, "PrimaryKey", DbType.String, item.PrimaryKey);
                database.AddInParameter(command, "PrimaryKeyHashCode", DbType.Int32, item.PrimaryKeyHashCode);
                database.AddInParameter(command, "RecodeID", DbType.Int32, item.RecodeID);
                database.ExecuteNonQuery(command);
            }
        }

        public override void UpdateId(object item, object oldItem)
        {
            throw new NotImplementedException();
        }


        public override void UpdateByOldId(ReadedSubscribe item)
        {
            throw new NotImplementedException();
        }

        public override void Delete(Guid itemId)
        {
            Database database = DatabaseFactory.CreateDatabase(UserId);
            using (DbCommand command = database.GetSqlStringCommand(SQL_DELETE_ReadedSubscribe))
            {
                // The Guid is bound as a string parameter and compared with PrimaryKey. Every row
                // that matches is removed.
                database.AddInParameter(command, "PrimaryKey", DbType.String, itemId);
                database.ExecuteNonQuery(command);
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

        public override List<ReadedSubscribe> SelectItemSetByQueryTerms(QueryTerms queryTerms, SortOrder sortOrder)
        {
            Database database = DatabaseFactory.CreateDatabase(UserId);
            List<ReadedSubscribe> list = new List<ReadedSubscribe>();
            // queryTerms and sortOrder are inserted into {0} and {1} as text, so they must form
            // SQL that fits after FROM ReadedSubscribe. Only the first table of the DataSet is
            // read.
            foreach (DataRow item in database.ExecuteDataSet(CommandType.Text, string.Format(SQL_SELECT_ReadedSubscribe, queryTerms, sortOrder)).Tables[0].Rows)
            {
                list.Add(CreateAlertByIDataReader(item));
            }
            return list;
        }
        /// <summary>
        /// Applies the same column mapping and conversion rules as the IDataReader overload, but to
        /// rows of a DataSet.
        /// </summary>
        private ReadedSubscribe CreateAlertByIDataReader(DataRow row)
        {
            ReadedSubscribe item = new ReadedSubscribe();
            item.DBID = new Guid(row["DBID"].ToString());
            item.PrimaryKey = row["PrimaryKey"].ToString();
            item.PrimaryKeyHashCode = Convert.ToInt32(row["PrimaryKeyHashCode"]);
            item.RecodeID = Convert.ToInt32(row["RecodeID"].ToString());
            return item;
        }

        public override List<ReadedSubscribe> SelectItemSetByQueryTerms(QueryTerms queryTerms, SortOrder sortOrder, SearchedItemHandler OnSearchedItem)
        {
            return null;
        }
    }
}
