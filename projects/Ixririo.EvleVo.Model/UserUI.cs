/*
 * Holds a user's data. Column-tagged properties describe the stored User row, while untagged ones
 * such as UserIdInt, EmailState, the per-kind counts, Roles and LoginTime only travel on the
 * object. ISerializable support walks every public property by reflection: GetObjectData writes
 * each non-null value under its property name, and the deserialization constructor reads the same
 * names back, parsing Nullable values that arrive as strings. A protected constructor fills a new
 * instance from a User by matching property names, so only subclasses can build one from a User.
 * In all three members, adding, removing or renaming a public property changes what is copied or
 * serialized, with no other edit needed.
 */
using System;
using System.Xml.Serialization;
using System.Runtime.Serialization;
using System.Reflection;
using Ixririo.EvleVo.Model.Mapping;
namespace Ixririo.EvleVo.Model
{
    [Serializable]
    [Table(Name = "User")]
    public class UserUI : ISerializable
    {
        [Column(Name = "UserId", DbType = System.Data.DbType.Guid, IsPrimaryKey = true)]
        public Guid UserId
        {
            get;
            set;
        }

        /// <summary>
        /// UserIdInt has no Column attribute and is separate from UserId; nothing here derives one
        /// from the other.
        /// </summary>
        public int UserIdInt
        {
            get;
            set;
        }
        /// <summary>
        /// Username, Email and the other strings are stored as given; none is trimmed or checked
        /// here.
        /// </summary>
        [Column(Name = "Username", DbType = System.Data.DbType.String)]
        public string Username
        {
            get;
            set;
        }

        [Column(Name = "Email", DbType = System.Data.DbType.String)]
        public string Email
        {
            get;
            set;
        }
        /// <summary>
        /// Number is an int distinct from UserIdInt; nothing here links the two.
        /// </summary>
        [Column(Name = "Number", DbType = System.Data.DbType.Int32)]
        public int Number
        {
            get;
            set;
        }
        [Column(Name = "Password", DbType = System.Data.DbType.String)]
        public string Password
        {
            get;
            set;
        }
        [Column(Name = "LastName", DbType = System.Data.DbType.String)]
        public string LastName
        {
            get;
            set;
        }

        [Column(Name = "FirstName", DbType = System.Data.DbType.String)]
        public string FirstName
        {
            get;
            set;
        }

        [Column(Name = "MiddleName", DbType = System.Data.DbType.String)]
        public string MiddleName
        {
            get;
            set;
        }

        [Column(Name = "FullName", DbType = System.Data.DbType.String)]
        public string FullName
        {
            get;
            set;
        }

        /// <summary>
        /// Gender, Education, Profession, Title and SourceType have their own types but are tagged
        /// DbType.String, so the mapping describes them as text.
        /// </summary>
        [Column(Name = "Gender", DbType = System.Data.DbType.String)]
        public Gender Gender
        {
            get;
            set;
        }
        /// <summary>
        /// Nullable, so deserialization restores it directly, or through DateTime.Parse when stored as text.
        /// </summary>
        [Column(Name = "Birthday", DbType = System.Data.DbType.Date)]
        public DateTime? Birthday
        {
            get;
            set;
        }
        [Column(Name = "RegionId", DbType = System.Data.DbType.Guid)]
        public Guid RegionId
        {
            get;
            set;
        }
        [Column(Name = "OrganizationId", DbType = System.Data.DbType.Guid)]
        public Guid OrganizationId
        {
            get;
            set;
        }
        [Column(Name = "Department", DbType = System.Data.DbType.String)]
        public string Department
        {
            get;
            set;
        }
        [Column(Name = "Education", DbType = System.Data.DbType.String)]
        public Education Education
        {
            get;
            set;
        }
        [Column(Name = "Profession", DbType = System.Data.DbType.String)]
        public Profession Profession
        {
            get;
            set;
        }
        [Column(Name = "Title", DbType = System.Data.DbType.String)]
        public UserTitle Title
        {
            get;
            set;
        }
        [Column(Name = "Position", DbType = System.Data.DbType.String)]
        public string Position
        {
            get;
            set;
        }
        /// <summary>
        /// Disabled, Deleted and Verified are independent bools; nothing here stops more than one
        /// of them being true.
        /// </summary>
        [Column(Name = "Disabled", DbType = System.Data.DbType.Boolean)]
        public bool Disabled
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
        [Column(Name = "Verified", DbType = System.Data.DbType.Boolean)]
        public bool Verified
        {
            get;
            set;
        }
        [Column(Name = "SecretKey", DbType = System.Data.DbType.String)]
        public String SecretKey
        {
            get;
            set;
        }
        [Column(Name = "SourceType", DbType = System.Data.DbType.String)]
        public UserSource SourceType
        {
            get;
            set;
        }
        [Column(Name = "SourceData", DbType = System.Data.DbType.String)]
        public string SourceData
        {
            get;
            set;
        }
        /// <summary>
        /// DateCreated and LastUpdate start at DateTime.MinValue and are not updated by this class.
        /// </summary>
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
        [Column(Name = "Comments", DbType = System.Data.DbType.String)]
        public string Comments
        {
            get;
            set;
        }

