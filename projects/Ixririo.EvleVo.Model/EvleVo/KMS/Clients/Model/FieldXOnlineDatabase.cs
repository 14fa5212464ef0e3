/*
 * Links one field to one online database as a row of the relationship table. The same object also
 * serializes to XML, under lowercase element names.
 */
using System;
using System.Data;
using System.Xml.Serialization;
using Ixririo.EvleVo.Model.Mapping;

namespace EvleVo.KMS.Clients.Model
{
    [Serializable]
    [XmlRoot("fieldXOnlineDatabase")]
    [TableAttribute("Relationship-Field^OnlineDatabase")]
    public class FieldXOnlineDatabase
    {
        /// <summary>
        /// Property names for query terms.
        /// </summary>
        public static class FieldName
        {
            /// <summary>
            /// These constants repeat the column names given to the ColumnAttribute below, so
            /// change both together.
            /// </summary>
            public const string FieldId = "FieldId";
            public const string OnlineDatabaseId = "OnlineDatabaseId";
        }

        [ColumnAttribute("FieldId", DbType.String, true)]
        [XmlElement("fieldId")]
        public Guid FieldId { get; set; }

        [ColumnAttribute("OnlineDatabaseId", DbType.String, true)]
        [XmlElement("onlineDatabaseId")]
        public Guid OnlineDatabaseId { get; set; }

    }
}
