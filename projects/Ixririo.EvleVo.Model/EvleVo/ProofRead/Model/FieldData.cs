/*
 * Groups, for one field known by id and code, the bibliographies involved and the alternative
 * display options; it is serializable so it can go through binary serialization.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace EvleVo.ProofRead.Model
{
    /// <summary>
    /// ShowModels is a public field that starts null, so it must be assigned before use.
    /// </summary>
    [Serializable]
    public class FieldData
    {
        /// <summary>
        /// 备选方案数据
        /// </summary>
        public List<ShowModel> ShowModels = null;

        /// <summary>
        /// 字段ID
        /// </summary>
        public Guid FieldID
        {
            get;
            set;
        }

        /// <summary>
        /// 字段名称
        /// </summary>
        public string FieldCode
        {
            get;
            set;
        }

        /// <summary>
        /// 文献集合
        /// </summary>
        [XmlElement("xxxxxxxxxxxxxxxxxx")]
        public List<Bibliography> Bibliographys
        {
            get;
            set;
        }

    }
}
