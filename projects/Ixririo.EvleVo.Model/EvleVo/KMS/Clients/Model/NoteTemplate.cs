using System;
using System.Xml.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using Ixririo.EvleVo.Model;
using Ixririo.EvleVo.Model.Mapping;
using System.Data;

namespace EvleVo.KMS.Clients.Model
{
    /// <summary>
    /// Note template row, with Id mapped to NID. Content, SaveInt and SaveString carry no Column
    /// attribute, so they are not part of the column mapping. IsUsed is an int where 1 means
    /// selected and 0 means not selected.
    /// </summary>
    public class NoteTemplate
    {
        /// <summary>
        ///主键
        /// </summary>
        [Column("NID", DbType.Int32)]
        public int Id { get;  set; }
        /// <summary>
        /// /模板名称
        /// </summary>
        [Column("NTitle", DbType.String)]
        public string Title { get; set; }
        /// <summary>
        ///创建时间
        /// </summary>
        [Column("NCreateDate", DbType.DateTime)]
        public DateTime CreateDate { get; set; }
        /// <summary>
        ///最后修改时间
        /// </summary>
        [Column("NModifyDate", DbType.DateTime)]
        public DateTime ModifyDate { get; set; }
        /// <summary>
        /// 模板内容
        /// </summary>
        public string Content { get; set; }
        /// <summary>
        /// /模板描述
        /// </summary>
        [Column("NDescription", DbType.String)]
        public string Description { get; set; }
        /// <summary>
        /// 是否选用（1为被选用 0为未被选用）
        /// </summary>
        [Column("NIsUsed", DbType.Int32)]
        public int IsUsed { get; set; }
        /// <summary>
        /// 保留字段int型
        /// </summary>
        public int SaveInt { get; set; }
        /// <summary>
        /// 保留字段string型
        /// </summary>
        public string SaveString { get; set; }
    }
}
