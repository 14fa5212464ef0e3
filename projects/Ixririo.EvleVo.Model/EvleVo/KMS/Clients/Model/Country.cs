/*
 * XML-serializable country record whose XmlRoot and XmlElement attributes set the element names
 * XmlSerializer uses; it holds a Guid plus Chinese, English, short and ISO names, all plain
 * strings with no checks.
 */
using System;
using System.Xml.Serialization;

namespace EvleVo.KMS.Clients.Model
{
    /// <summary>
    /// 国家模型
    /// </summary>
    [Serializable]
    [XmlRoot("country")]
    public class Country
    {
        /// <summary>
        /// 国家Id 
        /// </summary>
        [XmlElement("countryId")]
        public Guid CountryId
        {
            // An absent countryId element leaves Guid.Empty, the same value City.CountryId holds
            // when unset.
            get;
            set;
        }

        /// <summary>
        /// 国家中文名
        /// </summary>
        [XmlElement("countryName")]
        public string CountryName
        {
            get;
            set;
        }

        /// <summary>
        /// 国家英文名
        /// </summary>
        [XmlElement("countryEnName")]
        public string CountryEnName
        {
            get;
            set;
        }
        /// <summary>
        /// 国家缩写名
        /// </summary>
        [XmlElement("countryShortName")]
        public string CountryShortName
        {
            get;
            set;
        }
        /// <summary>
        /// ISO格式国家名
        /// </summary>
        [XmlElement("isoName")]
        public string ISOName
        {
            get;
            set;
        }
    }
}
