/*
 * Channel-level feed data, filled by the shared ReadXml through OnSubElement. Names it does not
 * handle go to RSSObject's handling and then to generic storage.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace EvleVo.KMS.Clients.RSSXMLModule
{
    public class RSSChannel : RSSObject
    {
        public String Title
        {
            get;
            set;
        }

        public String Link
        {
            get;
            set;
        }

        public String Description
        {
            get;
            set;
        }

        public RSSImage Image
        {
            get;
            set;
        }

        /// <summary>
        /// Stays null until the first item or entry is read, so a feed without items leaves it
        /// null.
        /// </summary>
        public List<RSSItem> Item
        {
            get;
            set;
        }

        /// <summary>
        /// Stays 0 when the feed has no ttl or its text does not parse.
        /// </summary>
        public Int32 TTL
        {
            get;
            set;
        }

        protected override bool OnSubElement(XmlNode parentNode, XmlNode node, RSSSerializableContext context)
        {
            switch (node.Name.ToLower())
            {
                case "title":
                case "rss:title":
                    Title = node.InnerText; return true;
                case "link":
                case "rss:link":
                    Link = node.InnerText;

                    // An Atom-style link with empty text, such as link href="...", takes its
                    // address from the href attribute. When several links appear, the last one
                    // read wins.
                    if (string.IsNullOrEmpty(node.InnerText) && node.Attributes["href"] != null)
                    {
                        Link = node.Attributes["href"].Value;
                    }

                    return true;
                case "summary":
                case "description":
                case "rss:description":
                case "rss:summary":
                    Description = node.InnerText;
                    return true;
                case "ttl":
                case "rss:ttl":
                    Int32 time;
                    // A ttl that fails to parse breaks out to the base handler, which does not
                    // claim it, so the raw text ends up under the "ttl" key in generic storage.
                    if (Int32.TryParse(node.InnerText, out time)) { TTL = time; return true; }
                    break;
                case "image":
                case "rss:image":
                    Image = new RSSImage();
                    Image.ReadXml(node, context);
                    return true;

                case "entry":
                case "item":
                case "rss:entry":
                case "rss:item":
                    // Items are appended in document order, and Atom entry elements share this
                    // list with RSS item elements.
                    if (Item == null) Item = new List<RSSItem>();

                    RSSItem item = new RSSItem();
                    item.ReadXml(node, context);
                    Item.Add(item);
                    return true;
            }
            return base.OnSubElement(parentNode, node, context);
        }
    }
}
