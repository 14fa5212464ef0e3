// Stand-in for MSHTML's HTMLDocument: a real HTML tree (HtmlAgilityPack) in place of IE's document, with a caret for a selection.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using HtmlAgilityPack;

namespace MSHTML
{
    /// <summary>
    /// Holds the page parsed from the text given to write. There is no layout and no user
    /// selection: the selection is a caret at the end of the body, and display pointers carry no
    /// position. execCommand carries out no command and returns false.
    /// </summary>
    public class HTMLDocument : IHTMLDocument2, DispHTMLDocument, IMarkupServices, IDisplayServices, IHTMLEditServices2
    {
        private readonly HtmlDocument doc = new HtmlDocument();
        private readonly StringBuilder written = new StringBuilder();
        private readonly Dictionary<HtmlNode, HTMLGenericElement> wrappers = new Dictionary<HtmlNode, HTMLGenericElement>();

        public HTMLDocument()
        {
            Load(string.Empty);
        }

        public string url { get; set; } = "about:blank";

        public string designMode { get; set; } = "Inherit";

        /// <summary>Appends to the document's text and parses it again, as write does on an open document.</summary>
        public void write(params object[] psarray)
        {
            foreach (object part in psarray)
            {
                written.Append(part);
            }
            Load(written.ToString());
        }

        /// <summary>Parses the text and adds the html, head and body elements a browser always has.</summary>
        private void Load(string html)
        {
            wrappers.Clear();
            doc.LoadHtml(html);
            HtmlNode root = doc.DocumentNode;
            HtmlNode htmlNode = root.Element("html");
            if (htmlNode == null)
            {
                htmlNode = doc.CreateElement("html");
                foreach (HtmlNode n in root.ChildNodes.ToList())
                {
                    if (!(n is HtmlCommentNode && ((HtmlCommentNode)n).Comment.StartsWith("<!doctype", StringComparison.OrdinalIgnoreCase)))
                    {
                        n.Remove();
                        htmlNode.AppendChild(n);
                    }
                }
                root.AppendChild(htmlNode);
            }
            HtmlNode head = htmlNode.Element("head");
            if (htmlNode.Element("body") == null)
            {
                HtmlNode body = doc.CreateElement("body");
                foreach (HtmlNode n in htmlNode.ChildNodes.ToList())
                {
                    if (n != head)
                    {
                        n.Remove();
                        body.AppendChild(n);
                    }
                }
                htmlNode.AppendChild(body);
            }
            if (head == null)
            {
                htmlNode.PrependChild(doc.CreateElement("head"));
            }
        }

        private HtmlNode HtmlRoot => doc.DocumentNode.Element("html");

        private HtmlNode BodyNode => HtmlRoot.Element("body");

        /// <summary>One wrapper per node, so the same element always gives the same object.</summary>
        internal HTMLGenericElement Wrap(HtmlNode node)
        {
            if (node == null || node.NodeType != HtmlNodeType.Element)
            {
                return null;
            }
            HTMLGenericElement element;
            if (!wrappers.TryGetValue(node, out element))
            {
                switch (node.Name)
                {
                    case "img": element = new HTMLImg(this, node); break;
                    case "iframe": element = new HTMLIFrame(this, node); break;
                    case "a": element = new HTMLAnchorElement(this, node); break;
                    case "link": element = new HTMLLinkElement(this, node); break;
                    default: element = new HTMLGenericElement(this, node); break;
                }
                wrappers[node] = element;
            }
            return element;
        }

        internal IHTMLElementCollection Collect(IEnumerable<HtmlNode> nodes)
        {
            return new HTMLElementCollection(nodes.Where(n => n.NodeType == HtmlNodeType.Element).Select(Wrap).ToList());
        }

        public IHTMLElement documentElement => Wrap(HtmlRoot);

        public IHTMLElement body => Wrap(BodyNode);

