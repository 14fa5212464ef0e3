/*
 * Serializable pair of types for one document field: FieldData holds the field's Guid, its code,
 * the bibliographies it cites and per-citation display settings, and ShowModel holds those
 * settings for one bibliography Guid.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace EvleVo.KMS.Clients.Model
{
    /// <summary>
    /// 文件Field
    /// </summary>
    [Serializable()]
    public class FieldData
    {
        public Guid FieldID
        {
            get;
            set;
        }

        public string FieldCode
        {
            get;
            set;
        }
        /// <summary>
        /// With XmlElement on a list, XmlSerializer writes each Bibliography as a repeated element
        /// directly inside FieldData, with no wrapping list element.
        /// </summary>
        [XmlElement("xxxxxxxxxxxxxxxxxx")]
        public List<Bibliography> Bibliographys
        {
            get;
            set;
        }
        /// <summary>
        /// A public field with no initializer, so it stays null until a caller assigns a list.
        /// </summary>
        public List<ShowModel> ShowModels;
    }
    [Serializable()]
    public class ShowModel
    {
        public Guid BibId
        {
            get;
            set;
        }
        /// <summary>
        /// 指引注编号设置
        /// </summary>
        public string PageText
        {
            get;
            set;
        }
        /// <summary>
        /// 笔记格式可投作者是否显示
        /// </summary>
        public bool IsShowAuthor
        {
            get;
            set;
        }

        /// <summary>
        /// 笔记格式可投年份是否显示
        /// </summary>
        public bool IsShowYear
        {
            get;
            set;
        }

        /// <summary>
        /// 笔记格式可投页码范围是否显示
        /// </summary>
        public bool IsShowPageScope
        {
            get;
            set;
        }
    }
}
