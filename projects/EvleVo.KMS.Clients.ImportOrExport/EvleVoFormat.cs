/*
 * Turns an XML bibliography export into a list of Model.Bibliography records. The XML comes from a
 * file or from clipboard text. Import loads the document and checks that the root is
 * Bibliographies. Each Bibliography element then becomes one record with a new Guid, filled in
 * three steps: its type is mapped, then either the older "nf5.0" layout or the newer layout is
 * read, depending on the root's NFVersion attribute, and finally the fields both layouts share are
 * read. ModelDataProcess and SimpleDataProcess serve only the nf5.0 branch. Author names go
 * through AuthorNameProcess.AuthorsDispost, and organizations are matched back to its output
 * afterwards.
 */
using EvleVo.KMS.Clients.Model;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml;
using System.IO;
using System.Text.RegularExpressions;
using EvleVo.KMS.Clients.Business;
using Ixririo.EvleVo.Resources;
using EvleVo.KMS.Clients.Configuration;
using System.Windows.Forms;
namespace EvleVo.KMS.Clients.ImportOrExport
{
    /// <summary>
    /// IImport importer for the XML bibliography format. Only Import does work; the explicit
    /// Extractor implementation throws.
    /// </summary>
    public class EvleVoFormat:IImport
    {
        /// <summary>The interface's text extractor is not offered by this format.</summary>
        System.Collections.Generic.List<Ixririo.EvleVo.Model.Bibliography> IImport.Extractor(string context)
        {
            throw new System.NotSupportedException();
        }
        /// <summary>
        /// Returns null when clipboard text lacks the expected markers or the document has no
        /// Bibliographies root; otherwise returns one record per Bibliography element, which may be
        /// an empty list. When isClipboard is true, filePath holds the XML text itself, not a path.
        /// </summary>
        public List<global::EvleVo.KMS.Clients.Model.Bibliography> Import(string filePath,bool isClipboard, Encoding encoding)
        {
            XmlDocument xmldocInit = new XmlDocument();
            // With no resolver, LoadXml does not fetch external DTDs or entities that the document
            // references.
            xmldocInit.XmlResolver = null;

            string xmlStr;
            if (isClipboard)//来源是粘贴板
            {
                // Both substrings must appear, so clipboard text without an XML declaration or
                // without the root name is rejected before any parsing.
                if (filePath.IndexOf("?xml") == -1 || filePath.IndexOf("Bibliographies") == -1)
                {
                    return null;
                }

                xmlStr = filePath;
            }
            else
            {
                // File read errors propagate to the caller. The bytes are always decoded as UTF-8.
                byte[] contentBytes = File.ReadAllBytes(filePath);
                xmlStr = Encoding.UTF8.GetString(contentBytes);
            }

            // Drops a single leading character that is not '<', for example a U+FEFF that
            // Encoding.UTF8.GetString keeps from a byte order mark. Only one character is removed,
            // because the pattern is anchored and has no quantifier.
            xmlStr = System.Text.RegularExpressions.Regex.Replace(xmlStr, "^[^<]", "");

            try
            {
                xmldocInit.LoadXml(xmlStr);
            }
            catch (Exception)
            {
                if (xmlStr.Contains("<Url>http://"))
                {
                    // Wrapping every Url value in CDATA makes characters inside URLs parse as text
                    // instead of markup. A second parse failure is not caught and reaches the
                    // caller.
                    xmlStr =
                        xmlStr.Replace("<Url>http://", "<Url><![CDATA[http://").Replace("</Url>", "]]></Url>");
                    xmldocInit.LoadXml(xmlStr);
                }
            }

            // The path is relative to the document node, so it matches only when the root element
            // itself is named Bibliographies.
            XmlNode root = xmldocInit.SelectSingleNode("Bibliographies");
            if (root == null) { return null; }
            List<global::EvleVo.KMS.Clients.Model.Bibliography> bibs =
                new List<global::EvleVo.KMS.Clients.Model.Bibliography>();
            XmlNodeList bibsNodeList = root.SelectNodes("Bibliography");
            if (bibsNodeList == null) { return null; }
            foreach (XmlNode xnAll in bibsNodeList)
            {
                global::EvleVo.KMS.Clients.Model.Bibliography myM = new global::EvleVo.KMS.Clients.Model.Bibliography();
                // Each import creates a new Guid, so importing the same XML twice yields records
                // with different ids. The same id is passed to AuthorsDispost below.
                myM.BibliographyId = Guid.NewGuid();
                string authors = string.Empty;
                string keywords = string.Empty;
                string foreignKeywords = string.Empty;
                #region 文献类型
                XmlNode typeNode = xnAll.SelectSingleNode("Type");
                if (typeNode != null)
                {
                    string bibType = typeNode.InnerText;
                    // Spaces are removed before matching, so "Journal Article" maps the same as
                    // "JournalArticle". Matching is otherwise case-sensitive. "standard" is the
                    // only lower-case spelling listed, so "book" falls to Other. With no Type node
                    // at all, Type keeps whatever default the model gives it.
                    bibType = bibType.Replace(" ", String.Empty);
                    switch (bibType)
                    {
                        case "Book":
                        case "BookSection":
                            myM.Type = Ixririo.EvleVo.Model.BibliographyType.Book;
                            break;
                        case "Journal":
                        case "JournalArticle":
                            myM.Type = Ixririo.EvleVo.Model.BibliographyType.Journal;
                            break;
                        case "ConferencePaper":
                        case "InProceeding":
                        case "ConferenceProceedings":
                            myM.Type = Ixririo.EvleVo.Model.BibliographyType.Conference;
                            break;
                        case "Thesis":
                            myM.Type = Ixririo.EvleVo.Model.BibliographyType.Degree;
                            break;
                        case "NewspaperArticle":
                        case "Newspaper":
                            myM.Type = Ixririo.EvleVo.Model.BibliographyType.Newspaper;
                            break;
                        case "Report":
                        case "TechReport":
                            myM.Type = Ixririo.EvleVo.Model.BibliographyType.Report;
                            break;
                        case "Standard":
                        case "standard":
                            myM.Type = Ixririo.EvleVo.Model.BibliographyType.Standard;
                            break;
                        case "Patent":
                            myM.Type = Ixririo.EvleVo.Model.BibliographyType.Patent;
                            break;
                        case "AncientText":
                            myM.Type = Ixririo.EvleVo.Model.BibliographyType.Ancient;
                            break;
                        case "OnlineDatabase":
                        case "AggregatedDatabase":
                            myM.Type = Ixririo.EvleVo.Model.BibliographyType.Database;
                            break;
                        case "ComputerProgram":
                            myM.Type = Ixririo.EvleVo.Model.BibliographyType.Software;
                            break;
                        case "ElectronicArticle":
                        case "ElectronicBook":
                        case "WebPage":
                            myM.Type = Ixririo.EvleVo.Model.BibliographyType.WebPage;
                            break;
                        default:
                            myM.Type = Ixririo.EvleVo.Model.BibliographyType.Other;
                            break;
                    }
                }
                #endregion 文献类型
                #region 文献语种
                XmlNode langNode = xnAll.SelectSingleNode("Language");
                if (langNode != null)
                {
                    myM.Language = langNode.InnerText;
                }
                #endregion 文献语种
                #region 旧版Def文物结束
                string nfversion = string.Empty;
                // The version is read from the root, so every Bibliography in one document uses
                // the same branch. The comparison is case-insensitive, because "NF5.0" is
                // lower-cased before the check.
                if (root.Attributes["NFVersion"] != null)
                {
                    nfversion = root.Attributes["NFVersion"].Value.ToLower();
                }
                if (nfversion == "nf5.0")//"Def文件"
                {
                    #region 中英文题名
                    XmlNode TitleNode = xnAll.SelectSingleNode("Title");
                    if (TitleNode != null)
                    {
                        Hashtable hashTitle = new Hashtable();
                        string lang = string.Empty;
                        // ModelDataProcess sets lang only when the node has exactly one Info. With
                        // several Info elements lang is "", so this first test fails and the
                        // chi/eng keys decide. Example: one Info holding English text gives {eng:
                        // text}, lang "eng", and that text goes to Title, not ForeignTitle.
                        hashTitle = ModelDataProcess(TitleNode, "PrimaryTitle", out lang);
                        if (hashTitle.Count == 1 && hashTitle.ContainsKey(lang))
                        {
                            myM.Title = hashTitle[lang].ToString();
                        }
                        else
                        {
                            if (hashTitle.ContainsKey("chi"))
                            {
                                myM.Title = hashTitle["chi"].ToString();
                            }
                            if (hashTitle.ContainsKey("eng"))
                            {
                                myM.ForeignTitle = hashTitle["eng"].ToString();
                            }
                        }
                    }
                    #endregion 中英文题名
                    #region 作者
                    XmlNode AuthorsNode = xnAll.SelectSingleNode("Authors");
                    List<Ixririo.EvleVo.Model.Author> authorList = new List<Ixririo.EvleVo.Model.Author>();
                    StringBuilder sbu = new StringBuilder();
                    if (AuthorsNode != null)
                    {
                        XmlNodeList authorNodeList = AuthorsNode.SelectNodes("Author");
                        if (authorNodeList.Count > 0)
                        {
                            //中英文作者可能同属一个author node，要将他们分离出来，设置正确的语种编码
                            //hashTable，key为语种编码，值为作者名
                            foreach (XmlNode node in authorNodeList)
                            {
                                // The initial value is overwritten by the out argument of
                                // ModelDataProcess on the next calls, so the record's Language
                                // does not affect the lookup.
                                string langCode = myM.Language;
                                Ixririo.EvleVo.Model.Author authorit = new Ixririo.EvleVo.Model.Author();
                                Hashtable hashAuthor = new Hashtable();
                                string fullName = string.Empty;
                                string fullNameEn = string.Empty;
                                string orgName = string.Empty;
                                bool isOrg = false;
                                string AuthorEmail = string.Empty;
                                // With a single Info, the name is stored under its guessed
                                // language and becomes fullName even when it is English. With
                                // several Info elements, the chi entry goes to FullName and the
                                // eng entry to FullNameEn.
                                hashAuthor = ModelDataProcess(node, "FullName", out langCode);
                                if (hashAuthor.Count > 0)
                                {
                                    if (hashAuthor.ContainsKey(langCode))
                                    {
                                        fullName = hashAuthor[langCode].ToString();
                                    }
                                    else
                                    {
                                        if (hashAuthor.ContainsKey("chi"))
                                        {
                                            fullName = hashAuthor["chi"].ToString();
                                        }
                                        if (hashAuthor.ContainsKey("eng"))
                                        {
                                            fullNameEn = hashAuthor["eng"].ToString();
                                        }
                                    }
                                }
                                if (!string.IsNullOrEmpty(fullName))
                                {
                                    authorit.FullName = fullName;
                                }

                                if (!string.IsNullOrEmpty(fullNameEn))
                                {
                                    authorit.FullNameEn = fullNameEn;
                                }
                                // The organization falls back to the chi entry only. A
                                // multi-language Organization with just an eng entry leaves the
                                // organization empty.
                                hashAuthor = ModelDataProcess(node, "Organization", out langCode);
                                if (hashAuthor.Count == 1 && hashAuthor.ContainsKey(langCode))
                                {
                                    orgName = hashAuthor[langCode].ToString();
                                    authorit.Organization = orgName;
                                }
                                else
                                {
                                    if (hashAuthor.ContainsKey("chi"))
                                    {
                                        orgName = hashAuthor["chi"].ToString();
                                    }
                                    authorit.Organization = orgName;
                                }
                                // SimpleDataProcess returns "False" for a missing or empty
                                // IsOrganization, so bool.Parse gets a value. Any text other than
                                // true/false in either case throws a FormatException.
                                isOrg = bool.Parse(SimpleDataProcess(node, "IsOrganization"));
                                authorit.IsOrganization = isOrg;
                                AuthorEmail = SimpleDataProcess(node, "Email");
                                if (!string.IsNullOrEmpty(AuthorEmail))
                                {
                                    authorit.Email = AuthorEmail;
                                }


                                // Only authors that have a fullName are joined into the string and
                                // kept in authorList. An author given only under eng in a
                                // multi-language node is skipped here.
                                if (!string.IsNullOrEmpty(fullName))
                                {
                                    sbu.Append(fullName);
                                    sbu.Append(";");
                                    authorList.Add(authorit);
                                }
                            }
                            authors = sbu.ToString();
                            authors = authors.TrimEnd(';');
                            // All names are passed to AuthorsDispost as one ';'-joined string, and
                            // it returns the Author objects that are actually stored. The loop
                            // below copies Organization, IsOrganization and Email from the parsed
                            // nodes onto those objects.
                            Ixririo.EvleVo.Model.Authors authorsOut
                                = AuthorNameProcess.AuthorsDispost(authors, myM.BibliographyId);
                            List<Ixririo.EvleVo.Model.Author> authorSFinal = new List<Ixririo.EvleVo.Model.Author>();
                            if (authorsOut.Count > 0)
                            {
                                foreach (Ixririo.EvleVo.Model.Author author in authorsOut)
                                {
                                    foreach (Ixririo.EvleVo.Model.Author authorOrg in authorList)
                                    {
                                        // Each original name is run through AuthorsDispost on its
                                        // own, so both sides of the comparison come from the same
                                        // name processing. Only the first result is compared.
                                        Ixririo.EvleVo.Model.Authors authorOrgOut
                                = AuthorNameProcess.AuthorsDispost(authorOrg.FullName, myM.BibliographyId);
                                        if (author.FullName == authorOrgOut[0].FullName)
                                        {
                                            author.Organization = authorOrg.Organization;
                                            author.IsOrganization = authorOrg.IsOrganization;
                                            author.Email = authorOrg.Email;
                                            // A processed author is added once for each authorList
                                            // entry it matches. Authors with no match are left out
                                            // of the final array.
                                            authorSFinal.Add(author);
                                        }
                                    }
                                }
                            }
                            myM.Authors = authorSFinal.ToArray();

                        }
                    }

                    #endregion 作者中英文

                    #region 责任者
                    XmlNode respNode = xnAll.SelectSingleNode("Contributors");
                    if (respNode != null)
                    {
                        StringBuilder sbu1 = new StringBuilder();
                        XmlNodeList contriNodes = respNode.SelectNodes("Contributor");
                        // Each Contributor's Info text is appended with a ';' after it. A
                        // Contributor without an Info child makes infoNode null.
                        foreach (XmlNode giveauthor in contriNodes)
                        {
                            if (giveauthor != null)
                            {
                                XmlNode infoNode = giveauthor.SelectSingleNode("Info");
                                sbu1.Append(infoNode.InnerText);
                                sbu1.Append(";");
                            }
                        }
                        myM.DutyPerson = sbu1.ToString();
                    }
                    #endregion

                    #region 类型
                    XmlNode mediatyle = xnAll.SelectSingleNode("Media");
                    if (mediatyle != null)
                    {
                        Hashtable Media_Table = new Hashtable();
                        string lang = string.Empty;
                        // ModelDataProcess is handed the Bibliography node and looks up Media
                        // again itself. The same one-Info versus chi/eng rule as for the title
                        // applies.
                        Media_Table = ModelDataProcess(xnAll, "Media", out lang);
                        if (Media_Table.Count == 1 && Media_Table.ContainsKey(lang))
                        {
                            myM.Media = Media_Table[lang].ToString();
                        }
                        else
                        {
                            if (Media_Table.ContainsKey("chi"))
                            {
                                myM.Media = Media_Table["chi"].ToString();
                            }
                            if (Media_Table.ContainsKey("eng"))
                            {
                                myM.MediaEn = Media_Table["eng"].ToString();
                            }
                        }
                    }
                    #endregion 类型

                    #region 关键字
                    XmlNode KeywordsNode = xnAll.SelectSingleNode("Keywords");
                    if (KeywordsNode != null)
                    {
                        List<string> keywordList = new List<string>();
                        List<string> keywordListEn = new List<string>();
                        XmlNodeList infoList = KeywordsNode.SelectNodes("Info");
                        if (infoList.Count > 0)
                        {
                            foreach (XmlNode xlkey in infoList)
                            {
                                // A keyword goes to Keywords only when its Lang attribute equals
                                // the record's Language exactly. Every other Info goes to
                                // ForeignKeywords, including Info elements that have no
                                // attributes.
                                if (xlkey.Attributes.Count > 0 && xlkey.Attributes["Lang"].Value == myM.Language)
                                {
                                    keywordList.Add(xlkey.InnerText);
                                }
                                else
                                {
                                    keywordListEn.Add(xlkey.InnerText);
                                }
                            }
                        }
                        myM.Keywords = keywordList.ToArray();
                        myM.ForeignKeywords = keywordListEn.ToArray();
                    }
                    #endregion 关键字
                    #region 摘要
                    XmlNode AbstractNode = xnAll.SelectSingleNode("Abstract");
                    if (AbstractNode != null)
                    {
                        Hashtable hashab = new Hashtable();
                        string lang = string.Empty;
                        // Same language split as for the title: a single Info goes to Abstract
                        // whatever its language, while with several Info elements chi goes to
                        // Abstract and eng to ForeignAbstract.
                        hashab = ModelDataProcess(xnAll, "Abstract", out lang);
                        if (hashab.Count == 1 && hashab.ContainsKey(lang))
                        {
                            myM.Abstract = hashab[lang].ToString();
                        }
                        else
                        {
                            if (hashab.ContainsKey("chi"))
                            {
                                myM.Abstract = hashab["chi"].ToString();
                            }
                            if (hashab.ContainsKey("eng"))
                            {
                                myM.ForeignAbstract = hashab["eng"].ToString();
                            }
                        }
                    }
                    #endregion 摘要

                    #region 中图分类号
                    XmlNode ClcNode = xnAll.SelectSingleNode("CLC");
                    if (ClcNode != null)
                    {
                        myM.CLC = ClcNode.InnerText;
                    }
                    #endregion 中图分类号
                    #region 出版社
                    XmlNode pressNode = xnAll.SelectSingleNode("Press");
                    if (pressNode != null)
                    {
                        myM.Press = pressNode.InnerText;
                    }
                    #endregion 出版社
                }
                #endregion 旧版Def文物结束
                else//Xml文物的开始 
                {
                    #region 题名
                    //这是新格式的信息，暂时只有XML文件格式
                    XmlNode primaryTitleNode = xnAll.SelectSingleNode("PrimaryTitle");
                    // Newer layout: language is read from the first attribute of each element,
                    // whatever that attribute is named.
                    if (primaryTitleNode != null)
                    {
                        XmlNodeList titleNodeList = primaryTitleNode.SelectNodes("Title");
                        if (titleNodeList != null && titleNodeList.Count > 0)
                        {
                            if (titleNodeList.Count == 1)
                            {
                                // A lone Title is taken as the main title whatever its language.
                                myM.Title = titleNodeList[0].InnerText;
                            }
                            else
                            {
                                foreach (XmlNode titleNode in titleNodeList)
                                {
                                    if (titleNode.Attributes != null && titleNode.Attributes.Count > 0)
                                    {
                                        // A Title counts as Chinese when its first attribute is
                                        // chi or zh-chs, or when its text contains Chinese
                                        // characters, so a Chinese text tagged eng still sets
                                        // Title. Later nodes overwrite earlier ones. Title
                                        // elements without attributes are ignored when there are
                                        // several.
                                        if (titleNode.Attributes[0].Value.ToLower() == "chi" ||
                                            titleNode.Attributes[0].Value.ToLower() == "zh-chs" ||
                                            AuthorNameProcess.IsChineseCharacters(titleNode.InnerText))
                                        {
                                            myM.Title = titleNode.InnerText;
                                        }
                                        else if (titleNode.Attributes[0].Value.ToLower() == "eng" ||
                                            titleNode.Attributes[0].Value.ToLower() == "en" ||
                                            !AuthorNameProcess.IsChineseCharacters(titleNode.InnerText))
                                        {
                                            myM.ForeignTitle = titleNode.InnerText;
                                        }
                                    }
                                }
                            }

                        }
                        else
                        {
                            // A PrimaryTitle with no Title children is used as plain text.
                            myM.Title = primaryTitleNode.InnerText;
                        }
                    }
                    #endregion 题名
                    #region 著者
                    XmlNode authorsNode = xnAll.SelectSingleNode("Authors");
                    // Maps the lower-cased pinyin of each author name to that author's
                    // organization text. It is filled while the names are read and looked up again
                    // after AuthorsDispost.
                    Hashtable hashAuthor = new Hashtable();
                    if (authorsNode != null)
                    {
                        XmlNodeList authorList = authorsNode.SelectNodes("Author");
                        List<string> lsNames = new List<string>();
                        foreach (XmlNode author in authorList)
                        {
                            if (author != null)
                            {
                                XmlNode infoNode = author.SelectSingleNode("Info");
                                if (infoNode != null)
                                {
                                    XmlNode fullName = infoNode.SelectSingleNode("FullName");
                                    if (fullName != null)
                                    {
                                        XmlNode AuthorOrg = infoNode.SelectSingleNode("Organization");
                                        // An Info tagged eng is skipped when it is the
                                        // transliteration of a Chinese name already collected, so
                                        // a person listed in both languages is stored once. Only
                                        // earlier names are checked, so the order of the Author
                                        // elements matters.
                                        if (infoNode.Attributes != null && infoNode.Attributes.Count > 0 && infoNode.Attributes[0].Value == "eng")
                                        {
                                            bool AuthorNameEn = true;

                                            foreach (string name in lsNames)
                                            {
                                                if (DataFormat.IsChineseCharacters(name))
                                                {
                                                    string py1 = PinYin.GetChinesePY(name, "").ToLower();
                                                    // Hyphens and spaces are removed and the result
                                                    // lower-cased before the comparison. Example: if
                                                    // GetChinesePY gives "zhangsan" for an earlier
                                                    // Chinese name, then "Zhang-San" becomes "zhangsan",
                                                    // matches, and is not added.
                                                    string py2 = fullName.InnerText.Replace("-", " ").Replace(" ", "").ToLower();
                                                    if (py1 == py2)
                                                    {
                                                        AuthorNameEn = false;
                                                        break;
                                                    }
                                                }
                                            }
                                            if (AuthorNameEn)
                                            {
                                                authors += fullName.InnerText + ";";

                                                lsNames.Add(fullName.InnerText);
                                                if (AuthorOrg != null)
                                                {
                                                    // Organizations are keyed by the lower-cased pinyin
                                                    // of the name so they can be matched after
                                                    // AuthorsDispost rewrites names. Two authors with
                                                    // the same pinyin share one entry; the later one is kept.
                                                    hashAuthor[PinYin.GetChinesePY(fullName.InnerText, "").ToLower()] = AuthorOrg.InnerText;
                                                }
                                            }
                                            
                                        }
                                        else
                                        {
                                                // Any Info that is not tagged eng is always kept,
                                                // with no duplicate check.
                                                authors += fullName.InnerText + ";";

                                                lsNames.Add(fullName.InnerText);
                                                if (AuthorOrg != null)
                                                {
                                                    hashAuthor[PinYin.GetChinesePY(fullName.InnerText, "").ToLower()] = AuthorOrg.InnerText;
                                                }
                                        }
                                    }
                                }
                            }
                        }
                    }

                    // An empty authors string is still passed to AuthorsDispost when there are no
                    // Authors.
                    authors = authors.TrimEnd(';');
                    myM.Authors = AuthorNameProcess.AuthorsDispost(authors, myM.BibliographyId);
                    if (myM.Authors != null && myM.Authors.Length > 0)
                    {
                        for (int i = 0; i < myM.Authors.Length; i++)
                        {
                            // Organizations are found by recomputing the pinyin from the FullName
                            // that AuthorsDispost produced. An author whose name it rewrote to a
                            // different pinyin gets no organization.
                            string py = PinYin.GetChinesePY(myM.Authors[i].FullName, "").ToLower();
                            if (hashAuthor.Contains(py))
                            {
                                myM.Authors[i].Organization = hashAuthor[py].ToString();
                            }

                        }
                    }
                    #endregion 著者
                    #region 责任者

                    //责任者 对应文献管理系统里文献信息表的DutyPerson
                    //不是作者的 责任者
                    XmlNode respBiblio = xnAll.SelectSingleNode("SecondaryResponsibility");
                    if (respBiblio != null)
                    {
                        XmlNode biblioName = respBiblio.SelectSingleNode("Name");
                        if (biblioName != null)
                        {
                            myM.DutyPerson = biblioName.InnerText;
                        }
                    }
                    #endregion 责任人
                    #region 类型
                    //文献类型
                    XmlNode mediaNode = xnAll.SelectSingleNode("Medium");
                    if (mediaNode != null)
                    {
                        XmlNodeList minfoNodes = mediaNode.SelectNodes("Media");
                        if (minfoNodes != null)
                        {
                            foreach (XmlNode minfo in minfoNodes)
                            {
                                if (minfo.Attributes != null && minfo.Attributes.Count > 0)
                                {
                                    // Only the first attribute's value is read,
                                    // case-insensitively. Values other than the chi and eng
                                    // spellings are ignored, and a later Media of the same
                                    // language replaces an earlier one.
                                    switch (minfo.Attributes[0].Value.ToLower())
                                    {
                                        case "chi":
                                        case "zh-chs":
                                            myM.Media = minfo.InnerText;
                                            break;
                                        case "eng":
                                        case "en":
                                            myM.MediaEn = minfo.InnerText;
                                            break;
                                    }
                                }
                            }
                            // A single Media element with an unrecognized or missing language
                            // attribute is still used as the Chinese media.
                            if (string.IsNullOrEmpty(myM.Media) && minfoNodes.Count == 1)
                            {
                                myM.Media = minfoNodes[0].InnerText;
                            }
                        }
                    }
                    #endregion
                    #region 关键字
                    XmlNode keywordNode = xnAll.SelectSingleNode("Keywords");
                    if (keywordNode != null)
                    {

                        XmlNodeList keyInfos = keywordNode.SelectNodes("Keyword");
                        foreach (XmlNode keyinfo in keyInfos)
                        {
                            if (keyinfo.Attributes != null && keyinfo.Attributes.Count > 0)
                            {
                                // Keywords are sorted by the first attribute value. Untagged
                                // keywords count as Chinese, and keywords tagged with any other
                                // language are dropped.
                                switch (keyinfo.Attributes[0].Value.ToLower())
                                {
                                    case "chi":
                                    case "zh-chs":
                                        keywords = keywords + keyinfo.InnerText + ";";
                                        break;
                                    case "eng":
                                    case "en":
                                        foreignKeywords = foreignKeywords + keyinfo.InnerText + ";";
                                        break;
                                }
                            }
                            else
                            {
                                keywords = keywords + keyinfo.InnerText + ";";
                            }
                        }
                    }
                    keywords = keywords.TrimEnd(';');
                    foreignKeywords = foreignKeywords.TrimEnd(';');
                    // Splitting with RemoveEmptyEntries removes empty keywords, and it also splits
                    // any keyword that itself contains ';'. When there is no Keywords node, both
                    // arrays end up empty, not null.
                    myM.Keywords = keywords.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                    myM.ForeignKeywords = foreignKeywords.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                    #endregion 关键字

                    #region 摘要
                    //摘要
                    XmlNode absNode = xnAll.SelectSingleNode("Abstracts");
                    if (absNode != null)
                    {
                        XmlNodeList absNodeList = absNode.SelectNodes("Abstract");
                        if (absNodeList != null)
                        {
                            foreach (XmlNode abs in absNodeList)
                            {
                                if (abs.Attributes != null && abs.Attributes.Count > 0)
                                {
                                    // As with Media, a later abstract of the same language
                                    // overwrites an earlier one. An abstract without attributes
                                    // goes to Abstract.
                                    switch (abs.Attributes[0].Value.ToLower())
                                    {
                                        case "chi":
                                        case "zh-chs":
                                            myM.Abstract = abs.InnerText;
                                            break;
                                        case "eng":
                                        case "en":
                                            myM.ForeignAbstract = abs.InnerText;
                                            break;
                                    }
                                }
                                else
                                {
                                    myM.Abstract = abs.InnerText;
                                }
                            }
                        }
                    }
                    #endregion 摘要
                    #region 中图分类号
                    //中图分类号
                    XmlNode clcNode = xnAll.SelectSingleNode("CLCs");
                    if (clcNode != null)
                    {
                        // Only the first CLC under CLCs is taken.
                        XmlNode clcnNode = clcNode.SelectSingleNode("CLC");
                        if (clcnNode != null)
                        {
                            myM.CLC = clcnNode.InnerText;
                        }
                    }
                    #endregion 中图分类号
                    #region 出版社
                    //出版社
                    XmlNode pubisherName = xnAll.SelectSingleNode("Publisher");
                    if (pubisherName != null)
                    {
                        myM.Press = pubisherName.InnerText;
                    }
                    #endregion 出版社
                }
                #region DOI
                //DOI Node
                XmlNode doiNode = xnAll.SelectSingleNode("DOI");
                if (doiNode != null)
                {
                    myM.DOI = doiNode.InnerText;
                }
                #endregion DOI
                #region 字数
                //字数
                XmlNode wordCountNode = xnAll.SelectSingleNode("Words");
                if (wordCountNode != null)
                {
                    // GetIntFromStr keeps only the digit characters, so "12,345 words" gives
                    // 12345. When no digits are left, or the number overflows int, it returns null
                    // and Words is not changed.
                    var intWordCount = ExtendMethod.GetIntFromStr(wordCountNode.InnerText);
                    if (intWordCount != null)
                    {
                        myM.Words = intWordCount;
                    }
                }
                #endregion 字数
                #region 专利版本
                //专利版本
                XmlNode verNode = xnAll.SelectSingleNode("Version");
                if (verNode != null)
                {
                    // The digits are concatenated, so a version written "2.1" becomes 21.
                    int? ver = ExtendMethod.GetIntFromStr(verNode.InnerText);
                    if (ver != null)
                    {
                        myM.Version = ver;
                    }
                }
                #endregion 专利版本
                #region 专利申请人
                //专利申请人
                XmlNode orgNode = xnAll.SelectSingleNode("Organization");
                // This runs after both branches, so a top-level Organization replaces any
                // DutyPerson set from Contributors or SecondaryResponsibility.
                if (orgNode != null)
                {
                    myM.DutyPerson = orgNode.InnerText;
                }
                #endregion 专利申请人
                #region 国际包含地区
                //国际包含地区
                XmlNode countryNode = xnAll.SelectSingleNode("Country");
                if (countryNode != null)
                {
                    myM.Country = countryNode.InnerText;
                }
                #endregion 国际包含地区
                #region 出版年
                //出版年
                XmlNode yearNode = xnAll.SelectSingleNode("Year");
                if (yearNode != null)
                {
                    var intyear = ExtendMethod.GetIntFromStr(yearNode.InnerText);
                    if (intyear != null)
                    {
                        myM.Year = intyear;
                    }
                }
                //出版年时间
                XmlNode printDateNode = xnAll.SelectSingleNode("PrintDate");
                if (printDateNode != null)
                {
                    var dtstr = printDateNode.InnerText;
                    DateTime dt;
                    // Standard parsing, which depends on the current culture, is tried first. If
                    // it fails, GetDateFromStr rebuilds the text with '-' separators, and
                    // PrintDate may end up null.
                    if (DateTime.TryParse(dtstr, out dt))
                    {
                        myM.PrintDate = dt;
                    }
                    else
                    {
                        myM.PrintDate = ExtendMethod.GetDateFromStr(dtstr);
                    }
                    // A Year that is missing or below 1 is taken from the print date. Example:
                    // Year "n/a" gives null, PrintDate "2019-03-01" gives a date, so Year becomes
                    // 2019.
                    if ((myM.Year < 1 || myM.Year == null) && myM.PrintDate != null)
                    {
                        myM.Year = myM.PrintDate.Value.Year;
                    }
                }
                #endregion 出版年时间
                #region 会议日期
                XmlNode confDataNode = xnAll.SelectSingleNode("ConferenceDate");
                if (confDataNode != null)
                {
                    var dtstr = confDataNode.InnerText;
                    // ConferenceDate is read after PrintDate and replaces it, even with null when
                    // it cannot be parsed. Year has already been derived above and is not
                    // recomputed.
                    myM.PrintDate = ExtendMethod.GetDateFromStr(dtstr);
                }
                #endregion 会议日期
                #region 网页url
                //网址
                XmlNode webNode = xnAll.SelectSingleNode("Url");
                if (webNode != null)
                {
                    myM.Url = webNode.InnerText;
                }
                #endregion 网页网页
                #region 卷册
                //卷册/卷次
                XmlNode volNode = xnAll.SelectSingleNode("Volume");
                if (volNode != null)
                {
                    myM.Volume = volNode.InnerText;
                }
                #endregion 卷册
                #region 期次
                //期次
                XmlNode issNode = xnAll.SelectSingleNode("Issue");
                if (issNode != null)
                {
                    myM.Issue = issNode.InnerText;
                }
                #endregion 期次
                #region 会议地点
                //会议地点
                XmlNode issConfPlaceNode = xnAll.SelectSingleNode("ConferencePlace");
                if (issConfPlaceNode != null)
                {
                    myM.Issue = issConfPlaceNode.InnerText;
                }
                #endregion 期次
                #region 页码范围
                //页码范围
                XmlNode pgsNode = xnAll.SelectSingleNode("PageScope");
                if (pgsNode != null)
                {
                    myM.PageScope = pgsNode.InnerText;
                }
                #endregion 页码范围
                #region 页码数
                //页码数
                XmlNode pgscNode = xnAll.SelectSingleNode("PageCount");
                if (pgscNode != null)
                {
                    var intpgc = ExtendMethod.GetIntFromStr(pgscNode.InnerText);
                    if (intpgc != null)
                    {
                        myM.PageCount = intpgc;
                    }
                }
                #endregion 页码数
                #region 专利种类
                //专利种类
                XmlNode paTpNode = xnAll.SelectSingleNode("PatentType");
                if (paTpNode != null)
                {
                    // PatentType is read after the media fields of both branches and replaces
                    // Media whenever it is present.
                    myM.Media = paTpNode.InnerText;
                }
                #endregion 专利种类
                #region 代码
                XmlNode codeNode = xnAll.SelectSingleNode("Code");
                if (codeNode != null)
                {
                    // Where Code is stored depends on Type, so the Type switch at the top must run
                    // first. Standard and Report keep it in Media, Archive in Volume, and every
                    // other type in ISSN.
                    if (myM.Type == Ixririo.EvleVo.Model.BibliographyType.Standard || myM.Type == Ixririo.EvleVo.Model.BibliographyType.Report)
                    {
                        myM.Media = codeNode.InnerText;
                    }
                    else if (myM.Type == Ixririo.EvleVo.Model.BibliographyType.Archive)
                    {
                        myM.Volume = codeNode.InnerText;
                    }
                    else
                    {
                        myM.ISSN = codeNode.InnerText;
                    }
                }
                #endregion 代码
                bibs.Add(myM);
            }
            return bibs;
        }

