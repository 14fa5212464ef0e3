// Stand-in of a resolver plugin the server hands the client (the online databases' own resolvers can't be had): searches the local server's records (by title, or by keywords for the database and subscription pages), reads a record's citation_* page and gives that page as its full text.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using EvleVo.Proofread.Server.Common.Interface;
using EvleVo.Proofread.Server.Common.Model;
using Ixririo.EvleVo.Model;
using SearchResult = EvleVo.Proofread.Server.Common.Model.SearchResult;
using SearchResults = EvleVo.Proofread.Server.Common.Model.SearchResults;

namespace EvleVo.LocalResolver
{
    public class LocalResolver : IDatabaseProcess, IDatabaseProcessBiblioraphyUpdateEx, IDatabaseProcessFulltextEx, IDatabaseProcessSearch
    {
        // The searcher of the database pages loads the plugin without configure: then the server is the one the host's settings name.
        private string address = System.Configuration.ConfigurationManager.AppSettings["Synchronization"] == null ? "http://127.0.0.1:8731/"
            : new Uri(new Uri(System.Configuration.ConfigurationManager.AppSettings["Synchronization"]), "/").ToString();
        private SearchResults results = new SearchResults();

        private string Get(string url)
        {
            using (WebClient client = new WebClient { Encoding = Encoding.UTF8 })
                return client.DownloadString(url);
        }

        public string GetName() { return "LocalResolver"; }

        /// <summary>The configure's "address" is the server's base address.</summary>
        public void Initilization(NameValueCollection configure)
        {
            if (configure != null && !string.IsNullOrEmpty(configure["address"]))
                address = configure["address"].TrimEnd('/') + "/";
        }

        /// <summary>The result page of a title search: one result a record link.</summary>
        public bool Search(string title, string author, string type)
        {
            Query("title:\"" + title + "\"");
            return results.Count > 0;
        }

        /// <summary>The result page of a query ("title:..", "author:.." or plain words).</summary>
        private void Query(string query)
        {
            results = new SearchResults();
            string page = Get(address + "search?q=" + HttpUtility.UrlEncode(query));
            foreach (Match m in Regex.Matches(page, @"href='(?<uri>[^']*/record/[^']*)'[^>]*>(?<title>[^<]*)</a>"))
                results.Add(new SearchResult { Title = HttpUtility.HtmlDecode(m.Groups["title"].Value), Uri = m.Groups["uri"].Value });
        }

        public System.Net.Cookie Cookie { get; set; }
        public bool EachEveryItem { get; set; }
        public int MaxResult { get; set; } = -1;
        public string LastErrorMessag { get; set; }

        public void SimpleSearch(string keyword) { Query(keyword); }

        public void AdvSearch(AdvSeacherParam parameter)
        {
            Query((string.IsNullOrEmpty(parameter.Title) ? "" : "title:\"" + parameter.Title + "\" ") + (string.IsNullOrEmpty(parameter.Auther) ? "" : "author:\"" + parameter.Auther + "\" ") + parameter.Souces);
        }

        public void ExpertSearch(ExpertSearchItemCollection searchItems)
        {
            Query(string.Join(" ", searchItems.Select(i => i.ItemValue).ToArray()));
        }

        /// <summary>A hit with its record read from the record's page.</summary>
        public NFSearchResult FillBibligrahyp(SearchResult searchResult)
        {
            return new NFSearchResult { Title = searchResult.Title, Uri = searchResult.Uri, Bibligraphy = GetBibliographyBiblioraphyUpdate(searchResult) };
        }

        public List<NFSearchResult> FillBibligrahyps(List<SearchResult> searchResults)
        {
            return searchResults.Select(FillBibligrahyp).ToList();
        }

        public bool NextPage() { return false; }
        public bool PreviousPage() { return false; }
        public bool GotoPage(int pageindex) { return pageindex == 1; }
        public int PageCount() { return results.Count > 0 ? 1 : 0; }
        public SearchResults GetResult() { return results; }
        public SearchResults GetSearchResult() { return results; }
        public EvleVo.ProofRead.Model.Bibliography GetBibliography(SearchResult result) { return null; }
        public bool SupportUri(string uri) { return uri != null && uri.StartsWith(address); }
        public string GetDatabaseUri() { return address; }

        public bool IsFullTextAccess(SearchResult result)
        {
            return result != null && !string.IsNullOrEmpty(result.Uri);
        }

        /// <summary>The full text of a record: its page.</summary>
        public byte[] GetFulltextFileData(SearchResult result, out string fulltextPath, out string fileType, out string fileName)
        {
            fulltextPath = result.Uri;
            fileType = "html";
            fileName = result.Title + ".html";
            using (WebClient client = new WebClient())
                return client.DownloadData(result.Uri);
        }

        /// <summary>The record of a result, from its page's citation_* meta tags.</summary>
        public Bibliography GetBibliographyBiblioraphyUpdate(SearchResult result)
        {
            string page = Get(result.Uri);
            Func<string, string> meta = name =>
            {
                Match m = Regex.Match(page, "<meta name=\"citation_" + name + "\" content=\"(?<v>[^\"]*)\"");
                return m.Success ? HttpUtility.HtmlDecode(m.Groups["v"].Value) : null;
            };
            Bibliography bibliography = new Bibliography { BibliographyId = Guid.NewGuid(), Title = meta("title") ?? result.Title, Media = meta("journal_title"),
                Volume = meta("volume"), Issue = meta("issue"), PageScope = meta("pages"), DOI = meta("doi"), Abstract = meta("abstract"), Url = result.Uri };
            MatchCollection authors = Regex.Matches(page, "<meta name=\"citation_author\" content=\"(?<v>[^\"]*)\"");
            if (authors.Count > 0)
            {
                bibliography.Authors = new Author[authors.Count];
                for (int i = 0; i < authors.Count; i++)
                    bibliography.Authors[i] = new Author { FullName = HttpUtility.HtmlDecode(authors[i].Groups["v"].Value) };
            }
            int year;
            if (int.TryParse(meta("year") ?? string.Empty, out year))
                bibliography.Year = year;
            BibliographyType type;
            if (Enum.TryParse(meta("type") ?? string.Empty, out type))
                bibliography.Type = type;
            return bibliography;
        }
    }
}
