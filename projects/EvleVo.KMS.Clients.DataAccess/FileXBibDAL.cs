/*
 * Maps rows of the FileXBib table, each linking a bibliography to a file with a local path and two
 * extension fields, to FileXBib objects and back. Every operation asks DatabaseFactory for a
 * Database bound to this.UserId, builds a text command from one of the SQL string fields below,
 * and runs it. Single-item reads map a live IDataReader, while set queries load a DataSet and map
 * each DataRow through a parallel overload. Guids are written as strings and rebuilt from the
 * columns' text on the way back. No state carries between calls beyond the SQL strings and the
 * UserId.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

using System.Data;
using System.Data.Common;


using EvleVo.KMS.Clients.Configuration;
using EvleVo.KMS.Clients.Business;
using EvleVo.KMS.Clients.DataAccess.Databases;
using EvleVo.KMS.Clients.Model;

namespace EvleVo.KMS.Clients.DataAccess
{
    /// <summary>
    /// Represents the data access layer for information of Bibliography_File entity.
    /// </summary>
    public class FileXBibDAL : PhysicalData<FileXBib>
    {
        #region SQL Commands

        /// <summary>
        /// The select bibliography_file item by item id.
        /// </summary>
        private string SQL_SELECT_FileXBib_ITEM_BYITEMID = "select * from FileXBib where Id=@Id";

        /// <summary>
        /// The insert bibliography_file item.
        /// </summary>
        private string SQL_INSERT_FileXBib_ITEM = "insert into FileXBib(Id,FileId,BibliographyId,LocalPath,ExtInt,ExtString,DateCreated) values (@Id,@FileId,@BibliographyId,@LocalPath,@ExtInt,@ExtString,@DateCreated)";

        /// <summary>
        /// The update bibliography_file item.
        /// </summary>
        private string SQL_UPDATE_FileXBib_ITEM = "update FileXBib set Id=@Id,FileId=@FileId,BibliographyId=@BibliographyId,LocalPath=@LocalPath,ExtInt=@ExtInt,ExtString=@ExtString,DateCreated=@DateCreated where Id=@Id";

        /// <summary>
        /// The select bibliography_file items by query terms and sort order.
        /// </summary>
        private string SQL_SELECT_FileXBib = "select * from FileXBib {0} {1}";


        /// <summary>
        /// The delete bibliography_file item by item id.
        /// </summary>
        string SQL_DELETE_FileXBib = "delete from FileXBib where Id=@Id";


        #endregion

        /// <summary>
        /// Called when [selected item].
        /// </summary>
        /// <param name="itemId">The item id.</param>
        /// <returns></returns>
        public override FileXBib SelectItemByItemId(Guid itemId)
        {
            // Each call gets a fresh Database for the current UserId; nothing is cached on this
            // instance.
            Database database = DatabaseFactory.CreateDatabase(this.UserId);
            using (DbCommand dbCommand = database.GetSqlStringCommand(SQL_SELECT_FileXBib_ITEM_BYITEMID))
            {
                // The Guid goes in with DbType.String, the same type Insert and Update use for Id.
                database.AddInParameter(dbCommand, "Id", DbType.String, itemId);
                using (IDataReader dataReader = database.ExecuteReader(dbCommand))
                {
                    // Only the first matching row is mapped; any further rows with the same Id are
                    // ignored.
                    if (dataReader.Read())
                    {
                        return this.CreateFileXBibByIDataReader(dataReader);
                    }
                    else
                    {
                        // A null result means no row has this Id, so callers must check for null
                        // before using it.
                        return null;
                    }
                }
            }
        }

        public override FileXBib SelectItemByItemId(int itemId)
        {
            return null;
        }

        /// <summary>
        /// Called when [insert item].
        /// </summary>
        /// <param name="item">The item.</param>
        public override void Insert(FileXBib item)
        {
            Database database = DatabaseFactory.CreateDatabase(this.UserId);
            using (DbCommand dbCommand = database.GetSqlStringCommand(SQL_INSERT_FileXBib_ITEM))
            {
                // The parameter names mirror the @ placeholders in SQL_INSERT_FileXBib_ITEM, so
                // renaming one requires renaming the other.
                database.AddInParameter(dbCommand, "Id", DbType.String, item.Id.ToString());
                database.AddInParameter(dbCommand, "BibliographyId", DbType.String, item.BibliographyId);
                database.AddInParameter(dbCommand, "FileId", DbType.String, item.FileId);
                database.AddInParameter(dbCommand, "LocalPath", DbType.String, item.LocalPath);
                // DateCreated is stored as given; both mappers cast it straight back to DateTime,
                // so the column must hold a date value.
                database.AddInParameter(dbCommand, "DateCreated", DbType.DateTime, item.DateCreated);
                database.AddInParameter(dbCommand, "ExtInt", DbType.Int32, item.ExtInt);
                database.AddInParameter(dbCommand, "ExtString", DbType.String, item.ExtString);
                // The affected-row count is not examined.
                database.ExecuteNonQuery(dbCommand);
            }
        }

        /// <summary>
        /// Called when [update item].
        /// </summary>
        /// <param name="item">The item.</param>
        public override void Update(FileXBib item)
        {
            Database database = DatabaseFactory.CreateDatabase(this.UserId);
            // The statement sets Id to its own value and filters on Id, so an item whose Id is not
            // in the table changes no rows and this method reports nothing.
            using (DbCommand dbCommand = database.GetSqlStringCommand(SQL_UPDATE_FileXBib_ITEM))
            {
                database.AddInParameter(dbCommand, "Id", DbType.String, item.Id.ToString());
                database.AddInParameter(dbCommand, "BibliographyId", DbType.String, item.BibliographyId);
                database.AddInParameter(dbCommand, "FileId", DbType.String, item.FileId);
                database.AddInParameter(dbCommand, "LocalPath", DbType.String, item.LocalPath);
                database.AddInParameter(dbCommand, "DateCreated", DbType.DateTime, item.DateCreated);
                database.AddInParameter(dbCommand, "ExtInt", DbType.Int32, item.ExtInt);
                database.AddInParameter(dbCommand, "ExtString", DbType.String, item.ExtString);
                // As with Insert, success is not confirmed by a row count.
                database.ExecuteNonQuery(dbCommand);
            }
        }

        public override void UpdateId(object item, object oldItem)
        {
            throw new NotImplementedException();
        }

        public override void UpdateByOldId(FileXBib item)
        {
        }

        /// <summary>
        /// Called when [item delete].
        /// </summary>
        /// <param name="itemId">The item id.</param>
        public override void Delete(Guid itemId)
        {
            Database database = DatabaseFactory.CreateDatabase(this.UserId);
            using (DbCommand dbCommand = database.GetSqlStringCommand(SQL_DELETE_FileXBib))
            {
                // Deleting an Id that is not present affects no rows and is not reported.
                database.AddInParameter(dbCommand, "Id", DbType.String, itemId);
                database.ExecuteNonQuery(dbCommand);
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

        /// <summary>
        /// Called when [selected item set by query terms].
        /// </summary>
        /// <param name="queryTerms">The query terms.</param>
        /// <param name="sortOrder">The sort order.</param>
        /// <returns></returns>
        public override List<FileXBib> SelectItemSetByQueryTerms(QueryTerms queryTerms, SortOrder sortOrder)
        {
            Database database = DatabaseFactory.CreateDatabase(this.UserId);
            List<FileXBib> FileXBibList = new List<FileXBib>();
            // string.Format turns queryTerms and sortOrder into text through ToString and drops
            // them into {0} and {1}. Their text must therefore already form valid SQL clauses, or
            // be empty. For example, "where FileId='…'" and "order by DateCreated" yield "select *
            // from FileXBib where FileId='…' order by DateCreated".
            DataSet resultDataSet = database.ExecuteDataSet(CommandType.Text, string.Format(SQL_SELECT_FileXBib, queryTerms, sortOrder));
            // Only the first table of the DataSet is read; when no rows match, the method returns
            // an empty list, not null.
            foreach (DataRow item in resultDataSet.Tables[0].Rows)
                FileXBibList.Add(CreateFileXBibByIDataReader(item));
            return FileXBibList;
        }

        /// <summary>
        /// Called when [selected item set by query terms].
        /// </summary>
        /// <param name="queryTerms">The query terms.</param>
        /// <param name="sortOrder">The sort order.</param>
        /// <param name="OnSearchedItem">The on searched item.</param>
        /// <returns></returns>
        public override List<FileXBib> SelectItemSetByQueryTerms(QueryTerms queryTerms, SortOrder sortOrder, SearchedItemHandler OnSearchedItem)
        {
            return null;
        }

        /// <summary>
        /// Creates the bibliography_file by I data reader.
        /// </summary>
        /// <param name="reader">The reader.</param>
        /// <returns></returns>
        private FileXBib CreateFileXBibByIDataReader(IDataReader reader)
        {
            // Builds one FileXBib from the reader's current row; the caller must have called Read
            // first and still owns the reader.
            FileXBib FileXBib = new FileXBib();
            // Guid columns are read through their text, so each must hold a string the Guid
            // constructor accepts; a DBNull value does not parse and throws.
            FileXBib.Id = new Guid(reader["Id"].ToString());
            FileXBib.BibliographyId = new Guid(reader["BibliographyId"].ToString());
            FileXBib.FileId = new Guid(reader["FileId"].ToString());
            // A direct cast: the provider must return a DateTime here, so a NULL DateCreated
            // throws InvalidCastException.
            FileXBib.DateCreated = (DateTime)reader["DateCreated"];
            FileXBib.ExtString = reader["ExtString"].ToString();
            // ExtInt goes through text and Convert.ToInt32, so a stored 5 becomes "5" and then 5
            // again, while a NULL value fails to convert.
            FileXBib.ExtInt = Convert.ToInt32(reader["ExtInt"].ToString());
            // ExtString and LocalPath come back as an empty string when the column is NULL, so
            // null is not preserved across a round trip.
            FileXBib.LocalPath = reader["LocalPath"].ToString();
            return FileXBib;
        }

        /// <summary>
        /// Creates the bibliography_file by data row.
        /// </summary>
        /// <param name="reader">The reader.</param>
        /// <returns></returns>
        private FileXBib CreateFileXBibByIDataReader(DataRow reader)
        {
            // Same mapping as the IDataReader overload, applied to rows from
            // SelectItemSetByQueryTerms; the two must be changed together when a column is added
            // or its type changes.
            FileXBib FileXBib = new FileXBib();
            FileXBib.Id = new Guid(reader["Id"].ToString());
            FileXBib.BibliographyId = new Guid(reader["BibliographyId"].ToString());
            FileXBib.FileId = new Guid(reader["FileId"].ToString());
            FileXBib.DateCreated = (DateTime)reader["DateCreated"];
            FileXBib.ExtString = reader["ExtString"].ToString();
            FileXBib.ExtInt = Convert.ToInt32(reader["ExtInt"].ToString());
            FileXBib.LocalPath = reader["LocalPath"].ToString();
            return FileXBib;
        }
    }
}
