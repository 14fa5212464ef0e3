/*
 * Describes a country for XML serialization under a country root element, each property written to
 * a camel-case child element: id, Chinese name, English name, short name and ISO name.
 */
using System;
using System.Xml.Serialization;

namespace EvleVo.ProofRead.Model
{
    /// <summary>
    /// 国家
    /// </summary>
    [Serializable]
    [XmlRoot("country")]
    public class Country
    {
        #region property
        /// <summary>
        /// Id
        /// </summary>
        [XmlElement("countryId")]
        public Guid CountryId { get; set; }

        /// <summary>
        /// 中文名
        /// </summary>
        [XmlElement("countryName")]
        public string CountryName { get; set; }

        /// <summary>
        /// 英文名
        /// </summary>
        [XmlElement("countryEnName")]
        public string CountryEnName { get; set; }

        /// <summary>
        /// 国家简写
        /// </summary>
        [XmlElement("countryShortName")]
        public string CountryShortName { get; set; }

        /// <summary>
        /// The element name isoName, not the property name, must match the XML, so renaming ISOName
        /// alone keeps the format unchanged.
        /// </summary>
        [XmlElement("isoName")]
        public string ISOName { get; set; }
        #endregion
    }
}
