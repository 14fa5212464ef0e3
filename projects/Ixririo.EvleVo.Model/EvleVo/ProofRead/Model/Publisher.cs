/*
 * Holds one publisher with current and former names in two languages and the Guid of its city,
 * shaped for XmlSerializer under a publisher root element. The city and country names sit beside
 * CityId as separate strings, and nothing here looks them up or keeps them in step with it.
 */
using System;
using System.Xml;
using System.Xml.Serialization;

namespace EvleVo.ProofRead.Model
{
    /// <summary>
    /// 出版社表对象
    /// </summary>
	[Serializable]
	[XmlRoot("publisher")]
    public class Publisher
    {
        private Guid _publisherId;
        private string _publisherName;
        private string _publisherEnName;
        private string _publisherOldName;
        private string _publisherOldEnName;
        private Guid _cityId;
        private string _cityName;
        private string _cityEnName;
        private string _countryName;

        [XmlElement("publisherId")]
        public Guid PublisherId { get { return this._publisherId; } set { _publisherId = value; } }

        [XmlElement("publisherName")]
        public string PublisherName { get { return this._publisherName; } set { _publisherName = value; } }

        [XmlElement("publisherEnName")]
        public string PublisherEnName { get { return this._publisherEnName; } set { _publisherEnName = value; } }

        [XmlElement("publisherOldName")]
        public string PublisherOldName { get { return this._publisherOldName; } set { _publisherOldName = value; } }

        [XmlElement("publisherOldEnName")]
        public string PublisherOldEnName { get { return this._publisherOldEnName; } set { _publisherOldEnName = value; } }

        [XmlElement("cityId")]
        public Guid CityId { get { return this._cityId; } set { _cityId = value; } }

        /// <summary>
        /// CityName, CityEnName and CountryName have no XmlElement attribute, so XmlSerializer
        /// still writes them, but under their property names rather than camel-case ones.
        /// </summary>
        public string CityName { get { return this._cityName; } set { _cityName = value; } }

        public string CityEnName { get { return this._cityEnName; } set { _cityEnName = value; } }

        public string CountryName { get { return this._countryName; } set { _countryName = value; } }
    }
}
