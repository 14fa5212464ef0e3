/*
 * Converts bibliography records to and from a line-based tagged text format in which records are
 * separated by blank lines and Import looks for fields that start with a '%' tag. Both directions
 * read the same XML template, taken from an embedded resource string or, when that is empty, from
 * Data\EndNoteExport.xml under the application's startup folder. The template has one element per
 * bibliography type, and its text lists '|'-separated entries that pair a tag with a Bibliography
 * property name, joined by '*'. Export walks these entries to write lines, and Import walks them
 * to pick field lines back out. Both directions read and write properties by reflection, matching
 * them by name, and turn any failure into false or null instead of throwing.
 */
using System;
using System.Text;
using System.Collections.Generic;
using System.Reflection;
using System.Xml;
using EvleVo.KMS.Clients.Model;
using BibliographyType = Ixririo.EvleVo.Model.BibliographyType;
using Author = Ixririo.EvleVo.Model.Author;

namespace EvleVo.KMS.Clients.ImportOrExport
{
    /// <summary>
    /// Implements both the import and export interfaces and keeps no fields, so each call loads and
    /// parses the template again.
    /// </summary>
    public class EndNoteExport : IImport,IExport
    {
        /// <summary>The interface's text extractor is not offered by this format.</summary>
        System.Collections.Generic.List<Ixririo.EvleVo.Model.Bibliography> IImport.Extractor(string context)
        {
            throw new System.NotSupportedException();
        }
        /// <summary>
        /// Builds one text block for every record in data. When isBorad is true it puts the text on
        /// the clipboard, and otherwise it writes the text to filePath. Returns true on success,
        /// and false if any step throws, including a missing or malformed template.
        /// </summary>
        public bool Export(List<Bibliography> data, string filePath, bool isBorad)
        {
            try
            {
                XmlDocument doc = new XmlDocument();

                // An empty resource string makes the template come from the file beside the
                // application instead.
                string res_data = Resources.Resources.EndNoteExport;

                if (!String.IsNullOrEmpty(res_data))
                {
                    doc.LoadXml(res_data);
                }
                else
                {
                    doc.Load(new System.IO.DirectoryInfo(System.Windows.Forms.Application.StartupPath).FullName + @"\Data\EndNoteExport.xml");
                }

                // Holds the current record's template entries, for example a hypothetical entry
                // "%T*Title", and is refilled for each record.
                string[] type;
                // Fetched once and reused for every record and every entry.
                PropertyInfo[] proPertyInfo = typeof(Bibliography).GetProperties();
                // Output for all records builds up in this one buffer.
                var stringS = new StringBuilder();
                foreach (var item in data)
                {
                    BibliographyType t = BibliographyType.General;
                    if (!String.IsNullOrEmpty(item.Type.ToString()))
                    {
                        t = item.Type;
                    }
                    // The label written for the Type property. It is taken from the record's own
                    // type before any template fallback below, and types without a case, such as
                    // Law, are labelled "General".
                    string typeString = "";
                    switch (t)
                    {
                        case BibliographyType.General:
                            typeString = "Generic";
                            break;
                        case BibliographyType.Journal:
                            typeString = "Journal Article";
                            break;
                        case BibliographyType.Book:
                            typeString = "Book";
                            break;
                        case BibliographyType.ConferencePaper:
                            typeString = "Conference Paper";
                            break;
                        case BibliographyType.Patent:
                            typeString = "Patent";
                            break;
                        case BibliographyType.Newspaper:
                            typeString = "Magazine Article";
                            break;
                        case BibliographyType.Software:
                            typeString = "Computer Program";
                            break;
                        case BibliographyType.Degree:
                            typeString = "Thesis";
                            break;
                        case BibliographyType.Report:
                            typeString = "Report";
                            break;
                        case BibliographyType.BookSection:
                            typeString = "Book Section";
                            break;
                        default:
                            typeString = "General";
                            break;
                    }
                    // The element is looked up by the enum's name, so Journal selects
                    // EndNoteExport/Journal. A type with no element gives a null node.
                    XmlNode node = doc.SelectSingleNode("EndNoteExport/" + t);
                    try
                    {
                        // Splitting on '|' gives one entry per possible output line, in template
                        // order, which is also the order the lines are written.
                        type = node.InnerText.Trim().Split('|');
                    }
                    catch
                    {
                        // A null node throws above, so the record falls back to the General
                        // element. The passed-in object's Type is also changed to General, so
                        // callers see that change. If General is missing too, the throw reaches
                        // the outer catch.
                        t = BibliographyType.General;
                        item.Type = t;
                        node = doc.SelectSingleNode("EndNoteExport/" + t);
                        type = node.InnerText.Trim().Split('|');
                    }


                    for (int i = 0; i < type.Length; i++)
                    {
                        // The text after the first '*' names the property. With no '*', IndexOf
                        // gives -1 and the whole entry is taken.
                        string pro = type[i].Substring(type[i].IndexOf('*')+1);
                        // Property names are unique, so at most one property matches an entry.
                        // Each break below only ends the search for this entry, which means a null
                        // or empty value writes no line.
                        foreach (PropertyInfo property in proPertyInfo)
                        {

                            if (pro.Equals(property.Name))
                            {
                                object val = property.GetValue(item, null);

                                if (val == null)
                                {
                                    break;
                                }


                                // Author arrays write one line per author, using FullName, or
                                // Organization when FullName is empty. A null slot, or an author
                                // with neither value, writes nothing.
                                if (val is Author[])
                                {
                                    Author[] auInfo = val as Author[];
                                    if (auInfo.Length <= 0)
                                    {
                                        break;
                                    }
                                    for (int o = 0; o < auInfo.Length; o++)
                                    {
                                        Author a = auInfo[o];
                                        if (a != null)
                                        {
                                            if (!String.IsNullOrEmpty(a.FullName))
                                            {
                                                stringS.Append(type[i].Replace(property.Name, a.FullName) + "\r\n");
                                            }
                                            else if (!String.IsNullOrEmpty(a.Organization))
                                            {
                                                stringS.Append(type[i].Replace(property.Name, a.Organization) + "\r\n");
                                            }
                                        }

                                    }
                                    break;
                                }

                                // String arrays are joined into one line with ";" between the
                                // items. For ["a","b","c"], p=0 and p=1 add "a;" and "b;", and p=2
                                // is the last item and adds "c", giving "a;b;c". A single item is
                                // written alone.
                                if (val is String[])
                                {
                                    String[] S = val as String[];
                                    if (S.Length <= 0)
                                    {
                                        break;
                                    }
                                    string referenceStr = "";

                                    for (int p = 0; p < S.Length; p++)
                                    {
                                        string s = S.GetValue(p).ToString();
                                        if (S.Length == 1 || p == S.Length - 1)
                                        {
                                            referenceStr += s;
                                        }
                                        if (p < S.Length - 1)
                                        {

                                            referenceStr += s + ";";

                                        }

                                    }
                                    // Empty only when the array is one empty string; ["",""] still
                                    // gives ";".
                                    if (String.IsNullOrEmpty(referenceStr))
                                    {
                                        break;
                                    }
                                    stringS.Append(type[i].Replace(property.Name, referenceStr) + "\r\n");
                                    break;

                                }
                                // Any Guid except Guid.Empty is written in its standard text form,
                                // and Guid.Empty writes no line.
                                if (val is Guid)
                                {
                                    Guid g = (Guid)(val);
                                    if (g == Guid.Empty)
                                    {
                                        break;
                                    }
                                    stringS.Append(type[i].Replace(property.Name, val.ToString()));
                                    stringS.Append("\r\n");
                                }
                                else if (property.Name.Equals("Type"))
                                {
                                    // The Type property writes the label chosen by the switch
                                    // above instead of the enum name.
                                    stringS.Append(type[i].Replace(property.Name, typeString));
                                    stringS.Append("\r\n");
                                }
                                else
                                {
                                    // Any other property is written through ToString, and empty
                                    // text skips the entry.
                                    if (String.IsNullOrEmpty(val.ToString()))
                                    {
                                        break;
                                    }
                                    // The property name inside the entry is replaced by the value,
                                    // so "%T*Title" with the title "Cells" becomes "%T*Cells", and
                                    // the '*' turns into a space at the end.
                                    stringS.Append(type[i].Replace(property.Name, val.ToString()));
                                    stringS.Append("\r\n");
                                }
                            }
                        }
                    }
                    // Every field line already ends in "\r\n", so these two more leave two blank
                    // lines after each record. Import uses this three-line-break gap as its first
                    // choice of record separator.
                    stringS.Append("\r\n");
                    stringS.Append("\r\n");
                }

                // Turns each tag separator into a space. Any '*' inside a field value is replaced
                // as well.
                string exportStr = stringS.ToString().Replace('*', ' ');
                if (isBorad)
                {
                    System.Windows.Forms.Clipboard.SetDataObject(exportStr);
                }

                else
                {
                    // The false argument means an existing file is overwritten rather than
                    // appended to, and the text is written as UTF-8.
                    var sw = new System.IO.StreamWriter(filePath, false, System.Text.Encoding.UTF8);
                    sw.Write(exportStr);
                    sw.Close();
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Parses tagged text into new Bibliography objects, one per record. When isClipboard is
        /// true, filePath carries the text itself rather than a path, and encoding is used only for
        /// file reads. Returns null for empty input, a missing file, a record type with no template
        /// element, or any thrown error.
        /// </summary>
        public List<Bibliography> Import(string filePath, bool isClipboard, Encoding encoding)
        {
            string context = string.Empty;
            if(isClipboard )
            {
                context = filePath;
            }
            else if (System.IO.File.Exists(filePath))
            {
                using (var reader = new System.IO.StreamReader(filePath, encoding))
                {
                    context = reader.ReadToEnd();
                }
            }
            // Both a missing file and an empty clipboard text end here with null.
            if (string.IsNullOrEmpty(context))
            {
                return null;
            }

            try
            {
                XmlDocument doc = new XmlDocument();

                // Uses the same template source, with the same fallback, as Export.
                string res_data = Resources.Resources.EndNoteExport;

                if (!String.IsNullOrEmpty(res_data))
                {
                    doc.LoadXml(res_data);
                }
                else
                {
                    doc.Load(new System.IO.DirectoryInfo(System.Windows.Forms.Application.StartupPath).FullName + @"\Data\EndNoteExport.xml");
                }

                List<Bibliography> bibInfos = new List<Bibliography>();
                PropertyInfo[] proPertyInfos = typeof(Bibliography).GetProperties();
                // Refilled for each record from that record's template element.
                string[] type = null;

                // Line breaks are turned into "&nbsp;" markers so the record and field patterns
                // can use "&" and "%" as boundaries. A lone "\n" is converted only when the text
                // has a blank line somewhere. Otherwise LF-only text stays as one record.
                if (context.Contains("\r\n"))
                {
                    context = context.Replace("\r\n", "&nbsp;");
                }
                else if(context.Contains("\n\n"))
                {
                    context = context.Replace("\n", "&nbsp;");
                }
                // Records are first split on three line-break markers, which is the gap Export
                // leaves. Empty pieces are dropped.
                string[] files =context.Split(new string[] {"&nbsp;&nbsp;&nbsp;"}, StringSplitOptions.RemoveEmptyEntries);
                // Each "%0" type line counts as one record. If that count differs from the number
                // of pieces, records are taken to be separated by a single blank line instead. For
                // example, three records with one blank line between them give one piece but three
                // "%0" matches, so the text is split again on two markers.
                if(System.Text.RegularExpressions.Regex.Matches(context, @"%0[^&]*").Count != files.Length)
                {
                    files = context.Split(new string[] { "&nbsp;&nbsp;" }, StringSplitOptions.RemoveEmptyEntries);
                }

                for (int k = 0; k < files.Length; k++)
                {
                    if (!String.IsNullOrEmpty(files[k]))
                    {


                        // The "[^&]*" stops at the '&' of the next marker, so the match is the
                        // whole type line, such as "%0 Journal Article".
                        var vv = System.Text.RegularExpressions.Regex.Match(files[k], @"%0[^&]*");

                        string type2 = vv.Value;


                        string typeStr = "";
                        if (!String.IsNullOrEmpty(type2))
                        {
                            // The text after the first space is the type label, "Journal Article"
                            // in that example. A record without a type line is treated as General.
                            typeStr = type2.Substring(type2.IndexOf(' ')).Trim();
                        }
                        else
                        {
                            typeStr = "General";
                        }

                        BibliographyType t = BibliographyType.General;
                        // Labels are compared without regard to case. Unknown labels become
                        // General, and two different labels both map to Law.
                        switch (typeStr.ToLower())
                        {
                            case "general":
                                t = BibliographyType.General;
                                break;
                            case "journal article":
                                t = BibliographyType.Journal;
                                break;
                            case "book":
                                t = BibliographyType.Book;
                                break;
                            case "conference paper":
                                t = BibliographyType.ConferencePaper;
                                break;
                            case "patent":
                                t = BibliographyType.Patent;
                                break;
                            case "newspaper article":
                                t = BibliographyType.Newspaper;
                                break;
                            case "computer program":
                                t = BibliographyType.Software;
                                break;
                            case "thesis":
                                t = BibliographyType.Degree;
                                break;
                            case "report":
                                t = BibliographyType.Report;
                                break;
                            case "book section":
                                t = BibliographyType.BookSection;
                                break;
                            case "legal rule or regulation":
                            case "unused 1":
                                t = BibliographyType.Law;
                                break;
                            default:
                                t = BibliographyType.General;
                                break;                            
                        }

                        // Uses the same element lookup by enum name as Export, but here a missing
                        // element makes the whole import return null, dropping the records already
                        // parsed.
                        XmlNode node = doc.SelectSingleNode("EndNoteExport/" + t);
                       
                        try
                        {
                            // Each '*' becomes a space, so every entry reads as tag, space,
                            // property name, and the key/value split below depends on that.
                            type = node.InnerText.Replace('*', ' ').Trim().Split('|');
                        }
                        catch
                        {
                            return null;
                        }

                        // Collects every field in the record: '%', one tag character, one
                        // whitespace character, then text up to the next '%'. A field's text is
                        // therefore cut at any '%' it contains, and matches keep their trailing
                        // "&nbsp;" markers.
                        var newss = System.Text.RegularExpressions.Regex.Matches(files[k], @"%.{1}\s{1}[^%]*");

                        Bibliography bibinfo = new Bibliography();
                        // The id is set before any fields are read because the author parsing
                        // below links each Author to it.
                        bibinfo.BibliographyId = Guid.NewGuid();

                        for (int j = 0; j < type.Length; j++)
                        {
                            // For an entry "%T Title", key is "%T" and val is "Title".
                            string key = type[j].Substring(0, type[j].IndexOf(' '));
                            string val = type[j].Replace(key, "").Trim();
                            string s = "";
                            int cont = 0;
                            // Finds the first field whose text starts with key, ignoring case. The
                            // loop runs at most twice: Media looked up under %B retries once under
                            // %J, and Authors looked up under %Z retries once under %A. cont
                            // prevents a second retry.
                            while (true)
                            {
                                foreach (System.Text.RegularExpressions.Match item in newss)
                                {
                                    if (item.Value.ToLower().StartsWith(key.ToLower()))
                                    {
                                        // For MediaEn, a %J field is skipped when
                                        // DataFormat.IsChineseCharacters accepts it or when it
                                        // repeats the Media value already set. That comparison
                                        // sees Media only if an earlier template entry has filled
                                        // it.
                                        if (val == "MediaEn" && key == "%J" && ( global::EvleVo.KMS.Clients.Business.DataFormat.IsChineseCharacters(item.Value) || "%J " + bibinfo.Media == item.Value.Replace("&nbsp;", "")))
                                        {
                                            continue;
                                        }
                                        s = item.Value;
                                        break;
                                    }
                                }
                                if (!String.IsNullOrEmpty(s))
                                {
                                    break;
                                }
                                if (val == "Media" && key == "%B" && cont == 0)
                                {
                                    key = "%J";
                                    cont++;
                                }
                                else if(val == "Authors" && key == "%Z" && cont == 0)
                                {
                                    key = "%A";
                                    cont++;
                                }
                                else
                                {
                                    break;
                                }
                            }
                            // A template entry with no matching field leaves its property at the
                            // value a new Bibliography has.
                            if (String.IsNullOrEmpty(s))
                            {
                                continue;
                            }
                            // Markers become real line breaks and the tag is cut off. The index is
                            // taken from the unconverted text, which gives the same position
                            // because the first space follows the tag. For example, "%T
                            // Cells&nbsp;" becomes "%T Cells\r\n", then " Cells\r\n", which trims
                            // to "Cells".
                            var codeStr2 = s.Replace("&nbsp;", "\r\n").Substring(s.IndexOf(' ')).Trim();

                            foreach (PropertyInfo item in proPertyInfos)
                            {
                                if (val.Equals(item.Name))
                                {
                                    // The property is classified by the text of its type name, and
                                    // the checks run in order: BibliographyType, then String,
                                    // Int32, DateTime and Author[].
                                    var vvv = item.PropertyType.ToString();
                                    if (vvv.Contains("BibliographyType"))
                                    {
                                        // Stores the record type t parsed from the type line, not
                                        // the field's own text.
                                        item.SetValue(bibinfo, t, null);
                                        break;

                                    }
                                    else if (vvv.Contains("String"))
                                    {
                                        if (vvv.Contains("[]"))
                                        {
                                            // Keywords go through KeyWordDispose. Other string
                                            // arrays are split on ";;", keeping empty pieces, or
                                            // else hold the whole text as a single item.
                                            if (item.Name == "Keywords")
                                            {
                                                string[] codeStr3 = global::EvleVo.KMS.Clients.Business.DataFormat.KeyWordDispose(codeStr2);
                                                item.SetValue(bibinfo, codeStr3, null);
                                                break;

                                            }

                                            if (codeStr2.Contains(";;"))
                                            {
                                                item.SetValue(bibinfo, codeStr2.Split(new string[] { ";;" }, StringSplitOptions.None), null);
                                                break;
                                            }
                                            else
                                            {
                                                item.SetValue(bibinfo, new string[] { codeStr2 }, null);
                                                break;
                                            }
                                        }
                                        else
                                        {
                                            // Issue, Volume and PageScope text is normalized by
                                            // its DataFormat helper. Volume is left as is for
                                            // patents, but that check sees the Type only if the
                                            // Type entry came earlier in the template.
                                            if (item.Name == "Issue")
                                            {
                                                codeStr2 = global::EvleVo.KMS.Clients.Business.DataFormat.IssueDispose(codeStr2);
                                            }
                                            else if(item.Name == "Volume")
                                            {
                                                if (bibinfo.Type != BibliographyType.Patent)
                                                {
                                                    codeStr2 = global::EvleVo.KMS.Clients.Business.DataFormat.VolumeDispose(codeStr2);
                                                }
                                            }
                                            else if(item.Name == "PageScope")
                                            {
                                                codeStr2 = global::EvleVo.KMS.Clients.Business.DataFormat.PageScopeDispose(codeStr2);
                                            }
                                            item.SetValue(bibinfo, codeStr2, null);
                                            break;
                                        }
                                    }
                                    else if (vvv.Contains("Int32"))
                                    {
                                        // Version goes through VersionDispose and any other
                                        // integer through int.Parse. Any failure stores 0.
                                        int i = 0;
                                        try
                                        {
                                            if (item.Name == "Version")
                                            {
                                                i = global::EvleVo.KMS.Clients.Business.DataFormat.VersionDispose(codeStr2);
                                            }
                                            else
                                            {
                                                i = int.Parse(codeStr2);
                                            }

                                        }
                                        catch
                                        {
                                            i = 0;
                                        }
                                        item.SetValue(bibinfo, i, null);
                                        break;
                                    }
                                    else if (vvv.Contains("DateTime"))
                                    {
                                        // A failed parse is logged and leaves d at its default
                                        // value, year 1, which the year check below turns into
                                        // null.
                                        DateTime d = new DateTime();
                                        try
                                        {
                                            d = DateTime.Parse(codeStr2);
                                        }
                                        catch (Exception ex)
                                        {
                                            EventLogProcess.Write(ex);
                                        }

                                        // Years before 1753, including that default, store null.
                                        if (d.Year < 1753)
                                        {
                                            item.SetValue(bibinfo, null, null);
                                            break;
                                        }
                                        else
                                        {
                                            item.SetValue(bibinfo, d, null);
                                            break;
                                        }
                                    }
                                    else if (vvv.Contains("Author[]")&& item.Name.Contains("Authors"))
                                    {
                                        // For non-patents, every %A field in the record is
                                        // gathered and its tags removed, whichever key matched;
                                        // patents use the matched field text alone. For example,
                                        // "%A X&nbsp;%A Y&nbsp;" becomes " X&nbsp; Y&nbsp;" before
                                        // AuthorsDispost parses it.
                                        string author = "";
                                        if (bibinfo.Type != BibliographyType.Patent)
                                        {
                                            var aus = System.Text.RegularExpressions.Regex.Matches(files[k], @"%A{1}\s{1}[^%]*");
                                            if (aus.Count > 0)
                                            {
                                                foreach (System.Text.RegularExpressions.Match authorMatch in aus)
                                                {
                                                    author += authorMatch.Value;
                                                }
                                                author = author.Replace("%A", "");
                                            }
                                        }
                                        else
                                        {
                                            author = codeStr2;
                                        }

                                        Author[] authors = AuthorNameProcess.AuthorsDispost(author, bibinfo.BibliographyId);

                                        // If AuthorsDispost returns nothing, a single Author is
                                        // stored with the raw text as FullName, linked to the
                                        // record by its id.
                                        if (authors == null || authors.Length == 0)
                                        {
                                            Author auinfo = new Author() { AuthorId = Guid.NewGuid(), BibliographyId = bibinfo.BibliographyId, FullName = author };
                                            authors = new Author[] { auinfo };
                                        }

                                        item.SetValue(bibinfo, authors, null);
                                        break;
                                    }

                                }
                            }

                           
                        }
                        // A record is added even when none of its fields matched.
                        bibInfos.Add(bibinfo);
                    }
                }

                return bibInfos;
            }
            catch
            {
                // Any exception returns null rather than a partial list.
                return null;
            }
        }
    }
}
