/*
 * One feed item or Atom entry. OnSubElement maps known child names to typed properties: author and
 * dc:creator are parsed into RSSAuthor, and pubDate into PostTime. Unhandled children reach
 * RSSObject's handling and then generic storage, which is where Guid reads from. ChuLiTitle
 * rewrites Title by decoding hexadecimal character references.
 */
using System;
using System.Xml;
using System.Text.RegularExpressions;

namespace EvleVo.KMS.Clients.RSSXMLModule
{
    public class RSSItem : RSSObject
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

        public String JYVIP
        {
            get;
            set;
        }

        public RSSImage Image
        {
            get;
            set;
        }

        public String AutherStr
        {
            get
            {
                // With no parsed Author, this falls back to the first generic "author" entry. Text
                // gives its text, another node type gives "Unknow Author Format", and no entry
                // gives an empty string.
                if (Author == null)
                {
                    if (GetSubobject("author").Count > 0)
                    {
                        IRSSObject Store = GetSubobject("author")[0];

                        if (Store == null) return string.Empty;
                        else if (Store is RSSTextObject) return (Store as RSSTextObject).TextValue;
                        else return "Unknow Author Format";
                    }
                    return string.Empty;
                }

                return Author.ToString();
            }
        }

        public RSSAuthor Author
        {
            get;
            set;
        }


        public IRSSObject Guid
        {
            get
            {
                // No guid case exists in OnSubElement, so a guid element is kept by generic
                // storage; the first one is returned, or null if there is none.
                var key=GetSubobject("guid");

                if (key != null && key.Count > 0) { return key[0]; }

                return null;
            }
        }

        /// <summary>
        /// Set when the item is constructed, so an item without a pubDate reports the time it was
        /// parsed.
        /// </summary>
        private DateTime postTime = DateTime.Now;

        public DateTime PostTime
        {
            get
            {
                return postTime;
            }
            set
            {
                postTime = value;
            }
        }

        protected override bool OnSubElement(XmlNode parentNode, XmlNode node, RSSSerializableContext context)
        {
            // Names are lower-cased, which is why "pubDate" matches the "pubdate" label.
            switch (node.Name.ToLower())
            {
                case "title":
                case "rss:title":
                    Title = node.InnerText;
                    return true;
                case "link":
                case "rss:link":
                    Link = node.InnerText;

                    if (string.IsNullOrEmpty(node.InnerText) && node.Attributes["href"] != null)
                    {
                        Link = node.Attributes["href"].Value;
                    }

                    return true;
                case "summary":
                case "rss:summary":
                case "description":
                case "rss:description":
                case "dc:description":
                    Description = node.InnerText;
                    return true;
                case "image":
                case "rss:image":
                    Image = new RSSImage();
                    Image.ReadXml(node, context);
                    return true;
                // A later author or dc:creator element replaces the earlier Author.
                case "author":
                case "rss:author":
                case "dc:creator":
                    Author = new RSSAuthor();
                    Author.ReadXml(node, context);
                    return true;
                case "pubdate":
                case "rss:pubdate":
                    try
                    {
                        // Convert.ToDateTime parses with the current culture. Text it rejects
                        // resets the time to the current time instead of throwing.
                        postTime = Convert.ToDateTime(node.InnerText);
                    }
                    catch (Exception) { postTime = DateTime.Now; }
                    return true;
                case "jyvip":
                case "rss:jyvip":
                    JYVIP = node.InnerText.ToString();
                    return true;
            }
            return base.OnSubElement(parentNode, node, context);
        }

        /// <summary>
        /// Decodes each "&amp;x...;" reference in Title into one character and writes the result
        /// back to Title; the method itself returns an empty string. Title must not be null,
        /// because Regex.IsMatch throws on null input.
        /// </summary>
        public string ChuLiTitle(string titile)
        {

            Regex r = new Regex("&x(?<Content>.*?);");//"&x4E94;"
            char c = ' ';

            if (r.IsMatch(Title))
            {
                Title = r.Replace(Title, m =>
                {
                Int32 value = 0;
                Int32 lastValue = 1; //記錄次方
                String match = m.Groups["Content"].Value.ToString();
                Int32 tempCount = 1;
                // Reads the hex digits from right to left, multiplying the place value by 16 each
                // step. For "41", 1 × 1 + 4 × 16 = 65, which gives 'A'. A non-hex digit makes
                // Convert.ToInt32 throw FormatException.
                for (Int32 x = match.Length - 1; x >= 0; x--)
                {
                    if (tempCount == 1)
                        lastValue = 1;
                    else
                        lastValue *= 16;
                    value += Convert.ToInt32(match[x].ToString(), 16) * lastValue;
                    tempCount++;
                }
                c = Convert.ToChar(value);
                return c.ToString();
                });
            }

            return "";
        }
    }

}
