/*
 * Models a user account as a row of the User table. It has Column-mapped account, profile and
 * status properties, plus counters and enterprise data that carry no Column attribute.
 * Serialization uses reflection: GetObjectData writes each public property that is not null under
 * its name, and the protected serialization constructor reads each one back, passing stored
 * strings for Nullable properties through the inner type's Parse. A protected copy constructor
 * copies the properties in the same way. A shared static OfflineUser stands in as the user when no
 * server login is used, and IsInRole checks membership in its Roles array.
 */
using System;
using System.Runtime.Serialization;
using System.Reflection;
using Ixririo.EvleVo.Model.Mapping;


namespace Ixririo.EvleVo.Model {
    [Serializable]
    [Table("User")]
    public class User : ISerializable {

        /// <summary>
        /// The only column flagged as the primary key. UserIdInt below carries no Column attribute
        /// and is kept separately.
        /// </summary>
        [Column("UserId", System.Data.DbType.Guid, true)]
        public Guid   UserId { get; set; }
      
        /// <summary>
        /// 整型id，兼容android
        /// </summary>
        public int UserIdInt { get; set; }

        [Column("Username", System.Data.DbType.String)]
        public string Username { get; set; }

       
        [Column("Email", System.Data.DbType.String)]
        public string Email { get; set; }

        [Column("Number", System.Data.DbType.Int32)]
        public int  Number { get; set; }
      
        [Column("Password", System.Data.DbType.String)]
        public string Password { get; set; }


        [Column("LastName", System.Data.DbType.String)]
        public string LastName { get; set; }


        [Column("FirstName", System.Data.DbType.String)]
        public string FirstName { get; set; }

      
        [Column("MiddleName", System.Data.DbType.String)]
        public string MiddleName { get; set; }


        [Column("FullName", System.Data.DbType.String)]
        public string FullName { get; set; }

        /// <summary>
        /// Gender, Education, Profession, Title and SourceType all have non-string property types
        /// but are declared as String columns. Converting them is up to the code that reads these
        /// attributes.
        /// </summary>
        [Column("Gender", System.Data.DbType.String)]
        public Gender Gender { get; set; }

        /// <summary>
        /// The only Nullable property, so it is the one that takes the Parse branch in the
        /// serialization constructor. A null Birthday is never written, and it comes back null.
        /// </summary>
        [Column("Birthday", System.Data.DbType.Date)]
        public DateTime? Birthday { get; set; }


        [Column("RegionId", System.Data.DbType.Guid)]
        public Guid  RegionId { get; set; }

      
        [Column("OrganizationId", System.Data.DbType.Guid)]
        public Guid OrganizationId { get; set; }

      
        [Column("Department", System.Data.DbType.String)]
        public string Department { get; set; }

        [Column("Education", System.Data.DbType.String)]
        public Education Education { get; set; }

        [Column("Profession", System.Data.DbType.String)]
        public Profession Profession { get; set; }

        [Column("Title", System.Data.DbType.String)]
        public UserTitle Title { get; set; }

        [Column("Position", System.Data.DbType.String)]
        public string Position { get; set; }

       
        [Column("Disabled", System.Data.DbType.Boolean)]
        public bool Disabled { get; set; }

        [Column("Deleted", System.Data.DbType.Boolean)]
        public bool Deleted { get; set; }

        [Column("Verified", System.Data.DbType.Boolean)]
        public bool Verified { get; set; }

        [Column("SecretKey", System.Data.DbType.String)]
        public string SecretKey { get; set; }

      
        [Column("SourceType", System.Data.DbType.String)]
        public UserSource SourceType { get; set; }

      
        [Column("SourceData", System.Data.DbType.String)]
        public string SourceData { get; set; }

        [Column("DateCreated", System.Data.DbType.DateTime)]
        public DateTime DateCreated { get; set; }

        [Column("LastUpdate", System.Data.DbType.DateTime)]
        public DateTime LastUpdate { get; set; }

      
        [Column("Comments", System.Data.DbType.String)]
        public string Comments { get; set; }

        /// <summary>
        /// 学生号（班级导入时的唯一标识）
        /// </summary>
        [Column("StudentId", System.Data.DbType.String)]
        public string StudentId { get; set; }
        [Column("Keywords", System.Data.DbType.String)]
        public string Keywords { get; set; }

        [Column("Integrity", System.Data.DbType.Int32)]
        public int Integrity { get; set; }

        [Column("DepartmentId", System.Data.DbType.Int32)]
        public int DepartmentId { get; set; }

        /// <summary>
        /// 文献量（只用在enterprise中）
        /// </summary>
        public int BibCount { get; set; }

        /// <summary>
        /// 角色（只用在enterprise中）
        /// 如果是最高管理员：Administrator；
        /// 管理员：Enterprise；
        /// 普通用户：User
        /// </summary>
        public string[] Roles { get; set; }

        /// <summary>
        /// 全文量（只用在enterprise中）
        /// </summary>
        public int FulltextCount { get; set; }
        /// <summary>
        /// 电子卡片量
        /// </summary>
        public int CardCount { get; set; }

        /// <summary>
        /// 订阅量
        /// </summary>
        public int RssCount { get; set; }

        /// <summary>
        /// 总数（文献量+全文量），[enterprise]
        /// </summary>
        public int TotalCount { get; set; }


        /// <summary>
        /// 登录次数（只用在enterprise中）
        /// </summary>
        public int LoginCount { get; set; }

