namespace Ixririo.EvleVo.Model
{
    using System;
    using System.Data;
    using System.Xml.Serialization;

    using Ixririo.EvleVo.Model.Mapping;

    /// <summary>
    /// 文件夹
    /// </summary>
    [Serializable]
    [XmlRoot(Namespace = "http://services.example/Type/Folder")]
    [Table("Folder")]
    public class Folder
    {
        #region -----------属性-----------

        /// <summary>
        /// 文件夹Id
        /// </summary>
        [Column("FolderId", DbType.Guid, true)]
        public Guid FolderId
        {
            // Key column.
            get;
            set;
        }

        /// <summary>
        /// 名称
        /// </summary>
        [Column("Name", DbType.String)]
        public string Name
        {
            get;
            set;
        }

        /// <summary>
        /// 描述
        /// </summary>
        [Column("Description", DbType.String)]
        public string Description
        {
            get;
            set;
        }

        /// <summary>
        /// 排序
        /// </summary>
        [Column("Order", DbType.Int32)]
        public int Order
        {
            // Position among sibling folders under the same ParentId.
            get;
            set;
        }

        /// <summary>
        /// 父文件夹
        /// </summary>
        [Column("ParentId", DbType.Guid)]
        public Guid ParentId
        {
            // A Guid, not nullable, so a top-level folder needs some agreed parent value to mark
            // it.
            get;
            set;
        }

        /// <summary>
        /// 用户Id
        /// </summary>
        [Column("UserId", DbType.Guid)]
        public Guid UserId
        {
            get;
            set;
        }

        /// <summary>
        /// 共享属性
        /// </summary>
        [Column("Shared", DbType.Boolean)]
        public bool Shared
        {
            get;
            set;
        }

        /// <summary>
        /// 已删除
        /// </summary>
        [Column("Deleted", DbType.String)]
        public ItemDeleted Deleted
        {
            get;
            set;
        }

        /// <summary>
        /// 创建日期时间
        /// </summary>
        [Column("DateCreated", DbType.DateTime)]
        public DateTime DateCreated
        {
            get;
            set;
        }

        /// <summary>
        /// 最近更新日期时间
        /// </summary>
        [Column("LastUpdate", DbType.DateTime)]
        public DateTime LastUpdate
        {
            get;
            set;
        }

        /// <summary>
        /// 文件夹的特性
        /// </summary>
        [Column("Settings", DbType.Binary)]
        public byte[] Settings
        {
            // Stored as raw bytes under a DbType.Binary column; the layout is set by whoever writes
            // it.
            get;
            set;
        }

        /// <summary>
        /// 时间戳：(某个分支上的)内容以及特性改变都会引起此属性的变化（用于同步标识）
        /// </summary>
        [Column("Timestamp", DbType.DateTime)]
        public DateTime Timestamp
        {
            // Per the existing comment, any change to contents or settings must move this value,
            // or syncing will miss the change.
            get;
            set;
        }
        #endregion
    }
}
