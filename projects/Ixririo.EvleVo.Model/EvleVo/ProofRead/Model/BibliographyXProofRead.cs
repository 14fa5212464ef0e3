/*
 * Maps one row of the Relationship-Bibliography^ProofRead link table: a bibliography Guid, a
 * proofread Guid and a string of editor groups.
 */
using System;
using System.Data;
using Ixririo.EvleVo.Model.Mapping;
using System.Data.SqlClient;

namespace EvleVo.ProofRead.Model
{
    [Serializable]
    [Table("Relationship-Bibliography^ProofRead")]
    public class BibliographyXProofRead
    {
        #region property

        /// <summary>
        /// The column string BiliographyId is what binds to the table, so it must stay spelled as
        /// the table has it even if the property is renamed.
        /// </summary>
        [Column("BiliographyId", DbType.String, true)]
        public Guid BiliographyId { get; set; }

        [Column("ProofReadId", DbType.String, true)]
        public Guid ProofReadId { get; set; }

        /// <summary>
        /// 编辑组
        /// </summary>
        [Column("EditorGroups", DbType.String, false)]
        public string EditorGroups { get; set; }

        #endregion
    }
}
