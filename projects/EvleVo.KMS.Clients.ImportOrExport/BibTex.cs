/*
 * Converts between BibTeX text and Bibliography objects, using an XML template with one node per
 * BibliographyType whose inner text lists that type's fields as '|'-separated parts. Import reads
 * text from a file, or from a string passed in place of the path, and flattens line breaks into
 * "&nbsp;". It splits the text into entries, falling back to CompartStr, maps each '@' type to a
 * BibliographyType, finds each template field with a regex and stores its value by reflection in
 * the property named in that template part. Export walks the same templates the other way, putting
 * each property's value in place of its name, and sends the text to the clipboard or a UTF-8 file.
 * Both directions join string arrays with ";;" and turn the templates' '*' characters into spaces.
 */
using EvleVo.KMS.Clients.Business;
using Ixririo.EvleVo.Model;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml;
using EvleVo.KMS.Clients.Resources;
using Bibliography = EvleVo.KMS.Clients.Model.Bibliography;

namespace EvleVo.KMS.Clients.ImportOrExport
{
    /// <summary>
    /// Imports or Exports of BibTex Type files.
    /// </summary>
    public class BibTex : IImport, IExport
    {
        #region Implementation of IImport

        /// <summary>
        /// Explicit IImport member for the model's own Bibliography type; text extraction is not
        /// offered here and every call throws NotSupportedException.
        /// </summary>
        List<Ixririo.EvleVo.Model.Bibliography> IImport.Extractor(string context)
        {
            throw new NotSupportedException();
        }


