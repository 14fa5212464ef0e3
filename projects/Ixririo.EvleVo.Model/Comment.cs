/*
 * Plain mapping of a note on a bibliography entry, owned by a user, onto the Comment table through
 * Table and Column attributes.
 */
using System;
using Ixririo.EvleVo.Model.Mapping;
using System.Data;

namespace Ixririo.EvleVo.Model
{
    /// <summary>
    /// 备注对象
    /// </summary>
    [Table("Comment")]
    [Serializable]
    public class Comment
    {
        /// <summary>
        /// The extra true argument is given only to this identifier column, as the identifier
        /// columns of the other mapped tables also receive it.
        /// </summary>
        [Column("CommentId", DbType.Guid, true)]
        public Guid CommentId { get; set; }

        /// <summary>
        /// 备注内容
        /// </summary>
        [Column("Content", DbType.String)]
        public string Content { get; set; }

        /// <summary>
        /// 备注的参考文献的ID
        /// </summary>
        [Column("BibliographyId", DbType.Guid)]
        public Guid BibliographyId { get; set; }

        /// <summary>
        /// 归属 用户
        /// </summary>
        [Column("UserId", DbType.Guid)]
        public Guid UserId { get; set; }

        /// <summary>
        /// Deletion is a Boolean column here, unlike Attachment, which stores an ItemDeleted value
        /// in a String column.
        /// </summary>
        [Column("Deleted", DbType.Boolean)]
        public bool Deleted { get; set; }

        /// <summary>
        /// 创建时间
        /// </summary>
        [Column("DateCreated", DbType.DateTime)]
        public DateTime DateCreated { get; set; }
        /// <summary>
        /// 最后更新时间
        /// </summary>
        [Column("LastUpdate", DbType.DateTime)]
        public DateTime LastUpdate { get; set; }


    }
}
