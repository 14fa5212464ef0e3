using System;
using System.Xml.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using Ixririo.EvleVo.Model;
using Ixririo.EvleVo.Model.Mapping;
using System.Data;

namespace EvleVo.KMS.Clients.Model
{
    /// <summary>
    /// 文献与关键词关系表
    /// </summary>
    [Serializable]
    [Table("Relationship-Bibliography^Keyword")]

    public class BibliographyXKeyword
    {
        /// <summary>
        /// 文献ID
        /// </summary>
        [Column("BibliographyId", DbType.String, true)]
        public Guid BibliographyId { get; set; }

        /// <summary>
        /// 关键词ID
        /// </summary>
        [Column("KeywordId", DbType.String, true)]
        public Guid KeywordId { get; set; }

        /// <summary>
        /// 排序号(区分外文和非外文)
        /// </summary>
        [Column("Order", DbType.Int32, true)]
        public int Order { get; set; }

        /// <summary>
        /// 保留字段
        /// </summary>
        [Column("IsForeign", DbType.Boolean, true)]
        public bool IsForeign { get; set; }
    }
}
