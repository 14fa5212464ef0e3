using System.Drawing;
using System.Windows.Forms;

namespace EvleVo.KMS.Clients.UI.Controls
{
    /// <summary>The group (team work) content area: the group web site's pages in a browser.</summary>
    public class GroupContentControl : UserControl
    {
        private WebBrowser browser;

        public GroupContentControl()
        {
            BackColor = SystemColors.Window;
        }

        /// <summary>The browser showing the group pages; made when it is first asked for.</summary>
        public WebBrowser webBrowser1
        {
            get
            {
                if (browser == null)
                {
                    browser = new WebBrowser { Dock = DockStyle.Fill, ScriptErrorsSuppressed = true };
                    Controls.Add(browser);
                }
                return browser;
            }
        }
    }
}
