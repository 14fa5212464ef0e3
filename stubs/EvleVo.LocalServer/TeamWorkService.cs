// Local replacement of the team-work sync server (TeamWorkSynchronization): groups, shared folders, members and the group change log.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Web;
using System.Xml.Linq;
using EvleVo.KMS.Clients.Model;
using Ixririo.EvleVo.Model;
using GroupInfo = EvleVo.KMS.Clients.Model.GroupInfo;
using SystemMessage = Ixririo.EvleVo.Model.SystemMessage;
using File = System.IO.File;
using ReadState = Ixririo.EvleVo.Model.ReadState;

namespace EvleVo.LocalServer
{
    public static partial class TeamWorkService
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
            bool isNew = !Members.ContainsKey(groupId) || !Members[groupId].ContainsKey(userId);
            if (!Members.ContainsKey(groupId)) Members[groupId] = new Dictionary<Guid, string>();
            Members[groupId][userId] = memberType;
            SaveMembers();
            // A new member's sync starts after the versions the group already has: the group and its folders are logged again.
            object group = Load(GroupKind, groupId);
            if (!isNew || group == null) return;
            Log(GroupKind, groupId, groupId, 2, group);
            foreach (TeamKind kind in new[] { BibFolder, FileFolder, CardFolder })
                foreach (object folder in All(kind).Where(f => kind.Get(f, kind.GroupProperty) == groupId))
                    Log(kind, groupId, kind.Get(folder, kind.IdProperty), 2, folder);
        }

        static IEnumerable<object> All(TeamKind kind)
        {
            string folder = Path.Combine(dir, kind.Model.Name);
            return Directory.Exists(folder) ? Directory.GetFiles(folder, "*.xml").Select(f => NFProtocol.FromXml(File.ReadAllBytes(f), kind.Model)).ToList() : new List<object>();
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
            RegisterInvites();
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

    /// <summary>A message waiting for its owner: the client takes each one once (GetSystemMessage).</summary>
    public class Message
    {
        public SystemMessage Item;
        public bool Delivered;
    }

    /// <summary>A reference or card shared into a group folder.</summary>
    public class Share
    {
        public string Kind, Title, UserName;
        public Guid ItemId;
        public int GroupIdInt, FolderId;
        public DateTime Time;
    }

    // The group site's part of the team work: invitations and system messages, the system tags, references and cards
    // shared into group folders (ShareBibliographySyn.ashx, ShareknowledgeCardSyn.ashx), and the group pages under /Group/.
    public static partial class TeamWorkService
    {
        static List<InviteInfos> invites;
        static List<Message> messages;
        static List<Share> shares;

        static string TeamFile(string name) { return Path.Combine(Program.DataDir, "teamwork", name); }

        static void Save()
        {
            File.WriteAllBytes(TeamFile("invites.xml"), NFProtocol.ToXml(invites));
            File.WriteAllBytes(TeamFile("messages.xml"), NFProtocol.ToXml(messages));
            File.WriteAllBytes(TeamFile("shares.xml"), NFProtocol.ToXml(shares));
        }

        static List<T> LoadList<T>(string name)
        {
            return File.Exists(TeamFile(name)) ? NFProtocol.FromXml<List<T>>(File.ReadAllBytes(TeamFile(name))) : new List<T>();
        }

        static GroupInfo GroupByGuid(Guid id)
        {
            return All(GroupKind).Cast<GroupInfo>().FirstOrDefault(g => g.GroupId == id && id != Guid.Empty);
        }

        static void Post(Guid owner, Guid sender, MessageType type, string content, Guid relate)
        {
            messages.Add(new Message { Item = new SystemMessage { Version = messages.Count + 1, MessageType = type, Owner = owner, Sender = sender,
                MessageContent = content, RelateData = relate.ToString(), ReadState = ReadState.unRead, SystemMessageID = Guid.NewGuid() } });
        }

        /// <summary>Creates a group the account owns (the group site's create page).</summary>
        public static GroupInfo CreateGroup(Account owner, string name)
        {
            var group = new GroupInfo { GroupId = Guid.NewGuid(), Name = name, UserId = owner.IdInt, DateCreate = DateTime.Now, LastUpdate = DateTime.Now, GroupState = 1, Type = 1, Language = "zh-cn" };
            Directory.CreateDirectory(Path.Combine(dir, GroupKind.Model.Name));
            group.GroupIdInt = All(GroupKind).Cast<GroupInfo>().Select(g => g.GroupIdInt).DefaultIfEmpty(0).Max() + 1;
            File.WriteAllBytes(ItemFile(GroupKind, group.GroupIdInt), NFProtocol.ToXml(group, GroupKind.Model));
            Log(GroupKind, group.GroupIdInt, group.GroupIdInt, 1, group);
            AddMember(group.GroupIdInt, owner.Id, "Owner");
            return group;
        }

        /// <summary>Invites the account of the e-mail (or account name) into the group; the error text, or null.</summary>
        public static string Invite(Account inviter, GroupInfo group, string email)
        {
            Account invitee = Accounts.All.FirstOrDefault(a => string.Equals(a.ToUser().Email, email, StringComparison.OrdinalIgnoreCase) || a.Name == email);
            if (invitee == null) return "该邮箱的用户尚未注册。";
            if (Members.ContainsKey(group.GroupIdInt) && Members[group.GroupIdInt].ContainsKey(invitee.Id)) return "该用户已是群成员。";
            if (group.GroupId == Guid.Empty)
            {
                group.GroupId = Guid.NewGuid();
                File.WriteAllBytes(ItemFile(GroupKind, group.GroupIdInt), NFProtocol.ToXml(group, GroupKind.Model));
            }
            var invite = new InviteInfos { InviteID = Guid.NewGuid(), InviteUserId = inviter.Id, InviteeUserId = invitee.Id, GroupId = group.GroupId,
                InviteType = InviteType.RegisterInvite, Email = email, InviteTime = DateTime.Now, Timestamp = DateTime.Now, State = AcceptState.NoDispose,
                Title = "群组邀请", Content = inviter.Name + " 邀请您加入群组“" + group.Name + "”" };
            invite.RelateData = invite.InviteID;
            invites.Add(invite);
            Post(invitee.Id, inviter.Id, MessageType.Invite, invite.Content, invite.InviteID);
            Save();
            return null;
        }

        static Reply Code(bool ok) { return new Reply().Add("CodeState", ok ? "0" : "1"); }

        static void RegisterInvites()
        {
            invites = LoadList<InviteInfos>("invites.xml");
            messages = LoadList<Message>("messages.xml");
            shares = LoadList<Share>("shares.xml");

            NFProtocol.On("GetSystemMessage", p =>
            {
                var user = Accounts.User(p);
                var mine = messages.Where(m => m.Item.Owner == user.Id && !m.Delivered).ToList();
                mine.ForEach(m => m.Delivered = true);
                Save();
                return new Reply().Add("SystemMessageList", NFProtocol.ToXml(mine.Select(m => m.Item).ToArray()));
            });
            NFProtocol.On("GetInviteInfosBaseID", p =>
            {
                Accounts.User(p);
                var invite = invites.FirstOrDefault(i => i.InviteID == p.Id("InviteInfoID"));
                return new Reply().Add("InviteInfo", invite == null ? null : NFProtocol.ToXml(invite));
            });
            NFProtocol.On("GetInviteInfosBaseDate", p =>
            {
                var user = Accounts.User(p);
                DateTime since;
                if (!DateTime.TryParse(p.Str("lastCheck"), out since)) since = DateTime.MinValue;
                return new Reply().Add("InviteInfos", NFProtocol.ToXml(invites.Where(i => (i.InviteeUserId == user.Id || i.InviteUserId == user.Id) && i.Timestamp > since).ToArray()));
            });
            NFProtocol.On("GetInviteInfoBaseGroup", p =>
            {
                Accounts.User(p);
                return new Reply().Add("InviteInfos", NFProtocol.ToXml(invites.Where(i => i.GroupId == p.Id("groupID")).ToArray()));
            });
            NFProtocol.On("Invite", p =>
            {
                var user = Accounts.User(p);
                var failed = new List<InviteInfos>();
                foreach (InviteInfos invite in NFProtocol.FromXml<InviteInfos[]>(p.Bin("inviteInfo")))
                {
                    GroupInfo group = GroupByGuid(invite.GroupId);
                    if (group == null || Invite(user, group, invite.Email) != null) failed.Add(invite);
                }
                return new Reply().Add("InviteInfos", NFProtocol.ToXml(failed.ToArray()));
            });
            // Joining: the invitee of an open invitation, or the group's owner, adds the member.
            NFProtocol.On("UpdateGroupXUserRole", p =>
            {
                var user = Accounts.User(p);
                var role = NFProtocol.FromXml<GroupXUserRole>(p.Bin("groupXUserRole"));
                GroupInfo group = GroupByGuid(role.GroupId);
                bool invited = invites.Any(i => i.GroupId == role.GroupId && i.InviteeUserId == role.UserId && i.State == AcceptState.NoDispose && role.UserId == user.Id);
                if (group == null || Accounts.ById(role.UserId) == null || !(invited || group.UserId == user.IdInt)) return Code(false);
                AddMember(group.GroupIdInt, role.UserId, role.UserRole == UserRole.Manager ? "Manager" : "GroupMember");
                return Code(true);
            });
            NFProtocol.On("InviteOperate", p =>
            {
                var user = Accounts.User(p);
                var invite = invites.FirstOrDefault(i => i.InviteID == p.Id("inviteID") && i.InviteeUserId == user.Id);
                AcceptState state;
                if (invite == null || invite.State != AcceptState.NoDispose || !Enum.TryParse(p.Str("operate"), out state)) return Code(false);
                GroupInfo group = GroupByGuid(invite.GroupId);
                if (state == AcceptState.AcceptInvite && group != null) AddMember(group.GroupIdInt, user.Id, "GroupMember");
                invite.State = state;
                invite.Timestamp = DateTime.Now;
                Post(invite.InviteUserId, user.Id, MessageType.InviteFeedback, user.Name + (state == AcceptState.AcceptInvite ? " 接受了" : " 拒绝了") + "您的邀请：" + (group == null ? string.Empty : group.Name), invite.InviteID);
                Save();
                return Code(true);
            });
            NFProtocol.On("SystemMessageOperate", p =>
            {
                var user = Accounts.User(p);
                var invite = invites.FirstOrDefault(i => i.InviteID == p.Id("inviteID") && (i.InviteeUserId == user.Id || i.InviteUserId == user.Id));
                if (invite == null) return Code(false);
                invite.ReadState = true;
                Save();
                return Code(true);
            });
            foreach (bool delete in new[] { false, true })
            {
                NFProtocol.On(delete ? "DeleteSystemMessage" : "UpdateSystemMessageState", p =>
                {
                    var user = Accounts.User(p);
                    var message = messages.FirstOrDefault(m => m.Item.Version == p.Long("Version", -1) && m.Item.Owner == user.Id);
                    if (message == null) return Code(false);
                    if (delete) messages.Remove(message); else message.Item.ReadState = ReadState.Readed;
                    Save();
                    return Code(true);
                });
            }
            NFProtocol.On("DeleteInviteInfo", p =>
            {
                var user = Accounts.User(p);
                bool removed = invites.RemoveAll(i => i.InviteID == p.Id("inviteID") && (i.InviteeUserId == user.Id || i.InviteUserId == user.Id)) > 0;
                Save();
                return Code(removed);
            });
            // The system tags the group site keeps: one tag a line in DATA/teamwork/systags.txt.
            NFProtocol.On("GetGroupSystag", p =>
            {
                Accounts.User(p);
                string file = TeamFile("systags.txt");
                return new Reply().Add("groupSystag", File.Exists(file) ? string.Join(";", File.ReadAllLines(file).Select(l => l.Trim()).Where(l => l.Length > 0).ToArray()) : string.Empty);
            });
        }

        /// <summary>The fields of a multipart/form-data or urlencoded body; the bytes of the file fields go into files.</summary>
        static Dictionary<string, string> Form(HttpListenerRequest request, Dictionary<string, byte[]> files = null)
        {
            var form = new Dictionary<string, string>();
            Encoding latin1 = Encoding.GetEncoding(28591);
            string body;
            using (var reader = new StreamReader(request.InputStream, latin1)) body = reader.ReadToEnd();
            string type = request.ContentType ?? string.Empty;
            int b = type.IndexOf("boundary=", StringComparison.OrdinalIgnoreCase);
            if (b < 0)
            {
                var fields = HttpUtility.ParseQueryString(body);
                foreach (string key in fields.AllKeys.Where(k => k != null)) form[key] = fields[key];
                return form;
            }
            foreach (string part in body.Split(new[] { "--" + type.Substring(b + 9).Trim() }, StringSplitOptions.None))
            {
                int name = part.IndexOf("name=\""), start = part.IndexOf("\r\n\r\n");
                if (name < 0 || start < 0) continue;
                string value = part.Substring(start + 4), key = part.Substring(name + 6, part.IndexOf('"', name + 6) - name - 6);
                byte[] bytes = latin1.GetBytes(value.EndsWith("\r\n") ? value.Substring(0, value.Length - 2) : value);
                form[key] = Encoding.UTF8.GetString(bytes);
                if (files != null && part.Substring(0, start).Contains("filename=")) files[key] = bytes;
            }
            return form;
        }

        /// <summary>The account of the session the form's cookieValue names, or null.</summary>
        static Account CookieUser(Dictionary<string, string> form)
        {
            var session = new Params();
            session["sessionId"] = form.ContainsKey("cookieValue") ? form["cookieValue"] : null;
            try { return Accounts.User(session); }
            catch (NFError) { return null; }
        }

        /// <summary>Keeps a file shared into the group's file folder (under DATA/teamwork/files/GROUP/FOLDER/); "0" when done.</summary>
        static string ShareFileItem(HttpListenerRequest request)
        {
            var files = new Dictionary<string, byte[]>();
            var form = Form(request, files);
            Account user = CookieUser(form);
            int groupId, folderId;
            int.TryParse(form.ContainsKey("groupId") ? form["groupId"] : null, out groupId);
            int.TryParse(form.ContainsKey("folderId") ? form["folderId"] : null, out folderId);
            ShareFileFolder folder = Load(FileFolder, folderId) as ShareFileFolder;
            string name = form.ContainsKey("fileName") ? Path.GetFileName(form["fileName"]) : string.Empty;
            if (user == null || folder == null || folder.GroupIdInt != groupId || !files.ContainsKey("File") || name.Length == 0
                || !Members.ContainsKey(groupId) || !Members[groupId].ContainsKey(user.Id)) return "1";
            string target = Path.Combine(dir, "files", groupId.ToString(), folderId.ToString());
            Directory.CreateDirectory(target);
            File.WriteAllBytes(Path.Combine(target, name), files["File"]);
            shares.Add(new Share { Kind = "File", ItemId = Guid.NewGuid(), Title = name, UserName = user.Name, GroupIdInt = groupId, FolderId = folderId, Time = DateTime.Now });
            Save();
            return "0";
        }

        /// <summary>The account whose uploads hold the item, and the item's title.</summary>
        static Account Owner(DataType type, Guid id, out string title)
        {
            title = id.ToString();
            Kind kind = SyncService.KindOf(type);
            foreach (Account account in Accounts.All)
            {
                byte[] data = UserStore.Of(account).Get(kind, id, ".xml");
                if (data == null) continue;
                string text = NFProtocol.Text(data);
                if (kind.IsText)
                    title = text.Split('\uE666').Skip(1).FirstOrDefault(f => f.Length > 0 && !Guid.TryParse(f, out id)) ?? title;
                else
                    title = XDocument.Parse(text).Root.Elements().Where(e => e.Name.LocalName == "Title").Select(e => e.Value).FirstOrDefault() ?? title;
                return account;
            }
            return null;
        }

        /// <summary>Shares the references (or cards) into the group's folder: "name=ids;" lists of those shared now, merged with
        /// another member's share (id and folder), shared before by the same member (id and folder), and over the group's space.</summary>
        static string ShareItems(Dictionary<string, string> form, bool cards)
        {
            int groupId, folderId;
            int.TryParse(form.ContainsKey("GroupId") ? form["GroupId"] : null, out groupId);
            int.TryParse(form.ContainsKey("FolderId") ? form["FolderId"] : null, out folderId);
            TeamKind kind = cards ? CardFolder : BibFolder;
            object folder = Load(kind, folderId);
            if (folder == null || kind.Get(folder, kind.GroupProperty) != groupId) return "0";
            var done = new List<string>();
            var merged = new List<string>();
            var before = new List<string>();
            char pair = cards ? '.' : ':';
            string ids = form.ContainsKey(cards ? "CardId" : "BibId") ? form[cards ? "CardId" : "BibId"] : string.Empty;
            foreach (string text in ids.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
            {
                Guid id;
                string title = text;
                Account owner = Guid.TryParse(text, out id) ? Owner(cards ? DataType.KnowledgeCard : DataType.Bibliography, id, out title) : null;
                if (owner == null || !Members.ContainsKey(groupId) || !Members[groupId].ContainsKey(owner.Id)) continue;
                Share shared = shares.FirstOrDefault(x => x.ItemId == id && x.GroupIdInt == groupId);
                if (shared != null)
                    (shared.UserName == owner.Name ? before : merged).Add(id + pair.ToString() + shared.FolderId);
                else
                {
                    shares.Add(new Share { Kind = cards ? "KnowledgeCard" : "Bibliography", ItemId = id, Title = title, UserName = owner.Name, GroupIdInt = groupId, FolderId = folderId, Time = DateTime.Now });
                    done.Add(id.ToString());
                }
            }
            Save();
            return string.Format(cards ? "successShareCount={0};combCount={1};fullSize=;sharedCards={2};" : "successShareCount={0};combCount={1};fullSize=;bigFile=;sharedBibs={2};",
                string.Join(",", done.ToArray()), string.Join(",", merged.ToArray()), string.Join(",", before.ToArray()));
        }

        static string Html(string s) { return HttpUtility.HtmlEncode(s ?? string.Empty); }

        /// <summary>The group site's pages (the client shows them in its group content area): creating a group, inviting
        /// into one, the system messages, and a group's page with its members, folders and what is shared in them.</summary>
        static string Page(HttpListenerRequest request)
        {
            Cookie cookie = request.Cookies["EvleVo.Session"];
            var session = new Params();
            session["sessionId"] = cookie == null ? request.QueryString[".token"] : cookie.Value;
            Account user;
            try { user = Accounts.User(session); }
            catch (NFError) { return "<html><body><h2>请先登录</h2></body></html>"; }
            string path = request.Url.AbsolutePath.ToLowerInvariant(), message = string.Empty;
            var form = request.HttpMethod == "POST" ? Form(request) : new Dictionary<string, string>();
            int groupId;
            string gid = request.QueryString["GroupId"] ?? request.QueryString["groupid"] ?? request.QueryString["GroupIdInt"];
            GroupInfo group = int.TryParse(gid, out groupId) ? Load(GroupKind, groupId) as GroupInfo : null;
            var html = new StringBuilder("<html><body>");
            if (path.EndsWith("/creategroup1.aspx"))
            {
                if (form.ContainsKey("name"))
                {
                    string name = form["name"].Trim();
                    message = name.Length == 0 ? "请输入群名称。" : "群组“" + Html(CreateGroup(user, name).Name) + "”已创建。";
                }
                return html.AppendFormat("<h2>创建群组</h2><p>{0}</p><form method=\"post\"><input name=\"name\" title=\"群名称\"/><input type=\"submit\" value=\"创建\"/></form></body></html>", message).ToString();
            }
            if (path.EndsWith("/invitefriend.aspx") && group != null)
            {
                if (form.ContainsKey("email"))
                {
                    string email = form["email"].Trim();
                    message = email.Length == 0 ? "请输入被邀请人的邮箱。" : Invite(user, group, email) ?? "邀请已发给 " + Html(email) + "。";
                }
                return html.AppendFormat("<h2>邀请成员加入“{0}”</h2><p>{1}</p><form method=\"post\"><input name=\"email\" title=\"邮箱\"/><input type=\"submit\" value=\"邀请\"/></form></body></html>", Html(group.Name), message).ToString();
            }
            if (group == null || !Members.ContainsKey(groupId) || !Members[groupId].ContainsKey(user.Id))
            {
                html.Append("<h2>我的群组</h2>");
                foreach (GroupInfo mine in GroupsOf(user.Id).Select(g => Load(GroupKind, g)).OfType<GroupInfo>())
                    html.AppendFormat("<p>{0}（{1}位成员）</p>", Html(mine.Name), Members[mine.GroupIdInt].Count);
                html.Append("<h2>系统消息</h2>");
                foreach (Message m in messages.Where(m => m.Item.Owner == user.Id))
                    html.AppendFormat("<p>{0}</p>", Html(m.Item.MessageContent));
                return html.Append("</body></html>").ToString();
            }
            html.AppendFormat("<h2>{0}</h2><p>成员：{1}</p>", Html(group.Name), Html(string.Join("，", Members[groupId].Keys.Select(Accounts.ById).Where(a => a != null).Select(a => a.Name).ToArray())));
            int folderId;
            bool oneFolder = int.TryParse(request.QueryString["sid"] ?? request.QueryString["ShareId"] ?? request.QueryString["FolderId"], out folderId) && folderId > 0;
            foreach (var folder in All(BibFolder).Cast<ShareBibFolder>().Where(f => f.GroupIdInt == groupId && (!oneFolder || f.ShareFolderId == folderId)).Select(f => new { Id = f.ShareFolderId, Name = f.ShareFolderName, Kind = "Bibliography" })
                .Concat(All(CardFolder).Cast<ShareCardFolder>().Where(f => f.GroupIDInt == groupId && (!oneFolder || f.ShareCardFolderID == folderId)).Select(f => new { Id = f.ShareCardFolderID, Name = f.ShareCardFolderName, Kind = "KnowledgeCard" }))
                .Concat(All(FileFolder).Cast<ShareFileFolder>().Where(f => f.GroupIdInt == groupId && (!oneFolder || f.FolderId == folderId)).Select(f => new { Id = f.FolderId, Name = f.FolderName, Kind = "File" })))
            {
                html.AppendFormat("<h3>{0}（{1}）</h3>", Html(folder.Name), folder.Kind == "Bibliography" ? "题录" : folder.Kind == "File" ? "文件" : "卡片");
                foreach (Share share in shares.Where(x => x.GroupIdInt == groupId && x.FolderId == folder.Id && x.Kind == folder.Kind))
                    html.AppendFormat("<p>{0}　{1} 分享于 {2:yyyy-MM-dd HH:mm}</p>", Html(share.Title), Html(share.UserName), share.Time);
            }
            return html.Append("</body></html>").ToString();
        }

        /// <summary>The group site's addresses: the share posts and the pages under /Group/; null for any other.</summary>
        public static byte[] Web(HttpListenerRequest request, out string contentType)
        {
            contentType = "text/html; charset=utf-8";
            string path = request.Url.AbsolutePath;
            string text;
            lock (Gate)
            {
                if (path.Equals("/ShareBibliographySyn.ashx", StringComparison.OrdinalIgnoreCase) || path.Equals("/ShareknowledgeCardSyn.ashx", StringComparison.OrdinalIgnoreCase))
                    text = ShareItems(Form(request), path.IndexOf("Card", StringComparison.OrdinalIgnoreCase) >= 0);
                else if (path.Equals("/ShareFileSyn.ashx", StringComparison.OrdinalIgnoreCase))
                    text = ShareFileItem(request);
                else if (path.StartsWith("/Group/", StringComparison.OrdinalIgnoreCase))
                    text = Page(request);
                else
                    return null;
            }
            return Encoding.UTF8.GetBytes(text);
        }

        static readonly object Gate = new object();
    }
}
