/*
 * Maps one row of the Version table: the version number, kept as an unparsed string, and its
 * creation time in the CreateDate column.
 */
using System;
using System.Xml.Serialization;
using Ixririo.EvleVo.Model.Mapping;
using System.Data;

namespace EvleVo.ProofRead.Model
{
    [Serializable]
    [Table("Version")]
    public class VersionModel
    {
        /// <summary>
        /// 版本号
        /// </summary>
        [Column("Version", DbType.String, true)]
        public string Version { get; set; }
        /// <summary>
        /// 创建时间
        /// </summary>
        [Column("CreateDate", DbType.DateTime)]
        public DateTime CreateDate { get; set; }
    }
}
