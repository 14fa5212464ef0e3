using System;
using Ixririo.EvleVo.Model.Mapping;
using System.Data;

namespace Ixririo.EvleVo.Model
{
    /// <summary>
    /// 文件
    /// </summary>
    [Table("File")]
    [Serializable()]
    public class File
    {
        /// <summary>
        /// 文件ID
        /// </summary>
        [Column("FileId", DbType.Guid, true)]
        public Guid FileId { get; set; }

        /// <summary>
        /// 文件大小
        /// </summary>
        [Column("Size", DbType.Int32)]
        public int Size { get; set; }

        /// <summary>
        /// 文件的MD5值
        /// </summary>
        [Column("MD5", DbType.String)]
        public string MD5 { get; set; }

        /// <summary>
        /// 文件的SHA1值
        /// </summary>
        [Column("SHA1", DbType.String)]
        public string SHA1 { get; set; }
    }
}
