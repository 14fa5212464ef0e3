/*
 * Stores and reads index rows that link a bibliography Guid to its title, an integer title hash
 * code and a status. Every method asks DatabaseFactory for a database chosen by the inherited
 * UserId. It then builds a parameterised text command from one of the SQL string fields at the
 * bottom of the class and runs it. Rows can be found by integer IndexId or by BibliographyId.
 * Reads turn a row into a model through one of two mapping methods, one for IDataReader and one
 * for DataRow. Insert, Update and Delete(Guid) raise DataChangeEvent notifications only after
 * their command has run.
 */
using System;
using System.Collections.Generic;
using EvleVo.KMS.Clients.Model;
using EvleVo.KMS.Clients.Configuration;
using System.Data;
using EvleVo.KMS.Clients.DataAccess.Databases;
using System.Data.Common;
using EvleVo.KMS.Clients.Business;
using EvleVo.KMS.Clients.Resources;

namespace EvleVo.KMS.Clients.DataAccess
{
    public class BibliographyXHashCodeIndexDAL
        : PhysicalData<BibliographyXHashCodeIndex>
    {
        /// <summary>
        /// Looks a row up by BibliographyId with the _ITEM1 query and passes the Guid as a string
        /// parameter. It returns null when no row matches.
        /// </summary>
        public override BibliographyXHashCodeIndex SelectItemByItemId(Guid itemId)
        {
            Database database = DatabaseFactory.CreateDatabase(UserId);
            using (DbCommand dbCommand = database.GetSqlStringCommand(SQL_SELECT_BIBLIOGRAPHYXHASHCODEINDEXBYID_ITEM1))
            {
                database.AddInParameter(dbCommand, "BibliographyId", DbType.String, itemId);
                using (IDataReader reader = database.ExecuteReader(dbCommand))
                {
                    // Only the first row is read, so if several rows share the same BibliographyId
                    // the others are ignored.
                    if (reader.Read())
                    {
                        return CreateBibliographyXHashCodeIndexDataReader(reader);
                    }
                    return null;
                }
            }
        }
        /// <summary>
        /// Same lookup as the Guid overload, but keyed on the integer IndexId with the plain BYID
        /// query.
        /// </summary>
        public override BibliographyXHashCodeIndex SelectItemByItemId(int itemId)
        {
            Database database = DatabaseFactory.CreateDatabase(UserId);
            using (DbCommand dbCommand = database.GetSqlStringCommand(SQL_SELECT_BIBLIOGRAPHYXHASHCODEINDEXBYID_ITEM))
            {
                database.AddInParameter(dbCommand, "IndexId", DbType.Int32, itemId);
                using (IDataReader reader = database.ExecuteReader(dbCommand))
                {
                    if (reader.Read())
                    {
                        return CreateBibliographyXHashCodeIndexDataReader(reader);
                    }
                    return null;
                }
            }
        }       
       
        /// <summary>
        /// Maps the reader's current row, so it must be called after a successful Read. Every
        /// column must be present and non-null. DBNull.ToString() yields an empty string, which
        /// makes Convert.ToInt32 and new Guid throw FormatException.
        /// </summary>
        public BibliographyXHashCodeIndex CreateBibliographyXHashCodeIndexDataReader(IDataReader reader)
        {
            BibliographyXHashCodeIndex bibliographyXHashCodeIndex = new BibliographyXHashCodeIndex();
            bibliographyXHashCodeIndex.IndexId = Convert.ToInt32(reader["IndexId"].ToString());
            bibliographyXHashCodeIndex.TitleHashCode = Convert.ToInt32(reader["TitleHashCode"].ToString());
            bibliographyXHashCodeIndex.BibliographyId = new Guid(reader["BibliographyId"].ToString());
            bibliographyXHashCodeIndex.BibliographyTitle = reader["BibliographyTitle"].ToString();
            // Status is stored as its integer value, so the column text is a number such as "2",
            // and Enum.Parse maps it to the member whose value is 2.
            bibliographyXHashCodeIndex.Status = (EnumBibligraphyStatus)Enum.Parse(typeof(EnumBibligraphyStatus), reader["Status"].ToString());
            return bibliographyXHashCodeIndex;
        }
        public override void Insert(BibliographyXHashCodeIndex item)
        {
            Database database = DatabaseFactory.CreateDatabase(UserId);
            // The insert statement has no column list, so values bind by position, and the five
            // placeholders in that SQL must stay in the table's column order.
            using (DbCommand dbCommand = database.GetSqlStringCommand(SQL_INSERT_BIBLIOGRAPHYXHASHCODEINDEX_ITEM))
            {
                database.AddInParameter(dbCommand, "IndexId", DbType.Int32, item.IndexId);
                database.AddInParameter(dbCommand, "TitleHashCode", DbType.Int32, item.TitleHashCode);
                database.AddInParameter(dbCommand, "BibliographyId", DbType.String, item.BibliographyId);
                database.AddInParameter(dbCommand, "BibliographyTitle", DbType.String, item.BibliographyTitle);
                // Status is written as its underlying integer, which is the form that the mapping
                // methods parse back with Enum.Parse.
                database.AddInParameter(dbCommand, "Status", DbType.Int32, Convert.ToInt32(item.Status));
                               

                database.ExecuteNonQuery(dbCommand);
            }
            // This runs only if ExecuteNonQuery returned; if the command throws, listeners are not
            // told about the add.
            DataChangeEvent<BibliographyXHashCodeIndex>.OnAdd(item);  
        }
        /// <summary>
        /// The update statement matches rows on BibliographyId and also sets IndexId. So this call
        /// can change a row's IndexId, and it overwrites every row that shares the Guid.
        /// </summary>
        public override void Update(BibliographyXHashCodeIndex item)
        {
            Database database = DatabaseFactory.CreateDatabase(UserId);
            using (DbCommand dbCommand = database.GetSqlStringCommand(SQL_UPDATE_BIBLIOGRAPHYXHASHCODEINDEX_ITEM))
            {
                database.AddInParameter(dbCommand, "IndexId", DbType.Int32, item.IndexId);
                database.AddInParameter(dbCommand, "TitleHashCode", DbType.Int32, item.TitleHashCode);
                database.AddInParameter(dbCommand, "BibliographyId", DbType.String, item.BibliographyId);
                database.AddInParameter(dbCommand, "BibliographyTitle", DbType.String, item.BibliographyTitle);
                database.AddInParameter(dbCommand, "Status", DbType.Int32, Convert.ToInt32(item.Status));

                database.AddInParameter(dbCommand, "BibliographyId", DbType.String, item.BibliographyId);

                database.ExecuteNonQuery(dbCommand);
            }
            // The old value is passed as null, so OnUpdate listeners receive only the new item.
            DataChangeEvent<BibliographyXHashCodeIndex>.OnUpdate(null, item);
        }

        public override void UpdateId(object item, object oldItem)
        {
            throw new NotImplementedException();
        }

        public override void UpdateByOldId(BibliographyXHashCodeIndex item)
        {
            throw new NotImplementedException();
        }
  
        /// <summary>
        /// Deletes every row with this BibliographyId and reports the removed row to listeners.
        /// </summary>
        public override void Delete(Guid itemId)
        {
            // The row is read before the delete so that OnDelete can carry its data. If nothing
            // matches, oldItem is null and OnDelete receives null.
            BibliographyXHashCodeIndex oldItem = SelectItemByItemId(itemId);      
            Database database = DatabaseFactory.CreateDatabase(UserId);

            using (DbCommand dbCommand = database.GetSqlStringCommand(SQL_DELETE_BIBLIOGRAPHYXHASHCODEINDEX_ITEM))
            {
                database.AddInParameter(dbCommand, "BibliographyId", DbType.String, itemId);
                database.ExecuteNonQuery(dbCommand);
            }
            DataChangeEvent<BibliographyXHashCodeIndex>.OnDelete(oldItem);
        }

        /// <summary>
        /// Deletes by IndexId without reading the row first, and raises no DataChangeEvent, unlike
        /// the Guid overload.
        /// </summary>
        public override void Delete(int itemId)
        {
            Database database = DatabaseFactory.CreateDatabase(UserId);

            using (DbCommand dbCommand = database.GetSqlStringCommand(SQL_DELETE_BIBLIOGRAPHYXHASHCODEINDEXBYID_ITEM))
            {
                database.AddInParameter(dbCommand, "IndexId", DbType.Int32, itemId);
                database.ExecuteNonQuery(dbCommand);
            }
        }

        public override void Delete(int itemId, int groupId)
        {
            throw new NotImplementedException();
        }
        /// <summary>
        /// Returns every row that matches the given terms and order, in the order the query returns
        /// them. If nothing matches, the list is empty.
        /// </summary>
        public override List<BibliographyXHashCodeIndex> SelectItemSetByQueryTerms(QueryTerms queryTerms, SortOrder sortOrder)
        {
            Database database = DatabaseFactory.CreateDatabase(UserId);
            List<BibliographyXHashCodeIndex> list = new List<BibliographyXHashCodeIndex>();
            // string.Format puts the string forms of queryTerms and sortOrder into the {0} and {1}
            // slots of the select template. Only the first table of the DataSet is read.
            foreach (DataRow reader in database.ExecuteDataSet(CommandType.Text, string.Format(SQL_SELECT_BIBLIOGRAPHYXHASHCODEINDEX_ITEM, queryTerms, sortOrder)).Tables[0].Rows)
            {
                list.Add(CreateIndexByIDataReader(reader));
            }
            return list;
        }
        /// <summary>
        /// The DataRow form of CreateBibliographyXHashCodeIndexDataReader, with the same column
        /// mapping and the same FormatException on empty or null columns. The two methods must be
        /// kept in step.
        /// </summary>
        public BibliographyXHashCodeIndex CreateIndexByIDataReader(DataRow reader)
        {
            BibliographyXHashCodeIndex bibliographyXHashCodeIndex = new BibliographyXHashCodeIndex();

            bibliographyXHashCodeIndex.IndexId = Convert.ToInt32(reader["IndexId"].ToString());
            bibliographyXHashCodeIndex.TitleHashCode = Convert.ToInt32(reader["TitleHashCode"].ToString());
            bibliographyXHashCodeIndex.BibliographyId = new Guid(reader["BibliographyId"].ToString());
            bibliographyXHashCodeIndex.BibliographyTitle = reader["BibliographyTitle"].ToString();
            bibliographyXHashCodeIndex.Status = (EnumBibligraphyStatus)Enum.Parse(typeof(EnumBibligraphyStatus), reader["Status"].ToString());
            return bibliographyXHashCodeIndex;
        }
       
        public override List<BibliographyXHashCodeIndex> SelectItemSetByQueryTerms(QueryTerms queryTerms, SortOrder sortOrder, SearchedItemHandler OnSearchedItem)
        {
            throw new NotImplementedException();
        }
    
        #region Sql String Constant


        // SQL string to insert a BibliographyXHashCodeIndex item
        string SQL_INSERT_BIBLIOGRAPHYXHASHCODEINDEX_ITEM =

                                    @"insert into BibliographyXHashCodeIndex 
                                                                            values(@IndexId,
                                                                                    @TitleHashCode,
                                                                                    @BibliographyId,
                                                                                    @BibliographyTitle,
                                                                                    @Status  )";
        // SQL string to select a BibliographyXHashCodeIndex item by IndexId
        string SQL_SELECT_BIBLIOGRAPHYXHASHCODEINDEXBYID_ITEM =
            "select IndexId," +
            "TitleHashCode,BibliographyId,BibliographyTitle,Status from BibliographyXHashCodeIndex WHERE IndexId=@IndexId";
        /// <summary>
        /// Select by BibliographyId, used by SelectItemByItemId(Guid) and Delete(Guid).
        /// </summary>
        string SQL_SELECT_BIBLIOGRAPHYXHASHCODEINDEXBYID_ITEM1 =
            "select IndexId,TitleHashCode,BibliographyId,BibliographyTitle,Status from BibliographyXHashCodeIndex WHERE BibliographyId=@BibliographyId";

        // SQL string to update a BibliographyXHashCodeIndex item
        string SQL_UPDATE_BIBLIOGRAPHYXHASHCODEINDEX_ITEM =
            @"update BibliographyXHashCodeIndex set 
                                                                IndexId=@IndexId,
                                                                TitleHashCode=@TitleHashCode,
                                                                BibliographyId=@BibliographyId,
                                                                BibliographyTitle=@BibliographyTitle ,
                                                                Status=@Status
                                                                where BibliographyId=@BibliographyId";
        /// <summary>
        /// Removes all rows for one bibliography Guid.
        /// </summary>
        string SQL_DELETE_BIBLIOGRAPHYXHASHCODEINDEX_ITEM = "delete from BibliographyXHashCodeIndex where BibliographyId=@BibliographyId";
        /// <summary>
        /// Removes the single row addressed by IndexId.
        /// </summary>
        string SQL_DELETE_BIBLIOGRAPHYXHASHCODEINDEXBYID_ITEM = "delete from BibliographyXHashCodeIndex where IndexId=@IndexId";

        /// <summary>
        /// Template whose {0} and {1} are filled with the query terms and sort order in
        /// SelectItemSetByQueryTerms.
        /// </summary>
        string SQL_SELECT_BIBLIOGRAPHYXHASHCODEINDEX_ITEM = "select IndexId,"+
            "TitleHashCode,BibliographyId,BibliographyTitle,Status from BibliographyXHashCodeIndex {0} {1}";
        #endregion
 
    }
}
