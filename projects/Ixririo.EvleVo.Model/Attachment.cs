/*
 * Describes a reference attachment row whose properties map to columns of the Attachment table
 * through Table and Column attributes, and serializes itself by reflection over properties.
 * GetObjectData writes every public property whose current value is non-null under the property's
 * own name, and the serialization constructor reads each property back by that same name, so the
 * two must keep matching names. The protected copy constructor copies public property values from
 * another instance the same way. All three walk GetType().GetProperties(), so properties added by
 * a subclass are included, and both constructors swallow per-property failures, leaving that
 * property at its default.
 */
using System;
using Ixririo.EvleVo.Model.Mapping;
using System.Data;
using System.Xml.Serialization;
using System.Runtime.Serialization;

namespace Ixririo.EvleVo.Model
{
    /// <summary>
    /// 参考文献附件
    /// </summary>
    [Serializable]
    [Table("Attachment")]
    [XmlRoot(Namespace = "http://services.example/Type/Attachment")]
    public class Attachment:ISerializable
    {
        /// <summary>
        /// 附件ID
        /// </summary>
        [Column("AttachmentId", DbType.Guid, true)]
        public Guid AttachmentId { get; set; }

        /// <summary>
        /// 附件显示名称
        /// </summary>
        [Column("Title", DbType.String)]
        public string Title { get; set; }

        /// <summary>
        /// 附件类型
        /// </summary>
        [Column("Type",DbType.String)]
        public AttachmentType Type { get; set; }

        /// <summary>
        /// 附件地址 文件附件：URL地址 克隆本地服务器附件（web文件夹）
        /// </summary>
        [Column("Address", DbType.String)]
        public string Address { get; set; }

        /// <summary>
        /// 附件大小
        /// </summary>
        [Column("Size", DbType.Int32)]
        public int? Size { get; set; }

        /// <summary>
        /// 附件打开次数
        /// </summary>
        [Column("OpenCount", DbType.Int32)]
        public int OpenCount { get; set; }

        /// <summary>
        /// 参考文献ID
        /// </summary>
        [Column("BibliographyId", DbType.Guid)]
        public Guid BibliographyId { get; set; }
       
        /// <summary>
        /// 附件是否删除
        /// </summary>
        [Column("Deleted", DbType.String)]
        public ItemDeleted Deleted { get; set; }

        /// <summary>
        /// 最后更新时间
        /// </summary>
        [Column("LastUpdate", DbType.DateTime)]
		public DateTime LastUpdate { get; set; }
        
        /// <summary>
        /// 创建时间
        /// </summary>
        [Column("DateCreated", DbType.DateTime)]
        public DateTime DateCreated { get; set; }

        /// <summary>
        /// 最后打开时间
        /// </summary>
        [Column("LastAccessTime", DbType.DateTime)]
        public DateTime? LastAccessTime { get; set; }

        #region 构造
        /// <summary>
        /// 默认构造
        /// </summary>
        public Attachment() { }
        #endregion
        #region  克隆构造方法
        /// <summary>
        /// 克隆构造方法
        /// </summary>
        /// <param name="attachment"></param>
        protected Attachment(Attachment attachment)
        {
            // Properties are taken from the runtime type of the new object; if the source is a
            // plain Attachment while this is a subclass, reading a subclass-only property throws
            // and that property keeps its default, and a null source makes every read throw.
            // Values are assigned as read, so reference-typed values end up shared by both
            // objects.
            foreach (System.Reflection.PropertyInfo PropertyInfo1 in this.GetType().GetProperties())
            {
                // The try sits inside the loop so one property that cannot be read or set, such as
                // one without a setter, does not stop the remaining ones from being copied.
                try
                {
                    object Value = PropertyInfo1.GetValue(attachment, null);
                    PropertyInfo1.SetValue(this, Value, null);
                }
                catch
                {
                }
            }
        }
        #endregion
        #region 序列化构造方法
        /// <summary>
        /// 序列化构造方法
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        protected Attachment(SerializationInfo info, StreamingContext context)
        {
            // The null check runs before the loop, where exceptions are otherwise swallowed, so a
            // null info is the one failure the caller sees.
            if (info == null) { throw new ArgumentNullException("info"); }
            string Name;
            object Value;
            foreach (System.Reflection.PropertyInfo p in this.GetType().GetProperties())
            {
                try
                {
                    Name = p.Name;
                    // A nullable property is rebuilt by reading the stored entry as the underlying
                    // type; any failure, including a missing entry, leaves the property null.
                    if (p.PropertyType.Name == "Nullable`1" && p.PropertyType.GetGenericArguments().Length == 1)
                    {
                        Type dataType = p.PropertyType.GetGenericArguments()[0];
                        System.Reflection.MethodInfo Parse = dataType.GetMethod("Parse", new Type[] { typeof(string) });

                        Value = info.GetValue(Name, dataType);
                    }
                    else
                    {
                        // Non-nullable properties are requested as their own type; a property that
                        // was null when written, such as an unset Title, has no entry, so the read
                        // throws and the property stays null.
                        Value = info.GetValue(Name, p.PropertyType);
                    }
                    p.SetValue(this, Value, null);
                }
                catch
                {
                }
            }
        }
        #endregion
        #region 获取序列化值
        /// <summary>
        /// 获得序列化值
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            if (info == null) { throw new ArgumentNullException("info"); }
            string Name;
            object Value;
            foreach (System.Reflection.PropertyInfo p in this.GetType().GetProperties())
            {
                Name = p.Name;
                Value = p.GetValue(this, null);
                // Null values are left out instead of written as null, which is why the reader
                // must tolerate missing entries; a Size of null, for instance, produces no Size
                // entry.
                if (Value != null)
                {
                    info.AddValue(Name, Value);
                }
            }
        }
        #endregion
    }
}
