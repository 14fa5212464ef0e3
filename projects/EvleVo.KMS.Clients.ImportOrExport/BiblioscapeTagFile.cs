/*
 * Converts Bibliography records to and from a tagged text format, using a template XML read from
 * Data\BiblioscapeTagFile.xml under the application's startup folder. That template has one node
 * per bibliography type, named after the enum value, whose text is a '|'-separated list of entries
 * ending in a Bibliography property name. Export walks each record through its template, swaps
 * property names for values and writes the text to a file or the clipboard. Import splits text on
 * "------" separators, picks a template from each chunk's --RT-- line and sets the matching
 * properties by reflection. Each call reloads the template, and load failures are logged rather
 * than stopping the call.
 */
using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Reflection;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using System.Collections.Generic;

using EvleVo.KMS.Clients.Model;
using Ixririo.EvleVo.Model;

using EvleVo.KMS.Clients.Business;

using Bibliography = EvleVo.KMS.Clients.Model.Bibliography;

namespace EvleVo.KMS.Clients.ImportOrExport
{
    /// <summary>
    /// Keeps no state between calls, so Export, Import and the static format check can be called in
    /// any order on one instance.
    /// </summary>
    public class BiblioscapeTagFile : IImport, IExport
    {
        /// <summary>The interface's text extractor is not offered by this format.</summary>
        System.Collections.Generic.List<Ixririo.EvleVo.Model.Bibliography> IImport.Extractor(string context)
        {
            throw new System.NotSupportedException();
        }
        /// <summary>
        /// 导出为Biblioscape Tag文件
        /// </summary>
        /// <param name="data">文献集合</param>
        /// <param name="filePath">导出路径</param>
        /// <returns>写入成功:true ,写入失败:false</returns>
        public bool Export(List<Bibliography> data, string filePath, bool isBorad)
        {
            try
            {
                XmlDocument xdoc = new XmlDocument();
                // If loading fails, the document stays empty, SelectSingleNode below returns null,
                // the General fallback also dereferences null, and the outer catch makes Export
                // return false.
                try
                {
                    string path = new DirectoryInfo(System.Windows.Forms.Application.StartupPath).FullName + "\\Data\\BiblioscapeTagFile.xml";
                    xdoc.Load(path);
                }
                catch (Exception ex)
                {
                    EventLogProcess.Write(ex);
                }

                // Holds the '|'-separated template entries for the current record's type and is
                // replaced for every record.
                var temp = (string[])null;
                // Public property list used to match template entry names to values by reflection,
                // compared by exact, case-sensitive name.
                var properties = typeof(Bibliography).GetProperties();
                var content = new StringBuilder();

                //循环，取得每一项的值
                foreach (var item in data)
                {
                    #region 文献类型自动归一

                    var temptype = BibliographyType.General;
                    if (!string.IsNullOrEmpty(item.Type.ToString()))
                    {
                        temptype = item.Type;
                    }
                    var Type = "";
                    // Maps the type to the label written for the Type property: Journal becomes
                    // "Journal Article", Conference becomes "Conference Proceedings", and General,
                    // Book and any other value become "Book".
                    switch (temptype)
                    {
                        case BibliographyType.General:
                            Type = "Book";
                            break;
                        case BibliographyType.Journal:
                            Type = "Journal Article";
                            break;
                        case BibliographyType.Book:
                            Type = "Book";
                            break;
                        case BibliographyType.Conference:
                            Type = "Conference Proceedings";
                            break;
                        default:
                            Type = "Book";
                            break;
                    }

                    #endregion
                    // The node name is the enum name. If it is missing, node is null and InnerText
                    // throws, so the catch falls back to the General node and also overwrites Type
                    // on the caller's record. The label chosen above is kept.
                    var node = xdoc.SelectSingleNode("BiblioscapeTagFile/" + temptype.ToString());
                    try
                    {
                        temp = node.InnerText.Trim().Split('|');
                    }
                    catch
                    {
                        temptype = BibliographyType.General;
                        item.Type = temptype;
                        node = xdoc.SelectSingleNode("BiblioscapeTagFile/" + temptype.ToString());
                        temp = node.InnerText.Trim().Split('|');
                    }
                    // Each non-empty entry adds at most one output line, because every branch
                    // below breaks after the first property whose name matches.
                    for (int i = 0; i < temp.Length; i++)
                    {
                        if (!string.IsNullOrEmpty(temp[i]))
                        {
                            // Takes the text after the first '*'. An entry with no '*' gives
                            // IndexOf -1, so Substring(0) uses the whole entry as the property
                            // name.
                            var tag = temp[i].Substring(temp[i].IndexOf('*') + 1);//取得*号后字符串Content
                            foreach (var prop in properties)
                            {
                                if (tag.Equals(prop.Name))
                                {
                                    var obj = prop.GetValue(item, null);
                                    // A null value writes nothing for this entry, so absent fields
                                    // leave no tag line in the output.
                                    if (obj == null)
                                    {
                                        break;
                                    }

                                    #region 作者处理
                                    // Authors are joined with ';', using FullName or else
                                    // Organization, and null authors or those with neither are
                                    // skipped. With names Li, Wang, Zhao: k=0 gives "Li;", k=1
                                    // gives "Li;Wang;", and k=2, the last, gives "Li;Wang;Zhao".
                                    if (obj is Author[])
                                    {
                                        var mystr = "";
                                        var authors = obj as Author[];
                                        if (authors.Length <= 0)
                                        { break; }
                                        for (int k = 0; k < authors.Length; k++)
                                        {
                                            var author = authors[k];
                                            if (author != null)
                                            {
                                                if (authors.Length == 1 || k == authors.Length - 1)
                                                {
                                                    if (!string.IsNullOrEmpty(author.FullName))
                                                        mystr += author.FullName;
                                                    else if (!string.IsNullOrEmpty(author.Organization))
                                                        mystr += author.Organization;
                                                }
                                                if (k < authors.Length - 1)
                                                {
                                                    if (!string.IsNullOrEmpty(author.FullName))
                                                        mystr = mystr + author.FullName + ";";
                                                    else if (!string.IsNullOrEmpty(author.Organization))
                                                        mystr = mystr + author.Organization + ";";
                                                }
                                            }
                                        }
                                        if (string.IsNullOrEmpty(mystr))
                                        { break; }
                                        // Replace swaps every occurrence of the property name in
                                        // the entry. For an entry such as "--AU--*Authors" this
                                        // yields "--AU--*Li;Wang;Zhao", and the '*' is turned into
                                        // a space later.
                                        content.Append(temp[i].Replace(prop.Name, mystr) + Environment.NewLine);
                                        break;
                                    }
                                    // Attachment id lists are not written to the tag file.
                                    if (obj is List<Guid>)//取得附件ID  
                                    {
                                        break;
                                    }
                                    #endregion

                                    #region 其余
                                    // String arrays are joined like authors, for example {"a","b"}
                                    // becomes "a;b". An empty array or an empty joined result
                                    // writes nothing.
                                    if (obj is string[])
                                    {
                                        var mys = "";
                                        var keworlds = obj as string[];
                                        if (keworlds.Length <= 0)
                                        { break; }
                                        for (int k = 0; k < keworlds.Length; k++)
                                        {
                                            if (keworlds.Length == 1 || k == keworlds.Length - 1)
                                                mys += keworlds[k];
                                            if (k < keworlds.Length - 1)
                                            {
                                                mys = mys + keworlds[k] + ";";
                                            }
                                        }
                                        if (string.IsNullOrEmpty(mys))
                                        { break; }
                                        content.Append(temp[i].Replace(prop.Name, mys) + Environment.NewLine);
                                        break;
                                    }
                                    // An empty Guid is treated as absent and writes no line.
                                    if (obj is Guid)
                                    {
                                        var id = (Guid)obj;
                                        if (id == Guid.Empty)
                                        { break; }
                                        content.Append(temp[i].Replace(prop.Name, obj.ToString()));
                                        content.Append(Environment.NewLine);
                                        break;
                                    }
                                    // Type is an enum and is never null here. It is written as the
                                    // label chosen by the switch above rather than as the enum
                                    // name.
                                    if (prop.Name.Equals("Type"))
                                    {
                                        content.Append(temp[i].Replace(prop.Name, Type));
                                        content.Append(Environment.NewLine);
                                        break;
                                    }
                                    // Other values are written through ToString, and values whose
                                    // text is empty are skipped.
                                    if (string.IsNullOrEmpty(obj.ToString()))
                                    { break; }
                                    content.Append(temp[i].Replace(prop.Name, obj.ToString()));
                                    content.Append(Environment.NewLine);
                                    break;
                                    #endregion
                                }
                            }
                        }
                        // The last template entry is always copied verbatim, followed by a blank
                        // line, to close the record. Import splits records on "------" followed by
                        // whitespace.
                        if (i == temp.Length - 1)
                        {
                            content.Append(temp[i] + Environment.NewLine + Environment.NewLine);
                        }
                    }
                }

                // Every '*' becomes a space, including any inside data values. This turns
                // "--AU--*" markers into "--AU-- ", the form Import's tag pattern expects with one
                // whitespace character after the tag.
                string str = content.ToString().Replace('*', ' ');
                // When isBorad is true the text goes to the clipboard and filePath is not used.
                if (isBorad)
                {
                    Clipboard.SetDataObject(str);
                }
                else
                {
                    // Overwrites any existing file and writes UTF-8.
                    StreamWriter sw = new StreamWriter(filePath, false, Encoding.UTF8);
                    sw.Write(str);
                    sw.Close();
                }

                return true;
            }
            catch
            {
                // Any exception during building or writing returns false without logging, unlike
                // the template load failure above.
                return false;
            }
        }

