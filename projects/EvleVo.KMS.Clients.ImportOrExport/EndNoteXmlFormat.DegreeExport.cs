/*
 * Turns one thesis-type bibliography record into EndNote XML element fragments and appends them to
 * a StringBuilder supplied by the caller. The single method walks the public properties of the
 * record's runtime type. For each property name it recognizes, it reads the matching typed member
 * directly and appends at most one block, so reflection only decides which fields are visited and
 * in what sequence. Text values go through SecurityElement.Escape and are wrapped in a fixed style
 * element, while numbers and dates are appended in their default string form. Empty, null or
 * non-positive values produce nothing, and no enclosing record element is written here.
 */
using System;
using System.Linq;
using System.Text;
using Ixririo.EvleVo.Model;
using Ixririo.EvleVo.Resources;

namespace EvleVo.KMS.Clients.ImportOrExport
{
    /// <summary>
    /// EndNote的XML数据格式-实体Libray,Reference
    /// </summary>
    public partial class EndNoteXmlFormat : IImportWithNote, IExport
    {
        #region 内部方法-导出-将书目转为XML字符串

        /// <summary>
        /// Only appends to sb and never clears it, so anything already in the builder stays in
        /// front of these fragments. A null bib throws at GetType before anything is appended.
        /// </summary>
        private static void ExportBibToString_Degree(global::EvleVo.KMS.Clients.Model.Bibliography bib, StringBuilder sb)
        {
            // GetProperties with no arguments returns the public instance and static properties of
            // the runtime type, so a subclass property with a recognized name is visited too. The
            // output sequence follows the order that call returns, and property names that match
            // no branch below are skipped without output.
            foreach (System.Reflection.PropertyInfo info in bib.GetType().GetProperties())
            {
                #region 题名

                if (info.Name.Equals("Title"))
                {
                    // Both fragments are built first so the titles wrapper is emitted only when at
                    // least one exists. For example, an empty Title and a ForeignTitle of "X" give
                    // titles containing only a translated-title holding X.
                    string strTitle = string.Empty;
                    string strForeignTitle = string.Empty;

                    if (!string.IsNullOrEmpty(bib.Title))
                    {
                        strTitle += @"<title><style face=""normal"" font=""default"" size=""100%"">";
                        // Escape turns <, >, &, double quote and apostrophe into XML entities, so
                        // markup characters in the title are written as text instead of becoming
                        // tags.
                        strTitle += System.Security.SecurityElement.Escape(bib.Title);
                        strTitle += "</style></title>";
                    }
                    if (!string.IsNullOrEmpty(bib.ForeignTitle))
                    {
                        strForeignTitle += @"<translated-title><style face=""normal"" font=""default"" size=""100%"">";
                        strForeignTitle += System.Security.SecurityElement.Escape(bib.ForeignTitle);
                        strForeignTitle += "</style></translated-title>";
                    }

                    if (!string.IsNullOrEmpty(strTitle))
                    {
                        sb.Append("<titles>");

                        sb.Append(strTitle);

                        // Inside titles, the title always comes before the translated-title when
                        // both are present.
                        if (!string.IsNullOrEmpty(strForeignTitle))
                        {
                            sb.Append(strForeignTitle);
                        }

                        sb.Append("</titles>");
                    }
                    else if (!string.IsNullOrEmpty(strForeignTitle))
                    {
                        sb.Append("<titles>");
                        sb.Append(strForeignTitle);
                        sb.Append("</titles>");
                    }
                }

                #endregion

                #region 文献类型

                else if (info.Name.Equals("Type"))
                {
                    // Appended whenever the record type has a property named Type, with the same
                    // fixed name and number whatever bib.Type holds.
                    sb.Append(@"<ref-type name=""Thesis"">32</ref-type>");
                }

                #endregion

                #region 作者

                else if (info.Name.Equals("Authors"))
                {
                    // The whole branch, including the DutyPerson handling, is skipped when Authors
                    // is null or empty. A record with a DutyPerson but no authors therefore gets
                    // no tertiary-authors element.
                    if (bib.Authors != null && bib.Authors.Length > 0)
                    {
                        string strAuthorsCh = string.Empty;
                        string strAuthorsEn = string.Empty;
                        string strOrganizations = string.Empty;
                        string strTertiaryAuthors = string.Empty;
                        // One pass fills three buffers: native-name authors, English-name authors
                        // and a semicolon-terminated organization list. An author who lacks one of
                        // the names still contributes the others.
                        foreach (Author author in bib.Authors)
                        {
                            if (!string.IsNullOrEmpty(author.FullName))
                            {
                                strAuthorsCh += @"<author><style face=""normal"" font=""default"" size=""100%"">";
                                strAuthorsCh += System.Security.SecurityElement.Escape(author.FullName);
                                strAuthorsCh += "</style></author>";
                            }
                            if (!string.IsNullOrEmpty(author.FullNameEn))
                            {
                                strAuthorsEn += @"<author><style face=""normal"" font=""default"" size=""100%"">";
                                strAuthorsEn += System.Security.SecurityElement.Escape(author.FullNameEn);
                                strAuthorsEn += "</style></author>";
                            }
                            if (!string.IsNullOrEmpty(author.Organization))
                            {
                                // Each organization is followed by a separator. For example, "A"
                                // and "B" accumulate to "A;B;", which the Trim further down turns
                                // into "A;B".
                                strOrganizations += System.Security.SecurityElement.Escape(author.Organization) + @";";
                            }
                        }

                        if (!string.IsNullOrEmpty(bib.DutyPerson))
                        {
                            // DutyPerson becomes a single author entry that is written only under
                            // tertiary-authors.
                            strTertiaryAuthors += @"<author><style face=""normal"" font=""default"" size=""100%"">" + System.Security.SecurityElement.Escape(bib.DutyPerson) + "</style></author>";
                        }


                        // The contributors wrapper is opened only when a buffer is non-empty. With
                        // native names the order is authors, tertiary-authors, translated-authors;
                        // without them, translated-authors comes before tertiary-authors.
                        if (!string.IsNullOrEmpty(strAuthorsCh))
                        {
                            sb.Append("<contributors>");
                            sb.Append("<authors>");
                            sb.Append(strAuthorsCh);
                            sb.Append("</authors>");
                            if (!string.IsNullOrEmpty(strTertiaryAuthors))
                            {
                                sb.Append("<tertiary-authors>");
                                sb.Append(strTertiaryAuthors);
                                sb.Append("</tertiary-authors>");
                            }
                            // Both arms close contributors, so the wrapper is closed whether or
                            // not English names exist.
                            if (!string.IsNullOrEmpty(strAuthorsEn))
                            {
                                sb.Append("<translated-authors>");
                                sb.Append(strAuthorsEn);
                                sb.Append("</translated-authors>");
                                sb.Append("</contributors>");
                            }
                            else
                            {
                                sb.Append("</contributors>");
                            }
                        }
                        else if (!string.IsNullOrEmpty(strAuthorsEn))
                        {
                            sb.Append("<contributors>");
                            sb.Append("<translated-authors>");
                            sb.Append(strAuthorsEn);
                            sb.Append("</translated-authors>");
                            if (!string.IsNullOrEmpty(strTertiaryAuthors))
                            {
                                sb.Append("<tertiary-authors>");
                                sb.Append(strTertiaryAuthors);
                                sb.Append("</tertiary-authors>");
                            }
                            sb.Append("</contributors>");
                        }
                        else if (!string.IsNullOrEmpty(strTertiaryAuthors))
                        {
                            sb.Append("<contributors>");
                            sb.Append("<tertiary-authors>");
                            sb.Append(strTertiaryAuthors);
                            sb.Append("</tertiary-authors>");
                            sb.Append("</contributors>");
                        }


                        // auth-address sits after contributors, not inside it, and is written only
                        // when at least one author has an organization.
                        if (!string.IsNullOrEmpty(strOrganizations))
                        {
                            sb.Append(@"<auth-address><style face=""normal"" font=""default"" size=""100%"">");
                            // Trim removes semicolons from both ends, so a semicolon at the very
                            // start of the first organization, or left at the end of the last one,
                            // is removed as well.
                            sb.Append(strOrganizations.Trim(';'));
                            sb.Append("</style></auth-address>");
                        }
                    }
                }

                #endregion

                #region 备注

                else if (info.Name.Equals("Comments"))
                {
                    // Comments are exported as the research-notes element.
                    if (!string.IsNullOrEmpty(bib.Comments))
                    {
                        sb.Append(@"<research-notes><style face=""normal"" font=""default"" size=""100%"">");
                        sb.Append(System.Security.SecurityElement.Escape(bib.Comments));
                        sb.Append("</style></research-notes>");
                    }
                }

                #endregion

                #region 载体

                else if (info.Name.Equals("Media"))
                {
                    // Media is mapped to the publisher element, not Press, which goes to orig-pub
                    // further down.
                    if (!string.IsNullOrEmpty(bib.Media))
                    {
                        sb.Append(@"<publisher><style face=""normal"" font=""default"" size=""100%"">");
                        sb.Append(System.Security.SecurityElement.Escape(bib.Media));
                        sb.Append("</style></publisher>");
                    }
                }

                #endregion

                #region ISSN

                else if (info.Name.Equals("ISSN"))
                {
                    if (!string.IsNullOrEmpty(bib.ISSN))
                    {
                        // The ISSN value is written into the isbn element; this method writes no
                        // separate ISSN element.
                        sb.Append(@"<isbn><style face=""normal"" font=""default"" size=""100%"">");
                        sb.Append(System.Security.SecurityElement.Escape(bib.ISSN));
                        sb.Append("</style></isbn>");
                    }
                }

                #endregion

                #region 年

                else if (info.Name.Equals("Year"))
                {
                    string strYear = string.Empty;
                    string strPubDates = string.Empty;
                    // A null, zero or negative Year writes nothing. A positive value is
                    // concatenated through its default string form, without escaping, since it
                    // holds only digits.
                    if (bib.Year != null && bib.Year > 0)
                    {
                        strYear += @"<year><style face=""normal"" font=""default"" size=""100%"">" + bib.Year + @"</style></year>";
                    }
                    // PrintDate is concatenated through the default DateTime string conversion,
                    // which follows the current culture, so the text inside date depends on the
                    // culture settings of the running thread. DateTime.MinValue counts as unset.
                    if (bib.PrintDate != null && bib.PrintDate > DateTime.MinValue)
                    {
                        strPubDates += @"<pub-dates><date><style face=""normal"" font=""default"" size=""100%"">" + bib.PrintDate + @"</style></date></pub-dates>";
                    }

                    // Inside dates, year always precedes pub-dates, and the dates wrapper appears
                    // only when at least one of the two was built.
                    if (!string.IsNullOrEmpty(strYear))
                    {
                        sb.Append(@"<dates>");
                        sb.Append(strYear);
                        if (!string.IsNullOrEmpty(strPubDates))
                        {
                            sb.Append(strPubDates);
                            sb.Append(@"</dates>");
                        }
                        else
                        {
                            sb.Append(@"</dates>");
                        }
                    }
                    else if (!string.IsNullOrEmpty(strPubDates))
                    {
                        sb.Append(@"<dates>");
                        sb.Append(strPubDates);
                        sb.Append(@"</dates>");
                    }
                }

                #endregion

                #region 卷

                else if (info.Name.Equals("Volume"))
                {
                    // Volume is written as escaped text, so values like "3-4" pass through
                    // unchanged.
                    if (!string.IsNullOrEmpty(bib.Volume))
                    {
                        sb.Append(@"<volume><style face=""normal"" font=""default"" size=""100%"">");
                        sb.Append(System.Security.SecurityElement.Escape(bib.Volume));
                        sb.Append("</style></volume>");
                    }
                }

                #endregion

                #region Number

                else if (info.Name.Equals("Issue"))
                {
                    // Issue is exported under the number element.
                    if (!string.IsNullOrEmpty(bib.Issue))
                    {
                        sb.Append(@"<number><style face=""normal"" font=""default"" size=""100%"">");
                        sb.Append(System.Security.SecurityElement.Escape(bib.Issue));
                        sb.Append("</style></number>");
                    }
                }

                #endregion

                #region 页码范围

                else if (info.Name.Equals("PageScope"))
                {
                    // PageScope goes out as escaped text in pages, with no check on its format.
                    if (!string.IsNullOrEmpty(bib.PageScope))
                    {
                        sb.Append(@"<pages><style face=""normal"" font=""default"" size=""100%"">");
                        sb.Append(System.Security.SecurityElement.Escape(bib.PageScope));
                        sb.Append("</style></pages>");
                    }
                }

                #endregion

                #region DOI

                else if (info.Name.Equals("DOI"))
                {
                    // DOI is exported as electronic-resource-num.
                    if (!string.IsNullOrEmpty(bib.DOI))
                    {
                        sb.Append(@"<electronic-resource-num><style face=""normal"" font=""default"" size=""100%"">");
                        sb.Append(System.Security.SecurityElement.Escape(bib.DOI));
                        sb.Append("</style></electronic-resource-num>");
                    }
                }

                #endregion

                #region 主题词

                else if (info.Name.Equals("Keywords"))
                {
                    // Each keyword gets its own keyword element in array order. An empty array
                    // writes no keywords wrapper at all, while an array with entries writes one
                    // keyword element per entry.
                    if (bib.Keywords != null && bib.Keywords.Length > 0)
                    {
                        sb.Append(@"<keywords>");
                        foreach (string strKeyWord in bib.Keywords)
                        {
                            sb.Append(@"<keyword>");
                            sb.Append(@"<style face=""normal"" font=""default"" size=""100%"">");
                            sb.Append(System.Security.SecurityElement.Escape(strKeyWord));
                            sb.Append("</style>");
                            sb.Append("</keyword>");
                        }
                        sb.Append(@"</keywords>");
                    }
                }

                #endregion

                #region 摘要

                else if (info.Name.Equals("Abstract"))
                {
                    // The abstract text is escaped like every other free-text field before being
                    // wrapped.
                    if (!string.IsNullOrEmpty(bib.Abstract))
                    {
                        sb.Append(@"<abstract><style face=""normal"" font=""default"" size=""100%"">");
                        sb.Append(System.Security.SecurityElement.Escape(bib.Abstract));
                        sb.Append("</style></abstract>");
                    }
                }

                #endregion

                #region 版次

                else if (info.Name.Equals("Version"))
                {
                    // Only a positive Version is written. It is appended as a number and is not
                    // escaped.
                    if (bib.Version != null && bib.Version > 0)
                    {
                        sb.Append(@"<edition><style face=""normal"" font=""default"" size=""100%"">");
                        sb.Append(bib.Version);
                        sb.Append(@"</style></edition>");
                    }
                }

                #endregion

                #region 出版者

                else if (info.Name.Equals("Press"))
                {
                    // Press is mapped to orig-pub rather than to publisher.
                    if (!string.IsNullOrEmpty(bib.Press))
                    {
                        sb.Append(@"<orig-pub><style face=""normal"" font=""default"" size=""100%"">");
                        sb.Append(System.Security.SecurityElement.Escape(bib.Press));
                        sb.Append("</style></orig-pub>");
                    }
                }

                #endregion

                #region 出版地(出版单位)

                else if (info.Name.Equals("Place"))
                {
                    // Place is written as pub-location.
                    if (!string.IsNullOrEmpty(bib.Place))
                    {
                        sb.Append(@"<pub-location><style face=""normal"" font=""default"" size=""100%"">");
                        sb.Append(System.Security.SecurityElement.Escape(bib.Place));
                        sb.Append("</style></pub-location>");
                    }
                }

                #endregion

                #region PublishDate

                else if (info.Name.Equals("PublishDate"))
                {
                    // PublishDate uses the same culture-dependent default DateTime conversion as
                    // PrintDate, and DateTime.MinValue is treated as unset.
                    if (bib.PublishDate != null && bib.PublishDate > DateTime.MinValue)
                    {
                        sb.Append(@"<edition><style face=""normal"" font=""default"" size=""100%"">");
                        sb.Append(bib.PublishDate);
                        sb.Append("</style></edition>");
                    }
                }

                #endregion

                #region 语种

                else if (info.Name.Equals("Language"))
                {
                    // Language is copied as free text; no code mapping is applied.
                    if (!string.IsNullOrEmpty(bib.Language))
                    {
                        sb.Append(@"<language><style face=""normal"" font=""default"" size=""100%"">");
                        sb.Append(System.Security.SecurityElement.Escape(bib.Language));
                        sb.Append("</style></language>");
                    }
                }

                #endregion

                #region URL

                else if (info.Name.Equals("Url"))
                {
                    // A single Url is nested three levels deep under urls and related-urls, and
                    // only one url element is ever written.
                    if (!string.IsNullOrEmpty(bib.Url))
                    {
                        sb.Append(@"<urls><related-urls><url><style face=""normal"" font=""default"" size=""100%"">");
                        sb.Append(System.Security.SecurityElement.Escape(bib.Url));
                        sb.Append(@"</style></url></related-urls></urls>");
                    }
                }

                #endregion

                #region PageCount

                else if (info.Name.Equals("PageCount"))
                {
                    // PageCount is written into section and only when positive, so a count of 0
                    // writes nothing.
                    if (bib.PageCount != null && bib.PageCount > 0)
                    {
                        sb.Append(@"<section><style face=""normal"" font=""default"" size=""100%"">");
                        sb.Append(bib.PageCount);
                        sb.Append(@"</style></section>");
                    }
                }

                #endregion

                #region 被引频次(不停更新网站会刷新,80代表80次)

                else if (info.Name.Equals("Citations"))
                {
                    // Citations goes into accession-num only when above zero, so an uncited record
                    // has no such element.
                    if (bib.Citations != null && bib.Citations > 0)
                    {
                        sb.Append(@"<accession-num><style face=""normal"" font=""default"" size=""100%"">");
                        sb.Append(bib.Citations);
                        sb.Append(@"</style></accession-num>");
                    }
                }

                #endregion

                #region AccessedDate

                else if (info.Name.Equals("AccessedDate"))
                {
                    // AccessedDate is written through the default DateTime conversion, with
                    // DateTime.MinValue treated as unset.
                    if (bib.AccessedDate != null && bib.AccessedDate > DateTime.MinValue)
                    {
                        sb.Append(@"<access-date><style face=""normal"" font=""default"" size=""100%"">");
                        sb.Append(bib.AccessedDate);
                        sb.Append(@"</style></access-date>");
                    }
                }

                #endregion

                #region CustomString1

                else if (info.Name.Equals("CustomString1"))
                {
                    // CustomString1 through CustomString5 map one to one onto custom1 through
                    // custom5. Each is escaped and written independently, so gaps such as only
                    // CustomString3 being set are kept as they are.
                    if (!string.IsNullOrEmpty(bib.CustomString1))
                    {
                        sb.Append(@"<custom1><style face=""normal"" font=""default"" size=""100%"">");
                        sb.Append(System.Security.SecurityElement.Escape(bib.CustomString1));
                        sb.Append("</style></custom1>");
                    }
                }

                #endregion

                #region CustomString2

                else if (info.Name.Equals("CustomString2"))
                {
                    if (!string.IsNullOrEmpty(bib.CustomString2))
                    {
                        sb.Append(@"<custom2><style face=""normal"" font=""default"" size=""100%"">");
                        sb.Append(System.Security.SecurityElement.Escape(bib.CustomString2));
                        sb.Append("</style></custom2>");
                    }
                }

                #endregion

                #region CustomString3

                else if (info.Name.Equals("CustomString3"))
                {
                    if (!string.IsNullOrEmpty(bib.CustomString3))
                    {
                        sb.Append(@"<custom3><style face=""normal"" font=""default"" size=""100%"">");
                        sb.Append(System.Security.SecurityElement.Escape(bib.CustomString3));
                        sb.Append("</style></custom3>");
                    }
                }

                #endregion

                #region CustomString4

                else if (info.Name.Equals("CustomString4"))
                {
                    if (!string.IsNullOrEmpty(bib.CustomString4))
                    {
                        sb.Append(@"<custom4><style face=""normal"" font=""default"" size=""100%"">");
                        sb.Append(System.Security.SecurityElement.Escape(bib.CustomString4));
                        sb.Append("</style></custom4>");
                    }
                }

                #endregion

                #region CustomString5

                else if (info.Name.Equals("CustomString5"))
                {
                    if (!string.IsNullOrEmpty(bib.CustomString5))
                    {
                        sb.Append(@"<custom5><style face=""normal"" font=""default"" size=""100%"">");
                        sb.Append(System.Security.SecurityElement.Escape(bib.CustomString5));
                        sb.Append("</style></custom5>");
                    }
                }

                #endregion
            }
        }
    }
}

#endregion
