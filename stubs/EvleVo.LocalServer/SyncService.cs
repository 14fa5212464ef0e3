// Local replacement of the synchronization server (SynchronizeProcess): stores what each user uploads and answers it back, with the change log since a version.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Ixririo.EvleVo.Model;
using File = System.IO.File;

namespace EvleVo.LocalServer
{
    /// <summary>A kind of user data: how its id is read from what the client uploads.</summary>
    public class Kind
    {
        public string Name;
        public DataType Type;
        public Type Model;            // model type, for the calls that answer arrays
        public string IdField, Id2Field; // XML element names, or field numbers of the '\uE666' text forms
        public bool IsText;           // uploaded as '\uE666'-separated text instead of XML
        public bool Inline;           // the change log carries the item (AdditionalData)

        public Guid Read(byte[] data, string field)
        {
            if (field == null) return Guid.Empty;
            string value;
            if (IsText)
            {
                string[] parts = NFProtocol.Text(data).Split('\uE666');
                value = parts[int.Parse(field)];
            }
            else
            {
                var element = XDocument.Parse(NFProtocol.Text(data)).Root.Elements().FirstOrDefault(e => e.Name.LocalName == field);
                value = element == null ? null : element.Value;
            }
            Guid id;
            return Guid.TryParse(value, out id) ? id : Guid.Empty;
        }
    }

    /// <summary>One user's uploads: item files under DATA/users/NAME/KIND/ and the change log.</summary>
    public class UserStore
    {
        static readonly Dictionary<string, UserStore> Stores = new Dictionary<string, UserStore>();
        readonly Account account;
        readonly string dir, logFile;
        readonly List<UserDataChangeLog> log;
        readonly Dictionary<string, UserDataChangeLog> last = new Dictionary<string, UserDataChangeLog>();

        public static UserStore Of(Account account)
        {
            UserStore store;
            if (!Stores.TryGetValue(account.Name, out store)) Stores[account.Name] = store = new UserStore(account);
            return store;
        }

        UserStore(Account account)
        {
            this.account = account;
            dir = Path.Combine(Program.DataDir, "users", account.Name);
            Directory.CreateDirectory(dir);
            logFile = Path.Combine(dir, "changelog.xml");
            log = File.Exists(logFile) ? NFProtocol.FromXml<List<UserDataChangeLog>>(File.ReadAllBytes(logFile)) : new List<UserDataChangeLog>();
            foreach (var entry in log) last[Key(entry.DataType, entry.DataId1, entry.DataId2)] = entry;
        }

        static string Key(DataType type, Guid id1, Guid id2)
        {
            return type + " " + id1 + (type == DataType.BibXFolder ? " " + id2 : string.Empty);
        }

        string ItemFile(Kind kind, Guid id, string ext)
        {
            return Path.Combine(dir, kind.Name, id + ext);
        }

        void Log(DataType type, Guid id1, Guid id2, bool delete)
        {
            UserDataChangeLog before;
            bool live = last.TryGetValue(Key(type, id1, id2), out before) && before.Operation != ChangeOperationType.Delete;
            var entry = new UserDataChangeLog
            {
                UserId = account.Id, Version = log.Count + 1, DataType = type, DataId1 = id1, DataId2 = id2, UpdateDate = DateTime.Now,
                Operation = delete ? ChangeOperationType.Delete : live ? ChangeOperationType.Update : ChangeOperationType.Insert
            };
            log.Add(entry);
            last[Key(type, id1, id2)] = entry;
            File.WriteAllBytes(logFile, NFProtocol.ToXml(log));
        }

        public Guid Put(Kind kind, byte[] data, byte[] file)
        {
            Guid id = kind.Read(data, kind.IdField);
            Directory.CreateDirectory(Path.Combine(dir, kind.Name));
            File.WriteAllBytes(ItemFile(kind, id, ".xml"), data);
            if (file != null) File.WriteAllBytes(ItemFile(kind, id, ".bin"), file);
            Log(kind.Type, id, kind.Read(data, kind.Id2Field), false);
            return id;
        }

        /// <summary>Marks the item deleted; its last upload stays readable, as the client reads deleted cards back.</summary>
        public void Delete(Kind kind, Guid id)
        {
            byte[] data = Get(kind, id, ".xml");
            Log(kind.Type, id, data == null ? Guid.Empty : kind.Read(data, kind.Id2Field), true);
        }

