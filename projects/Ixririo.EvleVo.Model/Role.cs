/*
 * Describes a role mapped to the Role table: a name, a description, two integer limits and a
 * deletion flag. It implements ISerializable, so a formatter such as BinaryFormatter calls
 * GetObjectData to write each non-null public property under its name, and calls the protected
 * SerializationInfo constructor to read those names back. The protected copy constructor copies
 * property values from another Role by the same reflection. Both constructors skip any property
 * whose entry is missing or whose conversion fails.
 */
using System;
using System.Data;
using System.Reflection;
using System.Runtime.Serialization;
using System.Security.Permissions;
using Ixririo.EvleVo.Model.Mapping;

namespace Ixririo.EvleVo.Model
{
    [Serializable]
    [Table("Role")]
    public class Role: ISerializable
    {
        [Column("RoleId", DbType.Guid, true)]
        public Guid RoleId { get; set; }

        [Column("Name", DbType.String)]
        public string Name { get; set; }

        [Column("Description", DbType.String)]
        public string Description { get; set; }

        [Column("ComputerNum", DbType.Int32)]
        public int ComputerNum { get ;set; }

        /// <summary>
        /// 离线允许天数
        /// </summary>
        [Column("OfflineTimes", DbType.Int32)]
        public int OfflineTimes { get; set; }

        [Column("Deleted", DbType.Boolean)]
        public bool Deleted { get; set; }

        #region Copy and Serialize and deserialize

        /// <summary>
        /// Needed because the protected constructors remove the implicit parameterless one.
        /// </summary>
        public Role() { }

        /// <summary>
        /// 克隆一个Role对象
        /// </summary>
        /// <param name="role">使用者信息</param>
        protected Role(Role role)
        {
            // Every property is a value type or a string, and strings cannot be changed, so the
            // copy shares nothing that can change.
            foreach (PropertyInfo pro in GetType().GetProperties())
            {
                try
                {
                    string name = pro.Name;
                    object value = pro.GetValue(role, null);
                    pro.SetValue(this, value, null);
                }
                catch { continue; }
            }
        }

        //定义构造方法，在反序列化时调用该方法   
        //这里的protected修饰符对于sealed类是不适用的   
        protected Role(SerializationInfo info, StreamingContext context)
        {
            // A null info is rejected before the loop.
            if (info == null)
                throw new ArgumentNullException("info");

            foreach (PropertyInfo pro in GetType().GetProperties())
            {
                try
                {
                    string name = pro.Name;
                    object value;
                    // Name and Description are strings, and the rest are Guid, int or bool, so
                    // this branch is not reached for Role.
                    if (pro.PropertyType.Name == "Nullable`1" && pro.PropertyType.GetGenericArguments().Length == 1)
                    {
                        System.Type t = pro.PropertyType.GetGenericArguments()[0];
                        MethodInfo mi = t.GetMethod("Parse", new System.Type[] { typeof(string) });
                        value = mi.Invoke(null, new object[] { info.GetValue(name, typeof(object)) });
                    }
                    else
                    {
                        // When Name or Description was null while writing, its entry is missing.
                        // GetValue throws, and the catch leaves the property null.
                        value = info.GetValue(name, pro.PropertyType);
                    }
                    pro.SetValue(this, value, null);
                }
                catch { continue; }
            }
        }

        //定义GetObjectData方法，该方法在序列化时被调用   
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            if (info == null)
                throw new ArgumentNullException("info");

            // This method is not virtual, but GetType() returns the runtime type, so a subclass's
            // public properties are still written.
            foreach (PropertyInfo pro in GetType().GetProperties())
            {
                string name = pro.Name;
                object value = pro.GetValue(this, null);
                // Only Name or Description can be null here and so be left out. ComputerNum,
                // OfflineTimes, RoleId and Deleted are always written.
                if (value == null) continue;
                info.AddValue(name, value);
            }
        }
        #endregion
    }
}
