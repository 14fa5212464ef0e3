using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Xml.Serialization;
using EvleVo.KMS.Clients;
using EvleVo.KMS.Clients.AutoUpdateBibliography;
using EvleVo.KMS.Clients.Business;
using EvleVo.KMS.Clients.Configuration;
using EvleVo.KMS.Clients.Model;
using Ixririo.EvleVo.Model;
using Ixririo.EvleVo.Tool;
using Xunit;
using Bibliography = Ixririo.EvleVo.Model.Bibliography;
using File = System.IO.File;
using Folder = Ixririo.EvleVo.Model.Folder;
using RSSSource = EvleVo.KMS.Clients.Business.RSSSource;
using RSSSourceType = EvleVo.KMS.Clients.Business.RSSSourceType;
using Synchronization = EvleVo.KMS.Clients.Business.Synchronization;

namespace EvleVo.Tests
{
    /// <summary>
    /// The client's own calls against the local server (stubs/EvleVo.LocalServer) on a free port. Each client runs in an
    /// AppDomain whose .config is the client's App.config pointed at that port (the business layer binds to the first
    /// user of its domain), signed in as the server's account with a fresh user folder.
    /// </summary>
    [Collection("Database")]
    public class ServerTests : IDisposable
    {
        /// <summary>
        /// Test output folder: seed files are read from its Data subfolder, and the client's
        /// App.config is found one level above it under projects.
        /// </summary>
        static readonly string Bin = Path.GetDirectoryName(typeof(ServerTests).Assembly.Location);
        const string Title = "Reference managers on a local server";
        /// <summary>
        /// Fixed id, so the second client domain of the sync test can look up the reference the
        /// first domain created.
        /// </summary>
        static readonly Guid Reference = new Guid("5b1d9d52-4f7c-4a55-9a44-5e0c1a0e7f01");
        /// <summary>
        /// A new temp root for each test instance, so parallel or leftover runs do not share feeds
        /// or records.
        /// </summary>
        readonly string root = Path.Combine(Path.GetTempPath(), "ServerTests-" + Guid.NewGuid().ToString("N"));
        readonly int port;
        readonly Process server;

        public ServerTests()
        {
            Directory.CreateDirectory(Path.Combine(root, "feeds"));
            Directory.CreateDirectory(Path.Combine(root, "records"));
            Directory.CreateDirectory(Path.Combine(root, "Data"));
            // Single feed item whose title is Title, which the RSS tests compare against.
            File.WriteAllText(Path.Combine(root, "feeds", "news.xml"), "<rss version=\"2.0\"><channel><title>Local news</title><ttl>30</ttl><item><title>" + Title + "</title><link>http://127.0.0.1/1</link></item></channel></rss>");
            // One record serialized as a Bibliography array; the auto-update and online search
            // tests expect its journal, year, DOI and author.
            using (FileStream file = File.Create(Path.Combine(root, "records", "records.xml")))
                new XmlSerializer(typeof(Bibliography[])).Serialize(file, new[] { new Bibliography { Title = Title, Authors = new[] { new Author { FullName = "Lei Wang" } }, Media = "Nature", Year = 2015, DOI = "10.1038/local.2015.1" } });
            port = TestServer.FreePort();
            // The client's settings (the main client's UI/App.config) and seed data pointed at this server, with root as the install folder.
            File.WriteAllText(Path.Combine(root, "client.config"), File.ReadAllText(Path.Combine(Bin, "..", "projects", "EvleVo.KMS.Clients", "UI", "App.config"))
                .Replace("127.0.0.1:8731", "127.0.0.1:" + port).Replace("\"InstallPath\" value=\"\"", "\"InstallPath\" value=\"" + root + "\""));
            File.WriteAllText(Path.Combine(root, "Data", "InitialData.xml"), File.ReadAllText(Path.Combine(Bin, "Data", "InitialData.xml")).Replace("127.0.0.1:8731", "127.0.0.1:" + port));
            // In the format, {0} is root and {1} is the port; the account is "reader" plus the
            // port with password "pw", matching Account and SignIn, and the licence port is fixed
            // at 1098.
            server = TestServer.Start(string.Format("--data \"{0}\" --user reader{1}:pw --feeds \"{0}/feeds\" --records \"{0}/records\" --port {1} --licence-port 1098", root, port), port);
        }

