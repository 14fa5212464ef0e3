/*
 * Holds one city row with its province and country names, and is shaped for XmlSerializer: the
 * class maps to a root element named city, and each property maps to a camel-case child element.
 * Every member is a plain field behind a get/set property with no checks, so null strings and
 * Guid.Empty ids pass through unchanged.
 */
using System;
using System.Xml;
using System.Xml.Serialization;

namespace EvleVo.ProofRead.Model
{
    /// <summary>
    /// 对应City表的对象类
    /// </summary>
	[Serializable]
	[XmlRoot("city")]
    public class City
    {
        private Guid _cityId;
        private string _cityName;
        private string _cityEnName;
        private string _provinceName;
        private string _provinceEnName;
        private string _provinceShortName;
        private Guid _countryId;
        private string _countryName;

        [XmlElement("cityId")]
        public Guid CityId { get { return this._cityId; } set { _cityId = value; } }

        [XmlElement("cityName")]
        public string CityName { get { return this._cityName; } set { _cityName = value; } }

        [XmlElement("cityEnName")]
        public string CityEnName { get { return this._cityEnName; } set { _cityEnName = value; } }

        [XmlElement("provinceName")]
        public string ProvinceName { get { return this._provinceName; } set { _provinceName = value; } }

        [XmlElement("provinceEnName")]
        public string ProvinceEnName { get { return this._provinceEnName; } set { _provinceEnName = value; } }

        [XmlElement("provinceShortName")]
        public string ProvinceShortName { get { return this._provinceShortName; } set { _provinceShortName = value; } }

        [XmlElement("countryId")]
        public Guid CountryId { get { return this._countryId; } set { _countryId = value; } }

        /// <summary>
        /// CountryName has no XmlElement attribute, so XmlSerializer still writes it, but under the
        /// element name CountryName rather than a camel-case name like its neighbours.
        /// </summary>
        public string CountryName { get { return this._countryName; } set { _countryName = value; } }
    }
}
