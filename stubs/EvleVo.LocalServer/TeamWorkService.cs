// Local replacement of the team-work sync server (028 TeamWorkSynchronization): groups, shared folders, members and the group change log.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using EvleVo.KMS.Clients.Model;

namespace EvleVo.LocalServer
{
    public static class TeamWorkService
    {
        /// <summary>A shared object kind: its model type, the object type number the client switches on, its id and group properties.</summary>
        class TeamKind
        {
            public Type Model;
            public int ObjectType;
            public string IdProperty, GroupProperty;

            public int Get(object item, string property) { return (int)Model.GetProperty(property).GetValue(item, null); }
            public void Set(object item, string property, int value) { Model.GetProperty(property).SetValue(item, value, null); }
        }

        static readonly TeamKind GroupKind = new TeamKind { Model = typeof(GroupInfo), ObjectType = 5, IdProperty = "GroupIdInt", GroupProperty = "GroupIdInt" };
        static readonly TeamKind BibFolder = new TeamKind { Model = typeof(ShareBibFolder), ObjectType = 2, IdProperty = "ShareFolderId", GroupProperty = "GroupIdInt" };
        static readonly TeamKind FileFolder = new TeamKind { Model = typeof(ShareFileFolder), ObjectType = 7, IdProperty = "FolderId", GroupProperty = "GroupIdInt" };
        static readonly TeamKind CardFolder = new TeamKind { Model = typeof(ShareCardFolder), ObjectType = 10, IdProperty = "ShareCardFolderID", GroupProperty = "GroupIDInt" };

        static string dir, logFile, membersFile;
        static List<GroupChangeLogModel> log;
        /// <summary>group id -> member user id -> member type</summary>
        static readonly Dictionary<int, Dictionary<Guid, string>> Members = new Dictionary<int, Dictionary<Guid, string>>();

        static string ItemFile(TeamKind kind, int id) { return Path.Combine(dir, kind.Model.Name, id + ".xml"); }

        static object Load(TeamKind kind, int id)
        {
            string path = ItemFile(kind, id);
            return File.Exists(path) ? NFProtocol.FromXml(File.ReadAllBytes(path), kind.Model) : null;
        }

        static void Log(TeamKind kind, int groupId, int objectId, int changeType, object item)
        {
            log.Add(new GroupChangeLogModel
            {
                GroupID = groupId, ObjectID = objectId, ObjectType = kind.ObjectType, ChangeType = changeType, Version = log.Count + 1,
                KeepData = item == null ? null : NFProtocol.Text(NFProtocol.ToXml(item, kind.Model)), CreateDateTime = DateTime.Now
            });
            File.WriteAllBytes(logFile, NFProtocol.ToXml(log));
        }

        static void SaveMembers()
        {
            File.WriteAllLines(membersFile, Members.SelectMany(g => g.Value.Select(m => g.Key + " " + m.Key + " " + m.Value)).ToArray());
        }

        static void AddMember(int groupId, Guid userId, string memberType)
        {
            if (!Members.ContainsKey(groupId)) Members[groupId] = new Dictionary<Guid, string>();
            Members[groupId][userId] = memberType;
            SaveMembers();
        }

