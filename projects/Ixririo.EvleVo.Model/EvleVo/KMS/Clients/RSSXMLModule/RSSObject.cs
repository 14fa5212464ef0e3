/*
 * Generic node used for any element without a dedicated class. It recognises nested channel, image
 * and item or entry elements and parses them into their typed classes. Text is left to IRSSObject,
 * which keeps it under "#Content", and other children are kept by generic storage.
 */
using System;
using System.Xml;

namespace EvleVo.KMS.Clients.RSSXMLModule
{
    public class RSSObject : IRSSObject
    {
        protected override void OnWrite(XmlNode writer, RSSSerializableContext context) { }

        /// <summary>
        /// Returning false means text content is kept under "#Content".
        /// </summary>
        protected override bool OnTextContent(XmlNode parentNode, string text, RSSSerializableContext context) { return false; }

        /// <summary>
        /// RSSChannel and RSSItem fall back to this method, so a nested channel, image or item
        /// inside them is still parsed into its typed class.
        /// </summary>
        protected override bool OnSubElement(XmlNode parentNode, XmlNode node, RSSSerializableContext context)
        {
            IRSSObject sub = null;

            switch (node.Name.ToLower())
            {
                case "channel":
                case "rss:channel":
                    sub = new RSSChannel();
                    sub.ReadXml(node, context);
                    // Stored under the name as written, so prefixed and unprefixed elements use
                    // different keys.
                    StorySubobject(node.Name, sub);
                    return true;
                case "image":
                case "rss:image":
                    sub = new RSSImage();
                    sub.ReadXml(node, context);
                    StorySubobject(node.Name, sub);
                    return true;
                case "entry":
                case "item":
                case "rss:entry":
                case "rss:item":
                    RSSItem item = new RSSItem();
                    item.ReadXml(node, context);
                    StorySubobject(node.Name, item);
                    return true;
            }
            return false;
        }

        protected override bool OnAttribute(string name, string value, XmlAttribute attribute, RSSSerializableContext context) { return false; }
    }
}
