/*
 * Parses RIS-style reference text, taken from a file or passed in directly as text, into
 * Bibliography objects. Import checks the text with IsRIS, settles on a line-break style,
 * normalises end-of-record markers and splits the text into records on "ER-". For each record,
 * ChangeContentEqualMark swaps every hyphen that does not follow a known tag for a per-record GUID
 * placeholder, so a split on " - " breaks only at tags. AnalysisStrToBib then restores those
 * hyphens and maps each tag's value onto the Bibliography. Authors and keywords are gathered in
 * ref strings that Import turns into lists at the end. RIS_Attribute supplies the tag names, read
 * both by name and by reflection, and RIS_Type supplies the type codes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Ixririo.EvleVo.Resources;
using EvleVo.KMS.Clients.Configuration;
using Ixririo.EvleVo.Model;
using System.Text.RegularExpressions;
using System.Data;
using System.IO;
using Bibliography = EvleVo.KMS.Clients.Model.Bibliography;

namespace EvleVo.KMS.Clients.ImportOrExport
{
    /// <summary>
    /// Holds no state: each Import call builds its own placeholder, accumulators and records, so
    /// one instance can serve repeated imports.
    /// </summary>
    public class RefManager_:IImport,IExport
    {
        /// <summary>
        /// 判断数据是否为RefManager_格式
        /// </summary>
        /// <param name="strRIS"></param>
        /// <returns></returns>
        public static bool IsRIS(string strRIS)
        {
            bool isBib = false;
            // True when an end marker ("ER-", "ER -" or "ER  -") appears together with "TY-" past
            // the first character, or when "TY  -" appears anywhere, or when "TY -" appears past
            // the first character. Example: text starting "TY  - JOUR" passes through the "TY  -"
            // test even though the match is at index 0. A null argument throws, since IndexOf is
            // called on it.
            if (((strRIS.IndexOf("ER-") != -1 || strRIS.IndexOf("ER -") != -1 || strRIS.IndexOf("ER  -") != -1) && strRIS.IndexOf("TY-")>0)
               || (strRIS.IndexOf("TY  -") != -1 || strRIS.IndexOf("TY -")>0)
                )
            {
                isBib = true;
            }
            return isBib;
        }

        /// <summary>
        /// When isClipboard is true, filePath holds the RIS text itself and encoding is not used.
        /// Returns null when the text is not recognised as RIS or when anything outside the
        /// per-record loop throws, such as an unreadable file or an empty one making tempString[0]
        /// fail. Otherwise it returns one entry per record, in input order.
        /// </summary>
        public List<Bibliography> Import(string filePath, bool isClipboard, Encoding encoding)
        {
            try
            {
                List<Bibliography> bibs = new List<Bibliography>();
                string tempString = string.Empty;
                if (isClipboard)
                {
                    tempString = filePath;
                }
                else
                {
                    byte[] dataBis = System.IO.File.ReadAllBytes(filePath);
                    tempString = encoding.GetString(dataBis);
                    // 65279 is U+FEFF, the byte-order mark that decoding can leave as the first
                    // character; removing it keeps it from attaching to the first tag.
                    if (tempString[0]==65279)
                        tempString = tempString.Remove(0, 1);
                }
                // Line-break tags are deleted rather than turned into line breaks, so the text on
                // either side of them runs together.
                tempString = tempString.Replace("<br />", string.Empty)
                                .Replace("<br/>", string.Empty)
                                .Replace("<br>", string.Empty)
                                .Replace("<br  />", string.Empty)
                                .Replace("<br   />", string.Empty);
                if (!IsRIS(tempString))
                    return null;
                string enterFormat = string.Empty;
                // The number of pieces minus one is the count of '\r' and of '\n' characters.
                // Example: three CRLF lines give 3 and 3, so "\r\n" is chosen; three LF-only lines
                // give 0 and 3, so "\n". The chosen break later marks where a value ends and the
                // next tag begins.
                int headCount = tempString.Split('\r').Length - 1;
                int footCount = tempString.Split('\n').Length - 1;

                enterFormat = (headCount >= footCount) ? "\r\n" : "\n";
                // Trim takes a character set, so every leading and trailing CR, LF and space is
                // removed, including the break after the last ER line.
                tempString = tempString.Trim((enterFormat + " ").ToCharArray());

                // Collapses any spacing between ER and its hyphen into "ER-" so that one literal
                // can split records; \b stops an ER that ends a longer word, such as in "PAPER -",
                // from being rewritten.
                Regex erRemove = new Regex(@"\bER\s*-");
                tempString = erRemove.Replace(tempString,"ER-");

                string[] bibStrs = null;
                erRemove = new Regex(@"ER-");
                // With two or more markers the text is split on them, and empty pieces are
                // dropped. With one marker or none, the whole text is treated as a single record.
                if (erRemove.Matches(tempString).Count > 1)
                {
                    bibStrs = tempString.Split(new string[] { "ER-" }, StringSplitOptions.RemoveEmptyEntries);
                }
                else
                {
                    bibStrs = new string[] { tempString };
                }

                for (int bi = 0; bi < bibStrs.Length; bi++)
                {
                    try
                    {
                        // A fresh 32-character hex GUID per record stands in for hyphens inside
                        // values; it contains no hyphen itself, so it cannot be taken for a
                        // separator.
                        string replaceStr = System.Guid.NewGuid().ToString().Replace("-", "");
                        string bibStr = ChangeContentEqualMark(bibStrs[bi], replaceStr);
                        // A record with fewer than 10 characters once line breaks are removed,
                        // such as whitespace left after the final ER-, is skipped and adds nothing
                        // to the list.
                        if (bibStr.Replace(enterFormat, "").Length < 10)
                            continue;

                        // Each piece ends with the next tag: "TY  - JOUR\r\nTI  - Title\r\n"
                        // splits into "TY ", "JOUR\r\nTI " and "Title\r\n". Piece 0 holds only the
                        // first tag and is never parsed as a value.
                        string[] strRows = bibStr.Split(new string[] {" - " }, StringSplitOptions.RemoveEmptyEntries);
                        string tempAttribute = string.Empty;
                        Bibliography currBib = new Bibliography();
                        // The id is a new GUID on every import, not derived from the record's
                        // content, and it is also passed to the author processing below.
                        currBib.BibliographyId = System.Guid.NewGuid();
                        string forAU = string.Empty, forKW = string.Empty;
                        for (int iRow = 0; iRow < strRows.Length; iRow++)
                        {
                            strRows[iRow] = strRows[iRow].Trim("\t ".ToCharArray());
                            // Each piece after the first is the value of the tag found at the end
                            // of the previous piece, so tempAttribute must be updated after this
                            // call, not before it.
                            if (iRow != 0)
                                AnalysisStrToBib(replaceStr,strRows[iRow], currBib, tempAttribute, enterFormat, ref forAU, ref forKW);

                            if (iRow != strRows.Length - 1)
                            {
                                // The tag is the text after the last line break (or, lacking one,
                                // after the last space), trimmed and upper-cased, so "JOUR\r\nTI "
                                // yields "TI". A piece with neither separator, like the trimmed
                                // first piece "TY", is used whole and is not upper-cased.
                                int lastIndex = strRows[iRow].LastIndexOf(enterFormat) != -1 ?
                                    strRows[iRow].LastIndexOf(enterFormat) : strRows[iRow].LastIndexOf(" ");
                                if (lastIndex == -1)
                                    tempAttribute = strRows[iRow];
                                else
                                    tempAttribute = strRows[iRow].Substring(lastIndex).Trim(" \r\n".ToCharArray()).ToUpper();
                            }
                        }
                        // Drops the trailing separator appended after each AU/A1 and KW value.
                        forAU = forAU.TrimEnd(';');
                        forKW = forKW.TrimEnd(';');

                        try
                        {
                            // AuthorsDispost receives the semicolon-joined authors and the record
                            // id; any exception leaves Authors null instead of discarding the
                            // record.
                            currBib.Authors = AuthorNameProcess.AuthorsDispost(forAU, currBib.BibliographyId);
                        }
                        catch
                        {
                            currBib.Authors = null;
                        }
                        // An empty keyword string still yields a one-element array holding an
                        // empty string.
                        currBib.Keywords = forKW.Split(';');
                        bibs.Add(currBib);
                    }
                    catch
                    {
                        // A record that throws is replaced by an empty Bibliography, so the list
                        // keeps one entry per record that passed the length check.
                        bibs.Add(new Bibliography());
                        continue;
                    }
                }
                return bibs;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Applies one value to b according to tempAttribute. The first matching branch wins, and
        /// tags with no branch are ignored. forAU and forKW carry author and keyword values across
        /// calls, and Import finishes them.
        /// </summary>
        public void AnalysisStrToBib(string replaceStr, string strRow, Bibliography b, string tempAttribute, string strEnter, ref string forAU, ref string forKW)
        {
            // Restores the hyphens that ChangeContentEqualMark replaced, so a value like
            // "Self-assembly" keeps its hyphen.
            strRow = strRow.Replace(replaceStr, "-");
            string tempAttr = tempAttribute;
            string value = string.Empty;
            // The value ends at the last line break, since the next tag follows it; without a
            // break, the last space is used instead. Quotes, braces, commas, tabs and breaks are
            // trimmed from both ends and inner braces are removed. If neither separator is found,
            // value stays empty.
            int e = strRow.LastIndexOf(strEnter) != -1 ? strRow.LastIndexOf(strEnter) : strRow.LastIndexOf(" ");
            if (e != -1)
                value = strRow.Substring(0, e).Trim("\r\n\"\t{}, ".ToCharArray()).Replace("{", string.Empty).Replace("}", string.Empty);
            // JF/JO fill Media only for Journal records, and T2/T3 only when the value is
            // non-empty; both apply only while Media is still empty, so the first source seen
            // wins. That JF/JO check and the CY, U1 and U2 branches, which apply only to Report
            // records, depend on TY having been parsed earlier in the record.
            if (tempAttr.Equals(RIS_Attribute.TY))
            {
                string tempType = value.ToUpper();
                // Standard is the fallback for any code not listed below. When the value spans
                // several lines, only the text before the first CRLF is compared.
                b.Type = BibliographyType.Standard;
                if (tempType.Contains("\r\n") && !tempType.StartsWith("\r\n"))
                    tempType = tempType.Remove(tempType.IndexOf("\r\n"));
                if (tempType.Equals(RIS_Type.JOUR))
                    b.Type = BibliographyType.Journal;
                else if (tempType.Equals(RIS_Type.BOOK))
                    b.Type = BibliographyType.Book;
                else if (tempType.Equals(RIS_Type.CPAPER))
                    b.Type = BibliographyType.Conference;
                else if (tempType.Equals(RIS_Type.RPRT))
                    b.Type = BibliographyType.Report;
                else if (tempType.Equals(RIS_Type.NEWS))
                    b.Type = BibliographyType.Newspaper;
                else if (tempType.Equals(RIS_Type.THES))
                    b.Type = BibliographyType.Degree;
                else if (tempType.Equals(RIS_Type.PAT))
                    b.Type = BibliographyType.Patent;
                else if (tempType.Equals(RIS_Type.GEN))
                    b.Type = BibliographyType.Standard;
                else if (tempType.Equals(RIS_Type.CHAP))
                    b.Type = BibliographyType.Chapter;
                else if (tempType.Equals(RIS_Type.CONF))
                    b.Type = BibliographyType.Conference;
                else if (tempType.Equals(RIS_Type.STD))
                    b.Type = BibliographyType.Standard;
            }
            else if ((tempAttr.Equals(RIS_Attribute.TI) || tempAttr.Equals(RIS_Attribute.T1)))
                b.Title = value;
            else if ((tempAttr.Equals(RIS_Attribute.JF) || tempAttr.Equals(RIS_Attribute.JO)) &&
                  (b.Type == BibliographyType.Journal) && string.IsNullOrEmpty(b.Media))
                b.Media = value;
            else if (tempAttr.Equals(RIS_Attribute.AU) || tempAttr.Equals(RIS_Attribute.A1))
                forAU += value + ";";
            else if (tempAttr.Equals(RIS_Attribute.VL))
                b.Volume = value;
            else if (tempAttr.Equals(RIS_Attribute.IS))
                b.Issue = value;
            else if (tempAttr.Equals(RIS_Attribute.PY))
                b.Year = GetNumberFromString(value);
            else if (tempAttr.Equals(RIS_Attribute.Y1))
            {
                // A missing year counts as 0 and is replaced only by a larger year that is not in
                // the future. Example: PY "2015" then Y1 "2016/05/01" gives 2016, while a Y1 of
                // 2099 is ignored. A PY seen after Y1 overwrites the year without these checks.
                b.Year = b.Year ?? 0;
                int? tempYear = GetNumberFromString(value);
                if (b.Year < tempYear && b.Year != null && tempYear != null && tempYear <= DateTime.Now.Year)
                    b.Year = tempYear;
            }
            else if (tempAttr.Equals(RIS_Attribute.SP))
            {
                // SP prepends to existing page text so that EP may come first. SP "12" then EP
                // "20" gives "12 - 20"; EP first gives " - 20", and SP then makes it "12 - 20" as
                // well. UR and L2 below likewise append to Url after a space.
                if (string.IsNullOrEmpty(b.PageScope))
                    b.PageScope = value;
                else
                    b.PageScope = value + b.PageScope;
            }
            else if (tempAttr.Equals(RIS_Attribute.EP))
                b.PageScope = b.PageScope + " - " + value;
            else if (tempAttr.Equals(RIS_Attribute.SN))
                b.ISSN = value;
            else if (tempAttr.Equals(RIS_Attribute.AB))
                b.Abstract = value;
            else if (tempAttr.Equals(RIS_Attribute.N2))
                b.Abstract = value;
            else if (tempAttr.Equals(RIS_Attribute.KW))
                forKW += value + ";";
            else if (tempAttr.Equals(RIS_Attribute.UR))
                b.Url = b.Url + " " + value;
            else if (tempAttr.Equals(RIS_Attribute.L2))
                b.Url = b.Url + " " + value;
            else if (tempAttr.Equals(RIS_Attribute.PB))
                b.Press = value;
            else if (tempAttr.Equals(RIS_Attribute.A2))
                b.DutyPerson = value;
            else if (tempAttr.Equals(RIS_Attribute.DO))
            {
                // Only a lower-case "doi:" prefix is removed.
                if (value.StartsWith("doi:"))
                    value = value.Remove(0, 4);
                b.DOI = value;
            }
            else if ((tempAttr.Equals(RIS_Attribute.T3) ||
                   tempAttr.Equals(RIS_Attribute.T2)) && !string.IsNullOrEmpty(value) && string.IsNullOrEmpty(b.Media))
                b.Media = value;
            else if (tempAttr.Equals(RIS_Attribute.CY) && b.Type == BibliographyType.Report)
                b.Place = value;
            else if (tempAttr.Equals(RIS_Attribute.U1) && b.Type == BibliographyType.Report)
                b.Media = value;
            else if (tempAttr.Equals(RIS_Attribute.U2) && b.Type == BibliographyType.Report)
                b.DutyPerson = value;
        }

        /// <summary>
        /// 搜索字符串中的头一个数值
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        private int? GetNumberFromString(string str)
        {
            if (string.IsNullOrEmpty(str))
            {
                return null;
            }
            string numberString = string.Empty;
            // Collects digits in order, skipping all other characters, and stops after four. So
            // "2019-05-01" gives 2019 and "vol. 12" gives 12. The digits need not be adjacent:
            // "5/1/2019" gives 5120. Null, empty or digit-free input returns null.
            for (int i = 0; i < str.Length; i++)
            {
                char tempChar = str[i];
                if (tempChar >= '0' && tempChar <= '9')
                {
                    numberString += tempChar;
                }
                if (numberString.Length >= 4)
                {
                    break;
                }
            }
            if (numberString.Length == 0)
            {
                return null;
            }
            // At most four digits are kept, so the result lies between 0 and 9999 and the
            // conversion cannot overflow.
            return Convert.ToInt32(numberString);
        }

        /// <summary>
        /// 将紧跟属性后缀的-替换为其它字符
        /// </summary>
        /// <param name="strContent"></param>
        /// <returns></returns>
        private string ChangeContentEqualMark(string strContent, string replaceStr)
        {
            // Scans hyphens from left to right. start sits one past the previous hyphen, so each
            // candidate tag comes from the text between consecutive hyphens, limited to the 20
            // characters just before the current one.
            int start = 0;
            while (true)
            {
                int end = strContent.IndexOf('-', start);
                if (end == -1)
                {
                    break;
                }
                else
                {
                    string tempStr = string.Empty;
                    if (end - start > 20)//提取A-NM
                        tempStr = strContent.Substring(end - 20, 20);
                    else//提取AU-
                        tempStr = strContent.Substring(start, end - start);
                    // The next search starts after this hyphen; the placeholder inserted below has
                    // no hyphen, so the scan never stops on its own output.
                    start = end + 1;

                    // Line breaks, commas and braces become spaces, and the last word,
                    // upper-cased, is the candidate tag: "\r\nTI  " gives "TI" and " Growth "
                    // gives "GROWTH".
                    tempStr = tempStr.TrimEnd(' ').Replace("\r\n", " ").Replace("\n\r", " ").Replace("\n", " ")
                        .Replace(",", " ").Replace("}", " ").Replace("{", " ");
                    tempStr = tempStr.Substring(tempStr.LastIndexOf(" ") + 1).ToUpper();
                    Type typeAttribute = typeof(RIS_Attribute);
                    // Every public string field of RIS_Attribute is compared by value. Adding a
                    // field there therefore makes its name a split point too, even when
                    // AnalysisStrToBib has no branch for it.
                    System.Reflection.FieldInfo[] fis = typeAttribute.GetFields();
                    bool isNeedChange = true;
                    foreach (System.Reflection.FieldInfo fi in fis)
                    {
                        if (fi.FieldType == string.Empty.GetType() && tempStr == fi.GetValue(null).ToString())
                        {
                            isNeedChange = false;
                            break;
                        }
                    }
                    if (isNeedChange)
                    {
                        // A hyphen not preceded by a known tag becomes the placeholder. In "TI  -
                        // Growth - a study", only the first hyphen survives for the " - " split,
                        // and the title gets its inner hyphen back when the placeholder is
                        // restored.
                        strContent = strContent.Substring(0, end) + replaceStr + strContent.Substring(end + 1);
                    }
                }

            }
            return strContent;
        }

        #region IExport 成员

        public List<Ixririo.EvleVo.Model.Bibliography> Extractor(string context)
        {
            throw new NotImplementedException();
        }


        public bool Export(List<Bibliography> data, string filePath, bool isBorad)
        {
            throw new NotImplementedException();
        }

        #endregion
    }

    /// <summary>
    /// 英文参考文献文件(*.ris)属性
    /// </summary>
    public class RIS_Attribute
    {
        /// <summary>
        /// RIS Journal 期刊名
        /// </summary>
        public static string JF = "JF";

        /// <summary>
        /// Handled by the same branch as JF in AnalysisStrToBib.
        /// </summary>
        public static string JO = "JO";

        /// <summary>
        /// RIS Type
        /// </summary>
        public static string TY = "TY";

        /// <summary>
        /// Ris A1 - Primary Author
        /// </summary>
        public static string A1 = "A1";

        /// <summary>
        /// RIS A2 - Secondary Author
        /// </summary>
        public static string A2 = "A2";

        /// <summary>
        /// RIS A3 - Tertiary Author
        /// </summary>
        public static string A3 = "A3";
        /// <summary>
        /// RIS A4 - Quaternary Author
        /// </summary>
        public static string A4 = "A4";
        /// <summary>
        /// RIS AB - 摘要
        /// </summary>
        public static string AB = "AB";

        /// <summary>
        /// RIS AD - Author Address
        /// </summary>
        public static string AD = "AD";

        /// <summary>
        /// RIS AN - 数据库提供号
        /// </summary>
        public static string AN = "AN";

        /// <summary>
        /// RIS AU - Author 作者
        /// </summary>
        public static string AU = "AU";

        /// <summary>
        /// RIS C1 - 自定义字段
        /// </summary>
        public static string C1 = "C1";
        /// <summary>
        /// C1 to C8 have no branch in AnalysisStrToBib; they matter only to the reflection lookup
        /// in ChangeContentEqualMark, where they mark a preceding hyphen as a tag separator.
        /// </summary>
        public static string C2 = "C2";
        public static string C3 = "C3";
        public static string C4 = "C4";
        public static string C5 = "C5";
        public static string C6 = "C6";
        public static string C7 = "C7";
        public static string C8 = "C8";

        /// <summary>
        /// RIS CA - Caption
        /// </summary>
        public static string CA = "CA";

        /// <summary>
        /// RIS CN - Call Number
        /// </summary>
        public static string CN = "CN";

        /// <summary>
        /// RIS CY - Place Published
        /// </summary>
        public static string CY = "CY";

        /// <summary>
        /// RIS DA - Date
        /// </summary>
        public static string DA = "DA";

        /// <summary>
        /// RIS DB - Name of Database
        /// </summary>
        public static string DB = "DB";

        /// <summary>
        /// RIS DO - DOI
        /// </summary>
        public static string DO = "DO";

        /// <summary>
        /// RIS DP - Database Provider
        /// </summary>
        public static string DP = "DP";

        /// <summary>
        /// RIS EP - Ending Page
        /// </summary>
        public static string EP = "EP";

        /// <summary>
        /// RIS ET - Edition ,版本,有时会把翻译者给记录上去
        /// </summary>
        public static string ET = "ET";

        /// <summary>
        /// RIS IS - Issue
        /// </summary>
        public static string IS = "IS";

        /// <summary>
        /// RIS J2 - 取代的出版名称
        /// </summary>
        public static string J2 = "J2";

        /// <summary>
        /// RIS KW - 关键词
        /// </summary>
        public static string KW = "KW";

        /// <summary>
        /// RIS L1 - Link to PDF
        /// </summary>
        public static string L1 = "L1";

        /// <summary>
        /// RIS L4 - Link to Image for the bibliographic record
        /// </summary>
        public static string L4 = "L4";

        /// <summary>
        /// RIS LA - Language
        /// </summary>
        public static string LA = "LA";

        /// <summary>
        /// RIS LB - Label
        /// </summary>
        public static string LB = "LB";

        /// <summary>
        /// RIS M1 - Number (For books, this field is the standard book number (ISBN)
        /// </summary>
        public static string M1 = "M1";

        /// <summary>
        /// RIS M3 - Type of Work (DAB, Book, ARI)
        /// </summary>
        public static string M3 = "M3";

        /// <summary>
        /// RIS N1 - Notes
        /// </summary>
        public static string N1 = "N1";

        /// <summary>
        /// RIS N2 - Abstract
        /// </summary>
        public static string N2 = "N2";

        /// <summary>
        /// RIS NV - Place Published例如New York, for manuscripts
        /// </summary>
        public static string NV = "NV";

        /// <summary>
        /// RIS OP - Original Publication
        /// </summary>
        public static string OP = "OP";

        /// <summary>
        /// RIS PB - Publisher
        /// </summary>
        public static string PB = "PB";

        /// <summary>
        /// RIS PY - Date Year
        /// </summary>
        public static string PY = "PY";

        /// <summary>
        /// RIS RI - Reviewed item
        /// </summary>
        public static string RI = "RI";

        /// <summary>
        /// RIS RN - Research Notes
        /// </summary>
        public static string RN = "RN";

        /// <summary>
        /// RIS RP - Reprint Edition
        /// </summary>
        public static string RP = "RP";

        /// <summary>
        /// RIS SE - Section Number
        /// </summary>
        public static string SE = "SE";

        /// <summary>
        /// RIS SN - ISSN
        /// </summary>
        public static string SN = "SN";

        /// <summary>
        /// RIS SP - Start Page
        /// </summary>
        public static string SP = "SP";

        /// <summary>
        /// RIS ST - Short Title
        /// </summary>
        public static string ST = "ST";

        /// <summary>
        /// RIS T2 - 期刊名，对于Journal类型
        /// </summary>
        public static string T2 = "T2";

        /// <summary>
        /// RIS T3 - 对于Report类型，文章所属的系列
        /// </summary>
        public static string T3 = "T3";

        /// <summary>
        /// RIS TA - Translated Author
        /// </summary>
        public static string TA = "TA";

        /// <summary>
        /// RIS TI - 文章题目
        /// </summary>
        public static string TI = "TI";

        /// <summary>
        /// RIS T1 - 文章题目
        /// </summary>
        public static string T1 = "T1";

        /// <summary>
        /// RIS TT - Translated Title
        /// </summary>
        public static string TT = "TT";

        /// <summary>
        /// RIS UR - Url
        /// </summary>
        public static string UR = "UR";

        /// <summary>
        /// RIS VL - 卷号
        /// </summary>
        public static string VL = "VL";

        /// <summary>
        /// RIS Y1 - 日期或年份
        /// </summary>
        public static string Y1 = "Y1";

        /// <summary>
        /// RIS Y2 - Access Date
        /// </summary>
        public static string Y2 = "Y2";

        /// <summary>
        /// RIS ER
        /// </summary>
        public static string ER = "ER";

        /// <summary>
        /// RIS L2
        /// </summary>
        public static string L2 = "L2";

        /// <summary>
        /// Of BT to VO, only U1 and U2 have a branch in AnalysisStrToBib, and only for Report
        /// records; all of them still act as tag names for the split.
        /// </summary>
        public static string BT = "BT";
        public static string ID = "ID";
        public static string JA = "JA";
        public static string U2 = "U2";
        public static string U1 = "U1";
        public static string U5 = "U5";
        public static string VO = "VO";
    }

    /// <summary>
    /// Codes compared against the upper-cased first line of a TY value. Only JOUR, BOOK, CPAPER,
    /// RPRT, NEWS, THES, PAT, GEN, CHAP, CONF and STD are mapped. Any other code, STAND included,
    /// leaves the record as Standard. Unlike RIS_Attribute, this class is not read by reflection.
    /// </summary>
    public class RIS_Type
    {
        public static string ABST = "ABST";
        public static string ADVS = "ADVS";
        public static string AGGR = "AGGR";
        public static string ANCIENT = "ANCIENT";
        public static string ART = "ART";
        public static string BILL = "BILL";
        public static string BLOG = "BLOG";
        public static string BOOK = "BOOK";
        public static string CASE = "CASE";
        public static string CHAP = "CHAP";
        public static string CHART = "CHART";
        public static string CLSWK = "CLSWK";
        public static string COMP = "COMP";
        public static string CONF = "CONF";
        public static string CPAPER = "CPAPER";
        public static string CTLG = "CTLG";
        public static string DATA = "DATA";
        public static string DBASE = "DBASE";
        public static string DICT = "DICT";
        public static string EBOOK = "EBOOK";
        public static string ECHAP = "ECHAP";
        public static string EDBOOK = "EDBOOK";
        public static string EJOUR = "EJOUR";
        public static string ELEC = "ELEC";
        public static string ENCYC = "ENCYC";
        public static string EQUA = "EQUA";
        public static string FIGURE = "FIGURE";
        public static string GEN = "GEN";
        public static string GOVDOC = "GOVDOC";
        public static string GRANT = "GRANT";
        public static string HEAR = "HEAR";
        public static string ICOMM = "ICOMM";
        public static string INPR = "INPR";
        public static string JFULL = "JFULL";
        public static string JOUR = "JOUR";
        public static string LEGAL = "LEGAL";
        public static string MANSCPT = "MANSCPT";
        public static string MAP = "MAP";
        public static string MGZN = "MGZN";
        public static string MPCT = "MPCT";
        public static string MULTI = "MULTI";
        public static string MUSIC = "MUSIC";
        public static string NEWS = "NEWS";
        public static string PAMP = "PAMP";
        public static string PAT = "PAT";
        public static string PCOMM = "PCOMM";
        public static string RPRT = "RPRT";
        public static string SER = "SER";
        public static string SLIDE = "SLIDE";
        public static string SOUND = "SOUND";
        public static string STAND = "STAND";
        public static string STAT = "STAT";
        public static string THES = "THES";
        public static string UNPB = "UNPB";
        public static string VIDEO = "VIDEO";
        public static string STD = "STD";

    }
}
