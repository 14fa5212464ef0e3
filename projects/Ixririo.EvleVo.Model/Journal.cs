/*
 * Describes one journal record. Each property carries a Column mapping to the Journal table and a
 * FieldDisplay label with an Order, and the Order values run from 1 to 45 in declaration order.
 * Several properties whose types are not string, such as Periodical, OpenAccess and Source, map to
 * String columns. Copying and serialization both work by reflection over the public properties of
 * the runtime type. GetObjectData adds each non-null value under its property name, and the
 * SerializationInfo constructor reads each name back. The protected copy constructor copies values
 * from another Journal. Both constructors catch each property's failure on its own, so a property
 * that cannot be read or set keeps its default.
 */
using System;
using System.Data;
using System.Drawing;
using System.Reflection;
using System.Runtime.Serialization;
using System.Linq;
using Ixririo.EvleVo.Model.Mapping;
using System.Security.Permissions;
using Ixririo.EvleVo.Model.Attributes;

namespace Ixririo.EvleVo.Model
{
    /// <summary>
    /// 期刊信息类
    /// </summary>
    [Serializable()]
    [Table("Journal")]
    public class Journal: ISerializable
    {
        /// <summary>
        /// 期刊ID
        /// </summary>
        [Column("JournalId", System.Data.DbType.Guid, true), FieldDisplay("编号", Visible = false, Order = 1)]
        public Guid JournalId { get; set; }

        /// <summary>
        /// 刊名
        /// </summary>
        [Column("Name", System.Data.DbType.String), FieldDisplay("刊名", Visible = true, Order = 2)]
        public string Name { get; set; }

        /// <summary>
        /// 外文名
        /// </summary>
        [Column("ForeignName", System.Data.DbType.String), FieldDisplay("外文刊名", Visible = true, Order = 3)]
        public string ForeignName { get; set; }

        /// <summary>
        /// 缩写
        /// </summary>
        [Column("ShortName", System.Data.DbType.String), FieldDisplay("缩写", Visible = true, Order = 4)]
        public string ShortName { get; set; }

        /// <summary>
        /// 是否为标准名
        /// </summary>
        [Column("IsStandard", System.Data.DbType.Boolean), FieldDisplay("是否为标准名称", Visible = true, Order = 5)]
        public bool IsStandard { get; set; }

        /// <summary>
        /// 描述
        /// </summary>
        [Column("Description", System.Data.DbType.String), FieldDisplay("描述", Visible = true, Order = 6)]
        public string Description { get; set; }

        /// <summary>
        /// 期刊封面
        /// </summary>
        [Column("CoverImage", System.Data.DbType.Binary), FieldDisplay("期刊封面", Visible = false, Order = 7)]
        public Image CoverImage { get; set; }

        /// <summary>
        /// 出版社
        /// </summary>
        [Column("Publisher", System.Data.DbType.String), FieldDisplay("出版社", Visible = true, Order = 8)]
        public string Publisher { get; set; }

        /// <summary>
        /// 主办方
        /// </summary>
        [Column("Sponsor", System.Data.DbType.String), FieldDisplay("主办方", Visible = true, Order = 9)]
        public string Sponsor { get; set; }

        /// <summary>
        /// 国际标准刊号
        /// </summary>
        [Column("ISSN", System.Data.DbType.String), FieldDisplay("ISSN", Visible = true, Order = 10)]
        public string ISSN { get; set; }

        /// <summary>
        /// 国内统一刊号
        /// </summary>
        [Column("CN", System.Data.DbType.String), FieldDisplay("CN", Visible = true, Order = 11)]
        public string CN { get; set; }

        /// <summary>
        /// 邮发代号
        /// </summary>
        [Column("PostNumber", System.Data.DbType.String), FieldDisplay("邮发代号", Visible = true, Order = 12)]
        public string PostNumnber { get; set; }

