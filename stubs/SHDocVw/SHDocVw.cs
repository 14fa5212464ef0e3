// Stand-in for the SHDocVw interop (no COM or IE here): the browser interface and the event delegates the main client names.
namespace SHDocVw
{
    /// <summary>The browser object behind a WebBrowser control; Document is its HTML document.</summary>
    public interface WebBrowser
    {
        object Document { get; }
    }

    /// <summary>The browser's event source interface, named by the main client's DWebBrowserEvents2_Event.</summary>
    public interface DWebBrowserEvents2
    {
    }

    public delegate void DWebBrowserEvents2_BeforeNavigate2EventHandler(object pDisp, ref object URL, ref object Flags, ref object TargetFrameName, ref object PostData, ref object Headers, ref bool Cancel);

    public delegate void DWebBrowserEvents2_NewWindow2EventHandler(ref object ppDisp, ref bool Cancel);

    public delegate void DWebBrowserEvents2_NavigateComplete2EventHandler(object pDisp, ref object URL);

    public delegate void DWebBrowserEvents2_DocumentCompleteEventHandler(object pDisp, ref object URL);

    public delegate void DWebBrowserEvents2_NewWindow3EventHandler(ref object ppDisp, ref bool Cancel, uint dwFlags, string bstrUrlContext, string bstrUrl);
}
