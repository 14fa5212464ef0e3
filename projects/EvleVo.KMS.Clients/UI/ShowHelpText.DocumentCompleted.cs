using System.Windows.Forms;

namespace EvleVo.KMS.Clients.UI
{
    public partial class ShowHelpText
    {
        /// <summary>Once the guide page has loaded, its links that open a new window go through browser_NewWindow2.</summary>
        private void webBrowser1_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            if (isLoad)
                return;
            SHDocVw.DWebBrowserEvents2_Event events = webBrowser1.ActiveXInstance as SHDocVw.DWebBrowserEvents2_Event;
            if (events != null)
            {
                events.NewWindow2 += browser_NewWindow2;
                isLoad = true;
            }
        }
    }
}
