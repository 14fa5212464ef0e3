/*
 * Serializes one newspaper-article Bibliography into EndNote XML elements and appends them to a
 * StringBuilder that the caller supplies. It walks the public properties of the runtime type of
 * bib by reflection and writes one branch for each property name it recognizes. The values
 * themselves are read straight from the typed members of bib, so reflection decides only which
 * branches run and in what order. Text values pass through SecurityElement.Escape. Numbers and
 * dates are appended through their default string conversion. Only inner elements are written
 * here, with no enclosing record element.
 */
using System;
using System.Text;
using EvleVo.KMS.Clients.Model;
using Ixririo.EvleVo.Model;
using System.Windows.Forms;
using Ixririo.EvleVo.Resources;
using EvleVo.KMS.Clients.Configuration;
using EvleVo.KMS.Clients.Resources;
using System.Xml.Serialization;

#region EndNoteXml导入导出

namespace EvleVo.KMS.Clients.ImportOrExport
{
    /// <summary>
    /// EndNoteXml导入导出
    /// </summary>
    public partial class EndNoteXmlFormat : IImportWithNote, IExport
    {
        /// <summary>
        /// 将报纸文章参考文献导出EndnoteXml格式
        /// </summary>
        private static void ExportBibToString_Newspaper(global::EvleVo.KMS.Clients.Model.Bibliography bib, StringBuilder sb)
        {                        
            // Element order follows the order GetProperties returns, which the runtime does not
            // guarantee. A property whose name matches no branch writes nothing, and each
            // recognized name fires its branch once.
            foreach (System.Reflection.PropertyInfo prop in bib.GetType().GetProperties())
            {
                // The Title branch also covers ForeignTitle and Media, because those two have no
                // branches of their own and are only emitted here.
                if (prop.Name.Equals("Title"))
                {
                    //参考标题
                    string strTitle = string.Empty;//主题

                    // Media becomes the secondary-title, and ForeignTitle becomes the
                    // translated-title.
                    string strSecondaryTitle = string.Empty;
                    string strTranslatedTitle = string.Empty;

                    // Each fragment is built only from a non-empty source, so an empty title never
                    // produces an empty element.
                    if (!string.IsNullOrEmpty(bib.Title))
                    {
                        strTitle += "<title><style face=\"normal\" font=\"default\" size=\"100%\">";
                        // Escape replaces the characters <, >, &, " and ' with XML entities, so
                        // title text cannot break the surrounding markup.
                        strTitle += System.Security.SecurityElement.Escape(bib.Title);
                        strTitle += "</style></title>";
                    }
                    if (!string.IsNullOrEmpty(bib.ForeignTitle))
                    {
                        strTranslatedTitle += "<translated-title><style face=\"normal\" font=\"default\" size=\"100%\">";
                        strTranslatedTitle += System.Security.SecurityElement.Escape(bib.ForeignTitle);
                        strTranslatedTitle += "</style></translated-title>";
                    }
                    if (!string.IsNullOrEmpty(bib.Media))
                    {
                        strSecondaryTitle += "<secondary-title><style face=\"normal\" font=\"default\" size=\"100%\">";
                        strSecondaryTitle += System.Security.SecurityElement.Escape(bib.Media);
                        strSecondaryTitle += "</style></secondary-title>";
                    }

                    // A single titles wrapper is written if any fragment exists. The order inside
                    // depends on which fragments are present. With a main title the order is
                    // title, secondary, translated. Without one, translated comes before
                    // secondary. For example, ForeignTitle "X" with Media "Y" gives titles
                    // containing translated-title X and then secondary-title Y.
                    if (!string.IsNullOrEmpty(strTitle))
                    {
                        sb.Append("<titles>");
                        sb.Append(strTitle);
                        if (!string.IsNullOrEmpty(strSecondaryTitle))
                        {
                            sb.Append(strSecondaryTitle);
                        }
                        if (!string.IsNullOrEmpty(strTranslatedTitle))
                        {
                            sb.Append(strTranslatedTitle);
                        }
                        sb.Append("</titles>");
                    }
                    else if (!string.IsNullOrEmpty(strTranslatedTitle))
                    {
                        sb.Append("<titles>");
                        sb.Append(strTranslatedTitle);
                        if (!string.IsNullOrEmpty(strSecondaryTitle))
                        {
                            sb.Append(strSecondaryTitle);
                        }
                        sb.Append("</titles>");
                    }
                    else if (!string.IsNullOrEmpty(strSecondaryTitle))
                    {
                        sb.Append("<titles>");
                        sb.Append(strSecondaryTitle);
                        sb.Append("</titles>");
                    }
                }
                else if (prop.Name.Equals("Type"))
                {
                    //参考文献类型
                    sb.Append("<ref-type name=\"Newspaper Article\">23</ref-type>");
                }
                else if (prop.Name.Equals("Authors"))
                {
                    //作者
                    if (bib.Authors != null && bib.Authors.Length > 0)
                    {
                        // These three accumulators collect fragments across all authors, so each
                        // author can add to any of them independently of the others.
                        string strAuthor = string.Empty;
                        string strTranslatedAuthor = string.Empty;

                        string strAuthAddress = string.Empty;

                        foreach (Author item in bib.Authors)
                        {
                            if (!string.IsNullOrEmpty(item.FullName))
                            {
                                // An author with an empty FullName adds no author element, but can
                                // still add a translated name or an organization.
                                strAuthor += "<author><style face=\"normal\" font=\"default\" size=\"100%\">";
                                strAuthor += System.Security.SecurityElement.Escape(item.FullName);
                                strAuthor += "</style></author>";
                            }
                            if (!string.IsNullOrEmpty(item.FullNameEn))
                            {
                                strTranslatedAuthor += "<author><style face=\"normal\" font=\"default\" size=\"100%\">";
                                strTranslatedAuthor += System.Security.SecurityElement.Escape(item.FullNameEn);
                                strTranslatedAuthor += "</style></author>";
                            }
                            //－－－－－－－－默认的 : 作者等同于班组
                            if (!string.IsNullOrEmpty(item.Organization))
                            {
                                // Organizations are concatenated in author order with a trailing
                                // semicolon, and duplicates are kept. For example, two authors
                                // from "Dept A" and one from "Dept B" give "Dept A;Dept A;Dept
                                // B;".
                                strAuthAddress =  strAuthAddress+System.Security.SecurityElement.Escape(item.Organization) + ";";
                            }
                        }

                        // The authors element always comes before translated-authors, and both
                        // branches close contributors exactly once. If no author has a FullName,
                        // only translated-authors is written.
                        if (!string.IsNullOrEmpty(strAuthor))
                        {
                            sb.Append("<contributors>");
                            sb.Append("<authors>");
                            sb.Append(strAuthor);
                            sb.Append("</authors>");
                            if (!string.IsNullOrEmpty(strTranslatedAuthor))
                            {
                                sb.Append("<translated-authors>");
                                sb.Append(strTranslatedAuthor);
                                sb.Append("</translated-authors>");
                                sb.Append("</contributors>");
                            }
                            else
                            {
                                sb.Append("</contributors>");
                            }
                        }
                        else if (!string.IsNullOrEmpty(strTranslatedAuthor))
                        {
                            sb.Append("<contributors>");
                            sb.Append("<translated-authors>");
                            sb.Append(strTranslatedAuthor);
                            sb.Append("</translated-authors>");
                            sb.Append("</contributors>");
                        }
                        // auth-address is written outside contributors, and it is written even
                        // when no author has any name.
                        if (!string.IsNullOrEmpty(strAuthAddress))//－－－－－－－－默认的
                        {
                            sb.Append("<auth-address><style face=\"normal\" font=\"default\" size=\"100%\">");
                            // Trim removes semicolons only at the ends. "Dept A;Dept B;" becomes
                            // "Dept A;Dept B", while the inner separators stay.
                            sb.Append(strAuthAddress.Trim(';'));
                            sb.Append("</style></auth-address>");
                        }
                    }
                }
                else if (prop.Name.Equals("Comments"))
                {
                    //注释
                    if (!string.IsNullOrEmpty(bib.Comments))
                    {
                        // Comments are exported as research-notes.
                        sb.Append("<research-notes><style face=\"normal\" font=\"default\" size=\"100%\">");
                        sb.Append(System.Security.SecurityElement.Escape(bib.Comments));
                        sb.Append("</style></research-notes>");
                    }
                }
                else if (prop.Name.Equals("ISSN"))//－－－－－－－－默认的
                {
                    // The ISSN value goes into the isbn element, and no separate issn element is
                    // written.
                    if (!string.IsNullOrEmpty(bib.ISSN))
                    {
                        sb.Append("<isbn><style face=\"normal\" font=\"default\" size=\"100%\">");
                        sb.Append(System.Security.SecurityElement.Escape(bib.ISSN));
                        sb.Append("</style></isbn>");
                    }
                }
                else if (prop.Name.Equals("Year"))
                {
                    //年代
                    string strYear = string.Empty;
                    // PrintDate has no branch of its own, so publication dates appear only when
                    // the loop reaches the property named Year.
                    string strDate = string.Empty;
                    // A null or non-positive year is skipped. For example, 0 writes no year
                    // element.
                    if (bib.Year != null && bib.Year > 0)
                    {
                        strYear += "<year><style face=\"normal\" font=\"default\" size=\"100%\">";
                        // String concatenation converts the year with its default ToString, so
                        // 2015 becomes "2015".
                        strYear += bib.Year;
                        strYear += "</style></year>";
                    }
                    //发表日期
                    if (bib.PrintDate != null && bib.PrintDate > DateTime.MinValue)
                    {
                        // The date goes through the default DateTime conversion. The text
                        // therefore follows the current culture and includes the time of day.
                        strDate += "<pub-dates><date><style face=\"normal\" font=\"default\" size=\"100%\">";
                        strDate += bib.PrintDate;
                        strDate += "</style></date></pub-dates>";
                    }

                    // One dates wrapper is written when either part exists, with year ahead of
                    // pub-dates.
                    if (!string.IsNullOrEmpty(strYear))
                    {
                        sb.Append("<dates>");
                        sb.Append(strYear);
                        if (!string.IsNullOrEmpty(strDate))
                        {
                            sb.Append(strDate);

                            sb.Append("</dates>");
                        }
                        else
                        {
                            sb.Append("</dates>");
                        }
                    }
                    else if (!string.IsNullOrEmpty(strDate))
                    {
                        sb.Append("<dates>");
                        sb.Append(strDate);
                        sb.Append("</dates>");
                    }
                }
                else if (prop.Name.Equals("Volume"))
                {
                    //卷
                    if (!string.IsNullOrEmpty(bib.Volume))
                    {
                        // The volume is written as escaped text, with no numeric check.
                        sb.Append("<volume><style face=\"normal\" font=\"default\" size=\"100%\">");
                        sb.Append(System.Security.SecurityElement.Escape(bib.Volume));
                        sb.Append("</style></volume>");
                    }
                }
                else if (prop.Name.Equals("Issue"))
                {
                    //期
                    if (!string.IsNullOrEmpty(bib.Issue))
                    {
                        // Issue is written to the number element.
                        sb.Append("<number><style face=\"normal\" font=\"default\" size=\"100%\">");
                        sb.Append(System.Security.SecurityElement.Escape(bib.Issue));
                        sb.Append("</style></number>");
                    }
                }
                else if (prop.Name.Equals("PageScope"))
                {
                    //起始页码
                    if (!string.IsNullOrEmpty(bib.PageScope))
                    {
                        // PageScope is copied as a single escaped string into pages, so a range
                        // such as "12-15" is kept as it is.
                        sb.Append("<pages><style face=\"normal\" font=\"default\" size=\"100%\">");
                        sb.Append(System.Security.SecurityElement.Escape(bib.PageScope));
                        sb.Append("</style></pages>");
                    }
                }
                else if (prop.Name.Equals("DOI"))
                {
                    //电子资源号
                    if (!string.IsNullOrEmpty(bib.DOI))
                    {
                        // DOI is written to electronic-resource-num.
                        sb.Append("<electronic-resource-num><style face=\"normal\" font=\"default\" size=\"100%\">");
                        sb.Append(System.Security.SecurityElement.Escape(bib.DOI));
                        sb.Append("</style></electronic-resource-num>");
                    }
                }
                else if (prop.Name.Equals("Keywords"))
                {
                    //关键字
                    if (bib.Keywords != null && bib.Keywords.Length > 0)
                    {
                        // A null or empty array writes nothing at all. Otherwise every entry
                        // becomes its own keyword element, in array order. Entries are not
                        // checked, so an empty entry still yields an empty keyword element.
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
                else if (prop.Name.Equals("Abstract"))
                {
                    //摘要
                    if (!string.IsNullOrEmpty(bib.Abstract))
                    {
                        // The abstract is escaped as a whole, and its line breaks stay as they
                        // are.
                        sb.Append("<abstract><style face=\"normal\" font=\"default\" size=\"100%\">");
                        sb.Append(System.Security.SecurityElement.Escape(bib.Abstract));
                        sb.Append("</style></abstract>");
                    }
                }
                else if (prop.Name.Equals("Version"))
                {
                    //重印版本
                    if (bib.Version != null && bib.Version > 0)
                    {
                        // A positive Version is written as reprint-edition using its default
                        // numeric text. For example, 2 gives "2".
                        sb.Append("<reprint-edition><style face=\"normal\" font=\"default\" size=\"100%\">");
                        sb.Append(bib.Version);
                        sb.Append("</style></reprint-edition>");
                    }
                }
                else if (prop.Name.Equals("Press"))
                {
                    //出版者
                    if (!string.IsNullOrEmpty(bib.Press))
                    {
                        // Press is written as publisher.
                        sb.Append("<publisher><style face=\"normal\" font=\"default\" size=\"100%\">");
                        sb.Append(System.Security.SecurityElement.Escape(bib.Press));
                        sb.Append("</style></publisher>");
                    }
                }
                else if (prop.Name.Equals("Place"))
                {
                    //出版地
                    if (!string.IsNullOrEmpty(bib.Place))
                    {
                        // Place is written as pub-location.
                        sb.Append("<pub-location><style face=\"normal\" font=\"default\" size=\"100%\">");
                        sb.Append(System.Security.SecurityElement.Escape(bib.Place));
                        sb.Append("</style></pub-location>");
                    }
                }
                else if (prop.Name.Equals("PublishDate"))
                {
                    //首版年
                    if (bib.PublishDate != null && bib.PublishDate > DateTime.MinValue)
                    {
                        // PublishDate goes into the edition element using the same default date
                        // text, time included, and a date equal to DateTime.MinValue is skipped.
                        sb.Append("<edition><style face=\"normal\" font=\"default\" size=\"100%\">");
                        sb.Append(bib.PublishDate);
                        sb.Append("</style></edition>");
                    }
                }
                else if (prop.Name.Equals("Language"))
                {
                    //语种
                    if (!string.IsNullOrEmpty(bib.Language))
                    {
                        // The language text is copied unchanged apart from escaping.
                        sb.Append("<language><style face=\"normal\" font=\"default\" size=\"100%\">");
                        sb.Append(System.Security.SecurityElement.Escape(bib.Language));
                        sb.Append("</style></language>");
                    }
                }
                else if (prop.Name.Equals("Url"))
                {
                    //URL
                    if (!string.IsNullOrEmpty(bib.Url))
                    {
                        // Only one URL is exported, nested three levels deep as urls, related-urls
                        // and url. The escaping turns any & in a query string into &amp;.
                        sb.Append("<urls><related-urls><url><style face=\"normal\" font=\"default\" size=\"100%\">");
                        sb.Append(System.Security.SecurityElement.Escape(bib.Url));
                        sb.Append("</style></url></related-urls></urls>");
                    }
                }
                else if (prop.Name.Equals("PageCount"))
                {
                    //总页数
                    if (bib.PageCount != null && bib.PageCount > 0)
                    {
                        // A positive PageCount is written as section. Zero or null writes nothing.
                        sb.Append("<section><style face=\"normal\" font=\"default\" size=\"100%\">");
                        sb.Append(bib.PageCount);
                        sb.Append("</style></section>");
                    }
                }
                else if (prop.Name.Equals("Citations"))
                {
                    //被引次数
                    if (bib.Citations != null && bib.Citations > 0)
                    {
                        // Citations is written into accession-num, and only when it is greater
                        // than zero.
                        sb.Append("<accession-num><style face=\"normal\" font=\"default\" size=\"100%\">");
                        sb.Append(bib.Citations);

                        sb.Append("</style></accession-num>");
                    }
                }
                else if (prop.Name.Equals("AccessedDate"))
                {
                    //访问日期
                    if (bib.AccessedDate != null && bib.AccessedDate > DateTime.MinValue)
                    {
                        // AccessedDate uses the default DateTime text, so its format depends on
                        // the current culture.
                        sb.Append("<access-date><style face=\"normal\" font=\"default\" size=\"100%\">");
                        sb.Append(bib.AccessedDate);
                        sb.Append("</style></access-date>");
                    }
                }
                else if (prop.Name.Equals("CustomString1"))
                {
                    // The five custom strings map in order to custom1 to custom5. Each one is
                    // written only when non-empty.
                    if (!string.IsNullOrEmpty(bib.CustomString1))
                    {
                        sb.Append("<custom1><style face=\"normal\" font=\"default\" size=\"100%\">");
                        sb.Append(System.Security.SecurityElement.Escape(bib.CustomString1));
                        sb.Append("</style></custom1>");
                    }
                }
                else if (prop.Name.Equals("CustomString2"))
                {
                    if (!string.IsNullOrEmpty(bib.CustomString2))
                    {
                        // CustomString2 follows the same escape-and-wrap pattern, into custom2.
                        sb.Append("<custom2><style face=\"normal\" font=\"default\" size=\"100%\">");
                        sb.Append(System.Security.SecurityElement.Escape(bib.CustomString2));
                        sb.Append("</style></custom2>");
                    }
                }
                else if (prop.Name.Equals("CustomString3"))
                {
                    if (!string.IsNullOrEmpty(bib.CustomString3))
                    {
                        // CustomString3 is written into custom3.
                        sb.Append("<custom3><style face=\"normal\" font=\"default\" size=\"100%\">");
                        sb.Append(System.Security.SecurityElement.Escape(bib.CustomString3));
                        sb.Append("</style></custom3>");
                    }
                }
                else if (prop.Name.Equals("CustomString4"))
                {
                    if (!string.IsNullOrEmpty(bib.CustomString4))
                    {
                        // CustomString4 is written into custom4.
                        sb.Append("<custom4><style face=\"normal\" font=\"default\" size=\"100%\">");
                        sb.Append(System.Security.SecurityElement.Escape(bib.CustomString4));
                        sb.Append("</style></custom4>");
                    }
                }
                else if (prop.Name.Equals("CustomString5"))
                {
                    if (!string.IsNullOrEmpty(bib.CustomString5))
                    {
                        // CustomString5 is the last recognized name. Any property after it in the
                        // reflection order is ignored.
                        sb.Append("<custom5><style face=\"normal\" font=\"default\" size=\"100%\">");
                        sb.Append(System.Security.SecurityElement.Escape(bib.CustomString5));
                        sb.Append("</style></custom5>");
                    }
                }
               
            }
        }
    }
}

#endregion