        /// <summary>Nothing has the focus in the stand-in, so this is the body, as in a browser.</summary>
        public IHTMLElement activeElement => body;

        public IHTMLElementCollection all => Collect(doc.DocumentNode.Descendants());

        public IHTMLElementCollection images => Collect(doc.DocumentNode.Descendants("img"));

        public IHTMLSelectionObject selection => new HTMLSelectionObject(this);

        public string title
        {
            get
            {
                HtmlNode node = doc.DocumentNode.Descendants("title").FirstOrDefault();
                return node == null ? string.Empty : HtmlEntity.DeEntitize(node.InnerText).Trim();
            }
        }

        /// <summary>The charset a meta element declares, else utf-8.</summary>
        public string defaultCharset
        {
            get
            {
                foreach (HtmlNode meta in doc.DocumentNode.Descendants("meta"))
                {
                    string charset = meta.GetAttributeValue("charset", null);
                    string content = meta.GetAttributeValue("content", string.Empty);
                    int at = content.IndexOf("charset=", StringComparison.OrdinalIgnoreCase);
                    if (string.IsNullOrEmpty(charset) && at >= 0)
                    {
                        charset = content.Substring(at + "charset=".Length).Trim(' ', ';', '"', '\'');
                    }
                    if (!string.IsNullOrEmpty(charset))
                    {
                        return charset;
                    }
                }
                return "utf-8";
            }
        }

        public IHTMLElement createElement(string eTag)
        {
            return Wrap(doc.CreateElement(eTag.ToLowerInvariant()));
        }

        /// <summary>Adds a style element (or a stylesheet link for an href) to the head at lIndex; -1 appends.</summary>
        public IHTMLStyleSheet createStyleSheet(string bstrHref, int lIndex)
        {
            HtmlNode head = HtmlRoot.Element("head");
            HtmlNode node = doc.CreateElement(string.IsNullOrEmpty(bstrHref) ? "style" : "link");
            node.SetAttributeValue("type", "text/css");
            if (!string.IsNullOrEmpty(bstrHref))
            {
                node.SetAttributeValue("rel", "stylesheet");
                node.SetAttributeValue("href", bstrHref);
            }
            List<HtmlNode> sheets = head.ChildNodes.Where(n => n.Name == "style" || n.Name == "link").ToList();
            if (lIndex >= 0 && lIndex < sheets.Count)
            {
                head.InsertBefore(node, sheets[lIndex]);
            }
            else
            {
                head.AppendChild(node);
            }
            return new HTMLStyleSheet(node);
        }

        /// <summary>There is no editing engine in the stand-in: no command is carried out.</summary>
        public bool execCommand(string cmdID, bool showUI, object value)
        {
            return false;
        }

        internal MarkupPointer Caret()
        {
            return new MarkupPointer(this) { Node = BodyNode, Index = BodyNode.ChildNodes.Count };
        }

        public void CreateMarkupPointer(out IMarkupPointer ppPointer)
        {
            ppPointer = new MarkupPointer(this);
        }

        /// <summary>The tag is the enum name after TAGID_. Attribute text is not read (callers pass an empty one).</summary>
        public void CreateElement(_ELEMENT_TAG_ID tagID, ref ushort pchAttributes, out IHTMLElement ppElement)
        {
            ppElement = createElement(tagID.ToString().Substring("TAGID_".Length));
        }