        public byte[] Get(Kind kind, Guid id, string ext)
        {
            string path = ItemFile(kind, id, ext);
            return File.Exists(path) ? File.ReadAllBytes(path) : null;
        }

        /// <summary>The change-log entries of the items that are not deleted.</summary>
        public IEnumerable<UserDataChangeLog> Live(DataType type)
        {
            return last.Values.Where(e => e.DataType == type && e.Operation != ChangeOperationType.Delete).OrderBy(e => e.Version);
        }

        /// <summary>Links the bibliography to exactly the given folders, logging the links added and removed.</summary>
        public void SetFolders(Guid bibliographyId, Guid[] folderIds)
        {
            foreach (var link in Live(DataType.BibXFolder).Where(e => e.DataId2 == bibliographyId && !folderIds.Contains(e.DataId1)).ToList())
                Log(DataType.BibXFolder, link.DataId1, bibliographyId, true);
            foreach (Guid folderId in folderIds)
                if (!Live(DataType.BibXFolder).Any(e => e.DataId1 == folderId && e.DataId2 == bibliographyId))
                    Log(DataType.BibXFolder, folderId, bibliographyId, false);
        }

        public UserDataChangeLog[] Since(int version, int count, out int surplus, Func<DataType, Kind> kindOf)
        {
            var newer = log.Where(e => e.Version > version).ToList();
            surplus = newer.Count;
            return newer.Take(count).Select(e =>
            {
                Kind kind = kindOf(e.DataType);
                byte[] data = kind != null && kind.Inline && e.Operation != ChangeOperationType.Delete ? Get(kind, e.DataId1, ".xml") : null;
                return new UserDataChangeLog
                {
                    UserId = e.UserId, Version = e.Version, DataType = e.DataType, DataId1 = e.DataId1, DataId2 = e.DataId2,
                    Operation = e.Operation, UpdateDate = e.UpdateDate, AdditionalData = data == null ? null : NFProtocol.Text(data)
                };
            }).ToArray();
        }
    }

    public static class SyncService
    {
        public static readonly List<Kind> Kinds = new List<Kind>
        {
            new Kind { Name = "Bibliography", Type = DataType.Bibliography, Model = typeof(Bibliography), IdField = "BibliographyId", Inline = true },
            new Kind { Name = "Folder", Type = DataType.Folder, Model = typeof(Folder), IdField = "FolderId", Id2Field = "ParentId", Inline = true },
            new Kind { Name = "Note", Type = DataType.Note, Model = typeof(Note), IdField = "NoteId", Id2Field = "BibliographyId", Inline = true },
            new Kind { Name = "Attachment", Type = DataType.Attachment, Model = typeof(Attachment), IdField = "AttachmentId", Id2Field = "BibliographyId", Inline = true },
            new Kind { Name = "KnowledgeCard", Type = DataType.KnowledgeCard, IsText = true, IdField = "0", Id2Field = "5" },
            new Kind { Name = "KnowledgeCardFolder", Type = DataType.KnowledgeCardFolder, IsText = true, IdField = "1", Id2Field = "6" },
            new Kind { Name = "Alert", Type = DataType.Alert, IdField = "AlertId", Id2Field = "GroupId" },
            new Kind { Name = "AlertGroup", Type = DataType.AlertGroup, IdField = "GroupId", Id2Field = "ParentGroupId" },
            new Kind { Name = "RssSource", Type = DataType.RssSource, IdField = "ID", Id2Field = "TypeID", Inline = true },
            new Kind { Name = "RssSourceType", Type = DataType.RssSourceType, IdField = "ID", Id2Field = "ParentID", Inline = true },
            new Kind { Name = "Template", Type = DataType.Template, IsText = true, IdField = "0" },
        };

        public static Kind KindOf(DataType type)
        {
            return Kinds.FirstOrDefault(k => k.Type == type);
        }

        static Kind K(string name)
        {
            return Kinds.First(k => k.Name == name);
        }

        /// <summary>Upload: the item comes in dataParam (XML bytes or text), a file beside it in fileParam.</summary>
        static void Put(string operations, string kind, string dataParam, string fileParam = null)
        {
            NFProtocol.On(operations, p =>
            {
                object data = p[dataParam];
                UserStore.Of(Accounts.User(p)).Put(K(kind), data as byte[] ?? System.Text.Encoding.UTF8.GetBytes((string)data), fileParam == null ? null : p.Bin(fileParam));
                return new Reply().Add("CodeState", "0");
            });
        }

