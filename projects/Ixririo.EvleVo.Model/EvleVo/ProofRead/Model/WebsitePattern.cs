/*
 * Groups URL template patterns and metadata patterns into arrays serialized as templates/template
 * and metadatas/metadata XML elements; both arrays are null until assigned.
 */
using EvleVo.ProofRead.Model;
using Ixririo.EvleVo.Model;
using System.Xml.Serialization;

namespace EvleVo.ProofRead.Model
{
    public class WebsitePattern
    {
        #region Property

        [XmlArrayItem("template")]
        [XmlArray("templates")]
        public UrlTemplatePattern[] UrlTemplates { get; set; }

        [XmlArray("metadatas")]
        [XmlArrayItem("metadata")]
        public MetadataPattern[] Metadatas { get; set; } 

        #endregion
    }
}
