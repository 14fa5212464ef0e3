using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.IO;
using System.Windows.Forms;
using Ixririo.EvleVo.Model;
using EvleVo;
using Bibliography = EvleVo.KMS.Clients.Model.Bibliography;
using EvleVo.KMS.Clients.Configuration;

namespace EvleVo.KMS.Clients.ImportOrExport
{
    /// <summary>
    /// Converts between EndNote tagged text and Bibliography records. Import parses one record per
    /// blank-line-separated block and also returns the notes found. Export writes one block per
    /// record with labels chosen by record type.
    /// </summary>
    public class EndNoteTxtFormat : IImportWithNote, IExport
    {
        #region IImport 成员
        /// <summary>
        /// 将字符串导入到文献库中
        /// </summary>
        /// <param name="filePath">文件路劲或导入数据</param>
        /// <param name="isClipboard">true-剪切板；false-文件</param>
        /// <param name="encoding">编码</param>
        /// <returns>导入文献</returns>
        public List<Bibliography> Import(string filePath, bool isClipboard, Encoding encoding,out List<Note[]> noteList)
        {
            List<Bibliography> bibList = new List<Bibliography>();
            noteList = new List<Note[]>();
            if (!string.IsNullOrEmpty(filePath))
            {
                string data = string.Empty;
                try
                {
                    if (isClipboard)
                    {
                        // The clipboard text is already text; the encoding is for files only.
                        data = filePath;
                    }
                    else
                    {
                        // A missing file is not an error. data stays empty and an empty list is
                        // returned.
                        if (System.IO.File.Exists(filePath))
                        {
                            using (StreamReader sr = new StreamReader(filePath, encoding))
                            {
                                data = sr.ReadToEnd();
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // A read failure is only logged. Parsing then runs on whatever data holds,
                    // which is empty unless the failure happened after the assignment.
                    EventLogProcess.Write(ex);
                }
                // Parsing runs outside the try block. An exception from a parser or from the
                // reflection copy reaches the caller.
                bibList = this.ImportBibs(data,out noteList);
            }
            return bibList;
        }
        #endregion

        #region IExport 成员
        /// <summary>
        /// 导出成指定格式
        /// </summary>
        /// <param name="data">文献集合</param>
        /// <param name="filePath">文件路劲</param>
        /// <param name="isBorad">true-剪切板；false-文件</param>
        /// <returns>true-成功；false-失败</returns>
        public bool Export(List<Bibliography> data, string filePath, bool isBorad)
        {
            if (data != null && data.Count > 0)
            {
                StringBuilder sb = new StringBuilder();
                foreach (Bibliography bib in data)
                {
                    sb.Append(GetBisExprotString(bib));
                    // The extra line after each record's lines produces the blank line that Import
                    // uses to split records. Changing this breaks round-tripping.
                    sb.AppendLine();
                }
                {
                    // sb is never empty at this point when data has at least one item, because a
                    // line break is appended for every record.
                    if (sb.Length > 0)
                    {
                        if (isBorad)
                        {
                            filePath = sb.ToString();
                            Clipboard.SetText(filePath);
                        }
                        else
                        {
                            // FileMode.Create overwrites an existing file.
                            using (FileStream fs = new FileStream(filePath, FileMode.Create))
                            {
                                // Output is always UTF-8 whatever encoding is used for import.
                                // GetBytes writes no byte-order mark, so the reader must be told
                                // the encoding.
                                byte[] buffer = System.Text.Encoding.UTF8.GetBytes(sb.ToString());
                                fs.Write(buffer, 0, buffer.Length);
                            }
                        }
                        // true means text was produced. In file mode it also means the write
                        // finished without throwing. Write and open exceptions are not caught
                        // here.
                        return true;
                    }
                }
            }
            return false;
        }
        #endregion

        #region 导入
        /// <summary>
        /// 导入文献集合
        /// </summary>
        /// <param name="content">导入的文本内容</param>
        /// <returns>文献集合</returns>
        private List<Bibliography> ImportBibs(string content,out List<Note[]> noteList)
        {
            noteList = new List<Note[]>();
            List<Bibliography> bibList = new List<Bibliography>();
            if (!string.IsNullOrEmpty( content ) )
            {
                // Export writes Environment.NewLine; the fields below are matched on "\r\n".
                content = content.Replace("\r\n", "\n").Replace("\n", "\r\n");
                //把原字符串安分成N了独立的字符串，然后将分割后的字符串组合成文献集合
                string[] biblios =content.Split(new string[] { "\r\n\r\n" }, StringSplitOptions.RemoveEmptyEntries);
                
                foreach (string biblio in biblios)
                {
                    if (!string.IsNullOrEmpty(biblio))
                    {
                        string flag = null;
                        //取得文献类型
                        System.Text.RegularExpressions.Match flagMatch = System.Text.RegularExpressions.Regex.Match(biblio, @"^(\r\n)?Reference Type:(?<Content>.*)", System.Text.RegularExpressions.RegexOptions.Compiled);
                        if (flagMatch.Success)
                        {
                            // The value is trimmed so the switch matches "Journal Article" whether
                            // the line was written as "Reference Type:  Journal Article" or with a
                            // single space. Matching is case-sensitive and exact.
                            flag = flagMatch.Groups["Content"].Value.Trim();
                        }
                        // A block with no "Reference Type:" first line is skipped entirely, so a
                        // stray header or a trailing fragment produces no record.
                        if (!string.IsNullOrEmpty(flag))
                        {
                            ImportEndNoteTxtBib importBib = null;
                            Bibliography bib = null;
                            Note[] notes =null;
                            // Each EndNote type name selects a parser class. Types with no
                            // dedicated parser fall to the generic common parser, as do unknown
                            // names through the default branch. The labels "Electronice Book" and
                            // "Electronice Book Section" are spelled as shown, so exactly those
                            // strings reach their cases. Any other spelling reaches the default
                            // branch, which selects the same parser anyway.
                            switch (flag)
                            { 
                                case "Aggregated Database":
                                    importBib = new ImportEndNoteTxtBib_Generic_Common(biblio);
                                    break;
                                case "Ancient Text":
                                    importBib = new ImportEndNoteTxtBib_Ancient_Text(biblio);
                                    break;
                                case "Artwork":
                                    importBib = new ImportEndNoteTxtBib_Generic_Common(biblio);
                                    break;
                                case "Audiovisual Material":
                                    importBib = new ImportEndNoteTxtBib_Generic_Common(biblio);
                                    break;
                                case "Bill":
                                    importBib = new ImportEndNoteTxtBib_Generic_Common(biblio);
                                    break;
                                case "Blog":
                                    importBib = new ImportEndNoteTxtBib_Generic_Common(biblio);
                                    break;
                                case "Case":
                                    importBib = new ImportEndNoteTxtBib_Generic_Common(biblio);
                                    break;
                                case "Catalog":
                                    importBib = new ImportEndNoteTxtBib_Generic_Common(biblio);
                                    break;
                                case "Chart or Table":
                                    importBib = new ImportEndNoteTxtBib_Generic_Common(biblio);
                                    break;
                                case "Computer Program":
                                    importBib = new ImportEndNoteTxtBib_Computer_Program(biblio);
                                    break;
                                case "Conference Paper":
                                    importBib = new ImportEndNoteTxtBib_Conference(biblio);
                                    break;
                                // Conference Proceedings shares the Book parser rather than the
                                // Conference parser used for Conference Paper.
                                case "Conference Proceedings":
                                    importBib = new ImportEndNoteTxtBib_Book(biblio);
                                    break;
                                case "Dataset":
                                    importBib = new ImportEndNoteTxtBib_Generic_Common(biblio);
                                    break;
                                case "Dictionary":
                                    importBib = new ImportEndNoteTxtBib_Generic_Common(biblio);
                                    break;
                                case "Edited Book":
                                    importBib = new ImportEndNoteTxtBib_Generic_Common(biblio);
                                    break;
                                case "Electronic Article":
                                    importBib = new ImportEndNoteTxtBib_Generic_Common(biblio);
                                    break;
                                case "Electronice Book":
                                    importBib = new ImportEndNoteTxtBib_Generic_Common(biblio);
                                    break;
                                case "Electronice Book Section":
                                    importBib = new ImportEndNoteTxtBib_Generic_Common(biblio);
                                    break;
                                case "Encyclopedia":
                                    importBib = new ImportEndNoteTxtBib_Generic_Common(biblio);
                                    break;
                                case "Equation":
                                    importBib = new ImportEndNoteTxtBib_Generic_Common(biblio);
                                    break;
                                case "Figure":
                                    importBib = new ImportEndNoteTxtBib_Generic_Common(biblio);
                                    break;
                                case "Film or Broadcast":
                                    importBib = new ImportEndNoteTxtBib_Generic_Common(biblio);
                                    break;
                                case "Generic":
                                    importBib = new ImportEndNoteTxtBib_Generic(biblio);
                                    break;
                                case "Government Document":
                                    importBib = new ImportEndNoteTxtBib_Generic_Common(biblio);
                                    break;
                                case "Grant":
                                    importBib = new ImportEndNoteTxtBib_Generic_Common(biblio);
                                    break;
                                case "Hearing":
                                    importBib = new ImportEndNoteTxtBib_Generic_Common(biblio);
                                    break;
                                case "Legal Rule or Regulation":
                                    importBib = new ImportEndNoteTxtBib_Generic_Common(biblio);
                                    break;
                                case "Magazine Article":
                                    importBib = new ImportEndNoteTxtBib_Generic_Common(biblio);
                                    break;
                                case "Manuscript":
                                    importBib = new ImportEndNoteTxtBib_Generic_Common(biblio);
                                    break;
                                case "Map":
                                    importBib = new ImportEndNoteTxtBib_Generic_Common(biblio);
                                    break;
                                case "Newspaper Article":
                                    importBib = new ImportEndNoteTxtBib_Newspaper(biblio); 
                                    break;
                                case "Online Database":
                                    importBib = new ImportEndNoteTxtBib_Generic_Common(biblio);
                                    break;
                                case "Online Multimedia":
                                    importBib = new ImportEndNoteTxtBib_Generic_Common(biblio);
                                    break;
                                case "Pamphlet":
                                    importBib = new ImportEndNoteTxtBib_Generic_Common(biblio);
                                    break;
                                case "Patent":
                                     importBib = new ImportEndNoteTxtBib_Patent(biblio);
                                    break;
                                case "Personal Communication":
                                    importBib = new ImportEndNoteTxtBib_Generic_Common(biblio);
                                    break;
                                case "Report":
                                    importBib = new ImportEndNoteTxtBib_Report(biblio);
                                    break;
                                case "Serial":
                                    importBib = new ImportEndNoteTxtBib_Generic_Common(biblio);
                                    break;
                                case "Standard":
                                    importBib = new ImportEndNoteTxtBib_Standard(biblio);
                                    break;
                                case "Statute":
                                    importBib = new ImportEndNoteTxtBib_Generic_Common(biblio);
                                    break;
                                case "Thesis":
                                    importBib = new ImportEndNoteTxtBib_Degree(biblio);
                                    break;
                                case "Unpublished Work":
                                    importBib = new ImportEndNoteTxtBib_Generic_Common(biblio);
                                    break;
                                case "Web Page":
                                    importBib = new ImportEndNoteTxtBib_Generic_Common(biblio);
                                    break;
                                case "Journal Article":
                                    importBib = new ImportEndNoteTxtBib_Journal(biblio);
                                    break;
                                case "Book":
                                    importBib = new ImportEndNoteTxtBib_Book(biblio);
                                    break;
                                case "Book Section":
                                    importBib = new ImportEndNoteTxtBib_Book_Section(biblio);
                                    break;
                                case "Classical Work":
                                    importBib = new ImportEndNoteTxtBib_Generic_Common(biblio);
                                    break;
                                default:
                                    importBib = new ImportEndNoteTxtBib_Generic_Common(biblio);
                                    break;
                            }

                            if (importBib != null)
                            {
                                bib = this.ConvertToBibliography(importBib, out notes);

                                if (bib != null)
                                {
                                    // A parser leaves a DateTime at default(DateTime), 0001-01-01,
                                    // when the field was absent. These checks turn that sentinel
                                    // back into "no value" so it is not stored as a real date. The
                                    // export methods test for the same sentinel.
                                    if (bib.PrintDate.HasValue && bib.PrintDate.Value == new DateTime())
                                    {
                                        bib.PrintDate = null;
                                    }
                                    if (bib.AccessedDate.HasValue && bib.AccessedDate.Value == new DateTime())
                                    {
                                        bib.AccessedDate = null;
                                    }
                                    if (bib.PublishDate.HasValue && bib.PublishDate.Value == new DateTime())
                                    {
                                        bib.PublishDate = null;
                                    }
                                    // LastUpdate and DateCreated are not nullable here. A missing
                                    // value is replaced with the import time instead of being left
                                    // at 0001-01-01.
                                    if (bib.LastUpdate == new DateTime())
                                    {
                                        bib.LastUpdate = DateTime.Now;
                                    }
                                    if (bib.DateCreated == new DateTime())
                                    {
                                        bib.DateCreated = DateTime.Now;
                                    }
                                    // Zero in these nullable counters is treated the same as
                                    // absent. This keeps a parsed "0" or an unfilled field from
                                    // being stored as a real value, and matches the export side,
                                    // which skips zero.
                                    if (bib.Year == 0 && bib.Year.HasValue)
                                    {
                                        bib.Year = null;
                                    }
                                    if (bib.Citations == 0 && bib.Citations.HasValue)
                                    {
                                        bib.Citations = null;
                                    }
                                    if (bib.PageCount == 0 && bib.PageCount.HasValue)
                                    {
                                        bib.PageCount = null;
                                    }
                                    if (bib.Prints == 0 && bib.Prints.HasValue)
                                    {
                                        bib.Prints = null;
                                    }
                                    if (bib.Version == 0 && bib.Version.HasValue)
                                    {
                                        bib.Version = null;
                                    }
                                    bibList.Add(bib);
                                    // Notes are collected only for records that have at least one
                                    // note. Because of that, noteList is not index-aligned with
                                    // bibList. Callers must pair notes with records through
                                    // Note.BibliographyId, not by position.
                                    if (notes != null && notes.Length > 0)
                                    {
                                        noteList.Add(notes);
                                    }
                                }
                            }
                        }
                    }
                }
            }

            return bibList;
        }


        /// <summary>
        /// 将导入的文献对象转换成文献对象
        /// </summary>
        /// <param name="importBib">文献多像</param>
        /// <returns>文献对象</returns>
        private Bibliography ConvertToBibliography(ImportEndNoteTxtBib importBib,out Note[] notes)
        {
            // notes is never null on return. It is an empty array when the parser carries no notes
            // or importBib is null.
            notes = new Note[0];
            if (importBib != null)
            {
                // Each imported record gets a fresh Guid. Re-importing the same text therefore
                // creates new records rather than matching existing ones.
                Bibliography b = new Bibliography(Guid.NewGuid());
                //循环赋值，将导入的文献和作者

                foreach (var importBibProperty in importBib.GetType().GetProperties())
                {
                    foreach (var bibProperty in b.GetType().GetProperties())
                    {
                        if (importBibProperty.Name.Equals(bibProperty.Name))
                        {
                            bibProperty.SetValue(b, importBibProperty.GetValue(importBib, null), null);
                            // Property names are unique within a type, so the inner search can
                            // stop at the first match.
                            break;
                        }
                    }

                }

                if (importBib.Notes != null && importBib.Notes.Length > 0)
                {
                    // The parser's own Note array is reused and its elements are modified in place
                    // to point at the new record id; no copies are made.
                    notes = importBib.Notes;
                    for (int i = 0; i < notes.Length; i++)
                    {
                        notes[i].BibliographyId = b.BibliographyId;
                    }
                }

                // The test runs on b.Authors after the reflection copy. So Authors is rebound and
                // stamped with the record id only when a non-empty array came through that copy.
                if (b.Authors != null && b.Authors.Length > 0)
                {
                    b.Authors = importBib.Authors;
                    for (int i = 0; i < b.Authors.Length; i++)
                    {
                        // Each author is tied to the new record id so the authors can be saved
                        // alongside the bibliography.
                        b.Authors[i].BibliographyId = b.BibliographyId;
                    }
                }

                return b;
            }

            return null;
        }
        #endregion

        #region 导出

        /// <summary>
        /// 从文献信息中取出文献的信息
        /// </summary>
        /// <param name="bib">文献对象</param>
        /// <returns>导出的文本</returns>
        private string GetBisExprotString(Bibliography bib)
        {
            StringBuilder sb = new StringBuilder();
            if (bib != null)
            {
                switch (bib.Type)
                {
                    case BibliographyType.General:
                        ExportBibToTxt_General(bib, sb);
                        break;
                    case BibliographyType.Book:
                        ExportBibToTxt_Book(bib, sb);
                        break;
                    case BibliographyType.Journal:
                        ExportBibToTxt_Journal(bib, sb);
                        break;
                    case BibliographyType.Conference:
                        ExportBibToTxt_Conference(bib, sb);
                        break;
                    case BibliographyType.Degree:
                        ExportBibToTxt_Degree(bib, sb);
                        break;
                    case BibliographyType.Newspaper:
                        ExportBibToTxt_Newspaper(bib, sb);
                        break;
                    case BibliographyType.Report:
                        ExportBibToTxt_Report(bib, sb);
                        break;
                    case BibliographyType.Standard:
                        ExportBibToTxt_Standard(bib, sb);
                        break;
                    case BibliographyType.Patent:
                        ExportBibToTxt_Patent(bib, sb);
                        break;
                    // Collection records are written as "Book Section", which Import maps to the
                    // Book Section parser.
                    case BibliographyType.Collection:
                        ExportBibToTxt_Collection(bib, sb);
                        break;
                    case BibliographyType.Ancient:
                        ExportBibToTxt_Ancient(bib, sb);
                        break;
                    // Case and "other" records have no dedicated layout and
                    // are written as Generic. On re-import they come back through the generic
                    // parser, not their original local type.
                    case BibliographyType.Law:
                        ExportBibToTxt_General(bib, sb);
                        break;
                    case BibliographyType.Software:
                        ExportBibToTxt_Software(bib, sb);
                        break;
                    case BibliographyType.Other:
                        ExportBibToTxt_General(bib, sb);
                        break;
                    default:
                        break;
                }
            }
            return sb.ToString();
        }

        //Journal Article
        private static void ExportBibToTxt_Journal(Bibliography bib, StringBuilder sb)
        {
            if (bib != null)
            {
                // Two spaces follow the colon here; Import trims the value, so either spacing
                // reads back.
                sb.AppendLine("Reference Type:  Journal Article");
                if (!string.IsNullOrEmpty(bib.Title))
                {
                    sb.AppendLine("Title: " + bib.Title);
                }
                if (bib.Authors != null && bib.Authors.Length > 0)
                {
                    string fullStr = string.Empty, fullEnStr = string.Empty, org = string.Empty;
                    // Author names, English names and organizations are each joined with ';' into
                    // a single line. An author with an empty name is skipped in that list only, so
                    // the three lists can differ in length and no longer line up by position.
                    foreach (Author author in bib.Authors)
                    {
                        if (!string.IsNullOrEmpty(author.FullName))
                        {
                            fullStr += author.FullName + ";";
                        }
                        if (!string.IsNullOrEmpty(author.FullNameEn))
                        {
                            fullEnStr += author.FullNameEn + ";";
                        }
                        if (!string.IsNullOrEmpty(author.Organization))
                        {
                            org += author.Organization + ";";
                        }
                    }
                    if (fullStr != string.Empty)
                    {
                        // Trim(';') removes the trailing separator. It also removes any leading or
                        // trailing ';' that belonged to a name. For example, "Li;Wang;" becomes
                        // "Li;Wang".
                        sb.AppendLine("Author: " + fullStr.Trim(';'));
                    }
                    if (fullEnStr != string.Empty)
                    {
                        sb.AppendLine("Translated Author: " + fullEnStr.Trim(';'));
                    }
                    if (org != string.Empty)
                    {
                        sb.AppendLine("Author Address: " + org.Trim(';'));
                    }
                }
                if (!string.IsNullOrEmpty(bib.Media))
                {
                    sb.AppendLine("Journal: " + bib.Media);
                }
                if (bib.Year.HasValue && bib.Year.Value != 0)
                {
                    sb.AppendLine("Year: " + bib.Year);
                }
                if (!string.IsNullOrEmpty(bib.Volume))
                {
                    sb.AppendLine("Volume: " + bib.Volume);
                }
                if (!string.IsNullOrEmpty(bib.Issue))
                {
                    sb.AppendLine("Issue: " + bib.Issue);
                }
                if (!string.IsNullOrEmpty(bib.PageScope))
                {
                    sb.AppendLine("Pages: " + bib.PageScope);
                }

                if (!string.IsNullOrEmpty(bib.ISSN))
                {
                    sb.AppendLine("ISSN: " + bib.ISSN);
                }

                if (!string.IsNullOrEmpty(bib.DOI))
                {
                    sb.AppendLine("DOI: " + bib.DOI);
                }
                if (!string.IsNullOrEmpty(bib.Press))
                {
                    sb.AppendLine("Original Publication: " + bib.Press);
                }
                // Keywords are joined with ';'. An empty or null keyword still adds a separator,
                // and only the outermost separators are trimmed. For example, {"a", "", "b"} gives
                // "a;;b".
                if (bib.Keywords != null && bib.Keywords.Length > 0)
                {
                    string keyStr = string.Empty;
                    foreach (string key in bib.Keywords)
                    {
                        keyStr += key + ";";
                    }
                    sb.AppendLine("Keywords: " + keyStr.Trim(';'));
                }
                if (!string.IsNullOrEmpty(bib.Abstract))
                {
                    sb.AppendLine("Abstract: " + bib.Abstract);
                }
                if (!string.IsNullOrEmpty(bib.Comments))
                {
                    sb.AppendLine("Research Notes: " + bib.Comments);
                }
                if (bib.Version.HasValue && bib.Version.Value != 0)
                {
                    sb.AppendLine("Reprint Edition: " + bib.Version);
                }
                if (bib.Citations.HasValue && bib.Citations.Value != 0)
                {
                    // Citations is written under the Accession Number label and Hits under Call
                    // Number. Import must use the same pairing to read these values back into the
                    // same fields.
                    sb.AppendLine("Accession Number: " + bib.Citations);
                }
                if (bib.Hits != 0)
                {
                    sb.AppendLine("Call Number: " + bib.Hits);
                }
                if (bib.PublishDate.HasValue && bib.PublishDate.Value != new DateTime())
                {
                    // DateTime values are formatted with the current culture. The text therefore
                    // differs between machines and may not parse back the same way elsewhere.
                    sb.AppendLine("Epub Date: " + bib.PublishDate);
                }
                if (bib.PrintDate.HasValue && bib.PrintDate.Value != new DateTime())
                {
                    sb.AppendLine("Date: " + bib.PrintDate);
                }
                if (bib.AccessedDate.HasValue && bib.AccessedDate.Value != new DateTime())
                {
                    sb.AppendLine("Access Date: " + bib.AccessedDate);
                }
                if (!string.IsNullOrEmpty(bib.Url))
                {
                    sb.AppendLine("URL: " + bib.Url);
                }
                if (!string.IsNullOrEmpty(bib.ForeignTitle))
                {
                    sb.AppendLine("Translated Title: " + bib.ForeignTitle);
                }
                if (!string.IsNullOrEmpty(bib.Language))
                {
                    sb.AppendLine("Language: " + bib.Language);
                }
            }
        }

        //Conference Paper
        private static void ExportBibToTxt_Conference(Bibliography bib, StringBuilder sb)
        {
            if (bib != null)
            {
                sb.AppendLine("Reference Type:  Conference Paper");
                if (!string.IsNullOrEmpty(bib.Title))
                {
                    sb.AppendLine("Title: " + bib.Title);
                }
                if (bib.Authors != null && bib.Authors.Length > 0)
                {
                    string fullStr = string.Empty, fullEnStr = string.Empty, org = string.Empty;
                    foreach (Author author in bib.Authors)
                    {
                        if (!string.IsNullOrEmpty(author.FullName))
                        {
                            fullStr += author.FullName + ";";
                        }
                        if (!string.IsNullOrEmpty(author.FullNameEn))
                        {
                            fullEnStr += author.FullNameEn + ";";
                        }
                        if (!string.IsNullOrEmpty(author.Organization))
                        {
                            org += author.Organization + ";";
                        }
                    }
                    if (fullStr != string.Empty)
                    {
                        sb.AppendLine("Author: " + fullStr.Trim(';'));
                    }
                    if (fullEnStr != string.Empty)
                    {
                        sb.AppendLine("Translated Author: " + fullEnStr.Trim(';'));
                    }
                    if (org != string.Empty)
                    {
                        sb.AppendLine("Author Address: " + org.Trim(';'));
                    }
                }
                if (!string.IsNullOrEmpty(bib.Media))
                {
                    sb.AppendLine("Conference Name: " + bib.Media);
                }
                if (!string.IsNullOrEmpty(bib.DutyPerson))
                {
                    sb.AppendLine("Editor: " + bib.DutyPerson);
                }
                if (bib.Year.HasValue && bib.Year.Value != 0)
                {
                    sb.AppendLine("Year: " + bib.Year);
                }
                if (!string.IsNullOrEmpty(bib.Volume))
                {
                    sb.AppendLine("Volume: " + bib.Volume);
                }
                if (!string.IsNullOrEmpty(bib.Issue))
                {
                    sb.AppendLine("Conference Location: " + bib.Issue);
                }
                if (!string.IsNullOrEmpty(bib.PageScope))
                {
                    sb.AppendLine("Pages: " + bib.PageScope);
                }

                if (!string.IsNullOrEmpty(bib.ISSN))
                {
                    sb.AppendLine("ISSN: " + bib.ISSN);
                }

                if (!string.IsNullOrEmpty(bib.DOI))
                {
                    sb.AppendLine("DOI: " + bib.DOI);
                }
                if (!string.IsNullOrEmpty(bib.Press))
                {
                    sb.AppendLine("Publisher: " + bib.Press);
                }
                if (!string.IsNullOrEmpty(bib.Place))
                {
                    sb.AppendLine("Pub Place: " + bib.Place);
                }
                if (bib.Keywords != null && bib.Keywords.Length > 0)
                {
                    string keyStr = string.Empty;
                    foreach (string key in bib.Keywords)
                    {
                        keyStr += key + ";";
                    }
                    sb.AppendLine("Keywords: " + keyStr.Trim(';'));
                }
                if (!string.IsNullOrEmpty(bib.Abstract))
                {
                    sb.AppendLine("Abstract: " + bib.Abstract);
                }
                if (!string.IsNullOrEmpty(bib.Comments))
                {
                    sb.AppendLine("Research Notes: " + bib.Comments);
                }
                if (bib.Version.HasValue && bib.Version.Value != 0)
                {
                    sb.AppendLine("Reprint Edition: " + bib.Version);
                }
                if (bib.Citations.HasValue && bib.Citations.Value != 0)
                {
                    sb.AppendLine("Accession Number: " + bib.Citations);
                }
                if (bib.Hits != 0)
                {
                    sb.AppendLine("Call Number: " + bib.Hits);
                }
                if (bib.PublishDate.HasValue && bib.PublishDate.Value != new DateTime())
                {
                    sb.AppendLine("Epub Date: " + bib.PublishDate);
                }
                if (bib.PrintDate.HasValue && bib.PrintDate.Value != new DateTime())
                {
                    sb.AppendLine("Date: " + bib.PrintDate);
                }
                if (bib.AccessedDate.HasValue && bib.AccessedDate.Value != new DateTime())
                {
                    sb.AppendLine("Access Date: " + bib.AccessedDate);
                }
                if (!string.IsNullOrEmpty(bib.Url))
                {
                    sb.AppendLine("URL: " + bib.Url);
                }
                if (!string.IsNullOrEmpty(bib.ForeignTitle))
                {
                    sb.AppendLine("Translated Title: " + bib.ForeignTitle);
                }
                if (!string.IsNullOrEmpty(bib.Language))
                {
                    sb.AppendLine("Language: " + bib.Language);
                }

            }
        }

        //Thesis
        private static void ExportBibToTxt_Degree(Bibliography bib, StringBuilder sb)
        {
            if (bib != null)
            {
                sb.AppendLine("Reference Type:  Thesis");
                if (!string.IsNullOrEmpty(bib.Title))
                {
                    sb.AppendLine("Title: " + bib.Title);
                }
                if (bib.Authors != null && bib.Authors.Length > 0)
                {
                    string fullStr = string.Empty, fullEnStr = string.Empty, org = string.Empty;
                    foreach (Author author in bib.Authors)
                    {
                        if (!string.IsNullOrEmpty(author.FullName))
                        {
                            fullStr += author.FullName + ";";
                        }
                        if (!string.IsNullOrEmpty(author.FullNameEn))
                        {
                            fullEnStr += author.FullNameEn + ";";
                        }
                        if (!string.IsNullOrEmpty(author.Organization))
                        {
                            org += author.Organization + ";";
                        }
                    }
                    if (fullStr != string.Empty)
                    {
                        sb.AppendLine("Author: " + fullStr.Trim(';'));
                    }
                    if (fullEnStr != string.Empty)
                    {
                        sb.AppendLine("Translated Author: " + fullEnStr.Trim(';'));
                    }
                    if (org != string.Empty)
                    {
                        sb.AppendLine("Author Address: " + org.Trim(';'));
                    }
                }
                if (!string.IsNullOrEmpty(bib.Media))
                {
                    sb.AppendLine("University: " + bib.Media);
                }

                if (bib.Year.HasValue && bib.Year.Value != 0)
                {
                    sb.AppendLine("Year: " + bib.Year);
                }
                if (!string.IsNullOrEmpty(bib.DutyPerson))
                {
                    sb.AppendLine("Advisor: " + bib.DutyPerson);
                }
                if (!string.IsNullOrEmpty(bib.Volume))
                {
                    sb.AppendLine("Volume: " + bib.Volume);
                }
                if (!string.IsNullOrEmpty(bib.Issue))
                {
                    sb.AppendLine("Issue: " + bib.Issue);
                }
                if (!string.IsNullOrEmpty(bib.PageScope))
                {
                    sb.AppendLine("Number of Pages: " + bib.PageScope);
                }

                if (!string.IsNullOrEmpty(bib.ISSN))
                {
                    sb.AppendLine("ISSN: " + bib.ISSN);
                }

                if (!string.IsNullOrEmpty(bib.DOI))
                {
                    sb.AppendLine("DOI: " + bib.DOI);
                }
                if (!string.IsNullOrEmpty(bib.Press))
                {
                    sb.AppendLine("Academic Department: " + bib.Press);
                }
                if (!string.IsNullOrEmpty(bib.Place))
                {
                    sb.AppendLine("City: " + bib.Place);
                }
                if (bib.Keywords != null && bib.Keywords.Length > 0)
                {
                    string keyStr = string.Empty;
                    foreach (string key in bib.Keywords)
                    {
                        keyStr += key + ";";
                    }
                    sb.AppendLine("Keywords: " + keyStr.Trim(';'));
                }
                if (!string.IsNullOrEmpty(bib.Abstract))
                {
                    sb.AppendLine("Abstract: " + bib.Abstract);
                }
                if (!string.IsNullOrEmpty(bib.Comments))
                {
                    sb.AppendLine("Research Notes: " + bib.Comments);
                }
                if (bib.Version.HasValue && bib.Version.Value != 0)
                {
                    sb.AppendLine("Reprint Edition: " + bib.Version);
                }
                if (bib.Citations.HasValue && bib.Citations.Value != 0)
                {
                    sb.AppendLine("Accession Number: " + bib.Citations);
                }
                if (bib.Hits != 0)
                {
                    sb.AppendLine("Call Number: " + bib.Hits);
                }
                if (bib.PublishDate.HasValue && bib.PublishDate.Value != new DateTime())
                {
                    sb.AppendLine("Epub Date: " + bib.PublishDate);
                }
                if (bib.PrintDate.HasValue && bib.PrintDate.Value != new DateTime())
                {
                    sb.AppendLine("Date: " + bib.PrintDate);
                }
                if (bib.AccessedDate.HasValue && bib.AccessedDate.Value != new DateTime())
                {
                    sb.AppendLine("Access Date: " + bib.AccessedDate);
                }
                if (!string.IsNullOrEmpty(bib.Url))
                {
                    sb.AppendLine("URL: " + bib.Url);
                }
                if (!string.IsNullOrEmpty(bib.ForeignTitle))
                {
                    sb.AppendLine("Translated Title: " + bib.ForeignTitle);
                }
                if (!string.IsNullOrEmpty(bib.Language))
                {
                    sb.AppendLine("Language: " + bib.Language);
                }
            }
        }

        //Book
        private static void ExportBibToTxt_Book(Bibliography bib, StringBuilder sb)
        {
            if (bib != null)
            {
                sb.AppendLine("Reference Type:  Book");
                if (!string.IsNullOrEmpty(bib.Title))
                {
                    sb.AppendLine("Title: " + bib.Title);
                }
                if (bib.Authors != null && bib.Authors.Length > 0)
                {
                    string fullStr = string.Empty, fullEnStr = string.Empty, org = string.Empty;
                    foreach (Author author in bib.Authors)
                    {
                        if (!string.IsNullOrEmpty(author.FullName))
                        {
                            fullStr += author.FullName + ";";
                        }
                        if (!string.IsNullOrEmpty(author.FullNameEn))
                        {
                            fullEnStr += author.FullNameEn + ";";
                        }
                        if (!string.IsNullOrEmpty(author.Organization))
                        {
                            org += author.Organization + ";";
                        }
                    }
                    if (fullStr != string.Empty)
                    {
                        sb.AppendLine("Author: " + fullStr.Trim(';'));
                    }
                    if (fullEnStr != string.Empty)
                    {
                        sb.AppendLine("Translated Author: " + fullEnStr.Trim(';'));
                    }
                    if (org != string.Empty)
                    {
                        sb.AppendLine("Author Address: " + org.Trim(';'));
                    }
                }
                if (!string.IsNullOrEmpty(bib.Media))
                {
                    sb.AppendLine("Journal: " + bib.Media);
                }

                if (bib.Year.HasValue && bib.Year.Value != 0)
                {
                    sb.AppendLine("Year: " + bib.Year);
                }
                if (!string.IsNullOrEmpty(bib.Volume))
                {
                    sb.AppendLine("Volume: " + bib.Volume);
                }
                if (!string.IsNullOrEmpty(bib.Issue))
                {
                    sb.AppendLine("Issue: " + bib.Issue);
                }
                if (!string.IsNullOrEmpty(bib.PageScope))
                {
                    sb.AppendLine("Pages: " + bib.PageScope);
                }

                if (!string.IsNullOrEmpty(bib.ISSN))
                {
                    sb.AppendLine("ISSN: " + bib.ISSN);
                }

                if (!string.IsNullOrEmpty(bib.DOI))
                {
                    sb.AppendLine("DOI: " + bib.DOI);
                }
                if (!string.IsNullOrEmpty(bib.Press))
                {
                    sb.AppendLine("Original Publication: " + bib.Press);
                }
                if (bib.Keywords != null && bib.Keywords.Length > 0)
                {
                    string keyStr = string.Empty;
                    foreach (string key in bib.Keywords)
                    {
                        keyStr += key + ";";
                    }
                    sb.AppendLine("Keywords: " + keyStr.Trim(';'));
                }
                if (!string.IsNullOrEmpty(bib.Abstract))
                {
                    sb.AppendLine("Abstract: " + bib.Abstract);
                }
                if (!string.IsNullOrEmpty(bib.Comments))
                {
                    sb.AppendLine("Research Notes: " + bib.Comments);
                }
                if (bib.Version.HasValue && bib.Version.Value != 0)
                {
                    sb.AppendLine("Reprint Edition: " + bib.Version);
                }
                if (bib.Citations.HasValue && bib.Citations.Value != 0)
                {
                    sb.AppendLine("Accession Number: " + bib.Citations);
                }
                if (bib.Hits != 0)
                {
                    sb.AppendLine("Call Number: " + bib.Hits);
                }
                if (bib.PublishDate.HasValue && bib.PublishDate.Value != new DateTime())
                {
                    sb.AppendLine("Epub Date: " + bib.PublishDate);
                }
                if (bib.PrintDate.HasValue && bib.PrintDate.Value != new DateTime())
                {
                    sb.AppendLine("Date: " + bib.PrintDate);
                }
                if (bib.AccessedDate.HasValue && bib.AccessedDate.Value != new DateTime())
                {
                    sb.AppendLine("Access Date: " + bib.AccessedDate);
                }
                if (!string.IsNullOrEmpty(bib.Url))
                {
                    sb.AppendLine("URL: " + bib.Url);
                }
                if (!string.IsNullOrEmpty(bib.ForeignTitle))
                {
                    sb.AppendLine("Translated Title: " + bib.ForeignTitle);
                }
                if (!string.IsNullOrEmpty(bib.Language))
                {
                    sb.AppendLine("Language: " + bib.Language);
                }
            }
        }

        //General
        private static void ExportBibToTxt_General(Bibliography bib, StringBuilder sb)
        {
            if (bib != null)
            {
                sb.AppendLine("Reference Type:  Generic");
                if (!string.IsNullOrEmpty(bib.Title))
                {
                    sb.AppendLine("Title: " + bib.Title);
                }
                if (bib.Authors != null && bib.Authors.Length > 0)
                {
                    string fullStr = string.Empty, fullEnStr = string.Empty, org = string.Empty;
                    foreach (Author author in bib.Authors)
                    {
                        if (!string.IsNullOrEmpty(author.FullName))
                        {
                            fullStr += author.FullName + ";";
                        }
                        if (!string.IsNullOrEmpty(author.FullNameEn))
                        {
                            fullEnStr += author.FullNameEn + ";";
                        }
                        if (!string.IsNullOrEmpty(author.Organization))
                        {
                            org += author.Organization + ";";
                        }
                    }
                    if (fullStr != string.Empty)
                    {
                        sb.AppendLine("Author: " + fullStr.Trim(';'));
                    }
                    if (fullEnStr != string.Empty)
                    {
                        sb.AppendLine("Translated Author: " + fullEnStr.Trim(';'));
                    }
                    if (org != string.Empty)
                    {
                        sb.AppendLine("Author Address: " + org.Trim(';'));
                    }
                }
                if (!string.IsNullOrEmpty(bib.Media))
                {
                    sb.AppendLine("Secondary Title: " + bib.Media);
                }
                if (!string.IsNullOrEmpty(bib.DutyPerson))
                {
                    sb.AppendLine("Secondary Author: " + bib.DutyPerson);
                }

                if (bib.Year.HasValue && bib.Year.Value != 0)
                {
                    sb.AppendLine("Year: " + bib.Year);
                }
                if (!string.IsNullOrEmpty(bib.Volume))
                {
                    sb.AppendLine("Volume: " + bib.Volume);
                }
                if (!string.IsNullOrEmpty(bib.Issue))
                {
                    sb.AppendLine("Number: " + bib.Issue);
                }
                if (!string.IsNullOrEmpty(bib.PageScope))
                {
                    sb.AppendLine("Pages: " + bib.PageScope);
                }

                if (!string.IsNullOrEmpty(bib.ISSN))
                {
                    sb.AppendLine("ISBN/ISSN: " + bib.ISSN);
                }

                if (!string.IsNullOrEmpty(bib.DOI))
                {
                    sb.AppendLine("DOI: " + bib.DOI);
                }
                if (!string.IsNullOrEmpty(bib.Place))
                {
                    sb.AppendLine("Place Published: " + bib.Place);
                }
                if (!string.IsNullOrEmpty(bib.Press))
                {
                    sb.AppendLine("Publisher: " + bib.Press);
                }
                if (bib.Keywords != null && bib.Keywords.Length > 0)
                {
                    string keyStr = string.Empty;
                    foreach (string key in bib.Keywords)
                    {
                        keyStr += key + ";";
                    }
                    sb.AppendLine("Keywords: " + keyStr.Trim(';'));
                }
                if (!string.IsNullOrEmpty(bib.Abstract))
                {
                    sb.AppendLine("Abstract: " + bib.Abstract);
                }
                if (!string.IsNullOrEmpty(bib.Comments))
                {
                    sb.AppendLine("Research Notes: " + bib.Comments);
                }
                if (bib.Version.HasValue && bib.Version.Value != 0)
                {
                    sb.AppendLine("Reprint Edition: " + bib.Version);
                }
                if (bib.Citations.HasValue && bib.Citations.Value != 0)
                {
                    sb.AppendLine("Accession Number: " + bib.Citations);
                }
                if (bib.Hits != 0)
                {
                    sb.AppendLine("Call Number: " + bib.Hits);
                }
                if (bib.PublishDate.HasValue && bib.PublishDate.Value != new DateTime())
                {
                    sb.AppendLine("Epub Date: " + bib.PublishDate);
                }
                // LastUpdate is not nullable, so only the default DateTime sentinel suppresses
                // this line.
                if (bib.LastUpdate != new DateTime())
                {
                    sb.AppendLine("Last Modified Date: " + bib.LastUpdate);
                }
                if (bib.PrintDate.HasValue && bib.PrintDate.Value != new DateTime())
                {
                    sb.AppendLine("Date: " + bib.PrintDate);
                }
                if (bib.AccessedDate.HasValue && bib.AccessedDate.Value != new DateTime())
                {
                    sb.AppendLine("Access Date: " + bib.AccessedDate);
                }
                if (!string.IsNullOrEmpty(bib.CustomString1))
                {
                    sb.AppendLine("Custom 1: " + bib.CustomString1);
                }
                if (!string.IsNullOrEmpty(bib.CustomString2))
                {
                    sb.AppendLine("Custom 2: " + bib.CustomString2);
                }
                if (!string.IsNullOrEmpty(bib.CustomString3))
                {
                    sb.AppendLine("Custom 3: " + bib.CustomString3);
                }
                if (!string.IsNullOrEmpty(bib.CustomString4))
                {
                    sb.AppendLine("Custom 4: " + bib.CustomString4);
                }
                if (!string.IsNullOrEmpty(bib.CustomString5))
                {
                    sb.AppendLine("Custom 5: " + bib.CustomString5);
                }
                if (!string.IsNullOrEmpty(bib.Url))
                {
                    sb.AppendLine("URL: " + bib.Url);
                }
                if (!string.IsNullOrEmpty(bib.ForeignTitle))
                {
                    sb.AppendLine("Translated Title: " + bib.ForeignTitle);
                }
                if (!string.IsNullOrEmpty(bib.Language))
                {
                    sb.AppendLine("Language: " + bib.Language);
                }
            }
        }

        //Standard
        private static void ExportBibToTxt_Standard(Bibliography bib, StringBuilder sb)
        {
            if (bib != null)
            {
                sb.AppendLine("Reference Type:  Standard");
                if (!string.IsNullOrEmpty(bib.Title))
                {
                    sb.AppendLine("Title: " + bib.Title);
                }
                if (bib.Authors != null && bib.Authors.Length > 0)
                {
                    string fullStr = string.Empty, fullEnStr = string.Empty, org = string.Empty;
                    foreach (Author author in bib.Authors)
                    {
                        if (!string.IsNullOrEmpty(author.FullName))
                        {
                            fullStr += author.FullName + ";";
                        }
                        if (!string.IsNullOrEmpty(author.FullNameEn))
                        {
                            fullEnStr += author.FullNameEn + ";";
                        }
                        if (!string.IsNullOrEmpty(author.Organization))
                        {
                            org += author.Organization + ";";
                        }
                    }
                    if (fullStr != string.Empty)
                    {
                        sb.AppendLine("Author: " + fullStr.Trim(';'));
                    }
                    if (fullEnStr != string.Empty)
                    {
                        sb.AppendLine("Translated Author: " + fullEnStr.Trim(';'));
                    }
                    if (org != string.Empty)
                    {
                        sb.AppendLine("Author Address: " + org.Trim(';'));
                    }
                }
                if (!string.IsNullOrEmpty(bib.Media))
                {
                    sb.AppendLine("Volume: " + bib.Media);
                }

                if (bib.Year.HasValue && bib.Year.Value != 0)
                {
                    sb.AppendLine("Year: " + bib.Year);
                }
                if (!string.IsNullOrEmpty(bib.Volume))
                {
                    sb.AppendLine("Number of Volumes: " + bib.Volume);
                }
                if (!string.IsNullOrEmpty(bib.Issue))
                {
                    sb.AppendLine("Issue: " + bib.Issue);
                }
                if (!string.IsNullOrEmpty(bib.PageScope))
                {
                    sb.AppendLine("Pages: " + bib.PageScope);
                }

                if (!string.IsNullOrEmpty(bib.ISSN))
                {
                    sb.AppendLine("ISBN/ISSN: " + bib.ISSN);
                }

                if (!string.IsNullOrEmpty(bib.DOI))
                {
                    sb.AppendLine("DOI: " + bib.DOI);
                }
                if (!string.IsNullOrEmpty(bib.Place))
                {
                    sb.AppendLine("Place Published: " + bib.Place);
                }

                if (!string.IsNullOrEmpty(bib.Press))
                {
                    sb.AppendLine("Publisher: " + bib.Press);
                }
                if (bib.Keywords != null && bib.Keywords.Length > 0)
                {
                    string keyStr = string.Empty;
                    foreach (string key in bib.Keywords)
                    {
                        keyStr += key + ";";
                    }
                    sb.AppendLine("Keywords: " + keyStr.Trim(';'));
                }
                if (!string.IsNullOrEmpty(bib.Abstract))
                {
                    sb.AppendLine("Abstract: " + bib.Abstract);
                }
                if (!string.IsNullOrEmpty(bib.Comments))
                {
                    sb.AppendLine("Research Notes: " + bib.Comments);
                }
                if (bib.Version.HasValue && bib.Version.Value != 0)
                {
                    sb.AppendLine("Reprint Edition: " + bib.Version);
                }
                if (bib.Citations.HasValue && bib.Citations.Value != 0)
                {
                    sb.AppendLine("Accession Number: " + bib.Citations);
                }
                if (bib.Hits != 0)
                {
                    sb.AppendLine("Call Number: " + bib.Hits);
                }
                if (bib.PublishDate.HasValue && bib.PublishDate.Value != new DateTime())
                {
                    sb.AppendLine("Epub Date: " + bib.PublishDate);
                }
                if (bib.PrintDate.HasValue && bib.PrintDate.Value != new DateTime())
                {
                    sb.AppendLine("Date: " + bib.PrintDate);
                }
                if (bib.AccessedDate.HasValue && bib.AccessedDate.Value != new DateTime())
                {
                    sb.AppendLine("Access Date: " + bib.AccessedDate);
                }
                if (!string.IsNullOrEmpty(bib.Url))
                {
                    sb.AppendLine("URL: " + bib.Url);
                }
                if (!string.IsNullOrEmpty(bib.ForeignTitle))
                {
                    sb.AppendLine("Translated Title: " + bib.ForeignTitle);
                }
                if (!string.IsNullOrEmpty(bib.Language))
                {
                    sb.AppendLine("Language: " + bib.Language);
                }

            }
        }

        //Report
        private static void ExportBibToTxt_Report(Bibliography bib, StringBuilder sb)
        {
            if (bib != null)
            {
                sb.AppendLine("Reference Type:  Report");
                if (!string.IsNullOrEmpty(bib.Title))
                {
                    sb.AppendLine("Title: " + bib.Title);
                }
                if (bib.Authors != null && bib.Authors.Length > 0)
                {
                    string fullStr = string.Empty, fullEnStr = string.Empty, org = string.Empty;
                    foreach (Author author in bib.Authors)
                    {
                        if (!string.IsNullOrEmpty(author.FullName))
                        {
                            fullStr += author.FullName + ";";
                        }
                        if (!string.IsNullOrEmpty(author.FullNameEn))
                        {
                            fullEnStr += author.FullNameEn + ";";
                        }
                        if (!string.IsNullOrEmpty(author.Organization))
                        {
                            org += author.Organization + ";";
                        }
                    }
                    if (fullStr != string.Empty)
                    {
                        sb.AppendLine("Author: " + fullStr.Trim(';'));
                    }
                    if (fullEnStr != string.Empty)
                    {
                        sb.AppendLine("Translated Author: " + fullEnStr.Trim(';'));
                    }
                    if (org != string.Empty)
                    {
                        sb.AppendLine("Author Address: " + org.Trim(';'));
                    }
                }
                if (!string.IsNullOrEmpty(bib.Media))
                {
                    sb.AppendLine("Report Number: " + bib.Media);
                }
                if (!string.IsNullOrEmpty(bib.DutyPerson))
                {
                    sb.AppendLine("Institution: " + bib.DutyPerson);
                }

                if (bib.Year.HasValue && bib.Year.Value != 0)
                {
                    sb.AppendLine("Year: " + bib.Year);
                }
                if (!string.IsNullOrEmpty(bib.Volume))
                {
                    sb.AppendLine("Volume: " + bib.Volume);
                }
                if (!string.IsNullOrEmpty(bib.Issue))
                {
                    sb.AppendLine("Issue: " + bib.Issue);
                }
                if (!string.IsNullOrEmpty(bib.Place))
                {
                    sb.AppendLine("City: " + bib.Place);
                }
                if (!string.IsNullOrEmpty(bib.PageScope))
                {
                    sb.AppendLine("Pages: " + bib.PageScope);
                }

                if (!string.IsNullOrEmpty(bib.ISSN))
                {
                    sb.AppendLine("ISSN: " + bib.ISSN);
                }

                if (!string.IsNullOrEmpty(bib.DOI))
                {
                    sb.AppendLine("DOI: " + bib.DOI);
                }

                if (!string.IsNullOrEmpty(bib.Press))
                {
                    sb.AppendLine("Original Publication: " + bib.Press);
                }
                if (bib.Keywords != null && bib.Keywords.Length > 0)
                {
                    string keyStr = string.Empty;
                    foreach (string key in bib.Keywords)
                    {
                        keyStr += key + ";";
                    }
                    sb.AppendLine("Keywords: " + keyStr.Trim(';'));
                }
                if (!string.IsNullOrEmpty(bib.Abstract))
                {
                    sb.AppendLine("Abstract: " + bib.Abstract);
                }
                if (!string.IsNullOrEmpty(bib.Comments))
                {
                    sb.AppendLine("Research Notes: " + bib.Comments);
                }
                if (bib.Version.HasValue && bib.Version.Value != 0)
                {
                    sb.AppendLine("Reprint Edition: " + bib.Version);
                }
                if (bib.Citations.HasValue && bib.Citations.Value != 0)
                {
                    sb.AppendLine("Accession Number: " + bib.Citations);
                }
                if (bib.Hits != 0)
                {
                    sb.AppendLine("Call Number: " + bib.Hits);
                }
                if (bib.PublishDate.HasValue && bib.PublishDate.Value != new DateTime())
                {
                    sb.AppendLine("Epub Date: " + bib.PublishDate);
                }
                if (bib.PrintDate.HasValue && bib.PrintDate.Value != new DateTime())
                {
                    sb.AppendLine("Date: " + bib.PrintDate);
                }
                if (bib.AccessedDate.HasValue && bib.AccessedDate.Value != new DateTime())
                {
                    sb.AppendLine("Access Date: " + bib.AccessedDate);
                }
                if (!string.IsNullOrEmpty(bib.Url))
                {
                    sb.AppendLine("URL: " + bib.Url);
                }
                if (!string.IsNullOrEmpty(bib.ForeignTitle))
                {
                    sb.AppendLine("Translated Title: " + bib.ForeignTitle);
                }
                if (!string.IsNullOrEmpty(bib.Language))
                {
                    sb.AppendLine("Language: " + bib.Language);
                }

            }
        }

        //Patent
        private static void ExportBibToTxt_Patent(Bibliography bib, StringBuilder sb)
        {
            if (bib != null)
            {
                sb.AppendLine("Reference Type:  Patent");
                if (!string.IsNullOrEmpty(bib.Title))
                {
                    sb.AppendLine("Title: " + bib.Title);
                }
                if (bib.Authors != null && bib.Authors.Length > 0)
                {
                    string fullStr = string.Empty, fullEnStr = string.Empty, org = string.Empty;
                    foreach (Author author in bib.Authors)
                    {
                        if (!string.IsNullOrEmpty(author.FullName))
                        {
                            fullStr += author.FullName + ";";
                        }
                        if (!string.IsNullOrEmpty(author.FullNameEn))
                        {
                            fullEnStr += author.FullNameEn + ";";
                        }
                        if (!string.IsNullOrEmpty(author.Organization))
                        {
                            org += author.Organization + ";";
                        }
                    }
                    if (fullStr != string.Empty)
                    {
                        sb.AppendLine("Author: " + fullStr.Trim(';'));
                    }
                    if (fullEnStr != string.Empty)
                    {
                        sb.AppendLine("Translated Author: " + fullEnStr.Trim(';'));
                    }
                    if (org != string.Empty)
                    {
                        sb.AppendLine("Author Address: " + org.Trim(';'));
                    }
                }
                if (!string.IsNullOrEmpty(bib.Media))
                {
                    sb.AppendLine("Patent Type: " + bib.Media);
                }

                if (bib.Year.HasValue && bib.Year.Value != 0)
                {
                    sb.AppendLine("Year: " + bib.Year);
                }
                if (!string.IsNullOrEmpty(bib.Volume))
                {
                    sb.AppendLine("Volume: " + bib.Volume);
                }
                if (!string.IsNullOrEmpty(bib.Issue))
                {
                    sb.AppendLine("Issue: " + bib.Issue);
                }
                if (!string.IsNullOrEmpty(bib.PageScope))
                {
                    sb.AppendLine("Pages: " + bib.PageScope);
                }

                if (!string.IsNullOrEmpty(bib.ISSN))
                {
                    sb.AppendLine("Patent Number: " + bib.ISSN);
                }

                if (!string.IsNullOrEmpty(bib.DOI))
                {
                    sb.AppendLine("DOI: " + bib.DOI);
                }
                if (!string.IsNullOrEmpty(bib.Place))
                {
                    sb.AppendLine("Issuing Organization: " + bib.Place);
                }
                if (!string.IsNullOrEmpty(bib.Country))
                {
                    sb.AppendLine("Country: " + bib.Country);
                }

                if (!string.IsNullOrEmpty(bib.Press))
                {
                    sb.AppendLine("Original Publication: " + bib.Press);
                }
                if (bib.Keywords != null && bib.Keywords.Length > 0)
                {
                    string keyStr = string.Empty;
                    foreach (string key in bib.Keywords)
                    {
                        keyStr += key + ";";
                    }
                    sb.AppendLine("Keywords: " + keyStr.Trim(';'));
                }
                if (!string.IsNullOrEmpty(bib.Abstract))
                {
                    sb.AppendLine("Abstract: " + bib.Abstract);
                }
                if (!string.IsNullOrEmpty(bib.Comments))
                {
                    sb.AppendLine("Research Notes: " + bib.Comments);
                }
                if (bib.Version.HasValue && bib.Version.Value != 0)
                {
                    sb.AppendLine("Patent Version Number: " + bib.Version);
                }
                if (bib.Citations.HasValue && bib.Citations.Value != 0)
                {
                    sb.AppendLine("Accession Number: " + bib.Citations);
                }
                if (bib.Hits != 0)
                {
                    sb.AppendLine("Call Number: " + bib.Hits);
                }
                if (bib.PublishDate.HasValue && bib.PublishDate.Value != new DateTime())
                {
                    sb.AppendLine("Epub Date: " + bib.PublishDate);
                }
                if (bib.PrintDate.HasValue && bib.PrintDate.Value != new DateTime())
                {
                    sb.AppendLine("Date: " + bib.PrintDate);
                }
                if (bib.AccessedDate.HasValue && bib.AccessedDate.Value != new DateTime())
                {
                    sb.AppendLine("Access Date: " + bib.AccessedDate);
                }
                if (!string.IsNullOrEmpty(bib.Url))
                {
                    sb.AppendLine("URL: " + bib.Url);
                }
                if (!string.IsNullOrEmpty(bib.ForeignTitle))
                {
                    sb.AppendLine("Translated Title: " + bib.ForeignTitle);
                }
                if (!string.IsNullOrEmpty(bib.Language))
                {
                    sb.AppendLine("Language: " + bib.Language);
                }

            }
        }

        //Newspaper Article
        private static void ExportBibToTxt_Newspaper(Bibliography bib, StringBuilder sb)
        {
            if (bib != null)
            {
                sb.AppendLine("Reference Type:  Newspaper Article");
                if (!string.IsNullOrEmpty(bib.Title))
                {
                    sb.AppendLine("Title: " + bib.Title);
                }
                if (bib.Authors != null && bib.Authors.Length > 0)
                {
                    string fullStr = string.Empty, fullEnStr = string.Empty, org = string.Empty;
                    foreach (Author author in bib.Authors)
                    {
                        if (!string.IsNullOrEmpty(author.FullName))
                        {
                            fullStr += author.FullName + ";";
                        }
                        if (!string.IsNullOrEmpty(author.FullNameEn))
                        {
                            fullEnStr += author.FullNameEn + ";";
                        }
                        if (!string.IsNullOrEmpty(author.Organization))
                        {
                            org += author.Organization + ";";
                        }
                    }
                    if (fullStr != string.Empty)
                    {
                        sb.AppendLine("Author: " + fullStr.Trim(';'));
                    }
                    if (fullEnStr != string.Empty)
                    {
                        sb.AppendLine("Translated Author: " + fullEnStr.Trim(';'));
                    }
                    if (org != string.Empty)
                    {
                        sb.AppendLine("Author Address: " + org.Trim(';'));
                    }
                }
                if (!string.IsNullOrEmpty(bib.Media))
                {
                    sb.AppendLine("Newspaper: " + bib.Media);
                }

                if (bib.Year.HasValue && bib.Year.Value != 0)
                {
                    sb.AppendLine("Year: " + bib.Year);
                }
                if (!string.IsNullOrEmpty(bib.Volume))
                {
                    sb.AppendLine("Volume: " + bib.Volume);
                }
                if (!string.IsNullOrEmpty(bib.Issue))
                {
                    sb.AppendLine("Issue: " + bib.Issue);
                }
                if (!string.IsNullOrEmpty(bib.PageScope))
                {
                    sb.AppendLine("Pages: " + bib.PageScope);
                }

                if (!string.IsNullOrEmpty(bib.ISSN))
                {
                    sb.AppendLine("ISSN: " + bib.ISSN);
                }

                if (!string.IsNullOrEmpty(bib.DOI))
                {
                    sb.AppendLine("DOI: " + bib.DOI);
                }

                if (!string.IsNullOrEmpty(bib.Press))
                {
                    sb.AppendLine("Original Publication: " + bib.Press);
                }
                if (bib.Keywords != null && bib.Keywords.Length > 0)
                {
                    string keyStr = string.Empty;
                    foreach (string key in bib.Keywords)
                    {
                        keyStr += key + ";";
                    }
                    sb.AppendLine("Keywords: " + keyStr.Trim(';'));
                }
                if (!string.IsNullOrEmpty(bib.Abstract))
                {
                    sb.AppendLine("Abstract: " + bib.Abstract);
                }
                if (!string.IsNullOrEmpty(bib.Comments))
                {
                    sb.AppendLine("Research Notes: " + bib.Comments);
                }
                if (bib.Version.HasValue && bib.Version.Value != 0)
                {
                    sb.AppendLine("Reprint Edition: " + bib.Version);
                }
                if (bib.Citations.HasValue && bib.Citations.Value != 0)
                {
                    sb.AppendLine("Accession Number: " + bib.Citations);
                }
                if (bib.Hits != 0)
                {
                    sb.AppendLine("Call Number: " + bib.Hits);
                }
                if (bib.PublishDate.HasValue && bib.PublishDate.Value != new DateTime())
                {
                    sb.AppendLine("Epub Date: " + bib.PublishDate);
                }
                if (bib.PrintDate.HasValue && bib.PrintDate.Value != new DateTime())
                {
                    sb.AppendLine("Date: " + bib.PrintDate);
                }
                if (bib.AccessedDate.HasValue && bib.AccessedDate.Value != new DateTime())
                {
                    sb.AppendLine("Access Date: " + bib.AccessedDate);
                }
                if (!string.IsNullOrEmpty(bib.Url))
                {
                    sb.AppendLine("URL: " + bib.Url);
                }
                if (!string.IsNullOrEmpty(bib.ForeignTitle))
                {
                    sb.AppendLine("Translated Title: " + bib.ForeignTitle);
                }
                if (!string.IsNullOrEmpty(bib.Language))
                {
                    sb.AppendLine("Language: " + bib.Language);
                }

            }
        }

        //collection
        private static void ExportBibToTxt_Collection(Bibliography bib, StringBuilder sb)
        {
            if (bib != null)
            {
                sb.AppendLine("Reference Type:  Book Section");
                if (!string.IsNullOrEmpty(bib.Title))
                {
                    sb.AppendLine("Title: " + bib.Title);
                }
                if (bib.Authors != null && bib.Authors.Length > 0)
                {
                    string fullStr = string.Empty, fullEnStr = string.Empty, org = string.Empty;
                    foreach (Author author in bib.Authors)
                    {
                        if (!string.IsNullOrEmpty(author.FullName))
                        {
                            fullStr += author.FullName + ";";
                        }
                        if (!string.IsNullOrEmpty(author.FullNameEn))
                        {
                            fullEnStr += author.FullNameEn + ";";
                        }
                        if (!string.IsNullOrEmpty(author.Organization))
                        {
                            org += author.Organization + ";";
                        }
                    }
                    if (fullStr != string.Empty)
                    {
                        sb.AppendLine("Author: " + fullStr.Trim(';'));
                    }
                    if (fullEnStr != string.Empty)
                    {
                        sb.AppendLine("Translated Author: " + fullEnStr.Trim(';'));
                    }
                    if (org != string.Empty)
                    {
                        sb.AppendLine("Author Address: " + org.Trim(';'));
                    }
                }
                if (!string.IsNullOrEmpty(bib.Media))
                {
                    sb.AppendLine("Book Title: " + bib.Media);
                }

                if (bib.Year.HasValue && bib.Year.Value != 0)
                {
                    sb.AppendLine("Year: " + bib.Year);
                }
                if (!string.IsNullOrEmpty(bib.Volume))
                {
                    sb.AppendLine("Volume: " + bib.Volume);
                }
                if (!string.IsNullOrEmpty(bib.Issue))
                {
                    sb.AppendLine("Issue: " + bib.Issue);
                }
                if (!string.IsNullOrEmpty(bib.PageScope))
                {
                    sb.AppendLine("Pages: " + bib.PageScope);
                }

                if (!string.IsNullOrEmpty(bib.ISSN))
                {
                    sb.AppendLine("ISBN: " + bib.ISSN);
                }

                if (!string.IsNullOrEmpty(bib.DOI))
                {
                    sb.AppendLine("DOI: " + bib.DOI);
                }
                if (!string.IsNullOrEmpty(bib.Place))
                {
                    sb.AppendLine("City: " + bib.Place);
                }
                if (!string.IsNullOrEmpty(bib.DutyPerson))
                {
                    sb.AppendLine("Editor: " + bib.DutyPerson);
                }

                if (!string.IsNullOrEmpty(bib.Press))
                {
                    sb.AppendLine("Publisher: " + bib.Press);
                }
                if (bib.Keywords != null && bib.Keywords.Length > 0)
                {
                    string keyStr = string.Empty;
                    foreach (string key in bib.Keywords)
                    {
                        keyStr += key + ";";
                    }
                    sb.AppendLine("Keywords: " + keyStr.Trim(';'));
                }
                if (!string.IsNullOrEmpty(bib.Abstract))
                {
                    sb.AppendLine("Abstract: " + bib.Abstract);
                }
                if (!string.IsNullOrEmpty(bib.Comments))
                {
                    sb.AppendLine("Research Notes: " + bib.Comments);
                }
                if (bib.Version.HasValue && bib.Version.Value != 0)
                {
                    sb.AppendLine("Reprint Edition: " + bib.Version);
                }
                if (bib.Citations.HasValue && bib.Citations.Value != 0)
                {
                    sb.AppendLine("Accession Number: " + bib.Citations);
                }
                if (bib.Hits != 0)
                {
                    sb.AppendLine("Call Number: " + bib.Hits);
                }
                if (bib.PublishDate.HasValue && bib.PublishDate.Value != new DateTime())
                {
                    sb.AppendLine("Epub Date: " + bib.PublishDate);
                }
                if (bib.PrintDate.HasValue && bib.PrintDate.Value != new DateTime())
                {
                    sb.AppendLine("Date: " + bib.PrintDate);
                }
                if (bib.AccessedDate.HasValue && bib.AccessedDate.Value != new DateTime())
                {
                    sb.AppendLine("Access Date: " + bib.AccessedDate);
                }
                if (!string.IsNullOrEmpty(bib.Url))
                {
                    sb.AppendLine("URL: " + bib.Url);
                }
                if (!string.IsNullOrEmpty(bib.ForeignTitle))
                {
                    sb.AppendLine("Translated Title: " + bib.ForeignTitle);
                }
                if (!string.IsNullOrEmpty(bib.Language))
                {
                    sb.AppendLine("Language: " + bib.Language);
                }

            }
        }

        //ancient
        private static void ExportBibToTxt_Ancient(Bibliography bib, StringBuilder sb)
        {
            if (bib != null)
            {
                sb.AppendLine("Reference Type:  Ancient Text");
                if (!string.IsNullOrEmpty(bib.Title))
                {
                    sb.AppendLine("Title: " + bib.Title);
                }
                if (bib.Authors != null && bib.Authors.Length > 0)
                {
                    string fullStr = string.Empty, fullEnStr = string.Empty, org = string.Empty;
                    foreach (Author author in bib.Authors)
                    {
                        if (!string.IsNullOrEmpty(author.FullName))
                        {
                            fullStr += author.FullName + ";";
                        }
                        if (!string.IsNullOrEmpty(author.FullNameEn))
                        {
                            fullEnStr += author.FullNameEn + ";";
                        }
                        if (!string.IsNullOrEmpty(author.Organization))
                        {
                            org += author.Organization + ";";
                        }
                    }
                    if (fullStr != string.Empty)
                    {
                        sb.AppendLine("Author: " + fullStr.Trim(';'));
                    }
                    if (fullEnStr != string.Empty)
                    {
                        sb.AppendLine("Translated Author: " + fullEnStr.Trim(';'));
                    }
                    if (org != string.Empty)
                    {
                        sb.AppendLine("Author Address: " + org.Trim(';'));
                    }
                }
                if (!string.IsNullOrEmpty(bib.Media))
                {
                    sb.AppendLine("Original Publication: " + bib.Media);
                }

                if (bib.Year.HasValue && bib.Year.Value != 0)
                {
                    sb.AppendLine("Year: " + bib.Year);
                }
                if (!string.IsNullOrEmpty(bib.Volume))
                {
                    sb.AppendLine("Volume: " + bib.Volume);
                }
                if (!string.IsNullOrEmpty(bib.Issue))
                {
                    sb.AppendLine("Issue: " + bib.Issue);
                }
                if (!string.IsNullOrEmpty(bib.PageScope))
                {
                    sb.AppendLine("Pages: " + bib.PageScope);
                }

                if (!string.IsNullOrEmpty(bib.ISSN))
                {
                    sb.AppendLine("ISSN: " + bib.ISSN);
                }

                if (!string.IsNullOrEmpty(bib.DOI))
                {
                    sb.AppendLine("DOI: " + bib.DOI);
                }
                if (!string.IsNullOrEmpty(bib.DutyPerson))
                {
                    sb.AppendLine("Editor: " + bib.DutyPerson);
                }
                if (bib.Keywords != null && bib.Keywords.Length > 0)
                {
                    string keyStr = string.Empty;
                    foreach (string key in bib.Keywords)
                    {
                        keyStr += key + ";";
                    }
                    sb.AppendLine("Keywords: " + keyStr.Trim(';'));
                }
                if (!string.IsNullOrEmpty(bib.Abstract))
                {
                    sb.AppendLine("Abstract: " + bib.Abstract);
                }
                if (!string.IsNullOrEmpty(bib.Comments))
                {
                    sb.AppendLine("Research Notes: " + bib.Comments);
                }
                if (bib.Version.HasValue && bib.Version.Value != 0)
                {
                    sb.AppendLine("Reprint Edition: " + bib.Version);
                }
                if (bib.Citations.HasValue && bib.Citations.Value != 0)
                {
                    sb.AppendLine("Accession Number: " + bib.Citations);
                }
                if (bib.Hits != 0)
                {
                    sb.AppendLine("Call Number: " + bib.Hits);
                }
                if (bib.PublishDate.HasValue && bib.PublishDate.Value != new DateTime())
                {
                    sb.AppendLine("Epub Date: " + bib.PublishDate);
                }
                if (bib.PrintDate.HasValue && bib.PrintDate.Value != new DateTime())
                {
                    sb.AppendLine("Date: " + bib.PrintDate);
                }
                if (bib.AccessedDate.HasValue && bib.AccessedDate.Value != new DateTime())
                {
                    sb.AppendLine("Access Date: " + bib.AccessedDate);
                }
                if (!string.IsNullOrEmpty(bib.Url))
                {
                    sb.AppendLine("URL: " + bib.Url);
                }
                if (!string.IsNullOrEmpty(bib.ForeignTitle))
                {
                    sb.AppendLine("Translated Title: " + bib.ForeignTitle);
                }
                if (!string.IsNullOrEmpty(bib.Language))
                {
                    sb.AppendLine("Language: " + bib.Language);
                }

            }
        }

        //software
        private static void ExportBibToTxt_Software(Bibliography bib, StringBuilder sb)
        {
            if (bib != null)
            {
                sb.AppendLine("Reference Type:  Computer Program");
                if (!string.IsNullOrEmpty(bib.Title))
                {
                    sb.AppendLine("Title: " + bib.Title);
                }
                if (bib.Authors != null && bib.Authors.Length > 0)
                {
                    string fullStr = string.Empty, fullEnStr = string.Empty, org = string.Empty;
                    foreach (Author author in bib.Authors)
                    {
                        if (!string.IsNullOrEmpty(author.FullName))
                        {
                            fullStr += author.FullName + ";";
                        }
                        if (!string.IsNullOrEmpty(author.FullNameEn))
                        {
                            fullEnStr += author.FullNameEn + ";";
                        }
                        if (!string.IsNullOrEmpty(author.Organization))
                        {
                            org += author.Organization + ";";
                        }
                    }
                    if (fullStr != string.Empty)
                    {
                        sb.AppendLine("Author: " + fullStr.Trim(';'));
                    }
                    if (fullEnStr != string.Empty)
                    {
                        sb.AppendLine("Translated Author: " + fullEnStr.Trim(';'));
                    }
                    if (org != string.Empty)
                    {
                        sb.AppendLine("Author Address: " + org.Trim(';'));
                    }
                }
                if (!string.IsNullOrEmpty(bib.Media))
                {
                    sb.AppendLine("Journal: " + bib.Media);
                }

                if (bib.Year.HasValue && bib.Year.Value != 0)
                {
                    sb.AppendLine("Year: " + bib.Year);
                }
                if (!string.IsNullOrEmpty(bib.Volume))
                {
                    sb.AppendLine("Volume: " + bib.Volume);
                }
                if (!string.IsNullOrEmpty(bib.Issue))
                {
                    sb.AppendLine("Issue: " + bib.Issue);
                }
                if (!string.IsNullOrEmpty(bib.PageScope))
                {
                    sb.AppendLine("Pages: " + bib.PageScope);
                }

                if (!string.IsNullOrEmpty(bib.ISSN))
                {
                    sb.AppendLine("Computer: " + bib.ISSN);
                }

                if (!string.IsNullOrEmpty(bib.DOI))
                {
                    sb.AppendLine("DOI: " + bib.DOI);
                }
                if (!string.IsNullOrEmpty(bib.DutyPerson))
                {
                    sb.AppendLine("Publisher: " + bib.DutyPerson);
                }
                if (!string.IsNullOrEmpty(bib.Press))
                {
                    sb.AppendLine("Original Publication: " + bib.Press);
                }
                if (bib.Keywords != null && bib.Keywords.Length > 0)
                {
                    string keyStr = string.Empty;
                    foreach (string key in bib.Keywords)
                    {
                        keyStr += key + ";";
                    }
                    sb.AppendLine("Keywords: " + keyStr.Trim(';'));
                }
                if (!string.IsNullOrEmpty(bib.Abstract))
                {
                    sb.AppendLine("Abstract: " + bib.Abstract);
                }
                if (!string.IsNullOrEmpty(bib.Comments))
                {
                    sb.AppendLine("Research Notes: " + bib.Comments);
                }
                if (bib.Version.HasValue && bib.Version.Value != 0)
                {
                    sb.AppendLine("Reprint Edition: " + bib.Version);
                }
                if (bib.Citations.HasValue && bib.Citations.Value != 0)
                {
                    sb.AppendLine("Accession Number: " + bib.Citations);
                }
                if (bib.Hits != 0)
                {
                    sb.AppendLine("Call Number: " + bib.Hits);
                }
                if (bib.PublishDate.HasValue && bib.PublishDate.Value != new DateTime())
                {
                    sb.AppendLine("Epub Date: " + bib.PublishDate);
                }
                if (bib.PrintDate.HasValue && bib.PrintDate.Value != new DateTime())
                {
                    sb.AppendLine("Date: " + bib.PrintDate);
                }
                if (bib.AccessedDate.HasValue && bib.AccessedDate.Value != new DateTime())
                {
                    sb.AppendLine("Access Date: " + bib.AccessedDate);
                }
                if (!string.IsNullOrEmpty(bib.Url))
                {
                    sb.AppendLine("URL: " + bib.Url);
                }
                if (!string.IsNullOrEmpty(bib.ForeignTitle))
                {
                    sb.AppendLine("Translated Title: " + bib.ForeignTitle);
                }
                if (!string.IsNullOrEmpty(bib.Language))
                {
                    sb.AppendLine("Language: " + bib.Language);
                }

            }
        }
        #endregion
    }
}
