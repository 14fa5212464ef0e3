// Plain stand-in of the Internet Explorer page area the group content showed (there is no browser engine here): it shows a group site page's headings, text and forms.
using System;
using System.Collections.Specialized;
using System.Drawing;
using System.Net;
using System.Text;
using System.Windows.Forms;
using EvleVo.KMS.Clients.Configuration;
using HtmlAgilityPack;

namespace EvleVo.KMS.Clients.UI.Controls
{
    /// <summary>The group (team work) content area: the group web site's pages.</summary>
    public class GroupContentControl : UserControl
    {
        private readonly PageView view = new PageView { Dock = DockStyle.Fill };

        public GroupContentControl()
        {
            BackColor = SystemColors.Window;
            Controls.Add(view);
        }

        /// <summary>The page area; setting its Url shows that page.</summary>
        public PageView webBrowser1
        {
            // Callers set Url on the returned view to show a page.
            get { return view; }
        }

        /// <summary>Shows a page: headings and paragraphs as text, each form as its fields and a button that posts them.</summary>
        public class PageView : FlowLayoutPanel
        {
            private Uri url;

            public PageView()
            {
                FlowDirection = FlowDirection.TopDown;
                WrapContents = false;
                AutoScroll = true;
                Padding = new Padding(10);
            }

            public Uri Url
            {
                get { return url; }
                // The page is fetched on the calling (UI) thread and the view is rebuilt before
                // the setter returns.
                set { url = value; Show(Load(value, null)); }
            }

            /// <summary>The page, fetched as the signed-in user (the site's session cookie); its fields posted when given.</summary>
            private static string Load(Uri address, NameValueCollection fields)
            {
                using (WebClient client = new WebClient { Encoding = Encoding.UTF8 })
                {
                    // The session id goes in as a cookie, so the group site treats the request as
                    // the signed-in user.
                    client.Headers.Add(HttpRequestHeader.Cookie, "EvleVo.Session=" + UserContext.SessionId);
                    try
                    {
                        // Null fields means a GET request. Otherwise the fields are posted
                        // form-encoded and the reply bytes are read as UTF-8.
                        return fields == null ? client.DownloadString(address) : Encoding.UTF8.GetString(client.UploadValues(address, "POST", fields));
                    }
                    catch (WebException)
                    {
                        // Only a WebException is turned into this small page: its heading and the
                        // encoded address then display like any other page.
                        return "<html><body><h2>无法打开该页面</h2><p>" + WebUtility.HtmlEncode(address.ToString()) + "</p></body></html>";
                    }
                }
            }

            private void Show(string html)
            {
                HtmlAgilityPack.HtmlDocument document = new HtmlAgilityPack.HtmlDocument();
                document.LoadHtml(html);
                // Layout is suspended so clearing and re-adding the controls is laid out once, at
                // ResumeLayout.
                SuspendLayout();
                Controls.Clear();
                // Descendants walks the whole document in document order, so headings, paragraphs
                // and form fields appear in the order they occur in the page.
                foreach (HtmlNode node in document.DocumentNode.Descendants())
                {
                    // Label width is capped at the panel width minus 40 pixels, but never below
                    // 200, so long text wraps. Headings are bold (h2 at 12pt, h3 at 10pt) and get
                    // a larger top margin than paragraphs.
                    if (node.Name == "h2" || node.Name == "h3" || node.Name == "p")
                        Controls.Add(new Label { AutoSize = true, MaximumSize = new Size(Math.Max(200, Width - 40), 0), Text = WebUtility.HtmlDecode(node.InnerText), Margin = new Padding(0, node.Name == "p" ? 2 : 10, 0, 2),
                            Font = node.Name == "p" ? Font : new Font(Font.FontFamily, node.Name == "h2" ? 12 : 10, FontStyle.Bold) });
                    else if (node.Name == "form")
                        AddForm(node);
                }
                ResumeLayout();
            }

            private void AddForm(HtmlNode form)
            {
                NameValueCollection fields = new NameValueCollection();
                // Only input elements are read. An input without a type counts as text.
                foreach (HtmlNode input in form.Descendants("input"))
                {
                    string name = input.GetAttributeValue("name", string.Empty);
                    if (input.GetAttributeValue("type", "text") == "submit")
                    {
                        Button submit = new Button { Text = input.GetAttributeValue("value", "提交"), AutoSize = true };
                        submit.Click += delegate
                        {
                            NameValueCollection values = new NameValueCollection();
                            // Values are gathered from every tagged TextBox in the whole view, not
                            // only this form's. If two fields share a name, the later one's value
                            // is kept.
                            foreach (Control control in Controls)
                                if (control is TextBox && control.Tag is string)
                                    values[(string)control.Tag] = control.Text;
                            // The action is resolved against the current page address, and without
                            // an action the form posts back to the current path and query. The
                            // reply replaces the view, but url keeps the earlier address.
                            Show(Load(new Uri(url, form.GetAttributeValue("action", url.PathAndQuery)), values));
                        };
                        Controls.Add(submit);
                    }
                    else if (name.Length > 0)
                    {
                        // An unnamed non-submit input is skipped. The label shows the title
                        // attribute, falling back to the field name.
                        Controls.Add(new Label { AutoSize = true, Text = input.GetAttributeValue("title", name) + "：" });
                        // The Tag holds the field name used as the key when the form is posted.
                        Controls.Add(new TextBox { Tag = name, Width = 260 });
                    }
                }
            }
        }
    }
}
