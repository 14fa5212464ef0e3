/*
 * XML-serializable publisher record holding a Guid, current and former Chinese and English names,
 * and the Guid of its city, plus the city and country names. XmlRoot and XmlElement attributes fix
 * the element names for the first six properties.
 */
using System;
using System.Xml.Serialization;

namespace EvleVo.KMS.Clients.Model
{
    /// <summary>
    /// 出版机构模型
    /// </summary>
    [Serializable]
    [XmlRoot("publisher")]
    public class Publisher
    {
        /// <summary>
        /// 出版机构ID
        /// </summary>
        [XmlElement("publisherId")]
        public Guid PublisherId
        {
            get;
            set;
        }
        /// <summary>
        /// 出版机构中文名
        /// </summary>
        [XmlElement("publisherName")]
        public string PublisherName
        {
            get;
            set;
        }
        /// <summary>
        /// 出版机构英文名
        /// </summary>
        [XmlElement("publisherEnName")]
        public string PublisherEnName
        {
            get;
            set;
        }
        /// <summary>
        /// 出版机构曾用中文名
        /// </summary>
        [XmlElement("publisherOldName")]
        public string PublisherOldName
        {
            get;
            set;
        }
        /// <summary>
        /// 出版机构曾用英文名
        /// </summary>
        [XmlElement("publisherOldEnName")]
        public string PublisherOldEnName
        {
            get;
            set;
        }
        /// <summary>
        /// 出版机构所在城市ID
        /// </summary>
        [XmlElement("cityId")]
        public Guid CityId
        {
            // An absent cityId element leaves Guid.Empty; the city and country names below are not
            // filled from it here.
            get;
            set;
        }
        /// <summary>
        /// 出版机构所在城市中文名
        /// </summary>
        public string CityName
        {
            // CityName, CityEnName and CountryName carry no XmlElement attribute, so XmlSerializer
            // still writes them, under their property names.
            get;
            set;
        }
        /// <summary>
        /// 出版机构所在城市英文名
        /// </summary>
        public string CityEnName
        {
            get;
            set;
        }
        /// <summary>
        /// 出版机构所在国家中文名
        /// </summary>
        public string CountryName
        {
            get;
            set;
        }

    }
}
