/*
 * Runs the reference jobs against a copy of the bundled Database.nfdb placed in the current user's
 * data folder, with a new "Physics" folder that each test fills and then reads back through
 * InFolder. The constructor sets a user only if none is current, copies the database, makes a
 * temporary directory for input files and creates the folder; Dispose deletes both the user's data
 * folder and that directory. Membership of the Database collection keeps these tests from running
 * in parallel with others in it, as they share UserContext and the user's files.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Diagnostics;
using System.Linq;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Http;
using System.Text;
using EvleVo.KMS.Clients;
using EvleVo.KMS.Clients.Business;
using EvleVo.KMS.Clients.Configuration;
using EvleVo.KMS.Clients.UI;
using EvleVo.KMS.Clients.UI.Controls;
using Ixririo.EvleVo.Model;
using Xunit;
using Bibliography = EvleVo.KMS.Clients.Model.Bibliography;
using File = System.IO.File;

namespace EvleVo.Tests
{
    /// <summary>
    /// The main window's reference jobs through the code the window calls: the new
    /// reference and details editor, the import, full-text and export dialogs' work, the folder
    /// tree's BLL calls; and BibliographyProgram handing a file to the running client.
    /// </summary>
    [Collection("Database")]
    public class ReferenceJobsTests : IDisposable
    {
        readonly string database;
        readonly string dir = Path.Combine(Path.GetTempPath(), "ReferenceJobsTests-" + Guid.NewGuid().ToString("N"));
        readonly Folder folder = new Folder { FolderId = Guid.NewGuid(), Name = "Physics" };

        public ReferenceJobsTests()
        {
            // An existing current user is kept; a random id is used only when none is set, and
            // that user's data folder is the one Dispose deletes.
            if (UserContext.Current == null)
                UserContext.Current = new User { UserId = Guid.NewGuid() };
            database = Path.Combine(ConfigurationTools.GetUserData(UserContext.Current.UserId), "Database.nfdb");
            // Overwriting lets each test start from the bundled database, whatever an earlier test
            // left there.
            File.Copy(Path.Combine(Path.GetDirectoryName(typeof(ReferenceJobsTests).Assembly.Location), "Data", "Database.nfdb"), database, true);
            Directory.CreateDirectory(dir);
            CreateFolder();
        }

        /// <summary>Apart from the constructor: the BLLs' statics read the user when the method using them is compiled.</summary>
        void CreateFolder()
        {
            BuinessSpace.BLLFolder.CreatFolder(folder, 0, null);
        }

        public void Dispose()
        {
            Directory.Delete(Path.GetDirectoryName(database), true);
            Directory.Delete(dir, true);
        }

        static List<Bibliography> InFolder(Folder folder)
        {
            // Results are sorted by title so tests can compare them in a fixed order, e.g. "Book
            // two" before "Paper one".
            List<Bibliography> found = BibliographyBLL.SearchBibliographiesByFolderID(folder.FolderId);
            BuinessSpace.BLLBibliography.LoadExtraDatas(found);
            return found.OrderBy(b => b.Title).ToList();
        }

        [Fact]
        public void NewReferenceIsCheckedFieldByFieldAndEditsAreSaved()
        {
            Bibliography bibliography = new Bibliography(Guid.NewGuid()) { Type = BibliographyType.General };
            BibliographyBLL bll = BuinessSpace.BLLBibliography;
            bool changed;
            // ValidatorAndDisplay takes the property, the text as typed in the editor and the
            // reference, and returns the text to show; this type text ends up as
            // BibliographyType.Journal, as asserted after saving.
            bll.ValidatorAndDisplay(typeof(Bibliography).GetProperty("Type"), "期刊文章", bibliography, out changed);
            // Names typed with "; " come back joined by ";" without the space.
            Assert.Equal("Zhang San;John Smith", bll.ValidatorAndDisplay(typeof(Bibliography).GetProperty("Authors"), "Zhang San; John Smith", bibliography, out changed));
            bll.ValidatorAndDisplay(typeof(Bibliography).GetProperty("Title"), "Quantum dots", bibliography, out changed);
            // A two-digit year is shown as empty and leaves Year unset, which the saved copy
            // confirms with Null.
            Assert.Equal("", bll.ValidatorAndDisplay(typeof(Bibliography).GetProperty("Year"), "19", bibliography, out changed));
            // Invalid tag and URL text is refused with an exception rather than an empty display.
            Assert.Throws<SpecialCharactersException>(() => bll.ValidatorAndDisplay(typeof(Bibliography).GetProperty("Tags"), "hot!", bibliography, out changed));
            Assert.Throws<UrlFormatException>(() => bll.ValidatorAndDisplay(typeof(Bibliography).GetProperty("Url"), "not a link", bibliography, out changed));
            bll.Create(bibliography, folder);

            // The edit after Create is written with BibliographyEditor_New.Save naming the changed
            // property; the saved reference then holds only "Li Wei".
            bll.ValidatorAndDisplay(typeof(Bibliography).GetProperty("Authors"), "Li Wei", bibliography, out changed);
            BibliographyEditor_New.Save(bibliography, "Authors");

            Bibliography saved = InFolder(folder).Single();
            Assert.Equal(BibliographyType.Journal, saved.Type);
            Assert.Equal("Quantum dots", saved.Title);
            Assert.Null(saved.Year);
            Assert.Equal(new[] { "Li Wei" }, saved.Authors.Select(a => a.FullName));
        }

        [Fact]
        public void ImportedFileLandsInTheFolderAndTheBibTeXBookIsKept()
        {
            string path = Path.Combine(dir, "two.bib");
            // Two BibTeX entries: an article whose author is written "Last, First", and a book;
            // the reader is chosen from the .bib extension.
            File.WriteAllText(path, "@article{a,\n  title = {Paper one},\n  author = {Li, Wei},\n  year = {2010}\n}\n\n@book{b,\n  title = {Book two},\n  publisher = {Springer},\n  year = {2011}\n}\n");
            BibliographyFormat format = BibliographyFormat.ByExtension(path);
            Assert.Equal("BibTeX", format.Name);
            List<Ixririo.EvleVo.Model.Note[]> notes;
            ReferenceImport.Save(format.Read(path, out notes), notes, folder);

            List<Bibliography> found = InFolder(folder);
            // The book's type survives the import, and "Li, Wei" is stored as "Wei Li".
            Assert.Equal(new[] { "Book two", "Paper one" }, found.Select(b => b.Title));
            Assert.Equal(BibliographyType.Book, found[0].Type);
            Assert.Equal("Wei Li", found[1].Authors.Single().FullName);
        }

        [Fact]
        public void FullTextPdfBecomesAReferenceWithItsTitleDoiAndKeywords()
        {
            string pdf = Path.Combine(dir, "paper.pdf");
            // The second line is the large one, so it is taken as the title; the other lines carry
            // the DOI and keywords the import must pick out.
            WritePdf(pdf, "Journal of Things 12 (2020)", "Electron transport in bilayer graphene", "Li Wei", "DOI: 10.1000/jt.42", "Keywords: graphene; transport");

            Bibliography bibliography = ImportFile.Import(pdf, folder);

            Bibliography saved = InFolder(folder).Single();
            Assert.Equal("Electron transport in bilayer graphene", saved.Title);
            Assert.Equal("10.1000/jt.42", saved.DOI);
            Assert.Equal(new[] { "graphene", "transport" }, saved.Keywords);
            // The full text is kept as a copy apart from the source PDF, and a FileXBib links that
            // copy to the new reference.
            Assert.True(File.Exists(saved.LocalFulltext) && saved.LocalFulltext != pdf);
            Assert.Contains(FileXBibBll.GetFileXBibs(), x => x.BibliographyId == bibliography.BibliographyId && x.LocalPath == saved.LocalFulltext);
        }

        /// <summary>A one-page PDF: the first line small, the second large (the title), the rest small.</summary>
        static void WritePdf(string path, params string[] lines)
        {
            StringBuilder content = new StringBuilder("BT\n");
            for (int i = 0; i < lines.Length; i++)
                content.AppendFormat("/F1 {0} Tf 1 0 0 1 72 {1} Tm ({2}) Tj\n", i == 1 ? 20 : 10, 760 - 40 * i, lines[i]);
            content.Append("ET\n");
            // Objects are numbered from 1 in array order, which the references 2 0 R, 3 0 R, 4 0 R
            // and 5 0 R inside them rely on.
            string[] objects = { "<< /Type /Catalog /Pages 2 0 R >>", "<< /Type /Pages /Kids [3 0 R] /Count 1 >>",
                "<< /Type /Page /Parent 2 0 R /MediaBox [0 0 612 792] /Resources << /Font << /F1 5 0 R >> >> /Contents 4 0 R >>",
                "<< /Length " + content.Length + " >>\nstream\n" + content + "endstream", "<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica >>" };
            StringBuilder pdf = new StringBuilder("%PDF-1.4\n");
            List<int> offsets = new List<int>();
            for (int i = 0; i < objects.Length; i++)
            {
                // The builder's length serves as the byte offset because the file is written as
                // ASCII; the xref table needs each object's offset.
                offsets.Add(pdf.Length);
                pdf.AppendFormat("{0} 0 obj\n{1}\nendobj\n", i + 1, objects[i]);
            }
            int xref = pdf.Length;
            // The table also holds the free entry for object 0, so it has objects.Length + 1 = 6
            // entries; each entry line is 20 bytes, with its trailing space and newline.
            pdf.AppendFormat("xref\n0 {0}\n0000000000 65535 f \n", objects.Length + 1);
            offsets.ForEach(o => pdf.AppendFormat("{0:D10} 00000 n \n", o));
            // startxref gives the offset where the xref table begins, taken before it was written.
            pdf.AppendFormat("trailer\n<< /Size {0} /Root 1 0 R >>\nstartxref\n{1}\n%%EOF\n", objects.Length + 1, xref);
            File.WriteAllText(path, pdf.ToString(), Encoding.ASCII);
        }

        [Fact]
        public void FoldersAreCreatedRenamedMovedAndDeleted()
        {
            FolderBLL bll = BuinessSpace.BLLFolder;
            Folder optics = new Folder { FolderId = Guid.NewGuid(), Name = "Optics" };
            bll.CreatFolder(optics, 0, folder);
            // A top-level folder named "Physics" clashes with the test's folder and is refused.
            Assert.Throws<RepeatFolderNameException>(() => bll.CreatFolder(new Folder { FolderId = Guid.NewGuid(), Name = "Physics" }, 1, null));
            optics.Name = "Lasers";
            bll.UpdateFolder(optics);
            Assert.Equal("Lasers", bll.GetFolder(optics.FolderId).Name);
            // Moved left: from under Physics to the top, beside it.
            Assert.True(bll.MoveLeft(optics, new Folder(), 1));
            // A folder at the top has an empty ParentId.
            Assert.Equal(Guid.Empty, bll.GetFolder(optics.FolderId).ParentId);
            bll.DeleteFolder(optics);
            Assert.DoesNotContain(bll.Display(), f => f.FolderId == optics.FolderId);
        }

        [Fact]
        public void BibliographyProgramHandsTheFileToTheRunningClient()
        {
            // The running client: it holds the "EvleVo" file mutex and serves EvleVoService on the port in the shared block.
            int port = new System.Random().Next(20000, 40000);
            // The shared port is saved here and put back in the finally block, so the block's
            // value outlives the test unchanged.
            int oldPort = ShareDataRW.ClientServicesPort;
            // The HTTP remoting channel listens only on loopback at the random port; the service
            // is published there as EvleVoService.rem, and its import callback records the path it
            // receives.
            HttpServerChannel channel = new HttpServerChannel(new System.Collections.Hashtable { { "name", "ReferenceJobsTests" }, { "port", port }, { "bindTo", "127.0.0.1" } }, null);
            ChannelServices.RegisterChannel(channel, false);
            EvleVoService service = new EvleVoService();
            RemotingServices.Marshal(service, "EvleVoService.rem");
            string received = null;
            EvleVoService.OnImportBibFile = path => received = path;
            string file = Path.Combine(dir, "one.ris");
            File.WriteAllText(file, "TY  - JOUR\nTI  - One\nER  -\n");
            bool created;
            using (new FileMutex(true, "EvleVo", out created))
            {
                try
                {
                    ShareDataRW.ClientServicesPort = port;
                    // The port is written to the shared block while the mutex is held and before
                    // the program starts, so both are in place when it looks for the client.
                    Process program = Process.Start(new ProcessStartInfo("mono", "\"" + Path.Combine(Path.GetDirectoryName(typeof(EvleVoService).Assembly.Location), "BibliographyProgram.exe") + "\" \"" + file + "\"") { UseShellExecute = false });
                    // received is checked only after the program has exited, which must happen
                    // within 60 seconds.
                    Assert.True(program.WaitForExit(60000));
                    Assert.Equal(file, received);
                }
                finally
                {
                    // Every global change is undone: the callback, the shared port, the channel
                    // and the published service, so later tests start without them.
                    EvleVoService.OnImportBibFile = null;
                    ShareDataRW.ClientServicesPort = oldPort;
                    ChannelServices.UnregisterChannel(channel);
                    RemotingServices.Disconnect(service);
                }
            }
        }
    }
}
