/*
 * Holds a CorrectHistory row, mapped to its table and columns through Mapping attributes, together
 * with the enums used for its TableName and Result. Copying and custom serialization both walk the
 * public properties of the runtime type by reflection, so properties that subclasses add are
 * handled too. GetObjectData writes each non-null property under its own name, and the
 * serialization constructor reads values back by those same names. Any property that fails to
 * read, convert or set is skipped without error and keeps its default.
 */
using System;
using System.Web;
using System.Xml.Serialization;
using System.Data;
using System.Reflection;
using System.Runtime.Serialization;
using Ixririo.EvleVo.Resources;

namespace Ixririo.EvleVo.Model
{
    [Serializable]
    [Mapping.Table("CorrectHistory")]
    public class CorrectHistory : ISerializable
    {
        [Mapping.Column("CorrectHistoryID", DbType.Guid, true)]
        public Guid CorrectHistoryID { get; set; }

        [Mapping.Column("OriginalId", DbType.String)]
        public string OriginalId { get; set; }

        /// <summary>
        /// The property is typed as the CorrectHistoryTable enum, while its column is declared with
        /// DbType.String.
        /// </summary>
        [Mapping.Column("TableName", DbType.String)]
        public CorrectHistoryTable TableName { get; set; }

        [Mapping.Column("FieldName", DbType.String)]
        public string FieldName { get; set; }

        [Mapping.Column("CorrectText", DbType.String)]
        public string CorrectText { get; set; }

        [Mapping.Column("DateCreated", DbType.DateTime)]
        public DateTime DateCreated { get; set; }

        [Mapping.Column("UserID", DbType.Guid)]
        public Guid UserID { get; set; }

        [Mapping.Column("Reference", DbType.String)]
        public string Reference { get; set; }

        [Mapping.Column("ProcessorID", DbType.Guid)]
        public Guid ProcessorID { get; set; }

        /// <summary>
        /// This is a plain DateTime, not a nullable one, so a new instance holds DateTime.MinValue
        /// until a value is assigned.
        /// </summary>
        [Mapping.Column("ProcessDate", DbType.DateTime)]
        public DateTime ProcessDate { get; set; }

        /// <summary>
        /// The enum property sits under a string-typed column; a new instance defaults to Accept,
        /// because Accept is 0.
        /// </summary>
        [Mapping.Column("Result", DbType.String)]
        public CorrectHistoryResult Result { get; set; }

        #region 构造

        #region .ctor

        public CorrectHistory()
        {
        }

        #region 拷贝构造

        /// <summary>
        /// Copies every public property that the runtime type exposes, reading each from the source
        /// and writing it to this instance. If the source is null, or not of that type, every read
        /// throws and is swallowed, so all properties stay at their defaults.
        /// </summary>
        protected CorrectHistory(CorrectHistory correctHistory)
        {
            PropertyInfo[] propertyInfos = GetType().GetProperties();

            foreach (PropertyInfo info in propertyInfos)
            {
                try
                {
                    string name = info.Name;
                    object value = info.GetValue(correctHistory, null);
                    info.SetValue(this, value, null);
                }
                catch
                {
                }
            }
        }

        #endregion

        #region 序列化

        #region 序列化构造函数

        /// <summary>
        /// Rebuilds the object from the names that GetObjectData wrote. A name that is absent,
        /// because the property was null when serialized, throws inside the try block, so that
        /// property simply stays null.
        /// </summary>
        protected CorrectHistory(SerializationInfo info, StreamingContext context)
        {
            if (info == null)
                throw new ArgumentNullException("info");

            PropertyInfo[] propertyInfos = GetType().GetProperties();
            foreach (PropertyInfo info2 in propertyInfos)
            {
                try
                {
                    string name = info2.Name;
                    object value;
                    // For a Nullable<T> property, the stored value is passed to T's static
                    // Parse(string). If T has no such method, or the value cannot be converted,
                    // the property is left unset.
                    if (info2.PropertyType.Name == "Nullable`1" &&
                        info2.PropertyType.GetGenericArguments().Length == 1)
                    {
                        Type type = info2.PropertyType.GetGenericArguments()[0];
                        value = type.GetMethod("Parse", new Type[] {typeof (string)}).Invoke(null,
                                                                                             new object[]
                                                                                                 {
                                                                                                     info.GetValue(name,
                                                                                                                   typeof
                                                                                                                       (object
                                                                                                                            ))
                                                                                                 });
                    }
                    else
                        value = info.GetValue(name, info2.PropertyType);
                    info2.SetValue(this, value, null);
                }
                catch
                {
                }
            }
        }

        #endregion;

        #region 序列化方法

        /// <summary>
        /// This method is virtual, so subclasses can override it; by default it already includes
        /// their public properties, because GetType() is resolved at run time.
        /// </summary>
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            if (info == null)
                throw new ArgumentNullException("info");

            PropertyInfo[] propertyInfos = GetType().GetProperties();
            foreach (var info2 in propertyInfos)
            {
                string name = info2.Name;
                object value = info2.GetValue(this, null);
                // Null values are never added. This keeps the names in the stream limited to
                // properties that actually had a value.
                if (value != null)
                    info.AddValue(name, value);
            }
        }

        #endregion

        #endregion

        #endregion

        #endregion
    }

    #region 枚举

    /// <summary>
    /// The values are implicit: Accept is 0, Refuse is 1 and Untreated is 2.
    /// </summary>
    public enum CorrectHistoryResult
    {
        /// <summary>
        /// 接受
        /// </summary>
        Accept,

        /// <summary>
        /// 拒绝
        /// </summary>
        Refuse,

        /// <summary>
        /// 未处理
        /// </summary>
        Untreated
    }

    /// <summary>
    /// The values are implicit: Journal is 0, Conference is 1 and Bibliography is 2. Journal is
    /// therefore the default for a new CorrectHistory.
    /// </summary>
    public enum CorrectHistoryTable
    {
        /// <summary>
        /// 期刊表
        /// </summary>
        Journal,

        /// <summary>
        /// 会议表
        /// </summary>
        Conference,

        /// <summary>
        /// 书目表
        /// </summary>
        Bibliography
    }

    #endregion;
}