        public void Dispose()
        {
            server.Kill();
            Directory.Delete(root, true);
            // The account's user folder and the system database the online search used.
            string user = ConfigurationTools.GetUserData(new Guid(MD5.Create().ComputeHash(Encoding.UTF8.GetBytes("EvleVo.LocalServer user reader" + port))));
            Directory.Delete(user, true);
            File.Delete(Path.Combine(ConfigurationTools.GetSystemData(), "SystemData.nfdb"));
        }

        /// <summary>Runs body as a client signed in to the server with a fresh user folder, in its own AppDomain.</summary>
        void Client(CrossAppDomainDelegate body)
        {
            // ApplicationBase loads the same assemblies from the test output; ConfigurationFile
            // gives the domain the rewritten client settings for this server.
            AppDomain domain = AppDomain.CreateDomain("client", null, new AppDomainSetup { ApplicationBase = Bin, ConfigurationFile = Path.Combine(root, "client.config") });
            domain.SetData("account", "reader" + port);
            domain.SetData("root", root);
            domain.SetData("body", body);
            // DoCallBack runs the static Run inside the new domain, which finds the body, account
            // and root through the data set above.
            domain.DoCallBack(Run);
            // The error is read before unloading, because the domain's data goes away with it.
            string error = (string)domain.GetData("error");
            AppDomain.Unload(domain);
            // A remote failure arrives as its full ToString text, used as the assertion message.
            Assert.True(error == null, error);
        }

        /// <summary>Signs in and runs the body; what fails is handed back as text (xunit's exceptions don't cross domains).</summary>
        static void Run()
        {
            try
            {
                SignIn();
                ((CrossAppDomainDelegate)AppDomain.CurrentDomain.GetData("body"))();
            }
            catch (Exception e)
            {
                AppDomain.CurrentDomain.SetData("error", e.ToString());
            }
        }

        /// <summary>The business layer's sign-in: SignIn for the session, GetUserInformation for the user.</summary>
        static void SignIn()
        {
            SynchronizeProcess process = new SynchronizeProcess();
            // The password matches the one in the server's --user option.
            UserContext.SessionId = process.SignIn(Account, "pw");
            Dictionary<string, object> user = process.GetUserInformation(UserContext.SessionId, string.Empty);
            // The user id comes from the server's reply, so the user folder is the one the
            // server's account maps to.
            UserContext.Current = new User { UserId = new Guid((string)user["UserId"]), Username = (string)user["Username"], Password = "pw" };
            // The user folder is deleted and the seed database copied to the path GetUserData
            // gives again, so each client domain starts from the same data.
            Directory.Delete(ConfigurationTools.GetUserData(UserContext.Current.UserId), true);
            File.Copy(Path.Combine(Bin, "Data", "Database.nfdb"), Path.Combine(ConfigurationTools.GetUserData(UserContext.Current.UserId), "Database.nfdb"));
            // The business layer is set online so sync and server calls are not skipped.
            Setting.IsOffline = false;
        }

        /// <summary>
        /// Set only inside client domains by Client; in the test domain it would be null.
        /// </summary>
        static string Account => (string)AppDomain.CurrentDomain.GetData("account");

        [Fact]
        public void ReferenceSyncedUpByOneClientComesDownIntoAFreshOne()
        {
            // The first domain creates a folder and a reference in it, then pushes them up with
            // one sync pass.
            Client(() =>
            {
                Folder folder = new Folder { FolderId = Guid.NewGuid(), Name = "Reading" };
                new FolderBLL().CreatFolder(folder, 0, null);
                new BibliographyBLL().Create(new EvleVo.KMS.Clients.Model.Bibliography { BibliographyId = Reference, Title = Title, Year = 2015 }, folder);
                Sync();
            });
            // The second domain has a fresh user folder, so it can only find the reference by
            // pulling it down from the server.
            Client(() =>
            {
                Sync();
                Assert.Equal(Title, new BibliographyBLL().GetBibliographyByBibliograpyId(Reference).Title);
            });
        }

