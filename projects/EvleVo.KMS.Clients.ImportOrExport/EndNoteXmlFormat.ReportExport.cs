/*
 * Turns one Bibliography into the body of an EndNote XML record of the Report type (ref-type 27),
 * appending tags to the StringBuilder the caller passes in; no enclosing record element is written
 * here. It walks the object's runtime properties by reflection and branches on each property name.
 * A recognised name writes its tag only when the value is non-empty, positive, or later than
 * DateTime.MinValue. A few branches also read properties that have no branch of their own:
 * ForeignTitle under Title, PrintDate under Year, and each author's FullNameEn and Organization
 * under Authors. Tags appear in the order the properties are enumerated.
 */
using EvleVo.KMS.Clients.Configuration;
using EvleVo.KMS.Clients.Model;
using Ixririo.EvleVo.Model;
using System;

namespace EvleVo.KMS.Clients.ImportOrExport
{
    /// <summary>
    /// EndNoteXml导入导出
    /// </summary>
    public partial class EndNoteXmlFormat : IImportWithNote, IExport
    {
        #region 导出组件成员方法
        /// <summary>
        /// 导出对象到报告文件
        /// </summary>
        /// <param name="bib">文献对象</param>
        /// <param name="sb">doc报告输出</param>
        private static void ExportBibToString_Report(global::EvleVo.KMS.Clients.Model.Bibliography bib, System.Text.StringBuilder sb)
        {
            #region
            // GetType() returns the runtime type, so properties declared on a derived class are
            // enumerated too. Only names matched by the chain below produce output; any other
            // property is skipped. Each branch reads its value through the typed property rather
            // than through p.GetValue.
            foreach (System.Reflection.PropertyInfo p in bib.GetType().GetProperties())
            {
                // The title and the translated title are built into two separate strings first, so
                // the titles wrapper is opened only when at least one of them exists.
                if (p.Name.Equals("Title"))//标题
                {
                    string titleStr = string.Empty;
                    string foreignTitleStr = string.Empty;
                    if (!string.IsNullOrEmpty(bib.Title))
                    {
                        // Every text value goes through SecurityElement.Escape, which turns <, >,
                        // &, " and ' into XML entities so that free text cannot break the markup.
                        // The style element with face normal, font default and size 100% wraps
                        // every value in this method.
                        titleStr += "<title><style face=\"normal\" font=\"default\" size=\"100%\">";
                        titleStr += System.Security.SecurityElement.Escape(bib.Title);
                        titleStr += "</style></title>";
                    }
                    if (!string.IsNullOrEmpty(bib.ForeignTitle))
                    {
                        foreignTitleStr += "<translated-title><style face=\"normal\" font=\"default\" size=\"100%\">";
                        foreignTitleStr += System.Security.SecurityElement.Escape(bib.ForeignTitle);
                        foreignTitleStr += "</style></translated-title>";
                    }

                    // There are four outcomes: both titles go inside one titles element, title
                    // first; only the title; only the translated title; or nothing at all when
                    // both are null or empty.
                    if (!string.IsNullOrEmpty(titleStr))
                    {
                        sb.Append("<titles>");
                        sb.Append(titleStr);
                        if (!string.IsNullOrEmpty(foreignTitleStr))
                        {
                            sb.Append(foreignTitleStr);
                        }
                        sb.Append("</titles>");
                    }
                    else if (!string.IsNullOrEmpty(foreignTitleStr))//针对只有外文没有中文的情况
                    {
                        sb.Append("<titles>");
                        sb.Append(foreignTitleStr);
                        sb.Append("</titles>");
                    }
                }
                else if (p.Name.Equals("Type"))//类型
                {
                    // The value of the Type property is never read. Every record exported here is
                    // labelled Report, code 27, as long as the object has a property named Type.
                    sb.Append("<ref-type name=\"Report\">27</ref-type>");
                }
                else if (p.Name.Equals("Authors"))//作者
                {
                    // A null or empty Authors array writes nothing for this property, including no
                    // auth-address. Each author can add to three accumulators independently: the
                    // name list, the English-name list and the organisation list.
                    if (bib.Authors != null && bib.Authors.Length > 0)
                    {
                        string authorsStr = string.Empty;
                        string foreignAuthorsStr = string.Empty;
                        string authAddressStr = string.Empty;
                        // Authors keep their array order inside each list. An author with only
                        // FullNameEn appears under translated-authors only, so positions in the
                        // two lists need not line up.
                        foreach (Author author in bib.Authors)
                        {
                            if (!string.IsNullOrEmpty(author.FullName))
                            {
                                authorsStr += "<author><style face=\"normal\" font=\"default\" size=\"100%\">";
                                authorsStr += System.Security.SecurityElement.Escape(author.FullName);
                                authorsStr += "</style></author>";
                            }
                            if (!string.IsNullOrEmpty(author.FullNameEn))
                            {
                                foreignAuthorsStr += "<author><style face=\"normal\" font=\"default\" size=\"100%\">";
                                foreignAuthorsStr += System.Security.SecurityElement.Escape(author.FullNameEn);
                                foreignAuthorsStr += "</style></author>";
                            }

                            if (!string.IsNullOrEmpty(author.Organization))
                            {
                                // Organisations are joined with a ";" after each one. For example,
                                // "A" and "B" accumulate as "A;B;" and are trimmed when written.
                                authAddressStr += System.Security.SecurityElement.Escape(author.Organization) + ";";
                            }
                        }

                        // Both author lists share one contributors element, with authors before
                        // translated-authors. The closing tag is written in both branches, so the
                        // element stays balanced whether or not translated names exist.
                        if (!string.IsNullOrEmpty(authorsStr))
                        {
                            sb.Append("<contributors>");
                            sb.Append("<authors>");
                            sb.Append(authorsStr);
                            sb.Append("</authors>");
                            if (!string.IsNullOrEmpty(foreignAuthorsStr))
                            {
                                sb.Append("<translated-authors>");
                                sb.Append(foreignAuthorsStr);
                                sb.Append("</translated-authors>");
                                sb.Append("</contributors>");
                            }
                            else
                            {
                                sb.Append("</contributors>");
                            }
                        }
                        else if (!string.IsNullOrEmpty(foreignAuthorsStr))//针对只有外文没有中文的情况
                        {
                            // This handles authors that have English names only: the contributors
                            // element then holds translated-authors alone.
                            sb.Append("<contributors>");
                            sb.Append("<translated-authors>");
                            sb.Append(foreignAuthorsStr);
                            sb.Append("</translated-authors>");
                            sb.Append("</contributors>");
                        }

                        // The auth-address element goes after contributors, not inside it. It is
                        // written even when no author has a name, as long as some author has an
                        // organisation.
                        if (!string.IsNullOrEmpty(authAddressStr))
                        {
                            sb.Append("<auth-address><style face=\"normal\" font=\"default\" size=\"100%\">");
                            // Trim(';') removes semicolons from both ends. With "A;B;" the written
                            // text is "A;B", and the inner separators are kept.
                            sb.Append(authAddressStr.Trim(';'));
                            sb.Append("</style></auth-address>");
                        }
                    }
                }
                else if (p.Name.Equals("Comments"))//备注
                {
                    // The free-text comments are exported as EndNote research notes.
                    if (!string.IsNullOrEmpty(bib.Comments))
                    {
                        sb.Append("<research-notes><style face=\"normal\" font=\"default\" size=\"100%\">");
                        sb.Append(System.Security.SecurityElement.Escape(bib.Comments));
                        sb.Append("</style></research-notes>");
                    }
                }
                else if (p.Name.Equals("Media"))//载体
                {
                    // The carrier or source title is written as the periodical's full-title,
                    // nested two levels deep.
                    if (!string.IsNullOrEmpty(bib.Media))
                    {
                        sb.Append("<periodical><full-title><style face=\"normal\" font=\"default\" size=\"100%\">");
                        sb.Append(System.Security.SecurityElement.Escape(bib.Media));
                        sb.Append("</style></full-title></periodical>");
                    }
                }
                else if (p.Name.Equals("ISSN"))//书号
                {
                    // The ISSN value goes into EndNote's isbn tag.
                    if (!string.IsNullOrEmpty(bib.ISSN))
                    {
                        sb.Append("<isbn><style face=\"normal\" font=\"default\" size=\"100%\">");
                        sb.Append(System.Security.SecurityElement.Escape(bib.ISSN));
                        sb.Append("</style></isbn>");
                    }
                }
                else if (p.Name.Equals("Year"))//年份
                {
                    // Year and PrintDate share one dates element, following the same pattern used
                    // for the title pair: each part is built separately, and the wrapper is opened
                    // only if at least one part is present.
                    string yearStr = string.Empty;
                    string yearDateStr = string.Empty;
                    // Only positive years are written. Because Year is a number, it is
                    // concatenated without escaping.
                    if (bib.Year != null && bib.Year > 0 && bib.Year != null)
                    {
                        yearStr += "<year><style face=\"normal\" font=\"default\" size=\"100%\">" + bib.Year + "</style></year>";
                    }
                    // new DateTime() equals DateTime.MinValue, 0001-01-01 00:00. A date at that
                    // default value counts as absent, as does a null one.
                    if (bib.PrintDate != null && bib.PrintDate > new DateTime())
                    {
                        // The date text comes from the value's default ToString, so its format
                        // depends on the current culture rather than on a fixed pattern.
                        yearDateStr += "<pub-dates><date><style face=\"normal\" font=\"default\" size=\"100%\">" +
                            bib.PrintDate + "</style></date></pub-dates>";
                    }
                    // The result is year followed by pub-dates, only the year, or only pub-dates.
                    if (!string.IsNullOrEmpty(yearStr))
                    {
                        sb.Append("<dates>");
                        sb.Append(yearStr);
                        if (!string.IsNullOrEmpty(yearDateStr))
                        {
                            sb.Append(yearDateStr);
                            sb.Append("</dates>");
                        }
                        else
                        {
                            sb.Append("</dates>");
                        }

                    }
                    else if (!string.IsNullOrEmpty(yearDateStr))
                    {
                        sb.Append("<dates>");
                        sb.Append(yearDateStr);
                        sb.Append("</dates>");
                    }
                }
                else if (p.Name.Equals("Volume"))//卷
                {
                    // The volume is written as text, escaped like the other string fields.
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
                        // The issue goes into EndNote's number tag.
                        sb.Append("<number><style face=\"normal\" font=\"default\" size=\"100%\">");
                        sb.Append(System.Security.SecurityElement.Escape(bib.Issue));
                        sb.Append("</style></number>");
                    }
                }
                else if (p.Name.Equals("PageScope"))//页码
                {
                    if (!string.IsNullOrEmpty(bib.PageScope))
                    {
                        // The page range text is copied as is, for example "12-30", into pages.
                        sb.Append("<pages><style face=\"normal\" font=\"default\" size=\"100%\">");
                        sb.Append(System.Security.SecurityElement.Escape(bib.PageScope));
                        sb.Append("</style></pages>");
                    }
                }
                else if (p.Name.Equals("DOI"))//DOI
                {
                    if (!string.IsNullOrEmpty(bib.DOI))
                    {
                        // The DOI is exported as EndNote's electronic resource number.
                        sb.Append("<electronic-resource-num><style face=\"normal\" font=\"default\" size=\"100%\">");
                        sb.Append(System.Security.SecurityElement.Escape(bib.DOI));
                        sb.Append("</style></electronic-resource-num>");
                    }
                }
                else if (p.Name.Equals("DutyPerson"))//责任人
                {
                    if (!string.IsNullOrEmpty(bib.DutyPerson))
                    {
                        // The responsible person is written into the publisher tag.
                        sb.Append("<publisher><style face=\"normal\" font=\"default\" size=\"100%\">");
                        sb.Append(System.Security.SecurityElement.Escape(bib.DutyPerson));
                        sb.Append("</style></publisher>");
                    }
                }
                else if (p.Name.Equals("Keywords"))//关键词
                {
                    // A null or empty array writes nothing. Otherwise each entry becomes its own
                    // keyword element inside a single keywords wrapper, in array order.
                    if (bib.Keywords != null && bib.Keywords.Length > 0)
                    {
                        sb.Append("<keywords>");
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
                        // The abstract is escaped like every other text field, so line breaks and
                        // entities in long text stay inside the element.
                        sb.Append("<abstract><style face=\"normal\" font=\"default\" size=\"100%\">");
                        sb.Append(System.Security.SecurityElement.Escape(bib.Abstract));
                        sb.Append("</style></abstract>");
                    }
                }
                else if (p.Name.Equals("Version"))//版本
                {
                    // Only a positive version number is written, and it goes into reprint-edition.
                    // Append formats the number, so no escaping is applied.
                    if (bib.Version != null && bib.Version > 0 && bib.Version != null)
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
                        // The press name goes into orig-pub. The publisher tag is already used by
                        // DutyPerson.
                        sb.Append("<orig-pub><style face=\"normal\" font=\"default\" size=\"100%\">");
                        sb.Append(System.Security.SecurityElement.Escape(bib.Press));
                        sb.Append("</style></orig-pub>");
                    }
                }
                else if (p.Name.Equals("Place"))//出版地
                {
                    if (!string.IsNullOrEmpty(bib.Place))
                    {
                        // The place of publication maps to pub-location.
                        sb.Append("<pub-location><style face=\"normal\" font=\"default\" size=\"100%\">");
                        sb.Append(System.Security.SecurityElement.Escape(bib.Place));
                        sb.Append("</style></pub-location>");
                    }
                }
                else if (p.Name.Equals("PublishDate"))//作品日期
                {
                    // The work date goes into the edition tag. As with the other dates, MinValue
                    // and null are skipped, and the text follows the current culture's default
                    // date format.
                    if (bib.PublishDate != null && bib.PublishDate > new DateTime())
                    {
                        sb.Append("<edition><style face=\"normal\" font=\"default\" size=\"100%\">");
                        sb.Append(bib.PublishDate);
                        sb.Append("</style></edition>");
                    }
                }
                else if (p.Name.Equals("Language"))//语种
                {
                    // The language is exported as free text, with no mapping to codes.
                    if (!string.IsNullOrEmpty(bib.Language))
                    {
                        sb.Append("<language><style face=\"normal\" font=\"default\" size=\"100%\">");
                        sb.Append(System.Security.SecurityElement.Escape(bib.Language));
                        sb.Append("</style></language>");
                    }
                }
                else if (p.Name.Equals("Url"))//地址
                {
                    if (!string.IsNullOrEmpty(bib.Url))
                    {
                        // A single Url is wrapped in the urls, related-urls and url nesting. Only
                        // one url element is ever written per record.
                        sb.Append("<urls><related-urls><url><style face=\"normal\" font=\"default\" size=\"100%\">");
                        sb.Append(System.Security.SecurityElement.Escape(bib.Url));
                        sb.Append("</style></url></related-urls></urls>");
                    }
                }
                else if (p.Name.Equals("PageCount"))//页数
                {
                    // A positive page count is written into EndNote's section tag.
                    if (bib.PageCount != null && bib.PageCount > 0 && bib.PageCount != null)
                    {
                        sb.Append("<section><style face=\"normal\" font=\"default\" size=\"100%\">");
                        sb.Append(bib.PageCount);
                        sb.Append("</style></section>");
                    }
                }
                else if (p.Name.Equals("Citations"))//引用频次
                {
                    // A positive citation count is written into accession-num. A value of zero
                    // produces no tag.
                    if (bib.Citations != null && bib.Citations > 0 && bib.Citations != null)
                    {
                        sb.Append("<accession-num><style face=\"normal\" font=\"default\" size=\"100%\">");
                        sb.Append(bib.Citations);
                        sb.Append("</style></accession-num>");
                    }
                }
                else if (p.Name.Equals("AccessedDate"))//访问日期
                {
                    // The access date follows the same MinValue and culture rules as PrintDate and
                    // PublishDate.
                    if (bib.AccessedDate != null && bib.AccessedDate > new DateTime())
                    {
                        sb.Append("<access-date><style face=\"normal\" font=\"default\" size=\"100%\">");
                        sb.Append(bib.AccessedDate);
                        sb.Append("</style></access-date>");
                    }
                }
                else if (p.Name.Equals("CustomString1"))//自定义1
                {
                    // The five custom strings map one-to-one onto custom1 through custom5. Each is
                    // escaped and written only when non-empty.
                    if (!string.IsNullOrEmpty(bib.CustomString1))
                    {
                        sb.Append("<custom1><style face=\"normal\" font=\"default\" size=\"100%\">");
                        sb.Append(System.Security.SecurityElement.Escape(bib.CustomString1));
                        sb.Append("</style></custom1>");
                    }
                }
                else if (p.Name.Equals("CustomString2"))//自定义2
                {
                    if (!string.IsNullOrEmpty(bib.CustomString2))
                    {
                        sb.Append("<custom2><style face=\"normal\" font=\"default\" size=\"100%\">");
                        sb.Append(System.Security.SecurityElement.Escape(bib.CustomString2));
                        sb.Append("</style></custom2>");
                    }
                }
                else if (p.Name.Equals("CustomString3"))//自定义3
                {
                    if (!string.IsNullOrEmpty(bib.CustomString3))
                    {
                        sb.Append("<custom3><style face=\"normal\" font=\"default\" size=\"100%\">");
                        sb.Append(System.Security.SecurityElement.Escape(bib.CustomString3));
                        sb.Append("</style></custom3>");
                    }
                }
                else if (p.Name.Equals("CustomString4"))//自定义4
                {
                    if (!string.IsNullOrEmpty(bib.CustomString4))
                    {
                        sb.Append("<custom4><style face=\"normal\" font=\"default\" size=\"100%\">");
                        sb.Append(System.Security.SecurityElement.Escape(bib.CustomString4));
                        sb.Append("</style></custom4>");
                    }
                }
                else if (p.Name.Equals("CustomString5"))//自定义5
                {
                    // CustomString5 is the last name checked. Any property after it, or unlisted,
                    // falls through the chain without output.
                    if (!string.IsNullOrEmpty(bib.CustomString5))
                    {
                        sb.Append("<custom5><style face=\"normal\" font=\"default\" size=\"100%\">");
                        sb.Append(System.Security.SecurityElement.Escape(bib.CustomString5));
                        sb.Append("</style></custom5>");
                    }
                }
            }
            #endregion
        }

        #endregion
    }
}
