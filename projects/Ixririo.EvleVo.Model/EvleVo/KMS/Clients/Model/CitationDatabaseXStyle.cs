/*
 * Maps one row of the relationship table between citation databases and styles. Each row pairs a
 * citation database id with a style id.
 */
using System;
using System.Data;
using Ixririo.EvleVo.Model.Mapping;

namespace EvleVo.KMS.Clients.Model
{
    [Serializable]
    [TableAttribute("RelationShip-CitationDatabase^Style")]
  public class CitationDatabaseXStyle
    {
        /// <summary>
        /// Property names for query terms.
        /// </summary>
        public static class FieldsName
        {
            /// <summary>
            /// Matches the column name on the CitationDatabaseId property below, so queries can
            /// name the column without a loose literal.
            /// </summary>
            public const string CitationDatabaseId = "CitationDatabaseId";
        }

        [ColumnAttribute("CitationDatabaseId", DbType.String, true)]
        public Guid CitationDatabaseId { get; set; }

        [ColumnAttribute("StyleId", DbType.String, true)]
        public Guid StyleId { get; set; }

    }
}
