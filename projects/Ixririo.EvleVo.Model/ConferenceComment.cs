namespace Ixririo.EvleVo.Model
{
    using System;
    using System.Data;
    using System.Runtime.Serialization;
    using Ixririo.EvleVo.Model.Mapping;


    /// <summary>
    ///会议评价
    /// </summary>
    [Table("ConferenceComment")]
    [Serializable]
    public class ConferenceComment:ISerializable
    {
        #region ----------属性----------

        /// <summary>
        /// 会议评价id
        /// </summary>
        [Column("ConferenceCommentId", DbType.Guid, true)]
        public Guid ConferenceCommentId
        {
            // Key column, marked by the third Column argument.
            get;
            set;
        }
        /// <summary>
        /// 服务质量
        /// </summary>
        [Column("Services", DbType.Int32)]
        public int? Services
        {
            // Nullable so that an unrated score stays distinct from a score of 0. On
            // deserialization the stored value is converted to a string and goes through int.Parse.
            get;
            set;
        }
        /// <summary>
        /// 一审通过率
        /// </summary>
        [Column("AcceptRate", DbType.Int32)]
        public int? AcceptRate
        {
            // Same nullable and Parse handling as Services.
            get;
            set;
        }
        /// <summary>
        /// 评论
        /// </summary>
        [Column("Comment", DbType.String)]
        public string Comment
        {
            get;
            set;
        }
        /// <summary>
        /// 会议id
        /// </summary>
        [Column("ConferenceId", DbType.Guid)]
        public Guid ConferenceId
        {
            get;
            set;
        }
        /// <summary>
        /// 用户Id
        /// </summary>
        [Column("UserId", DbType.Guid)]
        public Guid UserId
        {
            get;
            set;
        }
        /// <summary>
        /// 创建日期时间
        /// </summary>
        [Column("DateCreated", DbType.DateTime)]
        public DateTime DateCreated
        {
            // DateTime is a value type, so it is always written by GetObjectData, even when never
            // set (DateTime.MinValue).
            get;
            set;
        }
        /// <summary>
        /// 最后更新日期时间
        /// </summary>
        [Column("LastUpdate", DbType.DateTime)]
        public DateTime LastUpdate
        {
            get;
            set;
        }

        /// <summary>
        /// 是否删除
        /// </summary>
        [Column("Deleted", DbType.Boolean)]
        public bool Deleted
        {
            // Rows are flagged rather than removed, so queries over comments must filter on
            // Deleted.
            get;
            set;
        }
        /// <summary>
        /// 是否匿名
        /// </summary>
        [Column("IsAnonymous", DbType.Boolean)]
        public bool IsAnonymous
        {
            // When true, the UserId is still stored. Any hiding of the author is up to whoever
            // displays the comment.
            get;
            set;
        }
        #endregion
        #region ----------构造器----------

        /// <summary>
        /// 构造器
        /// </summary>
        public ConferenceComment()
        {

        }
        /// <summary>
        /// 复制构造器,复制所有属性值，会过滤掉异常值
        /// </summary>
        /// <param name="conferenceComment">原对象</param>
        protected ConferenceComment(ConferenceComment conferenceComment)
        {
            // Reflection copy that covers properties added by subclasses too, since GetType() is
            // the runtime type.
            object v;
            foreach (System.Reflection.PropertyInfo p in this.GetType().GetProperties())
            {
                try
                {
                    string name = p.Name;
                    // Failures per property are swallowed, so a partial copy is possible.
                    v = p.GetValue(conferenceComment, null);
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
        protected ConferenceComment(SerializationInfo info, StreamingContext context)
        {
            // Fails fast on a null info instead of leaving all properties at their defaults.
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
                    // Nullable properties are parsed from the string form of their stored value.
                    // If parsing fails, the catch swallows it, and the property stays null.
                    if (p.PropertyType.Name == "Nullable`1" && p.PropertyType.GetGenericArguments().Length == 1)
                        v = p.PropertyType.GetGenericArguments()[0].GetMethod("Parse", new Type[] { typeof(string) }).Invoke(null, new object[] { Convert.ToString(info.GetValue(name, typeof(object))) });
                    else
                        v = info.GetValue(name, p.PropertyType);
                    // Properties absent from info, such as a null Comment that was never written,
                    // keep their defaults.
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
        /// 序列化，将ConferenceComment对象存储到info中
        /// </summary>
        /// <param name="info">需要填充ConferenceComment数据的SerializationInfo</param>
        /// <param name="context">此序列化的目标的</param>
        /// <exception cref="System.ArgumentNullException">info参数为null</exception>
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            if (info == null)
            {
                throw new ArgumentNullException("info");
            }
            // Field names in info are the property names. Renaming a property breaks reading of
            // data written before the rename.
            foreach (System.Reflection.PropertyInfo p in this.GetType().GetProperties())
            {
                string name = p.Name;
                object v = p.GetValue(this, null);
                // Null values are left out of info entirely.
                if (v != null)
                {
                    info.AddValue(name, v);
                }
            }
        }

        #endregion
    }
}
