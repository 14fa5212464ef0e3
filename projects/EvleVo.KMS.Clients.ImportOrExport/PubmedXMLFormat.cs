/*
 * Turns PubMed article XML held in a string into journal Bibliography records with their Author
 * lists. Both public methods load the text into an XmlDocument and walk each PubmedArticle under a
 * root pre element. For each one they fill year, journal title, ISSN, pages, volume, issue, title,
 * abstract, authors and DOI through fixed element paths. Import also gives every record and every
 * added author a fresh Guid, collects keywords and builds a PubMed link from the PMID, while
 * GetPubMedBibliography skips those steps and composes author names differently. The methods keep
 * no state between calls, so they can be called in any order.
 */
using Ixririo.EvleVo.Model;
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml;

namespace EvleVo.KMS.Clients.ImportOrExport
{
    /// <summary>
    /// Implements IImport for PubMed XML that is passed in as text. Extractor is implemented
    /// explicitly and throws, so only Import and GetPubMedBibliography produce records.
    /// </summary>
    public class PubmedXMLFormat : IImport
    {
        /// <summary>The interface's text extractor is not offered by this format.</summary>
        System.Collections.Generic.List<Ixririo.EvleVo.Model.Bibliography> IImport.Extractor(string context)
        {
            throw new System.NotSupportedException();
        }
        /// <summary>
        /// Parses the filePath argument itself as XML source and does not read it as a path. Null
        /// or empty text returns an empty list, malformed text makes LoadXml throw XmlException,
        /// and each PubmedArticle yields one Bibliography in document order.
        /// </summary>
        public List<global::EvleVo.KMS.Clients.Model.Bibliography> Import(string filePath, bool isClipboard, Encoding encoding)
        {
            string pageSourceCode = filePath;
            List<global::EvleVo.KMS.Clients.Model.Bibliography> bibliographies = new List<global::EvleVo.KMS.Clients.Model.Bibliography>();
            // Base of the per-article link built at the end of the loop as base + "/" + PMID.
            string pubmedUrl = "http://www.ncbi.nlm.nih.gov/pubmed";
            if (!string.IsNullOrEmpty(pageSourceCode))
            {
                XmlDocument doc = new XmlDocument();
                // With a null resolver, LoadXml does not fetch external DTDs or entities
                // referenced by the text.
                doc.XmlResolver = null;
                doc.LoadXml(pageSourceCode);
                // Absolute path: only PubmedArticle elements directly under a document element
                // named pre are read. Any other root yields an empty list without an error.
                XmlNodeList articles = doc.SelectNodes("/pre/PubmedArticle");
                foreach (XmlNode article in articles)
                {
                    global::EvleVo.KMS.Clients.Model.Bibliography result = new global::EvleVo.KMS.Clients.Model.Bibliography();
                    result.BibliographyId = Guid.NewGuid();
                    // Every record is typed as a journal article, whatever the source element
                    // holds.
                    result.Type = BibliographyType.Journal;//期刊
                    List<Author> authorList = new List<Author>();
                    //--Year
                    XmlNode yearNode = article.SelectSingleNode("MedlineCitation/Article/Journal/JournalIssue/PubDate/Year");
                    // The year comes from PubDate/Year, and DateCreated/Year is tried only when
                    // PubDate has no Year node. The regex takes the first run of four digits, e.g.
                    // "2013 Spring" gives 2013; text without such a run leaves Year unset.
                    if (yearNode != null)
                    {
                        Match year = Regex.Match(yearNode.InnerText, @"(?<Year>\d{4})", RegexOptions.IgnoreCase | RegexOptions.Compiled);
                        if (year.Success)
                            result.Year = int.Parse(year.Groups["Year"].Value);//年份
                    }
                    else
                    {
                        yearNode = article.SelectSingleNode("MedlineCitation/DateCreated/Year");
                        if (yearNode != null)
                        {
                            Match year = Regex.Match(yearNode.InnerText, @"(?<Year>\d{4})", RegexOptions.IgnoreCase | RegexOptions.Compiled);
                            if (year.Success)
                                result.Year = int.Parse(year.Groups["Year"].Value);//年份
                        }
                    }
                    //--Media
                    var media = article.SelectSingleNode("MedlineCitation/Article/Journal/Title");
                    if (media != null)
                    {
                        result.Media = media.InnerText;//来源
                        // A journal title containing an equals sign keeps only the part before the
                        // first one, trimmed, e.g. "Physics A = Physique A" becomes "Physics A".
                        if (result.Media.Contains("="))
                            result.Media = result.Media.Split('=')[0].Trim();//解决iop类期刊题目需特殊处理
                    }
                    //--ISSN
                    var issn = article.SelectSingleNode("MedlineCitation/Article/Journal/ISSN");
                    if (issn != null)
                        result.ISSN = issn.InnerText;//ISSN
                    //--Page
                    var pageScope = article.SelectSingleNode("MedlineCitation/Article/Pagination/MedlinePgn");
                    if (pageScope != null)
                        result.PageScope = pageScope.InnerText;//页码
                    //--Volumn Issue
                    var journalIssue = article.SelectSingleNode("MedlineCitation/Article/Journal/JournalIssue");
                    if (journalIssue != null)
                    {
                        // The loop only detects whether Volume and Issue children exist. Each hit
                        // re-selects the first such element by full path from the article, so
                        // repeated elements all resolve to the first value.
                        foreach (XmlNode node in journalIssue.ChildNodes)
                        {
                            if (node.Name == "Volume")
                            {
                                string volumn = article.SelectSingleNode("MedlineCitation/Article/Journal/JournalIssue/Volume").InnerText;
                                result.Volume = volumn;
                            }
                            if (node.Name == "Issue")
                                result.Issue = article.SelectSingleNode("MedlineCitation/Article/Journal/JournalIssue/Issue").InnerText;
                        }
                    }
                    //--Title
                    var articletitle = article.SelectSingleNode("MedlineCitation/Article/ArticleTitle");
                    if (articletitle != null)
                    {
                        result.Title = articletitle.InnerText;
                        // Trimming order matters: a leading bracket, then a trailing period, a
                        // trailing bracket and a trailing period again, one character per step. So
                        // "[Some title]." and "[Some title.]" both become "Some title".
                        if (result.Title.StartsWith("["))
                            result.Title = result.Title.Substring(1);//处理以中括号开头的标题
                        if (result.Title.EndsWith("."))
                            result.Title = result.Title.Substring(0, result.Title.Length - 1);//处理以句号结尾的标题
                        if (result.Title.EndsWith("]"))
                            result.Title = result.Title.Substring(0, result.Title.Length - 1);//处理以中括号结尾的标题
                        if (result.Title.EndsWith("."))
                            result.Title = result.Title.Substring(0, result.Title.Length - 1);//处理以句号结尾的标题
                    }
                    //--Abstract
                    XmlNode absNode = article.SelectSingleNode("MedlineCitation/Article");
                    if (absNode != null)
                    {
                        // Abstract is set only if an Abstract child exists. Its InnerText joins
                        // the text of all descendant sections with nothing between them.
                        foreach (XmlNode abstractNode in absNode.ChildNodes)
                        {
                            if (abstractNode.Name == "Abstract")
                                result.Abstract = article.SelectSingleNode("MedlineCitation/Article/Abstract").InnerText;
                        }
                    }
                    //--Keywords
                    XmlNodeList keywordNodes = article.SelectNodes("MedlineCitation/KeywordList/Keyword");
                    // Keywords are joined with commas, trailing commas are trimmed, and the result
                    // is split again, e.g. "heart" and "lung" give "heart,lung" and back to two
                    // entries. A keyword that itself contains a comma comes back as several
                    // entries, and with no keyword text Keywords stays unset.
                    string strKeywords = string.Empty;
                    int keywordsNum = keywordNodes.Count;
                    foreach (XmlNode keywordNode in keywordNodes)
                    {
                        strKeywords = strKeywords + keywordNode.InnerText + ",";
                    }
                    strKeywords = strKeywords.TrimEnd(new char[] { ',' });
                    if (!string.IsNullOrEmpty(strKeywords))
                        result.Keywords = strKeywords.Split(new char[] { ',' });
                    //作者Authors
                    XmlNodeList authors = article.SelectNodes("MedlineCitation/Article/AuthorList/Author");
                    foreach (XmlNode author in authors)
                    {
                        // Author elements with no children are skipped. A child named
                        // CollectiveName makes an organization author whose FullName is that text.
                        // Otherwise fields are read by position among the child nodes, and an
                        // author with fewer than two children is dropped. The XmlNodeList indexer
                        // returns null past the end, which the null checks on positions 1 to 3
                        // rely on.
                        if (author.HasChildNodes)
                        {
                            Author a = new Author();
                            // Ties each author to this record's generated id, so BibliographyId
                            // must be assigned before authors are read.
                            a.BibliographyId = result.BibliographyId;
                            a.AuthorId = Guid.NewGuid();
                            //pubmed2.xml第5条论文作者没有LastName，如 <Author ValidYN="Y"><Initials></Initials><CollectiveName>LIDAR Science Team</CollectiveName></Author>
                            if (author["CollectiveName"] != null)
                            {
                                a.FullName = author["CollectiveName"].InnerText;
                                a.IsOrganization = true;
                                authorList.Add(a);
                            }
                            else if (author.ChildNodes[0] != null && author.ChildNodes[1] != null)
                            {
                                // Position 0 becomes LastName, and FullName is position 0, a space
                                // and position 1. Position 1 text is split on hyphens and spaces:
                                // zero or one part puts the whole text in FirstName, while two or
                                // more put the first part in MiddleName and the second in
                                // FirstName. For example "Jean-Paul" gives MiddleName "Jean" and
                                // FirstName "Paul", and any further parts are dropped.
                                string initials = author.ChildNodes[1].InnerText;
                                string lastname = author.ChildNodes[2] != null ? author.ChildNodes[2].InnerText : null;
                                a.FullName = author.ChildNodes[0].InnerText + " " + initials;
                                a.LastName = author.ChildNodes[0].InnerText;
                                if (!string.IsNullOrEmpty(initials))
                                {
                                    string[] firstnames = initials.Split(new char[] { '-', ' ' }, StringSplitOptions.RemoveEmptyEntries);
                                    if (firstnames.Length <= 1)
                                    {
                                        a.FirstName = initials;
                                    }
                                    else
                                    {
                                        a.MiddleName = firstnames[0];
                                        a.FirstName = firstnames[1];
                                    }
                                    // Position 3 fills Organization only when position 1 has text.
                                    // When position 1 is empty, the text at position 2 becomes
                                    // FirstName instead, or null when there is no third child.
                                    if (author.ChildNodes[3] != null)
                                    {
                                        a.Organization = author.ChildNodes[3].InnerText;
                                    }
                                }
                                else
                                {
                                    a.FirstName = lastname;
                                }
                                authorList.Add(a);
                            }
                        }
                    }
                    // Authors is always assigned, as an empty array when no author qualified.
                    result.Authors = authorList.ToArray();

                    //DOI
                    XmlNode doiNode = article.SelectSingleNode("PubmedData/ArticleIdList/ArticleId[@IdType='doi']");
                    if (doiNode != null)
                    {
                        result.DOI = doiNode.InnerText;
                    }

                    //pubmed:url
                    string urlStr = pubmedUrl + "/" + article.SelectSingleNode("MedlineCitation/PMID").InnerText;
                    result.Url = result.CustomString1 = urlStr;
                    bibliographies.Add(result);
                }
            }
            return bibliographies;
        }
        /// <summary>
        /// Same parsing as Import on the same pre-rooted text, with several differences. No Guids
        /// are assigned to records or authors, and keywords and the PMID link are not read, so an
        /// article without a PMID does not throw. FullName uses position 2 rather than position 1,
        /// and position 3 goes to FullNameEn instead of Organization.
        /// </summary>
        public List<global::EvleVo.KMS.Clients.Model.Bibliography> GetPubMedBibliography(string pageSourceCode)
        {
            List<global::EvleVo.KMS.Clients.Model.Bibliography> bibliographies = new List<global::EvleVo.KMS.Clients.Model.Bibliography>();
            if (!string.IsNullOrEmpty(pageSourceCode))
            {
                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                doc.LoadXml(pageSourceCode);
                XmlNodeList articles = doc.SelectNodes("/pre/PubmedArticle");
                foreach (XmlNode article in articles)
                {
                    global::EvleVo.KMS.Clients.Model.Bibliography result = new global::EvleVo.KMS.Clients.Model.Bibliography();
                    result.Type = BibliographyType.Journal;//期刊
                    List<Author> authorList = new List<Author>();
                    //--Year
                    XmlNode yearNode = article.SelectSingleNode("MedlineCitation/Article/Journal/JournalIssue/PubDate/Year");
                    if (yearNode != null)
                    {
                        Match year = Regex.Match(yearNode.InnerText, @"(?<Year>\d{4})", RegexOptions.IgnoreCase | RegexOptions.Compiled);
                        if (year.Success)
                            result.Year = int.Parse(year.Groups["Year"].Value);//年份
                    }
                    else
                    {
                        yearNode = article.SelectSingleNode("MedlineCitation/DateCreated/Year");
                        if (yearNode != null)
                        {
                            Match year = Regex.Match(yearNode.InnerText, @"(?<Year>\d{4})", RegexOptions.IgnoreCase | RegexOptions.Compiled);
                            if (year.Success)
                                result.Year = int.Parse(year.Groups["Year"].Value);//年份
                        }
                    }
                    //--Media
                    var media = article.SelectSingleNode("MedlineCitation/Article/Journal/Title");
                    if (media != null)
                    {
                        result.Media = media.InnerText;//来源
                        if (result.Media.Contains("="))
                            result.Media = result.Media.Split('=')[0].Trim();//解决iop类期刊题目需特殊处理
                    }
                    //--ISSN
                    var issn = article.SelectSingleNode("MedlineCitation/Article/Journal/ISSN");
                    if (issn != null)
                        result.ISSN = issn.InnerText;//ISSN
                    //--Page
                    var pageScope = article.SelectSingleNode("MedlineCitation/Article/Pagination/MedlinePgn");
                    if (pageScope != null)
                        result.PageScope = pageScope.InnerText;//页码
                    //--Volumn Issue
                    var journalIssue = article.SelectSingleNode("MedlineCitation/Article/Journal/JournalIssue");
                    if (journalIssue != null)
                    {
                        foreach (XmlNode node in journalIssue.ChildNodes)
                        {
                            if (node.Name == "Volume")
                            {
                                string volumn = article.SelectSingleNode("MedlineCitation/Article/Journal/JournalIssue/Volume").InnerText;
                                result.Volume = volumn;
                            }
                            if (node.Name == "Issue")
                                result.Issue = article.SelectSingleNode("MedlineCitation/Article/Journal/JournalIssue/Issue").InnerText;
                        }
                    }
                    //--Title
                    var articletitle = article.SelectSingleNode("MedlineCitation/Article/ArticleTitle");
                    if (articletitle != null)
                    {
                        result.Title = articletitle.InnerText;
                        if (result.Title.StartsWith("["))
                            result.Title = result.Title.Substring(1);//处理以中括号开头的标题
                        if (result.Title.EndsWith("."))
                            result.Title = result.Title.Substring(0, result.Title.Length - 1);//处理以句号结尾的标题
                        if (result.Title.EndsWith("]"))
                            result.Title = result.Title.Substring(0, result.Title.Length - 1);//处理以中括号结尾的标题
                        if (result.Title.EndsWith("."))
                            result.Title = result.Title.Substring(0, result.Title.Length - 1);//处理以句号结尾的标题
                    }
                    //--Abstract
                    XmlNode absNode = article.SelectSingleNode("MedlineCitation/Article");
                    if (absNode != null)
                    {
                        foreach (XmlNode abstractNode in absNode.ChildNodes)
                        {
                            if (abstractNode.Name == "Abstract")
                                result.Abstract = article.SelectSingleNode("MedlineCitation/Article/Abstract").InnerText;
                        }
                    }
                    //作者Authors
                    XmlNodeList authors = article.SelectNodes("MedlineCitation/Article/AuthorList/Author");
                    foreach (XmlNode author in authors)
                    {
                        if (author.HasChildNodes)
                        {
                            Author a = new Author();
                            //pubmed2.xml第5条论文作者没有LastName，如 <Author ValidYN="Y"><Initials></Initials><CollectiveName>LIDAR Science Team</CollectiveName></Author>
                            if (author["CollectiveName"] != null)
                            {
                                a.FullName = author["CollectiveName"].InnerText;
                                a.IsOrganization = true;
                                authorList.Add(a);
                            }
                            else if (author.ChildNodes[0] != null && author.ChildNodes[1] != null)
                            {
                                string initials = author.ChildNodes[1].InnerText;
                                // Uses position 2 text, or position 1 text when there is no third
                                // child. For example, children "Lee", "Ann", "A" give FullName
                                // "Lee A", while just "Lee", "Ann" give "Lee Ann".
                                string lastname = author.ChildNodes[2] != null ? author.ChildNodes[2].InnerText : initials;
                                a.FullName = author.ChildNodes[0].InnerText + " " + lastname;
                                a.LastName = author.ChildNodes[0].InnerText;
                                if (!string.IsNullOrEmpty(initials))
                                {
                                    string[] firstnames = initials.Split(new char[] { '-', ' ' }, StringSplitOptions.RemoveEmptyEntries);
                                    if (firstnames.Length <= 1)
                                    {
                                        a.FirstName = initials;
                                    }
                                    else
                                    {
                                        a.MiddleName = firstnames[0];
                                        a.FirstName = firstnames[1];
                                    }
                                    // Position 3 is read only when position 1 has text. Otherwise
                                    // FirstName takes the fallback value from above, which is
                                    // either the position 2 text or the empty position 1 text.
                                    if (author.ChildNodes[3] != null)
                                    {
                                        a.FullNameEn = author.ChildNodes[3].InnerText;
                                    }
                                }
                                else
                                {
                                    a.FirstName = lastname;
                                }
                                authorList.Add(a);
                            }
                        }
                    }
                    result.Authors = authorList.ToArray();

                    //DOI
                    XmlNode doiNode = article.SelectSingleNode("PubmedData/ArticleIdList/ArticleId[@IdType='doi']");
                    if (doiNode != null)
                    {
                        result.DOI = doiNode.InnerText;
                    }
                    // Records are added even without a title or authors; the list stays empty only
                    // when no PubmedArticle matched.
                    bibliographies.Add(result);
                }
            }
            return bibliographies;
        }
    }
}
