/*
 * Shows related-literature recommendations for the current Bibliography in an embedded browser.
 * Setting BibliographySource (only while the control and its parent are visible) or
 * BibliographySourceNoSel stores the record and calls ShowCitations. ShowCitations shows the
 * loading overlay and starts a worker thread on GetList. GetList runs under objLock: it builds the
 * request URL from the record, imports the result list into bib, and renders it with GetHTML or
 * the no-result page. Each browser update goes through RunOnUI. Document_Click then looks up the
 * clicked import link's id in bib and opens the insert dialog. bib is written by the worker and
 * read on the UI thread.
 */
using EvleVo.KMS.Clients.ImportOrExport;
using EvleVo.KMS.Clients.Model;
using EvleVo.KMS.Clients.Resources;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using System.Net;
using System.Threading;
using System.Xml;
using Ixririo.EvleVo.Tool;

namespace EvleVo.KMS.Clients.UI.Controls
{
    public partial class CitationsControl : UserControl
    {
        /// <summary>
        /// Placeholders in order: {0} id taken from the record URL, {1} title, {2} words, {3} year.
        /// </summary>
        private const string WFAPIUriTemplate = "http://d.wanfangdata.com.cn/api/EvleVoRecommendPaper.ashx?ID={0}&title={1}&words={2}&year={3}";

        /// <summary>
        /// Serializes GetList runs. When ShowCitations starts a second thread while one is still
        /// fetching, the new one waits here and then runs in turn.
        /// </summary>
        private object objLock = new object();
        public CitationsControl()
        {
            InitializeComponent();
            // Every DocumentText load produces a new Document, so the click handler must be
            // attached again when loading completes. Removing it first keeps it subscribed only
            // once.
            webBrowser1.DocumentCompleted += (sender, e) =>
            {
                webBrowser1.Document.Click -= Document_Click;
                webBrowser1.Document.Click += Document_Click;
            };
            // Uses the designer size (100x69) because no image is loaded yet. On a 256x648 panel
            // this gives (128-50, 324-50) = (78, 274); the vertical term also uses the width.
            picLoading.Location = new System.Drawing.Point(panel1.Width / 2 - picLoading.Width / 2, panel1.Height / 2 - picLoading.Width / 2);
        }
        /// <summary>
        /// Result list of the last finished fetch; GetHTML renders it and Document_Click finds the
        /// record to import by its id.
        /// </summary>
        private List<Bibliography> bib;

        private void RunOnUI(MethodInvoker action)
        {
            // Invoke is synchronous, so a worker thread calling this waits until the UI thread has
            // run the action.
            if (InvokeRequired) Invoke(action); else action();
        }


        public Bibliography BibliographySource
        {
            get
            {
                return bibliographySource;
            }
            set
            {
                // When the control or its parent is hidden, the value is dropped and no fetch
                // starts, so the previous source and page stay.
                if (this.Parent != null && this.Parent.Visible == true && this.Visible == true)
                {
                    bibliographySource = value;
                    ShowCitations();
                }
            }
        }

        public Bibliography BibliographySourceNoSel
        {
            get
            {
                return bibliographySource;
            }
            set
            {
                
                    // Same as BibliographySource, but with no visibility check: every assignment
                    // starts a fetch.
                    bibliographySource = value;
                    ShowCitations();

            }
        }

        /// <summary>
        /// 调用万方接口获得相关文献列表
        /// </summary>
        private XmlDocument GetWFRRecommendPager(string id, string title, string words = "", string year = "")
        {
            string url = string.Format(WFAPIUriTemplate, id, title, words, year);
            XmlDocument doc = new XmlDocument();
            // XmlDocument.Load given a URL string downloads and parses the response synchronously;
            // network or XML errors propagate to the caller.
            doc.Load(url);
            return doc;
        }


        private static string HtmlLink(string url)
        {
            Uri uri;
            if (url != null && Uri.TryCreate(url, UriKind.Absolute, out uri)
                && (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps))
            {
                return WebUtility.HtmlEncode(url);
            }
            return "#";
        }

