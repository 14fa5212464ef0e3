/*
 * Data record mapped to the Field table through the Table and Column attributes, and to XML with
 * root element field and camel-case element names; every property maps under both schemes.
 */
using System;
using System.Data;
using System.Xml.Serialization;
using Ixririo.EvleVo.Model.Mapping;
namespace Ixririo.EvleVo.Model
{
    [Serializable]
    [XmlRoot("field")]
    [Table("Field")]
    public class Field
    {
        /// <summary>
        /// Property names for query terms.
        /// </summary>
        public static class FieldName
        {
            /// <summary>
            /// The constant equals both the property name and its column name.
            /// </summary>
            public const string FieldId = "FieldId";
        }

        /// <summary>
        /// Only this column passes the extra true flag to Column.
        /// </summary>
        [Column("FieldId", DbType.Guid, true)]
        [XmlElement("fieldId")]
        public Guid FieldId { get; set; }
        [Column("Name", DbType.String)]
        [XmlElement("name")]
        public string Name { get; set; }
        [XmlElement("description")]
        [Column("Description", DbType.String)]
        public string Description { get; set; }
        [Column("ArticleCount", DbType.Int32)]
        [XmlElement("articleCount")]
        public int ArticleCount { get; set; }
        [XmlElement("journalCount")]
        [Column("JournalCount", DbType.Int32)]
        public int JournalCount { get; set; }
        [Column("ConferenceCount", DbType.Int32)]
        [XmlElement("conferenceCount")]
        public int ConferenceCount { get; set; }
        /// <summary>
        /// ParentId is not nullable, so an unset value is Guid.Empty.
        /// </summary>
        [XmlElement("parentId")]
        [Column("ParentId", DbType.Guid)]
        public Guid ParentId { get; set; }
        [XmlElement("order")]
        [Column("Order", DbType.Int32)]
        public int Order { get; set; }
    }
}
