// Local replacement of the template server: system and team document templates and note templates, served from the files in --templates DIR.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using Ixririo.EvleVo.Model;
using File = System.IO.File;

namespace EvleVo.LocalServer
{
    public static partial class TeamWorkService
    {
        public static IEnumerable<int> GroupIdsOf(Guid userId) { return GroupsOf(userId); }
    }

    /// <summary>DIR/templates.txt lists one template a line, tab-separated: kind (system, team or note), id,
    /// application type (note: is-used flag), team id, file name in DIR, name, description.</summary>
    public static class TemplateService
    {
        public static string Dir;

        class Entry { public string Kind, File, Name, Description; public int Id, Type, Team; public DateTime Time; }

        static List<Entry> Entries()
        {
            string list = Path.Combine(Dir, "templates.txt");
            if (!File.Exists(list)) return new List<Entry>();
            return File.ReadAllLines(list).Select(l => l.Split('\t')).Where(f => f.Length >= 6).Select(f => new Entry
            {
                Kind = f[0], Id = int.Parse(f[1]), Type = int.Parse(f[2]), Team = f[3] == "" ? 0 : int.Parse(f[3]), File = Path.Combine(Dir, f[4]),
                Name = f[5], Description = f.Length > 6 ? f[6] : "", Time = File.GetLastWriteTime(Path.Combine(Dir, f[4]))
            }).ToList();
        }

        static systempTemplateModel SystemModel(Entry e)
        {
            return new systempTemplateModel { SystemtemplateID = e.Id, TemplateName = e.Name, ApplicationType = e.Type, Suffix = Path.GetExtension(e.File), TimeCreate = e.Time, TimeUpdate = e.Time };
        }

        static TeamTemplateModel Team(Entry e)
        {
            return new TeamTemplateModel { TeamtemplateID = e.Id, TeamID = e.Team, TemplateName = e.Name, ApplicationType = e.Type, Suffix = Path.GetExtension(e.File), TimeCreate = e.Time, TimeUpdate = e.Time };
        }

        static IEnumerable<Entry> Limit(IEnumerable<Entry> entries, Params p)
        {
            long count = p.Long("totalCount", 0);
            return count > 0 ? entries.Take((int)count) : entries;
        }

        public static void Register()
        {
            Dir = Path.GetFullPath(Dir ?? Path.Combine(Program.DataDir, "templates"));
            Directory.CreateDirectory(Dir);
            NFProtocol.On("GetSystemTemplateByApplicationType", p =>
            {
                Accounts.User(p);
                long type = p.Long("applicationType", 0);
                return new Reply().Add("SystemTemplate", NFProtocol.ToXml(Limit(Entries().Where(e => e.Kind == "system" && (type == 0 || e.Type == type)), p).Select(SystemModel).ToArray()));
            });
            NFProtocol.On("GetSystemTemplateByID", p =>
            {
                Accounts.User(p);
                return new Reply().Add("SystemTemplateByID", NFProtocol.ToXml(Entries().Where(e => e.Kind == "system" && e.Id == p.Long("id", -1)).Select(SystemModel).ToArray()));
            });
            NFProtocol.On("GetGroupTemplate", p =>
            {
                Accounts.User(p);
                List<int> groups = TeamWorkService.GroupIdsOf(Accounts.ByInt((int)p.Long("userIntId", -1)).Id).ToList();
                return new Reply().Add("teamTemplate", NFProtocol.ToXml(Limit(Entries().Where(e => e.Kind == "team" && groups.Contains(e.Team)), p).Select(Team).ToArray()));
            });
            NFProtocol.On("GetGroupTemplateByID", p =>
            {
                Accounts.User(p);
                return new Reply().Add("GroupTemplateByID", NFProtocol.ToXml(Entries().Where(e => e.Kind == "team" && e.Id == p.Long("id", -1)).Select(Team).ToArray()));
            });
            NFProtocol.On("downTemplate", p =>
            {
                Accounts.User(p);
                string kind = p.Str("tableName") == "TeamTemplates" ? "team" : "system";
                Entry entry = Entries().FirstOrDefault(e => e.Kind == kind && e.Id == p.Long("dataFiledValue", -1) && File.Exists(e.File));
                return new Reply().Add("downTemplate", entry == null ? null : NFProtocol.ToXml(File.ReadAllBytes(entry.File)));
            });
        }

        /// <summary>NoteTemplateSys.ashx: the note templates changed after timestamp, gzipped XML; empty when none.</summary>
        public static byte[] NoteTemplates(string timestamp)
        {
            DateTime since;
            if (!DateTime.TryParse(timestamp, out since)) since = DateTime.MinValue;
            var notes = Entries().Where(e => e.Kind == "note" && e.Time.AddTicks(-e.Time.Ticks % TimeSpan.TicksPerSecond) > since).Select(e => new XElement("NoteTemplate",
                new XElement("NID", e.Id), new XElement("NTitle", e.Name), new XElement("NCreateDate", e.Time.ToString("s")), new XElement("NModifyDate", e.Time.ToString("s")),
                new XElement("NContent", Convert.ToBase64String(Encoding.UTF8.GetBytes(File.ReadAllText(e.File)))), new XElement("NDescription", e.Description), new XElement("NIsUsed", e.Type))).ToList();
            if (notes.Count == 0) return new byte[0];
            using (var ms = new MemoryStream())
            {
                using (var gzip = new GZipStream(ms, CompressionMode.Compress))
                {
                    byte[] xml = Encoding.UTF8.GetBytes(new XElement("NoteTemplates", notes).ToString());
                    gzip.Write(xml, 0, xml.Length);
                }
                return ms.ToArray();
            }
        }
    }
}