        /// <summary>
        /// ShowCitations alternates between these two fields; whichever is set holds the most
        /// recently started thread.
        /// </summary>
        private Thread threadGetContent;
        private Thread threadGetContentTWO;
        private Bibliography bibliographySource;

        private void CitationsControl_Load(object sender, EventArgs e)
        {



        }

        private void Document_Click(object sender, HtmlElementEventArgs e)
        {
            // Acts on the element that has focus after the click, not on the event's own element.
            // Only the import anchor written in GetHTML carries this text.
            HtmlElement ele = webBrowser1.Document.ActiveElement;
            if (ele.InnerText == "导入为个人文献")
            {
                Bibliography imp = null;
                // The anchor's id is the record's BibliographyId written by GetHTML; new Guid
                // throws FormatException if the id is not in GUID form.
                Guid id = new Guid(ele.Id);

                if (bib != null && bib.Count > 0)
                {
                    foreach (Bibliography b in bib)
                    {
                        if (id == b.BibliographyId)
                        {
                            imp = b;
                            break;
                        }
                    }
                    if (imp != null)
                    {
                        // The target folder is the currently selected tree node; the "as" cast
                        // gives null when that node is not a Folder.
                        EvleVo.KMS.Clients.UI.BibliographyOperation b = BibliographyOperation.GetInsertUI(imp,EvleVoApplication.Application.SelectedCurrentNode as Ixririo.EvleVo.Model.Folder);
                        b.ShowDialog();
                    }

                }
            }
        }

        private void ShowCitations()
        {
            panel1.Visible = true;
            picLoading.Image = Resources.loading7;
            // The first call starts thread "a" and clears the other field, the next starts "b" and
            // clears the first, and so on alternating. Earlier threads are not stopped; they queue
            // on objLock.
            if (threadGetContent == null)
            {
                threadGetContent = new Thread(GetList);
                threadGetContent.Name = "a";
                threadGetContent.Start();
                if (threadGetContentTWO != null)
                {
                    threadGetContentTWO = null;

                }

            }
            else
            {

                threadGetContentTWO = new Thread(GetList);
                threadGetContentTWO.Name = "b";
                threadGetContentTWO.Start();
                if (threadGetContent != null)
                {
                    threadGetContent = null;

                }


            }

        }

        private void GetList()
        {
            // BibliographySource is read inside the lock when the thread runs. A queued thread
            // therefore fetches for the latest source, not the one current when it was started.
            lock (objLock)
            {
                try
                {
                    EvleVo.KMS.Clients.ImportOrExport.EvleVo climportexport = new EvleVo.KMS.Clients.ImportOrExport.EvleVo();
                    if (BibliographySource != null && BibliographySource.Url != null)
                    {

                        //调用万方接口 推荐相关文献
                        string id = "";
                        // The id is extracted only for URLs on the service's own host: the lazy
                        // group captures the path between the host and ".aspx". For
                        // ".../Periodical/abc.aspx" the id is "Periodical/abc". Any other URL
                        // sends an empty id.
                        if (Regex.IsMatch(BibliographySource.Url, @"http://d.wanfangdata.com.cn") && Regex.IsMatch(BibliographySource.Url, @".*?d.wanfangdata.com.cn/(?<key>.*?).aspx"))
                        {
                            id = Regex.Match(BibliographySource.Url, @".*?d.wanfangdata.com.cn/(?<key>.*?).aspx").Groups["key"].Value.ToString();
                        }
                        string url = string.Format(WFAPIUriTemplate, id, BibliographySource.Title, BibliographySource.Words, BibliographySource.Year);
                        // Replaces bib with the imported list. Document_Click from then on matches
                        // against these records.
                        bib = climportexport.Import(url, true, Encoding.Default);

                        if (bib == null || bib.Count <= 0)
                        {
                            // A null or empty result shows the no-result page.
                            RunOnUI(() => webBrowser1.DocumentText = GetNoResultHTML());
                        }
                        else
                        {
                            string s = GetHTML(bib);

                            RunOnUI(() => webBrowser1.DocumentText = s);
                        }

                    }
                    else
                    {
                        RunOnUI(() => webBrowser1.DocumentText = GetNoResultHTML());
                    }
                    // Runs after the page text is assigned, so the overlay hides only once the new
                    // content is set.
                    RunOnUI(() => panel1.Visible = false);

                    //user click image ,add bibliography  OK
                    if (webBrowser1.InvokeRequired)
                    {
                        webBrowser1.Invoke(new MethodInvoker((System.Action)(() =>
                        {
                            webBrowser1.Document.Click -= Document_Click;
                            webBrowser1.Document.Click += Document_Click;
                        })));
                    }
                    else
                    {
                        webBrowser1.Document.Click -= Document_Click;
                        webBrowser1.Document.Click += Document_Click;
                    }

                }
                catch (Exception e)
                {

                    // Any failure, such as a network or parse error in Import, only hides the
                    // overlay. The browser keeps its previous page and bib keeps its previous
                    // list.
                    RunOnUI(() => panel1.Visible = false);
                }
            }
        }

