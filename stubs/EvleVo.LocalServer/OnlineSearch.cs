// Local replacement of the online databases (search result and record pages) and of the auto-update server of references (the Library's AutoUpdateBibliography/): answers from the records of the records folder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using System.Xml.Linq;
using Ixririo.EvleVo.Model;
using File = System.IO.File;
using Ixririo.EvleVo.Tool;

namespace EvleVo.LocalServer
{
    public static class OnlineSearch
    {
        const int PageSize = 20;

        /// <summary>The records: every *.xml of the records folder holds a Bibliography or an ArrayOfBibliography.</summary>
        static List<Bibliography> Records()
        {
            var records = new List<Bibliography>();
            foreach (string file in Directory.GetFiles(Program.RecordsDir, "*.xml").OrderBy(f => f))
            {
                byte[] xml = File.ReadAllBytes(file);
                var found = XDocument.Parse(NFProtocol.Text(xml)).Root.Name.LocalName == "ArrayOfBibliography"
                    ? NFProtocol.FromXml<Bibliography[]>(xml) : new[] { NFProtocol.FromXml<Bibliography>(xml) };
                for (int i = 0; i < found.Length; i++)
                {
                    // A record without an id gets one made from its file and place, so its page address stays the same.
                    if (found[i].BibliographyId == Guid.Empty)
                        found[i].BibliographyId = new Guid(MD5.Create().ComputeHash(Encoding.UTF8.GetBytes(Path.GetFileName(file) + "#" + i)));
                    records.Add(found[i]);
                }
            }
            return records;
        }

        static string Authors(Bibliography b)
        {
            return string.Join("; ", (b.Authors ?? new Author[0]).Select(a => a.FullName ?? (a.LastName + " " + a.FirstName).Trim()).ToArray());
        }

        static IEnumerable<string> Words(string s)
        {
            return Regex.Matches((s ?? string.Empty).ToLowerInvariant(), @"[\p{L}\p{N}]+").Cast<Match>().Select(m => m.Value);
        }

        static bool Contains(string text, IEnumerable<string> words)
        {
            string haystack = string.Join(" ", Words(text).ToArray());
            return words.All(w => haystack.Contains(w));
        }

        /// <summary>Records matching the query: "title:WORDS", "author:WORDS" or plain words (title, authors, keywords, media); other field:value terms are ignored.</summary>
        static List<Bibliography> Search(string query)
        {
            var title = new List<string>();
            var author = new List<string>();
            var any = new List<string>();
            foreach (Match m in Regex.Matches(query ?? string.Empty, @"(?:(?<field>\w+):)?(?:""(?<value>[^""]*)""|(?<value>\S+))"))
            {
                string field = m.Groups["field"].Value.ToLowerInvariant();
                var words = Words(m.Groups["value"].Value);
                if (field == "title" || field == "ti") title.AddRange(words);
                else if (field == "author" || field == "au") author.AddRange(words);
                else if (field == string.Empty) any.AddRange(words);
            }
            if (title.Count + author.Count + any.Count == 0) return new List<Bibliography>();
            return Records().Where(b => Contains(b.Title + " " + b.ForeignTitle, title) && Contains(Authors(b), author)
                    && Contains(b.Title + " " + b.ForeignTitle + " " + Authors(b) + " " + string.Join(" ", b.Keywords ?? new string[0]) + " " + b.Media, any))
                .OrderByDescending(b => Similarity(b.Title, string.Join(" ", title.Concat(any).ToArray()))).ToList();
        }

