/*
 * Maps a row of the Note table, tying a title and content to a bibliography entry and optionally
 * to a spot in a PDF identified by document hashes. No logic runs here; every property is a plain
 * auto-property.
 */
using Ixririo.EvleVo.Model.Mapping;
using System;
using System.Data;
using System.Xml.Serialization;

namespace Ixririo.EvleVo.Model
{
    /// <summary>
    /// 笔记的数据实体
    /// </summary>
    [Serializable]
    [Table("Note")]
    [XmlRoot(Namespace = "http://services.refdesk.example/Type/Note")]
    public class Note
    {
        [Column("NoteId", DbType.Guid, true)]
        public Guid NoteId { get; set; }

        [Column("Title", DbType.String)]
        public string Title { get; set; }

        [Column("Content", DbType.String)]
        public string Content { get; set; }

        [Column("BibliographyId", DbType.Guid)]
        public Guid BibliographyId { get; set; }

        [Column("Deleted", DbType.String)]
        public ItemDeleted Deleted { get; set; }

        [Column("DateCreated", DbType.DateTime)]
        public DateTime DateCreated { get; set; }

        [Column("LastUpdate", DbType.DateTime)]
        public DateTime LastUpdate { get; set; }
        /// <summary>
        /// pdf的页码
        /// </summary>
        public int PageIndex { get; set; }
        /// <summary>
        /// pdf上坐标
        /// </summary>
        public int CoordX { get; set; }
        /// <summary>
        /// pdf上坐标
        /// </summary>
        public int CoordY { get; set; }

        /// <summary>
        /// IsPDFNote sits next to PageIndex, CoordX and CoordY above, which carry no Column
        /// attribute, unlike IsPDFNote.
        /// </summary>
        [Column("IsPDFNote", DbType.Boolean)]
        public bool IsPDFNote
        {
            get;
            set;
        }

        /// <summary>
        /// DocumentMD5 and DocumentSHA1 are plain strings; nothing here computes or checks them.
        /// </summary>
        [Column("DocumentMD5", DbType.String)]
        public string DocumentMD5
        {
            get;
            set;
        }
        [Column("DocumentSHA1", DbType.String)]
        public string DocumentSHA1
        {
            get;
            set;
        }

        /// <summary>
        /// AttachInfo is raw bytes mapped as DbType.Binary, null until set; the array is held by
        /// reference, so changes made through it show on the entity.
        /// </summary>
        [Column("AttachInfo", DbType.Binary)]
        public byte[] AttachInfo
        {
            get;
            set;
        }

        /// <summary>
        /// 笔记模板编号
        /// </summary>
        public int NoteTemplateId { get; set; }
    }
}
