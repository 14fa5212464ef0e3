/*
 * Data record for the ScoreOperationType table with a 16-bit OperationID, a base score, several
 * text fields and an order, which round-trips through runtime serialization by property name. The
 * copy constructor, the deserialization constructor and GetObjectData all reflect over the runtime
 * type's public properties, so the names written are the names read back.
 */
using System;
using System.Reflection;
using System.Runtime.Serialization;
using System.Data;
using Ixririo.EvleVo.Model.Mapping;
namespace Ixririo.EvleVo.Model
{ //积分方式，如下载了一个Selected，或发布了一个Post,或发表了一个Message
    [Serializable]
    [Table("ScoreOperationType")]
    public class ScoreOperationType : ISerializable
    {
        /// <summary>
        /// Only OperationID passes the extra true flag to Column; the Int16 properties map to Int16
        /// columns.
        /// </summary>
        [Column("OperationID", DbType.Int16, true)]
        public Int16 OperationID { get; set; }
        [Column("OperationName", DbType.String)]
        public String OperationName { get; set; }
        [Column("BaseScore", DbType.Int16)]
        public Int16 BaseScore { get; set; }
        [Column("Memo", DbType.String)]
        public String Memo { get; set; }
        [Column("Model", DbType.String)]
        public String Model { get; set; }
        [Column("MessageModel", DbType.String)]
        public String MessageModel { get; set; }
        [Column("Order", DbType.Int16)]
        public Int16 Order { get; set; }

        [Column("IsSpecial", DbType.Boolean)]
        public bool IsSpecial { get; set; }

        public ScoreOperationType() { }

        protected ScoreOperationType(ScoreOperationType scoreoperationtype)
        {
            // A property that throws on read or write is skipped and stays at its default.
            foreach (PropertyInfo p in GetType().GetProperties())
            {
                try
                {
                    string n = p.Name;
                    object v = p.GetValue(scoreoperationtype, null);

                    p.SetValue(this, v, null);
                }
                catch { }
            }
        }

        protected ScoreOperationType(SerializationInfo info, StreamingContext context)
        {
            if (info == null) throw new System.ArgumentNullException("info");
            foreach (PropertyInfo p in GetType().GetProperties())
            {
                try
                {
                    string n = p.Name;
                    object v;
                    // A missing name makes GetValue throw; the catch leaves that property at its
                    // default, which for a String is null.
                    if (p.PropertyType.Name == "Nullable`1" && p.PropertyType.GetGenericArguments().Length == 1)
                    {
                        Type type = p.PropertyType.GetGenericArguments()[0];
                        MethodInfo m = type.GetMethod("Parse", new Type[] { typeof(string) });
                        v = m.Invoke(null, new object[] { info.GetValue(n, typeof(object)) });
                    }
                    else
                    {
                        v = info.GetValue(n, p.PropertyType);
                    }
                    p.SetValue(this, v, null);
                }
                catch { }
            }
        }

        /// <summary>
        /// Unlike the same method on Post, Group and Year, this one is not virtual, so a subclass
        /// cannot override it. GetType() still makes it write the subclass's properties.
        /// </summary>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            if (info == null) throw new ArgumentNullException("info");
            foreach (PropertyInfo p in GetType().GetProperties())
            {
                string n = p.Name;
                object v = p.GetValue(this, null);
                if (v != null)
                    info.AddValue(n, v);
            }
        }
    }
}
