/*
 * Records one user's login from a client, identified by user id, MAC address and CPU code, with
 * the date of the last login. GetObjectData serializes it by reflection, writing each public
 * property whose value is not null under its property name.
 */
namespace Ixririo.EvleVo.Model
{
    using System;
    using System.Data;
    using System.Runtime.Serialization;
    using Ixririo.EvleVo.Model.Mapping;

    /// <summary>
    /// 用户登录日志
    /// </summary>
    [Serializable]
    [Table("Userloginlog")]
    public class Userloginlog:ISerializable
	{
        #region ----------属性----------

        /// <summary>
        /// 用户编号
        /// </summary>
        [Column("UserId", DbType.Guid, true)]
        public Guid UserId
        {
            get;
            set;
        }
        /// <summary>
        /// 用户客户端MAC地址
        /// </summary>
        [Column("UserMAC", DbType.String, true)]
        public string UserMAC
        {
            // UserMAC and UserCPU are strings, and both pass true as the third Column argument, as
            // UserId does.
            get;
            set;
        }
        /// <summary>
        /// 用户客户端CPU特征码
        /// </summary>
        [Column("UserCPU", DbType.String, true)]
        public string UserCPU
        {
            get;
            set;
        }
       
        /// <summary>
        /// 用户上次登录日期时间
        /// </summary>
        [Column("LastDate", DbType.DateTime)]
        public DateTime LastDate
        {
            get;
            set;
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
                // UserId and LastDate are value types and are always written. UserMAC or UserCPU
                // is skipped when null, so the serialized data can lack either one.
                if (v != null)
                {
                    info.AddValue(name, v);
                }
            }
        }
        #endregion
    }
}