        private string GetNoResultHTML()
        {
            StringBuilder s = new StringBuilder();

            s.Append("<html>");
            s.Append("<head>");
            s.Append("<meta http-equiv=\"Content-Type\" content=\"text/html; charset=utf-8\" />");
            s.Append("<title>无标题文档</title>");
            s.Append("</head>");
            s.Append("<body>");
            // The image path is built from the install folder: InstallPath "C:\App" gives
            // "C:\App\Data\images\Waring.gif".
            s.Append("<img src=\"" + string.Format(@"{0}\Data\images\Waring.gif", Configuration.Configuration.InstallPath) + "\" />" + "万方数据没有发现可推荐的相关文献。");
            s.Append("</body>");
            s.Append("</html>");

            return s.ToString();
        }

        /// <summary>
        /// 获得推荐文献的HTML网页
        /// </summary>
        private string GetHTML(List<Bibliography> bibList)
        {
            // Each record gets 1-based ids: abstract div "d{i}" and toggle div "a{i}". showIDV(i)
            // uses these ids to find the pair.
            StringBuilder s = new StringBuilder();

            s.Append("<html>");
            s.Append("<head>");
            s.Append("<title></title>");

            s.Append("<script type=\"text/javascript\" >");
            s.Append("function showIDV(i)");
            s.Append("{ ");
            // When the toggle text starts with the show label, the abstract is displayed and the
            // label switches to hide; otherwise the abstract is hidden and the label switches
            // back. Abstracts start visible with the hide label.
            s.Append("if (document.getElementById(\"a\" + i).innerText.indexOf(\"显示摘要\")==0) {");
            s.Append("document.getElementById(\"d\" + i).style.display = \"block\";");
            s.Append("document.getElementById(\"a\" + i).innerHTML =\"<a href='javascript:void(0)' style='color:#0753b2; text-decoration:none;'>隐藏摘要</a>\";");
            s.Append("} else {");
            s.Append("document.getElementById(\"d\" + i).style.display = \"none\";");
            s.Append("document.getElementById(\"a\" + i).innerHTML = \"<a href='javascript:void(0)' style='color:#0753b2; text-decoration:none;'>显示摘要<a>\";");
            s.Append("}");
            s.Append("} ");
            s.Append("</script>");
            s.Append("</head>");


            s.Append("<body>");
            s.Append("<div id=\"addcontent\" style=\"width:96%; font-size:12px; font-family:'宋体'; padding:0px 4px 0px 4px; margin:0px;\">");
            s.Append("<div class=\"addtitle\" style=\"line-height:28px; background:url(" + string.Format(@"{0}\Data\images\wanfang.jpg", Configuration.Configuration.InstallPath) + ") 0px 6px no-repeat; padding-left:20px; border-bottom:1px #a7a7a5 solid; margin-bottom:4px;\">万方数据推荐的相关文献</div>");
            int i = 1;
            foreach (Bibliography b in bibList)
            {
                s.Append("<div class=\"addcolumn\" style=\"margin:0px; padding-top:0px;\">");
                s.Append("<div class=\"addh\" style=\"font-size:14px; line-height:18px; padding-top:4px;\">");
                // Title and other record text are HTML-encoded; link targets pass through
                // HtmlLink.
                s.Append("<a href=\"" + HtmlLink(b.Url) + "\" target=\"_blank\" style=\"color:#0753b2; text-decoration:none; font-size:14px;\">");
                s.Append(WebUtility.HtmlEncode(b.Title));
               
                
                // Joins author names with ';' and trims the trailing ones. Authors "A" and "B"
                // give "A;B"; a null Authors array leaves it empty.
                string au = string.Empty;
                if (b.Authors != null)
                {
                    for (int j = 0; j < b.Authors.Length; j++)
                    {
                        au += b.Authors[j].FullName + ";";
                    }
                    if (au.Contains(";"))
                    {
                        au = au.TrimEnd(';');
                    }

                }
                
                s.Append("</a></div>");
                s.Append("<div class=\"addp\" style=\"line-height:18px; margin:0px;\">" + WebUtility.HtmlEncode(au) + "</div>");
                s.Append("<div class=\"addp\" style=\"line-height:18px; margin:0px; padding:0px;\">");
                // Builds the source line from Media, Issue, Volume and Year, skipping empty
                // strings and a null or zero Year. Media "M", Issue "2" and no year give "M,2".
                string containt = string.Empty;
                if (!string.IsNullOrEmpty(b.Media))
                {
                    containt += b.Media + ",";
                }
                if (!string.IsNullOrEmpty(b.Issue))
                {
                    containt += b.Issue + ",";
                }
                if (!string.IsNullOrEmpty(b.Volume))
                {
                    containt += b.Volume + ",";
                }
                if (b.Year.HasValue
                    && b.Year != 0
                    )
                {
                    containt += b.Year + ",";
                }

                if (containt.Contains(","))
                {
                    containt = containt.TrimEnd(',');
                }
                s.Append("来源（" + WebUtility.HtmlEncode(containt) + "）");

                s.Append("</div>");
                s.Append("<div class=\"addp\" style=\"line-height:18px; margin:0px; padding:0px;\">");
                s.Append("<div  id=\"d" + i + "\">");
                s.Append("摘要：" + WebUtility.HtmlEncode(b.Abstract));
                s.Append("</div>");


                s.Append("<div class=\"addhandle\" style=\"line-height:18px; margin-top:4px; border-bottom:1px #a7a7a5 solid; margin-bottom:4px; padding-bottom:2px;\">");
                s.Append("<div id=\"a" + i + "\" onclick=\"showIDV(" + i + ")\" class=\"yesabstract\" style=\"display:inline;\"><a href=\"javascript:void(0)\" style=\"color:#0753b2; text-decoration:none;\">");
                s.Append("隐藏摘要");
                s.Append("</div>");
                s.Append(" </a>");
                // The BibliographyId goes on both the div and the anchor. Document_Click reads it
                // from the focused anchor to find the record in bib.
                s.Append("<div class=\"addall\"   ID=\"" + b.BibliographyId + "\"  Name = \"" + b.BibliographyId + "\" style=\"padding-left:12px; display:inline;\">");
                s.Append("<a  ID=\"" + b.BibliographyId + "\"  Name = \"" + b.BibliographyId + "\"  href=\"#\" style=\"color:#0753b2; text-decoration:none;\">导入为个人文献</a></div>");
                s.Append("<div class=\"addall\" style=\"padding-left:12px; display:inline;\">");
                s.Append("<a href=\"" + HtmlLink(b.Url) + "\" style=\"color:#0753b2; text-decoration:none;\" target=\"_blank\">原始出处</a></div>");
                // The full-text link is added only when the record has a LocalFulltext value.
                if (!string.IsNullOrEmpty(b.LocalFulltext))
                {
                    s.Append("<div class=\"addall\" style=\"padding-left:12px; display:inline;\">");
                    s.Append("<a href=\"\" style=\"color:#0753b2; text-decoration:none;\">全文</a></div>");
                }
                s.Append("</div>");
                s.Append("</div>");
                s.Append("</div>");
                i++;
            }



            s.Append(" </body>");
            s.Append("</html>");

            return s.ToString();


        }

