/*
 * Data record for the Post table that round-trips through runtime serialization by property name,
 * using one reflection scheme for copying, reading and writing. Title and Content keep explicit
 * backing fields, and each change to them stamps Modified with the current local time. The copy
 * and deserialization constructors assign through the public setters, so they also run this
 * stamping whenever they set a different text.
 */
using System;
using System.Data;
using System.Reflection;
using System.Runtime.Serialization;
using Ixririo.EvleVo.Model.Mapping;
namespace Ixririo.EvleVo.Model
{
    [Serializable]
    [Table("Post")]
    public class Post : ISerializable
    {
        [Column("PostId", DbType.Guid, true)]
        public Guid PostId { get; set; }
        [Column("Kind", DbType.String)]
        public string Kind { get; set; }
        [Column("Original", DbType.Boolean)]
        public bool Original { get; set; }
        private String title;
        [Column("Title", DbType.String)]
        public String Title
        {
            get { return this.title; }
            set
            {
                // String inequality compares contents, so assigning equal text leaves Modified
                // alone. For example, changing "A" to "B" sets Modified to DateTime.Now, while
                // assigning "A" again does nothing.
                if (value != this.title)
                {
                    Modified = DateTime.Now;
                    this.title = value;
                }
            }
        }
        private String content;
        [Column("Content", DbType.String)]
        public String Content
        {
            get
            {
                return this.content;
            }
            set
            {
                // Same rule as Title; a change from null to any text, or back to null, also
                // counts.
                if (value != this.content)
                {
                    Modified = DateTime.Now;
                    this.content = value;
                }
            }
        }
        [Column("SyncBlog", DbType.Boolean)]
        public bool SyncBlog { get; set; }
        [Column("Hits", DbType.Int32)]
        public int Hits { get; set; }
        [Column("GroupId", DbType.Guid)]
        public Guid GroupId { get; set; }
        [Column("UserId", DbType.Guid)]
        public Guid UserId { get; set; }
        [Column("Locked", DbType.Boolean)]
        public bool Locked { get; set; }
        /// <summary>
        /// Updated by the Title and Content setters as well as written directly.
        /// </summary>
        [Column("Modified", DbType.DateTime)]
        public DateTime Modified { get; set; }
        [Column("DateCreated", DbType.DateTime)]
        public DateTime DateCreated { get; set; }
        [Column("LastUpdate", DbType.DateTime)]
        public DateTime LastUpdate { get; set; }
        [Column("Deleted", DbType.Boolean)]
        public bool Deleted { get; set; }

        public Post() { }

        protected Post(Post post)
        {
            // Copies each public property of the runtime type from post; any property whose read
            // or write throws is skipped and keeps its default.
            foreach (PropertyInfo p in GetType().GetProperties())
            {
                try
                {
                    string n = p.Name;
                    object v = p.GetValue(post, null);

                    p.SetValue(this, v, null);
                }
                catch { }
            }
        }

        protected Post(SerializationInfo info, StreamingContext context)
        {
            if (info == null) throw new System.ArgumentNullException("info");
            foreach (PropertyInfo p in GetType().GetProperties())
            {
                try
                {
                    string n = p.Name;
                    object v;
                    // For a Nullable<X> property, the stored object is passed to X's static
                    // Parse(string); for example, an int? stored as "42" becomes 42. Any failure,
                    // including a missing name, is swallowed and the property keeps its default.
                    if (p.PropertyType.Name == "Nullable`1" && p.PropertyType.GetGenericArguments().Length == 1)
                    {
                        Type type = p.PropertyType.GetGenericArguments()[0];
                        MethodInfo m = type.GetMethod("Parse", new Type[] { typeof(string) });
                        v = m.Invoke(null, new object[] { info.GetValue(n, typeof(object)) });
                    }
                    else
                    {
                        v = info.GetValue(n, p.PropertyType);
                    }
                    p.SetValue(this, v, null);
                }
                catch { }
            }
        }

        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            if (info == null) throw new ArgumentNullException("info");
            foreach (PropertyInfo p in GetType().GetProperties())
            {
                string n = p.Name;
                object v = p.GetValue(this, null);
                // Null properties are left out, so they come back as defaults on deserialization.
                if (v != null)
                    info.AddValue(n, v);
            }
        }
    }
}