        /// <summary>Stores a new (id 0) or changed object; answers its id in CodeState, as RecoverGroup reads it.</summary>
        static void Update(string operations, TeamKind kind, string param)
        {
            NFProtocol.On(operations, p =>
            {
                var user = Accounts.User(p);
                object item = NFProtocol.FromXml(p.Bin(param), kind.Model);
                int id = kind.Get(item, kind.IdProperty);
                bool isNew = id == 0 || !File.Exists(ItemFile(kind, id));
                if (id == 0)
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(ItemFile(kind, 1)));
                    id = Directory.GetFiles(Path.GetDirectoryName(ItemFile(kind, 1)), "*.xml").Select(f => int.Parse(Path.GetFileNameWithoutExtension(f))).DefaultIfEmpty(0).Max() + 1;
                    kind.Set(item, kind.IdProperty, id);
                }
                Directory.CreateDirectory(Path.GetDirectoryName(ItemFile(kind, id)));
                File.WriteAllBytes(ItemFile(kind, id), NFProtocol.ToXml(item, kind.Model));
                if (kind == GroupKind && isNew) AddMember(id, user.Id, "Owner");
                Log(kind, kind.Get(item, kind.GroupProperty), id, isNew ? 1 : 2, item);
                return new Reply().Add("CodeState", id.ToString());
            });
        }

        static void Delete(string operations, TeamKind kind, string idParam)
        {
            NFProtocol.On(operations, p =>
            {
                Accounts.User(p);
                int id = (int)p.Long(idParam, 0);
                int groupId = (int)p.Long("groupId", 0);
                if (Load(kind, id) == null) return new Reply().Add("CodeState", "1");
                Log(kind, groupId, id, 3, null);
                File.Delete(ItemFile(kind, id));
                return new Reply().Add("CodeState", "0");
            });
        }

        static void Get(string operations, TeamKind kind, string idParam, bool asArray)
        {
            NFProtocol.On(operations, p =>
            {
                Accounts.User(p);
                object item = Load(kind, (int)p.Long(idParam, 0));
                if (item == null) return new Reply();
                if (!asArray) return new Reply().Add(kind == GroupKind ? "groupItem" : "folder", NFProtocol.ToXml(item, kind.Model));
                Array array = Array.CreateInstance(kind.Model, 1);
                array.SetValue(item, 0);
                return new Reply().Add("folder", NFProtocol.ToXml(array, array.GetType()));
            });
        }

        static IEnumerable<int> GroupsOf(Guid userId)
        {
            return Members.Where(g => g.Value.ContainsKey(userId)).Select(g => g.Key);
        }

        public static void Register()
        {
            dir = Path.Combine(Program.DataDir, "teamwork");
            Directory.CreateDirectory(dir);
            logFile = Path.Combine(dir, "changelog.xml");
            membersFile = Path.Combine(dir, "members.txt");
            log = File.Exists(logFile) ? NFProtocol.FromXml<List<GroupChangeLogModel>>(File.ReadAllBytes(logFile)) : new List<GroupChangeLogModel>();
            if (File.Exists(membersFile))
                foreach (string[] m in File.ReadAllLines(membersFile).Select(l => l.Split(' ')).Where(m => m.Length == 3))
                {
                    if (!Members.ContainsKey(int.Parse(m[0]))) Members[int.Parse(m[0])] = new Dictionary<Guid, string>();
                    Members[int.Parse(m[0])][new Guid(m[1])] = m[2];
                }

            Update("UpdateGroupInfo", GroupKind, "groupItem");
            Update("UpdateShareBibFolder", BibFolder, "shareFolder");
            Update("UpdateShareFileFolder", FileFolder, "shareFolder");
            Update("UpdateShareCardFolder", CardFolder, "shareFolder");
            Delete("DeleteGroupInfo", GroupKind, "groupId");
            Delete("DeleteShareBibFolder", BibFolder, "folderId");
            Delete("DeleteShareFileFolder", FileFolder, "folderId");
            Delete("DeleteShareCardFolder", CardFolder, "folderId");
            Get("GetGroupInfo", GroupKind, "groupId", false);
            Get("GetShareBibFolder", BibFolder, "folderId", false);
            Get("GetShareCardFolder", CardFolder, "folderId", false);
            Get("GetShareFileFolder", FileFolder, "folderId", true);

            NFProtocol.On("GetChangeLogByVersion", p =>
            {
                var user = Accounts.User(p);
                long version = p.Long("version", 0);
                var groups = GroupsOf(p.ContainsKey("userId") ? p.Id("userId") : user.Id).ToList();
                var logs = log.Where(e => e.Version > version && groups.Contains(e.GroupID)).ToArray();
                return new Reply().Add("GroupChangeLogs", NFProtocol.ToXml(logs));
            });
            NFProtocol.On("GetChangeLogByGroup", p =>
            {
                Accounts.User(p);
                int groupId = (int)p.Long("groupId", 0);
                long low = p.Long("lowVersion", 0), high = p.Long("highVersion", long.MaxValue);
                var logs = log.Where(e => e.GroupID == groupId && e.Version > low && e.Version <= high).ToArray();
                return new Reply().Add("GroupChangeLogs", NFProtocol.ToXml(logs));
            });
            NFProtocol.On("AddGroupMember", p =>
            {
                Accounts.User(p);
                int groupId = (int)p.Long("GroupIdInt", 0);
                if (Load(GroupKind, groupId) == null || Accounts.ById(p.Id("UserId")) == null) return new Reply().Add("CodeState", "1");
                AddMember(groupId, p.Id("UserId"), p.Str("MemberType"));
                return new Reply().Add("CodeState", "0");
            });
            NFProtocol.On("IsExitGroup", p =>
            {
                Accounts.User(p);
                int groupId = (int)p.Long("groupId", 0);
                var member = Accounts.ByInt((int)p.Long("userId", 0));
                bool removed = member != null && Members.ContainsKey(groupId) && Members[groupId].Remove(member.Id);
                SaveMembers();
                return new Reply().Add("ExitGroup", removed.ToString());
            });
            NFProtocol.On("GetGroupManagers", p =>
            {
                Accounts.User(p);
                int groupId = (int)p.Long("groupId", 0);
                Dictionary<Guid, string> members;
                if (!Members.TryGetValue(groupId, out members)) return new Reply();
                var ids = members.Where(m => m.Value == "Owner" || string.Equals(m.Value, "Manager", StringComparison.OrdinalIgnoreCase))
                    .Select(m => Accounts.ById(m.Key)).Where(a => a != null).Select(a => a.IdInt.ToString());
                return new Reply().Add("ManagersText", string.Join(",", ids.ToArray()));
            });
            NFProtocol.On("GetGroupCountBaseUserId", p =>
            {
                Accounts.User(p);
                var member = Accounts.ByInt((int)p.Long("userId", 0));
                return new Reply().Add("GroupCount", (member == null ? 0 : GroupsOf(member.Id).Count(g => Load(GroupKind, g) != null)).ToString());
            });
        }
    }
}
