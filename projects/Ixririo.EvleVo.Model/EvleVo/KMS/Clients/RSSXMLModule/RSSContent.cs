using System;
using System.Xml.Serialization;

namespace EvleVo.KMS.Clients.RSSXMLModule
{
    /// <summary>
    /// Values from RssString start at 1001, keeping them apart from the object kinds numbered from
    /// 0.
    /// </summary>
    public enum EnumRSSObjectType
    {
        #region object

        /// <summary>
        /// 根目錄
        /// </summary>
        RssRoot,
        /// <summary>
        /// Channel內的Rss資料
        /// </summary>
        RssChannelRssRoot,
        /// <summary>
        /// Item內的Rss資料
        /// </summary>
        RssItemRssRoot,
        /// <summary>
        /// Category
        /// </summary>
        RssCategory,
        /// <summary>
        /// Enclosure
        /// </summary>
        RssEnclosure,
        /// <summary>
        /// TextInput
        /// </summary>
        RssTextInput,
        /// <summary>
        /// Image
        /// </summary>
        RssImage,
        /// <summary>
        /// Cloud
        /// </summary>
        RssCloud,
        /// <summary>
        /// Guid
        /// </summary>
        RssGuid,
        /// <summary>
        /// 作者
        /// </summary>
        RssAuther,

        #endregion


        #region value

        /// <summary>
        /// String
        /// </summary>
        RssString = 1001,
        /// <summary>
        /// Int
        /// </summary>
        RssInt,
        /// <summary>
        /// Long
        /// </summary>
        RssLong,
        /// <summary>
        /// DateTime
        /// </summary>
        RssDateTime,
        /// <summary>
        /// Double
        /// </summary>
        RssDouble,
        RssISODateTime,
        /// <summary>
        /// DateTime (2011-10-10)
        /// </summary>
        RssDate,
        /// <summary>
        /// DateTime (10:25)
        /// </summary>
        RssTime

        #endregion
    }

    /// <summary>
    /// Flag values are distinct powers of two so several can be combined in one value.
    /// </summary>
    [Flags]
    public enum EnumRSSTypes
    {
        Rss = 0x0001,
        Rss_Purl = 0x0002,
        Feed = 0x0004,
        rdf = 0x0008,
        prism = 0x0010,
        rsscontent = 0x0020,
        admin = 0x0040,
        feedburner = 0x0080,
        dc = 0x0100
    }

    /// <summary>
    /// Unknow is 0, the default value of the enum; the other numbers have no meaning shown in these
    /// files.
    /// </summary>
    public enum EnumRSSType
    {
        RSS = 3,
        Atom = 11,
        RDF = 21,
        Unknow = 0
    }

    /// <summary>
    /// None is 0 and also the result for unrecognized day names; days run Monday 1 to Sunday 7.
    /// </summary>
    public enum EnumSkipDay
    {
        None = 0,
        Monday = 1,
        Tuesday = 2,
        Wednesday = 3,
        Thursday = 4,

        Friday = 5,
        Saturday = 6,
        Sunday = 7
    }

    public enum CloudProtocol
    {
        /// <summary>
        /// XmlEnum gives the text written and read by XmlSerializer, since the hyphenated names are
        /// not valid identifiers.
        /// </summary>
        [XmlEnum("xml-rpc")]
        xmlrpc,
        [XmlEnum("http-post")]
        httppost,
        soap
    }
}
