/*
 * Describes a unit that grants degrees, with its names and its city. XmlRoot and XmlElement fix
 * camel-case XML names for the unit's identifier, names and city id. CityName, CityEnName and
 * CountryName have no XmlElement attribute, so XmlSerializer writes them under their property
 * names.
 */
using System;
using System.Xml.Serialization;
using Ixririo.EvleVo.Model.Mapping;

namespace EvleVo.KMS.Clients.Model
{
    [Serializable]
    [XmlRoot("grantDrgreeUnit")]
    public class GrantDrgreeUnit
    {
        /// <summary>
        /// 授予学位单位的ID
        /// </summary>
        [XmlElement("grantDrgreeUnitId")]
        public Guid GrantDrgreeUnitId { get; set; }

        /// <summary>
        /// 认定学位单位名称
        /// </summary>
        [XmlElement("grantDrgreeUnitName")]
        public string GrantDrgreeUnitName { get; set; }

        /// <summary>
        /// 认定学位英文名称
        /// </summary>
        [XmlElement("grantDrgreeUnitEnName")]
        public string GrantDrgreeUnitEnName { get; set; }

        /// <summary>
        /// 城市Id
        /// </summary>
        [XmlElement("cityId")]
        public Guid CityId { get; set; }

        /// <summary>
        /// 城市标准名
        /// </summary>
        public string CityName { get; set; }

        /// <summary>
        /// 城市英文标准名
        /// </summary>
        public string CityEnName { get; set; }

        /// <summary>
        /// 城市国家名
        /// </summary>
        public string CountryName { get; set; }

    }
}
