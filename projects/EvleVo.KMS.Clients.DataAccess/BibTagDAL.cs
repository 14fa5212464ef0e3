/*
 * Reads and writes BibTag rows in the database that DatabaseFactory returns for UserId, mapping
 * the columns TagId, Name, UserId and Frequency to BibTag objects. Single-row lookups read through
 * an IDataReader, while list queries fill a DataSet and map each DataRow, so the two mapping
 * overloads must stay in step with the SELECT column lists. Insert, Update and Delete each run one
 * parameterised write and then report the change to DataChangeEvent<BibTag>. Update and Delete
 * first call SelectItemByItemId, so their event receives the row as it was before the write.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using Ixririo.EvleVo.Model;

using EvleVo.KMS.Clients.Business;
using EvleVo.KMS.Clients.Configuration;
using EvleVo.KMS.Clients.DataAccess.Databases;

namespace EvleVo.KMS.Clients.DataAccess
{
    public class BibTagDAL : PhysicalData<BibTag>
    {
        #region SQL Templates
        /// <summary>
        /// Each @ name in these statements must match the name passed to AddInParameter below, or
        /// the command fails for lack of a value.
        /// </summary>
        private const string SQL_SELECT_BIBTAG_ITEM_BYBIBTAGID = "SELECT TagId, Name, UserId, Frequency FROM BibTag WHERE TagId = @TagId";
        private const string SQL_INSERT_BIBTAG_ITEM = "INSERT INTO BibTag (TagId, Name, UserId,Frequency) VALUES (@TagId, @Name, @UserId,@Frequency)";
        /// <summary>
        /// Only Name and Frequency are rewritten, so the UserId stored at insert stays and the
        /// item's UserId is ignored here.
        /// </summary>
        private const string SQL_UPDATE_BIBTAG_ITEM_BYBIBTAGID = "UPDATE BibTag SET Name = @Name,Frequency=@Frequency WHERE TagId = @TagId";
        private const string SQL_DELETE_BIBTAG_ITEM_BYBIBTAGID = "DELETE FROM BibTag WHERE TagId = @TagId";
        /// <summary>
        /// string.Format puts the query terms into {0} and the sort order into {1} as text, so each
        /// must render as a clause that is valid after FROM BibTag.
        /// </summary>
        private const string SQL_SELECT_BIBTAG_ITEMS = "SELECT TagId, Name, UserId,Frequency FROM BibTag {0} {1}";
        #endregion SQL Templates 

        #region CommonData implementation
        /// <summary>
        /// 读取一条记录
        /// </summary>
        /// <param name="itemId"></param>
        /// <returns></returns>
        public override BibTag SelectItemByItemId(Guid itemId)
        {
            // Every data method in this class asks the factory for the database tied to UserId, so
            // lookups, writes and list queries all hit the same store.
            Database database = DatabaseFactory.CreateDatabase(UserId);

            using (DbCommand dbCommand = database.GetSqlStringCommand(SQL_SELECT_BIBTAG_ITEM_BYBIBTAGID))
            {
                // The Guid goes to a parameter declared as DbType.String; every id parameter in
                // this class uses the same pairing.
                database.AddInParameter(dbCommand, "TagId", DbType.String, itemId);

                using (IDataReader reader = database.ExecuteReader(dbCommand))
                {
                    // Only the first row read is mapped. With no row the method returns null, and
                    // in both cases the using blocks dispose the reader and command first.
                    if (reader.Read())
                    {
                        return CreateTagByIDataReader(reader);
                    }
                    return null;
                }
            }
        }

        /// <summary>
        /// 插入一条记录
        /// </summary>
        /// <param name="item"></param>
        public override void Insert(BibTag item)
        {
            Database database = DatabaseFactory.CreateDatabase(UserId);
            using (DbCommand dbCommand = database.GetSqlStringCommand(SQL_INSERT_BIBTAG_ITEM))
            {
                // TagId comes from the caller; nothing here generates it or checks for an existing
                // row first.
                database.AddInParameter(dbCommand, "TagId", DbType.String, item.TagId);
                database.AddInParameter(dbCommand, "UserId", DbType.String, item.UserId);
                database.AddInParameter(dbCommand, "Name", DbType.String, item.Name);
                database.AddInParameter(dbCommand, "Frequency", DbType.Int32, item.Frequency);

                database.ExecuteNonQuery(dbCommand);

                // OnAdd runs only after ExecuteNonQuery returns, so an insert that throws raises
                // no notification.
                DataChangeEvent<BibTag>.OnAdd(item);
            }
        }

        /// <summary>
        /// 根据主键更新一条记录
        /// </summary>
        /// <param name="item"></param>
        public override void Update(BibTag item)
        {
            // Read before the UPDATE so OnUpdate gets the stored state; moving this after the
            // write would hand the event the new values as both old and new. If no row has this
            // TagId, itemOld is null and the UPDATE changes nothing.
            BibTag itemOld = SelectItemByItemId(item.TagId);

            Database database = DatabaseFactory.CreateDatabase(UserId);
            
            using (DbCommand dbCommand = database.GetSqlStringCommand(SQL_UPDATE_BIBTAG_ITEM_BYBIBTAGID))
            {
                database.AddInParameter(dbCommand, "TagId", DbType.String, item.TagId);
                database.AddInParameter(dbCommand, "Name", DbType.String, item.Name);
                database.AddInParameter(dbCommand, "Frequency", DbType.Int32, item.Frequency);
                database.ExecuteNonQuery(dbCommand);
            }

            DataChangeEvent<BibTag>.OnUpdate(itemOld, item);
        }

        /// <summary>
        /// 根据主键删除一条记录
        /// </summary>
        /// <param name="itemId"></param>
        public override void Delete(Guid itemId)
        {
            Database database = DatabaseFactory.CreateDatabase(UserId);
            // Fetched before the DELETE because the row is gone afterwards; OnDelete receives null
            // when no row had this id.
            BibTag item = SelectItemByItemId(itemId);

            using (DbCommand dbCommand = database.GetSqlStringCommand(SQL_DELETE_BIBTAG_ITEM_BYBIBTAGID))
            {
                database.AddInParameter(dbCommand, "TagId", DbType.String, itemId);

                database.ExecuteNonQuery(dbCommand);
            }

            DataChangeEvent<BibTag>.OnDelete(item);
        }

        

        /// <summary>
        /// 根据条件查询符合条件的BibTag集合
        /// </summary>
        /// <param name="queryTerms">查询条件</param>
        /// <param name="sortOrder">排序</param>
        /// <returns></returns>
        public override List<BibTag> SelectItemSetByQueryTerms(QueryTerms queryTerms, SortOrder sortOrder)
        {
            List<BibTag> itemList = new List<BibTag>();

            Database database = DatabaseFactory.CreateDatabase(UserId);
            // string.Format calls ToString on queryTerms and sortOrder and inserts the results
            // verbatim into the SQL text.
            DataSet ds = database.ExecuteDataSet(CommandType.Text, string.Format(SQL_SELECT_BIBTAG_ITEMS, queryTerms, sortOrder));
            // Each row maps through the DataRow overload; a query that matches nothing returns an
            // empty list, not null.
            foreach(DataRow reader in ds.Tables[0].Rows)
            {
                itemList.Add(CreateTagByIDataReader(reader));
            }
            
            return itemList;
        }

        /// <summary>
        /// 创建BibTag对象并赋值
        /// </summary>
        /// <param name="reader"></param>
        /// <returns></returns>
        private static BibTag CreateTagByIDataReader(IDataReader reader)
        {
            // Maps the reader's current row, so the caller must have called Read and got true. A
            // NULL TagId or UserId does not parse, and new Guid throws FormatException; a NULL
            // Frequency makes int.Parse throw the same.
            BibTag item = new BibTag();
            
            item.TagId = new Guid(reader["TagId"].ToString());
            item.Name = reader["Name"].ToString();
            item.UserId = new Guid(reader["UserId"].ToString());
            item.Frequency = int.Parse(reader["Frequency"].ToString());
            return item;
        }

        private static BibTag CreateTagByIDataReader(DataRow reader)
        {
            // Same column mapping as the IDataReader overload but for DataSet rows; a column added
            // to the SELECT statements must be mapped in both.
            BibTag item = new BibTag();

            item.TagId = new Guid(reader["TagId"].ToString());
            item.Name = reader["Name"].ToString();
            item.UserId = new Guid(reader["UserId"].ToString());
            item.Frequency = int.Parse(reader["Frequency"].ToString());

            return item;
        }
        #endregion CommonData implementation


        public override void UpdateId(object item, object oldItem)
        {
        }

        public override void UpdateByOldId(BibTag item)
        {
        }

        public override List<BibTag> SelectItemSetByQueryTerms(QueryTerms queryTerms, SortOrder sortOrder, SearchedItemHandler OnSearchedItem)
        {
            throw new NotImplementedException();
        }

        public override void Delete(int itemId)
        {
            throw new NotImplementedException();
        }

        public override BibTag SelectItemByItemId(int itemId)
        {
            throw new NotImplementedException();
        }

        public override void Delete(int itemId, int groupId)
        {
            throw new NotImplementedException();
        }
    }
}
