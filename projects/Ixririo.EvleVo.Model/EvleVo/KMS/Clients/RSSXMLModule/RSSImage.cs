/*
 * Image data read from child elements, attributes or bare text, with a fixed default size when the
 * feed gives none. OnWrite emits the same fields back as child elements through the context.
 */
using System;
using System.Xml;

namespace EvleVo.KMS.Clients.RSSXMLModule
{
    public class RSSImage : RSSObject
    {
        private String _url;
        private String _title;
        private String _link;
        private String _width;
        private String _height;
        private String _description;

        public RSSImage()
        {
            // Defaults of 88 by 31 stay in place unless the feed supplies width or height.
            Width = "88";

            Height = "31";
        }

        public String Url
        {
            get { return _url; }
            set { _url = value; }
        }

        public String Title
        {
            get { return _title; }
            set { _title = value; }
        }

        public String Link
        {
            get { return _link; }
            set { _link = value; }
        }

        public String Width
        {
            get { return _width; }
            set { _width = value; }
        }

        public String Height
        {
            get { return _height; }
            set { _height = value; }
        }

        public String Description
        {
            get { return _description; }
            set { _description = value; }
        }

        /// <summary>
        /// Each field becomes a child element whose value is wrapped in CDATA by CreateTextNode.
        /// The fields are written in a fixed order: title, link, url, description, width, height.
        /// </summary>
        protected override void OnWrite(XmlNode writer, RSSSerializableContext context)
        {
            writer.AppendChild(context.CreateTextNode("title", Title));
            writer.AppendChild(context.CreateTextNode("link", Link));
            writer.AppendChild(context.CreateTextNode("url", Url));
            writer.AppendChild(context.CreateTextNode("description", Description));
            writer.AppendChild(context.CreateTextNode("width", Width));
            writer.AppendChild(context.CreateTextNode("height", Height));
        }

        protected override bool OnTextContent(XmlNode parentNode, string text, RSSSerializableContext context)
        {
            // An image element with only text content is taken to hold the URL.
            Url = text;
            return true;
        }

        /// <summary>
        /// Only unprefixed names are matched here. Unlike the channel and item parsers, "rss:title"
        /// and similar names return false and go to generic storage.
        /// </summary>
        protected override bool OnSubElement(XmlNode parentNode, XmlNode node, RSSSerializableContext context)
        {
            switch (node.Name.ToLower())
            {
                case "title": Title = node.InnerText; return true;
                case "link":
                    Link = node.InnerText;

                    // When the link element's text is empty, its href attribute is used instead.
                    if (string.IsNullOrEmpty(node.InnerText) && node.Attributes["href"] != null)
                    {
                        Link = node.Attributes["href"].Value;
                    }

                    return true;
                // Summary and description share Description, so the one read last wins.
                case "summary": Description = node.InnerText; return true;
                case "description": Description = node.InnerText; return true;
                case "url": Url = node.InnerText; return true;
                case "width": Width = node.InnerText; return true;
                case "height": Height = node.InnerText; return true;
            }
            return false;
        }

        /// <summary>
        /// Lets an element such as image url="..." width="120" work without child elements.
        /// Attributes are read before children, so a child with the same name overrides the
        /// attribute.
        /// </summary>
        protected override bool OnAttribute(string name, string value, XmlAttribute attribute, RSSSerializableContext context)
        {
            switch (name.ToLower())
            {
                case "title": Title = value; return true;
                case "link": Link = value; return true;
                case "summary": Description = value; return true;
                case "description": Description = value; return true;
                case "url": Url = value; return true;
                case "width": Width = value; return true;
                case "height": Height = value; return true;
            }
            return false;
        }
    }
}
