/*
 * Reads and writes ProofRead records one row at a time by ProofReadId, and also runs a filtered,
 * sorted list query. Every public method gets a Database for the current UserId from
 * DatabaseFactory, builds a command from one of the SQL constants, binds parameters named by
 * ModelDefinition.ProofRead and runs it. Single-row reads stream through an IDataReader, while
 * list reads fill a DataSet. For that reason the row-to-model mapping exists twice, once per
 * source type, and both copies must change together with the SQL column lists.
 */
using System;
using System.Collections.Generic;
using EvleVo.KMS.Clients.Business;
using System.Data;
using EvleVo.KMS.Clients.Model;
using EvleVo.KMS.Clients.DataAccess.Databases;
using System.Data.Common;

namespace EvleVo.KMS.Clients.DataAccess
{
    using ProofRead = EvleVo.KMS.Clients.Model.ProofRead;
    /// <summary>
    /// ProofRead data transfer class(table: ProofRead)
    /// </summary>
    public class ProofReadDAL : PhysicalData<ProofRead>
    {
        #region SQL Definition
        /// <summary>
        /// This column list, the lists in the insert, update and list statements, and the parameter
        /// bindings must all name the same eleven columns. Both mapping methods read those columns
        /// by their ModelDefinition names.
        /// </summary>
        private const string SQL_SELECT_PROOFREAD_ITEM_BYATTACHMENTID = "SELECT ProofReadId, FileName, SubmitDate, FinishDate, EmployDate, ReadState, ProofReadState, OffhandReport, Priority, FilePath, ReadDate FROM ProofRead WHERE ProofReadId = @ProofReadId";

        private const string SQL_INSERT_PROOFREAD_ITEM = "INSERT INTO ProofRead (ProofReadId, FileName, SubmitDate, FinishDate, EmployDate, ReadState, ProofReadState, OffhandReport, Priority, FilePath, ReadDate) VALUES (@ProofReadId, @FileName, @SubmitDate, @FinishDate, @EmployDate, @ReadState, @ProofReadState, @OffhandReport, @Priority, @FilePath, @ReadDate)";

        /// <summary>
        /// The SET list assigns ProofReadId the same value it is matched on in the WHERE clause, so
        /// Update cannot change the key itself.
        /// </summary>
        private const string SQL_UPDATE_PROOFREAD_ITEM_BYATTACHMENTID = "UPDATE ProofRead SET ProofReadId=@ProofReadId, FileName=@FileName, SubmitDate=@SubmitDate, FinishDate=@FinishDate, EmployDate=@EmployDate, ReadState=@ReadState, ProofReadState=@ProofReadState, OffhandReport=@OffhandReport, Priority=@Priority, FilePath=@FilePath, ReadDate=@ReadDate WHERE ProofReadId = @ProofReadId";

        private const string SQL_DELETE_PROOFREAD_ITEM_BYATTACHMENTID = "DELETE FROM ProofRead WHERE ProofReadId = @ProofReadId";

        /// <summary>
        /// string.Format fills {0} and {1} with the text forms of the QueryTerms and SortOrder
        /// objects.
        /// </summary>
        private const string SQL_SELECT_PROOFREAD_ITEMS = "SELECT ProofReadId, FileName, SubmitDate, FinishDate, EmployDate, ReadState, ProofReadState, OffhandReport, Priority, FilePath, ReadDate FROM ProofRead {0} {1}";
        #endregion

        #region IDAL Member

        /// <summary>
        /// Select proofread item by its id.
        /// </summary>
        /// <param name="itemId">the id of proofread</param>
        /// <returns>ProofRead data model</returns>
        public override ProofRead SelectItemByItemId(Guid itemId)
        {
            Database database = DatabaseFactory.CreateDatabase(this.UserId);
            using (DbCommand sqlCommand = database.GetSqlStringCommand(SQL_SELECT_PROOFREAD_ITEM_BYATTACHMENTID))
            {
                // The Guid id is bound with DbType.String, the same type that Insert, Update and
                // Delete use for this key.
                database.AddInParameter(sqlCommand, ModelDefinition.ProofRead.ProofReadId.Name, DbType.String, itemId);
                using (IDataReader reader = database.ExecuteReader(sqlCommand))
                {
                    // Only the first returned row is mapped. When the id matches nothing, the
                    // reader is closed and the method falls through to return null, so callers
                    // must check for null.
                    if (reader.Read())
                        return CreateProofReadByIDataReader(reader);
                }
            }
            return null;
        }

