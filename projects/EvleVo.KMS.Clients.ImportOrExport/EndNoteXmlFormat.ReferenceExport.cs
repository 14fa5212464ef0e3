/*
 * Turns one Bibliography into a run of EndNote-style XML elements and appends them directly onto a
 * StringBuilder supplied by the caller. It walks the object's public properties by reflection. For
 * each property whose name matches a branch, it reads that property from bib and writes it, so the
 * output order follows the order in which reflection yields the properties. Apart from the Type
 * branch, values that are null, empty or not positive produce nothing. Text goes through
 * SecurityElement.Escape; numbers and dates are appended in their default string form, each
 * wrapped in the same style element with normal face, default font and 100% size.
 */
using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Runtime.Remoting;
using System.Security;
using System.Text;
using System.Windows.Forms;
using System.Xml.XPath;
using Microsoft.Win32;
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
        /// The appended fragments are sibling elements with no enclosing wrapper, so any record
        /// element around them has to be written by the caller. Nothing is returned and sb is never
        /// cleared. bib must not be null, since every branch reads its properties directly.
        /// </summary>
        private static void ExportBibToString_Reference(global::EvleVo.KMS.Clients.Model.Bibliography bib,StringBuilder sb)
        {
            // reference
            foreach (var col in bib.GetType().GetProperties())
            {
                // title
                if (col.Name.Equals("Title"))
                {
                    // Title and translated title are built in separate buffers first, so the
                    // shared titles wrapper is written only when at least one of them exists, with
                    // title kept ahead of translated-title.
                    var tiBib = string.Empty;
                    var ttiBib = string.Empty;

                    if (!string.IsNullOrEmpty(bib.Title))
                    {
                        tiBib += "<title><style face=\"normal\" font=\"default\" size=\"100%\">";
                        // SecurityElement.Escape replaces the five XML-special characters with
                        // entities, so a title such as A<B> & C stays inside the style element as
                        // text instead of breaking the markup.
                        tiBib += SecurityElement.Escape(bib.Title);
                        tiBib += "</style></title>";
                    }
                    if (!string.IsNullOrEmpty(bib.ForeignTitle))
                    {
                        ttiBib += "<translated-title><style face=\"normal\" font=\"default\" size=\"100%\">";
                        ttiBib += SecurityElement.Escape(bib.ForeignTitle);
                        ttiBib += "</style></translated-title>";
                    }
                    // Both present gives titles with title then translated-title, and only Title
                    // gives titles with one child. With neither, nothing is written, so no empty
                    // titles element appears.
                    if (!string.IsNullOrEmpty(tiBib))
                    {
                        sb.Append("<titles>");
                        sb.Append(tiBib);
                        if (!string.IsNullOrEmpty(ttiBib))
                        {
                            sb.Append(ttiBib);
                        }
                        sb.Append("</titles>");
                    }
                    else if (!string.IsNullOrEmpty(ttiBib))
                    {
                        // Reached only when Title was empty but ForeignTitle was not, so the
                        // translated title is wrapped alone.
                        sb.Append("<titles>");
                        sb.Append(ttiBib);
                        sb.Append("</titles>");
                    }
                }
                //type
                else if (col.Name.Equals("Type"))
                {
                    // This fixed element is written whenever the Type property is reached,
                    // whatever value bib.Type holds, so every exported record carries the same
                    // ref-type name and number.
                    sb.Append("<ref-type name=\"Dictionary\">52</ref-type>");
                }
                // authors
                else if (col.Name.Equals("Authors"))
                {
                    // A null or empty Authors array writes nothing at all, including no
                    // auth-address.
                    if (bib.Authors != null && bib.Authors.Length>0)
                    {
                        string authors = string.Empty;
                        string tAuthors = string.Empty;
                        string addAuthors = string.Empty;
                        // One pass fills three buffers: original names, English names and
                        // organizations. An author lacking one of the names is left out of that
                        // list, so the two name lists can differ. For example, authors (A, no
                        // English) and (B, B-en) give two authors but only one translated author.
                        foreach (Author auth in bib.Authors)
                        {
                            if (!string.IsNullOrEmpty(auth.FullName))
                            {
                                authors += "<author><style face=\"normal\" font=\"default\" size=\"100%\">";
                                authors += SecurityElement.Escape(auth.FullName);
                                authors += "</style></author>";
                            }
                            if (!string.IsNullOrEmpty(auth.FullNameEn))
                            {
                                tAuthors += "<author><style face=\"normal\" font=\"default\" size=\"100%\">";
                                tAuthors += SecurityElement.Escape(auth.FullNameEn);
                                tAuthors += "</style></author>";
                            }
                            
                            // to judge addAuthors
                            if (!string.IsNullOrEmpty(auth.Organization))
                            {
                                // Organizations are joined raw and escaped once when written.
                                // Duplicates are kept, so two authors at the same organization
                                // list it twice.
                                addAuthors += auth.Organization + ";";
                            }
                        }
                        // The contributors wrapper follows the titles logic: authors come before
                        // translated-authors, and the wrapper is emitted only if one of the two
                        // lists is non-empty.
                        if (!string.IsNullOrEmpty(authors))
                        {
                            sb.Append("<contributors>");
                            sb.Append("<authors>");
                            sb.Append(authors);
                            sb.Append("</authors>");
                            if (!string.IsNullOrEmpty(tAuthors))
                            {
                                sb.Append("<translated-authors>");
                                sb.Append(tAuthors);
                                sb.Append("</translated-authors>");
                                sb.Append("</contributors>");
                            }
                            else
                            {
                                sb.Append("</contributors>");
                            }
                        }
                        else if (!string.IsNullOrEmpty(tAuthors))
                        {
                            // Only English names were found, so contributors holds
                            // translated-authors alone, with no authors element.
                            sb.Append("<contributors>");
                            sb.Append("<translated-authors>");
                            sb.Append(tAuthors);
                            sb.Append("</translated-authors>");
                            sb.Append("</contributors>");
                        }
                        if (!string.IsNullOrEmpty(addAuthors))
                        {
                            sb.Append("<auth-address><style face=\"normal\" font=\"default\" size=\"100%\">");
                            // Trim(';') drops the separator left after the last organization, plus
                            // any semicolons at the very start or end of the names themselves. For
                            // example, organizations X and Y build X;Y; and are written as X;Y.
                            sb.Append(SecurityElement.Escape(addAuthors.Trim(';')));
                            sb.Append("</style></auth-address>");
                        }
                    }
                }
                //Comments
                else if (col.Name.Equals("Comments"))
                {
                    if (!string.IsNullOrEmpty(bib.Comments))
                    {
                        sb.Append("<research-notes><style face=\"normal\" font=\"default\" size=\"100%\">");
                        // The free-text comments are exported as research notes, escaped like the
                        // other text fields.
                        sb.Append(SecurityElement.Escape(bib.Comments));
                        sb.Append("</style></research-notes>");
                    }
                }
                //Media
                else if (col.Name.Equals("Media"))
                {
                    if (!string.IsNullOrEmpty(bib.Media))
                    {
                        // Media is written as the periodical's full title, nested inside both
                        // periodical and full-title.
                        sb.Append("<periodical><full-title><style face=\"normal\" font=\"default\" size=\"100%\">");
                        sb.Append(SecurityElement.Escape(bib.Media));
                        sb.Append("</style></full-title></periodical>");
                    }
                }
                //ISSN
                else if (col.Name.Equals("ISSN"))
                {
                    if (!string.IsNullOrEmpty(bib.ISSN))
                    {
                        // The ISSN value goes into the isbn element; there is no separate ISSN
                        // element in this output.
                        sb.Append("<isbn><style face=\"normal\" font=\"default\" size=\"100%\">");
                        sb.Append(SecurityElement.Escape(bib.ISSN));
                        sb.Append("</style></isbn>");
                    }
                }
                //Year | PrintDate
                else if (col.Name.Equals("Year"))
                {
                    // Year and PrintDate share one dates wrapper, built the same way as titles:
                    // year first, then pub-dates, and the wrapper only when one of them exists.
                    var dateElement = string.Empty;
                    var pubDateElement = string.Empty;

                    //Year
                    if (bib.Year !=null && bib.Year > 0 ? true : false)
                    {
                        // A Year that is null, zero or negative is skipped; the lifted comparison
                        // is already false for null, so both checks agree.
                        dateElement += "<year><style face=\"normal\" font=\"default\" size=\"100%\">";
                        dateElement += bib.Year;
                        dateElement += "</style></year>";
                    }
                    //PrintDate
                    if (bib.PrintDate !=null && bib.PrintDate > default(DateTime) ? true : false)
                    {
                        // default(DateTime) is midnight on 1 January of year 1, so a PrintDate
                        // left at that value counts as absent, just like null.
                        pubDateElement += "<pub-dates><date><style face=\"normal\" font=\"default\" size=\"100%\">";
                        // The date is turned into text by DateTime's default ToString. Its format,
                        // including the time part, therefore follows the current thread culture
                        // rather than a fixed pattern.
                        pubDateElement += bib.PrintDate;
                        pubDateElement += "</style></date></pub-dates>";
                    }
                    if (!string.IsNullOrEmpty(dateElement))
                    {
                        sb.Append("<dates>");
                        sb.Append(dateElement);
                        if (!string.IsNullOrEmpty(pubDateElement))
                        {
                            sb.Append(pubDateElement);
                            sb.Append("</dates>");
                        }
                        else
                        {
                            sb.Append("</dates>");
                        }
                    }
                    else if (!string.IsNullOrEmpty(pubDateElement))
                    {
                        // Reached only when Year was absent but PrintDate present, giving a dates
                        // element with just pub-dates.
                        sb.Append("<dates>");
                        sb.Append(pubDateElement);
                        sb.Append("</dates>");
                    }
                }
                //Volume
                else if (col.Name.Equals("Volume"))
                {
                    if (!string.IsNullOrEmpty(bib.Volume))
                    {
                        sb.Append("<volume><style face=\"normal\" font=\"default\" size=\"100%\">");
                        sb.Append(SecurityElement.Escape(bib.Volume));
                        sb.Append("</style></volume>");
                    }
                }
                //Issue
                else if (col.Name.Equals("Issue"))
                {
                    if (!string.IsNullOrEmpty(bib.Issue))
                    {
                        // Issue is written as the number element.
                        sb.Append("<number><style face=\"normal\" font=\"default\" size=\"100%\">");
                        sb.Append(SecurityElement.Escape(bib.Issue));
                        sb.Append("</style></number>");
                    }
                }
                //PageScope
                else if (col.Name.Equals("PageScope"))
                {
                    if (!string.IsNullOrEmpty(bib.PageScope))
                    {
                        // PageScope is copied as given into pages, with no parsing into start and
                        // end pages.
                        sb.Append("<pages><style face=\"normal\" font=\"default\" size=\"100%\">");
                        sb.Append(SecurityElement.Escape(bib.PageScope));
                        sb.Append("</style></pages>");
                    }
                }
                //DOI
                else if (col.Name.Equals("DOI"))
                {
                    if (!string.IsNullOrEmpty(bib.DOI))
                    {
                        // The DOI is written as the electronic resource number.
                        sb.Append("<electronic-resource-num><style face=\"normal\" font=\"default\" size=\"100%\">");
                        sb.Append(SecurityElement.Escape(bib.DOI));
                        sb.Append("</style></electronic-resource-num>");
                    }
                }
                //Keywords
                else if (col.Name.Equals("Keywords"))
                {
                    // A null or empty Keywords array writes nothing, so no empty keywords wrapper
                    // appears.
                    if (bib.Keywords != null && bib.Keywords.Length > 0)
                    {
                        sb.Append("<keywords>");
                        foreach (var word in bib.Keywords)
                        {
                            sb.Append("<keyword>");
                            sb.Append("<style face=\"normal\" font=\"default\" size=\"100%\">");
                            // Each keyword is escaped on its own and keeps its array position.
                            // Empty and duplicate entries are not filtered, and each still
                            // produces its own keyword element.
                            sb.Append(SecurityElement.Escape(word));
                            sb.Append("</style>");
                            sb.Append("</keyword>");
                        }
                        sb.Append("</keywords>");
                    }
                }
                //Abstract
                else if (col.Name.Equals("Abstract"))
                {
                    if (!string.IsNullOrEmpty(bib.Abstract))
                    {
                        sb.Append("<abstract><style face=\"normal\" font=\"default\" size=\"100%\">");
                        sb.Append(SecurityElement.Escape(bib.Abstract));
                        sb.Append("</style></abstract>");
                    }
                }
                //Version
                else if (col.Name.Equals("Version"))
                {
                    // Version is numeric and goes into reprint-edition only when above zero; like
                    // the other numbers it is appended without Escape.
                    if (bib.Version != null && bib.Version > 0 ? true : false)
                    {
                        sb.Append("<reprint-edition><style face=\"normal\" font=\"default\" size=\"100%\">");
                        sb.Append(bib.Version);
                        sb.Append("</style></reprint-edition>");
                    }
                }
                //Press
                else if (col.Name.Equals("Press"))
                {
                    if (!string.IsNullOrEmpty(bib.Press))
                    {
                        // Press becomes the publisher, and Place below becomes the publication
                        // location; both are escaped text.
                        sb.Append("<publisher><style face=\"normal\" font=\"default\" size=\"100%\">");
                        sb.Append(SecurityElement.Escape(bib.Press));
                        sb.Append("</style></publisher>");
                    }
                }
                //Place
                else if (col.Name.Equals("Place"))
                {
                    if (!string.IsNullOrEmpty(bib.Place))
                    {
                        sb.Append("<pub-location><style face=\"normal\" font=\"default\" size=\"100%\">");
                        sb.Append(SecurityElement.Escape(bib.Place));
                        sb.Append("</style></pub-location>");
                    }
                }
                //PublishDate
                else if (col.Name.Equals("PublishDate"))
                {
                    // PublishDate goes into the edition element, not into dates, using the same
                    // default-date test as PrintDate.
                    if (bib.PublishDate != null && bib.PublishDate > default(DateTime) ? true : false)
                    {
                        sb.Append("<edition><style face=\"normal\" font=\"default\" size=\"100%\">");
                        // As with PrintDate, the text comes from the culture-dependent default
                        // DateTime formatting.
                        sb.Append(bib.PublishDate);
                        sb.Append("</style></edition>");
                    }
                }
                //Language
                else if (col.Name.Equals("Language"))
                {
                    if (!string.IsNullOrEmpty(bib.Language))
                    {
                        // Language is copied as free text, with no check against any code list.
                        sb.Append("<language><style face=\"normal\" font=\"default\" size=\"100%\">");
                        sb.Append(SecurityElement.Escape(bib.Language));
                        sb.Append("</style></language>");
                    }
                }
                //Url
                else if (col.Name.Equals("Url"))
                {
                    if (!string.IsNullOrEmpty(bib.Url))
                    {
                        // A single Url becomes one url inside related-urls and urls; the string is
                        // not split into several links.
                        sb.Append("<urls><related-urls><url><style face=\"normal\" font=\"default\" size=\"100%\">");
                        sb.Append(SecurityElement.Escape(bib.Url));
                        sb.Append("</style></url></related-urls></urls>");
                    }
                }
                //PageCount
                else if (col.Name.Equals("PageCount"))
                {
                    // A PageCount above zero is written into the section element as a plain
                    // number.
                    if (bib.PageCount != null && bib.PageCount > 0 ? true : false)
                    {
                        sb.Append("<section><style face=\"normal\" font=\"default\" size=\"100%\">");
                        sb.Append(bib.PageCount);
                        sb.Append("</style></section>");
                    }
                }
                //Citaions
                else if (col.Name.Equals("Citations"))
                {
                    // The citation count goes into accession-num only when it has a value above
                    // zero; null and zero are both skipped.
                    if(bib.Citations.HasValue && bib.Citations > 0? true:false ){
                        sb.Append("<accession-num><style face=\"normal\" font=\"default\" size=\"100%\">");
                        sb.Append(bib.Citations);
                        sb.Append("</style></accession-num>");
                    }
                }
                //AccessedDate
                else if (col.Name.Equals("AccessedDate"))
                {
                    // AccessedDate uses the same default-date test as the other dates, and its
                    // text also follows the current culture.
                    if (bib.AccessedDate.HasValue && bib.AccessedDate > default(DateTime) ? true : false)
                    {
                        sb.Append("<access-date><style face=\"normal\" font=\"default\" size=\"100%\">");
                        sb.Append(bib.AccessedDate);
                        sb.Append("</style></access-date>");
                    }
                }
                //CustomString1
                else if (col.Name.Equals("CustomString1"))
                {
                    if (!string.IsNullOrEmpty(bib.CustomString1))
                    {
                        // The five custom strings map one to one onto custom1 to custom5, each
                        // escaped and skipped when null or empty.
                        sb.Append("<custom1><style face=\"normal\" font=\"default\" size=\"100%\">");
                        sb.Append(SecurityElement.Escape(bib.CustomString1));
                        sb.Append("</style></custom1>");
                    }
                }
                //CustomString2
                else if (col.Name.Equals("CustomString2"))
                {
                    if (!string.IsNullOrEmpty(bib.CustomString2))
                    {
                        sb.Append("<custom2><style face=\"normal\" font=\"default\" size=\"100%\">");
                        sb.Append(SecurityElement.Escape(bib.CustomString2));
                        sb.Append("</style></custom2>");
                    }
                }
                //CustomString3
                else if (col.Name.Equals("CustomString3"))
                {
                    if (!string.IsNullOrEmpty(bib.CustomString3))
                    {
                        sb.Append("<custom3><style face=\"normal\" font=\"default\" size=\"100%\">");
                        sb.Append(SecurityElement.Escape(bib.CustomString3));
                        sb.Append("</style></custom3>");
                    }
                }
                //CustomString4
                else if (col.Name.Equals("CustomString4"))
                {
                    if (!string.IsNullOrEmpty(bib.CustomString4))
                    {
                        sb.Append("<custom4><style face=\"normal\" font=\"default\" size=\"100%\">");
                        sb.Append(SecurityElement.Escape(bib.CustomString4));
                        sb.Append("</style></custom4>");
                    }
                }
                //CustomString5
                else if (col.Name.Equals("CustomString5"))
                {
                    if (!string.IsNullOrEmpty(bib.CustomString5))
                    {
                        // Any property whose name matches none of the branches falls through all
                        // of them and adds nothing to the output.
                        sb.Append("<custom5><style face=\"normal\" font=\"default\" size=\"100%\">");
                        sb.Append(SecurityElement.Escape(bib.CustomString5));
                        sb.Append("</style></custom5>");
                    }
                }
            }
        }
    }
}
