/*
 * Captures a loaded MSHTML document so it can be saved, either as a serialized page model or as a
 * multipart/related MIME message built with CDO. AnalysisHTMLDocument walks the DOM on a worker
 * thread while a modal progress form runs. The walk collects image, stylesheet and CSS
 * background-image URLs into a SavePageInfo, with iframe contents as nested pages.
 * SaveSourceFileBySaveType serializes that result with BinaryFormatter and sends it as base64,
 * either to a helper process through a file or to a loopback remoting service. GetSourceFile
 * instead builds the message through ProcessFrame, GetAllBackImage and AddContent, fetching each
 * resource with DownLoadUrl from the WinINet cache or over HTTP. The progress counters, form and
 * CDO message are instance fields shared across these calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using MSHTML;
using System.Drawing;
using System.Net;
using System.IO;
using System.Runtime.InteropServices;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Diagnostics;
using System.Text.RegularExpressions;
using System.Threading;
using System.Reflection;
using System.Net.Configuration;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography;
using System.Runtime.Serialization.Formatters.Binary;
using EvleVo.KMS.Clients.Model;
using EvleVo.KMS.Clients.HtmlExtractor;

namespace EvleVo.KMS.Clients
{
    /// <summary>
    /// Exposed to COM under a fixed CLSID, so a COM host can create the class and call its public
    /// methods.
    /// </summary>
    [Guid("E5DCEBB3-7F33-432F-8CFE-9DA996C28332")]
    [ComVisible(true)]
    public class SaveWebPage
    {
        /// <summary>
        /// Used only on the service path of SaveSourceFileBySaveType, where Start runs before the
        /// proxy is used.
        /// </summary>
        private MainProgramManager programManager = new MainProgramManager();
        /// <summary>
        /// Each read of this property builds a fresh remoting proxy to the loopback address. No
        /// proxy is cached, so every access pays the setup again.
        /// </summary>
        public IEvleVoService proxy
        {
            get
            {
                // Fallback port, kept when reading the shared setting throws.
                var port = 5130;
                try
                {
                    // Any exception from the shared-data read is swallowed, so the default port
                    // above stays in effect.
                    port = ShareDataRW.ClientServicesPort;
                }
                catch
                {
                }
                // ServiceUrl is formatted with the loopback address and the port.
                // Activator.GetObject builds the proxy without contacting the server, so a missing
                // service only shows up on the first call made through it.
                return Activator.GetObject(typeof(IEvleVoService), string.Format(ClientService.ServiceUrl, IPAddress.Loopback.ToString(), port)) as IEvleVoService;
            }
        }

        /// <summary>
        /// Replaced with a new message at the start of every GetSourceFile call, so parts from an
        /// earlier capture don't pile up.
        /// </summary>
        CDO.Message message = new CDO.Message();
        /// <summary>
        /// The current message viewed as its root body part. GetSourceFile sets it before calling
        /// ProcessFrame, which always adds each page's HTML part under it, so ProcessFrame depends
        /// on that order.
        /// </summary>
        private CDO.IBodyPart iBp;

        /// <summary>
        /// Count of DOM children visited so far in the current analysis, passed to frm.SetValue as
        /// the progress position.
        /// </summary>
        private int _count;
        /// <summary>
        /// Expected element total for the progress form. It is set from the document or selection
        /// size, and grows as iframe documents are added.
        /// </summary>
        private int _MaxCount;
        /// <summary>
        /// Modal progress dialog, created once per instance and reused. AnalysisHTMLDocument reads
        /// its Cancle flag after ShowDialog returns to tell a completed run from a cancelled one.
        /// </summary>
        private AnalysisHTMLFrm frm = new AnalysisHTMLFrm();

        /// <summary>
        /// Depth-first walk of the element's children, recursing into each one. Resource URLs go
        /// into outResources as keys with a MIME type string as value, iframe documents go into
        /// iframe keyed by their src, and script markup is cut from html through the ref parameter.
        /// URLs are stored exactly as the DOM returns them, and ProcessFrame resolves them later. A
        /// URL that is already present is skipped, so the first occurrence wins.
        /// </summary>
        private void GetAllBackImage(IHTMLElement element, Dictionary<string, object> outResources, Dictionary<string, object> iframe, ref string html)
        {
            // A null element ends this branch of the recursion.
            if (element == null) return;
            IHTMLElementCollection children = element.children as IHTMLElementCollection;
            // The child count is read once into i before the loop.
            for (int i = children.length, ii = 0; ii < i; ii++)
            {
                object obj = children.item(ii);  //集合可用下标来取
                IHTMLElement item = obj as IHTMLElement;
                if (item != null)
                {
                    string tag = item.tagName;
                    switch (tag)
                    {
                        //item 转成 IHTMLImgElement 来取值
                        case "IMG":
                            {
                                IHTMLImgElement imglement = obj as IHTMLImgElement;
                                if (imglement != null)
                                {
                                    string src = imglement.src;
                                    if (src != null)
                                    {
                                        src = src.Trim();
                                    }
                                    // An empty src or a URL already collected adds nothing. The
                                    // break leaves the switch, but the recursion below still runs
                                    // for this element.
                                    if (string.IsNullOrEmpty(src) || outResources.ContainsKey(src))
                                        break;
                                    // Every IMG is labelled image/png whatever its real format.
                                    // ProcessFrame only checks for the "image" prefix when it
                                    // chooses the base64 path.
                                    outResources.Add(src, "image/png");
                                }
                            }
                            break;
                        case "link":
                        case "LINK":
                            {
                                IHTMLLinkElement linkElement = obj as IHTMLLinkElement;
                                // Only links whose rel is "stylesheet", in any letter case, are
                                // collected. Icons and other link kinds are ignored.
                                if (linkElement != null && !string.IsNullOrEmpty(linkElement.rel) && linkElement.rel.ToLower() == "stylesheet")
                                {
                                    string href = linkElement.href;
                                    if (href != null)
                                    {
                                        href = href.Trim();
                                    }
                                    if (string.IsNullOrEmpty(href) || outResources.ContainsKey(href))
                                        break;
                                    // The element's type attribute is used when it is non-null,
                                    // otherwise text/css. ProcessFrame sends any type starting
                                    // with "text" through the text path.
                                    outResources.Add(href, linkElement.type ?? "text/css");
                                }
                            }
                            break;
                        case "SCRIPT":
                            {
                                // Removes every occurrence of this element's serialized outerHTML
                                // from the accumulated html. The markup is cut only where that
                                // text appears in html exactly as serialized.
                                html = html.Replace(item.outerHTML, "");
                            }
                            break;
                        case "IFRAME"://暂时未测试成功
                            {
                                // The frame's document is reached through contentWindow. Any
                                // exception while reading it leaves the frame out without a trace.
                                HTMLIFrame pFrame = obj as HTMLIFrame;
                                String src_frame = pFrame.src;
                                // The frame is recorded only when its src is non-empty, not "/",
                                // and not already in the dictionary.
                                if (pFrame.src != null
                                    && !string.IsNullOrEmpty(pFrame.src)
                                    && !iframe.ContainsKey(pFrame.src)
                                    && !string.IsNullOrEmpty(pFrame.src)
                                    && pFrame.src != "/")
                                {

                                    try
                                    {
                                        iframe.Add(pFrame.src, pFrame.contentWindow.document);
                                    }
                                    catch (Exception)
                                    {
                                    }
                                }
                            }
                            break;
                        // This case acts only when the element also exposes IHTMLStyleSheet.
                        // Otherwise it breaks without collecting anything, and the children are
                        // still walked.
                        case "STYLES":
                            {
                                IHTMLStyleSheet styles = obj as IHTMLStyleSheet;
                                if (styles == null)
                                    break;
                                string href = styles.href;
                                if (href != null)
                                {
                                    href = href.Trim();
                                }
                                if (string.IsNullOrEmpty(href) || outResources.ContainsKey(href))
                                    break;
                                outResources.Add(href, styles.type ?? "text/css");
                            }
                            break;
                        // Nothing is collected for OBJECT elements, but the recursion after the
                        // switch still visits their children.
                        case "OBJECT"://暂时没遇到过在此类里的图片
                            break;
                        default:
                            //检测元素是否含有背景图片
                            IHTMLElement2 styledElement = obj as IHTMLElement2;
                            if (styledElement != null)
                            {
                                // currentStyle is the computed style, so a background set by a
                                // stylesheet rule is found as well as one set inline.
                                string image = styledElement.currentStyle.backgroundImage;
                                if (!string.IsNullOrEmpty(image) && image != "none")
                                {
                                    // Takes the first url(...) in the value. For example,
                                    // url("img/bg.png") yields Url = img/bg.png, and url(bg.gif)
                                    // yields bg.gif. With several backgrounds, only the first is
                                    // captured.
                                    Match mch = Regex.Match(image.Trim(), @"\s*url\(""?'?(?<Url>[^\"")]*)""?'?\)");
                                    if (mch.Success)
                                    {
                                        string _src = mch.Groups["Url"].Value.Trim();
                                        if (!outResources.ContainsKey(_src))
                                        {
                                            outResources.Add(_src, "image/png");
                                        }
                                    }
                                }
                            }
                            break;
                    }
                    // Recursion runs after the switch for every element child, including SCRIPT
                    // and IFRAME, so their descendants are scanned too.
                    GetAllBackImage(item, outResources, iframe, ref html);
                }
            }
        }

        /// <summary>
        /// Copies the charset, title and URL into a new SavePageInfo on the calling thread. The
        /// resource walk then runs on a new thread while ShowDialog blocks the caller. A cancelled
        /// dialog aborts the worker and returns null. Otherwise spi is returned even when the walk
        /// threw, since that exception is swallowed and the page may be partly filled.
        /// </summary>
        public SavePageInfo AnalysisHTMLDocument(HTMLDocument document, SaveType saveType)
        {
            // Counters are reset per call because the instance, and with it the progress form, is
            // reused.
            _count = 0;
            _MaxCount = 0;
            SavePageInfo spi = new SavePageInfo();
            spi.CharSet = document.defaultCharset;
            spi.Title = document.title;
            spi.Url = document.url;
            Thread thread = null;
            ParameterizedThreadStart processorThreadStart = null;
            try
            {
                // processorThreadStart was just set to null, so this branch always builds the
                // worker delegate.
                if (processorThreadStart == null)
                {
                    processorThreadStart = new ParameterizedThreadStart((obj) =>
                    {
                        try
                        {
                            switch (saveType)
                            {
                                case SaveType.FullPage:
                                    {
                                        // AnalysisHTMLElement2 iterates documentElement.all, about
                                        // one step per element in document.all, so this total
                                        // matches its progress count.
                                        _MaxCount = document.all.length;
                                        // Resources are gathered first. The saved HTML is then the
                                        // root element's outerHTML with script blocks removed by
                                        // ReplaseScript.
                                        AnalysisHTMLElement2(document.documentElement, spi.RootPage);
                                        spi.RootPage.HTML = ReplaseScript(document.documentElement.outerHTML);
                                    }
                                    break;
                                case SaveType.Selection:
                                    {
                                        // createRange returns a control range when controls such
                                        // as images are selected, and a text range for ordinary
                                        // text selections.
                                        object range = document.selection.createRange();
                                        if (range is IHTMLControlRange)
                                        {
                                            string html = string.Empty;
                                            IHTMLControlRange ctrlRange = range as IHTMLControlRange;
                                            // For a control range, the progress total is the
                                            // number of selected controls.
                                            _MaxCount = ctrlRange.length;
                                            for (int i = 0; i < ctrlRange.length; i++)
                                            {
                                                IHTMLElement element = ctrlRange.item(i);
                                                string innerhtml = element.outerHTML;
                                                // Walks the descendants of each selected element,
                                                // while that element's own outerHTML is appended to
                                                // the saved HTML.
                                                AnalysisHTMLElement(element, spi.RootPage);
                                                html += innerhtml;
                                            }
                                            spi.RootPage.HTML = ReplaseScript(html);
                                        }
                                        else
                                        {
                                            // For a text selection, resources come from the whole
                                            // parent element that encloses the selection. This can
                                            // cover more than was selected, while the saved HTML
                                            // is only the selected htmlText.
                                            IHTMLTxtRange txtRange = range as IHTMLTxtRange;
                                            IHTMLElement element = txtRange.parentElement();
                                            _MaxCount = (element.all as IHTMLElementCollection).length;
                                            AnalysisHTMLElement(element, spi.RootPage);
                                            spi.RootPage.HTML = ReplaseScript(txtRange.htmlText);
                                        }
                                    }
                                    break;
                            }
                        }
                        catch (Exception)
                        {
                        }
                        // Clearing Cancle before closing tells the caller that the dialog closed
                        // because the work ended. This runs after normal completion and after a
                        // swallowed exception.
                        frm.Cancle = false;
                        frm.CloseFrm();
                    });
                }
                // The walk runs on its own thread, so the calling thread stays free to run the
                // modal dialog's message loop.
                thread = new Thread(processorThreadStart);
                thread.Start();
            }
            catch
            {
            }
            // Blocks until the worker closes the form or the form is closed some other way.
            frm.ShowDialog();
            if (frm.Cancle)
            {
                try
                {
                    // Abort raises ThreadAbortException in the worker. Any failure here, such as a
                    // null thread when creation failed, is swallowed.
                    thread.Abort();
                }
                catch
                {
                }
                // Null signals cancellation. Both callers skip serialization when they get it.
                return null;
            }
            return spi;
        }

        /// <summary>
        /// Recursive walk over children that records each resource in page.Resouces, with each URL
        /// resolved to absolute form against the owning document's URL before the duplicate check.
        /// Each iframe becomes a nested HTMLPage in page.InnerPage, keyed by its resolved src. It
        /// serves selections, and also iframe contents during a full-page walk.
        /// </summary>
        public void AnalysisHTMLElement(IHTMLElement element, HTMLPage page)
        {
            // Makes page.HTML non-null, so the SCRIPT case can call Replace on it.
            page.HTML = page.HTML ?? "";
            if (element == null)
                return;
            Uri retUri = null;

            IHTMLElementCollection children = element.children as IHTMLElementCollection;
            for (int i = children.length, ii = 0; ii < i; ii++)
            {
                // Progress advances once per child index, including children that are not
                // IHTMLElement.
                _count++;
                frm.SetValue(_count, _MaxCount);

                object obj = children.item(ii);  //集合可用下标来取
                IHTMLElement item = obj as IHTMLElement;
                if (item != null)
                {
                    string tag = item.tagName;
                    switch (tag)
                    {
                        //item 转成 IHTMLImgElement 来取值
                        case "IMG":
                            {
                                IHTMLImgElement imglement = obj as IHTMLImgElement;
                                if (imglement != null)
                                {
                                    string src = imglement.src;
                                    if (src != null)
                                    {
                                        src = src.Trim();
                                    }
                                    if (Uri.TryCreate(new Uri((element.document as HTMLDocument).url), src, out retUri))
                                    {
                                        src = retUri.ToString();
                                    }
                                    if (string.IsNullOrEmpty(src) || page.Resouces.ContainsKey(src))
                                        break;

                                    // The duplicate check runs on the resolved URL, so different
                                    // relative spellings of the same file collapse into one entry.
                                    page.Resouces.Add(src, "image/png");
                                }
                            }
                            break;
                        case "link":
                        case "LINK":
                            {
                                IHTMLLinkElement linkElement = obj as IHTMLLinkElement;
                                if (linkElement != null && !string.IsNullOrEmpty(linkElement.rel) && linkElement.rel.ToLower() == "stylesheet")
                                {
                                    string href = linkElement.href;
                                    if (href != null)
                                    {
                                        href = href.Trim();
                                    }
                                    // Resolved against the document URL in the same way as IMG
                                    // sources above.
                                    if (Uri.TryCreate(new Uri((element.document as HTMLDocument).url), href, out retUri))
                                    {
                                        href = retUri.ToString();
                                    }
                                    if (string.IsNullOrEmpty(href) || page.Resouces.ContainsKey(href))
                                        break;

                                    page.Resouces.Add(href, linkElement.type ?? "text/css");
                                }
                            }
                            break;
                        case "SCRIPT":
                            {
                                // Strips this script's markup from the page HTML. For iframe
                                // pages, HTML is filled before the recursive call, so the text is
                                // there to strip.
                                page.HTML = page.HTML.Replace(item.outerHTML, "");
                            }
                            break;
                        case "IFRAME"://暂时未测试成功
                            {
                                HTMLIFrame pFrame = obj as HTMLIFrame;
                                string src_frame = pFrame.src;
                                // A frame with no src, or with "/", gets a made-up key: the
                                // containing document URL followed by the current tick count and
                                // ".html". This keeps such frames apart in InnerPage.
                                if (string.IsNullOrEmpty(src_frame) || src_frame == "/") src_frame = (pFrame.document as HTMLDocument).url + DateTime.Now.Ticks.ToString() + ".html";
                                // pFrame.document is the document that holds the iframe element,
                                // so relative frame sources resolve against the parent page.
                                if (Uri.TryCreate(new Uri((pFrame.document as HTMLDocument).url), src_frame, out retUri))
                                {
                                    src_frame = retUri.ToString();
                                }
                                try
                                {
                                    HTMLPage pg = new HTMLPage();
                                    // The frame's HTML is its root element's full outerHTML. It is
                                    // assigned before the recursive walk so the SCRIPT case can
                                    // remove scripts from it.
                                    pg.HTML = ((pFrame as IHTMLIFrameElement3).contentDocument as HTMLDocument).documentElement.outerHTML;//暂时未遇到html不为完整html的情况
                                    // Adds the frame's element count to the total, so progress
                                    // includes frame contents.
                                    _MaxCount += ((pFrame as IHTMLIFrameElement3).contentDocument as HTMLDocument).all.length;
                                    // Recurses into the frame document with its own HTMLPage, so
                                    // the frame's resources are kept apart from the parent page.
                                    AnalysisHTMLElement(((pFrame as IHTMLIFrameElement3).contentDocument as HTMLDocument).documentElement, pg);
                                    // If two frames resolve to the same key, only the first page
                                    // is kept, though both documents were walked.
                                    if (!page.InnerPage.ContainsKey(src_frame))
                                    {
                                        page.InnerPage.Add(src_frame, pg);
                                    }
                                }
                                catch (Exception)
                                {
                                }
                            }
                            break;
                        case "STYLES":
                            {
                                IHTMLStyleSheet styles = obj as IHTMLStyleSheet;
                                if (styles == null)
                                    break;
                                string href = styles.href;
                                if (href != null)
                                {
                                    href = href.Trim();
                                }
                                if (Uri.TryCreate(new Uri((element.document as HTMLDocument).url), href, out retUri))
                                {
                                    href = retUri.ToString();
                                }
                                if (string.IsNullOrEmpty(href) || page.Resouces.ContainsKey(href))
                                    break;

                                page.Resouces.Add(href, styles.type ?? "text/css");
                            }
                            break;
                        // OBJECT elements add no resource, and the recursion below still visits
                        // their children.
                        case "OBJECT":
                            break;
                        default:
                            //检测元素是否含有背景图片
                            IHTMLElement2 styledElement = obj as IHTMLElement2;
                            if (styledElement != null)
                            {
                                string image = styledElement.currentStyle.backgroundImage;
                                if (!string.IsNullOrEmpty(image) && image != "none")
                                {
                                    // Same url(...) pattern as in GetAllBackImage. The captured
                                    // URL is stored without resolving it against the document.
                                    Match mch = Regex.Match(image.Trim(), @"\s*url\(""?'?(?<Url>[^\"")]*)""?'?\)");
                                    if (mch.Success)
                                    {
                                        string _src = mch.Groups["Url"].Value.Trim();
                                        if (!page.Resouces.ContainsKey(_src))
                                        {
                                            page.Resouces.Add(_src, "image/png");
                                        }
                                    }
                                }
                            }
                            break;
                    }
                    // Depth-first recursion into the child, sharing the same page and counters.
                    AnalysisHTMLElement(item, page);
                }
            }
        }

        /// <summary>
        /// Single flat pass over element.all, which lists every descendant in document order, so no
        /// recursion is needed. Comment nodes and OBJECT elements are skipped, and the other cases
        /// behave as in AnalysisHTMLElement. Nothing runs after the switch inside the loop, so
        /// continue and break have the same effect here. Iframe contents are handed to the
        /// recursive AnalysisHTMLElement.
        /// </summary>
        public void AnalysisHTMLElement2(IHTMLElement element, HTMLPage page)
        {
            page.HTML = page.HTML ?? "";
            if (element == null)
                return;
            Uri retUri = null;

            // Iterating all, not children, is what lets one pass cover the whole tree when called
            // on documentElement.
            IHTMLElementCollection children = element.all as IHTMLElementCollection;
            for (int i = children.length, ii = 0; ii < i; ii++)
            {
                _count++;
                frm.SetValue(_count, _MaxCount);
                object obj = children.item(ii);  //集合可用下标来取
                IHTMLElement item = obj as IHTMLElement;
                if (item != null)
                {
                    string tag = item.tagName;
                    switch (tag)
                    {
                        // MSHTML reports "!" as the tagName of comment nodes, which carry no
                        // resources.
                        case "!":
                            {
                                continue;
                            }
                        case "OBJECT":
                            {
                                continue;
                            }
                        //item 转成 IHTMLImgElement 来取值
                        case "IMG":
                            {
                                IHTMLImgElement imglement = obj as IHTMLImgElement;
                                if (imglement != null)
                                {
                                    string src = imglement.src;
                                    if (src != null)
                                    {
                                        src = src.Trim();
                                    }
                                    // Resolves src against the owning document's URL before the
                                    // duplicate check, as in AnalysisHTMLElement.
                                    if (Uri.TryCreate(new Uri((element.document as HTMLDocument).url), src, out retUri))
                                    {
                                        src = retUri.ToString();
                                    }
                                    if (string.IsNullOrEmpty(src) || page.Resouces.ContainsKey(src))
                                        continue;

                                    page.Resouces.Add(src, "image/png");
                                }
                            }
                            break;
                        case "link":
                        case "LINK":
                            {
                                IHTMLLinkElement linkElement = obj as IHTMLLinkElement;
                                if (linkElement != null && !string.IsNullOrEmpty(linkElement.rel) && linkElement.rel.ToLower() == "stylesheet")
                                {
                                    string href = linkElement.href;
                                    if (href != null)
                                    {
                                        href = href.Trim();
                                    }
                                    if (Uri.TryCreate(new Uri((element.document as HTMLDocument).url), href, out retUri))
                                    {
                                        href = retUri.ToString();
                                    }
                                    if (string.IsNullOrEmpty(href) || page.Resouces.ContainsKey(href))
                                        continue;

                                    page.Resouces.Add(href, linkElement.type ?? "text/css");
                                }
                            }
                            break;
                        case "SCRIPT":
                            {
                                page.HTML = page.HTML.Replace(item.outerHTML, "");
                            }
                            break;
                        case "IFRAME"://暂时未测试成功
                            {
                                HTMLIFrame pFrame = obj as HTMLIFrame;
                                string src_frame = pFrame.src;
                                // Same fallback key as in AnalysisHTMLElement for frames with no
                                // usable src.
                                if (string.IsNullOrEmpty(src_frame) || src_frame == "/") src_frame = (pFrame.document as HTMLDocument).url + DateTime.Now.Ticks.ToString() + ".html";
                                if (Uri.TryCreate(new Uri((pFrame.document as HTMLDocument).url), src_frame, out retUri))
                                {
                                    src_frame = retUri.ToString();
                                }
                                try
                                {
                                    HTMLPage pg = new HTMLPage();
                                    pg.HTML = ((pFrame as IHTMLIFrameElement3).contentDocument as HTMLDocument).documentElement.outerHTML;//暂时未遇到html不为完整html的情况
                                    _MaxCount += ((pFrame as IHTMLIFrameElement3).contentDocument as HTMLDocument).all.length;
                                    // Frame documents are walked recursively with a separate
                                    // HTMLPage. Their element counts were added to _MaxCount on
                                    // the line above.
                                    AnalysisHTMLElement(((pFrame as IHTMLIFrameElement3).contentDocument as HTMLDocument).documentElement, pg);
                                    if (!page.InnerPage.ContainsKey(src_frame))
                                    {
                                        page.InnerPage.Add(src_frame, pg);
                                    }
                                }
                                catch (Exception)
                                {
                                }
                            }
                            break;
                        case "STYLES":
                            {
                                IHTMLStyleSheet styles = obj as IHTMLStyleSheet;
                                if (styles == null)
                                    continue;
                                string href = styles.href;
                                if (href != null)
                                {
                                    href = href.Trim();
                                }
                                if (Uri.TryCreate(new Uri((element.document as HTMLDocument).url), href, out retUri))
                                {
                                    href = retUri.ToString();
                                }
                                if (string.IsNullOrEmpty(href) || page.Resouces.ContainsKey(href))
                                    continue;

                                page.Resouces.Add(href, styles.type ?? "text/css");
                            }
                            break;
                        default:
                            //检测元素是否含有背景图片
                            IHTMLElement2 styledElement = obj as IHTMLElement2;
                            if (styledElement != null)
                            {
                                string image = styledElement.currentStyle.backgroundImage;
                                if (!string.IsNullOrEmpty(image) && image != "none")
                                {
                                    // Uses the shared compiled field backgroundImageRegex instead
                                    // of building a regex per element. The pattern is the same as
                                    // the inline one elsewhere.
                                    Match mch = backgroundImageRegex.Match(image.Trim());
                                    if (mch.Success)
                                    {
                                        string _src = mch.Groups["Url"].Value.Trim();
                                        if (!page.Resouces.ContainsKey(_src))
                                        {
                                            page.Resouces.Add(_src, "image/png");
                                        }
                                    }
                                }
                            }
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Appends a child part to parent with the given media type. The part uses base64 transfer
        /// encoding and a Content-Location header carrying the resource URL, which lets MHTML
        /// readers match URLs in the HTML to parts. The raw bytes go into the decoded content
        /// stream, and CDO applies the encoding.
        /// </summary>
        private static CDO.IBodyPart AddContent(CDO.IBodyPart parent, string ContentMediaType, string localtion, byte[] data)
        {
            // Index -1 appends the new part after any existing ones.
            CDO.IBodyPart bodyPart = parent.AddBodyPart(-1);
            bodyPart.ContentMediaType = ContentMediaType;
            bodyPart.ContentTransferEncoding = "base64";
            bodyPart.Fields.Append("urn:schemas:mailheader:content-location", ADODB.DataTypeEnum.adBSTR, 0, ADODB.FieldAttributeEnum.adFldUnspecified, localtion);
            // The header field must be committed before the content stream is taken.
            bodyPart.Fields.Update();
            ADODB.Stream partStream = bodyPart.GetDecodedContentStream();
            partStream.Write(data);
            // Flush commits the written bytes to the body part.
            partStream.Flush();
            return bodyPart;
        }
        /// <summary>
        /// Text overload: a null string becomes empty. The text is written as UTF-8 and sent
        /// quoted-printable, which keeps mostly-ASCII HTML and CSS readable in the message.
        /// </summary>
        private static CDO.IBodyPart AddContent(CDO.IBodyPart parent, string ContentMediaType, string localtion, string data)
        {
            if (data == null)
            {
                data = string.Empty;
            }
            CDO.IBodyPart bodyPart = parent.AddBodyPart(-1);
            bodyPart.ContentMediaType = ContentMediaType;
            bodyPart.ContentTransferEncoding = "quoted-printable";
            bodyPart.Fields.Append("urn:schemas:mailheader:content-location", ADODB.DataTypeEnum.adBSTR, 0, ADODB.FieldAttributeEnum.adFldUnspecified, localtion);
            bodyPart.Fields.Update();
            ADODB.Stream partStream = bodyPart.GetDecodedContentStream();
            // Charset and Type are set before WriteText, because character writes need a text-mode
            // stream and the charset decides how characters are turned into bytes.
            partStream.Charset = "utf-8";
            partStream.Type = ADODB.StreamTypeEnum.adTypeText;
            partStream.WriteText(data, ADODB.StreamWriteEnum.adWriteChar);
            partStream.Flush();
            return bodyPart;
        }

        /// <summary>
        /// 处理网页中所有链接即图片等
        /// </summary>
        /// <param name="document"></param>
        /// <param name="tmpIbp"></param>
        /// <param name="saveType"></param>
        private void ProcessFrame(HTMLDocument document, CDO.IBodyPart tmpIbp, SaveType saveType = SaveWebPage.SaveType.FullPage)
        {
            // Gathers this document's resources with GetAllBackImage and adds the HTML as a
            // text/html part under the root iBp. Each resource is downloaded and added under
            // tmpIbp, and every collected iframe document is processed recursively. For frames,
            // tmpIbp is the parent's HTML part, so frame resources nest beneath it, while the
            // frame's own HTML still goes under the root.
            Dictionary<string, object> outResources = new Dictionary<string, object>();
            Dictionary<string, object> iframe = new Dictionary<string, object>();
            // The full-page HTML is passed by ref so GetAllBackImage can strip script markup from
            // it.
            string html = document.documentElement.outerHTML;
            switch (saveType)
            {
                case SaveType.FullPage:
                    {
                        GetAllBackImage(document.documentElement, outResources, iframe, ref html);
                    }
                    break;
                case SaveType.Selection:
                    {
                        // As in AnalysisHTMLDocument, a control selection gives an
                        // IHTMLControlRange and a text selection gives an IHTMLTxtRange.
                        object obj = document.selection.createRange();
                        if (obj is IHTMLControlRange)
                        {
                            IHTMLControlRange ctrlRange = obj as IHTMLControlRange;
                            for (int i = 0; i < ctrlRange.length; i++)
                            {
                                IHTMLElement element = ctrlRange.item(i);
                                string innerhtml = element.outerHTML;
                                GetAllBackImage(element, outResources, iframe, ref innerhtml);
                                html += innerhtml;
                            }
                        }
                        else
                        {
                            IHTMLTxtRange txtRange = obj as IHTMLTxtRange;
                            // For a text selection, the saved HTML is the selected fragment, while
                            // resources are gathered from the whole enclosing parent element.
                            html = txtRange.htmlText;
                            IHTMLElement element = txtRange.parentElement();
                            string innerhtml = element.outerHTML;
                            GetAllBackImage(element, outResources, iframe, ref innerhtml);
                        }
                    }
                    break;
            }
            //BodyPart是存储一个邮件部分的类即文章的内容或图片
            CDO.IBodyPart bp = AddContent(iBp, "text/html", document.url, html);//文章内容部分

            // Each collected URL is resolved against the document URL. Keys that cannot be
            // resolved are skipped and get no part.
            foreach (string curUrl in outResources.Keys)
            {
                Uri retUri = null;
                if (Uri.TryCreate(new Uri(document.url), curUrl, out retUri))
                {
                    Console.WriteLine(retUri.ToString());
                    // Collector values are MIME type strings. Any non-string value is treated as a
                    // Bitmap and encoded as PNG.
                    if (outResources[curUrl] is string)
                    {
                        string ContentType = outResources[curUrl] as string;
                        // DownLoadUrl returns an empty array when both the cache and the network
                        // fail, and the part is still added with empty content.
                        byte[] data = DownLoadUrl(retUri.ToString());
                        // Text resources are decoded with byte-order-mark detection, defaulting to
                        // UTF-8, then written back as UTF-8 text. Images are written as raw bytes.
                        // Types starting with neither "text" nor "image" are dropped.
                        if (ContentType.StartsWith("text"))
                        {
                            using (MemoryStream inputStream = new MemoryStream(data))
                            {
                                using (StreamReader sr = new StreamReader(inputStream, true))
                                {
                                    AddContent(tmpIbp, ContentType, retUri.ToString(), sr.ReadToEnd());
                                }
                            }
                        }
                        else if (ContentType.StartsWith("image"))
                        {
                            AddContent(tmpIbp, ContentType, retUri.ToString(), data);
                        }
                    }
                    else
                    {
                        using (MemoryStream ms = new MemoryStream())
                        {
                            Bitmap img = outResources[curUrl] as Bitmap;
                            if (img != null)
                            {
                                // The bitmap is encoded as PNG, which matches the fixed image/png
                                // media type of the part.
                                img.Save(ms, ImageFormat.Png);
                                AddContent(tmpIbp, "image/png", retUri.ToString(), ms.ToArray());
                            }
                        }
                    }
                }
            }
            // Each iframe document is processed as a full page, because the default saveType is
            // FullPage, with this page's HTML part as the resource parent.
            foreach (string url in iframe.Keys)
            {
                Uri retUri = null;
                if (Uri.TryCreate(new Uri(document.url), url, out retUri))
                {
                    Console.WriteLine(retUri.ToString());
                    ProcessFrame(iframe[url] as HTMLDocument, bp);//加入bp存下的链接处理其中图片
                }
            }
        }

        /// <summary>
        /// 从HtmlImg元素中提取图片
        /// </summary>
        /// <param name="img"></param>
        /// <returns></returns>
        private byte[] DownloadImageFormImage(HTMLImg img)
        {
            // Gets an image's pixels through the clipboard. The current clipboard contents are
            // saved, the image is put into a control range on the body and copied with
            // execCommand("Copy"), and the Bitmap format is read back and encoded as PNG. The old
            // clipboard contents are then restored. An empty array comes back when no bitmap was
            // copied or any step threw.
            using (MemoryStream ms = new MemoryStream())
            {
                HTMLDocument doc = img.document as HTMLDocument;
                if (doc != null)
                {
                    IHTMLControlRange imgRange = (doc.body as IHTMLElement2).createControlRange() as IHTMLControlRange;
                    if (imgRange != null)
                    {
                        try
                        {
                            IDataObject copyData = Clipboard.GetDataObject();
                            imgRange.add(img as IHTMLControlElement);
                            if (imgRange.execCommand("Copy", false, Missing.Value))
                            {
                                IDataObject iData = Clipboard.GetDataObject();
                                if (iData.GetDataPresent("Bitmap"))
                                {
                                    Image imgObj = iData.GetData(DataFormats.Bitmap) as Image;
                                    if (imgObj != null)
                                    {
                                        imgObj.Save(ms, ImageFormat.Png);
                                    }
                                }
                            }
                            // Puts the earlier clipboard contents back. When an exception is
                            // thrown above, this line is skipped.
                            Clipboard.SetDataObject(copyData);
                        }
                        catch
                        {
                            return new byte[0];
                        }
                    }
                }
                return ms.ToArray();
            }
        }

        /// <summary>
        /// web链接地址不能只是文件地址
        /// 或data 启动的 base64编码加密的数据
        /// </summary>
        /// <param name="url"></param>
        /// <returns></returns>
        private byte[] DownLoadUrl(string url)
        {
            // Tries the WinINet cache first, reading the cached body of the URL, and otherwise
            // downloads it with DownLoadDataUri. Downloaded text whose charset is not utf-8 is
            // re-encoded to UTF-8, so text resources reach ProcessFrame in one encoding. Cached
            // bytes are returned unchanged.
            string contentType = string.Empty;
            string charSet = string.Empty;

            using (MemoryStream ms = new MemoryStream())
            {
                // 81920-byte unmanaged buffer for the cache entry info. It is freed in the finally
                // block on every path.
                IntPtr inbuff = Marshal.AllocHGlobal(81920);
                Int32 outbuffSize = 81920;
                try
                {
                    // outbuffSize passes the buffer size in, and WinINet updates it. A zero handle
                    // means no usable cache entry was returned, and control falls through to the
                    // network path.
                    IntPtr cacheEntryHandle = RetrieveUrlCacheEntryStream(url, inbuff, ref outbuffSize, false, 0);
                    if (cacheEntryHandle != IntPtr.Zero)
                    {
                        // Maps the entry info WinINet wrote at the start of the buffer onto the
                        // managed struct.
                        INTERNET_CACHE_ENTRY_INFO structIn = (INTERNET_CACHE_ENTRY_INFO)Marshal.PtrToStructure(inbuff, typeof(INTERNET_CACHE_ENTRY_INFO));
                        string m_ContentType = string.Empty;
                        if (structIn.lpHeaderInfo != IntPtr.Zero)
                            Marshal.PtrToStringAnsi(structIn.lpHeaderInfo, structIn.dwHeaderInfoSize);
                        byte[] readbuff = new byte[1024];
                        IntPtr stream = Marshal.AllocHGlobal(1024);
                        Int32 index = 0;
                        int bufferSize = 0;
                        // Reads the cached body in 1024-byte chunks at offset index, and
                        // bufferSize receives the count actually read. The loop keeps going while
                        // a full chunk arrives. For a 2500-byte entry, it reads 1024, 1024 and
                        // then 452 bytes, and stops.
                        do
                        {
                            bufferSize = 1024;
                            ReadUrlCacheEntryStream(cacheEntryHandle, index, stream, ref bufferSize, 0);
                            if (bufferSize > 0)
                            {
                                Marshal.Copy(stream, readbuff, 0, bufferSize);
                                ms.Write(readbuff, 0, bufferSize);
                                index += bufferSize;
                            }

                        } while (bufferSize == 1024);
                        // Frees the chunk buffer. The entry-info buffer is freed in the finally
                        // block.
                        Marshal.FreeHGlobal(stream);//释放申请的内存
                    }
                    else
                    {
                        try
                        {
                            // Network fallback. Any exception here, including an unknown charset
                            // name passed to GetEncoding, is swallowed and leaves ms empty.
                            byte[] data = DownLoadDataUri(new Uri(url), out contentType, out charSet);
                            if (contentType.ToLower().StartsWith("text"))
                            {
                                // The charset check ignores case. For example, "ISO-8859-1" bytes
                                // are decoded with that encoding and re-encoded as UTF-8.
                                if (charSet.ToLower() != "utf-8")
                                {
                                    using (MemoryStream inputStream = new MemoryStream(data))
                                    {
                                        if (string.IsNullOrEmpty(charSet))
                                        {
                                            // With no declared charset, StreamReader guesses from
                                            // a byte-order mark and otherwise assumes UTF-8.
                                            using (StreamReader sr = new StreamReader(inputStream, true))
                                            {
                                                byte[] buff = System.Text.Encoding.UTF8.GetBytes(sr.ReadToEnd());
                                                ms.Write(buff, 0, buff.Length);
                                            }
                                        }
                                        else
                                        {
                                            using (StreamReader sr = new StreamReader(inputStream, System.Text.Encoding.GetEncoding(charSet)))
                                            {
                                                byte[] buff = System.Text.Encoding.UTF8.GetBytes(sr.ReadToEnd());
                                                ms.Write(buff, 0, buff.Length);
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    ms.Write(data, 0, data.Length);
                                }
                            }
                            else
                            {
                                // Non-text content is passed through byte for byte.
                                ms.Write(data, 0, data.Length);
                            }
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
                finally
                {
                    Marshal.FreeHGlobal(inbuff);
                }
                // Returns whatever was written, which is an empty array when both paths fail.
                return ms.ToArray();
            }
        }
        /// <summary>
        /// 下载并获取byte数组并且获取返回的content类型以utf-8转换文本输出string
        /// </summary>
        /// <param name="uri"></param>
        /// <param name="content"></param>
        /// <returns></returns>
        private string DownLoadDataUriString(Uri uri, out string content)
        {
            // Downloads the URI and decodes the body into content, using the reported charset or,
            // when none is given, byte-order-mark detection that defaults to UTF-8. The return
            // value is the media type.
            string contentType = string.Empty;
            string charSet = string.Empty;
            // A failed download gives an empty array, which decodes to an empty string with an
            // empty media type.
            using (MemoryStream ms = new MemoryStream(DownLoadDataUri(uri, out contentType, out charSet)))
            {
                if (string.IsNullOrEmpty(charSet))
                {
                    using (StreamReader sr = new StreamReader(ms, true))
                    {
                        content = sr.ReadToEnd();
                    }
                }
                else
                {
                    using (StreamReader sr = new StreamReader(ms, System.Text.Encoding.GetEncoding(charSet)))
                    {
                        content = sr.ReadToEnd();
                    }
                }
            }
            return contentType;
        }

        /// <summary>
        /// Completion callback that expects AsyncState to be an EventWaitHandle and signals it,
        /// waking a thread waiting on that handle.
        /// </summary>
        private static void DownLoadDataUriAsyncCallback(IAsyncResult ar)
        {
            if (ar.IsCompleted)
            {
                EventWaitHandle wait = ar.AsyncState as EventWaitHandle;
                wait.Set();
            }
        }

        /// <summary>
        /// Uses reflection to reach the internal settings object behind System.Net's
        /// useUnsafeHeaderParsing configuration switch, and sets it to true. HttpWebRequest then
        /// accepts responses whose headers break strict HTTP parsing rules, instead of throwing a
        /// protocol error. If the internal type or field is not found, nothing is changed.
        /// </summary>
        private static void SetAllowUnsafeHeaderParsing()
        {
            Assembly assembly = Assembly.GetAssembly(typeof(SettingsSection));
            if (assembly != null)
            {
                Type settingsSectionType = assembly.GetType("System.Net.Configuration.SettingsSectionInternal");
                if (settingsSectionType != null)
                {
                    // Section is a static non-public property, so InvokeMember is called with a
                    // null target to get the live settings instance.
                    object anInstance = settingsSectionType.InvokeMember("Section", BindingFlags.Static | BindingFlags.GetProperty | BindingFlags.NonPublic, null, null, new object[] { });
                    FieldInfo aUseUnsafeHeaderParsing = settingsSectionType.GetField("useUnsafeHeaderParsing", BindingFlags.NonPublic | BindingFlags.Instance);
                    if (aUseUnsafeHeaderParsing != null)
                    {
                        aUseUnsafeHeaderParsing.SetValue(anInstance, true);
                    }
                }
            }
        }
        /// <summary>
        /// 下载并获取byte数组并且获取返回的content类型和编码
        /// </summary>
        /// <param name="uri"></param>
        /// <param name="contentType"></param>
        /// <param name="charSet"></param>
        /// <returns></returns>
        private byte[] DownLoadDataUri(Uri uri, out string contentType, out string charSet)
        {
            // Synchronous GET that returns the whole body and splits Content-Type at ';'. For
            // example, "text/html; charset=utf-8" gives contentType "text/html" and charSet
            // "utf-8", and "image/png" gives that type with an empty charset. The charset text is
            // not trimmed or unquoted, so charset="utf-8" yields the value with its quotes.
            charSet = string.Empty;
            contentType = string.Empty;
            WebRequest reqTest = HttpWebRequest.Create(uri);
            EventWaitHandle commonWaitHandle = new EventWaitHandle(false, System.Threading.EventResetMode.ManualReset);
            var objRequest = reqTest as HttpWebRequest;
            // No decompression is requested, so the bytes returned are exactly what the server
            // sends.
            objRequest.AutomaticDecompression = DecompressionMethods.None;
            WebResponse objResponse = null;
            try
            {
                //提升超时时间
                objRequest.ReadWriteTimeout = 10000;
                // GetResponse throws WebException for error status codes, which the first catch
                // below handles.
                objResponse = objRequest.GetResponse();

                if (objResponse.ContentType.Contains(";"))
                {
                    string[] ContentTypes = objResponse.ContentType.Split(';');
                    if (ContentTypes.Length > 1)
                    {
                        contentType = ContentTypes[0];
                        string[] charSets = ContentTypes[1].Split('=');
                        if (charSets.Length > 1)
                        {
                            charSet = charSets[1];
                        }
                    }
                    else
                    {
                        contentType = objResponse.ContentType;
                    }
                }
                else
                {
                    contentType = objResponse.ContentType;
                }

                // Copies the response in 1024-byte reads until Read returns 0, so responses with
                // no declared length are read fully.
                Stream s = objResponse.GetResponseStream();
                using (MemoryStream tempSt = new MemoryStream())
                {
                    int readbl = 0;
                    byte[] buffSt;
                    do
                    {
                        buffSt = new byte[1024];
                        readbl = s.Read(buffSt, 0, 1024);

                        if (readbl > 0)
                        {
                            tempSt.Write(buffSt, 0, readbl);
                        }
                    } while (readbl > 0);
                    tempSt.Position = 0;
                    return tempSt.ToArray();
                }
            }
            catch (WebException webEx)
            {
                // An error response that has a body, such as an error page, is parsed and returned
                // like a success. Callers cannot tell the two apart from the bytes or the type.
                if (webEx.Response != null)
                {
                    objResponse = webEx.Response;
                    if (objResponse.ContentType.Contains(";"))
                    {
                        string[] ContentTypes = objResponse.ContentType.Split(';');
                        if (ContentTypes.Length > 1)
                        {
                            contentType = ContentTypes[0];
                            string[] charSets = ContentTypes[1].Split('=');
                            if (charSets.Length > 1)
                            {
                                charSet = charSets[1];
                            }
                        }
                        else
                        {
                            contentType = objResponse.ContentType;
                        }
                    }
                    else
                    {
                        contentType = objResponse.ContentType;
                    }

                    Stream s = objResponse.GetResponseStream();
                    using (MemoryStream tempSt = new MemoryStream())
                    {
                        int readbl = 0;
                        byte[] buffSt;
                        do
                        {
                            buffSt = new byte[1024];
                            readbl = s.Read(buffSt, 0, 1024);

                            if (readbl > 0)
                            {
                                tempSt.Write(buffSt, 0, readbl);
                            }
                        } while (readbl > 0);
                        tempSt.Position = 0;
                        return tempSt.ToArray();
                    }
                }
                else
                {
                    // Failures with no response, such as name-resolution errors or timeouts, are
                    // logged to the console and give an empty array.
                    Console.WriteLine(webEx.Message);
                    Console.WriteLine(webEx.StackTrace);
                }
                return new byte[0];
            }
            catch (Exception)
            {
                // Any other failure also gives an empty array, and the out values may have been
                // set already.
                return new byte[0];
            }
            finally
            {
                // Runs on every path, including the returns inside the using blocks, so the
                // response is always closed.
                if (objResponse != null)
                {
                    objResponse.Close();
                }
            }
        }

        /// <summary>
        /// Managed layout of the WinINet cache entry info that RetrieveUrlCacheEntryStream writes.
        /// Marshal.PtrToStructure copies fields in declaration order, so the order and sizes must
        /// match the native structure. The string fields are marshaled as ANSI pointers by default.
        /// </summary>
        public struct INTERNET_CACHE_ENTRY_INFO
        {
            public Int32 dwStructSize;
            public string lpszSourceUrlName;
            public string lpszLocalFileName;
            public int CacheEntryType;
            public int dwUseCount;
            public int dwHitRate;
            public int dwSizeLow;
            public int dwSizeHigh;
            public long LastModifiedTime;
            public long ExpireTime;
            public long LastAccessTime;
            public long LastSyncTime;
            public IntPtr lpHeaderInfo;
            public int dwHeaderInfoSize;
            public string lpszFileExtension;
            public int dwReserved_dwExemptDelta;
        }
        /// <summary>
        /// Reads up to lpdwLen bytes starting at offset dwLocation of an open cache stream into
        /// lpBuffer, and sets lpdwLen to the count read. With the default ANSI charset and
        /// ExactSpelling off, the runtime binds to the ANSI export.
        /// </summary>
        [DllImport("Wininet.dll", EntryPoint = "ReadUrlCacheEntryStream")]
        public extern static bool ReadUrlCacheEntryStream(
             [In]IntPtr hUrlCacheStream,
             [In] int dwLocation,
             [In, Out]IntPtr lpBuffer,
             [In, Out] ref int lpdwLen,
             int dwReserved
         );

        /// <summary>
        /// Opens a read stream on the cached copy of a URL and fills lpCacheEntryInfo with its
        /// entry info. The string is marshaled as ANSI to match the ANSI export that gets bound. It
        /// returns IntPtr.Zero when no entry is returned.
        /// </summary>
        [DllImport("Wininet.dll", EntryPoint = "RetrieveUrlCacheEntryStream")]
        public extern static IntPtr RetrieveUrlCacheEntryStream(
                [In, MarshalAs(UnmanagedType.LPTStr)] string lpszUrlName,
                IntPtr lpCacheEntryInfo,
                ref int lpcbCacheEntryInfo,
                bool fRandomRead,
                int dwReserved
            );


        /// <summary>
        /// 获取页面源码
        /// </summary>
        /// <returns></returns>
        public string GetSourceFile(HTMLDocument document)
        {
            // A null document gives an empty string. Otherwise a new message is built and
            // serialized in full, so the result is one multipart/related text holding the page and
            // its resources.
            if (document == null)
                return string.Empty;
            // A fresh message per call, so parts from an earlier capture aren't carried over.
            message = new CDO.Message();
            //设置邮件主体内容
            iBp = message as CDO.IBodyPart;//MessageClass也实现了BodyPart接口
            // The page title is placed in the message's From header.
            message.From = document.title;
            //设置内容的显示类型标准
            //其中[multipart/mixed]指定同时显示文本和html文件[multipart/alternative]指定自动显示内容[multipart/related]指定外部引用方式
            iBp.ContentMediaType = "multipart/related;type=\"text/html\"";
            // 7bit suits the multipart container, because its child parts carry their own base64
            // or quoted-printable encodings.
            iBp.ContentTransferEncoding = "7bit";
            //如果你本次发送的邮件既包含多媒体（图片，声音），还因带有html超文本或文本内容，
            //BodyPart仅仅够装载除了多媒体的内容部分，其它类型的可以加到BodyPart的BodyParts集合里

            CDO.IBodyPart tmpIbp = iBp;
            // At the top level the root body part is the parent for both the HTML and the
            // resources, so they become sibling parts of the multipart/related root.
            ProcessFrame(document, tmpIbp);
            //获取整个邮件正文内容的流串对象，其实是Message类把其它BodyPart内容又合并成了一个大Stream而已
            return message.GetStream().ReadText(-1);//这里是取出了所有正文的信息包括正文原始邮件FILTER 
        }

        /// <summary>
        /// Removes script blocks with the static regexes. The lazy [\s\S]*? ends each match at its
        /// own closing tag, so
        /// "&lt;p&gt;a&lt;/p&gt;&lt;script&gt;x()&lt;/script&gt;&lt;p&gt;b&lt;/p&gt;" becomes
        /// "&lt;p&gt;a&lt;/p&gt;&lt;p&gt;b&lt;/p&gt;".
        /// </summary>
        private static string ReplaseScript(string html)
        {
            string text = String.Empty;
            try
            {
                text = replaseHTMLScript.Replace(html, "");
                text = replaseHTMLScript1.Replace(html, "");
            }
            catch
            {
                // If Replace throws, such as ArgumentNullException for null input, the input is
                // returned unchanged.
                return html;
            }
            return text;
        }

        /// <summary>
        /// COM entry point. saveTypeInt is cast to SaveType unchecked, and values other than 0 and
        /// 1 match no case, so the pages stay empty. In a protected-mode process with the helper
        /// executable present, the page is analysed on the calling thread and passed to that helper
        /// through a file. Otherwise the work is queued to the thread pool and the result is sent
        /// to the local service.
        /// </summary>
        public void SaveSourceFileBySaveType(HTMLDocument document, int saveTypeInt)
        {
            // Starts as null, so the check further down always creates the callback.
            WaitCallback threadPoolCallback = null;
            #region 如果是保护模式进程就使用保存网页的com组件来操作
            bool isProtected = false;
            string workpath = Path.Combine(Configuration.Configuration.InstallPath, "BrowerExt.exe");
            int ret = Win32Wrapper.IEIsProtectedModeProcess(out isProtected);
            // The protected-mode path needs a zero return from the check, a true result, and the
            // helper file on disk. Any other outcome takes the service path.
            if (ret == 0 && isProtected != false && File.Exists(workpath))
            { 
                string html = string.Empty;
                try
                {
                    using (MemoryStream ms = new MemoryStream())
                    {
                        var bf = new BinaryFormatter();
                        // Shows the modal progress dialog, and a null result after cancellation
                        // skips the file and helper steps.
                        SavePageInfo pageinfo = AnalysisHTMLDocument(document, (SaveType)saveTypeInt);
                        if (pageinfo != null)
                        {
                            bf.Serialize(ms, pageinfo);
                            ms.Position = 0;
                            html = Convert.ToBase64String(ms.ToArray());
                        }
                    }
                    if (!string.IsNullOrEmpty(html))
                    {
                        DateTime now = DateTime.Now;
                        // Name built from minute, second and millisecond with no separators.
                        // Minute 5, second 7 and millisecond 42 give "5742.txt". Names can repeat
                        // across hours, and WriteAllText overwrites an existing file.
                        string cachename = now.Minute.ToString() + DateTime.Now.Second + DateTime.Now.Millisecond + ".txt";

                        // The Low subfolder of the Internet cache is where low-integrity
                        // protected-mode processes may write, so the file can be created there.
                        string file = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.InternetCache) + "\\Low", cachename);
                        File.WriteAllText(file, html);
                        string arg = string.Format("HtmlExtrator \"{0}\" \"{1}\"", saveTypeInt, file);
                        ProcessStartInfo psi = new ProcessStartInfo(workpath, arg);
                        using (Process pro = new Process() { StartInfo = psi })
                        {
                            pro.Start();
                            // Waits at most 60,000 ms. Disposing the Process object afterwards
                            // does not stop a helper that is still running.
                            pro.WaitForExit(60 * 1000);
                        }
                    }
                }
                catch
                {
                    // Any failure on this path ends in a single generic error box.
                    MessageBox.Show("IE插件异常，请稍后再试！", "EvleVo", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
            }
            else
            {
                try
                {
                    // These calls throw once a window has been created in the process, so failures
                    // are ignored and whatever settings are already in place stay.
                    Application.EnableVisualStyles();
                    Application.SetCompatibleTextRenderingDefault(false);
                }
                catch
                {
                }
                if (threadPoolCallback == null)
                {
                    // Runs on a thread-pool thread, so the caller returns at once. Errors are
                    // reported through message boxes shown from that thread.
                    threadPoolCallback = new WaitCallback((e) =>
                    {
                        try
                        {
                            // Start is expected to throw the specific exceptions caught below when
                            // the main program can't be found or started.
                            programManager.Start(5);
                            // The proxy property builds a new proxy on each access, so this call
                            // and the later send use separate proxies.
                            IntPtr num = proxy.GetMainWindowHandle();
                            // A non-zero IsIconic result means the window is minimized. It is
                            // restored without taking activation, then brought forward.
                            if (Win32APIs.IsIconic(num) != IntPtr.Zero)
                            {
                                Win32APIs.ShowWindow(num, Win32APIs.WindowState.SW_SHOWNOACTIVATE);
                            }
                            Win32APIs.SetForegroundWindow(num);
                            using (MemoryStream ms = new MemoryStream())
                            {
                                var bf = new BinaryFormatter();
                                // Here the analysis and its modal progress dialog run on the
                                // thread-pool thread.
                                SavePageInfo pageinfo = AnalysisHTMLDocument(document, (SaveType)saveTypeInt);
                                if (pageinfo != null)
                                {
                                    bf.Serialize(ms, pageinfo);
                                    ms.Position = 0;
                                    // Sends the serialized SavePageInfo to the service as a base64
                                    // string.
                                    proxy.GetSourceFileBySaveType(Convert.ToBase64String(ms.ToArray()));
                                }
                            }
                        }
                        catch (DisruptionException)
                        {
                            //取消执行
                        }
                        catch (MainProgramNotFoundException)
                        {
                            System.Windows.Forms.MessageBox.Show(
                                "无法找到EvleVo客户端程序的位置，请先尝试重新安装EvleVo客户端软件，如果问题依旧，请联系我们的技术支持人员寻求帮助。",
                                "EvleVo", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                        }
                        catch (MainProgramFailsToStartException)
                        {
                            System.Windows.Forms.MessageBox.Show(
                                "EvleVo客户端启动失败，请先尝试重新安装EvleVo客户端软件，如果问题依旧，请联系我们的技术支持人员寻求帮助。",
                                "EvleVo", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                        }
                        catch (ServiceFailsToStartException)
                        {
                            System.Windows.Forms.MessageBox.Show(
                                "无法连接到EvleVo客户端，请确认您启动并且已经登录到EvleVo客户端，如果问题依旧，请联系我们的技术支持人员寻求帮助。",
                                "EvleVo", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                        }
                        catch (Exception ex)
                        {
                            // The generic failure box is followed by a second box with the
                            // exception message and stack trace.
                            System.Windows.Forms.MessageBox.Show(
                                "EvleVo客户端启动失败，请先尝试重新安装EvleVo客户端软件，如果问题依旧，请联系我们的技术支持人员寻求帮助。",
                                "EvleVo", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                            System.Windows.Forms.MessageBox.Show(ex.Message + "\n" + ex.StackTrace);
                        }
                    });
                }
                // Queues the capture and returns without waiting for it.
                ThreadPool.QueueUserWorkItem(threadPoolCallback);
            }
            #endregion
        }
        /// <summary>
        /// Dispatch-only COM interface declaring write at DISPID 1054. Because it is
        /// InterfaceIsIDispatch, a call goes through IDispatch::Invoke with that DISPID, so the
        /// DISPID and IID must match the target object for calls to work.
        /// </summary>
        [ComImport]
        [Guid("3050F55F-98B5-11CF-BB82-00AA00BDCE0B")]//转化为com接口的iid
        [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
        [TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDispatchable)]//他挂起的com组件的必须的属性和本地的相同才能相互识别
        public interface MyHTMLDocument
        {
            [DispId(1054)]
            void write(string html);
        }

        /// <summary>
        /// These numbers are what callers pass as saveTypeInt, and what is forwarded as text to the
        /// helper process.
        /// </summary>
        public enum SaveType : int
        {
            FullPage = 0,
            Selection = 1,
        }


        /// <summary>
        /// Static and compiled, so it is shared by all instances. [\s\S] crosses line breaks, and
        /// IgnoreCase matches any letter case of the tags.
        /// </summary>
        private static Regex replaseHTMLScript = new Regex(@"\<SCRIPT[^\>]*\>[\s\S]*?</SCRIPT>", RegexOptions.IgnoreCase | RegexOptions.Compiled);
        private static Regex replaseHTMLScript1 = new Regex(@"\<script[^\>]*\>[\s\S]*?</script>", RegexOptions.IgnoreCase | RegexOptions.Compiled);
        /// <summary>
        /// Same pattern as the inline background-image regexes. For example, url("bg.png") yields
        /// Url = bg.png.
        /// </summary>
        private Regex backgroundImageRegex = new Regex(@"\s*url\(""?'?(?<Url>[^\"")]*)""?'?\)", RegexOptions.IgnoreCase | RegexOptions.Compiled);

        /// <summary>
        /// Runs once before the type is first used, so the relaxed header parsing is in place for
        /// the whole AppDomain before any DownLoadDataUri request.
        /// </summary>
        static SaveWebPage()
        {
            //允许http header中的非法字符传递
            SetAllowUnsafeHeaderParsing();
        }
    }
}
