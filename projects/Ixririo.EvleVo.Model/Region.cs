/*
 * Maps a region row of the Region table, with a parent id, and serializes itself through the same
 * reflection scheme as Attachment: GetObjectData writes each non-null public property under its
 * name, the serialization constructor reads each back by name, and the copy constructor copies
 * property values from another instance, both constructors skipping properties that fail.
 */
using System;
using Ixririo.EvleVo.Model.Mapping;
using System.Data;
using System.Runtime.Serialization;

namespace Ixririo.EvleVo.Model
{
    [Table("Region")]
    [Serializable()]
    public class Region : ISerializable
    {
        /// <summary>
        /// 地区ID
        /// </summary>
        [Column("RegionId", DbType.Guid, true)]
        public Guid RegionId { get; set; }

        /// <summary>
        /// 地区名称
        /// </summary>
        [Column("Name", DbType.String)]
        public string Name { get; set; }

        [Column("AreaCode", DbType.String)]
        public string AreaCode { get; set; }

        [Column("Zipcode", DbType.String)]
        public string Zipcode { get; set; }

        /// <summary>
        /// 父类ID
        /// </summary>
        [Column("ParentId", DbType.Guid)]
        public Guid ParentId { get; set; }

        /// <summary>
        /// The property is named TwoLetterISORegionName but maps to the column ISO3166.
        /// </summary>
        [Column("ISO3166", DbType.String)]
        public string TwoLetterISORegionName { get; set; }

        #region 构造
        /// <summary>
        /// 默认构造
        /// </summary>
        public Region() { }
        #endregion
        #region  克隆构造方法
        /// <summary>
        /// 克隆构造方法
        /// </summary>
        /// <param name="region"></param>
        protected Region(Region region)
        {
            // Properties come from the runtime type of the new object and values are assigned as
            // read, so reference-typed values are shared with the source; a null source makes
            // every read throw and leaves all properties at their defaults.
            foreach (System.Reflection.PropertyInfo PropertyInfo1 in this.GetType().GetProperties())
            {
                try
                {
                    object Value = PropertyInfo1.GetValue(region, null);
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
        protected Region(SerializationInfo info, StreamingContext context)
        {
            if (info == null) { throw new ArgumentNullException("info"); }
            string Name;
            object Value;
            foreach (System.Reflection.PropertyInfo p in this.GetType().GetProperties())
            {
                try
                {
                    Name = p.Name;
                    // A nullable property is built by passing the stored entry, read as Object, to
                    // the underlying type's static Parse(string); a missing entry, a type with no
                    // such Parse, or a failing call throws, is swallowed, and leaves the property
                    // null. None of the properties declared here are nullable, so only nullable
                    // properties added by a subclass reach this path.
                    if (p.PropertyType.Name == "Nullable`1" && p.PropertyType.GetGenericArguments().Length == 1)
                    {
                        Type dataType = p.PropertyType.GetGenericArguments()[0];
                        System.Reflection.MethodInfo Parse = dataType.GetMethod("Parse", new Type[] { typeof(string) });

                        Value = Parse.Invoke(null, new object[] { info.GetValue(Name, typeof(Object)) });
                    }
                    else
                    {
                        // Other properties are read as their own type; a string property that was
                        // null when written has no entry and stays null.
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
                // Null values produce no entry, which the reader tolerates by leaving the property
                // at its default.
                if (Value != null)
                {
                    info.AddValue(Name, Value);
                }
            }
        }
        #endregion
    }
}
