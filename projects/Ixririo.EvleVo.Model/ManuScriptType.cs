/*
 * Manuscript type record with an id, a name, a MAC string, a user id and an integer Order, each
 * tagged with a Column attribute flagged IsPrimaryKey. It serializes itself the same way as
 * ManuScript: reflection over its public properties writes each non-null value under its property
 * name and reads it back by that name. A public copy constructor clones another instance.
 */
using System;

using System.Xml.Serialization;
using System.Runtime.Serialization;
using System.Reflection;
using Ixririo.EvleVo.Model.Mapping;

namespace Ixririo.EvleVo.Model
{
    [Serializable]
    [Table(Name = "ManuScriptType")]
    public class ManuScriptType :ISerializable
    {
        [Column(Name = "ManuScriptTypeId", DbType = System.Data.DbType.Guid, IsPrimaryKey = true)]
        public Guid ManuScriptTypeId
        {
            get;
            set;
        }
        [Column(Name = "ManuScriptTypeName", DbType = System.Data.DbType.String, IsPrimaryKey = true)]
        public string ManuScriptTypeName
        {
            get;
            set;
        }
        [Column(Name = "MAC", DbType = System.Data.DbType.String, IsPrimaryKey = true)]
        public string MAC
        {
            get;
            set;
        }
        [Column(Name = "UserId", DbType = System.Data.DbType.Guid, IsPrimaryKey = true)]
        public Guid UserId
        {
            get;
            set;
        }
        /// <summary>
        /// Order is an int with no range check; ties and negative values are kept as given.
        /// </summary>
        [Column(Name = "Order", DbType = System.Data.DbType.Int32, IsPrimaryKey = true)]
        public int Order
        {
            get;
            set;
        }

        public ManuScriptType()
        {
        }
        /// <summary>
        /// Copies using this object's runtime type, so a subclass with extra properties copies them
        /// only when the source also exposes them.
        /// </summary>
        public ManuScriptType(ManuScriptType manuScriptType)
        {
            PropertyInfo[] propertyInfos = this.GetType().GetProperties();
            foreach (PropertyInfo info in propertyInfos)
            {
                try
                {
                    string name = info.Name;
                    object value = info.GetValue(manuScriptType, null);
                    info.SetValue(this, value, null);
                }
                catch { }
            }
        }
        /// <summary>
        /// A missing name, as with a string that was null when written, throws and is swallowed, so
        /// that property stays null.
        /// </summary>
        protected ManuScriptType(SerializationInfo info, StreamingContext context)
        {
            if (info == null)
                throw new ArgumentNullException("info");
            PropertyInfo[] propertyInfos = GetType().GetProperties();
            foreach (PropertyInfo propertyInfo in propertyInfos)
            {
                try
                {
                    string name = propertyInfo.Name;
                    object value = null;
                    // The Nullable branch is taken only for a Nullable`1 type; every other
                    // property is read with its declared type.
                    if (propertyInfo.PropertyType.Name == "Nullable`1" && propertyInfo.PropertyType.GetGenericArguments().Length == 1)
                    {
                        Type type = propertyInfo.PropertyType.GetGenericArguments()[0];
                        MethodInfo method = type.GetMethod("Parse", new Type[] { typeof(string) });
                        value = method.Invoke(null, new object[] { info.GetValue(name, typeof(object)) });
                    }
                    else
                        value = info.GetValue(name, propertyInfo.PropertyType);
                    propertyInfo.SetValue(this, value, null);
                }
                catch { }
            }
        }

        /// <summary>
        /// Virtual, so a subclass can extend it. Guid and int values are always written, strings
        /// only when they are non-null.
        /// </summary>
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            if (info == null)
                throw new ArgumentNullException("info");
            PropertyInfo[] propertyInfos = GetType().GetProperties();
            foreach (PropertyInfo propertyInfo in propertyInfos)
            {
                string name = propertyInfo.Name;
                object value = propertyInfo.GetValue(this, null);
                if (value != null)
                    info.AddValue(name, value);
            }
        }
    }
}
