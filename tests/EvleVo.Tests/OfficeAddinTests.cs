/*
 * Drives a Word add-in end to end against a client service that the tests control. A static
 * initializer registers a loopback HTTP Remoting server channel once per process. Each test
 * marshals a new FakeClient, whose static fields decide the references, style and edited work the
 * add-in receives. Some tests call add-in helpers directly: the JSON round trip of field data, the
 * RTF reference list and in-text number labels. Others run ribbon actions on an STA thread, answer
 * dialogs from WinForms timers, and check the document's text and fields. ProofreadJobTests copies
 * a database file into the current user's data folder for each test and exercises the proofreading
 * queue and URL checks.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Http;
using EvleVo.KMS.Clients;
using EvleVo.KMS.Clients.Model;
using EvleVo.KMS.Clients.OfficeAddin;
using Ixririo.EvleVo.Model;
using Ixririo.EvleVo.Model.RefStyle;
using Microsoft.Office.Core;
using Xunit;
using Bibliography = EvleVo.KMS.Clients.Model.Bibliography;
using Journal = Ixririo.EvleVo.Model.RefStyle.Journal;
using ItemType = Ixririo.EvleVo.Model.RefStyle.ItemType;
using Word = Microsoft.Office.Interop.Word;

namespace EvleVo.Tests
{
    /// <summary>The Word add-in on a stand-in Word, talking to a small client service over loopback Remoting.</summary>
    public class OfficeAddinTests : IDisposable
    {
        /// <summary>
        /// Only Id is needed: OnAction picks the ribbon command from it, e.g. "btn_InsertRef".
        /// </summary>
        class Control : IRibbonControl
        {
            public Control(string id) { Id = id; }
            public string Id { get; private set; }
        }

        /// <summary>The client's part: the references selected in it, its styles and name lists.</summary>
        class FakeClient : MarshalByRefObject, IEvleVoService
        {
            /// <summary>
            /// These fields are static because the tests set them on the type, not on the
            /// marshalled instance. Each getter serializes them at call time, so a change between
            /// two actions affects the next call.
            /// </summary>
            internal static Bibliography[] Selected;
            internal static Journal Style;
            public bool TestConnection() { return true; }
            public string GetSelectedBibliographies() { return EvleVoConvert.ConvertObject(Selected, typeof(Bibliography[])); }
            public string GetStyleByName(string styleName) { return EvleVoConvert.ConvertObject(Style, typeof(Journal)); }
            /// <summary>
            /// Ignores mode, so every style request gets the same Style as a lookup by name.
            /// </summary>
            public string GetStyle(GetStyleMode mode) { return GetStyleByName(null); }
            public string GetProofReadSetting() { return EvleVoConvert.ConvertObject(new ProofReadStyleSetting(), typeof(ProofReadStyleSetting)); }
            public string GetProperNounList() { return EvleVoConvert.ConvertObject(new ProperNoun[0], typeof(ProperNoun[])); }
            public string GetJournalName(string journalName, JournalNameType type) { return journalName; }
            public bool IsFindAbbr(string journalName, JournalNameType type) { return false; }
            public WindowHandle GetMainWindowHandle() { return IntPtr.Zero; }
            public string GetProduct() { return "client"; }
            public int AddInNumber() { return -1; }
            public void ActiveDocument(string documentStyles) { }
            /// <summary>
            /// Reports a single Running state.
            /// </summary>
            public string GetStateList() { return EvleVoConvert.ConvertObject(new[] { EvleVoRunstate.Running }, typeof(EvleVoRunstate[])); }
            public string GetVersion() { return "1.0"; }
            public bool CreateBibliography(string browserNameXVersion, string cookieValue, string url, string htmlString) { return false; }
            public bool GetSourceFileBySaveType(string savePageInfo) { return false; }
            public void ImportBibFile(string filePath) { }
            public int ImportBibliographies(string bibliographies) { return 0; }
            public string AutoImportBibliographies(string bibliographies, string wordName) { return bibliographies; }
            public string GetBibliography(Guid bibliographyId) { return null; }
            internal static Bibliography Edited;   // what the user saves when the add-in has the client edit a work
            /// <summary>
            /// A null Edited gives a null answer; otherwise the edited work is serialized as one
            /// Bibliography.
            /// </summary>
            public string EditBibliographyByBibliographyId(Guid bibliographyId) { return Edited == null ? null : EvleVoConvert.ConvertObject(Edited, typeof(Bibliography)); }
            public string GetCountryEnName(string countryName) { return null; }
            public string GetCityEnName(string cityName) { return null; }
            public string GetPublisherEnName(string publisherName) { return null; }
            public string GetGrantDrgreeUnitEnName(string grantDrgreeUnitName) { return null; }
            public int ProofReadNumber() { return 0; }
            public bool IsProofRead() { return false; }
            public bool BackgroundProofRead() { return false; }
            public void Proofread(string document, ProofreadMapping[] templetes, string[] argument, ProofreadMapping[] reports) { }
            public void IsShowInformaion(bool isShowInformation) { }
            public bool DownLoad() { return false; }
            /// <summary>
            /// A null lease means an infinite lifetime, so the marshalled object stays reachable
            /// for a whole test, however long Word takes.
            /// </summary>
            public override object InitializeLifetimeService() { return null; }
        }

        /// <summary>
        /// Runs StartClient once, when the class is first used and before any constructor; a second
        /// server channel on the same port could not be registered.
        /// </summary>
        static readonly object started = StartClient();
        readonly FakeClient client = new FakeClient();

        public OfficeAddinTests()
        {
            // Publishes this test's instance under the object URI that the add-in calls on the
            // channel's port.
            RemotingServices.Marshal(client, "EvleVoService.rem");
        }

        public void Dispose()
        {
            // Frees the URI so the next test's instance can be marshalled under the same name.
            RemotingServices.Disconnect(client);
        }
        /// <summary>
        /// Kept in a static field so the owned mutex object stays alive for the whole process.
        /// </summary>
        static System.Threading.Mutex running;

        static object StartClient()
        {
            // A running client holds the "EvleVo" mutex.
            running = new System.Threading.Mutex(true, "EvleVo");
            // A named HTTP server channel bound to loopback only, using the SOAP formatter for the
            // add-in's calls.
            IDictionary properties = new Hashtable();
            properties["name"] = "TestClientService";
            properties["port"] = 5197;
            properties["bindTo"] = IPAddress.Loopback.ToString();
            ChannelServices.RegisterChannel(new HttpServerChannel(properties, new SoapServerFormatterSinkProvider()), false);
            // Points the add-in at the port the channel listens on; both must stay equal.
            ShareDataRW.ClientServicesPort = 5197;
            // The add-in's insert threads live as long as Word; here they must not keep the test process alive.
            Service.ProcessorDelegate.IsBackground = true;
            WpsService.ProcessorDelegate.IsBackground = true;
            // The returned object has no use; it only gives the static field an initializer that
            // runs StartClient.
            return new object();
        }

        /// <summary>A numbered style: [n] Authors. Title. Media, Year.</summary>
        static Journal NumberedStyle()
        {
            // Items starting with a letter become fields and the rest fixed text: Authors, ". ",
            // Title, ". ", Media, ", ", Year, "." yields "Smith J. Alpha. Nature, 2001.".
            var template = new EditorGroups();
            foreach (var item in new[] { "Authors", ". ", "Title", ". ", "Media", ", ", "Year", "." })
            {
                bool field = char.IsLetter(item[0]);
                template.Add(new EditorGroup { Context = item, Type = field ? ItemType.Field : ItemType.Fixed_Char });
            }
            // Templates are nested by reference system, then language, then bibliography type.
            // General and "en" must match what Reference sets.
            var byType = new NFList<EditorGroups>();
            byType.Add(BibliographyType.General, template);
            var byLanguage = new NFList<NFList<EditorGroups>>();
            byLanguage.Add("en", byType);
            var list = new ReferenceList();
            list.CitationTempleate.Add(ReferenceSystem.CodeOrder, byLanguage);
            // Joins several authors of one work.
            list.AuthorFormat.Separater = ", ";
            var journal = new Journal();
            journal.General.StyleName = "Numbered";
            journal.General.RefSystem = ReferenceSystem.CodeOrder;
            journal.ReferenceList.Add("en", list);
            journal.ReferenceListFormat.FontSize = 10.5f;
            return journal;
        }

        /// <summary>
        /// LastName is the first space-separated word of the name ("Smith J" gives "Smith").
        /// Author-year citations show this part, e.g. "(Smith, 2001)".
        /// </summary>
        static Bibliography Reference(string author, string title, string media, int year)
        {
            return new Bibliography
            {
                BibliographyId = Guid.NewGuid(),
                Type = BibliographyType.General,
                Language = "en",
                Title = title,
                Media = media,
                Year = year,
                Authors = new[] { new Author { FullName = author, LastName = author.Split(' ')[0] } }
            };
        }

        [Fact]
        public void FieldDataSurvivesTheFieldCodeRoundTrip()
        {
            // The embedded quotes check that the serializer escapes and restores them.
            var bib = Reference("Smith J", "A \"quoted\" title", "Nature", 2001);
            var data = new FieldData
            {
                FieldID = Guid.NewGuid(),
                Bibliographys = new List<Bibliography> { bib },
                ShowModels = new List<ShowModel> { new ShowModel { BibId = bib.BibliographyId, IsShowAuthor = true, IsShowYear = true } }
            };
            // The field code carries the field id as 32 hex digits with no hyphens (the "N"
            // format).
            data.FieldCode = "ADDIN EvleVo.Ref." + data.FieldID.ToString("N");
            var parser = new JsonParser();
            FieldData back = parser.ParseToFieldData(parser.ParseToString(data));
            Assert.Equal(data.FieldCode, back.FieldCode);
            Assert.Equal("A \"quoted\" title", back.Bibliographys[0].Title);
            Assert.Equal("Smith J", back.Bibliographys[0].Authors[0].FullName);
            Assert.Equal(2001, back.Bibliographys[0].Year);
            Assert.True(back.ShowModels[0].IsShowYear);
            // Text that is not JSON gives null rather than an exception.
            Assert.Null(parser.ParseToFieldData("not json"));
        }

        [Fact]
        public void ReferenceListFollowsTheStyleTemplate()
        {
            // Passed by reference; RTFBuilder may write to it.
            string missing = null;
            var smith = Reference("Smith J", "Alpha", "Nature", 2001);
            // Numbers follow the array's order, so Smith is [1] and Li is [2].
            string rtf = new ReferenceListGenerator().RTFBuilder(new[] { smith, Reference("Li M", "Beta", "Cell", 2003) },
                NumberedStyle(), null, true, true, ref missing, "Numbered");
            var doc = new Word.Application().Documents.Add();
            // The RTF reaches Word through the clipboard, the same way the add-in pastes it.
            System.Windows.Forms.Clipboard.SetData(System.Windows.Forms.DataFormats.Rtf, rtf);
            doc.Content.Paste();
            // Each entry is a paragraph, so it ends with \r. The number prefix is followed
            // directly by the filled template.
            Assert.Equal("[1]Smith J. Alpha. Nature, 2001.\r[2]Li M. Beta. Cell, 2003.\r", doc.Content.Text);
            // Each entry is bookmarked _nf<id>: locating a citation goes there.
            object mark = "_nf" + smith.BibliographyId.ToString("N");
            // The bookmark covers the entry text but not its paragraph mark.
            Assert.Equal("[1]Smith J. Alpha. Nature, 2001.", doc.Bookmarks.Item(ref mark).Range.Text);
        }

        /// <summary>The in-text numbers of a field as the add-in writes them, for a style with Arabic numbers.</summary>
        class ArabicInTextNumbers : CorrectIntextBibIdBase
        {
            /// <summary>
            /// NumberFormat.Number gives plain Arabic digits for each number of a label.
            /// </summary>
            public override string MappingFromNumber(int number) { return NumberStringTool.MappingFromNumber(number, NumberFormat.Number); }
        }

        [Fact]
        public void CitationLabelListsEveryNumberOfAShortRun()
        {
            // The style joins runs of four or more as a range; a run of three is listed in full.
            var order = new InTextCodedOrder { CitationNumber = 4 };
            // Sorted, {5,1,2,3} is 1,2,3,5: the run 1–3 has three members, below CitationNumber 4,
            // so it is listed; 5 stands alone.
            Assert.Equal("[1,2,3,5]", new ArabicInTextNumbers().OrderedArrangementBibLogicId(new List<int> { 5, 1, 2, 3 }, order));
            // Sorted to 1,2,3,4, a run of four reaches the threshold and becomes a range.
            Assert.Equal("[1-4]", new ArabicInTextNumbers().OrderedArrangementBibLogicId(new List<int> { 4, 3, 2, 1 }, order));
        }

        /// <summary>Word calls its add-ins on its STA thread (the add-in's clipboard paste needs one).</summary>
        static void OnWordThread(Action action)
        {
            Exception error = null;
            // An exception on the thread would otherwise be lost, and the test would pass. It is
            // stored and rethrown wrapped after Join.
            var thread = new System.Threading.Thread(() => { try { action(); } catch (Exception e) { error = e; } });
            // The apartment must be set before Start.
            thread.SetApartmentState(System.Threading.ApartmentState.STA);
            thread.Start();
            thread.Join();
            if (error != null) throw new Exception("On Word's thread", error);
        }

        /// <summary>The user's part: answers the next message box shown on this thread.</summary>
        internal static void AnswerNextDialog(System.Windows.Forms.DialogResult answer)
        {
            // A WinForms timer ticks only on its creating thread while that thread pumps messages,
            // as a modal loop does. It must therefore be started on the dialog's thread, before
            // the blocking call.
            var timer = new System.Windows.Forms.Timer { Interval = 200 };
            timer.Tick += (sender, e) =>
            {
                foreach (System.Windows.Forms.Form form in System.Windows.Forms.Application.OpenForms)
                {
                    // Setting DialogResult on a modal form closes it. The timer keeps ticking
                    // until it finds a modal form, so one that never fires can answer a later
                    // dialog.
                    if (form.Modal) { timer.Stop(); form.DialogResult = answer; return; }
                }
            };
            timer.Start();
        }

        [Fact]
        public void InsertsTheClientsSelectionAndTurnsFieldsIntoText()
        {
            OnWordThread(InsertAndUnlink);
        }

        void InsertAndUnlink()
        {
            // Set before the add-in connects, so its first calls to the client already see them.
            FakeClient.Style = NumberedStyle();
            FakeClient.Selected = new[] { Reference("Smith J", "Alpha", "Nature", 2001), Reference("Li M", "Beta", "Cell", 2003) };
            var word = new Word.Application();
            Array custom = null;
            var addIn = new WordAddIn();
            addIn.OnConnection(word, Extensibility.ext_ConnectMode.ext_cm_Startup, null, ref custom);
            // Only this test calls OnStartupComplete, which starts the add-in's own service used
            // later for the pushed insert.
            addIn.OnStartupComplete(ref custom);
            Word.Document doc = word.Documents.Add();
            doc.Content.Text = "Known results";
            // End - 1 puts the caret before the document's last paragraph mark, just after "Known
            // results".
            word.Selection.Start = word.Selection.End = doc.Content.End - 1;

            // Nothing selected in the client: the add-in only turns to the client's window.
            Bibliography[] chosen = FakeClient.Selected;
            // With an empty selection, no field may be inserted. The chosen references are
            // restored for the real insert.
            FakeClient.Selected = new Bibliography[0];
            addIn.OnAction(new Control("btn_InsertRef"));
            Assert.Equal(0, doc.Fields.Count);
            FakeClient.Selected = chosen;

            addIn.OnAction(new Control("btn_InsertRef"));

            // The citation follows the text. The list follows as its own paragraphs, and an empty
            // last paragraph remains.
            Assert.Equal("Known results[1-2]\r[1]Smith J. Alpha. Nature, 2001.\r[2]Li M. Beta. Cell, 2003.\r\r", doc.Content.Text);
            // Field order: the shared store first, then the citation, then the list.
            Assert.Equal(3, doc.Fields.Count);
            Assert.Equal("ADDIN EvleVo.PublicStore", doc.Fields[1].Code.Text);
            Assert.StartsWith("ADDIN EvleVo.Ref.", doc.Fields[2].Code.Text);
            Assert.Equal("ADDIN EvleVo.Bib", doc.Fields[3].Code.Text);

            // btn_EditRef with the cursor in a list entry asks FieldProcess for that entry's reference.
            Type fieldProcess = typeof(WordAddIn).Assembly.GetType("EvleVo.KMS.Clients.OfficeAddin.FieldProcess");
            foreach (Bibliography bib in FakeClient.Selected)
            {
                Word.Range entry = doc.Content;
                // Find on a Range narrows that range to the match, so entry.Start lands inside the
                // list entry that holds the title.
                Word.Find find = entry.Find;
                find.Text = bib.Title + ". ";
                Assert.True(find.Execute());
                // A static method, called with the match start as both positions and null as the
                // third argument.
                var got = (Bibliography)fieldProcess.GetMethod("GetBibliographyInReferenceList").Invoke(null, new object[] { entry.Start, entry.Start, null });
                // A null result maps to Guid.Empty, so a miss fails as a value mismatch rather
                // than a NullReferenceException.
                Assert.Equal(bib.BibliographyId, got == null ? Guid.Empty : got.BibliographyId);
            }

            // Clearing the marks asks first (answered OK), then leaves the citations as plain text.
            AnswerNextDialog(System.Windows.Forms.DialogResult.OK);
            addIn.OnAction(new Control("btn_ClearFieldCode"));
            // The text stays as it was, and only one field remains.
            Assert.Equal("Known results[1-2]\r[1]Smith J. Alpha. Nature, 2001.\r[2]Li M. Beta. Cell, 2003.\r\r", doc.Content.Text);
            Assert.Equal(1, doc.Fields.Count);

            // The client's toolbar button: over loopback Remoting it asks for Word's window and pushes the selection.
            Word.Document pushed = word.Documents.Add();
            pushed.Content.Text = "Pushed";
            word.Selection.Start = word.Selection.End = pushed.Content.End - 1;
            // Builds a Remoting proxy from the add-in's service URL pattern and port. Nothing is
            // sent until a method is called.
            var office = (EvleVo.KMS.Clients.OfficeAddin.IOfficeService)Activator.GetObject(typeof(EvleVo.KMS.Clients.OfficeAddin.IOfficeService),
                string.Format(OfficeService.ServiceUrl, ShareDataRW.OfficeAddinServicesPort));
            // In this setup, the window handle comes back as zero.
            Assert.Equal(IntPtr.Zero, (IntPtr)office.GetActiveDocumentWindowHandle());
            office.Insert(EvleVoConvert.ConvertObject(FakeClient.Selected, typeof(Bibliography[])));
            // The push runs on the service's thread: wait for the list's text as well as its fields.
            for (int i = 0; i < 100 && (pushed.Fields.Count < 3 || !pushed.Content.Text.Contains("[2]Li M.")); i++) System.Threading.Thread.Sleep(100);
            Assert.StartsWith("Pushed[1-2]\r[1]Smith J.", pushed.Content.Text);

            // From 30 citations on, a new one is numbered in place; cited ahead of them all, it is the document's first field.
            var thirty = new List<Bibliography>();
            // Thirty works Author0 A to Author29 A, with years 2000 to 2029.
            for (int i = 0; i < 30; i++) thirty.Add(Reference("Author" + i + " A", "Title" + i, "Media", 2000 + i));
            FakeClient.Selected = thirty.ToArray();
            Word.Document many = word.Documents.Add();
            many.Content.Text = "Known results";
            word.Selection.Start = word.Selection.End = many.Content.End - 1;
            addIn.OnAction(new Control("btn_InsertRef"));
            FakeClient.Selected = new[] { Reference("Smith J", "Alpha", "Nature", 2001) };
            // Caret at position 0, so the new citation comes before all thirty.
            word.Selection.Start = word.Selection.End = 0;
            AnswerNextDialog(System.Windows.Forms.DialogResult.OK);   // a failed insert reports in a message box
            addIn.OnAction(new Control("btn_InsertRef"));
            // Numbered in place: the new citation gets 31, not 1, and the existing label [1-30] is
            // unchanged.
            Assert.StartsWith("[31]Known results[1-30]\r", many.Content.Text);
            // The new work is appended as entry 31, after entry 30.
            Assert.EndsWith("[30]Author29 A. Title29. Media, 2029.\r[31]Smith J. Alpha. Nature, 2001.\r\r", many.Content.Text);

            // Host shutdown ends the add-in's work for this Word instance.
            addIn.OnDisconnection(Extensibility.ext_DisconnectMode.ext_dm_HostShutdown, ref custom);
        }

        /// <summary>An author-year style: (Authors, Year) in the text, the list entries as in NumberedStyle.</summary>
        static Journal AuthorYearStyle()
        {
            // Starts from NumberedStyle, so list entries use the same template. The same template
            // object is also registered under AuthorYear.
            Journal journal = NumberedStyle();
            journal.General.RefSystem = ReferenceSystem.AuthorYear;
            ReferenceList list = journal.ReferenceList["en"];
            list.CitationTempleate.Add(ReferenceSystem.AuthorYear, list.CitationTempleate[ReferenceSystem.CodeOrder]);
            // ", " separates author from year and "; " separates works, giving "(Smith, 2001; Li,
            // 2003)".
            journal.AuthorYearInText.Add("en", new InTextAuthorYear { AuthorYearSeparater = ", " });
            journal.AuthorYearGeneral.MutilRefSeparater = "; ";
            return journal;
        }

        /// <summary>Word with the add-in on a saved document of the text. Word starts the add-in's service once in a process
        /// (InsertsTheClientsSelectionAndTurnsFieldsIntoText does): only the document event is hooked here.</summary>
        static Word.Document OpenWithAddIn(Word.Application word, string text, out WordAddIn addIn)
        {
            Array custom = null;
            addIn = new WordAddIn();
            addIn.OnConnection(word, Extensibility.ext_ConnectMode.ext_cm_Startup, null, ref custom);
            // Binds the handler by method name on a new WordAddInAssistant; renaming that method
            // makes CreateDelegate throw here.
            word.DocumentChange += (Word.ApplicationEvents4_DocumentChangeEventHandler)Delegate.CreateDelegate(
                typeof(Word.ApplicationEvents4_DocumentChangeEventHandler), new WordAddInAssistant(), "WordApplication_DocumentChange");
            // The document comes from a file written with the text, which is deleted once Word has
            // opened it.
            string file = System.IO.Path.GetTempFileName();
            System.IO.File.WriteAllText(file, text);
            Word.Document doc = word.Documents.Open(file);
            System.IO.File.Delete(file);
            return doc;
        }

        [Fact]
        public void InsertingSeveralWorksCitesThemInTheSelectedOrder()
        {
            OnWordThread(() =>
            {
                FakeClient.Style = AuthorYearStyle();
                Bibliography smith = Reference("Smith J", "Alpha", "Nature", 2001);
                FakeClient.Selected = new[] { smith, Reference("Li M", "Beta", "Cell", 2003) };
                var word = new Word.Application();
                WordAddIn addIn;
                Word.Document doc = OpenWithAddIn(word, "Known results", out addIn);
                word.Selection.Start = word.Selection.End = doc.Content.End - 1;

                // Both works go into one citation, in the order the client lists them.
                addIn.OnAction(new Control("btn_InsertRef"));

                Assert.StartsWith("Known results(Smith, 2001; Li, 2003)\r", doc.Content.Text);

                // Another Smith 2001 cited ahead of them: the later citation keeps its order.
                FakeClient.Selected = new[] { Reference("Smith J", "Gamma", "Nature", 2001) };
                word.Selection.Start = word.Selection.End = 0;
                addIn.OnAction(new Control("btn_InsertRef"));
                Assert.Contains("(Smith, 2001B; Li, 2003)", doc.Content.Text);
                // The add-in's year text asked for one of the two Smith 2001 works is the one it gives that work.
                var memory = (MemoryDataProcessor)typeof(Globals).GetField("MemoryDataProcessor", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic).GetValue(null);
                List<MemoryData> same = null;
                // same is filled by reference with the records that share this author and year.
                string year = memory.GenerateAuthorYearDispText(smith.BibliographyId, "2001", SameAuthorYearAppedSuffix.AppedUper, ref same);
                // The text returned must equal the year text stored for Smith's record in that
                // group.
                Assert.Equal(same.Find(m => m.BibliographyID == smith.BibliographyId).PublishYearDisplayText, year);
            });
        }

        /// <summary>Opens the citation editor; the user's steps run on it once it shows, and end with its OK.</summary>
        static void InCitationEditor(Action open, Action<EditBibilography, System.Windows.Forms.ListView> steps)
        {
            Exception error = null;
            // The timer ticks inside the editor's modal loop while open() blocks. It acts on the
            // first visible EditBibilography.
            var timer = new System.Windows.Forms.Timer { Interval = 200 };
            timer.Tick += (sender, e) =>
            {
                foreach (System.Windows.Forms.Form form in System.Windows.Forms.Application.OpenForms)
                {
                    if (!(form is EditBibilography) || !form.Visible) continue;
                    timer.Stop();
                    // The steps' exceptions are caught so OK is always clicked and the editor
                    // closes. Otherwise open() would never return.
                    try { steps((EditBibilography)form, Field<System.Windows.Forms.ListView>(form, "listView")); }
                    catch (Exception ex) { error = ex; }
                    Field<System.Windows.Forms.Button>(form, "btnOK").PerformClick();
                    return;
                }
            };
            timer.Start();
            open();
            // Rethrown only after open() has returned, with the add-in's action complete.
            if (error != null) throw new Exception("In the citation editor", error);
        }

        static T Field<T>(object form, string name)
        {
            // Reads a non-public instance field by name; a renamed control gives null from
            // GetField and an exception here.
            return (T)form.GetType().GetField(name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(form);
        }

        /// <summary>A click on a row of the editor's list.</summary>
        static void Click(System.Windows.Forms.ListView list, int row)
        {
            // Clearing first leaves exactly one selected row, as a plain click does.
            list.SelectedItems.Clear();
            list.Items[row].Selected = true;
        }

        [Fact]
        public void AWorkEditedInOneCitationReachesItsOtherCitations()
        {
            OnWordThread(() =>
            {
                FakeClient.Style = AuthorYearStyle();
                Bibliography smith = Reference("Smith J", "Alpha", "Nature", 2001), li = Reference("Li M", "Beta", "Cell", 2003);
                var word = new Word.Application();
                WordAddIn addIn;
                // Li is cited at the end first; then Smith and Li are cited at position 5, just
                // after "First".
                Word.Document doc = OpenWithAddIn(word, "First. Second.", out addIn);
                word.Selection.Start = word.Selection.End = doc.Content.End - 1;
                FakeClient.Selected = new[] { li };
                addIn.OnAction(new Control("btn_InsertRef"));
                word.Selection.Start = word.Selection.End = 5;
                FakeClient.Selected = new[] { smith, li };
                addIn.OnAction(new Control("btn_InsertRef"));

                // In the first citation Li's work is edited in the client.
                FakeClient.Edited = (Bibliography)li.Clone();
                FakeClient.Edited.Title = "Beta revised";
                // Start + 2 puts the caret inside the first citation's shown text, which
                // btn_EditRef needs to find the field.
                word.Selection.Start = word.Selection.End = doc.Fields[1].Result.Start + 2;
                InCitationEditor(() => addIn.OnAction(new Control("btn_EditRef")), (editor, list) =>
                {
                    // Row 1 is Li, the second work of that citation.
                    Click(list, 1);
                    Field<System.Windows.Forms.Button>(editor, "btnEdit").PerformClick();
                });
                // Reset so later edit requests get null.
                FakeClient.Edited = null;

                // The third field's stored data carries the new title, so the edit reached a
                // citation other than the one edited.
                Assert.Equal("Beta revised", new JsonParser().ParseToFieldData(doc.Fields[3].Data).Bibliographys[0].Title);
                // The list has no number prefixes in this style; Li's entry, with its new title,
                // comes before Smith's.
                Assert.EndsWith("\rLi M. Beta revised. Cell, 2003.\rSmith J. Alpha. Nature, 2001.\r\r", doc.Content.Text);
            });
        }

        /// <summary>"First." with one citation of Smith 2001 and Li 2003, edited in the citation editor by the steps: the document's text after.</summary>
        static string EditedCitationOfSmithAndLi(Action<EditBibilography, System.Windows.Forms.ListView> steps)
        {
            FakeClient.Style = AuthorYearStyle();
            var word = new Word.Application();
            WordAddIn addIn;
            Word.Document doc = OpenWithAddIn(word, "First.", out addIn);
            // Position 5 is just after "First", before the period.
            word.Selection.Start = word.Selection.End = 5;
            FakeClient.Selected = new[] { Reference("Smith J", "Alpha", "Nature", 2001), Reference("Li M", "Beta", "Cell", 2003) };
            addIn.OnAction(new Control("btn_InsertRef"));
            // Caret inside the citation's text, so btn_EditRef opens the editor for it.
            word.Selection.Start = word.Selection.End = doc.Fields[1].Result.Start + 2;
            InCitationEditor(() => addIn.OnAction(new Control("btn_EditRef")), steps);
            return doc.Content.Text;
        }

        [Fact]
        public void AuthorHiddenOnAMovedRowIsHiddenForThatRowsWork()
        {
            // Li's row (1) moves to the top, and its author is hidden: "(2003; Smith, 2001)".
            OnWordThread(() => Assert.StartsWith("First(2003; Smith, 2001).", EditedCitationOfSmithAndLi((editor, list) =>
            {
                Click(list, 1);
                Field<System.Windows.Forms.Button>(editor, "btnMoveUp").PerformClick();
                Field<System.Windows.Forms.CheckBox>(editor, "cboxAuthor").Checked = false;
            })));
        }

        [Fact]
        public void PageTypedForTheWorkLeftInACitationIsShown()
        {
            // Smith's work is taken out of the citation; Li's, left alone, is cited at page 12.
            OnWordThread(() => Assert.StartsWith("First(Li, 2003): 12.", EditedCitationOfSmithAndLi((editor, list) =>
            {
                // Row 0 is Smith; after the deletion, Li's row remains and gets page ": 12".
                Click(list, 0);
                Field<System.Windows.Forms.Button>(editor, "btnDelete").PerformClick();
                Field<System.Windows.Forms.CheckBox>(editor, "cboxPage").Checked = true;
                Field<System.Windows.Forms.TextBox>(editor, "txtPage").Text = ": 12";
            })));
        }
    }

    /// <summary>Proofreading a document's references: what the client does with the add-in's Proofread call.</summary>
    [Collection("Database")]
    public class ProofreadJobTests : IDisposable
    {
        /// <summary>
        /// Path of the copied database in the current user's data folder.
        /// </summary>
        readonly string database;

        public ProofreadJobTests()
        {
            // Ensures a current user, whose id chooses the data folder.
            if (EvleVo.KMS.Clients.Configuration.UserContext.Current == null)
                EvleVo.KMS.Clients.Configuration.UserContext.Current = new User { UserId = Guid.NewGuid() };
            database = System.IO.Path.Combine(EvleVo.KMS.Clients.Configuration.ConfigurationTools.GetUserData(EvleVo.KMS.Clients.Configuration.UserContext.Current.UserId), "Database.nfdb");
            // Copies the prepared database from the test output's Data folder, overwriting any
            // earlier copy.
            System.IO.File.Copy(System.IO.Path.Combine(System.IO.Path.GetDirectoryName(typeof(ProofreadJobTests).Assembly.Location), "Data", "Database.nfdb"), database, true);
        }

        public void Dispose()
        {
            // Deletes the whole folder holding the database, recursively.
            System.IO.Directory.Delete(System.IO.Path.GetDirectoryName(database), true);
        }

        [Fact]
        public void ProofreadRequestIsQueuedWithItsReports()
        {
            // The work must exist in the database before a proofread row can link to it.
            var bib = new Bibliography { BibliographyId = Guid.NewGuid(), Title = "Alpha", Url = "http://127.0.0.1:1/alpha" };
            new EvleVo.KMS.Clients.Business.BibliographyBLL().Create(bib, new Folder());
            var template = new EditorGroups();
            // A template with the Url field only.
            template.Add(new EditorGroup { Context = "Url", Type = ItemType.Field });
            var proofRead = new EvleVo.KMS.Clients.Model.ProofRead { ProofReadId = Guid.NewGuid(), FilePath = "/tmp/paper.doc", FileName = "paper", ProofReadState = ProofReadState.Doing, ReadState = EvleVo.KMS.Clients.Model.ReadState.Notread, SubmitDate = DateTime.Now };
            var bll = new EvleVo.KMS.Clients.Business.ProofReadBLL();
            // Both dictionaries are keyed by the work's id: its template and its list text
            // "[1]Alpha.".
            bll.CreateProofRead(proofRead, new Dictionary<Guid, EditorGroups> { { bib.BibliographyId, template } }, new Dictionary<Guid, string> { { bib.BibliographyId, "[1]Alpha." } });

            // The background proofreader takes it next.
            EvleVo.KMS.Clients.Model.ProofRead queued = bll.GetProofReadByProofReadState();
            Assert.Equal("paper", queued.FileName);
            // The link row ties the work to the queued proofread.
            Assert.Equal(bib.BibliographyId, bll.GetBibliographyXProofReadBYProofReadId(queued.ProofReadId)[0].BiliographyId);
        }

        [Fact]
        public void UrlCheckProbesTheCheckHostFirst()
        {
            var probed = new List<string>();
            // Records each probed URL. Only the reference's own address would answer Success;
            // every other URL answers Error.
            EvleVo.KMS.Clients.Business.BackgroundProofRead.OnCheckHost = (url, retry, timeout, wait) => { probed.Add(url); return url == "http://127.0.0.1:1/alpha" ? EvleVo.KMS.Clients.Business.CheckUrlMode.Success : EvleVo.KMS.Clients.Business.CheckUrlMode.Error; };
            try
            {
                // The first probe, of the check host, answers Error, so CheckURL returns Error
                // without probing the reference.
                Assert.Equal(EvleVo.KMS.Clients.Business.CheckUrlMode.Error, new EvleVo.KMS.Clients.Business.BackgroundProofRead().CheckURL("http://127.0.0.1:1/alpha"));
                // The host of the CheckHost setting answers nothing here: the reference's own address is not probed.
                Assert.DoesNotContain("http://127.0.0.1:1/alpha", probed);
                // Exactly one probe: the check host's.
                Assert.Single(probed);
            }
            finally
            {
                // Cleared in finally so later tests use the default check.
                EvleVo.KMS.Clients.Business.BackgroundProofRead.OnCheckHost = null;
            }
        }
    }
}
