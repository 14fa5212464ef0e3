/*
 * Turns lists of Bibliography records into EndNote-style XML and reads such XML back. Export picks
 * a writer for each record by its Type and wraps its output in a record element inside xml and
 * records. It then puts the whole text on the clipboard or in a UTF-8 file. The journal writer
 * walks the record's properties by reflection and writes one styled element for each value that is
 * set. Import takes XML text from the clipboard or from a file, and turns ampersands that start no
 * entity reference into spaces so the text can parse. It loads the text into an XmlDocument and
 * passes that to ImportBibs, which returns the records and fills the note arrays.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Xml;
using EvleVo.KMS.Clients.Model;
using Ixririo.EvleVo.Model;
using Bibliography = EvleVo.KMS.Clients.Model.Bibliography;

namespace EvleVo.KMS.Clients.ImportOrExport
{
    public partial class EndNoteXmlFormat : IImportWithNote, IExport
    {
        #region ------------------------------ Export -------------------------------

        /// <summary>
        /// 导出数据至文本
        /// </summary>
        public bool Export(List<Bibliography> data, string filePath, bool isBorad)
        {
            // A null or empty list returns false and touches neither the clipboard nor a file.
            // Otherwise the text is the header, one entry per item and the closing tags, so two
            // records give <?xml
            // ...?><xml><records><record>...</record><record>...</record></records></xml>.
            if (data != null && data.Count > 0)
            {
                StringBuilder sb = new StringBuilder();
                // Record text values are XML-escaped by the per-type writers below.
                sb.Append("<?xml version=\"1.0\" encoding=\"UTF-8\"?><xml><records>");
                // A null item adds an empty string: no record element is written for it and the
                // other items still export.
                foreach (var item in data)
                {
                    sb.Append(GetBisExprotString(item));
                }
                sb.Append("</records></xml>");

                if (sb.Length > 0)
                {
                    if (isBorad)
                    {
                        // When exporting for the clipboard, the XML goes to the clipboard and
                        // filePath is not used.
                        filePath = sb.ToString();
                        // SetText replaces whatever the clipboard held before. Windows Forms
                        // clipboard calls need to run on a single-threaded apartment thread.
                        System.Windows.Forms.Clipboard.SetText(filePath);
                    }
                    else
                    {
                        // FileMode.Create makes a new file or truncates an existing one, so
                        // earlier content at filePath is overwritten, not added to.
                        using (FileStream fs = new FileStream(filePath, FileMode.Create))
                        {
                            // Encoding.UTF8.GetBytes returns only the encoded characters and no
                            // byte-order mark, so the file starts straight with the XML
                            // declaration that names UTF-8.
                            byte[] writeBuf = Encoding.UTF8.GetBytes(sb.ToString());
                            fs.Write(writeBuf, 0, writeBuf.Length);
                        } 
                    }

                    // true means the text went to the clipboard or to the file. An exception from
                    // either call leaves the method instead of producing false.
                    return true;
                } 
            }
            return false;
        }

       

        /// <summary>
        /// Builds one record element for a bibliography, using the writer chosen by its Type. Each
        /// writer appends its child elements into the shared StringBuilder between the opening and
        /// closing tags. A null bib yields an empty string, and a Type that matches no case yields
        /// an empty &lt;record&gt;&lt;/record&gt;.
        /// </summary>
        private string GetBisExprotString(Bibliography bib)
        {
            StringBuilder sb = new StringBuilder();
            if (bib != null)
            {
                sb.Append("<record>");
                switch (bib.Type)
                {
                    case BibliographyType.General:
                        ExportBibToString_General(bib, sb);
                        break;
                    case BibliographyType.Book:
                        ExportBibToString_Book(bib, sb);
                        break;
                    case BibliographyType.Journal:
                        ExportBibToString_Journal(bib, sb);
                        break;
                    case BibliographyType.Conference:
                        ExportBibToString_Conference(bib, sb);
                        break;
                    case BibliographyType.Degree:
                        ExportBibToString_Degree(bib, sb);
                        break;
                    case BibliographyType.Newspaper:
                        ExportBibToString_Newspaper(bib, sb);
                        break;
                    case BibliographyType.Report:
                        ExportBibToString_Report(bib, sb);
                        break;
                    case BibliographyType.Standard:
                        ExportBibToString_Standard(bib, sb);
                        break;
                    case BibliographyType.Patent:
                        ExportBibToString_Patent(bib, sb);
                        break;
                    case BibliographyType.Collection:
                        ExportBibToString_Collection(bib, sb);
                        break;
                    // Other has no writer of its own and uses the General layout.
                    case BibliographyType.Other:
                        ExportBibToString_General(bib, sb);
                        break;
                    case BibliographyType.Ancient:
                        ExportBibToString_Ancient(bib, sb);
                        break;
                    case BibliographyType.Reference:
                        ExportBibToString_Reference(bib, sb);
                        break;
                    case BibliographyType.Database:
                        ExportBibToString_Database(bib, sb);
                        break;
                    case BibliographyType.Software:
                        ExportBibToString_Software(bib, sb);
                        break;
                    case BibliographyType.EBulletin:
                        ExportBibToString_EBulletin(bib, sb);
                        break;
                }
                sb.Append("</record>");
            }

            return sb.ToString();
        }

        /// <summary>
        /// 转为期刊
        /// </summary>
        private static void ExportBibToString_Journal(Bibliography bib, StringBuilder sb)
        {
            // Element order follows the order in which GetProperties returns the properties; there
            // is no fixed list. Each branch matches one property name and reads the value directly
            // from bib, and properties with no branch write nothing. Some branches also write
            // related values: ForeignTitle under Title, each author's Organization under Authors,
            // and PrintDate under Year.
            foreach (var prop in bib.GetType().GetProperties())
            {
                if (prop.Name.Equals("Title"))
                {
                    // Both parts are built first so the titles wrapper is written only when at
                    // least one part exists. SecurityElement.Escape turns characters such as & and
                    // < into entities, so a Title of A&B comes out as A&amp;B.
                    string title = string.Empty;
                    string foreignTitle = string.Empty;
                    if (!string.IsNullOrEmpty(bib.Title))
                    {
                        title += "<title><style face=\"normal\" font=\"default\" size=\"100%\">";
                        title += System.Security.SecurityElement.Escape(bib.Title);
                        title += "</style></title>";
                    }
                    if (!string.IsNullOrEmpty(bib.ForeignTitle))
                    {
                        foreignTitle += "<translated-title><style face=\"normal\" font=\"default\" size=\"100%\">";
                        foreignTitle += System.Security.SecurityElement.Escape(bib.ForeignTitle);
                        foreignTitle += "</style></translated-title>";
                    }

                    // With both parts present, title comes before translated-title inside one
                    // titles element. With only ForeignTitle, the wrapper holds just
                    // translated-title.
                    if (!string.IsNullOrEmpty(title))
                    {
                        sb.Append("<titles>");
                        sb.Append(title);
                        if (!string.IsNullOrEmpty(foreignTitle))
                            sb.Append(foreignTitle);
                        sb.Append("</titles>");
                    }
                    else if (!string.IsNullOrEmpty(foreignTitle))
                    {
                        sb.Append("<titles>");
                        sb.Append(foreignTitle);
                        sb.Append("</titles>");
                    }
                }
                else if (prop.Name.Equals("Type"))
                {
                    // The element is a fixed string and does not read bib.Type, because only the
                    // Journal case reaches this writer.
                    sb.Append("<ref-type name=\"Journal Article\">17</ref-type>");
                }
                else if (prop.Name.Equals("Authors"))
                {
                    if (bib.Authors != null && bib.Authors.Length > 0)
                    {
                        // Three strings collect the names, the English names and the organizations
                        // in a single pass over the authors, keeping array order.
                        string authors = string.Empty;
                        string foreignAuthors = string.Empty;
                        string org = string.Empty;
                        foreach (Author author in bib.Authors)
                        {
                            if (!string.IsNullOrEmpty(author.FullName))
                            {
                                authors += "<author><style face=\"normal\" font=\"default\" size=\"100%\">";
                                authors += System.Security.SecurityElement.Escape(author.FullName);
                                authors += "</style></author>";
                            }
                            if (!string.IsNullOrEmpty(author.FullNameEn))
                            {
                                foreignAuthors += "<author><style face=\"normal\" font=\"default\" size=\"100%\">";
                                foreignAuthors += System.Security.SecurityElement.Escape(author.FullNameEn);
                                foreignAuthors += "</style></author>";
                            }
                            if (!string.IsNullOrEmpty(author.Organization))
                            {
                                // Each organization gets a trailing semicolon. For organizations X
                                // and Y the text becomes X;Y;, and Trim(';') later strips
                                // semicolons at both ends to give X;Y.
                                org += System.Security.SecurityElement.Escape(author.Organization) + ";";
                            }
                        }

                        // Three layouts are possible. Names only give contributors holding
                        // authors. Names and English names add translated-authors inside the same
                        // contributors. English names only give contributors holding just
                        // translated-authors.
                        if (!string.IsNullOrEmpty(authors))
                        {
                            sb.Append("<contributors>");
                            sb.Append("<authors>");
                            sb.Append(authors);
                            sb.Append("</authors>");
                            if (!string.IsNullOrEmpty(foreignAuthors))
                            {
                                // The English names are each wrapped in <author>, and
                                // this wrapper groups them as <translated-authors>.
                                sb.Append("<translated-authors>");
                                sb.Append(foreignAuthors);
                                sb.Append("</translated-authors>");
                                sb.Append("</contributors>"); 
                            }
                            else
                            {
                                sb.Append("</contributors>"); 
                            }
                        }
                        else if (!string.IsNullOrEmpty(foreignAuthors))
                        {
                            sb.Append("<contributors>");
                            sb.Append("<translated-authors>");
                            sb.Append(foreignAuthors);
                            sb.Append("</translated-authors>");
                            sb.Append("</contributors>");
                        }

                        // The address element is written after contributors and outside it, and
                        // only when at least one author had an organization.
                        if (!string.IsNullOrEmpty(org))
                        { 
                            sb.Append("<auth-address><style face=\"normal\" font=\"default\" size=\"100%\">");
                            sb.Append(org.Trim(';'));
                            sb.Append("</style></auth-address>");
                        }
                    }
                }
                else if (prop.Name.Equals("Comments"))
                {
                    if (!string.IsNullOrEmpty(bib.Comments))
                    {
                        sb.Append("<research-notes><style face=\"normal\" font=\"default\" size=\"100%\">");
                        sb.Append(System.Security.SecurityElement.Escape(bib.Comments));
                        sb.Append("</style></research-notes>"); 
                    }

                }
                else if (prop.Name.Equals("Media"))
                {
                    if (!string.IsNullOrEmpty(bib.Media))
                    {
                        // The Media value is written as the full title of the periodical.
                        sb.Append("<periodical><full-title><style face=\"normal\" font=\"default\" size=\"100%\">");
                        sb.Append(System.Security.SecurityElement.Escape(bib.Media));
                        sb.Append("</style></full-title></periodical>");
                    }
                }
                else if (prop.Name.Equals("ISSN"))
                {
                    if (!string.IsNullOrEmpty(bib.ISSN))
                    {
                        // The ISSN value is written into the isbn element.
                        sb.Append("<isbn><style face=\"normal\" font=\"default\" size=\"100%\">");
                        sb.Append(System.Security.SecurityElement.Escape(bib.ISSN));
                        sb.Append("</style></isbn>");
                    }
                }
                else if (prop.Name.Equals("Year"))
                {
                    // Year and PrintDate are gathered together so one dates element holds year and
                    // then pub-dates. A Year of zero or less is left out, and so is a PrintDate
                    // equal to DateTime.MinValue. If both are left out, no dates element is
                    // written.
                    string dates = string.Empty;
                    string pubdates = string.Empty;
                    if (bib.Year != null && 0 < bib.Year)
                    {
                        dates += "<year><style face=\"normal\" font=\"default\" size=\"100%\">";
                        dates += bib.Year;
                        dates += "</style></year>";
                    }
                    if (bib.PrintDate != null && bib.PrintDate > DateTime.MinValue)
                    {
                        pubdates += "<pub-dates><date><style face=\"normal\" font=\"default\" size=\"100%\">";
                        // Dates and numbers are appended in their default string form, without
                        // escaping. For a DateTime that form follows the current culture, so the
                        // written date text depends on the machine's culture settings.
                        pubdates += bib.PrintDate;
                        pubdates += "</style></date></pub-dates>"; 
                    }
                    if (!string.IsNullOrEmpty(dates))
                    {
                        sb.Append("<dates>");
                        sb.Append(dates);
                        if (!string.IsNullOrEmpty(pubdates))
                        {
                            sb.Append(pubdates);
                            sb.Append("</dates>"); 
                        }
                        else
                            sb.Append("</dates>");
                    }
                    else if(!string.IsNullOrEmpty(pubdates))
                    {
                        sb.Append("<dates>");
                        sb.Append(pubdates);
                        sb.Append("</dates>");

                    }

                }
                else if (prop.Name.Equals("Volume"))
                {
                    if (!string.IsNullOrEmpty(bib.Volume))
                    {
                        sb.Append("<volume><style face=\"normal\" font=\"default\" size=\"100%\">");
                        sb.Append(System.Security.SecurityElement.Escape(bib.Volume));
                        sb.Append("</style></volume>");
                    }

                }
                else if (prop.Name.Equals("Issue"))
                {
                    if (!string.IsNullOrEmpty(bib.Issue))
                    {
                        // The Issue value goes into the number element.
                        sb.Append("<number><style face=\"normal\" font=\"default\" size=\"100%\">");
                        sb.Append(System.Security.SecurityElement.Escape(bib.Issue));
                        sb.Append("</style></number>"); 
                    }
                }
                else if (prop.Name.Equals("PageScope"))
                {
                    if (!string.IsNullOrEmpty(bib.PageScope))
                    {
                        // The PageScope text is written as it stands into pages, so a range such
                        // as 12-18 is kept as one string.
                        sb.Append("<pages><style face=\"normal\" font=\"default\" size=\"100%\">");
                        sb.Append(System.Security.SecurityElement.Escape(bib.PageScope));
                        sb.Append("</style></pages>"); 
                    }

                }
                else if (prop.Name.Equals("DOI"))
                {
                    if (!string.IsNullOrEmpty(bib.DOI))
                    {
                        // The DOI is written as the electronic resource number.
                        sb.Append("<electronic-resource-num><style face=\"normal\" font=\"default\" size=\"100%\">");
                        sb.Append(System.Security.SecurityElement.Escape(bib.DOI));
                        sb.Append("</style></electronic-resource-num>");
                    }
                }
                else if (prop.Name.Equals("Keywords"))
                {
                    if (bib.Keywords != null && bib.Keywords.Length > 0)
                    {
                        // Each keyword becomes its own keyword element inside one keywords
                        // wrapper, in array order. An empty array writes no wrapper.
                        sb.Append("<keywords>");
                        foreach (string keywords in bib.Keywords)
                        {
                            sb.Append("<keyword>");
                            sb.Append("<style face=\"normal\" font=\"default\" size=\"100%\">");
                            sb.Append(System.Security.SecurityElement.Escape(keywords));
                            sb.Append("</style>");
                            sb.Append("</keyword>"); 
                        }
                        sb.Append("</keywords>");
                    }
                }
                else if (prop.Name.Equals("Abstract"))
                {
                    if (!string.IsNullOrEmpty(bib.Abstract))
                    {
                        sb.Append("<abstract><style face=\"normal\" font=\"default\" size=\"100%\">");
                        sb.Append(System.Security.SecurityElement.Escape(bib.Abstract));
                        sb.Append("</style></abstract>");
                    }
                }
                else if (prop.Name.Equals("Version"))
                {
                    if (bib.Version != null && 0 < bib.Version)
                    {
                        // The numeric Version goes into reprint-edition only when it is greater
                        // than zero.
                        sb.Append("<reprint-edition><style face=\"normal\" font=\"default\" size=\"100%\">");
                        sb.Append(bib.Version);
                        sb.Append("</style></reprint-edition>"); 
                    }
                }
                else if (prop.Name.Equals("Press"))
                {
                    if (!string.IsNullOrEmpty(bib.Press))
                    {
                        // The Press value is written as the original publisher element.
                        sb.Append("<orig-pub><style face=\"normal\" font=\"default\" size=\"100%\">");
                        sb.Append(System.Security.SecurityElement.Escape(bib.Press));
                        sb.Append("</style></orig-pub>");
                    }
                }
                else if (prop.Name.Equals("PublishDate"))
                {
                    if (bib.PublishDate != null && bib.PublishDate > DateTime.MinValue)
                    {
                        // PublishDate is written into the edition element in its default DateTime
                        // text, under the same MinValue rule as the other dates.
                        sb.Append("<edition><style face=\"normal\" font=\"default\" size=\"100%\">");
                        sb.Append(bib.PublishDate);
                        sb.Append("</style></edition>"); 
                    }
                }
                else if (prop.Name.Equals("Language"))
                {
                    if (!string.IsNullOrEmpty(bib.Language))
                    {
                        sb.Append("<language><style face=\"normal\" font=\"default\" size=\"100%\">");
                        sb.Append(System.Security.SecurityElement.Escape(bib.Language));
                        sb.Append("</style></language>"); 
                    }
                }
                else if (prop.Name.Equals("Url"))
                {
                    if (!string.IsNullOrEmpty(bib.Url))
                    { 
                        // A single Url is written as the only url inside related-urls.
                        sb.Append("<urls><related-urls><url><style face=\"normal\" font=\"default\" size=\"100%\">");
                        sb.Append(System.Security.SecurityElement.Escape(bib.Url));
                        sb.Append("</style></url></related-urls></urls>");
                    }
                }
                else if (prop.Name.Equals("PageCount"))
                {
                    if (bib.PageCount != null && 0 < bib.PageCount)
                    {
                        // PageCount goes into the section element only when it is greater than
                        // zero.
                        sb.Append("<section><style face=\"normal\" font=\"default\" size=\"100%\">");
                        sb.Append(bib.PageCount);
                        sb.Append("</style></section>"); 
                    }
                }
                else if (prop.Name.Equals("Citations"))
                {
                    // The Citations count decides whether the element is written, and is the
                    // value written into <accession-num>.
                    if (bib.Citations != null && 0 < bib.Citations)
                    {
                        sb.Append("<accession-num><style face=\"normal\" font=\"default\" size=\"100%\">");
                        sb.Append(bib.Citations);
                        sb.Append("</style></accession-num>"); 
                    }
                }
                else if (prop.Name.Equals("AccessedDate"))
                {
                    if (bib.AccessedDate != null && bib.AccessedDate > DateTime.MinValue)
                    {
                        // AccessedDate is skipped when it equals DateTime.MinValue. Otherwise it
                        // is written in its default culture-dependent text.
                        sb.Append("<access-date><style face=\"normal\" font=\"default\" size=\"100%\">");
                        sb.Append(bib.AccessedDate);
                        sb.Append("</style></access-date>"); 
                    }
                }
                else if (prop.Name.Equals("CustomString1"))
                {
                    if (!string.IsNullOrEmpty(bib.CustomString1))
                    {
                        // The five custom strings map one to one onto custom1 to custom5. Each is
                        // escaped and written only when it is not empty.
                        sb.Append("<custom1><style face=\"normal\" font=\"default\" size=\"100%\">");
                        sb.Append(System.Security.SecurityElement.Escape(bib.CustomString1));
                        sb.Append("</style></custom1>");
                    }
                }
                else if (prop.Name.Equals("CustomString2"))
                {
                    if (!string.IsNullOrEmpty(bib.CustomString2))
                    {
                        sb.Append("<custom2><style face=\"normal\" font=\"default\" size=\"100%\">");
                        sb.Append(System.Security.SecurityElement.Escape(bib.CustomString2));
                        sb.Append("</style></custom2>");
                    }
                }
                else if (prop.Name.Equals("CustomString3"))
                {
                    if (!string.IsNullOrEmpty(bib.CustomString3))
                    {
                        sb.Append("<custom3><style face=\"normal\" font=\"default\" size=\"100%\">");
                        sb.Append(System.Security.SecurityElement.Escape(bib.CustomString3));
                        sb.Append("</style></custom3>");
                    }
                }
                else if (prop.Name.Equals("CustomString4"))
                {
                    if (!string.IsNullOrEmpty(bib.CustomString4))
                    {
                        sb.Append("<custom4><style face=\"normal\" font=\"default\" size=\"100%\">");
                        sb.Append(System.Security.SecurityElement.Escape(bib.CustomString4));
                        sb.Append("</style></custom4>");
                    }
                }
                else if (prop.Name.Equals("CustomString5"))
                {
                    if (!string.IsNullOrEmpty(bib.CustomString5))
                    {
                        sb.Append("<custom5><style face=\"normal\" font=\"default\" size=\"100%\">");
                        sb.Append(System.Security.SecurityElement.Escape(bib.CustomString5));
                        sb.Append("</style></custom5>");
                    }
                }
            }
        }
        #endregion

        #region ------------------------------ Import -------------------------------

        /// <summary>
        /// 导入
        /// </summary>
        public List<Bibliography> Import(string filePath, bool isClipboard, Encoding encoding, out List<Note[]> noteList)
        {
            // Both outputs start empty, so a null or empty filePath returns an empty list and an
            // empty noteList without reading anything.
            List<Bibliography> list = new List<Bibliography>();
            noteList = new List<Note[]>();
            if (!string.IsNullOrEmpty(filePath))
            {
                XmlDocument xd = new XmlDocument();
                // With no resolver set, external DTDs and entities referenced by the text are not
                // fetched while it loads.
                xd.XmlResolver = null;
                try
                {
                    if (isClipboard)
                    {
                        // On the clipboard path filePath holds the XML text itself, not a path,
                        // and is read as it is; the encoding is for files only.
                        // An ampersand that starts no entity reference becomes a space before
                        // parsing; references such as &amp; or &lt; are kept for the parser.
                        if (filePath.Contains("&"))
                        {
                            // The lookahead keeps the five XML entities and decimal or hex
                            // character references. R&D &amp; more becomes R D &amp; more, and
                            // &#38; stays as it is. A named reference outside those five, such as
                            // &nbsp;, loses its ampersand and becomes a space followed by nbsp;.
                            filePath = System.Text.RegularExpressions.Regex.Replace(filePath, "&(?!(amp|lt|gt|quot|apos|#[0-9]+|#x[0-9a-fA-F]+);)", " ");
                        }
                        xd.LoadXml(filePath);
                    }
                    else if (System.IO.File.Exists(filePath))
                    {
                        // The reader decodes with the encoding the caller passes. This
                        // StreamReader constructor can still switch to the encoding given by a
                        // byte-order mark at the start of the file.
                        using (StreamReader sr = new StreamReader(filePath, encoding))
                        {
                            string source = sr.ReadToEnd();
                            // Same ampersand replacement as the clipboard path: an & in the file
                            // that starts no entity reference is turned into a space.
                            if (source.Contains("&"))
                            {
                                source = System.Text.RegularExpressions.Regex.Replace(source, "&(?!(amp|lt|gt|quot|apos|#[0-9]+|#x[0-9a-fA-F]+);)", " ");
                            }
                            xd.LoadXml(source);
                        }
                    }
                }
                catch (Exception ex)
                {
                    // A read or parse error is logged and not rethrown, so the method goes on to
                    // ImportBibs.
                    EventLogProcess.Write(ex);
                }

                // ImportBibs also runs when the file did not exist or loading threw, and then gets
                // a document that was never loaded from the source. As an out argument, noteList
                // is assigned again here and replaces the empty list created above.
                list = ImportBibs(xd, out noteList);
            }
            return list;
        }
        #endregion

   }
}
