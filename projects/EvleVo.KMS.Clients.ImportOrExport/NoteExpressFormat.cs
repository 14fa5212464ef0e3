/*
 * Turns tagged bibliography text, whose fields are written as "{Key}: value", into Bibliography
 * objects. The text comes from a file decoded with the caller's encoding, or is passed in directly
 * as clipboard text. Import cleans the text, chooses a line separator, cuts the text into records
 * and then cuts each record at '{' into fields. AnalysisStrToBib maps each field onto the record.
 * It builds up author and keyword strings that Import converts once every field of the record has
 * been read. Fields are applied in text order, so fields that check b.Type only see the reference
 * type if that field came earlier.
 */
using EvleVo.KMS.Clients.Model;
using Ixririo.EvleVo.Model;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Bibliography = EvleVo.KMS.Clients.Model.Bibliography;

namespace EvleVo.KMS.Clients.ImportOrExport
{
    /// <summary>
    /// NoteExpres导入导出
    /// </summary>
    public class NoteExpressFormat : IImport, IExport
    {
        /// <summary>The interface's text extractor is not offered by this format.</summary>
        System.Collections.Generic.List<Ixririo.EvleVo.Model.Bibliography> IImport.Extractor(string context)
        {
            throw new System.NotSupportedException();
        }
        /// <summary>This format is imported only.</summary>
        bool IExport.Export(System.Collections.Generic.List<global::EvleVo.KMS.Clients.Model.Bibliography> data, string filePath, bool isBorad)
        {
            throw new System.NotSupportedException();
        }

        /// <summary>
        /// Returns true when both "{Reference" and "Type}" occur anywhere in the text, in any order
        /// and not necessarily next to each other. Import calls it only after dropping everything
        /// before the first '{'.
        /// </summary>
        public static bool IsNE(string strRIS)
        {
            bool blStatus = true;
            if (strRIS.IndexOf("{Reference") == -1 || strRIS.IndexOf("Type}") == -1)
            {
                blStatus = false;
            }
            return blStatus;
        }