        static void Delete(string operations, string kind, string idParam)
        {
            NFProtocol.On(operations, p =>
            {
                UserStore.Of(Accounts.User(p)).Delete(K(kind), p.Id(idParam));
                return new Reply().Add("CodeState", "0");
            });
        }

        /// <summary>Read one item back: XML kinds as binary, text kinds as text, with their file if any.</summary>
        static void Get(string operations, string kind, string idParam, string replyName, string fileReply = null)
        {
            NFProtocol.On(operations, p =>
            {
                var store = UserStore.Of(Accounts.User(p));
                Kind k = K(kind);
                Guid id = p.Id(idParam);
                byte[] data = store.Get(k, id, ".xml");
                // A missing text item answers an empty text, which the client reads as no item.
                var reply = new Reply().Add(replyName, k.IsText ? (data == null ? string.Empty : NFProtocol.Text(data)) : data);
                return fileReply == null ? reply : reply.Add(fileReply, store.Get(k, id, ".bin"));
            });
        }

        /// <summary>The live items of a kind that pass the filter, as one XML array of the model type.</summary>
        static byte[] List(UserStore store, string kind, Func<UserDataChangeLog, bool> filter)
        {
            Kind k = K(kind);
            var items = store.Live(k.Type).Where(filter).Select(e => NFProtocol.FromXml(store.Get(k, e.DataId1, ".xml"), k.Model)).ToList();
            Array array = Array.CreateInstance(k.Model, items.Count);
            for (int i = 0; i < items.Count; i++) array.SetValue(items[i], i);
            return NFProtocol.ToXml(array, array.GetType());
        }

        static Func<UserDataChangeLog, bool> ChangedSince(Params p, string name)
        {
            string s = p.Str(name);
            DateTime since = s == null ? DateTime.MinValue : DateTime.Parse(s, null, System.Globalization.DateTimeStyles.RoundtripKind);
            return e => since == DateTime.MinValue || e.UpdateDate.ToUniversalTime() > since.ToUniversalTime();
        }

        static Func<UserDataChangeLog, bool> OfBibliography(Params p)
        {
            Guid bibliographyId = p.Id("bibliographyId");
            return e => e.DataId2 == bibliographyId;
        }

