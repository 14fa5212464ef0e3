/*
 * Turns one Bibliography record into EndNote-style XML fragments for the aggregated-database
 * reference type, and appends them to a StringBuilder the caller owns. The single static method
 * walks the record's public properties by reflection. For each property name it recognises, it
 * writes the matching element when the value is present; it ignores every other property. Each
 * text value goes through SecurityElement.Escape, and each value is wrapped in the same style
 * element. The method writes only the inner elements, so the caller must write any enclosing
 * record element before and after the call.
 */
using System;
using System.Linq;
using System.Text;
using Ixririo.EvleVo.Model;
using EvleVo.KMS.Clients.Model;
using System.Reflection;
using Ixririo.EvleVo.Resources;
using EvleVo.KMS.Clients.Resources;

namespace EvleVo.KMS.Clients.ImportOrExport
{
    public partial class EndNoteXmlFormat : IImportWithNote, IExport
    {

        /// <summary>
        /// 将参考文献对象转成标准XML格式并写入sb。
        /// </summary>
        static void ExportBibToString_Database(global::EvleVo.KMS.Clients.Model.Bibliography bib, StringBuilder sb)
        {
            // Output order follows the order GetProperties returns the properties, and .NET does
            // not promise any particular order, so the order of child elements is not fixed by
            // this code. A property is written only when its name matches one of the branches
            // below, and each branch runs at most once per property visited.
            foreach (PropertyInfo pi in bib.GetType().GetProperties())
            {
                #region Title(题名/原文名)
                if (pi.Name.Equals("Title"))
                {
                    // Both title fragments are built before anything is appended, so the shared
                    // titles wrapper is opened and closed exactly once, and only when at least one
                    // title exists.
                    string chiTitle = string.Empty;
                    string engTitle = string.Empty;

                    //中文题名不为空
                    if (!string.IsNullOrEmpty(bib.Title))
                    {
                        chiTitle += "<title><style face=\"normal\" font=\"default\" size=\"100%\">";
                        // Escape replaces <, >, &, double quote and apostrophe with XML entities.
                        // For example, "A&B" is written as "A&amp;B", which keeps user text from
                        // breaking the markup.
                        chiTitle += System.Security.SecurityElement.Escape(bib.Title);
                        chiTitle += "</style></title>";
                    }
                    //英文题名不为空
                    if (!string.IsNullOrEmpty(bib.ForeignTitle))
                    {
                        engTitle += "<translated-title><style face=\"normal\" font=\"default\" size=\"100%\">";
                        engTitle += System.Security.SecurityElement.Escape(bib.ForeignTitle);
                        engTitle += "</style></translated-title>";
                    }
                    //中文题名不为空
                    if (!string.IsNullOrEmpty(chiTitle))
                    {
                        sb.Append("<titles>");
                        sb.Append(chiTitle);

                        if (!string.IsNullOrEmpty(engTitle))
                        {
                            sb.Append(engTitle);
                        }
                        sb.Append("</titles>");
                    }
                    else if (!string.IsNullOrEmpty(engTitle))
                    {
                        sb.Append("<titles>");
                        sb.Append(engTitle);
                        sb.Append("</titles>");
                    }
                }
                #endregion
                #region Type(参考文献类型)
                else if (pi.Name.Equals("Type"))
                {
                    // The reference type is constant and does not depend on the value of bib.Type.
                    // It is written whenever the record's type exposes a property named Type.
                    sb.Append(@"<ref-type name=""Aggregated Database"">55</ref-type>");
                }
                #endregion
                #region Authors(作者)
                else if (pi.Name.Equals("Authors"))
                {
                    // A null or empty Authors array produces neither contributors nor
                    // auth-address.
                    if (bib.Authors != null && bib.Authors.Length > 0)
                    {
                        string chiAuthor = string.Empty;
                        string engAuthor = string.Empty;
                        string orgAuthor = string.Empty;
                        // Each author feeds the three accumulators independently. Positions in the
                        // authors and translated-authors lists line up only when every author has
                        // both names, because an author missing one name is left out of that list.
                        foreach (Author author in bib.Authors)
                        {
                            if (!string.IsNullOrEmpty(author.FullName))
                            {
                                chiAuthor += @"<author><style face=""normal"" font=""default"" size=""100%"">";
                                chiAuthor += System.Security.SecurityElement.Escape(author.FullName);
                                chiAuthor += @"</style></author>";
                            }
                            if (!string.IsNullOrEmpty(author.FullNameEn))
                            {
                                engAuthor += @"<author><style face=""normal"" font=""default"" size=""100%"">";
                                engAuthor += System.Security.SecurityElement.Escape(author.FullNameEn);
                                engAuthor += @"</style></author>";
                            }
                            if (!string.IsNullOrEmpty(author.Organization))
                            {
                                // Organizations are joined with a trailing semicolon after each
                                // one; the last semicolon is removed when the address is written.
                                orgAuthor += System.Security.SecurityElement.Escape(author.Organization) + ";";
                            }

                        }
                        // Same wrapper pattern as titles: translated-authors is placed inside the
                        // same contributors element, after authors. When only English names exist,
                        // contributors holds translated-authors alone.
                        if (!string.IsNullOrEmpty(chiAuthor))
                        {
                            sb.Append("<contributors>");
                            sb.Append("<authors>");
                            sb.Append(chiAuthor);
                            sb.Append("</authors>");
                            if (!string.IsNullOrEmpty(engAuthor))
                            {
                                sb.Append("<translated-authors>");
                                sb.Append(engAuthor);
                                sb.Append("</translated-authors>");
                                sb.Append("</contributors>");
                            }
                            else
                            {
                                sb.Append("</contributors>");
                            }
                        }
                        else if (!string.IsNullOrEmpty(engAuthor))
                        {
                            sb.Append("<contributors>");
                            sb.Append("<translated-authors>");
                            sb.Append(engAuthor);
                            sb.Append("</translated-authors>");
                            sb.Append("</contributors>");
                        }
                        // The address is written after contributors and does not depend on whether
                        // any author name was present.
                        if (!string.IsNullOrEmpty(orgAuthor))
                        {
                            sb.Append(@"<auth-address><style face=""normal"" font=""default"" size=""100%"">");
                            // Example: organizations "Univ A" and "Univ B" build "Univ A;Univ B;",
                            // which is trimmed to "Univ A;Univ B". Trim also strips semicolons at
                            // the very start of the string.
                            sb.Append(orgAuthor.Trim(';'));
                            sb.Append(@"</style></auth-address>");
                        }
                    }

                }
                #endregion
                #region Comments(备注)
                else if (pi.Name.Equals("Comments"))
                {
                    if (!string.IsNullOrEmpty(bib.Comments))
                    {
                        sb.Append(@"<research-notes><style face=""normal"" font=""default"" size=""100%"">");
                        sb.Append(System.Security.SecurityElement.Escape(bib.Comments));
                        sb.Append(@"</style></research-notes>");
                    }
                }
                #endregion
                #region Media(出版物)
                else if (pi.Name.Equals("Media"))
                {
                    if(!string.IsNullOrEmpty(bib.Media))
                    {
                        sb.Append(@"<periodical><full-title><style face=""normal"" font=""default"" size=""100%"">");
                        sb.Append(System.Security.SecurityElement.Escape(bib.Media));
                        sb.Append(@"</style></full-title></periodical>");
                    }
                }
                #endregion
                #region ISSN(期刊信息)
                else if(pi.Name.Equals("ISSN"))
                {
                    if(!string.IsNullOrEmpty(bib.ISSN))
                    {
                        // The ISSN value is written into the isbn element.
                        sb.Append(@"<isbn><style face=""normal"" font=""default"" size=""100%"">");
                        sb.Append(System.Security.SecurityElement.Escape(bib.ISSN));
                        sb.Append(@"</style></isbn>");
                    }
                }

                #endregion
                #region Year(年份 查找日期)
                else if (pi.Name.Equals("Year"))
                {
                    string yearChi = string.Empty;
                    string yearEng = string.Empty;
                    // Only a positive year is written. Null, 0 and negative years are skipped.
                    if (bib.Year != null && bib.Year > 0 && bib.Year.HasValue)
                    {
                        // The numeric year is concatenated without escaping, so 2019 becomes
                        // <year><style …>2019</style></year>.
                        yearChi += @"<year><style face=""normal"" font=""default"" size=""100%"">" + bib.Year + @"</style></year>";
                    }
                    if (bib.PrintDate != null && bib.PrintDate.HasValue && bib.PrintDate > DateTime.MinValue)
                    {
                        // The date is turned into text by DateTime's default ToString, so its
                        // format depends on the current culture. DateTime.MinValue counts as
                        // unset.
                        yearEng += @"<pub-dates><date><style face=""normal"" font=""default"" size=""100%"">" + bib.PrintDate + @"</style></date></pub-dates>";
                    }
                    // Year comes first and pub-dates second inside one dates wrapper. Either one
                    // alone still gets the wrapper, and when both are missing nothing is written.
                    if (!string.IsNullOrEmpty(yearChi))
                    {
                        sb.Append("<dates>");
                        sb.Append(yearChi);
                        if (!string.IsNullOrEmpty(yearEng))
                        {
                            sb.Append(yearEng);
                            sb.Append("</dates>");
                        }
                        else
                        {
                            sb.Append("</dates>");
                        }
                    }
                    else if (!string.IsNullOrEmpty(yearEng))
                    {
                        sb.Append("<dates>");
                        sb.Append(yearEng);
                        sb.Append("</dates>");
                    }
                }
                #endregion
                #region Volume(卷)
                else if (pi.Name.Equals("Volume"))
                {
                    if (!string.IsNullOrEmpty(bib.Volume))
                    {
                        sb.Append(@"<volume><style face=""normal"" font=""default"" size=""100%"">");
                        sb.Append(System.Security.SecurityElement.Escape(bib.Volume));
                        sb.Append(@"</style></volume>");
                    }

                }
                #endregion
                #region Issue(期)
                else if (pi.Name.Equals("Issue"))
                {
                    if (!string.IsNullOrEmpty(bib.Issue))
                    {
                        sb.Append(@"<number><style face=""normal"" font=""default"" size=""100%"">");
                        sb.Append(System.Security.SecurityElement.Escape(bib.Issue));
                        sb.Append(@"</style></number>");
                    }
                }
                #endregion
                #region PageScope(页码范围)
                else if (pi.Name.Equals("PageScope"))
                {
                    if (!string.IsNullOrEmpty(bib.PageScope))
                    {
                        sb.Append(@"<pages><style face=""normal"" font=""default"" size=""100%"">");
                        sb.Append(System.Security.SecurityElement.Escape(bib.PageScope));
                        sb.Append(@"</style></pages>");
                    }
                }
                #endregion
                #region DOI(电子资源号)
                else if (pi.Name.Equals("DOI"))
                {
                    if (!string.IsNullOrEmpty(bib.DOI))
                    {
                        sb.Append(@"<electronic-resource-num><style face=""normal"" font=""default"" size=""100%"">");
                        sb.Append(System.Security.SecurityElement.Escape(bib.DOI));
                        sb.Append(@"</style></electronic-resource-num>");
                    }
                }
                #endregion
                #region DutyPerson(责任者信息)
                else if (pi.Name.Equals("DutyPerson"))
                {
                    if (!string.IsNullOrEmpty(bib.DutyPerson))
                    {
                        // DutyPerson and Press both write a publisher element. When both are set,
                        // two publisher elements appear, in the order reflection visits the two
                        // properties.
                        sb.Append(@"<publisher><style face=""normal"" font=""default"" size=""100%"">");
                        sb.Append(System.Security.SecurityElement.Escape(bib.DutyPerson));
                        sb.Append(@"</style></publisher>");
                    }
                }
                #endregion
                #region Keywords(主题词)
                else if (pi.Name.Equals("Keywords"))
                {
                    // A null or empty array writes no keywords wrapper. Otherwise each entry
                    // becomes its own keyword element; an empty-string entry still produces an
                    // empty keyword.
                    if (bib.Keywords != null && bib.Keywords.Length > 0)
                    {
                        sb.Append("<keywords>");
                        foreach (string keyword in bib.Keywords)
                        {
                            sb.Append("<keyword>");
                            sb.Append(@"<style face=""normal"" font=""default"" size=""100%"">");
                            sb.Append(System.Security.SecurityElement.Escape(keyword));
                            sb.Append("</style>");
                            sb.Append("</keyword>");
                        }

                        sb.Append("</keywords>");
                    }
                }
                #endregion
                #region Abstract(文摘)
                else if (pi.Name.Equals("Abstract"))
                {
                    if(!string.IsNullOrEmpty(bib.Abstract))
                    {
                        sb.Append(@"<abstract><style face=""normal"" font=""default"" size=""100%"">");
                        sb.Append(System.Security.SecurityElement.Escape(bib.Abstract));
                        sb.Append(@"</style></abstract>");
                    }
                }
                #endregion
                #region Version(版次)
                else if(pi.Name.Equals("Version"))
                {
                    // Only a positive version number is written, unescaped, into reprint-edition.
                    if(bib.Version != null && bib.Version > 0 && bib.Version.HasValue)
                    {
                        sb.Append(@"<reprint-edition><style face=""normal"" font=""default"" size=""100%"">");
                        sb.Append(bib.Version);
                        sb.Append(@"</style></reprint-edition>");
                    }
                }
                #endregion
                #region Press(出版社)
                else if (pi.Name.Equals("Press"))
                {
                    if (!string.IsNullOrEmpty(bib.Press))
                    {
                        sb.Append(@"<publisher><style face=""normal"" font=""default"" size=""100%"">");
                        sb.Append(System.Security.SecurityElement.Escape(bib.Press));
                        sb.Append(@"</style></publisher>");
                    }
                }
                #endregion
                #region Place(出版地)
                else if (pi.Name.Equals("Place"))
                {
                    if (!string.IsNullOrEmpty(bib.Place))
                    {
                        sb.Append(@"<pub-location><style face=""normal"" font=""default"" size=""100%"">");
                        sb.Append(System.Security.SecurityElement.Escape(bib.Place));
                        sb.Append(@"</style></pub-location>");
                    }
                }
                #endregion
                #region PublishDate(出版日期)
                else if (pi.Name.Equals("PublishDate"))
                {
                    // PublishDate is written into the edition element, using the culture-dependent
                    // default date text. Null and DateTime.MinValue are skipped.
                    if (bib.PublishDate != null && bib.PublishDate.HasValue && bib.PublishDate > DateTime.MinValue)
                    {
                        sb.Append(@"<edition><style face=""normal"" font=""default"" size=""100%"">");
                        sb.Append(bib.PublishDate);
                        sb.Append(@"</style></edition>");
                    }
                }
                #endregion
                #region Language(语言)
                else if (pi.Name.Equals("Language"))
                {
                    if(!string.IsNullOrEmpty(bib.Language))
                    {
                        sb.Append(@"<language><style face=""normal"" font=""default"" size=""100%"">");
                        sb.Append(System.Security.SecurityElement.Escape(bib.Language));
                        sb.Append(@"</style></language>");
                    }
                }
                #endregion
                #region Url(来源数据库的URL)
                else if (pi.Name.Equals("Url"))
                {
                    if (!string.IsNullOrEmpty(bib.Url))
                    {
                        // The URL sits three levels deep, urls/related-urls/url, with the escaped
                        // text inside the style element.
                        sb.Append(@"<urls><related-urls><url><style face=""normal"" font=""default"" size=""100%"">");
                        sb.Append(System.Security.SecurityElement.Escape(bib.Url));
                        sb.Append(@"</style></url></related-urls></urls>");
                    }
                }
                #endregion
                #region PageCount(页数)
                else if (pi.Name.Equals("PageCount"))
                {
                    // Only a positive page count is written, into the section element.
                    if (bib.PageCount != null && bib.PageCount > 0 && bib.PageCount.HasValue)
                    {
                        sb.Append(@"<section><style face=""normal"" font=""default"" size=""100%"">");
                        sb.Append(bib.PageCount);
                        sb.Append(@"</style></section>");
                    }
                }
                #endregion
                #region Citaions(被引频次)
                else if (pi.Name.Equals("Citations"))
                {
                    // Only a positive citation count is written, into accession-num; a count of 0
                    // is left out.
                    if (bib.Citations != null && bib.Citations > 0 && bib.Citations.HasValue)
                    {
                        sb.Append(@"<accession-num><style face=""normal"" font=""default"" size=""100%"">");
                        sb.Append(bib.Citations);
                        sb.Append(@"</style></accession-num>");
                    }
                }
                #endregion
                #region AccessedDate(访问日期)
                else if (pi.Name.Equals("AccessedDate"))
                {
                    // The access date follows the same rule as the other dates: null and
                    // DateTime.MinValue are skipped, and the text format follows the current
                    // culture.
                    if (bib.AccessedDate != null && bib.AccessedDate.HasValue && bib.AccessedDate > DateTime.MinValue)
                    {
                        sb.Append(@"<access-date><style face=""normal"" font=""default"" size=""100%"">");
                        sb.Append(bib.AccessedDate);
                        sb.Append(@"</style></access-date>");
                    }
                }
                #endregion
                #region CustomString1
                else if (pi.Name.Equals("CustomString1"))
                {
                    // CustomString1 through CustomString5 map one-to-one onto custom1 through
                    // custom5. Each is escaped, and each is skipped when null or empty.
                    if (!string.IsNullOrEmpty(bib.CustomString1))
                    {
                        sb.Append(@"<custom1><style face=""normal"" font=""default"" size=""100%"">");
                        sb.Append(System.Security.SecurityElement.Escape(bib.CustomString1));
                        sb.Append(@"</style></custom1>");
                    }
                }
                #endregion
                #region CustomString2
                else if (pi.Name.Equals("CustomString2"))
                {
                    if (!string.IsNullOrEmpty(bib.CustomString2))
                    {
                        sb.Append(@"<custom2><style face=""normal"" font=""default"" size=""100%"">");
                        sb.Append(System.Security.SecurityElement.Escape(bib.CustomString2));
                        sb.Append(@"</style></custom2>");
                    }
                }
                #endregion
                #region CustomString3
                else if (pi.Name.Equals("CustomString3"))
                {
                    if (!string.IsNullOrEmpty(bib.CustomString3))
                    {
                        sb.Append(@"<custom3><style face=""normal"" font=""default"" size=""100%"">");
                        sb.Append(System.Security.SecurityElement.Escape(bib.CustomString3));
                        sb.Append(@"</style></custom3>");
                    }
                }
                #endregion
                #region CustomString4
                else if (pi.Name.Equals("CustomString4"))
                {
                    if (!string.IsNullOrEmpty(bib.CustomString4))
                    {
                        sb.Append(@"<custom4><style face=""normal"" font=""default"" size=""100%"">");
                        sb.Append(System.Security.SecurityElement.Escape(bib.CustomString4));
                        sb.Append(@"</style></custom4>");
                    }
                }
                #endregion
                #region CustomString5
                else if (pi.Name.Equals("CustomString5"))
                {
                    if (!string.IsNullOrEmpty(bib.CustomString5))
                    {
                        sb.Append(@"<custom5><style face=""normal"" font=""default"" size=""100%"">");
                        sb.Append(System.Security.SecurityElement.Escape(bib.CustomString5));
                        sb.Append(@"</style></custom5>");
                    }
                }
                #endregion

            }
        }
    }
}
