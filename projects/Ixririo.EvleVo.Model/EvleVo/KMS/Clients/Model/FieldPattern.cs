/*
 * Enum values that XmlSerializer reads and writes as the lowercase names set by XmlEnum.
 */
using System;
using System.Xml.Serialization;

namespace EvleVo.KMS.Clients.Model
{
    public enum FieldMatchMode
    {
        [XmlEnum("single")]
        Single = 0,

        [XmlEnum("multiple")]
        Multiple = 1
    }

    public enum FieldProcessing
    {
        [XmlEnum("none")]
        None = 0,

        /// <summary>
        /// The XML text must read exactly "removeHtml".
        /// </summary>
        [XmlEnum("removeHtml")]
        RemoveHtml = 1
    }
}
