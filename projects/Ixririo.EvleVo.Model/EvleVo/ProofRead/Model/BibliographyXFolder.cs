/*
 * Maps one row of the Relationship-Bibliography^Folder link table, pairing a bibliography Guid
 * with a folder Guid, both declared as DbType.String.
 */
using System;
using Ixririo.EvleVo.Model.Mapping;
using System.Data;
using Ixririo.EvleVo.Model;

namespace EvleVo.ProofRead.Model
{
    [Serializable]
    [Table("Relationship-Bibliography^Folder")]
    public class BibliographyXFolder
    {
        [Column("BibliographyId", DbType.String, true)]
        public Guid BibliographyId { get; set; }

        [Column("FolderId", DbType.String, true)]
        public Guid FolderId { get; set; }
    }
}
