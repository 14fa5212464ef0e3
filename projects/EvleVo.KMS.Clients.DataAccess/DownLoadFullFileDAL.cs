/*
 * Reads and writes rows of the DownLoadFullFile table, one row per full-text download item,
 * through a database obtained on each call from DatabaseFactory for the inherited UserId.
 * Single-item reads look up the Guid key and map the first row with the IDataReader overload. Set
 * reads fill a DataTable from a formatted SELECT and map each DataRow with the parallel overload.
 * Update and Delete first load the stored row through SelectItemByItemId so that the
 * DataChangeEvent notification can carry the prior state. Insert, Update and Delete raise their
 * notification only after ExecuteNonQuery returns. Each call builds and disposes its own command;
 * apart from UserId, calls share no state.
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
    /// 文献全文下载
    /// </summary>
    public class DownLoadFullFileDAL : PhysicalData<DownLoadFullFile>
    {
        //文献全文下载项的SQL
        #region SQL
        private const string SQL_SELECT_Renewal_ITEM_BYATTACHMENTID = "SELECT [DownLoadFullFileID], [BibliographyID], [OfficialBibliographyId], [OfficialFullFile], [ReferDate], [StartDate], [CompleteDate], [UserDate], [State], [JobNumber], [Souce], [LocalFullFile], [AccessDatabase] FROM [DownLoadFullFile] WHERE [DownLoadFullFileID] = @DownLoadFullFileID";

        /// <summary>
        /// Thirteen columns and thirteen parameters in matching order. Adding a column means
        /// changing this statement, the UPDATE, both SELECTs, both mapping overloads and the
        /// parameter blocks in Insert and Update.
        /// </summary>
        private const string SQL_INSERT_Renewal_ITEM = "INSERT INTO [DownLoadFullFile] ([DownLoadFullFileID], [BibliographyID], [OfficialBibliographyId], [OfficialFullFile], [ReferDate], [StartDate], [CompleteDate], [UserDate], [State], [JobNumber], [Souce], [LocalFullFile], [AccessDatabase]) VALUES (@DownLoadFullFileID, @BibliographyID, @OfficialBibliographyId, @OfficialFullFile, @ReferDate, @StartDate, @CompleteDate, @UserDate, @State, @JobNumber, @Souce, @LocalFullFile, @AccessDatabase)";

        /// <summary>
        /// Sets every column except the key, so an update writes the whole item: any property left
        /// at its default on the passed item overwrites the stored value.
        /// </summary>
        private const string SQL_UPDATE_Renewal_ITEM_BYATTACHMENTID = "UPDATE [DownLoadFullFile] SET [BibliographyID]=@BibliographyID, [OfficialBibliographyId]=@OfficialBibliographyId, [OfficialFullFile]=@OfficialFullFile, [ReferDate]=@ReferDate, [StartDate]=@StartDate, [CompleteDate]=@CompleteDate, [UserDate]=@UserDate, [State]=@State, [JobNumber]=@JobNumber, [Souce]=@Souce, [LocalFullFile]=@LocalFullFile, [AccessDatabase]=@AccessDatabase where [DownLoadFullFileID]=@DownLoadFullFileID";

        private const string SQL_DELETE_Renewal_ITEM_BYATTACHMENTID = "DELETE FROM [DownLoadFullFile] WHERE [DownLoadFullFileID] = @DownLoadFullFileID";

        /// <summary>
        /// SelectItemSetByQueryTerms fills {0} with the formatted query terms and {1} with the sort
        /// order. When both format to empty text, the statement returns the whole table.
        /// </summary>
        private const string SQL_SELECT_Renewal_ITEMS = "SELECT [DownLoadFullFileID], [BibliographyID], [OfficialBibliographyId], [OfficialFullFile], [ReferDate], [StartDate], [CompleteDate], [UserDate], [State], [JobNumber], [Souce], [LocalFullFile], [AccessDatabase] FROM [DownLoadFullFile] {0} {1}";

        #endregion

        /// <summary>
        /// 获取文献全文下载项
        /// </summary>
        /// <param name="itemId">文献全文下载ID</param>
        /// <returns>文献全文下载项</returns>        
        public override DownLoadFullFile SelectItemByItemId(Guid itemId)
        {
            Database db = DatabaseFactory.CreateDatabase(UserId);
            using (DbCommand dbCommand = db.GetSqlStringCommand(SQL_SELECT_Renewal_ITEM_BYATTACHMENTID))
            {
                // The Guid key is bound as a string parameter, the same way Delete binds it.
                db.AddInParameter(dbCommand, "DownLoadFullFileID", DbType.String, itemId);
                using (IDataReader dataReader = db.ExecuteReader(dbCommand))
                {
                    // Only the first row is mapped, even if more match. Returning from inside the
                    // using blocks still disposes the reader and the command.
                    if (dataReader.Read())
                    {
                        return CreateRenewalByIDataReader(dataReader);
                    }
                }
            }
            // Reached when no row has this id. Update and Delete pass this null on to their change
            // notifications.
            return null;
        }

        /// <summary>
        /// 写入文献全文下载项
        /// </summary>
        /// <param name="item">文献全文下载项</param>
        public override void Insert(DownLoadFullFile item)
        {
            // Every column is supplied from the item, including the key, so the caller must set
            // DownLoadFullFileID before calling because nothing here generates it.
            Database db = DatabaseFactory.CreateDatabase(UserId);
            using (DbCommand dbCommand = db.GetSqlStringCommand(SQL_INSERT_Renewal_ITEM))
            {
                db.AddInParameter(dbCommand, "BibliographyID", DbType.String, item.BibliographyID);
                db.AddInParameter(dbCommand, "CompleteDate", DbType.DateTime, item.CompleteDate);
                db.AddInParameter(dbCommand, "DownLoadFullFileID", DbType.String, item.DownLoadFullFileID);
                db.AddInParameter(dbCommand, "JobNumber", DbType.Int32, item.JobNumber);
                db.AddInParameter(dbCommand, "LocalFullFile", DbType.String, item.LocalFullFile);
                db.AddInParameter(dbCommand, "OfficialBibliographyId", DbType.String, item.OfficialBibliographyId);
                db.AddInParameter(dbCommand, "OfficialFullFile", DbType.String, item.OfficialFullFile);
                db.AddInParameter(dbCommand, "ReferDate", DbType.DateTime, item.ReferDate);
                db.AddInParameter(dbCommand, "Souce", DbType.String, item.Souce);
                db.AddInParameter(dbCommand, "StartDate", DbType.DateTime, item.StartDate);
                db.AddInParameter(dbCommand, "State", DbType.Int32, item.State);
                // UserDate is bound as a string rather than a DateTime, matching the mappers,
                // which read it back with ToString.
                db.AddInParameter(dbCommand, "UserDate", DbType.String, item.UserDate);
                db.AddInParameter(dbCommand, "AccessDatabase", DbType.String, item.AccessDatabase);
                db.ExecuteNonQuery(dbCommand);
                // Reached only if ExecuteNonQuery did not throw, so listeners are told only about
                // inserts that ran.
                DataChangeEvent<DownLoadFullFile>.OnAdd(item);
            }

        }

        /// <summary>
        /// 更新文献全文下载项   
        /// </summary>
        /// <param name="item">文献全文下载项</param>    
        public override void Update(DownLoadFullFile item)
        {
            Database db = DatabaseFactory.CreateDatabase(UserId);
            // Loaded before the UPDATE runs so that OnUpdate receives the stored state. If no row
            // has this id, oldItem is null, the UPDATE matches nothing, and OnUpdate is still
            // called with a null old item.
            DownLoadFullFile oldItem = SelectItemByItemId(item.DownLoadFullFileID);
            using (DbCommand dbCommand = db.GetSqlStringCommand(SQL_UPDATE_Renewal_ITEM_BYATTACHMENTID))
            {               
                db.AddInParameter(dbCommand, "BibliographyID", DbType.String, item.BibliographyID);
                db.AddInParameter(dbCommand, "CompleteDate", DbType.DateTime, item.CompleteDate);
                db.AddInParameter(dbCommand, "DownLoadFullFileID", DbType.String, item.DownLoadFullFileID);
                db.AddInParameter(dbCommand, "JobNumber", DbType.Int32, item.JobNumber);
                db.AddInParameter(dbCommand, "LocalFullFile", DbType.String, item.LocalFullFile);
                db.AddInParameter(dbCommand, "OfficialBibliographyId", DbType.String, item.OfficialBibliographyId);
                db.AddInParameter(dbCommand, "OfficialFullFile", DbType.String, item.OfficialFullFile);
                db.AddInParameter(dbCommand, "ReferDate", DbType.DateTime, item.ReferDate);
                db.AddInParameter(dbCommand, "Souce", DbType.String, item.Souce);
                db.AddInParameter(dbCommand, "StartDate", DbType.DateTime, item.StartDate);
                db.AddInParameter(dbCommand, "State", DbType.Int32, item.State);
                db.AddInParameter(dbCommand, "UserDate", DbType.String, item.UserDate);
                db.AddInParameter(dbCommand, "AccessDatabase", DbType.String, item.AccessDatabase);
                db.ExecuteNonQuery(dbCommand);
                // Called after the write, with the pre-update snapshot first and the new item
                // second.
                DataChangeEvent<DownLoadFullFile>.OnUpdate(oldItem, item);
            }
        }

        /// <summary>
        /// 删除文献全文下载项   
        /// </summary>
        /// <param name="itemId">文献全文下载ID</param>   
        public override void Delete(Guid itemId)
        {
            Database db = DatabaseFactory.CreateDatabase(UserId);
            // Captured before the DELETE because afterwards the select would find nothing. For an
            // unknown id this is null, the DELETE affects no rows, and OnDelete still runs with
            // null.
            DownLoadFullFile deletedItem = SelectItemByItemId(itemId);
            using (System.Data.Common.DbCommand dbCommand = db.GetSqlStringCommand(SQL_DELETE_Renewal_ITEM_BYATTACHMENTID))
            {
                db.AddInParameter(dbCommand, "DownLoadFullFileID", System.Data.DbType.String, itemId);
                db.ExecuteNonQuery(dbCommand);
                DataChangeEvent<DownLoadFullFile>.OnDelete(deletedItem);
            }
        }

        /// <summary>
        /// 获取文献全文下载项
        /// </summary>
        /// <param name="queryTerms">查询条件</param>
        /// <param name="sortOrder">排序条件</param>
        /// <returns>文献全文下载项</returns>        
        public override List<DownLoadFullFile> SelectItemSetByQueryTerms(QueryTerms queryTerms, SortOrder sortOrder)
        {
            List<DownLoadFullFile> items = new List<DownLoadFullFile>();
            Database db = DatabaseFactory.CreateDatabase(UserId);
            // string.Format calls ToString on queryTerms and sortOrder and splices the results
            // into the text. This statement therefore runs as plain SQL, not as a parameterized
            // command.
            string sql = string.Format(SQL_SELECT_Renewal_ITEMS, queryTerms, sortOrder);
            // Only the first table of the returned DataSet is read. No rows gives an empty list,
            // never null.
            DataTable dtOuter = db.ExecuteDataSet(CommandType.Text, sql).Tables[0];
            foreach (DataRow dr in dtOuter.Rows)
            {
                // Uses the DataRow overload, because rows come from a DataTable rather than from a
                // live reader.
                items.Add(CreateRenewalByIDataReader(dr));
            }

            return items;
        }

        /// <summary>
        /// Create a item of download file data from a IDataReader.
        /// </summary>
        /// <param name="reader"></param>
        /// <returns></returns>
        private static DownLoadFullFile CreateRenewalByIDataReader(IDataReader reader)
        {
            // Each column is skipped when it holds DBNull, which leaves the property at whatever a
            // freshly constructed DownLoadFullFile holds. A row with only its key set maps to an
            // item with default values everywhere else.
            DownLoadFullFile item = new DownLoadFullFile();
            if (reader["DownLoadFullFileID"] != DBNull.Value)
            {
                // Guid columns are parsed from ToString, so this works whether the provider
                // returns a Guid or its string form. Text that is not a valid Guid makes new Guid
                // throw FormatException.
                item.DownLoadFullFileID = new Guid(reader["DownLoadFullFileID"].ToString());
            }
            if (reader["BibliographyID"] != DBNull.Value)
            {
                item.BibliographyID = new Guid(reader["BibliographyID"].ToString());
            }
            if (reader["ReferDate"] != DBNull.Value)
            {
                // These direct casts unbox. ReferDate, CompleteDate and StartDate must come back
                // as DateTime, JobNumber as int, and State as the enum or its underlying type. Any
                // other boxed type throws InvalidCastException.
                item.ReferDate = (DateTime)reader["ReferDate"];
            }
            if (reader["CompleteDate"] != DBNull.Value)
            {
                item.CompleteDate = (DateTime)reader["CompleteDate"];
            }
            if (reader["UserDate"] != DBNull.Value)
            {
                item.UserDate = reader["UserDate"].ToString();
            }
            if (reader["Souce"] != DBNull.Value)
            {
                item.Souce = reader["Souce"].ToString();
            }
            if (reader["State"] != DBNull.Value)
            {
                // The stored integer is cast straight to DownLoadFullFileState without a range
                // check, so a value the enum does not name still maps.
                item.State = (DownLoadFullFileState)reader["State"];
            }
            if (reader["OfficialFullFile"] != DBNull.Value)
            {
                item.OfficialFullFile = reader["OfficialFullFile"].ToString();
            }
            if (reader["OfficialBibliographyId"] != DBNull.Value)
            {
                item.OfficialBibliographyId = new Guid(reader["OfficialBibliographyId"].ToString());
            }
            if (reader["LocalFullFile"] != DBNull.Value)
            {
                item.LocalFullFile = reader["LocalFullFile"].ToString();
            }
            if (reader["JobNumber"] != DBNull.Value)
            {
                item.JobNumber = (int)reader["JobNumber"];
            }
            if (reader["StartDate"] != DBNull.Value)
            {
                item.StartDate = (DateTime)reader["StartDate"];
            }
            if (reader["AccessDatabase"] != DBNull.Value)
            {
                item.AccessDatabase = reader["AccessDatabase"].ToString();
            }
            // Returned even when every column was DBNull; the caller cannot tell a sparse row from
            // a full one.
            return item;
        }

        /// <summary>
        /// Mirrors the IDataReader overload column for column, for rows from
        /// SelectItemSetByQueryTerms. DataRow's indexer also yields DBNull.Value for SQL NULL, so
        /// the same checks and casts apply. Any mapping change has to be made in both overloads.
        /// </summary>
        private static DownLoadFullFile CreateRenewalByIDataReader(DataRow reader)
        {
            DownLoadFullFile item = new DownLoadFullFile();
            if (reader["DownLoadFullFileID"] != DBNull.Value)
            {
                item.DownLoadFullFileID = new Guid(reader["DownLoadFullFileID"].ToString());
            }
            if (reader["BibliographyID"] != DBNull.Value)
            {
                item.BibliographyID = new Guid(reader["BibliographyID"].ToString());
            }
            if (reader["ReferDate"] != DBNull.Value)
            {
                item.ReferDate = (DateTime)reader["ReferDate"];
            }
            if (reader["CompleteDate"] != DBNull.Value)
            {
                item.CompleteDate = (DateTime)reader["CompleteDate"];
            }
            if (reader["UserDate"] != DBNull.Value)
            {
                item.UserDate = reader["UserDate"].ToString();
            }
            if (reader["Souce"] != DBNull.Value)
            {
                item.Souce = reader["Souce"].ToString();
            }
            if (reader["State"] != DBNull.Value)
            {
                item.State = (DownLoadFullFileState)reader["State"];
            }
            if (reader["OfficialFullFile"] != DBNull.Value)
            {
                item.OfficialFullFile = reader["OfficialFullFile"].ToString();
            }
            if (reader["OfficialBibliographyId"] != DBNull.Value)
            {
                item.OfficialBibliographyId = new Guid(reader["OfficialBibliographyId"].ToString());
            }
            if (reader["LocalFullFile"] != DBNull.Value)
            {
                item.LocalFullFile = reader["LocalFullFile"].ToString();
            }
            if (reader["JobNumber"] != DBNull.Value)
            {
                item.JobNumber = (int)reader["JobNumber"];
            }
            if (reader["StartDate"] != DBNull.Value)
            {
                item.StartDate = (DateTime)reader["StartDate"];
            }
            if (reader["AccessDatabase"] != DBNull.Value)
            {
                item.AccessDatabase = reader["AccessDatabase"].ToString();
            }
            return item;
        }
    }
}