        /// <summary>
        /// 创刊年份
        /// </summary>
        [Column("StareYear", System.Data.DbType.Int32), FieldDisplay("创刊时间", Visible = true, Order = 13)]
        public int? StareYear { get; set; }

        /// <summary>
        /// 刊期
        /// </summary>
        [Column("Periodical", System.Data.DbType.String), FieldDisplay("刊期", Visible = true, Order = 14)]
        public Periodical Periodical { get; set; }

        /// <summary>
        /// 投稿网址
        /// </summary>
        [Column("Website", System.Data.DbType.String), FieldDisplay("网站", Visible = true, Order = 15)]
        public string Website { get; set; }

        /// <summary>
        /// 投稿内容
        /// </summary>
        [Column("ContributeScope", System.Data.DbType.String), FieldDisplay("投稿范围", Visible = true, Order = 16)]
        public string ContributeScope { get; set; }

        /// <summary>
        /// 投稿地址
        /// </summary>
        [Column("ContributeAddress", System.Data.DbType.String), FieldDisplay("投稿地址", Visible = true, Order = 17)]
        public string ContributeAddress { get; set; }

        /// <summary>
        /// 投稿邮箱
        /// </summary>
        [Column("ContributeEmail", System.Data.DbType.String), FieldDisplay("投稿邮箱", Visible = true, Order = 18)]
        public string ContributeEmail { get; set; }

        /// <summary>
        /// 投稿所需审查时间
        /// </summary>
        [Column("Timeout", System.Data.DbType.Int32), FieldDisplay("延迟时间", Visible = true, Order = 19)]
        public int? Timeout { get; set; }

        /// <summary>
        /// 出版费
        /// </summary>
        [Column("PublishFee", System.Data.DbType.Int32), FieldDisplay("出版费", Visible = true, Order = 20)]
        public int? PublishFee { get; set; }

        /// <summary>
        /// 投稿接收率
        /// </summary>
        [Column("AcceptRate", System.Data.DbType.Double), FieldDisplay("投稿接收率", Visible = true, Order = 21)]
        public double? AcceptRate { get; set; }

        /// <summary>
        /// 影响因子
        /// </summary>
        [Column("ImpactFactor", System.Data.DbType.Double), FieldDisplay("影响因子", Visible = true, Order = 22)]
        public double ImpactFactor { get; set; }

        /// <summary>
        /// 地址
        /// </summary>
        [Column("Address", System.Data.DbType.String), FieldDisplay("地址", Visible = true, Order = 23)]
        public string Address { get; set; }

        /// <summary>
        /// 邮编
        /// </summary>
        [Column("Zipcode", System.Data.DbType.String), FieldDisplay("邮政编码", Visible = true, Order = 24)]
        public string Zipcode { get; set; }

        /// <summary>
        /// 联系人 
        /// </summary>
        [Column("Linkman", System.Data.DbType.String), FieldDisplay("联系人", Visible = true, Order = 25)]
        public string Linkman { get; set; }

        /// <summary>
        /// 电子邮箱
        /// </summary>
        [Column("Email", System.Data.DbType.String), FieldDisplay("E-mail", Visible = true, Order = 26)]
        public string Email { get; set; }

        /// <summary>
        /// 电话
        /// </summary>
        [Column("Telephone", System.Data.DbType.String), FieldDisplay("电话", Visible = true, Order = 27)]
        public string Telephone { get; set; }

        /// <summary>
        /// 传真
        /// </summary>
        [Column("Fax", System.Data.DbType.String), FieldDisplay("传真", Visible = true, Order = 28)]
        public string Fax { get; set; }

        /// <summary>
        /// 摘要数
        /// </summary>
        [Column("AbstractCount", System.Data.DbType.Int32), FieldDisplay("摘要数", Visible = false, Order = 29)]
        public int AbstractCount { get; set; }