        /// <summary>
        /// Returns a Hashtable keyed "chi" and/or "eng", plus the language for the single-Info
        /// case. With one Info, the language is guessed from whether its text has Chinese
        /// characters and lang reports it. With several Info elements, lang stays "" and each key
        /// comes from the first attribute; Info elements with another or no attribute are skipped.
        /// Two Info elements of the same language make Hashtable.Add throw an ArgumentException. A
        /// missing node gives an empty table.
        /// </summary>
        private Hashtable ModelDataProcess(XmlNode ParentNode, string nodeName, out string lang)
        {
            Hashtable myH = new Hashtable();
            XmlNode dataNode = null;
            lang = "";
            if (ParentNode != null)
            {
                dataNode = ParentNode.SelectSingleNode(nodeName);
            }
            if (dataNode != null)
            {
                XmlNodeList dataInfos = dataNode.SelectNodes("Info");
                if (dataInfos != null && dataInfos.Count > 0)
                {
                    if (dataInfos.Count == 1)
                    {
                        string dataInfo = dataInfos[0].InnerText;
                        if (AuthorNameProcess.IsChineseCharacters(dataInfo))
                        {
                            lang = "chi";
                        }
                        else
                        {
                            lang = "eng";
                        }
                        myH.Add(lang, dataInfo);
                    }
                    else
                    {
                        foreach (XmlNode dataInfo in dataInfos)
                        {
                            if (dataInfo.Attributes != null && dataInfo.Attributes.Count > 0)
                            {
                                if (dataInfo.Attributes[0].Value.ToLower() == "chi" ||
                                    dataInfo.Attributes[0].Value.ToLower() == "zh-chs")
                                {
                                    myH.Add("chi", dataInfo.InnerText);
                                }
                                else if (dataInfo.Attributes[0].Value.ToLower() == "eng" ||
                                    dataInfo.Attributes[0].Value.ToLower() == "en")
                                {
                                    myH.Add("eng", dataInfo.InnerText);
                                }
                            }
                        }
                    }
                }
            }
            return myH;
        }

        /// <summary>
        /// Returns the child's inner text, or an empty string when the parent or child is missing.
        /// The one exception is IsOrganization, which defaults to "False" so that bool.Parse in the
        /// caller can read it.
        /// </summary>
        private string SimpleDataProcess(XmlNode ParentNode, string nodeName)
        {
            string str = string.Empty;
            XmlNode dataNode = null;
            if(ParentNode!=null)
            {
                dataNode=ParentNode.SelectSingleNode(nodeName);
            }
            if(dataNode!=null)
            {
                str=dataNode.InnerText;
            }
            if(string.IsNullOrEmpty(str) && nodeName=="IsOrganization")
            {
                str="False";
            }
            return str;
        }
    }
}
