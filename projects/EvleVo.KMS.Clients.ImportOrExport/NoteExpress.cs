/*
 * Converts between Bibliography objects and a tagged plain-text reference format in which each
 * record starts with a "{Reference Type}" line and records are separated by a blank line. Both
 * directions read a shared XML map, taken from the embedded NoteExpress resource or from
 * Data\NoteExpress.xml under the application folder when that resource is empty. In that map, the
 * element named after each BibliographyType holds '|'-separated entries that pair a text tag with
 * a Bibliography property name. Export walks those entries for each record, reads the named
 * properties by reflection and writes one "tag value" line each, then sends the text to the
 * clipboard or to a UTF-8 file. Import folds line breaks into "&nbsp;" markers, cuts the text into
 * records, picks each record's type, and sets the mapped properties according to their runtime
 * types, attaching author addresses to authors by position.
 */
using System;
using System.Collections.Generic;
using System.Text;
using EvleVo.KMS.Clients.Model;
using System.IO;
using Ixririo.EvleVo.Model;
using System.Reflection;
using System.Xml;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using EvleVo.KMS.Clients.Resources;
using EvleVo.KMS.Clients.Business;
using Bibliography = EvleVo.KMS.Clients.Model.Bibliography;

namespace EvleVo.KMS.Clients.ImportOrExport
{
    /// <summary>
    /// Keeps no state between calls, because each call reloads the map, so Export and Import can be
    /// called in any order.
    /// </summary>
    public class NoteExpress : IExport, IImport
    {

        #region IExport 成员

