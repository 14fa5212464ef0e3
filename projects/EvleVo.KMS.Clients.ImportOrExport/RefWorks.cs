/*
 * Converts between RefWorks tagged text and Bibliography objects in both directions. An XML
 * mapping drives the work: for each bibliography type it lists '|'-separated entries, each a
 * two-character tag, an asterisk and a Bibliography property name. Import splits the text into
 * records at each RT line, maps the RT label to a BibliographyType, and renames or gathers some
 * tags into a list of tag lines. It then fills properties by reflection from that type's mapping
 * entries. Export walks the same mapping for each record's type, reads the named properties by
 * reflection and writes one tag line per non-empty value. IsRefworks is a quick content check for
 * this format.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using System.Xml;
using System.Reflection;
using EvleVo.KMS.Clients.Model;
using Ixririo.EvleVo.Model;
using EvleVo.KMS.Clients.Business;
using EvleVo.KMS.Clients.Resources;
using Bibliography = EvleVo.KMS.Clients.Model.Bibliography;

namespace EvleVo.KMS.Clients.ImportOrExport
{
    /// <summary>
    /// Holds no fields; each Import or Export call loads its own mapping document, so the calls
    /// need no particular order.
    /// </summary>
    public class RefWorks : IImport, IExport
    {
        /// <summary>The interface's text extractor is not offered by this format.</summary>
        System.Collections.Generic.List<Ixririo.EvleVo.Model.Bibliography> IImport.Extractor(string context)
        {
            throw new System.NotSupportedException();
        }
        #region 匯出
        
        /// <summary>
        /// 匯入檔案
        /// </summary>
        /// <param name="filePath">路径或者剪贴板内容</param>
        /// <param name="isClipboard">是否剪贴板</param>
        /// <returns></returns>
        public List<Bibliography> Import(string filePath, bool isClipboard, Encoding encoding)
        {
            //设置为XML路径
            XmlDocument xmlDocument = new XmlDocument();
            // With XmlResolver set to null, the mapping is parsed without resolving any external
            // references.
            xmlDocument.XmlResolver = null;
            string refWortXml;
            try
            {
                refWortXml = global::EvleVo.KMS.Clients.Resources.Resources.RefWorks;
                if (!string.IsNullOrEmpty(refWortXml))
                {
                    xmlDocument.LoadXml(refWortXml);
                }
                else
                {
                    xmlDocument.Load(new DirectoryInfo(System.Windows.Forms.Application.StartupPath).FullName + "\\Data\\RefWorks.xml");
                }

            }
            catch (Exception ex)
            {
                // A load failure is only logged. The document then stays empty, the later
                // SelectSingleNode returns null, the InnerText access throws and Import returns
                // null at the first typed record.
                EventLogProcess.Write(ex);
            }
            //获取内容
            string content = string.Empty;
            // With isClipboard the filePath argument is itself the text to parse; otherwise a
            // missing file leaves content empty and the method returns null.
            if (isClipboard)//剪贴板
                content = filePath;
            else if (System.IO.File.Exists(filePath))
            {
                // The caller's encoding decides how the file bytes are decoded.
                StreamReader streamReader = new StreamReader(filePath, encoding);
                content = streamReader.ReadToEnd();
                streamReader.Close();
            }

            if (string.IsNullOrEmpty(content))
                return null;
            try
            {
                //书目集合
                List<Bibliography> result = new List<Bibliography>();
                // Properties are fetched once and reused for every record when matching mapping
                // names to Bibliography members.
                PropertyInfo[] properties = typeof(Bibliography).GetProperties();
                //分割每条数据
                string[] partition = Regex.Split(content, @"[\r\n]+RT ");
                // Holds the current type's mapping entries; it is reassigned for each typed record
                // before use.
                string[] dataStandards = null;
                // The split cuts where one or more line breaks are followed by 'RT ', consuming
                // both, so each piece is one record. For example 'RT Book, Whole\nT1 A\nRT
                // Report\nT1 B' becomes 'RT Book, Whole\nT1 A' and 'Report\nT1 B'.
                for (int i = 0; i < partition.Length; i++)
                {
                    if (!string.IsNullOrEmpty(partition[i]))
                    {
                        Bibliography bibliography = new Bibliography();
                        // The Guid is set before any field is parsed because each Author built
                        // later is linked to it.
                        bibliography.BibliographyId = Guid.NewGuid();
                        //省略RT 的重新补上
                        string data = string.Empty;
                        // Pieces after the first lost 'RT ' in the split, so it is added back; the
                        // first piece keeps it when the content starts with it.
                        if (!partition[i].StartsWith("RT "))
                            data = "RT " + partition[i];
                        else
                            data = partition[i];
                        //文件类型
                        string fileType = "";
                        // Because '.' stops at a line break, the group holds only the rest of the
                        // RT line, e.g. 'Journal Article' from 'RT Journal Article'.
                        if (Regex.Match(data, "RT (.*)").Success)
                        {
                            fileType = Regex.Match(data, "RT (.*)").Groups[1].Value.Trim();
                        }
                        //书目类型
                        BibliographyType bibliographyType = BibliographyType.General;
                     
                        // A record without a type label is skipped entirely and never added to the
                        // result.
                        if (!string.IsNullOrEmpty(fileType))
                        {
                            // Labels are compared in upper case, so 'Journal Article' and 'JOURNAL
                            // ARTICLE' both give Journal; any unlisted label falls to General.
                            switch (fileType.ToUpper())
                            {
                                case "GENERIC":
                                    bibliographyType = BibliographyType.General;
                                    break;
                                case "JOURNAL ARTICLE":
                                case "JOURNAL":
                                    bibliographyType = BibliographyType.Journal;
                                    break;
                                case "BOOK, WHOLE":
                                    bibliographyType = BibliographyType.Book;
                                    break;

                                case "NEWSPAPER ARTICLE":
                                    bibliographyType = BibliographyType.Newspaper;
                                    break;
                                case "REPORT":
                                    bibliographyType = BibliographyType.Report;
                                    break;
                                case "BOOK, SECTION":
                                case "CHAP":
                                    bibliographyType = BibliographyType.Collection;
                                    break;
                                case "DISSERTATION/THESIS":
                                case "DISSERTATION":
                                case "THESIS":
                                    bibliographyType = BibliographyType.Degree;
                                    break;
                                case "CONFERENCE PROCEEDING":
                                    bibliographyType = BibliographyType.Conference;
                                    break;
                                case "PATENT":
                                    bibliographyType = BibliographyType.Patent;
                                    break;
                                case "COMPUTER PROGRAM":
                                    bibliographyType = BibliographyType.Software;
                                    break;
                                case "LAWS/STATUTES":
                                case "UNUSED 1":
                                case "STANDARD":
                                    bibliographyType = BibliographyType.Law;
                                    break;
                                default:
                                    bibliographyType = BibliographyType.General;
                                    break;
                            }

                            // The enum name selects the mapping node, e.g. Journal reads
                            // RefWorks/Journal. A missing node gives null, the InnerText access
                            // throws, and the whole import returns null rather than skipping that
                            // record.
                            XmlNode xmlNode = xmlDocument.SelectSingleNode(@"RefWorks/" + bibliographyType.ToString());
                            try
                            {
                                // Empty pieces are dropped, so doubled or trailing separators add
                                // no entries.
                                dataStandards = xmlNode.InnerText.Trim().Split(new string[] { "|" }, StringSplitOptions.RemoveEmptyEntries);
                            }
                            catch
                            {
                                return null;
                            }
                            bibliography.Type = bibliographyType;

                            //data为每个RT下的所有文献资讯
                            string[] values = data.Split(new string[] { "\r\n", "\n" }, StringSplitOptions.RemoveEmptyEntries);
                            // The record is split on CRLF or LF with empty lines removed. Since
                            // data always begins with 'RT ', at least one line remains.
                            if (values == null || values.Length <= 0)
                            {
                                return null;
                            }
                            // value holds the last tag line kept for field lookup, so continuation
                            // lines can be joined to it. author, organization and jurisdiction
                            // gather repeated A1, AD and K1 lines, and sList collects the kept or
                            // renamed tag lines.
                            string value = string.Empty;
                            string author = string.Empty;
                            string organization = string.Empty;
                            string jurisdiction = string.Empty;
                            List<string> sList = new List<string>();
                            
                            //某个文件类型下的每一行数据 AU|Ａ１|作者
                            for (int j = 0; j < values.Length; j++)
                            {
                                // A tag line is an upper-case letter, then an upper-case letter or
                                // digit, then whitespace, e.g. 'T1 Title'; any other line is
                                // treated as a continuation.
                                string inner = values[j];
                                //检验是否有换行符 如果有继续累加 如果没有直接执行
                                if (Regex.IsMatch(inner, @"^[A-Z]{1}[A-Z0-9]{1}\s{1}.*$"))
                                {
                                    // Each A1 line adds one name and a ';', e.g. 'A1 Smith, J.'
                                    // and 'A1 Doe, A.' give 'Smith, J.;Doe, A.;'. Clearing value
                                    // means text on continuation lines after an A1 line is not
                                    // kept.
                                    if (Regex.IsMatch(inner, @"^A1\s{1}.*$"))
                                    {
                                        author += inner.Replace("A1 ", "") + ";";
                                        value = string.Empty;
                                    }
                                    else if (Regex.IsMatch(inner, @"^A2\s{1}.*$") && bibliographyType == BibliographyType.Patent)
                                    {
                                        // For patents an A2 line replaces every name gathered so
                                        // far instead of adding to them.
                                        author = inner.Replace("A2 ", "") + ";";
                                        value = string.Empty;
                                    }
                                    else if (Regex.IsMatch(inner, @"^K1\s{1}.*$"))
                                    {
                                        // K1 lines are gathered the same way and emitted as one K1
                                        // line after the loop.
                                        jurisdiction += inner.Replace("K1 ", "") + ";";
                                        value = string.Empty;
                                    }
                                    else if (Regex.IsMatch(inner, @"^LK\s{1}.*$"))
                                    {
                                        // LK is renamed to UL here and OP to SP below, so these
                                        // values are looked up under the UL and SP tags.
                                        value = inner.Replace("LK ", "UL ");
                                    }
                                    else if (Regex.IsMatch(inner, @"^OP\s{1}.*$"))
                                    {
                                        value = inner.Replace("OP ", "SP ");
                                    }
                                    else if (Regex.IsMatch(inner, @"^FD\s{1}.*$"))
                                    {
                                        value = inner;
                                    }
                                    else if (Regex.IsMatch(inner, @"^CL\s{1}.*$"))
                                    {
                                        //属性为空时替换
                                        if (string.IsNullOrEmpty(bibliography.Media))
                                        {
                                            // CL is looked up as JF only while Media is still
                                            // empty; once an earlier JF line has set Media, the CL
                                            // line is not kept.
                                            value = inner.Replace("CL ", "JF ");
                                        }
                                        else
                                        {
                                            value = string.Empty;
                                        }
                                    }
                                    else if (Regex.IsMatch(inner, @"^A3\s{1}.*$"))
                                    {
                                        value = inner;
                                    }
                                    else if (Regex.IsMatch(inner, @"^NO\s{1}.*$"))
                                    {
                                        if (bibliographyType == BibliographyType.Law)
                                        {
                                            // Only Law records have NO looked up as ID.
                                            value = inner.Replace("NO ", "ID ");
                                        }
                                    }
                                    else if (Regex.IsMatch(inner, @"^AD\s{1}.*$"))
                                    {
                                        if (bibliographyType == BibliographyType.Newspaper)
                                        {
                                            // In Newspaper records AD holds the value looked up as
                                            // JF. In other types it adds one organization, later
                                            // matched to authors by position.
                                            value = inner.Replace("AD ", "JF ");
                                        }
                                        else
                                        {
                                            organization += inner.Replace("AD ", "") + ";";
                                            value = string.Empty;
                                        }
                                        
                                    }
                                    else if (Regex.IsMatch(inner, @"^JF\s{1}.*$"))
                                    {
                                        // The named group captures everything after 'JF '. A
                                        // non-empty name goes to Media if
                                        // DataFormat.IsChineseCharacters accepts it, otherwise to
                                        // MediaEn, and the line is not kept in sList.
                                        string content2 = Regex.Match(inner, @"^JF\s{1}(?<JournalName>.*$)").Groups["JournalName"].Value;
                                        if (string.IsNullOrEmpty(content2))
                                        {
                                            value = inner;
                                        }
                                        else
                                        {
                                            if (DataFormat.IsChineseCharacters(content2))
                                            {
                                                bibliography.Media = content2;
                                            }
                                            else
                                            {
                                                bibliography.MediaEn = content2;
                                            }
                                            value = string.Empty;
                                        }
                                    }
                                    else if (Regex.IsMatch(inner, @"^JO\s{1}.*$")
                                        && !xmlNode.InnerText.Trim().Contains("JO")
                                        && IsReplace(values, "^JF\\s{1}.*$"))
                                    {
                                        // JO is looked up as JF only when the type's mapping text
                                        // contains no 'JO' at all and the record also has a JF
                                        // line somewhere, as IsReplace checks over all lines.
                                        value = inner.Replace("JO ", "JF ");
                                    }
                                    else
                                    {
                                        // Any other tag line is kept unchanged.
                                        value = inner;
                                    }
                                    // An empty value, as left by A1, K1, organization AD or JF
                                    // lines, adds nothing.
                                    if (!string.IsNullOrEmpty(value))
                                    {
                                        sList.Add(value);
                                    }
                                }
                                else if (!string.IsNullOrEmpty(value))
                                {
                                    // A continuation line is joined to the value of the line it
                                    // follows, which is the last entry added to sList.
                                    value += Environment.NewLine + inner;
                                    // For example, 'AB First' followed by 'second' gives 'AB
                                    // First', a line break and 'second' as one sList entry.
                                    // Joining happens only while value is non-empty.
                                    sList[sList.Count - 1] = value;
                                }

                                #region 最后一行

                                // On the record's final line the current value is added once more
                                // if it starts with a tag. The field lookup below stops at the
                                // first entry with a matching tag, so the repeated entry does not
                                // change the result.
                                if (Regex.IsMatch(value.Replace(Environment.NewLine, ""), @"^[A-Z]{1}[A-Z0-9]{1}\s{1}.*$") && j == (values.Length - 1))
                                {
                                    if (!string.IsNullOrEmpty(value))
                                    {
                                        sList.Add(value);
                                    }
                                }
                                #endregion
                            }
                            // The gathered names and K1 values are appended last as single tag
                            // lines, e.g. 'A1 Smith, J.;Doe, A.;', so the mapping lookup finds
                            // them like any other line.
                            if (!string.IsNullOrEmpty(author))
                            {
                                sList.Add("A1 " + author);
                            }
                            if (!string.IsNullOrEmpty(jurisdiction))
                            {
                                sList.Add("K1 " + jurisdiction);
                            }
                            // Entries are read from index 1, so the node's first entry is never
                            // used here. Entries without '*' or containing 'Type' are skipped,
                            // because the type was already set from the RT line.
                            for (int k = 1; k < dataStandards.Length; k++)
                            {
                                if (dataStandards[k].Contains("*") && !dataStandards[k].Contains("Type"))
                                {
                                    //记录原数据
                                    string des = dataStandards[k].Substring(0, dataStandards[k].IndexOf('*'));
                                    //获取实际的值
                                    string parseStr = "";
                                    foreach (var item in sList)
                                    {
                                        // Only the first sList entry whose first two characters
                                        // equal the tag is used; later lines with the same tag are
                                        // ignored.
                                        string temp = item.Substring(0, 2);
                                        if (temp == des)
                                        {
                                            parseStr = item;
                                            break;
                                        }
                                    }
                                    if (!string.IsNullOrEmpty(parseStr))
                                    {
                                        // The leading tag is removed and the remainder is trimmed.
                                        string parseData = parseStr.Substring(des.Length).Trim();
                                        // Whatever follows the '*' is the property name, compared
                                        // exactly with each Bibliography property name.
                                        string proName = dataStandards[k].Substring(dataStandards[k].IndexOf('*') + 1).Trim();
                                        foreach (PropertyInfo pro in properties)
                                        {
                                            if (proName == pro.Name)
                                            {
                                                string tempPro = pro.PropertyType.ToString();
                                                // Type names are compared as text: both
                                                // 'System.String' and 'System.String[]' contain
                                                // 'String', so the array case is checked first.
                                                if (tempPro.Contains("String"))
                                                {
                                                    if (tempPro.Contains("[]"))
                                                    {
                                                        // Keywords go through KeyWordDispose; other
                                                        // string-array properties are split on ';;'.
                                                        if (pro.Name == "Keywords")
                                                        {
                                                            string[] str = parseData.KeyWordDispose();
                                                            pro.SetValue(bibliography, str, null);
                                                            break;
                                                        }
                                                        else
                                                        {
                                                            string[] str = parseData.Split(new string[] { ";;" }, StringSplitOptions.None);
                                                            pro.SetValue(bibliography, str, null);
                                                            break;
                                                        }
                                                    }

                                                    // Issue, Volume and PageScope are normalized by
                                                    // their extension methods before being stored; other
                                                    // strings are stored as trimmed.
                                                    if (pro.Name == "Issue")
                                                    {
                                                        parseData = parseData.IssueDispose();
                                                    }
                                                    else if (pro.Name == "Volume")
                                                    {
                                                        parseData = parseData.VolumeDispose();
                                                    }
                                                    else if (pro.Name == "PageScope")
                                                    {
                                                        parseData = parseData.PageScopeDispose();
                                                    }
                                                    pro.SetValue(bibliography, parseData, null);
                                                    break;
                                                }
                                                else if (tempPro.Contains("DateTime"))
                                                {
                                                    DateTime dateTime = new DateTime();
                                                    try
                                                    {
                                                        // A parse failure is logged and leaves the default
                                                        // DateTime, whose year is 1, so the check below
                                                        // stores null. Any other date before 1753 is stored
                                                        // as null as well.
                                                        dateTime = DateTime.Parse(parseData);
                                                    }
                                                    catch (Exception ex)
                                                    {
                                                        EventLogProcess.Write(ex);
                                                    }
                                                    if (dateTime.Year < 1753)
                                                    {
                                                        pro.SetValue(bibliography, null, null);
                                                        break;
                                                    }
                                                    pro.SetValue(bibliography, dateTime, null);
                                                    break;
                                                }
                                                else if (tempPro.Contains("Int32"))
                                                {
                                                    // Version uses VersionDispose and other integers use
                                                    // int.Parse; any failure stores 0.
                                                    int m = 0;
                                                    try
                                                    {
                                                        if (pro.Name == "Version")
                                                        {
                                                            m = parseData.VersionDispose();
                                                        }
                                                        else
                                                        {
                                                            m = int.Parse(parseData);
                                                        }
                                                    }
                                                    catch
                                                    {
                                                        m = 0;
                                                    }
                                                    pro.SetValue(bibliography, m, null);
                                                    break;
                                                }
                                                else if (tempPro.Contains("Author[]") && pro.Name.Contains("Authors"))
                                                {
                                                    // The whole gathered A1 text, e.g. 'Smith, J.;Doe,
                                                    // A.;', goes to AuthorNameProcess.AuthorsDispost
                                                    // together with this record's Guid.
                                                    string name = parseData;
                                                    if (!string.IsNullOrEmpty(organization))
                                                    {
                                                        // The trailing ';' is trimmed so that an author
                                                        // built from the whole string below does not end
                                                        // with it.
                                                        if (organization.EndsWith(";"))
                                                        {
                                                            organization = organization.TrimEnd(new char[] { ';' });
                                                        }
                                                    }

                                                    Author[] authorArray = AuthorNameProcess.AuthorsDispost(name, bibliography.BibliographyId);
                                                    // When no author array comes back, one Author is
                                                    // built that holds the whole A1 text as its name and
                                                    // the whole organization list.
                                                    if (authorArray == null)
                                                    {
                                                        Author subAuthor = new Author();
                                                        subAuthor.AuthorId = Guid.NewGuid();
                                                        subAuthor.BibliographyId = bibliography.BibliographyId;
                                                        subAuthor.FullName = name;
                                                        subAuthor.Organization = organization;
                                                        authorArray = new Author[] { subAuthor };
                                                    }
                                                    else if (authorArray.Length == 0)
                                                    {
                                                        Author subAuthor = new Author();
                                                        subAuthor.AuthorId = Guid.NewGuid();
                                                        subAuthor.BibliographyId = bibliography.BibliographyId;
                                                        subAuthor.FullName = name;
                                                        subAuthor.Organization = organization;
                                                        authorArray = new Author[] { subAuthor };
                                                    }
                                                    else
                                                    {
                                                        if (!string.IsNullOrEmpty(organization))
                                                        {

                                                            // Organizations go to authors by position. With
                                                            // 'Univ A;Univ B' and three authors, the first two
                                                            // get Univ A and Univ B, and the third keeps
                                                            // whatever AuthorsDispost set.
                                                            string[] orgs = organization.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                                                            for (int m = 0; m < authorArray.Length; m++)
                                                            {
                                                                if (m < orgs.Length)
                                                                {
                                                                    authorArray[m].Organization = orgs[m];
                                                                }
                                                            }
                                                        }
                                                    }
                                                    pro.SetValue(bibliography, authorArray, null);
                                                    break;
                                                }
                                                else
                                                {
                                                    // A matching property of any other type is left
                                                    // unset.
                                                    break;
                                                }
                                            }
                                        }
                                    }
                                }

                            }

                            // A record with only a non-Chinese journal name ends with that name in
                            // Media and with MediaEn empty.
                            if (string.IsNullOrEmpty(bibliography.Media))
                            {
                                bibliography.Media = bibliography.MediaEn;
                                bibliography.MediaEn = string.Empty;
                            }
                            result.Add(bibliography);
                        }
                    }
                }
                return result;
            }
            catch
            {
                // An exception in any record discards all parsed records and returns null.
                return null;
            }
        }

        /// <summary>
        /// 导出文件
        /// </summary>
        /// <param name="data">导出数据</param>
        /// <param name="filePath">导出文件路径</param>
        /// <param name="isBoard">是否剪贴板</param>
        /// <returns></returns>
        public bool Export(List<Bibliography> data, string filePath, bool isBoard)
        {
            // Any failure, including a missing mapping file, makes Export return false. The output
            // is written only after every record has been formatted.
            try
            {
                XmlDocument xmlDocument = new XmlDocument();
                xmlDocument.XmlResolver = null;
                // Unlike Import, the mapping here is read only from Data\RefWorks.xml under the
                // startup folder, not from the embedded resource.
                xmlDocument.Load(new DirectoryInfo(System.Windows.Forms.Application.StartupPath).FullName + "\\Data\\RefWorks.xml");
                string[] dataStandards = null;
                PropertyInfo[] properties = typeof(Bibliography).GetProperties();
                StringBuilder builder = new StringBuilder();
                foreach (Bibliography bibliography in data)
                {
                    // Each record's Type name picks its mapping node.
                    XmlNode xmlNode = xmlDocument.SelectSingleNode(@"RefWorks/" + bibliography.Type.ToString()); ;
                    try
                    {
                        // A missing node makes InnerText throw, and the General node is used
                        // instead. Empty pieces are kept here and skipped in the loop, and entries
                        // from index 0 are used.
                        dataStandards = xmlNode.InnerText.Trim().Split(new char[] { '|' });

                    }
                    catch
                    {

                        xmlNode = xmlDocument.SelectSingleNode(@"RefWorks/General");
                        dataStandards = xmlNode.InnerText.Trim().Split(new char[] { '|' });
                    }
                    for (int i = 0; i < dataStandards.Length; i++)
                    {
                        if (!string.IsNullOrEmpty(dataStandards[i]))
                        {
                            // The text after the last '*' is the property name, e.g. 'Title' from
                            // 'T1*Title'; an entry without '*' is taken whole as the name.
                            string name = dataStandards[i].Substring(dataStandards[i].LastIndexOf('*') + 1);
                            foreach (PropertyInfo pro in properties)
                            {

                                if (name.Equals(pro.Name))
                                {
                                    // A null property value writes nothing for that entry.
                                    object value = pro.GetValue(bibliography, null);
                                    if (value == null)
                                        break;
                                    // Authors produce one line from the entry with the property
                                    // name replaced by the full names joined with ';', e.g.
                                    // 'A1*Authors' becomes 'A1*Smith;Doe'. An 'AD' line of the
                                    // organizations joined the same way follows when any exist.
                                    if (value is Author[])
                                    {
                                        string name1 = "";
                                        string name2 = string.Empty;
                                        Author[] authors = value as Author[];
                                        if (authors != null && authors.Length > 0)
                                        {
                                            for (int j = 0; j < authors.Length; j++)
                                            {

                                                Author author = authors[j];
                                                if (!string.IsNullOrEmpty(author.FullName))
                                                {
                                                    name1 += author.FullName + ";";
                                                }
                                                if (!string.IsNullOrEmpty(author.Organization))
                                                {
                                                    name2 += author.Organization + ";";
                                                }

                                            }
                                            //对数据判断如果长度大于0就清除调用没有直接清除
                                            if (name1.EndsWith(";"))
                                            {
                                                name1 = name1.TrimEnd(new char[] { ';' });
                                            }
                                            if (name2.EndsWith(";"))
                                            {
                                                name2 = name2.TrimEnd(new char[] { ';' });
                                            }
                                            //重复 分开add 避免数据丢失
                                            if (!string.IsNullOrEmpty(name1))
                                            {
                                                builder.Append(dataStandards[i].Replace(name, name1) + Environment.NewLine);
                                            }
                                            // Without any organization no AD line is written.
                                            if (string.IsNullOrEmpty(name2))
                                                break;
                                            builder.Append("AD " + name2 + Environment.NewLine);
                                        }

                                        break;
                                    }
                                    else if (value is List<Guid>)
                                    {
                                        // Guid lists are never written.
                                        break;
                                    }
                                    else if (value is BibliographyType)
                                    {
                                        string newData = "";
                                        // Each type is written as a label that Import's switch
                                        // maps back to the same BibliographyType, e.g. Collection
                                        // as 'Book, Section' and Degree as 'Dissertation/Thesis'.
                                        switch (bibliography.Type)
                                        {
                                            case BibliographyType.General:
                                                newData = "Generic";
                                                break;
                                            case BibliographyType.Journal:
                                                newData = "Journal Article";
                                                break;
                                            case BibliographyType.Book:
                                                newData = "Book, Whole";
                                                break;
                                            case BibliographyType.Report:
                                                newData = "Report";
                                                break;
                                            case BibliographyType.Newspaper:
                                                newData = "Newspaper Article";
                                                break;
                                            case BibliographyType.Collection:
                                                newData = "Book, Section";
                                                break;
                                            case BibliographyType.Degree:
                                                newData = "Dissertation/Thesis";
                                                break;
                                            case BibliographyType.Patent:
                                                newData = "Patent";
                                                break;
                                            case BibliographyType.Software:
                                                newData = "Computer Program";
                                                break;
                                            case BibliographyType.Conference:
                                                newData = "Conference Proceeding";
                                                break;
                                            case BibliographyType.Law:
                                                newData = "Laws/Statutes";
                                                break;

                                            default:
                                                newData = "Generic";
                                                break;
                                        }
                                        builder.Append(dataStandards[i].Replace(name, newData));
                                        builder.Append(Environment.NewLine);
                                        break;
                                    }
                                    else if (value is string[])
                                    {
                                        // Non-empty strings are joined with a trailing ';', e.g.
                                        // {'a', '', 'b'} gives 'a;b;'. An array with no non-empty
                                        // string writes nothing.
                                        string sKeyWord = string.Empty;
                                        foreach (string strKeyword in (value as string[]))
                                        {
                                            if (!string.IsNullOrEmpty(strKeyword))
                                            {
                                                sKeyWord += strKeyword + ";";
                                            }
                                        }
                                        if (string.IsNullOrEmpty(sKeyWord))
                                            break;
                                        builder.Append(dataStandards[i].Replace(name, sKeyWord));
                                        builder.Append(Environment.NewLine);
                                        break;
                                    }
                                    else if (!string.IsNullOrEmpty(value.ToString()))
                                    {
                                        // Any other value is written through ToString, and an
                                        // empty result writes nothing. Replace swaps every
                                        // occurrence of the property name in the entry, so
                                        // 'T1*Title' with value 'X' gives 'T1*X'.
                                        builder.Append(dataStandards[i].Replace(name, value.ToString()));
                                        builder.Append(Environment.NewLine);
                                        break;
                                    }
                                    else
                                        break;
                                }

                            }
                        }

                    }
                    // Two extra line breaks follow each record, leaving blank lines between
                    // records. The Import split on line breaks before 'RT ' spans them.
                    builder.Append(Environment.NewLine + Environment.NewLine);
                }
                // Every '*' in the whole text becomes a space, turning 'T1*X' into 'T1 X'; an
                // asterisk inside a field value is changed the same way.
                string content = builder.ToString().Replace('*', ' ');
                if (isBoard)
                {
                    // With isBoard the text goes to the clipboard and filePath is not used.
                    Clipboard.SetDataObject(content);
                }
                else
                {
                    // Otherwise the file is created or overwritten and written as UTF-8.
                    StreamWriter streamWriter = new StreamWriter(filePath, false, Encoding.UTF8);
                    streamWriter.Write(content);
                    streamWriter.Close();
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Returns true as soon as any line matches the pattern and false for a null array. Import
        /// uses it to learn whether a record has a JF line before renaming JO.
        /// </summary>
        private bool IsReplace(string[] contents, string pattern)
        {
            if (contents == null)
                return false;
            foreach (string content in contents)
            {
                if (Regex.IsMatch(content, pattern))
                    return true;
            }
            return false;
        }
        #endregion
        /// <summary>
        /// 判断是不是RefWorks
        /// </summary>
        /// <param name="content"></param>
        /// <returns></returns>
        public static bool IsRefworks(string content)
        {
            // The text counts as RefWorks if 'RT ' occurs anywhere in it, not only at a line
            // start; null or empty text gives false.
            if (string.IsNullOrEmpty(content))
                return false;
            int index = content.IndexOf("RT ");
            if (index > -1)
            {
                return true;
            }
            return false;
        }
    }
}