        /// <summary>One pass of the client's sync thread: uploads the queue, downloads the change logs, then stops.</summary>
        static void Sync()
        {
            // Waits for the pass to begin, as a pass before it left the status Stopped.
            ManualResetEvent begun = new ManualResetEvent(false);
            // On the pass's first item-count event the handler asks the thread to stop and signals
            // that the pass has begun.
            Synchronization.ItemSynchronizingNum += e => { Synchronization.Stop(); begun.Set(); };
            Synchronization.Start();
            // Waits up to 60 s for a pass to start.
            Assert.True(begun.WaitOne(60000));
            // Then polls up to 600 × 100 ms, about 60 s, for the thread to reach Stopped.
            for (int i = 0; i < 600 && Synchronization.Status != SynchronizeStatus.Stopped; i++) Thread.Sleep(100);
            Assert.Equal(SynchronizeStatus.Stopped, Synchronization.Status);
        }

        [Fact]
        public void RenamedKnowledgeCardWithoutItsLocalFileReachesTheServer() => Client(() =>
        {
            // A card whose file is not in the card folder (its copy failed, or it was removed there).
            EvleVo.KMS.Clients.Model.KnowledgeCard card = new EvleVo.KMS.Clients.Model.KnowledgeCard { CardId = Guid.NewGuid(), CardName = "Methods", FileType = "pdf", Tags = "", SourceAddress = "", Remarks = "", ReservedFieldString = "", CreatedDate = DateTime.Now, LastAccessDate = DateTime.Now };
            KnowledgeCardBLL cards = new KnowledgeCardBLL();
            // The card is created locally with no file placed in the card folder, then renamed
            // before any sync.
            cards.CreateKnowledgeCard(card, true);
            card.CardName = "Methods (read)";
            cards.UpdateKnowledgeCard(card);
            Sync();
            // The null-conditional turns a card missing on the server into a failed comparison
            // with null rather than an exception.
            Assert.Equal("Methods (read)", new SynchronizeProcess().GetKnowledgeCard(UserContext.SessionId, card.CardId)?.CardName);
        });

        [Fact]
        public void TeamWorkGroupComesBackInTheGroupChangeLog() => Client(() =>
        {
            TeamWorkSynchronization team = new TeamWorkSynchronization(UserContext.SessionId);
            // A GroupInfo with only a name creates a new group, and the call returns its id.
            int groupId = team.UpdateGroupInfo(new GroupInfo { Name = "Readers" });
            // Reading from version 0 returns the whole change log; the match needs object type 5,
            // the new group's id, and KeepData that deserializes to a GroupInfo with the same
            // name.
            Assert.Contains(team.GetChangeLogByVersion(0), log => log.ObjectType == 5 && log.GroupID == groupId && Serializable.XmlDeserialize<GroupInfo>(log.KeepData).Name == "Readers");
        });

        [Fact]
        public void GroupRecoveredTwiceInOneRunIsSentUpBothTimes() => Client(() =>
        {
            // A group and its share folder kept only here, queued for recovery as a data recovery queues them, twice.
            ShareFolder folder = new ShareFolder { ShareFolderId = Guid.NewGuid(), ShareFolderName = "Readers", GroupId = Guid.NewGuid(), UserId = UserContext.Current.UserId, DateCreated = DateTime.Now, LastUpdate = DateTime.Now, Description = "" };
            // The share folder goes straight into the local store with no sync entry queued.
            PhysicalData<ShareFolder>.GetInstance(UserContext.Current.UserId).Insert(folder);
            GroupBLL.AddInOrUpdateGroup(new Group { GroupId = folder.GroupId, Name = "Readers", UserId = UserContext.Current.UserId, ShareFolderId = folder.ShareFolderId, DateCreated = DateTime.Now, LastUpdate = DateTime.Now, Timestamp = DateTime.Now });
            for (int i = 0; i < 2; i++)
            {
                // Each loop iteration queues an update for the group, as a data recovery would.
                Synchronization.Synchronize(ItemType.Group, folder.GroupId, EvleVo.KMS.Clients.Model.OperationType.Update);
                Sync();
                // After each pass the group's queue entry must be gone, so the second queued
                // update is sent as well rather than left behind.
                Assert.Null(Synchronization.GetSynchronization(ItemType.Group, folder.GroupId));
            }
        });