        /// <summary>
        /// Insert a proofread.
        /// </summary>
        /// <param name="item">proofread instance</param>
        public override void Insert(ProofRead item)
        {
            //insert
            Database database = DatabaseFactory.CreateDatabase(this.UserId);
            // Each of the eleven placeholders gets a parameter. EmployDate and Priority are bound
            // as Int32 and the three date fields as DateTime, matching how the mappers read them
            // back.
            using (DbCommand sqlCommand = database.GetSqlStringCommand(SQL_INSERT_PROOFREAD_ITEM))
            {
                database.AddInParameter(sqlCommand, ModelDefinition.ProofRead.ProofReadId.Name, DbType.String, item.ProofReadId);
                database.AddInParameter(sqlCommand, ModelDefinition.ProofRead.FileName.Name, DbType.String, item.FileName);
                database.AddInParameter(sqlCommand, ModelDefinition.ProofRead.SubmitDate.Name, DbType.DateTime, item.SubmitDate);
                database.AddInParameter(sqlCommand, ModelDefinition.ProofRead.FinishDate.Name, DbType.DateTime, item.FinishDate);
                database.AddInParameter(sqlCommand, ModelDefinition.ProofRead.EmployDate.Name, DbType.Int32, item.EmployDate);
                database.AddInParameter(sqlCommand, ModelDefinition.ProofRead.ReadState.Name, DbType.String, item.ReadState);
                database.AddInParameter(sqlCommand, ModelDefinition.ProofRead.ProofReadState.Name, DbType.String, item.ProofReadState);
                database.AddInParameter(sqlCommand, ModelDefinition.ProofRead.OffhandReport.Name, DbType.String, item.OffhandReport);
                database.AddInParameter(sqlCommand, ModelDefinition.ProofRead.Priority.Name, DbType.Int32, item.Priority);
                database.AddInParameter(sqlCommand, ModelDefinition.ProofRead.FilePath.Name, DbType.String, item.FilePath);
                database.AddInParameter(sqlCommand, ModelDefinition.ProofRead.ReadDate.Name, DbType.DateTime, item.ReadDate);
                // Runs without a transaction or an existence check, so any rejection of a
                // duplicate ProofReadId comes from the database as an exception.
                database.ExecuteNonQuery(sqlCommand);
            }
        }

        /// <summary>
        /// Update a proofread.
        /// </summary>
        /// <param name="item">proofread instance</param>
        public override void Update(ProofRead item)
        {
            Database database = DatabaseFactory.CreateDatabase(this.UserId);
            // Binds the same eleven values as Insert, with ProofReadId serving as both the SET
            // value and the WHERE key. An id that has no row updates nothing and raises no error
            // here.
            using (DbCommand sqlCommand = database.GetSqlStringCommand(SQL_UPDATE_PROOFREAD_ITEM_BYATTACHMENTID))
            {
                database.AddInParameter(sqlCommand, ModelDefinition.ProofRead.ProofReadId.Name, DbType.String, item.ProofReadId);
                database.AddInParameter(sqlCommand, ModelDefinition.ProofRead.FileName.Name, DbType.String, item.FileName);
                database.AddInParameter(sqlCommand, ModelDefinition.ProofRead.SubmitDate.Name, DbType.DateTime, item.SubmitDate);
                database.AddInParameter(sqlCommand, ModelDefinition.ProofRead.FinishDate.Name, DbType.DateTime, item.FinishDate);
                database.AddInParameter(sqlCommand, ModelDefinition.ProofRead.EmployDate.Name, DbType.Int32, item.EmployDate);
                database.AddInParameter(sqlCommand, ModelDefinition.ProofRead.ReadState.Name, DbType.String, item.ReadState);
                database.AddInParameter(sqlCommand, ModelDefinition.ProofRead.ProofReadState.Name, DbType.String, item.ProofReadState);
                database.AddInParameter(sqlCommand, ModelDefinition.ProofRead.OffhandReport.Name, DbType.String, item.OffhandReport);
                database.AddInParameter(sqlCommand, ModelDefinition.ProofRead.Priority.Name, DbType.Int32, item.Priority);
                database.AddInParameter(sqlCommand, ModelDefinition.ProofRead.FilePath.Name, DbType.String, item.FilePath);
                database.AddInParameter(sqlCommand, ModelDefinition.ProofRead.ReadDate.Name, DbType.DateTime, item.ReadDate);
                database.ExecuteNonQuery(sqlCommand);
            }

        }

