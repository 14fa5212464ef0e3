using System;
using System.Data;
using Ixririo.EvleVo.Model;
using Ixririo.EvleVo.Model.Mapping;

namespace EvleVo.Proofread.Server.Common.Model
{
    /// <summary>
    /// 用户文件的存储
    /// </summary>
    [Serializable]
    [TableAttribute("Relationship_File^User")]
    public class UserFile
    {
        /// <summary>
        /// 文件编号
        /// </summary>
        [ColumnAttribute("FileId", DbType.Guid, true)]
        public Guid FileId { get; set; }
        /// <summary>
        /// 文件类型
        /// </summary>
        [ColumnAttribute("ContentType", DbType.String)]
        public string ContentType { get; set; }
        /// <summary>
        /// 文件名称
        /// </summary>
        [ColumnAttribute("Filename", DbType.String)]
        public string Filename { get; set; }
        /// <summary>
        /// 文件来源
        /// </summary>
        [ColumnAttribute("Source", DbType.String)]
        public Source Source { get; set; }
        /// <summary>
        /// 点击次数
        /// </summary>
        [ColumnAttribute("Hits", DbType.Int32)]
        public int Hits { get; set; }
        /// <summary>
        /// 用户ID
        /// </summary>
        [ColumnAttribute("UserId", DbType.Guid, true)]
        public Guid UserId { get; set; }
        /// <summary>
        /// 创建日期
        /// </summary>
        [ColumnAttribute("DateCreated", DbType.DateTime)]
        public DateTime DateCreated { get; set; }
    }
}
