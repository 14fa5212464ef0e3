/*
 * Reads PubMed XML from a file, or takes the argument as XML text when no such file exists, and
 * turns each PubmedArticle into a journal Bibliography. Each record gets Guids, year, journal,
 * ISSN, pages, volume, issue, title, abstract, keywords, authors, DOI and a PubMed link. The input
 * is wrapped in a PubmedArticles element unless it already contains a PubmedArticleSet tag, so
 * both a full article set and bare concatenated article elements load as one document. Field
 * extraction follows the same element paths and author rules as PubmedXMLFormat.Import.
 */
using Ixririo.EvleVo.Model;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml;

namespace EvleVo.KMS.Clients.ImportOrExport
{
    /// <summary>
    /// IImport entry point for PubMed XML files. Extractor throws, so Import is the only way to get
    /// records.
    /// </summary>
    public class PubmedXMLFormat_UI : IImport
    {
        /// <summary>The interface's text extractor is not offered by this format.</summary>
        System.Collections.Generic.List<Ixririo.EvleVo.Model.Bibliography> IImport.Extractor(string context)
        {
            throw new System.NotSupportedException();
        }
        public List<Model.Bibliography> Import(string filePath, bool isClipboard, Encoding encoding)
        {
            string pageSourceCode = filePath;
            // A value naming an existing file is replaced by its contents, decoded with encoding.
            // Any other non-empty value is parsed directly as XML, and null or empty input returns
            // an empty list.
            if (System.IO.File.Exists(filePath))
                pageSourceCode = System.IO.File.ReadAllText(filePath, encoding);
            List<Model.Bibliography> bibliographies = new List<Model.Bibliography>();
            string pubmedUrl = "http://www.ncbi.nlm.nih.gov/pubmed";
            if (!string.IsNullOrEmpty(pageSourceCode))
            {
                // Bare PubmedArticle elements have no single root, which LoadXml rejects, so they
                // get a PubmedArticles wrapper first.
                if (!pageSourceCode.Contains("<PubmedArticleSet>"))
                {
                    pageSourceCode = pageSourceCode.Insert(0, "<PubmedArticles>");
                    pageSourceCode += "</PubmedArticles>";
                }
                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                doc.LoadXml(pageSourceCode);
                // SelectSingleNode on the document matches only the document element, so the
                // wrapper is tried first and an unwrapped set second. Any other root returns null
                // instead of a list, which callers must handle.
                XmlNode root = doc.SelectSingleNode("PubmedArticles");
                if (root == null)
                    root = doc.SelectSingleNode("PubmedArticleSet");
                if (root == null)
                {
                    return null;
                }
                // Only PubmedArticle children directly under the root are read.
                XmlNodeList articles = root.SelectNodes("PubmedArticle");
                foreach (XmlNode article in articles)
                {
                    Model.Bibliography result = new Model.Bibliography();
                    // Each record gets its Guid before authors are read, because every author
                    // copies it as BibliographyId.
                    result.BibliographyId = Guid.NewGuid();
                    result.Type = BibliographyType.Journal;//期刊
                    List<Author> authorList = new List<Author>();
                    //--Year
                    XmlNode yearNode = article.SelectSingleNode("MedlineCitation/Article/Journal/JournalIssue/PubDate/Year");
                    // PubDate/Year is used first, and DateCreated/Year only if that node is
                    // absent. The first four-digit run is parsed, e.g. "1999 Jan" gives 1999.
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
                        // The text before the first equals sign, trimmed, is kept as the journal
                        // name.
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
                        // Each Volume or Issue child found re-selects the first element of that
                        // name by full path.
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
                        // Strips one leading bracket, then a trailing period, bracket and period
                        // in that order, so "[A study]." becomes "A study".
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
                        // InnerText concatenates all abstract sections without separators.
                        foreach (XmlNode abstractNode in absNode.ChildNodes)
                        {
                            if (abstractNode.Name == "Abstract")
                                result.Abstract = article.SelectSingleNode("MedlineCitation/Article/Abstract").InnerText;
                        }
                    }
                    //--Keywords
                    XmlNodeList keywordNodes = article.SelectNodes("MedlineCitation/KeywordList/Keyword");
                    // Keywords are joined with commas and split again: "x" and "y" give two
                    // entries. Commas inside a keyword split it further, and no keyword text
                    // leaves Keywords unset.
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
                        // Childless authors are skipped, and CollectiveName makes an organization
                        // author. Otherwise position 0 becomes LastName, position 1 is split into
                        // name parts, position 2 is the FirstName fallback and position 3 is
                        // Organization. FullName is position 0, a space and position 1, e.g. "Lee"
                        // and "Ann-Marie" give FullName "Lee Ann-Marie", MiddleName "Ann" and
                        // FirstName "Marie".
                        if (author.HasChildNodes)
                        {
                            Author a = new Author();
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
                    result.Authors = authorList.ToArray();

                    //DOI
                    XmlNode doiNode = article.SelectSingleNode("PubmedData/ArticleIdList/ArticleId[@IdType='doi']");
                    // DOI is taken from the ArticleId whose IdType is doi, if present.
                    if (doiNode != null)
                    {
                        result.DOI = doiNode.InnerText;
                    }

                    //pubmed:url
                    string urlStr = pubmedUrl + "/" + article.SelectSingleNode("MedlineCitation/PMID").InnerText;
                    // Building urlStr throws when the article has no MedlineCitation/PMID, which
                    // ends the whole import. The link is stored in both Url and CustomString1.
                    result.Url = result.CustomString1 = urlStr;
                    bibliographies.Add(result);
                }
            }
            return bibliographies;
        }
    }
}
