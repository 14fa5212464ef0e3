/*
 * Holds one file attached to a news item: its bytes, content type, name, size and download count.
 * It is mapped to the NewsAttachment table and tied to its item through NewsId. One reflection
 * pattern drives copying and serialization. A protected constructor copies each public property
 * from another attachment, GetObjectData writes the non-null properties by name, and the
 * SerializationInfo constructor reads those names back. Failures in either constructor are caught
 * one property at a time, so a property that cannot be read keeps its default.
 */
using System;
using System.Reflection;
using System.Runtime.Serialization;
using Ixririo.EvleVo.Model.Mapping;
using System.Security.Permissions;

namespace Ixririo.EvleVo.Model
{
    /// <summary>
    /// 资讯附件对象模型类
    /// </summary>
    [Serializable]
    [Table("NewsAttachment")]
    public class NewsAttachment
    {
        [Column("NewsAttachmentId", System.Data.DbType.Guid)]
        public Guid NewsAttachmentId { get; set; }

        /// <summary>
        /// 附件内容类型
        /// </summary>
        [Column("ContentType", System.Data.DbType.String)]
        public string ContentType { get; set; }

        /// <summary>
        /// 附件大小
        /// </summary>
        [Column("Size", System.Data.DbType.Int32)]
        public int Size { get; set; }

        /// <summary>
        /// 附件名称
        /// </summary>
        [Column("Filename", System.Data.DbType.String)]
        public string FileName { get; set; }

        /// <summary>
        /// 附件数据
        /// </summary>
        [Column("Data", System.Data.DbType.Binary)]
        public byte[] Data { get; set; }

        /// <summary>
        /// 关联的资讯编号
        /// </summary>
        [Column("NewsId", System.Data.DbType.Guid)]
        public Guid NewsId { get; set; }

        /// <summary>
        /// 下载量
        /// </summary>
        [Column("Hits", System.Data.DbType.Int32)]
        public int Hits { get; set; }

        #region 使用基类提供的成员

        /// <summary>
        /// 资讯附件创建日期
        /// </summary>
        [Column("DateCreated", System.Data.DbType.DateTime)]
        public DateTime DateCreated { get; set; }

        /// <summary>
        /// 资讯附件更新日期
        /// </summary>
        [Column("LastUpdate", System.Data.DbType.DateTime)]
        public DateTime LastUpdate { get; set; }

        /// <summary>
        /// Deleted is a bool, so GetObjectData always writes it. It is false on a new attachment.
        /// </summary>
        [Column("Deleted", System.Data.DbType.Boolean)]
        public bool Deleted { get; set; }

        #endregion

        #region Copy and Serialize and deserialize

        /// <summary>
        /// Kept because declaring the protected constructors removes the implicit parameterless
        /// one.
        /// </summary>
        public NewsAttachment() { }

        /// <summary>
        /// 克隆一个NewsAttachment对象
        /// </summary>
        /// <param name="newsAttachment">资讯附件信息</param>
        protected NewsAttachment(NewsAttachment newsAttachment)
        {

            // Values are assigned, not cloned, so the copy shares the same Data byte array with
            // its source.
            foreach (PropertyInfo pro in GetType().GetProperties())
            {
                try
                {
                    string name = pro.Name;
                    object value = pro.GetValue(newsAttachment, null);
                    pro.SetValue(this, value, null);
                }
                catch { continue; }
            }
        }

        //定义构造方法，在反序列化时调用该方法   
        //这里的protected修饰符对于sealed类是不适用的   
        protected NewsAttachment(SerializationInfo info, StreamingContext context)
        {
            if (info == null)
                throw new ArgumentNullException("info");

            foreach (PropertyInfo pro in GetType().GetProperties())
            {
                try
                {
                    string name = pro.Name;
                    object value;
                    // No property here is Nullable<T>. Size and Hits are plain int, so each
                    // property takes the else branch.
                    if (pro.PropertyType.Name == "Nullable`1" && pro.PropertyType.GetGenericArguments().Length == 1)
                    {
                        System.Type t = pro.PropertyType.GetGenericArguments()[0];
                        MethodInfo mi = t.GetMethod("Parse", new System.Type[] { typeof(string) });
                        // Would pass the stored value to the underlying type's Parse(string). Any
                        // failure, including a value that is not a string, is caught, and the
                        // property stays null.
                        value = mi.Invoke(null, new object[] { info.GetValue(name, typeof(object)) });
                    }
                    else
                    {
                        // If Data, FileName or ContentType was null when written, its name is
                        // missing. GetValue throws, and the catch leaves that property null.
                        value = info.GetValue(name, pro.PropertyType);
                    }
                    pro.SetValue(this, value, null);
                }
                catch { continue; }
            }
        }

        //定义GetObjectData方法，该方法在序列化时被调用   
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            if (info == null)
                throw new ArgumentNullException("info");

            // Value-type properties such as Size, Hits, the ids and the dates are never null, so
            // they are always written.
            foreach (PropertyInfo pro in GetType().GetProperties())
            {
                string name = pro.Name;
                object value = pro.GetValue(this, null);
                // Skipped nulls produce no entry, which matches the reader's rule that a missing
                // name leaves the property null.
                if (value == null) continue;
                info.AddValue(name, value);
            }
        }
        #endregion
    }
}
