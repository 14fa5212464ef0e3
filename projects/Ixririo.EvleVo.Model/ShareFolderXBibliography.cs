/*
 * Maps the relationship row linking a shared folder, a bibliography entry and a group; all three
 * ids carry the extra true argument, and Deleted stores an ItemDeleted value in a String column.
 */
using System;
using Ixririo.EvleVo.Model.Mapping;
using System.Data;
namespace Ixririo.EvleVo.Model
{
	[Table("Relationship-ShareFolder^Bibliography")]
	public class ShareFolderXBibliography
	{
		[Column("ShareFolderId", DbType.Guid, true)]
		public Guid ShareFolderId { get; set; }

		[Column("BibliographyId", DbType.Guid, true)]
		public Guid BibliographyId { get; set; }

        [Column("GroupId", DbType.Guid, true)]
        public Guid GroupId { get; set; }

		[Column("Deleted",DbType.String)]
		public ItemDeleted Deleted { get; set; }
	}
}
