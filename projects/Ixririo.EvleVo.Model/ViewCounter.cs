/*
 * Maps a ViewCounter row holding view and favorite counts for a journal or conference id, and
 * serializes through reflection. GetObjectData stores each non-null public property by name, and
 * the protected constructor sets each stored entry back onto the property of that name. ID and
 * JournalOrConference both carry the extra true flag in their mappings.
 */
using System;
using System.Data;
using System.Runtime.Serialization;

namespace Ixririo.EvleVo.Model
{
    /// <summary>
    /// ViewCounter实体
    /// </summary>
    [Serializable]
    [Ixririo.EvleVo.Model.Mapping.Table("ViewCounter")]
    public class ViewCounter: ISerializable
    {
        /// <summary>
        /// ID
        /// </summary>
        [Ixririo.EvleVo.Model.Mapping.Column("ID", DbType.Guid, true)]
        public Guid ID
        {
            get;
            set;
        }
        /// <summary>
        /// JournalID或ConferenceID
        /// </summary>
        [Ixririo.EvleVo.Model.Mapping.Column("JournalOrConference", DbType.String, true)]
        public String JournalOrConference
        {
            get;
            set;
        }
        /// <summary>
        /// 浏览量
        /// </summary>
        [Ixririo.EvleVo.Model.Mapping.Column("ViewCount", DbType.Int32)]
        public Int32? ViewCount
        {
            get;
            set;
        }
        /// <summary>
        /// 收藏夹中收藏量
        /// </summary>
        [Ixririo.EvleVo.Model.Mapping.Column("FavoriteCount", DbType.Int32)]
        public Int32? FavoriteCount
        {
            get;
            set;
        }

        public ViewCounter()
        {
        }

        protected ViewCounter(SerializationInfo info, StreamingContext context)
        {
            if (info == null)
            {
                throw new ArgumentNullException("info");
            }
            foreach (SerializationEntry entry in info)
            {
                var pro = GetType().GetProperty(entry.Name);
                // The entry's raw value is assigned without conversion, so its runtime type must
                // already match the property; ViewCount and FavoriteCount accept the boxed int
                // that GetObjectData stored.
                if (pro != null && pro.CanWrite)
                    pro.SetValue(this, entry.Value, null);
            }
        }

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            if (info == null)
            {
                throw new ArgumentNullException("info");
            }
            foreach (var pro in GetType().GetProperties())
            {
                var value = pro.GetValue(this, null);
                // A null ViewCount or FavoriteCount is not written, so after deserialization that
                // count stays null rather than becoming 0; for example, FavoriteCount null
                // round-trips as null.
                if (value != null)
                    info.AddValue(pro.Name, value);
            }
        }
    }

}
