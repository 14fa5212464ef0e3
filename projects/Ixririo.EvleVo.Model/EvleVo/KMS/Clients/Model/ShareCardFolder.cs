/*
 * Shared card folder with int identifiers for itself, its parent, its share group and its creating
 * user, plus a name, two timestamps, a share setting and a string delete marker. The name is
 * stored once as a string, and XML sees it only through the CDATA-typed property.
 */
using System;
using System.Xml.Serialization;
using Ixririo.EvleVo.Model;

namespace EvleVo.KMS.Clients.Model
{
    /// <summary>
    /// 共享卡片夹
    /// </summary>
    public class ShareCardFolder
    {
        /// <summary>
        /// 共享卡片夹标识、自动累加
        /// </summary>
        public int ShareCardFolderID
        {
            get;
            set;
        }

        /// <summary>
        /// 共享组标识
        /// </summary>
        public int GroupIDInt
        {
            get;
            set;
        }

        /// <summary>
        /// 父级卡片夹标识
        /// </summary>
        public int ShareCardParentFolderID
        {
            get;
            set;
        }

        /// <summary>
        /// 卡片夹名称
        /// </summary>
        [XmlIgnore]
        public string ShareCardFolderName
        {
            get;
            set;
        }
        public CDATA ShareCardFolderNameCDATA
        {
            // The getter relies on a conversion from string defined on CDATA; the setter maps a
            // null wrapper to a null name and otherwise copies value.Value, so both properties
            // read the same text.
            get { return (CDATA)ShareCardFolderName; }
            set { if (value == null) ShareCardFolderName = null; else ShareCardFolderName = value.Value; }
        }

        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime CreatedDate
        {
            get;
            set;
        }

        /// <summary>
        /// 更新时间
        /// </summary>
        public DateTime UpdatedDate
        {
            get;
            set;
        }

        /// <summary>
        /// 卡片夹创建用户
        /// </summary>
        public int ShareUserIdInt
        {
            get;
            set;
        }

        /// <summary>
        /// 分享设置
        /// </summary>
        [XmlIgnore]
        public int ShareFolderSet
        {
            // XmlIgnore keeps this setting out of XML written by XmlSerializer, so it is lost on
            // an XML round trip.
            get;
            set;
        }

        public string Deleted { get; set; }

    }
}
