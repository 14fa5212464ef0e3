/*
 * Turns one bibliography record into reference-manager XML fragments. It walks the record's public
 * properties through reflection and, for each property name it recognises, appends escaped
 * elements to the StringBuilder the caller passes in. No enclosing record element is written, so
 * the caller supplies the surrounding markup. Some branches read more than their own property:
 * Title also reads Media and ForeignTitle, Authors also reads DutyPerson, and Year also reads
 * PrintDate. Elements come out in the order reflection returns the properties, and the method
 * never sorts them.
 */
using System;
using System.Text;
using System.Xml.Xsl;
using System.Xml.Serialization;
using System.Reflection;


using Ixririo.EvleVo.Model;
using EvleVo.KMS.Clients.Model;
using EvleVo.KMS.Clients.Resources;


namespace EvleVo.KMS.Clients.ImportOrExport
{
    public partial class EndNoteXmlFormat : IImportWithNote, IExport
    {
        /// <summary>
        /// Writes one record's fields as reference-manager XML elements into sb. Each property name
        /// picks one branch, and a field that is null, empty or not positive writes nothing. Text
        /// values are XML-escaped.
        /// </summary>
        private static void ExportBibToString_General(global::EvleVo.KMS.Clients.Model.Bibliography bib, StringBuilder sb)
        {
            // GetProperties runs on the runtime type, so a derived record's properties are visited
            // too, but only the names matched below produce output. The branches are selected by
            // name, so the output order is reflection's property order, not the order of these
            // branches.
            foreach (PropertyInfo p in bib.GetType().GetProperties())
            {
                // The three parts are built separately so that the titles wrapper is written only
                // when at least one of them is non-empty.
                if (p.Name.Equals("Title"))//标题
                {
                    string title = string.Empty;
                    string foreignTitle = string.Empty;
                    string media = string.Empty;
                    if (!string.IsNullOrEmpty(bib.Title))
                    {
                        title += "<title><style face=\"normal\" font=\"default\" size=\"100%\">";
                        // SecurityElement.Escape replaces &, <, >, double quote and apostrophe
                        // with entity references, so these characters appear as entities inside
                        // the element text.
                        title += System.Security.SecurityElement.Escape(bib.Title);
                        title += "</style></title>";
                    }
                    if (!string.IsNullOrEmpty(bib.Media))
                    {
                        media += "<secondary-title><style face=\"normal\" font=\"default\" size=\"100%\">";
                        media += System.Security.SecurityElement.Escape(bib.Media);
                        media += "</style></secondary-title>";
                    }
                    if (!string.IsNullOrEmpty(bib.ForeignTitle))
                    {
                        foreignTitle += "<translated-title><style face=\"normal\" font=\"default\" size=\"100%\">";
                        foreignTitle += System.Security.SecurityElement.Escape(bib.ForeignTitle);
                        foreignTitle += "</style></translated-title>";
                    }
                    // With a main title the order is title, secondary-title, translated-title. For
                    // example, Title "A & B" with Media "J" gives a titles element holding a title
                    // with "A &amp; B" followed by a secondary-title with "J".
                    if (!string.IsNullOrEmpty(title))
                    {
                        sb.Append("<titles>");
                        sb.Append(title);
                        if (!string.IsNullOrEmpty(media)) { sb.Append(media); }
                        if (!string.IsNullOrEmpty(foreignTitle)) { sb.Append(foreignTitle); }
                        sb.Append("</titles>");
                    }
                    else if (!string.IsNullOrEmpty(foreignTitle))
                    {
                        // Without a main title, the media part is placed before the translated
                        // title.
                        sb.Append("<titles>");
                        if (!string.IsNullOrEmpty(media)) { sb.Append(media); }
                        sb.Append(foreignTitle);
                        sb.Append("</titles>");
                    }
                    else if (!string.IsNullOrEmpty(media))
                    {
                        // Only media is present, so the wrapper holds just the secondary-title.
                        sb.Append("<titles>");
                        sb.Append(media);
                        sb.Append("</titles>");
                    }
                }
                else if (p.Name.Equals("Type"))//参考文献类型
                {
                    // Written whenever a property named Type exists, with a fixed name and value.
                    // bib.Type itself is never read, so every record gets the same reference type.
                    sb.Append("<ref-type name=\"Generic\">13</ref-type>");
                }
                else if (p.Name.Equals("Authors"))//责任人
                {
                    // A null or empty author array skips this whole block. That includes the
                    // DutyPerson secondary authors and the organization address, which are read
                    // only here.
                    if (bib.Authors != null && bib.Authors.Length > 0)
                    {
                        string author = string.Empty;
                        string foreignAuthor = string.Empty;
                        string auth_address = string.Empty;
                        string secondaryAuthors = string.Empty;
                        // One pass fills three separate strings: native names, English names and
                        // organizations. An author with only some of these set adds only to the
                        // matching strings, so the two name lists need not line up one to one.
                        foreach (Author a in bib.Authors)
                        {
                            if (!string.IsNullOrEmpty(a.FullName))
                            {
                                author += "<author><style face=\"normal\" font=\"default\" size=\"100%\">";
                                author += System.Security.SecurityElement.Escape(a.FullName);
                                author += "</style></author>";
                            }
                            if (!string.IsNullOrEmpty(a.FullNameEn))
                            {
                                foreignAuthor += "<author><style face=\"normal\" font=\"default\" size=\"100%\">";
                                foreignAuthor += System.Security.SecurityElement.Escape(a.FullNameEn);
                                foreignAuthor += "</style></author>";
                            }
                            if (!string.IsNullOrEmpty(a.Organization))
                            {
                                // Each organization is escaped and followed by a semicolon. An
                                // organization shared by several authors is repeated. For example,
                                // organizations X and Y give "X;Y;", which is trimmed below to
                                // "X;Y".
                                auth_address += System.Security.SecurityElement.Escape(a.Organization) + ";";
                            }
                        }
                        if (!string.IsNullOrEmpty(bib.DutyPerson))
                        {
                            // Splits on both the ASCII semicolon and the full-width semicolon and
                            // drops empty pieces. For example, "A；B;;C" yields A, B and C as three
                            // secondary authors.
                            string[] dups = bib.DutyPerson.Split(";；".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                            // Whitespace-only pieces survive the split, because only empty ones
                            // are removed, so they become author elements containing blanks.
                            foreach (string s in dups) { if (!string.IsNullOrEmpty(s)) { secondaryAuthors += "<author><style face=\"normal\" font=\"default\" size=\"100%\">"; secondaryAuthors += System.Security.SecurityElement.Escape(s); secondaryAuthors += "</style></author>"; } }
                        }
                        // The contributors block takes one of three shapes, chosen by which name
                        // lists are non-empty. With main authors present the order is authors,
                        // secondary-authors, translated-authors.
                        if (!string.IsNullOrEmpty(author))
                        {
                            sb.Append("<contributors>");
                            sb.Append("<authors>");
                            sb.Append(author);
                            sb.Append("</authors>");
                            if (!string.IsNullOrEmpty(secondaryAuthors))
                            {
                                sb.Append("<secondary-authors>");
                                sb.Append(secondaryAuthors);
                                sb.Append("</secondary-authors>");
                            }
                            // Each foreignAuthor entry is an author element, and this wrapper
                            // groups them as translated-authors.
                            if (!string.IsNullOrEmpty(foreignAuthor))
                            {
                                // Each foreignAuthor entry is already an author element, so only
                                // the translated-authors wrapper is added here.
                                sb.Append("<translated-authors>");
                                sb.Append(foreignAuthor);
                                sb.Append("</translated-authors>");
                                sb.Append("</contributors>");
                            }
                            else
                            {
                                sb.Append("</contributors>");
                            }
                        }
                        else if (!string.IsNullOrEmpty(foreignAuthor))
                        {
                            // With no main authors, translated-authors comes before
                            // secondary-authors, the reverse of the branch above.
                            sb.Append("<contributors>");
                            sb.Append("<translated-authors>");
                            sb.Append(foreignAuthor);
                            sb.Append("</translated-authors>");
                            if (!string.IsNullOrEmpty(secondaryAuthors))
                            {
                                sb.Append("<secondary-authors>");
                                sb.Append(secondaryAuthors);
                                sb.Append("</secondary-authors>");
                            }
                            sb.Append("</contributors>");
                        }
                        else if (!string.IsNullOrEmpty(secondaryAuthors))
                        {
                            // Only the duty-person names are present, so contributors holds just
                            // the secondary-authors list.
                            sb.Append("<contributors>");
                            sb.Append("<secondary-authors>");
                            sb.Append(secondaryAuthors);
                            sb.Append("</secondary-authors>");
                            sb.Append("</contributors>");
                        }
                        // The address is written after contributors whenever any author had an
                        // organization, even if no name list produced output.
                        if (!string.IsNullOrEmpty(auth_address))
                        {
                            sb.Append("<auth-address><style face=\"normal\" font=\"default\" size=\"100%\">");
                            // Trim removes the separator after the last organization. It also
                            // removes any semicolons at the very start or end of the organization
                            // text itself.
                            sb.Append(auth_address.Trim(';'));
                            sb.Append("</style></auth-address>");
                        }
                    }
                }
                else if (p.Name.Equals("Comments"))//笔记
                {
                    if (!string.IsNullOrEmpty(bib.Comments))
                    {
                        // Comments go into research-notes, using the same escape-and-skip-empty
                        // rule as the title parts.
                        sb.Append("<research-notes><style face=\"normal\" font=\"default\" size=\"100%\">");
                        sb.Append(System.Security.SecurityElement.Escape(bib.Comments));
                        sb.Append("</style></research-notes>");
                    }
                }
                else if (p.Name.Equals("Media"))//期刊名
                {
                    if (!string.IsNullOrEmpty(bib.Media))
                    {
                        // Media is written again here as an alternate periodical full title. A
                        // record with Media set therefore carries it twice: as secondary-title
                        // inside titles and here.
                        sb.Append("<alt-periodical><full-title><style face=\"normal\" font=\"default\" size=\"100%\">");
                        sb.Append(System.Security.SecurityElement.Escape(bib.Media));
                        sb.Append("</style></full-title></alt-periodical>");
                    }
                }
                else if (p.Name.Equals("ISSN"))//号码
                {
                    if (!string.IsNullOrEmpty(bib.ISSN))
                    {
                        // The ISSN value goes into the isbn element, and this method writes no
                        // other element for it.
                        sb.Append("<isbn><style face=\"normal\" font=\"default\" size=\"100%\">");
                        sb.Append(System.Security.SecurityElement.Escape(bib.ISSN));
                        sb.Append("</style></isbn>");
                    }
                }
                else if (p.Name.Equals("Year"))//出版年
                {
                    string year = string.Empty;
                    string printyear = string.Empty;
                    // A null Year fails the comparison with zero, so only positive years are
                    // written. The number is concatenated without escaping because digits need
                    // none.
                    if (bib.Year != null && bib.Year > 0 && bib.Year != null) { year += "<year><style face=\"normal\" font=\"default\" size=\"100%\">" + bib.Year + "</style></year>"; }
                    // PrintDate is turned into text by its default ToString, so the format follows
                    // the current thread culture and includes the time of day.
                    if (bib.PrintDate != null && bib.PrintDate > DateTime.MinValue) { printyear += "<pub-dates><date><style face=\"normal\" font=\"default\" size=\"100%\">" + bib.PrintDate + "</style></date></pub-dates>"; }
                    // The dates wrapper appears only when a year or a print date exists. The year
                    // comes first when both are present.
                    if (!string.IsNullOrEmpty(year))
                    {
                        sb.Append("<dates>");
                        sb.Append(year);
                        if (!string.IsNullOrEmpty(printyear))
                        {
                            sb.Append(printyear);
                            sb.Append("</dates>");
                        }
                        else
                        {
                            sb.Append("</dates>");
                        }
                    }
                    else if (!string.IsNullOrEmpty(printyear))
                    {
                        sb.Append("<dates>");
                        sb.Append(printyear);
                        sb.Append("</dates>");
                    }
                }
                else if (p.Name.Equals("Volume"))//卷
                {
                    // Volume, Issue and PageScope are free text. Each is escaped and written only
                    // when non-empty, into volume, number and pages.
                    if (!string.IsNullOrEmpty(bib.Volume))
                    {
                        sb.Append("<volume><style face=\"normal\" font=\"default\" size=\"100%\">");
                        sb.Append(System.Security.SecurityElement.Escape(bib.Volume));
                        sb.Append("</style></volume>");
                    }
                }
                else if (p.Name.Equals("Issue"))//期
                {
                    if (!string.IsNullOrEmpty(bib.Issue))
                    {
                        sb.Append("<number><style face=\"normal\" font=\"default\" size=\"100%\">");
                        sb.Append(System.Security.SecurityElement.Escape(bib.Issue));
                        sb.Append("</style></number>");
                    }
                }
                else if (p.Name.Equals("PageScope"))//页码范围
                {
                    if (!string.IsNullOrEmpty(bib.PageScope))
                    {
                        sb.Append("<pages><style face=\"normal\" font=\"default\" size=\"100%\">");
                        sb.Append(System.Security.SecurityElement.Escape(bib.PageScope));
                        sb.Append("</style></pages>");
                    }
                }
                else if (p.Name.Equals("DOI"))//电子资源编号
                {
                    if (!string.IsNullOrEmpty(bib.DOI))
                    {
                        // The DOI text goes into electronic-resource-num without any reformatting
                        // beyond escaping.
                        sb.Append("<electronic-resource-num><style face=\"normal\" font=\"default\" size=\"100%\">");
                        sb.Append(System.Security.SecurityElement.Escape(bib.DOI));
                        sb.Append("</style></electronic-resource-num>");
                    }
                }
                else if (p.Name.Equals("Keywords"))//关键词
                {
                    if (bib.Keywords != null && bib.Keywords.Length > 0)
                    {
                        sb.Append("<keywords>");
                        // Each keyword becomes its own keyword element inside a single keywords
                        // wrapper. A null or empty array writes no wrapper at all.
                        foreach (string keyword in bib.Keywords)
                        {
                            sb.Append("<keyword>");
                            sb.Append("<style face=\"normal\" font=\"default\" size=\"100%\">");
                            sb.Append(System.Security.SecurityElement.Escape(keyword));
                            sb.Append("</style>");
                            sb.Append("</keyword>");
                        }
                        sb.Append("</keywords>");
                    }
                }
                else if (p.Name.Equals("Abstract"))//摘要
                {
                    if (!string.IsNullOrEmpty(bib.Abstract))
                    {
                        // The abstract is escaped as one block, so line breaks in it are kept as
                        // they are inside the element.
                        sb.Append("<abstract><style face=\"normal\" font=\"default\" size=\"100%\">");
                        sb.Append(System.Security.SecurityElement.Escape(bib.Abstract));
                        sb.Append("</style></abstract>");
                    }
                }
                else if (p.Name.Equals("Version"))//版本
                {
                    // Only a positive Version is written, into reprint-edition. As a number it is
                    // appended without escaping.
                    if (bib.Version != null && bib.Version > 0)
                    {
                        sb.Append("<reprint-edition><style face=\"normal\" font=\"default\" size=\"100%\">");
                        sb.Append(bib.Version);
                        sb.Append("</style></reprint-edition>");
                    }
                }
                else if (p.Name.Equals("Press"))//出版社
                {
                    if (!string.IsNullOrEmpty(bib.Press))
                    {
                        // Press and Place are escaped free text, written into publisher and
                        // pub-location respectively.
                        sb.Append("<publisher><style face=\"normal\" font=\"default\" size=\"100%\">");
                        sb.Append(System.Security.SecurityElement.Escape(bib.Press));
                        sb.Append("</style></publisher>");
                    }
                }
                else if (p.Name.Equals("Place"))//出版地
                {
                    if (!string.IsNullOrEmpty(bib.Place))
                    {
                        sb.Append("<pub-location><style face=\"normal\" font=\"default\" size=\"100%\">");
                        sb.Append(System.Security.SecurityElement.Escape(bib.Place));
                        sb.Append("</style></pub-location>");
                    }
                }
                else if (p.Name.Equals("PublishDate"))//出版日期
                {
                    if (bib.PublishDate != null && bib.PublishDate > DateTime.MinValue)
                    {
                        // PublishDate is written into the edition element, using the same
                        // culture-dependent default date text as PrintDate.
                        sb.Append("<edition><style face=\"normal\" font=\"default\" size=\"100%\">");
                        sb.Append(bib.PublishDate);
                        sb.Append("</style></edition>");
                    }
                }
                else if (p.Name.Equals("Language"))//语言
                {
                    if (!string.IsNullOrEmpty(bib.Language))
                    {
                        // Language is copied as escaped text, with no mapping to any code list.
                        sb.Append("<language><style face=\"normal\" font=\"default\" size=\"100%\">");
                        sb.Append(System.Security.SecurityElement.Escape(bib.Language));
                        sb.Append("</style></language>");
                    }
                }
                else if (p.Name.Equals("Url"))//Url
                {
                    if (!string.IsNullOrEmpty(bib.Url))
                    {
                        // The single Url is nested three levels deep, in urls, related-urls and
                        // url. Each record yields at most one url element.
                        sb.Append("<urls><related-urls><url><style face=\"normal\" font=\"default\" size=\"100%\">");
                        sb.Append(System.Security.SecurityElement.Escape(bib.Url));
                        sb.Append("</style></url></related-urls></urls>");
                    }
                }
                else if (p.Name.Equals("PageCount"))//页数
                {
                    if (bib.PageCount != null && bib.PageCount > 0)
                    {
                        // PageCount is written into the section element, and only when it is
                        // positive.
                        sb.Append("<section><style face=\"normal\" font=\"default\" size=\"100%\">");
                        sb.Append(bib.PageCount);
                        sb.Append("</style></section>");
                    }
                }
                else if (p.Name.Equals("Citations"))//被引频次
                {
                    if (bib.Citations != null && bib.Citations > 0)
                    {
                        // Citations is written into accession-num, and only when it is positive. A
                        // zero count leaves the element out.
                        sb.Append("<accession-num><style face=\"normal\" font=\"default\" size=\"100%\">");
                        sb.Append(bib.Citations);
                        sb.Append("</style></accession-num>");
                    }
                }
                else if (p.Name.Equals("AccessedDate"))//检索日期
                {
                    if (bib.AccessedDate != null && bib.AccessedDate > DateTime.MinValue)
                    {
                        // AccessedDate uses culture-dependent default date formatting, like the
                        // other dates, so the exported text can differ between machines.
                        sb.Append("<access-date><style face=\"normal\" font=\"default\" size=\"100%\">");
                        sb.Append(bib.AccessedDate);
                        sb.Append("</style></access-date>");
                    }
                }
                else if (p.Name.Equals("CustomString1"))//自定义信息1
                {
                    if (!string.IsNullOrEmpty(bib.CustomString1))
                    {
                        // CustomString1 to CustomString5 each map to the matching customN element.
                        // They all follow the same rule: escaped, and skipped when null or empty.
                        sb.Append("<custom1><style face=\"normal\" font=\"default\" size=\"100%\">");
                        sb.Append(System.Security.SecurityElement.Escape(bib.CustomString1));
                        sb.Append("</style></custom1>");
                    }
                }
                else if (p.Name.Equals("CustomString2"))//自定义信息2
                {
                    if (!string.IsNullOrEmpty(bib.CustomString2))
                    {
                        sb.Append("<custom2><style face=\"normal\" font=\"default\" size=\"100%\">");
                        sb.Append(System.Security.SecurityElement.Escape(bib.CustomString2));
                        sb.Append("</style></custom2>");
                    }
                }
                else if (p.Name.Equals("CustomString3"))//自定义信息3
                {
                    if (!string.IsNullOrEmpty(bib.CustomString3))
                    {
                        sb.Append("<custom3><style face=\"normal\" font=\"default\" size=\"100%\">");
                        sb.Append(System.Security.SecurityElement.Escape(bib.CustomString3));
                        sb.Append("</style></custom3>");
                    }
                }
                else if (p.Name.Equals("CustomString4"))//自定义信息4
                {
                    if (!string.IsNullOrEmpty(bib.CustomString4))
                    {
                        sb.Append("<custom4><style face=\"normal\" font=\"default\" size=\"100%\">");
                        sb.Append(System.Security.SecurityElement.Escape(bib.CustomString4));
                        sb.Append("</style></custom4>");
                    }
                }
                else if (p.Name.Equals("CustomString5"))//自定义信息5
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
    }
}