        /// <summary>
        /// When isClipboard is true, filePath is the text to parse, not a path. Returns null if the
        /// text fails IsNE or if any step outside the per-record loop throws, such as a missing
        /// file.
        /// </summary>
        public List<Bibliography> Import(string filePath, bool isClipboard, Encoding encoding)
        {
            try
            {
                List<Bibliography> list = new List<Bibliography>();
                string str = string.Empty;
                if (isClipboard)
                    str = filePath;
                else
                {
                    var bytes = System.IO.File.ReadAllBytes(filePath);
                    str = encoding.GetString(bytes);
                }
                // Every listed spelling of the line-break tag is removed outright, so text on
                // either side of one is joined directly.
                str = str.Replace("<br />", string.Empty).Replace("<br/>", string.Empty).Replace("<br>", string.Empty).Replace("<br  />", string.Empty).Replace("<br   />", string.Empty);
                // Four CRLFs in a row mean records are separated by extra blank lines. Each CRLF
                // pair is collapsed to one, so "\r\n\r\n\r\n\r\n" becomes "\r\n\r\n", which still
                // separates records, while a single blank line becomes a plain line break.
                if (str.Contains("\r\n\r\n\r\n\r\n"))
                    str = str.Replace("\r\n\r\n", "\r\n");

                // With no '{' in the text, IndexOf returns -1 and Remove throws, which the outer
                // catch turns into a null result.
                str = str.Remove(0, str.IndexOf('{'));
                if (IsNE(str) == false)
                    return null;

                string strSplit = string.Empty;
                string[] arrayStr = null;
                // Split length minus one is the number of occurrences. CRLF text gives equal
                // counts and so "\r\n", LF-only text gives 0 against n and so "\n", and text with
                // no breaks gives 0 against 0, which also picks "\r\n".
                int iCnt = str.Split(new string[] { "\r" }, StringSplitOptions.None).Length - 1;
                int iCnt1 = str.Split(new string[] { "\n" }, StringSplitOptions.None).Length - 1;
                strSplit = iCnt >= iCnt1 ? "\r\n" : "\n";

                // When the provider marker is present, it is used as the record boundary and is
                // removed by the split, so it never reaches AnalysisStrToBib.
                if (str.Contains("{Database Provider}: CNKI"))
                    arrayStr = str.Split(new string[] { "{Database Provider}: CNKI" }, StringSplitOptions.RemoveEmptyEntries);
                else
                    arrayStr = str.Split(new string[] { strSplit + strSplit }, StringSplitOptions.RemoveEmptyEntries);

                // If the second piece has no "{Reference Type}:", the split is treated as wrong.
                // An LF choice is retried with CRLF blank lines. If CRLF was already in use, the
                // whole text becomes one record.
                if (arrayStr.Length > 1 && !arrayStr[1].Contains("{Reference Type}:"))
                {
                    if (strSplit != "\r\n")
                    {
                        strSplit = "\r\n";
                        arrayStr = str.Split(new string[] { strSplit + strSplit }, StringSplitOptions.RemoveEmptyEntries);
                    }
                    else
                        arrayStr = new string[] { str };

                }
                else
                {
                    // A single piece that still contains "{Reference Type}:" at least twice holds
                    // several unsplit records, so the split is retried on CRLF blank lines. A lone
                    // occurrence at the start of the text leaves only one non-empty part and does
                    // not trigger the retry.
                    if (arrayStr.Length == 1)
                    {
                        if (str.Split(new string[] { "{Reference Type}:" }, StringSplitOptions.RemoveEmptyEntries).Length > 1)
                        {
                            strSplit = "\r\n";
                            arrayStr = str.Split(new string[] { strSplit + strSplit }, StringSplitOptions.RemoveEmptyEntries);
                        }
                    }
                }

                for (int k = 0; k < arrayStr.Length; k++)
                {
                    try
                    {
                        // Removing the separator joins lines that continue a value, with no space
                        // between them. A field then ends only where the next '{' starts. Any
                        // stray "\r" left when "\n" is the separator is removed by the Trim in
                        // GetKeyValue.
                        string myStr = arrayStr[k].Replace(strSplit, string.Empty);
                        if (String.IsNullOrEmpty(myStr)) continue;
                        // Each piece lacks its leading '{', for example "Title}: Foo". A '{'
                        // inside a value also starts a new piece.
                        String[] arr = myStr.Split(new string[] { "{" }, StringSplitOptions.RemoveEmptyEntries);

                        Bibliography file = new Bibliography();
                        // The new Guid identifies the record and is also passed to
                        // AuthorNameProcess when the authors are built.
                        file.BibliographyId = Guid.NewGuid();
                        string aStr = string.Empty;
                        string kStr = string.Empty;
                        for (int i = 0; i < arr.Length; i++)//循环出每条文献的make
                        {
                            AnalysisStrToBib(arr[i], file, ref aStr, ref kStr);
                        }
                        // Removes the ';' that AnalysisStrToBib appends after every author and
                        // keyword.
                        aStr = aStr.TrimEnd(';');
                        kStr = kStr.TrimEnd(';');
                        try
                        {
                            // If author parsing throws, the record is kept with Authors set to
                            // null.
                            file.Authors = AuthorNameProcess.AuthorsDispost(aStr, file.BibliographyId);
                        }
                        catch
                        {
                            file.Authors = null;
                        }

                        // With no keywords field, kStr is empty and the result is a one-element
                        // array holding an empty string.
                        file.Keywords = kStr.Split(';');

                        // A record that has only a translated title gets it as Title, and
                        // ForeignTitle is cleared so the title is not stored twice.
                        if (String.IsNullOrEmpty(file.Title) && !String.IsNullOrEmpty(file.ForeignTitle))
                        {
                            file.Title = file.ForeignTitle;
                            file.ForeignTitle = string.Empty;
                        }

                        list.Add(file);
                    }
                    catch
                    {
                        // A record that throws still adds an empty Bibliography, so every
                        // non-empty piece produces exactly one list entry.
                        list.Add(new Bibliography());
                    }
                }
                return list;
            }
            catch { return null; }
        }
        /// <summary>
        /// Keys are matched after ToLower, so key case does not matter. Unknown keys and the empty
        /// key from a failed GetKeyValue are ignored. aStr and kStr are shared across every field
        /// of one record and are finished by Import.
        /// </summary>
        public void AnalysisStrToBib(string str, Bibliography b, ref string aStr, ref string kStr)
        {
            string key, value;
            GetKeyValue(str, out key, out value);
            switch (key.ToLower())
            {
                case "reference type":
                    // Type names are compared exactly and case-sensitively. "journal article", for
                    // example, falls to the default case and gives BibliographyType.Other.
                    switch (value)
                    {
                        case "Book":
                            b.Type = BibliographyType.Book;
                            break;
                        case "Book Section":
                            b.Type = BibliographyType.Book;
                            break;
                        case "Journal Article":
                            b.Type = BibliographyType.Journal;
                            break;
                        case "Conference Paper":
                            b.Type = BibliographyType.Conference;
                            break;
                        case "Conference Proceedings":
                            b.Type = BibliographyType.Conference;
                            break;
                        case "Thesis":
                            b.Type = BibliographyType.Degree;
                            break;
                        case "Newspaper Article":
                            b.Type = BibliographyType.Newspaper;
                            break;
                        case "Report":
                            b.Type = BibliographyType.Report;
                            break;
                        case "Standard":
                            b.Type = BibliographyType.Standard;
                            break;
                        case "Patent":
                            b.Type = BibliographyType.Patent;
                            break;
                        case "Ancient Text":
                            b.Type = BibliographyType.Ancient;
                            break;
                        case "Online Database":
                            b.Type = BibliographyType.Database;
                            break;
                        case "Aggregated Database":
                            b.Type = BibliographyType.Database;
                            break;
                        case "Computer Program":
                            b.Type = BibliographyType.Software;
                            break;
                        case "Electronic Article":
                            b.Type = BibliographyType.WebPage;
                            break;
                        case "Electronic Book":
                            b.Type = BibliographyType.WebPage;
                            break;
                        case "Web Page":
                            b.Type = BibliographyType.WebPage;
                            break;
                        default:
                            b.Type = BibliographyType.Other;
                            break;
                    }
                    break;
                case "author":
                    // Two author fields "A" and "B" build up "A;B;", which Import trims to "A;B".
                    aStr += value + ";";
                    break;
                case "journal":
                    b.Media = value;
                    break;
                case "publisher":
                    {
                        // Full-width colons are normalised first. With "Beijing: Science Press", a
                        // Book gets Place "Beijing" and a Degree gets Media "Beijing". Any other
                        // type first gets Press "Beijing", which is then overwritten by "Science
                        // Press". Parts after the second colon are ignored.
                        value = value.Replace("：", ":");
                        var msgarray = value.Split(':');
                        if (!string.IsNullOrEmpty(msgarray[0]))
                        {
                            switch (b.Type)
                            {
                                case BibliographyType.Book:
                                    {
                                        b.Place = msgarray[0].Trim();
                                        break;
                                    }
                                case BibliographyType.Degree:
                                    {
                                        b.Media = msgarray[0].Trim();
                                        break;
                                    }
                                default:
                                    b.Press = msgarray[0].Trim();
                                    break;
                            }
                        }
                        if (msgarray.Length > 1 && !string.IsNullOrEmpty(msgarray[1]))
                        {
                            b.Press = msgarray[1].Trim();
                        }
                        break;
                    }
                // For Degree records this leaves Media untouched, so a publisher value set earlier
                // survives.
                case "type of work":
                    if (b.Type != BibliographyType.Degree)
                    {
                        b.Media = value;
                    }
                    break;
                case "secondary title":
                    if (b.Type != BibliographyType.Degree)
                    {
                        b.Media = value;
                    }
                    break;
                case "name":
                    b.Media = value;
                    break;
                case "c":
                    b.Place = value;
                    break;
                // Parsing uses the current culture. When it fails, Year takes up to the first four
                // digits found in the value and PrintDate is left as it was.
                case "year":
                    DateTime outDate;
                    if (DateTime.TryParse(value, out outDate))
                    {
                        b.PrintDate = outDate;
                        b.Year = outDate.Year;
                    }
                    else
                        b.Year = GetNumberFromString(value);

                    break;
                case "e":
                    b.DutyPerson = value;
                    break;
                case "tertiary author":
                    b.DutyPerson = value;
                    break;
                case "g":
                    b.Language = value;
                    break;
                case "keywords":
                    kStr += value + ";";
                    break;
                case "issue":
                    if (b.Type == BibliographyType.Patent)
                        b.ISSN = value;
                    else
                        b.Issue = value;
                    break;
                case "place published":
                    if (b.Type == BibliographyType.Conference)
                        b.Issue = value;
                    else
                        b.Place = value;
                    break;
                case "pages":
                    b.PageScope = value;
                    break;
                // Given beginpage "12" and then endpage "18", PageScope becomes "12-18". If
                // endpage comes first, a later beginpage overwrites it. Without a beginpage, the
                // result is "-18".
                case "beginpage":
                    b.PageScope = value;
                    break;
                case "endpage":
                    b.PageScope = b.PageScope + "-" + value;
                    break;
                case "doi":
                    b.DOI = value;
                    break;
                case "title":
                    b.Title = value;
                    break;
                case "url":
                    b.Url = value;
                    break;
                case "volume":
                    b.Volume = value;
                    break;
                case "vol":
                    b.Volume = value;
                    break;
                case "num":
                    b.Issue = value;
                    break;
                case "abstract":
                    // Repeated abstract fields are joined with no separator. Appending to a null
                    // Abstract yields just the value.
                    b.Abstract += value;
                    break;
                // All three identifier keys write to ISSN, so the last one in the record wins.
                case "isbn/issn":
                    b.ISSN = value;
                    break;
                case "isbn":
                    b.ISSN = value;
                    break;
                case "issn":
                    b.ISSN = value;
                    break;
                case "translated title":
                    b.ForeignTitle = value;
                    break;
                case "translated journal":
                    b.MediaEn = value;
                    break;
                case "notes":
                    if (b.Type == BibliographyType.Patent)
                        b.ISSN = value;
                    break;
                case "newspaper":
                    if (b.Type == BibliographyType.Newspaper)
                        b.Media = value;
                    break;
                case "srcdatabase":
                    if (b.Type == BibliographyType.Patent)
                        b.Media = value;
                    break;
                // A date that does not parse, or a record that is neither Newspaper nor Patent,
                // leaves both date fields unchanged.
                case "date":
                    DateTime outDate1;
                    if (DateTime.TryParse(value, out outDate1))
                    {
                        if (b.Type == BibliographyType.Newspaper)
                            b.PrintDate = outDate1;
                        else if (b.Type == BibliographyType.Patent)
                            b.PublishDate = outDate1;
                    }
                    break;
                case "country":
                    // Only the text from the last ';' onward is dropped: "China;" gives "China"
                    // and "A;B;C" gives "A;B".
                    if (!String.IsNullOrEmpty(value) && value.Contains(";"))
                    {
                        value = value.Substring(0, value.LastIndexOf(';'));
                    }
                    b.Country = value;
                    break;
            }
        }

