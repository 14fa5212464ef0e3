/*
 * Two xUnit test classes drive the client's window jobs and a local server the way the client uses
 * them. WindowJobsTests gives each test a fresh copy of the shipped Data/Database.nfdb in the
 * current user's data folder and deletes that folder afterwards. Its helpers reach private fields
 * and event handlers by reflection, and WinForms timers answer the modal dialogs that the tested
 * commands open. WindowJobsServerTests starts a server process on a free port with its own
 * temporary data root and calls it in three ways: OPTYPE posts of base64 lines, group site pages
 * carrying a session cookie, and Updating's version check run in a separate AppDomain.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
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
using EvleVo.KMS.Clients;
using EvleVo.KMS.Clients.Business;
using EvleVo.KMS.Clients.Configuration;
using EvleVo.KMS.Clients.Model;
using EvleVo.KMS.Clients.UI;
using Ixririo.EvleVo.Model;
using Xunit;
using Bibliography = EvleVo.KMS.Clients.Model.Bibliography;
using File = System.IO.File;
using Folder = Ixririo.EvleVo.Model.Folder;
using BibliographyAutoUpdate = EvleVo.KMS.Clients.Model.BibliographyAutoUpdate;
using SystemMessage = Ixririo.EvleVo.Model.SystemMessage;
using ShareBibFolder = EvleVo.KMS.Clients.Model.ShareBibFolder;

namespace EvleVo.Tests
{
    /// <summary>The window jobs of marks, options, registration, achievements and update records, through the dialogs and calls the window makes.</summary>
    [Collection("Database")]
    public class WindowJobsTests : IDisposable
    {
        /// <summary>
        /// Full path of this test's database copy. The constructor sets it, and Dispose removes the
        /// whole folder that holds it.
        /// </summary>
        readonly string database;

        public WindowJobsTests()
        {
            // A user is created only when none is set yet, so later test instances in the process
            // keep the same user id and so the same user data folder.
            if (UserContext.Current == null)
                UserContext.Current = new User { UserId = Guid.NewGuid(), Username = "jobs" };
            database = Path.Combine(ConfigurationTools.GetUserData(UserContext.Current.UserId), "Database.nfdb");
            // Overwrites any existing file so every test starts from the shipped database,
            // whatever an earlier test left in it.
            File.Copy(Path.Combine(Path.GetDirectoryName(typeof(WindowJobsTests).Assembly.Location), "Data", "Database.nfdb"), database, true);
        }

        public void Dispose()
        {
            // Recursive delete of the user data folder: the database and everything the tests
            // wrote beside it, such as the attachments folder or the Methods files, go with it.
            Directory.Delete(Path.GetDirectoryName(database), true);
        }

        /// <summary>
        /// Stores a reference with a new id, version 1 and IsAuthor set from own, placed in an
        /// empty Folder. It returns the same object, so a caller can change it and save it again.
        /// </summary>
        static Bibliography Reference(string title, int year, bool own)
        {
            Bibliography bibliography = new Bibliography(Guid.NewGuid()) { Title = title, Year = year, IsAuthor = own, DateCreated = DateTime.Now, Version = 1 };
            new BibliographyBLL().Create(bibliography, new Folder());
            return bibliography;
        }

        static T Field<T>(object owner, string name)
        {
            // Only instance fields found on the object's runtime type can be read: a private field
            // declared in a base class is not found. A wrong name gives a NullReferenceException,
            // and a wrong T gives an InvalidCastException.
            return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner);
        }

        static void Call(object owner, string name)
        {
            // The arguments (null, EventArgs.Empty) have the shape of an event handler's (sender,
            // e). An exception thrown by the handler arrives wrapped in a
            // TargetInvocationException.
            owner.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(owner, new object[] { null, EventArgs.Empty });
        }

        [Fact]
        public void TagsTypedForTwoReferencesListThemAndStarAndReadMarksAreKept()
        {
            BibliographyBLL references = new BibliographyBLL();
            Bibliography a = Reference("Tagging practice", 2020, false), b = Reference("Team reading", 2019, false);
            BibliographyAddTags dialog = new BibliographyAddTags();
            dialog.RefreshTagsInfo(new List<object> { a, b });
            // Full-width and ASCII semicolons, spaces and a repeated "review" all appear in this
            // text. The asserts below expect exactly two tags, so both separators split, spaces
            // are trimmed and the duplicate is merged.
            Field<TextBox>(dialog, "txtTag").Text = "review；team ; review";
            Call(dialog, "ok_Click");

            BibTagBLL tags = new BibTagBLL();
            // Both references carry "review" once, so the tag's reference list has two entries.
            Assert.Equal(2, tags.GetBibModelByTagId(tags.GetBibTagByName("review").TagId).Count);
            Assert.Equal(new[] { "review", "team" }, tags.GetTagsByBibliographyId(a.BibliographyId).OrderBy(t => t).ToArray());
            // The untagged view lists only the references without a tag.
            Bibliography c = Reference("No tag yet", 2018, false);
            // c is the only reference stored without a tag, since a and b were tagged above.
            Assert.Equal(new[] { c.BibliographyId }, references.SearchBibliographiesByNoTag(UserContext.Current.UserId).Select(x => x.BibliographyId).ToArray());

            // The mark menu's star and read items: the reference is saved with them.
            a.Star = 4;
            a.IsRead = true;
            references.UpdateBibliography(a);
            // Star 4 puts a into the starred search. IsRead true takes it out of the unread
            // search.
            Assert.Equal(new[] { a.BibliographyId }, references.SearchBibliographiesByStar(UserContext.Current.UserId).Select(x => x.BibliographyId).ToArray());
            Assert.DoesNotContain(references.SearchBibliographiesByNoRead(UserContext.Current.UserId), x => x.BibliographyId == a.BibliographyId);
        }

        [Fact]
        public void OptionsSaveTheAttachmentFolderAndTheCloseAndDownloadChoicesAndTheBackupQueuesTheData()
        {
            string folder = Path.Combine(Path.GetDirectoryName(database), "attachments");
            SystemSetting options = new SystemSetting();
            // The box is set to the value already in force, so saving leaves automatic updating
            // unchanged.
            Field<CheckBox>(options, "chkAutoUpdate").Checked = EvleVo.KMS.Clients.Updating.Configuration.AutoUpdate;
            Field<CheckBox>(options, "chkClose").Checked = true;
            Field<CheckBox>(options, "chkDownload").Checked = true;
            // This folder does not exist yet: the assert on Directory.Exists shows that saving
            // creates it.
            Field<TextBox>(options, "txtAttachment").Text = folder;
            Call(options, "ok_Click");

            Assert.Equal(DialogResult.OK, options.DialogResult);
            Assert.Equal(folder, Setting.AttachmentPath);
            Assert.True(Directory.Exists(folder));
            // A single checked close box sets both close settings.
            Assert.True(Setting.OnFormCloseClew && Setting.OnFormClose);
            Assert.True(Setting.IsAutoDownloadFullFile);

            // Data backup: every reference is queued for upload again, from change-log version 0.
            Bibliography kept = new Bibliography(Guid.NewGuid()) { Title = "Backed up", UserId = UserContext.Current.UserId, DateCreated = DateTime.Now, Version = 1 };
            new BibliographyBLL().Create(kept, new Folder());
            // After the run, the reference counts as not synchronized and the change-log version
            // is back to 0, so the next sync uploads it again.
            new DataRecover().RecoverProcess();
            Assert.False(EvleVo.KMS.Clients.Business.Synchronization.IsTongBuWanCheng(kept.BibliographyId));
            Assert.Equal(0, Setting.UserDataChangeLogVersion);
            // A backup folder may be left under the personal documents folder. It lies outside the
            // user data folder, so Dispose would not remove it, and it is deleted here.
            string backup = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "EvleVo_backup", UserContext.Current.UserId.ToString());
            if (Directory.Exists(backup))
                Directory.Delete(backup, true);
        }

        [Fact]
        public void ProofreadingFormatPageKeepsTheStoredParagraphUnits()
        {
            // Opening the options' proofreading format page shows the stored units and leaves them as they are.
            SystemSetting.stylesetting = new ProofReadStyleSerializationBLL().ProofReadSettingDeserialization();
            SystemSetting.stylesetting.Paragraph.LineSpacingUnit = Ixririo.EvleVo.Model.RefStyle.ParagraphUnit.Line;
            SystemSetting.stylesetting.Paragraph.ParagraphAfterUnit = Ixririo.EvleVo.Model.RefStyle.ParagraphUnit.Points;
            SystemSetting.stylesetting.Paragraph.ParagraphBeforeUnit = Ixririo.EvleVo.Model.RefStyle.ParagraphUnit.Millimeter;
            using (Form form = new Form())
            {
                form.Controls.Add(new EvleVo.KMS.Clients.UI.Controls.ProofReadFormat { Dock = DockStyle.Fill });
                // Show creates the control's handle and raises its load; leaving the using block
                // closes and disposes the form.
                form.Show();
            }
            Assert.Equal(Ixririo.EvleVo.Model.RefStyle.ParagraphUnit.Line, SystemSetting.stylesetting.Paragraph.LineSpacingUnit);
            Assert.Equal(Ixririo.EvleVo.Model.RefStyle.ParagraphUnit.Points, SystemSetting.stylesetting.Paragraph.ParagraphAfterUnit);
            Assert.Equal(Ixririo.EvleVo.Model.RefStyle.ParagraphUnit.Millimeter, SystemSetting.stylesetting.Paragraph.ParagraphBeforeUnit);
        }

        [Fact]
        public void RegistrationStaysRefusedForACodeTheLicenceServerDidNotGive()
        {
            // The window's own check on each edit of the code: Register is enabled only for a code of the serial number shown.
            RegisterSoftware register = new RegisterSoftware();
            // Setting Text raises the box's text-changed check. The code typed here was not made
            // for the shown serial number, so the button stays disabled.
            Field<TextBox>(register, "txtRegistrationCode").Text = "ABCD-1234-EFGH";
            Assert.False(Field<Button>(register, "btnRegister").Enabled);
        }

        [Fact]
        public void AchievementsReportTakesTheUsersOwnWorksOfTheYears()
        {
            // Two own works in different years and one work that is not the user's own.
            Reference("Own 2018", 2018, true);
            Reference("Own 2020", 2020, true);
            Reference("Read 2020", 2020, false);
            List<Bibliography> works = new BibliographyBLL().GetBibliographiesByGreenOA("全部类型", 2019, 2021, "Year");
            // The range 2019 to 2021 keeps only the own work of 2020: 2018 falls outside, and
            // "Read 2020" is not own.
            Assert.Equal(new[] { "Own 2020" }, works.Select(w => w.Title).ToArray());
            // Over every year the count is two, so works that are not the user's own are left out
            // whatever their year.
            Assert.Equal(2, new BibliographyBLL().GetBibliographiesByGreenOA("全部类型", 1, 9999, "Year").Count);
        }

        [Fact]
        public void QueuedUpdatesAreBackgroundTasksUntilTheyEndInTheRecords()
        {
            Bibliography a = Reference("Update one", 2015, false), b = Reference("Update two", 2016, false);
            // Each task carries a new id, the reference's id and a random AccessDatabase string.
            List<BibliographyAutoUpdate> tasks = new[] { a, b }.Select(x => new BibliographyAutoUpdate { BibliographyAutoUpdateID = Guid.NewGuid(), BibliographyID = x.BibliographyId, AccessDatabase = Guid.NewGuid().ToString() }).ToList();
            BibliographyAutoUpdateProcess.AutoUpdateBibliography(tasks, BibliographyAutoUpdateRule.OfficialMetadate, 0);
            // Both queued tasks are still pending.
            Assert.Equal(2, BibliographyAutoUpdateProcess.GetRenewalsPending().Count);

            // Moving the first task to B_NotFound ends it: it leaves the pending list and joins
            // the records.
            BibliographyAutoUpdateProcess.ChangeBibliographyAutoUpdateState(tasks[0].BibliographyAutoUpdateID, BibliographyAutoUpdateState.B_NotFound);
            // Records are the tasks in an end state, NotFound or Complete. b is still pending, so
            // only a is listed.
            List<BibliographyAutoUpdate> records = BibliographyAutoUpdateProcess.GetBibliographyAutoUpdateByState(new[] { BibliographyAutoUpdateState.B_NotFound, BibliographyAutoUpdateState.B_Complete });
            Assert.Equal(new[] { a.BibliographyId }, records.Select(r => r.BibliographyID).ToArray());
        }

        [Fact]
        public void FullTextDownloadRunsOneLoopWhileTheWindowsTimerTicks()
        {
            // Each download loop reports the queue's state from its own thread when it starts.
            List<int> loops = new List<int>();
            // The event is raised from background threads, so the list is locked. Each thread id
            // is kept once, so a single entry means every report came from one loop's thread.
            FullTextSearch.IsShowEvent = shown => { lock (loops) if (!loops.Contains(Thread.CurrentThread.ManagedThreadId)) loops.Add(Thread.CurrentThread.ManagedThreadId); };
            // The window's load starts the loop; then its minute timer ticks twice.
            FullTextSearch.StartSearch();
            // The form is created without running its constructor: every field keeps its default
            // value, and no controls or handle exist. The tick handler must cope with that.
            MainForm_New window = (MainForm_New)System.Runtime.Serialization.FormatterServices.GetUninitializedObject(typeof(MainForm_New));
            MethodInfo tick = typeof(MainForm_New).GetMethod("timer_Elapsed", BindingFlags.Instance | BindingFlags.NonPublic);
            // Two timer ticks with a null sender and null arguments, on top of the loop
            // StartSearch began.
            tick.Invoke(window, new object[] { null, null });
            tick.Invoke(window, new object[] { null, null });
            // Three seconds give any loop the ticks started time to raise the event before the ids
            // are counted.
            Thread.Sleep(3000);
            Assert.Single(loops);
        }

        [Fact]
        public void FullTextDownloadedAgainFromTheServerStaysOneAttachment()
        {
            // 全文下行同步 (one call a reference) and the single download (a thread's argument), each run twice against the file service.
            Bibliography manual = Reference("Downloaded by the sync", 2020, false), single = Reference("Downloaded alone", 2020, false);
            int port = TestServer.FreePort();
            // Every request gets the same bytes, "%PDF-1.4", whatever it asks for. The listener is
            // stopped in finally, even when an assert fails.
            HttpListener listener = ProgramsTests.Serve(port, request => Encoding.UTF8.GetBytes("%PDF-1.4"));
            try
            {
                TestServer.DownLoadFrom(port, () =>
                {
                    for (int i = 0; i < 2; i++)
                    {
                        // Each reference is downloaded twice with a new FileId each time. The
                        // first call returns a bool. The second takes an object array, the form a
                        // thread start argument has.
                        Assert.True(DownLoad.DownLoadFile(new AutoDownloadFile { BibliographyId = manual.BibliographyId, FileId = Guid.NewGuid() }, 0));
                        DownLoad.DownLoadFile(new object[] { new AutoDownloadFile { BibliographyId = single.BibliographyId, FileId = Guid.NewGuid() }, false });
                    }
                });
            }
            finally
            {
                listener.Stop();
            }
            // Two downloads of one reference still leave a single attachment.
            Assert.Single(new AttachmentBLL().GetAttachmentsByBibliographyId(manual.BibliographyId));
            Assert.Single(new AttachmentBLL().GetAttachmentsByBibliographyId(single.BibliographyId));
        }

        [Fact]
        public void FullTextSyncWithoutTipsEndsWhenNoWindowShowsItsSummary()
        {
            // A reference whose full text is on the server only; the sync's run without per-file tips (ManualDownLoadFile(false)).
            Bibliography bib = Reference("Full text on the server", 2022, false);
            // A FileId with no local file makes the full text exist on the server only. The update
            // saves it so the sync sees it.
            bib.FileId = Guid.NewGuid();
            new BibliographyBLL().UpdateBibliography(bib);
            // The private static method is called with 0. There is no assert: the test passes when
            // the call returns without throwing while no window is open to show the summary.
            typeof(DownLoad).GetMethod("ManualDownLoadFile", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, new object[] { 0 });
        }

        [Fact]
        public void FullTextRequestAddedForAReferenceReportsItsRecord()
        {
            // The request's source databases are taken from the system data's resolvers.
            string systemData = Path.Combine(ConfigurationTools.GetSystemData(), "SystemData.nfdb");
            // The shipped system data is copied in for the resolvers and deleted in finally, so
            // later tests don't see it.
            File.Copy(Path.Combine(Path.GetDirectoryName(typeof(WindowJobsTests).Assembly.Location), "Data", "SystemData.nfdb"), systemData, true);
            Bibliography bib = Reference("Requested full text", 2022, false);
            try
            {
                // AddForSearch reports true for the new request, and GetAllList then holds a
                // record for the reference.
                Assert.True(FullTextSearch.AddForSearch(bib.BibliographyId, "http://127.0.0.1:8731/record/1", bib.Title));
            }
            finally
            {
                File.Delete(systemData);
            }
            Assert.Contains(new FullTextSearch().GetAllList(), r => r.BibliographyID == bib.BibliographyId);
        }

        [Fact]
        public void FullTextSavedUnderATakenNameOverwritesNoNumberedCopy()
        {
            // The full-text download's new name when its title is taken: the copy (1) was deleted, (2) is kept.
            string folder = Path.GetDirectoryName(database);
            // Methods.pdf and Methods(2).pdf exist, Methods(1).pdf does not.
            File.WriteAllText(Path.Combine(folder, "Methods.pdf"), "first");
            File.WriteAllText(Path.Combine(folder, "Methods(2).pdf"), "third");
            // The private static GetNewFileName takes the folder, the title and the extension
            // without its dot.
            string name = (string)typeof(FullTextSearch).GetMethod("GetNewFileName", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, new object[] { folder, "Methods", "pdf" });
            // The name returned must not be an existing file, so neither the plain name nor the
            // (2) copy can come back.
            Assert.False(File.Exists(name));
        }

        [Fact]
        public void ProofreadNoticeOfADocumentWithALongNameIsShown()
        {
            // The window's tray notice that background proofreading gives when a task ends: it returns (a throw there marks the task as failed).
            MainForm_New window = (MainForm_New)System.Runtime.Serialization.FormatterServices.GetUninitializedObject(typeof(MainForm_New));
            using (NotifyIcon icon = new NotifyIcon())
            {
                typeof(MainForm_New).GetField("notifyIcon", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(window, icon);
                // There is no assert: any exception reaches the test as a
                // TargetInvocationException and fails it.
                typeof(MainForm_New).GetMethod("ShowNotifyProofRead", BindingFlags.Instance | BindingFlags.NonPublic)
                    .Invoke(window, new object[] { "后台校对", "Chapter 3 - Results of the long-term field measurements 2019-2023.docx 文稿的引文校对已经完成。" });
            }
        }

        [Fact]
        public void RelinkedAttachmentThatIsNotTheFullTextStaysAnAttachment()
        {
            // The attachments pane's 编辑链接 on an ordinary file: the file dialog picks another file.
            string folder = Path.GetDirectoryName(database), moved = Path.Combine(folder, "moved.txt");
            File.WriteAllText(moved, "notes");
            Bibliography bib = Reference("Relinked", 2021, false);
            // The reference's full text is paper.pdf, a different file from the attachment, so the
            // attachment is not the full text.
            bib.LocalFulltext = Path.Combine(folder, "paper.pdf");
            // notes.txt is never written; only moved.txt exists on disk.
            Attachment attachment = new Attachment { AttachmentId = Guid.NewGuid(), Title = "notes", Address = Path.Combine(folder, "notes.txt"), Type = AttachmentType.File, DateCreated = DateTime.Now };
            new AttachmentBLL().Create(attachment, bib);
            using (Form form = new Form())
            using (System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 })
            {
                EvleVo.KMS.Clients.UI.Controls.AttachmentControl pane = new EvleVo.KMS.Clients.UI.Controls.AttachmentControl { Dock = DockStyle.Fill, BibliographySource = bib };
                form.Controls.Add(pane);
                form.Show();
                // The first item is selected because EditSlave acts on the selected attachment.
                Field<ListView>(pane, "ListviewSlave").Items[0].Selected = true;
                // EditSlave opens a modal file dialog. Its message loop lets this UI-thread timer
                // tick, and the handler types the new path into the dialog and presses its open
                // button.
                timer.Tick += delegate
                {
                    // ToList copies the open forms first, because pressing the button closes a
                    // form and changes OpenForms while it is being read.
                    foreach (Form dialog in System.Windows.Forms.Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "DialogForm").ToList())
                    {
                        // The dialog window, its file name box and its button are reached through
                        // non-public fields of the dialog types.
                        FileDialog files = (FileDialog)dialog.GetType().GetField("owner", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(dialog);
                        ((ComboBox)typeof(FileDialog).GetField("fileNameComboBox", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(files)).Text = moved;
                        ((Button)typeof(FileDialog).GetField("openSaveButton", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(files)).PerformClick();
                    }
                };
                timer.Start();
                pane.EditSlave();
            }
            // Single shows that relinking changed the existing attachment rather than adding one.
            Attachment saved = new AttachmentBLL().GetAttachmentsByBibliographyId(bib.BibliographyId).Single();
            Assert.Equal(moved, saved.Address);
            Assert.Equal(AttachmentType.File, saved.Type);
        }

        static Folder NewFolder(string name, Folder parent)
        {
            Folder folder = new Folder { FolderId = Guid.NewGuid(), Name = name };
            // A null parent makes a top-level folder, whose ParentId is Guid.Empty, as the move
            // test asserts.
            BuinessSpace.BLLFolder.CreatFolder(folder, 0, parent);
            return folder;
        }

        static IEnumerable<TreeNode> Nodes(TreeNodeCollection nodes)
        {
            // Depth-first, parents before their children, evaluated lazily, so each call walks the
            // current tree.
            return nodes.Cast<TreeNode>().SelectMany(n => new[] { n }.Concat(Nodes(n.Nodes)));
        }

        static TreeNode NodeOf(EvleVo.KMS.Clients.UI.Controls.Tree tree, Folder folder)
        {
            // Single throws when no node, or more than one node, carries the folder.
            return Nodes(tree.Navigate.Nodes).Single(n => n.Tag is Folder && ((Folder)n.Tag).FolderId == folder.FolderId);
        }

        /// <summary>Runs the tree's command: the folder browser it opens chooses the folder, its message boxes are answered OK; gives their texts.</summary>
        static List<string> Choosing(Folder chosen, Action command)
        {
            // Texts of the message boxes, in the order the ticks found them.
            List<string> texts = new List<string>();
            using (System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 })
            {
                timer.Tick += delegate
                {
                    foreach (Form form in System.Windows.Forms.Application.OpenForms.Cast<Form>().Where(f => f is FolderBrowser || f.GetType().Name == "MessageBoxForm").ToList())
                    {
                        if (form is FolderBrowser)
                        {
                            TreeView folders = Field<TreeView>(form, "tree");
                            // chosen is read only when a folder browser opens; the delete test
                            // passes null because none is expected. Every node in the browser must
                            // carry a Folder tag, or the cast fails.
                            folders.SelectedNode = Nodes(folders.Nodes).Single(n => ((Folder)n.Tag).FolderId == chosen.FolderId);
                            ((Button)form.AcceptButton).PerformClick();
                            continue;
                        }
                        // The box's text is read from its private msgbox_text field. Setting
                        // DialogResult closes the modal box as if OK were pressed.
                        texts.Add((string)form.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form));
                        form.DialogResult = DialogResult.OK;
                    }
                };
                timer.Start();
                // The command runs on this thread. The timer ticks only while something pumps
                // messages, such as a modal dialog the command opens.
                command();
            }
            return texts;
        }

        [Fact]
        public void FoldersCopiedAndMovedInTheTreeAreStoredUnderTheirNewParents()
        {
            // Chemistry holds Organic, which holds Polymers; Archive stands alone at the top.
            Folder a = NewFolder("Chemistry", null), b = NewFolder("Organic", a), c = NewFolder("Polymers", b), d = NewFolder("Archive", null);
            using (Form form = new Form())
            {
                EvleVo.KMS.Clients.UI.Controls.Tree tree = new EvleVo.KMS.Clients.UI.Controls.Tree { Dock = DockStyle.Fill };
                form.Controls.Add(tree);
                form.Show();
                tree.Load_Folder(EvleVo.KMS.Clients.UI.Controls.TreeStatus.All);

                // Copied into another folder: each copy is stored under the copy of its parent.
                tree.Navigate.SelectedNode = NodeOf(tree, a);
                // Chemistry and its subfolders are copied into Archive. The copies get new ids, so
                // they are found by name together with a parent or an id that differs from the
                // original.
                Choosing(d, () => tree.CopyFolderMenuItem_Click(null, EventArgs.Empty));
                List<Folder> stored = BuinessSpace.BLLFolder.Display();
                Folder a2 = stored.Single(f => f.Name == "Chemistry" && f.ParentId == d.FolderId);
                // Single also shows the copy was made once: exactly one Organic other than the
                // original exists.
                Folder b2 = stored.Single(f => f.Name == "Organic" && f.FolderId != b.FolderId);
                Assert.Equal(a2.FolderId, b2.ParentId);
                Assert.Equal(b2.FolderId, stored.Single(f => f.Name == "Polymers" && f.FolderId != c.FolderId).ParentId);

                // Moved into its own subfolder: refused, the folder stays where it was.
                tree.Navigate.SelectedNode = NodeOf(tree, a);
                // Polymers lies under Chemistry, so moving Chemistry into it is refused, with the
                // message box text asserted here.
                Assert.Contains("不能将目标文件夹移动到其子文件夹下。", Choosing(c, () => tree.MoveFolderMenuItem_Click(null, EventArgs.Empty)));
                // Chemistry keeps an empty parent in storage, and its node stays under the
                // references root.
                Assert.Equal(Guid.Empty, BuinessSpace.BLLFolder.GetFolder(a.FolderId).ParentId);
                Assert.Same(tree.Navigate.Nodes["NodeBibliography"], NodeOf(tree, a).Parent);
            }
        }

        [Fact]
        public void DeletingAFolderKeepsTheOtherSelectedNode()
        {
            Folder gone = NewFolder("Drafts", null), kept = NewFolder("Published", null);
            using (Form form = new Form())
            {
                EvleVo.KMS.Clients.UI.Controls.Tree tree = new EvleVo.KMS.Clients.UI.Controls.Tree { Dock = DockStyle.Fill };
                form.Controls.Add(tree);
                form.Show();
                tree.Load_Folder(EvleVo.KMS.Clients.UI.Controls.TreeStatus.All);
                tree.Navigate.SelectedNode = NodeOf(tree, gone);
                // null: the delete asks for no folder, and the confirmation box is answered OK.
                Choosing(null, () => tree.DeleteFolderMenuItem_Click(null, EventArgs.Empty));
                // The user selects another folder while the deletion runs.
                tree.Navigate.SelectedNode = NodeOf(tree, kept);
                // Pumps messages for up to 200 rounds of 50 ms, about ten seconds, while two
                // folder nodes remain, so the deletion can finish in the background.
                for (int i = 0; i < 200 && Nodes(tree.Navigate.Nodes).Count(n => n.Name == "BibliographyFolderNode") == 2; i++)
                {
                    System.Windows.Forms.Application.DoEvents();
                    Thread.Sleep(50);
                }
                Assert.Null(BuinessSpace.BLLFolder.GetFolder(gone.FolderId));
                // Only the folder selected during the deletion remains in the tree.
                Assert.Equal(new[] { "Published" }, Nodes(tree.Navigate.Nodes).Where(n => n.Name == "BibliographyFolderNode").Select(n => n.Text).ToArray());
            }
        }

        [Fact]
        public void ConferenceArticleTypedInTheDetailsPaneIsAConferenceAndKeepsItsIssueText()
        {
            Bibliography paper = Reference("Proceedings paper", 2021, false);
            BibliographyBLL references = new BibliographyBLL();
            bool changed;
            // The details pane's text for the type is validated and set on the reference. changed
            // is an out result the asserts do not read.
            references.ValidatorAndDisplay(typeof(Bibliography).GetProperty("Type"), "会议文章", paper, out changed);
            Assert.Equal(BibliographyType.Conference, paper.Type);
            // The issue text comes back as it was typed.
            Assert.Equal("第3期", references.ValidatorAndDisplay(typeof(Bibliography).GetProperty("Issue"), "第3期", paper, out changed));
        }
    }

    /// <summary>
    /// The local server's group site and team work (stubs/EvleVo.LocalServer, on a free port), called as the client does:
    /// its pages with the session cookie, the shares' form posts and the OPTYPE protocol (base64 "binary:name:value" lines).
    /// </summary>
    public class WindowJobsServerTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so each test gets its own data root and its
        /// own server.
        /// </summary>
        readonly string root = Path.Combine(Path.GetTempPath(), "WindowJobsServerTests-" + Guid.NewGuid().ToString("N"));
        readonly int port;
        readonly Process server;

        public WindowJobsServerTests()
        {
            // The updates folder holds a 2.0 version whose Function.txt is the tip that the update
            // check returns.
            Directory.CreateDirectory(Path.Combine(root, "updates", "2.0"));
            File.WriteAllText(Path.Combine(root, "updates", "2.0", "Function.txt"), "#CurrentVersion# -> 2.0 new team pages");
            port = TestServer.FreePort();
            // Two users, both with password pw. The licence service shares the same port.
            server = TestServer.Start(string.Format("--data \"{0}\" --user owner:pw --user bob@example.org:pw --updates \"{0}/updates\" --port {1} --licence-port {1}", root, port), port);
        }

        public void Dispose()
        {
            // The process is killed before its data root is deleted.
            server.Kill();
            Directory.Delete(root, true);
        }

        /// <summary>One OPTYPE call: text values, or byte[] for binary ones; the reply's values as text (binary ones decoded as UTF-8).</summary>
        Dictionary<string, string> Call(string operation, params object[] nameValues)
        {
            StringBuilder body = new StringBuilder();
            // Arguments come in name/value pairs; an odd count fails on the last name.
            for (int i = 0; i < nameValues.Length; i += 2)
            {
                // A byte[] value is sent as it is; any other value is sent as the UTF-8 bytes of
                // its ToString.
                byte[] value = nameValues[i + 1] as byte[] ?? Encoding.UTF8.GetBytes(nameValues[i + 1].ToString());
                // Each line is the flag True or False (whether the value is binary), then the
                // base64 of the ASCII name and the base64 of the value, separated by colons.
                body.AppendFormat("{0}:{1}:{2}\r\n", nameValues[i + 1] is byte[], Convert.ToBase64String(Encoding.ASCII.GetBytes((string)nameValues[i])), Convert.ToBase64String(value));
            }
            using (WebClient client = new WebClient())
            {
                client.Headers.Add("OPTYPE", operation);
                client.Headers.Add("PROVER", "V1");
                string reply = Encoding.UTF8.GetString(client.UploadData("http://127.0.0.1:" + port + "/", Encoding.UTF8.GetBytes(body.ToString())));
                // Base64 contains no colon, so every reply line splits into flag, name and value.
                // The flag is ignored, a leading byte order mark is trimmed, and a repeated name
                // makes ToDictionary throw.
                return reply.Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries).Select(l => l.Split(':'))
                    .ToDictionary(p => Encoding.ASCII.GetString(Convert.FromBase64String(p[1])), p => Encoding.UTF8.GetString(Convert.FromBase64String(p[2])).TrimStart('\uFEFF'));
            }
        }

        /// <summary>A group site page as the signed-in user sees it; with fields, the page's form posted.</summary>
        string Page(string session, string path, NameValueCollection form = null)
        {
            using (WebClient client = new WebClient { Encoding = Encoding.UTF8 })
            {
                // The session id from SignIn is sent as the site's session cookie.
                client.Headers.Add(HttpRequestHeader.Cookie, "EvleVo.Session=" + session);
                string url = "http://127.0.0.1:" + port + "/Group/" + path;
                // With no form the page is fetched with GET; otherwise the fields are posted
                // form-encoded.
                return form == null ? client.DownloadString(url) : Encoding.UTF8.GetString(client.UploadValues(url, form));
            }
        }

        static byte[] Xml<T>(T value)
        {
            using (MemoryStream stream = new MemoryStream())
            {
                // Serializes the value with XmlSerializer into memory and returns the bytes, for
                // binary OPTYPE values and record files.
                new XmlSerializer(typeof(T)).Serialize(stream, value);
                return stream.ToArray();
            }
        }

        [Fact]
        public void GroupMadeOnTheSiteInvitesAMemberWhoSeesTheReferencesSharedIntoItsFolder()
        {
            // Both users sign in; the session ids are reused for pages and calls.
            string owner = Call("SignIn", "username", "owner", "password", "pw")["sessionId"];
            string bob = Call("SignIn", "username", "bob@example.org", "password", "pw")["sessionId"];
            // A name of one space is refused with the prompt to enter a group name.
            Assert.Contains("请输入群名称", Page(owner, "CreateGroup1.aspx", new NameValueCollection { { "name", " " } }));
            Assert.Contains("“Readers”已创建", Page(owner, "CreateGroup1.aspx", new NameValueCollection { { "name", "Readers" } }));

            // Invitations: an unknown address is refused; the member's system message carries the invitation, which he accepts.
            Assert.Contains("尚未注册", Page(owner, "Groups/Invitefriend.aspx?GroupId=1", new NameValueCollection { { "email", "nobody@example.org" } }));
            Assert.Contains("邀请已发给", Page(owner, "Groups/Invitefriend.aspx?GroupId=1", new NameValueCollection { { "email", "bob@example.org" } }));
            // Bob has exactly one system message, and its RelateData is the invitation id that is
            // accepted next.
            SystemMessage message = ((SystemMessage[])new XmlSerializer(typeof(SystemMessage[])).Deserialize(new StringReader(Call("GetSystemMessage", "sessionId", bob)["SystemMessageList"]))).Single();
            // CodeState "0" marks the acceptance as done; afterwards Bob's message list is empty.
            Assert.Equal("0", Call("InviteOperate", "sessionId", bob, "inviteID", message.RelateData, "operate", "AcceptInvite")["CodeState"]);
            Assert.Empty((SystemMessage[])new XmlSerializer(typeof(SystemMessage[])).Deserialize(new StringReader(Call("GetSystemMessage", "sessionId", bob)["SystemMessageList"])));
            Assert.Contains("接受了", Call("GetSystemMessage", "sessionId", owner)["SystemMessageList"]);
            // Bob's change log from version 0 holds an entry of object type 5.
            Assert.Contains("<ObjectType>5</ObjectType>", Call("GetChangeLogByVersion", "sessionId", bob, "version", "0")["GroupChangeLogs"]);

            // A folder of the group, a reference the owner synced, shared into it as the share command posts it.
            int folder = int.Parse(Call("UpdateShareBibFolder", "sessionId", owner, "shareFolder", Xml(new ShareBibFolder { GroupIdInt = 1, ShareFolderName = "Methods" }))["CodeState"]);
            Guid reference = Guid.NewGuid();
            Call("UpdateBibliography", "sessionId", owner, "bibliography", Xml(new Ixririo.EvleVo.Model.Bibliography { BibliographyId = reference, Title = "Shared methods" }));
            using (WebClient client = new WebClient())
            {
                string shared = client.Encoding.GetString(client.UploadValues("http://127.0.0.1:" + port + "/ShareBibliographySyn.ashx",
                    new NameValueCollection { { "FolderId", folder.ToString() }, { "BibId", reference + "," + Guid.NewGuid() }, { "GroupId", "1" }, { "cookieValue", owner } }));
                Assert.Contains("successShareCount=" + reference + ";", shared);
                // A second post without cookieValue, for the same reference, reports it as already
                // shared into the folder.
                Assert.Contains("sharedBibs=" + reference + ":" + folder + ";", client.Encoding.GetString(client.UploadValues("http://127.0.0.1:" + port + "/ShareBibliographySyn.ashx",
                    new NameValueCollection { { "FolderId", folder.ToString() }, { "BibId", reference.ToString() }, { "GroupId", "1" } })));
            }
            // Bob, now a member, sees the folder and the shared reference on the group page for
            // that folder.
            string page = Page(bob, "Groups/GroupIndex.aspx?GroupId=1&sid=" + folder);
            Assert.Contains("Methods", page);
            Assert.Contains("Shared methods", page);
            // The personal space (UrlTool's address) lists the member's groups.
            Assert.Contains("Readers", Page(bob, "Groups/UserIndex.aspx?GroupId=0&uid=2"));
        }

        [Fact]
        public void ResolverTheServerHandsOutFindsTheOfficialRecordAndFullTextOfAReference()
        {
            Directory.CreateDirectory(Path.Combine(root, "records"));
            // One official record holding the title, journal, year and DOI that the lookups below
            // expect.
            File.WriteAllBytes(Path.Combine(root, "records", "official.xml"), Xml(new[] { new Ixririo.EvleVo.Model.Bibliography { Title = "Updating references from official sources", Media = "Information Science", Year = 2016, DOI = "10.1000/is.2016.12.1" } }));
            byte[] reply;
            using (WebClient client = new WebClient())
            {
                client.Headers.Add("OPTYPE", "GetResolvers");
                client.Headers.Add("PROVER", "V1");
                // GetResolvers is sent with an empty body.
                reply = client.UploadData("http://127.0.0.1:" + port + "/", new byte[0]);
            }
            // Finds the single reply line with the given name and gunzips its base64 value. The
            // whole reply is ASCII because every field is base64.
            Func<string, byte[]> value = name => Encoding.ASCII.GetString(reply).Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries).Select(l => l.Split(':'))
                .Where(f => Encoding.ASCII.GetString(Convert.FromBase64String(f[1])) == name).Select(f => Ixririo.EvleVo.Tool.DataCompress.GzipDecompress(Convert.FromBase64String(f[2]))).Single();
            // The server hands out exactly one resolver and one configuration entry.
            var resolver = ((EvleVo.Proofread.Server.Common.Model.Resolver[])new XmlSerializer(typeof(EvleVo.Proofread.Server.Common.Model.Resolver[])).Deserialize(new MemoryStream(value("resolvers")))).Single();
            var configure = ((EvleVo.Proofread.Server.Common.Model.ResolverConfigure[])new XmlSerializer(typeof(EvleVo.Proofread.Server.Common.Model.ResolverConfigure[])).Deserialize(new MemoryStream(value("resolverConfigs")))).Single();
            // The server's resolver fields are copied into the client's Resolvers type the manager
            // takes.
            Resolvers resolvers = new Resolvers { ResolverID = resolver.ResolverID, ResolverName = resolver.ResolverName, AssemblyData = resolver.AssemblyData, ClassType = resolver.ClassType, IsSupportBibRenew = resolver.IsSupportBibRenew, IsSupportFullFileDownload = resolver.IsSupportFullFileDownload };

            // The auto-update's lookup (BibliographyAutoUpdateProcess.ProcessBibAutoUpdate) over the resolver: a title it has, one it hasn't.
            var manager = new OfficialMetadataResolveManager(new Dictionary<Resolvers, NameValueCollection> { { resolvers, new NameValueCollection { { configure.Key, configure.Value } } } });
            List<OfficalMetaProcessData> datas;
            string url;
            BibliographyAutoUpdateState state;
            // A known title yields the record's DOI, with the resolver's name stored in
            // CustomString1.
            Bibliography found = manager.Extractor("Updating references from official sources", "English", BibliographyType.Journal, null, Guid.NewGuid(), out datas, out url, new string[0], out state);
            Assert.Equal("10.1000/is.2016.12.1", found.DOI);
            Assert.Equal(resolver.ResolverName, found.CustomString1);
            // An unknown title yields null.
            Assert.Null(manager.Extractor("A title no record has", "English", BibliographyType.Journal, null, Guid.NewGuid(), out datas, out url, new string[0], out state));

            // The full-text download's lookup (FullTextSearch): the record's page is the full text.
            string name, remark, extension, saveName;
            DownLoadFullFileState downloaded;
            // The same lookup for the full text reports F_Download, the extension html, and a page
            // that contains the DOI.
            byte[] fullText = manager.ExtractorFullFile("Updating references from official sources", "English", out name, BibliographyType.Journal, null, Guid.NewGuid(), out datas, out remark, new string[0], out extension, out saveName, out downloaded);
            Assert.Equal(DownLoadFullFileState.F_Download, downloaded);
            Assert.Equal("html", extension);
            Assert.Contains("10.1000/is.2016.12.1", Encoding.UTF8.GetString(fullText));
        }

        [Fact]
        public void UpdateCheckFindsTheNewerVersionAndItsTip()
        {
            // Updating's settings (Updating.exe.config) pointed at this server.
            string bin = Path.GetDirectoryName(typeof(WindowJobsServerTests).Assembly.Location), config = Path.Combine(root, "Updating.exe.config");
            File.WriteAllText(config, File.ReadAllText(Path.Combine(bin, "Updating.exe.config")).Replace("127.0.0.1:8731", "127.0.0.1:" + port));
            // A separate AppDomain reads the rewritten file as its configuration, so Updating's
            // settings point at this server. The domain is unloaded in finally.
            AppDomain domain = AppDomain.CreateDomain("updating", null, new AppDomainSetup { ApplicationBase = bin, ConfigurationFile = config });
            try
            {
                // The client's check (MainForm_New.StartUpdate): the package path and the tip, split at their separator.
                domain.SetData("version", "1.0");
                domain.DoCallBack(CheckForUpdate);
                // The reply is the package path and the tip, joined by a pair of U+E666
                // characters.
                string[] infos = ((string)domain.GetData("reply")).Split(new[] { "\uE666\uE666" }, StringSplitOptions.RemoveEmptyEntries);
                Assert.Contains("\\EvleVo\\Package", infos[0]);
                Assert.Equal("#CurrentVersion# -> 2.0 new team pages", infos[1]);
                domain.SetData("version", "2.0");
                domain.DoCallBack(CheckForUpdate);
                // With 2.0 installed, the server's newest version, the reply is empty.
                Assert.Equal(string.Empty, domain.GetData("reply"));
            }
            finally
            {
                AppDomain.Unload(domain);
            }
        }

        /// <summary>Updating's version check (Service.GetDownloadURL) with the installed version that Updating.exe records in the registry.</summary>
        static void CheckForUpdate()
        {
            // CreateSubKey opens the key, or creates it if missing. Writing under LocalMachine
            // needs write access to that hive.
            using (Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.LocalMachine.CreateSubKey(@"Software\EvleVo\KMS"))
            {
                // The installed value is kept so it can be put back after the check.
                object installed = key.GetValue("Version");
                key.SetValue("Version", AppDomain.CurrentDomain.GetData("version"));
                try
                {
                    // The service runs in this domain, so it reads the rewritten config and the
                    // version just written.
                    AppDomain.CurrentDomain.SetData("reply", new EvleVo.KMS.Clients.Updating.Service().GetDownloadURL());
                }
                finally
                {
                    // With no earlier value the test's value is removed; false stops DeleteValue
                    // from throwing if it is already gone.
                    if (installed == null) key.DeleteValue("Version", false); else key.SetValue("Version", installed);
                }
            }
        }
    }
}
