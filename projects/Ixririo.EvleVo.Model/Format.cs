using System;
using Ixririo.EvleVo.Model.Mapping;

namespace Ixririo.EvleVo.Model
{
    /// <summary>
    /// 数据格式对象模型
    /// </summary>
    [Serializable]
    [Table("Format")]
    public class Format
    {
        /// <summary>
        /// 数据格式编号
        /// </summary>
        [Column("FormatId", System.Data.DbType.Guid, true)]
        public Guid FormatId { get; set; }

        /// <summary>
        /// 数据格式名称
        /// </summary>
        [Column("Name", System.Data.DbType.String)]
        public string Name { get; set; }

        /// <summary>
        /// 数据格式内容
        /// </summary>
        [Column("Data", System.Data.DbType.String)]
        public string Data { get; set; }

        /// <summary>
        /// 建立者编号
        /// </summary>
        [Column("UserId", System.Data.DbType.Guid)]
        public Guid UserId { get; set; }

        /// <summary>
        /// 创建时间
        /// </summary>
        [Column("DateCreated", System.Data.DbType.DateTime)]
        public DateTime DateCreated { get; set; }

        /// <summary>
        /// 最近的一次修改时间
        /// </summary>
        [Column("LastUpdate", System.Data.DbType.DateTime)]
        public DateTime LastUpdate { get; set; }
    }
}
