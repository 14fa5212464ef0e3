/*
 * Turns one software bibliography record into EndNote XML fragments and appends them to a
 * caller-supplied StringBuilder. The one method walks the record's public properties by reflection
 * and matches each by exact name against a fixed list. Each match reads the typed property
 * straight from bib and writes its EndNote element, and unmatched properties write nothing. The
 * order of elements therefore follows the order GetProperties returns them in, which the code does
 * not sort. Text values go through SecurityElement.Escape, and each text value sits inside a style
 * element with fixed face, font and size attributes.
 */
using System;
using System.Linq;
using System.Text;
using EvleVo.KMS.Clients.Model;
using System.Reflection;
using System.Resources;
using Ixririo.EvleVo.Model;
using Ixririo.EvleVo.Resources;
using EvleVo.KMS.Clients.Resources;

namespace EvleVo.KMS.Clients.ImportOrExport
{
    /// <summary>
    /// EndNote XML格式的导入导出
    /// </summary>
    public partial class EndNoteXmlFormat : IImportWithNote, IExport
    {
        /// <summary>
        /// Appends only the inner fields of a record: no record or records wrapper is opened or
        /// closed here, so the caller must write those around this output. Properties are read
        /// through bib directly, so reflection only decides which blocks run and in what order.
        /// </summary>
        private static void ExportBibToString_Software(global::EvleVo.KMS.Clients.Model.Bibliography bib, StringBuilder sb)
        {
            // GetProperties uses the runtime type of bib. Properties of a derived type are visited
            // too, but only names in the list below produce output.
            foreach (PropertyInfo p in bib.GetType().GetProperties())
            {
                // Names are compared with string.Equals, which is exact and case-sensitive, so a
                // property named "title" would be ignored.
                if (p.Name.Equals("Title"))
                {
                    // temp collects the main title and temp2 the translated title. They are held
                    // back so both can share one titles element.
                    string temp = string.Empty;
                    string temp2 = string.Empty;
                    // Escape turns &, <, >, quotes and apostrophes into XML entities, so title
                    // text cannot break the markup.
                    if (!string.IsNullOrEmpty(bib.Title))
                    {
                        temp += "<title><style face=\"normal\" font=\"default\" size=\"100%\">";
                        temp += System.Security.SecurityElement.Escape(bib.Title);
                        temp += "</style></title>";
                    }
                    if (!string.IsNullOrEmpty(bib.ForeignTitle))
                    {
                        temp2 += "<translated-title><style face=\"normal\" font=\"default\" size=\"100%\">";
                        temp2 += System.Security.SecurityElement.Escape(bib.ForeignTitle);
                        temp2 += "</style></translated-title>";
                    }
                    // Title and ForeignTitle both set gives one titles element holding title then
                    // translated-title. Only the main title gives just title. If neither is set,
                    // no titles element is written at all.
                    if (!string.IsNullOrEmpty(temp))
                    {
                        sb.Append("<titles>");
                        sb.Append(temp);
                        if (!string.IsNullOrEmpty(temp2))
                        {
                            sb.Append(temp2);
                        }
                        sb.Append("</titles>");
                    }
                    else if (!string.IsNullOrEmpty(temp2))
                    {
                        // Reached when only ForeignTitle has text, so titles holds only
                        // translated-title.
                        sb.Append("<titles>");
                        sb.Append(temp2);
                        sb.Append("</titles>");
                    }
                    continue;
                }
                // The stored Type value is never read: any record gets EndNote reference type 9,
                // "Computer Program", because this exporter is the software variant.
                if (p.Name.Equals("Type"))
                {
                    sb.Append("<ref-type name=\"Computer Program\">9</ref-type>");
                    continue;
                }
                // A null or empty Authors array writes nothing. This includes no auth-address,
                // even if organizations would otherwise exist.
                if (p.Name.Equals("Authors"))
                {
                    if (bib.Authors != null && bib.Authors.Length > 0)
                    {
                        // Three accumulators: temp for native-name author elements, temp2 for
                        // English-name author elements, and tempo for a semicolon-separated list
                        // of organizations.
                        string temp = string.Empty;
                        string temp2 = string.Empty;
                        string tempo = string.Empty;
                        foreach (Author author in bib.Authors)
                        {
                            // An author counts toward a list only when the matching name is
                            // non-empty. An author with only FullNameEn appears under
                            // translated-authors but not under authors.
                            if (!string.IsNullOrEmpty(author.FullName))
                            {
                                temp += "<author><style face=\"normal\" font=\"default\" size=\"100%\">";
                                temp += System.Security.SecurityElement.Escape(author.FullName);
                                temp += "</style></author>";
                            }
                            if (!string.IsNullOrEmpty(author.FullNameEn))
                            {
                                temp2 += "<author><style face=\"normal\" font=\"default\" size=\"100%\">";
                                temp2 += System.Security.SecurityElement.Escape(author.FullNameEn);
                                temp2 += "</style></author>";
                            }
                            if (!string.IsNullOrEmpty(author.Organization))
                            {
                                // Organizations are escaped one by one and each gets a trailing
                                // semicolon. Repeated organizations are kept, so two authors at
                                // "X" give "X;X;".
                                tempo += (System.Security.SecurityElement.Escape(author.Organization) + ";");
                            }
                        }
                        // Same pairing rule as titles: contributors opens when either name list
                        // has content. authors comes before translated-authors, and the closing
                        // tag is written once on every path.
                        if (!string.IsNullOrEmpty(temp))
                        {
                            sb.Append("<contributors>");
                            sb.Append("<authors>");
                            sb.Append(temp);
                            sb.Append("</authors>");
                            if (!string.IsNullOrEmpty(temp2))
                            {
                                sb.Append("<translated-authors>");
                                sb.Append(temp2);
                                sb.Append("</translated-authors>");
                                sb.Append("</contributors>");
                            }
                            else
                            {
                                sb.Append("</contributors>");
                            }
                        }
                        else if (!string.IsNullOrEmpty(temp2))
                        {
                            // Reached when no author has FullName but at least one has FullNameEn.
                            sb.Append("<contributors>");
                            sb.Append("<translated-authors>");
                            sb.Append(temp2);
                            sb.Append("</translated-authors>");
                            sb.Append("</contributors>");
                        }
                        // auth-address is written after, and outside, contributors. The
                        // organization list stands alone even when no author has a name.
                        if (!string.IsNullOrEmpty(tempo))
                        {
                            sb.Append("<auth-address><style face=\"normal\" font=\"default\" size=\"100%\">");
                            // Trim drops the last separator, so "A;B;" becomes "A;B". It also
                            // strips any semicolons at the very start or end of the joined text.
                            sb.Append(tempo.Trim(';'));
                            sb.Append("</style></auth-address>");
                        }
                    }
                    continue;
                }
                // Comments map to EndNote research-notes.
                if (p.Name.Equals("Comments"))
                {
                    if (!string.IsNullOrEmpty(bib.Comments))
                    {
                        sb.Append("<research-notes><style face=\"normal\" font=\"default\" size=\"100%\">");
                        sb.Append(System.Security.SecurityElement.Escape(bib.Comments));
                        sb.Append("</style></research-notes>");
                    }
                    continue;
                }
                // Media is written as the alternate periodical's full title.
                if (p.Name.Equals("Media"))
                {
                    if (!string.IsNullOrEmpty(bib.Media))
                    {
                        sb.Append("<alt-periodical><full-title><style face=\"normal\" font=\"default\" size=\"100%\">");
                        sb.Append(System.Security.SecurityElement.Escape(bib.Media));
                        sb.Append("</style></full-title></alt-periodical>");
                    }
                    continue;
                }
                // ISSN is written into EndNote's isbn element, which holds both kinds of standard
                // number.
                if (p.Name.Equals("ISSN"))
                {
                    if (!string.IsNullOrEmpty(bib.ISSN))
                    {
                        sb.Append("<isbn><style face=\"normal\" font=\"default\" size=\"100%\">");
                        sb.Append(System.Security.SecurityElement.Escape(bib.ISSN));
                        sb.Append("</style></isbn>");
                    }
                    continue;
                }
                // Year and PublishDate are built into temp and temp2 first, so both can share one
                // dates element.
                if (p.Name.Equals("Year"))
                {
                    string temp = string.Empty;
                    string temp2 = string.Empty;
                    // Year is nullable. The lifted comparison Year > 0 is false for null, so null,
                    // zero and negative years all write nothing. A Year of 2005 gives
                    // "<year>…2005…</year>" through string.Concat, which calls ToString on the
                    // value.
                    if (bib.Year != null)
                    {
                        if (bib.Year > 0 && bib.Year != null)
                        {
                            temp = string.Concat(temp,
                                "<year><style face=\"normal\" font=\"default\" size=\"100%\">",
                                bib.Year,
                                "</style></year>");
                        }
                    }
                    // The pub-dates element appears only when PublishDate has a value later than
                    // default(DateTime), which is DateTime.MinValue. The text inside the date
                    // element is the PrintDate value.
                    if (bib.PublishDate != null)
                    {
                        if (bib.PublishDate != null && bib.PublishDate > default(DateTime))
                        {
                            temp2 = string.Concat(temp2,
                                "<pub-dates><date><style face=\"normal\" font=\"default\" size=\"100%\">",
                                bib.PrintDate,
                                "</style></date></pub-dates>");
                        }
                    }
                    // Both parts present gives dates holding year then pub-dates. Only one part
                    // present gives dates holding just that part. Neither gives nothing.
                    if (!string.IsNullOrEmpty(temp))
                    {
                        sb.Append("<dates>");
                        sb.Append(temp);
                        if (!string.IsNullOrEmpty(temp2))
                        {
                            sb.Append(temp2);
                            sb.Append("</dates>");
                        }
                        else
                        {
                            sb.Append("</dates>");
                        }
                    }
                    else if (!string.IsNullOrEmpty(temp2))
                    {
                        sb.Append("<dates>");
                        sb.Append(temp2);
                        sb.Append("</dates>");
                    }
                    continue;
                }
                // Volume maps directly to volume.
                if (p.Name.Equals("Volume"))
                {
                    if (!string.IsNullOrEmpty(bib.Volume))
                    {
                        sb.Append("<volume><style face=\"normal\" font=\"default\" size=\"100%\">");
                        sb.Append(System.Security.SecurityElement.Escape(bib.Volume));
                        sb.Append("</style></volume>");
                    }
                    continue;
                }
                // Issue is written as EndNote number.
                if (p.Name.Equals("Issue"))
                {
                    if (!string.IsNullOrEmpty(bib.Issue))
                    {
                        sb.Append("<number><style face=\"normal\" font=\"default\" size=\"100%\">");
                        sb.Append(System.Security.SecurityElement.Escape(bib.Issue));
                        sb.Append("</style></number>");
                    }
                    continue;
                }
                // PageScope holds the page range and maps to pages.
                if (p.Name.Equals("PageScope"))
                {
                    if (!string.IsNullOrEmpty(bib.PageScope))
                    {
                        sb.Append("<pages><style face=\"normal\" font=\"default\" size=\"100%\">");
                        sb.Append(System.Security.SecurityElement.Escape(bib.PageScope));
                        sb.Append("</style></pages>");
                    }
                    continue;
                }
                if (p.Name.Equals("ISSN"))
                {
                    if (!string.IsNullOrEmpty(bib.ISSN))
                    {
                        sb.Append("<number><style face=\"normal\" font=\"default\" size=\"100%\">");
                        sb.Append(System.Security.SecurityElement.Escape(bib.ISSN));
                        sb.Append("</style></number>");
                    }
                    continue;
                }
                // DOI goes to electronic-resource-num.
                if (p.Name.Equals("DOI"))
                {
                    if (!string.IsNullOrEmpty(bib.DOI))
                    {
                        sb.Append("<electronic-resource-num><style face=\"normal\" font=\"default\" size=\"100%\">");
                        sb.Append(System.Security.SecurityElement.Escape(bib.DOI));
                        sb.Append("</style></electronic-resource-num>");
                    }
                    continue;
                }
                // DutyPerson is written as publisher.
                if (p.Name.Equals("DutyPerson"))
                {
                    if (!string.IsNullOrEmpty(bib.DutyPerson))
                    {
                        sb.Append("<publisher><style face=\"normal\" font=\"default\" size=\"100%\">");
                        sb.Append(System.Security.SecurityElement.Escape(bib.DutyPerson));
                        sb.Append("</style></publisher>");
                    }
                    continue;
                }
                //跳过Collection
                //跳过TotalView、TotalDownload、TotalCollection
                if (p.Name.Equals("Keywords"))
                {
                    // A null or empty Keywords array writes no keywords element. Each entry gets
                    // its own keyword element in array order, so an empty-string entry still
                    // yields an empty keyword.
                    if (bib.Keywords != null && bib.Keywords.Length > 0)
                    {
                        sb.Append("<keywords>");
                        foreach (string key in bib.Keywords)
                        {
                            sb.Append("<keyword>");
                            sb.Append("<style face=\"normal\" font=\"default\" size=\"100%\">");
                            sb.Append(System.Security.SecurityElement.Escape(key));
                            sb.Append("</style>");
                            sb.Append("</keyword>");
                        }
                        sb.Append("</keywords>");
                    }
                    continue;
                }
                // Abstract maps to abstract, escaped like the other text fields.
                if (p.Name.Equals("Abstract"))
                {
                    if (!string.IsNullOrEmpty(bib.Abstract))
                    {
                        sb.Append("<abstract><style face=\"normal\" font=\"default\" size=\"100%\">");
                        sb.Append(System.Security.SecurityElement.Escape(bib.Abstract));
                        sb.Append("</style></abstract>");
                    }
                    continue;
                }
                // Version is nullable. A null or non-positive Version writes nothing, and a
                // positive one such as 3 is appended as its ToString text inside reprint-edition.
                if (p.Name.Equals("Version"))
                {
                    if (bib.Version != null)
                    {
                        if (bib.Version > 0 && bib.Version != null)
                        {
                            sb.Append("<reprint-edition><style face=\"normal\" font=\"default\" size=\"100%\">");
                            sb.Append(bib.Version);
                            sb.Append("</style></reprint-edition>");
                        }
                    }
                    continue;
                }
                // Press also writes a publisher element.
                if (p.Name.Equals("Press"))
                {
                    if (!string.IsNullOrEmpty(bib.Press))
                    {
                        sb.Append("<publisher><style face=\"normal\" font=\"default\" size=\"100%\">");
                        sb.Append(System.Security.SecurityElement.Escape(bib.Press));
                        sb.Append("</style></publisher>");
                    }
                    continue;
                }
                // Place maps to pub-location.
                if (p.Name.Equals("Place"))
                {
                    if (!string.IsNullOrEmpty(bib.Place))
                    {
                        sb.Append("<pub-location><style face=\"normal\" font=\"default\" size=\"100%\">");
                        sb.Append(System.Security.SecurityElement.Escape(bib.Place));
                        sb.Append("</style></pub-location>");
                    }
                    continue;
                }
                // Language maps to language.
                if (p.Name.Equals("Language"))
                {
                    if (!string.IsNullOrEmpty(bib.Language))
                    {
                        sb.Append("<language><style face=\"normal\" font=\"default\" size=\"100%\">");
                        sb.Append(System.Security.SecurityElement.Escape(bib.Language));
                        sb.Append("</style></language>");
                    }
                    continue;
                }
                // A single Url becomes one url inside related-urls, wrapped in urls.
                if (p.Name.Equals("Url"))
                {
                    if (!string.IsNullOrEmpty(bib.Url))
                    {
                        sb.Append("<urls><related-urls><url><style face=\"normal\" font=\"default\" size=\"100%\">");
                        sb.Append(System.Security.SecurityElement.Escape(bib.Url));
                        sb.Append("</style></url></related-urls></urls>");
                    }
                    continue;
                }
                //跳过Grade
                if (p.Name.Equals("PageCount"))
                {
                    //考虑到Section的含义和通用性问题，全文字数改为页数
                    if (bib.PageCount != null)
                    {
                        // The value must be positive. A PageCount of 120 writes "120" into the
                        // section element, and null or 0 writes nothing.
                        if (bib.PageCount > 0 && bib.PageCount != null)
                        {
                            sb.Append("<section><style face=\"normal\" font=\"default\" size=\"100%\">");
                            sb.Append(bib.PageCount);
                            sb.Append("</style></section>");
                        }
                    }
                    continue;
                }
                // Citations is nullable. A positive count goes into accession-num, and null or
                // zero is skipped.
                if (p.Name.Equals("Citations"))
                {
                    if (bib.Citations != null)
                    {
                        if (bib.Citations > 0 && bib.Citations != null)
                        {
                            sb.Append("<accession-num><style face=\"normal\" font=\"default\" size=\"100%\">");
                            sb.Append(bib.Citations);
                            sb.Append("</style></accession-num>");
                        }
                    }
                    continue;
                }
                // AccessedDate must be later than DateTime.MinValue to be written.
                if (p.Name.Equals("AccessedDate"))
                {
                    if (bib.AccessedDate != null)
                    {
                        if (bib.AccessedDate != null && bib.AccessedDate > default(DateTime))
                        {
                            sb.Append("<access-date><style face=\"normal\" font=\"default\" size=\"100%\">");
                            // The value is appended through StringBuilder.Append(object), so the
                            // text is DateTime.ToString() under the current culture. The same date
                            // can therefore look different on machines with different regional
                            // settings.
                            sb.Append(bib.AccessedDate);
                            sb.Append("</style></access-date>");
                        }
                    }
                    continue;
                }
                // CustomString1 through CustomString5 map one to one onto custom1 through custom5.
                // Each is skipped when null or empty.
                if (p.Name.Equals("CustomString1"))
                {
                    if (!string.IsNullOrEmpty(bib.CustomString1))
                    {
                        sb.Append("<custom1><style face=\"normal\" font=\"default\" size=\"100%\">");
                        sb.Append(System.Security.SecurityElement.Escape(bib.CustomString1));
                        sb.Append("</style></custom1>");
                    }
                    continue;
                }
                if (p.Name.Equals("CustomString2"))
                {
                    if (!string.IsNullOrEmpty(bib.CustomString2))
                    {
                        sb.Append("<custom2><style face=\"normal\" font=\"default\" size=\"100%\">");
                        sb.Append(System.Security.SecurityElement.Escape(bib.CustomString2));
                        sb.Append("</style></custom2>");
                    }
                    continue;
                }
                if (p.Name.Equals("CustomString3"))
                {
                    if (!string.IsNullOrEmpty(bib.CustomString3))
                    {
                        sb.Append("<custom3><style face=\"normal\" font=\"default\" size=\"100%\">");
                        sb.Append(System.Security.SecurityElement.Escape(bib.CustomString3));
                        sb.Append("</style></custom3>");
                    }
                    continue;
                }
                if (p.Name.Equals("CustomString4"))
                {
                    if (!string.IsNullOrEmpty(bib.CustomString4))
                    {
                        sb.Append("<custom4><style face=\"normal\" font=\"default\" size=\"100%\">");
                        sb.Append(System.Security.SecurityElement.Escape(bib.CustomString4));
                        sb.Append("</style></custom4>");
                    }
                    continue;
                }
                // This is the last name in the list. Any property not named above, such as Grade
                // or the skipped totals, falls through the loop and writes nothing.
                if (p.Name.Equals("CustomString5"))
                {
                    if (!string.IsNullOrEmpty(bib.CustomString5))
                    {
                        sb.Append("<custom5><style face=\"normal\" font=\"default\" size=\"100%\">");
                        sb.Append(System.Security.SecurityElement.Escape(bib.CustomString5));
                        sb.Append("</style></custom5>");
                    }
                    continue;
                }
            }
        }
    }
}
