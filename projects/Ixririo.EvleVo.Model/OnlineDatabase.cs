/*
 * Data record mapped to the OnlineDatabase table, and to XML with root element onlineDatabase in
 * its own XML namespace; each property has both a column and a camel-case element.
 */
using System;
using System.Data;
using System.Xml.Serialization;
using Ixririo.EvleVo.Model.Mapping;
namespace Ixririo.EvleVo.Model
{
    [Serializable]
    [Table("OnlineDatabase")]
    [XmlRoot("onlineDatabase", Namespace = "http://services.evlevo.com/Type/OnlineDatabase")]
    public class OnlineDatabase
    {
        /// <summary>
        /// Only the id column passes the extra true flag to Column.
        /// </summary>
        [XmlElement("onlineDatabaseId")]
        [Column("OnlineDatabaseId", DbType.Guid, true)]
        public Guid OnlineDatabaseId { get; set; }
        /// <summary>
        /// Kind is an enum stored in a String column, and XmlSerializer writes it by member name.
        /// </summary>
        [XmlElement("kind")]
        [Column("Kind", DbType.String)]
        public OnlineDatabaseType Kind { get; set; }
        [XmlElement("name")]
        [Column("Name", DbType.String)]
        public string Name { get; set; }
        [XmlElement("description")]
        [Column("Description", DbType.String)]
        public string Description { get; set; }
        [XmlElement("website")]
        [Column("Website", DbType.String)]
        public string Website { get; set; }
        [XmlElement("articleCount")]
        [Column("ArticleCount", DbType.Int32)]
        public int ArticleCount { get; set; }
        [XmlElement("journalCount")]
        [Column("JournalCount", DbType.Int32)]
        public int JournalCount { get; set; }
        [XmlElement("conferenceCount")]
        [Column("ConferenceCount", DbType.Int32)]
        public int ConferenceCount { get; set; }
        /// <summary>
        /// The property is a float while its column is declared Double, so whatever it holds is
        /// kept at single precision.
        /// </summary>
        [XmlElement("rating")]
        [Column("Rating", DbType.Double)]
        public float Rating { get; set; }
        [XmlElement("order")]
        [Column("Order", DbType.Int32)]
        public int Order { get; set; }
        [XmlElement("lastUpdate")]
        [Column("LastUpdate", DbType.DateTime)]
        public DateTime LastUpdate { get; set; }
        [XmlElement("dateCreated")]
        [Column("DateCreated", DbType.DateTime)]
        public DateTime DateCreated { get; set; }
    }
}
