/*
 * Data record for the Group table that also round-trips through .NET runtime serialization by
 * property name. The protected copy constructor and the deserialization constructor both walk
 * GetType().GetProperties(), so a subclass's own public properties are included. Each property
 * that fails to read or set is skipped and keeps its default. GetObjectData writes every non-null
 * public property under its name, and those are the names the deserialization constructor reads
 * back.
 */
using System;
using System.Reflection;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using System.Drawing;
using System.Data;
using Ixririo.EvleVo.Model.Mapping;

namespace Ixririo.EvleVo.Model
{
    [Serializable]
    [Table("Group")]
    public class Group : ISerializable
    {
        [Column("GroupId", DbType.Guid, true)]
        public Guid GroupId { get; set; }
        [Column("Name", DbType.String)]
        public string Name { get; set; }
        [Column("Description", DbType.String)]
        public string Description { get; set; }
        /// <summary>
        /// XmlIgnore keeps the Image out of XML serialization; for the table it is still declared
        /// as a Binary column.
        /// </summary>
        [XmlIgnore]
        [Column("Logo", DbType.Binary)]
        public Image Logo { get; set; }
        [Column("Affiche", DbType.String)]
        public string Affiche { get; set; }
        /// <summary>
        /// Type and Deleted are enum-typed but declared as String columns.
        /// </summary>
        [Column("Type", DbType.String)]
        public GroupType Type { get; set; }
        [Column("UserId", DbType.Guid)]
        public Guid UserId { get; set; }
        [Column("FieldId", DbType.Guid)]
        public Guid FieldId { get; set; }
        [Column("KeywordId", DbType.Guid)]
        public Guid KeywordId { get; set; }
        [Column("OrganizationId", DbType.Guid)]
        public Guid OrganizationId { get; set; }
        [Column("AuthRequired", DbType.Boolean)]
        public bool AuthRequired { get; set; }
        [Column("DateCreated", DbType.DateTime)]
        public DateTime DateCreated { get; set; }
        [Column("LastUpdate", DbType.DateTime)]
        public DateTime LastUpdate { get; set; }
        [Column("Deleted", DbType.String)]
        public ItemDeleted Deleted { get; set; }
        [Column("Accepted", DbType.Boolean)]
        public bool Accepted { get; set; }
        [Column("Checker", DbType.Guid)]
        public Guid Checker { get; set; }
        [Column("CheckDate", DbType.DateTime)]
        public DateTime? CheckDate { get; set; }
        [Column("ShareFolderId", DbType.Guid)]
        public Guid ShareFolderId { get; set; }
        [Column("Timestamp", DbType.DateTime)]
        public DateTime Timestamp { get; set; }
        /// <summary>
        /// Has no Column attribute, so this value is outside the table mapping, yet the reflection
        /// copy and runtime serialization still carry it.
        /// </summary>
        public DateTime LocalLastUpdate { get; set; }

        public Group() { }

        protected Group(Group group)
        {
            // Runs through the properties of this object's runtime type. If group is a plain Group
            // and this is a subclass, reading a subclass property from group throws, the catch
            // swallows it, and that property stays at its default.
            foreach (var p in GetType().GetProperties())
            {
                try
                {
                    var n = p.Name;
                    var v = p.GetValue(group, null);
                    p.SetValue(this, v, null);
                }
                catch { }
            }
        }

        protected Group(SerializationInfo info, StreamingContext context)
        {
            if (info == null) throw new ArgumentNullException("info");
            // A name that GetObjectData left out, such as CheckDate when it was null, makes
            // GetValue throw. The catch skips it, so the property keeps its default, which for
            // CheckDate is null.
            foreach (var p in GetType().GetProperties())
            {
                try
                {
                    var n = p.Name;
                    object v;
                    // A nullable value is read as an object; when it is not already of the
                    // underlying type, it is passed to the underlying type's Parse(string), so a
                    // text form is accepted as well.
                    if (p.PropertyType.Name == "Nullable`1" && p.PropertyType.GetGenericArguments().Length == 1)
                    {
                        var type = p.PropertyType.GetGenericArguments()[0];
                        var m = type.GetMethod("Parse", new Type[] { typeof(string) });
                        var raw = info.GetValue(n, typeof(object));
                        v = type.IsInstanceOfType(raw) ? raw : m.Invoke(null, new[] { raw });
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
            foreach (var p in GetType().GetProperties())
            {
                var n = p.Name;
                var v = p.GetValue(this, null);
                // Null values are not stored; on reading, the missing name leaves the property at
                // its default.
                if (v != null)
                    info.AddValue(n, v);
            }
        }
    }
}
