/*
 * Parses EndNote-style tagged text into a list of Bibliography records. The text comes from a file
 * or is passed in directly. Import strips HTML line breaks, chooses a record separator, and splits
 * the text into records. It then cuts each record into "%"-tagged fields and hands each field to
 * AnalysisStrToBib, which fills one shared Bibliography and appends authors and keywords to two
 * strings passed by ref. When a record's fields are done, Import turns those strings into Authors
 * and Keywords. Several tags read b.Type, so their effect depends on %0 appearing earlier in the
 * record; the export and extractor members only throw NotSupportedException.
 */
using System;
using System.Collections.Generic;
using System.Text;
using EvleVo.KMS.Clients.Model;
using System.IO;
using Ixririo.EvleVo.Model;
using Bibliography = EvleVo.KMS.Clients.Model.Bibliography;


namespace EvleVo.KMS.Clients.ImportOrExport
{
    public class EndNoteFormat : IImport, IExport
    {
        /// <summary>The interface's text extractor is not offered by this format.</summary>
        System.Collections.Generic.List<Ixririo.EvleVo.Model.Bibliography> IImport.Extractor(string context)
        {
            throw new System.NotSupportedException();
        }
        /// <summary>This format is imported only.</summary>
        bool IExport.Export(System.Collections.Generic.List<global::EvleVo.KMS.Clients.Model.Bibliography> data, string filePath, bool isBorad)
        {
            throw new System.NotSupportedException();
        }
        /// <summary>
        /// Delegate type for a handler that receives a string by reference and may replace it in
        /// place.
        /// </summary>
        public delegate void ChangeStr(ref string s);
        /// <summary>
        /// 判断字符串是不是EndNote格式
        /// </summary>
        /// <param name="str">被检测的字符串</param>
        /// <returns>如果是EndNote格式返回真</returns>
        public static bool IsEndNoteFormat(string str)
        {
            // Passes if "%0" occurs anywhere in the text, not only at the start; text carrying
            // only other tags fails.
            bool r = true;
            if (str.IndexOf("%0") == -1)
            {
                r = false;
            }
            return r;
        }
        /// <summary>
        /// 导入EndNote格式文献信息
        /// </summary>
        /// <param name="filePath">文件路径</param>
        /// <param name="isClipboard">剪贴板</param>
        /// <param name="encoding">文件编码</param>
        /// <returns>返回文献列表，失败返回null</returns>
        public List<Bibliography> Import(string filePath, bool isClipboard, Encoding encoding)
        {
            // Any exception that escapes, such as a missing file, a null encoding or a null
            // clipboard text, makes Import return null, the same result as text that is not
            // EndNote.
            try
            {
                List<Bibliography> data = new List<Bibliography>();

                string str = string.Empty;
                //读取详细记录
                byte[] B;
                if (isClipboard)
                {
                    // In clipboard mode filePath holds the text itself rather than a path, and
                    // encoding is not used.
                    str = filePath;
                }
                else
                {
                    B = System.IO.File.ReadAllBytes(filePath);
                    str = encoding.GetString(B);
                }
                //去掉"<br>"
                str = str.Replace("<br />", "").Replace("<br/>", "").Replace("<br>", "").Replace("<br  />", "").Replace("<br   />", "");

                // The check runs after tag removal, so it looks at the cleaned text.
                if (!IsEndNoteFormat(str)) return null;


                // IsEndNoteFormat has passed, so a "%0" exists and the first '%' can be no later
                // than its '%'; therefore iPrecent + 1 is always inside the string.
                int iPrecent = str.IndexOf('%');  //字符%位置
                bool bStartsWithZero = false;   //第一个%后是0
                //部分测试数据格式不规范，在这里按%0重新整理每条记录
                if (str.Substring(iPrecent + 1, 1) == "0")  //对应%0的情况。
                {
                    bStartsWithZero = true;
                    {
                        // Each record is rebuilt to start with "%0" and end with "\r\n\r\n". For
                        // example "%0 Book\r\n%T A\r\n%0 Book\r\n%T B" becomes "%0 Book\r\n%T
                        // A\r\n\r\n\r\n%0 Book\r\n%T B\r\n\r\n". Any text before the first "%0"
                        // also gets a "%0" prefix.
                        string[] arr = str.Split(new string[] { "%0" }, StringSplitOptions.RemoveEmptyEntries);
                        StringBuilder sb = new StringBuilder();
                        foreach (string s in arr)
                        {
                            string sss = "%0" + s + "\r\n\r\n";
                            sb.Append(sss);
                        }
                        str = sb.ToString();

                    }
                }


                //处理换行符号
                string wrap = string.Empty; //换行符

                {
                    string[] arr = null;
                    // When one of these %W markers is present, the marker itself is both the
                    // record separator and the wrap. The marker text is removed by the split, so
                    // that field never reaches AnalysisStrToBib.
                    if (str.Contains("%W CNKI"))
                    {
                        wrap = "%W CNKI";
                        arr = str.Split(new string[] { wrap }, StringSplitOptions.RemoveEmptyEntries);
                    }
                    else if (str.Contains("%W 超星"))
                    {
                        wrap = "%W 超星";
                        arr = str.Split(new string[] { wrap }, StringSplitOptions.RemoveEmptyEntries);
                    }
                    else
                    {
                        //判断\r\n还是\n。
                        int crCount = str.Split(new string[] { "\r" }, StringSplitOptions.None).Length - 1;
                        int lfCount = str.Split(new string[] { "\n" }, StringSplitOptions.None).Length - 1;

                        wrap = crCount >= lfCount ? "\r\n" : "\n";
                        // Trim removes the wrap's characters and spaces one by one from both ends.
                        // With a "\n" wrap, a trailing '\r' is kept.
                        str = str.Trim((wrap + " ").ToCharArray());
                        if (!bStartsWithZero)
                        {
                            // Normally a blank line, which is two wraps, separates records.
                            arr = str.Split(new string[] { wrap + wrap }, StringSplitOptions.RemoveEmptyEntries);
                        }
                        else
                        {
                            // After the rebuild above, each record's own final break plus the
                            // added "\r\n\r\n" makes three breaks between records, so the split
                            // uses three wraps.
                            arr = str.Split(new string[] { wrap + wrap + wrap }, StringSplitOptions.RemoveEmptyEntries);
                        }
                        // If the second piece lacks "%0 ", the split fell inside a record. A "\n"
                        // wrap is retried as a blank "\r\n" line (double, even after a rebuild).
                        // Otherwise the whole text becomes a single record.
                        if (arr.Length > 1 && !arr[1].Contains("%0 "))  //第二段不以%0开头，说明按当前换行符分段有误
                        {
                            if (wrap != "\r\n")  //导出的文件是：\r\r\n,所以这儿要进行处理
                            {
                                wrap = "\r\n";
                                arr = str.Split(new string[] { wrap + wrap }, StringSplitOptions.RemoveEmptyEntries);
                            }
                            else
                            {
                                arr = new string[] { str };
                            }
                        }
                        else if (arr.Length == 1)
                        {
                            // A single piece that still holds more than one "%0 " is split again
                            // on blank "\r\n" lines.
                            if (str.Split(new string[] { "%0 " }, StringSplitOptions.RemoveEmptyEntries).Length > 1) //不止一个%0
                            {
                                wrap = "\r\n";
                                arr = str.Split(new string[] { wrap + wrap }, StringSplitOptions.RemoveEmptyEntries);
                            }
                        }
                    }



                    for (int j = 0; j < arr.Length; j++)
                    {
                        try
                        {
                            // The wrap prefix gives the first field the same wrap + "%" lead as
                            // the rest. For example "%0 Book\r\n%T A" becomes "\r\n%0 Book\r\n%T
                            // A", which splits into "0 Book" and "T A", each piece starting with
                            // its tag character.
                            string context = wrap + arr[j];

                            //分离出具体的项
                            string[] arr2 = context.Split(new string[] { wrap + "%" }, StringSplitOptions.RemoveEmptyEntries);

                            if (arr2.Length < 2)
                            {
                                // Fallback for fields not on separate lines: every wrap is deleted
                                // and the record is split on each '%'. A '%' inside a value also
                                // splits there.
                                context = arr[j].Replace(wrap, string.Empty);
                                arr2 = context.Split(new string[] { "%" }, StringSplitOptions.RemoveEmptyEntries);
                            }

                            //不足2个，认为是无效
                            if (arr2.Length < 2)
                            {
                                // A record with fewer than two pieces is dropped without adding
                                // anything to the list.
                                continue;
                            }

                            Bibliography b = new Bibliography();
                            // The Id is assigned before parsing so it can be passed to
                            // AuthorsDispost with the author text.
                            b.BibliographyId = Guid.NewGuid();

                            string aStr = string.Empty;
                            string kStr = string.Empty;

                            for (int i = 0; i < arr2.Length; i++)
                            {
                                // Fields are applied in their order in the record, and aStr and
                                // kStr build up across the calls; a later tag can overwrite what
                                // an earlier one set.
                                AnalysisStrToBib(arr2[i],b,ref aStr,ref kStr);
                            }

                            //处理作者,作者时使用“；”将当前作者与前面的作者分开
                            aStr = aStr.TrimEnd(';');
                            // Removing the trailing ';' stops the split below from adding an empty
                            // final keyword.
                            kStr = kStr.TrimEnd(';');
                            try
                            {
                                // If author parsing fails, only Authors becomes null and the
                                // record is still kept.
                                b.Authors = AuthorNameProcess.AuthorsDispost(aStr, b.BibliographyId);
                            }
                            catch
                            { b.Authors = null; }

                            //处理keywords
                            b.Keywords = kStr.Split(';');

                            //完成了，方法进行到这儿，只剩添加到集合
                            data.Add(b);



                        }
                        catch 
                        {
                            // If any field throws, for example a non-numeric %1, the record is
                            // replaced by a blank Bibliography with no Id, so it still takes a
                            // place in the list.
                            data.Add(new Bibliography());
                        }
                    }


                    return data;
                }
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// The first character of str is the tag and the trimmed rest is the value. Tags not listed
        /// below are ignored. Import never passes an empty piece, because its splits remove empty
        /// entries.
        /// </summary>
        public void AnalysisStrToBib(string str,Bibliography b,ref string aStr,ref string kStr)
        {
            string tag = str.Substring(0, 1);
            string content = str.Substring(1).Trim();
            switch (tag)
            {
                case "0":
                    // The type name must match exactly, including case; any other name, including
                    // an empty one, gives Other.
                    switch (content)
                    {
                        case "Book": //Book
                            b.Type = BibliographyType.Book;
                            break;
                        case "Book Section": //Book Section
                            b.Type = BibliographyType.Collection;
                            break;
                        case "Journal Article": //Journal Article
                            b.Type = BibliographyType.Journal;
                            break;
                        case "Conference Paper": //Conference Paper
                        case "Conference Proceedings": //Conference Proceedings
                            b.Type = BibliographyType.Conference;
                            break;
                        case "Thesis": //Thesis
                            b.Type = BibliographyType.Degree;
                            break;
                        case "Newspaper Article": //Newspaper Article
                            b.Type = BibliographyType.Newspaper;
                            break;
                        case "Report": //Report
                            b.Type = BibliographyType.Report;
                            break;
                        case "Standard":  //Standard
                        case "Legal Rule or Regulation":  //Legal Rule or Regulation
                            b.Type = BibliographyType.Standard;
                            break;
                        case "Patent":  //Patent
                            b.Type = BibliographyType.Patent;
                            break;
                        case "Ancient Text":  //Ancient Text
                            b.Type = BibliographyType.Ancient;
                            break;
                        case "Online Database": //"Online Database"
                        case "Aggregated Database"://"Aggregated Database"
                            b.Type = BibliographyType.Database;
                            break;
                        case "Computer Program": //"Computer Program"
                            b.Type = BibliographyType.Software;
                            break;
                        case "Electronic Article": //"Electronic Article"
                        case "Electronic Book": //"Electronic Book"
                        case "Web Page": //"Web Page"
                            b.Type = BibliographyType.WebPage;
                            break;
                        default:
                            b.Type = BibliographyType.Other;
                            break;
                    }
                    break;
                case "A": //作者信息
                    // Each author gets a ';' terminator, so "%A Li" then "%A Wang" builds
                    // "Li;Wang;".
                    aStr += content + ";";
                    break;
                case "B"://Bibliograhpy Title
                case "J":
                case "~":
                    // The first non-empty %B, %J or %~ becomes Media. A later one becomes MediaEn
                    // only when the title read so far is in the CT language system and the new
                    // value is not, so this depends on %T coming earlier.
                    if (string.IsNullOrEmpty(b.Media) && !string.IsNullOrEmpty(content))
                    {
                        b.Media = content;
                    }
                    else if (StringTool.GetLanguage(b.Title) == LanguageSystemEnum.CTSystem && StringTool.GetLanguage(content) == LanguageSystemEnum.NonCTStstem)
                    {
                        b.MediaEn = content;

                    }
                    break;
                case "C"://Cite of Publication
                    b.Place = content;
                    break;
                case "D"://date of Publication
                    {
                        DateTime outDate;
                        bool blnd;
                        // An unparseable date falls back to the first four digits found in the
                        // text. A value with no digits gives 0.
                        blnd = DateTime.TryParse(content, out outDate);
                        
                        if (blnd)
                        {
                            // A parsed date fills Year only when Year is unset or 0, but the
                            // fallback below overwrites Year in every case.
                            b.PrintDate = outDate;
                            if (!b.Year.HasValue || b.Year.Value == 0)
                            {
                                b.Year = b.PrintDate.Value.Year;
                            }
                        }
                        else
                        {
                            b.Year = GetNumberFromString(content);
                        }
                    }
                    break;
                case "Z":
                    // %Z replaces Media unconditionally, even one set by %B, %J or %~.
                    b.Media = content;
                    break;
                case "8"://Issue Date ?? (%8很多情况下就是一个大致年月)
                    try
                    {
                        DateTime outDate;
                        bool blnd;
                        // Unlike %D, an unparseable %8 value is ignored, with no fallback to
                        // digits, and leaves Year untouched.
                        blnd = DateTime.TryParse(content, out outDate);
                        if (blnd)
                        {
                            b.PrintDate = Convert.ToDateTime(outDate); //参见ENW_Export.html里“Field: 8,Citation example: 1994年06月01日 (已做更新)”
                            if (!b.Year.HasValue || b.Year.Value == 0)
                            {
                                b.Year = b.PrintDate.Value.Year;
                            }
                        }
                    }
                    catch
                    { }
                    break;
                case "9":
                    // %9 counts only after %0 has marked the record as a patent.
                    if (b.Type == BibliographyType.Patent)
                    {
                        b.Media = content;
                    }
                    break;

                case "E"://Duty Person    //在Endnote中此两项意义反转（在Word添加文献中没有编者选项）
                    b.DutyPerson = content;
                    break;

                case "G":
                    b.Language = content;
                    break;

                case "K": //keyword
                    // Keywords build up the same way as authors, each ending with ';'.
                    kStr += content + ";";
                    break;

                case "N":
                    // What %N holds depends on the type set so far: the issue for journals and
                    // Other, Media for newspapers, and otherwise the ISSN, but only if no ISSN is
                    // set yet.
                    if(b.Type==BibliographyType.Journal ||b.Type==BibliographyType.Other)
                    {
                        b.Issue = content;
                    }
                    else if (b.Type == BibliographyType.Newspaper)
                    {
                        b.Media = content;
                    }
                    else if (string.IsNullOrEmpty(b.ISSN))
                    {
                        b.ISSN = content;
                    }
                    break;

                case "P":
                    b.PageScope = content;
                    break;

                case "R":
                    b.DOI = content;
                    break;

                case "T":
                    b.Title = content;
                    break;

                case "U":
                    b.Url = content;
                    break;

                case "V":
                    // For standards the %V value goes to Media instead of Volume.
                    if (b.Type == BibliographyType.Standard)
                    {
                        b.Media=content;
                    }
                    else
                    {
                        b.Volume = content;
                    }
                    break;

                case "X":
                    b.Abstract = content;
                    break;

                case "@":
                    // %@ always overwrites ISSN, unlike the guarded write in %N.
                    b.ISSN = content;
                    break;
                case "[":
                    // Text that is not a date makes Convert.ToDateTime throw, and Import's
                    // per-record catch handles it; the %1 to %4 and %# conversions below behave
                    // the same way.
                    b.AccessedDate = Convert.ToDateTime(content);
                    break;
                case "1":
                    b.Custom1 = Convert.ToInt32(content);
                    break;
                case "2":
                    b.Custom2 = Convert.ToInt32(content);
                    break;
                case "3":
                    b.Custom3 = Convert.ToInt32(content);
                    break;
                case "4":
                    b.Custom4 = Convert.ToInt32(content);
                    break;
                case "#":
                    b.Custom5 = Convert.ToInt32(content);
                    break;
                case "I"://Publisher
                    {
                        // Full-width colons are normalised so both colon forms split alike. For a
                        // Book, "Beijing: Science Press" gives Place "Beijing" and Press "Science
                        // Press". For other types "Oxford: OUP" first sets Press to "Oxford", then
                        // overwrites it with "OUP". Parts after a second colon are ignored.
                        content = content.Replace("：", ":");
                        string[] publishers = content.Split(':');
                        if (!string.IsNullOrEmpty(publishers[0]))
                        {
                            switch (b.Type)
                            {
                                case BibliographyType.Book:
                                    b.Place = publishers[0].Trim();
                                    break;
                                case BibliographyType.Degree:
                                    b.Media = publishers[0].Trim();
                                    break;
                                default:
                                    b.Press = publishers[0].Trim();
                                    break;
                            }
                        }
                        //  publishers[0] == "" 时 publishers.Length 返回1
                        if (publishers.Length > 1 && !string.IsNullOrEmpty(publishers[1]))
                        {
                            // With no colon only the branch above runs, so the whole value lands
                            // in Place, Media or Press according to the type.
                            b.Press = publishers[1].Trim();
                        }
                        break;
                    }
                case "Y": //Series Editor
                    // %E and %Y both write DutyPerson, so whichever appears later in the record
                    // wins.
                    b.DutyPerson = content;
                    break;
            }
            return;
        }
        
        /// <summary>
        /// Collects at most the first four digits anywhere in the string. For example, "Spring
        /// 2003-04" gives 2003 and "Vol 12" gives 12; no digits at all gives 0.
        /// </summary>
        private int GetNumberFromString(string str)
        {
            string tempstr = string.Empty;
            for(int i=0;i<str.Length;i++)
            {
                char c = str[i];
                if(c>='0'&c<='9')
                {
                    tempstr = tempstr + c.ToString();
                }
                // Stopping at four digits keeps the value at or below 9999, so the Convert.ToInt32
                // below cannot overflow; digits need not be adjacent, since "1 2 3 4 5" gives
                // 1234.
                if(tempstr.Length>=4)
                {
                    break;
                }
            }
            return tempstr.Length == 0 ? 0 : Convert.ToInt32(tempstr);
        }

    }
}
