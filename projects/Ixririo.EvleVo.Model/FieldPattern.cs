/*
 * XML-bound settings where every property is written as an attribute; the two enum properties
 * appear as their member names, which is how XmlSerializer writes enum values.
 */
using System.Xml.Serialization;

namespace Ixririo.EvleVo.Model
{
    public class FieldPattern
    {
        [XmlAttribute("name")]
        public string Name { get; set; }
        [XmlAttribute("pattern")]
        public string Pattern { get; set; }
        [XmlAttribute("match")]
        public FieldMatchMode Match { get; set; }
        [XmlAttribute("replacement")]
        public string Replacement { get; set; }
        [XmlAttribute("processing")]
        public FieldProcessing Processing { get; set; }
    }
}
