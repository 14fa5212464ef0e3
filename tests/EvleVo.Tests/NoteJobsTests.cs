/*
 * Drives notes, knowledge cards, templates and PDF notes through the WinForms controls and BLL
 * classes, against a fresh copy of a sample database for each test. The constructor copies
 * Data/Database.nfdb into the current user's data folder and makes a temp input folder; Dispose
 * deletes both, so each test starts from the sample. Private handlers and fields are reached by
 * reflection through Field and Call, and Answering closes message boxes from a timer so that modal
 * boxes do not block the test. The "Database" collection keeps xUnit from running these tests in
 * parallel with other classes in that collection.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using EvleVo.KMS.Clients;
using EvleVo.KMS.Clients.Business;
using EvleVo.KMS.Clients.Configuration;
using EvleVo.KMS.Clients.HTMLEdit;
using EvleVo.KMS.Clients.Model;
using EvleVo.KMS.Clients.UI;
using EvleVo.KMS.Clients.UI.Controls;
using Ixririo.EvleVo.Model;
using Xunit;
using Bibliography = EvleVo.KMS.Clients.Model.Bibliography;
using File = System.IO.File;
using Folder = Ixririo.EvleVo.Model.Folder;
using KnowledgeCard = EvleVo.KMS.Clients.Model.KnowledgeCard;
using KnowledgeCardFolder = EvleVo.KMS.Clients.Model.KnowledgeCardFolder;
using Note = Ixririo.EvleVo.Model.Note;
using Template = EvleVo.KMS.Clients.UI.Template;
using Application = System.Windows.Forms.Application;

namespace EvleVo.Tests
{
    /// <summary>Notes, knowledge cards, templates and PDF notes through the controls and dialogs the main window shows.</summary>
    [Collection("Database")]
    public class NoteJobsTests : IDisposable
    {
        /// <summary>
        /// database is the path of the copied database file, whose folder is removed in Dispose;
        /// inputs is a per-test temp folder for the files the tests write.
        /// </summary>
        readonly string database, inputs;

        public NoteJobsTests()
        {
            // The user is created only when none is set yet; the data folder below is derived from
            // whichever user is current.
            if (UserContext.Current == null)
                UserContext.Current = new User { UserId = Guid.NewGuid(), Username = "jobs" };
            database = Path.Combine(ConfigurationTools.GetUserData(UserContext.Current.UserId), "Database.nfdb");
            // Overwrite is true, so a copy left in the user folder is replaced by the sample.
            File.Copy(Path.Combine(Path.GetDirectoryName(typeof(NoteJobsTests).Assembly.Location), "Data", "Database.nfdb"), database, true);
            inputs = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "notejobs" + Guid.NewGuid().ToString("N"))).FullName;
        }

        public void Dispose()
        {
            // Deleting the database's directory removes the whole user data folder, including the
            // note files the tests write there.
            Directory.Delete(Path.GetDirectoryName(database), true);
            Directory.Delete(inputs, true);
        }

        static Bibliography Reference(string title)
        {
            // A new reference with a fresh id, year 2021 and version 1, stored through
            // BibliographyBLL in an empty Folder; its title is what the tests check against.
            Bibliography bibliography = new Bibliography(Guid.NewGuid()) { Title = title, Year = 2021, DateCreated = DateTime.Now, Version = 1 };
            new BibliographyBLL().Create(bibliography, new Folder());
            return bibliography;
        }

        static T Field<T>(object owner, string name)
        {
            // Looks up a non-public instance field on the runtime type by name; an unknown name
            // makes GetField return null, and the call then throws, failing the test.
            return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner);
        }

        static void Call(object owner, string name, params object[] args)
        {
            // With no arguments it passes (null, EventArgs.Empty), the shape of an event handler,
            // so click handlers such as btnSave_Click can be run directly; other methods get the
            // arguments as given.
            owner.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(owner, args.Length == 0 ? new object[] { null, EventArgs.Empty } : args);
        }

        /// <summary>Runs the action, answering OK (or the answer given) to each message box it shows; gives the boxes' texts.</summary>
        static List<string> Answering(Action action, DialogResult answer = DialogResult.OK)
        {
            List<string> texts = new List<string>();
            // A WinForms timer ticks on the UI thread's message loop, which a modal box keeps
            // running, so the ticks fire while action is still blocked in the box.
            using (Timer timer = new Timer { Interval = 100 })
            {
                timer.Tick += delegate
                {
                    foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name.Contains("MessageBox")).ToList())
                    {
                        // A box's text is taken from every private string field of its form,
                        // joined with "|", so tests match on Contains, not equality.
                        texts.Add(string.Join("|", box.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic).Where(f => f.FieldType == typeof(string)).Select(f => f.GetValue(box))));
                        // Setting DialogResult on a shown modal form closes it with that answer;
                        // forms are found by a type name containing "MessageBox".
                        box.DialogResult = answer;
                    }
                };
                // The timer is disposed when action returns, so boxes shown after that are no
                // longer answered.
                timer.Start();
                action();
            }
            return texts;
        }

        [Fact]
        public void NotesAreWrittenAndCardsImportedAndNamed()
        {
            // A new note typed into the reference's note editor is packed into its .nf file and listed.
            Bibliography bib = Reference("Sparse solvers");
            using (Form form = new Form())
                Call(NewNoteTyped(form, bib, "First line\r\nSecond <line>"), "btnSave_Click");
            // Exactly one note must now belong to the reference.
            Note note = BuinessSpace.BLLNote.GetNotesByBibliographyId(bib.BibliographyId).Single();
            using (MemoryStream content = new MemoryStream())
            {
                // The "content.html" entry of the note's .nf file is read into the stream; typed
                // lines become <p> elements and < and > are escaped.
                NoteNativeMethods.LoadNoteContent(Path.Combine(ConfigurationTools.GetUserNoteData(UserContext.Current.UserId), note.NoteId + ".nf"), "content.html", content);
                Assert.Contains("<p>First line</p><p>Second &lt;line&gt;</p>", Encoding.UTF8.GetString(content.ToArray()));
            }

            // Two files imported as cards into the selected folder: an empty path is refused first.
            KnowledgeCardFolder folder = new KnowledgeCardFolder { FolderId = Guid.NewGuid(), FolderName = "Chapter 2" };
            BuinessSpace.BLLKnowledgeCardFolder.AddKnowledgeCardFolder(folder, null);
            // The import puts cards into the selected card node, so the folder is selected first.
            EvleVoApplication.Application.SelectedCardNode = folder;
            File.WriteAllText(Path.Combine(inputs, "idea.txt"), "Precondition first.");
            // An 8-by-8 bitmap saved as PNG gives a picture file for the second card.
            new System.Drawing.Bitmap(8, 8).Save(Path.Combine(inputs, "figure.png"), System.Drawing.Imaging.ImageFormat.Png);
            List<string> shown = new List<string>();
            // The paths run in order: empty, text, picture; each is tried in a new dialog, so
            // shown[0] is the refusal of the empty path.
            foreach (string path in new[] { "", Path.Combine(inputs, "idea.txt"), Path.Combine(inputs, "figure.png") })
                using (ImportKnowledgeCard import = new ImportKnowledgeCard())
                {
                    Field<TextBox>(import, "txtURL").Text = path;
                    shown.AddRange(Answering(() => Call(import, "btnSure_Click")));
                }
            Assert.Contains("请输入正确文件地址", shown[0]);
            Assert.Equal(2, shown.Count(s => s.Contains("成功导入1条")));
            List<KnowledgeCard> cards = BuinessSpace.BLLKnowledgeCard.GetKnowledgeCardsByNoDel().Where(c => c.FolderId == folder.FolderId).OrderBy(c => c.CardName).ToList();
            // A card is named after its file without the extension; ordering by name puts "figure"
            // first, so cards[0] is the picture card and cards[1] the text card.
            Assert.Equal(new[] { "figure", "idea" }, cards.Select(c => c.CardName));
            Assert.Equal((int)KnowledgeCardFileTypeEnum.Pic, cards[0].CardType);
            // A text card's content is stored at GetFilePath plus ".txt".
            Assert.Equal("Precondition first.", File.ReadAllText(BuinessSpace.BLLKnowledgeCard.GetFilePath(cards[1].CardId) + ".txt"));

            // The card's properties: an empty name is refused, a new name, tags and remarks are kept.
            KnowledgeCardDetail detail = new KnowledgeCardDetail { KnowledgeCardSouce = cards[0] };
            // A single space counts as an empty name, so whitespace alone is refused.
            Field<TextBox>(detail, "txtName").Text = " ";
            Assert.Contains("卡片名称不能为空", Answering(() => Call(detail, "save_Click")).Single());
            Field<TextBox>(detail, "txtName").Text = "Solver diagram";
            Field<TextBox>(detail, "txtTags").Text = "figure;solver";
            Call(detail, "save_Click");
            KnowledgeCard saved = BuinessSpace.BLLKnowledgeCard.GetKnowledgeCardModel(cards[0].CardId);
            Assert.Equal("Solver diagram", saved.CardName);
            // Tags are stored as typed, semicolons included.
            Assert.Equal("figure;solver", saved.Tags);
        }

        [Fact]
        public void NewNoteKeptEditingAfterCancelIsSavedAsNew()
        {
            // Cancel on a typed new note, answered 取消 to keep editing, then 保存: the note is stored.
            Bibliography bib = Reference("Kept editing");
            using (Form form = new Form())
            {
                HTMLEditControl editor = NewNoteTyped(form, bib, "Draft");
                // Exactly one box must appear on cancel; answering Cancel keeps the editor open
                // with the draft.
                Assert.Single(Answering(() => Call(editor, "btnCancel_Click"), DialogResult.Cancel));
                Call(editor, "btnSave_Click");
            }
            // The stored title is the "Note-" plus reference title set by NewNoteTyped.
            Assert.Equal("Note-Kept editing", BuinessSpace.BLLNote.GetNotesByBibliographyId(bib.BibliographyId).Single().Title);
        }

        [Fact]
        public void NoteThatCannotBePackedIsNotStoredAndStaysInTheEditor()
        {
            // The note folder takes no file (it leads into /proc), so packing fails on 保存.
            Bibliography bib = Reference("Unpacked");
            // The note folder is deleted and replaced by a symbolic link to /proc made with the ln
            // command, so this test needs ln on the machine.
            string notes = ConfigurationTools.GetUserNoteData(UserContext.Current.UserId);
            Directory.Delete(notes, true);
            System.Diagnostics.Process.Start("ln", "-s /proc \"" + notes + "\"").WaitForExit();
            try
            {
                using (Form form = new Form())
                {
                    HTMLEditControl editor = NewNoteTyped(form, bib, "Draft");
                    // Saving must show one failure box and leave the typed draft in the editor's
                    // text box.
                    Assert.Contains("笔记数据保存失败", Answering(() => Call(editor, "btnSave_Click")).Single());
                    Assert.Equal("Draft", Field<TextBox>(editor.HTMLEditorCore, "standInView").Text);
                }
                Assert.Empty(BuinessSpace.BLLNote.GetNotesByBibliographyId(bib.BibliographyId));
            }
            finally
            {
                Directory.Delete(notes);
            }
        }

        /// <summary>The reference's note editor, shown in form, on a new note "Note-" + its title with text typed in.</summary>
        static HTMLEditControl NewNoteTyped(Form form, Bibliography bib, string text)
        {
            // The editor is docked in a shown form so it has a window before its properties are
            // set.
            HTMLEditControl editor = new HTMLEditControl { Dock = DockStyle.Fill };
            form.Controls.Add(editor);
            form.Show();
            editor.bib = bib;
            editor.CurrentNote = new Note { Title = "Note-" + bib.Title };
            // IsCreate marks the note as new, so saving stores it rather than updating an existing
            // note.
            editor.IsCreate = true;
            editor.EditDocumentPath = "about:blank";
            // The typed text goes into the core's standInView text box, the field the save and the
            // tests read.
            Field<TextBox>(editor.HTMLEditorCore, "standInView").Text = text;
            return editor;
        }

        [Fact]
        public void CardFoldersNamedUncategorizedOrTooLongAreRenamedWithinFiftyCharacters()
        {
            // New top-level card folders (the 知识卡片 tab's 新建文件夹): "未分类" is the tree's own node, names keep 50 characters.
            string name = new string('a', 60);
            // Typed in order: "未分类", then the same 60-character name three times.
            foreach (string typed in new[] { "未分类", name, name, name })
                BuinessSpace.BLLKnowledgeCardFolder.AddKnowledgeCardFolder(new KnowledgeCardFolder { FolderId = Guid.NewGuid(), FolderName = typed }, null);
            // The first long name is cut to 50 characters; the next two are cut to 47 plus "(1)"
            // and "(2)", still 50; "未分类" becomes "未分类(1)". Ordinal order puts "(" before "a" and
            // Chinese after ASCII. The equality also means the sample holds no other card folders.
            Assert.Equal(new[] { name.Substring(0, 47) + "(1)", name.Substring(0, 47) + "(2)", name.Substring(0, 50), "未分类(1)" },
                BuinessSpace.BLLKnowledgeCardFolder.GetKnowledgeCaredFolders().Select(f => f.FolderName).OrderBy(n => n, StringComparer.Ordinal));
        }

        [Fact]
        public void UserTemplatesAreAddedListedAndDeleted()
        {
            string report = Path.Combine(inputs, "Report.dotx"), wrong = Path.Combine(inputs, "Report.txt");
            File.WriteAllText(report, "template");
            File.WriteAllText(wrong, "text");
            List<string> shown = new List<string>();
            // The entries are: empty path, .txt path, a valid .dotx, and an empty name with a
            // valid path; only the first two show boxes, so the count is 2.
            foreach (string[] entry in new[] { new[] { "Journal", "" }, new[] { "Journal", wrong }, new[] { "Journal", report }, new[] { "", report } })
                using (AddTemplate add = new AddTemplate())
                {
                    Field<TextBox>(add, "txtName").Text = entry[0];
                    Field<TextBox>(add, "txtPath").Text = entry[1];
                    shown.AddRange(Answering(() => Call(add, "ok_Click")));
                }
            Assert.Contains("找不到模板文件", shown[0]);
            Assert.Contains("模板文件应为", shown[1]);
            Assert.Equal(2, shown.Count);

            using (Template window = new Template())
            {
                window.Show();
                Call(window, "loadSelectItemData", "userDefinedTemplate");
                ListView list = Field<ListView>(window, "lsv");
                // The empty-name entry is listed as "Report", taken from its file name.
                Assert.Equal(new[] { "Journal", "Report" }, list.Items.Cast<ListViewItem>().Select(i => i.Text).OrderBy(t => t));
                ListViewItem journal = list.Items.Cast<ListViewItem>().Single(i => i.Text == "Journal");
                // An item's Name holds the path of its template file.
                Assert.True(File.Exists(journal.Name));
                journal.Selected = true;
                // The window's delete asks first; the answer OK deletes the file and its record.
                Answering(() => Call(window, "删除ToolStripMenuItem_Click"));
                Assert.False(File.Exists(journal.Name));
                Assert.Equal(new[] { "Report" }, new TemplateBLL().getUserTempFromLocalData().Select(t => t.TemplateName));
                // The remaining Report file is removed by the path held in its item's Name.
                File.Delete(list.Items.Cast<ListViewItem>().Single().Name);
            }

            // Note templates the sync brings are kept by id; new user ids start at 10001.
            NoteTemplateBLL noteTemplates = new NoteTemplateBLL();
            noteTemplates.CreateTemplate(new NoteTemplate { Id = 7, Title = "Reading notes", Content = "{\\rtf1 x}", Description = "", CreateDate = DateTime.Now, ModifyDate = DateTime.Now, IsUsed = 1 });
            // isCopy finds the title even with spaces around it, so names are compared after
            // trimming.
            Assert.True(noteTemplates.isCopy(" Reading notes "));
            Assert.Equal("Reading notes", noteTemplates.GetTemplateById(7).Title);
            // With only id 7 stored, the next user id is 10001.
            Assert.Equal(10001, noteTemplates.GetNewId());

            // System and note templates of the local server (its --templates list), fetched as the window and the sync do.
            File.WriteAllText(Path.Combine(inputs, "journal.dotx"), "journal");
            File.WriteAllText(Path.Combine(inputs, "thesis.dotx"), "thesis");
            File.WriteAllText(Path.Combine(inputs, "note.txt"), "问题：");
            File.SetLastWriteTime(Path.Combine(inputs, "note.txt"), DateTime.Now.AddMinutes(1));
            File.WriteAllText(Path.Combine(inputs, "templates.txt"), "system\t1\t2\t\tjournal.dotx\tJournal paper\nsystem\t2\t3\t\tthesis.dotx\tThesis\nnote\t11\t1\t\tnote.txt\t阅读笔记\tquestions\n");
            int port = TestServer.FreePort();
            // The sync and note-template URLs point at the local server's port; {0} in the note
            // URL takes the timestamp.
            TestServer.Setting("Synchronization", "http://127.0.0.1:" + port + "/");
            TestServer.Setting("NoteTemplateSys", "http://127.0.0.1:" + port + "/NoteTemplateSys.ashx?timestamp={0}");
            // The server serves templates.txt from the inputs folder and signs in user "jobs" with
            // password "pw".
            System.Diagnostics.Process server = TestServer.Start(string.Format("--data \"{0}\" --user jobs:pw --templates \"{0}\" --port {1} --licence-port 0", inputs, port), port);
            try
            {
                // SignIn gives the session id that the window and down use.
                UserContext.SessionId = new EvleVo.KMS.Clients.SynchronizeProcess().SignIn("jobs", "pw");
                using (Template window = new Template())
                {
                    window.Show();
                    Call(window, "loadSelectItemData", "journalTemplate");
                    ListViewItem journal = Field<ListView>(window, "lsv").Items.Cast<ListViewItem>().Single();
                    // Before download, an item shows the server's title as its Text and the
                    // template id "1" as its Name.
                    Assert.Equal(new[] { "Journal paper", "1" }, new[] { journal.Text, journal.Name });
                    // Downloaded, it is kept as a local system template and listed by its file.
                    Call(window, "down", UserContext.SessionId, journal.Name, journal.ForeColor, journal.SubItems[1].Text, false);
                    journal = Field<ListView>(window, "lsv").Items.Cast<ListViewItem>().Single();
                    // After download, the item's Name is the local file path, whose content is the
                    // server's "journal" file.
                    Assert.Equal("journal", File.ReadAllText(journal.Name));
                    File.Delete(journal.Name);
                }
                // The first sync brings template 11 and reports true; a second sync finds nothing
                // new and reports false.
                Assert.True(NoteTemplateSny.Process());
                Assert.Equal("阅读笔记", noteTemplates.GetTemplateById(11).Title);
                Assert.False(NoteTemplateSny.Process());
            }
            finally
            {
                // The server is killed, the settings are cleared and the session is dropped even
                // when an assert fails, so later tests do not reach the server.
                server.Kill();
                server.WaitForExit();
                TestServer.Setting("Synchronization", null);
                TestServer.Setting("NoteTemplateSys", null);
                UserContext.SessionId = null;
            }
        }

        /// <summary>A PDF of two pages with a line of text each.</summary>
        static void WritePdf(string path)
        {
            // Objects are numbered by position plus one: 1 catalog, 2 page tree, 3 font; each page
            // adds a page object and its content stream.
            List<string> objects = new List<string> { "<< /Type /Catalog /Pages 2 0 R >>", "<< /Type /Pages /Kids [4 0 R 6 0 R] /Count 2 >>", "<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica >>" };
            foreach (string line in new[] { "Page one", "Page two" })
            {
                string text = "BT /F1 18 Tf 72 720 Td (" + line + ") Tj ET";
                // When the first page is added the list holds 3 objects, so the page is object 4
                // and its contents are 3 + 2 = 5; the second page gives 6 and 7, matching Kids [4
                // 0 R 6 0 R].
                objects.Add("<< /Type /Page /Parent 2 0 R /MediaBox [0 0 612 792] /Resources << /Font << /F1 3 0 R >> >> /Contents " + (objects.Count + 2) + " 0 R >>");
                objects.Add("<< /Length " + text.Length + " >>\nstream\n" + text + "\nendstream");
            }
            StringBuilder pdf = new StringBuilder("%PDF-1.4\n");
            List<int> offsets = new List<int>();
            for (int i = 0; i < objects.Count; i++)
            {
                // The StringBuilder length equals the byte offset because every character is
                // ASCII.
                offsets.Add(pdf.Length);
                pdf.Append(i + 1).Append(" 0 obj\n").Append(objects[i]).Append("\nendobj\n");
            }
            int xref = pdf.Length;
            // The xref has objects.Count + 1 entries, 8 here, starting with the free entry for
            // object 0; the trailer's Size uses the same count.
            pdf.Append("xref\n0 ").Append(objects.Count + 1).Append("\n0000000000 65535 f \n");
            offsets.ForEach(o => pdf.Append(o.ToString("D10")).Append(" 00000 n \n"));
            pdf.Append("trailer\n<< /Size ").Append(objects.Count + 1).Append(" /Root 1 0 R >>\nstartxref\n").Append(xref).Append("\n%%EOF\n");
            File.WriteAllText(path, pdf.ToString(), Encoding.ASCII);
        }

        [Fact]
        public void PdfNoteTextWithOctalEscapesIsRead()
        {
            // A stored PDF note whose text is UTF-16 written with PDF's octal escapes: "C" as \000C, "笔记" (7B14 8BB0) as \173\024\213\260.
            byte[] fdf = Encoding.GetEncoding(28591).GetBytes("%FDF-1.2\n1 0 obj\n<</FDF<</Annots[2 0 R]>>>>\nendobj\n2 0 obj\n<</Type/Annot/Subtype/Text/M(D:20240102030405+00'00')/F 28/Name(Note)/Rect[100.000000 600.000000 132.000000 632.000000]/CreationDate(D:20240102030405+00'00')/Subj(Note)/T(jobs)/Contents(\u00fe\u00ff\\000C\\173\\024\\213\\260)/Page 1>>\nendobj\ntrailer\n<</Root 1 0 R>>\n%%EOF\n");
            // GetNoteList turns a PDF note's FDF data into one note per annotation, with RTF
            // content.
            Note written = FDFParser.GetNoteList(new List<Note> { new Note { NoteId = Guid.NewGuid(), IsPDFNote = true, AttachInfo = fdf } }).Single();
            // The expected text goes through the same ParseTextToRTF, so the check holds whatever
            // RTF wrapping the parser adds.
            Assert.Contains(FDFParser.ParseTextToRTF("C笔记"), written.Content);
        }

        [Fact]
        public void PdfNotesAreKeptWithTheReferenceAndShownAgain()
        {
            Bibliography bib = Reference("Full text");
            string pdf = Path.Combine(inputs, "full.pdf"), fdf = Path.Combine(inputs, "notes.fdf"), fake = Path.Combine(inputs, "fake.pdf");
            WritePdf(pdf);
            File.WriteAllText(fake, "not a pdf");
            // The annotation's /Page 1 counts from zero, so it sits on the second page; its Rect
            // begins at x 100.
            File.WriteAllText(fdf, "%FDF-1.2\n1 0 obj\n<</FDF<</Annots[2 0 R]>>>>\nendobj\n2 0 obj\n<</Type/Annot/Subtype/Text/M(D:20240102030405+00'00')/F 28/Name(Note)/Rect[100.000000 600.000000 132.000000 632.000000]/CreationDate(D:20240102030405+00'00')/Subj(Note)/T(jobs)/Contents(Check the solver)/Page 1>>\nendobj\ntrailer\n<</Root 1 0 R>>\n%%EOF\n");
            using (Form form = new Form())
            {
                PDFReaderControl reader = new PDFReaderControl { Dock = DockStyle.Fill };
                form.Controls.Add(reader);
                form.Show();
                // Opening the full text keeps one PDF note of the reference for its notes.
                reader.BibliographyId = bib.BibliographyId;
                reader.FilePath = pdf;
                // Two pages, as written by WritePdf.
                Assert.Equal(2, reader.PageCount);
                Assert.Single(BuinessSpace.BLLNote.GetPDFNotes(bib.BibliographyId));
                // A note on page 2 and one added from the menu on page 1; closing saves them with the PDF note.
                reader.ImportAnnotsFromFDFFile(fdf);
                // Menu index 1 is raised through the handler with the SDK's event args, adding a
                // note on the current page.
                Call(reader, "PDFReaderControl_OnContextMenuIndex", reader, new AxEvvaVan._DFoxitReaderSDKEvents_OnContextMenuIndexEvent(1));
                reader.SavaNoteChanges();
                Note pdfNote = BuinessSpace.BLLNote.GetPDFNotes(bib.BibliographyId).Single();
                Assert.Contains("/Contents(Check the solver)/Page 1", Encoding.ASCII.GetString(pdfNote.AttachInfo));
                // The note server lists each note of the PDF note by page and place.
                Note written = FDFParser.GetNoteList(new List<Note> { pdfNote }).Single(n => n.PageIndex == 1);
                // CoordX is the first number of the annotation's Rect.
                Assert.Equal(100, written.CoordX);
                // Opened again, the notes come back from the reference.
                reader.FilePath = pdf;
                // Page index 1 again holds the one annotation from the FDF, read back from the
                // reference's PDF note.
                Assert.Equal(1, reader.GetPageAnnots(1).GetAnnotsCount());
                Assert.Equal("Check the solver", reader.GetPageAnnots(1).GetAnnot(0).GetContents());
                reader.SavaNoteChanges();
                // A full text opens as a tab of the home tab bar, not of the card area's bar.
                TabBar home = new TabBar();
                KnowledgeTabBar cards = new KnowledgeTabBar();
                EvleVoApplication.Application.OnAddView(ViewType.FullTextView, new ScrollBarItem { BibId = bib.BibliographyId, FullTextPath = pdf, BarType = ViewType.FullTextView, MyBibliography = bib });
                Assert.Equal(2, Field<List<ScrollBarItem>>(home, "allBarList").Count);
                // allBarList is looked up on TabBar and read from the card bar, because Field
                // looks only on the runtime type and the field is declared on TabBar.
                Assert.Single(typeof(TabBar).GetField("allBarList", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(cards) as List<ScrollBarItem>);
                reader.SavaNoteChanges();
                // A file that is no PDF is refused.
                Assert.Contains("未能打开文件", Answering(() => reader.FilePath = fake).Single());
            }
        }
    }
}
