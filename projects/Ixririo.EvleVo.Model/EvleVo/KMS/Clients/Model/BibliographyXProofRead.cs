/*
 * Maps one row of the Relationship-Bibliography^ProofRead table linking a bibliography to a
 * proofreading job; the two Guid columns form the key together, and a text column names the
 * editors.
 */
using System;
using System.Data;
using Ixririo.EvleVo.Model.Mapping;


namespace EvleVo.KMS.Clients.Model
{
    /// <summary>
    /// 文件ID与文献索引关系
    /// </summary>
    [Serializable]
    [Table("Relationship-Bibliography^ProofRead")]
    public class BibliographyXProofRead
    {
        /// <summary>
        /// 标识文献索引(文献关系表ProofReadBIlliographyRelation中使用到的索引)[Primary key]
        /// </summary>
        [Column("BiliographyId", DbType.String, true)]
        public Guid BiliographyId
        {
            get;
            set;
        }

        /// <summary>
        /// 标识审校Id[Primary key]
        /// </summary>
        [Column("ProofReadId", DbType.String, true)]
        public Guid ProofReadId
        {
            get;
            set;
        }

        /// <summary>
        /// 校对人员
        /// </summary>
        [Column("EditorGroups", DbType.String, false)]
        public String EditorGroups
        {
            // Passes false explicitly, so this column is not part of the key.
            get;
            set;
        }

    }
}
