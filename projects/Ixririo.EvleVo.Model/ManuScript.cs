/*
 * Manuscript record whose Column attributes name each stored field and flag every one of them
 * IsPrimaryKey. Its ISerializable support works by reflection: GetObjectData writes each non-null
 * public property under its own name, the protected constructor reads the same names back, and the
 * public copy constructor clones another instance property by property. In both constructors, a
 * failure while reading or setting a single property is swallowed, so that property keeps its
 * default.
 */
using System;
using System.Xml.Serialization;
using System.Runtime.Serialization;
using System.Reflection;
using Ixririo.EvleVo.Model.Mapping;

namespace Ixririo.EvleVo.Model
{
    [Serializable]
    [Table(Name = "ManuScript")]
    public class ManuScript :ISerializable
    {
        /// <summary>
        /// ManuScriptId and UserId stay Guid.Empty until they are assigned.
        /// </summary>
        [Column(Name = "ManuScriptId", DbType = System.Data.DbType.Guid, IsPrimaryKey = true)]
        public Guid ManuScriptId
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
        [Column(Name = "MAC", DbType = System.Data.DbType.String, IsPrimaryKey = true)]
        public string MAC
        {
            get;
            set;
        }
        [Column(Name = "Name", DbType = System.Data.DbType.String, IsPrimaryKey = true)]
        public string Name
        {
            get;
            set;
        }
        [Column(Name = "FileType", DbType = System.Data.DbType.String, IsPrimaryKey = true)]
        public string FileType
        {
            get;
            set;
        }
        [Column(Name = "FilePath", DbType = System.Data.DbType.String, IsPrimaryKey = true)]
        public string FilePath
        {
            get;
            set;
        }
        [Column(Name = "Memo", DbType = System.Data.DbType.String, IsPrimaryKey = true)]
        public string Memo
        {
            get;
            set;
        }

        /// <summary>
        /// FileSize is an int, so it can hold sizes up to Int32.MaxValue.
        /// </summary>
        [Column(Name = "FileSize", DbType = System.Data.DbType.Int32, IsPrimaryKey = true)]
        public int FileSize
        {
            get;
            set;
        }
        [Column(Name = "ManuScriptTypeId", DbType = System.Data.DbType.Guid, IsPrimaryKey = true)]
        public Guid ManuScriptTypeId
        {
            get;
            set;
        }
        [Column(Name = "DateUpdate", DbType = System.Data.DbType.DateTime, IsPrimaryKey = true)]
        public DateTime DateUpdate
        {
            get;
            set;
        }
        [Column(Name = "CreateDate", DbType = System.Data.DbType.DateTime, IsPrimaryKey = true)]
        public DateTime CreateDate
        {
            get;
            set;
        }

        public ManuScript()
        {
        }
        /// <summary>
        /// Public, so any caller can clone an instance. A null source makes every GetValue throw,
        /// which leaves the copy at its defaults.
        /// </summary>
        public ManuScript(ManuScript manuScript)
        {
            PropertyInfo[] propertyInfos = this.GetType().GetProperties();
            foreach (PropertyInfo info in propertyInfos)
            {
                try
                {
                    string name = info.Name;
                    object value = info.GetValue(manuScript, null);
                    info.SetValue(this, value, null);
                }
                catch { }
            }
        }
        /// <summary>
        /// Reads each property by its own name. A name that GetObjectData skipped because its value
        /// was null throws here, so strings such as MAC or Memo come back null.
        /// </summary>
        protected ManuScript(SerializationInfo info, StreamingContext context)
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
                    // The stored object is passed to the Parse method of the underlying type
                    // unchanged, so only a value stored as a string is parsed. Any other stored
                    // type makes Invoke throw, which leaves the default.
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
        /// Guid, int and DateTime properties cannot be null, so they are always written; string
        /// properties are written only when they are set.
        /// </summary>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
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