        /// <summary>GET /search?q=TERMS&amp;page=N (also /Paper.aspx?q=): a result page, one line per record.</summary>
        public static string ResultPage(string query, string page, string host)
        {
            var found = Search(query);
            int pageNumber;
            if (!int.TryParse(page, out pageNumber) || pageNumber < 1) pageNumber = 1;
            var html = new StringBuilder();
            html.AppendFormat("<html><head><meta charset=\"utf-8\"><title>{0}</title></head><body>\n", HttpUtility.HtmlEncode(query));
            html.AppendFormat("<p class=\"count\">{0}</p>\n<ul class=\"results\">\n", found.Count);
            int number = (pageNumber - 1) * PageSize;
            foreach (var b in found.Skip(number).Take(PageSize))
            {
                html.AppendFormat("<li class=\"title_li\"><span>{0}<a  href='{1}/record/{2}' target='_blank'>{3}</a></span></li>\n", ++number, host, b.BibliographyId, HttpUtility.HtmlEncode(b.Title));
                html.AppendFormat("<li class=\"info\"><span class=\"authors\">{0}</span> <span class=\"source\">{1} {2}</span></li>\n",
                    HttpUtility.HtmlEncode(Authors(b)), HttpUtility.HtmlEncode(b.Media), b.Year);
            }
            html.Append("</ul>\n");
            if (number < found.Count)
                html.AppendFormat("<a class=\"next\" href='{0}/search?q={1}&amp;page={2}'>next</a>\n", host, HttpUtility.UrlEncode(query), pageNumber + 1);
            return html.Append("</body></html>\n").ToString();
        }

        /// <summary>GET /record/ID: the record's page, with citation_* meta tags and the same values in the body.</summary>
        public static byte[] RecordPage(string id)
        {
            Guid recordId;
            if (!Guid.TryParse(id, out recordId)) return null;
            var b = Records().FirstOrDefault(r => r.BibliographyId == recordId);
            if (b == null) return null;
            var meta = new List<KeyValuePair<string, string>>();
            Action<string, object> add = (name, value) =>
            {
                if (value != null && value.ToString() != string.Empty) meta.Add(new KeyValuePair<string, string>(name, value.ToString()));
            };
            add("citation_title", b.Title);
            foreach (var a in b.Authors ?? new Author[0]) add("citation_author", a.FullName ?? (a.LastName + " " + a.FirstName).Trim());
            add("citation_journal_title", b.Media);
            add("citation_publisher", b.Press);
            add("citation_year", b.Year);
            add("citation_volume", b.Volume);
            add("citation_issue", b.Issue);
            add("citation_pages", b.PageScope);
            add("citation_issn", b.ISSN);
            add("citation_doi", b.DOI);
            add("citation_language", b.Language);
            add("citation_type", b.Type);
            add("citation_keywords", b.Keywords == null ? null : string.Join("; ", b.Keywords));
            add("citation_abstract", b.Abstract);
            var html = new StringBuilder("<html><head><meta charset=\"utf-8\">\n");
            foreach (var m in meta)
                html.AppendFormat("<meta name=\"{0}\" content=\"{1}\">\n", m.Key, HttpUtility.HtmlAttributeEncode(m.Value));
            html.AppendFormat("<title>{0}</title></head><body>\n<h1 class=\"title\">{0}</h1>\n", HttpUtility.HtmlEncode(b.Title));
            foreach (var m in meta.Where(m => m.Key != "citation_title"))
                html.AppendFormat("<p class=\"{0}\">{1}</p>\n", m.Key.Substring(9), HttpUtility.HtmlEncode(m.Value));
            return Encoding.UTF8.GetBytes(html.Append("</body></html>\n").ToString());
        }

        /// <summary>Likeness of two titles: shared letter pairs over all letter pairs (works for spaced and unspaced scripts).</summary>
        static double Similarity(string a, string b)
        {
            Func<string, HashSet<string>> pairs = s =>
            {
                string t = string.Join(string.Empty, Words(s).ToArray());
                var set = new HashSet<string>();
                for (int i = 0; i + 1 < t.Length; i++) set.Add(t.Substring(i, 2));
                if (t.Length == 1) set.Add(t);
                return set;
            };
            var x = pairs(a);
            var y = pairs(b);
            int union = x.Union(y).Count();
            return union == 0 ? 0 : (double)x.Intersect(y).Count() / union;
        }