        /// <summary>
        /// Convert File to Bibliographies.
        /// </summary>
        /// <param name="filePath">
        /// BibTex file path, full path address !
        /// </param>
        /// <param name="isClipboard"></param>
        /// <param name="encoding"></param>
        /// <returns></returns>
        public List<Bibliography> Import(string filePath, bool isClipboard, Encoding encoding)
        {


            #region 定义算法目录

            // Templates come from the BibTex resource string when it is non-empty, else from
            // Data\BibTex.xml under the application's startup folder.
            XmlDocument xmlDoc = new XmlDocument();
            try
            {
                string content = Resources.Resources.BibTex;
                if (!string.IsNullOrEmpty(content))
                {
                    xmlDoc.LoadXml(content);
                }
                else
                {
                    xmlDoc.Load(new DirectoryInfo(System.Windows.Forms.Application.StartupPath).FullName + @"\Data\BibTex.xml");
                }
            }
            catch (Exception ex)
            {
                // A load failure is only logged and the import goes on with whatever the document
                // holds.
                EventLogProcess.Write(ex);
            }
            #endregion
            string strRead = string.Empty;

            // When isClipboard is true, filePath carries the BibTeX text itself, not a path;
            // otherwise a missing file leaves strRead empty.
            if (isClipboard)
            {
                strRead = filePath;
            }
            else if (System.IO.File.Exists(filePath))
            {
                StreamReader sr = new StreamReader(filePath, encoding);
                strRead = sr.ReadToEnd();
                sr.Close();
            }

            // Empty input, whether an empty clipboard string or an absent or empty file, yields
            // null rather than an empty list.
            if (string.IsNullOrEmpty(strRead))
            {
                return null;
            }

            // Any exception while parsing below discards the entries already read and returns null
            // for the whole input.
            try
            {
                //创建存储对象的集合
                List<Bibliography> list = new List<Bibliography>();
                // Fetched once; each template field is matched to the first of these properties
                // whose name it contains.
                PropertyInfo[] properties = typeof(Bibliography).GetProperties();
                // Line breaks become "&nbsp;" so the whole text is one line and the field regexes
                // can run across it. Bare "\n" is replaced only when a blank line ("\n\n") shows
                // that it is the line separator.
                if (strRead.Contains("\r\n"))
                {
                    strRead = strRead.Replace("\r\n", "&nbsp;");
                }
                else if (strRead.Contains("\n\n"))
                {
                    strRead = strRead.Replace("\n", "&nbsp;");
                }
                // Entries are split on three "&nbsp;", that is, two or more blank lines. Export
                // writes four line breaks after each entry, so its own output splits here.
                string[] entryTexts = (strRead).Split(new string[] { "&nbsp;&nbsp;&nbsp;" }, StringSplitOptions.RemoveEmptyEntries);
                string[] strInfos = null;
                // With one piece or none, the text is split again by CompartStr, which cuts on
                // "}&nbsp;" and keeps only pieces that start with a known entry type.
                if ((entryTexts == null) || (entryTexts.Length <= 1))
                {
                    entryTexts = CompartStr(strRead);
                }
                // CompartStr can also return an empty array when no piece starts with a known
                // entry type; the loop then adds nothing and an empty list is returned.
                if (entryTexts == null)
                {
                    entryTexts = new string[] { strRead };
                }
                for (int i = 0; i < entryTexts.Length; i++)
                {
                    // Pieces without '@', such as leftover separator text, are skipped.
                    if ((!string.IsNullOrEmpty(entryTexts[i])) && (entryTexts[i].Contains("@")))
                    {
                        Bibliography bibliography = new Bibliography();
                        // A fresh id per entry; the authors built below carry it as their
                        // BibliographyId.
                        bibliography.BibliographyId = Guid.NewGuid();
                        BibliographyType type = BibliographyType.Default;
                        //get lines
                        string line = entryTexts[i];
                        // lineNew serves only to read the entry type. Trim drops the line breaks a
                        // split can leave in front, so '@' sits at index 0, while the field
                        // regexes still run on the flat line.
                        string lineNew = line.Replace("&nbsp;", Environment.NewLine).Trim();
                        //get type
                        string typestr = lineNew.Substring(lineNew.IndexOf('@') + 1, lineNew.IndexOf('{') - 1).Trim();
                        // Lower-casing lets "@Article" and Export's "@Incollection", "@Phdthesis"
                        // and "@Patent" map back to their types; unknown names fall to Default, as
                        // misc does.
                        switch (typestr.ToLower())
                        {
                            case "misc":
                                type = BibliographyType.Default;
                                break;
                            case "article":
                                type = BibliographyType.Journal;
                                break;
                            case "book":
                                type = BibliographyType.Book;
                                break;
                            case "inproceedings":
                                type = BibliographyType.Conference;
                                break;
                            case "techreport":
                                type = BibliographyType.Report;
                                break;
                            case "incollection":
                                type = BibliographyType.BookSection;
                                break;
                            case "phdthesis":
                                type = BibliographyType.Degree;
                                break;
                            case "patent":
                                type = BibliographyType.Patent;
                                break;
                            default:
                                type = BibliographyType.Default;
                                break;
                        }
                        // The template node is named after the enum member, e.g. BibTex/Journal
                        // for an @article entry.
                        XmlNode xmlNode = xmlDoc.SelectSingleNode("BibTex/" + type.ToString());
                        try
                        {
                            // Part 0 is the entry header and is skipped by the field loop below.
                            // Each later part describes one field, with its BibTeX key before '='
                            // and the property name after it. '*' becomes a space here, as it does
                            // in Export's output.
                            strInfos = xmlNode.InnerText.Trim().Replace('*', ' ').Remove(0, xmlNode.InnerText.IndexOf("@")).Split(new string[] { "|" }, StringSplitOptions.None);
                        }
                        catch
                        {
                            // A missing template node throws here and ends the whole import with
                            // null, not just this entry.
                            return null;
                        }

                        bibliography.Type = type;

                        // Brace form: up to three whitespace characters, a word key, single spaces
                        // around '=' and a braced value with no '{' inside, e.g. "year = {2001}".
                        // The lazy match stops at the first '}'.
                        MatchCollection m = System.Text.RegularExpressions.Regex.Matches(line, @"\s{0,3}\w+\s{1}=\s{1}\{[^\{]*?\}");
                        int iPoint = 0;
                        // The quoted form is tried only when the entry has no brace field at all,
                        // so an entry with any brace field is read in brace form only. iPoint
                        // records which form m holds.
                        if (m.Count == 0)
                        {
                            m = System.Text.RegularExpressions.Regex.Matches(line, @"\s{0,3}\w+\s{1}=\s{1}""[^""]*""");
                            iPoint = 1;
                        }
                        //遍历每一项数据
                        for (int jj = 1; jj < strInfos.Length; jj++)
                        {
                            // jj starts at 1, past the header part. The key is the part up to '='
                            // plus two characters, e.g. "title = {x}" gives "title = ".
                            string strInfo = strInfos[jj].Substring(0, strInfos[jj].IndexOf('=') + 2);
                            string datastr = "";
                            foreach (Match mItem in m)
                            {
                                // The first match that starts with the key, ignoring case, wins.
                                // Each match starts with its whole field name, so "title = " does
                                // not pick up "booktitle = ".
                                if (mItem.Value.Trim().ToLower().StartsWith(strInfo.ToLower().Trim()))
                                {

                                    datastr = mItem.Value;
                                    break;
                                }
                            }
                            if (!string.IsNullOrEmpty(datastr))
                            {
                                //修改为两种情况；一种情况：{}，另一种情况：""
                                if (iPoint == 1)
                                {
                                    // A quoted value is rewritten into brace form so one
                                    // extraction path serves both: "year = "2001"" becomes "year =
                                    // {2001{" and then "year = {2001}".
                                    datastr = datastr.Replace("\"", "{");
                                    if (datastr.EndsWith("{"))
                                    {
                                        datastr = datastr.TrimEnd('{');
                                        datastr += "}";
                                    }
                                }
                                int start = datastr.IndexOf('{');
                                int end = datastr.LastIndexOf("}");
                                string dataResult = "";
                                // a1 is the template text from '=' on; the property name written
                                // there picks the target property.
                                string a1 = strInfos[jj].Substring(strInfos[jj].IndexOf('=')).Trim();

                                // When the match ends with "} }", the two characters before the
                                // last brace are cut as well.
                                if (datastr.EndsWith("} }"))
                                {
                                    dataResult = datastr.Substring(start + 1, end - 3 - start).Replace("&nbsp;", Environment.NewLine).Trim();
                                }
                                else if (jj > 0)
                                {
                                    // jj is never below 1, so this branch runs whenever the one
                                    // above does not. "&nbsp;" inside a value turns back into a
                                    // line break, e.g. "{A&nbsp;B}" gives "A", a line break, and
                                    // "B".
                                    dataResult = datastr.Substring(start + 1, end - 1 - start).Replace("&nbsp;", Environment.NewLine).Trim();
                                }
                                // Only the first property whose name occurs in a1 is set, because
                                // each branch below ends with break.
                                foreach (PropertyInfo property in properties)
                                {
                                    if (a1.Contains(property.Name))
                                    {
                                        string strtype = property.PropertyType.ToString();
                                        if (strtype.Contains("String"))
                                        {
                                            if (strtype.Contains("[]"))
                                            {
                                                // Keywords go through DataFormat.KeyWordDispose;
                                                // other string arrays split on ";;", the separator
                                                // Export writes, or become a one-element array.
                                                if (property.Name == "Keywords")
                                                {
                                                    string[] keywords = DataFormat.KeyWordDispose(dataResult);
                                                    property.SetValue(bibliography, keywords, null);
                                                    break;
                                                }
                                                if (dataResult.Contains(";;"))
                                                {
                                                    string[] newvalues = dataResult.Split(new string[] { ";;" }, StringSplitOptions.None);
                                                    property.SetValue(bibliography, newvalues, null);
                                                    break;
                                                }
                                                else
                                                {
                                                    string[] newvalues = new string[] { dataResult };
                                                    property.SetValue(bibliography, newvalues, null);
                                                    break;
                                                }
                                            }
                                            else
                                            {
                                                // Issue is normalised by IssueDispose except for
                                                // conference entries, where the text stays as read.
                                                if ((property.Name == "Issue") && (bibliography.Type != BibliographyType.Conference))
                                                {
                                                    dataResult = DataFormat.IssueDispose(dataResult);
                                                }
                                                else if (property.Name == "Volume")
                                                {
                                                    dataResult = DataFormat.VolumeDispose(dataResult);
                                                }
                                                else if (property.Name == "PageScope")
                                                {
                                                    dataResult = DataFormat.PageScopeDispose(dataResult);
                                                }
                                                property.SetValue(bibliography, dataResult, null);
                                                break;
                                            }
                                        }
                                        else if (strtype.Contains("DateTime"))
                                        {
                                            DateTime dateTimeValue = new DateTime();
                                            try
                                            {
                                                // A failed parse is logged and leaves the default
                                                // DateTime of year 1, which the check below stores
                                                // as null, as it does any date before 1753.
                                                dateTimeValue = DateTime.Parse(dataResult);
                                            }
                                            catch (Exception exception)
                                            {
                                                EventLogProcess.Write(exception);
                                            }

                                            if (dateTimeValue.Year < 1753)
                                            {
                                                property.SetValue(bibliography, null, null);
                                                break;
                                            }
                                            else
                                            {
                                                property.SetValue(bibliography, dateTimeValue, null);
                                                break;
                                            }
                                        }
                                        else if (strtype.Contains("Int32"))
                                        {
                                            int valueInt32 = 0;
                                            try
                                            {
                                                // Version is converted by DataFormat.VersionDispose
                                                // and any other int by Int32.Parse; a failure of
                                                // either stores 0.
                                                if (property.Name == "Version")
                                                {
                                                    valueInt32 = DataFormat.VersionDispose(dataResult);
                                                }
                                                else
                                                {
                                                    valueInt32 = Int32.Parse(dataResult);
                                                }
                                            }
                                            catch
                                            {
                                                valueInt32 = 0;
                                            }
                                            property.SetValue(bibliography, valueInt32, null);
                                            break;
                                        }
                                        else if (strtype.Contains("Author[]") && property.Name.Contains("Authors"))
                                        {
                                            string authorsSpell = dataResult;
                                            Author[] authors = AuthorNameProcess.AuthorsDispost(authorsSpell, bibliography.BibliographyId);

                                            // When the author parser yields nothing, the raw text
                                            // is kept as one author's FullName under this entry's
                                            // id.
                                            if (authors == null || authors.Length == 0)
                                            {

                                                Author author = new Author();
                                                author.AuthorId = Guid.NewGuid();
                                                author.BibliographyId = bibliography.BibliographyId;
                                                author.FullName = authorsSpell;
                                                authors = new Author[] { author };
                                            }
                                            property.SetValue(bibliography, authors, null);
                                            break;
                                        }
                                        // A matched property of any other type ends the search
                                        // without a value being set.
                                        break;
                                    }
                                }

                            }
                        }
                        // A leading "DOI: " is removed after all fields are set; DOI text without
                        // that prefix is kept as read.
                        if (!string.IsNullOrEmpty(bibliography.DOI) && bibliography.DOI.StartsWith("DOI: "))
                        {
                            bibliography.DOI = bibliography.DOI.Replace("DOI: ", "");
                        }
                        list.Add(bibliography);
                    }
                }
                return list;
            }
            catch
            {
                return null;
            }
        }

