/*
 * Binds a website element to its URL templates and metadata patterns.
 */
using System.Xml.Serialization;

namespace EvleVo.KMS.Clients.Model
{
    public class WebsitePattern
    {
        [XmlArray("templates")]
        [XmlArrayItem("template")]
        public UrlTemplatePattern[] UrlTemplates { get; set; }

        /// <summary>
        /// Each metadata item inside the metadatas wrapper becomes one MetadataPattern.
        /// </summary>
        [XmlArray("metadatas")]
        [XmlArrayItem("metadata")]
        public MetadataPattern[] Metadatas { get; set; }
    }
}