        [Fact]
        public void AutoUpdateCompletesAReferenceFromTheServersRecords() => Client(() =>
        {
            AutoUpdateBib autoUpdate = new AutoUpdateBib();
            Guid id = Guid.NewGuid();
            // The title is upper-cased, so the server's match against its record must ignore case;
            // the call returns a job id.
            int job = autoUpdate.SubmitTask(Account, "pw", new List<UpdateTask> { new UpdateTask { BibliographyId = id, BibliographyTitle = Title.ToUpper() } });
            List<Bibliography> found;
            // The result comes back keyed to the submitted task's id, carrying the record's
            // journal.
            Assert.True(autoUpdate.GetResult(Account, "pw", job, out found));
            Assert.Equal(id, found.Single().BibliographyId);
            Assert.Equal("Nature", found[0].Media);

            // The update menu's task on the server's resolver: the update thread completes the user's reference (title and author only) from the record.
            KeyValuePair<Resolvers, List<ResolverConfigures>> resolver = new SynchronizeProcess().GetResolves(new List<Resolvers>()).Single();
            // The resolver cache is filled directly with that one pair, so the update process does
            // not fetch it.
            BibliographyAutoUpdateProcess.ResolvesCache = new Dictionary<Resolvers, NameValueCollection> { { resolver.Key, new NameValueCollection { { resolver.Value.Single().Key, resolver.Value.Single().Value } } } };
            EvleVo.KMS.Clients.Model.Bibliography mine = new EvleVo.KMS.Clients.Model.Bibliography(Guid.NewGuid()) { Title = Title, Authors = new[] { new Author { AuthorId = Guid.NewGuid(), FullName = "Lei Wang" } } };
            new BibliographyBLL().Create(mine, new Folder());
            // Queues one auto-update for the new reference on that resolver, using the
            // OfficialMetadate rule.
            BibliographyAutoUpdateProcess.AutoUpdateBibliography(new List<EvleVo.KMS.Clients.Model.BibliographyAutoUpdate> { new EvleVo.KMS.Clients.Model.BibliographyAutoUpdate { BibliographyAutoUpdateID = Guid.NewGuid(), BibliographyID = mine.BibliographyId, AccessDatabase = resolver.Key.ResolverID.ToString(), ReferDate = DateTime.Now } }, BibliographyAutoUpdateRule.OfficialMetadate, 0);
            // Starts the update thread, then polls up to 300 × 100 ms, about 30 s, until nothing
            // is pending.
            BibliographyAutoUpdateProcess.BibliographyAutoProcess();
            for (int i = 0; i < 300 && BibliographyAutoUpdateProcess.GetRenewalsPending().Count > 0; i++) Thread.Sleep(100);
            Assert.Equal(BibliographyAutoUpdateState.B_Complete, BibliographyAutoUpdateProcess.GetAllBibliographyAuto().Single().State);
            EvleVo.KMS.Clients.Model.Bibliography updated = new BibliographyBLL().GetBibliographyByBibliograpyId(mine.BibliographyId, true);
            // Fields the local reference lacked (journal, year, DOI) must now hold the record's
            // values.
            Assert.Equal(new object[] { "Nature", 2015, "10.1038/local.2015.1" }, new object[] { updated.Media, updated.Year, updated.DOI });
        });

        [Fact]
        public void RssSourceListNamesTheServersFeedAndItsItemsDownload() => Client(() =>
        {
            // Single asserts that the server publishes exactly one feed, named by the channel
            // title written in the constructor.
            RssSourceInstallBLL info = RSSSourceSynBLL.GetRssInfoProcess(1).Single();
            Assert.Equal("Local news", info.SourceName);
            RSSSource source = new RSSSource(info.SourceUrl, info.ID);
            ManualResetEvent done = new ManualResetEvent(false);
            // EndDownload is a static event; the handler only signals that a download has
            // finished.
            RSSAgent.EndDownload += (agent, s) => done.Set();
            source.Agent.BeginDownloadRSSData();
            Assert.True(done.WaitOne(30000));
            Assert.Equal(Title, source.Agent.Rss.Channel.Item.Single().Title);
        });

