/*
 * Describes one row of the BibliographyAutoUpdate table, a pending update that ties a merged
 * bibliography to its main-database and child bibliographies. Each row also holds query, start and
 * completion dates, a state, an attempt count, a source, an update rule and the owning database
 * name. Every property has a Column attribute giving its column name and DbType, and only the
 * first passes true as the key flag.
 */
using System.Data;
using Ixririo.EvleVo.Model.Mapping;
using System;

namespace EvleVo.KMS.Clients.Model
{
    /// <summary>
    /// 文献待更新表
    /// </summary>
    [Table("BibliographyAutoUpdate")]
    public class BibliographyAutoUpdate
    {
        /// <summary>
        /// 待更新表id[Primary key]
        /// </summary>
        [Column("BibliographyAutoUpdateID", DbType.String, true)]
        public Guid BibliographyAutoUpdateID
        {
            // This Guid and the two below are declared as DbType.String, so each column is
            // described as text although the property is a Guid.
            get;
            set;
        }

        /// <summary>
        /// 合并后文献文献ID
        /// </summary>
        [Column("BibliographyID", DbType.String)]
        public Guid BibliographyID
        {
            get;
            set;
        }

        /// <summary>
        /// 主数据库待更新文献文献ID
        /// </summary>
        [Column("OfficialBibliographyId", DbType.String)]
        public Guid OfficialBibliographyId
        {
            get;
            set;
        }

        /// <summary>
        /// 子带更新文献文献ID
        /// </summary>
        [Column("PrimaryBibliographyId", DbType.String)]
        public Guid PrimaryBibliographyId
        {
            get;
            set;
        }

        /// <summary>
        /// 查询日期
        /// </summary>
        [Column("ReferDate", DbType.DateTime)]
        public DateTime ReferDate
        {
            // The three dates are non-nullable, so a new instance holds DateTime.MinValue in each
            // until a caller sets it.
            get;
            set;
        }

        /// <summary>
        /// 开始更新日期
        /// </summary>
        [Column("StartDate", DbType.DateTime)]
        public DateTime StartDate
        {
            get;
            set;
        }

        /// <summary>
        /// 完成日期
        /// </summary>
        [Column("CompleteDate", DbType.DateTime)]
        public DateTime CompleteDate
        {
            get;
            set;
        }

        /// <summary>
        /// 用户提出建议
        /// </summary>
        [Column("UserDate", DbType.String)]
        public String UserDate
        {
            get;
            set;
        }

        /// <summary>
        /// 更新状态
        /// </summary>
        [Column("State", DbType.Int32)]
        public BibliographyAutoUpdateState State
        {
            // Declared as Int32, so the column is described by the enum's underlying number rather
            // than its name; Rule below works the same way.
            get;
            set;
        }

        /// <summary>
        /// 任务次数
        /// </summary>
        [Column("JobNumber", DbType.Int32)]
        public int JobNumber
        {
            // Starts at 0 on a new instance; nothing in the model increments it.
            get;
            set;
        }
        /// <summary>
        /// 来源
        /// </summary>
        [Column("Souce", DbType.String)]
        public String Souce
        {
            get;
            set;
        }

        /// <summary>
        /// 更新策略
        /// </summary>
        [Column("Rule", DbType.Int32)]
        public BibliographyAutoUpdateRule Rule
        {
            get;
            set;
        }
        /// <summary>
        /// 所属库
        /// </summary>
        [Column("AccessDatabase", DbType.String)]
        public string AccessDatabase
        {
            get;
            set;
        }

    }
}
