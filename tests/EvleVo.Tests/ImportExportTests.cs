/*
 * Checks the client's reference import and export classes against small sample files kept beside
 * the test assembly under Data/ImportExport. A typical test imports a sample, checks it with Check
 * against the shared journal-article fields, then exports the list to a temp file and reads it
 * back, comparing each record with Same. Other tests pass short text directly with the second
 * argument true, so the string is the content rather than a path. The last test goes through the
 * UI's format list by display name, the same route the menu import takes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using EvleVo.KMS.Clients.Configuration;
using EvleVo.KMS.Clients.ImportOrExport;
using User = Ixririo.EvleVo.Model.User;
using Note = Ixririo.EvleVo.Model.Note;
using Xunit;
using Bib = EvleVo.KMS.Clients.Model.Bibliography;

namespace EvleVo.Tests
{
    // Each format family: a small file is imported into references as the client's import calls the format
    // class, and where the format exports, the export read back by its importer gives the same references.
    // These stop at the parsed references: saving them goes through the BLL and the database.
    public class ImportExportTests
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so the user is set only when none exists, and
        /// a user set earlier by another test class is kept.
        /// </summary>
        public ImportExportTests()
        {
            // The author parser reads the signed-in user's settings.
            if (UserContext.Current == null)
            {
                UserContext.Current = new User { UserId = Guid.NewGuid() };
            }
        }

        /// <summary>
        /// Resolved from the built assembly's folder, so the samples must be copied into the output
        /// directory under Data/ImportExport.
        /// </summary>
        static string Sample(string name)
        {
            return Path.Combine(Path.GetDirectoryName(typeof(ImportExportTests).Assembly.Location), "Data", "ImportExport", name);
        }

        /// <summary>
        /// Joins full names with "; " and gives "" when Authors is null, so a record without
        /// authors compares as an empty string instead of throwing; two authors give "San Zhang;
        /// John Smith".
        /// </summary>
        static string Authors(Bib b)
        {
            return b.Authors == null ? "" : string.Join("; ", b.Authors.Select(a => a.FullName));
        }

        // The fields every sample holds: a journal article by two authors.
        static void Check(Bib b, string title = "A study of things", string media = "Nature", string authors = "San Zhang; John Smith")
        {
            // Title and Media are trimmed so leading or trailing whitespace from a parser does not
            // fail the check; Year and the authors are compared exactly.
            Assert.Equal(title, b.Title.Trim());
            Assert.Equal(media, b.Media.Trim());
            Assert.Equal(2020, b.Year);
            Assert.Equal(authors, Authors(b));
        }

        /// <summary>
        /// Compares records by position, so an export and re-import must keep the record order;
        /// null Keywords on either side count as an empty array, so null and empty are equal.
        /// </summary>
        static void Same(List<Bib> a, List<Bib> b)
        {
            Assert.Equal(a.Count, b.Count);
            for (int i = 0; i < a.Count; i++)
            {
                Assert.Equal(a[i].Type, b[i].Type);
                Assert.Equal(a[i].Title, b[i].Title);
                Assert.Equal(a[i].Media, b[i].Media);
                Assert.Equal(a[i].Year, b[i].Year);
                Assert.Equal(a[i].Volume, b[i].Volume);
                Assert.Equal(a[i].Issue, b[i].Issue);
                Assert.Equal(a[i].PageScope, b[i].PageScope);
                Assert.Equal(Authors(a[i]), Authors(b[i]));
                Assert.Equal(a[i].Keywords ?? new string[0], b[i].Keywords ?? new string[0]);
            }
        }

        /// <summary>
        /// GetTempFileName creates an empty file that the export then writes (clipboard false); the
        /// export must report true, and the file is always read back as UTF-8.
        /// </summary>
        static List<Bib> RoundTrip(IExport export, IImport import, List<Bib> bibs)
        {
            string path = Path.GetTempFileName();
            Assert.True(export.Export(bibs, path, false));
            return import.Import(path, false, Encoding.UTF8);
        }

        [Fact]
        public void EndNoteTagged()
        {
            // EndNote's tagged format, one record, with its page range read as "100-110".
            List<Bib> bibs = new EndNoteFormat().Import(Sample("endnote.enw"), false, Encoding.UTF8);
            Check(bibs.Single());
            Assert.Equal("100-110", bibs[0].PageScope);
            Same(bibs, RoundTrip(new EndNoteExport(), new EndNoteFormat(), bibs));
            // EndNoteExport is used here as both exporter and importer, so the same class reads
            // the tags it writes.
            Same(bibs, RoundTrip(new EndNoteExport(), new EndNoteExport(), bibs));
        }

        [Fact]
        public void EndNoteTxtAndXml()
        {
            List<Note[]> notes;
            EndNoteTxtFormat txt = new EndNoteTxtFormat();
            // The text and XML formats also return notes through the out parameter; the notes are
            // not checked here.
            List<Bib> bibs = txt.Import(Sample("endnote.txt"), false, Encoding.UTF8, out notes);
            Check(bibs.Single());
            // One temp path is used for both formats, so the XML export below overwrites the text
            // export.
            string path = Path.GetTempFileName();
            Assert.True(txt.Export(bibs, path, false));
            Same(bibs, txt.Import(path, false, Encoding.UTF8, out notes));

            EndNoteXmlFormat xml = new EndNoteXmlFormat();
            bibs = xml.Import(Sample("endnote.xml"), false, Encoding.UTF8, out notes);
            // The XML sample stores names as "Last, First", so the expected authors differ from
            // the other samples.
            Check(bibs.Single(), authors: "Zhang, San; Smith, John");
            Assert.True(xml.Export(bibs, path, false));
            Same(bibs, xml.Import(path, false, Encoding.UTF8, out notes));
        }

        [Fact]
        public void EndNoteTxtAndXmlFromTheClipboardKeepChineseText()
        {
            // Clipboard text is already text: the encoding chosen for files does not apply to it.
            List<Note[]> notes;
            // GB2312 is passed on purpose: if it were applied to the already-decoded string, the
            // Chinese title would not come back unchanged.
            Encoding gb = Encoding.GetEncoding("GB2312");
            Bib txt = new EndNoteTxtFormat().Import("Reference Type:  Journal Article\r\nTitle: 事物研究\r\n", true, gb, out notes).Single();
            Assert.Equal("事物研究", txt.Title.Trim());
            // The XML case reuses the sample file's text with only the title replaced, passed as
            // content rather than as a path.
            string xml = File.ReadAllText(Sample("endnote.xml")).Replace("A study of things", "事物研究");
            Assert.Equal("事物研究", new EndNoteXmlFormat().Import(xml, true, gb, out notes).Single().Title.Trim());
        }

        [Fact]
        public void EndNoteXmlExportToTheClipboard()
        {
            List<Note[]> notes;
            EndNoteXmlFormat xml = new EndNoteXmlFormat();
            List<Bib> bibs = xml.Import(Sample("endnote.xml"), false, Encoding.UTF8, out notes);
            // The clipboard is set to "nothing" first so text left from earlier cannot satisfy the
            // check; a null path with clipboard true makes the export write to the clipboard.
            System.Windows.Forms.Clipboard.SetText("nothing");
            Assert.True(xml.Export(bibs, null, true));
            Same(bibs, xml.Import(System.Windows.Forms.Clipboard.GetText(), true, Encoding.UTF8, out notes));
        }

        [Fact]
        public void EndNoteXmlKeepsSpecialCharactersTranslatedAuthorsAndCitations()
        {
            // A journal article and a book whose title holds & and <, with English names and a citation count.
            List<Note[]> notes;
            EndNoteXmlFormat xml = new EndNoteXmlFormat();
            List<Bib> bibs = xml.Import(Sample("endnote.xml"), false, Encoding.UTF8, out notes);
            // Importing the sample twice gives two records; the second is made a book so both
            // reference types pass through the export.
            bibs.AddRange(xml.Import(Sample("endnote.xml"), false, Encoding.UTF8, out notes));
            bibs[1].Type = Ixririo.EvleVo.Model.BibliographyType.Book;
            foreach (Bib b in bibs)
            {
                b.Title = "Cats & dogs <a review>";
                b.Citations = 5;
                b.Authors[0].FullNameEn = "San Zhang";
                b.Authors[1].FullNameEn = "John Smith";
            }
            string path = Path.GetTempFileName();
            Assert.True(xml.Export(bibs, path, false));
            // Each re-imported record is reduced to "title|citations|English names", so the
            // title's & and <, the count 5 and both English names must all survive the XML.
            Assert.Equal(new[] { "Cats & dogs <a review>|5|San Zhang; John Smith", "Cats & dogs <a review>|5|San Zhang; John Smith" },
                xml.Import(path, false, Encoding.UTF8, out notes).Select(b => b.Title + "|" + b.Citations + "|" + string.Join("; ", b.Authors.Select(a => a.FullNameEn))));
        }

        [Fact]
        public void EndNoteTaggedPlaceAndUndatedRecord()
        {
            // %C is the place of publication, not the issue; a date without digits leaves the rest of the record.
            Bib b = new EndNoteFormat().Import("%0 Journal Article\r\n%T A study of things\r\n%N 3\r\n%C Beijing\r\n%D n.d.\r\n", true, Encoding.UTF8).Single();
            // The title, issue 3 and place must all be read even though %D n.d. comes before the
            // end of the record.
            Assert.Equal("A study of things|3|Beijing", b.Title + "|" + b.Issue + "|" + b.Place);
        }

        [Fact]
        public void NoteExpress()
        {
            List<Bib> bibs = new NoteExpress().Import(Sample("noteexpress.net"), false, Encoding.UTF8);
            Check(bibs.Single());
            Assert.Equal(new[] { "alpha", "beta" }, bibs[0].Keywords);
            Same(bibs, RoundTrip(new NoteExpress(), new NoteExpress(), bibs));
        }

        [Fact]
        public void Ris()
        {
            List<Bib> bibs = new RefManager().Import(Sample("refman.ris"), false, Encoding.UTF8);
            Check(bibs.Single());
            Assert.Equal("100-110", bibs[0].PageScope);
            // The native XML keeps both authors.
            bibs[0].Language = "eng";
            // The class EvleVo is written with global:: because, inside namespace EvleVo.Tests,
            // the bare name EvleVo resolves to the namespace.
            Same(bibs, RoundTrip(new global::EvleVo.KMS.Clients.ImportOrExport.EvleVo(), new EvleVoFormat(), bibs));
            Same(bibs, RoundTrip(new RefManager(), new RefManager(), bibs));
        }

        [Fact]
        public void NativeExportKeepsTheDutyPersonAsTyped()
        {
            // The export splits 责任者 into names after turning full-width characters into ASCII ones; the reference keeps its text.
            List<Bib> bibs = new RefManager().Import(Sample("refman.ris"), false, Encoding.UTF8);
            bibs[0].Language = "eng";
            // U+FF0C is the full-width comma; the assert after the export checks that the
            // reference passed in still holds it.
            bibs[0].DutyPerson = string.Join("\uFF0C", "张三", "李四");
            // The export goes to a fresh temp file and is not read back; only the return value and
            // the reference's text are checked.
            Assert.True(new global::EvleVo.KMS.Clients.ImportOrExport.EvleVo().Export(bibs, Path.GetTempFileName(), false));
            Assert.Equal("张三\uFF0C李四", bibs[0].DutyPerson);
        }

        [Fact]
        public void RefWorks()
        {
            // RefWorks takes a journal name with Chinese characters for Media, other names for MediaEn.
            List<Bib> bibs = new RefWorks().Import(Sample("refworks.txt"), false, Encoding.UTF8);
            Check(bibs.Single(), media: "中国科学");
            Same(bibs, RoundTrip(new RefWorks(), new RefWorks(), bibs));
        }

        [Fact]
        public void RefWorksReadsFieldsWhole()
        {
            // An abstract over several lines is read whole, and a value may hold its own tag's letters.
            Bib b = new RefWorks().Import("RT Journal Article\r\nT1 T1 mapping of the heart\r\nAB First line\r\nsecond line\r\nYR 2020\r\n", true, Encoding.UTF8).Single();
            // The abstract's two lines come back joined with Environment.NewLine, not with the
            // input's "\r\n" as given.
            Assert.Equal("T1 mapping of the heart|First line" + Environment.NewLine + "second line|2020", b.Title + "|" + b.Abstract + "|" + b.Year);
        }

        [Fact]
        public void BibTeX()
        {
            List<Bib> bibs = new BibTex().Import(Sample("bibtex.bib"), false, Encoding.UTF8);
            Check(bibs.Single());
            Assert.Equal("100-110", bibs[0].PageScope);
            Same(bibs, RoundTrip(new BibTex(), new BibTex(), bibs));
        }

        [Fact]
        public void BibTeXBookTitleBeforeTitle()
        {
            // A proceedings entry may give its booktitle before its title.
            string text = string.Join("\r\n", "@inproceedings{a,", "  booktitle = {Proceedings of things},", "  title = {A study of things},", "  year = {2020}", "}", "");
            Bib b = new BibTex().Import(text, true, Encoding.UTF8).Single();
            Assert.Equal("A study of things|Proceedings of things", b.Title + "|" + b.Media);
        }

        [Fact]
        public void Biblioscape()
        {
            List<Bib> bibs = new BiblioscapeTagFile().Import(Sample("biblioscape.txt"), false, Encoding.UTF8);
            Check(bibs.Single());
            Same(bibs, RoundTrip(new BiblioscapeTagFile(), new BiblioscapeTagFile(), bibs));
        }

        [Fact]
        public void ImportOnlyFormats()
        {
            // ISI / Web of Science, CSSCI, CQVIP XML and PubMed XML are imported only.
            Check(new SCITex().Import(Sample("isi.txt"), false, Encoding.UTF8).Single());
            Bib cssci = new CssciImport().Import(Sample("cssci.txt"), false, Encoding.UTF8).Single();
            Check(cssci, "事物研究", "中国科学", "张三; 李四");
            // CpvipXMLFormat is found by name in the assembly that defines IImport and created
            // with its parameterless constructor, so the test never names the type in code.
            IImport cqvip = (IImport)Activator.CreateInstance(typeof(IImport).Assembly.GetType("EvleVo.KMS.Clients.ImportOrExport.CpvipXMLFormat"));
            Check(cqvip.Import(File.ReadAllText(Sample("cqvip.xml")), true, Encoding.UTF8).Single(), "事物研究", "中国科学", "张三; 李四");
            // PubMed names come as "Last First" without a comma, hence the expected "Zhang San;
            // Smith John".
            Check(new PubmedXMLFormat().Import(File.ReadAllText(Sample("pubmed.xml")), true, Encoding.UTF8).Single(), authors: "Zhang San; Smith John");
        }

        [Fact]
        public void CssciExportWithARecordItCannotReadIsNoPartialList()
        {
            // The second record lacks 【年代卷期】: reading it fails, and the text is not read as the first record alone.
            string text = File.ReadAllText(Sample("cssci.txt")) + "【文件序号】2\r\n【来源篇名】缺年代的研究\r\n【参考文献】\r\n------------\r\n";
            // ParseExportData gives null for the whole text when any record fails, rather than the
            // records read before the failure.
            Assert.Null(new CssciImport().ParseExportData(text));
        }

        [Fact]
        public void IsiAuthorsCarryTheirRecordsId()
        {
            Bib b = new SCITex().Import(Sample("isi.txt"), false, Encoding.UTF8).Single();
            // Every parsed author must carry the BibliographyId of the record it belongs to.
            Assert.All(b.Authors, a => Assert.Equal(b.BibliographyId, a.BibliographyId));
        }

        [Fact]
        public void CrLfFilesAndRepeatedRisAuAuthors()
        {
            // CRLF files (the usual RIS with an AU line per author, RefWorks, BibTeX) read as 文件 > 导入题录 reads them.
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            List<Note[]> notes;
            Func<string, string[], List<Bib>> read = (format, lines) =>
            {
                File.WriteAllText(path, string.Join("\r\n", lines));
                // Formats are looked up in BibliographyFormat.All by display name, so a renamed
                // format makes First throw; notes is captured only to satisfy the out parameter.
                return global::EvleVo.KMS.Clients.UI.BibliographyFormat.All.First(f => f.Name == format).Read(path, out notes);
            };
            List<Bib> bibs = read("RIS (Reference Manager)", new[] {
                "TY  - JOUR", "AU  - Zhang, San", "AU  - Smith, John", "TI  - Electron transport in graphene", "JF  - Nature", "PY  - 2020",
                "SP  - 33", "EP  - 48", "DO  - 10.1000/jt.1", "ER  - ", "",
                "TY  - JOUR", "AU  - Li, Wei", "AU  - Brown, Anne", "AU  - Garcia, Maria", "TI  - Spin waves in thin films", "JF  - Science", "PY  - 2021",
                "SP  - 100", "EP  - 110", "DO  - 10.1000/jt.2", "ER  - ", "" });
            // SP and EP are joined into a page range, 33 and 48 giving "33-48", and each DO
            // becomes the record's DOI.
            Assert.Equal(new[] { "Electron transport in graphene|10.1000/jt.1|33-48", "Spin waves in thin films|10.1000/jt.2|100-110" },
                bibs.Select(b => b.Title + "|" + b.DOI + "|" + b.PageScope));
            // Each "AU  - Last, First" line becomes one author, with the last name and the first
            // name split at the comma and the space dropped.
            Assert.Equal(new[] { "Zhang,San Smith,John", "Li,Wei Brown,Anne Garcia,Maria" },
                bibs.Select(b => string.Join(" ", b.Authors.Select(a => a.LastName + "," + a.FirstName))));

            Bib refWorks = read("RefWorks", new[] { "RT Journal Article", "A1 Zhang, San", "AD Peking University", "T1 A study of things", "JF Nature", "YR 2020", "" }).Single();
            // The AD line goes to the Organization of the single author, not to a field of the
            // reference.
            Assert.Equal("Nature|Peking University", refWorks.Media + "|" + refWorks.Authors.Single().Organization);

            // Two entries separated by a blank line must give two references in file order.
            bibs = read("BibTeX", new[] { "@article{a,", "  title = {Paper one},", "  year = {2010}", "}", "", "@book{b,", "  title = {Book two},", "  year = {2011}", "}", "" });
            Assert.Equal(new[] { "Paper one", "Book two" }, bibs.Select(b => b.Title));
        }
    }
}
