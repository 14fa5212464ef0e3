/*
 * XML-serializable city record whose XmlRoot and XmlElement attributes fix the element names used
 * when XmlSerializer reads or writes it. It holds Chinese and English city and province names, a
 * province short name and the Guid of the owning country.
 */
using System;

namespace EvleVo.KMS.Clients.Model
{
    /// <summary>
    /// 城市
    /// </summary>
    [Serializable]
    [System.Xml.Serialization.XmlRoot("city")]
    public class City
    {
        /// <summary>
        /// 城市Id 
        /// </summary>
        [System.Xml.Serialization.XmlElement("cityId")]
        public Guid CityId
        {
            // XmlSerializer writes a Guid in its string form, and an absent cityId element leaves
            // Guid.Empty.
            get;
            set;
        }
        /// <summary>
        /// 城市中文名
        /// </summary>
       [System.Xml.Serialization.XmlElement("cityName")]
        public string CityName
        {
            get;
            set;
        }
        /// <summary>
        /// 城市英文名
        /// </summary>
       [System.Xml.Serialization.XmlElement("cityEnName")]
        public string CityEnName
        {
            get;
            set;
        }
        /// <summary>
        /// 城市属省份中文名
        /// </summary>
        [System.Xml.Serialization.XmlElement("provinceName")]
        public string ProvinceName
        {
            get;
            set;
        }
        /// <summary>
        /// 城市属省份英文名
        /// </summary>
       [System.Xml.Serialization.XmlElement("provinceEnName")]
        public string ProvinceEnName
        {
            get;
            set;
        }
        /// <summary>
        /// 城市属省份缩写名(仅在中国有用)
        /// </summary>
        [System.Xml.Serialization.XmlElement("provinceShortName ")]
        public string ProvinceShortName
        {
            get;
            set;
        }
        /// <summary>
        /// 城市所属国家Id
        /// </summary>
        [System.Xml.Serialization.XmlElement("countryId")]
        public Guid CountryId
        {
            get;
            set;
        }
        /// <summary>
        /// Has no XmlElement attribute, so XmlSerializer still writes it, using the property name
        /// CountryName as the element name.
        /// </summary>
        public string CountryName
        {
            get;
            set;
        }
    }
}
