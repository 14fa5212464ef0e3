/*
 * XML-bound pair of arrays: UrlTemplates is written as a templates element with one template child
 * per item, and Metadatas as metadatas with metadata children.
 */
using System.Xml.Serialization;

namespace Ixririo.EvleVo.Model
{
    public class WebsitePattern
    {
        [XmlArrayItem("template")]
        [XmlArray("templates")]
        public UrlTemplatePattern[] UrlTemplates { get; set; }
        [XmlArrayItem("metadata")]
        [XmlArray("metadatas")]
        public MetadataPattern[] Metadatas { get; set; }
    }
}
