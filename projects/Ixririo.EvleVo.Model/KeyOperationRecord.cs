/*
 * Records one key system operation: its kind, details, operator, time and reasons, mapped to the
 * KeyOperationRecord table. GetObjectData writes each non-null public property under its property
 * name, and the SerializationInfo constructor reads the same names back. The protected constructor
 * copies property values from another record by the same reflection. Both constructors catch
 * failures one property at a time, leaving a failed property at its default.
 */
using System;
using System.Data;
using System.Reflection;
using System.Runtime.Serialization;
using System.Security.Permissions;
using Ixririo.EvleVo.Model.Mapping;

namespace Ixririo.EvleVo.Model
{
    /// <summary>
    /// 系统关键操作记录
    /// </summary>
    [Serializable]
    [Table("KeyOperationRecord")]
    public class KeyOperationRecord
    {
        /// <summary>
        /// 记录编号
        /// </summary>
        [Column("RecordID", DbType.Guid, true)]
        public Guid RecordID { get; set; }

        /// <summary>
        /// Mapped to a String column although the property type is OperationKindType.
        /// </summary>
        [Column("OperationKind", DbType.String)]
        public OperationKindType OperationKind { get; set; }

        [Column("OperationDetailed", DbType.String)]
        public string OperationDetailed { get; set; }

        /// <summary>
        /// 操作人编号
        /// </summary>
        [Column("OperatorID", DbType.Guid)]
        public Guid OperatorID { get; set; }

        [Column("TimeOperate", DbType.DateTime)]
        public DateTime TimeOperate { get; set; }

        [Column("Reasons", DbType.String)]
        public string Reasons { get; set; }

        #region Copy and Serialize and deserialize

        public KeyOperationRecord() { }

        /// <summary>
        /// 克隆一个KeyOperationRecord对象
        /// </summary>
        /// <param name="keyOperationRecord">系统关键操作对象</param>
        protected KeyOperationRecord(KeyOperationRecord keyOperationRecord)
        {
            // Iterates the runtime type's properties. If a subclass calls this with a plain
            // KeyOperationRecord, reading a subclass-only property throws, and the catch skips
            // that property.
            foreach (PropertyInfo pro in GetType().GetProperties())
            {
                try
                {
                    string name = pro.Name;
                    object value = pro.GetValue(keyOperationRecord, null);
                    pro.SetValue(this, value, null);
                }
                catch { continue; }
            }
        }

        //定义构造方法，在反序列化时调用该方法   
        //这里的protected修饰符对于sealed类是不适用的   
        protected KeyOperationRecord(SerializationInfo info, StreamingContext context)
        {
            if (info == null)
                throw new ArgumentNullException("info");

            foreach (PropertyInfo pro in GetType().GetProperties())
            {
                try
                {
                    string name = pro.Name;
                    object value;
                    // None of this class's properties is Nullable<T>, so each one takes the else
                    // branch.
                    if (pro.PropertyType.Name == "Nullable`1" && pro.PropertyType.GetGenericArguments().Length == 1)
                    {
                        System.Type t = pro.PropertyType.GetGenericArguments()[0];
                        MethodInfo mi = t.GetMethod("Parse", new System.Type[] { typeof(string) });
                        // For a nullable property, the stored value is handed to the underlying
                        // type's Parse(string). A missing Parse method, a stored value that is not
                        // a string, or a parse error throws, and the catch leaves the property
                        // null.
                        value = mi.Invoke(null, new object[] { info.GetValue(name, typeof(object)) });
                    }
                    else
                    {
                        // A string that was null when written has no entry. GetValue then throws,
                        // and the property stays null.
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

            // Uses GetType(), so a derived class's extra properties are written too.
            foreach (PropertyInfo pro in GetType().GetProperties())
            {
                string name = pro.Name;
                object value = pro.GetValue(this, null);
                // Null values are left out, which is why the reader must accept names that are
                // missing.
                if (value == null) continue;
                info.AddValue(name, value);
            }
        }
        #endregion
    }
}