        /// <summary>
        /// Digits need not be adjacent: "1a9b9c8" gives 1998. With no digit, it returns 0.
        /// </summary>
        private int GetNumberFromString(string str)
        {
            string newStr = string.Empty;
            // The loop stops once four digits are collected, so "20151" gives 2015 and "98" gives
            // 98. Only ASCII '0' to '9' count, and four digits cannot overflow Convert.ToInt32.
            for (int k = 0; k < str.Length; k++)
            {
                char c = str[k];
                if (c >= '0' & c <= '9')
                {
                    newStr += c.ToString();
                }
                if (newStr.Length >= 4)
                    break;
            }
            return newStr.Length == 0 ? 0 : Convert.ToInt32(newStr);
        }

        /// <summary>
        /// The key is the text before the first '}', and the value is the text after the first ':',
        /// both trimmed. "Title}: Foo" gives key "Title" and value "Foo". With no '}', Substring
        /// throws and both outputs are empty. With no ':', the value is the whole trimmed row.
        /// </summary>
        private void GetKeyValue(string rowStr, out string key, out string value)
        {
            try
            {
                var index = rowStr.IndexOf('}');
                key = rowStr.Substring(0, index).Trim();
                var index1 = rowStr.IndexOf(':');
                value = rowStr.Substring(index1 + 1).Trim();
            }
            catch
            {
                key = string.Empty;
                value = string.Empty;
            }
        }

        /// <summary>
        /// Each semicolon-separated part becomes an Author with only FullName set. Empty parts,
        /// such as the one after a trailing ';', produce Authors with an empty name.
        /// </summary>
        private Author[] GetAuthors(string value)
        {
            var arry = value.Split(';');
            List<Author> list = new List<Author>();
            foreach (var item in arry)
            {
                Author author;
                author = new Author();
                author.FullName = item;
                list.Add(author);
            }
            return list.ToArray();
        }

        /// <summary>
        /// Splits in the same way Import splits kStr, including the single empty element when the
        /// input is empty.
        /// </summary>
        private string[] GetKeywords(string value)
        {
            string[] arry = value.Split(';');
            return arry;
        }
    }
}
