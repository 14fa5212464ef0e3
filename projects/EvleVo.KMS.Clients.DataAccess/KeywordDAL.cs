/*
 * Maps rows of the Keyword table (KeywordId, Name) to Keyword objects and back. Single-row read,
 * insert, update and delete use fixed parameterised SQL, while the list query splices queryTerms
 * and sortOrder into a format string as text. Each method gets its own Database from
 * DatabaseFactory for UserId, and each command is disposed when its using block ends. Rows are
 * turned into objects by two helpers: one reads a live IDataReader, the other reads a DataRow from
 * a DataSet. One more method rewrites bibliography ids in the keyword relationship table.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using EvleVo.KMS.Clients.Model;
using EvleVo.KMS.Clients.DataAccess.Databases;
using EvleVo.KMS.Clients.Business;
using Ixririo.EvleVo.Model;

namespace EvleVo.KMS.Clients.DataAccess
{
    /// <summary>
    /// 关键字数据基础访问类
    /// </summary>
    public class KeywordDAL : PhysicalData<Keyword>
    {
        #region SQL

        /// <summary>
        /// 获取关键字SQL
        /// </summary>
        private const string SQL_SELECT_KEYWORD_ITEM_BYKEYWORDID = "SELECT KeywordId, Name FROM Keyword WHERE KeywordId = @KeywordId";
        /// <summary>
        /// 新增关键字SQL
        /// </summary>
        private const string SQL_INSERT_KEYWORD_ITEM = "INSERT INTO Keyword (KeywordId, Name) VALUES (@KeywordId, @Name)";
        /// <summary>
        /// 修改关键字SQL
        /// </summary>
        private const string SQL_UPDATE_KEYWORD_ITEM_BYKEYWORDID = "UPDATE Keyword SET Name = @Name WHERE KeywordId = @KeywordId";
        /// <summary>
        /// 删除关键字SQL
        /// </summary>
        private const string SQL_DELETE_KEYWORD_ITEM_BYKEYWORDID = "DELETE FROM Keyword WHERE KeywordId = @KeywordId";
        /// <summary>
        /// 获取关键字列表SQL
        /// </summary>
        private const string SQL_SELECT_KEYWORD_ITEMS = "SELECT KeywordId, Name FROM Keyword {0} {1}";

        #endregion SQL

        /// <summary>
        /// 通过关键字标识符获取关键字对象
        /// </summary>
        /// <param name="itemId">关键字标识符</param>
        public override Keyword SelectItemByItemId(Guid itemId)
        {
            Database database = DatabaseFactory.CreateDatabase(UserId);
            using (DbCommand command = database.GetSqlStringCommand(SQL_SELECT_KEYWORD_ITEM_BYKEYWORDID))
            {
                // The Guid is bound as a string-typed parameter, and the mapping helper parses the
                // column back with new Guid(string), so ids travel through their text form.
                database.AddInParameter(command, "KeywordId", DbType.String, itemId);
                using (IDataReader reader = database.ExecuteReader(command))
                {
                    // Only the first matching row is mapped. If there is none, the reader is
                    // disposed and control falls through to return null, so callers must handle a
                    // null result.
                    if (reader.Read())
                    {
                        // Returning from inside the using blocks still disposes both the reader
                        // and the command.
                        return CreateKeywordByIDataReader(reader);
                    }
                }
                return null;
            }
        }
        /// <summary>
        /// 新增关键字对象
        /// </summary>
        /// <param name="item">关键字对象</param>
        public override void Insert(Keyword item)
        {
            Database database = DatabaseFactory.CreateDatabase(UserId);
            using (DbCommand command = database.GetSqlStringCommand(SQL_INSERT_KEYWORD_ITEM))
            {
                // The caller supplies the id, so item.KeywordId must be set and unique before the
                // call.
                database.AddInParameter(command, "KeywordId", DbType.String, item.KeywordId);
                database.AddInParameter(command, "Name", DbType.String, item.Name);
                database.ExecuteNonQuery(command);
            }
        }
        /// <summary>
        /// 修改关键字对象
        /// </summary>
        /// <param name="item">关键字对象</param>
        public override void Update(Keyword item)
        {
            Database database = DatabaseFactory.CreateDatabase(UserId);
            using (DbCommand command = database.GetSqlStringCommand(SQL_UPDATE_KEYWORD_ITEM_BYKEYWORDID))
            {
                // Matches on KeywordId and changes only Name. If no row has that id, nothing
                // changes and no error is raised here.
                database.AddInParameter(command, "KeywordId", DbType.String, item.KeywordId);
                database.AddInParameter(command, "Name", DbType.String, item.Name);
                database.ExecuteNonQuery(command);
            }
        }
        /// <summary>
        /// 删除关键字对象
        /// </summary>
        /// <param name="itemId">关键字标识符</param>
        public override void Delete(Guid itemId)
        {
            Database database = DatabaseFactory.CreateDatabase(UserId);
            using (DbCommand command = database.GetSqlStringCommand(SQL_DELETE_KEYWORD_ITEM_BYKEYWORDID))
            {
                // Removes every row whose KeywordId matches the bound value.
                database.AddInParameter(command, "KeywordId", DbType.String, itemId);
                database.ExecuteNonQuery(command);
            }
        }
        /// <summary>
        /// 获取符合查询条件的关键字对象列表
        /// </summary>
        /// <param name="queryTerms">查询条件</param>
        /// <param name="sortOrder">排序顺序</param>
        public override List<Keyword> SelectItemSetByQueryTerms(QueryTerms queryTerms, SortOrder sortOrder)
        {
            List<Keyword> list = new List<Keyword>();
            Database database = DatabaseFactory.CreateDatabase(UserId);
            // queryTerms and sortOrder are inserted into {0} and {1} through their ToString
            // output, so they must render as SQL that fits after FROM Keyword. With both empty,
            // every keyword is returned. Only the first table of the DataSet is read.
            foreach (DataRow row in database.ExecuteDataSet(CommandType.Text, string.Format(SQL_SELECT_KEYWORD_ITEMS, queryTerms, sortOrder)).Tables[0].Rows)
            {
                // Each row goes through the DataRow mapper, so a row whose KeywordId fails to
                // parse still adds a Keyword to the list and does not end the loop.
                list.Add(CreateKeywordByIDataReader(row));
            }
            return list;
        }

        /// <summary>
        /// Both columns are read by name and converted with ToString, so a NULL Name becomes an
        /// empty string. A KeywordId that is not valid Guid text makes new Guid throw
        /// FormatException to the caller.
        /// </summary>
        private static Keyword CreateKeywordByIDataReader(IDataReader reader)
        {
            Keyword keyword = new Keyword();

            keyword.KeywordId = new Guid(reader["KeywordId"].ToString());
            keyword.Name = reader["Name"].ToString();

            return keyword;
        }

        /// <summary>
        /// Unlike the reader version, a KeywordId that fails to parse is logged through
        /// EventLogProcess. The keyword is still returned with Name filled in and KeywordId left at
        /// the value a new Keyword starts with.
        /// </summary>
        private static Keyword CreateKeywordByIDataReader(DataRow reader)
        {
            Keyword keyword = new Keyword();
            try
            {
                keyword.KeywordId = new Guid(reader["KeywordId"].ToString());
            }
            catch (Exception e)
            {
                EventLogProcess.Write(e);
            }
            keyword.Name = reader["Name"].ToString();
            return keyword;
        }

        public override void UpdateByOldId(Keyword item)
        {
            throw new NotImplementedException();
        }

        public override List<Keyword> SelectItemSetByQueryTerms(QueryTerms queryTerms, SortOrder sortOrder, SearchedItemHandler OnSearchedItem)
        {
            throw new NotImplementedException();
        }

        public override void UpdateId(object item, object oldItem)
        {
            // Rewrites every relationship row whose BibliographyId equals the text of oldItem so
            // that it holds the text of item. Both arguments go through ToString, so any id type
            // works as long as its text matches the stored value.
            string SQL_UPDATE = "UPDATE [Relationship-Bibliography^Keyword] SET BibliographyId=@BibId WHERE BibliographyId=@oldId";


            Database database = DatabaseFactory.CreateDatabase(UserId);
            using (DbCommand command = database.GetSqlStringCommand(SQL_UPDATE))
            {
                database.AddInParameter(command, "BibId", DbType.String, item.ToString());
                database.AddInParameter(command, "oldId", DbType.String, oldItem.ToString());
                database.ExecuteNonQuery(command);
            }
        }

        public override void Delete(int itemId)
        {
            throw new NotImplementedException();
        }

        public override Keyword SelectItemByItemId(int itemId)
        {
            throw new NotImplementedException();
        }

        public override void Delete(int itemId, int groupId)
        {
            throw new NotImplementedException();
        }
    }
}