        /// <summary>
        /// 全文数
        /// </summary>
        [Column("FulltextCount", System.Data.DbType.Int32), FieldDisplay("全文数", Visible = true, Order = 30)]
        public int FulltextCount { get; set; }

        /// <summary>
        /// 摘要编号
        /// </summary>
        [Column("AbstractIndex", System.Data.DbType.String), FieldDisplay("摘要编号", Visible = false, Order = 31)]
        public ContainJournal AbstractIndex { get; set; }

        /// <summary>
        /// 全文编号
        /// </summary>
        [Column("FullTextIndex", System.Data.DbType.String), FieldDisplay("全文编号", Visible = false, Order = 32)]
        public ContainJournal FullTextIndex { get; set; }

        /// <summary>
        /// 期刊格式
        /// </summary>
        [Column("FormatId", System.Data.DbType.Guid), FieldDisplay("数据格式", Visible = false, Order = 33)]
        public Guid FormatId { get; set; }

        /// <summary>
        /// 是否为开放获取期刊
        /// </summary>
        [Column("OpenAccess", System.Data.DbType.String), FieldDisplay("OA", Visible = true, Order = 34)]
        public OpenAccessStatus OpenAccess { get; set; }

        /// <summary>
        /// 国家
        /// </summary>
        [Column("Country", System.Data.DbType.String), FieldDisplay("国家", Visible = true, Order = 35)]
        public string Country { get; set; }

        /// <summary>
        /// 语言
        /// </summary>
        [Column("Language", System.Data.DbType.String), FieldDisplay("语言", Visible = true, Order = 36)]
        public string Language { get; set; }

        /// <summary>
        /// 是否停刊
        /// </summary>
        [Column("IsSuspension", System.Data.DbType.Boolean), FieldDisplay("是否停刊", Visible = false, Order = 37)]
        public bool IsSuspension { get; set; }

        /// <summary>
        /// 来源
        /// </summary>
        [Column("Source", System.Data.DbType.String), FieldDisplay("来源", Visible = false, Order = 38)]
        public Source Source { get; set; }

        #region from base

        /// <summary>
        /// 创建时间
        /// </summary>
        [Column("DateCreated", System.Data.DbType.DateTime), FieldDisplay("创建时间", Visible = true, Order = 39)]
        public DateTime DateCreated { get; set; }

        /// <summary>
        /// 更新时间
        /// </summary>
        [Column("LastUpdate", System.Data.DbType.DateTime), FieldDisplay("更新时间", Visible = true, Order = 40)]
        public DateTime LastUpdate { get; set; }

        /// <summary>
        /// The label 用户名 is a display label only. The column holds a user's Guid, not a name.
        /// </summary>
        [Column("UserId", System.Data.DbType.Guid), FieldDisplay("用户名", Visible = false, Order = 41)]
        public Guid UserId { get; set; }

        /// <summary>
        /// 是否已删除
        /// </summary>
        [Column("Deleted", System.Data.DbType.Boolean), FieldDisplay("是否已删除", Visible = false, Order = 42)]
        public bool Deleted { get; set; }

        /// <summary>
        /// Accepted, Checker and CheckDate are labelled 审核状态, 审核人 and 审核时间 (review status, reviewer
        /// and review time). Accepted defaults to false.
        /// </summary>
        [Column("Accepted", System.Data.DbType.Boolean), FieldDisplay("审核状态", Visible = false, Order = 43)]
        public bool Accepted { get; set; }

        /// <summary>
        /// Checker is a non-nullable Guid, so it reads Guid.Empty when no reviewer has been set,
        /// and GetObjectData always writes it.
        /// </summary>
        [Column("Checker", System.Data.DbType.Guid), FieldDisplay("审核人", Visible = false, Order = 44)]
        public Guid Checker { get; set; }

        /// <summary>
        /// CheckDate is the only nullable DateTime here. When it is null, GetObjectData writes no
        /// entry for it, and after deserialization it comes back null.
        /// </summary>
        [Column("CheckDate", System.Data.DbType.DateTime), FieldDisplay("审核时间", Visible = false, Order = 45)]
        public DateTime? CheckDate { get; set; }

