/*
 * Carries an account name and a password and serializes them through ISerializable by reflection.
 * GetObjectData writes each non-null property under its name. The protected constructor reads the
 * names back and leaves a property null when its entry is missing or cannot be read.
 */
using System;
using System.Data;
using System.Reflection;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace Ixririo.EvleVo.Model
{
    [Serializable]
    public class UserSecurity : ISerializable
    {
        public string Account { get; set; }
        /// <summary>
        /// Password is written into the SerializationInfo exactly like Account, with no change to
        /// the value.
        /// </summary>
        public string Password { get; set; }

        #region Serialize and deserialize

        /// <summary>
        /// Needed because the protected serialization constructor removes the implicit
        /// parameterless one.
        /// </summary>
        public UserSecurity() { }

        //定义构造方法，在反序列化时调用该方法   
        //这里的protected修饰符对于sealed类是不适用的   
        protected UserSecurity(SerializationInfo info, StreamingContext context)
        {
            if (info == null)
                throw new ArgumentNullException("info");

            foreach (PropertyInfo pro in GetType().GetProperties())
            {
                try
                {
                    string name = pro.Name;
                    object value;
                    // Both properties are strings, so this branch is not taken.
                    if (pro.PropertyType.Name == "Nullable`1" && pro.PropertyType.GetGenericArguments().Length == 1)
                    {
                        System.Type t = pro.PropertyType.GetGenericArguments()[0];
                        MethodInfo mi = t.GetMethod("Parse", new System.Type[] { typeof(string) });
                        value = mi.Invoke(null, new object[] { info.GetValue(name, typeof(object)) });
                    }
                    else
                    {
                        // If Account or Password was null when written, its entry is missing.
                        // GetValue throws, and the catch leaves that property null.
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

            // Uses GetType(), so public properties added in a subclass are written too.
            foreach (PropertyInfo pro in GetType().GetProperties())
            {
                string name = pro.Name;
                object value = pro.GetValue(this, null);
                // A null Account or Password produces no entry in the stream.
                if (value == null) continue;
                info.AddValue(name, value);
            }
        }
        #endregion
    }
}
