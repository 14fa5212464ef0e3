/*
 * Wraps an XmlDocument for parsing and element creation. LoadFormXMLData loads the text with
 * lenient reader settings and then calls Convert, which parses the document element into an RSS
 * root. The create helpers build nodes owned by that same document, which is how OnWrite
 * implementations add children.
 */
using System;
using System.Text;
using System.Xml;

namespace EvleVo.KMS.Clients.RSSXMLModule
{
    public class RSSSerializableContext
    {
        private XmlDocument _Document = null;

        public XmlDocument Document
        {
            get
            {
                return _Document;
            }
        }

        public RSSSerializableContext(XmlDocument doc)
        {
            _Document = doc;
        }

        public RSS Convert()
        {
            RSS root = new RSS();
            // Parsing starts from the document element; every nested object receives this same
            // context.
            root.ReadXml(Document.DocumentElement, this);
            return root;
        }

        /// <summary>
        /// Returns an element whose content is the value wrapped in a CDATA section, not a bare
        /// text node.
        /// </summary>
        public XmlElement CreateTextNode(string name, string value, string ns = null, string prefix = null)
        {
            XmlElement textElement = CreateElement(name, ns, prefix);
            textElement.AppendChild(Document.CreateCDataSection(value));
            return textElement;
        }

        public XmlAttribute CreateAttribute(string name, string value, string ns = null, string prefix = null)
        {
            XmlAttribute attr = null;
            // A namespace is applied only when it is non-empty, and likewise a prefix, so null and
            // "" behave the same.
            if (!string.IsNullOrEmpty(ns))
            {
                attr = Document.CreateAttribute(name, ns);
            }
            else
            {
                attr = Document.CreateAttribute(name);
            }
            if (!string.IsNullOrEmpty(prefix))
            {
                attr.Prefix = prefix;
            }
            attr.Value = value;
            return attr;
        }

        public XmlElement CreateElement(string name, string ns = null, string prefix = null)
        {
            XmlElement element = null;
            if (!string.IsNullOrEmpty(ns))
            {
                element = Document.CreateElement(name, ns);
            }
            else
            {
                element = Document.CreateElement(name);
            }
            if (!string.IsNullOrEmpty(prefix))
            {
                element.Prefix = prefix;
            }
            return element;
        }

        /// <summary>
        /// Matches English day names in any case, returning None for anything else. A null value
        /// throws on ToLower.
        /// </summary>
        protected EnumSkipDay WeekDayProcess(string value)
        {
            switch (value.ToLower())
            {
                case "friday": return EnumSkipDay.Friday;
                case "monday": return EnumSkipDay.Monday;
                case "saturday": return EnumSkipDay.Saturday;
                case "sunday": return EnumSkipDay.Sunday;
                case "thursday": return EnumSkipDay.Thursday;
                case "tuesday": return EnumSkipDay.Tuesday;
                case "wednesday": return EnumSkipDay.Wednesday;
            }
            return EnumSkipDay.None;
        }

        public static RSS LoadFormXMLData(string xml)
        {
            XmlDocument doc = new XmlDocument();

            XmlReaderSettings settings = new XmlReaderSettings();

            // Characters outside XML's allowed ranges are accepted instead of making the load
            // throw.
            settings.CheckCharacters = false;

            settings.CloseInput = false;
            // Fragment conformance lets the reader accept input that has no XML declaration.
            settings.ConformanceLevel = ConformanceLevel.Fragment;
            settings.IgnoreComments = true;
            // Comments are dropped and whitespace nodes are kept, so pretty-printed elements
            // usually have several children and take the multi-child path in ReadXml.
            settings.IgnoreWhitespace = false;
            settings.ValidationType = ValidationType.None;

            using (var sr = new System.IO.StringReader(xml))
            {
                XmlReader reader = XmlReader.Create(sr, settings);
                // Malformed XML makes Load throw XmlException before any RSS parsing runs.
                doc.Load(reader);
            }

            RSSSerializableContext context = new RSSSerializableContext(doc);
            return context.Convert();
        }
    }
}