        #endregion

        #region Copy and Serialize and deserialize

        /// <summary>
        /// Declaring the protected constructors removes the implicit parameterless constructor, so
        /// this one is needed for plain "new Journal()" and for code that creates instances by
        /// reflection.
        /// </summary>
        public Journal() { }

        /// <summary>
        /// 克隆一个Journal对象
        /// </summary>
        /// <param name="journal">期刊信息</param>
        protected Journal(Journal journal)
        {
            // The list comes from GetType(), so in a subclass it also holds the subclass's own
            // properties. Reading such a property from a source that is a plain Journal throws a
            // TargetException, and the catch skips that property.
            foreach (PropertyInfo pro in GetType().GetProperties())
            {
                // Each property is tried on its own. One failing getter or setter leaves only that
                // property at its default, and the loop goes on.
                try
                {
                    string name = pro.Name;
                    object value = pro.GetValue(journal, null);
                    // Values are assigned, not cloned. Reference properties such as CoverImage are
                    // shared between the source and the copy afterwards.
                    pro.SetValue(this, value, null);
                }
                catch { continue; }
            }
        }

        //定义构造方法，在反序列化时调用该方法   
        //这里的protected修饰符对于sealed类是不适用的   
        protected Journal(SerializationInfo info, StreamingContext context)
        {
            // A null info cannot be read, so it is rejected before the loop.
            if (info == null)
                throw new ArgumentNullException("info");

            // Entries are found by property name, not by Column name, matching what GetObjectData
            // writes. For example, PostNumnber is read from "PostNumnber", not from "PostNumber".
            foreach (PropertyInfo pro in GetType().GetProperties())
            {
                try
                {
                    string name = pro.Name;
                    object value;
                    // StareYear, Timeout, PublishFee, AcceptRate and CheckDate take this path and
                    // are read as their underlying int, double or DateTime type.
                    if (pro.PropertyType.Name == "Nullable`1" && pro.PropertyType.GetGenericArguments().Length == 1)
                    {
                        System.Type t = pro.PropertyType.GetGenericArguments()[0];
                        MethodInfo mi = t.GetMethod("Parse", new System.Type[] { typeof(string) });
                        // GetValue converts the stored value to the underlying type. For example,
                        // a StareYear of 1998 was stored as int 1998, is read back as int, and the
                        // int? setter accepts it. If the property was null when written, its name
                        // is missing, GetValue throws SerializationException, and the catch leaves
                        // the property null.
                        value = info.GetValue(name, t);
                    }
                    else
                    {
                        // Strings, CoverImage and other reference-typed properties are also
                        // missing when they were null. Value types such as Guid, bool, int, double
                        // and DateTime are always present, because GetObjectData never sees them
                        // as null.
                        value = info.GetValue(name, pro.PropertyType);
                    }
                    // SetValue runs inside the same try, so a value that the setter rejects is
                    // skipped like a missing one.
                    pro.SetValue(this, value, null);
                }
                catch { continue; }
            }
        }

        //定义GetObjectData方法，该方法在序列化时被调用   
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // A null info is rejected before any property is read.
            if (info == null)
                throw new ArgumentNullException("info");

            // Uses GetType(), so a subclass's extra properties are written as well, even without
            // overriding this virtual method.
            foreach (PropertyInfo pro in GetType().GetProperties())
            {
                string name = pro.Name;
                object value = pro.GetValue(this, null);
                // A null property produces no entry, so the reading constructor has to treat a
                // missing name as null.
                if (value == null) continue;
                // For a nullable property that has a value, PropertyInfo.GetValue returns the
                // boxed int, double or DateTime, not a Nullable. That is the type the reading
                // constructor asks for.
                info.AddValue(name, value);
            }
        }
        #endregion
    }
}
