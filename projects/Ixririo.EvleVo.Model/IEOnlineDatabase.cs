/*
 * Describes one online literature database so that it can be stored as a row and also exchanged as
 * XML. Each property carries a Column attribute with its column name and DbType, and an XmlElement
 * attribute with its lowercase element name, all under the XmlRoot element onlineDatabase.
 * Timestamp is the only property marked XmlIgnore, so it maps to a column but never appears in the
 * XML. OnlineDatabaseId is the only column flagged as the primary key.
 */
using System;
using System.Text;
using System.Xml.Serialization;

using Ixririo.EvleVo.Model.Mapping;

namespace Ixririo.EvleVo.Model {
    /// <summary>
    /// XmlSerializer relies on the implicit public parameterless constructor that this class keeps.
    /// Some properties are declared under a DbType that differs from their CLR type. Kind (an
    /// OnlineDatabaseType) and Extractor (a WebsitePattern) are String columns, and Rating, a
    /// float, is a Double column. Converting between the two is left to whatever reads the Column
    /// attributes. Numbers and Booleans default to 0 and false, so a record read from XML without
    /// an enabledInSearch element comes back not enabled in search.
    /// </summary>
    [Serializable]
    [XmlRoot("onlineDatabase", Namespace = "http://services.refmanager.example/Type/OnlineDatabase")]
    [Table("IEOnlineDatabase")]
    public class IEOnlineDatabase {
        /// <summary>
        /// 系统生成的guid
        /// </summary>
        [XmlElement("onlineDatabaseId")]
        [Column("OnlineDatabaseId", System.Data.DbType.Guid, true)]
        public Guid OnlineDatabaseId { get; set; }

        /// <summary>
        /// 该在线数据库类型
        /// (列表内指的是有关文献索引的)
        /// </summary>
        [Column("Kind", System.Data.DbType.String)]
        [XmlElement("kind")]
        public OnlineDatabaseType Kind { get; set; }

        /// <summary>
        /// 信息源名称
        /// </summary>
        [Column("Name", System.Data.DbType.String)]
        [XmlElement("name")]
        public string Name { get; set; }

        /// <summary>
        /// 描述
        /// </summary>
        [XmlElement("description")]
        [Column("Description", System.Data.DbType.String)]
        public string Description { get; set; }

        /// <summary>
        /// 该在线数据库的网址
        /// </summary>
        [XmlElement("website")]
        [Column("Website", System.Data.DbType.String)]
        public string Website { get; set; }

        /// <summary>
        /// 作为index，已知的文章数
        /// </summary>
        [Column("ArticleCount", System.Data.DbType.Int32)]
        [XmlElement("articleCount")]
        public int ArticleCount { get; set; }

        /// <summary>
        /// 作为index，已知的期刊数
        /// </summary>
        [Column("JournalCount", System.Data.DbType.Int32)]
        [XmlElement("journalCount")]
        public int JournalCount { get; set; }

        /// <summary>
        /// 作为index，已知的会议数
        /// </summary>
        [XmlElement("conferenceCount")]
        [Column("ConferenceCount", System.Data.DbType.Int32)]
        public int ConferenceCount { get; set; }

        /// <summary>
        /// 星级评定
        /// </summary>
        [Column("Rating", System.Data.DbType.Double)]
        [XmlElement("rating")]
        public float Rating { get; set; }

        /// <summary>
        /// 排序用
        /// </summary>
        [Column("Order", System.Data.DbType.Int32)]
        [XmlElement("order")]
        public int Order { get; set; }

        /// <summary>
        /// 上次更新时间
        /// </summary>
        [XmlElement("lastUpdate")]
        [Column("LastUpdate", System.Data.DbType.DateTime)]
        public DateTime LastUpdate { get; set; }

        /// <summary>
        /// 创建时间
        /// (由服务器端设置)
        /// </summary>
        [Column("DateCreated", System.Data.DbType.DateTime)]
        [XmlElement("dateCreated")]
        public DateTime DateCreated { get; set; }

        /// <summary>
        /// 数据安全认证，同DateCreated。
        /// 考虑到该实体不在客户端创建实体，因此在服务器端设置该值，不允许调用者设置。
        /// </summary>
        [Column("Timestamp", System.Data.DbType.DateTime)]
        [XmlIgnore]
        public DateTime Timestamp { get; set; }

        /// <summary>
        /// 是否是本系统已知的该数据库记录
        /// </summary>
        [XmlElement("isSelf")]
        [Column("IsSelf", System.Data.DbType.Boolean)]
        public bool IsSelf { get; set; }

        /// <summary>
        /// 记录语言
        /// </summary>
        [XmlElement("language")]
        [Column("Language", System.Data.DbType.String)]
        public string Language { get; set; }

        /// <summary>
        /// 编码
        /// </summary>
        [Column("Encoding", System.Data.DbType.String)]
        [XmlElement("encoding")]
        public string Encoding { get; set; }

        /// <summary>
        /// 搜索URL模式
        /// </summary>
        [XmlElement("searchUrlTemplate")]
        [Column("SearchUrlTemplate", System.Data.DbType.String)]
        public string SearchUrlTemplate { get; set; }

        /// <summary>
        /// 延伸深度
        /// </summary>
        [Column("DepthOfDiscovery", System.Data.DbType.Int32)]
        [XmlElement("depthOfDiscovery")]
        public int DepthOfDiscovery { get; set; }

        /// <summary>
        /// 是否在搜索中启用
        /// </summary>
        [XmlElement("enabledInSearch")]
        [Column("EnabledInSearch", System.Data.DbType.Boolean)]
        public bool EnabledInSearch { get; set; }

        /// <summary>
        /// 在线数据库的提取规则
        /// </summary>
        [XmlElement("extractor")]
        [Column("Extractor", System.Data.DbType.String)]
        public WebsitePattern Extractor { get; set; }


    }
}
