using System.Collections.Generic;
using System.Windows.Forms;
using MSHTML;
using EvleVo.KMS.Clients.HTMLEdit.HTMLEditorCommon;

namespace EvleVo.KMS.Clients.HTMLEdit.HTMLEditorInterface
{
    /// <summary>
    /// The editor core the extenders and designers act on: the browser being edited, its document
    /// and the document's editing services.
    /// </summary>
    public interface IHTMLEditorCore
    {
        WebBrowser EditWebBrowser { get; set; }
        Control EditControl { get; set; }
        ContextMenuStrip ContextMenu { get; set; }
        HTMLDocument BaseHTMLDocument { get; }
        IMarkupServices2 BaseMarkupServices { get; }
        IDisplayServices BaseDisplayServices { get; }
        IHTMLEditServices2 BaseHTMLEditServices { get; }
        IHTMLEditorCoreCommandExtender CommandExtender { get; }
        IHTMLEditorCoreFunctionExtender FunctionExtender { get; }
        HTMLEditorCoreSettings Settings { get; }
        List<EvleVoHTMLEditDesignerBase> DesignerContainer { get; }
    }
}
