/*
 * Writes one bibliography record to a StringBuilder as EndNote patent XML fragments. The code gets
 * the record's public properties by reflection and switches on each property's name. It then reads
 * the value through the typed property on the record, not through the PropertyInfo. Names with no
 * case are ignored. Text values pass through SecurityElement.Escape before they are appended;
 * numbers and dates are appended with their default string form. Null, empty, zero or minimum-date
 * values write nothing, so the caller only ever receives elements that hold data.
 */
namespace EvleVo.KMS.Clients.ImportOrExport
{
    using System;
    using System.Linq;
    using System.Reflection;
    using System.Security;
    using System.Text;
    using System.Windows.Forms;

    using Bibliography = global::EvleVo.KMS.Clients.Model.Bibliography;
    using Author = Ixririo.EvleVo.Model.Author;

    /// <summary>
    /// 导入EndNote xml格式类
    /// </summary>
    public partial class EndNoteXmlFormat : IImportWithNote, IExport
    {
        /// <summary>
        /// 将文献必备转换成字符串（PATENT）
        /// </summary>
        private static void ExportBibToString_Patent(Bibliography bib, StringBuilder sb)
        {
            // The elements come out in the order GetProperties returns the properties. The runtime
            // does not guarantee that order, so no element here relies on being written before
            // another.
            foreach (PropertyInfo propertyInfo in bib.GetType().GetProperties())
            {
                // Each case writes only the elements for its own property. A property such as
                // Press or PrintDate can appear inside another property's case, and then it is
                // written only when that case runs.
                switch (propertyInfo.Name)
                {
                    case "Title":
                        // The title and translated title are built into separate strings first.
                        // That way the shared titles wrapper is opened only when at least one of
                        // them has text.
                        string zh_title = string.Empty;
                        string en_title = string.Empty;
                        // Empty and null titles are both treated as absent. Text is escaped
                        // before it goes into the markup.
                        if (!string.IsNullOrEmpty(bib.Title))
                        {
                            zh_title += "<title><style face=\"normal\" font=\"default\" size=\"100%\">";
                            zh_title += SecurityElement.Escape(bib.Title);
                            zh_title += "</style></title>";
                        }
                        if (!string.IsNullOrEmpty(bib.ForeignTitle))
                        {
                            en_title += "<translated-title><style face=\"normal\" font=\"default\" size=\"100%\">";
                            en_title += SecurityElement.Escape(bib.ForeignTitle);
                            en_title += "</style></translated-title>";
                        }
                        // There are three outcomes: both titles give one titles element with the
                        // title first; only one gives a titles element with just that one; neither
                        // writes nothing.
                        if (!string.IsNullOrEmpty(zh_title))
                        {
                            sb.Append("<titles>");
                            sb.Append(zh_title);
                            if (!string.IsNullOrEmpty(en_title)) { sb.Append(en_title); }
                            sb.Append("</titles>");
                        }
                        else if (!string.IsNullOrEmpty(en_title))
                        {
                            sb.Append("<titles>");
                            sb.Append(en_title);
                            sb.Append("</titles>");
                        }
                        break;
                    case "Type":
                        // Writes the fixed patent reference type whatever value the record's Type
                        // property holds.
                        sb.Append("<ref-type name=\"Patent\">25</ref-type>");
                        break;
                    case "Authors":
                        // A null or empty author array skips this whole case. That includes Press
                        // and the author address, which are written nowhere else.
                        if (bib.Authors != null && bib.Authors.Length > 0)
                        {
                            string zh_author = string.Empty;
                            string en_author = string.Empty;
                            string auth_address = string.Empty;
                            string secondary_authors = string.Empty;
                            // Each author can add to up to three lists. FullName goes to the
                            // authors list, FullNameEn to the translated list, and Organization to
                            // the address list. Authors with none of these add nothing.
                            foreach (Author author in bib.Authors)
                            {
                                if (!string.IsNullOrEmpty(author.FullName))
                                {
                                    zh_author += "<author><style face=\"normal\" font=\"default\" size=\"100%\">";
                                    zh_author += SecurityElement.Escape(author.FullName);
                                    zh_author += "</style></author>";
                                }

                                if (!string.IsNullOrEmpty(author.FullNameEn))
                                {
                                    en_author += "<author><style face=\"normal\" font=\"default\" size=\"100%\">";
                                    en_author += SecurityElement.Escape(author.FullNameEn);
                                    en_author += "</style></author>";
                                }

                                if (!string.IsNullOrEmpty(author.Organization))
                                {
                                    // Each organization is escaped and then followed by a
                                    // semicolon, so "A" and "B" build "A;B;". The trailing
                                    // separator is trimmed when the address is written.
                                    auth_address += SecurityElement.Escape(author.Organization) + ";";
                                }
                            }

                            // Press goes out as a single secondary author inside contributors. Its
                            // case label is never matched directly, so this is the only place it
                            // is written.
                            if (!string.IsNullOrEmpty(bib.Press))
                            {
                                secondary_authors += "<secondary-authors><author><style face=\"normal\" font=\"default\" size=\"100%\">";
                                secondary_authors += SecurityElement.Escape(bib.Press);
                                secondary_authors += "</style></author></secondary-authors>";
                            }

                            // With native names present the order inside contributors is authors,
                            // then secondary-authors, then translated-authors. For example, names
                            // 张三 and Zhang San with Press X give authors, secondary-authors X,
                            // translated-authors, and then the closing tag.
                            if (!string.IsNullOrEmpty(zh_author))
                            {
                                sb.Append("<contributors>");
                                sb.Append("<authors>");
                                sb.Append(zh_author);
                                sb.Append("</authors>");
                                // Secondary authors go after the native authors here. In the
                                // translated-only branch below they go after the translated
                                // authors instead.
                                if (!string.IsNullOrEmpty(secondary_authors))
                                {
                                    sb.Append(secondary_authors);
                                }

                                // Both branches close contributors. The only difference is whether
                                // the translated-authors block comes before the closing tag.
                                if (!string.IsNullOrEmpty(en_author))
                                {
                                    // Each translated name is already wrapped in its own
                                    // author element, so this outer wrapper groups those
                                    // elements.
                                    sb.Append("<translated-authors>");
                                    sb.Append(en_author);
                                    sb.Append("</translated-authors>");
                                    sb.Append("</contributors>");
                                }
                                else
                                {
                                    sb.Append("</contributors>");
                                }
                            }
                            else if (!string.IsNullOrEmpty(en_author))
                            {
                                // This branch has only translated names, so contributors opens
                                // with translated-authors and any Press entry follows it.
                                sb.Append("<contributors>");
                                sb.Append("<translated-authors>");
                                sb.Append(en_author);
                                sb.Append("</translated-authors>");
                                if (!string.IsNullOrEmpty(secondary_authors))
                                {
                                    sb.Append(secondary_authors);
                                }
                                sb.Append("</contributors>");
                            }
                            else if (!string.IsNullOrEmpty(secondary_authors))
                            {
                                // This branch covers authors who supply only organizations, or
                                // nothing at all. Then Press alone fills contributors, and the
                                // address can still be written below.
                                sb.Append("<contributors>");
                                sb.Append(secondary_authors);
                                sb.Append("</contributors>");
                            }

                            if (!string.IsNullOrEmpty(auth_address))
                            {
                                sb.Append("<auth-address><style face=\"normal\" font=\"default\" size=\"100%\">");
                                // Trim removes semicolons from both ends, so "A;B;" becomes "A;B".
                                // A leading semicolon from the first organization's own text is
                                // removed as well.
                                sb.Append(auth_address.Trim(';'));
                                sb.Append("</style></auth-address>");
                            }
                        }
                        break;
                    case "Comments":
                        // Comments are written to the research-notes element.
                        if (!string.IsNullOrEmpty(bib.Comments))
                        {
                            sb.Append("<research-notes><style face=\"normal\" font=\"default\" size=\"100%\">");
                            sb.Append(SecurityElement.Escape(bib.Comments));
                            sb.Append("</style></research-notes>");
                        }
                        break;
                    case "Media":
                        // Media is written as the work type.
                        if (!string.IsNullOrEmpty(bib.Media))
                        {
                            sb.Append("<work-type><style face=\"normal\" font=\"default\" size=\"100%\">");
                            sb.Append(SecurityElement.Escape(bib.Media));
                            sb.Append("</style></work-type>");
                        }
                        break;
                    case "ISSN":
                        // The ISSN value is written into the isbn element.
                        if (!string.IsNullOrEmpty(bib.ISSN))
                        {
                            sb.Append("<isbn><style face=\"normal\" font=\"default\" size=\"100%\">");
                            sb.Append(SecurityElement.Escape(bib.ISSN));
                            sb.Append("</style></isbn>");
                        }
                        break;
                    case "Year":
                        string year = string.Empty;
                        string pirnt_date = string.Empty;
                        // A null or zero Year writes no year element. The lifted comparison is
                        // false for null, so the null test only makes the intent explicit.
                        if (bib.Year != null && bib.Year > 0)
                        {
                            year = year + "<year><style face=\"normal\" font=\"default\" size=\"100%\">" + bib.Year + "</style></year>";
                        }

                        // PrintDate must be later than DateTime.MinValue. The default DateTime
                        // therefore counts as absent, and a real value is formatted with the
                        // current culture's default date format.
                        if (bib.PrintDate != null && bib.PrintDate.Value > default(DateTime))
                        {
                            pirnt_date += "<pub-dates><date><style face=\"normal\" font=\"default\" size=\"100%\">" + bib.PrintDate + "</style></date></pub-dates>";
                        }

                        // This mirrors the title logic. The dates wrapper holds the year, then the
                        // publication date, or whichever one exists, and nothing when both are
                        // absent.
                        if (!string.IsNullOrEmpty(year))
                        {
                            sb.Append("<dates>");
                            sb.Append(year);
                            if (!string.IsNullOrEmpty(pirnt_date))
                            {
                                sb.Append(pirnt_date);
                                sb.Append("</dates>");
                            }
                            else
                            {
                                sb.Append("</dates>");
                            }
                        }
                        else if (!string.IsNullOrEmpty(pirnt_date))
                        {
                            sb.Append("<dates>");
                            sb.Append(pirnt_date);
                            sb.Append("</dates>");
                        }
                        break;
                    case "Volume":
                        if (!string.IsNullOrEmpty(bib.Volume))
                        {
                            sb.Append("<volume><style face=\"normal\" font=\"default\" size=\"100%\">");
                            sb.Append(SecurityElement.Escape(bib.Volume));
                            sb.Append("</style></volume>");
                        }
                        break;
                    case "Issue":
                        if (!string.IsNullOrEmpty(bib.Issue))
                        {
                            sb.Append("<number><style face=\"normal\" font=\"default\" size=\"100%\">");
                            sb.Append(SecurityElement.Escape(bib.Issue));
                            sb.Append("</style></number>");
                        }
                        break;
                    case "PageScope":
                        if (!string.IsNullOrEmpty(bib.PageScope))
                        {
                            sb.Append("<pages><style face=\"normal\" font=\"default\" size=\"100%\">");
                            sb.Append(SecurityElement.Escape(bib.PageScope));
                            sb.Append("</style></pages>");
                        }
                        break;
                    case "DOI":
                        if (!string.IsNullOrEmpty(bib.DOI))
                        {
                            sb.Append("<electronic-resource-num><style face=\"normal\" font=\"default\" size=\"100%\">");
                            sb.Append(SecurityElement.Escape(bib.DOI));
                            sb.Append("</style></electronic-resource-num>");
                        }
                        break;
                    case "Keywords":
                        // A null or empty keyword array writes nothing. Otherwise each entry
                        // becomes its own keyword element inside one keywords element, in array
                        // order.
                        if (bib.Keywords != null && bib.Keywords.Length > 0)
                        {
                            sb.Append("<keywords>");
                            foreach (string keyword in bib.Keywords)
                            {
                                sb.Append("<keyword>");
                                sb.Append("<style face=\"normal\" font=\"default\" size=\"100%\">");
                                sb.Append(SecurityElement.Escape(keyword));
                                sb.Append("</style>");
                                sb.Append("</keyword>");
                            }

                            sb.Append("</keywords>");
                        }

                        break;
                    case "Abstract":
                        if (!string.IsNullOrEmpty(bib.Abstract))
                        {
                            sb.Append("<abstract><style face=\"normal\" font=\"default\" size=\"100%\">");
                            sb.Append(SecurityElement.Escape(bib.Abstract));
                            sb.Append("</style></abstract>");
                        }

                        break;
                    case "Country":
                        // Country writes a pub-location element. The Place case below writes the
                        // same element name, so a record with both values gets two pub-location
                        // elements.
                        if (!string.IsNullOrEmpty(bib.Country))
                        {
                            sb.Append("<pub-location><style face=\"normal\" font=\"default\" size=\"100%\">");
                            sb.Append(SecurityElement.Escape(bib.Country));
                            sb.Append("</style></pub-location>");
                        }
                        break;
                    case "Version":
                        // Version is a number and is appended without escaping. Only values above
                        // zero are written, as reprint-edition.
                        if (bib.Version != null && bib.Version > 0)
                        {
                            sb.Append("<reprint-edition><style face=\"normal\" font=\"default\" size=\"100%\">");
                            sb.Append(bib.Version);
                            sb.Append("</style></reprint-edition>");
                        }
                        break;
                    case "Place":
                        // Place uses the same element as Country. Which of the two comes first
                        // depends on the property order from reflection.
                        if (!string.IsNullOrEmpty(bib.Place))
                        {
                            sb.Append("<pub-location><style face=\"normal\" font=\"default\" size=\"100%\">");
                            sb.Append(SecurityElement.Escape(bib.Place));
                            sb.Append("</style></pub-location>");
                        }
                        break;
                    case "PublishDate":
                        // PublishDate is written into the edition element, not into the dates
                        // block. It uses the same minimum-date test and default formatting as
                        // PrintDate.
                        if (bib.PublishDate != null && bib.PublishDate.Value > default(DateTime))
                        {
                            sb.Append("<edition><style face=\"normal\" font=\"default\" size=\"100%\">");
                            sb.Append(bib.PublishDate);
                            sb.Append("</style></edition>");
                        }
                        break;
                    case "Language":
                        if (!string.IsNullOrEmpty(bib.Language))
                        {
                            sb.Append("<language><style face=\"normal\" font=\"default\" size=\"100%\">");
                            sb.Append(SecurityElement.Escape(bib.Language));
                            sb.Append("</style></language>");
                        }
                        break;
                    case "Url":
                        if (!string.IsNullOrEmpty(bib.Url))
                        {
                            sb.Append("<urls><related-urls><url><style face=\"normal\" font=\"default\" size=\"100%\">");
                            sb.Append(SecurityElement.Escape(bib.Url));
                            sb.Append("</style></url></related-urls></urls>");
                        }
                        break;
                    case "PageCount":
                        // PageCount is written into the section element, and only when it is above
                        // zero.
                        if (bib.PageCount != null && bib.PageCount > 0)
                        {
                            sb.Append("<section><style face=\"normal\" font=\"default\" size=\"100%\">");
                            sb.Append(bib.PageCount);
                            sb.Append("</style></section>");
                        }
                        break;
                    case "Citations":
                        // Citations is written into the accession-num element, and only when it is
                        // above zero.
                        if (bib.Citations != null && bib.Citations > 0)
                        {
                            sb.Append("<accession-num><style face=\"normal\" font=\"default\" size=\"100%\">");
                            sb.Append(bib.Citations);
                            sb.Append("</style></accession-num>");
                        }
                        break;
                    case "AccessedDate":
                        // AccessedDate uses the same rule as the other dates: it must be later
                        // than DateTime.MinValue to be written, and it is formatted with the
                        // current culture.
                        if (bib.AccessedDate != null && bib.AccessedDate.Value > default(DateTime))
                        {
                            sb.Append("<access-date><style face=\"normal\" font=\"default\" size=\"100%\">");
                            sb.Append(bib.AccessedDate);
                            sb.Append("</style></access-date>");
                        }
                        break;
                    case "CustomString1":
                        // The five custom strings map one to one onto custom1 through custom5.
                        // Each is skipped when it is empty.
                        if (!string.IsNullOrEmpty(bib.CustomString1))
                        {
                            sb.Append("<custom1><style face=\"normal\" font=\"default\" size=\"100%\">");
                            sb.Append(SecurityElement.Escape(bib.CustomString1));
                            sb.Append("</style></custom1>");
                        }
                        break;
                    case "CustomString2":
                        if (!string.IsNullOrEmpty(bib.CustomString2))
                        {
                            sb.Append("<custom2><style face=\"normal\" font=\"default\" size=\"100%\">");
                            sb.Append(SecurityElement.Escape(bib.CustomString2));
                            sb.Append("</style></custom2>");
                        }
                        break;
                    case "CustomString3":
                        if (!string.IsNullOrEmpty(bib.CustomString3))
                        {
                            sb.Append("<custom3><style face=\"normal\" font=\"default\" size=\"100%\">");
                            sb.Append(SecurityElement.Escape(bib.CustomString3));
                            sb.Append("</style></custom3>");
                        }
                        break;
                    case "CustomString4":
                        if (!string.IsNullOrEmpty(bib.CustomString4))
                        {
                            sb.Append("<custom4><style face=\"normal\" font=\"default\" size=\"100%\">");
                            sb.Append(SecurityElement.Escape(bib.CustomString4));
                            sb.Append("</style></custom4>");
                        }
                        break;
                    case "CustomString5":
                        if (!string.IsNullOrEmpty(bib.CustomString5))
                        {
                            sb.Append("<custom5><style face=\"normal\" font=\"default\" size=\"100%\">");
                            sb.Append(SecurityElement.Escape(bib.CustomString5));
                            sb.Append("</style></custom5>");
                        }

                        break;
                    // Properties with no case, including Press and PrintDate when reached by name,
                    // write nothing here.
                    default:
                        break;
                }
            }
        }
    }
}
