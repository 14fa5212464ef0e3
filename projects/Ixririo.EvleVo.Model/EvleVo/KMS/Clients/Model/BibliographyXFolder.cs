/*
 * Maps one row of the Relationship-Bibliography^Folder table that places a bibliography in a
 * folder; both Guid columns pass true as the key flag, so a row is identified by the pair
 * together.
 */
using System;
using System.Data;
using Ixririo.EvleVo.Model.Mapping;

namespace EvleVo.KMS.Clients.Model
{
    /// <summary>
    /// BibliographyXFolder
    /// </summary>
    [Serializable]
    [Table("Relationship-Bibliography^Folder")]
    public class BibliographyXFolder
    {
        /// <summary>
        /// 标识文献索引(文献关系表FolderBibliographyRelation中使用到的索引)[Primary key]
        /// </summary>
        [Column("BibliographyId", DbType.String, true)]
        public Guid BibliographyId
        {
            get;
            set;
        }

        /// <summary>
        /// 文件夹ID(该文献索引所属的文件夹标识)[Primary key]
        /// </summary>
        [Column("FolderId", DbType.String, true)]
        public Guid FolderId
        {
            get;
            set;
        }
    }
}
