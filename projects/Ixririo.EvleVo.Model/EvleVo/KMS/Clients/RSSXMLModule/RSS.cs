/*
 * Root of a parsed feed; it decides the feed format from the root element's name. An RSS root is
 * parsed by the shared ReadXml on this object. That read goes through OnSubElement, which sends
 * channel and item elements into Channel. Atom, RDF and unknown roots are read straight into
 * Channel, so their entries become channel items.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;

namespace EvleVo.KMS.Clients.RSSXMLModule
{
    public class RSS : RSSObject
    {
        /// <summary>
        /// Created up front, so the null checks below matter only if a caller sets Channel to null.
        /// </summary>
        private RSSChannel channelField = new RSSChannel();

        public RSS()
        {
            RSSType = EnumRSSType.Unknow;
        }

        public RSSChannel Channel
        {
            get { return this.channelField; }
            set { this.channelField = value; }
        }

        /// <summary>
        /// Stays Unknow until ReadXml has matched a root name.
        /// </summary>
        public EnumRSSType RSSType { get; protected set; }

        public override void ReadXml(XmlNode reader, RSSSerializableContext context)
        {
            // Names are lower-cased, so "RSS" and "rdf:RDF" match these labels.
            switch (reader.Name.ToLower())
            {
                case "rss":
                case "rss:rss":
                    RSSType = EnumRSSType.RSS;
                    // For RSS, other root children fall through to generic storage on this object,
                    // and root attributes are stored the same way.
                    base.ReadXml(reader, context);
                    return;
                case "feed":
                case "rss:feed":
                    RSSType = EnumRSSType.Atom;
                    // For Atom, the feed element itself is read as the channel, so entry elements
                    // land in Channel.Item.
                    Channel.ReadXml(reader, context);
                    return;
                case "rdf":
                case "rdf:rdf":
                    RSSType = EnumRSSType.RDF;
                    Channel.ReadXml(reader, context);
                    return;
                default:
                    RSSType = EnumRSSType.Unknow;
                    Channel.ReadXml(reader, context);
                    return;
            }
        }

        protected override bool OnTextContent(XmlNode parentNode, string text, RSSSerializableContext context) { return false; }

        /// <summary>
        /// Each channel element is read into the same Channel object. Two channels therefore merge:
        /// later text values overwrite earlier ones, and items accumulate.
        /// </summary>
        protected override bool OnSubElement(XmlNode parentNode, XmlNode node, RSSSerializableContext context)
        {
            switch (node.Name.ToLower())
            {
                case "channel":
                case "rss:channel":
                    if (Channel == null) Channel = new RSSChannel();
                    Channel.ReadXml(node, context);
                    return true;
                // An item placed directly under the root is added to the channel's item list.
                case "item":
                case "rss:item":
                    if (Channel == null) Channel = new RSSChannel();
                    if (Channel.Item == null) Channel.Item = new List<RSSItem>();
                    RSSItem item = new RSSItem();
                    item.ReadXml(node, context);
                    Channel.Item.Add(item);
                    return true;
            }
            return false;
        }

        protected override bool OnAttribute(string name, string value, XmlAttribute attribute, RSSSerializableContext context) { return false; }
    }
}