        /// <summary>Wraps what lies between the two pointers in the element and leaves the pointers around it.</summary>
        public void InsertElement(IHTMLElement pElementInsert, IMarkupPointer pPointerStart, IMarkupPointer pPointerFinish)
        {
            MarkupPointer start = (MarkupPointer)pPointerStart;
            MarkupPointer finish = (MarkupPointer)pPointerFinish;
            HtmlNode node = ((HTMLGenericElement)pElementInsert).Node;
            if (node.ParentNode != null)
            {
                node.Remove();
            }
            if (start.Node == finish.Node && finish.Index > start.Index)
            {
                foreach (HtmlNode inner in start.Node.ChildNodes.Skip(start.Index).Take(finish.Index - start.Index).ToList())
                {
                    inner.Remove();
                    node.AppendChild(inner);
                }
            }
            if (start.Index < start.Node.ChildNodes.Count)
            {
                start.Node.InsertBefore(node, start.Node.ChildNodes[start.Index]);
            }
            else
            {
                start.Node.AppendChild(node);
            }
            finish.Node = start.Node;
            finish.Index = start.Index + 1;
        }

        public void MovePointersToRange(IHTMLTxtRange pIRange, IMarkupPointer pPointerStart, IMarkupPointer pPointerFinish)
        {
            HTMLTxtRange range = (HTMLTxtRange)pIRange;
            ((MarkupPointer)pPointerStart).MoveTo(range.Start);
            ((MarkupPointer)pPointerFinish).MoveTo(range.End);
        }

        public void CreateDisplayPointer(out IDisplayPointer ppDispPointer)
        {
            ppDispPointer = new DisplayPointer();
        }

        /// <summary>The style that applies inside the pointer's element.</summary>
        public void GetComputedStyle(IMarkupPointer pPointer, out IHTMLComputedStyle ppComputedStyle)
        {
            IHTMLElement scope;
            pPointer.CurrentScope(out scope);
            ppComputedStyle = new HTMLComputedStyle(((HTMLGenericElement)scope).Node);
        }

        public void MoveToSelectionAnchor(IMarkupPointer pIStartAnchor)
        {
            ((MarkupPointer)pIStartAnchor).MoveTo(Caret());
        }

        public void MoveToSelectionEnd(IMarkupPointer pIEndAnchor)
        {
            ((MarkupPointer)pIEndAnchor).MoveTo(Caret());
        }

        /// <summary>Display pointers carry no position without a layout.</summary>
        public void MoveToSelectionAnchorEx(IDisplayPointer pIStartAnchor)
        {
        }

        public void MoveToSelectionEndEx(IDisplayPointer pIEndAnchor)
        {
        }
    }

    /// <summary>A place in the tree: before child Index of Node.</summary>
    internal class MarkupPointer : IMarkupPointer
    {
        private readonly HTMLDocument owner;
        internal HtmlNode Node;
        internal int Index;

        internal MarkupPointer(HTMLDocument owner)
        {
            this.owner = owner;
        }

        internal void MoveTo(MarkupPointer other)
        {
            Node = other.Node;
            Index = other.Index;
        }

        public void CurrentScope(out IHTMLElement ppElemScope)
        {
            ppElemScope = owner.Wrap(Node);
        }
    }

    internal class DisplayPointer : IDisplayPointer
    {
    }

    internal class HTMLSelectionObject : IHTMLSelectionObject
    {
        private readonly HTMLDocument owner;

        internal HTMLSelectionObject(HTMLDocument owner)
        {
            this.owner = owner;
        }

        /// <summary>The selection is the caret, so the range is empty.</summary>
        public object createRange()
        {
            return new HTMLTxtRange(owner, owner.Caret(), owner.Caret());
        }
    }

    internal class HTMLTxtRange : IHTMLTxtRange
    {
        private readonly HTMLDocument owner;
        internal readonly MarkupPointer Start;
        internal readonly MarkupPointer End;

        internal HTMLTxtRange(HTMLDocument owner, MarkupPointer start, MarkupPointer end)
        {
            this.owner = owner;
            Start = start;
            End = end;
        }

        public string htmlText => Start.Node == End.Node
            ? string.Concat(Start.Node.ChildNodes.Skip(Start.Index).Take(End.Index - Start.Index).Select(n => n.OuterHtml))
            : string.Empty;

        public IHTMLElement parentElement()
        {
            return owner.Wrap(Start.Node);
        }
    }
}
