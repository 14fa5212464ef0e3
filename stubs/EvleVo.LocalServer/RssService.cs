// Local replacement of the RSS feed servers and the RSS source list (RSSSourceSynBLL.GetRssInfoProcess): serves the feed files of the feeds folder.
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Ixririo.EvleVo.Model;
using File = System.IO.File;

namespace EvleVo.LocalServer
{
    public static class RssService
    {
        /// <summary>GET /rss/NAME: the feed file NAME of the feeds folder.</summary>
        public static byte[] Feed(string name, out string contentType)
        {
            contentType = "text/xml";
            name = Uri.UnescapeDataString(name);
            string path = Path.Combine(Program.FeedsDir, Path.GetFileName(name));
            return Path.GetFileName(name) == name && File.Exists(path) ? File.ReadAllBytes(path) : null;
        }

        /// <summary>The source list: one entry per feed file, read from the feed's own channel or feed element.</summary>
        static RssInfo[] Sources(string host)
        {
            var files = Directory.GetFiles(Program.FeedsDir, "*.xml").OrderBy(f => f).ToArray();
            return files.Select((file, i) =>
            {
                var root = XDocument.Load(file).Root;
                var title = root.Descendants().FirstOrDefault(e => e.Name.LocalName == "title");
                var ttl = root.Descendants().FirstOrDefault(e => e.Name.LocalName == "ttl");
                var description = root.Descendants().FirstOrDefault(e => e.Name.LocalName == "description" || e.Name.LocalName == "subtitle");
                int cycle;
                string name = title == null ? Path.GetFileNameWithoutExtension(file) : title.Value.Trim();
                return new RssInfo
                {
                    RssId = i + 1, RssName = name, InformatioName = name,
                    RssUrl = host + "/rss/" + Uri.EscapeDataString(Path.GetFileName(file)),
                    RssIntroduction = description == null ? string.Empty : description.Value.Trim(),
                    Type = BibliographyType.Journal.ToString(),
                    UpdateCycle = ttl != null && int.TryParse(ttl.Value, out cycle) ? cycle : 60,
                    CreateDate = File.GetCreationTime(file), LastUpdateDate = File.GetLastWriteTime(file),
                    ApprovalStatus = 1
                };
            }).ToArray();
        }

        public static void Register()
        {
            NFProtocol.On("GetRssInfo", p =>
            {
                Accounts.User(p);
                return new Reply().Add("rssinfo", NFProtocol.ToXml(Sources(p.Host)));
            });
            NFProtocol.On("GetRssCountByUserID", p =>
            {
                var user = Accounts.User(p);
                int count = UserStore.Of(user).Live(DataType.RssSource).Count();
                return new Reply().Add("rssCount", NFProtocol.ToXml(count));
            });
        }
    }
}
