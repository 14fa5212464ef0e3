/*
 * Binds a metadata element: its type and identifier come from its attributes, and its field
 * children fill Fields.
 */
using System;
using System.Xml.Serialization;
using Ixririo.EvleVo.Model;

namespace EvleVo.KMS.Clients.Model
{
    public class MetadataPattern
    {
        /// <summary>
        /// Metadata type
        /// </summary>
        [XmlAttribute("type")]
        public BibliographyType Type { get; set; }

        /// <summary>
        /// Metadata identifier
        /// </summary>
        [XmlAttribute("identifier")]
        public string Identifier { get; set; }

        /// <summary>
        /// There is no wrapper element, so field elements sit directly inside metadata.
        /// </summary>
        [XmlElement("field")]
        public FieldPattern[] Fields { get; set; }
    }
}
