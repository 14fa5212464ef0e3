/*
 * Maps one row of the Version table, a version string and its creation date, through Column
 * attributes.
 */
using System;
using System.Xml.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using Ixririo.EvleVo.Model;
using Ixririo.EvleVo.Model.Mapping;
using System.Data;

namespace EvleVo.KMS.Clients.Model
{
    [Serializable]
    [Table("Version")]
    public class VersionModel
    {
        [Column("Version", DbType.String, true)]
        public string Version { get; set; }

        [Column("CreateDate", DbType.DateTime)]
        public DateTime CreateDate { get; set; }
    }
}
