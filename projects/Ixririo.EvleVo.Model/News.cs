/*
 * Maps a row of the News table to an entity and lets it travel through .NET serialization by
 * reflecting over its own public properties. GetObjectData writes each non-null property value
 * under the property's name, and the serialization constructor reads the same names back, so
 * renaming a property changes the key on both sides at once. The protected copy constructor uses
 * the same reflection to copy every property from another instance. Because all three work on
 * GetType(), a derived class's added properties go through the same code.
 */
using Ixririo.EvleVo.Model.Mapping;
using System;
using System.Data;
using System.Resources;
using System.Runtime.Serialization;

namespace Ixririo.EvleVo.Model
{
    /// <summary>
    /// 新闻信息的信息实体类。新闻数据实体
    /// </summary>
    [Serializable]
    [Table("News")]
    public class News : ISerializable
    {
        /// <summary>
        /// 新闻ID
        /// </summary>	
        [Column("NewsId", DbType.Guid, true)]
        public Guid NewsId
        {
            get;
            set;
        }
        /// <summary>
        /// 新闻记录的类型
        /// </summary>
        [Column("Type", DbType.String)]
        public NewsType Type
        {
            get;
            set;
        }
        /// <summary>
        /// 新闻标题
        /// </summary>
        [Column("Title", DbType.String)]
        public string Title
        {
            get;
            set;
        }
        /// <summary>
        /// 新闻内容
        /// </summary>
        [Column("Content", DbType.String)]
        public string Content
        {
            get;
            set;
        }
        /// <summary>
        /// 是否是是系统公告
        /// </summary>
        [Column("IsAffiche", DbType.String)]
        public bool IsAffiche
        {
            get;
            set;
        }

        /// <summary>
        ///新闻来源
        /// </summary>
        [Column("Source", DbType.String)]
        public string Source
        {
            get;
            set;
        }
        /// <summary>
        ///来源URL
        /// </summary>
        [Column("SourceUrl", DbType.String)]
        public string SourceUrl
        {
            get;
            set;
        }

        /// <summary>
        /// 新闻记录的阅读次数（浏览次数）
        /// </summary>
        [Column("Hits", DbType.Int32)]
        public int Hits
        {
            get;
            set;
        }
        /// <summary>
        /// 创建该新闻的UserId
        /// </summary>
        [Column("UserId", DbType.Guid)]
        public Guid UserId
        {
            get;
            set;
        }
        /// <summary>
        /// 创建时间
        /// </summary>
        [Column("DateCreated", DbType.DateTime)]
        public DateTime DateCreated
        {
            get;
            set;
        }

        /// <summary>
        /// 上次更新时间
        /// </summary>
        [Column("LastUpdate", DbType.DateTime)]
        public DateTime LastUpdate
        {
            get;
            set;
        }


        /// <summary>
        /// 是否已经被删除
        /// </summary>
        [Column("Deleted", DbType.Boolean)]
        public bool Deleted
        {
            get;
            set;
        }
        /// <summary>
        /// 热点
        /// </summary>
        [Column("Hotspots", DbType.Int32)]
        public int Hotspots
        {
            get;
            set;
        }

        /// <summary>
        /// 状态（编辑中，等待审核，编辑通过/未通过）
        /// </summary>
        [Column("State", DbType.Int32)]
        public int State
        {
            get;
            set;
        }
        /// <summary>
        /// 新闻ID
        /// </summary>	
        [Column("NewsIdInt", DbType.Int32)]
        public int NewsIdInt
        {
            get;
            set;
        }
        /// <summary>
        /// 所需积分
        /// </summary>
        [Column("GroupIntId", DbType.Int32)]
        public int GroupIntId
        {
            get;
            set;
        }

        /// <summary>
        /// 新闻公告数据实体的构造函数。
        /// </summary>
        public News() { }

        /// <summary>
        /// 复制对象
        /// </summary>
        /// <param name="news"></param>
        protected News(News news)
        {
            // Reflects over the runtime type, so a subclass copies its own added properties too;
            // the copy is shallow, assigning the same references the source holds.
            var properties = GetType().GetProperties();

            foreach (var pro in properties)
            {
                // A property whose getter or setter throws, such as a read-only one, is skipped
                // silently and keeps its default value.
                try
                {
                    var proName = pro.Name;
                    var value = pro.GetValue(news, null);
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
        protected News(SerializationInfo info, StreamingContext context)
        {
            // Null info fails fast before any property is touched.
            if (info == null)
            {
                throw new ArgumentNullException("info");
            }
            var properties = GetType().GetProperties();

            foreach (var pro in properties)
            {
                // A key absent from info makes GetValue throw; the empty catch then leaves that
                // property at its default, which is how values left out as null by GetObjectData
                // come back.
                try
                {
                    var proName = pro.Name;
                    object object1;
                    // For a Nullable<T> property the stored value is handed to T's static
                    // Parse(string) method, whose result becomes the value; every other property
                    // is read with the property's own type as the target.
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

            // A string property such as Title or Content that is null is not written at all, while
            // value-type properties like NewsId, Hits or DateCreated are never null and so are
            // always written.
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
