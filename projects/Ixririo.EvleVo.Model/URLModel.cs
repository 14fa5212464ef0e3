/*
 * Maps a URL linked to a user and a bibliography entry onto the Url table, with its type as plain
 * text, an open-access flag, a hit count, timestamps and a Boolean deleted flag; only UrlId
 * carries the extra true argument.
 */
using System;
using Ixririo.EvleVo.Model.Mapping;
using System.Data;
namespace Ixririo.EvleVo.Model
{
	[Table("Url")]
	public class URLModel
	{
		[Column("UrlId", DbType.Guid, true)]
		public Guid UrlId { get; set; }

		[Column("Type",DbType.String)]
		public string Type { get; set; }

		[Column("UrlAddress",DbType.String)]
		public string UrlAddress { get; set; }
		
		[Column("OpenAccess", DbType.Boolean)]
		public bool OpenAccess { get; set; }

		[Column("UserId", DbType.Guid)]
		public Guid UserId { get; set; }
		
		[Column("BibliographyId",DbType.Guid)]
		public Guid BibliographyId { get; set; }

		[Column("Hits", DbType.Int32)]
		public int Hits { get; set; }
		
        [Column("DateCreated", DbType.DateTime)]
        public DateTime DateCreated { get; set; }
		
        [Column("LastUpdate",  DbType.DateTime)]
        public DateTime LastUpdate { get; set; }

		[Column("Deleted",  DbType.Boolean)]
		public bool Deleted { get; set; }	}
}