        /// <summary>
        /// Writes every record in data and returns true only if the whole run finishes; any
        /// exception, including a missing map file, returns false. filePath is used only when
        /// isBorad is false.
        /// </summary>
        public bool Export(List<global::EvleVo.KMS.Clients.Model.Bibliography> data, String filePath, bool isBorad)
        {
            bool isSuccessful; 

            try
            {
                XmlDocument noteExpressDoc = new XmlDocument(); 
                string xmlContent = global::EvleVo.KMS.Clients.Resources.Resources.NoteExpress;
                // The embedded resource takes priority; the file under the startup folder is read
                // only when the resource text is null or empty, and Load throws if that file is
                // absent.
                if (!string.IsNullOrEmpty(xmlContent))
                    noteExpressDoc.LoadXml(xmlContent);
                else
                {
                    DirectoryInfo directoryInfo = new DirectoryInfo(System.Windows.Forms.Application.StartupPath);
                    noteExpressDoc.Load(directoryInfo.FullName + "\\Data\\NoteExpress.xml");
                }

                String[] exportSection = null;
                // The public property list is fetched once and reused for every record and every
                // map entry.
                PropertyInfo[] fieldInfos = typeof(Bibliography).GetProperties();
                StringBuilder content = new StringBuilder(); 
                foreach (Bibliography bibliography in data)
                {
                    /* 获取文献类型的字符串 */
                    BibliographyType bibType = Ixririo.EvleVo.Model.BibliographyType.General;
                    if (!string.IsNullOrEmpty(bibliography.Type.ToString()))
                        bibType = bibliography.Type;
                    string strTypeRef = "";
                    // Standard is written as "Generic", so after a round trip through Import such
                    // a record comes back as General.
                    switch (bibType)
                    {
                        case Ixririo.EvleVo.Model.BibliographyType.General:
                            strTypeRef = "Generic";
                            break;
                        case Ixririo.EvleVo.Model.BibliographyType.Journal:
                            strTypeRef = "Journal Article";
                            break;
                        case Ixririo.EvleVo.Model.BibliographyType.Book:
                            strTypeRef = "Book";
                            break;
                        case Ixririo.EvleVo.Model.BibliographyType.Newspaper:
                            strTypeRef = "Newspaper Article";
                            break;
                        case Ixririo.EvleVo.Model.BibliographyType.Conference:
                            strTypeRef = "Conference Proceedings";
                            break;
                        case Ixririo.EvleVo.Model.BibliographyType.Degree:
                            strTypeRef = "Thesis";
                            break;
                        case Ixririo.EvleVo.Model.BibliographyType.Standard:
                            strTypeRef = "Generic";
                            break;
                        case Ixririo.EvleVo.Model.BibliographyType.Report:
                            strTypeRef = "Report";
                            break;
                        case Ixririo.EvleVo.Model.BibliographyType.Patent:
                            strTypeRef = "Patent";
                            break;
                        case Ixririo.EvleVo.Model.BibliographyType.Software:
                            strTypeRef = "Computer Program";
                            break;
                        default:
                            strTypeRef = "Generic";
                            break;
                    }

                    // A type with no map element gives a null node, and reading InnerText then
                    // throws into the catch below.
                    XmlNode exportNode = noteExpressDoc.SelectSingleNode("NoteExpress/" + bibType.ToString());
                    try
                    {
                        exportSection = exportNode.InnerText.Trim().Split('|');
                    }
                    catch
                    {
                        // Falls back to the General section and also overwrites Type on the
                        // caller's object; the Type line still uses strTypeRef computed above. If
                        // General is missing too, the exception reaches the outer catch and Export
                        // returns false.
                        bibType = BibliographyType.General;
                        bibliography.Type = (BibliographyType)Enum.Parse(typeof(BibliographyType), "General");
                        exportNode = noteExpressDoc.SelectSingleNode("NoteExpress/" + bibType.ToString());
                        exportSection = exportNode.InnerText.Trim().Split('|');
                    }

                    for (int i = 0; i < exportSection.Length; i++)
                    {
                        // For an entry such as "{Title}:*Title", '{' is at 0 and the last '*' at
                        // 8, so startSection becomes "{Title}:" and endSection becomes "Title",
                        // the property to read.
                        int splitPlace = exportSection[i].IndexOf('{');
                        int lastSplit = exportSection[i].LastIndexOf('*');
                        string startSection = "";
                        string endSection = "";
                        // An entry with no '{', no '*', or '*' only at position 0 leaves
                        // endSection empty; no property name is empty, so the entry writes
                        // nothing.
                        if (lastSplit > 0 && splitPlace > -1)
                        {
                            endSection = exportSection[i].Substring(lastSplit + 1);
                            startSection = exportSection[i].Substring(splitPlace, lastSplit);
                        }
                        // Only the first property whose name equals endSection is used, because
                        // every branch below ends with break.
                        foreach (PropertyInfo item in fieldInfos)
                        {
                            if (!endSection.Equals(item.Name))
                                continue;
                            object field = item.GetValue(bibliography, null);
                            // Null properties write no line at all, not even the tag.
                            if (field == null)
                                break;

                            if (field is Author[])
                            {
                                string authors = "";
                                Author[] authorSection = field as Author[];
                                if (authorSection.Length <= 0)
                                    break;
                                // Joins authors with "; ", taking FullName and falling back to
                                // Organization. For example, authors A and B give "A; B". Null
                                // entries and authors with neither name add nothing.
                                for (int authorCount = 0; authorCount < authorSection.Length; authorCount++)
                                {
                                    Author author = authorSection[authorCount];
                                    if (author == null)
                                        continue;

                                    if (authorSection.Length == 1 || authorCount == authorSection.Length - 1)
                                    {
                                        if (!string.IsNullOrEmpty(author.FullName))
                                            authors += author.FullName;
                                        else if (!string.IsNullOrEmpty(author.Organization))
                                            authors += author.Organization;
                                    }

                                    if (authorCount < authorSection.Length - 1)
                                    {
                                        if (!string.IsNullOrEmpty(author.FullName))
                                            authors += author.FullName + "; ";
                                        else if (!string.IsNullOrEmpty(author.Organization))
                                            authors += author.Organization + "; ";
                                    }
                                }
                                if (string.IsNullOrEmpty(authors))
                                    break;
                                // Author lines use only the tag text and do not go through
                                // endSection.Replace.
                                content.Append(startSection + " " + authors + "\r\n");
                                break;
                            }
                            else if (field is string[])
                            {
                                string[] values = field as string[];
                                if (values.Length <= 0) break;
                                string value = "";
                                // Joins array items with ";;", the separator Import splits on; for
                                // example ["x","y"] gives "x;;y".
                                for (int ij = 0; ij < values.Length; ij++)
                                {
                                    string line = values.GetValue(ij).ToString();
                                    if (values.Length == 1 || ij == values.Length - 1)
                                        value += line;
                                    if (ij < values.Length - 1)
                                        value += line + ";;";
                                }

                                if (string.IsNullOrEmpty(value))
                                    break;
                                // endSection equals item.Name here, so the Replace call yields
                                // just the joined value.
                                content.Append(startSection + " " + endSection.Replace(item.Name, value) + "\r\n");
                                break;
                            }
                            else if (field is System.Guid)
                            {
                                Guid value = (System.Guid)field;
                                // An empty Guid is treated as unset and skipped.
                                if (value == Guid.Empty)
                                    break;
                                content.Append(startSection + " " + endSection.Replace(item.Name, field.ToString()));
                                content.Append("\r\n");
                                break;
                            }
                            else if (item.Name.Equals("Type"))
                            {
                                // Writes the mapped reference-type name rather than the enum name,
                                // so Import's switch can read it back.
                                content.Append(startSection + " " + endSection.Replace(item.Name, strTypeRef));
                                content.Append("\r\n");
                                break;
                            }
                            else
                            {
                                // Other values are written through ToString, so a numeric 0 still
                                // produces a line; only an empty string is skipped.
                                if (string.IsNullOrEmpty(field.ToString()))
                                    break;
                                content.Append(startSection + " " + endSection.Replace(item.Name, field.ToString()));
                                content.Append("\r\n");
                                break;
                            }
                        }
                    }
                    // The first CRLF ends the last field line and the second adds the blank line
                    // that Import splits records on, since it looks for "&nbsp;&nbsp;{Reference
                    // Type}".
                    content.Append("\r\n");
                    content.Append("\r\n");
                }

                // Every '*' in the output turns into a space, including any inside field values,
                // not just the template padding.
                string str = content.ToString().Replace("*", " ");
                if (isBorad)
                {
                    Clipboard.SetDataObject(str);
                }
                else
                {
                    // Overwrites any existing file, because append is false.
                    StreamWriter sw = new StreamWriter(filePath, false, Encoding.UTF8);
                    sw.Write(str);
                    sw.Close();
                }
                isSuccessful = true;
            }
            catch
            {
                // Any failure, including clipboard or file errors, results in false.
                isSuccessful = false;
            }
            return isSuccessful;
        }