        /// <summary>
        /// 登录时间（只用在enterprise中）
        /// </summary>
        public DateTime LoginTime { get; set; }

        /// <summary>
        /// 手机
        /// </summary>
        public string Telephone { get; set; }

        /// <summary>
        /// 可用于分配的积分数
        /// </summary>
        public int RecommendWeights { get; set; }

        /// <summary>
        /// 初始化系统生成的邮箱认证状态
        /// 0:不处理；1:待验证；2:已认证
        /// </summary>
        public int EmailState { get; set; }

        /// <summary>
        /// 判断是否为管理员创建用户 0:否;1:是
        /// </summary>
        public int IsAdminCreate { get; set; }

        /// <summary>
        /// 创建者(保存为创建用户的ID)
        /// </summary>
        public int Creator { get; set; }

        /// <summary>
        /// 机构名称（单位）
        /// </summary>
        public string Unit { get; set; }

        /// <summary>
        /// 发表作品数
        /// </summary>
        public int Works { get; set; }

        /// <summary>
        /// 贡献库的数量
        /// </summary>
        public int CountsShared { get; set; }

        /// <summary>
        /// 备忘录（客服用的）
        /// </summary>
        public string Memoforservice { get; set; }

        /// <summary>
        /// RetryCount and LastTryDate carry no Column attribute, and they default to 0 and
        /// DateTime.MinValue.
        /// </summary>
        public int RetryCount { get; set; }

        public DateTime LastTryDate { get; set; }

        /// <summary>
        /// 登录帐号
        /// </summary>
        public string Account { get; set; }

        /// <summary>
        /// 离线授权次数
        /// </summary>
        public int LicenseNumber { get; set; }

        /// <summary>
        /// 付费到期提醒剩余天数，0表示未设置
        /// </summary>
        public int PayRemindDay { get; set; }

        /// <summary>
        /// 不登录服务器时使用的离线用户
        /// </summary>
        public static readonly User OfflineUser = new User { UserId = Guid.Empty, Username = "OfflineUser", Account = "OfflineUser", Roles = new string[] { "Offline Users" } };

        /// <summary>
        /// 是否属于某个角色
        /// </summary>
        public bool IsInRole(string role)
        {
            // Matches exactly through Array.IndexOf, which compares strings by value, so case
            // matters. OfflineUser.IsInRole("Offline Users") is true and "offline users" is false,
            // while a null Roles gives false instead of throwing.
            return Roles != null && Array.IndexOf(Roles, role) >= 0;
        }

        public User() { }
        /// <summary>
        /// Copies each public property from user by reflection, using this.GetType() so that a
        /// subclass copies its own properties too. A property the source lacks, or a null user,
        /// throws inside the try and is left at its default. Roles is copied by reference, so both
        /// users share one array.
        /// </summary>
        protected User(User user) {
            foreach (PropertyInfo info in this.GetType().GetProperties()) {
                try {
                    Object val = info.GetValue(user, null);
                    info.SetValue(this, val, null);
                } catch {
                }
            }
        }
        /// <summary>
        /// Runs when the formatter rebuilds a User. Every lookup and set is wrapped in a try, so
        /// one bad entry affects only its own property. Entries that GetObjectData skipped as null,
        /// such as Birthday, FullName or Roles, make GetValue throw, and those properties stay
        /// null.
        /// </summary>
        protected User(SerializationInfo info,StreamingContext context){
            if (info == null) {
                throw new ArgumentNullException("info");
            }
            foreach (PropertyInfo propertyInfo in this.GetType().GetProperties()) {
                try {
                    string propertyName = propertyInfo.Name;
                    object val;
                    // Birthday takes this branch. A stored string is rebuilt through DateTime.Parse;
                    // a stored date is used as it is.
                    if (propertyInfo.PropertyType.Name == "Nullable`1" && propertyInfo.PropertyType.GetGenericArguments().Length == 1) {
                        //取得泛型参数类型
                        Type g = propertyInfo.PropertyType.GetGenericArguments()[0];
                        MethodInfo methodInfo = g.GetMethod("Parse", new Type[] { typeof(string) });
                        // Read as object first, so that the type can be checked before Parse is
                        // called.
                        object raw = info.GetValue(propertyName, typeof(object));
                        val = raw is string ? methodInfo.Invoke(null, new object[] { raw }) : raw;
                    }
                    else val = info.GetValue(propertyName, propertyInfo.PropertyType);
                    // A value whose type does not fit the property makes SetValue throw, and the
                    // catch leaves that property unchanged.
                    propertyInfo.SetValue(this, val, null);
                }
                catch {
                    
                }
            }
        }

        /// <summary>
        /// Not virtual, so a subclass cannot override it. Value-type properties such as Disabled
        /// and DateCreated are always written, while strings, Roles and Birthday are written only
        /// when set.
        /// </summary>
        public void GetObjectData(SerializationInfo info, StreamingContext context) {
            if (info == null) {
                throw new ArgumentNullException("info");
            }
            // GetProperties returns properties only, so the static OfflineUser field is neither
            // written here nor copied by the constructors.
            foreach (PropertyInfo propertyInfo in this.GetType().GetProperties()) {
                string propertyName = propertyInfo.Name;
                Object val = propertyInfo.GetValue(this, null);
                //序列化，null值不进行序列化
                if (val != null) info.AddValue(propertyName, val);
            }
        }
    }
}
