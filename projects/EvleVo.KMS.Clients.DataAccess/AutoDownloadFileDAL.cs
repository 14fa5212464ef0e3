/*
 * Stores AutoDownloadFile records in the AutoDownloadFile table through parameterized SQL text
 * commands, each run on a Database that DatabaseFactory creates for UserId. Single-row reads
 * stream through an IDataReader. Set reads load a DataSet and walk its first table. Both routes
 * map columns to a model through two overloads that share the same mapping steps. Guid and enum
 * values are bound as strings and parsed back on read, so the stored text must stay parseable by
 * the Guid constructor and Enum.Parse.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Collections.Generic;

using EvleVo.KMS.Clients.Business;
using EvleVo.KMS.Clients.Model;
using EvleVo.KMS.Clients.DataAccess.Databases;


namespace EvleVo.KMS.Clients.DataAccess
{
    /// <summary>
    /// Implements PhysicalData's CRUD and query overrides for AutoDownloadFile. The class keeps no
    /// fields besides the SQL constants, and each method asks DatabaseFactory for its own Database
    /// by UserId.
    /// </summary>
    public class AutoDownloadFileDAL : PhysicalData<AutoDownloadFile>
    {
        /// <summary>
        /// Selects one row by its AutoDownLoadFileId key; the mappers read columns by name, so the
        /// order of this column list does not matter to them.
        /// </summary>
        private const string SQL_SELECT_AUTODOWNLOADFILE_ITEM_BYAUTHORID =
            "SELECT AutoDownLoadFileId, BibliographyId, FileId, OperationType, Priority, DateCreated "
            + "FROM AutoDownloadFile WHERE AutoDownLoadFileId = @AutoDownLoadFileId";

        /// <summary>
        /// The parameter names here must match the names passed to AddInParameter in Insert.
        /// </summary>
        private const string SQL_INSERT_AUTODOWNLOADFILE_ITEM =
            "INSERT INTO AutoDownloadFile(AutoDownLoadFileId, BibliographyId, FileId, OperationType, Priority, DateCreated) "
            + "VALUES (@AutoDownLoadFileId, @BibliographyId, @FileId, @OperationType, @Priority, @DateCreated)";

        /// <summary>
        /// Rewrites every non-key column of the row picked by the key.
        /// </summary>
        private const string SQL_UPDATE_AUTODOWNLOADFILE_ITEM_BYAUTHORID =
            "UPDATE AutoDownloadFile SET BibliographyId = @BibliographyId, FileId = @FileId, OperationType = @OperationType, "
            + "Priority = @Priority, DateCreated = @DateCreated WHERE AutoDownLoadFileId = @AutoDownLoadFileId";

        private const string SQL_DELETE_AUTODOWNLOADFILE_ITEM_BYAUTHORID =
            "DELETE FROM AutoDownloadFile WHERE AutoDownLoadFileId = @AutoDownLoadFileId";

        /// <summary>
        /// {0} and {1} receive the string forms of the QueryTerms and SortOrder arguments, placed
        /// right after the table name, for example a filter clause and an ordering clause; if both
        /// format to empty text, the result is a plain full-table select.
        /// </summary>
        private const string SQL_SELECT_AUTODOWNLOADFILE_ITEMS =
            "SELECT AutoDownLoadFileId, BibliographyId, FileId, OperationType, Priority, DateCreated "
            + "FROM AutoDownloadFile {0} {1}";

        public override AutoDownloadFile SelectItemByItemId(Guid itemId)
        {
            Database database = DatabaseFactory.CreateDatabase(UserId);
            using (DbCommand dbCommand = database.GetSqlStringCommand(SQL_SELECT_AUTODOWNLOADFILE_ITEM_BYAUTHORID))
            {
                // The Guid key is bound as DbType.String, the same way Insert writes it.
                database.AddInParameter(dbCommand, "AutoDownLoadFileId", DbType.String, itemId);
                using (IDataReader reader = database.ExecuteReader(dbCommand))
                {
                    // Only the first row is mapped; when nothing matches, the reader is disposed
                    // and null is returned.
                    if (reader.Read())
                    {
                        return CreateAutoDownloadFileByIDataReader(reader);
                    }
                }
                return null;
            }
        }

        public override void Insert(AutoDownloadFile item)
        {
            Database database = DatabaseFactory.CreateDatabase(UserId);
            using (DbCommand dbCommand = database.GetSqlStringCommand(SQL_INSERT_AUTODOWNLOADFILE_ITEM))
            {
                // Guid and enum values are bound with DbType.String, and the mappers parse that
                // text back, so what gets stored must read as a Guid string and as an OperateType
                // or PriorityType name or number.
                database.AddInParameter(dbCommand, "AutoDownLoadFileId", DbType.String, item.AutoDownLoadFileId);
                database.AddInParameter(dbCommand, "BibliographyId", DbType.String, item.BibliographyId);
                database.AddInParameter(dbCommand, "FileId", DbType.String, item.FileId);
                database.AddInParameter(dbCommand, "OperationType", DbType.String, item.OperationType);
                database.AddInParameter(dbCommand, "Priority", DbType.String, item.Priority);
                database.AddInParameter(dbCommand, "DateCreated", DbType.DateTime, item.DateCreated);
                database.ExecuteNonQuery(dbCommand);
            }
        }

        public override void Update(AutoDownloadFile item)
        {
            Database database = DatabaseFactory.CreateDatabase(UserId);
            using (DbCommand dbCommand = database.GetSqlStringCommand(SQL_UPDATE_AUTODOWNLOADFILE_ITEM_BYAUTHORID))
            {
                database.AddInParameter(dbCommand, "AutoDownLoadFileId", DbType.String, item.AutoDownLoadFileId);
                database.AddInParameter(dbCommand, "BibliographyId", DbType.String, item.BibliographyId);
                database.AddInParameter(dbCommand, "FileId", DbType.String, item.FileId);
                database.AddInParameter(dbCommand, "OperationType", DbType.String, item.OperationType);
                database.AddInParameter(dbCommand, "Priority", DbType.String, item.Priority);
                database.AddInParameter(dbCommand, "DateCreated", DbType.DateTime, item.DateCreated);
                // The affected-row count is not checked, so an unknown AutoDownLoadFileId changes
                // nothing and the call returns normally.
                database.ExecuteNonQuery(dbCommand);
            }
        }

        public override void Delete(Guid itemId)
        {
            Database database = DatabaseFactory.CreateDatabase(UserId);
            using (DbCommand dbCommand = database.GetSqlStringCommand(SQL_DELETE_AUTODOWNLOADFILE_ITEM_BYAUTHORID))
            {
                database.AddInParameter(dbCommand, "AutoDownLoadFileId", DbType.String, itemId);
                // Deleting an id that does not exist affects no rows and is not reported.
                database.ExecuteNonQuery(dbCommand);
            }
        }

        public override List<AutoDownloadFile> SelectItemSetByQueryTerms(QueryTerms queryTerms, SortOrder sortOrder)
        {
            List<AutoDownloadFile> items = new List<AutoDownloadFile>();

            Database database = DatabaseFactory.CreateDatabase(UserId);

            // The whole result is loaded into a DataSet before mapping, so all matching rows are
            // held in memory at once; Tables[0] is the result set of this single select.
            DataSet ds = database.ExecuteDataSet(CommandType.Text,
                string.Format(SQL_SELECT_AUTODOWNLOADFILE_ITEMS, queryTerms, sortOrder));

            foreach (DataRow reader in ds.Tables[0].Rows)
            {
                // Each DataRow goes through the DataRow overload; an empty table yields an empty
                // list, not null.
                items.Add(CreateAutoDownloadFileByIDataReader(reader));
            }
            return items;
        }

        /// <summary>
        /// Mapping used by SelectItemByItemId. Unparseable Guid text, unknown enum text or a DBNull
        /// date throws, so one bad row fails the whole read.
        /// </summary>
        private AutoDownloadFile CreateAutoDownloadFileByIDataReader(IDataReader reader)
        {
            AutoDownloadFile item = new AutoDownloadFile();
            item.AutoDownLoadFileId = new Guid(reader["AutoDownLoadFileId"].ToString());
            item.BibliographyId = new Guid(reader["BibliographyId"].ToString());
            item.FileId = new Guid(reader["FileId"].ToString());
            // Enum.Parse accepts either a member name or its numeric value as text, e.g. "2" maps
            // to the member whose value is 2.
            item.OperationType = (OperateType)Enum.Parse(typeof(OperateType), reader["OperationType"].ToString());
            item.Priority = (PriorityType)Enum.Parse(typeof(PriorityType), reader["Priority"].ToString());
            item.DateCreated = (DateTime)reader["DateCreated"];

            return item;
        }
        /// <summary>
        /// Same mapping as the IDataReader overload, applied to DataSet rows; a change to one
        /// mapping must be repeated in the other.
        /// </summary>
        private AutoDownloadFile CreateAutoDownloadFileByIDataReader(DataRow reader)
        {
            AutoDownloadFile item = new AutoDownloadFile();
            item.AutoDownLoadFileId = new Guid(reader["AutoDownLoadFileId"].ToString());
            item.BibliographyId = new Guid(reader["BibliographyId"].ToString());
            item.FileId = new Guid(reader["FileId"].ToString());
            item.OperationType = (OperateType)Enum.Parse(typeof(OperateType), reader["OperationType"].ToString());
            item.Priority = (PriorityType)Enum.Parse(typeof(PriorityType), reader["Priority"].ToString());
            item.DateCreated = (DateTime)reader["DateCreated"];

            return item;
        }
    }
}