        #endregion

        /// <summary>
        /// 数据导出,数据，导出到哪里
        /// </summary>
        /// <param name="data">
        /// List`object`
        /// </param>
        /// <param name="filePath">
        /// filePath
        /// </param>
        /// <param name="isBoard"></param>
        /// <returns></returns>
        public bool Export(List<Bibliography> data, string filePath, bool isBoard)
        {
            // Any exception, such as a missing template file, a null data list or a template part
            // in an unexpected shape, makes Export write the message to the console and return
            // false.
            try
            {
                #region 定义算法目录

                XmlDocument xmlDoc = new XmlDocument();
                // Unlike Import, Export reads the templates only from Data\BibTex.xml, never from
                // the resource string.
                xmlDoc.Load(new DirectoryInfo(System.Windows.Forms.Application.StartupPath).FullName + @"\Data\BibTex.xml");
                string[] templateParts = null;
                // iterate every object, to read every values，then append to the values to the specific file type.
                PropertyInfo[] properties = typeof(Bibliography).GetProperties();
                StringBuilder strBuilder = new StringBuilder();
                #region Every Bibliography Item

                foreach (Bibliography bibliography in data)
                {
                    BibliographyType type = BibliographyType.Default;
                    //get object type
                    if (!string.IsNullOrEmpty(bibliography.Type.ToString()))
                    {
                        // Enum ToString never returns an empty string, so type always takes
                        // bibliography.Type.
                        type = bibliography.Type;
                    }
                    //get the object type,then format the file type

                    //传入进来的索引进行比较转换
                    string val = "";
                    // The header name is chosen from bibliography.Type. BookSection, Degree and
                    // Patent are written capitalised, which Import still reads because it
                    // lower-cases.
                    switch (bibliography.Type)
                    {
                        case BibliographyType.Default:
                            val = "misc";
                            break;
                        case BibliographyType.Journal:
                            val = "article";
                            break;
                        case BibliographyType.Book:
                            val = "book";
                            break;
                        case BibliographyType.Conference:
                            val = "inproceedings";
                            break;
                        case BibliographyType.Report:
                            val = "techreport";
                            break;
                        case BibliographyType.BookSection:
                            val = "Incollection";
                            break;
                        case BibliographyType.Degree:
                            val = "Phdthesis";
                            break;
                        case BibliographyType.Patent:
                            val = "Patent";
                            break;
                        default:
                            val = "General";
                            break;
                    }

                    //Find the same type attribute in the settings file
                    XmlNode xmlNode = xmlDoc.SelectSingleNode("BibTex/" + type.ToString());
                    try
                    {
                        // The '*' characters stay in the parts here; they mark indentation and
                        // become spaces only when the text is complete.
                        templateParts = xmlNode.InnerText.Trim().Split(new char[] { '|' });
                    }
                    //default
                    catch
                    {
                        //计算操作任何异常则返回misc
                        type = BibliographyType.Default;
                        //重新设置数据,文件格式转换
                        bibliography.Type = type;
                        //文件格式参数转换
                        xmlNode = xmlDoc.SelectSingleNode("BibTex/" + type.ToString());
                        // With no template node for the type, the Default template is used and the
                        // caller's object has its Type set to Default, while the header name
                        // chosen above is kept.
                        templateParts = xmlNode.InnerText.Trim().Split(new char[] { '|' });
                    }

                    // Part 0 writes the "@name{" header line; each later part writes at most one
                    // field line.
                    for (int i = 0; i < templateParts.Length; i++)
                    {
                        string start = "";
                        string newAH = "";
                        //由上面开始节点括号( { ) 结束节点(, ) 截取节点之间的数据: content
                        //不用截取: bibliography
                        if (i > 0)
                        {
                            // For a part that begins with '*', start is the '*' run through the
                            // last '*' and newAH is the field text after it, in which the property
                            // name is replaced by the value. Example: "**year = {Year}," gives
                            // start "**" and newAH "year = {Year},".
                            int iIndex = templateParts[i].IndexOf("*");
                            int jIndex = templateParts[i].LastIndexOf("*");
                            start = templateParts[i].Substring(iIndex, jIndex + 1);
                            newAH = templateParts[i].Substring(jIndex + 1);
                        }
                        // Property
                        foreach (PropertyInfo property in properties)
                        {
                            // The break keeps the header to one line per entry, written before any
                            // field.
                            if (i == 0)
                            {
                                strBuilder.Append("@" + val + "{" + Environment.NewLine);
                                break;
                            }
                            //XML - Object comparation
                            if (newAH.Contains(property.Name))
                            {
                                //get value by Object;
                                object obj = property.GetValue(bibliography, null);

                                //deal with null by Object;
                                if (obj == null)
                                {
                                    // A null value drops the whole field line, key included.
                                    break;
                                }
                                //if data is arrays

                                if (obj is Author[])
                                {
                                    // Authors are joined with " and ", each written as FullName or
                                    // else Organization; an author with neither adds nothing.
                                    // Example: FullNames "A" and "B" give "A and B".
                                    string authors = "";
                                    Author[] authorObj = (Author[])obj;
                                    if ((authorObj != null) && (authorObj.Length > 0))
                                    {
                                        if (authorObj.Length > 0)
                                        {
                                            for (int k = 0; k < authorObj.Length; k++)
                                            {
                                                Author author = authorObj.GetValue(k) as Author;
                                                if (author != null)
                                                {
                                                    if ((authorObj.Length == 1) || (k == authorObj.Length - 1))
                                                    {
                                                        //全名
                                                        if (!string.IsNullOrEmpty(author.FullName))
                                                        {
                                                            authors += author.FullName;
                                                        }
                                                        //Organization
                                                        else if (!string.IsNullOrEmpty(author.Organization))
                                                        {
                                                            authors += author.Organization;
                                                        }
                                                    }

                                                    //and Symbol
                                                    if (k < (authorObj.Length - 1))
                                                    {
                                                        //全名
                                                        if (!string.IsNullOrEmpty(author.FullName))
                                                        {
                                                            authors += author.FullName + " and ";
                                                        }
                                                        //Organization
                                                        else if (!string.IsNullOrEmpty(author.Organization))
                                                        {
                                                            authors += author.Organization + " and ";
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                        strBuilder.Append((start
                                                           + newAH.Replace(property.Name, authors)
                                                           + Environment.NewLine).Trim());
                                        strBuilder.Append(Environment.NewLine);
                                        break;
                                    }
                                    // A null or empty author array writes no line for the field.
                                    break;
                                }

                                //If Object is Keywords，遍历数组，得出数据
                                if (obj is string[])
                                {
                                    // String arrays are joined with ";;", which Import splits on;
                                    // e.g. {"x", "y"} gives "x;;y". An empty array writes no line.
                                    string[] keywordsObj = obj as string[];
                                    if ((keywordsObj != null) && (keywordsObj.Length > 0))
                                    {
                                        string keywordString = "";
                                        for (int j = 0; j < keywordsObj.Length; j++)
                                        {
                                            string word = keywordsObj.GetValue(j).ToString();
                                            if ((keywordsObj.Length == 1) || (j == keywordsObj.Length - 1))
                                            {
                                                keywordString += word;
                                            }
                                            if (j < (keywordsObj.Length - 1))
                                            {
                                                keywordString += word + ";;";
                                            }
                                        }
                                        if (string.IsNullOrEmpty(keywordString))
                                        {
                                            break;
                                        }
                                        strBuilder.Append((start
                                                           + newAH.Replace(property.Name, keywordString)
                                                           + Environment.NewLine).Trim());
                                        break;
                                    }
                                    break;
                                }

                                if (obj is Guid)
                                {
                                    Guid id = (Guid)obj;
                                    // An empty Guid counts as no value and its field is left out.
                                    if (id == Guid.Empty)
                                    {
                                        break;
                                    }
                                    else
                                    {
                                        strBuilder.Append(start
                                                          + newAH.Replace(property.Name, obj.ToString()).Trim());
                                        strBuilder.Append(Environment.NewLine);
                                        break;
                                    }
                                }

                                //Convert data to specific, and Write to files
                                if (string.IsNullOrEmpty(obj.ToString()))
                                {
                                    // Other values are written with ToString; an empty result
                                    // leaves the field out.
                                    break;
                                }
                                // Only newAH is trimmed, so the '*' run in start stays in front as
                                // indentation.
                                strBuilder.Append(start + newAH.Replace(property.Name, obj.ToString()).Trim());
                                strBuilder.Append(Environment.NewLine);
                                break;
                            }
                        }
                    }

                    // The entry's closing brace takes the place of the comma after its last field.
                    // These checks look at the end of the whole builder, which by now ends with
                    // this entry.
                    if (strBuilder.ToString().EndsWith(","))
                    {
                        var overrideString = strBuilder.ToString().TrimEnd(',');
                        // The builder is cleared and refilled with the trimmed text, since
                        // StringBuilder has no TrimEnd.
                        strBuilder.Remove(0, strBuilder.ToString().Length);
                        strBuilder.Append(overrideString + " }" + Environment.NewLine);
                    }

                    // Example: a builder ending in "year = {2001}," and a line break ends in "year
                    // = {2001} }" and a line break afterwards.
                    if (strBuilder.ToString().EndsWith("," +Environment.NewLine))
                    {
                        var overrideString = strBuilder.ToString().TrimEnd('\n', '\r', ',');
                        strBuilder.Remove(0, strBuilder.ToString().Length);
                        strBuilder.Append(overrideString + " }" + Environment.NewLine);
                    }

                    // Four line breaks separate entries. Import splits on three "&nbsp;", so
                    // exported files read back entry by entry.
                    strBuilder.Append(Environment.NewLine);
                    strBuilder.Append(Environment.NewLine);
                    strBuilder.Append(Environment.NewLine);
                    strBuilder.Append(Environment.NewLine);
                }

                #endregion

                // All '*' placeholders left from the template parts become spaces in one pass
                // before output.
                string strContent = strBuilder.ToString().Replace('*', ' ');
                if (isBoard)
                {
                    // Windows Forms clipboard calls need the calling thread to be STA; otherwise
                    // this throws and Export returns false.
                    Clipboard.SetDataObject(strContent);
                }
                else
                {
                    // The file is overwritten, not appended to, and written as UTF-8.
                    StreamWriter sw = new StreamWriter(filePath, false, Encoding.UTF8);
                    sw.Write(strContent);
                    //关闭此文件
                    sw.Close();
                }


                return true;
                #endregion
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                return false;
            }
        }

        #region PrivateMethods

        private string[] CompartStr(string compart)
        {
            if (string.IsNullOrEmpty(compart))
            {
                return null;
            }
            var source = compart;
            // Splitting consumes "}&nbsp;". The closing brace is added back onto each kept piece
            // further down.
            string[] mStringResult = source.Split(new[] { "}&nbsp;" }, StringSplitOptions.RemoveEmptyEntries);

            //加下来将prt数组进行转换
            if ((mStringResult == null) || (mStringResult.Length <= 0))
            {
                return null;
            }

            List<string> result = new List<string>();
            // Headers are compared in lower case against the lowered pieces, so "@Misc{" and
            // "@misc{" both match; a header with a space before '{' is not recognised.
            string mStart = "@Misc{".ToLower();
            string mStart1 = "@article{".ToLower();
            string mStart2 = "@inproceedings{".ToLower();
            string mStart3 = "@book{".ToLower();
            string mStart4 = "@techreport{".ToLower();
            string mStart5 = "@Incollection{".ToLower();
            string mStart6 = "@Phdthesis{".ToLower();
            string mStart7 = "@Patent{".ToLower();
            string mStr = string.Empty;
            for (int j = 0; j < mStringResult.Length; j++)
            {
                // The line breaks between two entries (a blank line) are no part of the next one.
                mStringResult[j] = System.Text.RegularExpressions.Regex.Replace(mStringResult[j], @"^(\s|&nbsp;)+", "");
                // What follows the last entry starts with no entry type and is left out below.
                {
                    if (mStringResult[j].Trim().ToLower().StartsWith(mStart)
                        || mStringResult[j].Trim().ToLower().StartsWith(mStart1)
                        || mStringResult[j].Trim().ToLower().StartsWith(mStart2)
                        || mStringResult[j].Trim().ToLower().StartsWith(mStart3)
                        || mStringResult[j].Trim().ToLower().StartsWith(mStart4)
                        || mStringResult[j].Trim().ToLower().StartsWith(mStart5)
                        || mStringResult[j].Trim().ToLower().StartsWith(mStart6)
                        || mStringResult[j].Trim().ToLower().StartsWith(mStart7))
                    {
                        // Example: "@article{k,&nbsp;year = {2001},&nbsp;}&nbsp;@book{..." splits
                        // into "@article{k,&nbsp;year = {2001},&nbsp;" and a piece starting
                        // "@book{"; the first is kept as "@article{k,&nbsp;year =
                        // {2001},&nbsp;&nbsp;}". A "}," at a line end is not a split point.
                        result.Add(mStringResult[j].Trim() + "&nbsp;}");
                        mStr = string.Empty;
                    }
                    else
                    {
                        mStr += mStringResult[j];
                    }
                }
            }
            return result.ToArray();
        }

        #endregion
    }
}