        [Fact]
        public void RssFeedChangedToTextOfTheSameLengthIsStoredAgain() => Client(() =>
        {
            RSSSource source = new RSSSource(RSSSourceSynBLL.GetRssInfoProcess(1).Single().SourceUrl, Guid.NewGuid());
            ManualResetEvent done = new ManualResetEvent(false);
            RSSAgent.EndDownload += (agent, s) => done.Set();
            source.Agent.BeginDownloadRSSData();
            Assert.True(done.WaitOne(30000));
            // The first store of the downloaded XML must succeed.
            Assert.True(source.Agent.StrogeRSSXML());
            // The item retitled in as many characters.
            string feed = Path.Combine((string)AppDomain.CurrentDomain.GetData("root"), "feeds", "news.xml");
            // "local server" and "LOCAL SERVER" are both 12 characters, so the file keeps the same
            // length while its text changes.
            File.WriteAllText(feed, File.ReadAllText(feed).Replace("local server", "LOCAL SERVER"));
            done.Reset();
            source.Agent.BeginDownloadRSSData();
            Assert.True(done.WaitOne(30000));
            Assert.Equal("Reference managers on a LOCAL SERVER", source.Agent.Rss.Channel.Item.Single().Title);
            // The changed text must be stored again even though its length is unchanged.
            Assert.True(source.Agent.StrogeRSSXML());
        });

        [Fact]
        public void StoredRssItemsConvertWithTheirOwnPublishers() => Client(() =>
        {
            string feed = Path.Combine((string)AppDomain.CurrentDomain.GetData("root"), "feeds", "news.xml");
            // Replaces the feed with two items, each with its own dc:publisher.
            File.WriteAllText(feed, "<rss version=\"2.0\" xmlns:dc=\"http://purl.org/dc/elements/1.1/\"><channel><title>Local news</title>"
                + "<item><title>First</title><dc:publisher>Nature</dc:publisher></item><item><title>Second</title><dc:publisher>Science</dc:publisher></item></channel></rss>");
            RSSSource source = new RSSSource(RSSSourceSynBLL.GetRssInfoProcess(1).Single().SourceUrl, Guid.NewGuid());
            ManualResetEvent done = new ManualResetEvent(false);
            RSSAgent.EndDownload += (agent, s) => done.Set();
            source.Agent.BeginDownloadRSSData();
            Assert.True(done.WaitOne(30000));
            string file;
            // The out parameter gives the stored file, whose items are then stored one by one.
            Assert.True(source.Agent.StrogeRSSXML(out file));
            Assert.True(source.Agent.StrogeRSSItemData(file));
            // Ordering by title, First then Second, checks that each item converts with the
            // publisher from its own element.
            Assert.Equal(new[] { "Nature", "Science" }, source.GetItems().OrderBy(i => i.Title).Select(i => source.Agent.ConvertToBibligraphy(i).Press).ToArray());

            // A third item: the first two are stored already and skipped, the third is read back from its place in the new file.
            File.WriteAllText(feed, File.ReadAllText(feed).Replace("</channel>", "<item><title>Third</title><dc:publisher>Cell</dc:publisher></item></channel>"));
            done.Reset();
            source.Agent.BeginDownloadRSSData();
            Assert.True(done.WaitOne(30000));
            Assert.True(source.Agent.StrogeRSSXML(out file));
            Assert.True(source.Agent.StrogeRSSItemData(file));
            Assert.Equal("Cell", source.Agent.ConvertToBibligraphy(source.GetItems().Single(i => i.Title == "Third")).Press);
        });

        [Fact]
        public void NewFeedCategoryIsListedAndFoundByItsId() => Client(() =>
        {
            // A root type with Guid.Empty starts with no subtypes in a fresh user folder.
            RSSSourceType root = new RSSSourceType(Guid.Empty, "未分组订阅");
            Assert.Empty(root.GetSubtype());
            RSSSourceType science = root.CreateType("Science");
            Assert.Equal(new[] { "Science" }, root.GetSubtype().Select(t => t.Name).ToArray());
            // The indexer finds the new subtype by its id.
            Assert.Equal("Science", root[science.ID]?.Name);
        });

