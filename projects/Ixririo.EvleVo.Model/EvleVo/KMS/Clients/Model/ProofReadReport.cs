/*
 * Maps one row of the ProofReadReport table, a finding for one field of one bibliography within
 * one proofreading job, holding a report text and an error text. Only ProofReadReportId is the
 * key; every other column passes false as the key flag.
 */
using System;
using System.Data;
using Ixririo.EvleVo.Model.Mapping;

namespace EvleVo.KMS.Clients.Model
{
    /// <summary>
    /// 审校报告
    /// </summary>
    [Serializable]
    [Table("ProofReadReport")]
    public class ProofReadReport
    {
        /// <summary>
        /// 标识报告[Primary key]
        /// </summary>
        [Column("ProofReadReportId", DbType.String, true)]
        public Guid ProofReadReportId
        {
            get;
            set;
        }

        /// <summary>
        /// 校验对象ID
        /// </summary>
        [Column("ProofReadId", DbType.String, false)]
        public Guid ProofReadId
        {
            get;
            set;
        }

        /// <summary>
        /// 文献校验Id
        /// </summary>
        [Column("BibliographyId", DbType.String, false)]
        public Guid BibliographyId
        {
            get;
            set;
        }

        /// <summary>
        /// 校验字段名
        /// </summary>
        [Column("FieldName", DbType.String, false)]
        public String FieldName
        {
            get;
            set;
        }

        /// <summary>
        /// 校验报告
        /// </summary>
        [Column("ProofReadReport", DbType.String, false)]
        public String Report
        {
            // The property is named Report, but its column is ProofReadReport, the same name as
            // the class, so SQL or lookups by column name must use the latter.
            get;
            set;
        }

        /// <summary>
        /// 出错报告
        /// </summary>
        [Column("ExceptionReport", DbType.String, false)]
        public String ExceptionReport
        {
            get;
            set;
        }


    }
}
