/*
 * Represents one issue within a volume, linked by YearId, with the issue number kept as a string
 * in Value. It implements ISerializable by reflection: GetObjectData writes each non-null public
 * property under its property name, the SerializationInfo constructor reads those names back, and
 * a protected copy constructor copies every property from another Issue. In both constructors each
 * property is handled in its own try/catch, so a failure on one leaves it at its default without
 * stopping the others.
 */
namespace Ixririo.EvleVo.Model
{
    using System;
    using System.Data;
    using System.Runtime.Serialization;
    using Ixririo.EvleVo.Model.Mapping;

    /// <summary>
    /// 期
    /// </summary>
    [Table("Issue")]
    [Serializable]
    public class Issue:ISerializable
    {
        #region ----------属性----------

        /// <summary>
        /// 期Id
        /// </summary>
        [Column("IssueId",DbType.Guid,true)]
        public Guid IssueId
        {
            get;
            set;
        }

        /// <summary>
        /// 卷Id
        /// </summary>
        [Column("YearId",DbType.Guid)]
        public Guid YearId
        {
            get;
            set;
        }

        /// <summary>
        /// 期号
        /// </summary>
        [Column("Issue",DbType.String)]
        public string Value
        {
            // The property is named Value but maps to the column Issue. Serialized data uses the
            // property name Value, not the column name.
            get;
            set;
        }
        #endregion
        #region ----------构造器----------

        /// <summary>
        /// 构造器
        /// </summary>
        public Issue()
        {

        }
        /// <summary>
        /// Copies each public property from issue by reflection, silently skipping any property
        /// that cannot be read from issue or set on this instance. A null issue makes every
        /// GetValue throw, so the result is an Issue with all defaults.
        /// </summary>
        protected Issue(Issue issue)
        {
            object v;
            foreach (System.Reflection.PropertyInfo p in this.GetType().GetProperties())
            {
                try
                {
                    string name = p.Name;
                    v = p.GetValue(issue, null);
                    p.SetValue(this, v, null);
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// 反序列化构造器
        /// </summary>
        /// <param name="info">存储序列化对象所需的数据</param>
        /// <param name="context">此序列化的目标的</param>
        /// <exception cref="System.ArgumentNullException">info为null</exception>
        protected Issue(SerializationInfo info, StreamingContext context)
        {
            // Checked first so that a null info fails with an exception instead of being swallowed
            // by the per-property catch below.
            if (info == null)
            {
                throw new ArgumentNullException("info");
            }
            foreach (System.Reflection.PropertyInfo p in this.GetType().GetProperties())
            {
                try
                {
                    string name = p.Name;
                    object v;

                    if (p.PropertyType.Name == "Nullable`1" && p.PropertyType.GetGenericArguments().Length == 1)
                        v = p.PropertyType.GetGenericArguments()[0].GetMethod("Parse", new Type[] { typeof(string) }).Invoke(null, new object[] { info.GetValue(name, typeof(object)) });
                    else
                        v = info.GetValue(name, p.PropertyType);
                    // IssueId and YearId are read back as Guids. If Value was null at
                    // serialization it has no entry, so GetValue throws and Value stays null.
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
        /// 序列化，将对象存储到info中
        /// </summary>
        /// <param name="info">需要填充数据的SerializationInfo</param>
        /// <param name="context">此序列化的目标的</param>
        /// <exception cref="System.ArgumentNullException">info参数为null</exception>
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            if (info == null)
            {
                throw new ArgumentNullException("info");
            }
            foreach (System.Reflection.PropertyInfo p in this.GetType().GetProperties())
            {
                string name = p.Name;
                object v = p.GetValue(this, null);
                // IssueId and YearId are always written because boxed Guids are never null.
                if (v != null)
                {
                    info.AddValue(name, v);
                }
            }
        }
        #endregion
    }
}
