using System;
using System.Xml.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using Ixririo.EvleVo.Model;
using Ixririo.EvleVo.Model.Mapping;
using System.Data;

namespace EvleVo.KMS.Clients.Model
{
    /// <summary>
    /// 字段和样式对应关系类
    /// </summary>
    [Serializable]
    [Table("RelationShip-Field^Style")]
    public class FieldXStyle
    {
        /// <summary>
        /// Property names for query terms.
        /// </summary>
        public static class FieldsName
        {
            public const string FieldId = "FieldId";
        }

        /// <summary>
        /// 字段ID
        /// </summary>
        [Column("FieldId", DbType.String, true)]
        public Guid FieldId { get; set; }

        /// <summary>
        /// 样式ID
        /// </summary>
        [Column("StyleId", DbType.String, true)]
        public Guid StyleId { get; set; }
    }
}
