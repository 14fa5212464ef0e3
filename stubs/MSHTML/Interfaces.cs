// Stand-in for the MSHTML interop interfaces (no COM here): only the members the project's code calls.
using System.Collections;

namespace MSHTML
{
    /// <summary>Tag ids for IMarkupServices.CreateElement; the name after TAGID_ is the tag.</summary>
    public enum _ELEMENT_TAG_ID
    {
        /// <summary>
        /// TAGID_SPAN has the value 0 in this stub; in MSHTML's own enum 0 is TAGID_NULL, so the
        /// number does not match the real TAGID_SPAN.
        /// </summary>
        TAGID_SPAN
    }

    public interface IHTMLElement
    {
        string tagName { get; }
        string innerHTML { get; set; }
        string outerHTML { get; }
        IHTMLStyle style { get; }
        object children { get; }
        object all { get; }
        object document { get; }
    }

    public interface IHTMLElement2
    {
        IHTMLCurrentStyle currentStyle { get; }
        object createControlRange();
    }

    public interface IHTMLElementCollection : IEnumerable
    {
        int length { get; }
        /// <summary>An int gives the element at that index, a string the first with that id or name.</summary>
        object item(object name);
    }

    public interface IHTMLImgElement
    {
        string src { get; set; }
        int width { get; set; }
        int height { get; set; }
        string mimeType { get; }
        string nameProp { get; }
    }

    public interface IHTMLLinkElement
    {
        string rel { get; }
        string href { get; }
        string type { get; }
    }

    public interface IHTMLAnchorElement
    {
        string href { get; }
    }

    public interface IHTMLIFrameElement3
    {
        object contentDocument { get; }
    }

    public interface IHTMLWindow2
    {
        IHTMLDocument2 document { get; }
    }

    /// <summary>
    /// This stub's IHTMLControlElement declares no members, unlike MSHTML, whose interface has
    /// tabIndex, accessKey, focus, blur and more.
    /// </summary>
    public interface IHTMLControlElement
    {
    }

    public interface IHTMLControlRange
    {
        int length { get; }
        IHTMLElement item(int index);
        void add(IHTMLControlElement item);
        bool execCommand(string cmdID, bool showUI, object value);
    }

    public interface IHTMLTxtRange
    {
        string htmlText { get; }
        IHTMLElement parentElement();
    }

    public interface IHTMLSelectionObject
    {
        object createRange();
    }

    public interface IHTMLEventObj
    {
        IHTMLElement srcElement { get; }
        int screenX { get; }
        int screenY { get; }
    }

    public interface IHTMLStyle
    {
        object width { get; set; }
        object height { get; set; }
        string fontFamily { get; set; }
        object fontSize { get; set; }
        string fontWeight { get; set; }
        string fontStyle { get; set; }
        object color { get; set; }
        bool textDecorationUnderline { get; set; }
        bool textDecorationLineThrough { get; set; }
    }

    public interface IHTMLCurrentStyle
    {
        object fontSize { get; }
        string fontFamily { get; }
        string backgroundImage { get; }
    }

    /// <summary>fontSize is in twips (1/20 pt); colours are COLORREF values (0x00BBGGRR).</summary>
    public interface IHTMLComputedStyle
    {
        bool bold { get; }
        bool italic { get; }
        bool underline { get; }
        bool overline { get; }
        bool strikeOut { get; }
        bool subScript { get; }
        bool superScript { get; }
        int fontWeight { get; }
        int fontSize { get; }
        bool hasBgColor { get; }
        uint textColor { get; }
        uint backgroundColor { get; }
    }

    public interface IHTMLStyleSheet
    {
        string cssText { get; set; }
        string href { get; }
        string type { get; }
    }

    public interface IMarkupPointer
    {
        void CurrentScope(out IHTMLElement ppElemScope);
    }

    /// <summary>
    /// This stub's IDisplayPointer has no members, unlike MSHTML, whose interface has MoveToPoint,
    /// MoveUnit, PositionMarkupPointer and others.
    /// </summary>
    public interface IDisplayPointer
    {
    }

    /// <summary>The main client's IMarkupServices2 repeats these members; HTMLDocument implements them.</summary>
    public interface IMarkupServices
    {
        void CreateMarkupPointer(out IMarkupPointer ppPointer);
        void CreateElement(_ELEMENT_TAG_ID tagID, ref ushort pchAttributes, out IHTMLElement ppElement);
        void InsertElement(IHTMLElement pElementInsert, IMarkupPointer pPointerStart, IMarkupPointer pPointerFinish);
        void MovePointersToRange(IHTMLTxtRange pIRange, IMarkupPointer pPointerStart, IMarkupPointer pPointerFinish);
    }

    public interface IDisplayServices
    {
        void CreateDisplayPointer(out IDisplayPointer ppDispPointer);
        void GetComputedStyle(IMarkupPointer pPointer, out IHTMLComputedStyle ppComputedStyle);
    }

    public interface IHTMLEditServices
    {
        void MoveToSelectionAnchor(IMarkupPointer pIStartAnchor);
        void MoveToSelectionEnd(IMarkupPointer pIEndAnchor);
    }

    public interface IHTMLEditServices2 : IHTMLEditServices
    {
        void MoveToSelectionAnchorEx(IDisplayPointer pIStartAnchor);
        void MoveToSelectionEndEx(IDisplayPointer pIEndAnchor);
    }

    public interface IHTMLDocument2
    {
        IHTMLElementCollection all { get; }
        IHTMLElement body { get; }
        IHTMLElement activeElement { get; }
        IHTMLElementCollection images { get; }
        IHTMLSelectionObject selection { get; }
        string title { get; }
        string designMode { get; set; }
        string url { get; set; }
        string defaultCharset { get; }
        IHTMLElement createElement(string eTag);
        void write(params object[] psarray);
    }

    public interface DispHTMLDocument
    {
        IHTMLStyleSheet createStyleSheet(string bstrHref, int lIndex);
        bool execCommand(string cmdID, bool showUI, object value);
    }
}