        /// <summary>
        /// Delete a proofread.
        /// </summary>
        /// <param name="itemId">the id of proofread</param>
        public override void Delete(Guid itemId)
        {
            Database database = DatabaseFactory.CreateDatabase(this.UserId);
            using (DbCommand sqlCommand = database.GetSqlStringCommand(SQL_DELETE_PROOFREAD_ITEM_BYATTACHMENTID))
            {
                // Removes at most the row with this id. A missing id is not reported.
                database.AddInParameter(sqlCommand, ModelDefinition.ProofRead.ProofReadId.Name, DbType.String, itemId);
                database.ExecuteNonQuery(sqlCommand);
            }
        }

        /// <summary>
        /// Select proofread items by query terms and sort order.
        /// </summary>
        /// <param name="queryTerms">queryterms</param>
        /// <param name="sortOrder">sortorder</param>
        /// <returns>A list of ProofRead</returns>
        public override List<ProofRead> SelectItemSetByQueryTerms(QueryTerms queryTerms, SortOrder sortOrder)
        {
            List<ProofRead> items = new List<ProofRead>();
            Database database = DatabaseFactory.CreateDatabase(this.UserId);
            // The full result set is buffered in memory as a DataSet. Rows are mapped in the order
            // the database returns them under the SortOrder text.
            DataRowCollection rowCollection = database.ExecuteDataSet(CommandType.Text, string.Format(SQL_SELECT_PROOFREAD_ITEMS, queryTerms, sortOrder)).Tables[0].Rows;
            foreach (DataRow row in rowCollection)
            {
                // Uses the DataRow overload of the mapper. The IDataReader overload serves only
                // the single-item read.
                items.Add(CreateProofReadByIDataReader(row));
            }
            return items;
        }

        #endregion

        #region Private method
        /// <summary>
        /// Each column is copied only when it is not DBNull, so a NULL leaves the property as the
        /// ProofRead constructor set it.
        /// </summary>
        private static ProofRead CreateProofReadByIDataReader(IDataReader reader)
        {
            ProofRead proofRead = new ProofRead();

            if (reader[ModelDefinition.ProofRead.ProofReadId.Name] != DBNull.Value)
                proofRead.ProofReadId = new Guid(reader[ModelDefinition.ProofRead.ProofReadId.Name].ToString());

            if (reader[ModelDefinition.ProofRead.FileName.Name] != DBNull.Value)
                proofRead.FileName = reader[ModelDefinition.ProofRead.FileName.Name].ToString();

            if (reader[ModelDefinition.ProofRead.FilePath.Name] != DBNull.Value)
                proofRead.FilePath = reader[ModelDefinition.ProofRead.FilePath.Name].ToString();
            // EmployDate is read through its text form. For example, a stored 12 becomes "12" and
            // then 12. Text that int.TryParse rejects, such as "12.5", leaves the property
            // unchanged instead of throwing.
            if (reader[ModelDefinition.ProofRead.EmployDate.Name] != DBNull.Value)
            {
                int employDate = int.MinValue;
                if (int.TryParse(reader[ModelDefinition.ProofRead.EmployDate.Name].ToString(), out employDate))
                    proofRead.EmployDate = employDate;
            }

            // Convert.ToDateTime takes a DateTime value directly or text it can parse. Any other
            // value throws and aborts the read.
            if (reader[ModelDefinition.ProofRead.FinishDate.Name] != DBNull.Value)
                proofRead.FinishDate = Convert.ToDateTime(reader[ModelDefinition.ProofRead.FinishDate.Name]);

            // Priority uses the same TryParse rule as EmployDate, so unparsable text leaves the
            // constructor's value in place.
            if (reader[ModelDefinition.ProofRead.Priority.Name] != DBNull.Value)
            {
                int priority = 0;
                if (int.TryParse(reader[ModelDefinition.ProofRead.Priority.Name].ToString(), out priority))
                    proofRead.Priority = priority;
            }

            if (reader[ModelDefinition.ProofRead.ProofReadId.Name] != DBNull.Value)
                proofRead.ProofReadId = new Guid(reader[ModelDefinition.ProofRead.ProofReadId.Name].ToString());

            if (reader[ModelDefinition.ProofRead.OffhandReport.Name] != DBNull.Value)
                proofRead.OffhandReport = reader[ModelDefinition.ProofRead.OffhandReport.Name].ToString();

            // Enum.Parse takes either a member name or a numeric string. A stored "2" yields the
            // value 2 even if no member has that value, while text that is neither throws
            // ArgumentException and aborts the whole read.
            if (reader[ModelDefinition.ProofRead.ProofReadState.Name] != DBNull.Value)
                proofRead.ProofReadState = (ProofReadState)Enum.Parse(typeof(ProofReadState), reader[ModelDefinition.ProofRead.ProofReadState.Name].ToString());

            // ReadState follows the same Enum.Parse rules as ProofReadState.
            if (reader[ModelDefinition.ProofRead.ReadState.Name] != DBNull.Value)
                proofRead.ReadState = (ReadState)Enum.Parse(typeof(ReadState), reader[ModelDefinition.ProofRead.ReadState.Name].ToString());

            if (reader[ModelDefinition.ProofRead.SubmitDate.Name] != DBNull.Value)
                proofRead.SubmitDate = Convert.ToDateTime(reader[ModelDefinition.ProofRead.SubmitDate.Name]);

            if (reader[ModelDefinition.ProofRead.ReadDate.Name] != DBNull.Value)
                proofRead.ReadDate = Convert.ToDateTime(reader[ModelDefinition.ProofRead.ReadDate.Name]);

            return proofRead;
        }

