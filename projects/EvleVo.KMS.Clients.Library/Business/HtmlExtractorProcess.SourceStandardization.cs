/*
 * Normalises text fields of bibliographic records: author organisations, author lists, journal
 * names, titles, keywords and publication dates. Each method is a private, self-contained
 * conversion from a string to a string or to a DateTime, with no call from one to another. Null or
 * empty input never throws: the string methods give back an empty string or the input, and the
 * date methods give DateTime.MinValue. Regular expressions split runs of Chinese characters, and
 * English month names are rewritten to two-digit numbers before exact-format parsing.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;

namespace EvleVo.KMS.Clients.Business
{
    /// <summary>
    /// html提取整理流程管理类
    /// </summary>
    public partial class HtmlExtractorProcess
    {
        private OnlineDatabaseBLL onlineDatabaseBLL = new OnlineDatabaseBLL();
        private Dictionary<string, string> ll = new Dictionary<string, string>();
        private Dictionary<string, string> dic1 = new Dictionary<string, string>();

        #region 万方期刊获取规范数据

        /// <summary>
        /// 获取万方期刊规范化作者单位
        /// </summary>
        /// <param name="organization">作者单位</param>
        /// <returns>返回泛化后的作者单位</returns>
        private string GetStandardWanfangdataJournalAuthorOrganization(string organization)
        {
            if (string.IsNullOrEmpty(organization))
            {
                return string.Empty;
            }
            string strOrgnization = string.Empty;
            // The pattern has two alternatives: text, a comma, more text and then a half-width
            // (...) group, or a full-width （...） group anywhere with no comma needed. For
            // "张三,李四（北京大学）" only the second alternative matches, giving "北京大学".
            MatchCollection mcAuthorOrga = Regex.Matches(organization, @"[\s\S]*?,[\s\S]*?(\((?<Organization>[\s\S]+?)\))|(（(?<Organization>[\s\S]+?)）)");
            // Computed up front but consulted only in the third branch: text, a comma, text, a
            // comma, and digits directly after that second comma.
            Match mOrga = Regex.Match(organization, @"[\s\S]*?,[\s\S]*?,[\d]+");
            int intCount; int j;
            // Each match contributes its Organization group plus ';', and the trailing ';' is
            // trimmed when the method returns.
            if (mcAuthorOrga.Count > 0)
            {
                foreach (Match m in mcAuthorOrga)
                {
                    strOrgnization = strOrgnization + m.Groups["Organization"].Value + ";";
                }
            }
            else if (Regex.Match(organization, @"[一-龥]+", RegexOptions.IgnoreCase).Success
                && Regex.Match(organization, @"[a-zA-Z]+", RegexOptions.IgnoreCase).Success)
            {
                intCount = 0;
                foreach (Match m in Regex.Matches(organization, @"[\u4e00-\u9fa5\s]+", RegexOptions.IgnoreCase))
                {
                    intCount++;
                }
                if (intCount > 1)
                {
                    foreach (Match m in Regex.Matches(organization, @"[\u4e00-\u9fa5\s]+", RegexOptions.IgnoreCase))
                    {
                        // Whitespace is removed from each run and runs left empty are dropped, so
                        // the example gives just "北京".
                        string part = Regex.Replace(m.Value, @"\s+", string.Empty, RegexOptions.IgnoreCase | RegexOptions.ExplicitCapture);
                        if (part.Length > 0)
                            strOrgnization = strOrgnization + part + ";";
                    }
                }
                else if (intCount == 1)
                {
                    // With a single run, plain Chinese runs are taken instead: those of two or
                    // more characters are appended with ';', while a one-character run replaces
                    // everything gathered so far with that character.
                    foreach (Match m in Regex.Matches(organization, @"[\u4e00-\u9fa5]+", RegexOptions.IgnoreCase))
                    {
                        if (m.Value.Length > 1)
                        {
                            strOrgnization = strOrgnization + Regex.Replace(m.Value, @"\\s+", string.Empty, RegexOptions.IgnoreCase | RegexOptions.ExplicitCapture) + ";";
                        }
                        else
                        {
                            strOrgnization = m.Value.Replace(" ", "");
                        }
                    }
                }
            }
            else if (mOrga.Success)
            {
                // Reached only when the text lacks either Chinese characters or Latin letters.
                // strOrgnization stays empty here, so this trimmed prefix is what is returned,
                // e.g. "Univ X,Beijing,100084,China" gives "Univ X,Beijing,100084".
                organization = mOrga.Groups[0].Value.Trim();
            }
            else if ((Regex.Match(organization, "[一-龥]+", RegexOptions.IgnoreCase).Success))
            {

                // Chinese text without Latin letters uses the same run counting as the mixed
                // branch, but here a whitespace-only run is not dropped, and a space inside
                // Chinese text joins its neighbours into one run.
                j = 0;
                foreach (Match m in Regex.Matches(organization, @"[\u4e00-\u9fa5\s]+", RegexOptions.IgnoreCase))
                {
                    j++;
                }
                if (j > 1)
                {
                    // Two or more runs, such as "北京,上海", are joined with ';' after whitespace is
                    // removed, giving "北京;上海".
                    foreach (Match m in Regex.Matches(organization, @"[\u4e00-\u9fa5\s]+", RegexOptions.IgnoreCase))
                    {
                        strOrgnization = strOrgnization + Regex.Replace(m.Value, @"\s+", string.Empty, RegexOptions.IgnoreCase | RegexOptions.ExplicitCapture) + ";";
                    }
                }
                else if (j == 1)
                {
                    // A single run such as "北京 大学" is split again on plain Chinese runs, giving
                    // "北京;大学".
                    foreach (Match m in Regex.Matches(organization, @"[\u4e00-\u9fa5]+", RegexOptions.IgnoreCase))
                    {
                        if (m.Value.Length > 1)
                        {
                            strOrgnization = strOrgnization + Regex.Replace(m.Value, @"\\s+", string.Empty, RegexOptions.IgnoreCase | RegexOptions.ExplicitCapture) + ";";
                        }
                        else
                        {
                            strOrgnization = m.Value.Replace(" ", "");
                        }
                    }
                }
            }

            // Only the outer ';' are trimmed. If no branch produced text, the input is returned as
            // it stands, or as the trimmed prefix from the digit-pattern branch.
            if (!string.IsNullOrEmpty(strOrgnization))
            {
                return strOrgnization.Trim(';');
            }
            return organization;
        }
        #endregion

        #region 中文会议获取规范化作者

        /// <summary>
        /// 获取中文会议规范化作者
        /// </summary>
        /// <param name="str">作者</param>
        /// <returns>泛话后的作者</returns>
        private string GetStandardOldCNKIConferenceAuthor(string str)
        {
            string strAuthor = string.Empty;
            if (!string.IsNullOrEmpty(str))
            {
                // Full-width semicolons become ';', the separator the organisation method also
                // produces; null or empty input gives an empty string.
                strAuthor = str.Replace("；", ";").Trim();
            }
            return strAuthor;
        }

        #endregion

        #region 外文期刊获取规范化期刊名称

        /// <summary>
        /// 获取外文期刊规范化期刊名称
        /// </summary>
        /// <param name="str">期刊</param>
        /// <returns>规范化后的期刊</returns>
        private string GetStandardMedia(string str)
        {
            string strMedia = string.Empty;
            if (!string.IsNullOrEmpty(str))
            {
                // Each Trim strips only its one character, only at the ends, and in this order:
                // "Journal X.;" becomes "Journal X", but "Journal X;." keeps its ';' because the
                // '.' is removed last.
                string strMediaTemp3 = str.Trim(';');
                string strMediaTemp4 = strMediaTemp3.Trim('；');
                string strMediaTemp5 = strMediaTemp4.Trim(',');
                strMedia = strMediaTemp5.Trim('.').Trim();
            }

            return strMedia;
        }
        #endregion

        #region 外文期刊获取规范化标题

        /// <summary>
        /// 获取外文期刊规范化标题
        /// </summary>
        /// <param name="str">标题</param>
        /// <returns>返回规范化后的标题</returns>
        private string GetStandardTite(string str)
        {
            string strMedia = string.Empty;
            if (!string.IsNullOrEmpty(str))
            {
                // Same trimming sequence as GetStandardMedia, after which every "|[sol]|" token is
                // turned into '/'.
                string strMediaTemp3 = str.Trim(';');
                string strMediaTemp4 = strMediaTemp3.Trim('；');
                string strMediaTemp5 = strMediaTemp4.Trim(',');
                strMedia = strMediaTemp5.Trim('.').Trim();
                strMedia = strMedia.Replace("|[sol]|", "/");
            }

            return strMedia;
        }
        #endregion

        #region 外文会议获取规范化关键词

        /// <summary>
        /// 获取外文会议规范化关键词
        /// </summary>
        /// <param name="keyword">关键词</param>
        /// <returns>规范化后的关键词</returns>
        private string GetEIStandardKeywords(string keyword)
        {
            // Null or empty input is returned unchanged.
            if (!string.IsNullOrEmpty(keyword))
            {
                // A leading "Keywords:" label of nine characters is cut off, and a space after it
                // is kept. Then " - " separators become ';', so "Keywords: a - b" gives " a;b".
                if (keyword.StartsWith("Keywords:"))
                {
                    keyword = keyword.Substring(9, keyword.Length - 9);
                }
                keyword = keyword.Replace(" - ", ";");
            }

            return keyword;
        }
        #endregion

        #region 外文会议获取规范化出版日期

        /// <summary>
        /// 外文会议获取规范化出版日期
        /// </summary>
        /// <param name="strPrintDate">印刷日期</param>
        /// <returns>返回规范化后的出版日期</returns>
        private DateTime GetEIStandardPrintDate(string strPrintDate)
        {
            var dtPrintDate = new DateTime();
            if (!string.IsNullOrEmpty(strPrintDate))
            {
                // Only the text before the first '-' is kept, so a range such as "June 12, 2009 -
                // June 15, 2009" is reduced to its start. This runs before month names are turned
                // into "06-", so those hyphens are not split.
                var arrStrings = strPrintDate.Split(new[] { '-' }, StringSplitOptions.RemoveEmptyEntries);
                if (arrStrings.Length > 0)
                {
                    strPrintDate = arrStrings[0].Trim();
                }

                // Only the first month name found, in this order, is replaced, and the name must
                // be followed by a space; the spelling "Febrary" is mapped to 02 as well.
                if (strPrintDate.Contains("January "))
                {
                    strPrintDate = strPrintDate.Replace("January ", "01-");
                }
                else if (strPrintDate.Contains("February "))
                {
                    strPrintDate = strPrintDate.Replace("February ", "02-");
                }
                else if (strPrintDate.Contains("Febrary "))
                {
                    strPrintDate = strPrintDate.Replace("Febrary ", "02-");
                }
                else if (strPrintDate.Contains("March "))
                {
                    strPrintDate = strPrintDate.Replace("March ", "03-");
                }
                else if (strPrintDate.Contains("April "))
                {
                    strPrintDate = strPrintDate.Replace("April ", "04-");
                }
                else if (strPrintDate.Contains("May "))
                {
                    strPrintDate = strPrintDate.Replace("May ", "05-");
                }
                else if (strPrintDate.Contains("June "))
                {
                    strPrintDate = strPrintDate.Replace("June ", "06-");
                }
                else if (strPrintDate.Contains("July "))
                {
                    strPrintDate = strPrintDate.Replace("July ", "07-");
                }
                else if (strPrintDate.Contains("August "))
                {
                    strPrintDate = strPrintDate.Replace("August ", "08-");
                }
                else if (strPrintDate.Contains("September "))
                {
                    strPrintDate = strPrintDate.Replace("September ", "09-");
                }
                else if (strPrintDate.Contains("October "))
                {
                    strPrintDate = strPrintDate.Replace("October ", "10-");
                }
                else if (strPrintDate.Contains("November "))
                {
                    strPrintDate = strPrintDate.Replace("November ", "11-");
                }
                else if (strPrintDate.Contains("December "))
                {
                    strPrintDate = strPrintDate.Replace("December ", "12-");
                }

                // Commas become '-' and spaces vanish: "06-12, 2009" becomes "06-12-2009".
                strPrintDate = strPrintDate.Replace(',', '-').Replace(" ", "");

                // A one-digit day fails the dd format and is retried with d, e.g. "06-5-2009". The
                // provider is null, so the current culture applies; if both attempts fail, or the
                // input was empty, the result is DateTime.MinValue.
                if (!DateTime.TryParseExact(strPrintDate, "MM-dd-yyyy", null, DateTimeStyles.None, out dtPrintDate))
                {
                    DateTime.TryParseExact(strPrintDate, "MM-d-yyyy", null, DateTimeStyles.None, out dtPrintDate);
                }
            }
            return dtPrintDate;
        }

        #endregion

        #region 外文会议获取期刊出版时间

        /// <summary>
        /// 获取英文期刊规范化发布日期
        /// </summary>
        /// <param name="strPublishDate">出版时间</param>
        /// <returns>返回规划化的时间</returns>
        private DateTime GetEIStandardPublishDate(string strPublishDate)
        {
            var dtPublishDate = new DateTime();
            if (!string.IsNullOrEmpty(strPublishDate))
            {
                // Unlike GetEIStandardPrintDate, the text is not cut at '-', and only the twelve
                // spellings listed here count as month names.
                if (strPublishDate.Contains("January "))
                {
                    strPublishDate = strPublishDate.Replace("January ", "01-");
                }
                else if (strPublishDate.Contains("February "))
                {
                    strPublishDate = strPublishDate.Replace("February ", "02-");
                }
                else if (strPublishDate.Contains("March "))
                {
                    strPublishDate = strPublishDate.Replace("March ", "03-");
                }
                else if (strPublishDate.Contains("April "))
                {
                    strPublishDate = strPublishDate.Replace("April ", "04-");
                }
                else if (strPublishDate.Contains("May "))
                {
                    strPublishDate = strPublishDate.Replace("May ", "05-");
                }
                else if (strPublishDate.Contains("June "))
                {
                    strPublishDate = strPublishDate.Replace("June ", "06-");
                }
                else if (strPublishDate.Contains("July "))
                {
                    strPublishDate = strPublishDate.Replace("July ", "07-");
                }
                else if (strPublishDate.Contains("August "))
                {
                    strPublishDate = strPublishDate.Replace("August ", "08-");
                }
                else if (strPublishDate.Contains("September "))
                {
                    strPublishDate = strPublishDate.Replace("September ", "09-");
                }
                else if (strPublishDate.Contains("October "))
                {
                    strPublishDate = strPublishDate.Replace("October ", "10-");
                }
                else if (strPublishDate.Contains("November "))
                {
                    strPublishDate = strPublishDate.Replace("November ", "11-");
                }
                else if (strPublishDate.Contains("December "))
                {
                    strPublishDate = strPublishDate.Replace("December ", "12-");
                }
                else
                {
                    // With no month name the text is taken as a bare year, so "2009" becomes
                    // "01-01-2009", which is 1 January 2009; any other text fails to parse and
                    // yields DateTime.MinValue.
                    strPublishDate = "01-01-" + strPublishDate;
                    DateTime.TryParseExact(strPublishDate, "MM-dd-yyyy", null, DateTimeStyles.None, out dtPublishDate);
                    return dtPublishDate;
                }

                // With a comma, "June 12, 2009" becomes "06-12-2009". A one-digit day falls
                // back to the MM-d-yyyy format.
                if (strPublishDate.Contains(","))
                {
                    strPublishDate = strPublishDate.Replace(',', '-').Replace(" ", "");
                    if (!DateTime.TryParseExact(strPublishDate, "MM-dd-yyyy", null, DateTimeStyles.None, out dtPublishDate))
                    {
                        DateTime.TryParseExact(strPublishDate, "MM-d-yyyy", null, DateTimeStyles.None, out dtPublishDate);
                    }
                }
                else
                {
                    // Month and year without a day: "June 2009" has become "06-2009" and is read
                    // with the day first as "01-06-2009", which is 1 June 2009.
                    strPublishDate = "01-" + strPublishDate;
                    DateTime.TryParseExact(strPublishDate, "dd-MM-yyyy", null, DateTimeStyles.None, out dtPublishDate);
                }
            }
            return dtPublishDate;
        }
        #endregion

        #region 英文会议获取作者姓名
        //获取作者姓名          
        private string GetStandardAuthorName(string fullName)
        {
            // Null or empty input gives an empty string.
            string author = string.Empty;
            if (!string.IsNullOrEmpty(fullName))
            {
                // The bracket must sit after position 0, so a name whose only bracket is its first
                // character is returned unchanged.
                if (fullName.IndexOf('(') > 0 || fullName.IndexOf('）') > 0 || fullName.IndexOf('（') > 0 || fullName.IndexOf('）') > 0)
                {
                    // Removes each bracketed part, half-width, full-width or mixed, up to its
                    // nearest closing bracket, then trims; "Smith, J. (MIT)" gives "Smith, J.".
                    author = Regex.Replace(fullName, @"[(（][\s\S]*?[)）]", string.Empty).Trim();
                }

                else
                {
                    author = fullName;
                }
            }
            return author;
        }
        #endregion
    }
}
