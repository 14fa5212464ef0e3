/*
 * Turns a fetched page into a Bibliography record. Extractor loads the URL rules with their
 * metadata patterns, and GetMetadataPatterns picks the pattern set of the first rule that matches
 * the URL. Extractor then tries those patterns in order, skipping any whose identifier regex is
 * not found in the page. The first pattern that passes fills a new record through the field-level
 * Extractor overload, which is then adjusted by its type and returned. Null results when no
 * pattern yields a record.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Text.RegularExpressions;

using Ixririo.EvleVo.Model;
using UrlTemplatePattern = EvleVo.KMS.Clients.Model.UrlTemplatePattern;
using MetadataPattern = EvleVo.KMS.Clients.Model.MetadataPattern;
using UrlMatchMode = EvleVo.KMS.Clients.Model.UrlMatchMode;

namespace EvleVo.KMS.Clients.Business
{
    /// <summary>
    /// 用于在线数据库抓取的解析器核心模块
    /// </summary>
    public partial class HtmlExtractorProcess
    {
        /// <summary>
        /// 从Html中解析
        /// </summary>
        /// <param name="url">页面URL地址</param>
        /// <param name="htmlString">页面源码</param>
        /// <returns>书目信息(如果失败则为null)</returns>
        public Bibliography Extractor(string url, string htmlString)
        {
            ll.Clear();

            //检索句柄中匹配URL地址的规则
            Dictionary<UrlTemplatePattern, MetadataPattern[]> patterns = onlineDatabaseBLL.GetAllPatterns();

            // A URL that no rule matches gives an empty array, so the loop body never runs and
            // null is returned.
            MetadataPattern[] mps = GetMetadataPatterns(url, patterns);
            foreach (MetadataPattern mp in mps)
            {
                //匹配模式匹配源代码中的Html
                if (!String.IsNullOrEmpty(mp.Identifier) && !Regex.IsMatch(htmlString, mp.Identifier, RegexOptions.IgnoreCase))
                {
                    // A pattern with an empty identifier applies to any page; otherwise its regex
                    // must match somewhere in the HTML, ignoring case.
                    continue;
                }

                if (url.Contains("www.sciencedirect.com"))
                {
                    // On that host, each link whose href is "#hit" plus digits and that wraps an
                    // image, with or without its closing tag, is replaced by a single space before
                    // fields are extracted.
                    String s = "\\<a[^>]*href\\=\"?\\#hit\\d+\"?[^>]*\\>[^<]*\\<img[^>]*\\>(\\<\\/a\\>)?";
                    Regex r = new Regex(s, RegexOptions.IgnoreCase);

                    if (Regex.IsMatch(htmlString, s, RegexOptions.IgnoreCase))
                    {
                        htmlString = r.Replace(htmlString, " ");
                    }
                }

                Bibliography bib = new Bibliography();
                bib.BibliographyId = Guid.NewGuid();
                bib.Url = url;
                bib.AccessedDate = DateTime.Now;
                bib.DateCreated = DateTime.Now;

                //递归对匹配规则对象进行匹配

                if (!Extractor(htmlString, mp.Fields, ref bib))
                {
                    // When field extraction fails, the loop ends here, so later patterns are not
                    // tried and null is returned.
                    break;
                }

                // 摘要写入数据库如果大于500个字符的话会出错，所有只将前500个字符写入
                if (bib.Abstract != null && bib.Abstract.Length >= 500)
                {
                    // For example, a 650-character abstract keeps only its first 500 characters.
                    bib.Abstract = bib.Abstract.Substring(0, 500);
                }
                bib.Type = mp.Type;

                // 增加语系识别
                if (string.IsNullOrEmpty(bib.Language) && !string.IsNullOrEmpty(bib.Title))
                {
                    // The language is guessed from the title only when extraction left it empty.
                    var recog = new Recognizer(bib.Title);
                    bib.Language = recog.Analyzing().Language;
                }
                if (bib.Type == BibliographyType.Image)
                {
                    bib.MediaType = MediaType.Online;
                }
                else if (bib.Type == BibliographyType.WebPage)
                {
                    if (bib.Authors != null)
                        foreach (var item in bib.Authors)
                        {
                            item.IsOrganization = true;
                        }
                }
                else if (bib.Type == BibliographyType.Journal)
                {
                    if (string.IsNullOrEmpty(bib.Volume) &&
                        !string.IsNullOrEmpty(bib.Issue) && IsInt(bib.Issue.Trim()))
                    {
                        // A bare integer issue with no volume is treated as the volume: Issue "12"
                        // becomes Volume "12", and Issue is cleared.
                        bib.Volume = bib.Issue;
                        bib.Issue = string.Empty;
                    }
                }
                return bib;

            }
            return null;
        }
        

        /// <summary>
        /// 根据URL地址取得模式匹配规则对象
        /// </summary>
        /// <param name="url">URL地址</param>
        /// <param name="patterns">句柄模式列表</param>
        /// <returns></returns>
        private MetadataPattern[] GetMetadataPatterns(string url, Dictionary<UrlTemplatePattern, MetadataPattern[]> patterns)
        {
            // 检索与当前URL匹配的模式
            foreach (UrlTemplatePattern key in patterns.Keys)
            {
                // Normal mode is a case-insensitive substring test, and Regex mode is a
                // case-insensitive regex match. The first key met while enumerating wins.
                if ((key.Mode == UrlMatchMode.Normal &&
                    url.IndexOf(key.Pattern, StringComparison.InvariantCultureIgnoreCase) >= 0) ||
                    (key.Mode == UrlMatchMode.Regex &&
                    Regex.IsMatch(url, key.Pattern, RegexOptions.IgnoreCase)))
                {
                    return patterns[key];
                }
            }
            return new List<MetadataPattern>().ToArray();
        }
    }
    
}