        /// <summary>
        /// Performs the same field-by-field mapping as the IDataReader overload, applied to a
        /// DataRow from the list query's DataSet. Asking a DataRow for a column its table lacks
        /// throws ArgumentException.
        /// </summary>
        private static ProofRead CreateProofReadByIDataReader(DataRow reader)
        {
            ProofRead proofRead = new ProofRead();

            if (reader[ModelDefinition.ProofRead.ProofReadId.Name] != DBNull.Value)
                proofRead.ProofReadId = new Guid(reader[ModelDefinition.ProofRead.ProofReadId.Name].ToString());

            if (reader[ModelDefinition.ProofRead.FileName.Name] != DBNull.Value)
                proofRead.FileName = reader[ModelDefinition.ProofRead.FileName.Name].ToString();

            if (reader[ModelDefinition.ProofRead.FilePath.Name] != DBNull.Value)
                proofRead.FilePath = reader[ModelDefinition.ProofRead.FilePath.Name].ToString();
            // Parsed the same way as in the reader overload: only text that int.TryParse accepts
            // is copied.
            if (reader[ModelDefinition.ProofRead.EmployDate.Name] != DBNull.Value)
            {
                int employDate = int.MinValue;
                if (int.TryParse(reader[ModelDefinition.ProofRead.EmployDate.Name].ToString(), out employDate))
                    proofRead.EmployDate = employDate;
            }

            if (reader[ModelDefinition.ProofRead.FinishDate.Name] != DBNull.Value)
                proofRead.FinishDate = Convert.ToDateTime(reader[ModelDefinition.ProofRead.FinishDate.Name]);

            if (reader[ModelDefinition.ProofRead.Priority.Name] != DBNull.Value)
            {
                int priority = 0;
                if (int.TryParse(reader[ModelDefinition.ProofRead.Priority.Name].ToString(), out priority))
                    proofRead.Priority = priority;
            }

            if (reader[ModelDefinition.ProofRead.ProofReadId.Name] != DBNull.Value)
                proofRead.ProofReadId = new Guid(reader[ModelDefinition.ProofRead.ProofReadId.Name].ToString());

            if (reader[ModelDefinition.ProofRead.OffhandReport.Name] != DBNull.Value)
                proofRead.OffhandReport = reader[ModelDefinition.ProofRead.OffhandReport.Name].ToString();

            // Text that Enum.Parse cannot turn into a ProofReadState throws here, which stops the
            // whole list query, not just this row.
            if (reader[ModelDefinition.ProofRead.ProofReadState.Name] != DBNull.Value)
                proofRead.ProofReadState = (ProofReadState)Enum.Parse(typeof(ProofReadState), reader[ModelDefinition.ProofRead.ProofReadState.Name].ToString());

            if (reader[ModelDefinition.ProofRead.ReadState.Name] != DBNull.Value)
                proofRead.ReadState = (ReadState)Enum.Parse(typeof(ReadState), reader[ModelDefinition.ProofRead.ReadState.Name].ToString());

            if (reader[ModelDefinition.ProofRead.SubmitDate.Name] != DBNull.Value)
                proofRead.SubmitDate = Convert.ToDateTime(reader[ModelDefinition.ProofRead.SubmitDate.Name]);

            if (reader[ModelDefinition.ProofRead.ReadDate.Name] != DBNull.Value)
                proofRead.ReadDate = Convert.ToDateTime(reader[ModelDefinition.ProofRead.ReadDate.Name]);

            return proofRead;
        }
        #endregion
    }
}