        /// <summary>
        /// 导入方法
        /// </summary>
        /// <param name="filePath">导入文件路径</param>
        /// <param name="isClipboard">剪贴板标志位</param>
        /// <returns>提取的文献集合</returns>
        public List<Bibliography> Import(string filePath, bool isClipboard, Encoding encoding)
        {
            // Same template load as Export. On failure the document is empty, the node lookup
            // below returns null and the import returns null.
            var xdoc = new XmlDocument();
            try
            {
                string path = new DirectoryInfo(System.Windows.Forms.Application.StartupPath).FullName + "\\Data\\BiblioscapeTagFile.xml";
                xdoc.Load(path);
            }
            catch (Exception ex)
            {
                EventLogProcess.Write(ex);
            }
            string context = string.Empty;
            // In clipboard mode the filePath argument carries the text itself, not a path.
            if (isClipboard)
            {
                context = filePath;
            }
            else if (System.IO.File.Exists(filePath))
            {
                // A path that does not exist leaves context empty, so the method returns null
                // instead of throwing.
                var tt = new StreamReader(filePath, encoding);
                context = tt.ReadToEnd();
                tt.Close();
            }
            if (string.IsNullOrEmpty(context)) return null;
            try
            {
                var lisData = new List<Bibliography>();
                var properties = typeof(Bibliography).GetProperties();//当前类下所有属性
                var temp = (string[])null;
                // Records are separated by "------" plus one or more whitespace characters. Empty
                // pieces, such as the one after a trailing separator, are skipped.
                var sArray = Regex.Split(context, @"------\s+");
                for (int i = 0; i < sArray.Length; i++)
                {
                    if (!string.IsNullOrEmpty(sArray[i]))
                    {
                        var lira = new Bibliography();
                        // A fresh id is assigned first so that authors created below can carry
                        // this record's BibliographyId.
                        lira.BibliographyId = Guid.NewGuid();
                        // The '.' stops at the line end, so only the --RT-- line is taken. Text
                        // after its first space is the type name, so "--RT-- Journal Article"
                        // gives "Journal Article". A --RT-- line with no space makes Substring(-1)
                        // throw, and the outer catch returns null.
                        var str = Regex.Match(sArray[i], @"--RT--.*").Value;
                        var type = "";
                        if (string.IsNullOrEmpty(str))
                        {
                            type = "Generic";
                        }
                        else
                        {
                            type = str.Substring(str.IndexOf(' ')).Trim();
                        }
                        var t1 = BibliographyType.General;
                        // Matching ignores case. "Generic", which is used when no --RT-- line
                        // exists, and any unknown name both fall to General.
                        switch (type.ToLower())
                        {
                            case "book":
                                t1 = BibliographyType.Book;
                                break;
                            case "journal article":
                                t1 = BibliographyType.Journal;
                                break;
                            case "conference proceedings":
                                t1 = BibliographyType.Conference;
                                break;
                            default:
                                t1 = BibliographyType.General;
                                break;
                        }
                        var node = xdoc.SelectSingleNode("BiblioscapeTagFile/" + t1.ToString());
                        try
                        {
                            // '*' is replaced by a space before splitting, so template entries
                            // look like exported lines, for example "--AU-- Authors".
                            temp = node.InnerText.Replace('*', ' ').Trim().Split('|');
                        }
                        catch
                        {
                            // A type with no template node aborts the whole import and discards
                            // the records already parsed.
                            return null;
                        }

                        // Collects lines of the form "--XX--", then one whitespace character, then
                        // the rest of the line, where XX is two word characters.
                        var mateches = Regex.Matches(sArray[i], @"--\w{2}--\s{1}.*");//文本之中属性集合
                        for (int j = 0; j < temp.Length; j++)
                        {
                            // The separator entry names no property and is skipped.
                            if (!temp[j].Equals("------"))
                            {
                                // For "--AU-- Authors", tag is the trimmed text after the last
                                // "--", "Authors". Key removes the tag and leaves "--AU-- " with
                                // its trailing space.
                                var tag = temp[j].Substring(temp[j].LastIndexOf("--") + 2).Trim();   //取得每个标签名 XX
                                var key = temp[j].Replace(tag, "");       // 取得每个标签名 --XX--
                                var content = "";
                                foreach (Match match in mateches)
                                {
                                    // Compares without case and by substring. Only the first
                                    // matching line is used, so a repeated tag in a record keeps
                                    // its first value.
                                    if (match.Value.ToLower().Contains(key.ToLower()))
                                    {
                                        content = match.Value;
                                        break;
                                    }
                                }
                                if (!string.IsNullOrEmpty(content))
                                {
                                    foreach (var prop in properties)
                                    {
                                        if (tag.Equals(prop.Name))
                                        {
                                            var strType = prop.PropertyType.ToString();
                                            // With key removed, "--AU-- Li;Wang" gives the value
                                            // "Li;Wang".
                                            var v0 = content.Replace(key, "").Trim(); //文献每个标签的value
                                            #region 属性类型赋值
                                            // The type property takes the value decided from the
                                            // --RT-- line, not this line's text.
                                            if (strType.Contains("BibliographyType"))
                                            {
                                                prop.SetValue(lira, t1, null);
                                                break;
                                            }
                                            // This test matches both string and string[]
                                            // properties. Arrays are handled first and break out
                                            // before the scalar code.
                                            if (strType.Contains("String"))
                                            {
                                                if (strType.Contains("[]"))
                                                {
                                                    if (prop.Name == "Keywords")
                                                    {
                                                        var v1 = DataFormat.KeyWordDispose(v0);
                                                        prop.SetValue(lira, v1, null);
                                                        break;
                                                    }
                                                    // Other string arrays are split on ';' without
                                                    // trimming the parts: "a;b" gives {"a","b"}, and "a"
                                                    // gives {"a"}.
                                                    if (v0.Contains(";"))
                                                    {
                                                        var v1 = v0.Split(';');
                                                        prop.SetValue(lira, v1, null);
                                                        break;
                                                    }
                                                    else
                                                    {
                                                        var v1 = new string[] { v0 };
                                                        prop.SetValue(lira, v1, null);
                                                        break;
                                                    }
                                                }
                                                // Issue, Volume and PageScope are passed through
                                                // their DataFormat helpers before assignment. Other
                                                // strings are stored as trimmed.
                                                if (prop.Name == "Issue")
                                                {
                                                    v0 = DataFormat.IssueDispose(v0);
                                                }
                                                else if (prop.Name == "Volume")
                                                {
                                                    v0 = DataFormat.VolumeDispose(v0);
                                                }
                                                else if (prop.Name == "PageScope")
                                                {
                                                    v0 = DataFormat.PageScopeDispose(v0);
                                                }
                                                prop.SetValue(lira, v0, null);
                                                break;
                                            }
                                            // Matches any type name containing Int32. A value that
                                            // fails to parse, or a helper that throws, stores 0.
                                            if (strType.Contains("Int32"))
                                            {
                                                var v1 = 0;
                                                try
                                                {
                                                    if (prop.Name == "Version")
                                                    {
                                                        v1 = DataFormat.VersionDispose(v0);
                                                    }
                                                    else
                                                    {
                                                        v1 = int.Parse(v0);
                                                    }
                                                }
                                                catch
                                                {
                                                    v1 = 0;
                                                }
                                                prop.SetValue(lira, v1, null);
                                                break;
                                            }
                                            // A failed parse is logged and leaves dt at DateTime's
                                            // default, year 1.
                                            if (strType.Contains("DateTime"))
                                            {
                                                DateTime dt = new DateTime();
                                                try
                                                {
                                                    dt = DateTime.Parse(v0);
                                                }
                                                catch (Exception ex)
                                                {
                                                    EventLogProcess.Write(ex);
                                                }
                                                // Dates before year 1753, including failed parses,
                                                // set the property to null instead of the parsed
                                                // value.
                                                if (dt.Year < 1753)
                                                {
                                                    prop.SetValue(lira, null, null);
                                                    break;
                                                }
                                                prop.SetValue(lira, dt, null);
                                                break;
                                            }
                                            // Applies only to Author[] properties whose name
                                            // contains "Authors".
                                            if (strType.Contains("Author[]") && prop.Name.Contains("Authors"))
                                            {
                                                string record = v0;
                                                var author = AuthorNameProcess.AuthorsDispost(record, lira.BibliographyId);
                                                // If the parser returns null or an empty array, the
                                                // whole raw text becomes one author's FullName,
                                                // linked to this record's id.
                                                if (author == null)
                                                {
                                                    Author temp_a = new Author();
                                                    temp_a.AuthorId = Guid.NewGuid();
                                                    temp_a.BibliographyId = lira.BibliographyId;
                                                    temp_a.FullName = record;
                                                    author = new Author[] { temp_a };
                                                }
                                                if (author.Length == 0)
                                                {
                                                    Author temp_a = new Author();
                                                    temp_a.AuthorId = Guid.NewGuid();
                                                    temp_a.BibliographyId = lira.BibliographyId;
                                                    temp_a.FullName = record;
                                                    author = new Author[] { temp_a };
                                                }
                                                prop.SetValue(lira, author, null);
                                                break;
                                            }
                                            // Properties of any other type are left unset.
                                            break;
                                            #endregion
                                        }
                                    }
                                }
                            }
                        }
                        // Each non-empty chunk adds a record even if none of its lines matched a
                        // template entry.
                        lisData.Add(lira);
                    }
                }
                return lisData;
            }
            catch
            {
                // Any exception discards all records parsed so far and returns null.
                return null;
            }
        }

        /// <summary>
        /// 验证是否属于Biblioscape Tag File
        /// 标记：------ 
        /// </summary>
        /// <param name="content"></param>
        /// <returns></returns>  
        public static bool IsBiblioscapeTagFile(string content)
        {
            // Null or empty text is never recognised as this format.
            if (string.IsNullOrEmpty(content))
            {
                return false;
            }
            // Returns true whenever "------" appears anywhere in the text, and no tag lines are
            // checked.
            if (content.LastIndexOf("------") > -1)
            {
                return true;
            }
            return false;
        }
    }
}
