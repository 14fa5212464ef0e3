/*
 * Extends the model-layer online database record with the settings used to search it: language,
 * encoding, URL template, discovery depth, extractor pattern, login requirements and usage
 * counters. Most properties carry XmlElement names for XML exchange, Column names and DbTypes for
 * storage, or both; members marked XmlIgnore stay out of XML but keep their Column mapping.
 * NFOnlineDatabaseId has only an XmlElement attribute, and SimpleSearch has no mapping attribute
 * at all.
 */
using System;
using System.Xml.Serialization;
using System.Data;
using Ixririo.EvleVo.Model.Mapping;
using Ixririo.EvleVo.Model;

namespace EvleVo.KMS.Clients.Model
{
    /// <summary>
    /// XmlSerializer rejects a root element whose namespace differs from this one, so changing it
    /// makes XML written with the old namespace fail to deserialize.
    /// </summary>
    [Serializable]
    [XmlRoot("onlineDatabase",Namespace="http://services.example/Type/ClientOnlineDatabase")]
    public class OnlineDatabase : Ixririo.EvleVo.Model.OnlineDatabase
    {
        /// <summary>
        /// Property names for query terms.
        /// </summary>
        public static class FieldName
        {
            /// <summary>
            /// The constants are plain strings that the compiler does not check. Where a matching
            /// property here has a Column attribute, the constant equals that column name;
            /// OnlineDatabaseId and Rating name no property declared in this class.
            /// </summary>
            public const string OnlineDatabaseId = "OnlineDatabaseId";
            /// <summary>
            /// NFOnlineDatabaseId is listed here although that property carries no Column
            /// attribute.
            /// </summary>
            public const string NFOnlineDatabaseId = "NFOnlineDatabaseId";
            public const string Language = "Language";
            public const string IsAlert = "IsAlert";
            public const string IsFavorite = "IsFavorite";
            public const string IsSelf = "IsSelf";
            public const string Rating = "Rating";
            public const string SearchTimes = "SearchTimes";
            public const string EnabledInSearch = "EnabledInSearch";
            public const string Extractor = "Extractor";
        }

        /// <summary>
        /// 线上数据库ID
        /// </summary>
        [XmlElement("nfOnlineDatabaseId")]
        public Guid NFOnlineDatabaseId { get; set; }

        /// <summary>
        /// 我的收藏
        /// </summary>
        [XmlElement("isFavorite")]
        [Column("IsFavorite", DbType.Boolean)]
        public bool IsFavorite { get; set; }

        /// <summary>
        /// 是否在线搜索
        /// </summary>
        [XmlElement("isSelf")]
        [Column("IsSelf", DbType.Boolean)]
        public bool IsSelf { get; set; }

        /// <summary>
        /// 数据库所用语言
        /// </summary>
        [Column("Language", DbType.String)]
        [XmlElement("language")]
        public string Language { get; set; }

        /// <summary>
        /// 数据库所用编码
        /// </summary>
        [Column("Encoding", DbType.String)]
        [XmlElement("encoding")]
        public string Encoding { get; set; }

        /// <summary>
        /// 搜索链接
        /// </summary>
        [XmlElement("searchUrlTemplate")]
        [Column("SearchUrlTemplate", DbType.String)]
        public string SearchUrlTemplate { get; set; }

        /// <summary>
        /// 发现页面深度
        /// </summary>
        [XmlElement("depthOfDiscovery")]
        [Column("DepthOfDiscovery", DbType.Int32)]
        public int DepthOfDiscovery { get; set; }

        /// <summary>
        /// 是否参与在线搜索 
        /// </summary>
        [Column("EnabledInSearch", DbType.Boolean)]
        [XmlElement("enabledInSearch")]
        public bool EnabledInSearch { get; set; }

        /// <summary>
        /// 抽取器 
        /// </summary>
        [Column("Extractor", DbType.String)]
        [XmlElement("extractor")]
        public WebsitePattern Extractor { get; set; }

        /// <summary>
        /// 被搜索次数
        /// </summary>
        [XmlIgnore]
        [Column("SearchTimes", DbType.Int32)]
        public int SearchTimes { get; set; }

        /// <summary>
        /// 是显示加载跳转到页面（0显示、1不显示）
        /// </summary>
        [Column("IsAlert", DbType.Int32)]
        [XmlIgnore]
        public int IsAlert { get; set; }

        /// <summary>
        /// 搜索时是否登陆（0不需要、1登陆）
        /// </summary>
        [Column("IsSearchLogin", DbType.Int32)]
        [XmlIgnore]
        public int IsSearchLogin { get; set; }

        /// <summary>
        /// 下载全文时是否需要登陆（0不需要、1登陆）
        /// </summary>
        [Column("IsFullTextLogin", DbType.Int32)]
        [XmlIgnore]
        public int IsFullTextLogin { get; set; }

        /// <summary>
        /// 是否分析扩展部分
        /// </summary>
        [Column("MoreSearch", DbType.Int32)]
        [XmlIgnore]
        public MoreSearchEnum MoreSearch { get; set; }


        /// <summary>
        /// 解析器的ID
        /// 数据库表中，这个字段默认为default_value
        /// 没有被关联时，此属性返回 Guid.Empty
        /// </summary>
        [XmlIgnore]
        [Column("ResolversId", DbType.Guid)]
        public Guid ResolversId { get; set; }


        /// <summary>
        /// Carries no XmlElement, XmlIgnore or Column attribute, so XmlSerializer writes it under
        /// its own name and it has no column mapping like its neighbours.
        /// </summary>
        public int SimpleSearch { get; set; }
    }
}