        [Fact]
        public void OnlineDatabaseSearchFindsTheServersRecord() => Client(() =>
        {
            // The installed system database, as the client copies it on first start; then the seed data into it.
            File.Copy(Path.Combine(Bin, "Data", "SystemData.nfdb"), Path.Combine(ConfigurationTools.GetSystemData(), "SystemData.nfdb"), true);
            // Imports the seed data, rewritten for this port in the constructor, into the system
            // database copied above.
            InitialData.ExportDatabase();
            // The client's hidden browser fetches the pages; here a WebClient does.
            SiteSearch.OnGetInnerHtml += url => new WebClient { Encoding = Encoding.UTF8 }.DownloadString(url);
            // Searching by Title must reach the server's one record and return its journal and
            // author.
            Bibliography found = new MetaSearch(Title).Search();
            Assert.Equal("Nature", found.Media);
            Assert.Equal("Lei Wang", found.Authors.Single().FullName);
        });

        [Fact]
        public void OnlineDatabaseLogsInWithTheAccountEnteredForIt() => Client(() =>
        {
            // A database that needs a login, with no account stored for it (the installed system database).
            File.Copy(Path.Combine(Bin, "Data", "SystemData.nfdb"), Path.Combine(ConfigurationTools.GetSystemData(), "SystemData.nfdb"), true);
            // The plug-in is loaded from the test assembly's own bytes, with LoginDatabase as its
            // class.
            Searcher searcher = new Searcher(new Resolvers { ResolverID = Guid.NewGuid(), HoldIntData = 1, IsAutoBibLogin = 1, AssemblyData = File.ReadAllBytes(typeof(ServerTests).Assembly.Location), ClassType = typeof(LoginDatabase).FullName });
            // Stands in for the user entering an account: fills in the name and password and
            // returns true.
            searcher.GetAccount = (ref string user, ref string password, ref string validate, byte[] image, string message, int code, Resolvers resolver) => { user = "reader"; password = "secret"; return true; };
            searcher.SimpleSearch(Title);
            // The two-argument Login of the plug-in recorded the account in domain data.
            Assert.Equal("reader/secret", AppDomain.CurrentDomain.GetData("login"));
            Assert.True(searcher.isLogin);
        });

        /// <summary>A database plug-in that needs a login and notes the account it is given.</summary>
        public class LoginDatabase : EvleVo.Proofread.Server.Common.Interface.ResolveCommon, EvleVo.Proofread.Server.Common.Interface.IDatabaseProcess, EvleVo.Proofread.Server.Common.Interface.IDatabaseProcessLoginEx
        {
            /// <summary>
            /// Records the account it gets and returns 0, after which the test expects the searcher
            /// to report a login.
            /// </summary>
            public int Login(string userName, string passWord) { AppDomain.CurrentDomain.SetData("login", userName + "/" + passWord); return 0; }
            public int Login(string userName, string passWord, string validateCode) { return 1; }
            public byte[] GetValidateImage() { return null; }
            /// <summary>
            /// Always reports not logged in, so the searcher has to call Login.
            /// </summary>
            public bool IsLogined() { return false; }
            public bool Search(string title, string author, string type) { return false; }
            public bool NextPage() { return false; }
            public bool PreviousPage() { return false; }
            public bool GotoPage(int pageindex) { return false; }
            public EvleVo.Proofread.Server.Common.Model.SearchResults GetResult() { return null; }
            public EvleVo.ProofRead.Model.Bibliography GetBibliography(EvleVo.Proofread.Server.Common.Model.SearchResult result) { return null; }
            public bool SupportUri(string uri) { return false; }
        }

        [Fact]
        public void LicenceServerRefuses()
        {
            // ClientMessage reads the server's address and public key from Data\SignIn.xml beside the program.
            string signIn = Path.Combine(System.Windows.Forms.Application.StartupPath, "Data", "SignIn.xml");
            Directory.CreateDirectory(Path.GetDirectoryName(signIn));
            // A new RsaTool key's public part, escaped for XML, goes in with the loopback address.
            File.WriteAllText(signIn, "<root><Data><ServerIP>127.0.0.1</ServerIP><PubKey>" + SecurityElement.Escape(new RsaTool().GetKeyData(false)) + "</PubKey></Data></root>");
            try
            {
                // A refused permission comes back as an empty string.
                Assert.Equal(string.Empty, new EvleVo.KMS.Clients.ClientMessage.ClientMessage().GetPermission());
            }
            finally
            {
                // Runs even when the assertion fails, so the file never stays beside the program.
                File.Delete(signIn);
            }
        }
    }
}