        #endregion

        /// <summary>
        /// Explicit interface member that always throws; text import goes through Import instead.
        /// </summary>
        List<Ixririo.EvleVo.Model.Bibliography> IImport.Extractor(string context)
        {
            throw new NotSupportedException();
        }

        #region IImport 成员

        /// <summary>
        /// When isClipboard is true, filePath holds the text itself and encoding is ignored. The
        /// method returns null for empty input, for a record type with no map section, or on any
        /// exception after reading.
        /// </summary>
        public List<Bibliography> Import(string filePath, Boolean isClipboard, Encoding encoding)
        {
            XmlDocument inportDoc = new XmlDocument();
            try
            {
                string xmlContent = global::EvleVo.KMS.Clients.Resources.Resources.NoteExpress;
                if (!string.IsNullOrEmpty(xmlContent))
                    inportDoc.LoadXml(xmlContent);
                else
                {
                    DirectoryInfo directoryInfo = new DirectoryInfo(System.Windows.Forms.Application.StartupPath);
                    inportDoc.Load(directoryInfo.FullName + "\\Data\\NoteExpress.xml");
                }
            }
            catch (Exception ex) { EventLogProcess.Write(ex); }

            String allLine = String.Empty;
            if (isClipboard)
                allLine = filePath;
            else
            {
                // Open and read errors here are outside any try block and reach the caller.
                StreamReader sr = new StreamReader(filePath, encoding);
                allLine = sr.ReadToEnd();
                sr.Close();
            }

            // Empty input yields null rather than an empty list.
            if (string.IsNullOrEmpty(allLine))
                return null;

            try
            {
                List<Bibliography> bibliographies = new List<Bibliography>();
                PropertyInfo[] fieldInfos = typeof(Bibliography).GetProperties();

                // CRLF text, or LF text that has blank lines, is folded onto one line with
                // "&nbsp;" as the line marker. Other line endings stay as they are, so no
                // separator is found and the text becomes one record.
                if (allLine.Contains("\r\n"))
                    allLine = allLine.Replace("\r\n", "&nbsp;");
                else if (allLine.Contains("\n\n"))
                    allLine = allLine.Replace("\n", "&nbsp;");

                // "A&nbsp;&nbsp;{Reference Type}: Book..." splits into "A" and ": Book..."; every
                // piece after the first loses its leading tag, which is put back below.
                string[] splitSection = allLine.Split(new string[] { "&nbsp;&nbsp;{Reference Type}" }, StringSplitOptions.RemoveEmptyEntries);
                string[] importSeciton = null;
                for (int i = 0; i < splitSection.Length; i++)
                {
                    if (string.IsNullOrEmpty(splitSection[i]))
                        continue;

                    string bibliographySeciton = splitSection[i];
                    if (!bibliographySeciton.StartsWith("{Reference Type}"))
                        bibliographySeciton = "{Reference Type}" + bibliographySeciton;
                    Bibliography bibliography = new Bibliography();

                    // The id is assigned before any field is parsed, so authors created later can
                    // be linked to it.
                    bibliography.BibliographyId = Guid.NewGuid();
                    // "[^&]*" stops at the "&nbsp;" line marker. For example, "{Reference Type}:
                    // Journal Article" becomes "journal article", which maps to Journal.
                    Match match = Regex.Match(bibliographySeciton, @"\{Reference Type\}[^&]*");
                    string refType = match.Value;

                    string parsedValue = "";
                    // Without a ':' in the match, IndexOf gives -1 and the whole "{Reference
                    // Type}..." text is kept, which falls to the default General case.
                    if (!string.IsNullOrEmpty(refType))
                        parsedValue = refType.Substring(refType.IndexOf(':') + 1).Trim();
                    else
                        parsedValue = "generic";

                    parsedValue = parsedValue.ToLower();
                    BibliographyType refTypeTeam = BibliographyType.General;
                    // Both conference spellings map to Conference, "yearbook" and "standard" map
                    // to Standard, and any unknown name maps to General.
                    switch (parsedValue)
                    {
                        case "generic":
                            refTypeTeam = Ixririo.EvleVo.Model.BibliographyType.General;
                            break;
                        case "journal article":
                            refTypeTeam = BibliographyType.Journal;
                            break;
                        case "book":
                            refTypeTeam = BibliographyType.Book;
                            break;
                        case "newspaper article":
                            refTypeTeam = BibliographyType.Newspaper;
                            break;
                        case "conference proceedings":
                            refTypeTeam = BibliographyType.Conference;
                            break;
                        case "conference paper":
                            refTypeTeam = BibliographyType.Conference;
                            break;
                        case "thesis":
                            refTypeTeam = BibliographyType.Degree;
                            break;
                        case "report":
                            refTypeTeam = BibliographyType.Report;
                            break;
                        case "patent":
                            refTypeTeam = BibliographyType.Patent;
                            break;
                        case "computer program":
                            refTypeTeam = BibliographyType.Software;
                            break;
                        case "yearbook":
                        case "standard":

                            refTypeTeam = BibliographyType.Standard;
                            break;
                        default:
                            refTypeTeam = BibliographyType.General;
                            break;
                    }

                    // A missing section makes InnerText throw, and the method returns null,
                    // dropping any records already parsed.
                    XmlNode importNode = inportDoc.SelectSingleNode("NoteExpress/" + refTypeTeam.ToString());
                    try
                    {
                        importSeciton = importNode.InnerText.Trim().Split('|');
                    }
                    catch
                    {
                        return null;
                    }

                    // Replaces the split above, which served only to detect a missing node. With
                    // '*' turned into spaces, an entry like "{Title}:*Title" becomes "{Title}:
                    // Title".
                    string conditionSelect = importNode.InnerText.Replace('*', ' ').Trim();
                    importSeciton = conditionSelect.Split('|');

                    // Matches a braced tag made of word characters, whitespace, '/' or '?', then
                    // ':' and exactly one whitespace character, then everything up to the next
                    // '{'. A value that contains '{' is cut at that point, and each match keeps
                    // its trailing "&nbsp;" markers.
                    MatchCollection matches = Regex.Matches(bibliographySeciton, @"\{[\w\s/?]*\}:\s{1}[^\{]*");
                    for (int importCount = 0; importCount < importSeciton.Length; importCount++)
                    {
                        // An entry without ':' makes Substring throw, and the outer catch returns
                        // null for the whole import.
                        string condition = importSeciton[importCount].Substring(0, importSeciton[importCount].IndexOf(':'));
                        string importValue = "";
                        List<String> tempAuthorAddress = new List<String>();
                        foreach (Match matchValue in matches)
                        {
                            // Comparison ignores case. "{author address}" does not contain
                            // "{author}", so address tags fall through to the collection below
                            // instead.
                            if (matchValue.Value.ToLower().Contains(condition.ToLower()))
                            {
                                // Repeated Author and Keywords tags are concatenated; for any
                                // other tag, the first match wins.
                                if (condition == "{Author}" || condition == "{Keywords}")
                                {
                                    importValue += matchValue.Value;
                                    continue;
                                }
                                importValue = matchValue.Value;
                                break;
                            }
                            // Addresses are collected only while the Author entry is scanned, and
                            // are reset for each entry.
                            if (condition == "{Author}" && matchValue.Value.Contains("{Author Address}"))
                                tempAuthorAddress.Add(matchValue.Value);
                        }
                        // If a tag is absent from the record, its property keeps the value it
                        // already had.
                        if (string.IsNullOrEmpty(importValue)) continue;
                        string filed = importSeciton[importCount].Substring(importSeciton[importCount].IndexOf(':') + 1).Trim();
                        foreach (PropertyInfo property in fieldInfos)
                        {
                            if (!filed.Equals(property.Name))
                                continue;
                            string typeName = property.PropertyType.ToString();
                            // Tag removal is case-sensitive, unlike the matching above. For
                            // example, "{Author}: A&nbsp;{Author}: B&nbsp;" becomes "A\r\n  B".
                            string stitchingValue = importValue.Replace("&nbsp;", "\r\n").Replace(condition + ":", " ").TrimEnd('\r', '\n').Trim();
                            // Branches are chosen by type-name substrings; a Guid property matches
                            // none, so BibliographyId keeps the id assigned above.
                            if (typeName.Contains("BibliographyType"))
                            {
                                // Type comes from the parsed reference type, not from the text
                                // after the tag.
                                property.SetValue(bibliography, refTypeTeam, null);
                                break;
                            }
                            else if (typeName.Contains("String"))
                            {
                                if (typeName.Contains("[]"))
                                {
                                    if (property.Name == "Keywords")
                                    {
                                        string[] returnValue = DataFormat.KeyWordDispose(stitchingValue);
                                        property.SetValue(bibliography, returnValue, null);
                                        break;
                                    }
                                    else
                                    {
                                        // Mirrors Export's ";;" join; text with no ";;" becomes a
                                        // one-element array.
                                        if (stitchingValue.Contains(";;"))
                                        {
                                            string[] strValues = stitchingValue.Split(new String[] { ";;" }, StringSplitOptions.None);
                                            property.SetValue(bibliography, strValues, null);
                                            break;
                                        }
                                        else
                                        {
                                            string[] singleArray = { stitchingValue };
                                            property.SetValue(bibliography, singleArray, null);
                                            break;
                                        }
                                    }
                                }
                                // The patent check reads bibliography.Type, which this loop sets
                                // only if the map's Type entry comes before the Issue entry.
                                if (property.Name == "Issue")
                                {
                                    if (bibliography.Type != Ixririo.EvleVo.Model.BibliographyType.Patent)
                                        stitchingValue = DataFormat.IssueDispose(stitchingValue); 
                                }                                   
                                else if (property.Name == "Volume")
                                    stitchingValue = DataFormat.VolumeDispose(stitchingValue);
                                else if (property.Name == "PageScope")
                                    stitchingValue = DataFormat.PageScopeDispose(stitchingValue);
                                property.SetValue(bibliography, stitchingValue, null);
                                break;
                            }
                            else if (typeName.Contains("Int32"))
                            {
                                // Text that cannot be parsed is stored as 0.
                                int intStitchingValue = 0 ;
                                try
                                {
                                    if (property.Name == "Version")
                                        intStitchingValue = DataFormat.VersionDispose(stitchingValue);
                                    else
                                        intStitchingValue = int.Parse(stitchingValue);
                                }
                                catch
                                {
                                    intStitchingValue = 0;
                                }
                                property.SetValue(bibliography, intStitchingValue, null);
                                break;
                            }
                            else if (typeName.Contains("DateTime"))
                            {
                                // If DateTime.Parse rejects the text, a four-character value is
                                // tried as a year on 1 January. Any other rejected text keeps the
                                // default date, year 1, and if the year cannot be built,
                                // DateTime.Now is used.
                                DateTime outputTiem = new DateTime();
                                try
                                {
                                    outputTiem = DateTime.Parse(stitchingValue);
                                }
                                catch
                                {
                                    try
                                    {
                                        if (stitchingValue.Length == 4)
                                        {
                                            int year = int.Parse(stitchingValue);
                                            outputTiem = new DateTime(year, 1, 1);
                                        }
                                    }
                                    catch
                                    {
                                        outputTiem = DateTime.Now;
                                    }
                                }
                                // Dates before year 1753, including the year-1 default, are stored
                                // as null.
                                if (outputTiem.Year < 1753)
                                {
                                    property.SetValue(bibliography, null, null);
                                    break;
                                }

                                property.SetValue(bibliography, outputTiem, null);
                                break;
                            }
                            else if (typeName.Contains("Author[]") && property.Name.Contains("Authors"))
                            {
                                String authorString = stitchingValue;
                                List<String> listAuthorss = GetAuthorAddress(tempAuthorAddress);
                                Author[] authors = AuthorNameProcess.AuthorsDispost(authorString, bibliography.BibliographyId);
                                // If name processing returns null or an empty array, the whole
                                // text becomes a single author's FullName.
                                if (authors == null)
                                {
                                    Author author = new Author();
                                    author.AuthorId = Guid.NewGuid();
                                    author.BibliographyId = bibliography.BibliographyId;
                                    author.FullName = authorString;
                                    authors = new Author[] { author };
                                }
                                else if (authors.Length == 0)
                                {
                                    Author author = new Author();
                                    author.AuthorId = Guid.NewGuid();
                                    author.BibliographyId = bibliography.BibliographyId;
                                    author.FullName = authorString;
                                    authors = new Author[] { author };
                                }
                                // Addresses are applied after the authors are built, so the
                                // fallback author also gets an organization.
                                Valuation(listAuthorss, ref authors);
                                property.SetValue(bibliography, authors, null);
                                break;
                            }
                        }
                    }
                    bibliographies.Add(bibliography);
                }

                return bibliographies;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// 获取作者单位
        /// </summary>
        private List<string> GetAuthorAddress(List<string> authorAddress)
        {

            // No addresses gives null, which Valuation treats as nothing to assign.
            if (authorAddress == null || authorAddress.Count <= 0)
                return null;
            List<string> authorOrganization = new List<string>();
            foreach (string addressValue in authorAddress)
            {
                if (!string.IsNullOrEmpty(addressValue))
                {
                    // Tag removal is case-sensitive, so a differently cased tag stays in the text.
                    String address = addressValue.Replace("{Author Address}:", "");
                    // Trailing "&nbsp;" line markers are removed as whole units, leaving the
                    // address text itself untouched.
                    while (address.EndsWith("&nbsp;"))
                        address = address.Substring(0, address.Length - "&nbsp;".Length);
                    authorOrganization.Add(address.Trim());
                }
            }

            return authorOrganization;
        }

        /// <summary>
        /// 组装数据
        /// </summary>
        private void Valuation(List<String> listAddress, ref Author[] authorSection)
        {
            // Without addresses, existing Organization values stay as they are.
            if (listAddress == null || listAddress.Count <= 0)
                return;
            for (int i = 0; i < authorSection.Length; i++)
            {
                Author author = authorSection[i];
                // Addresses are matched to authors by position, and extra authors reuse the last
                // one: 3 authors with addresses X and Y get X, Y and Y.
                if (i < listAddress.Count)
                    author.Organization = listAddress[i];
                else
                    author.Organization = listAddress[listAddress.Count - 1];
            }
        }
        #endregion
    }
}
