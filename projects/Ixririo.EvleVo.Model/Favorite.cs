/*
 * Records that a user has bookmarked a journal or a conference, keyed by user, kind and record id.
 * GetObjectData serializes it by reflection, writing each public property under its own name and
 * leaving out null values.
 */
namespace Ixririo.EvleVo.Model
{
    using System;
    using System.Data;
    using System.Runtime.Serialization;

    using Ixririo.EvleVo.Model.Mapping;

    /// <summary>
    /// 投稿收藏
    /// </summary>
    [Serializable]
    [Table("Favorite")]
    public class Favorite:ISerializable
    {
        #region ----------属性----------

        /// <summary>
        /// 用户Id
        /// </summary>
        [Column("UserID", DbType.Guid, true)]
        public Guid UserID
        {
            get;
            set;
        }

        /// <summary>
        /// Journal：期刊（默认）, Conference：会议
        /// </summary>
        [Column("JournalOrConference", DbType.String, true)]
        public string JournalOrConference
        {
            // JournalOrConference decides how RecordID is read: as a journal id when it says
            // Journal, as a conference id when it says Conference.
            get;
            set;
        }

        /// <summary>
        /// 期刊Id或会议Id
        /// </summary>
        [Column("RecordID", DbType.Guid, true)]
        public Guid RecordID
        {
            get;
            set;
        }

        /// <summary>
        /// 日期
        /// </summary>
        [Column("DateCreated", DbType.DateTime)]
        public DateTime? DateCreated
        {
            // DateCreated is nullable, so a favorite with no date has no entry in the serialized
            // data.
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
                // UserID and RecordID are value types and are always written; JournalOrConference
                // and DateCreated are skipped when null.
                if (v != null)
                {
                    info.AddValue(name, v);
                }
            }
        }
        #endregion
    }
}
