// Stand-in for MSHTML's style objects: inline style attributes, styles inherited from parent elements, and style sheets.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using HtmlAgilityPack;

namespace MSHTML
{
    /// <summary>The element's style attribute, read and written one property at a time.</summary>
    internal class HTMLStyle : IHTMLStyle
    {
        private readonly HtmlNode node;

        internal HTMLStyle(HtmlNode node)
        {
            this.node = node;
        }

        private static List<KeyValuePair<string, string>> Parse(HtmlNode node)
        {
            // Each ';' splits a declaration here, even one inside a quoted string or url(), which
            // MSHTML's CSS parser keeps whole.
            return HtmlEntity.DeEntitize(node.GetAttributeValue("style", string.Empty))
                .Split(';')
                .Select(p => p.Split(new[] { ':' }, 2))
                .Where(p => p.Length == 2 && p[0].Trim().Length > 0)
                .Select(p => new KeyValuePair<string, string>(p[0].Trim().ToLowerInvariant(), p[1].Trim()))
                .ToList();
        }

        internal static string Get(HtmlNode node, string name)
        {
            return Parse(node).Where(p => p.Key == name).Select(p => p.Value).LastOrDefault();
        }

        private void Set(string name, object value)
        {
            List<KeyValuePair<string, string>> parts = Parse(node).Where(p => p.Key != name).ToList();
            string text = Convert.ToString(value);
            if (!string.IsNullOrEmpty(text))
            {
                parts.Add(new KeyValuePair<string, string>(name, text));
            }
            node.SetAttributeValue("style", string.Join("; ", parts.Select(p => p.Key + ": " + p.Value)));
        }

        private bool HasDecoration(string word)
        {
            return (Get(node, "text-decoration") ?? string.Empty).Contains(word);
        }

        private void SetDecoration(string word, bool on)
        {
            List<string> words = (Get(node, "text-decoration") ?? string.Empty).Split(' ').Where(w => w.Length > 0 && w != word && w != "none").ToList();
            if (on)
            {
                words.Add(word);
            }
            Set("text-decoration", words.Count == 0 ? "none" : string.Join(" ", words));
        }

        public object width { get { return Get(node, "width"); } set { Set("width", value); } }
        public object height { get { return Get(node, "height"); } set { Set("height", value); } }
        public string fontFamily { get { return Get(node, "font-family"); } set { Set("font-family", value); } }
        public object fontSize { get { return Get(node, "font-size"); } set { Set("font-size", value); } }
        public string fontWeight { get { return Get(node, "font-weight"); } set { Set("font-weight", value); } }
        public string fontStyle { get { return Get(node, "font-style"); } set { Set("font-style", value); } }
        public object color { get { return Get(node, "color"); } set { Set("color", value); } }
        public bool textDecorationUnderline { get { return HasDecoration("underline"); } set { SetDecoration("underline", value); } }
        public bool textDecorationLineThrough { get { return HasDecoration("line-through"); } set { SetDecoration("line-through", value); } }

        /// <summary>
        /// The value of the nearest element from node upwards that sets the property in its style
        /// attribute or, through fromTag, by its tag (b, i, ...); null when none does.
        /// </summary>
        internal static string Inherited(HtmlNode node, string name, Func<string, string> fromTag)
        {
            for (HtmlNode n = node; n != null && n.NodeType == HtmlNodeType.Element; n = n.ParentNode)
            {
                string value = Get(n, name) ?? fromTag(n.Name);
                if (value != null)
                {
                    return value;
                }
            }
            return null;
        }

        internal static IEnumerable<HtmlNode> SelfAndAncestors(HtmlNode node)
        {
            for (HtmlNode n = node; n != null && n.NodeType == HtmlNodeType.Element; n = n.ParentNode)
            {
                yield return n;
            }
        }
    }

    /// <summary>
    /// Only style attributes are read in this stub; style sheets and browser defaults are not
    /// applied. So a property no element sets gives an empty string, whereas MSHTML's currentStyle
    /// reports the value in effect.
    /// </summary>
    internal class HTMLCurrentStyle : IHTMLCurrentStyle
    {
        private readonly HtmlNode node;

        internal HTMLCurrentStyle(HtmlNode node)
        {
            this.node = node;
        }

        /// <summary>Empty when no element sets it.</summary>
        public object fontSize => HTMLStyle.Inherited(node, "font-size", t => null) ?? string.Empty;

