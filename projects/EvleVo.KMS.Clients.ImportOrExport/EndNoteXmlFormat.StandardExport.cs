/*
 * Writes one Bibliography record as EndNote-style XML, appending each element to a StringBuilder
 * the caller supplies. Reflection lists the record's properties; when a property name matches one
 * of the handled names, the matching block reads the value straight from bib and appends its
 * element. So reflection only decides when each block runs, and elements come out in whatever
 * order GetProperties returns. Text values go through SecurityElement.Escape and are wrapped in a
 * style element with fixed face, font and size. Null or empty strings, missing dates and
 * non-positive numbers write nothing.
 */
using System;
using System.Reflection;
using System.Resources;
using System.Security;
using System.Text;
using EvleVo.KMS.Clients.Configuration;
using EvleVo.KMS.Clients.Model;
using EvleVo.KMS.Clients.Resources;
using Ixririo.EvleVo.Resources;

namespace EvleVo.KMS.Clients.ImportOrExport
{
    public partial class EndNoteXmlFormat : IImportWithNote, IExport
    {
        /// <summary>
        /// Appends the fields of one record to sb and returns nothing. It writes no enclosing
        /// record element, so the caller must open and close that around this output. bib must not
        /// be null, because bib.GetType() is called before anything else. The fixed ref-type
        /// written below marks the record as the Standard type whatever the record holds.
        /// </summary>
        private static void ExportBibToString_Standard(Bibliography bib, StringBuilder sb)
        {
            #region 标准类

            #region 属性遍历
            // GetProperties with no arguments returns public properties of the runtime type, in an
            // order that is not guaranteed, so element order can differ between types. Property
            // names that match none of the blocks below are skipped silently.
            foreach (PropertyInfo prop in bib.GetType().GetProperties())
            {
                #region Title
                // String.Equals here is ordinal and case-sensitive, so a property named "title"
                // would not match. Each block is a separate if rather than else-if, so every test
                // runs for every property.
                if (prop.Name.Equals("Title"))
                {
                    // The main and translated titles are built into local strings first, so the
                    // <titles> wrapper is written only when at least one of them exists.
                    string sf_title = string.Empty;
                    string sf_translated_title = string.Empty;
                    if (!string.IsNullOrEmpty(bib.Title))
                    {
                        sf_title += "<title><style face=\"normal\" font=\"default\" size=\"100%\">";
                        sf_title += SecurityElement.Escape(bib.Title);
                        sf_title += "</style></title>";
                    }
                    if (!string.IsNullOrEmpty(bib.ForeignTitle))
                    {
                        sf_translated_title += "<translated-title><style face=\"normal\" font=\"default\" size=\"100%\">";
                        sf_translated_title += SecurityElement.Escape(bib.ForeignTitle);
                        sf_translated_title += "</style></translated-title>";
                    }
                    // The main title, if present, comes before the translated title inside one
                    // <titles> element. For example, an empty Title with ForeignTitle "X" gives
                    // only <titles><translated-title>…X…</translated-title></titles>. With both
                    // empty, nothing is written.
                    if (!string.IsNullOrEmpty(sf_title))
                    {
                        sb.Append("<titles>");
                        sb.Append(sf_title);
                        if (!string.IsNullOrEmpty(sf_translated_title))
                        {
                            sb.Append(sf_translated_title);
                        }
                        sb.Append("</titles>");
                    }
                    else if (!string.IsNullOrEmpty(sf_translated_title))
                    {
                        sb.Append("<titles>");
                        sb.Append(sf_translated_title);
                        sb.Append("</titles>");
                    }
                }
                #endregion

                #region Type
                // The Type property's value is not read; its presence only decides where in the
                // property order this fixed element goes.
                if (prop.Name.Equals("Type"))
                {
                    sb.Append("<ref-type name=\"Standard\">58</ref-type>");
                }
                #endregion

                #region Authors
                if (prop.Name.Equals("Authors"))
                {
                    // With a null or empty Authors array, none of contributors, translated-authors
                    // or auth-address is written.
                    if (bib.Authors != null && bib.Authors.Length > 0)
                    {
                        string sf_author = string.Empty;
                        string sf_translated_author = string.Empty;
                        string sf_organization = string.Empty;
                        // Each author adds to three separate accumulators on its own terms. An
                        // author with only FullNameEn shows up only among the translated authors,
                        // and one with only an Organization adds to auth-address alone.
                        foreach (Ixririo.EvleVo.Model.Author author in bib.Authors)
                        {
                            if (!string.IsNullOrEmpty(author.FullName))
                            {
                                sf_author += "<author><style face=\"normal\" font=\"default\" size=\"100%\">";
                                sf_author += SecurityElement.Escape(author.FullName);
                                sf_author += "</style></author>";
                            }
                            if (!string.IsNullOrEmpty(author.FullNameEn))
                            {
                                sf_translated_author += "<author><style face=\"normal\" font=\"default\" size=\"100%\">";
                                sf_translated_author += SecurityElement.Escape(author.FullNameEn);
                                sf_translated_author += "</style></author>";
                            }
                            // Organizations are joined raw with ';' after each one and escaped
                            // once, after joining. For example, "A" and "B" build "A;B;", which
                            // becomes "A;B" below.
                            if (!string.IsNullOrEmpty(author.Organization))
                            {
                                sf_organization += author.Organization;
                                sf_organization += ";";
                            }
                        }
                        // Same wrapper pattern as titles: <authors> comes first, then optional
                        // <translated-authors>, both inside a single <contributors>, which is
                        // closed in every branch.
                        if (!string.IsNullOrEmpty(sf_author))
                        {
                            sb.Append("<contributors>");
                            sb.Append("<authors>");
                            sb.Append(sf_author);
                            sb.Append("</authors>");
                            if (!string.IsNullOrEmpty(sf_translated_author))
                            {
                                sb.Append("<translated-authors>");
                                sb.Append(sf_translated_author);
                                sb.Append("</translated-authors>");
                                sb.Append("</contributors>");
                            }
                            else
                            {
                                sb.Append("</contributors>");
                            }
                        }
                        else if (!string.IsNullOrEmpty(sf_translated_author))
                        {
                            sb.Append("<contributors>");
                            sb.Append("<translated-authors>");
                            sb.Append(sf_translated_author);
                            sb.Append("</translated-authors>");
                            sb.Append("</contributors>");
                        }
                        // auth-address is written after and outside <contributors>. It still
                        // appears when no author has a name, as long as one has an organization.
                        if (!string.IsNullOrEmpty(sf_organization))
                        {
                            sb.Append("<auth-address><style face=\"normal\" font=\"default\" size=\"100%\">");
                            // Trim removes ';' from both ends of the joined string, so any leading
                            // or trailing semicolons inside the first or last organization are
                            // removed too.
                            sb.Append(SecurityElement.Escape(sf_organization.Trim(new char[] { ';' })));
                            sb.Append("</style></auth-address>");
                        }
                    }
                }
                #endregion

                #region Comments
                if (prop.Name.Equals("Comments"))
                {
                    if (!string.IsNullOrEmpty(bib.Comments))
                    {
                        sb.Append("<research-notes><style face=\"normal\" font=\"default\" size=\"100%\">");
                        sb.Append(SecurityElement.Escape(bib.Comments));
                        sb.Append("</style></research-notes>");
                    }
                }
                #endregion

                #region Media
                // Media is written into a <volume> element, the same tag the Volume block uses.
                // When both are set, two <volume> elements appear, in property order.
                if (prop.Name.Equals("Media"))
                {
                    if (!string.IsNullOrEmpty(bib.Media))
                    {
                        sb.Append("<volume><style face=\"normal\" font=\"default\" size=\"100%\">");
                        sb.Append(SecurityElement.Escape(bib.Media));
                        sb.Append("</style></volume>");
                    }
                }
                #endregion

                #region ISSN
                // The ISSN value is written into EndNote's <isbn> element.
                if (prop.Name.Equals("ISSN"))
                {
                    if (!string.IsNullOrEmpty(bib.ISSN))
                    {
                        sb.Append("<isbn><style face=\"normal\" font=\"default\" size=\"100%\">");
                        sb.Append(SecurityElement.Escape(bib.ISSN));
                        sb.Append("</style></isbn>");
                    }
                }
                #endregion

                #region Year
                if (prop.Name.Equals("Year"))
                {
                    string sf_year = string.Empty;
                    string sf_date = string.Empty;
                    // On a nullable number, Year > 0 is false when Year is null, so this skips
                    // both null and non-positive years. The number is added with its default
                    // string form and is not escaped.
                    if (bib.Year != null && bib.Year > 0 && bib.Year != null)
                    {
                        sf_year += "<year><style face=\"normal\" font=\"default\" size=\"100%\">";
                        sf_year += bib.Year;
                        sf_year += "</style></year>";
                    }
                    // PrintDate is added with DateTime's default ToString, which follows the
                    // current culture, so the same date can be written differently on different
                    // machines.
                    if (bib.PrintDate != null && bib.PrintDate > DateTime.MinValue)
                    {
                        sf_date += "<pub-dates><date><style face=\"normal\" font=\"default\" size=\"100%\">";
                        sf_date += bib.PrintDate;
                        sf_date += "</style></date></pub-dates>";
                    }
                    // Year comes before pub-dates inside one <dates> element. With Year set and
                    // PrintDate null, only <dates><year>…</year></dates> is written. With neither
                    // set, nothing is written.
                    if (!string.IsNullOrEmpty(sf_year))
                    {
                        sb.Append("<dates>");
                        sb.Append(sf_year);
                        if (!string.IsNullOrEmpty(sf_date))
                        {
                            sb.Append(sf_date);
                            sb.Append("</dates>");
                        }
                        else
                        {
                            sb.Append("</dates>");
                        }
                    }
                    else if (!string.IsNullOrEmpty(sf_date))
                    {
                        sb.Append("<dates>");
                        sb.Append(sf_date);
                        sb.Append("</dates>");
                    }
                }
                #endregion

                #region Volume
                if (prop.Name.Equals("Volume"))
                {
                    if (!string.IsNullOrEmpty(bib.Volume))
                    {
                        sb.Append("<volume><style face=\"normal\" font=\"default\" size=\"100%\">");
                        sb.Append(SecurityElement.Escape(bib.Volume));
                        sb.Append("</style></volume>");
                    }
                }
                #endregion

                #region Issue
                // Issue goes into EndNote's <number> element.
                if (prop.Name.Equals("Issue"))
                {
                    if (!string.IsNullOrEmpty(bib.Issue))
                    {
                        sb.Append("<number><style face=\"normal\" font=\"default\" size=\"100%\">");
                        sb.Append(SecurityElement.Escape(bib.Issue));
                        sb.Append("</style></number>");
                    }
                }
                #endregion

                #region PageScope
                // PageScope is written as given, with no parsing of page ranges.
                if (prop.Name.Equals("PageScope"))
                {
                    if (!string.IsNullOrEmpty(bib.PageScope))
                    {
                        sb.Append("<pages><style face=\"normal\" font=\"default\" size=\"100%\">");
                        sb.Append(SecurityElement.Escape(bib.PageScope));
                        sb.Append("</style></pages>");
                    }
                }
                #endregion

                #region DOI
                // The DOI goes into <electronic-resource-num>.
                if (prop.Name.Equals("DOI"))
                {
                    if (!string.IsNullOrEmpty(bib.DOI))
                    {
                        sb.Append("<electronic-resource-num><style face=\"normal\" font=\"default\" size=\"100%\">");
                        sb.Append(SecurityElement.Escape(bib.DOI));
                        sb.Append("</style></electronic-resource-num>");
                    }
                }
                #endregion

                #region Keywords
                if (prop.Name.Equals("Keywords"))
                {
                    // A null or empty Keywords array writes no <keywords> wrapper at all.
                    if (bib.Keywords != null && bib.Keywords.Length > 0)
                    {
                        sb.Append("<keywords>");
                        // Each array entry becomes its own <keyword>, empty entries included.
                        // SecurityElement.Escape(null) returns null, and appending null adds
                        // nothing, so a null entry yields an empty style element.
                        foreach (string keywordItem in bib.Keywords)
                        {
                            sb.Append("<keyword>");
                            sb.Append("<style face=\"normal\" font=\"default\" size=\"100%\">");
                            sb.Append(SecurityElement.Escape(keywordItem));
                            sb.Append("</style>");
                            sb.Append("</keyword>");
                        }
                        sb.Append("</keywords>");
                    }
                }
                #endregion

                #region Abstract
                if (prop.Name.Equals("Abstract"))
                {
                    if (!string.IsNullOrEmpty(bib.Abstract))
                    {
                        sb.Append("<abstract><style face=\"normal\" font=\"default\" size=\"100%\">");
                        sb.Append(SecurityElement.Escape(bib.Abstract));
                        sb.Append("</style></abstract>");
                    }
                }
                #endregion

                #region Version
                if (prop.Name.Equals("Version"))
                {
                    // Version is a number, written without escaping into <reprint-edition>. Null
                    // or values of zero and below are skipped.
                    if (bib.Version != null && bib.Version > 0)
                    {
                        sb.Append("<reprint-edition><style face=\"normal\" font=\"default\" size=\"100%\">");
                        sb.Append(bib.Version);
                        sb.Append("</style></reprint-edition>");
                    }
                }
                #endregion

                #region Press
                // Press maps to <publisher>.
                if (prop.Name.Equals("Press"))
                {
                    if (!string.IsNullOrEmpty(bib.Press))
                    {
                        sb.Append("<publisher><style face=\"normal\" font=\"default\" size=\"100%\">");
                        sb.Append(SecurityElement.Escape(bib.Press));
                        sb.Append("</style></publisher>");
                    }
                }
                #endregion

                #region Palce
                // Place maps to <pub-location>.
                if (prop.Name.Equals("Place"))
                {
                    if (!string.IsNullOrEmpty(bib.Place))
                    {
                        sb.Append("<pub-location><style face=\"normal\" font=\"default\" size=\"100%\">");
                        sb.Append(SecurityElement.Escape(bib.Place));
                        sb.Append("</style></pub-location>");
                    }
                }
                #endregion

                #region PublishDate
                if (prop.Name.Equals("PublishDate"))
                {
                    // PublishDate goes into <edition>, not into <dates>. Like PrintDate, it is
                    // formatted with the culture-dependent default date string.
                    if (bib.PublishDate != null && bib.PublishDate > DateTime.MinValue)
                    {
                        sb.Append("<edition><style face=\"normal\" font=\"default\" size=\"100%\">");
                        sb.Append(bib.PublishDate);
                        sb.Append("</style></edition>");
                    }
                }
                #endregion

                #region Language
                if (prop.Name.Equals("Language"))
                {
                    // Language is copied as text. No code translation or normalisation is done.
                    if (!string.IsNullOrEmpty(bib.Language))
                    {
                        sb.Append("<language><style face=\"normal\" font=\"default\" size=\"100%\">");
                        sb.Append(SecurityElement.Escape(bib.Language));
                        sb.Append("</style></language>");
                    }
                }
                #endregion

                #region Url
                if (prop.Name.Equals("Url"))
                {
                    if (!string.IsNullOrEmpty(bib.Url))
                    {
                        // A single URL is written, nested three levels deep in urls, related-urls
                        // and url. This block does not split multiple URLs.
                        sb.Append("<urls><related-urls><url><style face=\"normal\" font=\"default\" size=\"100%\">");
                        sb.Append(SecurityElement.Escape(bib.Url));
                        sb.Append("</style></url></related-urls></urls>");
                    }
                }
                #endregion

                #region PageCount
                if (prop.Name.Equals("PageCount"))
                {
                    // PageCount goes into <section> as a plain number. Null or zero writes
                    // nothing.
                    if (bib.PageCount != null && bib.PageCount > 0)
                    {
                        sb.Append("<section><style face=\"normal\" font=\"default\" size=\"100%\">");
                        sb.Append(bib.PageCount);
                        sb.Append("</style></section>");
                    }
                }
                #endregion

                #region Citaions
                if (prop.Name.Equals("Citations"))
                {
                    // Citations is written into <accession-num>. As with the other numeric fields,
                    // it is written only when it is greater than zero.
                    if (bib.Citations != null && bib.Citations > 0)
                    {
                        sb.Append("<accession-num><style face=\"normal\" font=\"default\" size=\"100%\">");
                        sb.Append(bib.Citations);
                        sb.Append("</style></accession-num>");
                    }
                }

                #endregion

                #region AccessedDate
                if (prop.Name.Equals("AccessedDate"))
                {
                    // AccessedDate uses the same MinValue test and default date formatting as the
                    // other date fields.
                    if (bib.AccessedDate != null && bib.AccessedDate > DateTime.MinValue)
                    {
                        sb.Append("<access-date><style face=\"normal\" font=\"default\" size=\"100%\">");
                        sb.Append(bib.AccessedDate);
                        sb.Append("</style></access-date>");
                    }
                }
                #endregion

                #region CustomString1
                // The five custom strings map one-to-one onto <custom1> to <custom5>, each escaped
                // and each skipped when null or empty.
                if (prop.Name.Equals("CustomString1"))
                {
                    if (!string.IsNullOrEmpty(bib.CustomString1))
                    {
                        sb.Append("<custom1><style face=\"normal\" font=\"default\" size=\"100%\">");
                        sb.Append(SecurityElement.Escape(bib.CustomString1));
                        sb.Append("</style></custom1>");
                    }
                }
                #endregion

                #region CustomString2
                // Same pattern as CustomString1, writing to <custom2>.
                if (prop.Name.Equals("CustomString2"))
                {
                    if (!string.IsNullOrEmpty(bib.CustomString2))
                    {
                        sb.Append("<custom2><style face=\"normal\" font=\"default\" size=\"100%\">");
                        sb.Append(SecurityElement.Escape(bib.CustomString2));
                        sb.Append("</style></custom2>");
                    }
                }
                #endregion

                #region CustomString3
                // Same pattern, writing to <custom3>.
                if (prop.Name.Equals("CustomString3"))
                {
                    if (!string.IsNullOrEmpty(bib.CustomString3))
                    {
                        sb.Append("<custom3><style face=\"normal\" font=\"default\" size=\"100%\">");
                        sb.Append(SecurityElement.Escape(bib.CustomString3));
                        sb.Append("</style></custom3>");
                    }
                }
                #endregion

                #region CustomString4
                // Same pattern, writing to <custom4>.
                if (prop.Name.Equals("CustomString4"))
                {
                    if (!string.IsNullOrEmpty(bib.CustomString4))
                    {
                        sb.Append("<custom4><style face=\"normal\" font=\"default\" size=\"100%\">");
                        sb.Append(SecurityElement.Escape(bib.CustomString4));
                        sb.Append("</style></custom4>");
                    }
                }
                #endregion

                #region CustomString5
                // The last handled property name. Any properties after it in reflection order
                // write nothing.
                if (prop.Name.Equals("CustomString5"))
                {
                    if (!string.IsNullOrEmpty(bib.CustomString5))
                    {
                        sb.Append("<custom5><style face=\"normal\" font=\"default\" size=\"100%\">");
                        sb.Append(SecurityElement.Escape(bib.CustomString5));
                        sb.Append("</style></custom5>");
                    }
                }
                #endregion
            }
            #endregion

            #endregion
        }
    }

}
