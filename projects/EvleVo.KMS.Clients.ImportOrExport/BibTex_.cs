/*
 * Parses BibTeX text into a list of Bibliography objects; the text comes from a file or is passed
 * in directly as clipboard text. Export and full-text extraction are declared but throw
 * NotSupportedException. Import normalises the text and cuts it into entries. For each entry it
 * hides every '=' that is not a field assignment behind a per-entry GUID, splits on the remaining
 * '=', and hands each piece to AnalysisStrToBib with the field name taken from the end of the
 * previous piece. The first piece sets the type, which later fields such as issue, address and
 * media depend on, so pieces must be processed in order. Authors and keywords are gathered across
 * calls through ref strings and only converted once the entry is finished.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Reflection;
using EvleVo.KMS.Clients;
using EvleVo.KMS.Clients.Model;
using Ixririo.EvleVo.Model;
using Bibliography = EvleVo.KMS.Clients.Model.Bibliography;
namespace EvleVo.KMS.Clients.ImportOrExport
{
    public class BibTex_ : IImport, IExport
    {
        #region 是否为带BibTex格式
        /// <summary>
        /// 是否为带BibTex格式
        /// </summary>
        /// <param name="strBibTex">参考文献</param>
        /// <returns></returns>
        public static bool IsBibTex(string strBibTex)
        {
            bool result = true;
            // Only checks that each of '=', '@', ',', '{' and '}' occurs somewhere in the text;
            // their order and nesting are not examined, and a null argument throws.
            if (strBibTex.IndexOf('=') == -1 ||
                strBibTex.IndexOf('@') == -1 ||
                strBibTex.IndexOf(',') == -1 ||
                strBibTex.IndexOf('}') == -1 ||
                strBibTex.IndexOf('{') == -1)

            {
                result = false;
            }
            return result;
        }
        #endregion
        #region 导入BibTex
        /// <summary>
        /// 把BibTex格式转成BibTexData对象List
        /// </summary>
        /// <param name="filePath">文件</param>
        /// <param name="isClipboard"></param>
        /// <returns>BibTexData对象List</returns>
        public List<Bibliography> Import(string filePath, bool isClipboard, System.Text.Encoding encoding)
        {
            // Any exception that escapes the per-entry handling, such as a missing or unreadable
            // file, makes the whole call return null.
            try
            {
                List<Bibliography> bibtexs = new List<Bibliography>();
                string strRef = string.Empty;
                // With isClipboard set, the filePath argument is itself the BibTeX text rather
                // than a path.
                if (isClipboard)
                {
                    strRef = filePath;
                }
                else
                {
                    Byte[] buffer = System.IO.File.ReadAllBytes(filePath);
                    strRef = encoding.GetString(buffer);
                }

                // Removes HTML line-break tags in five spellings; the call then returns null when
                // the text lacks any character IsBibTex requires.
                strRef = strRef.Replace("<br />", string.Empty).Replace("<br/>", string.Empty).Replace("<br>", string.Empty).Replace("<br  />", string.Empty).Replace("<br   />", string.Empty);
                if (IsBibTex(strRef))
                {
                    string regex = string.Empty;
                    // Split length minus one counts occurrences. If there are at least as many
                    // '\r' as '\n', the text is treated as \r\n-separated, otherwise as
                    // \n-separated; text with no line breaks at all gets \r\n because 0 >= 0.
                    int CountR = strRef.Split('\r').Length - 1;
                    int CountN = strRef.Split('\n').Length - 1;
                    regex = CountR >= CountN ? "\r\n" : "\n";
                    // Trimming separator characters and spaces from both ends keeps edge breaks
                    // out of the first and last entries, and removing the space in '} ' before a
                    // break lets such braces match the search below.
                    strRef = strRef.Trim((regex + ' ').ToCharArray());
                    strRef = strRef.Replace("} \r\n", "}\r\n").Replace("} \n", "}\n");

                    string[] arrRefRow = null;
                    // If no '}' is followed by the chosen separator, the other separator is tried
                    // and adopted when found, so regex ends up holding the break that actually
                    // follows a closing brace.
                    int index = strRef.IndexOf("}" + regex);
                    if (index == -1)
                    {
                        string temp = regex == "\n" ? "\r\n" : "\n";
                        index = strRef.IndexOf("}" + temp);
                        if (index > -1)
                            regex = temp;
                    }
                    // The entry separator is the exact text from the first '}' plus break up to
                    // the next '@'. For example, it is '}\r\n\r\n' when that brace closes the
                    // first entry and a blank line precedes '@book'. The whole text is split on
                    // that string, so only entries separated by identical text are cut apart, and
                    // the '}' in the separator is dropped. Without such a '}' followed later by
                    // '@', the text stays one entry.
                    if (index != -1 && strRef.IndexOf('@', index) != -1)
                    {
                        int nextStart = strRef.IndexOf('@', index);
                        string splitStr = strRef.Substring(index, nextStart - index);
                        arrRefRow = strRef.Split(new string[] { splitStr }, StringSplitOptions.RemoveEmptyEntries);
                    }
                    else
                    {
                        arrRefRow = new string[] { strRef };
                    }

                    for (int i = 0; i < arrRefRow.Length; i++)
                    {
                        try
                        {
                            // A fresh GUID per entry stands in for '=' characters inside values,
                            // so the split below only cuts at field assignments.
                            string newGuid = System.Guid.NewGuid().ToString();
                            string strContent = ChangeContentEqualMark(arrRefRow[i], newGuid);//防止信息中含有=号,换成GUID
                            // Piece 0 holds '@type{key,' plus the first field name. Each later
                            // piece holds one value followed, after its last line break or space,
                            // by the next field name; the last piece holds only the final value.
                            string[] arrRows = strContent.Split(new string[] { "=" }, StringSplitOptions.RemoveEmptyEntries);
                            string tempAttribute = string.Empty;
                            Bibliography bibtex = new Bibliography();
                            bibtex.BibliographyId = System.Guid.NewGuid();
                            string AuthorList = string.Empty;
                            string KeywordList = string.Empty;
                            for (int j = 0; j < arrRows.Length; j++)
                            {
                                arrRows[j] = arrRows[j].Trim("\t ".ToCharArray());
                                // Each piece is analysed before tempAttribute is updated, so
                                // AnalysisStrToBib receives the name read from the end of the
                                // previous piece; for piece 0 it is empty and the type is parsed
                                // instead.
                                if (j != arrRows.Length - 1)
                                {

                                    AnalysisStrToBib(newGuid, arrRows[j], bibtex, tempAttribute, regex, false, j, ref AuthorList, ref KeywordList);
                                    // The next field name is the text after the last separator, or
                                    // after the last space when there is none; for example, '{Deep
                                    // Nets},\r\nauthor' gives 'author'. A non-last piece with
                                    // neither makes Substring throw, and the entry's catch records
                                    // an empty Bibliography.
                                    int regexPos = arrRows[j].LastIndexOf(regex) != -1 ? arrRows[j].LastIndexOf(regex) : arrRows[j].LastIndexOf(" ");
                                    tempAttribute = arrRows[j].Substring(regexPos).Trim(" \r\n".ToCharArray()).ToLower();
                                }
                                else
                                {
                                    //最后一行，没有regex，所以上面了LastIndexOf='\r','\n',都为-1.GetNumberFromString 会报异常。
                                    AnalysisStrToBib(newGuid, arrRows[j], bibtex, tempAttribute, regex, true, j, ref AuthorList, ref KeywordList);

                                }
                            }
                            // Line breaks in the joined author list become spaces only when it
                            // holds several authors, marked by ';' between fields or ' and '
                            // within one.
                            AuthorList = AuthorList.TrimEnd(';');
                            if (AuthorList.Contains(";") || AuthorList.Contains(" and "))
                            {
                                AuthorList = AuthorList.Replace("\r\n", " ");
                                AuthorList = AuthorList.Replace("\n", " ");
                            }
                            KeywordList = KeywordList.TrimEnd(';');
                            // A failure in AuthorNameProcess.AuthorsDispost leaves Authors null
                            // instead of discarding the entry.
                            try
                            {
                                bibtex.Authors = AuthorNameProcess.AuthorsDispost(AuthorList, bibtex.BibliographyId);
                            }
                            catch (Exception)
                            {
                                bibtex.Authors = null;
                            }
                            if (!string.IsNullOrEmpty(KeywordList))
                                bibtex.Keywords = KeywordList.Split(';');


                            bibtexs.Add(bibtex);
                        }
                        catch (Exception)
                        {
                            // A failing entry still adds an empty Bibliography, so the result
                            // keeps one element per split entry.
                            bibtexs.Add(new Bibliography());
                        }
                    }
                    return bibtexs;
                }
                else
                {
                    return null;
                }
            }
            catch (Exception ex)
            {
                return null;
            }
        }
        public List<Ixririo.EvleVo.Model.Bibliography> Extractor(string context)
        {
            throw new NotSupportedException();
        }
        #endregion

        #region 数据库中内容中'='找出来变成Guid
        /// <summary>
        /// 数据库中内容中'='找出来变成Guid
        /// </summary>
        /// <param name="strContent">参考的字符串</param>
        /// <param name="replaceStr">每条参考文献的唯一Guid</param>
        /// <returns>处理过后的参考文献</returns>
        private string ChangeContentEqualMark(string strContent, string replaceStr)
        {
            // Walks every '=' from left to right and keeps it only when the word directly before
            // it is a field name; every other '=' is replaced by replaceStr. startPos moves just
            // past each handled '=' so it is never revisited.
            int startPos = 0;
            while (true)
            {
                int pos = strContent.IndexOf('=', startPos);
                if (pos == -1)
                    break;
                string beforeEqStr = string.Empty;
                // At most the 20 characters before the '=' are examined, and none before startPos.
                // Line breaks, commas and braces become spaces, and the last word, lowercased, is
                // the candidate; in 'title = {a=b}' the second '=' yields 'a'.
                if (pos - startPos > 20)
                {
                    beforeEqStr = strContent.Substring(pos - 20, 20);
                }
                else
                {
                    beforeEqStr = strContent.Substring(startPos, pos - startPos);
                }
                startPos = pos + 1;
                beforeEqStr = beforeEqStr.TrimEnd(' ').Replace("\r\n", " ").Replace("\n", " ").Replace(",", " ").Replace("}", " ").Replace("{", " ");//将换行、逗号和括号改为空格
                beforeEqStr = beforeEqStr.Substring(beforeEqStr.LastIndexOf(" ") + 1).ToLower();
                // The candidate is compared case-insensitively with the value of every string
                // property of BibTexAttribute, read with a null target; a match marks a real
                // assignment and the '=' stays.
                Type type = typeof(BibTexAttribute);
                PropertyInfo[] propertys = type.GetProperties();
                bool isRight = true;
                foreach (PropertyInfo p in propertys)
                {
                    if (p.PropertyType == "".GetType())
                    {
                        if (beforeEqStr.ToLower() == p.GetValue(null, null).ToString().ToLower())
                        {
                            isRight = false;
                            break;
                        }
                    }
                }
                if (isRight)
                {
                    // The GUID lengthens the string, but it contains only hex digits and hyphens,
                    // so the next search from startPos finds only the following real '='.
                    strContent = strContent.Substring(0, pos) + replaceStr + strContent.Substring((pos + 1));
                }
            }
            return strContent;
        }

        #endregion

        #region 解析每行，将其赋值到bibtex中
        /// <summary>
        /// 解析每行，将其赋值到bibtexs中
        /// </summary>
        /// <param name="replaceStr">每条参考文献的唯一Guid</param>
        /// <param name="strRow">每行的字符串</param>
        /// <param name="b"></param>
        /// <param name="tempAttribute">临时属性名称，用于解析当行属性名称的时候，若是Authors，此时判断若是Authors，则追加到list中，因为可以有多个Authors</param>
        /// <param name="strEnter">换行符</param>
        /// <param name="isStrArrRowsLastElement">是否是最后一个对象</param>
        /// <param name="rowIndex">当于下标的行数,为0时,为类型判断行</param>
        public void AnalysisStrToBib(string replaceStr, string strRow, Bibliography b, string tempAttribute, string strEnter, bool isStrArrRowsLastElement, int rowIndex, ref string aStr, ref string kStr)
        {
            
            // Turns the entry's GUID placeholders back into '=' before any value is extracted.
            strRow = strRow.Replace(replaceStr, "=");
            if (rowIndex == 0)//第一行的解析
            {

                // The type is the text between the first '@' and the first '{', trimmed and
                // lowercased, with 'conference' rewritten to 'inproceedings'; a missing '{' makes
                // Substring throw. Unmatched types stay General, and Patent maps to Standard.
                int start = strRow.IndexOf('@') + 1;
                int end = strRow.IndexOf('{');
                string splitBibType = strRow.Substring(start, end - start);
                splitBibType = splitBibType.Trim().ToLower().Replace("conference", "inproceedings");

                b.Type = BibliographyType.General;
                if (splitBibType.Equals(BibTexType.Journal)) { b.Type = BibliographyType.Journal; return; }
                if (splitBibType.Equals(BibTexType.Book)) { b.Type = BibliographyType.Book; return; }
                if (splitBibType.Equals(BibTexType.Book2)) { b.Type = BibliographyType.Book; return; }
                if (splitBibType.Equals(BibTexType.Conference)) { b.Type = BibliographyType.Conference; return; }
                if (splitBibType.Equals(BibTexType.Report)) { b.Type = BibliographyType.Report; return; }
                if (splitBibType.Equals(BibTexType.Collection)) { b.Type = BibliographyType.Collection; return; }
                if (splitBibType.Equals(BibTexType.Degree)) { b.Type = BibliographyType.Degree; return; }
                if (splitBibType.Equals(BibTexType.Patent)) { b.Type = BibliographyType.Standard; return; }
                if (splitBibType.Equals(BibTexType.General)) { b.Type = BibliographyType.General; return; }
            }
            else
            {
                // The field being filled is the one named at the end of the previous piece, not
                // anything read from strRow.
                string curAttribute = tempAttribute;
                string curContent = string.Empty;
                int regexPos = strRow.LastIndexOf(strEnter) != -1 ? strRow.LastIndexOf(strEnter) : strRow.LastIndexOf(" ");
                //此处判断为内容的截取：是否是'最后一个数组的值'
                //若不是，则'根据属性变量的位置'截取带并去掉多余字符
                //若是，则截取属性变量后的属部分，同时去掉多余的字符
                if (!isStrArrRowsLastElement)
                {
                    // Only the text before the last separator (or space) is the value. Outer
                    // quotes, braces, commas and whitespace are trimmed, and inner braces and
                    // backslashes are removed; '{Deep Nets},\r\nauthor' gives 'Deep Nets'.
                    curContent = strRow.Substring(0, regexPos).Trim("\r\n\"\t{}, ".ToCharArray()).Replace("{", string.Empty).Replace("}", string.Empty).Replace("\\", string.Empty);
                }
                else
                {
                    // The last piece has no trailing field name, so it is only trimmed and keeps
                    // inner braces and backslashes.
                    curContent = strRow.Trim("\r\n\"\t{}, ".ToCharArray());
                }

                if (curAttribute.Equals(BibTexAttribute.Language))
                {
                    b.Language = curContent;
                }
                else if (curAttribute.Equals(BibTexAttribute.Title))
                {
                    // The '#x201C;', '#x201D;' and '#x0027;' fragments become the left and right
                    // double quotation marks and the apostrophe.
                    b.Title = curContent.Replace("#x201C;", "“").Replace("#x201D;", "”").Replace("#x0027;", "'");
                }
                else if (curAttribute.Equals(BibTexAttribute.Authors))
                {
                    // Each author field is appended with a trailing ';', so repeated author fields
                    // accumulate; Import trims the final ';'.
                    aStr = aStr + curContent + ";";//多个作者格式化为"XXX;YYY"
                }
                else if (curAttribute.Equals(BibTexAttribute.Volume))
                {
                    b.Volume = curContent;
                }
                else if (curAttribute.Equals(BibTexAttribute.Year))//这导入bibtex的数据有问题，必填必须是Integer类型
                {
                    // Only the first four digits found are used; see GetNumberFromString.
                    b.Year = GetNumberFromString(curContent);
                }
                else if (curAttribute.Equals(BibTexAttribute.PageScope))
                {
                    b.PageScope = curContent;
                }
                else if (curAttribute.Equals(BibTexAttribute.ISSN) || curAttribute.Equals(BibTexAttribute.ISBN))
                {
                    // The value is cut before a ',\nEISSN' suffix if present, otherwise reduced to
                    // its first line without a trailing '\n' or ','.
                    if (curContent.Contains(",\nEISSN"))
                    {
                        int pos = curContent.IndexOf(",\nEISSN");
                        curContent = curContent.Substring(0, pos);
                    }
                    else
                    {
                        curContent = curContent.TrimStart('\r', '\n');
                        if (curContent.Contains("\r\n"))
                        {
                            int pos = curContent.IndexOf("\r\n");
                            curContent = curContent.Remove(pos);
                        }
                        curContent = curContent.TrimEnd('\n').TrimEnd(',');
                    }
                    // ISSN always overwrites, while ISBN only fills an empty ISSN, so a non-empty
                    // ISSN field wins whichever comes first.
                    if (curAttribute.Equals(BibTexAttribute.ISSN))
                    {
                        b.ISSN = curContent;
                    }
                    else { if (string.IsNullOrEmpty(b.ISSN)) { b.ISSN = curContent; } }
                }
                else if (curAttribute.Equals(BibTexAttribute.Abstract))
                {
                    b.Abstract = curContent.Replace("\n", string.Empty).Replace("#x201C;", "“").Replace("#x201D;", "”").Replace("#x0027;", "'");
                }
                else if (curAttribute.Equals(BibTexAttribute.Keywords))//关键字多个以';'号隔开的如"XXX;YYY;ZZZ"
                {

                    // When ',\nKeywords-Plus' follows, only the text before it is kept, split on
                    // ';' and each keyword trimmed; otherwise the whole value is one item. Items
                    // end with ';' for Import to split later.
                    int index = curContent.IndexOf(",\nKeywords-Plus");
                    if (index > 0)
                    {
                        curContent = curContent.Substring(0, index);
                        curContent = curContent.Replace("\n", string.Empty);
                        string[] tempKArr = curContent.Split(new string[] { ";" }, StringSplitOptions.RemoveEmptyEntries);//以';'号隔开
                        for (int j = 0; j < tempKArr.Length; j++)
                        {
                            kStr = kStr + tempKArr[j].Trim() + ";";
                        }
                    }
                    else
                    {
                        kStr = kStr + curContent + ";";
                    }

                }
                else if (curAttribute.Equals(BibTexAttribute.Url))
                {
                    // Each url field is appended after a single space, so several url fields end
                    // up space-separated in Url.
                    b.Url = b.Url + " " + curContent;
                }
                else if (curAttribute.Equals(BibTexAttribute.Issue) || curAttribute.Equals(BibTexAttribute.Number))
                {
                    // Issue and number are kept only for journals; this relies on the type already
                    // set from piece 0.
                    if (b.Type == BibliographyType.Journal)
                    {
                        b.Issue = curContent;
                    }
                }
                else if (curAttribute.Equals(BibTexAttribute.Address))
                {
                    //书,会议可以赋值
                    if (b.Type == BibliographyType.Book || b.Type == BibliographyType.Conference)
                    {
                        // A ',\n=PAMEE' fragment is removed from the place text.
                        b.Place = curContent.Replace(",\n=PAMEE", "");
                    }
                }
                //书刊名,连续出版物名称,会议录名
                else if (((b.Type == BibliographyType.Journal && curAttribute.Equals(BibTexAttribute.Media)) || b.Type == BibliographyType.Conference && curAttribute.Equals(BibTexAttribute.Media) || (curAttribute.Equals(BibTexAttribute.Series) || curAttribute.Equals(BibTexAttribute.BookTitle))))
                {
                    // Media is filled from a media field only for journals and conferences, and
                    // from series or booktitle for any type.
                    b.Media = curContent;
                }
                else if (curAttribute.Equals(BibTexAttribute.Press))
                {
                    b.Press = curContent;
                }
                else if (curAttribute.Equals(BibTexAttribute.DutyPerson))
                {
                    b.DutyPerson = curContent;
                }
                else if (curAttribute.Equals(BibTexAttribute.DOI))
                {
                    b.DOI = curContent;
                }
                else if (curAttribute.Equals(BibTexAttribute.Source))
                {
                    b.Source = curContent;
                }
                //注释中包含会议申请的是时间
                else if (curAttribute.Equals(BibTexAttribute.Note) && curContent.Contains("会议日期: "))
                {
                    // The text between the marker and the next ';' is cut at '到', keeping the
                    // start part. Three space-separated parts, read as day, month name and year,
                    // are rebuilt as year-month-day; '3 Sept 2015' becomes '2015-09-3'.
                    // Convert.ToDateTime throws on a bad result, so Import records an empty
                    // Bibliography.
                    string SubStr = (SubString(curContent, "会议日期: ", ";") ?? string.Empty).Replace("到", "$");//会议日期: 9月3日到5日
                    string[] strT = SubStr.Split('$');
                    string strTime = strT[0].Trim().ToString();//截取到会议开始日期(9月3日)

                    string[] strTt = strTime.Split(' ');//将 11月9日 分成两格
                    if (strTt.Length == 3)
                    {
                        string strT1 = strTt[2] + "-" + YueFen(strTt[1]) + "-" + strTt[0];//格式化出来的语句
                        b.PrintDate = Convert.ToDateTime(strT1);

                    }
                    
                }
            }
        }
        #endregion
        #region  获取n位数字,用于提取 year,volumn
        /// <summary>
        /// 获取n位数字,用于提取 year,volumn
        /// </summary>
        /// <param name="str">年份为４位,卷为１-３位</param>
        /// <returns></returns>
        private int? GetNumberFromString(string str)
        {
            // Concatenates the digits of str in order and stops once four are collected: 'May 12,
            // 2019' gives 1220 and 'c2015a' gives 2015. With no digits, the empty string fails
            // TryParse and null is returned.
            string temp = string.Empty;
            for (int i = 0; i < str.Length; i++)
            {
                char item = str[i];
                if (item >= '0' & item <= '9')
                {
                    temp += item.ToString();
                }
                if (temp.Length >= 4)
                    break;
            }
            int tempnum;
            if (int.TryParse(temp, out tempnum))
            {
                return tempnum;
            }
            else
            {
                return null;
            }
        }
        #endregion
        #region  截取指定开始结尾的字符串

        /// <summary>
        /// 截取指定开始结尾的字符串
        /// </summary>
        /// <param name="s1"></param>
        /// <param name="s2"></param>
        /// <param name="s3"></param>
        /// <returns></returns>
        public static string SubString(string s1, string s2, string s3)
        {
            // Returns the text between the first s2 and the next s3 after it; 'x a:12;y' with 'a:'
            // and ';' gives '12'. Returns null when either is missing or the search throws.
            int start = 0;
            int end = 0;

            try
            {
                start = s1.IndexOf(s2);
                end = s1.IndexOf(s3, start + s2.Length);

                if (start < 0)
                {
                    return null;


                }

                if (end < 0)
                {
                    return null;


                }

                if (end < start)
                {
                    return null;


                }
                return (s1.Substring(start + s2.Length, end - start - s2.Length));
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        ///月份
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        /// 
        public static string YueFen(string str)
        {
            // Maps English month abbreviations to two-digit numbers, expecting the spellings June,
            // July and Sept; any unlisted text, such as 'Jun', yields '01'.
            string rl = "01";
            switch (str)
            {
                case "Jan":
                    rl = "01";
                    break;
                case "Feb":
                    rl = "02";
                    break;
                case "Mar":
                    rl = "03";
                    break;
                case "Apr":
                    rl = "04";
                    break;
                case "May":
                    rl = "05";
                    break;
                case "June":
                    rl = "06";
                    break;
                case "July":
                    rl = "07";
                    break;
                case "Aug":
                    rl = "08";
                    break;
                case "Sept":
                    rl = "09";
                    break;
                case "Oct":
                    rl = "10";
                    break;
                case "Nov":
                    rl = "11";
                    break;
                case "Dec":
                    rl = "12";
                    break;
            }
            return rl;
        }

        #endregion

        public bool Export(List<Bibliography> data, string filePath, bool isBorad)
        {
            throw new NotSupportedException();
        }
    }
}
