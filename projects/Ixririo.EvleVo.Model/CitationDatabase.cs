/*
 * Describes one citation database as a row of the CitationDatabase table, with each property
 * mapped to a column by its Column attribute. Counts and dates are plain values with no checks, so
 * ints start at 0 and DateTimes at DateTime.MinValue until they are set.
 */
using System;

using Ixririo.EvleVo.Model.Mapping;

namespace Ixririo.EvleVo.Model {
    [Serializable]
    [Table("CitationDatabase")]
    public class CitationDatabase {
        /// <summary>
        /// A Guid primary key, and the only column whose Column attribute passes true.
        /// </summary>
        [Column("CitationDatabaseId", System.Data.DbType.Guid, true)]
        public Guid CitationDatabaseId { get; set; }

        [Column("Name", System.Data.DbType.String)]
        public string Name { get; set; }

        [Column("Description", System.Data.DbType.String)]
        public string Description { get; set; }

        [Column("Website", System.Data.DbType.String)]
        public string Website { get; set; }

        /// <summary>
        /// 权重，用于记录中存在重复时，哪个记录为主记录的参考
        /// </summary>
        [Column("Coefficients", System.Data.DbType.Int16)]
        public short Coefficients { get; set; }

        /// <summary>
        /// 已知到的该数据库的文献数量
        /// </summary>
        [Column("ArticleCount", System.Data.DbType.Int32)]
        public int ArticleCount { get; set; }

        /// <summary>
        /// 已知到的该数据库内的期刊数量
        /// </summary>
        [Column("JournalCount", System.Data.DbType.Int32)]
        public int JournalCount { get; set; }

        /// <summary>
        /// 已知到的该数据库内的会议数量
        /// </summary>
        [Column("ConferenceCount", System.Data.DbType.Int32)]
        public int ConferenceCount { get; set; }

        /// <summary>
        /// 上次更新时间
        /// </summary>
        [Column("LastUpdate", System.Data.DbType.DateTime)]
        public DateTime LastUpdate { get; set; }


        [Column("DateCreated", System.Data.DbType.DateTime)]
        public DateTime DateCreated { get; set; }

        public CitationDatabase() { }
        /// <summary>
        /// Sets only the id. Every other property keeps its default, such as null strings and zero
        /// counts, until assigned.
        /// </summary>
        public CitationDatabase(Guid citationDatabaseId) {
            this.CitationDatabaseId = citationDatabaseId;
        }
    }
}
