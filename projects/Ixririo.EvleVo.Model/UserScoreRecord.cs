/*
 * Records one change to a user's score: which operation, on which item, when, by how many points
 * and why. It implements ISerializable by reflection. GetObjectData writes each non-null public
 * property under its property name, and the SerializationInfo constructor reads the same names
 * back with each property's declared type. The protected copy constructor copies every property
 * from another record. In both constructors each property has its own try/catch, so one that
 * cannot be read or set keeps its default while the rest still load.
 */
namespace Ixririo.EvleVo.Model
{
    using System;
    using System.Data;
    using System.Runtime.Serialization;
    using Ixririo.EvleVo.Model.Mapping;

    /// <summary>
    /// 用户积分记录
    /// </summary>
    [Table("UserScoreRecord")]
    [Serializable]
    public class UserScoreRecord:ISerializable
    {
        #region ----------属性----------

        /// <summary>
        /// 记录Id
        /// </summary>
        [Column("RecordID", DbType.Int64, true)]
        public Int64 RecordID
        {
            // RecordID is a 64-bit key, the only Int64 among the properties.
            get;
            set;
        }
        /// <summary>
        /// 操作项编号
        /// </summary>
        [Column("OperationID", DbType.Int16)]
        public Int16 OperationID
        {
            get;
            set;
        }
        /// <summary>
        /// 用户Id
        /// </summary>
        [Column("UserID", DbType.Guid)]
        public Guid UserID
        {
            get;
            set;
        }
        /// <summary>
        /// 操作时间
        /// </summary>
        [Column("DateCreated", DbType.DateTime)]
        public DateTime DateCreated
        {
            get;
            set;
        }
        /// <summary>
        /// 操作的内容Id
        /// </summary>
        [Column("ItemID", DbType.Guid)]
        public Guid ItemID
        {
            get;
            set;
        }
        /// <summary>
        /// 积分值
        /// </summary>
        [Column("Score", DbType.Int16)]
        public Int16 Score
        {
            // Score is an Int16, so one record holds a value from -32768 to 32767. Nothing here
            // restricts the sign, so negative scores are allowed.
            get;
            set;
        }
        /// <summary>
        /// 原因
        /// </summary>
        [Column("Reason", DbType.String)]
        public string Reason
        {
            get;
            set;
        }
        
        #endregion
        #region ----------构造器----------

        /// <summary>
        /// 构造器
        /// </summary>
        public UserScoreRecord()
        {

        }

        /// <summary>
        /// Copies by reflection from userscorerecord. Because GetType() is the runtime type, a
        /// subclass instance also tries to copy its own properties, and any that the source lacks
        /// are skipped.
        /// </summary>
        protected UserScoreRecord(UserScoreRecord userscorerecord)
        {
            object v;
            foreach (System.Reflection.PropertyInfo p in this.GetType().GetProperties())
            {
                try
                {
                    string name = p.Name;
                    v = p.GetValue(userscorerecord, null);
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
        protected UserScoreRecord(SerializationInfo info, StreamingContext context)
        {
            if (info == null)
            {
                throw new ArgumentNullException("info");
            }
            // Each property is read under its own name with its declared type, e.g. Score as
            // Int16. Reason has no entry if it was null at serialization, so GetValue throws, the
            // catch swallows it, and Reason stays null.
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
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            if (info == null)
            {
                throw new ArgumentNullException("info");
            }
            foreach (System.Reflection.PropertyInfo p in this.GetType().GetProperties())
            {
                string name = p.Name;
                object v = p.GetValue(this, null);
                // Only Reason can be null here; every other property is a value type and is always
                // written.
                if (v != null)
                {
                    info.AddValue(name, v);
                }
            }
        }
        #endregion
    }
}
