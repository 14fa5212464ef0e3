/*
 * Parses tagged bibliographic text into Bibliography objects. The text comes either from a file
 * or, in clipboard mode, from the string passed as the path. Import splits the text into records
 * at each "\nER". A regex then pulls two-character tag/value pairs out of each record, and a
 * switch maps each tag onto a property. The PD value is held in a local until PY arrives, so a
 * record's print date depends on PD appearing before PY. The same order rule applies to IS before
 * SI and BP before EP. Records that yield no tag matches are dropped.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Ixririo.EvleVo.Model;
using System.Data.SqlTypes;
using System.Windows.Forms;

namespace EvleVo.KMS.Clients.ImportOrExport
{
    /// <summary>
    /// Implements IImport, but only Import does any work here.
    /// </summary>
    public class SCITex : IImport
    {
        /// <summary>The interface's text extractor is not offered by this format.</summary>
        System.Collections.Generic.List<Ixririo.EvleVo.Model.Bibliography> IImport.Extractor(string context)
        {
            throw new System.NotSupportedException();
        }
        /// <summary>
        /// When isClipboard is true, filePath is treated as the text itself and encoding is
        /// ignored. The result holds one Bibliography per record that had at least one tag match,
        /// in input order, and may be empty.
        /// </summary>
        public List<global::EvleVo.KMS.Clients.Model.Bibliography> Import(string filePath, bool isClipboard, Encoding encoding)
        {
            string fileContent = string.Empty;

            if (isClipboard)
            {
                fileContent = filePath;
            }
            else
            {
                fileContent = System.IO.File.ReadAllText(filePath, encoding);
            }

            List<global::EvleVo.KMS.Clients.Model.Bibliography> bibliographys = new List<global::EvleVo.KMS.Clients.Model.Bibliography>();

            string sContent = fileContent;
            // Each chunk runs from the text after one "\nER" up to the next one, so every field
            // line inside it is preceded by a newline. A trailing chunk such as "\nEF" produces no
            // matches and is skipped further down.
            string[] biblographies = sContent.Split(new string[] { "\nER" }, StringSplitOptions.RemoveEmptyEntries);

            foreach (string content in biblographies)
            {
                global::EvleVo.KMS.Clients.Model.Bibliography bibliography = null;

                // A field starts at a line whose first two characters are uppercase letters or
                // digits, followed by a space. Its value lazily extends up to the next line that
                // starts with two such characters. Continuation lines that begin with spaces
                // therefore stay inside the value, so multi-line fields like AU are kept whole.
                Regex regexItem = new Regex(@"\n(?<ItemName>[A-Z0-9]{2}) (?<ItemValue>[\s\S]*?)(?=\n[A-Z0-9]{2})");

                // The lookahead needs a following tag line, so the sentinel "\nZZ 00" is appended
                // to close the record's last real field. The sentinel itself has no tag after it
                // and is never matched.
                var itemMatches = regexItem.Matches(content + "\nZZ 00");
                // The object is created only when something matched. With zero matches the loop
                // below never runs, so the null bibliography is never dereferenced.
                if (itemMatches.Count > 0)
                {
                    bibliography = new global::EvleVo.KMS.Clients.Model.Bibliography();
                    bibliography.BibliographyId = Guid.NewGuid();
                }
                string month = string.Empty; //存储字段PD中的月信息
                foreach (Match match in itemMatches)
                {
                    if (match.Success)
                    {
                        // Group 2 is ItemValue, because named groups are numbered after group 0 in
                        // declaration order. Trim only strips the ends, so newlines and
                        // indentation inside a multi-line value remain.
                        string value = match.Groups[2].Value.Trim();

                        switch (match.Groups[1].Value)
                        {
                            case "PT":
                                {
                                    // Any other PT code leaves Type unchanged. A later DT field
                                    // can still override what is set here.
                                    if (value == "J") { bibliography.Type = BibliographyType.Journal; }
                                    else if (value == "C") { bibliography.Type = BibliographyType.Conference; }
                                    else if (value == "B" || value == "S") { bibliography.Type = BibliographyType.Book; }
                                    break;
                                }
                            case "DT":
                                {
                                    // Because fields are applied in record order, a DT containing
                                    // "Proceedings Paper" after PT J turns the record into a
                                    // Conference.
                                    if (value.Contains("Proceedings Paper")) { bibliography.Type = BibliographyType.Conference; }
                                    break;
                                }
                            case "AU":
                                {
                                    // Passes the raw, possibly multi-line author value together
                                    // with the id generated for this record.
                                    bibliography.Authors = AuthorNameProcess.AuthorsDispost(value, bibliography.BibliographyId);
                                    break;
                                }
                            case "TI":
                                {
                                    bibliography.Title = value;
                                    break;
                                }
                            case "LA":
                                {
                                    string lang = string.Empty;
                                    // Only the exact value "English" maps to "eng". Any other
                                    // language sets Language to an empty string.
                                    if (value == "English")
                                    {
                                        lang = "eng";
                                    }
                                    bibliography.Language = lang;
                                    break;
                                }
                            case "DE":
                                {
                                    // The separator is the single character ';', and empty pieces
                                    // are dropped, so "a; b;" becomes ["a", "b"] after the trims
                                    // below.
                                    string[] keyWords = value.Split(";".ToArray(), StringSplitOptions.RemoveEmptyEntries);
                                    for (int i = 0; i < keyWords.Length; i++)
                                    {
                                        keyWords[i] = keyWords[i].Trim();
                                    }
                                    bibliography.Keywords = keyWords;
                                    break;
                                }
                            case "AB":
                                {
                                    bibliography.Abstract = value;
                                    break;
                                }
                            case "NR":
                                {
                                    // Convert.ToInt32 throws on a non-numeric value. That
                                    // exception is not caught here, so it leaves Import and no
                                    // list is returned.
                                    bibliography.ReferenceCount = Convert.ToInt32(value);
                                    break;
                                }
                            case "PU":
                                {
                                    bibliography.Press = value;
                                    break;
                                }
                            case "PA":
                                {
                                    bibliography.Place = value;
                                    break;
                                }
                            case "SN":
                                {
                                    bibliography.ISSN = value;
                                    break;
                                }
                            case "PD":
                                {
                                    // Only stored here. It is consumed and cleared by the PY case,
                                    // so a PD appearing after PY in the same record has no effect
                                    // on the date.
                                    month = value.Trim();
                                    break;
                                }
                            case "PY":
                                {
                                    // Set outside the try, so a non-numeric PY propagates out of
                                    // Import. Only the date derivation below is protected.
                                    bibliography.Year = Convert.ToInt32(value);
                                    try
                                    {
                                        //此段专门处理时间信息
                                        //1.根据当前信息建立初始时间               
                                        DateTime date;
                                        if (month.Contains("-"))
                                        {
                                            // For a range like "JAN-FEB", only the part before the
                                            // dash is appended to the year. A failed TryParse
                                            // leaves date at default(DateTime), whose year 1 fails
                                            // the range check, so PrintDate keeps its previous
                                            // value.
                                            DateTime.TryParse(value + month.Split('-')[0], out date);
                                            if (date.Year >= 1900 && date.Year <= DateTime.Now.Year)
                                            {
                                                bibliography.PrintDate = date;
                                            }
                                        }
                                        else if (month.ToLower().Contains("spr"))
                                        {
                                            // Seasons map to the first day of a fixed month:
                                            // spring to March, summer to June, autumn to September
                                            // and winter to December. For example, PY 2010 with PD
                                            // "SPR" tries "2010/3/1". Whether that string parses
                                            // depends on the current culture.
                                            DateTime.TryParse(value + "/3/1", out date);
                                            if (date.Year >= 1900 && date.Year <= DateTime.Now.Year)
                                            {
                                                bibliography.PrintDate = date;
                                            }
                                        }
                                        else if (month.ToLower().Contains("sum"))
                                        {
                                            DateTime.TryParse(value + "/6/1", out date);
                                            if (date.Year >= 1900 && date.Year <= DateTime.Now.Year)
                                            {
                                                bibliography.PrintDate = date;
                                            }
                                        }
                                        else if (month.ToLower().Contains("aut"))
                                        {
                                            DateTime.TryParse(value + "/9/1", out date);
                                            if (date.Year >= 1900 && date.Year <= DateTime.Now.Year)
                                            {
                                                bibliography.PrintDate = date;
                                            }
                                        }
                                        else if (month.ToLower().Contains("win"))
                                        {
                                            DateTime.TryParse(value + "/12/1", out date);
                                            if (date.Year >= 1900 && date.Year <= DateTime.Now.Year)
                                            {
                                                bibliography.PrintDate = date;
                                            }
                                        }
                                        else
                                        {
                                            // Plain concatenation with no separator, so PY 2010
                                            // with PD "MAR 15" tries to parse "2010MAR 15". With
                                            // an empty PD it tries the bare year.
                                            DateTime.TryParse(value + month, out date);
                                            if (date.Year >= 1900 && date.Year <= DateTime.Now.Year)
                                            {
                                                bibliography.PrintDate = date;
                                            }
                                        }

                                        // If PrintDate equals SqlDateTime.MinValue (1 January
                                        // 1753) at this point, it is replaced with 1 July of Year.
                                        // For example, PY 2010 then gives 1 July 2010.
                                        if (bibliography.PrintDate != null && bibliography.PrintDate == (DateTime)SqlDateTime.MinValue)
                                        {
                                            if (bibliography.Year != 0 || bibliography.Year == null)
                                            {
                                                bibliography.PrintDate = new DateTime(bibliography.Year.Value, 7, 1);
                                            }
                                        }
                                        // month is also declared per record, so clearing it here
                                        // only matters when another PY appears in the same record.
                                        month = string.Empty;
                                    }
                                    catch (Exception)
                                    {

                                    }
                                    // Any exception raised during the date derivation was
                                    // swallowed above, leaving Year set and PrintDate as it was
                                    // before.
                                    break;
                                }
                            case "VL":
                                {
                                    bibliography.Volume = value;
                                    break;
                                }
                            case "IS":
                                {
                                    bibliography.Issue = value;
                                    break;
                                }
                            case "SI":
                                {
                                    // Appended with a comma: IS "3" followed by SI "SI" gives
                                    // "3,SI". If no IS came first, the null Issue concatenates as
                                    // empty, giving ",SI".
                                    bibliography.Issue = bibliography.Issue + "," + value;
                                    break;
                                }
                            case "BP":
                                {
                                    bibliography.PageScope = value;
                                    break;
                                }
                            case "EP":
                                {
                                    // BP "101" followed by EP "110" gives "101-110". An EP without
                                    // a preceding BP gives "-110".
                                    bibliography.PageScope = bibliography.PageScope + "-" + value;
                                    break;
                                }
                            case "PS":
                                {
                                    // Overwrites PageScope completely, discarding any BP/EP range
                                    // set earlier in the record, and vice versa.
                                    bibliography.PageScope = value;
                                    break;
                                }
                            case "DI":
                                {
                                    bibliography.DOI = value;
                                    break;
                                }
                            case "PG":
                                {
                                    // Like NR, a non-numeric PG throws out of Import.
                                    bibliography.PageCount = Convert.ToInt32(value);
                                    break;
                                }
                            case "SO":
                                {
                                    bibliography.Media = value;
                                    break;
                                }
                            // Unrecognised tags, including the ZZ sentinel, are ignored.
                            default:
                                {
                                    break;
                                }
                        }
                    }
                }
                // Null only for chunks with no tag matches, such as the text after the final
                // record.
                if (bibliography != null)
                {
                    bibliographys.Add(bibliography);
                }
            }
            return bibliographys;
        }
    }
}
