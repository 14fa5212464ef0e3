/*
 * Normalizes metadata strings scraped from HTML into standard forms. Author names and
 * organizations are split into lists where each entry ends in ";", and print and publish dates are
 * rebuilt as hyphen-separated numbers. Page counts, page ranges, countries, languages, keywords,
 * abstracts, DOIs, media titles and reference lists are stripped of labels and punctuation. The
 * methods here read no instance state: each takes a value and returns a new one, and IsInt backs
 * the date, page-count and country checks. Most return an empty string or list for null or empty
 * input, but the name and organization methods need a non-null value.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;

using Ixririo.EvleVo.Model;
using System.Web;

namespace EvleVo.KMS.Clients.Business
{
    public partial class HtmlExtractorProcess
    {
        /// <summary>
        /// 还原作者姓名
        /// </summary>
        /// <param name="fullName"></param>
        /// <param name="isAuthorFullName"></param>
        /// <returns></returns>
        private string RealAuthorNames(string fullName, bool isAuthorFullName)
        {
            // Cleans fullName, then picks one of three branches by script: Chinese characters
            // mixed with Latin letters, Chinese only, or Latin only. Each branch collects names
            // ending in ";" into realAuthorName. fullName must not be null, because Regex.Replace
            // throws ArgumentNullException on null input.
            string realAuthorName = string.Empty;
            // Drops a leading character from the listed set followed by a middle dot "·", so only
            // the name after that prefix is kept.
            fullName = Regex.Replace(fullName, @"^(清|明|元|宋|唐|汉|秦|周|商)\·", "");
            // Removes the listed label words wherever they occur, not only at the ends.
            fullName = fullName.Replace("注释", "").Replace("关键词", "").Replace("以第","").Replace("参考文献","") ;
            // The pipe-wrapped entity tokens are turned into accented letters before the bracket
            // removal below. Otherwise "[ccedil]" and the like would be deleted along with other
            // bracketed text.
            fullName = fullName.Replace("|[ccedil]|", "ç").Replace("|[scaron]|", "š").Replace("|[ouml]|", "ö");
             // Deletes every non-greedy square-bracketed, ASCII-parenthesized and
             // full-width-parenthesized span, so "张三(北京大学)" becomes "张三".
             fullName = Regex.Replace(fullName, @"(\[[\s\S]+?\])|(\([\s\S]+?\))|(\（[\s\S]+?\）)", string.Empty, RegexOptions.IgnoreCase);


            if (Regex.Match(fullName, @"[一-龥]+", RegexOptions.IgnoreCase).Success && Regex.Match(fullName, @"[a-zA-Z]+", RegexOptions.IgnoreCase).Success)
            {
                // zWNumber counts runs of Chinese characters and whitespace; anything else, such
                // as a Latin word or punctuation, ends a run. For "张三 Smith 李四" the runs are "张三 "
                // and " 李四", so zWNumber is 2.
                int zWNumber = 0;
                foreach (Match match in Regex.Matches(fullName, @"[\u4e00-\u9fa5\s]+", RegexOptions.IgnoreCase))
                {
                    zWNumber++;
                }

                if (zWNumber > 1)
                {
                    // With several runs, each Chinese-only match becomes one name, so "张三 Smith
                    // 李四" gives "张三;李四;".
                    foreach (Match match in Regex.Matches(fullName, @"[\u4e00-\u9fa5]+", RegexOptions.IgnoreCase))
                    {
                         realAuthorName += Regex.Replace(match.Value , @"\\s+", string.Empty, RegexOptions.IgnoreCase|RegexOptions.ExplicitCapture) + ";";
                    }
                }
                else if (zWNumber == 1)
                {
                    // A single run can still hold several Chinese matches separated by spaces.
                    // Names of two or more characters are appended, but a one-character match
                    // replaces everything gathered so far, so "李 Smith" yields "李" with no
                    // trailing ";".
                    foreach (Match match in Regex.Matches(fullName, @"[\u4e00-\u9fa5]+", RegexOptions.IgnoreCase))
                    {
                        if(match.Value.Length>1)
                        {
                            realAuthorName += Regex.Replace(match.Value, @"\\s+", string.Empty, RegexOptions.IgnoreCase | RegexOptions.ExplicitCapture) + ";";
                        }
                        else
                        {
                            realAuthorName = match.Value.Replace(" ", "");
                        }
                      
                    }
                }
            }
            else if (Regex.Match(fullName, @"[一-龥]+", RegexOptions.IgnoreCase).Success)
            {

                // In Chinese-only text, runs are separated by punctuation outside the range, such
                // as "、" or "，", so "张三、李四" counts as 2 runs.
                int zWNumber = 0;
                foreach (Match match in Regex.Matches(fullName, @"[\u4e00-\u9fa5\s]+", RegexOptions.IgnoreCase))
                {
                    zWNumber++;
                }

                if (zWNumber > 1)
                {
                    // This pattern also admits ASCII parentheses, though parenthesized spans were
                    // already removed above.
                    foreach (Match match in Regex.Matches(fullName, @"[\u4e00-\u9fa5\s\(\)]+", RegexOptions.IgnoreCase))
                    {
                        realAuthorName += Regex.Replace(match.Value, @"\\s+", string.Empty, RegexOptions.IgnoreCase | RegexOptions.ExplicitCapture) + ";";
                    }
                }
                else if (zWNumber == 1)
                {
                    // Here the match includes whitespace, so a single run like "张三 李四" is one
                    // match, appended whole with a ";".
                    foreach (Match match in Regex.Matches(fullName, @"[\u4e00-\u9fa5\s]+", RegexOptions.IgnoreCase))
                    {
                        if (match.Value.Length>1)
                        {
                            realAuthorName += Regex.Replace(match.Value, @"\\s+", string.Empty, RegexOptions.IgnoreCase | RegexOptions.ExplicitCapture) + ";";
                        }
                        else
                        {
                            realAuthorName = match.Value.Replace(" ", "");
                        }
                        
                    }
                }
                 
            }
            else if (Regex.Match(fullName, @"[a-zA-Z]+", RegexOptions.IgnoreCase).Success)
            {
                // Latin-only text is cut at digits and at the characters * % $ # @ & ; :, and
                // one-character fragments are dropped. For example, "Smith J;Doe A1" gives "Smith
                // J;Doe A;".
                foreach (Match match in Regex.Matches(fullName, @"[^\d*%$#@&;:]+", RegexOptions.IgnoreCase))
                {
                    if (match.Value.Length >1)
                    {
                        realAuthorName += match.Value + ";";
                    }
                } 
            }

            // When nothing was collected, the cleaned fullName is kept, unless isAuthorFullName
            // asks for the literal "Author.FullName" instead.
            if (!string.IsNullOrEmpty(realAuthorName))
            {
                fullName = realAuthorName;
            }
            else if (isAuthorFullName)
            {
                fullName = "Author.FullName";
            }
            return fullName.Replace("+", string.Empty);          
        }

        /// <summary>
        /// 还原作者单位
        /// </summary>
        /// <param name="organization"></param>
        /// <returns></returns>
        private string RealAuthorOrganizations(string organization)
        {
            // Works like RealAuthorNames but without the prefix, label and bracket cleanup. Mixed
            // and Chinese-only text is split into ";"-terminated parts. If nothing is found,
            // including for Latin-only input, the original string is returned untouched.
            // organization must not be null.
            string realAuthorOrganization = string.Empty;
            if (Regex.Match(organization, @"[一-龥]+", RegexOptions.IgnoreCase).Success && Regex.Match(organization, @"[a-zA-Z]+", RegexOptions.IgnoreCase).Success)
            {
                int zWNumber = 0;
                foreach (Match match in Regex.Matches(organization, @"[\u4e00-\u9fa5\s]+", RegexOptions.IgnoreCase))
                {
                    zWNumber++;
                }

                if (zWNumber >1)
                {
                    // These matches keep whitespace and are then squeezed with \s+, so a
                    // whitespace-only run between two Latin words becomes empty and is skipped.
                    // For "北京大学 Peking University" the runs are "北京大学 " and " ", giving "北京大学;".
                    foreach (Match match in Regex.Matches(organization, @"[\u4e00-\u9fa5\s]+", RegexOptions.IgnoreCase))
                    {
                        string part = Regex.Replace(match.Value, @"\s+", string.Empty, RegexOptions.IgnoreCase | RegexOptions.ExplicitCapture);
                        if (part.Length > 0)
                            realAuthorOrganization += part + ";";
                    }
                }
                else if (zWNumber ==1)
                {
                    foreach (Match match in Regex.Matches(organization, @"[\u4e00-\u9fa5]+", RegexOptions.IgnoreCase))
                    {
                        if (match.Value.Length > 1)
                        {
                            realAuthorOrganization += Regex.Replace(match.Value, @"\\s+", string.Empty, RegexOptions.IgnoreCase | RegexOptions.ExplicitCapture) + ";";
                        }
                        else
                        {
                            realAuthorOrganization = match.Value.Replace(" ", "");
                        }
                    }
                }

            }
            else if (Regex.Match(organization, @"[一-龥]+", RegexOptions.IgnoreCase).Success)
            {
                int zWNumber = 0;
                // Parentheses count as part of a run here, so "北京大学(医学部)" is one run rather than
                // two.
                foreach (Match match in Regex.Matches(organization, @"[\(\)\u4e00-\u9fa5\s]+", RegexOptions.IgnoreCase))
                {
                    zWNumber++;
                }

                if (zWNumber > 1)
                {
                    // The split pattern differs from the count pattern: it leaves out parentheses
                    // but keeps digits and squeezes whitespace. "北京大学，清华大学" gives "北京大学;清华大学;".
                    foreach (Match match in Regex.Matches(organization, @"[\u4e00-\u9fa5\s\d]+", RegexOptions.IgnoreCase))
                    {
 
                        realAuthorOrganization += Regex.Replace(match.Value, @"\s+", string.Empty, RegexOptions.IgnoreCase|RegexOptions.ExplicitCapture) + ";";
                    }
                }
                else if (zWNumber == 1)
                {
                    // With one run, the text including its parentheses is taken as one match, so
                    // "北京大学(医学部)" gives "北京大学(医学部);".
                    foreach (Match match in Regex.Matches(organization, @"[\(\)\u4e00-\u9fa5]+", RegexOptions.IgnoreCase))
                    {
                        if (match.Value.Length > 1)
                        {
                            realAuthorOrganization += Regex.Replace(match.Value, @"\\s+", string.Empty, RegexOptions.IgnoreCase | RegexOptions.ExplicitCapture) + ";";
                        }
                        else
                        {
                            realAuthorOrganization = match.Value.Replace(" ", "");
                        }
                    }
                }
            }

            if (!string.IsNullOrEmpty(realAuthorOrganization))
            {
                return  realAuthorOrganization;
            }
            return organization;
        }

        /// <summary>
        /// Rebuilds a date as hyphen-separated numbers. Text with an English month name is
        /// reordered token by token, and an all-digit string of six to eight digits is cut into
        /// year, month and day; anything else is returned as given. method 0 prepends each number,
        /// reversing token order, while any other value appends. Hyphens at both ends are trimmed,
        /// and null or empty input gives "".
        /// </summary>
        private string StandardPriteDate(string priteDate,int method)
        {
            string standardDate = string.Empty;
            if (!string.IsNullOrEmpty(priteDate))
            {
                // method : 0 代表日期从小到大排序 method : 1 代表日期从大到小排序
                Match englishMonthMatch = Regex.Match(priteDate, @"(JAN|FEB|MAR|APR|MAY|JUN|JUL|AUG|SEP|OCT|NOV|DEC|January|February|March|April|May|June|July|August|September|October|November|December)", RegexOptions.IgnoreCase);
                if (englishMonthMatch.Success)
                {
                    //中间月份
                    priteDate = priteDate.ToUpper().Replace("JANUARY", "1").Replace("FEBRUARY", "2").Replace("MARCH", "3").Replace("APRIL", "4").Replace("MAY", "5").Replace("JUNE", "6")
                        .Replace("JULY", "7").Replace("AUGUST", "8").Replace("SEPTEMBER", "9").Replace("OCTOBER", "10").Replace("NOVEMBER", "11").Replace("DECEMBER", "12")
                        .Replace("JAN", "1").Replace("FEB", "2").Replace("MAR", "3").Replace("APR", "4").Replace("MAY", "5").Replace("JUN", "6")
                        .Replace("JUL", "7").Replace("AUG", "8").Replace("SEP", "9").Replace("OCT", "10").Replace("NOV", "11").Replace("DEC", "12");

                    // Only ASCII spaces split tokens; other separators stay inside them.
                    string []datearr = priteDate.Split(new string[1] { " " }, StringSplitOptions.RemoveEmptyEntries);

                    string yearStr=string.Empty;
                    List<string> datelist = new List<string> ();

                    for (int i = 0; i < datearr.Length; i++)
                    {
                        // A token with a comma after its first character is set aside and later
                        // moved to the front; if several have commas, only the last is kept. In
                        // "JAN 15, 2010" that token is "15,".
                        if (datearr[i].IndexOf(',') > 0)
                        {
                            yearStr = datearr[i].Replace(",", string.Empty);
                        }
                        else
                        {
                           datelist.Add(datearr[i]);
                        }
                    }

                    if (!string.IsNullOrEmpty(yearStr))
                    {
                        datelist.Insert(0, yearStr);
                    }

                    // For "JAN 15, 2010" the list is "15", "1", "2010". With method 0, prepending
                    // gives "2010-1-15"; appending gives "15-1-2010".
                    foreach (string date in datelist)
                    {
                        if (IsInt(date))
                        {
                            if (method == 0)
                            {
                                standardDate = date + "-" + standardDate;
                            }
                            else
                            {
                                standardDate = standardDate + "-" + date;
                            }
                        }
                        else 
                        {
                           

                            // A non-numeric token with a hyphen, such as "3-5", contributes only
                            // its first part, placed in front whatever method is. Other
                            // non-numeric tokens are dropped.
                            if (date.Contains("-") )
                            {
                                string []tempdate = date.Split(new char[]{'-'},StringSplitOptions.RemoveEmptyEntries);
                                if (tempdate.Length > 0)
                                    standardDate = "-" + tempdate[0] + standardDate;
                            }
                        }
                    }
                }
                else if (IsInt(priteDate))
                {
                    // Six digits are read as a four-digit year plus a one-digit month and day,
                    // with a 0 turned into 1, so "201005" gives "2010-1-5".
                    if (priteDate.Length == 6)
                    {
                        standardDate = string.Format("{0}-{1}-{2}", priteDate.Substring(0, 4), priteDate.Substring(4, 1) == "0" ? "1" : priteDate.Substring(4, 1), priteDate.Substring(5, 1) == "0" ? "1" : priteDate.Substring(5, 1));
                    }
                    else if (priteDate.Length == 7)
                    {
                        // Seven digits take a one-digit month and a two-digit day: "2010512" gives
                        // "2010-5-12", and a "00" day becomes "01".
                        standardDate = string.Format("{0}-{1}-{2}", priteDate.Substring(0, 4), priteDate.Substring(4, 1) == "0" ? "1" : priteDate.Substring(4, 1), priteDate.Substring(5, 2) == "00" ? "01" : priteDate.Substring(5, 2));
                    }
                    else if (priteDate.Length == 8)
                    {
                        // Eight digits split 4-2-2, with a "00" month or day replaced by "01", so
                        // "20100500" gives "2010-05-01".
                        standardDate = string.Format("{0}-{1}-{2}", priteDate.Substring(0, 4), priteDate.Substring(4, 2) == "00"?"01":priteDate.Substring(4, 2), priteDate.Substring(6, 2) == "00" ? "01" : priteDate.Substring(6, 2));
                    }
                    else
                    {
                        standardDate = priteDate;
                    }

                }
                else
                {
                    standardDate = priteDate;
                }
                  
            }

            return standardDate.Trim(new char[] { '-' });
        }

        /// <summary>
        /// Returns true only for a non-empty string whose every character passes char.IsDigit,
        /// which also accepts non-ASCII decimal digits such as full-width ones. No sign or length
        /// limit applies, so true does not mean the text fits in an int.
        /// </summary>
        private bool IsInt(string str)
        {
            if (!string.IsNullOrEmpty(str))
            {
                foreach (char c in str)
                {
                    if (!char.IsDigit(c))
                    {
                        return false;
                    }
                } 
                return true;
            }
            return false;
        }
        /// <summary>
        /// Same shape as StandardPriteDate, but for Chinese month names, with no comma handling and
        /// no zero correction in the digit case. It adds a branch for text with Latin letters.
        /// method 0 prepends each number and any other value appends it; end hyphens are trimmed,
        /// and null or empty input gives "".
        /// </summary>
        private string StandardPublishDate(string publishDate, int method)
        {
            string standardDate = string.Empty;
            if (!string.IsNullOrEmpty(publishDate))
            {
                // method : 0 代表日期从小到大排序 method : 1 代表日期从大到小排序

                Match chineseMonthMatch = Regex.Match(publishDate, @"(一月|二月|三月|四月|五月|六月|七月|八月|九月|十月|十一月|十二月)", RegexOptions.IgnoreCase);
                if (chineseMonthMatch.Success)
                {
                    //中间月份
                    publishDate = publishDate.ToUpper().Replace("十一月", "11").Replace("十二月", "12").Replace("一月", "1").Replace("二月", "2")
                        .Replace("三月", "3").Replace("四月", "4").Replace("五月", "5").Replace("六月", "6").Replace("七月", "7").Replace("八月", "8")
                        .Replace("九月", "9").Replace("十月", "10");
                    string[] datearr = publishDate.Split(new string[1] { " " }, StringSplitOptions.RemoveEmptyEntries);
                    // "15 五月 2010" becomes the tokens "15", "5", "2010". method 0 gives
                    // "2010-5-15", and method 1 gives "15-5-2010".
                    foreach (string date in datearr)
                    {
                        if (IsInt(date))
                        {
                            if (method == 0)
                            {
                                standardDate = "-" + date + standardDate;
                            }
                            else
                            {
                                standardDate = standardDate + "-" + date;
                            }
                        }
                        else 
                        {
                            if (date.Contains("-"))
                            {
                                string[] tempdate = date.Split(new char[] { '-' }, StringSplitOptions.RemoveEmptyEntries);
                                if (tempdate.Length > 0)
                                    standardDate = "-" + tempdate[0] + standardDate;
                            }
                        }
                    }

                }
                else if (IsInt(publishDate))
                {
                    // The digit split matches StandardPriteDate but keeps zeros as written, so
                    // "20100500" gives "2010-05-00".
                    if (publishDate.Length == 6)
                    {
                        standardDate = string.Format("{0}-{1}-{2}", publishDate.Substring(0, 4), publishDate.Substring(4, 1), publishDate.Substring(5, 1));
                    }
                    else if (publishDate.Length == 7)
                    {
                        standardDate = string.Format("{0}-{1}-{2}", publishDate.Substring(0, 4), publishDate.Substring(4, 1), publishDate.Substring(5, 2));
                    }
                    else if (publishDate.Length == 8)
                    {
                        standardDate = string.Format("{0}-{1}-{2}", publishDate.Substring(0, 4), publishDate.Substring(4, 2), publishDate.Substring(6, 2));
                    }
                    else
                    {
                        standardDate = publishDate;
                    }

                }
                else if (Regex.IsMatch(publishDate, @"[a-z]", RegexOptions.IgnoreCase | RegexOptions.Compiled))
                {
                    // Splits on ASCII space, full-width space, '/', '-' and ','; a single token is
                    // returned unchanged.
                    string[] date = publishDate.Split(new char[] { ' ', '　', '/', '-', ',' }, StringSplitOptions.RemoveEmptyEntries);
                    if (date.Length > 1)
                    {
                        // Tokens are walked from last to first and concatenated, with a month
                        // abbreviation turned into "-MM-", so "15 Jan 2010" gives "2010-01-15".
                        // Tokens are upper-cased before matching, so only the all-capital
                        // three-letter cases can hit; "January" is copied as is.
                        for (int i = date.Length - 1; i >= 0; i--)
                        {
                            switch (date[i].ToUpper())
                            {
                                case "JAN":
                                    date[i] = "-01-";
                                    break;
                                case "FEB":
                                    date[i] = "-02-";
                                    break;
                                case "MAR":
                                    date[i] = "-03-";
                                    break;
                                case "APR":
                                    date[i] = "-04-";
                                    break;
                                case "MAY":
                                    date[i] = "-05-";
                                    break;
                                case "JUN":
                                    date[i] = "-06-";
                                    break;
                                case "June":
                                    date[i] = "-06-";
                                    break;

                                case "JUL":
                                    date[i] = "-07-";
                                    break;
                                case "AUG":
                                    date[i] = "-08-";
                                    break;
                                case "SEP":
                                    date[i] = "-09-";
                                    break;
                                case "OCT":
                                    date[i] = "-10-";
                                    break;
                                case "NOV":
                                    date[i] = "-11-";
                                    break;
                                case "DEC":
                                    date[i] = "-12-";
                                    break;
                                default:
                                    break;
                            }
                            standardDate += date[i];
                        }
                        // If the month was the first token, there is no day, so "01" is appended:
                        // "Jan 2010" gives "2010-01-01".
                        if (standardDate.EndsWith("-"))
                        {
                            standardDate += "01";
                        }
                    }
                    else
                    {
                        standardDate = publishDate;
                    }
                }
                else
                {
                    standardDate = publishDate;
                }
            }

            return standardDate.Trim(new char[] { '-' });
        }


        #region 标准化页数
        /// <summary>
        ///标准化页数
        /// </summary>
        /// <param name="pageCount"></param>
        /// <returns></returns>
        private string GetStandardPageCount(string pageCount)
        {
            // Removes ASCII and full-width spaces and returns the count only if the rest is all
            // digits. "1 23" gives "123", while "123页" or null gives "".
            string standardPageCount = string.Empty;
            if (!string.IsNullOrEmpty(pageCount))
            {
                pageCount = pageCount.Replace(" ", "").Replace("　", "");
                if (IsInt(pageCount))
                {
                    standardPageCount = pageCount;
                }
            }

            return standardPageCount;
        }
        #endregion

        /// <summary>
        /// A value with Chinese characters has its spaces removed and is matched against region
        /// display names, while a trimmed value of one or two digits maps to "CN". Anything
        /// unmatched falls back to the input, and null or empty input gives "".
        /// </summary>
        private string GetStandardCountryCode(string country)
        {
            string standardCountry = string.Empty;
            if (!string.IsNullOrEmpty(country))
            {
                Match chinesematch = Regex.Match(country, @"[\u4e00-\u9fa5]+");
                if (chinesematch.Success)
                {
                    country = country.Replace(" ", "").Replace("　", "");
                    // The first region, in GetCultures order, whose DisplayName contains the input
                    // wins, so a short input can match a longer name. Whether Chinese input
                    // matches at all depends on the language RegionInfo uses for DisplayName.
                    foreach (CultureInfo ci in CultureInfo.GetCultures(CultureTypes.SpecificCultures))
                    {
                        RegionInfo ri = new RegionInfo(ci.Name);
                        if (ri.DisplayName.Contains(country))
                        {
                            standardCountry = ri.TwoLetterISORegionName;
                            break;
                        }
                    }
                }
                else
                {
                    if (IsInt(country.Trim()) && country.Trim().Length < 3)
                    {
                        standardCountry = "CN";
                    }
                }

                if (string.IsNullOrEmpty(standardCountry))
                {
                    standardCountry = country;
                }
            }

            return standardCountry;
        }

        /// <summary>
        /// Removes every semicolon, not only those at the ends, trims, and keeps the first copy of
        /// each distinct non-empty value in input order. ["a;", " a ", ";", "b"] gives ["a", "b"].
        /// Comparison is case-sensitive, a null list gives an empty list, and a null element throws
        /// when Replace is called on it.
        /// </summary>
        private List<string> RemoveStartSpaceEndSpaceAndSemicolon(List<string> strList)
        {
            List<string> tempList = new List<string>();

            if (strList != null && strList.Count > 0)
            {
                foreach (string str in strList)
                {

                    if (!string.IsNullOrEmpty(str.Replace(";", "").Trim()) && !tempList.Contains(str.Replace(";", "").Trim()))
                    {
                        tempList.Add(str.Replace(";", "").Trim());
                    }
                }
            }

            return tempList;
        }

        #region 标准化关键词,摘要,文章来源
        /// <summary>
        /// 标准化关键词
        /// </summary>
        /// <param name="keyword"></param>
        /// <returns></returns>
        private string GetStandardKeywords(string keyword)
        {
            // Strips a leading "Keywords:" label and returns the trimmed text. When the rest is
            // only Chinese characters and whitespace, each ASCII space becomes ";": "机器 学习" gives
            // "机器;学习", and two spaces give ";;".
            StringBuilder sbKeyword = new StringBuilder();
            if (!string.IsNullOrEmpty(keyword))
            {
                if (keyword.StartsWith("Keywords:"))
                {
                    // "Keywords:" is 9 characters long. The check is case-sensitive and runs
                    // before any trimming, so a leading space defeats it.
                    keyword = keyword.Substring(9, keyword.Length - 9);
                }

                foreach (char c in keyword)
                {
                    sbKeyword.Append(c);
                }

                if (Regex.Match(sbKeyword.ToString().Trim(), @"^[\u4e00-\u9fa5\s]+$", RegexOptions.Compiled | RegexOptions.IgnoreCase).Success)//过滤时间为关键词整个字段都是中文的情况
                {
                    return sbKeyword.ToString().Trim().Replace(" ", ";");
                }
            }

            return sbKeyword.ToString().Trim();
        }
        #endregion

        #region 标准化页号
        /// <summary>
        /// Strips ASCII and full-width spaces, "页", "P.", "p." and square brackets wherever they
        /// appear, then trailing hyphens. "[P. 12-15页]" gives "12-15", and null gives "". Each
        /// Contains check only guards its Replace.
        /// </summary>
        private string GetStandardPageScope(string pageScope)
        {
            if (!string.IsNullOrEmpty(pageScope))
            {
                if (pageScope.Contains(" "))
                {
                    pageScope = pageScope.Replace(" ", "");
                }
                if (pageScope.Contains("　"))
                {
                    pageScope = pageScope.Replace("　", "");
                }
                if (pageScope.Contains("页"))
                {
                    pageScope = pageScope.Replace("页", "");
                }
                if (pageScope.Contains("P."))
                {
                    pageScope = pageScope.Replace("P.", "");
                }
                if (pageScope.Contains("p."))
                {
                    pageScope = pageScope.Replace("p.", "");
                }
                if (pageScope.Contains("["))
                {
                    pageScope = pageScope.Replace("[", "");
                }
                if (pageScope.Contains("]"))
                {
                    pageScope = pageScope.Replace("]", "");
                }
                if (pageScope.EndsWith("-"))
                {
                    pageScope = pageScope.TrimEnd(new char[] { '-' });
                }



            }
            else
            {
                pageScope = string.Empty;
            }

            return pageScope;
        }
        #endregion

        #region 标准化语种
        /// <summary>
        /// 标准化语种
        /// </summary>
        /// <returns></returns>
        private string GetStandardLanuage(string lanuage)
        {
            // Maps the listed one-character or full Chinese names to codes, and the first matching
            // condition wins; "英语" first hits the second test and gives "en". Other input is
            // compared, after trimming, with the Name and NativeName of every culture.
            if (!string.IsNullOrEmpty(lanuage))
            {
                if (lanuage.Trim().Equals("中") || lanuage.Trim().Equals("汉语"))
                {
                    lanuage = "zh-CHS";
                }
                else if (lanuage.Trim().Equals("美") || lanuage.Trim().Equals("英语"))
                {
                    lanuage = "en";
                }
                else if (lanuage.Trim().Equals("英") || lanuage.Trim().Equals("英语"))
                {
                    lanuage = "en";
                }
                else if (lanuage.Trim().Equals("法") || lanuage.Trim().Equals("法语"))
                {
                    lanuage = "fr";
                }
                else if (lanuage.Trim().Equals("德") || lanuage.Trim().Equals("德语"))
                {
                    lanuage = "de";
                }
                else if (lanuage.Trim().Equals("日") || lanuage.Trim().Equals("日语"))
                {
                    lanuage = "jp";
                }
                else if (lanuage.Trim().Equals("意") || lanuage.Trim().Equals("意大利语"))
                {
                    lanuage = "it";
                }
                else if (lanuage.Trim().Equals("澳") || lanuage.Trim().Equals("英语"))
                {
                    lanuage = "en";
                }
                else if (lanuage.Trim().Equals("韩") || lanuage.Trim().Equals("韩语"))
                {
                    lanuage = "kr";
                }
                else if (lanuage.Trim().Equals("俄") || lanuage.Trim().Equals("俄语"))
                {
                    lanuage = "ru";
                }
                else
                {
                    // The loop does not stop at a match, so the last matching culture wins, and
                    // later comparisons use the replaced value. Input that matches nothing is
                    // returned untrimmed.
                    foreach (CultureInfo ci in CultureInfo.GetCultures(CultureTypes.AllCultures))
                    {
                        if (lanuage.Trim().Equals(ci.Name) || lanuage.Trim().Equals(ci.NativeName))
                        {
                            lanuage = ci.Name;
                        }
                    }
                }
            }
            else
            {
                lanuage = string.Empty;
            }

            return lanuage;
        }
        #endregion

        #region 是否是全大写
        /// <summary>
        /// 是否是全大写
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        private bool IsAllUpper(string str)
        {
            // Returns false for null or empty input and for any character char.IsUpper rejects,
            // including digits, spaces, punctuation and Chinese characters. "ABC" is true; "ABC D"
            // and "A1" are false.
            bool allUpper = true;

            if (string.IsNullOrEmpty(str))
            {
                allUpper = false;
            }
            else
            {
                foreach (char c in str)
                {
                    if (!char.IsUpper(c))
                    {
                        allUpper = false;
                        break;
                    }
                }
            }

            return allUpper;
        }
        #endregion

        #region 得到所有的英文作者
        /// <summary>
        /// 得到英文作者
        /// </summary>
        /// <param name="authorEn"></param>
        /// <returns></returns>
        private List<string> GetRealAuthorEn(string authorEn)
        {
            // Removes parenthesized spans (ASCII or full-width) and every digit run, turns
            // full-width commas and semicolons into ASCII ones, and drops "et al.". It then splits
            // on ";" if present, otherwise on ",". Parts are not trimmed: "Smith J(1); Doe A(2)"
            // gives "Smith J" and " Doe A". Null or empty input gives an empty list.
            List<string> standardAuthorEnList = new List<string>();
            if(!string.IsNullOrEmpty(authorEn))
            {
                string[] temparr = new string[0];

               authorEn = new Regex(@"\([\s\S]*?\)|\（[\s\S]*?\）|(\d+)").Replace(authorEn, string.Empty);
               authorEn = authorEn.Replace("，", ",").Replace("；", ";").Replace("et al.",string.Empty);
               // Semicolons take priority, so a comma inside a semicolon-separated part stays in
               // that part.
               if (authorEn.Contains(";"))
               {
                   temparr = authorEn.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
               }
               else if (authorEn.Contains(","))
               {
                   temparr = authorEn.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
               }

               // With no separator, or when every part is empty as with ";", the whole cleaned
               // string is added as one entry.
               if (temparr.Length > 0)
               {
                   standardAuthorEnList.AddRange(temparr);
               }
               else
               {
                   standardAuthorEnList.Add(authorEn);
               }
            }

            return standardAuthorEnList;
        }
        #endregion

        /// <summary>
        /// Trims, then removes a leading "Abstract:" and the trailing labels "还原" and "更多". The
        /// suffixes are tested in that order, so "...更多还原" loses both but "...还原更多" loses only
        /// "更多".
        /// </summary>
        private string GetStandardAbstract(string str)
        {
            string standardstr = string.Empty;
            if (!string.IsNullOrEmpty(str))
            {
                str = str.Trim();
                if (str.StartsWith("Abstract:"))
                {
                    str = str.Substring(9, str.Length - 9);
                }
                if (str.EndsWith("还原"))
                {
                    str = str.Substring(0, str.Length - 2);
                }
                if (str.EndsWith("更多"))
                {
                    str = str.Substring(0, str.Length - 2);
                }
                standardstr = str.Trim();
            }

            // A fixed site header phrase is also deleted wherever it occurs. Null or empty input
            // gives "".
            return standardstr.Replace("CiteSeerX - Document Details (Isaac Councill, Lee Giles): ", string.Empty);
        }

        /// <summary>
        /// Splits on exactly two spaces, trims each piece and ends it with ";", so "a  b   c" gives
        /// "a;b;c;". Single spaces are kept, and null or empty input gives "".
        /// </summary>
        private string ReplaceDoubleSpaceWithSemicolon(string str)
        {
            StringBuilder sbstr = new StringBuilder();
            if (!string.IsNullOrEmpty(str))
            {
                string[] tempstrarr = str.Split(new string[] { "  " }, StringSplitOptions.RemoveEmptyEntries);
                if (tempstrarr != null && tempstrarr.Length > 0)
                {
                    foreach (string temp in tempstrarr)
                    {
                        sbstr.Append(temp.Trim() + ";");
                    }
                }
            }

            return sbstr.ToString();
        }

        /// <summary>
        /// Removes "{Missing}", trims, and turns full-width semicolons into ";". It then trims
        /// semicolons from both ends, then commas; because commas go last, "张三;," gives "张三;".
        /// </summary>
        private string GetStandardDutyPerson(string str)
        {
            string standardstr = string.Empty;
            if (!string.IsNullOrEmpty(str))
            {
                if (str.Contains("{Missing}"))
                {
                    str = str.Replace("{Missing}","");
                }
                str = str.Trim();
                if (str.Contains("；"))
                {
                    str = str.Replace("；", ";");
                   
                } 
                standardstr = str;
            }

            string result = standardstr.Trim(new char[] {';'});
           return result.Trim(new char[]{','});
        }

        /// <summary>
        /// Trims, then strips a "CNKI:" prefix and then a "doi:" prefix, both case-sensitive, so
        /// "CNKI:doi:10.1000/x" gives "10.1000/x". Text after a removed prefix is not trimmed
        /// again.
        /// </summary>
        private string GetStandardDOI(string str)
        {
            string standardstr = string.Empty;
            if (!string.IsNullOrEmpty(str))
            {
                str = str.Trim();
                if (str.StartsWith("CNKI:"))
                {
                    str = str.Substring(5, str.Length - 5);
                }
                if (str.StartsWith("doi:"))
                {
                    str = str.Substring(4, str.Length - 4);
                }
                standardstr = str;
            }

            return standardstr;
        }

        /// <summary>
        /// Returns the first part before an ASCII or full-width comma, trimmed: "北京大学，2010" gives
        /// "北京大学". Commas-only input has no parts and is returned trimmed.
        /// </summary>
        private string GetStandardDegreeMedia(string str)
        {
            string standardstr = string.Empty;
            if (!string.IsNullOrEmpty(str))
            {
                str = str.Trim();
                string []temparr = str.Split(new char[] { ',', '，' }, StringSplitOptions.RemoveEmptyEntries);
                if (temparr != null && temparr.Length > 0)
                {
                    str = temparr[0].Trim();
                }
                
                standardstr = str;
            }

            return standardstr;
        }

        /// <summary>
        /// Returns the second comma-separated part, so "中国科学, Science China" gives "Science China".
        /// With fewer than two parts, ASCII and then full-width commas are trimmed from the ends. A
        /// result containing "编辑部邮箱" is dropped and "" returned.
        /// </summary>
        private string GetStandardOldCNKIJournalMediaEn(string str)
        {
            string standardstr = string.Empty;
            if (!string.IsNullOrEmpty(str))
            {
                str = str.Trim();
                string[] temparr = str.Split(new char[] { ',', '，' }, StringSplitOptions.RemoveEmptyEntries);
                if (temparr != null && temparr.Length > 1)
                {
                    str = temparr[1].Trim();
                }
                else//出现分割后没有内容的情况，需要把','或者'，'去掉
                {
                    str = str.Trim(new char[] { ',' }).Trim(new char[] { '，' });
                }

                if (!str.Contains("编辑部邮箱"))
                {
                    standardstr = str.Trim();
                }
               
            }

            return standardstr;
        }


        /// <summary>
        /// Returns the first comma-separated part, trimmed. The else branch runs only when the
        /// input holds nothing but commas.
        /// </summary>
        private string GetStandardOldCNKICollectionMedia(string str)
        {
            string standardstr = string.Empty;
            if (!string.IsNullOrEmpty(str))
            {
                str = str.Trim();
                string[] temparr = str.Split(new char[] { ',', '，' }, StringSplitOptions.RemoveEmptyEntries);
                if (temparr != null && temparr.Length > 0)
                {
                    str = temparr[0].Trim();
                }
                else//出现分割后没有内容的情况，需要把','或者'，'去掉
                {
                    str = str.Trim(new char[] { ',' }).Trim(new char[] { '，' });
                }

                standardstr = str.Trim();
            }

            return standardstr;
        }

        /// <summary>
        /// Each "&lt;/li&gt;" becomes ";" before the general tag removal can delete it, so
        /// "&lt;li&gt;A&lt;/li&gt;&lt;li&gt;B&lt;/li&gt;" gives "A;B;". "&lt;digits:LETTERS&gt;"
        /// tokens, tags and comments are then removed, entities decoded and the text trimmed.
        /// </summary>
        private string GetStandardReferences(string str)
        {
            string standardstr = string.Empty;
            if (!string.IsNullOrEmpty(str))
            {
                List<string> references = new List<string>();
                str = Regex.Replace(str, @"</li>", ";", RegexOptions.IgnoreCase);
                str = Regex.Replace(str, @"<\d+:[A-Z]+>", string.Empty, RegexOptions.Compiled);
                str = Regex.Replace(str, @"(<[a-zA-Z]+[^>]*>)|(</[a-zA-Z\d]+>)|(<!--[a-zA-Z\d]*[^>]*-->)|(<[^>]+>)", string.Empty, RegexOptions.IgnoreCase | RegexOptions.ExplicitCapture);
                // Entities are decoded only after the tags are removed, so encoded "&lt;" text is
                // not mistaken for a tag.
                str = HttpUtility.HtmlDecode(str).Trim();
                standardstr = str.Trim();
            }

            return standardstr;
        }
    }
}
