/*
 * Holds one reply to a post, linked to the post by PostId and to its author by UserId, with a
 * Deleted flag and creation and update times, all mapped to the Reply table by Column attributes.
 * Serialization and copying both work by reflection over the public properties, keyed by property
 * name.
 */
using System;
using System.Runtime.Serialization;
using System.Reflection;
using Ixririo.EvleVo.Model.Mapping;


namespace Ixririo.EvleVo.Model {
    [Serializable]
    [Table("Reply")]  
    public class Reply : ISerializable {

        [Column("ReplyId", System.Data.DbType.Guid, true)]
        public Guid ReplyId { get; set; }

        [Column("Content", System.Data.DbType.String)]
        public string Content { get; set; }

        [Column("PostId", System.Data.DbType.Guid)]
        public Guid PostId { get; set; }

        [Column("UserId", System.Data.DbType.Guid)]
        public Guid UserId { get; set; }

        [Column("DateCreated", System.Data.DbType.DateTime)]
        public DateTime DateCreated { get; set; }

        [Column("LastUpdate", System.Data.DbType.DateTime)]
        public DateTime LastUpdate { get; set; }

        [Column("Deleted", System.Data.DbType.Boolean)]
        public bool Deleted { get; set; }

        public Reply() { }

        /// <summary>
        /// Copies each public property from reply by reflection. A property that fails to copy is
        /// silently left at its default, and when reply is null every read throws, so nothing is
        /// copied.
        /// </summary>
        protected Reply(Reply reply) {
            foreach (PropertyInfo info in this.GetType().GetProperties()) {
                try {
                    Object val = info.GetValue(reply, null);
                    info.SetValue(this, val, null);
                }
                catch {
                }
            }
        }

        /// <summary>
        /// Content is the only property here that can be null. When GetObjectData skipped it, the
        /// lookup throws and the catch leaves it null. The Nullable branch matches no property
        /// declared in this class.
        /// </summary>
        protected Reply(SerializationInfo info, StreamingContext context) {
            if (info == null) {
                throw new ArgumentNullException("info");
            }
            foreach (PropertyInfo propertyInfo in this.GetType().GetProperties()) {
                try {
                    string propertyName = propertyInfo.Name;
                    object val;
                    if (propertyInfo.PropertyType.Name == "Nullable`1" && propertyInfo.PropertyType.GetGenericArguments().Length == 1) {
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
        /// Keys each entry by property name to match the lookups in the serialization constructor.
        /// Value types such as Deleted are always written, and Content only when it is not null.
        /// </summary>
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context) {
            if (info == null) {
                throw new ArgumentNullException("info");
            }
            foreach (PropertyInfo propertyInfo in this.GetType().GetProperties()) {
                string propertyName = propertyInfo.Name;
                Object val = propertyInfo.GetValue(this, null);
                if (val != null) info.AddValue(propertyName, val);
            }
        }
    }
}
