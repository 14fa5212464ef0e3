/*
 * Leaf node holding one piece of text, set by OnTextContent during ReadXml or assigned directly
 * from InnerText by the multi-child path. Its string form is that text.
 */
using System;
using System.Xml;

namespace EvleVo.KMS.Clients.RSSXMLModule
{
    public class RSSTextObject : RSSObject
    {
        private String _textValue;

        public String TextValue
        {
            get { return _textValue; }
            set { _textValue = value; }
        }

        protected override void OnWrite(XmlNode writer, RSSSerializableContext context)
        {
            // Null or empty text adds no node at all.
            if (!String.IsNullOrEmpty(_textValue)) { writer.AppendChild(writer.OwnerDocument.CreateTextNode(_textValue)); }
        }

        /// <summary>
        /// Claims the text, so it is kept in TextValue and not under "#Content".
        /// </summary>
        protected override bool OnTextContent(XmlNode parentNode, string text, RSSSerializableContext context) { _textValue = text; return true; }

        protected override bool OnSubElement(XmlNode parentNode, XmlNode node, RSSSerializableContext context) { return false; }

        protected override bool OnAttribute(string name, string value, XmlAttribute attribute, RSSSerializableContext context) { return false; }

        public override string ToString()
        {
            return TextValue;
        }
    }
}
