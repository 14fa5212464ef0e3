/*
 * Data record for the Year table that links a year number to a JournalId. It round-trips through
 * runtime serialization by property name, with the same reflection copy, read and write scheme as
 * Group and Post.
 */
using System;
using System.Data;
using System.Reflection;
using System.Runtime.Serialization;
using Ixririo.EvleVo.Model.Mapping;
using System.Xml.Serialization;

namespace Ixririo.EvleVo.Model
{
    #region 年份
    /// <summary>
    /// 年份
    /// </summary>
    [Serializable]
    [Table("Year")]
    public class Year : ISerializable
    {
        [Column("YearId", DbType.Guid, true)]
        public System.Guid YearId { get; set; }
        [Column("JournalId", DbType.Guid)]
        public System.Guid JournalId { get; set; }
        /// <summary>
        /// C# forbids a member named Year inside class Year, so the property is Value while the
        /// column stays Year; runtime serialization stores it under the name Value.
        /// </summary>
        [Column("Year", DbType.Int32)]
        public int Value { get; set; }

        public Year() { }

        protected Year(Year year)
        {
            // Copies the three properties, plus any a subclass adds, from year; a failing read or
            // write is skipped.
            foreach (var p in GetType().GetProperties())
            {
                try
                {
                    var n = p.Name;
                    var v = p.GetValue(year, null);
                    p.SetValue(this, v, null);
                }
                catch { }
            }
        }

        protected Year(SerializationInfo info, StreamingContext context)
        {
            if (info == null) throw new System.ArgumentNullException("info");
            // A name missing from info makes GetValue throw, and the catch leaves that property at
            // its default; for example, Value stays 0.
            foreach (var p in GetType().GetProperties())
            {
                try
                {
                    var n = p.Name;
                    object v;
                    if (p.PropertyType.Name == "Nullable`1" && p.PropertyType.GetGenericArguments().Length == 1)
                    {
                        var type = p.PropertyType.GetGenericArguments()[0];
                        var m = type.GetMethod("Parse", new Type[] { typeof(string) });
                        v = m.Invoke(null, new[] { info.GetValue(n, typeof(object)) });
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
                // All three declared properties are value types and never null, so each is
                // written; the null test matters only for reference-type properties a subclass
                // adds.
                if (v != null)
                    info.AddValue(n, v);
            }
        }
    }
    #endregion
}