        /// <summary>The record most like the task's title (at least 0.8), sharing an author when both name authors.</summary>
        static Bibliography Match(UpdateTask task, List<Bibliography> records)
        {
            var taskAuthors = new HashSet<string>((task.Authors ?? new Author[0]).Select(a => string.Join(string.Empty, Words(a.FullName ?? a.LastName + a.FirstName).ToArray())));
            return records.Select(r => new { r, score = Similarity(r.Title, task.BibliographyTitle) })
                .Where(x => x.score >= 0.8 && (taskAuthors.Count == 0 || x.r.Authors == null || x.r.Authors.Length == 0
                    || x.r.Authors.Any(a => taskAuthors.Contains(string.Join(string.Empty, Words(a.FullName ?? a.LastName + a.FirstName).ToArray())))))
                .OrderByDescending(x => x.score).Select(x => x.r).FirstOrDefault();
        }

        public static void Register()
        {
            string jobs = Path.Combine(Program.DataDir, "autoupdate");
            NFProtocol.On("AutoUpdateSubmitTask", p =>
            {
                Accounts.Check(p.Str("username"), p.Str("password"));
                var tasks = NFProtocol.FromXml<List<UpdateTask>>(DataCompress.GzipDecompress(p.Bin("searchTask")));
                var records = Records();
                var results = new List<Bibliography>();
                foreach (var task in tasks)
                {
                    var found = Match(task, records);
                    if (found == null) continue;
                    var copy = NFProtocol.FromXml<Bibliography>(NFProtocol.ToXml(found));
                    copy.BibliographyId = task.BibliographyId;
                    results.Add(copy);
                }
                Directory.CreateDirectory(jobs);
                int job = Directory.GetFiles(jobs, "*.xml").Length + 1;
                File.WriteAllBytes(Path.Combine(jobs, job + ".xml"), NFProtocol.ToXml(results));
                return new Reply().Add("JobNumber", job.ToString());
            });
            // The resolvers the client renews references from: one, the resolver stand-in beside this program, over these records.
            NFProtocol.On("GetResolvers", p =>
            {
                string plugin = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "EvleVo.LocalResolver.dll");
                if (!File.Exists(plugin)) return new Reply().Add("State", "0");
                var resolver = new EvleVo.Proofread.Server.Common.Model.Resolver { ResolverID = new Guid("5e1f0c6a-2b7d-4c1e-9a3f-0d6b8e4a7c21"), ResolverName = "本地官方数据",
                    AssemblyName = "EvleVo.LocalResolver", ClassType = "EvleVo.LocalResolver.LocalResolver", AssemblyData = File.ReadAllBytes(plugin), UpdateTime = File.GetLastWriteTime(plugin),
                    DatabaseAddress = "http://127.0.0.1:" + Program.Port + "/", DatabaseName = "本地官方数据", DatabaseRemark = "本地服务器的记录", HoldStringData = "records", HoldIntData = 1, IsSupportBibRenew = true, IsSupportFullFileDownload = true, IsAvailable = true };
                var configure = new EvleVo.Proofread.Server.Common.Model.ResolverConfigure { ResolverID = resolver.ResolverID, Key = "address", Value = resolver.DatabaseAddress };
                return new Reply().Add("State", "1").Add("resolvers", DataCompress.GzipCompress(NFProtocol.ToXml(new[] { resolver })))
                    .Add("resolverConfigs", DataCompress.GzipCompress(NFProtocol.ToXml(new[] { configure })));
            });
            NFProtocol.On("AutoUpdateGetResult", p =>
            {
                Accounts.Check(p.Str("username"), p.Str("password"));
                string path = Path.Combine(jobs, (int)p.Long("jobNumber", 0) + ".xml");
                if (!File.Exists(path)) return new Reply().Add("State", bool.FalseString);
                return new Reply().Add("State", bool.TrueString).Add("bibliographies", DataCompress.GzipCompress(File.ReadAllBytes(path)));
            });
        }
    }
}
