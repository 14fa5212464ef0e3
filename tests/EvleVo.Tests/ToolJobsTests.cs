/*
 * Drives the main window's tool dialogs headlessly against fresh copies of the seeded user and
 * system databases. The dialogs covered are RSS feeds and OPML, topic subscriptions, dead-link
 * attachments, duplicate merging, publisher and journal lists, country and city dictionaries, and
 * proper nouns. The tests reach private controls and handlers through Field and Call, which walk
 * up the type hierarchy, and they run actions under Answered, which closes every message box and
 * returns its text. Feeds are local file URIs fetched in the background, so the tests poll for
 * items and remove the sources they subscribed before the user's data is deleted.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using EvleVo.KMS.Clients.Business;
using EvleVo.KMS.Clients.Configuration;
using EvleVo.KMS.Clients.Model;
using EvleVo.KMS.Clients.UI;
using EvleVo.KMS.Clients.UI.Controls;
using Ixririo.EvleVo.Model;
using Xunit;
using Application = System.Windows.Forms.Application;
using Attachment = Ixririo.EvleVo.Model.Attachment;
using Bibliography = EvleVo.KMS.Clients.Model.Bibliography;
using File = System.IO.File;
using Folder = Ixririo.EvleVo.Model.Folder;
using RSSSource = EvleVo.KMS.Clients.Business.RSSSource;
using RSSSourceItem = EvleVo.KMS.Clients.Business.RSSSourceItem;
using RSSSourceType = EvleVo.KMS.Clients.Business.RSSSourceType;

namespace EvleVo.Tests
{
    /// <summary>The tool jobs of the main window: RSS feeds, attachments and dead links, duplicates, dictionaries and proper nouns.</summary>
    [Collection("Database")]
    public class ToolJobsTests : IDisposable
    {
        /// <summary>
        /// Folder of the test assembly; the Data seed files sit under it.
        /// </summary>
        static readonly string Bin = Path.GetDirectoryName(typeof(ToolJobsTests).Assembly.Location);
        readonly string database;
        /// <summary>
        /// Shared system database, copied from the seed for each test and deleted in Dispose.
        /// </summary>
        readonly string systemData = Path.Combine(ConfigurationTools.GetSystemData(), "SystemData.nfdb");

        public ToolJobsTests()
        {
            // As in the sync tests, an existing static user is reused, which keeps one data folder
            // per process.
            if (UserContext.Current == null)
                UserContext.Current = new User { UserId = Guid.NewGuid(), Username = "tools" };
            database = Path.Combine(ConfigurationTools.GetUserData(UserContext.Current.UserId), "Database.nfdb");
            File.Copy(Path.Combine(Bin, "Data", "Database.nfdb"), database, true);
            // The overwrite gives every test the seed system data, even after an earlier test
            // added publishers or dictionary entries.
            File.Copy(Path.Combine(Bin, "Data", "SystemData.nfdb"), systemData, true);
        }

        public void Dispose()
        {
            Directory.Delete(Path.GetDirectoryName(database), true);
            // The system database lives outside the user folder, so it is deleted separately.
            File.Delete(systemData);
        }

        /// <summary>
        /// Creates a reference in no folder (an empty Folder), with Version 1 and the current time,
        /// and returns it for id checks.
        /// </summary>
        static Bibliography Reference(string title, int year)
        {
            Bibliography bibliography = new Bibliography(Guid.NewGuid()) { Title = title, Year = year, DateCreated = DateTime.Now, Version = 1 };
            new BibliographyBLL().Create(bibliography, new Folder());
            return bibliography;
        }

        static T Field<T>(object owner, string name)
        {
            // Walks up the base types because GetField with NonPublic does not return private
            // fields declared in a base class; an unknown name ends in MissingFieldException.
            for (Type type = owner.GetType(); type != null; type = type.BaseType)
            {
                FieldInfo field = type.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic);
                if (field != null)
                    return (T)field.GetValue(owner);
            }
            throw new MissingFieldException(name);
        }

        static object Call(object owner, string name, params object[] args)
        {
            // Searches each type's own methods with DeclaredOnly, moving up a level at each step;
            // args are passed as given, so event handlers get (null, EventArgs.Empty).
            for (Type type = owner.GetType(); ; type = type.BaseType)
            {
                MethodInfo method = type.GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
                if (method != null)
                    return method.Invoke(owner, args);
            }
        }

        /// <summary>Runs the action, closing (and collecting the text of) each message box it shows.</summary>
        static List<string> Answered(Action action)
        {
            List<string> texts = new List<string>();
            // A Forms timer ticks on the message loop, which a modal message box keeps running, so
            // the boxes can be closed while the action is blocked in them.
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 };
            timer.Tick += delegate
            {
                // The matching forms are copied to a list first, because closing a form changes
                // Application.OpenForms.
                foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList())
                {
                    FieldInfo text = form.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
                    // The message text is read from the box's private msgbox_text field, and the
                    // form's Text is used when that field is absent.
                    texts.Add(text == null ? form.Text : (string)text.GetValue(form));
                    form.Close();
                }
            };
            timer.Start();
            try { action(); }
            finally { timer.Dispose(); }
            return texts;
        }

        [Fact]
        public void FeedIsSubscribedReadCollectedExportedToOpmlImportedAndCleaned()
        {
            string dir = Path.Combine(Path.GetTempPath(), "rss-" + Guid.NewGuid());
            Directory.CreateDirectory(dir);
            string feed = Path.Combine(dir, "feed.xml");
            // The feed file holds three items, each with a title and a link.
            File.WriteAllText(feed, "<?xml version=\"1.0\" encoding=\"utf-8\"?><rss version=\"2.0\"><channel><title>Tests</title><link>http://127.0.0.1/</link><description>d</description>"
                + "<item><title>First item</title><link>http://127.0.0.1/1</link></item><item><title>Second item</title><link>http://127.0.0.1/2</link></item><item><title>Third item</title><link>http://127.0.0.1/3</link></item></channel></rss>");
            RSSSourceType type = new RSSSourceType(Guid.Empty, "未分组订阅");
            // The feed is subscribed by its file URI in the ungrouped category, which has the
            // empty id.
            RSSSource source = type.CreateSouces(new Uri(feed).AbsoluteUri, "Test feed");
            source.InsertSource(source);
            // Items are fetched in the background, so the loop polls for up to 30 seconds (300 ×
            // 100 ms).
            for (int i = 0; i < 300 && source.GetItems().Count < 3; i++)
                Thread.Sleep(100);
            List<RSSSourceItem> items = source.GetItems();
            Assert.Equal(3, items.Count);

            // Reading sets the read bit (not the empty flag), so only the unread items stay unread.
            items.Single(i => i.Title == "First item").Read();
            // Favorite makes "Second item" the collected one; after the read above, "Second item"
            // and "Third item" stay unread, which gives 2.
            items.Single(i => i.Title == "Second item").Favorite();
            Assert.Equal(2, RSSSourceItem.GetUnRead().Count(i => i.SourceID == source.ID));
            Assert.Single(RSSSourceItem.GetCollect().Where(i => i.SourceID == source.ID));

            // Cleaning the history drops the read items and keeps the collected one (and, unchecked, the unread).
            DelRssInfoFrm clean = new DelRssInfoFrm(RSSSourceItem.GetCollect(), new List<RSSSourceItem>(), RSSSourceItem.GetUnRead(), RSSSourceItem.GetAllItemCount());
            Answered(() => Call(clean, "ok_Click", null, EventArgs.Empty));
            // The read "First item" is gone; "Second item" (collected) and "Third item" (unread)
            // remain.
            Assert.Equal(new[] { "Second item", "Third item" }, source.GetItems().Select(i => i.Title).OrderBy(t => t).ToArray());

            // OPML: the feed goes out, is unsubscribed and comes back into a new category; a feed subscribed already is skipped.
            string opml = Path.Combine(dir, "feeds.opml");
            // The export covers the feed's category node.
            ExportOPML export = new ExportOPML(new RssTypeTreeNode(type, true, false));
            Field<TextBox>(export, "txtFile").Text = opml;
            Assert.True((bool)Call(export, "Accept"));
            // The exported OPML must contain the feed's URI.
            Assert.Contains(new Uri(feed).AbsoluteUri, File.ReadAllText(opml));
            // The source is removed so that the import below is not skipped as a feed already
            // subscribed.
            source.Remove();
            RSSSourceType imported = type.CreateType("Imported " + Guid.NewGuid());
            imported.Save();
            // The import goes into a new category whose name is unique per run.
            ImportOPML import = new ImportOPML(new RssTypeTreeNode(imported, false, false));
            Field<TextBox>(import, "txtFile").Text = Path.Combine(dir, "missing.opml");
            // A missing file shows one message and Accept returns false.
            Assert.Equal(new[] { "找不到该文件。" }, Answered(() => Assert.False((bool)Call(import, "Accept"))));
            Field<TextBox>(import, "txtFile").Text = opml;
            // The first import adds the one feed.
            Assert.Equal(new[] { "共导入1个RSS源。" }, Answered(() => Assert.True((bool)Call(import, "Accept"))));
            // Repeating the import adds nothing, because the feed is now subscribed.
            Assert.Equal(new[] { "共导入0个RSS源。" }, Answered(() => Assert.True((bool)Call(import, "Accept"))));
            Assert.Equal("Test feed", imported.GetSouces().Single().SourceName);
            // The imported feed is fetched in the background: its items are in before the next test may remove the user's data.
            for (int i = 0; i < 300 && imported.GetSouces().Single().GetItems().Count < 3; i++)
                Thread.Sleep(100);
            // Three items are expected, the full feed, because the history cleaning above applied
            // only to the removed source.
            Assert.Equal(3, imported.GetSouces().Single().GetItems().Count);

            // Topic subscriptions: names are unique across the groups.
            Func<string, Alert> alert = name => new Alert { AlertId = Guid.NewGuid(), GroupId = Guid.NewGuid(), AlertName = name, SearchKeywords = name, DateCreate = DateTime.Now, LastUpdate = DateTime.Now, IsDeleted = "0" };
            // Each alert gets its own random group; Create returns 1 for the two new names and 2
            // for the repeated "graphene".
            Assert.Equal(new[] { 1, 1, 2 }, new[] { "graphene", "soil carbon", "graphene" }.Select(n => new AlertBLL().Create(alert(n))).ToArray());
            // A subscription keeps its database's NF id; the seed row of that id is the one the server's resolver adopts by name (ResolversRenewal).
            EvleVo.KMS.Clients.Model.OnlineDatabase[] seed;
            // The online databases are read from the same InitialData.xml seed shipped with the
            // tests.
            using (FileStream xml = File.OpenRead(Path.Combine(Bin, "Data", "InitialData.xml")))
                seed = ((InitialData)new System.Xml.Serialization.XmlSerializer(typeof(InitialData)).Deserialize(xml)).OnlineDatabases;
            // The count of distinct non-empty NF ids equals the number of entries, so every seed
            // entry has its own id.
            Assert.Equal(seed.Length, seed.Select(d => d.NFOnlineDatabaseId).Where(id => id != Guid.Empty).Distinct().Count());
            // CheckDataBase must return the seed entry whose Name matches the resolver's name.
            Assert.Equal("本地官方数据", ResolversRenewal.CheckDataBase(seed.ToList(), new Resolvers { ResolverID = Guid.NewGuid(), ResolverName = "本地官方数据" }).Name);
        }

        [Fact]
        public void FeedPropertiesKeepTheUpdateInterval()
        {
            // A feed with no items is enough here, since only the source's settings are checked.
            string feed = Path.Combine(Path.GetTempPath(), "ttl-" + Guid.NewGuid() + ".xml");
            File.WriteAllText(feed, "<?xml version=\"1.0\" encoding=\"utf-8\"?><rss version=\"2.0\"><channel><title>T</title><link>http://127.0.0.1/</link><description>d</description></channel></rss>");
            RSSSource source = new RSSSourceType(Guid.Empty, "未分组订阅").CreateSouces(new Uri(feed).AbsoluteUri, "Interval feed");
            source.InsertSource(source);
            RSSPropertyFrm properties = new RSSPropertyFrm(source, false);
            // The interval is typed as text; Accept must store it as the number 30.
            Field<TextBox>(properties, "txtTtl").Text = "30";
            Assert.True((bool)Call(properties, "Accept"));
            // The value is read back through the data-access interface rather than from the source
            // object in memory.
            var stored = (EvleVo.KMS.Clients.IDataAccess.IRSSSourceDAL)PhysicalData<EvleVo.KMS.Clients.Model.RSSSource>.GetInstance(UserContext.Current.UserId);
            Assert.Equal(30, stored.GetSourceByID(source.ID).TTL);
            // The source is removed so the background fetch stops using it.
            source.Remove();
        }

        [Fact]
        public void ScreeningKeywordsOfTheRssPageKeepOnlyMatchingItemsOfAScreenedFeed()
        {
            // The options' RSS page: two keywords (full-width separator), then a wrong one that the page refuses.
            RepeatRssSetting page = new RepeatRssSetting();
            // The full-width separator "；" must end up stored as ";".
            Field<TextBox>(page, "txtKeywords").Text = "science；nature";
            Call(page, "btnAddKeywords_Click", null, EventArgs.Empty);
            Field<TextBox>(page, "txtKeywords").Text = "bad!word";
            // A keyword with "!" is refused with one message.
            Assert.Equal(new[] { "只可以输入汉字、字母、数字、分号！" }, Answered(() => Call(page, "btnAddKeywords_Click", null, EventArgs.Empty)));
            // The stored setting holds only the two accepted keywords, unchanged by the refused
            // entry.
            Assert.Equal("science;nature", EvleVo.KMS.Clients.Setting.ScreeningKeywords);
            string feed = Path.Combine(Path.GetTempPath(), "screen-" + Guid.NewGuid() + ".xml");
            File.WriteAllText(feed, "<?xml version=\"1.0\" encoding=\"utf-8\"?><rss version=\"2.0\"><channel><title>T</title><link>http://127.0.0.1/</link><description>d</description>"
                + "<item><title>science news</title><description>a</description></item><item><title>sports</title><description>b</description></item><item><title>letters</title><description>on nature</description></item></channel></rss>");
            RSSSource source = new RSSSourceType(Guid.Empty, "未分组订阅").CreateSouces(new Uri(feed).AbsoluteUri, "Screened feed");
            // Screening is switched on before the insert, so the first fetch is already filtered.
            source.KeywordsScreen = true;
            source.InsertSource(source);
            for (int i = 0; i < 300 && source.GetItems().Count < 2; i++)
                Thread.Sleep(100);
            // The extra half second lets a third item arrive if it were stored, so the exact-list
            // check below means something.
            Thread.Sleep(500);
            Assert.Equal(new[] { "letters", "science news" }, source.GetItems().Select(i => i.Title).OrderBy(t => t).ToArray());
            source.Remove();
        }

        [Fact]
        public void AttachmentWhoseFileIsGoneIsDeletedAsDeadLink()
        {
            Bibliography reference = Reference("Attached paper", 2021);
            string dir = Path.Combine(Path.GetTempPath(), "att-" + Guid.NewGuid());
            Directory.CreateDirectory(dir);
            // Only kept.pdf is written to disk; gone.txt never exists.
            string kept = Path.Combine(dir, "kept.pdf"), gone = Path.Combine(dir, "gone.txt");
            File.WriteAllText(kept, "pdf");
            foreach (string file in new[] { kept, gone })
                new AttachmentBLL().Create(new Attachment { AttachmentId = Guid.NewGuid(), Title = Path.GetFileNameWithoutExtension(file), Address = file, Type = AttachmentType.File, DateCreated = DateTime.Now }, reference);

            AttachmentManager manager = new AttachmentManager();
            // Accept shows one message that counts a single dead link, and returns false.
            Assert.Equal(new[] { "已删除1个失效链接。" }, Answered(() => Assert.False((bool)Call(manager, "Accept"))));
            // Only the attachment whose file exists remains.
            Assert.Equal(new[] { "kept" }, new AttachmentBLL().GetAttachments().Select(a => a.Title).ToArray());
        }

        [Fact]
        public void DuplicatesAreFoundOnceAndMergedIntoTheCheckedReference()
        {
            // Two references share their title and year; the third differs and must not be listed.
            Bibliography a = Reference("Soil carbon in northern forests", 2023), b = Reference("Soil carbon in northern forests", 2023);
            Reference("Trade routes of the Song dynasty", 2022);
            DuplicateBibliography dialog = new DuplicateBibliography();
            Call(dialog, "Search");
            ListView list = Field<ListView>(dialog, "list");
            // Only the duplicate pair is listed.
            Assert.Equal(2, list.Items.Count);
            // Nothing checked: the dialog asks for the reference to keep.
            Assert.Equal(new[] { "请在每组中勾选一条要保留的题录。" }, Answered(() => Call(dialog, "Accept")));
            // Checking the row of "a" makes it the reference to keep.
            list.Items.Cast<ListViewItem>().First(r => ((Bibliography)r.Tag).BibliographyId == a.BibliographyId).Checked = true;
            // One duplicate is merged.
            Assert.Equal(new[] { "已合并1条重复题录。" }, Answered(() => Call(dialog, "Accept")));
            List<Guid> left = new BibliographyBLL().GetBibliographiesByNoDeleted().Select(r => r.BibliographyId).ToList();
            Assert.Contains(a.BibliographyId, left);
            Assert.DoesNotContain(b.BibliographyId, left);
            // The merged group leaves the list.
            Assert.Empty(list.Items);
        }

        [Fact]
        public void MergingIntoAReferenceInNoFolderKeepsTheMergedOnesFolder()
        {
            Folder folder = new Folder { FolderId = Guid.NewGuid(), Name = "Soil" };
            new FolderBLL().CreatFolder(folder, 0, null);
            // The reference to keep is in no folder, and its duplicate is filed in "Soil".
            Bibliography kept = Reference("Soil carbon in northern forests", 2023);
            new BibliographyBLL().Create(new Bibliography(Guid.NewGuid()) { Title = kept.Title, Year = 2023, DateCreated = DateTime.Now, Version = 1 }, folder);
            DuplicateBibliography dialog = new DuplicateBibliography();
            Call(dialog, "Search");
            Field<ListView>(dialog, "list").Items.Cast<ListViewItem>().First(r => ((Bibliography)r.Tag).BibliographyId == kept.BibliographyId).Checked = true;
            Assert.Equal(new[] { "已合并1条重复题录。" }, Answered(() => Call(dialog, "Accept")));
            // After the merge, the folder holds the kept reference in place of the merged one.
            Assert.Equal(new[] { kept.BibliographyId }, BibliographyBLL.SearchBibliographiesByFolderID(folder.FolderId).Select(r => r.BibliographyId).ToArray());
        }

        [Fact]
        public void DeletingAPublisherRemovesOnlyThatPublisherFromTheList()
        {
            // Two publishers without an English name; the full list is bound when the node is chosen.
            string tag = Guid.NewGuid().ToString("N").Substring(0, 6);
            // The tag makes the names unique across runs; the English names are empty.
            foreach (string name in new[] { "甲出版社" + tag, "乙出版社" + tag })
                new PublisherBLL().AddPublisher(new Publisher { PublisherId = Guid.NewGuid(), PublisherName = name, PublisherEnName = "" });
            JournalNameManager manager = new JournalNameManager();
            // The journal count links are counted and then hidden for publishers, on the window's thread.
            LinkLabel all = Field<LinkLabel>(manager, "linkAll");
            List<int> threads = new List<int>();
            all.TextChanged += delegate { lock (threads) threads.Add(Thread.CurrentThread.ManagedThreadId); };
            all.VisibleChanged += delegate { lock (threads) threads.Add(Thread.CurrentThread.ManagedThreadId); };
            manager.Show();
            // The loop pumps messages until the window sets AllowClose, or for ten seconds at
            // most.
            for (DateTime end = DateTime.Now.AddSeconds(10); !Field<bool>(manager, "AllowClose") && DateTime.Now < end; )
                Application.DoEvents();
            TreeView tree = Field<TreeView>(manager, "tvDictionary");
            // Choosing the publisher node binds the full publisher list.
            tree.SelectedNode = tree.Nodes.Find("NodePublisher", true)[0];
            // Pumps messages until the count link is hidden, or for ten seconds.
            for (DateTime end = DateTime.Now.AddSeconds(10); all.Visible && DateTime.Now < end; )
                Application.DoEvents();
            Assert.False(all.Visible);
            lock (threads)
                Assert.Equal(new[] { Thread.CurrentThread.ManagedThreadId }, threads.Distinct());
            // PublisherCache gives the row order, so the row index of the first publisher can be
            // found.
            List<Publisher> shown = Field<List<Publisher>>(manager, "PublisherCache");
            ListView list = Field<ListView>(manager, "lsvJournalName");
            list.SelectedIndices.Clear();
            list.SelectedIndices.Add(shown.FindIndex(p => p.PublisherName == "甲出版社" + tag));
            // Yes is prepared as the answer to the next dialog, which DeletePublisher is expected
            // to show.
            OfficeAddinTests.AnswerNextDialog(DialogResult.Yes);
            Call(manager, "DeletePublisher");
            // Of this run's publishers, only the second one is left.
            Assert.Equal(new[] { "乙出版社" + tag }, Field<List<Publisher>>(manager, "allPublisher").Select(p => p.PublisherName).Where(n => n.EndsWith(tag)).ToArray());
            // A double-click with no row selected opens nothing.
            list.SelectedIndices.Clear();
            // Double-clicking with no row selected must return without opening anything or
            // throwing.
            Call(manager, "lsvJournalName_MouseDoubleClick", list, new MouseEventArgs(MouseButtons.Left, 2, 5, 5, 0));
            manager.Dispose();
        }

        [Fact]
        public void DictionaryEntriesAndProperNounsAreAddedCheckedAndListed()
        {
            string tag = Guid.NewGuid().ToString("N").Substring(0, 6);
            // The editor is opened in create mode with no entry to edit.
            EditorCountry country = new EditorCountry("Create", null);
            // Each editor keeps its text boxes in a private map keyed by property, and this picks
            // the box for the named property.
            Func<object, string, TextBox> box = (editor, name) => Field<Dictionary<PropertyInfo, TextBox>>(editor, "boxes").Single(b => b.Key.Name == name).Value;
            // An empty name is refused.
            Assert.Single(Answered(() => Call(country, "ok_Click", null, EventArgs.Empty)));
            box(country, "CountryName").Text = "国" + tag;
            box(country, "CountryEnName").Text = "Land " + tag;
            Call(country, "ok_Click", null, EventArgs.Empty);
            Assert.NotNull(CountryBLL.GetCountryItemsByKeyWords("国" + tag));

            // A city in a country the dictionary doesn't hold is refused.
            EditorCity wrong = new EditorCity("Create", null);
            box(wrong, "CityName").Text = "城" + tag;
            box(wrong, "CityEnName").Text = "City " + tag;
            box(wrong, "CountryName").Text = "无此国" + tag;
            // The one message must say that the country is not in the country dictionary.
            Assert.Contains("不在国家字典中", Answered(() => Call(wrong, "ok_Click", null, EventArgs.Empty)).Single());
            // Both cities belong to the country created above.
            foreach (string city in new[] { "城" + tag, "市" + tag })
            {
                EditorCity editor = new EditorCity("Create", null);
                box(editor, "CityName").Text = city;
                box(editor, "CityEnName").Text = city + " en";
                box(editor, "CountryName").Text = "国" + tag;
                Call(editor, "ok_Click", null, EventArgs.Empty);
            }
            Country stored = CountryBLL.GetCountryItemsByKeyWords("国" + tag);
            // Both cities are stored under that country's id.
            Assert.Equal(2, new CityBLL().GetCityByCountryId(stored.CountryId).Count);

            EditorJournalName journal = new EditorJournalName("Create", null);
            box(journal, "FullName").Text = "Journal " + tag;
            Call(journal, "ok_Click", null, EventArgs.Empty);
            JournalNameManager manager = new JournalNameManager();
            manager.Show();
            // One round of message pumping lets the list fill.
            Application.DoEvents();
            ListView journals = Field<ListView>(manager, "lsvJournalName");
            // The list is virtual, so its rows are read by index up to VirtualListSize.
            Assert.Contains(Enumerable.Range(0, journals.VirtualListSize), i => journals.Items[i].Text == "Journal " + tag);
            // Closing waits for the journal counts (AllowClose); the test disposes the window at once.
            manager.Dispose();

            ProperNounManager nouns = new ProperNounManager();
            // A name that is only spaces is refused like an empty one.
            Field<TextBox>(nouns, "txtName").Text = "  ";
            Assert.Equal(new[] { "请输入专有名词。" }, Answered(() => Call(nouns, "Add")));
            foreach (string noun in new[] { "EvleVo" + tag, "Ixririo" + tag })
            {
                Field<TextBox>(nouns, "txtName").Text = noun;
                Call(nouns, "Add");
            }
            // Both nouns of this run are stored.
            Assert.Equal(2, new ProperNounBLL().GetAllProperNounItems().Count(p => p.ProperNounName.EndsWith(tag)));
        }
    }
}
