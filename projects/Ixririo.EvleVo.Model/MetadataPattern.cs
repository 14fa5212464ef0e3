/*
 * Holds one XML-serialized metadata pattern: a bibliography type and identifier read from
 * attributes, plus repeated field child elements.
 */
using System;
using System.Xml.Serialization;

namespace Ixririo.EvleVo.Model
{
    public class MetadataPattern
    {

        [XmlElement("field")]
        public FieldPattern[] Fields { get; set; }


        [XmlAttribute("type")]
        public BibliographyType Type { get; set; }


        [XmlAttribute("identifier")]
        public string Identifier { get; set; }
    }
}