        public static void Register()
        {
            NFProtocol.On("UpdateBibliography", p =>
            {
                var store = UserStore.Of(Accounts.User(p));
                Guid id = store.Put(K("Bibliography"), p.Bin("bibliography"), null);
                if (p.ContainsKey("folders"))
                {
                    var folders = NFProtocol.FromXml<Folder[]>(p.Bin("folders")) ?? new Folder[0];
                    store.SetFolders(id, folders.Select(f => f.FolderId).ToArray());
                }
                return new Reply();
            });
            Put("UpdateFolder", "Folder", "folder");
            Put("UpdateNote", "Note", "note");
            Put("UpdateAttachment", "Attachment", "attachment");
            Put("UpdateKnowledgeCard", "KnowledgeCard", "requestStr", "konwledgeCardFile");
            Put("UpdateKnowledgeCardFolder", "KnowledgeCardFolder", "requestStr");
            Put("InsertOrUpdateAlert", "Alert", "Alert");
            Put("InsertOrUpdateAlertGroup", "AlertGroup", "AlertGroup");
            Put("InsertOrUpdateRssSource", "RssSource", "RSSSource");
            Put("InsertOrUpdateRssSourceType", "RssSourceType", "RSSSourceType");
            Put("UpdateTempalte", "Template", "Template", "TemplateContent");

            Delete("DeleteBibliography", "Bibliography", "bibliographyId");
            Delete("DeleteFolder", "Folder", "folderId");
            Delete("DeleteNote", "Note", "noteId");
            Delete("DeleteAttachment", "Attachment", "attachmentId");
            Delete("DeleteKnowledgeCard", "KnowledgeCard", "cardId");
            Delete("DeleteKnowledgeCardFolder", "KnowledgeCardFolder", "folderId");
            Delete("DeleteAlert", "Alert", "alertId");
            Delete("DeleteAlertGroup", "AlertGroup", "alertGroupId");
            Delete("DeleteRssSource", "RssSource", "rsssourceId");
            Delete("DeleteRssSourceType", "RssSourceType", "rsssourceTypeId");
            Delete("DelTemplate", "Template", "TemplateID");

            Get("GetBibliography", "Bibliography", "bibliographyId", "bibliography");
            Get("GetFolder", "Folder", "folderId", "folder");
            Get("GetNote", "Note", "noteId", "note");
            Get("GetAttachment", "Attachment", "attachmentId", "attachment");
            Get("GetKnowledgeCard", "KnowledgeCard", "cardId", "responseStr", "konwledgeCardFile");
            Get("GetKnowledgeCardFolder", "KnowledgeCardFolder", "folderId", "responseStr");
            Get("GetAlertById", "Alert", "alertId", "Alert");
            Get("GetAlertGroupById", "AlertGroup", "alertGroupId", "AlertGroup");
            Get("GetRssSourceById", "RssSource", "rsssourceId", "RSSSource");
            Get("GetRssSourceTypeById", "RssSourceType", "rsssourceTypeId", "RSSSourceType");
            Get("GetTemplateByID", "Template", "templateID", "responseStr", "UserTemplateContent");

            NFProtocol.On("GetBibliographies", p =>
            {
                var store = UserStore.Of(Accounts.User(p));
                var since = ChangedSince(p, "lastSyncTime");
                int count = (int)p.Long("impactLines", int.MaxValue);
                var ids = store.Live(DataType.Bibliography).Where(since).Take(count).Select(e => e.DataId1).ToList();
                return new Reply().Add("bibliographies", List(store, "Bibliography", e => ids.Contains(e.DataId1)));
            });
            NFProtocol.On("GetFolders", p =>
            {
                var store = UserStore.Of(Accounts.User(p));
                if (p.ContainsKey("bibliographyId"))
                {
                    Guid bibliographyId = p.Id("bibliographyId");
                    var ids = store.Live(DataType.BibXFolder).Where(e => e.DataId2 == bibliographyId).Select(e => e.DataId1).ToList();
                    return new Reply().Add("folders", List(store, "Folder", e => ids.Contains(e.DataId1)));
                }
                var since = ChangedSince(p, "lastSyncTime");
                int count = (int)p.Long("impactLines", int.MaxValue);
                var changed = store.Live(DataType.Folder).Where(since).Take(count).Select(e => e.DataId1).ToList();
                return new Reply().Add("folders", List(store, "Folder", e => changed.Contains(e.DataId1)));
            });
            NFProtocol.On("GetNotes", p =>
            {
                var store = UserStore.Of(Accounts.User(p));
                return new Reply().Add("notes", List(store, "Note", OfBibliography(p)));
            });
            NFProtocol.On("GetAttachments", p =>
            {
                var store = UserStore.Of(Accounts.User(p));
                return new Reply().Add("attachments", List(store, "Attachment", OfBibliography(p)));
            });
            NFProtocol.On("GetUserDataChangeLogs", p =>
            {
                var store = UserStore.Of(Accounts.User(p));
                int surplus;
                var logs = store.Since((int)p.Long("version", 0), (int)p.Long("impactLines", 1000), out surplus, KindOf);
                return new Reply().Add("surplusNum", surplus.ToString()).Add("UserDataChangeLogs", NFProtocol.ToXml(logs));
            });

            // The style library: Style XML files in the styles folder.
            NFProtocol.On("GetStyleListByLastUpdateDate", p =>
            {
                Accounts.User(p);
                DateTime since = DateTime.Parse(p.Str("lastUpdateDate"), null, System.Globalization.DateTimeStyles.RoundtripKind);
                return new Reply().Add("styleList", NFProtocol.ToXml(Styles().Where(s => !s.Deleted && s.LastUpdate.ToUniversalTime() > since.ToUniversalTime()).ToArray()));
            });
            NFProtocol.On("GetStyleByNFStyleId", p =>
            {
                Accounts.User(p);
                var ids = NFProtocol.FromXml<Guid[]>(p.Bin("nFStyleIds"));
                return new Reply().Add("styleList", NFProtocol.ToXml(Styles().Where(s => ids.Contains(s.StyleId)).ToArray()));
            });
        }

        static IEnumerable<Style> Styles()
        {
            return Directory.GetFiles(Program.StylesDir, "*.xml").OrderBy(f => f).Select(f => NFProtocol.FromXml<Style>(File.ReadAllBytes(f))).ToList();
        }
    }
}
