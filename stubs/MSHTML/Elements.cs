// Stand-in for MSHTML's element objects: each wraps a node of the HTMLDocument's HtmlAgilityPack tree.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using HtmlAgilityPack;

namespace MSHTML
{
    public class HTMLGenericElement : IHTMLElement, IHTMLElement2
    {
        internal readonly HTMLDocument Owner;
        internal readonly HtmlNode Node;

        internal HTMLGenericElement(HTMLDocument owner, HtmlNode node)
        {
            Owner = owner;
            Node = node;
        }

        public string tagName => Node.Name.ToUpperInvariant();

        public string innerHTML
        {
            get { return Node.InnerHtml; }
            set { Node.InnerHtml = value; }
        }

        public string outerHTML => Node.OuterHtml;

        public IHTMLStyle style => new HTMLStyle(Node);

        public object children => Owner.Collect(Node.ChildNodes);

        public object all => Owner.Collect(Node.Descendants());

        public object document => Owner;

        public IHTMLCurrentStyle currentStyle => new HTMLCurrentStyle(Node);

        public object createControlRange()
        {
            return new HTMLControlRange();
        }

        internal string Attribute(string name)
        {
            string value = Node.GetAttributeValue(name, null);
            return value == null ? null : HtmlEntity.DeEntitize(value);
        }

        /// <summary>An attribute URL made absolute against the document's http or file URL, as a browser reports it.</summary>
        internal string Url(string name)
        {
            string value = Attribute(name);
            Uri baseUri, resolved;
            if (!string.IsNullOrEmpty(value) && Uri.TryCreate(Owner.url, UriKind.Absolute, out baseUri)
                && (baseUri.Scheme == Uri.UriSchemeHttp || baseUri.Scheme == Uri.UriSchemeHttps || baseUri.IsFile)
                && Uri.TryCreate(baseUri, value, out resolved))
            {
                return resolved.AbsoluteUri;
            }
            return value;
        }
    }

    public class HTMLImg : HTMLGenericElement, IHTMLImgElement, IHTMLControlElement
    {
        internal HTMLImg(HTMLDocument owner, HtmlNode node) : base(owner, node)
        {
        }

        public string src
        {
            get { return Url("src") ?? string.Empty; }
            set { Node.SetAttributeValue("src", value); }
        }

        /// <summary>The shown width: the style's pixels, else the attribute, else the image file's own width.</summary>
        public int width
        {
            get { return Size("width", true); }
            set { Node.SetAttributeValue("width", value.ToString()); }
        }

        public int height
        {
            get { return Size("height", false); }
            set { Node.SetAttributeValue("height", value.ToString()); }
        }

        private int Size(string name, bool isWidth)
        {
            int size;
            string styled = HTMLStyle.Get(Node, name);
            if (styled != null && styled.EndsWith("px") && int.TryParse(styled.Substring(0, styled.Length - 2), out size))
            {
                return size;
            }
            if (int.TryParse(Attribute(name), out size))
            {
                return size;
            }
            Uri uri;
            if (Uri.TryCreate(src, UriKind.Absolute, out uri) && uri.IsFile && File.Exists(uri.LocalPath))
            {
                try
                {
                    using (System.Drawing.Image image = System.Drawing.Image.FromFile(uri.LocalPath))
                    {
                        return isWidth ? image.Width : image.Height;
                    }
                }
                catch (Exception)
                {
                }
            }
            // Gives 0 when there is no pixel style, no numeric attribute and no readable local
            // file, because there is no layout here; MSHTML reports the rendered size instead.
            return 0;
        }

        /// <summary>Taken from the file name's extension; empty when it has none.</summary>
        public string mimeType
        {
            get
            {
                string extension = Path.GetExtension(nameProp).TrimStart('.').ToLowerInvariant();
                return extension.Length == 0 ? string.Empty : "image/" + (extension == "jpg" ? "jpeg" : extension);
            }
        }

        /// <summary>The file name at the end of src.</summary>
        public string nameProp
        {
            get
            {
                Uri uri;
                string path = Uri.TryCreate(src, UriKind.Absolute, out uri) ? Uri.UnescapeDataString(uri.AbsolutePath) : src;
                return path.Substring(path.LastIndexOfAny(new[] { '/', '\\' }) + 1);
            }
        }
    }

    public class HTMLIFrame : HTMLGenericElement, IHTMLIFrameElement3
    {
        internal HTMLIFrame(HTMLDocument owner, HtmlNode node) : base(owner, node)
        {
        }

        public string src => Attribute("src");

        /// <summary>Frame pages are not loaded by the stand-in.</summary>
        public IHTMLWindow2 contentWindow => null;

        /// <summary>
        /// Always null here, whereas MSHTML gives the document loaded in the frame.
        /// </summary>
        public object contentDocument => null;
    }

    public class HTMLAnchorElement : HTMLGenericElement, IHTMLAnchorElement
    {
        internal HTMLAnchorElement(HTMLDocument owner, HtmlNode node) : base(owner, node)
        {
        }

        public string href => Url("href") ?? string.Empty;
    }

    public class HTMLLinkElement : HTMLGenericElement, IHTMLLinkElement
    {
        internal HTMLLinkElement(HTMLDocument owner, HtmlNode node) : base(owner, node)
        {
        }

        public string rel => Attribute("rel");

        public string href => Url("href");

        public string type => Attribute("type");
    }

    internal class HTMLElementCollection : IHTMLElementCollection
    {
        private readonly List<HTMLGenericElement> items;

        internal HTMLElementCollection(List<HTMLGenericElement> items)
        {
            this.items = items;
        }

        public int length => items.Count;

        public object item(object name)
        {
            if (name is int)
            {
                int index = (int)name;
                return index >= 0 && index < items.Count ? items[index] : null;
            }
            string key = Convert.ToString(name);
            // When several elements share the id or name, only the first in document order is
            // returned here, whereas MSHTML returns a collection of all of them.
            return items.FirstOrDefault(e => e.Attribute("id") == key || e.Attribute("name") == key);
        }

        public IEnumerator GetEnumerator()
        {
            return items.GetEnumerator();
        }
    }

    internal class HTMLControlRange : IHTMLControlRange
    {
        private readonly List<IHTMLElement> items = new List<IHTMLElement>();

        public int length => items.Count;

        public IHTMLElement item(int index)
        {
            return items[index];
        }

        public void add(IHTMLControlElement item)
        {
            items.Add((IHTMLElement)item);
        }

        /// <summary>There is no editing engine in the stand-in: no command is carried out.</summary>
        public bool execCommand(string cmdID, bool showUI, object value)
        {
            return false;
        }
    }
}
