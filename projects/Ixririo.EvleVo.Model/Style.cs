/*
 * Maps a row of the Style table to a plain entity with no logic. It links a style to a journal, a
 * user and a creator, and holds its type, name, template file name, timestamps and a deleted flag.
 */
using System;
using System.Data;
using System.Xml.Serialization;
using Ixririo.EvleVo.Model.Mapping;
using Ixririo.EvleVo.Model.RefStyle;

namespace Ixririo.EvleVo.Model
{
    /// <summary>
    /// StyleFile表的实体类
    /// </summary>
    [Serializable]
    [Table("Style")]
    public class Style
    {
        /// <summary>
        /// StyleId is the only column whose mapping carries the extra true flag.
        /// </summary>
        [Column("StyleId", DbType.Guid, true)]
        public Guid StyleId
        {
            get;
            set;
        }
        [Column("JournalId", DbType.Guid)]
        public Guid JournalId
        {
            get;
            set;
        }
        [Column("UserId", DbType.Guid)]
        public Guid UserId
        {
            get;
            set;
        }
        [Column("Type", DbType.String)]
        public StyleType Type
        {
            get;
            set;
        }
        [Column("Name", DbType.String)]
        public string Name
        {
            get;
            set;
        }
        [Column("TemplateFileName", DbType.String)]
        public string TemplateFileName
        {
            get;
            set;
        }
        [Column("DateCreated", DbType.DateTime)]
        public DateTime DateCreated
        {
            get;
            set;
        }
        [Column("LastUpdate", DbType.DateTime)]
        public DateTime LastUpdate
        {
            get;
            set;
        }
        /// <summary>
        /// Creater is a Guid separate from UserId; the two are independent and not kept in sync
        /// here.
        /// </summary>
        [Column("Creater", DbType.Guid)]
        public Guid Creater
        {
            get;
            set;
        }
        /// <summary>
        /// Deleted is a flag kept on the row; nothing here filters deleted styles out.
        /// </summary>
        [Column("Deleted", DbType.Boolean)]
        public bool Deleted
        {
            get;
            set;
        }
    }
}
