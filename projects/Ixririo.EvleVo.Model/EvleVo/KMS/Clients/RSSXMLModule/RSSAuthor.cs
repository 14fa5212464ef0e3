/*
 * Parses an author element into name, uri and email. It accepts both plain text and name, email
 * and uri child elements, and its string form is the name.
 */
using System;
using System.Xml;

namespace EvleVo.KMS.Clients.RSSXMLModule
{
    public class RSSAuthor : IRSSObject
    {
        private String _name, _uri, _email;

        public String Name
        {
            get { return _name; }
            set { _name = value; }
        }

        public String Uri
        {
            get { return _uri; }
            set { _uri = value; }
        }

        public String Email
        {
            get { return _email; }
            set { _email = value; }
        }

        protected override void OnWrite(XmlNode writer, RSSSerializableContext context) { }

        protected override bool OnTextContent(XmlNode parentNode, string text, RSSSerializableContext context)
        {
            // When the element holds only text, the whole text becomes the name, unsplit.
            _name = text; return true;
        }

        protected override bool OnSubElement(XmlNode parentNode, XmlNode node, RSSSerializableContext context)
        {
            // Any other child element returns false and goes to generic storage; attributes always
            // do, since OnAttribute returns false.
            switch (node.Name.ToLower())
            {
                case "name": _name = node.InnerText; return true;
                case "email": _email = node.InnerText; return true;
                case "uri": _uri = node.InnerText; return true;
            }
            return false;
        }

        protected override bool OnAttribute(string name, string value, XmlAttribute attribute, RSSSerializableContext context)
        {
            return false;
        }

        /// <summary>
        /// May return null when no name was found.
        /// </summary>
        public override string ToString()
        {
            return _name;
        }
    }
}
