/*
 * Data record for the Keyword table with an id, a name, a second name and a flag. Only KeywordId
 * passes the extra true flag to Column, and there is no XML or custom serialization code.
 */
using System;
using System.Data;
using Ixririo.EvleVo.Model.Mapping;
namespace Ixririo.EvleVo.Model
{
    [Serializable]
    [Table("Keyword")]
    public class Keyword
    {
        [Column("KeywordId", DbType.Guid, true)]
        public Guid KeywordId { get; set; }
        [Column("Name", DbType.String)]
        public string Name { get; set; }
        [Column("ForeignName", DbType.String)]
        public string ForeignName { get; set; }
        [Column("IsTopic", DbType.Boolean)]
        public bool IsTopic { get; set; }
    }
}
