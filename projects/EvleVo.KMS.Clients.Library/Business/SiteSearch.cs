/*
 * Finds a bibliography for a title on one online database. It fills the title into the database's
 * search URL template and fetches pages through the static OnGetInnerHtml handler. Each page is
 * passed to HtmlExtractorProcess for extraction. When nothing is extracted, it follows links that
 * match the database's URL templates, going as many levels deep as DepthOfDiscovery allows. It
 * stops at the first result and raises MessageNotification before fetching each page it searches.
 * A handler must be attached to OnGetInnerHtml before Search runs, because the event is invoked
 * without a null check.
 */
using System;
using System.Text;
using System.Web;
using System.Text.RegularExpressions;
using Ixririo.EvleVo.Model;
using System.Collections.Generic;
using EvleVo.KMS.Clients.Model;
using Bibliography = Ixririo.EvleVo.Model.Bibliography;
using OnlineDatabase = EvleVo.KMS.Clients.Model.OnlineDatabase;
using UrlMatchMode = EvleVo.KMS.Clients.Model.UrlMatchMode;
using UrlTemplatePattern = EvleVo.KMS.Clients.Model.UrlTemplatePattern;

namespace EvleVo.KMS.Clients.Business
{
    /// <summary>
    /// Receives a URL and returns that page's HTML text.
    /// </summary>
    public delegate string GetInnerHtmlHanlder(string url);

    public class SiteSearch
    {
        #region Event
        /// <summary>
        /// Static, so a single fetch handler serves every SiteSearch instance.
        /// </summary>
        static public event GetInnerHtmlHanlder OnGetInnerHtml;
        public event MessageNotificationEventHandler MessageNotification;
        #endregion

        #region Properties
        public OnlineDatabase OnlineDatabase { get; private set; }

        public string Title { get; private set; }

        #endregion

        private string InnerHtml = String.Empty;

        public SiteSearch(OnlineDatabase onlineDatabase, string title)
        {
            OnlineDatabase = onlineDatabase;
            Title = title;
        }

        public Bibliography Search()
        {
            //对 Title 进行编码
            Encoding encoding = Encoding.UTF8;

            try
            {
                // GetEncoding throws for an unknown encoding name; the error is logged and UTF-8
                // is kept.
                encoding = Encoding.GetEncoding(OnlineDatabase.Encoding);
            }
            catch (Exception ex)
            {
                EventLogProcess.Write(ex);
            }

            // Every {searchTerms} placeholder, in any letter case, is replaced by the encoded
            // title. For example, q={SearchTerms} with title "a b" becomes q=a+b.
            string uriString = Regex.Replace(OnlineDatabase.SearchUrlTemplate, "\\{searchTerms\\}", HttpUtility.UrlEncode(Title, encoding), RegexOptions.IgnoreCase);

            // The search starts at depth 0 on the results page.
            return this.Search(uriString, 0);
        }

        public virtual void OnMessageNotification(MessageNotificationEventArgs e)
        {
            if (MessageNotification != null)
            {
                MessageNotification(this, e);
            }
        }


        #region Helper Methods
        private List<string> GetUrlsByPageString(string refererUrl, string pageString)
        {
            List<string> uriList = new List<string>();
            string uri;

            // Captures each anchor's href value, with or without quotes, as the NavigateUrl group.
            foreach (Match m in Regex.Matches(pageString, "<a.*?(?: |\\t|\\r|\\n)?href=['\"]?(?<NavigateUrl>.+?)['\"]?(?:(?: |\\t|\\r|\\n)+.*?)?>", RegexOptions.IgnoreCase | RegexOptions.Compiled))
            {
                // Relative links are resolved against the page they came from. A malformed href
                // is skipped.
                Uri resolvedUri;
                if (!Uri.TryCreate(new Uri(refererUrl), m.Groups["NavigateUrl"].Value, out resolvedUri)) continue;
                uri = resolvedUri.OriginalString;

                if (MatchTemplate(uri))
                {
                    // Only links that match a template are kept, and &amp; is turned back into &
                    // after matching.
                    uriList.Add(uri.Replace("&amp;", "&"));
                }
            }

            return uriList;
        }

        /// <summary>
        /// Normal mode tests for a case-insensitive substring and Regex mode for a case-insensitive
        /// pattern match. The first matching template returns true, and an empty template list
        /// matches nothing, so no links are followed.
        /// </summary>
        private bool MatchTemplate(string uriString)
        {
            foreach (UrlTemplatePattern urlTempatePattern in OnlineDatabase.Extractor.UrlTemplates)
            {
                if ((urlTempatePattern.Mode == UrlMatchMode.Normal && uriString.IndexOf(urlTempatePattern.Pattern, StringComparison.InvariantCultureIgnoreCase) >= 0)
                    || (urlTempatePattern.Mode == UrlMatchMode.Regex && Regex.IsMatch(uriString, urlTempatePattern.Pattern, RegexOptions.IgnoreCase)))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Tries the page itself first, then links from it, then further rounds of links up to the
        /// discovery depth, stopping at the first extracted bibliography.
        /// </summary>
        private Bibliography Search(string uriString, int currentDepth)
        {
            OnMessageNotification(new MessageNotificationEventArgs("正在搜索: " + uriString));
            Bibliography bibliography = null;
            string pageString = SiteSearch.OnGetInnerHtml(uriString);

            //电子文献列表，当页可匹配
            bibliography = new HtmlExtractorProcess().Extractor(uriString, pageString);

            // Traced: DepthOfDiscovery 0 checks only this page. With 1, each matching link's page
            // is also tried. With 2, links on those pages are searched recursively at depth 2,
            // where the check 2 < 2 stops further descent. Each increase in DepthOfDiscovery adds
            // one more level of links.
            if (bibliography == null && currentDepth < OnlineDatabase.DepthOfDiscovery)
            {
                // The depth is incremented for each level of links followed.
                currentDepth++;

                #region 递归
                List<string> uriList = GetUrlsByPageString(uriString, pageString);

                foreach (string uri in uriList)
                {
                    //临时修改，解决restricted 页面导致系统崩溃
                    if (uri.IndexOf("http://www.doaj.org/restricted") >= 0) continue;

                    // An empty page is neither extracted nor mined for links, and the loop moves
                    // on to the next link.
                    string pageString2 = SiteSearch.OnGetInnerHtml(uri);

                    if (!String.IsNullOrEmpty(pageString2))
                    {
                        bibliography = new HtmlExtractorProcess().Extractor(uri, pageString2);
                    }

                    if (bibliography != null)
                    {
                        break;
                    }

                    if (bibliography == null && !String.IsNullOrEmpty(pageString2) && currentDepth < OnlineDatabase.DepthOfDiscovery)
                    {
                        int nextDepth = currentDepth + 1;

                        // The next round reads links from the page at uri.
                        List<string> uriList2 = GetUrlsByPageString(uri, pageString2);

                        foreach (string uri2 in uriList2)
                        {
                            // The recursive call fetches uri2 itself and may descend further if
                            // its depth is still below the limit.
                            bibliography = this.Search(uri2, nextDepth);

                            if (bibliography != null)
                            {
                                break;
                            }
                        }
                    }
                }
                #endregion
            }

            // Null means no page within the discovery depth yielded a bibliography.
            return bibliography;
        }

        #endregion

    }
}
