/*
 * Converts between RIS-style tagged text, with lines such as "TY  - JOUR" and "AU  - ...", and
 * Model.Bibliography objects, in both directions. A mapping file, Data\RefManager.xml under the
 * application startup folder, drives both directions: under its RefManager root, one element per
 * BibliographyType name holds a '|'-separated list of entries that pair a tag with a property name
 * through '*' characters. Import splits the text into records at each "TY  - ", normalizes each
 * record's lines, then uses that type's entries and reflection to set properties. Export walks the
 * same entries for each record's type, reads the properties by reflection and writes tagged lines,
 * closing each record with an ER line. Each call loads the mapping file again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml;
using System.IO;
using System.Text.RegularExpressions;
using System.Reflection;

namespace EvleVo.KMS.Clients.ImportOrExport
{
    /// <summary>
    /// RefManager格式导入导出
    /// </summary>
    public class RefManager : IImport, IExport
    {
        public RefManager() { }

        List<Ixririo.EvleVo.Model.Bibliography> IImport.Extractor(string context)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// 导入
        /// </summary>
        /// <param name="filePath"></param>
        /// <param name="isClipboard">是否来自剪贴板</param>
        /// <returns>文献集合</returns>
        public List<Model.Bibliography> Import(string filePath, bool isClipboard, System.Text.Encoding encoding)
        {
            // A load failure is only logged here. The first record then finds no type node,
            // InnerText throws, and the whole import returns null.
            XmlDocument xmlDoc = new XmlDocument();
            // With no resolver, the loader does not fetch external DTDs or entities that the
            // mapping file refers to.
            xmlDoc.XmlResolver = null;
            try
            {
                xmlDoc.Load(new DirectoryInfo(System.Windows.Forms.Application.StartupPath).FullName + @"\Data\RefManager.xml");
            }
            catch (Exception exp)
            {
                EventLogProcess.Write(exp);
            }
            string context = string.Empty;
            // When isClipboard is true, filePath carries the tagged text itself, not a path.
            if (isClipboard) context = filePath;
            else
            {
                // A missing file leaves context empty, so the method returns null instead of
                // throwing. The caller chooses the encoding used to read the file.
                if (File.Exists(filePath))
                {
                    StreamReader reader = new StreamReader(filePath, encoding);
                    context = reader.ReadToEnd();
                    reader.Close();
                }
            }
            // Callers get null, not an empty list, when there is nothing to parse.
            if (string.IsNullOrEmpty(context)) { return null; }
            // This catch turns any exception during parsing into a null result, which discards
            // records already built.
            try
            {
                List<Model.Bibliography> refList = new List<Model.Bibliography>();
                //属性便利
                PropertyInfo[] bibliographyProperty = typeof(Model.Bibliography).GetProperties();
                // Each piece is one record without its TY prefix. The empty piece before a leading
                // tag is skipped, but any other non-empty text before the first tag is also
                // treated as a record, and its type code usually falls to General.
                string[] stringSplit = Regex.Split(context, "TY  - ");
                // This is reassigned for each record from that record's type node.
                string[] paraDispost = null;
                for (int i = 0; i < stringSplit.Length; i++)
                {
                    if (!string.IsNullOrEmpty(stringSplit[i]))
                    {
                        //处理Bibliography基础信息
                        Model.Bibliography reference = new Model.Bibliography();
                        // The same id is later stamped on every Author built for this record.
                        reference.BibliographyId = Guid.NewGuid();   //准备原文献结合唯一标识
                        //Begin标识
                        string stringSpan = "TY  - " + stringSplit[i];

                        string bibliographyType = "";
                        // '.' stops at a line break, so the group holds the rest of the first
                        // line; Trim drops a trailing '\r'. For example, "TY  - jour\r\n" gives
                        // "jour", which ToUpper turns into JOUR and then Journal.
                        if (Regex.Match(stringSpan, "TY  - (.*)").Success)
                        {
                            bibliographyType = Regex.Match(stringSpan, "TY  - (.*)").Groups[1].Value.Trim();
                        }
                        Ixririo.EvleVo.Model.BibliographyType BibliographyType = Ixririo.EvleVo.Model.BibliographyType.General;
                        #region 根据***判断文献类型
                        // Codes compare without regard to case, and unknown or empty codes become
                        // General. Export's switch maps these types back to the same codes.
                        switch (bibliographyType.ToUpper())
                        {
                            case "GEN":
                                BibliographyType = Ixririo.EvleVo.Model.BibliographyType.General;
                                break;
                            case "JOUR":
                                BibliographyType = Ixririo.EvleVo.Model.BibliographyType.Journal;
                                break;
                            case "BOOK":
                                BibliographyType = Ixririo.EvleVo.Model.BibliographyType.Book;
                                break;
                            case "CONF":
                                BibliographyType = Ixririo.EvleVo.Model.BibliographyType.Conference;
                                break;
                            case "NEWS":
                                BibliographyType = Ixririo.EvleVo.Model.BibliographyType.Newspaper;
                                break;
                            case "RPRT":
                                BibliographyType = Ixririo.EvleVo.Model.BibliographyType.Report;
                                break;
                            case "CHAP":
                                BibliographyType = Ixririo.EvleVo.Model.BibliographyType.BookSection;
                                break;
                            case "THES":
                                BibliographyType = Ixririo.EvleVo.Model.BibliographyType.Degree;
                                break;
                            case "PAT":
                                BibliographyType = Ixririo.EvleVo.Model.BibliographyType.Patent;
                                break;
                            default:
                                BibliographyType = Ixririo.EvleVo.Model.BibliographyType.General;
                                break;
                        }
                        #endregion
                        //选择具体的文献类型
                        XmlNode node = xmlDoc.SelectSingleNode("RefManager/" + BibliographyType);
                        try
                        {
                            // Empty entries are dropped here, so entry positions count only
                            // non-empty entries.
                            paraDispost = node.InnerText.Trim().Split(new string[] { "|" }, StringSplitOptions.RemoveEmptyEntries);
                        }
                        catch (Exception)
                        {
                            return null;
                        }
                        reference.Type = BibliographyType;
                        //分行拆分
                        string[] stringLine = stringSpan.Split(new string[] { "\r\n", "\n" }, StringSplitOptions.RemoveEmptyEntries);
                        if (stringLine == null || stringLine.Length <= 0) return null;
                        string lineData = string.Empty;
                        //专门针对作者信息
                        string authorInfo = string.Empty;
                        string keyWord = string.Empty;
                        #region 页码信息处理
                        string strSP = string.Empty;
                        string strEP = string.Empty;
                        string pageScope = string.Empty;
                        #endregion
                        // strLine collects the normalized tag lines. lineData holds the tag line
                        // still being built, so continuation lines can be added to it before it is
                        // flushed.
                        List<string> strLine = new List<string>();
                        foreach (var line in stringLine)
                        {
                            // A tag line is two word characters, exactly two whitespace
                            // characters, then '-'. Each new tag line first flushes the pending
                            // one into strLine.
                            if (Regex.IsMatch(line, @"^\w{2}\s{2}-.*$"))
                            {
                                if (!string.IsNullOrEmpty(lineData))
                                    strLine.Add(lineData);
                                //预处理部分
                                if (Regex.IsMatch(line, @"^A[1U]\s{2}-.*$"))
                                {
                                    // Repeated A1 or AU lines are joined with a trailing ';' and later
                                    // emitted as one AU line. For example, "A1  - Li, M" and "A1
                                    // - Wu, J" give "AU  - Li, M;Wu, J;".
                                    authorInfo += line.Replace("A1  - ", "").Replace("AU  - ", "") + ";";
                                    // Clearing lineData keeps author lines from being flushed one
                                    // by one; all authors are added as one line after the loop.
                                    lineData = string.Empty;
                                    continue;
                                }
                                if (Regex.IsMatch(line, @"^KW\s{2}-.*$"))
                                {
                                    // Keyword lines are gathered the same way, so "KW  - a" and
                                    // "KW  - b" become "a;b;".
                                    keyWord += line.Replace("KW  - ", "") + ";";
                                    lineData = string.Empty;
                                    continue;
                                }
                                if (Regex.IsMatch(line, @"^T1\s{2}-.*$"))
                                {
                                    // T1 is renamed to TI but stays pending, so continuation lines
                                    // still join it. Y1 and JO below are handled the same way.
                                    lineData = line.Replace("T1  - ", "TI  - ");
                                    continue;
                                }
                                if (Regex.IsMatch(line, @"^Y1\s{2}-.*$"))
                                {
                                    lineData = line.Replace("Y1  - ", "PY  - ");
                                    continue;
                                }
                                if (Regex.IsMatch(line, @"^SP\s{2}-.*$"))
                                {
                                    // Start and end pages are only remembered here and are emitted
                                    // later as one combined SP line.
                                    strSP = line.Replace("SP  - ", "");
                                    lineData = string.Empty;
                                    continue;
                                }
                                if (Regex.IsMatch(line, @"^EP\s{2}-.*$"))
                                {
                                    strEP = line.Replace("EP  - ", "");
                                    lineData = string.Empty;
                                    continue;
                                }
                                if (Regex.IsMatch(line, @"^JO\s{2}-.*$"))
                                {
                                    lineData = line.Replace("JO  - ", "JF  - ");
                                    continue;
                                }
                                // Any other tag line is kept unchanged as the pending line.
                                lineData = line;
                            }
                            else
                            {
                                // A non-tag line is added to the pending field with a NewLine
                                // after it and no separator before it. So "TI  - Deep" followed by
                                // "learning" becomes "TI  - Deeplearning" plus a newline.
                                lineData = lineData + line + Environment.NewLine;
                            }
                        }
                        //页码信息处理
                        string pageTemp = string.Empty;
                        // Only a later tag line flushes lineData, so the record's final tag line,
                        // normally ER, never reaches strLine. The joined authors and keywords are
                        // added after the ordinary lines.
                        if (!string.IsNullOrEmpty(authorInfo)) strLine.Add("AU  - " + authorInfo);
                        if (!string.IsNullOrEmpty(keyWord)) strLine.Add("KW  - " + keyWord);
                        if (!string.IsNullOrEmpty(strSP))
                        {
                            pageTemp = strSP;
                        }
                        if (!string.IsNullOrEmpty(strEP))
                        {
                            pageTemp = pageTemp + "-" + strEP;
                        }
                        // SP 12 with EP 20 gives "12-20". EP 20 alone gives "-20", trimmed to
                        // "20". The result is stored under the SP tag.
                        if (!string.IsNullOrEmpty(pageTemp))
                        {
                            if (pageTemp.StartsWith("-"))
                            {
                                pageTemp = pageTemp.TrimStart('-');
                            }
                            strLine.Add("SP  - " + pageTemp);
                        }
                        //内循环参数
                        for (int j = 1; j < paraDispost.Length; j++)
                        {
                            if (paraDispost[j].Contains("*") && (!paraDispost[j].Contains("Type")))
                            {
                                // The key is the entry text before its first '*' plus one space.
                                // The first strLine line that contains the key anywhere supplies
                                // the value.
                                var key = paraDispost[j].Substring(0, paraDispost[j].IndexOf('*')) + " ";
                                var value = "";
                                foreach (var li in strLine)
                                {
                                    if (li.Contains(key))
                                    {
                                        value = li;
                                        break;
                                    }
                                }
                                if (!string.IsNullOrEmpty(value))
                                {
                                    // Every occurrence of the key is removed from that line, and
                                    // what remains is passed to the setters below.
                                    value = value.Replace(key, "");
                                    // The property text runs from the first '*' to the end. A
                                    // property matches when its name appears anywhere in that
                                    // text; the first match in GetProperties order wins, and every
                                    // branch then breaks, so each entry sets at most one property.
                                    var needBibProperty = paraDispost[j].Substring(paraDispost[j].IndexOf('*')).Trim();
                                    foreach (PropertyInfo info in bibliographyProperty)
                                    {
                                        if (needBibProperty.Contains(info.Name))
                                        {
                                            // Types are tested by their names, in this order:
                                            // string, DateTime, Int32, Author[]. A nullable
                                            // DateTime or int also qualifies, because its type
                                            // name contains the inner type's name.
                                            string propertyType = info.PropertyType.ToString();
                                            if (propertyType.Contains("String"))
                                            {
                                                if (propertyType.Contains("[]"))
                                                {
                                                    if (info.Name == "Keywords")
                                                    {
                                                        string[] keywords = Business.DataFormat.KeyWordDispose(value);
                                                        info.SetValue(reference, keywords, null);
                                                        break;
                                                    }
                                                    // Items separated by ";;" become separate elements:
                                                    // "a;;b" gives ["a","b"]. Otherwise the whole value,
                                                    // including any single ';', becomes a one-element
                                                    // array.
                                                    if (value.Contains(";;"))
                                                    {
                                                        string[] temp3 = value.Split(new string[] { ";;" }, StringSplitOptions.None);
                                                        info.SetValue(reference, temp3, null);
                                                        break;
                                                    }
                                                    string[] temp = new string[] { value };
                                                    info.SetValue(reference, temp, null);
                                                    break;
                                                }
                                                else
                                                {
                                                    // Issue, Volume and PageScope go through their
                                                    // DataFormat helpers first; other string properties
                                                    // are stored unchanged.
                                                    if (info.Name == "Issue")
                                                    {
                                                        value = Business.DataFormat.IssueDispose(value);
                                                    }
                                                    else if (info.Name == "Volume")
                                                    {
                                                        value = Business.DataFormat.VolumeDispose(value);
                                                    }
                                                    else if (info.Name == "PageScope")
                                                    {
                                                        value = Business.DataFormat.PageScopeDispose(value);
                                                    }
                                                    info.SetValue(reference, value, null);
                                                    break;
                                                }
                                            }
                                            if (propertyType.Contains("DateTime"))
                                            {
                                                // If the value cannot be parsed, pubDate keeps
                                                // DateTime's default, year 1, and the check below
                                                // then stores null.
                                                DateTime pubDate = new DateTime();
                                                try
                                                {
                                                    pubDate = DateTime.Parse(value);
                                                }
                                                catch (Exception exp)
                                                {
                                                    EventLogProcess.Write(exp);
                                                }
                                                //数据库支持的最小日期：1753年1月1日
                                                if (pubDate.Year < 1753)
                                                {
                                                    info.SetValue(reference, null, null);
                                                    break;
                                                }
                                                info.SetValue(reference, pubDate, null);
                                                break;
                                            }
                                            if (propertyType.Contains("Int32"))
                                            {
                                                // Version is converted by VersionDispose and other
                                                // ints by int.Parse. Any failure stores 0.
                                                var iii = 0;
                                                try
                                                {
                                                    if (info.Name == "Version")
                                                    {
                                                        iii = Business.DataFormat.VersionDispose(value);
                                                    }
                                                    else
                                                    {
                                                        iii = int.Parse(value);
                                                    }
                                                }
                                                catch { iii = 0; }
                                                info.SetValue(reference, iii, null);
                                                break;
                                            }
                                            // The authors are built from authorInfo, the joined
                                            // A1/AU text gathered in the line loop.
                                            if (propertyType.Contains("Author[]") && info.Name.Contains("Authors"))
                                            {
                                                var authorStr = value;
                                                // Uses the joined A1/AU text, not the matched line's
                                                // value. The matched value is only the fallback name
                                                // when AuthorsDispost returns null or an empty
                                                // array.
                                                var authors = AuthorNameProcess.AuthorsDispost(authorInfo, reference.BibliographyId);
                                                // For both a null and an empty result, the single
                                                // fallback author gets a fresh AuthorId and this
                                                // record's BibliographyId.
                                                if (authors == null)
                                                {
                                                    Ixririo.EvleVo.Model.Author theAu = new Ixririo.EvleVo.Model.Author();
                                                    theAu.AuthorId = Guid.NewGuid();
                                                    theAu.BibliographyId = reference.BibliographyId;
                                                    theAu.FullName = authorStr;
                                                    authors = new Ixririo.EvleVo.Model.Author[] { theAu };
                                                }
                                                else if (authors.Length == 0)
                                                {
                                                    Ixririo.EvleVo.Model.Author theAu = new Ixririo.EvleVo.Model.Author();
                                                    theAu.AuthorId = Guid.NewGuid();
                                                    theAu.BibliographyId = reference.BibliographyId;
                                                    theAu.FullName = authorStr;
                                                    authors = new Ixririo.EvleVo.Model.Author[] { theAu };
                                                }
                                                info.SetValue(reference, authors, null);
                                                break;
                                            }
                                            // A property of any other type still counts as the
                                            // match but is left unset, and this break ends the
                                            // search for this entry.
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                        // The record is added even when none of its properties could be set.
                        refList.Add(reference);
                    }
                }
                return refList;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// 导出
        /// </summary>
        /// <param name="data">文献集合</param>
        /// <param name="filePath">路径</param>
        /// <param name="isBoard">是否保存到剪贴板</param>
        /// <returns></returns>
        public bool Export(System.Collections.Generic.List<Model.Bibliography> data, string filePath, bool isBoard)
        {
            // Any exception makes Export return false: a missing mapping file, a missing General
            // element, clipboard or file errors. The output is written only after every record has
            // been built.
            try
            {
                #region 对外可访问的格式化配置文件信息
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.XmlResolver = null;
                xmlDoc.Load(new DirectoryInfo(System.Windows.Forms.Application.StartupPath).FullName + @"\Data\RefManager.xml");
                #endregion
                string[] paraDispose = null;
                //从Bibliography类获取指定属性
                PropertyInfo[] bibliographyProp = typeof(Model.Bibliography).GetProperties();
                StringBuilder sb = new StringBuilder();
                foreach (Model.Bibliography bib in data)
                {
                    // A type with no element of its own throws at InnerText, and the catch falls
                    // back to the General element.
                    XmlNode node = xmlDoc.SelectSingleNode("RefManager/" + bib.Type);
                    try
                    {
                        // Empty entries are kept here and skipped in the loop. Unlike import,
                        // entry 0 is used, and lines follow the mapping's entry order.
                        paraDispose = node.InnerText.Trim().Split('|');
                    }
                    catch
                    {
                        node = xmlDoc.SelectSingleNode("RefManager/General");
                        paraDispose = node.InnerText.Trim().Split('|');
                    }
                    for (int i = 0; i < paraDispose.Length; i++)
                    {
                        if (!string.IsNullOrEmpty(paraDispose[i]))
                        {
                            // The property name is the text after the last '*', or the whole entry
                            // when it has no '*'. The comparison ignores case.
                            string bibliographyProperty = paraDispose[i].Substring(paraDispose[i].LastIndexOf('*') + 1);
                            foreach (PropertyInfo info in bibliographyProp)
                            {
                                if (bibliographyProperty.ToLower().Equals(info.Name.ToLower()))
                                {
                                    var value = info.GetValue(bib, null);
                                    // A null property produces no line.
                                    if (value == null) break;
                                    // Non-empty FullNames are joined with ';' and the final ';' is
                                    // removed, so "Li, M" and "Wu, J" give "Li, M;Wu, J" on one
                                    // line. Import accepts this on one AU line as well as on
                                    // repeated A1 lines.
                                    if (value is Ixririo.EvleVo.Model.Author[])
                                    {
                                        string temp = "";
                                        Ixririo.EvleVo.Model.Author[] authors = value as Ixririo.EvleVo.Model.Author[];
                                        if (authors == null || authors.Length <= 0) break;
                                        for (int index = 0; index < authors.Length; index++)
                                        {
                                            Ixririo.EvleVo.Model.Author author = authors[index];
                                            if (!string.IsNullOrEmpty(author.FullName))
                                            {
                                                //允许空格
                                                temp = temp + author.FullName + ";";
                                            }
                                        }
                                        if (temp.EndsWith(";")) temp = temp.TrimEnd(';');
                                        if (string.IsNullOrEmpty(temp)) break;
                                        // The line is the entry text with the property name
                                        // replaced by the value. Replace is case-sensitive, so the
                                        // entry must spell the name exactly as the property does.
                                        sb.Append(paraDispose[i].Replace(info.Name, temp) + Environment.NewLine);
                                        break;
                                    }
                                    // List<Guid> properties never produce a line.
                                    if (!(value is List<Guid>))
                                    {
                                        // This switch maps types back to the codes that import's
                                        // switch reads.
                                        if (value is Ixririo.EvleVo.Model.BibliographyType)
                                        {
                                            string temp = "";
                                            switch (bib.Type)
                                            {
                                                case Ixririo.EvleVo.Model.BibliographyType.General:
                                                    temp = "GEN";
                                                    break;
                                                case Ixririo.EvleVo.Model.BibliographyType.Journal:
                                                    temp = "JOUR";
                                                    break;
                                                case Ixririo.EvleVo.Model.BibliographyType.Book:
                                                    temp = "BOOK";
                                                    break;
                                                case Ixririo.EvleVo.Model.BibliographyType.Conference:
                                                    temp = "CONF";
                                                    break;
                                                case Ixririo.EvleVo.Model.BibliographyType.Report:
                                                    temp = "RPRT";
                                                    break;
                                                case Ixririo.EvleVo.Model.BibliographyType.Newspaper:
                                                    temp = "NEWS";
                                                    break;
                                                case Ixririo.EvleVo.Model.BibliographyType.BookSection:
                                                    temp = "CHAP";
                                                    break;
                                                case Ixririo.EvleVo.Model.BibliographyType.Degree:
                                                    temp = "THES";
                                                    break;
                                                case Ixririo.EvleVo.Model.BibliographyType.Patent:
                                                    temp = "PAT";
                                                    break;
                                                default:
                                                    temp = "GEN";
                                                    break;
                                            }
                                            sb.Append(paraDispose[i].Replace(info.Name, temp));
                                            sb.Append(Environment.NewLine);
                                            break;
                                        }
                                        // Each non-empty item is followed by ';', and the final
                                        // one is kept: ["a","b"] gives "a;b;". If every item is
                                        // empty, no line is written.
                                        if (value is string[])
                                        {
                                            string temp = string.Empty;
                                            string[] strs = value as string[];
                                            foreach (string str in strs)
                                            {
                                                if (!string.IsNullOrEmpty(str))
                                                {
                                                    temp = temp + str + ";";
                                                }
                                            }
                                            if (string.IsNullOrEmpty(temp)) break;
                                            sb.Append(paraDispose[i].Replace(info.Name, temp));
                                            sb.Append(Environment.NewLine);
                                            break;
                                        }
                                        // Values whose text is empty produce no line.
                                        if (string.IsNullOrEmpty(value.ToString())) break;
                                        // PageScope ignores its entry text and always writes SP/EP
                                        // lines. "12-20" gives "SP**-*12" and "EP**-*20", which
                                        // become "SP  - 12" and "EP  - 20". SP takes the text
                                        // before the first '-' and EP the text after the last '-';
                                        // "12-" writes only SP, and a value without '-' is written
                                        // whole as SP.
                                        if (info.Name == "PageScope")
                                        {
                                            if (value.ToString().Contains("-"))
                                            {
                                                sb.Append("SP**-*" + value.ToString().Substring(0, value.ToString().IndexOf('-')));
                                                sb.Append(Environment.NewLine);
                                                if (value.ToString().Length > (value.ToString().LastIndexOf('-') + 1))
                                                {
                                                    sb.Append("EP**-*" + value.ToString().Substring(value.ToString().LastIndexOf('-') + 1));
                                                }
                                            }
                                            else
                                            {
                                                sb.Append("SP**-*" + value.ToString());
                                            }
                                        }
                                        else
                                        {
                                            // Numbers and dates are written with ToString(), so
                                            // their format follows the current culture.
                                            sb.Append(paraDispose[i].Replace(info.Name, value.ToString()));
                                        }
                                        sb.Append(Environment.NewLine);
                                        break;
                                    }
                                }
                            }
                        }
                    }
                    // Each record ends with an ER line followed by a blank line.
                    sb.Append("ER**-" + Environment.NewLine + Environment.NewLine);
                }
                // Every '*' in the built text becomes a space, including any inside field values.
                // This is what turns "**-*" into the "  - " separator.
                string stream = sb.ToString().Replace('*', ' ');
                if (isBoard)
                {
                    // WinForms clipboard access needs an STA thread; on any other thread the
                    // exception is caught and Export returns false.
                    System.Windows.Forms.Clipboard.SetDataObject(stream);
                }
                else
                {
                    // An existing file is overwritten. Encoding.UTF8 writes a UTF-8 byte order
                    // mark at the start.
                    StreamWriter sw = new StreamWriter(filePath, false, Encoding.UTF8);
                    sw.Write(stream);
                    sw.Close();
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
