/*
 * Finds a bibliography record for a paper title by scraping a search site whose base address comes
 * from the HtmlSearchUrl app setting. GetBibliographyByUrl runs the chain: SearchDataByTitle maps
 * each hit's cleaned title to its link, GetConformUrl picks the link whose title is most similar
 * to the query, and that page is fetched and passed to an extractor. Network errors are printed to
 * the console and yield an empty map or a null result rather than an exception.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Ixririo.EvleVo.Model;
using System.Web;
using System.Text.RegularExpressions;
using Ixririo.EvleVo.Analyzer;

namespace HtmlSearch
{
    public class SearchData
    {
        public Dictionary<string, string> SearchDataByTitle(string title)
        {
            // The title is URL-encoded into the query. The relative path resolves against the base
            // address, so a base path /app/ is kept, while /app is replaced by Paper.aspx.
            Uri url = new Uri(new Uri(System.Configuration.ConfigurationManager.AppSettings["HtmlSearchUrl"]), "Paper.aspx?n=10&f=s.periodical.adv&q=%20title%3A" + HttpUtility.UrlEncode(title) + "%20dbid%3A%22WF_QK%22&o=sortby%20CitedCount%20CoreRank%20date%20relevance%2Fweight%3D5");
            Dictionary<string, string> _searchData = new Dictionary<string, string>();
            using (HttpClient client = new HttpClient(url, 0))
            {
                try
                {
                    client.Culture = System.Globalization.CultureInfo.InvariantCulture;
                    string html = client.GetString(Encoding.UTF8);
                    // Each match takes the single-quoted href as AbstractUrl and the rest of the
                    // line after the anchor's opening tag as Title. The two spaces after <a must
                    // appear in the page exactly.
                    MatchCollection matches = Regex.Matches(html, @"<li class=""title_li""><[^<>]+>\d+<a  href='(?<AbstractUrl>[^']+)'[^<>]+>(?<Title>.*)");
                    foreach (Match match in matches)
                    {
                        string _url = match.Groups["AbstractUrl"].Value;
                        string _title = HttpUtility.HtmlDecode(match.Groups["Title"].Value);
                        // Strips any remaining tags so only the visible title text becomes the
                        // key.
                        _title = Regex.Replace(_title, @"(<[a-zA-Z]+[^>]*>)|(</[a-zA-Z\d]+>)|(<!--[a-zA-Z\d]*[^>]*-->)|(<[^>]+>)", string.Empty, RegexOptions.IgnoreCase | RegexOptions.ExplicitCapture);
                        // When two hits share a title, the first link found is kept.
                        if (!_searchData.ContainsKey(_title)) { _searchData.Add(_title, _url); }
                    }
                }
                catch (System.Net.WebException e) { Console.WriteLine(e.Message); }
            }

            return _searchData;
        }
        public string GetConformUrl(string title,Dictionary<string, string> searchData)
        {
            // A null map, like an empty one, yields an empty string.
            if (searchData == null) { return string.Empty; }
            Document doc = new Document(title);
            double maxSimilitude = 0;
            string rightUrl = string.Empty;
            double _max;
            foreach (var d in searchData)
            {
                _max = doc.SimilitudeValueToDocumentUsingGeneralizedJaccardCoefficient(new Document(d.Key), 0.5);
                // Because the comparison is <= and the maximum starts at 0, ties go to the later
                // entry, and a non-empty map yields some URL even when every score is 0.
                if (maxSimilitude <= _max)
                {
                    rightUrl = d.Value;
                    maxSimilitude = _max;
                }
            }
            return rightUrl;
        }
        public Bibliography GetBibliographyByUrl(string title)
        {
            Bibliography bibliography = null;
            var dict = SearchDataByTitle(title);
            // An empty link from GetConformUrl resolves to the base address itself.
            Uri url = new Uri(new Uri(System.Configuration.ConfigurationManager.AppSettings["HtmlSearchUrl"]), GetConformUrl(title,dict));
            using (HttpClient client = new HttpClient(url, 0))
            {
                // The hit's page goes through the online databases' extractor rules, as a page the
                // browser add-on hands over does; a page no rule matches gives null.
                try
                {
                    bibliography = new EvleVo.KMS.Clients.Business.HtmlExtractorProcess().Extractor(url.ToString(), client.GetString(Encoding.UTF8));
                }
                catch (System.Net.WebException e) { Console.WriteLine(e.Message); }
            }
            // Null when no rule matched or the request failed.
            return bibliography;
        }
    }
}
