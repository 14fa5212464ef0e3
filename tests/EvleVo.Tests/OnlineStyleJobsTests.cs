/*
 * Drives the online-database search dialog and the style manager from the Tools menu by calling
 * their private handlers through reflection and reading their private controls. WinForms timers
 * answer the modal windows that those handlers open. The constructor copies fresh seed copies of
 * the user database and the system data into place, and Dispose deletes them along with the user
 * folder, so each test starts from the seed. The search test runs a local record server whose
 * pages SiteSearch fetches through a WebClient. The style test installs one style file and row,
 * then edits, copies and deletes styles through StyleManager. Membership in the "Database"
 * collection keeps xUnit from running these tests in parallel with others in that collection.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Serialization;
using EvleVo.KMS.Clients.Business;
using EvleVo.KMS.Clients.Configuration;
using EvleVo.KMS.Clients.Model;
using EvleVo.KMS.Clients.UI;
using Ixririo.EvleVo.Model;
using Xunit;
using Application = System.Windows.Forms.Application;
using File = System.IO.File;
using Journal = Ixririo.EvleVo.Model.RefStyle.Journal;
using OnlineDatabase = EvleVo.KMS.Clients.Model.OnlineDatabase;
using Style = EvleVo.KMS.Clients.Model.Style;

namespace EvleVo.Tests
{
    /// <summary>The online database search (hits saved as references) and the style manager, through the dialogs of the Tools menu.</summary>
    [Collection("Database")]
    public class OnlineStyleJobsTests : IDisposable
    {
        /// <summary>
        /// Folder of the test assembly; the seed data files and the stub extractor rule are found
        /// relative to it.
        /// </summary>
        static readonly string Bin = Path.GetDirectoryName(typeof(OnlineStyleJobsTests).Assembly.Location);
        /// <summary>
        /// A unique folder for each test instance, holding the records file that the local server
        /// reads; Dispose removes it only if a test created it.
        /// </summary>
        readonly string root = Path.Combine(Path.GetTempPath(), "OnlineStyleJobs-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// The system data file that the constructor overwrites with the seed copy and Dispose
        /// deletes.
        /// </summary>
        readonly string systemData = Path.Combine(ConfigurationTools.GetSystemData(), "SystemData.nfdb");
        /// <summary>
        /// Set only by the search test; it is kept in a field so that Dispose kills the server even
        /// when an assertion fails first.
        /// </summary>
        Process server;

        public OnlineStyleJobsTests()
        {
            // UserContext.Current is static and may survive from an earlier test, so a user is
            // created only when none exists and the same user folder is reused.
            if (UserContext.Current == null)
                UserContext.Current = new User { UserId = Guid.NewGuid(), Username = "jobs" };
            // Overwrite is on because an earlier test's copy, or its saved references, may still
            // be in place.
            File.Copy(Path.Combine(Bin, "Data", "Database.nfdb"), Path.Combine(ConfigurationTools.GetUserData(UserContext.Current.UserId), "Database.nfdb"), true);
            File.Copy(Path.Combine(Bin, "Data", "SystemData.nfdb"), systemData, true);
        }

        public void Dispose()
        {
            if (server != null)
                server.Kill();
            if (Directory.Exists(root))
                Directory.Delete(root, true);
            // The whole user data folder goes, including any style files and references a test
            // wrote, not just the copied database.
            Directory.Delete(ConfigurationTools.GetUserData(UserContext.Current.UserId), true);
            File.Delete(systemData);
        }

        /// <summary>
        /// Reads a non-public instance field by name. If no such field is found, GetField returns
        /// null and the call ends in a NullReferenceException.
        /// </summary>
        static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner);
        }

        /// <summary>
        /// Invokes a non-public instance method by name; any exception thrown inside reaches the
        /// caller wrapped in a TargetInvocationException.
        /// </summary>
        static void Call(object owner, string name, params object[] args)
        {
            owner.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(owner, args);
        }

        /// <summary>Answers the modal dialogs the call opens (name input: the next text; message boxes: OK) and counts the message boxes.</summary>
        static int Answering(Action call, params string[] names)
        {
            int messages = 0, next = 0;
            // A WinForms timer ticks through the UI thread's message loop, and that loop keeps
            // running inside a modal dialog's ShowDialog, so ticks fire while call() is still
            // blocked.
            var timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += delegate
            {
                // The list is snapshotted because setting DialogResult closes a form, which
                // changes Application.OpenForms during the loop.
                foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
                {
                    // Name dialogs take the names in order. For example, a CopyStyle call answered
                    // with " " fills the name dialog, then meets one refusal box, so Answering
                    // returns 1. More name dialogs than names throws inside the tick.
                    if (form is NameInput)
                        form.Controls.OfType<TextBox>().Single().Text = names[next++];
                    else if (form is StyleEditor)
                        continue;
                    else
                        messages++;
                    // Setting DialogResult on a modal form closes it and makes its ShowDialog
                    // return OK. A StyleEditor is skipped and left open.
                    form.DialogResult = DialogResult.OK;
                }
            };
            timer.Start();
            try { call(); }
            finally { timer.Dispose(); }
            return messages;
        }

        /// <summary>
        /// Searches a blank title, an unknown title and two matching titles, then saves the two
        /// hits and checks the stored references and the search count.
        /// </summary>
        [Fact]
        public void TwoHitsOfTheLocalOnlineDatabaseAreSavedAsReferencesAndEmptyOrUnknownTitlesFindNothing()
        {
            // The local server with three records, on a free port.
            Directory.CreateDirectory(Path.Combine(root, "records"));
            // Three records are written for the server's --records folder; only the first two have
            // "Graphene" in the title.
            using (FileStream file = File.Create(Path.Combine(root, "records", "records.xml")))
                new XmlSerializer(typeof(Ixririo.EvleVo.Model.Bibliography[])).Serialize(file, new[]
                {
                    new Ixririo.EvleVo.Model.Bibliography { Title = "Graphene transistors at room temperature", Authors = new[] { new Author { FullName = "Lei Wang" } }, Media = "Nature", Year = 2015 },
                    new Ixririo.EvleVo.Model.Bibliography { Title = "Graphene oxide membranes", Authors = new[] { new Author { FullName = "Chen Li" } }, Media = "Science", Year = 2017 },
                    new Ixririo.EvleVo.Model.Bibliography { Title = "Protein folding kinetics", Media = "Cell", Year = 2012 }
                });
            int port = TestServer.FreePort();
            server = TestServer.Start(string.Format("--data \"{0}\" --user jobs:pw --records \"{0}/records\" --port {1} --licence-port 0", root, port), port);

            // A database of the user's own, set up as the seed's rows for the server: its search address, record pages and their meta tags.
            OnlineDatabaseBLL databases = new OnlineDatabaseBLL();
            EvleVo.KMS.Clients.Model.WebsitePattern extractor;
            using (FileStream file = File.OpenRead(Path.Combine(Bin, "..", "stubs", "EvleVo.LocalServer", "LocalOnlineDatabase.Extractor.xml")))
                extractor = (EvleVo.KMS.Clients.Model.WebsitePattern)new XmlSerializer(typeof(EvleVo.KMS.Clients.Model.WebsitePattern)).Deserialize(file);
            // The first URL template's 8731 becomes this run's free port, so record pages are
            // matched on the server actually started.
            extractor.UrlTemplates[0].Pattern = extractor.UrlTemplates[0].Pattern.Replace("8731", port.ToString());
            OnlineDatabase database = new OnlineDatabase { OnlineDatabaseId = Guid.NewGuid(), Name = "Local", Description = string.Empty, Language = "en", Encoding = "utf-8", DepthOfDiscovery = 1, IsSelf = true, DateCreated = DateTime.Now,
                SearchUrlTemplate = "http://127.0.0.1:" + port + "/search?q={searchTerms}", Extractor = extractor };
            databases.Create(database);

            // The main window hands SiteSearch the page text.
            GetInnerHtmlHanlder fetch = url => new WebClient { Encoding = Encoding.UTF8 }.DownloadString(url);
            // SiteSearch's handler is static, so it is removed in the finally block; otherwise
            // later tests would fetch through this handler.
            SiteSearch.OnGetInnerHtml += fetch;
            try
            {
                using (OnlineDatabaseManager dialog = new OnlineDatabaseManager())
                {
                    // Show rather than ShowDialog, so the controls are created and the test thread
                    // keeps running and can drive them.
                    dialog.Show();
                    Call(dialog, "ShowDatabase", databases.GetOnlineDatabases().Single(d => d.Name == "Local"));
                    TextBox title = Field<TextBox>(dialog, "txtTitle");
                    Label message = Field<Label>(dialog, "lblMessage");
                    // Sets the title and clicks Search, then pumps messages for up to 600 × 50 ms
                    // = 30 s until the Search button is enabled again, and returns the message
                    // label. If the button never goes disabled, the loop ends at once.
                    Func<string, string> search = text =>
                    {
                        title.Text = text;
                        Call(dialog, "btnSearch_Click", null, EventArgs.Empty);
                        Button button = Field<Button>(dialog, "btnSearch");
                        for (int i = 0; i < 600 && !button.Enabled; i++) { Application.DoEvents(); Thread.Sleep(50); }
                        return message.Text;
                    };
                    Assert.Equal("请输入要搜索的标题。", search("  "));
                    Assert.Equal("没有找到“quantum gravity”。", search("quantum gravity"));
                    Assert.StartsWith("找到", search("graphene transistors"));
                    Assert.StartsWith("找到", search("oxide membranes"));
                    // The hits list keeps growing across searches: one hit from each of the two
                    // successful searches gives 2 rows.
                    Assert.Equal(2, Field<ListView>(dialog, "hits").Items.Count);
                    Call(dialog, "SaveHits");
                    // Saving empties the hits list.
                    Assert.Equal(0, Field<ListView>(dialog, "hits").Items.Count);
                }
            }
            finally
            {
                SiteSearch.OnGetInnerHtml -= fetch;
            }
            var saved = new BibliographyBLL().GetAllBibliographies();
            // Titles are sorted before comparing, so the order in which the hits were saved does
            // not matter.
            Assert.Equal(new[] { "Graphene oxide membranes", "Graphene transistors at room temperature" }, saved.Select(b => b.Title).OrderBy(t => t).ToArray());
            Assert.Equal("Nature", saved.Single(b => b.Year == 2015).Media);
            // Four searches ran but three are counted: the blank title is refused before any
            // search happens.
            Assert.Equal(3, databases.GetOnlineDatabases().Single(d => d.Name == "Local").SearchTimes);
        }

        /// <summary>
        /// Twelve databases have SearchTimes 100 - i, so Database 0 has 100 and Database 11 has 89.
        /// The expected ten start with the resolver's two, in rank order 2 then 11. Then come the
        /// rest by descending count, skipping 2 and 11, which gives 0, 1 and 3 to 8.
        /// </summary>
        [Fact]
        public void TenFrequentDatabasesHoldTheResolversOnesOnceEach()
        {
            // Twelve frequent databases; the resolver's two rank 3rd and 12th by search count.
            OnlineDatabaseBLL databases = new OnlineDatabaseBLL();
            Guid resolver = Guid.NewGuid();
            for (int i = 0; i < 12; i++)
                databases.Create(new OnlineDatabase { OnlineDatabaseId = Guid.NewGuid(), Name = "Database " + i, Description = string.Empty, Language = "en", Encoding = "utf-8", IsSelf = true, IsAlert = 1, SearchTimes = 100 - i, DateCreated = DateTime.Now,
                    ResolversId = i == 2 || i == 11 ? resolver : Guid.Empty });
            var ten = databases.GetUsedOnlineDatabasesTen(resolver);
            Assert.Equal(new[] { "Database 2", "Database 11", "Database 0", "Database 1", "Database 3", "Database 4", "Database 5", "Database 6", "Database 7", "Database 8" }, ten.Select(d => d.Name).ToArray());
        }

        [Fact]
        public void StylesAreEditedCopiedAndOnlyTheUsersOwnDeleted()
        {
            // An installed style: its file in the user's Styles folder and its row.
            string name = "国标7714-2005顺序编码制";
            // StyleSerialization writes the deserialized style file into the user's style storage
            // and returns true on success.
            StyleSerializationBLL files = new StyleSerializationBLL();
            using (FileStream file = File.OpenRead(Path.Combine(Bin, "Data", name + ".nfs")))
                Assert.True(files.StyleSerialization((Journal)new XmlSerializer(typeof(Journal)).Deserialize(file)));
            StyleBLL styles = new StyleBLL();
            styles.InsertSyle(new Style { Name = name, Type = "期刊", IsSystem = true, DateCreated = DateTime.Now, LastUpdate = DateTime.Now }, Guid.NewGuid());

            using (StyleManager manager = new StyleManager())
            {
                manager.Show();
                ListView list = Field<ListView>(manager, "list");
                // Selects only the row whose tagged Style has the given name and clears every
                // other selection.
                Action<string> select = style => { foreach (ListViewItem row in list.Items) row.Selected = ((Style)row.Tag).Name == style; };

                // Edit: the editor of the reference list sets the space before paragraphs; saved to the style file.
                select(name);
                // EditStyle opens the editor modally and blocks, so this timer waits for the
                // editor to appear. It stops itself to act once, sets the value and calls the
                // editor's save handler.
                var timer = new System.Windows.Forms.Timer { Interval = 100 };
                timer.Tick += delegate
                {
                    StyleEditor editor = Application.OpenForms.OfType<StyleEditor>().FirstOrDefault();
                    if (editor == null) return;
                    timer.Stop();
                    ((NumericUpDown)editor.Controls.Find("nupdParagraphBefore", true).Single()).Value = 1.5m;
                    Call(editor, "save_Click", null, EventArgs.Empty);
                };
                timer.Start();
                Call(manager, "EditStyle");
                timer.Dispose();
                // The value is read back from the style file, which shows that the save reached
                // disk and did not just change the editor.
                Assert.Equal(1.5f, files.StyleDeserialization(name).ReferenceListFormat.Paragraph.ParagraphBefore);

                // New: two copies under new names; an empty name is refused with a message.
                Assert.Equal(0, Answering(() => Call(manager, "CopyStyle"), "Copy one"));
                // The style is reselected before each copy because a copy may change the list's
                // selection.
                select(name);
                Assert.Equal(1, Answering(() => Call(manager, "CopyStyle"), " "));
                select(name);
                Assert.Equal(0, Answering(() => Call(manager, "CopyStyle"), "Copy two"));
                // Ordinal order puts the ASCII names before the installed style's non-ASCII name.
                Assert.Equal(new[] { "Copy one", "Copy two", name }, list.Items.Cast<ListViewItem>().Select(r => r.Text).OrderBy(t => t, StringComparer.Ordinal).ToArray());
                // The copy carries the 1.5 set by the earlier edit.
                Assert.Equal(1.5f, files.StyleDeserialization("Copy two").ReferenceListFormat.Paragraph.ParagraphBefore);

                // Delete: a copy goes (row and file) after the confirmation; the installed style stays.
                select("Copy one");
                // One message box, the deletion confirmation, is answered OK.
                Assert.Equal(1, Answering(() => Call(manager, "DeleteStyle")));
                Assert.False(File.Exists(files.GetStyleDataPath("Copy one")));
                select(name);
                // The installed style is also asked about once, yet the next assertion finds it
                // still listed.
                Assert.Equal(1, Answering(() => Call(manager, "DeleteStyle")));
                Assert.Equal(new[] { "Copy two", name }, styles.GetStyles().Select(s => s.Name).OrderBy(t => t, StringComparer.Ordinal).ToArray());
            }
        }
    }
}