        [Column(Name = "StudentId", DbType = System.Data.DbType.String)]
        public string StudentId//校内id
        {
            get;
            set;
        }

        /// <summary>
        /// author info
        /// </summary>
        [Column(Name = "Keywords", DbType = System.Data.DbType.String)]
        public string Keywords//研究方向
        {
            get;
            set;
        }
        [Column(Name = "Integrity", DbType = System.Data.DbType.Int32)]
        public int Integrity
        {
            get;
            set;
        }

        /// <summary>
        /// EmailState and every property after it carry no Column attribute, so they are not
        /// described as stored columns, though they are still serialized.
        /// </summary>
        public int EmailState
        {
            get;
            set;
        }

        /// <summary>
        /// 0为用户注册 1为Admin添加
        /// </summary>
        public int IsAdminCreate
        {
            get;
            set;
        }

        /// <summary>
        /// 用户创建者，0为不是员工创建
        /// </summary>
        public int Creator
        {
            get;
            set;
        }

        /// <summary>
        /// 单位
        /// </summary>
        public string Unit
        {
            get;
            set;
        }

        /// <summary>
        /// 论文数
        /// </summary>
        public int Works
        {
            get;
            set;
        }

        /// <summary>
        /// 联系方式
        /// </summary>
        public string Telephone
        {
            get;
            set;
        }



        /// <summary>
        /// shared counts
        /// </summary>
        public int CountsShared
        {
            get;
            set;
        }



        /// <summary>
        /// 文献数量
        /// </summary>
        public int BibCount
        {
            get;
            set;
        }

        /// <summary>
        /// 作者数量
        /// </summary>
        public int AuthorCount
        {
            get;
            set;
        }

        /// <summary>
        /// 全文数量
        /// </summary>
        public int FulltextCount
        {
            get;
            set;
        }
        /// <summary>
        /// 知识卡片数量
        /// </summary>
        public int CardCount
        {
            get;
            set;
        }

        /// <summary>
        /// rss数量
        /// </summary>
        public int RssCount
        {
            get;
            set;
        }

        /// <summary>
        /// 总数
        /// </summary>
        public int TotalCount
        {
            // TotalCount is set on its own; nothing in this class sums the other counts into it.
            get;
            set;
        }

        /// <summary>
        /// 登录数量
        /// </summary>
        public int LoginCount
        {
            get;
            set;
        }

        /// <summary>
        /// 用户的角色
        /// </summary>
        public string[] Roles
        {
            // Roles is an array reference. When it is non-null, GetObjectData writes it as one
            // value; when it is null it is skipped and comes back null.
            get;
            set;
        }



        /// <summary>
        /// 用户最后登录时间（如果没有登录过则是创建时间）
        /// </summary>
        public DateTime LoginTime
        {
            get;
            set;
        }


        /// <summary>
        /// Leaves every property at its type default: Guid.Empty for ids, null for strings and
        /// Birthday, and zero for counts.
        /// </summary>
        public UserUI()
        {
        }

        /// <summary>
        /// Copies only the properties that User also exposes, matched by name. Any property that
        /// User lacks or that fails to copy throws, which is caught, so it keeps its default.
        /// </summary>
        protected UserUI(User user)
        {
            // A null user makes user.GetType() throw for each property, so every property keeps
            // its default. Because this.GetType() returns the runtime type, a subclass's own
            // properties are also looked up on User.
            PropertyInfo[] propertyInfos = this.GetType().GetProperties();
            foreach (PropertyInfo info in propertyInfos)
            {

                try
                {
                    string name = info.Name;
                    object value = user.GetType().GetProperty(name).GetValue(user, null);
                    info.SetValue(this, value, null);
                }
                catch { }
            }
        }

        /// <summary>
        /// Every property read here must have been written under the same name by GetObjectData. A
        /// missing name throws SerializationException, which is caught, so values that were null
        /// when written come back null.
        /// </summary>
        protected UserUI(SerializationInfo info, StreamingContext context)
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
                    // The Nullable check compares the generic type name Nullable`1, and in this
                    // class only Birthday matches.
                    if (propertyInfo.PropertyType.Name == "Nullable`1" && propertyInfo.PropertyType.GetGenericArguments().Length == 1)
                    {
                        Type type = propertyInfo.PropertyType.GetGenericArguments()[0];
                        MethodInfo method = type.GetMethod("Parse", new Type[] { typeof(string) });
                        // A Birthday that was null was never written, so GetValue throws and
                        // Birthday stays null. Parse is looked up before the value is read, so a
                        // Nullable type without a public static Parse(string) gets a null
                        // MethodInfo, which fails only when the stored value is text.
                        object raw = info.GetValue(name, typeof(object));
                        value = raw is string ? method.Invoke(null, new object[] { raw }) : raw;
                    }
                    else
                        value = info.GetValue(name, propertyInfo.PropertyType);
                    propertyInfo.SetValue(this, value, null);
                }
                catch { }
            }
        }
        /// <summary>
        /// Writes values with their runtime types through AddValue(string, object), so a Guid goes
        /// out as a Guid and an int as an int. Guid, bool, int and DateTime properties are always
        /// written.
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