        public string fontFamily => HTMLStyle.Inherited(node, "font-family", t => null) ?? string.Empty;

        /// <summary>The element's own background-image, or the url() in its background; else none.</summary>
        public string backgroundImage
        {
            get
            {
                string image = HTMLStyle.Get(node, "background-image");
                string background = HTMLStyle.Get(node, "background") ?? string.Empty;
                int at = background.IndexOf("url(", StringComparison.OrdinalIgnoreCase);
                if (image == null && at >= 0 && background.IndexOf(')', at) > at)
                {
                    image = background.Substring(at, background.IndexOf(')', at) - at + 1);
                }
                return image ?? "none";
            }
        }
    }

    /// <summary>
    /// The style at a place, from the elements around it: their style attributes and what their
    /// tags mean (b, strong, i, em, u, s, strike, del, sub, sup). Defaults: 12pt, normal, black on
    /// white.
    /// </summary>
    internal class HTMLComputedStyle : IHTMLComputedStyle
    {
        /// <summary>
        /// As in HTMLCurrentStyle, style sheets are not read here. MSHTML's display services
        /// compute the style with the full cascade.
        /// </summary>
        private readonly HtmlNode node;

        internal HTMLComputedStyle(HtmlNode node)
        {
            this.node = node;
        }

        private bool Decorated(string word)
        {
            return HTMLStyle.SelfAndAncestors(node).Any(n => (HTMLStyle.Get(n, "text-decoration")
                ?? (n.Name == "u" ? "underline" : n.Name == "s" || n.Name == "strike" || n.Name == "del" ? "line-through" : string.Empty)).Contains(word));
        }

        private static uint Colour(string value, uint fallback)
        {
            try
            {
                return value == null ? fallback : (uint)ColorTranslator.ToWin32(ColorTranslator.FromHtml(value));
            }
            catch (Exception)
            {
                return fallback;
            }
        }

        public int fontWeight
        {
            get
            {
                string weight = HTMLStyle.Inherited(node, "font-weight", t => t == "b" || t == "strong" ? "bold" : null);
                int number;
                return weight == "bold" || weight == "bolder" ? 700 : int.TryParse(weight, out number) ? number : 400;
            }
        }

        public bool bold => fontWeight >= 700;

        public bool italic
        {
            get
            {
                string style = HTMLStyle.Inherited(node, "font-style", t => t == "i" || t == "em" ? "italic" : null);
                return style == "italic" || style == "oblique";
            }
        }

        public bool underline => Decorated("underline");

        public bool overline => Decorated("overline");

        public bool strikeOut => Decorated("line-through");

        public bool subScript => HTMLStyle.SelfAndAncestors(node).Any(n => n.Name == "sub" || HTMLStyle.Get(n, "vertical-align") == "sub");

        public bool superScript => HTMLStyle.SelfAndAncestors(node).Any(n => n.Name == "sup" || HTMLStyle.Get(n, "vertical-align") == "super");

        /// <summary>In twips: 12pt gives 240, 16px gives 240.</summary>
        public int fontSize
        {
            get
            {
                string size = HTMLStyle.Inherited(node, "font-size", t => null) ?? string.Empty;
                double number;
                if (size.EndsWith("pt") && double.TryParse(size.Substring(0, size.Length - 2), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out number))
                {
                    return (int)(number * 20);
                }
                if (size.EndsWith("px") && double.TryParse(size.Substring(0, size.Length - 2), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out number))
                {
                    return (int)(number * 15);
                }
                return 240;
            }
        }

        public uint textColor => Colour(HTMLStyle.Inherited(node, "color", t => null), 0);

        private string Background => HTMLStyle.Inherited(node, "background-color", t => null);

        public bool hasBgColor => Background != null && Background != "transparent";

        public uint backgroundColor => Colour(hasBgColor ? Background : null, 0xFFFFFF);
    }

    /// <summary>A style element (or stylesheet link) in the document's head.</summary>
    internal class HTMLStyleSheet : IHTMLStyleSheet
    {
        private readonly HtmlNode node;

        internal HTMLStyleSheet(HtmlNode node)
        {
            this.node = node;
        }

        public string cssText
        {
            get { return node.InnerText; }
            set
            {
                node.RemoveAllChildren();
                node.AppendChild(node.OwnerDocument.CreateTextNode(value));
            }
        }

        public string href => node.GetAttributeValue("href", string.Empty);

        public string type => node.GetAttributeValue("type", string.Empty);
    }
}
