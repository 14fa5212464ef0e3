using System.Runtime.InteropServices;
using MSHTML;
using EvleVo.KMS.Clients.HTMLEdit.HTMLEditorCommon;

namespace EvleVo.KMS.Clients.HTMLEdit.HTMLEditorInterface
{
    /// <summary>
    /// This GUID and IUnknown layout let MSHTML treat the type as its edit designer interface.
    /// Under IUnknown layout, COM calls by slot order, so reordering these methods breaks calls.
    /// Each method returns its HRESULT: S_OK (0) marks the event handled, S_FALSE (1) lets the
    /// editor's default processing go on.
    /// </summary>
    [Guid("3050f662-98b5-11cf-bb82-00aa00bdce0b")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface NFIHTMLEditDesigner
    {
        #region IHTMLEditDesigner成员

        /// <summary>
        /// Runs before the editor handles the event.
        /// </summary>
        [PreserveSig]
        int PreHandleEvent(EventDispID inEvtDispId, IHTMLEventObj pIEventObj);

        /// <summary>
        /// Runs after the editor handles the event.
        /// </summary>
        [PreserveSig]
        int PostHandleEvent(EventDispID inEvtDispId, IHTMLEventObj pIEventObj);

        [PreserveSig]
        int TranslateAccelerator(EventDispID inEvtDispId, IHTMLEventObj pIEventObj);

        /// <summary>
        /// Notification sent after the editor has finished with the event.
        /// </summary>
        [PreserveSig]
        int PostEditorEventNotify(EventDispID inEvtDispId, IHTMLEventObj pIEventObj);

        #endregion IHTMLEditDesigner成员
    }
}
