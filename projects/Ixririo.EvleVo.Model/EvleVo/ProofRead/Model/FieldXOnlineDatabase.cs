/*
 * Links one field to one online database by their Guids, mapped both as a
 * Relationship-Field^OnlineDatabase table row and as a fieldXOnlineDatabase XML element.
 */
using System;
using Ixririo.EvleVo.Model.Mapping;
using System.Data;
using System.Xml.Serialization;

namespace EvleVo.ProofRead.Model
{
    [Serializable]
    [Table("Relationship-Field^OnlineDatabase")]
    [XmlRoot("fieldXOnlineDatabase")]
    public class FieldXOnlineDatabase
    {
        [Column("FieldId", DbType.String, true)]
        [XmlElement("fieldId")]
        public Guid FieldId { set; get; }

        [Column("OnlineDatabaseId", DbType.String, true)]
        [XmlElement("onlineDatabaseId")]
        public Guid OnlineDatabaseId { set; get; }
    }
}
