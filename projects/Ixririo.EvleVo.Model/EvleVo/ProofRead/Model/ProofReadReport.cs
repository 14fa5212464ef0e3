/*
 * Maps one proofreading report row, tying a proofreading run and a bibliography to the faulty
 * field's name and its report and exception text.
 */
using System;
using System.Data;
using Ixririo.EvleVo.Model.Mapping;
namespace EvleVo.ProofRead.Model
{
    /// <summary>
    /// Table and Column attributes name the database table and columns; the Guid ids are mapped as
    /// strings, and the Report property is stored in a column named ProofReadReport, not Report.
    /// </summary>
    [Serializable]
    [Table("ProofReadReport")]
   public class ProofReadReport
    {
        /// <summary>
        /// 主键
        /// </summary>
        [Column("ProofReadReportId", DbType.String, true)]
        public Guid ProofReadReportId { get; set; }
        /// <summary>
        /// 校对ID
        /// </summary>
        [Column("ProofReadId", DbType.String, false)]
        public Guid ProofReadId { get; set; }
        /// <summary>
        /// 数据库文献ID
        /// </summary>
        [Column("BibliographyId", DbType.String, false)]
        public Guid BibliographyId { get; set; }
        /// <summary>
        /// 错误字段
        /// </summary>
        [Column("FieldName", DbType.String, false)]
        public string FieldName { get; set; }
        /// <summary>
        /// 参考文献报告
        /// </summary>
        [Column("ProofReadReport", DbType.String, false)]
        public string Report { get; set; }
        /// <summary>
        /// 参考文献异常报告
        /// </summary>
        [Column("ExceptionReport", DbType.String, false)]
        public string ExceptionReport { get; set; }
    }
}
