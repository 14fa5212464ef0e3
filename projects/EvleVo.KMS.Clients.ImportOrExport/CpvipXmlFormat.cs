/*
 * Turns an XML export of journal papers into client bibliography records. GetPubMedBibliography
 * loads the text as XML and walks every /ResourceList/PeriodicalPaper element. For each one it
 * builds a journal-type record, filling year, title, journal names, keywords, pages, authors,
 * volume, issue, abstract, ISSN, publish date and CLC code only from child nodes that exist.
 * Import forwards its first argument to it unchanged, and author names with a bracket pass through
 * RemoveStr. Records come back in document order, and no state is kept between calls.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Text;
using System.Text.RegularExpressions;
using Ixririo.EvleVo.Model;
using BibliographyClient = EvleVo.KMS.Clients.Model.Bibliography;
using EvleVo.KMS.Clients.Model;


namespace EvleVo.KMS.Clients.ImportOrExport
{
    /// <summary>
    /// 重庆维普
    /// </summary>
    class CpvipXMLFormat: IImport
    {
        #region IImport 成员

        /// <summary>
        /// The string is handed over as XML text rather than opened as a file, and isClipboard and
        /// encoding have no effect on the result.
        /// </summary>
        public System.Collections.Generic.List<global::EvleVo.KMS.Clients.Model.Bibliography> Import(string filePath, bool isClipboard, System.Text.Encoding encoding)
        {
            return GetPubMedBibliography(filePath);
        }

        public System.Collections.Generic.List<Ixririo.EvleVo.Model.Bibliography> Extractor(string context)
        {
            // Only the client-model path is implemented, so calling this always throws
            // NotSupportedException.
            throw new NotSupportedException();
        }

        #endregion

        /// <summary>
        /// 重庆维普
        /// </summary>
        public List<BibliographyClient> GetPubMedBibliography(string pageSourceCode)
        {
            // In C# the literal "\\r\\n" is the four characters backslash, r, backslash, n, so
            // escaped line breaks written out as text are removed while real CR/LF characters
            // stay. A null argument throws here before any check.
            string xmlInfo = pageSourceCode.Replace("\\r\\n", "");
            List<BibliographyClient> listModel = new List<BibliographyClient>();
            // Empty input gives an empty list, while malformed XML makes LoadXml throw and no
            // records are returned.
            if (!string.IsNullOrEmpty(xmlInfo))
            {
                XmlDocument xd = new XmlDocument();
                // With no resolver set, external DTDs and entity references are not fetched during
                // loading.
                xd.XmlResolver = null;
                xd.LoadXml(xmlInfo);
                XmlNodeList nodes = xd.SelectNodes("/ResourceList/PeriodicalPaper");
                foreach (XmlNode node in nodes)
                {
                    BibliographyClient bnxb = new BibliographyClient();
                    // Each record gets a fresh Guid, and the authors built below point back to it
                    // through BibliographyId.
                    bnxb.BibliographyId = Guid.NewGuid();
                    bnxb.Type = BibliographyType.Journal;

                    XmlNode year = node.SelectSingleNode("PublishDate");
                    if (year != null)
                    {
                        // The regex takes the first run of four digits anywhere in the text, so
                        // "2015-03-12" and "Spring 2015" both give Year 2015. With no such run,
                        // Year is left unchanged. Four digits always fit in int.Parse.
                        Match match = Regex.Match(year.InnerText, @"(?<Year>\d{4})", RegexOptions.Compiled | RegexOptions.IgnoreCase);
                        if (match.Success)
                        {
                            bnxb.Year = int.Parse(match.Groups["Year"].Value);
                        }
                    }
                    else
                    {
                        year = node.SelectSingleNode("PublishDate");
                        if (year != null)
                        {
                            Match match = Regex.Match(year.InnerText, @"(?<Year>\d{4})", RegexOptions.Compiled | RegexOptions.IgnoreCase);
                            if (match.Success)
                            {
                                bnxb.Year = int.Parse(match.Groups["Year"].Value);
                            }
                        }
                    }

                    XmlNode title = node.SelectSingleNode("Titles/Title/Text");//标题
                    if (title != null)
                    {
                        bnxb.Title = title.InnerText;
                    }

                    XmlNode sourceNode = node.SelectSingleNode("Periodical/Name");//期刊
                    XmlNode journalENNode = node.SelectSingleNode("Periodical/NameEn");//期刊
                    // The Chinese name goes to Media. The English name fills Media only when Media
                    // is still empty, and otherwise goes to MediaEn. So Name "X" with NameEn "Y"
                    // gives Media X and MediaEn Y, while NameEn "Y" alone gives Media Y.
                    if (sourceNode != null)
                    {
                        bnxb.Media = sourceNode.InnerText;
                    }
                    if (journalENNode != null)
                    {
                        if (string.IsNullOrEmpty(bnxb.Media))
                        {
                            bnxb.Media = journalENNode.InnerText;
                        }
                        else
                        {
                            bnxb.MediaEn = journalENNode.InnerText;
                        }
                    }

                    XmlNodeList xnlKeyword = node.SelectNodes("Keywords/Keyword");//关键词
                    // Keywords are copied in document order. When there are none, Keywords is left
                    // as it was instead of being set to an empty array.
                    if (xnlKeyword != null && xnlKeyword.Count > 0)
                    {
                        List<string> listKeyword = new List<string>();
                        foreach (XmlNode item in xnlKeyword)
                        {
                            listKeyword.Add(item.InnerText);
                        }
                        bnxb.Keywords = listKeyword.ToArray();
                    }

                    XmlNode pageNode = node.SelectSingleNode("Page");//页码
                    if (pageNode != null)
                    {
                        // Page text made only of hyphens, such as "-" or "--", counts as empty and
                        // is skipped, while "12-15" is stored as is.
                        if (!string.IsNullOrEmpty(pageNode.InnerText.Replace("-", "")))
                        {
                            bnxb.PageScope = pageNode.InnerText;                   
                        }
                    }

                    List<string> listAuthor = new List<string>();
                    XmlNodeList xnlAuthor = node.SelectNodes("Creators/Creator/Name");//作者
                    if (xnlAuthor != null && xnlAuthor.Count > 0)
                    {
                        foreach (XmlNode item in xnlAuthor)
                        {
                            // A name equal to the first collected name is skipped, so A, B, A
                            // yields A, B. Repeats of any other name are kept.
                            if (listAuthor.Count > 0)
                            {
                                if (listAuthor[0] == item.InnerText) 
                                {
                                    continue;
                                }
                            }

                            // A name with a bracket loses its first [...] part, so "Wang Wu[1]"
                            // becomes "Wang Wu". The result is not trimmed.
                            if (item.InnerText.Contains("["))
                            {
                                listAuthor.Add(RemoveStr(item.InnerText, "[", "]"));
                            }
                            else
                            {
                                listAuthor.Add(item.InnerText);
                            }
                            
                        }
                    }

                    // Authors is always assigned, and is an empty array when no names were found.
                    Authors aus = new Authors();
                    foreach (string item in listAuthor)
                    {
                        Author author = new Author();
                        author.AuthorId = Guid.NewGuid();
                        author.BibliographyId =bnxb.BibliographyId;
                        author.FullName = item;
                        aus.Add(author);
                    }

                    bnxb.Authors = aus.ToArray();

                    XmlNode vol = node.SelectSingleNode("Volum");//卷
                    if (vol != null)
                    {
                        bnxb.Volume = vol.InnerText;
                    }

                    XmlNode issue = node.SelectSingleNode("Issue");//期
                    if (issue != null)
                    {
                        bnxb.Issue = issue.InnerText;
                    }

                    // text() selects the first text node under Text, so only that node's value is
                    // trimmed and stored, not the combined text of any nested elements.
                    XmlNode summary = node.SelectSingleNode("Abstracts/Abstract/Text/text()");//摘要
                    if (summary != null)
                    {
                        bnxb.Abstract = summary.Value.Trim();
                    }

                    XmlNode cn = node.SelectSingleNode("Periodical/ISSN");//ISSN
                    if (cn != null)
                    {
                        bnxb.ISSN = cn.InnerText.Trim();
                    }

                    XmlNode yearNode = node.SelectSingleNode("PublishDate");//出版日期
                    if (yearNode != null)
                    {
                        DateTime dt = new DateTime();
                        // The patterns run from most to least specific, because a bare four-digit
                        // match would also succeed on a full date. "2015-03-12" is parsed
                        // directly, "2015-03" becomes "2015-03-01" and "2015" becomes
                        // "2015-01-01". If TryParse rejects the built string, PublishDate is left
                        // unset.
                        Match match = Regex.Match(yearNode.InnerText.Trim(), @"(?<Content>\d{4}-\d{2}-\d{2})");
                        if (match.Success)
                        {
                            if (DateTime.TryParse(match.Groups["Content"].Value, out dt))
                            {
                                bnxb.PublishDate = dt;
                            }
                        }
                        else
                        {
                            match = Regex.Match(yearNode.InnerText.Trim(), @"(?<Content>\d{4}-\d{2})");
                            if (match.Success)
                            {
                                if (DateTime.TryParse(match.Groups["Content"].Value + "-01", out dt))
                                {
                                    bnxb.PublishDate = dt;
                                }
                            }
                            else
                            {
                                match = Regex.Match(yearNode.InnerText.Trim(), @"(?<Content>\d{4})");
                                if (match.Success)
                                {
                                    if (DateTime.TryParse(match.Groups["Content"].Value + "-01-01", out dt))
                                    {
                                        bnxb.PublishDate = dt;
                                    }
                                }
                            }
                        }
                    }

                    XmlNode zgflhNode = node.SelectSingleNode("CLCs/CLC/Code");//中图分类号
                    if (zgflhNode != null)
                    {
                        bnxb.CLC = zgflhNode.InnerText.Trim();
                    }

                    listModel.Add(bnxb);
                }
            }
            return listModel;
        }         

        /// <summary>   
        /// 移除字符串中第一次出现的两字符串之间（含两端）的内容
        /// </summary>   
        /// <param name="s1">字符串</param>
        /// <param name="s2">开始字符串</param>
        /// <param name="s3">结束字符串</param>
        ///<returns>string</returns>   
        private static string RemoveStr(string s1, string s2, string s3)
        {
            // RemoveStr cuts from the first s2 through the first character of the next s3. With s1
            // "Li Si[2]", s2 "[" and s3 "]", i=5 and j=7, so Remove(5, 3) gives "Li Si". Only one
            // character of s3 is counted, which covers single-character end markers like "]".
            int i = 0;
            int j = 0;
            try
            {
                i = s1.IndexOf(s2);
                j = s1.IndexOf(s3, i + s2.Length);
                // Null is returned when s2 is absent, when no s3 follows it, or, through the
                // catch, when any call throws, as for a null s1.
                if (i < 0)
                {
                    return null;
                }
                else if (j < 0)
                {
                    return null;
                }
                else if (j < i)
                {
                    return null;
                }
                else
                {
                    s1 = s1.Remove(i, j - i + 1);
                }
                return s1;
            }
            catch
            {
                return null;
            }

        }

    }     
}
