/*
 * Stores proofreading report records for the current user in a per-user PhysicalData store.
 * Inserts and updates write a single record inside a TransactionScope. Both deletes first query
 * matching records and then delete each by its ProofReadReportId in the same scope. Reads query by
 * bibliography and proofreading IDs without any cache.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Transactions;
using System.Data.SQLite;
using System.Data.Odbc;

namespace EvleVo.KMS.Clients.Business
{
    /// <summary>
    /// 校阅报表信息逻辑层。
    /// </summary>
    public class ProofReadReportBLL
    {
        // 获取物理存储类对象。
        private static PhysicalData<Model.ProofReadReport> proofReadReportDAL =
            PhysicalData<Model.ProofReadReport>.GetInstance(Configuration.UserContext.Current.UserId);

        #region 增删改

        /// <summary>
        /// 创建新的校阅报表。
        /// </summary>
        /// <param name="proofReadReport">校阅报表。</param>
        public void CreateProofReadReport(Model.ProofReadReport proofReadReport)
        {
            // Unlike the knowledge-card methods, a null report is rejected with an exception
            // instead of being ignored.
            if (proofReadReport == null)
                throw new ArgumentNullException("proofReadReport");
            using (TransactionScope scope = new TransactionScope())
            {
                // The scope completes only if the insert returns without throwing.
                proofReadReportDAL.Insert(proofReadReport);
                scope.Complete();
            }
        }

        /// <summary>
        /// 修改校阅报表。
        /// </summary>
        /// <param name="proofReadReport">校阅报表。</param>
        public void ModifyProofReadReport(Model.ProofReadReport proofReadReport)
        {
            if (proofReadReport == null)
                throw new ArgumentNullException("proofReadReport");
            using (TransactionScope scope = new TransactionScope())
            {
                proofReadReportDAL.Update(proofReadReport);
                scope.Complete();
            }
        }

        /// <summary>
        /// 删除校阅报表。
        /// </summary>
        /// <param name="proofReadReportId">校阅报表ID。</param>
        public void DelProofReadReport(Guid proofReadReportId)
        {
            using (TransactionScope scope = new TransactionScope())
            {
                // Looks up records whose ProofReadReportId equals the argument and deletes each
                // one, so an unknown ID deletes nothing and raises no error.
                QueryTerms queryTerms = new
                    QueryTerms(new Term(typeof(Model.ProofReadReport), "ProofReadReportId", proofReadReportId, MatchMode.Equals));
                List<Model.ProofReadReport> proofreadList = proofReadReportDAL.SelectItemSetByQueryTerms(queryTerms, new SortOrder());
                foreach (Model.ProofReadReport item in proofreadList)
                {
                    proofReadReportDAL.Delete(item.ProofReadReportId);
                }
                scope.Complete();
            }
        }

        /// <summary>
        /// 根据书目ID获取校阅报告信息。
        /// </summary>
        /// <param name="bibliographyId">书目ID</param>
        /// <returns>校阅报表集合。</returns>
        public List<Model.ProofReadReport> GetProofReadReportsByBibliographyId(Guid bibliographyId, Guid proofReadId)
        {
            QueryTerms queryTerms = new
                QueryTerms(new Term(typeof(Model.ProofReadReport), "BibliographyId", bibliographyId, MatchMode.Equals));
            QueryTerms queryTermsOne = new
                QueryTerms(new Term(typeof(Model.ProofReadReport), "ProofReadId", proofReadId, MatchMode.Equals));
            // Two separate QueryTerms are built, and the ProofReadId set is attached to the
            // bibliography set through Add with false before the single store query runs.
            queryTerms.Add(queryTermsOne, false);
            return proofReadReportDAL.SelectItemSetByQueryTerms(queryTerms, new SortOrder());
        }

        /// <summary>
        /// 删除校阅报表。
        /// </summary>
        /// <param name="proofReadReportId">校阅ID。</param>
        /// <param name="fieldName">字段名。</param>
        public void DelProofReadReport(Guid proofReadReportId, string fieldName)
        {
            using (TransactionScope scope = new TransactionScope())
            {
                // This overload matches its ID argument against ProofReadId, not ProofReadReportId
                // as the one-argument overload does.
                QueryTerms queryTerms = new
                    QueryTerms(new Term(typeof(Model.ProofReadReport), "ProofReadId", proofReadReportId, MatchMode.Equals));

                // The Unequals term targets records whose FieldName differs from fieldName. It is
                // combined with the ProofReadId term through Add with false, and every record the
                // query returns is deleted within the one scope.
                QueryTerms queryTermsOne = new
                    QueryTerms(new Term(typeof(Model.ProofReadReport), "FieldName", fieldName, MatchMode.Unequals));
                queryTerms.Add(queryTermsOne, false);
                List<Model.ProofReadReport> proofreadList = proofReadReportDAL.SelectItemSetByQueryTerms(queryTerms, new SortOrder());
                foreach (Model.ProofReadReport item in proofreadList)
                {
                    proofReadReportDAL.Delete(item.ProofReadReportId);
                }
                scope.Complete();
            }
        }

        #endregion
    }
}
