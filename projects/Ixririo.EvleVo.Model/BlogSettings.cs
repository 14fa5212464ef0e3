/*
 * Holds one user's blog settings as properties whose Column attributes give the column name and
 * DbType, and for UserId the primary-key flag. It implements ISerializable by reflection.
 * GetObjectData writes each public property that is not null under its own name, and the protected
 * serialization constructor reads each one back by that name. A protected copy constructor copies
 * the public properties from another instance in the same way.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Reflection;

using Ixririo.EvleVo.Model.Mapping;
using System.Drawing;

namespace Ixririo.EvleVo.Model {
    /// <summary>
    /// 作为blog的设置存储
    /// </summary>
    [Serializable]
    [Table("BlogSettings")]
    public class BlogSettings : ISerializable {
        [Column("UserId", System.Data.DbType.Guid, true)]
        public Guid UserId { get; set; }

        [Column("Title", System.Data.DbType.String)]
        public string Title { get; set; }

        [Column("Description", System.Data.DbType.String)]
        public string Description { get; set; }

        [Column("Logo", System.Data.DbType.Binary)]
        public Image Logo { get; set; }

        [Column("Domain", System.Data.DbType.String)]
        public string Domain { get; set; }

        [Column("Theme", System.Data.DbType.String)]
        public string Theme { get; set; }

        [Column("Stylesheet", System.Data.DbType.String)]
        public string Stylesheet { get; set; }

        [Column("Hits", System.Data.DbType.Int32)]
        public int Hits { get; set; }

        [Column("DateCreated", System.Data.DbType.DateTime)]
        public DateTime DateCreated { get; set; }

        public BlogSettings() { }

        /// <summary>
        /// Walks this.GetType()'s public properties, so a copy made for a subclass also reads the
        /// subclass properties from the source. Any read or write that throws, including every read
        /// when blogsettings is null, is swallowed, and that property keeps its default. Reference
        /// values such as Logo end up shared, not cloned.
        /// </summary>
        protected BlogSettings(BlogSettings blogsettings) {
            foreach (PropertyInfo info in this.GetType().GetProperties()) {
                try {
                    Object val = info.GetValue(blogsettings, null);
                    info.SetValue(this, val, null);
                }
                catch {
                }
            }
        }

        /// <summary>
        /// A property that GetObjectData skipped because it was null has no entry, so GetValue
        /// throws, the catch swallows the exception, and the property stays null.
        /// </summary>
        protected BlogSettings(SerializationInfo info, StreamingContext context) {
            if (info == null) {
                throw new ArgumentNullException("info");
            }

            foreach (PropertyInfo propertyInfo in this.GetType().GetProperties()) {
                try {
                    string propertyName = propertyInfo.Name;
                    object val;
                    // A Nullable<T> property is rebuilt by handing the stored value to T's static
                    // Parse(string). No property declared here is Nullable, so they all take the
                    // typed GetValue branch.
                    if (propertyInfo.PropertyType.Name == "Nullable`1" && propertyInfo.PropertyType.GetGenericArguments().Length == 1) {
                        //取得泛型参数类型
                        Type g = propertyInfo.PropertyType.GetGenericArguments()[0];
                        MethodInfo methodInfo = g.GetMethod("Parse", new Type[] { typeof(string) });
                        val = methodInfo.Invoke(null, new object[] { info.GetValue(propertyName, typeof(object)) });
                    }
                    else val = info.GetValue(propertyName, propertyInfo.PropertyType);
                    propertyInfo.SetValue(this, val, null);
                }
                catch {

                }
            }
        }

        /// <summary>
        /// Virtual so a subclass can add its own entries. It must keep property names as keys,
        /// because the serialization constructor looks the values up by those names.
        /// </summary>
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context) {
            if (info == null) {
                throw new ArgumentNullException("info");
            }
            foreach (PropertyInfo propertyInfo in this.GetType().GetProperties()) {
                string propertyName = propertyInfo.Name;
                Object val = propertyInfo.GetValue(this, null);
                //序列化，null值不进行序列化
                if (val != null) info.AddValue(propertyName, val);
            }
        }

    }
}
