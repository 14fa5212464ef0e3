using MSHTML;

namespace EvleVo.KMS.Clients.HTMLEdit.HTMLEditorCommon
{
    /// <summary>The arguments of a mouse event in the edited document: the browser's event object.</summary>
    public class HTMLEditMouseEvent
    {
        public IHTMLEventObj IEventObj { get; set; }

        /// <summary>The kind of element the event happened on.</summary>
        public HTMLElementType srcElementType { get; set; }
    }
}
