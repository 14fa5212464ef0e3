/*
 * Serializes one Bibliography record into EndNote-style XML fragments for the ancient-text
 * reference type, appending them to a StringBuilder the caller supplies. ExportBibToString_Ancient
 * walks the record's public properties by reflection and dispatches on each property name. A name
 * it recognises emits one element, or none when the value is empty or not positive. Names it does
 * not match emit nothing. Text values pass through SecurityElement.Escape, while numbers and dates
 * are appended in their default string form. Title, Authors and Year each also write companion
 * fields (ForeignTitle; DutyPerson and organizations; PrintDate), so those fields have no branch
 * of their own.
 */
#region Using Directives
using System;
using System.Text;
using EvleVo.KMS.Clients.Resources;
using EvleVo.KMS.Clients.Model;
#endregion

namespace EvleVo.KMS.Clients.ImportOrExport
{
    /// <summary>
    /// EndNote xml格式参考文献操作
    /// </summary>
    public partial class EndNoteXmlFormat : IImportWithNote, IExport
    {
        #region Export

        /// <summary>
        /// Appends fragments to sb and returns nothing. Element order follows the order in which
        /// reflection returns the properties, not a fixed schema order. bib must be non-null, since
        /// GetType() is called on it before any check. Each branch ends with continue, so a
        /// property is handled by at most one branch, and a name that matches no branch adds
        /// nothing.
        /// </summary>
        private static void ExportBibToString_Ancient(Bibliography bib, StringBuilder sb)
        {
            // foreach properties，反射获取属性值，匹配Attr；特殊情况特殊处理；
            foreach (var oProperty in bib.GetType().GetProperties())
            {
                // Both title fragments are built before anything is appended, so one shared
                // <titles> wrapper can be opened only when at least one exists. For example, Title
                // empty and ForeignTitle "X" gives
                // <titles><translated-title>…X…</translated-title></titles>, and both empty gives
                // no titles element at all.
                if (oProperty.Name.Equals("Title"))
                {
                    string title = string.Empty;
                    string translatedTitle = string.Empty;
                    if (!string.IsNullOrEmpty(bib.Title))
                    {
                        title += "<title><style face=\"normal\" font=\"default\" size=\"100%\">";
                        // Escape replaces <, >, &, quote and apostrophe with entities, so free
                        // text cannot break the surrounding markup.
                        title += System.Security.SecurityElement.Escape(bib.Title);
                        title += "</style></title>";
                    }
                    if (!string.IsNullOrEmpty(bib.ForeignTitle))
                    {
                        translatedTitle += "<translated-title><style face=\"normal\" font=\"default\" size=\"100%\">";
                        translatedTitle += System.Security.SecurityElement.Escape(bib.ForeignTitle);
                        translatedTitle += "</style></translated-title>";
                    }
                    if (!string.IsNullOrEmpty(title))
                    {
                        sb.Append("<titles>");
                        sb.Append(title);
                        if (!string.IsNullOrEmpty(translatedTitle))
                        {
                            sb.Append(translatedTitle);
                        }
                        sb.Append("</titles>");
                    }
                    else
                    {
                        if (!string.IsNullOrEmpty(translatedTitle))
                        {
                            sb.Append("<titles>");
                            sb.Append(translatedTitle);
                            sb.Append("</titles>");
                        }
                    }
                    continue;
                }
                // The value of the Type property is never read: this exporter always writes the
                // same ref-type number and name, so every record goes out as the ancient-text type
                // whatever its own Type holds.
                if (oProperty.Name.Equals("Type"))
                {
                    sb.Append("<ref-type name=\"Ancient Text\">51</ref-type>");
                    continue;
                }
                if (oProperty.Name.Equals("Authors"))
                {
                    // A null or empty Authors array skips the whole branch, including DutyPerson.
                    // A record with a duty person but no author entries therefore gets no
                    // contributors element.
                    if (bib.Authors != null && bib.Authors.Length > 0)
                    {
                        string authorString = string.Empty;
                        string translateAuthorString = string.Empty;
                        string organizationString = string.Empty;
                        string dutyPersonString = string.Empty;
                        // Each author field is collected independently. An author with only
                        // FullNameEn lands only in the translated list, so the native and
                        // translated lists need not line up position by position.
                        foreach (var author in bib.Authors)
                        {
                            if (!string.IsNullOrEmpty(author.FullName))
                            {
                                authorString += "<author><style face=\"normal\" font=\"default\" size=\"100%\">";
                                authorString += System.Security.SecurityElement.Escape(author.FullName);
                                authorString += "</style></author>";
                            }
                            if (!string.IsNullOrEmpty(author.FullNameEn))
                            {
                                translateAuthorString += "<author><style face=\"normal\" font=\"default\" size=\"100%\">";
                                translateAuthorString += System.Security.SecurityElement.Escape(author.FullNameEn);
                                translateAuthorString += "</style></author>";
                            }
                            if (!string.IsNullOrEmpty(author.Organization))
                            {
                                // Every organization is followed by ';', for example "A" and "B"
                                // build "A;B;". The Trim further down strips the trailing
                                // separator to give "A;B". It also removes any semicolons at the
                                // very start or end of the joined text.
                                organizationString += System.Security.SecurityElement.Escape(author.Organization) + ";";
                            }
                        }
                        if (!string.IsNullOrEmpty(bib.DutyPerson))
                        {
                            dutyPersonString += "<author><style face=\"normal\" font=\"default\" size=\"100%\">";
                            dutyPersonString += System.Security.SecurityElement.Escape(bib.DutyPerson);
                            dutyPersonString += "</style></author>";
                        }
                        // The contributors wrapper is assembled from whichever lists are
                        // non-empty. When native authors exist, the duty-person list follows them
                        // and comes before the translated list. When only translated authors
                        // exist, the duty-person list comes after the translated list.
                        if (!string.IsNullOrEmpty(authorString))
                        {
                            sb.Append("<contributors>");
                            sb.Append("<authors>");
                            sb.Append(authorString);
                            sb.Append("</authors>");
                            if (!string.IsNullOrEmpty(dutyPersonString))
                            {
                                sb.Append("<secodary-authors>");
                                sb.Append(dutyPersonString);
                                sb.Append("</secodary-authors>");
                            }
                            if (!string.IsNullOrEmpty(translateAuthorString))
                            {
                                sb.Append("<translated-authors>");
                                sb.Append(translateAuthorString);
                                sb.Append("</translated-authors>");
                                // The closing contributors tag appears in both branches, so
                                // exactly one close follows the opening tag written above
                                // whichever path runs.
                                sb.Append("</contributors>");
                            }
                            else
                            {
                                sb.Append("</contributors>");
                            }
                        }
                        else
                        {
                            // With no native author names, the wrapper is opened here only if a
                            // translated or duty-person list exists. Otherwise no contributors
                            // element is written.
                            if (!string.IsNullOrEmpty(translateAuthorString))
                            {
                                sb.Append("<contributors>");
                                sb.Append("<translated-authors>");
                                sb.Append(translateAuthorString);
                                sb.Append("</translated-authors>");
                                if (!string.IsNullOrEmpty(dutyPersonString))
                                {
                                    sb.Append("<secodary-authors>");
                                    sb.Append(dutyPersonString);
                                    sb.Append("</secodary-authors>");
                                }
                                sb.Append("</contributors>");
                            }
                            else
                            {
                                if (!string.IsNullOrEmpty(dutyPersonString))
                                {
                                    sb.Append("<contributors>");
                                    sb.Append("<secodary-authors>");
                                    sb.Append(dutyPersonString);
                                    sb.Append("</secodary-authors>");
                                    sb.Append("</contributors>");
                                }
                            }
                        }
                        // The address element is written after the contributors block and does not
                        // depend on any name having been written. Organizations alone still
                        // produce it.
                        if (!string.IsNullOrEmpty(organizationString))
                        {
                            sb.Append("<auth-address><style face=\"normal\" font=\"default\" size=\"100%\">");
                            sb.Append(organizationString.Trim(';'));
                            sb.Append("</style></auth-address>");
                        }
                    }
                    continue;
                }
                // Comments are exported as research notes, escaped like the other free-text fields
                // and omitted when null or empty.
                if (oProperty.Name.Equals("Comments"))
                {
                    if (!string.IsNullOrEmpty(bib.Comments))
                    {
                        sb.Append("<research-notes><style face=\"normal\" font=\"default\" size=\"100%\">");
                        sb.Append(System.Security.SecurityElement.Escape(bib.Comments));
                        sb.Append("</style></research-notes>");
                    }
                    continue;
                }
                // Media becomes the full title inside a periodical element, and nothing is written
                // when it is null or empty.
                if (oProperty.Name.Equals("Media"))
                {
                    if (!string.IsNullOrEmpty(bib.Media))
                    {
                        sb.Append("<periodical><full-title><style face=\"normal\" font=\"default\" size=\"100%\">");
                        sb.Append(System.Security.SecurityElement.Escape(bib.Media));
                        sb.Append("</style></full-title></periodical>");
                    }
                    continue;
                }
                // The ISSN value is written into the isbn element; there is no separate ISSN
                // element in this output.
                if (oProperty.Name.Equals("ISSN"))
                {
                    if (!string.IsNullOrEmpty(bib.ISSN))
                    {
                        sb.Append("<isbn><style face=\"normal\" font=\"default\" size=\"100%\">");
                        sb.Append(System.Security.SecurityElement.Escape(bib.ISSN));
                        sb.Append("</style></isbn>");
                    }
                    continue;
                }
                // Year and PrintDate share one dates wrapper, built the same way as the titles. A
                // null or non-positive Year is skipped, because the comparison with 0 is false for
                // null. For example, Year 0 with a PrintDate set gives
                // <dates><pub-dates>…</pub-dates></dates>.
                if (oProperty.Name.Equals("Year"))  //Year,PrintDate
                {
                    string year = string.Empty;
                    string printDate = string.Empty;
                    if (bib.Year != null && bib.Year > 0)
                    {
                        year += "<year><style face=\"normal\" font=\"default\" size=\"100%\">";
                        year += bib.Year;
                        year += "</style></year>";
                    }
                    // A date equal to DateTime.MinValue (the default) counts as unset.
                    // Concatenating the date uses DateTime's default ToString, so the text follows
                    // the current thread culture.
                    if (bib.PrintDate != null && bib.PrintDate > default(DateTime))
                    {
                        printDate += "<pub-dates><date><style face=\"normal\" font=\"default\" size=\"100%\">";
                        printDate += bib.PrintDate;
                        printDate += "</style></date></pub-dates>";
                    }
                    // When a year exists, the print date is placed after it inside the same
                    // wrapper. Either branch closes dates exactly once.
                    if (!string.IsNullOrEmpty(year))
                    {
                        sb.Append("<dates>");
                        sb.Append(year);
                        if (!string.IsNullOrEmpty(printDate))
                        {
                            sb.Append(printDate);
                            sb.Append("</dates>");
                        }
                        else
                        {
                            sb.Append("</dates>");
                        }
                    }
                    else
                    {
                        if (!string.IsNullOrEmpty(printDate))
                        {
                            sb.Append("<dates>");
                            sb.Append(printDate);
                            sb.Append("</dates>");
                        }
                    }
                    continue;
                }
                // Volume is emitted as escaped text only when non-empty; no numeric check is
                // applied.
                if (oProperty.Name.Equals("Volume"))
                {
                    if (!string.IsNullOrEmpty(bib.Volume))
                    {
                        sb.Append("<volume><style face=\"normal\" font=\"default\" size=\"100%\">");
                        sb.Append(System.Security.SecurityElement.Escape(bib.Volume));
                        sb.Append("</style></volume>");
                    }
                    continue;
                }
                // Issue maps to the number element.
                if (oProperty.Name.Equals("Issue"))
                {
                    if (!string.IsNullOrEmpty(bib.Issue))
                    {
                        sb.Append("<number><style face=\"normal\" font=\"default\" size=\"100%\">");
                        sb.Append(System.Security.SecurityElement.Escape(bib.Issue));
                        sb.Append("</style></number>");
                    }
                    continue;
                }
                // PageScope, the page range text, maps to the pages element unchanged apart from
                // escaping.
                if (oProperty.Name.Equals("PageScope"))
                {
                    if (!string.IsNullOrEmpty(bib.PageScope))
                    {
                        sb.Append("<pages><style face=\"normal\" font=\"default\" size=\"100%\">");
                        sb.Append(System.Security.SecurityElement.Escape(bib.PageScope));
                        sb.Append("</style></pages>");
                    }
                    continue;
                }
                // DOI goes into electronic-resource-num and is escaped but not otherwise
                // validated.
                if (oProperty.Name.Equals("DOI"))
                {
                    if (!string.IsNullOrEmpty(bib.DOI))
                    {
                        sb.Append("<electronic-resource-num><style face=\"normal\" font=\"default\" size=\"100%\">");
                        sb.Append(System.Security.SecurityElement.Escape(bib.DOI));
                        sb.Append("</style></electronic-resource-num>");
                    }
                    continue;
                }
                if (oProperty.Name.Equals("Keywords"))
                {
                    // A null or zero-length array writes no keywords wrapper. Otherwise every
                    // entry becomes its own keyword element. Entries are not filtered, so an empty
                    // string still yields an empty keyword.
                    if (bib.Keywords != null && bib.Keywords.Length > 0)
                    {
                        sb.Append("<keywords>");
                        foreach (var keyword in bib.Keywords)
                        {
                            sb.Append("<keyword>");
                            sb.Append("<style face=\"normal\" font=\"default\" size=\"100%\">");
                            sb.Append(System.Security.SecurityElement.Escape(keyword));
                            sb.Append("</style>");
                            sb.Append("</keyword>");
                        }
                        sb.Append("</keywords>");
                    }
                    continue;
                }
                if (oProperty.Name.Equals("Abstract"))
                {
                    if (!string.IsNullOrEmpty(bib.Abstract))
                    {
                        sb.Append("<abstract><style face=\"normal\" font=\"default\" size=\"100%\">");
                        sb.Append(System.Security.SecurityElement.Escape(bib.Abstract));
                        sb.Append("</style></abstract>");
                    }
                    continue;
                }
                // Version is numeric and written only when positive; the value appears in the
                // reprint-edition element in its default string form.
                if (oProperty.Name.Equals("Version"))
                {
                    if (bib.Version != null && bib.Version > 0)
                    {
                        sb.Append("<reprint-edition><style face=\"normal\" font=\"default\" size=\"100%\">");
                        sb.Append(bib.Version);
                        sb.Append("</style></reprint-edition>");
                    }
                    continue;
                }
                // Press maps to publisher and is skipped when null or empty.
                if (oProperty.Name.Equals("Press"))
                {
                    if (!string.IsNullOrEmpty(bib.Press))
                    {
                        sb.Append("<publisher><style face=\"normal\" font=\"default\" size=\"100%\">");
                        sb.Append(System.Security.SecurityElement.Escape(bib.Press));
                        sb.Append("</style></publisher>");
                    }
                    continue;
                }
                // Place maps to pub-location and follows the same empty check and escaping as the
                // other text fields.
                if (oProperty.Name.Equals("Place"))
                {
                    if (!string.IsNullOrEmpty(bib.Place))
                    {
                        sb.Append("<pub-location><style face=\"normal\" font=\"default\" size=\"100%\">");
                        sb.Append(System.Security.SecurityElement.Escape(bib.Place));
                        sb.Append("</style></pub-location>");
                    }
                    continue;
                }
                // PublishDate is written into the edition element, not a dates element. As with
                // PrintDate, the default DateTime value is skipped and the text uses the current
                // culture.
                if (oProperty.Name.Equals("PublishDate"))
                {
                    if (bib.PublishDate != null && bib.PublishDate > default(DateTime))
                    {
                        sb.Append("<edition><style face=\"normal\" font=\"default\" size=\"100%\">");
                        sb.Append(bib.PublishDate);
                        sb.Append("</style></edition>");
                    }
                    continue;
                }
                // Language is copied as escaped text with no normalisation of its form.
                if (oProperty.Name.Equals("Language"))
                {
                    if (!string.IsNullOrEmpty(bib.Language))
                    {
                        sb.Append("<language><style face=\"normal\" font=\"default\" size=\"100%\">");
                        sb.Append(System.Security.SecurityElement.Escape(bib.Language));
                        sb.Append("</style></language>");
                    }
                    continue;
                }
                // A single Url is nested three levels deep (urls, related-urls, url). Only one
                // link can be exported per record.
                if (oProperty.Name.Equals("Url"))
                {
                    if (!string.IsNullOrEmpty(bib.Url))
                    {
                        sb.Append("<urls><related-urls><url><style face=\"normal\" font=\"default\" size=\"100%\">");
                        sb.Append(System.Security.SecurityElement.Escape(bib.Url));
                        sb.Append("</style></url></related-urls></urls>");
                    }
                    continue;
                }
                // PageCount is written into the section element only when positive, so null or
                // zero produces nothing.
                if (oProperty.Name.Equals("PageCount")) // 页数
                {
                    if (bib.PageCount != null && bib.PageCount > 0)
                    {
                        sb.Append("<section><style face=\"normal\" font=\"default\" size=\"100%\">");
                        sb.Append(bib.PageCount);
                        sb.Append("</style></section>");
                    }
                    continue;
                }
                // Citations maps to accession-num and uses the same positive-only rule, so a count
                // of zero is omitted rather than written as 0.
                if (oProperty.Name.Equals("Citations"))
                {
                    if (bib.Citations != null && bib.Citations > 0)
                    {
                        sb.Append("<accession-num><style face=\"normal\" font=\"default\" size=\"100%\">");
                        sb.Append(bib.Citations);
                        sb.Append("</style></accession-num>");
                    }
                    continue;
                }
                // AccessedDate uses the same MinValue-as-unset rule and culture-dependent
                // formatting as the other dates.
                if (oProperty.Name.Equals("AccessedDate")) // AccessedDate
                {
                    if (bib.AccessedDate != null && bib.AccessedDate > default(DateTime))
                    {
                        sb.Append("<access-date><style face=\"normal\" font=\"default\" size=\"100%\">");
                        sb.Append(bib.AccessedDate);
                        sb.Append("</style></access-date>");
                    }
                    continue;
                }
                // The five custom strings map one-to-one onto custom1 through custom5, each
                // checked and escaped independently, so any subset may appear.
                if (oProperty.Name.Equals("CustomString1"))
                {
                    if (!string.IsNullOrEmpty(bib.CustomString1))
                    {
                        sb.Append("<custom1><style face=\"normal\" font=\"default\" size=\"100%\">");
                        sb.Append(System.Security.SecurityElement.Escape(bib.CustomString1));
                        sb.Append("</style></custom1>");
                    }
                    continue;
                }
                // CustomString2 maps to custom2 and is skipped when null or empty.
                if (oProperty.Name.Equals("CustomString2"))
                {
                    if (!string.IsNullOrEmpty(bib.CustomString2))
                    {
                        sb.Append("<custom2><style face=\"normal\" font=\"default\" size=\"100%\">");
                        sb.Append(System.Security.SecurityElement.Escape(bib.CustomString2));
                        sb.Append("</style></custom2>");
                    }
                    continue;
                }
                // CustomString3 maps to custom3 under the same rule.
                if (oProperty.Name.Equals("CustomString3"))
                {
                    if (!string.IsNullOrEmpty(bib.CustomString3))
                    {
                        sb.Append("<custom3><style face=\"normal\" font=\"default\" size=\"100%\">");
                        sb.Append(System.Security.SecurityElement.Escape(bib.CustomString3));
                        sb.Append("</style></custom3>");
                    }
                    continue;
                }
                // CustomString4 maps to custom4 under the same rule.
                if (oProperty.Name.Equals("CustomString4"))
                {
                    if (!string.IsNullOrEmpty(bib.CustomString4))
                    {
                        sb.Append("<custom4><style face=\"normal\" font=\"default\" size=\"100%\">");
                        sb.Append(System.Security.SecurityElement.Escape(bib.CustomString4));
                        sb.Append("</style></custom4>");
                    }
                    continue;
                }
                // CustomString5 is the last mapped name. Any property after it that matched no
                // branch adds nothing to the builder.
                if (oProperty.Name.Equals("CustomString5"))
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
        #endregion
    }
}
