/*
 * Maps one row of the ProofRead table, the proofreading job for one file: its Guid key, file name
 * and path, submit, finish and read dates, elapsed time, read and proofread states, a temporary
 * report and a priority. Each property's Column attribute gives the column name and DbType, and
 * only ProofReadId is flagged as the key.
 */
using System;
using System.Data;
using Ixririo.EvleVo.Model.Mapping;

namespace EvleVo.KMS.Clients.Model
{
    /// <summary>
    /// 审校
    /// </summary>
    [Serializable]
    [Table("ProofRead")]
    public class ProofRead
    {
        /// <summary>
        /// 标识文献校验Id[Primary key]
        /// </summary>
        [Column("ProofReadId", DbType.String, true)]
        public Guid ProofReadId
        {
            get;
            set;
        }

        /// <summary>
        /// 文件名称
        /// </summary>
        [Column("FileName", DbType.String)]
        public String FileName
        {
            get;
            set;
        }

        /// <summary>
        /// 提交时间
        /// </summary>
        [Column("SubmitDate", DbType.DateTime)]
        public DateTime SubmitDate
        {
            get;
            set;
        }

        /// <summary>
        /// 完成时间
        /// </summary>
        [Column("FinishDate", DbType.DateTime)]
        public DateTime FinishDate
        {
            // The three dates are non-nullable, so an unfinished or unread job holds
            // DateTime.MinValue unless a caller sets it.
            get;
            set;
        }

        /// <summary>
        /// 总用时
        /// </summary>
        [Column("EmployDate", DbType.Int64)]
        public int EmployDate
        {
            // The property is an int while the column is described as Int64, so only values within
            // the int range pass through it.
            get;
            set;
        }

        /// <summary>
        /// 阅读状态
        /// </summary>
        [Column("ReadState", DbType.String)]
        public ReadState ReadState
        {
            // Both state enums are described as DbType.String, unlike the Int32 enums in
            // BibliographyAutoUpdate.
            get;
            set;
        }

        /// <summary>
        /// 审校状态
        /// </summary>
        [Column("ProofReadState", DbType.String)]
        public ProofReadState ProofReadState
        {
            get;
            set;
        }

        /// <summary>
        /// 临时报告
        /// </summary>
        [Column("OffhandReport", DbType.String)]
        public String OffhandReport
        {
            get;
            set;
        }

        /// <summary>
        /// 优先级设定
        /// </summary>
        [Column("Priority", DbType.Int32)]
        public int Priority
        {
            get;
            set;
        }
        /// <summary>
        /// 文件路径
        /// </summary>
        [Column("FilePath", DbType.String)]
        public String FilePath
        {
            get;
            set;
        }
        /// <summary>
        /// 阅读日期
        /// </summary>
        [Column("ReadDate", DbType.DateTime)]
        public DateTime ReadDate
        {
            get;
            set;
        }
    }
}
