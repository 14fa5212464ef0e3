/*
 * Carries one journal's names under several citation conventions, together with two identifiers, a
 * custom-journal flag, and creation and update times. Every property has an XmlElement attribute
 * with a fixed camel-case name, and XmlRoot names the root journalName. Renaming a property
 * therefore leaves the XML unchanged, while editing one of these strings changes the XML format.
 */
using System.Xml.Serialization;
using Ixririo.EvleVo.Model.Mapping;
using System;

namespace EvleVo.KMS.Clients.Model
{
    /// <summary>
    /// Serializable affects only binary serialization; the XML shape comes from the XmlRoot and
    /// XmlElement attributes, and the dates come back as DateTime.MinValue when absent.
    /// </summary>
    [Serializable]
    [XmlRoot("journalName")]
    public class JournalName
    {
        /// <summary>
        /// 期刊的ID
        /// </summary>
        [XmlElement("journalId")]
        public Guid JournalId { get; set; }

        /// <summary>
        /// Nf数据中心期刊ID
        /// </summary>
        [XmlElement("nfJournalId")]
        public Guid NFJournalId { get; set; }

        /// <summary>
        /// 期刊全称
        /// </summary>
        [XmlElement("fullName")]
        public string FullName { get; set; }

        /// <summary>
        /// 期刊外文名
        /// </summary>
        [XmlElement("foreignName")]
        public string ForeignName { get; set; }

        /// <summary>
        /// 期刊APA规范名
        /// </summary>
        [XmlElement("apaName")]
        public string APAName { get; set; }


        /// <summary>
        /// 期刊ISO4规范名
        /// </summary>
        [XmlElement("iso4Name")]
        public string ISO4Name { get; set; }


        /// <summary>
        /// 期刊SCI规范名
        /// </summary>
        [XmlElement("sciName")]
        public string SCIName { get; set; }


        /// <summary>
        /// 期刊PubMed规范名
        /// </summary>
        [XmlElement("pubMedName")]
        public string PubMedName { get; set; }

       
        /// <summary>
        /// 是否自定义期刊
        /// </summary>
        [XmlElement("isSelf")]
        public bool IsSelf { get; set; }


        /// <summary>
        /// 期刊创建时间
        /// </summary>
        [XmlElement("dateCreated")]
        public System.DateTime DateCreated { get; set; }


        /// <summary>
        /// 期刊最后修改时间
        /// </summary>
        [XmlElement("lastUpdate")]
        public System.DateTime LastUpdate { get; set; }  
    }
}
