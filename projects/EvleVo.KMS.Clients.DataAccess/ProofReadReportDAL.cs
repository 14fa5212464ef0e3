/*
 * Stores ProofReadReport records in the ProofReadReport table. Each record is identified by
 * ProofReadReportId and holds ProofReadId, BibliographyId, a field name and two report texts. The
 * public methods follow the same steps as the other data classes: get a database from
 * DatabaseFactory with UserId, bind named parameters, then run the command. Single lookups map
 * through an IDataReader and list queries through DataRow. The model property Report is stored in
 * a column named ProofReadReport, the same as the table name, so that pairing appears in both
 * writers and both mappers.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using EvleVo.KMS.Clients.Business;
using EvleVo.KMS.Clients.Model;
using Ixririo.EvleVo.Model;
using EvleVo.KMS.Clients.DataAccess.Databases;

namespace EvleVo.KMS.Clients.DataAccess
{
    /// <summary>
    /// Persists ProofReadReport objects for PhysicalData; UpdateByOldId is overridden with an empty
    /// body, and UpdateId is not overridden here.
    /// </summary>
    public class ProofReadReportDAL : PhysicalData<ProofReadReport>
    {

        #region SQL
        /// <summary>
        /// The lookup filters on ProofReadReportId alone; BibliographyId is just one of the
        /// returned columns.
        /// </summary>
        private const string SQL_SELECT_PROOFREADREPORT_ITEM_BYBIBLIOGRAPHYID = "SELECT ProofReadReportId, ProofReadId, BibliographyId, FieldName, ProofReadReport, ExceptionReport FROM ProofReadReport WHERE ProofReadReportId = @ProofReadReportId";
        /// <summary>
        /// All six values come from the item, including the key, so ProofReadReportId has to be set
        /// before Insert.
        /// </summary>
        private const string SQL_INSERT_PROOFREADREPORT_ITEM = "INSERT INTO ProofReadReport (ProofReadReportId, ProofReadId, BibliographyId, FieldName, ProofReadReport, ExceptionReport) VALUES (@ProofReadReportId, @ProofReadId, @BibliographyId, @FieldName, @ProofReadReport, @ExceptionReport)";
        /// <summary>
        /// Besides the texts, this rewrites ProofReadId and BibliographyId, so Update can move an
        /// existing report to another proofread or bibliography id.
        /// </summary>
        private const string SQL_UPDATE_PROOFREADREPORT_ITEM_BYBIBLIOGRAPHYID = "UPDATE ProofReadReport SET ProofReadId = @ProofReadId, BibliographyId = @BibliographyId, FieldName = @FieldName, ProofReadReport = @ProofReadReport, ExceptionReport = @ExceptionReport WHERE ProofReadReportId = @ProofReadReportId";
        private const string SQL_DELETE_PROOFREADREPORT_ITEM_BYBIBLIOGRAPHYID = "DELETE FROM ProofReadReport WHERE ProofReadReportId = @ProofReadReportId";
        /// <summary>
        /// The {0} and {1} slots take the rendered query terms and sort order; null renders as
        /// nothing, which selects all rows unsorted.
        /// </summary>
        private const string SQL_SELECT_PROOFREADREPORT_ITEMS = "SELECT ProofReadReportId, ProofReadId, BibliographyId, FieldName, ProofReadReport, ExceptionReport FROM ProofReadReport {0} {1}";

        #endregion

        /// <summary>
        /// 根据Id获得校对报告信息
        /// </summary>
        /// <param name="itemId">校对报告Id</param>
        /// <returns>校对报告信息</returns>
        public override ProofReadReport SelectItemByItemId(Guid itemId)
        {
            // Like InviteUserInfosDAL, the factory is given the UserId member rather than being
            // called with no argument.
            Database database = DatabaseFactory.CreateDatabase(UserId);

            using (DbCommand dbCommand = database.GetSqlStringCommand(SQL_SELECT_PROOFREADREPORT_ITEM_BYBIBLIOGRAPHYID))
            {
                database.AddInParameter(dbCommand, "ProofReadReportId", DbType.String, itemId);

                using (IDataReader reader = database.ExecuteReader(dbCommand))
                {
                    // Only the first row is mapped; an id with no row yields null after the using
                    // blocks close.
                    if (reader.Read())
                    {
                        return CreateProofReadReportByIDataReader(reader);
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// 新增校对报告信息
        /// </summary>
        /// <param name="item">校对报告</param>
        public override void Insert(ProofReadReport item)
        {
            Database database = DatabaseFactory.CreateDatabase(UserId);

            using (DbCommand dbCommand = database.GetSqlStringCommand(SQL_INSERT_PROOFREADREPORT_ITEM))
            {
                database.AddInParameter(dbCommand, "ProofReadReportId", DbType.String, item.ProofReadReportId);
                database.AddInParameter(dbCommand, "ProofReadId", DbType.String, item.ProofReadId);
                database.AddInParameter(dbCommand, "BibliographyId", DbType.String, item.BibliographyId);
                database.AddInParameter(dbCommand, "FieldName", DbType.String, item.FieldName);
                // The model's Report property goes into the ProofReadReport column, and the
                // mappers read that column back into Report.
                database.AddInParameter(dbCommand, "ProofReadReport", DbType.String, item.Report);
                database.AddInParameter(dbCommand, "ExceptionReport", DbType.String, item.ExceptionReport);


                // The affected-row count is not used.
                database.ExecuteNonQuery(dbCommand);
            }
        }

        /// <summary>
        /// 更新校对报告信息
        /// </summary>
        /// <param name="item">校对报告</param>
        public override void Update(ProofReadReport item)
        {
            Database database = DatabaseFactory.CreateDatabase(UserId);

            using (DbCommand dbCommand = database.GetSqlStringCommand(SQL_UPDATE_PROOFREADREPORT_ITEM_BYBIBLIOGRAPHYID))
            {
                // ProofReadReportId only selects the row to change; the other five values
                // overwrite whatever the row held.
                database.AddInParameter(dbCommand, "ProofReadReportId", DbType.String, item.ProofReadReportId);
                database.AddInParameter(dbCommand, "ProofReadId", DbType.String, item.ProofReadId);
                database.AddInParameter(dbCommand, "BibliographyId", DbType.String, item.BibliographyId);
                database.AddInParameter(dbCommand, "FieldName", DbType.String, item.FieldName);
                database.AddInParameter(dbCommand, "ProofReadReport", DbType.String, item.Report);
                database.AddInParameter(dbCommand, "ExceptionReport", DbType.String, item.ExceptionReport);

                // If no row carries this ProofReadReportId, nothing changes and the call still
                // returns normally.
                database.ExecuteNonQuery(dbCommand);
            }
        }

        /// <summary>
        /// 根据校对报告信息Id删除校对报告
        /// </summary>
        /// <param name="itemId">校对报告Id</param>
        public override void Delete(Guid itemId)
        {
            Database database = DatabaseFactory.CreateDatabase(UserId);

            using (DbCommand dbCommand = database.GetSqlStringCommand(SQL_DELETE_PROOFREADREPORT_ITEM_BYBIBLIOGRAPHYID))
            {
                database.AddInParameter(dbCommand, "ProofReadReportId", DbType.String, itemId);

                // A missing id deletes zero rows without any signal to the caller.
                database.ExecuteNonQuery(dbCommand);
            }
        }

        /// <summary>
        /// Builds one ProofReadReport per row of the first result table; the list is empty, not
        /// null, when nothing matches.
        /// </summary>
        public override List<ProofReadReport> SelectItemSetByQueryTerms(QueryTerms queryTerms, SortOrder sortOrder)
        {
            List<ProofReadReport> itemList = new List<ProofReadReport>();
            Database database = DatabaseFactory.CreateDatabase(UserId);

            // The formatted text is run as plain CommandType.Text with no bound parameters.
            using (DataSet dataSet = database.ExecuteDataSet(CommandType.Text, string.Format(SQL_SELECT_PROOFREADREPORT_ITEMS, queryTerms, sortOrder)))
            {
                foreach (DataRow row in dataSet.Tables[0].Rows)
                {
                    itemList.Add(CreateProofReadReportByIDataReader(row));
                }
            }

            return itemList;
        }

        /// <summary>
        /// Columns are read in a different order from the SELECT list, which is harmless because
        /// each lookup is by name. Three of the six columns are parsed as GUIDs with new Guid,
        /// which throws FormatException on text that is not a GUID. A DBNull in any column leaves
        /// that property at its initial value.
        /// </summary>
        private static ProofReadReport CreateProofReadReportByIDataReader(IDataReader reader)
        {
            ProofReadReport proofreadReport = new ProofReadReport();

            if (reader["ProofReadReportId"] != DBNull.Value)
            {
                proofreadReport.ProofReadReportId = new Guid(reader["ProofReadReportId"].ToString());
            }

            if (reader["ProofReadId"] != DBNull.Value)
            {
                proofreadReport.ProofReadId = new Guid(reader["ProofReadId"].ToString());
            }
            
            if (reader["ProofReadReport"] != DBNull.Value)
            {
                proofreadReport.Report = reader["ProofReadReport"].ToString();
            }
            if (reader["FieldName"] != DBNull.Value)
            {
                proofreadReport.FieldName = reader["FieldName"].ToString();
            }
            if (reader["ExceptionReport"] != DBNull.Value)
            {
                proofreadReport.ExceptionReport = reader["ExceptionReport"].ToString();
            }
            if (reader["BibliographyId"] != DBNull.Value)
            {
                proofreadReport.BibliographyId = new Guid(reader["BibliographyId"].ToString());
            }

            return proofreadReport;
        }

        /// <summary>
        /// Same mapping as the IDataReader overload, applied to the DataRow rows of the list query.
        /// Any column added to the statements must be added to both overloads.
        /// </summary>
        private static ProofReadReport CreateProofReadReportByIDataReader(DataRow reader)
        {
            ProofReadReport proofreadReport = new ProofReadReport();

            if (reader["ProofReadReportId"] != DBNull.Value)
            {
                proofreadReport.ProofReadReportId = new Guid(reader["ProofReadReportId"].ToString());
            }

            if (reader["ProofReadId"] != DBNull.Value)
            {
                proofreadReport.ProofReadId = new Guid(reader["ProofReadId"].ToString());
            }

            if (reader["ProofReadReport"] != DBNull.Value)
            {
                proofreadReport.Report = reader["ProofReadReport"].ToString();
            }
            if (reader["FieldName"] != DBNull.Value)
            {
                proofreadReport.FieldName = reader["FieldName"].ToString();
            }
            if (reader["ExceptionReport"] != DBNull.Value)
            {
                proofreadReport.ExceptionReport = reader["ExceptionReport"].ToString();
            }
            if (reader["BibliographyId"] != DBNull.Value)
            {
                proofreadReport.BibliographyId = new Guid(reader["BibliographyId"].ToString());
            }


            return proofreadReport;
        }






        /// <summary>
        /// The body is empty, so a call leaves the stored report unchanged.
        /// </summary>
        public override void UpdateByOldId(ProofReadReport item)
        {
            
        }
    }
}
