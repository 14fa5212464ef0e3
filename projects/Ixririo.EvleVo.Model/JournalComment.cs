/*
 * Journal comment record whose Column attributes describe the stored row and whose ISerializable
 * members move data by reflection over every public property. GetObjectData writes each non-null
 * property value under its own property name. The deserialization constructor reads each name back
 * and re-parses Nullable properties through the Parse method of their underlying type, while the
 * copy constructor copies property values from another instance. In both constructors, a property
 * that throws while being read or set is skipped and keeps its default, so renaming a property
 * drops any data written under the old name.
 */
using System;
using System.Xml.Serialization;
using System.Runtime.Serialization;
using System.Reflection;
using Ixririo.EvleVo.Model.Mapping;


namespace Ixririo.EvleVo.Model
{
    /// <summary>
    /// 期刊评论，允许对同一期刊发表多条评论
    /// </summary>
    [Serializable]
    [Table(Name = "JournalComment")]
    public class JournalComment : ISerializable
    {

        [Column(Name = "JournalCommentId", DbType = System.Data.DbType.Guid, IsPrimaryKey = true)]
        public Guid JournalCommentId
        {
            get;
            set;
        }

        /// <summary>
        /// 排版所用时间，单位天
        /// </summary>
        [Column(Name = "Timeout", DbType = System.Data.DbType.Int32)]
        public int? Timeout
        {
            get;
            set;
        }

        /// <summary>
        /// 接稿比例
        /// </summary>
        [Column(Name = "AcceptRate", DbType = System.Data.DbType.Int32)]
        public int? AcceptRate
        {
            get;
            set;
        }


        /// <summary>
        /// 服务，包括咨询和投诉
        /// </summary>
        [Column(Name = "Services", DbType = System.Data.DbType.Int32)]
        public int? Services
        {
            get;
            set;
        }

        [Column(Name = "Comment", DbType = System.Data.DbType.String)]
        public string Comment
        {
            get;
            set;
        }


        [Column(Name = "JournalId", DbType = System.Data.DbType.Guid)]
        public Guid JournalId
        {
            get;
            set;
        }


        /// <summary>
        /// 评论者
        /// </summary>
        [Column(Name = "UserId", DbType = System.Data.DbType.Guid)]
        public Guid UserId
        {
            get;
            set;
        }


        [Column(Name = "DateCreated", DbType = System.Data.DbType.DateTime)]
        public DateTime DateCreated
        {
            get;
            set;
        }

        [Column(Name = "LastUpdate", DbType = System.Data.DbType.DateTime)]
        public DateTime LastUpdate
        {
            get;
            set;
        }

        [Column(Name = "Deleted", DbType = System.Data.DbType.Boolean)]
        public bool Deleted
        {
            get;
            set;
        }

        [Column(Name = "IsAnonymous", DbType = System.Data.DbType.Boolean)]
        public bool IsAnonymous
        {
            get;
            set;
        }
        public JournalComment()
        {
        }

        /// <summary>
        /// The property list comes from the runtime type, so a subclass also copies its own
        /// properties. A null source makes every GetValue throw, which is caught, leaving all
        /// defaults.
        /// </summary>
        protected JournalComment(JournalComment journalComment)
        {
            PropertyInfo[] propertyInfos = this.GetType().GetProperties();
            foreach (PropertyInfo info in propertyInfos)
            {

                try
                {
                    string name = info.Name;
                    object value = info.GetValue(journalComment, null);
                    info.SetValue(this, value, null);
                }
                catch { }
            }
        }

        protected JournalComment(SerializationInfo info, StreamingContext context)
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
                    // Example: a Timeout stored as a boxed 5 becomes the string "5", and int.Parse
                    // turns it back into 5. A Timeout that was null was never written, so GetValue
                    // throws and the property stays null.
                    if (propertyInfo.PropertyType.Name == "Nullable`1" && propertyInfo.PropertyType.GetGenericArguments().Length == 1)
                    {
                        Type type = propertyInfo.PropertyType.GetGenericArguments()[0];
                        MethodInfo method = type.GetMethod("Parse", new Type[] { typeof(string) });
                        value = method.Invoke(null, new object[] { Convert.ToString(info.GetValue(name, typeof(object))) });
                    }
                    else
                        value = info.GetValue(name, propertyInfo.PropertyType);
                    propertyInfo.SetValue(this, value, null);
                }
                catch { }
            }
        }

        /// <summary>
        /// Virtual, so a subclass can change what is written. Nullable properties with no value box
        /// to null and are left out.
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