        /// <summary>
        /// Writes a table layout straight into the browser's current document instead of returning
        /// a string. It needs an existing Document and the UI thread.
        /// </summary>
        private void GetHTML1(List<Bibliography> bibList)
        {

            webBrowser1.Document.Write("<html>");
            webBrowser1.Document.Write("<head>");
            webBrowser1.Document.Write("<title></title>");
            webBrowser1.Document.Write("<style>");
            webBrowser1.Document.Write("body{font-size:2px !important;}");
            webBrowser1.Document.Write("</style>");
            webBrowser1.Document.Write("<script type=\"text/javascript\" >");
            webBrowser1.Document.Write("function showIDV(i)");
            webBrowser1.Document.Write("{");
            webBrowser1.Document.Write("if (document.getElementById(\"a\" + i).innerText == \"显示摘要\") {");
            webBrowser1.Document.Write("document.getElementById(\"d\" + i).style.display = \"none\";");
            webBrowser1.Document.Write("document.getElementById(\"a\" + i).innerText =\"隐藏摘要\"");
            webBrowser1.Document.Write("} else {");
            webBrowser1.Document.Write("document.getElementById(\"d\" + i).style.display = \"block\";");
            webBrowser1.Document.Write("document.getElementById(\"a\" + i).innerText = \"显示摘要\"");
            webBrowser1.Document.Write("}");
            webBrowser1.Document.Write("}");
            webBrowser1.Document.Write("</script>");
            webBrowser1.Document.Write("</head>");

            int i = 1;
            webBrowser1.Document.Write("<body>");
            foreach (Bibliography b in bibList)
            {
                webBrowser1.Document.Write("<table>");
                webBrowser1.Document.Write("<tr><td>" + "标题：" + "</td>" + "<td>" + WebUtility.HtmlEncode(b.Title) + "</td></tr>");

                // Author names are joined with ';' and the trailing separator is trimmed, as in
                // GetHTML.
                string au = string.Empty;
                if (b.Authors != null)
                {
                    for (int j = 0; j < b.Authors.Length; j++)
                    {
                        au += b.Authors[j].FullName + ";";
                    }
                    if (au.Contains(";"))
                    {
                        au = au.TrimEnd(';');
                    }

                }
                webBrowser1.Document.Write("<tr><td>" + "作者" + "</td>" + "<td>" + WebUtility.HtmlEncode(au) + "</td></tr>");

                webBrowser1.Document.Write("<tr><td>" + "来源" + "</td>" + "<td>" + WebUtility.HtmlEncode(b.Source) + "</td></tr>");

                webBrowser1.Document.Write(" <tr><td><div id=\"a" + i + "\" onclick=\"showIDV(" + i + ")\"><a>显示摘要</a></div></td><td>收藏为个人题录</td></tr>");
                webBrowser1.Document.Write("<tr><td colspan = \"2\">" + "<div id=\"d" + i + "\">" + WebUtility.HtmlEncode(b.Abstract) + "</div>" + "</td></tr>");

                webBrowser1.Document.Write("</table>");
                i++;
            }
            webBrowser1.Document.Write(" </body>");

            webBrowser1.Document.Write("</html>");


        }

    }

}
