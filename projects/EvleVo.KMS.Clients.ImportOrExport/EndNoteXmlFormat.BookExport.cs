/*
 * Writes one book bibliography record as EndNote-style XML elements appended to a caller's
 * StringBuilder. The method walks the record's public properties by reflection. For each property
 * name it recognizes, it reads the matching typed member directly and writes the corresponding
 * element, so element order follows the order reflection reports. Text values pass through
 * SecurityElement.Escape and are wrapped in the same normal/default/100% style element; numbers
 * and dates are appended through their string form without escaping. Null, empty, zero or
 * minimum-date values produce no element, and wrappers such as titles, contributors and dates
 * appear only when at least one child exists.
 */
using System;
using System.Reflection;
using System.Text;
using EvleVo.KMS.Clients.Configuration;
using EvleVo.KMS.Clients.Model;
using EvleVo.KMS.Clients.Resources;
using Ixririo.EvleVo.Model;
using Ixririo.EvleVo.Resources;

namespace EvleVo.KMS.Clients.ImportOrExport
{
    public partial class EndNoteXmlFormat : IImportWithNote, IExport
    {
        /// <summary>
        /// Appends only inner elements and writes no enclosing element of its own; sb is never
        /// cleared, so output lands after whatever the buffer already holds. The method is static
        /// and keeps no state between calls.
        /// </summary>
        private static void ExportBibToString_Book(global::EvleVo.KMS.Clients.Model.Bibliography bib, StringBuilder sb)
        {
            // Reflection only decides which branches run and in what order; values are read
            // through bib's typed properties. A property whose name matches no branch is skipped,
            // and a name listed here that the type lacks never triggers its branch.
            foreach (var pi in bib.GetType().GetProperties())
            {
                if (pi.Name.Equals("Title"))
                {
                    // Both parts are built into locals first so the titles wrapper is written only
                    // when one exists; with neither Title nor ForeignTitle set, nothing is
                    // appended.
                    string s = string.Empty;
                    string s1 = string.Empty;
                    // bib is cast to BaseBibliography here and to
                    // Ixririo.EvleVo.Model.Bibliography further down. Both casts must succeed
                    // for the object passed in, or an InvalidCastException ends the export
                    // partway, with sb already holding the elements written so far.
                    if (!string.IsNullOrEmpty(bib.Title))
                    {
                        s += "<title><style face=\"normal\" font=\"default\" size=\"100%\">";
                        // Escape turns <, >, &, and quote characters into XML entities, so a title
                        // like A & B is written as A &amp; B and cannot break the surrounding
                        // markup.
                        s += System.Security.SecurityElement.Escape(bib.Title);
                        s += "</style></title>";
                    }
                    if (!string.IsNullOrEmpty(bib.ForeignTitle))
                    {
                        s1 += "<translated-title><style face=\"normal\" font=\"default\" size=\"100%\">";
                        s1 += System.Security.SecurityElement.Escape(bib.ForeignTitle);
                        s1 += "</style></translated-title>";
                    }

                    // Title always precedes translated-title inside titles; the else branch covers
                    // a record that has only a foreign title.
                    if (!string.IsNullOrEmpty(s))
                    {
                        sb.Append("<titles>");
                        sb.Append(s);
                        if (!string.IsNullOrEmpty(s1))
                        {
                            sb.Append(s1);
                        }
                        sb.Append("</titles>");
                    }
                    else if (!string.IsNullOrEmpty(s1))
                    {
                        sb.Append("<titles>");
                        sb.Append(s1);
                        sb.Append("</titles>");
                    }
                }
                else if (pi.Name.Equals("Type"))
                {
                    // Written whenever a property named Type exists, with the fixed Book name and
                    // code 6; bib.Type itself is never read, so every record passed here is
                    // labeled a book.
                    sb.Append("<ref-type name=\"Book\">6</ref-type>");
                }
                else if (pi.Name.Equals("Authors"))
                {
                    // All contributor output, including DutyPerson and Media names, sits behind
                    // this check: if Authors is null or empty, neither contributors nor
                    // auth-address is written, even when DutyPerson or Media hold names.
                    if (bib.Authors != null && bib.Authors.Length > 0)
                    {
                        // a1 gathers native names, a2 English names, a3 escaped organizations
                        // joined by semicolons, a4 people split from DutyPerson and a5 those split
                        // from Media; each later gets its own group element.
                        string a1 = string.Empty;
                        string a2 = string.Empty;
                        string a3 = string.Empty;
                        string a4 = string.Empty;
                        string a5 = string.Empty;
                        foreach (Ixririo.EvleVo.Model.Author a in bib.Authors)
                        {
                            // An author with an empty FullName but a FullNameEn still adds to a2,
                            // so the two name lists can differ in length and are not aligned by
                            // position.
                            if (!string.IsNullOrEmpty(a.FullName))
                            {
                                a1 += "<author><style face=\"normal\" font=\"default\" size=\"100%\">";
                                a1 += System.Security.SecurityElement.Escape(a.FullName);
                                a1 += "</style></author>";
                            }
                            if (!string.IsNullOrEmpty(a.FullNameEn))
                            {
                                a2 += "<author><style face=\"normal\" font=\"default\" size=\"100%\">";
                                a2 += System.Security.SecurityElement.Escape(a.FullNameEn);
                                a2 += "</style></author>";
                            }
                            if (!string.IsNullOrEmpty(a.Organization))
                            {
                                // Every organization gets a trailing semicolon, e.g. two authors
                                // at X and Y give X;Y; which the trim further down reduces to X;Y.
                                // Repeated organizations are kept once per author.
                                a3 = a3 + System.Security.SecurityElement.Escape(a.Organization) + ";";
                            }
                        }

                        if (!string.IsNullOrEmpty(bib.DutyPerson))
                        {
                            // Both the ASCII semicolon and the full-width semicolon separate names
                            // and empty pieces are dropped, so X;Y；;Z yields three author
                            // elements; whitespace-only pieces are kept and become blank names.
                            string[] aArray = bib.DutyPerson.Split(new char[] { ';', '；' }, StringSplitOptions.RemoveEmptyEntries);
                            foreach (string ss in aArray)
                            {
                                if (!string.IsNullOrEmpty(ss))
                                {
                                    a4 += "<author><style face=\"normal\" font=\"default\" size=\"100%\">";
                                    a4 += System.Security.SecurityElement.Escape(ss);
                                    a4 += "</style></author>";
                                }
                            }
                        }

                        if (!string.IsNullOrEmpty(bib.Media))
                        {
                            // Media follows the same splitting rule as DutyPerson; its pieces go
                            // to secondary-authors here, while the Media branch further down also
                            // writes the whole string as an edition.
                            string[] aArray = bib.Media.Split(new char[] { ';', '；' }, StringSplitOptions.RemoveEmptyEntries);
                            foreach (string ss in aArray) {
                                if (!string.IsNullOrEmpty(ss))
                                {
                                    a5 += "<author><style face=\"normal\" font=\"default\" size=\"100%\">";
                                    a5 += System.Security.SecurityElement.Escape(ss);
                                    a5 += "</style></author>";
                                }
                            }
                        }

                        // The groups are emitted through a precedence chain keyed on which lists
                        // are non-empty; each branch opens and closes contributors itself so the
                        // tags stay balanced.
                        if (!string.IsNullOrEmpty(a1))
                        {
                            sb.Append("<contributors>");
                            sb.Append("<authors>");
                            sb.Append(a1);
                            sb.Append("</authors>");

                            if (!string.IsNullOrEmpty(a4))
                            {
                                sb.Append("<subsidiary-authors>");
                                sb.Append(a4);
                                sb.Append("</subsidiary-authors>");
                            }

                            if (!string.IsNullOrEmpty(a5))
                            {
                                sb.Append("<secondary-authors>");
                                sb.Append(a5);
                                sb.Append("</secondary-authors>");
                            }

                            // With native names present, translated-authors comes last, after
                            // subsidiary and secondary authors; in the next branch it comes first
                            // instead.
                            if (!string.IsNullOrEmpty(a2))
                            {
                                sb.Append("<translated-authors>");
                                sb.Append(a2);
                                sb.Append("</translated-authors>");
                                sb.Append("</contributors>");
                            }
                            else
                            {
                                sb.Append("</contributors>");
                            }
                        }
                        else if (!string.IsNullOrEmpty(a2))
                        {
                            // Reached only when a1 is empty, so no authors element is written and
                            // the English names lead the group.
                            sb.Append("<contributors>");
                            sb.Append("<translated-authors>");
                            sb.Append(a2);
                            sb.Append("</translated-authors>");

                            if (!string.IsNullOrEmpty(a4))
                            {
                                sb.Append("<subsidiary-authors>");
                                sb.Append(a4);
                                sb.Append("</subsidiary-authors>");
                            }

                            if (!string.IsNullOrEmpty(a5))
                            {
                                sb.Append("<secondary-authors>");
                                sb.Append(a5);
                                sb.Append("</secondary-authors>");
                            }

                            sb.Append("</contributors>");
                        }
                        else if (!string.IsNullOrEmpty(a4))
                        {
                            // Neither name list produced anything, e.g. every Authors entry has
                            // empty names, yet DutyPerson and Media are still exported here.
                            sb.Append("<contributors>");
                            sb.Append("<subsidiary-authors>");
                            sb.Append(a4);
                            sb.Append("</subsidiary-authors>");

                            if (!string.IsNullOrEmpty(a5))
                            {
                                sb.Append("<secondary-authors>");
                                sb.Append(a5);
                                sb.Append("</secondary-authors>");
                            }
                            sb.Append("</contributors>");
                        }
                        else if (!string.IsNullOrEmpty(a5))
                        {
                            // Only Media names exist. When all four lists are empty, no
                            // contributors element appears.
                            sb.Append("<contributors>");
                            sb.Append("<secondary-authors>");
                            sb.Append(a5);
                            sb.Append("</secondary-authors>");
                            sb.Append("</contributors>");
                        }

                        // auth-address is independent of the contributors chain and follows it, so
                        // organizations are exported even when no author name was.
                        if (!string.IsNullOrEmpty(a3))
                        {
                            sb.Append("<auth-address><style face=\"normal\" font=\"default\" size=\"100%\">");
                            // Trim removes semicolons from both ends only; interior separators
                            // between organizations stay.
                            sb.Append(a3.Trim(';'));
                            sb.Append("</style></auth-address>");
                        }
                    }
                }
                else if (pi.Name.Equals("Comments"))
                {
                    if (!string.IsNullOrEmpty(bib.Comments))
                    {
                        // Comments are exported as research-notes.
                        sb.Append("<research-notes><style face=\"normal\" font=\"default\" size=\"100%\">");
                        sb.Append(System.Security.SecurityElement.Escape(bib.Comments));
                        sb.Append("</style></research-notes>");
                    }
                }
                else if (pi.Name.Equals("ISSN"))
                {
                    if (!string.IsNullOrEmpty(bib.ISSN))
                    {
                        // The ISSN value is written into the isbn element, so whatever identifier
                        // this field holds lands in the ISBN slot.
                        sb.Append("<isbn><style face=\"normal\" font=\"default\" size=\"100%\">");
                        sb.Append(System.Security.SecurityElement.Escape(bib.ISSN));
                        sb.Append("</style></isbn>");
                    }
                }
                else if (pi.Name.Equals("Year"))
                {
                    // s1 holds the year and s2 the print date so the dates wrapper appears only
                    // when one of them exists; year always precedes pub-dates.
                    string s1 = string.Empty;
                    string s2 = string.Empty;
                    // The > 0 test drops zero or negative years; a lifted comparison on a null
                    // Year is already false, so the two tests agree.
                    if (bib.Year != null && bib.Year > 0)
                    {
                        s1 += "<year><style face=\"normal\" font=\"default\" size=\"100%\">";
                        // Concatenation calls ToString, so the year appears as plain digits with
                        // no separators or styling.
                        s1 += bib.Year;
                        s1 += "</style></year>";
                    }

                    // DateTime.MinValue counts as unset; any later value is written.
                    if (bib.PrintDate != null && bib.PrintDate > DateTime.MinValue)
                    {
                        s2 += "<pub-dates><date><style face=\"normal\" font=\"default\" size=\"100%\">";
                        // The date goes through DateTime's default ToString for the current
                        // culture, which includes the time, so the exported text varies with
                        // regional settings.
                        s2 += bib.PrintDate;
                        s2 += "</style></date></pub-dates>";
                    }

                    if (!string.IsNullOrEmpty(s1))
                    {
                        sb.Append("<dates>");
                        sb.Append(s1);
                        if (!string.IsNullOrEmpty(s2))
                        {
                            sb.Append(s2);
                            sb.Append("</dates>");
                        }
                        else
                        {
                            sb.Append("</dates>");
                        }
                    }
                    else if (!string.IsNullOrEmpty(s2))
                    {
                        sb.Append("<dates>");
                        sb.Append(s2);
                        sb.Append("</dates>");
                    }
                }
                else if (pi.Name.Equals("Volume"))
                {
                    if (!string.IsNullOrEmpty(bib.Volume))
                    {
                        // Volume, like most text fields, is written only when non-empty and always
                        // escaped.
                        sb.Append("<volume><style face=\"normal\" font=\"default\" size=\"100%\">");
                        sb.Append(System.Security.SecurityElement.Escape(bib.Volume));
                        sb.Append("</style></volume>");
                    }
                }
                else if (pi.Name.Equals("Issue"))
                {
                    if (!string.IsNullOrEmpty(bib.Issue))
                    {
                        // Issue is exported as number.
                        sb.Append("<number><style face=\"normal\" font=\"default\" size=\"100%\">");
                        sb.Append(System.Security.SecurityElement.Escape(bib.Issue));
                        sb.Append("</style></number>");
                    }
                }
                else if (pi.Name.Equals("PageScope"))
                {
                    if (!string.IsNullOrEmpty(bib.PageScope))
                    {
                        // PageScope is exported as section; PageCount goes to pages further down.
                        sb.Append("<section><style face=\"normal\" font=\"default\" size=\"100%\">");
                        sb.Append(System.Security.SecurityElement.Escape(bib.PageScope));
                        sb.Append("</style></section>");
                    }
                }
                else if (pi.Name.Equals("DOI"))
                {
                    if (!string.IsNullOrEmpty(bib.DOI))
                    {
                        // DOI is exported as electronic-resource-num.
                        sb.Append("<electronic-resource-num><style face=\"normal\" font=\"default\" size=\"100%\">");
                        sb.Append(System.Security.SecurityElement.Escape(bib.DOI));
                        sb.Append("</style></electronic-resource-num>");
                    }
                }
                else if (pi.Name.Equals("Keywords"))
                {
                    // Only a null or zero-length array skips the block; each entry, including an
                    // empty string, becomes its own keyword element.
                    if (bib.Keywords != null && bib.Keywords.Length > 0)
                    {
                        sb.Append("<keywords>");
                        foreach (string word in bib.Keywords)
                        {
                            sb.Append("<keyword>");
                            sb.Append("<style face=\"normal\" font=\"default\" size=\"100%\">");
                            sb.Append(System.Security.SecurityElement.Escape(word));
                            sb.Append("</style>");
                            sb.Append("</keyword>");
                        }
                        sb.Append("</keywords>");
                    }
                }
                else if (pi.Name.Equals("Abstract"))
                {
                    if (!string.IsNullOrEmpty(bib.Abstract))
                    {
                        // The abstract is escaped like every other text field, so any markup it
                        // contains is written as literal text.
                        sb.Append("<abstract><style face=\"normal\" font=\"default\" size=\"100%\">");
                        sb.Append(System.Security.SecurityElement.Escape(bib.Abstract));
                        sb.Append("</style></abstract>");
                    }
                }
                else if (pi.Name.Equals("Version"))
                {
                    // Version is exported as reprint-edition only when positive, as plain digits.
                    if (bib.Version != null && bib.Version > 0)
                    {
                        sb.Append("<reprint-edition><style face=\"normal\" font=\"default\" size=\"100%\">");
                        sb.Append(bib.Version);
                        sb.Append("</style></reprint-edition>");
                    }
                }
                else if (pi.Name.Equals("Press"))
                {
                    if (!string.IsNullOrEmpty(bib.Press))
                    {
                        // Press is exported as publisher.
                        sb.Append("<publisher><style face=\"normal\" font=\"default\" size=\"100%\">");
                        sb.Append(System.Security.SecurityElement.Escape(bib.Press));
                        sb.Append("</style></publisher>");
                    }
                }
                else if (pi.Name.Equals("Place"))
                {
                    if (!string.IsNullOrEmpty(bib.Place))
                    {
                        // Place is exported as pub-location.
                        sb.Append("<pub-location><style face=\"normal\" font=\"default\" size=\"100%\">");
                        sb.Append(System.Security.SecurityElement.Escape(bib.Place));
                        sb.Append("</style></pub-location>");
                    }
                }
                else if (pi.Name.Equals("PublishDate"))
                {
                    // PublishDate and Media both write an edition element, so a record with both
                    // set gets two, in property order; the date uses the same culture-dependent
                    // formatting as PrintDate.
                    if (bib.PublishDate != null && bib.PublishDate > DateTime.MinValue)
                    {
                        sb.Append("<edition><style face=\"normal\" font=\"default\" size=\"100%\">");
                        sb.Append(bib.PublishDate);
                        sb.Append("</style></edition>");
                    }
                }
                else if (pi.Name.Equals("Media"))
                {
                    if (!string.IsNullOrEmpty(bib.Media))
                    {
                        // Here Media is written whole and unsplit, semicolons included, unlike the
                        // split names in the Authors branch.
                        sb.Append("<edition><style face=\"normal\" font=\"default\" size=\"100%\">");
                        sb.Append(System.Security.SecurityElement.Escape(bib.Media));
                        sb.Append("</style></edition>");
                    }
                }
                else if (pi.Name.Equals("Language"))
                {
                    if (!string.IsNullOrEmpty(bib.Language))
                    {
                        // Language is written as given, with no mapping to codes.
                        sb.Append("<language><style face=\"normal\" font=\"default\" size=\"100%\">");
                        sb.Append(System.Security.SecurityElement.Escape(bib.Language));
                        sb.Append("</style></language>");
                    }
                }
                else if (pi.Name.Equals("Url"))
                {
                    if (!string.IsNullOrEmpty(bib.Url))
                    {
                        // A single Url is nested three levels as urls, related-urls and url;
                        // escaping turns an ampersand in a query string into &amp;.
                        sb.Append("<urls><related-urls><url><style face=\"normal\" font=\"default\" size=\"100%\">");
                        sb.Append(System.Security.SecurityElement.Escape(bib.Url));
                        sb.Append("</style></url></related-urls></urls>");
                    }
                }
                else if (pi.Name.Equals("PageCount"))
                {
                    if (bib.PageCount != null && bib.PageCount > 0)
                    {
                        // PageCount is written as one number, not a range.
                        sb.Append("<pages><style face=\"normal\" font=\"default\" size=\"100%\">");
                        sb.Append(bib.PageCount);
                        sb.Append("</style></pages>");
                    }
                }
                else if (pi.Name.Equals("Citations"))
                {
                    if (bib.Citations != null && bib.Citations > 0)
                    {
                        // The numeric Citations count is exported as accession-num, only when
                        // positive.
                        sb.Append("<accession-num><style face=\"normal\" font=\"default\" size=\"100%\">");
                        sb.Append(bib.Citations);
                        sb.Append("</style></accession-num>");
                    }
                }
                else if (pi.Name.Equals("AccessedDate"))
                {
                    if (bib.AccessedDate != null && bib.AccessedDate > DateTime.MinValue)
                    {
                        // The access date uses the same culture-dependent formatting, time
                        // included, as the other dates.
                        sb.Append("<access-date><style face=\"normal\" font=\"default\" size=\"100%\">");
                        sb.Append(bib.AccessedDate);
                        sb.Append("</style></access-date>");
                    }
                }
                else if (pi.Name.Equals("CustomString1"))
                {
                    if (!string.IsNullOrEmpty(bib.CustomString1))
                    {
                        // The five custom strings map by number to custom1 through custom5, each
                        // written only when non-empty.
                        sb.Append("<custom1><style face=\"normal\" font=\"default\" size=\"100%\">");
                        sb.Append(System.Security.SecurityElement.Escape(bib.CustomString1));
                        sb.Append("</style></custom1>");
                    }
                }
                else if (pi.Name.Equals("CustomString2"))
                {
                    if (!string.IsNullOrEmpty(bib.CustomString2))
                    {
                        sb.Append("<custom2><style face=\"normal\" font=\"default\" size=\"100%\">");
                        sb.Append(System.Security.SecurityElement.Escape(bib.CustomString2));
                        sb.Append("</style></custom2>");
                    }
                }
                else if (pi.Name.Equals("CustomString3"))
                {
                    if (!string.IsNullOrEmpty(bib.CustomString3))
                    {
                        sb.Append("<custom3><style face=\"normal\" font=\"default\" size=\"100%\">");
                        sb.Append(System.Security.SecurityElement.Escape(bib.CustomString3));
                        sb.Append("</style></custom3>");
                    }
                }
                else if (pi.Name.Equals("CustomString4"))
                {
                    if (!string.IsNullOrEmpty(bib.CustomString4))
                    {
                        sb.Append("<custom4><style face=\"normal\" font=\"default\" size=\"100%\">");
                        sb.Append(System.Security.SecurityElement.Escape(bib.CustomString4));
                        sb.Append("</style></custom4>");
                    }
                }
                else if (pi.Name.Equals("CustomString5"))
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
