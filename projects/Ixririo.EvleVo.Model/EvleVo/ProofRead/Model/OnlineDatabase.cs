/*
 * Extends the base online database model with search settings that carry two mappings side by
 * side: XmlElement attributes give the serialized element names and Column attributes give the
 * column names and types for the mapping layer. The XmlIgnore members from SearchTimes through
 * ResolversId exist only in the column mapping, NFOnlineDatabaseId only in XML, and SimpleSearch
 * has no attribute of either kind. A change to one mapping therefore does not carry over to the
 * other.
 */
using System;
using EvleVo.KMS.Clients.Model;
using System.Text;
using System.Xml.Serialization;
using Ixririo.EvleVo.Model.Mapping;
using System.Data;

namespace EvleVo.ProofRead.Model
{
    [Serializable]
    [XmlRoot("onlineDatabase", Namespace = "http://services.docref.example/Type/ClientOnlineDatabase")]
    public class OnlineDatabase : Ixririo.EvleVo.Model.OnlineDatabase
    {
        #region property
        /// <summary>
        /// Has no Column attribute, unlike the other XML-mapped properties below.
        /// </summary>
        [XmlElement("nfOnlineDatabaseId")]
        public Guid NFOnlineDatabaseId { get; set; }

        [XmlElement("isFavorite")]
        [Column("IsFavorite", DbType.Boolean)]
        public bool IsFavorite { get; set; }

        [XmlElement("isSelf")]
        [Column("IsSelf", DbType.Boolean)]
        public bool IsSelf { get; set; }

        [XmlElement("language")]
        [Column("Language", DbType.String)]
        public string Language { get; set; }

        /// <summary>
        /// Inside this class the simple name Encoding binds to this string property, not to
        /// System.Text.Encoding, so code here must qualify the type as System.Text.Encoding.
        /// </summary>
        [XmlElement("encoding")]
        [Column("Encoding", DbType.String)]
        public string Encoding { get; set; }

        [XmlElement("searchUrlTemplate")]
        [Column("SearchUrlTemplate", DbType.String)]
        public string SearchUrlTemplate { get; set; }

        [XmlElement("depthOfDiscovery")]
        [Column("DepthOfDiscovery", DbType.Int32)]
        public int DepthOfDiscovery { get; set; }

        [Column("EnabledInSearch", DbType.Boolean)]
        [XmlElement("enabledInSearch")]
        public bool EnabledInSearch { get; set; }

        /// <summary>
        /// 数据源内置提取器配置
        /// </summary>
        [XmlElement("extractor")]
        [Column("Extractor", DbType.String)]
        public WebsitePattern Extractor { get; set; }

        /// <summary>
        /// 查找次数
        /// </summary>
        [Column("SearchTimes", DbType.Int32)]
        [XmlIgnore]
        public int SearchTimes { get; set; }

        /// <summary>
        /// 是否提示
        /// </summary>
        [Column("IsAlert", DbType.Int32)]
        [XmlIgnore]
        public int IsAlert { get; set; }

        /// <summary>
        /// 检索是否需要登录
        /// </summary>
        [Column("IsSearchLogin", DbType.Int32)]
        [XmlIgnore]
        public int IsSearchLogin { get; set; }

        /// <summary>
        /// 全文是否需要登录
        /// </summary>
        [Column("IsFullTextLogin", DbType.Int32)]
        [XmlIgnore]
        public int IsFullTextLogin { get; set; }

        /// <summary>
        /// 更多检索条件
        /// </summary>
        [Column("MoreSearch", DbType.Int32)]
        [XmlIgnore]
        public MoreSearchEnum MoreSearch { get; set; }

        /// <summary>
        /// Declared with DbType.Guid, whereas the link-table models in this namespace map their
        /// Guids as DbType.String.
        /// </summary>
        [Column("ResolversId", DbType.Guid)]
        [XmlIgnore]
        public Guid ResolversId { get; set; }

        /// <summary>
        /// Without XmlIgnore, XmlSerializer still writes this public property, under the element
        /// name SimpleSearch rather than a camel-case name; no Column is declared for it.
        /// </summary>
        public int SimpleSearch { get; set; } 
        #endregion
    }
}
