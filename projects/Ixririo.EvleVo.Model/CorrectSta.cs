/*
 * Holds one article count per year, month, kind and state, and implements ISerializable by
 * reflection. GetObjectData writes each public property whose value is not null under its property
 * name, and the SerializationInfo constructor reads the same names back. The protected copy
 * constructor copies every property from another instance. Both constructors wrap each property in
 * its own try/catch, so a property that fails to read or set keeps its default while the rest are
 * still filled.
 */
namespace Ixririo.EvleVo.Model
{
    using System;
    using System.Data;
    using System.Runtime.Serialization; 
    using Ixririo.EvleVo.Model.Mapping;

    /// <summary>
    /// Year alone passes true as the third Column argument.
    /// </summary>
    [Table("CorrectSta")]
    [Serializable]
    public class CorrectSta:ISerializable
    {
        #region ----------属性----------

        /// <summary>
        /// 年份
        /// </summary>
        [Column("Year", DbType.Int32, true)]
        public int Year
        {
            get;
            set;
        }
        /// <summary>
        /// 月份
        /// </summary> 
        [Column("Month", DbType.Int32)]
        public int Month
        {
            get;
            set;
        }
        /// <summary>
        /// 对象文章类型(续发：FOL;传真：FAX;录用：ACC;源录用：SACC;接受：REV;被撤：WTH;在版：IP;保留：KEP;安全：SEC)
        /// </summary>
        [Column("Kind", DbType.String)]
        public string Kind
        {
            get;
            set;
        }
        /// <summary>
        /// State has no summary; like Kind it is a free string, and nothing here checks it against
        /// a set of values.
        /// </summary>
        [Column("State",DbType.String)]
        public string State
        {
            get;
            set;
        }
        /// <summary>
        /// 对应的文章数量
        /// </summary>
        [Column("Number",DbType.Int32)]
        public int Number
        {
            get;
            set;
        } 
        #endregion
        #region ----------构造器----------

        /// <summary>
        /// 构造器
        /// </summary>
        public CorrectSta()
        {

        }
        /// <summary>
        /// 复制构造器,复制所有属性值，会过滤掉异常值
        /// </summary>
        /// <param name="correctSta">原对象</param>
        protected CorrectSta(CorrectSta correctSta)
        {
            // GetType() returns the runtime type, so for a subclass the loop also tries the
            // subclass's own public properties. If the source object lacks one, GetValue throws
            // and that property is skipped.
            object v;
            foreach (System.Reflection.PropertyInfo p in this.GetType().GetProperties())
            {
                try
                {
                    string name = p.Name;
                    v = p.GetValue(correctSta, null);
                    p.SetValue(this, v, null);
                }
                catch
                {
                }
            }
        }



        /// <exception cref="System.ArgumentNullException">info为null</exception>
        protected CorrectSta(SerializationInfo info, StreamingContext context)
        {
            // A null info throws before any property is touched, rather than being swallowed by
            // the per-property catch below.
            if (info == null)
            {
                throw new ArgumentNullException("info");
            }
            foreach (System.Reflection.PropertyInfo p in this.GetType().GetProperties())
            {
                // GetObjectData leaves out null values, so a State that was null has no entry.
                // GetValue then throws for the missing name, the catch swallows it, and State
                // stays null as it was.
                try
                {
                    string name = p.Name;
                    object v;
                    if (p.PropertyType.Name == "Nullable`1" && p.PropertyType.GetGenericArguments().Length == 1)
                        v = p.PropertyType.GetGenericArguments()[0].GetMethod("Parse", new Type[] { typeof(string) }).Invoke(null, new object[] { info.GetValue(name, typeof(object)) });
                    else
                        v = info.GetValue(name, p.PropertyType);
                    p.SetValue(this, v, null);
                }
                catch
                {
                }
            }
        }
        #endregion 
        #region ---------- IBaseSerializable 成员 ----------

        /// <summary>
        ///  序列化，将CorrectSta对象存储到info中
        /// </summary>
        /// <param name="info">需要填充CorrectSta数据的SerializationInfo</param>
        /// <param name="context">此序列化的目标的</param>
        /// <exception cref="System.ArgumentNullException">info参数为null</exception>
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            if (info == null)
            {
                throw new ArgumentNullException("info");
            }
            // GetProperties() returns only public instance properties, so no fields or private
            // state are written.
            foreach (System.Reflection.PropertyInfo p in this.GetType().GetProperties())
            {
                string name = p.Name;
                object v = p.GetValue(this, null);
                // Year, Month and Number box to non-null and are always written; only null strings
                // are skipped, so for example Kind = null adds no entry.
                if (v != null)
                {
                    info.AddValue(name, v);
                }
            }
        }

        #endregion
    }

}
