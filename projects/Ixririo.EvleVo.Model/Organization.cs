/*
 * Maps a row of the Organization table, made up of an id, a name and two timestamps, and supports
 * .NET serialization and copying by reflecting over its own public properties. GetObjectData
 * stores each non-null property under its name and the serialization constructor reads the same
 * names back, so the two stay in step as properties are added or renamed.
 */
using System;
using System.Data;
using System.Runtime.Serialization;

namespace Ixririo.EvleVo.Model
{
    /// <summary>
    /// 组织信息的数据实体 Organization
    /// </summary>
    [Serializable]
    [Mapping.Table("Organization")]
    public class Organization : ISerializable
    {
        /// <summary>
        /// 组织信息的数据实体 Organization
        /// </summary>		
        [Mapping.Column("OrganizationId", DbType.Guid, true)]
        public Guid OrganizationId
        {
            get;
            set;
        }

        /// <summary>
        /// 组织信息的数据实体 Name
        /// </summary>
        [Mapping.Column("Name", DbType.String)]
        public string Name
        {
            get;
            set;
        }
        /// <summary>
        /// 创建时间
        /// </summary>
        [Mapping.Column("DateCreated", DbType.DateTime)]
        public DateTime DateCreated
        {
            get;
            set;
        }

        /// <summary>
        /// 上次更新时间
        /// </summary>
        [Mapping.Column("LastUpdate", DbType.DateTime)]
        public DateTime LastUpdate
        {
            get;
            set;
        }

        /// <summary>
        /// 组织数据实体的构造函数
        /// </summary>
        public Organization() { }

        /// <summary>
        /// 复制对象
        /// </summary>
        /// <param name="organization"></param>
        protected Organization(Organization organization)
        {
            // Copies each property from the source by reflection; a property whose get or set
            // throws is skipped and keeps its default, so the copy never stops midway.
            var properties = GetType().GetProperties();

            foreach (var pro in properties)
            {
                try
                {
                    var proName = pro.Name;
                    var value = pro.GetValue(organization, null);
                    pro.SetValue(this, value, null);
                }
                catch { }
            }
        }
        
        /// <summary>
        /// 用于WebService中对象持久化
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        protected Organization(SerializationInfo info, StreamingContext context)
        {
            if (info == null)
            {
                throw new ArgumentNullException("info");
            }
            var properties = GetType().GetProperties();

            foreach (var pro in properties)
            {
                // A missing key or failed conversion throws and is swallowed here, leaving that
                // property at its default; for example, a Name omitted as null comes back null.
                try
                {
                    var proName = pro.Name;
                    object object1;
                    // A Nullable<T> property is rebuilt by calling T.Parse(string) on the stored
                    // value; the others are read with their declared type.
                    if (pro.PropertyType.Name == "Nullable`1" && pro.PropertyType.GetGenericArguments().Length == 1)
                    {
                        object1 = pro.PropertyType.GetGenericArguments()[0].GetMethod("Parse", new Type[] { typeof(string) }).Invoke(null, new object[] { info.GetValue(proName, typeof(object)) });
                    }
                    else
                        object1 = info.GetValue(proName, pro.PropertyType);

                    pro.SetValue(this, object1, null);
                }
                catch { }
            }

        }

        /// <summary>
        /// 用于WebService中对象持久化
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            if (info == null)
            {
                throw new ArgumentNullException("info");
            }
            var type = GetType();
            var proPertes = type.GetProperties();

            // Of the four properties declared here only Name can be null, so it is the one key
            // that may be absent; the Guid and DateTime values are always written.
            foreach (var pro in proPertes)
            {
                var proName = pro.Name;
                var value = pro.GetValue(this, null);
                if (value != null)
                    info.AddValue(proName, value);
            }
        }
    }
}
