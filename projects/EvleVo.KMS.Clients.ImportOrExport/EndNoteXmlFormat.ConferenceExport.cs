/*
 * Builds the XML for one conference-paper record by appending child elements to a StringBuilder
 * the caller supplies. ExportBibToString_Conference walks the public properties of the record
 * through reflection and switches on each property name. Each recognized name appends its element
 * at the point reflection lists that property; unmatched names append nothing. Empty strings, null
 * or non-positive numbers and dates not later than DateTime.MinValue produce no element. Text
 * values are passed through SecurityElement.Escape and wrapped in a fixed style element. The
 * Title, Authors and Year cases read several related members and merge them into one grouped
 * element.
 */
using System;
using System.Text;
using EvleVo.KMS.Clients.Model;
using EvleVo.KMS.Clients.Resources;
using System.Xml.Schema;
using EvleVo.KMS.Clients.Model;

namespace EvleVo.KMS.Clients.ImportOrExport
{
    public partial class EndNoteXmlFormat : IImportWithNote, IExport
    {
        /// <summary>
        /// Appends to sb in place and returns nothing. It writes no enclosing record element of its
        /// own, so whatever opens and closes the record has to surround this call. bib.GetType() is
        /// called first, so a null bib throws before anything is appended.
        /// </summary>
        private static void ExportBibToString_Conference(Bibliography bib, StringBuilder sb)
        {
            // Element order in the output follows the order in which reflection returns the
            // properties, not the order of the cases below. Media, ForeignTitle, DutyPerson and
            // PrintDate are read inside the Title, Authors and Year cases, so they need no case of
            // their own.
            foreach (var p in bib.GetType().GetProperties())
            {
                // Matching is by the literal property name, so a renamed property falls through to
                // the default case and is no longer exported.
                switch (p.Name)
                {
                    case "Title":
                        // Each title piece is built in its own buffer before anything is written,
                        // so the titles wrapper can be emitted only when at least one piece is
                        // non-empty.
                        string bibTitle = string.Empty;
                        string bibFTitle = string.Empty;
                        string bibMedia = string.Empty;
                        if (!string.IsNullOrEmpty(bib.Title))
                        {
                            bibTitle += "<title><style face=\"normal\" font=\"default\" size=\"100%\">";
                            bibTitle += System.Security.SecurityElement.Escape(bib.Title);
                            bibTitle += "</style></title>";
                        }
                        if (!string.IsNullOrEmpty(bib.Media))
                        {
                            bibMedia += "<secondary-title><style face=\"normal\" font=\"default\" size=\"100%\">";
                            bibMedia += System.Security.SecurityElement.Escape(bib.Media);
                            bibMedia += "</style></secondary-title>";
                        }
                        if (!string.IsNullOrEmpty(bib.ForeignTitle))
                        {
                            bibFTitle += "<translated-title><style face=\"normal\" font=\"default\" size=\"100%\">";
                            bibFTitle += System.Security.SecurityElement.Escape(bib.ForeignTitle);
                            bibFTitle += "</style></translated-title>";
                        }

                        // Whichever pieces exist are always written in the order title,
                        // secondary-title, translated-title, with missing ones left out. For
                        // example, an empty Title with Media "M" and ForeignTitle "F" yields
                        // titles containing only the secondary-title M followed by the
                        // translated-title F.
                        if (!string.IsNullOrEmpty(bibTitle))
                        {
                            sb.Append("<titles>");
                            sb.Append(bibTitle);
                            if (!string.IsNullOrEmpty(bibMedia))
                            {
                                sb.Append(bibMedia);
                                if (!string.IsNullOrEmpty(bibFTitle))
                                {
                                    sb.Append(bibFTitle);
                                }
                            }
                            else if (!string.IsNullOrEmpty(bibFTitle))
                            {
                                sb.Append(bibFTitle);
                            }
                            sb.Append("</titles>");
                        }
                        else if (!string.IsNullOrEmpty(bibMedia))
                        {
                            sb.Append("<titles>");
                            sb.Append(bibMedia);
                            if (!string.IsNullOrEmpty(bibFTitle))
                            {
                                sb.Append(bibFTitle);
                            }
                            sb.Append("</titles>");
                        }
                        else if (!string.IsNullOrEmpty(bibFTitle))
                        {
                            sb.Append("<titles>");
                            sb.Append(bibFTitle);
                            sb.Append("</titles>");
                        }
                        break;
                    case "Type":
                        // Written for every record whose type has a Type property, without reading
                        // that property's value, so the fixed number and name always go out
                        // together.
                        sb.Append("<ref-type name=\"Conference Paper\">47</ref-type>");
                        break;
                    case "Authors":
                        // When Authors is null or empty, the whole case writes nothing, including
                        // the DutyPerson secondary authors and the organization address. Those two
                        // are therefore exported only when there is at least one author.
                        if (bib.Authors != null && bib.Authors.Length > 0)
                        {
                            // The buffers hold the native-name authors, the English-name authors,
                            // the organizations and the DutyPerson entries. Each is built in full
                            // before any decision about the contributors wrapper is made.
                            string bibAu = string.Empty;
                            string bibFu = string.Empty;
                            string bibOg = string.Empty;
                            string bibDP = string.Empty;
                            // Each author feeds each buffer independently. An author with only
                            // FullName set adds to bibAu alone, while one with both names appears
                            // in both the authors and the translated-authors lists.
                            foreach (Ixririo.EvleVo.Model.Author au in bib.Authors)
                            {

                                if (!string.IsNullOrEmpty(au.FullName))
                                {
                                    bibAu += "<author><style face=\"normal\" font=\"default\" size=\"100%\">";
                                    bibAu += System.Security.SecurityElement.Escape(au.FullName);
                                    bibAu += "</style></author>";
                                }
                                if (!string.IsNullOrEmpty(au.FullNameEn))
                                {
                                    bibFu += "<author><style face=\"normal\" font=\"default\" size=\"100%\">";
                                    bibFu += System.Security.SecurityElement.Escape(au.FullNameEn);
                                    bibFu += "</style></author>";
                                }
                                if (!string.IsNullOrEmpty(au.Organization))
                                {
                                    // The separator is added after escaping, so the joined text
                                    // keeps plain semicolons. For example, organizations A and B
                                    // build "A;B;". Duplicate organizations across authors are
                                    // kept as repeated entries.
                                    bibOg += System.Security.SecurityElement.Escape(au.Organization) + ";";
                                }
                            }
                            if (!string.IsNullOrEmpty(bib.DutyPerson))
                            {
                                // Splits on both the ASCII semicolon and the full-width semicolon.
                                // With RemoveEmptyEntries, "A;B；;C" gives A, B and C. Entries made
                                // only of spaces are not empty, so they survive and become author
                                // elements.
                                string[] ss = bib.DutyPerson.Split(new char[] { ';', '；' }, StringSplitOptions.RemoveEmptyEntries);
                                foreach (string s in ss)
                                {
                                    if (!string.IsNullOrEmpty(s))
                                    {
                                        bibDP += "<author><style face=\"normal\" font=\"default\" size=\"100%\">";
                                        bibDP += System.Security.SecurityElement.Escape(s);
                                        bibDP += "</style></author>";
                                    }
                                }
                            }
                            // The order of sub-elements depends on which list exists. With native
                            // authors the order is authors, secondary-authors, translated-authors.
                            // Without them it is translated-authors before secondary-authors. The
                            // contributors wrapper appears only when one of the three buffers is
                            // non-empty.
                            if (!string.IsNullOrEmpty(bibAu))
                            {
                                sb.Append("<contributors>");
                                sb.Append("<authors>");
                                sb.Append(bibAu);
                                sb.Append("</authors>");
                                if (!string.IsNullOrEmpty(bibDP))
                                {
                                    sb.Append("<secondary-authors>");
                                    sb.Append(bibDP);
                                    sb.Append("</secondary-authors>");
                                }
                                if (!string.IsNullOrEmpty(bibFu))
                                {
                                    sb.Append("<translated-authors>");
                                    sb.Append(bibFu);
                                    sb.Append("</translated-authors>");
                                    // Both branches close contributors, so the wrapper is balanced
                                    // whether or not translated authors were added.
                                    sb.Append("</contributors>");
                                }
                                else
                                {
                                    sb.Append("</contributors>");
                                }
                            }
                            else if (!string.IsNullOrEmpty(bibFu))
                            {
                                sb.Append("<contributors>");
                                sb.Append("<translated-authors>");
                                sb.Append(bibFu);
                                sb.Append("</translated-authors>");
                                if (!string.IsNullOrEmpty(bibDP))
                                {
                                    sb.Append("<secondary-authors>");
                                    sb.Append(bibDP);
                                    sb.Append("</secondary-authors>");
                                }
                                sb.Append("</contributors>");
                            }
                            else if (!string.IsNullOrEmpty(bibDP))
                            {
                                sb.Append("<contributors>");
                                sb.Append("<secondary-authors>");
                                sb.Append(bibDP);
                                sb.Append("</secondary-authors>");
                                sb.Append("</contributors>");
                            }
                            // The address sits after contributors rather than inside it, and it is
                            // written even when all three author buffers are empty.
                            if (!string.IsNullOrEmpty(bibOg))
                            {
                                sb.Append("<auth-address><style face=\"normal\" font=\"default\" size=\"100%\">");
                                // Trim(';') strips semicolons from both ends, so "A;B;" becomes
                                // "A;B". It also removes any semicolons with which the first or
                                // last organization text itself begins or ends.
                                sb.Append(bibOg.Trim(';'));
                                sb.Append("</style></auth-address>");
                            }
                        }
                        break;
                    case "Comments":
                        // The Comments text is exported as the research-notes element.
                        if (!string.IsNullOrEmpty(bib.Comments))
                        {
                            sb.Append("<research-notes><style face=\"normal\" font=\"default\" size=\"100%\">");
                            sb.Append(System.Security.SecurityElement.Escape(bib.Comments));
                            sb.Append("</style></research-notes>");
                        }
                        break;
                    case "ISSN":
                        // The ISSN value is written into the isbn element. This record layout has
                        // no separate ISSN element here.
                        if (!string.IsNullOrEmpty(bib.ISSN))
                        {
                            sb.Append("<isbn><style face=\"normal\" font=\"default\" size=\"100%\">");
                            sb.Append(System.Security.SecurityElement.Escape(bib.ISSN));
                            sb.Append("</style></isbn>");
                        }
                        break;
                    case "Year":
                        // The year and print date are buffered separately so that the dates
                        // wrapper appears only if at least one of them is present.
                        string bibYear = string.Empty;
                        string bibDate = string.Empty;
                        // The null check and the positive check together skip a missing year as
                        // well as a zero or negative one.
                        if (bib.Year != null && bib.Year > 0)
                        {
                            bibYear += "<year><style face=\"normal\" font=\"default\" size=\"100%\">";
                            // The number is concatenated without escaping, because its decimal
                            // text contains no markup characters.
                            bibYear += bib.Year;
                            bibYear += "</style></year>";
                        }
                        if (bib.PrintDate != null && bib.PrintDate > DateTime.MinValue)
                        {
                            bibDate += "<pub-dates><date><style face=\"normal\" font=\"default\" size=\"100%\">";
                            // String concatenation uses DateTime's default formatting, so the date
                            // text follows the current culture's pattern rather than a fixed
                            // format.
                            bibDate += bib.PrintDate;
                            bibDate += "</style></date></pub-dates>";
                        }
                        // When both parts exist, year comes before pub-dates. A print date with no
                        // year still gets its own dates wrapper.
                        if (!string.IsNullOrEmpty(bibYear))
                        {
                            sb.Append("<dates>");
                            sb.Append(bibYear);
                            if (!string.IsNullOrEmpty(bibDate))
                            {
                                sb.Append(bibDate);
                                sb.Append("</dates>");
                            }
                            else
                            {
                                sb.Append("</dates>");
                            }
                        }
                        else if (!string.IsNullOrEmpty(bibDate))
                        {
                            sb.Append("<dates>");
                            sb.Append(bibDate);
                            sb.Append("</dates>");
                        }
                        break;
                    case "Volume":
                        if (!string.IsNullOrEmpty(bib.Volume))
                        {
                            sb.Append("<volume><style face=\"normal\" font=\"default\" size=\"100%\">");
                            sb.Append(System.Security.SecurityElement.Escape(bib.Volume));
                            sb.Append("</style></volume>");
                        }
                        break;
                    case "Issue":
                        // The Issue value is exported as the number element.
                        if (!string.IsNullOrEmpty(bib.Issue))
                        {
                            sb.Append("<number><style face=\"normal\" font=\"default\" size=\"100%\">");
                            sb.Append(System.Security.SecurityElement.Escape(bib.Issue));
                            sb.Append("</style></number>");
                        }
                        break;
                    case "PageScope":
                        // PageScope is copied as escaped free text. No page-range format is
                        // checked or rebuilt.
                        if (!string.IsNullOrEmpty(bib.PageScope))
                        {
                            sb.Append("<pages><style face=\"normal\" font=\"default\" size=\"100%\">");
                            sb.Append(System.Security.SecurityElement.Escape(bib.PageScope));
                            sb.Append("</style></pages>");
                        }
                        break;
                    case "DOI":
                        // The DOI goes into electronic-resource-num unchanged apart from escaping.
                        if (!string.IsNullOrEmpty(bib.DOI))
                        {
                            sb.Append("<electronic-resource-num><style face=\"normal\" font=\"default\" size=\"100%\">");
                            sb.Append(System.Security.SecurityElement.Escape(bib.DOI));
                            sb.Append("</style></electronic-resource-num>");
                        }
                        break;
                    case "Keywords":
                        // Each array entry becomes its own keyword element, in array order.
                        // Entries are not checked individually, so an empty string still produces
                        // an empty keyword element.
                        if (bib.Keywords != null && bib.Keywords.Length > 0)
                        {
                            sb.Append("<keywords>");
                            foreach (string s in bib.Keywords)
                            {
                                sb.Append("<keyword>");
                                sb.Append("<style face=\"normal\" font=\"default\" size=\"100%\">");
                                sb.Append(System.Security.SecurityElement.Escape(s));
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
                            sb.Append(System.Security.SecurityElement.Escape(bib.Abstract));
                            sb.Append("</style></abstract>");
                        }
                        break;
                    case "Version":
                        // Only a positive Version is written. Its number is appended directly,
                        // without escaping.
                        if (bib.Version != null && bib.Version > 0)
                        {
                            sb.Append("<reprint-edition><style face=\"normal\" font=\"default\" size=\"100%\">");
                            sb.Append(bib.Version);
                            sb.Append("</style></reprint-edition>");
                        }
                        break;
                    case "Press":
                        // The Press value becomes the publisher element.
                        if (!string.IsNullOrEmpty(bib.Press))
                        {
                            sb.Append("<publisher><style face=\"normal\" font=\"default\" size=\"100%\">");
                            sb.Append(System.Security.SecurityElement.Escape(bib.Press));
                            sb.Append("</style></publisher>");
                        }
                        break;
                    case "Place":
                        // The Place value becomes the pub-location element.
                        if (!string.IsNullOrEmpty(bib.Place))
                        {
                            sb.Append("<pub-location><style face=\"normal\" font=\"default\" size=\"100%\">");
                            sb.Append(System.Security.SecurityElement.Escape(bib.Place));
                            sb.Append("</style></pub-location>");
                        }
                        break;
                    case "PublishDate":
                        // PublishDate is exported into the edition element. StringBuilder.Append
                        // formats it with the current culture, as with the print date above.
                        if (bib.PublishDate != null && bib.PublishDate > DateTime.MinValue)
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
                            sb.Append(System.Security.SecurityElement.Escape(bib.Language));
                            sb.Append("</style></language>");
                        }
                        break;
                    case "Url":
                        // Only a single URL is supported, so it is nested three levels deep as the
                        // only related URL.
                        if (!string.IsNullOrEmpty(bib.Url))
                        {
                            sb.Append("<urls><related-urls><url><style face=\"normal\" font=\"default\" size=\"100%\">");
                            sb.Append(System.Security.SecurityElement.Escape(bib.Url));
                            sb.Append("</style></url></related-urls></urls>");
                        }
                        break;
                    case "PageCount":
                        // A positive PageCount is written as a plain number into the section
                        // element.
                        if (bib.PageCount != null && bib.PageCount > 0)
                        {
                            sb.Append("<section><style face=\"normal\" font=\"default\" size=\"100%\">");
                            sb.Append(bib.PageCount);
                            sb.Append("</style></section>");
                        }
                        break;
                    case "Citations":
                        // A positive Citations count is written into the accession-num element.
                        if (bib.Citations != null && bib.Citations > 0)
                        {
                            sb.Append("<accession-num><style face=\"normal\" font=\"default\" size=\"100%\">");
                            sb.Append(bib.Citations);
                            sb.Append("</style></accession-num>");
                        }
                        break;
                    case "AccessedDate":
                        // The accessed date is appended through StringBuilder, so its text is
                        // culture-formatted and unescaped.
                        if (bib.AccessedDate != null && bib.AccessedDate > DateTime.MinValue)
                        {
                            sb.Append("<access-date><style face=\"normal\" font=\"default\" size=\"100%\">");
                            sb.Append(bib.AccessedDate);
                            sb.Append("</style></access-date>");
                        }
                        break;
                    case "CustomString1":
                        // CustomString1 through CustomString5 map one-to-one onto custom1 through
                        // custom5. Each is skipped independently when empty.
                        if (!string.IsNullOrEmpty(bib.CustomString1))
                        {
                            sb.Append("<custom1><style face=\"normal\" font=\"default\" size=\"100%\">");
                            sb.Append(System.Security.SecurityElement.Escape(bib.CustomString1));
                            sb.Append("</style></custom1>");
                        }
                        break;
                    case "CustomString2":
                        if (!string.IsNullOrEmpty(bib.CustomString2))
                        {
                            sb.Append("<custom2><style face=\"normal\" font=\"default\" size=\"100%\">");
                            sb.Append(System.Security.SecurityElement.Escape(bib.CustomString2));
                            sb.Append("</style></custom2>");
                        }
                        break;
                    case "CustomString3":
                        if (!string.IsNullOrEmpty(bib.CustomString3))
                        {
                            sb.Append("<custom3><style face=\"normal\" font=\"default\" size=\"100%\">");
                            sb.Append(System.Security.SecurityElement.Escape(bib.CustomString3));
                            sb.Append("</style></custom3>");
                        }
                        break;
                    case "CustomString4":
                        if (!string.IsNullOrEmpty(bib.CustomString4))
                        {
                            sb.Append("<custom4><style face=\"normal\" font=\"default\" size=\"100%\">");
                            sb.Append(System.Security.SecurityElement.Escape(bib.CustomString4));
                            sb.Append("</style></custom4>");
                        }
                        break;
                    case "CustomString5":
                        if (!string.IsNullOrEmpty(bib.CustomString5))
                        {
                            sb.Append("<custom5><style face=\"normal\" font=\"default\" size=\"100%\">");
                            sb.Append(System.Security.SecurityElement.Escape(bib.CustomString5));
                            sb.Append("</style></custom5>");
                        }
                        break;
                    // Any property without a matching case, including Media, ForeignTitle,
                    // DutyPerson and PrintDate as they come up in the loop, is ignored here.
                    default:
                        break;
                }
            }
        }
    }
}
