/*
 * Converts between the program's Bibliography records and EndNote XML, in both directions. The
 * export helper walks a record's public properties by reflection. For each recognised property
 * name that holds a value, it appends an EndNote element to a caller-supplied StringBuilder, with
 * the text wrapped in a fixed style element. The import path selects every /xml/records/record
 * node and picks a reader class from the ref-type name. It copies same-named properties into a new
 * Bibliography with a fresh Guid, links any notes to it, and turns zero dates and zero numbers
 * into null. A separate static check tells whether a string parses as XML containing an
 * /xml/records element.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml;
using Ixririo.EvleVo.Model;
using System.Xml.XPath;
using System.Reflection;
using EvleVo.KMS.Clients.Model;
using Bibliography = EvleVo.KMS.Clients.Model.Bibliography;

namespace EvleVo.KMS.Clients.ImportOrExport
{
    /// <summary>
    /// EndNote输出xml格式
    /// </summary>
    public partial class EndNoteXmlFormat : IImportWithNote, IExport
    {
        #region 转为字符串
        /// <summary>
        /// Appends the EndNote child elements for one record to sb and writes no enclosing record
        /// element. The elements come out in the order GetProperties returns the properties, and
        /// property names with no branch below are skipped. Every string value goes through
        /// SecurityElement.Escape, which replaces &lt;, &gt;, &amp;, quote and apostrophe with
        /// entities, so "A&amp;B" becomes "A&amp;amp;B". Nullable numbers and dates are appended
        /// through their default string conversion without escaping.
        /// </summary>
        private static void ExportBibToString_EBulletin(Bibliography bib, StringBuilder sb)
        {
            // Only the property name is used to choose a branch. Values are read straight from
            // bib's typed members, so pi never supplies a value itself.
            foreach (PropertyInfo pi in bib.GetType().GetProperties())
            {
                if (pi.Name.Equals("Title"))
                {
                    // The title and the foreign title are built into separate strings first. That
                    // way one titles wrapper is written only when at least one of them is
                    // non-empty, and an empty titles element is never emitted.
                    string a = string.Empty;
                    string b = string.Empty;
                    if (!string.IsNullOrEmpty(bib.Title))
                    {
                        // Every text element in this method is wrapped in the same style element
                        // with face normal, font default and size 100%.
                        a += "<title><style face=\"normal\" font=\"default\" size=\"100%\">";
                        a += System.Security.SecurityElement.Escape(bib.Title);
                        a += "</style></title>";
                    }
                    if (!string.IsNullOrEmpty(bib.ForeignTitle))
                    {
                        b += "<translated-title><style face=\"normal\" font=\"default\" size=\"100%\">";
                        b += System.Security.SecurityElement.Escape(bib.ForeignTitle);
                        b += "</style></translated-title>";
                    }
                    // When both titles exist, title comes first and translated-title follows
                    // inside one titles element. With only a foreign title, the wrapper holds
                    // translated-title alone.
                    if (!string.IsNullOrEmpty(a))
                    {
                        sb.Append("<titles>");
                        sb.Append(a);
                        if (!string.IsNullOrEmpty(b))
                        {
                            sb.Append(b);
                        }
                        sb.Append("</titles>");
                    }
                    else if (!string.IsNullOrEmpty(b))
                    {
                        sb.Append("<titles>");
                        sb.Append(b);
                        sb.Append("</titles>");
                    }
                }
                #region Type
                else if (pi.Name.Equals("Type"))
                {
                    // The reference type is always written as name "Electronic Article" with
                    // number 43, whatever bib.Type holds. On import, the "Electronic Article" case
                    // in ImportBibs maps this name to the electronic article reader.
                    sb.Append("<ref-type name=\"Electronic Article\">43</ref-type>");
                }
                #endregion
                #region Author
                else if (pi.Name.Equals("Authors"))
                {
                    // A null or empty author array writes nothing, including no auth-address
                    // element.
                    if (bib.Authors != null && bib.Authors.Length > 0)
                    {
                        string fullname = string.Empty;
                        string fullnameen = string.Empty;
                        string organization = string.Empty;
                        // One pass fills three accumulators: FullName entries, FullNameEn entries
                        // and organisations. An author lacking one of these fields simply adds
                        // nothing to that accumulator, so the two name lists can differ in length.
                        foreach (Author au in bib.Authors)
                        {
                            if (!string.IsNullOrEmpty(au.FullName))
                            {
                                fullname += "<author><style face=\"normal\" font=\"default\" size=\"100%\">";
                                fullname += System.Security.SecurityElement.Escape(au.FullName);
                                fullname += "</style></author>";
                            }
                            if (!string.IsNullOrEmpty(au.FullNameEn))
                            {
                                fullnameen += "<author><style face=\"normal\" font=\"default\" size=\"100%\">";
                                fullnameen += System.Security.SecurityElement.Escape(au.FullNameEn);
                                fullnameen += "</style></author>";
                            }
                            if (!string.IsNullOrEmpty(au.Organization))
                            {
                                // Each organisation is escaped and followed by ";". For example,
                                // "Uni A" and "Uni B" build "Uni A;Uni B;", which the trim below
                                // turns into "Uni A;Uni B". Repeated organisations from several
                                // authors are all kept.
                                organization += System.Security.SecurityElement.Escape(au.Organization) + ";";
                            }
                        }
                        // The contributors wrapper opens only when some name exists. authors
                        // precedes translated-authors, and either list may appear alone. Every
                        // branch closes contributors exactly once.
                        if (!string.IsNullOrEmpty(fullname))
                        {
                            sb.Append("<contributors>");
                            sb.Append("<authors>");
                            sb.Append(fullname);
                            sb.Append("</authors>");
                            if (!string.IsNullOrEmpty(fullnameen))
                            {
                                sb.Append("<translated-authors>");
                                sb.Append(fullnameen);
                                sb.Append("</translated-authors>");
                                sb.Append("</contributors>");
                            }
                            else
                            {
                                sb.Append("</contributors>");
                            }
                        }
                        else if (!string.IsNullOrEmpty(fullnameen))
                        {
                            sb.Append("<contributors>");
                            sb.Append("<translated-authors>");
                            sb.Append(fullnameen);
                            sb.Append("</translated-authors>");
                            sb.Append("</contributors>");
                        }
                        // auth-address is written after contributors and outside it, and only when
                        // at least one author had an organisation.
                        if (!string.IsNullOrEmpty(organization))
                        {
                            sb.Append("<auth-address><style face=\"normal\" font=\"default\" size=\"100%\">");
                            // Trim strips ';' from both ends, so only the separators between
                            // organisations remain.
                            sb.Append(organization.Trim(';'));
                            sb.Append("</style></auth-address>");
                        }
                    }
                }
                #endregion
                #region 评论
                else if (pi.Name.Equals("Comments"))
                {
                    // The Comments text is exported as research-notes.
                    if (!string.IsNullOrEmpty(bib.Comments))
                    {
                        sb.Append("<research-notes><style face=\"normal\" font=\"default\" size=\"100%\">");
                        sb.Append(System.Security.SecurityElement.Escape(bib.Comments));
                        sb.Append("</style></research-notes>");
                    }
                }
                #endregion
                #region 期刊名
                else if (pi.Name.Equals("Media"))
                {
                    // The journal or media name goes into periodical/full-title, nested two
                    // levels.
                    if (!string.IsNullOrEmpty(bib.Media))
                    {
                        sb.Append("<periodical><full-title><style face=\"normal\" font=\"default\" size=\"100%\">");
                        sb.Append(System.Security.SecurityElement.Escape(bib.Media));
                        sb.Append("</style></full-title></periodical>");
                    }
                }
                #endregion
                #region ISSN
                else if (pi.Name.Equals("ISSN"))
                {
                    // The ISSN value is written into the isbn element, and no other element in
                    // this method receives it.
                    if (!string.IsNullOrEmpty(bib.ISSN))
                    {
                        sb.Append("<isbn><style face=\"normal\" font=\"default\" size=\"100%\">");
                        sb.Append(System.Security.SecurityElement.Escape(bib.ISSN));
                        sb.Append("</style></isbn>");
                    }
                }
                #endregion
                #region 年
                else if (pi.Name.Equals("Year"))
                {
                    // Year and print date are built separately, then combined under one dates
                    // element in the same way as the titles, so dates is omitted when both are
                    // absent.
                    string year = string.Empty;
                    string pubdate = string.Empty;
                    // A year is written only when it is set and greater than zero. A Year of 0,
                    // which the importer clears to null anyway, or a negative year produces no
                    // year element.
                    if (bib.Year != null && bib.Year > 0 && bib.Year != null)
                    {
                        year = year + "<year><style face=\"normal\" font=\"default\" size=\"100%\">"
                            + bib.Year + "</style></year>";
                    }
                    // new DateTime(0) is tick zero, the DateTime default. Only a later print date
                    // is exported, and its text is the DateTime default ToString, so its format
                    // follows the current culture.
                    if (bib.PrintDate != null && bib.PrintDate > new DateTime(0))
                    {
                        pubdate = pubdate + "<pub-dates><date><style face=\"normal\" font=\"default\" size=\"100%\">"
                            + bib.PrintDate + "</style></date></pub-dates>";
                    }
                    // Inside dates, the year element always precedes pub-dates when both exist.
                    if (!string.IsNullOrEmpty(year))
                    {
                        sb.Append("<dates>");
                        sb.Append(year);
                        if (!string.IsNullOrEmpty(pubdate))
                        {
                            sb.Append(pubdate);
                            sb.Append("</dates>");
                        }
                        else
                        {
                            sb.Append("</dates>");
                        }
                    }
                    else if (!string.IsNullOrEmpty(pubdate))
                    {
                        sb.Append("<dates>");
                        sb.Append(pubdate);
                        sb.Append("</dates>");
                    }
                }
                #endregion
                #region 卷
                else if (pi.Name.Equals("Volume"))
                {
                    if (!string.IsNullOrEmpty(bib.Volume))
                    {
                        sb.Append("<volume><style face=\"normal\" font=\"default\" size=\"100%\">");
                        sb.Append(System.Security.SecurityElement.Escape(bib.Volume));
                        sb.Append("</style></volume>");
                    }
                }
                #endregion
                #region 期
                else if (pi.Name.Equals("Issue"))
                {
                    // Issue is exported as the number element.
                    if (!string.IsNullOrEmpty(bib.Issue))
                    {
                        sb.Append("<number><style face=\"normal\" font=\"default\" size=\"100%\">");
                        sb.Append(System.Security.SecurityElement.Escape(bib.Issue));
                        sb.Append("</style></number>");
                    }
                }
                #endregion
                #region 页范围
                else if (pi.Name.Equals("PageScope"))
                {
                    // PageScope is written unchanged as the pages text, for example "12-18".
                    if (!string.IsNullOrEmpty(bib.PageScope))
                    {
                        sb.Append("<pages><style face=\"normal\" font=\"default\" size=\"100%\">");
                        sb.Append(System.Security.SecurityElement.Escape(bib.PageScope));
                        sb.Append("</style></pages>");
                    }
                }
                #endregion
                #region DOI
                else if (pi.Name.Equals("DOI"))
                {
                    // DOI is written into electronic-resource-num.
                    if (!string.IsNullOrEmpty(bib.DOI))
                    {
                        sb.Append("<electronic-resource-num><style face=\"normal\" font=\"default\" size=\"100%\">");
                        sb.Append(System.Security.SecurityElement.Escape(bib.DOI));
                        sb.Append("</style></electronic-resource-num>");
                    }
                }
                #endregion
                #region 责任者
                else if (pi.Name.Equals("DutyPerson"))
                {
                    // DutyPerson is written into remote-database-name.
                    if (!string.IsNullOrEmpty(bib.DutyPerson))
                    {
                        sb.Append("<remote-database-name><style face=\"normal\" font=\"default\" size=\"100%\">");
                        sb.Append(System.Security.SecurityElement.Escape(bib.DutyPerson));
                        sb.Append("</style></remote-database-name>");
                    }
                }
                #endregion
                #region 关键词
                else if (pi.Name.Equals("Keywords"))
                {
                    // A non-empty array opens one keywords wrapper, and each entry becomes its own
                    // keyword element. Entries are not filtered, so an empty string still yields
                    // an empty keyword element.
                    if (bib.Keywords != null && bib.Keywords.Length > 0)
                    {
                        sb.Append("<keywords>");
                        foreach (string kw in bib.Keywords)
                        {
                            sb.Append("<keyword>");
                            sb.Append("<style face=\"normal\" font=\"default\" size=\"100%\">");
                            sb.Append(System.Security.SecurityElement.Escape(kw));
                            sb.Append("</style>");
                            sb.Append("</keyword>");
                        }
                        sb.Append("</keywords>");
                    }
                }
                #endregion
                #region 摘要
                else if (pi.Name.Equals("Abstract"))
                {
                    if (!string.IsNullOrEmpty(bib.Abstract))
                    {
                        sb.Append("<abstract><style face=\"normal\" font=\"default\" size=\"100%\">");
                        sb.Append(System.Security.SecurityElement.Escape(bib.Abstract));
                        sb.Append("</style></abstract>");
                    }
                }
                #endregion
                #region 国家
                else if (pi.Name.Equals("Country"))
                {
                    // Country writes a pub-location element. The Place branch below writes the
                    // same element name, so a record holding both values gets two pub-location
                    // elements, in property order.
                    if (!string.IsNullOrEmpty(bib.Country))
                    {
                        sb.Append("<pub-location><style face=\"normal\" font=\"default\" size=\"100%\">");
                        sb.Append(System.Security.SecurityElement.Escape(bib.Country));
                        sb.Append("</style></pub-location>");
                    }
                }
                #endregion
                #region 版本
                else if (pi.Name.Equals("Version"))
                {
                    // Version is exported only when positive, into reprint-edition, appended as a
                    // number without escaping.
                    if (bib.Version != null && bib.Version > 0)
                    {
                        sb.Append("<reprint-edition><style face=\"normal\" font=\"default\" size=\"100%\">");
                        sb.Append(bib.Version);
                        sb.Append("</style></reprint-edition>");
                    }
                }
                #endregion
                #region 出版者
                else if (pi.Name.Equals("Press"))
                {
                    // Press becomes the publisher element.
                    if (!string.IsNullOrEmpty(bib.Press))
                    {
                        sb.Append("<publisher><style face=\"normal\" font=\"default\" size=\"100%\">");
                        sb.Append(System.Security.SecurityElement.Escape(bib.Press));
                        sb.Append("</style></publisher>");
                    }
                }
                #endregion
                #region 出版地
                else if (pi.Name.Equals("Place"))
                {
                    if (!string.IsNullOrEmpty(bib.Place))
                    {
                        sb.Append("<pub-location><style face=\"normal\" font=\"default\" size=\"100%\">");
                        sb.Append(System.Security.SecurityElement.Escape(bib.Place));
                        sb.Append("</style></pub-location>");
                    }
                }
                #endregion
                #region 出版日期
                else if (pi.Name.Equals("PublishDate"))
                {
                    // PublishDate is written into the edition element, and only when later than
                    // tick zero. Its text uses the culture-dependent DateTime default string.
                    if (bib.PublishDate != null && bib.PublishDate > new DateTime(0))
                    {
                        sb.Append("<edition><style face=\"normal\" font=\"default\" size=\"100%\">");
                        sb.Append(bib.PublishDate);
                        sb.Append("</style></edition>");
                    }
                }
                #endregion
                #region 语言
                else if (pi.Name.Equals("Language"))
                {
                    if (!string.IsNullOrEmpty(bib.Language))
                    {
                        sb.Append("<language><style face=\"normal\" font=\"default\" size=\"100%\">");
                        sb.Append(System.Security.SecurityElement.Escape(bib.Language));
                        sb.Append("</style></language>");
                    }
                }
                #endregion
                #region 链接
                else if (pi.Name.Equals("Url"))
                {
                    // A single Url is wrapped as urls/related-urls/url, so only one url element is
                    // ever produced.
                    if (!string.IsNullOrEmpty(bib.Url))
                    {
                        sb.Append("<urls><related-urls><url><style face=\"normal\" font=\"default\" size=\"100%\">");
                        sb.Append(System.Security.SecurityElement.Escape(bib.Url));
                        sb.Append("</style></url></related-urls></urls>");
                    }
                }
                #endregion
                #region 页数
                else if (pi.Name.Equals("PageCount"))
                {
                    // PageCount is written into section, only when greater than zero.
                    if (bib.PageCount != null && bib.PageCount > 0)
                    {
                        sb.Append("<section><style face=\"normal\" font=\"default\" size=\"100%\">");
                        sb.Append(bib.PageCount);
                        sb.Append("</style></section>");
                    }
                }
                #endregion
                #region 引用数
                else if (pi.Name.Equals("Citations"))
                {
                    // The citation count is written into accession-num, only when greater than
                    // zero.
                    if (bib.Citations != null && bib.Citations > 0)
                    {
                        sb.Append("<accession-num><style face=\"normal\" font=\"default\" size=\"100%\">");
                        sb.Append(bib.Citations);
                        sb.Append("</style></accession-num>");
                    }
                }
                #endregion
                #region 访问时间
                else if (pi.Name.Equals("AccessedDate"))
                {
                    // AccessedDate goes to access-date and follows the same after-tick-zero rule
                    // as the other dates.
                    if (bib.AccessedDate != null && bib.AccessedDate > new DateTime(0))
                    {
                        sb.Append("<access-date><style face=\"normal\" font=\"default\" size=\"100%\">");
                        sb.Append(bib.AccessedDate);
                        sb.Append("</style></access-date>");
                    }
                }
                #endregion
                #region 自定义项
                else if (pi.Name.Equals("CustomString1"))
                {
                    // CustomString1 to CustomString5 map one to one onto custom1 to custom5, each
                    // written only when non-empty.
                    if (!string.IsNullOrEmpty(bib.CustomString1))
                    {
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
                #endregion
            }
        }

        #endregion

        /// <summary>
        /// 导入参考文献
        /// </summary>
        /// <param name="xmlDoc">EndNote xml document</param>
        /// <param name="noteList">笔记</param>
        /// <returns></returns>
        private List<Bibliography> ImportBibs(XmlDocument xmlDoc, out List<Note[]> noteList)
        {
            // Both outputs start as new empty lists. A null document, or one without matching
            // nodes, returns an empty list and an empty noteList rather than null.
            noteList = new List<Note[]>();
            List<Bibliography> bibs = new List<Bibliography>();
            if (xmlDoc != null)
            {
                XPathNavigator navigatorBookshelf = xmlDoc.CreateNavigator();
                // Only record elements under a root element named xml and its records child are
                // read. Records placed anywhere else in the document are not selected.
                XmlNodeList list = xmlDoc.SelectNodes("/xml/records/record");
                if (list != null)
                {
                    // Each record is handled on its own. importBib, bib and notes are reset per
                    // node so that nothing carries over from the previous record.
                    foreach (XmlNode node in list)
                    {
                        ImportEndNoteXMLBib importBib = null;
                        Bibliography bib = null;
                        Note[] notes = null;

                        // The reader class is chosen from the name attribute of the record's
                        // ref-type child, not from the element's numeric text.
                        string reftype =node.SelectSingleNode("child::ref-type/@name").InnerText;
                        // An empty type name leaves importBib null, and the record is skipped
                        // without adding anything.
                        if (!string.IsNullOrEmpty(reftype))
                        {
                            // Several names share one reader. Aggregated Database, Dictionary and
                            // Online Database use the database reader, and Conference Proceedings
                            // and Book both use the book reader. Thesis uses the degree reader.
                            // Any name not listed falls to the generic common reader through
                            // default, so every non-empty name yields a reader.
                            switch (reftype)
                            {
                                case "Aggregated Database":
                                    importBib = new ImportEndNoteXMLBib_Database(node);
                                    break;
                                case "Ancient Text":
                                    importBib = new ImportEndNoteXMLBib_Ancient_Text(node);
                                    break;
                                case "Artwork":
                                    importBib = new ImportEndNoteXMLBib_Generic_Common(node);
                                    break;
                                case "Audiovisual Material":
                                    importBib = new ImportEndNoteXMLBib_Generic_Common(node);
                                    break;
                                case "Bill":
                                    importBib = new ImportEndNoteXMLBib_Generic_Common(node);
                                    break;
                                case "Blog":
                                    importBib = new ImportEndNoteXMLBib_Generic_Common(node);
                                    break;
                                case "Case":
                                    importBib = new ImportEndNoteXMLBib_Generic_Common(node);
                                    break;
                                case "Catalog":
                                    importBib = new ImportEndNoteXMLBib_Generic_Common(node);
                                    break;
                                case "Chart or Table":
                                    importBib = new ImportEndNoteXMLBib_Generic_Common(node);
                                    break;
                                case "Computer Program":
                                    importBib = new ImportEndNoteXMLBib_Computer_Program(node);
                                    break;
                                case "Conference Paper":
                                    importBib = new ImportEndNoteXMLBib_Conference(node);
                                    break;
                                case "Conference Proceedings":
                                    importBib = new ImportEndNoteXMLBib_Book(node);
                                    break;
                                case "Dataset":
                                    importBib = new ImportEndNoteXMLBib_Generic_Common(node);
                                    break;
                                case "Dictionary":
                                    importBib = new ImportEndNoteXMLBib_Database(node);
                                    break;
                                case "Edited Book":
                                    importBib = new ImportEndNoteXMLBib_Generic_Common(node);
                                    break;
                                case "Electronic Article":
                                    importBib = new ImportEndNoteXMLBib_Electronic_Article(node);
                                    break;
                                case "Electronice Book":
                                    importBib = new ImportEndNoteXMLBib_Generic_Common(node);
                                    break;
                                case "Electronice Book Section":
                                    importBib = new ImportEndNoteXMLBib_Generic_Common(node);
                                    break;
                                case "Encyclopedia":
                                    importBib = new ImportEndNoteXMLBib_Generic_Common(node);
                                    break;
                                case "Equation":
                                    importBib = new ImportEndNoteXMLBib_Generic_Common(node);
                                    break;
                                case "Figure":
                                    importBib = new ImportEndNoteXMLBib_Generic_Common(node);
                                    break;
                                case "Film or Broadcast":
                                    importBib = new ImportEndNoteXMLBib_Generic_Common(node);
                                    break;
                                case "Generic":
                                    importBib = new ImportEndNoteXMLBib_Generic(node);
                                    break;
                                case "Government Document":
                                    importBib = new ImportEndNoteXMLBib_Generic_Common(node);
                                    break;
                                case "Grant":
                                    importBib = new ImportEndNoteXMLBib_Generic_Common(node);
                                    break;
                                case "Hearing":
                                    importBib = new ImportEndNoteXMLBib_Generic_Common(node);
                                    break;
                                case "Legal Rule or Regulation":
                                    importBib = new ImportEndNoteXMLBib_Generic_Common(node);
                                    break;
                                case "Magazine Article":
                                    importBib = new ImportEndNoteXMLBib_Generic_Common(node);
                                    break;
                                case "Manuscript":
                                    importBib = new ImportEndNoteXMLBib_Generic_Common(node);
                                    break;
                                case "Map":
                                    importBib = new ImportEndNoteXMLBib_Generic_Common(node);
                                    break;
                                case "Newspaper Article":
                                    importBib = new ImportEndNoteXMLBib_Newspaper(node);
                                    break;
                                case "Online Database":
                                    importBib = new ImportEndNoteXMLBib_Database(node);
                                    break;
                                case "Online Multimedia":
                                    importBib = new ImportEndNoteXMLBib_Generic_Common(node);
                                    break;
                                case "Pamphlet":
                                    importBib = new ImportEndNoteXMLBib_Generic_Common(node);
                                    break;
                                case "Patent":
                                    importBib = new ImportEndNoteXMLBib_Patent(node);
                                    break;
                                case "Personal Communication":
                                    importBib = new ImportEndNoteXMLBib_Generic_Common(node);
                                    break;
                                case "Report":
                                    importBib = new ImportEndNoteXMLBib_Report(node);
                                    break;
                                case "Serial":
                                    importBib = new ImportEndNoteXMLBib_Generic_Common(node);
                                    break;
                                case "Standard":
                                    importBib = new ImportEndNoteXMLBib_Standard(node);
                                    break;
                                case "Statute":
                                    importBib = new ImportEndNoteXMLBib_Generic_Common(node);
                                    break;
                                case "Thesis":
                                    importBib = new ImportEndNoteXMLBib_Degree(node);
                                    break;
                                case "Unpublished Work":
                                    importBib = new ImportEndNoteXMLBib_Generic_Common(node);
                                    break;
                                case "Web Page":
                                    importBib = new ImportEndNoteXMLBib_Generic_Common(node);
                                    break;
                                case "Journal Article":
                                    importBib = new ImportEndNoteXMLBib_Journal(node);
                                    break;
                                case "Book":
                                    importBib = new ImportEndNoteXMLBib_Book(node);
                                    break;
                                case "Book Section":
                                    importBib = new ImportEndNoteXMLBib_Book_Section(node);
                                    break;
                                case "Classical Work":
                                    importBib = new ImportEndNoteXMLBib_Generic_Common(node);
                                    break;
                                default:
                                    importBib = new ImportEndNoteXMLBib_Generic_Common(node);
                                    break;
                            }
                        }
                        // importBib is non-null for every record with a non-empty type name,
                        // because the default branch always assigns a reader.
                        if (importBib != null)
                        {
                            // The conversion returns the new record and, through notes, the
                            // reader's notes already stamped with the record's id.
                            bib = ConvertToBibliography(importBib, out notes);
                            if (bib != null)
                            {
                                // The type copied from the reader is overridden only for Online
                                // Database. Aggregated Database and Dictionary keep whatever type
                                // their shared reader set.
                                if (reftype == "Online Database")
                                {
                                    bib.Type = BibliographyType.Database;
                                }
                                #region 日期处理
                                // A tick-zero date, which is the DateTime default, is treated as
                                // missing and cleared to null. A reader that leaves a date unset
                                // therefore stores no date rather than year 1.
                                if (bib.PrintDate != null && bib.PrintDate == new DateTime(0))
                                {
                                    bib.PrintDate = null;
                                }
                                if (bib.AccessedDate != null && bib.AccessedDate == new DateTime(0))
                                {
                                    bib.AccessedDate = null;
                                }
                                // PublishDate is cast before comparing, but the test is the same
                                // as for the two dates above: only an exact tick-zero value is
                                // cleared.
                                if (bib.PublishDate != null && (DateTime)bib.PublishDate == new DateTime(0))
                                {
                                    bib.PublishDate = null;
                                }
                                #endregion
                                #region 数字处理
                                // Zero numbers are cleared to null in the same way. Only exactly 0
                                // is cleared, so negative values are kept as they are.
                                if (bib.Year != null && bib.Year == 0)
                                {
                                    bib.Year = null;
                                }
                                if (bib.Citations != null && bib.Citations == 0)
                                {
                                    bib.Citations = null;
                                }
                                if (bib.PageCount != null && bib.PageCount == 0)
                                {
                                    bib.PageCount = null;
                                }
                                // Prints is cleared here like the other counts, though the
                                // exporter has no branch that writes it.
                                if (bib.Prints != null && bib.Prints == 0)
                                {
                                    bib.Prints = null;
                                }
                                if (bib.Version != null && bib.Version == 0)
                                {
                                    bib.Version = null;
                                }
                                #endregion
                                // The record is added even when it has no notes.
                                bibs.Add(bib);
                                // Notes are added only when non-empty, so noteList can be shorter
                                // than the returned list, and its positions do not line up with
                                // it. Each note is linked to its record only through the
                                // BibliographyId set during conversion.
                                if (notes != null && notes.Length > 0)
                                {
                                    noteList.Add(notes);
                                }
                            }
                        }
                    }
                }
            }
            return bibs;
        }
        /// <summary>
        /// 转换为Bibliography
        /// </summary>
        /// <param name="importBib">导入的标准格式</param>
        /// <returns>已转换的标准格式</returns>
        private Bibliography ConvertToBibliography(ImportEndNoteXMLBib importBib, out Note[] notes)
        {
            // notes starts as an empty array, so the out value is never null, even when the reader
            // has no notes or importBib is null.
            notes = new Note[0];
            if (importBib != null)
            {
                // Each call creates a new Guid, so importing the same record twice yields two
                // distinct bibliographies with different ids.
                Bibliography bib = new Bibliography(Guid.NewGuid());

                #region 对属性进行赋值，属性名相同才进行

                // Every public property of the reader is compared by name with every property of
                // Bibliography, and a value is copied by reflection only on an exact name match.
                // Reader properties with no counterpart are dropped, and Bibliography properties
                // with no counterpart keep the values set by the constructor.
                foreach (PropertyInfo pi2 in importBib.GetType().GetProperties())
                {

                    foreach (PropertyInfo pi in bib.GetType().GetProperties())
                    {
                        if (pi2.Name.Equals(pi.Name))
                        {
                            pi.SetValue(bib, pi2.GetValue(importBib, null), null);
                            // The break stops the inner search at the first property with the
                            // matching name.
                            break;
                        }
                    }
                }
                // The returned notes are the reader's own array, not a new one. Each element gets
                // the new BibliographyId so that ImportBibs' caller can tie notes back to their
                // record.
                if (importBib.Notes != null && importBib.Notes.Length > 0)
                {
                    notes = importBib.Notes;
                    for (int i = 0; i < notes.Length; i++)
                    {
                        notes[i].BibliographyId = bib.BibliographyId;
                    }
                }
                // When the names match, the loop above has already copied Authors. This step
                // assigns the reader's array again and stamps each author with the new id. It runs
                // only when the copied array is non-null and non-empty.
                if (bib.Authors != null && bib.Authors.Length > 0)
                {
                    bib.Authors = importBib.Authors;
                    for (int i = 0; i < bib.Authors.Length; i++)
                    {
                        bib.Authors[i].BibliographyId = bib.BibliographyId;
                    }
                }
                // Creation and update times are both set to local time at conversion, from two
                // separate DateTime.Now reads.
                bib.DateCreated = DateTime.Now;
                bib.LastUpdate = DateTime.Now;
                return bib;
                #endregion
            }
            // A null reader yields null, and ImportBibs then skips that record.
            return null;
        }

        /// <summary>
        /// 根据内容判断是不是EndNote输出的xml格式
        /// </summary>
        /// <param name="content">判断的内容</param>
        /// <returns>bool</returns>
        /// <remarks>
        /// 首先是要判断是不是xml格式，然后有没有xml/records
        /// </remarks>
        public static bool IsEndNoteXml(string content)
        {
            // Any failure reports false instead of throwing. This covers null content, where
            // Contains throws, empty content, and text that is not well-formed XML.
            try
            {
                XmlDocument xmlDoc = new XmlDocument();
                // With no resolver, external DTDs and entities are not fetched while loading.
                xmlDoc.XmlResolver = null;
                // Every '&' is removed from the local copy before parsing. Entity references and
                // bare ampersands, which would make LoadXml fail, then no longer block detection.
                // For example, "<xml><records>A & B</records></xml>" loads as text "A  B" and
                // returns true.
                if (content.Contains("&"))
                {
                    content = content.Replace("&", "");
                }
                xmlDoc.LoadXml(content);
                // True needs a root element named xml with at least one records child. record
                // elements are not required, so an empty records element is enough.
                XmlNodeList xlist = xmlDoc.SelectNodes("/xml/records");

                if (xlist != null && xlist.Count > 0)
                {
                    return true;
                }

                // Well-formed XML with any other structure, such as a root named records, gives
                // false.
                return false;

            }
            catch
            {
                return false;
            }
        }
    }
}
