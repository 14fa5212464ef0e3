/*
 * Turns one HTML page into bibliography data in two passes inside Extractor. In the first pass
 * each FieldPattern regex runs over the page, and every match's Content group is decoded, cleaned
 * by rules chosen from the field name, normalized, de-duplicated and joined with "; " into a
 * wrapper dictionary keyed by field name. In the second pass the wrapper is written onto the
 * Bibliography through reflection. Keys equal to a property name are converted by that property's
 * type; other keys are checked against a long list of named cases that build Author arrays,
 * keyword arrays, dates, page ranges and abstracts from one or more wrapper entries. Several cases
 * read values that other keys already set on the bibliography, or the class member dic1, which
 * this method fills but never clears, so the order in which wrapper keys are visited can change
 * the result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using System.Reflection;
using EvleVo.KMS.Clients;
using EvleVo.KMS.Clients.Model;
using Ixririo.EvleVo.Model;

namespace EvleVo.KMS.Clients.Business
{
    public partial class HtmlExtractorProcess
    {
        /// <summary>
        /// Returns true when at least one field produced a wrapper entry, after writing those
        /// entries onto bibliography. Returns false, leaving bibliography untouched, when none did.
        /// The ref parameter itself is never reassigned; only its properties change, through
        /// PropertyInfo.SetValue. Failures in the generic integer and date conversions are logged
        /// and swallowed, but several special cases below call Convert.ToInt32, Convert.ToDateTime
        /// or Dictionary.Add, and those can throw out of the method.
        /// </summary>
        private bool Extractor(string htmlString, Ixririo.EvleVo.Model.FieldPattern[] fields, ref Ixririo.EvleVo.Model.Bibliography bibliography)
        {
            // Hand-off between the two passes, mapping field name to its final text. Add throws
            // ArgumentException if two FieldPattern entries share a Name. Every stored value is
            // non-null, because it comes either from string.Join or from a non-empty Replacement,
            // so the later checks of the form wrapper[x] == null amount to "key absent".
            Dictionary<string, string> wrapper = new Dictionary<string, string>();
            foreach (Ixririo.EvleVo.Model.FieldPattern field in fields)
            {
                // Only fields with a pattern search the page. A field without a pattern but with a
                // Replacement skips all cleanup and stores its Replacement text unchanged as a
                // constant, even when the page is empty. A field with neither contributes nothing.
                if (!string.IsNullOrEmpty(field.Pattern))
                {
                    // Collects the distinct cleaned values of every match for this one field; at
                    // the end of the field they become a single wrapper entry.
                    List<string> values = new List<string>();
                    // IgnoreCase lets a pattern written with <A> also find <a>. Each match is
                    // cleaned separately. A page with no match leaves values empty, and an invalid
                    // pattern makes Regex throw ArgumentException.
                    foreach (Match match in Regex.Matches(htmlString, field.Pattern, RegexOptions.IgnoreCase))
                    {
                        // Only the named group Content is used. A pattern without that group
                        // yields an empty string here, which the empty-value check near the end of
                        // the loop discards. Trim runs before HtmlDecode, so spacing produced by
                        // decoding, such as the no-break space from &nbsp;, is still present after
                        // this step.
                        string value = System.Web.HttpUtility.HtmlDecode(match.Groups["Content"].Value.Trim());
                        // A Replacement works as a template: each ${Content} in it is replaced by
                        // the match text. For example, Replacement "Vol. ${Content}" with match
                        // "12" gives "Vol. 12". A Replacement without the placeholder turns every
                        // match into the same fixed text.
                        if (!string.IsNullOrEmpty(field.Replacement))
                            value = field.Replacement.Replace("${Content}", value);
                        // The per-name cleanup is one if/else-if chain. A field handled by a named
                        // branch never reaches the generic RemoveHtml step at the end of the
                        // chain, whatever its Processing setting is. References goes straight to
                        // GetStandardReferences with its markup intact.
                        if (field.Name.Equals("References"))
                            value = GetStandardReferences(value);
                        else if (field.Name == "EIAuthors")
                        {
                            // Superscript tags become square brackets before the remaining tags
                            // are removed, so affiliation marks survive as text such as "Li
                            // Wei[1,2]". The EIAuthors case in the second pass reads these
                            // bracketed marks. Only the exact spellings <Sup>, </Sup>, <SUP> and
                            // </SUP> are converted here.
                            value = value.Replace("<Sup>", "[").Replace("</Sup>", "]").Replace("<SUP>", "[").Replace("</SUP>", "]");
                            // Removes markup. The four alternatives match opening tags with
                            // attributes, closing tags, HTML comments, and any other <...> run.
                            // ExplicitCapture keeps the parentheses from creating capture groups.
                            // For example, "<b>Li</b> Wei" becomes "Li Wei".
                            value = Regex.Replace(value, "(<[a-zA-Z]+[^>]*>)|(</[a-zA-Z\\d]+>)|(<!--[a-zA-Z\\d]*[^>]*-->)|(<[^>]+>)", string.Empty, RegexOptions.IgnoreCase | RegexOptions.ExplicitCapture);
                            // Decodes a second time. An entity that was encoded twice, such as
                            // &amp;amp;, became &amp; at the start of the loop and becomes & here.
                            // The final Trim removes spaces left behind where leading or trailing
                            // tags were stripped.
                            value = System.Web.HttpUtility.HtmlDecode(value).Trim();
                        }
                        else if (field.Name == "EIAuthor.Organization")
                        {
                            // Same bracket conversion for the organization list, so each
                            // affiliation keeps its leading mark, e.g. "[1] Dept of Physics". The
                            // EIAuthors case splits this text on '[' and pairs these marks with
                            // the authors' marks.
                            value = value.Replace("<Sup>", "[").Replace("</Sup>", "]").Replace("<SUP>", "[").Replace("</SUP>", "]");
                            value = Regex.Replace(value, "(<[a-zA-Z]+[^>]*>)|(</[a-zA-Z\\d]+>)|(<!--[a-zA-Z\\d]*[^>]*-->)|(<[^>]+>)", string.Empty, RegexOptions.IgnoreCase | RegexOptions.ExplicitCapture);
                            value = System.Web.HttpUtility.HtmlDecode(value).Trim();
                        }
                        else if (field.Name == "IEEE.Book.Author.FullName")
                        {
                            // Each closing anchor becomes ';', so linked names "<A x>Li</A> <A
                            // x>Wang</A>" end as "Li; Wang;" once the tags are stripped. The
                            // IEEE.Book.Author.FullName case then splits on ';' and trims each
                            // name.
                            value = value.Replace("</A>", ";").Replace("</a>", ";");
                            value = Regex.Replace(value, "(<[a-zA-Z]+[^>]*>)|(</[a-zA-Z\\d]+>)|(<!--[a-zA-Z\\d]*[^>]*-->)|(<[^>]+>)", string.Empty, RegexOptions.IgnoreCase | RegexOptions.ExplicitCapture);
                            value = System.Web.HttpUtility.HtmlDecode(value).Trim();
                        }
                        else if (field.Name == "WanFang.KeywordsWithHtml")
                        {
                            // Closing anchors become ';' here too, giving one ';'-separated piece
                            // per linked keyword. The WanFang.KeywordsWithHtml case splits on both
                            // ';' and '；'.
                            value = value.Replace("</A>", ";").Replace("</a>", ";");
                            value = Regex.Replace(value, "(<[a-zA-Z]+[^>]*>)|(</[a-zA-Z\\d]+>)|(<!--[a-zA-Z\\d]*[^>]*-->)|(<[^>]+>)", string.Empty, RegexOptions.IgnoreCase | RegexOptions.ExplicitCapture);
                            value = System.Web.HttpUtility.HtmlDecode(value).Trim();
                        }
                        else if (field.Name == "KeywordsWithHtml")
                        {
                            // Same anchor-to-';' conversion for the generic KeywordsWithHtml case,
                            // which uses the result as Keywords when no Keywords entry exists.
                            value = value.Replace("</A>", ";").Replace("</a>", ";");
                            value = Regex.Replace(value, "(<[a-zA-Z]+[^>]*>)|(</[a-zA-Z\\d]+>)|(<!--[a-zA-Z\\d]*[^>]*-->)|(<[^>]+>)", string.Empty, RegexOptions.IgnoreCase | RegexOptions.ExplicitCapture);
                            value = System.Web.HttpUtility.HtmlDecode(value).Trim();
                        }
                        else if (field.Name == "WanFang.AuthorsWithHtml")
                        {
                            // Linked author names become ';'-separated for the
                            // WanFang.AuthorsWithHtml case, which builds one Author for each
                            // piece.
                            value = value.Replace("</A>", ";").Replace("</a>", ";");
                            value = Regex.Replace(value, "(<[a-zA-Z]+[^>]*>)|(</[a-zA-Z\\d]+>)|(<!--[a-zA-Z\\d]*[^>]*-->)|(<[^>]+>)", string.Empty, RegexOptions.IgnoreCase | RegexOptions.ExplicitCapture);
                            value = System.Web.HttpUtility.HtmlDecode(value).Trim();
                        }
                        else if (field.Name == "WanFang.MediaWithHtml")
                        {
                            // Linked journal names become ';'-separated. The WanFang.MediaWithHtml
                            // case later drops duplicates and rejoins the names with ';'.
                            value = value.Replace("</A>", ";").Replace("</a>", ";");
                            value = Regex.Replace(value, "(<[a-zA-Z]+[^>]*>)|(</[a-zA-Z\\d]+>)|(<!--[a-zA-Z\\d]*[^>]*-->)|(<[^>]+>)", string.Empty, RegexOptions.IgnoreCase | RegexOptions.ExplicitCapture);
                            value = System.Web.HttpUtility.HtmlDecode(value).Trim();
                        }
                        else if (field.Name == "AuthorsWithSuperscript")
                        {
                            // Opening superscripts of any case become '['. How the closing tag is
                            // handled depends on whether the text still contains an anchor, which
                            // is tested next.
                            value = Regex.Replace(value, "<Sup>", "[", RegexOptions.IgnoreCase | RegexOptions.Compiled);
                            // When a literal <a> or <A> tag is present, names are treated as
                            // separated by anchors, so </Sup> only closes the mark. Otherwise the
                            // end of each superscript also ends an author.
                            if (Regex.IsMatch(value, "<a>", RegexOptions.IgnoreCase | RegexOptions.Compiled))
                            {
                                value = Regex.Replace(value, "</Sup>", "]", RegexOptions.IgnoreCase | RegexOptions.Compiled);
                            }
                            else
                            {
                                // A closing superscript plus an optional following comma becomes
                                // "];". For example, "Li Wei<sup>1</sup>, Zhang San<sup>1,2</sup>"
                                // becomes "Li Wei[1]; Zhang San[1,2];". The AuthorsWithSuperscript
                                // case splits that on ';' and then separates each name from its
                                // mark at '['.
                                value = Regex.Replace(value, "</Sup>,?", "];", RegexOptions.IgnoreCase | RegexOptions.Compiled);
                            }
                            // Closing anchors also end an author, which covers the
                            // anchor-separated form detected above.
                            value = value.Replace("</A>", ";").Replace("</a>", ";");
                            value = Regex.Replace(value, "(<[a-zA-Z]+[^>]*>)|(</[a-zA-Z\\d]+>)|(<!--[a-zA-Z\\d]*[^>]*-->)|(<[^>]+>)", string.Empty, RegexOptions.IgnoreCase | RegexOptions.ExplicitCapture);
                            value = System.Web.HttpUtility.HtmlDecode(value).Trim();
                        }
                        else if (field.Name == "JAP.AIP.Author.Organization")
                        {
                            // Affiliation marks become brackets, so each affiliation starts with
                            // its mark, e.g. "[1]Dept A;[2]Dept B" once the breaks below turn into
                            // ';'. The AuthorsWithSuperscript case splits each piece at ']' to
                            // pair mark and name.
                            value = Regex.Replace(value, "<Sup>", "[", RegexOptions.IgnoreCase | RegexOptions.Compiled);
                            value = Regex.Replace(value, "</Sup>", "]", RegexOptions.IgnoreCase | RegexOptions.Compiled);
                            value = Regex.Replace(value, "<BR\\s*/?>", ";", RegexOptions.IgnoreCase | RegexOptions.Compiled);
                            value = Regex.Replace(value, "(<[a-zA-Z]+[^>]*>)|(</[a-zA-Z\\d]+>)|(<!--[a-zA-Z\\d]*[^>]*-->)|(<[^>]+>)", string.Empty, RegexOptions.IgnoreCase | RegexOptions.ExplicitCapture);
                            value = System.Web.HttpUtility.HtmlDecode(value).Trim();
                        }
                        else if (field.Name != "Wanfang.medicine.Keywords" && field.Name != "Sciencedirect.Journal.Author.Organization" && field.Name != "Sciencedirect.Journal.Author.FullNameByLi" && field.Name != "Informs.Keywords" && field.Name != "Wanfang.AuthorWithOrgnizationNo" && field.Name != "Wanfang.OrganizationWithNo")
                        {
                            // Undoes two URL-encoding forms in place names: '+' becomes a space,
                            // and the lowercase %2f becomes '/'. For example, "New+York" becomes
                            // "New York".
                            if (field.Name == "Place")
                            {
                                value = value.Replace("+", " ").Replace("%2f", "/");
                            }
                            else if (field.Name == "ACS.Authors")
                            {
                                // Deletes whole SPAN and A elements, contents included, until no
                                // '<' remains. Only the plain text between those elements is left,
                                // and the ACS.Authors case splits it on commas and "and".
                                bool tagsRemain = true;
                                while (tagsRemain)
                                {
                                    // The loop ends only when the text has no '<' at all, so each
                                    // pass has to remove at least one.
                                    if (value.IndexOf('<') != -1)
                                    {
                                        // Removes every copy of the first SPAN or A element found;
                                        // the lazy [\s\S]*? stops at the nearest closing tag. If a
                                        // '<' remains that begins neither element, the match value
                                        // is empty and string.Replace throws ArgumentException
                                        // because the search string has zero length.
                                        value = value.Replace(Regex.Match(value, "<SPAN[\\s\\S]*?>[\\s\\S]*?</SPAN>|<A[\\s\\S]*?>[\\s\\S]*?</A>", RegexOptions.IgnoreCase).Value, "");
                                    }
                                    else
                                    {
                                        tagsRemain = false;
                                    }
                                }
                            }
                            else if (field.Processing == Ixririo.EvleVo.Model.FieldProcessing.RemoveHtml)
                            {
                                value = Regex.Replace(value, "(<[a-zA-Z]+[^>]*>)|(</[a-zA-Z\\d]+>)|(<!--[a-zA-Z\\d]*[^>]*-->)|(<[^>]+>)", string.Empty, RegexOptions.IgnoreCase | RegexOptions.ExplicitCapture);
                                value = System.Web.HttpUtility.HtmlDecode(value).Trim();
                            }
                        }
                        // Drops a leading "<正>" marker. The marker is three characters ('<', one
                        // character, '>'), so Substring(3) removes exactly it. Tag removal usually
                        // strips it earlier; this line covers fields that kept their markup.
                        if (value.StartsWith("<正>"))
                            value = value.Substring(3, value.Length - 3);
                        // Author.FullNameAndFullNameEn keeps its whitespace untouched, because its
                        // second-pass case splits Chinese and English names on runs of two spaces.
                        if (!field.Name.Equals("Author.FullNameAndFullNameEn"))
                        {
                            // The WanFang keyword fields turn their spacing into ';' through
                            // ReplaceDoubleSpaceWithSemicolon, and
                            // Sciencedirect.Journal.Author.Organization is left as it is. Every
                            // other field has each run of two or more whitespace characters
                            // collapsed to one space, so "Li \n\t Wei" becomes "Li Wei".
                            if (field.Name.Equals("WanFang.Keywords") || field.Name.Equals("WanFang.ForeignKeywords"))
                                value = ReplaceDoubleSpaceWithSemicolon(value);
                            else if (!field.Name.Equals("Sciencedirect.Journal.Author.Organization"))
                                value = Regex.Replace(value, "\\s{2,}", " ", RegexOptions.IgnoreCase | RegexOptions.ExplicitCapture);
                        }
                        // A second chain keyed by field name, in which at most one branch runs and
                        // each branch calls one standardizing helper. Author.FullName and Authors
                        // share RealAuthorNames and differ only in its boolean argument.
                        // ncbi.PrintDate passes 1 to StandardPriteDate where PrintDate passes 0.
                        // PublishDate and ModifiedDate share StandardPublishDate. Keywords,
                        // ForeignKeywords and nstl.Keywords share GetStandardKeywords, and
                        // EIKeywords uses GetEIStandardKeywords. Each result still goes through
                        // the empty and duplicate checks below.
                        if (field.Name == "Title")
                            value = GetStandardTite(value);
                        else if (field.Name == "Author.FullName")
                            value = RealAuthorNames(value, true);
                        else if (field.Name == "Authors")
                            value = RealAuthorNames(value, false);
                        else if (field.Name == "Author.Organization")
                            value = RealAuthorOrganizations(value);
                        else if (field.Name == "ncbi.PrintDate")
                            value = StandardPriteDate(value, 1);
                        else if (field.Name == "PublishDate" || field.Name == "ModifiedDate")
                            value = StandardPublishDate(value, 0);
                        else if (field.Name == "PrintDate")
                            value = StandardPriteDate(value, 0);
                        else if (field.Name == "PageCount")
                            value = GetStandardPageCount(value);
                        else if (field.Name == "Country")
                            value = GetStandardCountryCode(value);
                        else if (field.Name == "Keywords" || field.Name == "ForeignKeywords" || field.Name == "nstl.Keywords")
                            value = GetStandardKeywords(value);
                        else if (field.Name == "EIKeywords")
                            value = GetEIStandardKeywords(value);
                        else if (field.Name == "Abstract" || field.Name == "ForeignAbstract")
                        {
                            // The literal "Without abstract." becomes empty. The empty check below
                            // then drops it, so that match stores no Abstract text.
                            if (value == "Without abstract.")
                                value = "";
                            else
                                value = GetStandardAbstract(value);
                        }
                        else if (field.Name == "DutyPerson")
                            value = GetStandardDutyPerson(value);
                        else if (field.Name == "DOI")
                            value = GetStandardDOI(value);
                        else if (field.Name == "Degree.Media")
                            value = GetStandardDegreeMedia(value);
                        else if (field.Name == "OldCNKI.Journal.MediaEn")
                            value = GetStandardOldCNKIJournalMediaEn(value);
                        else if (field.Name == "OldCNKI.Collection.Media")
                            value = GetStandardOldCNKICollectionMedia(value);
                        else if (field.Name == "OldCNKI.Conference.Author")
                            value = GetStandardOldCNKIConferenceAuthor(value);
                        else if (field.Name != "Wanfangdata.Journal.Author.Organization")
                        {
                            // Media, EIMedia and EIAbbreviateMedia share GetStandardMedia, so the
                            // EIMedia and EIAbbreviateMedia fallbacks in the second pass see
                            // standardized text. Wanfangdata.Journal.Author.Organization skips
                            // this block, which only acts on these media names, Year and
                            // Author.FullNameOnlySplitByFenHao.
                            if (field.Name == "Media" || field.Name == "EIMedia" || field.Name == "EIAbbreviateMedia")
                                value = GetStandardMedia(value);
                            else if (field.Name == "Year")
                            {
                                // For Year each match replaces all earlier ones, so only the last
                                // match survives. That holds even when the last match is empty,
                                // because this add happens before the empty check below. The check
                                // then sees the value as already present and skips it.
                                values.Clear();
                                values.Add(value);
                            }
                            else if (field.Name == "Author.FullNameOnlySplitByFenHao")
                                value = GetStandardAuthorName(value);
                        }
                        // De-duplication is exact and case-sensitive: two matches that clean to
                        // the same text count once, and empty results are dropped. Insertion order
                        // is kept.
                        if (!string.IsNullOrEmpty(value) && !values.Contains(value))
                            values.Add(value);
                    }
                    // All distinct values are joined with "; ", so matches "Li" and "Wang" give
                    // "Li; Wang". Second-pass cases that split on ';' therefore see a leading
                    // space on every later item. An Author.FullName field that matched nothing
                    // still stores its own name as placeholder text. The Author.FullName case
                    // recognizes that placeholder and falls back to AuthorEn or affiliations,
                    // while the CNKI.Journal.Author.FullName case treats it as an author list that
                    // is present and skips its work.
                    if (values.Count > 0)
                        wrapper.Add(field.Name, string.Join("; ", values.ToArray()));
                    else if (field.Name == "Author.FullName" && values.Count == 0)
                        wrapper.Add(field.Name, "Author.FullName");
                }
                else if (!string.IsNullOrEmpty(field.Replacement))
                    wrapper.Add(field.Name, field.Replacement);
            }
            // If no field produced anything, the code below is skipped and the method returns
            // false without touching bibliography.
            if (wrapper.Count > 0)
            {
                // Maps the public property names of the runtime type of bibliography to their
                // PropertyInfo, so each wrapper key can be looked up by exact, case-sensitive
                // name.
                Dictionary<string, PropertyInfo> dictionary = new Dictionary<string, PropertyInfo>();
                foreach (PropertyInfo p in bibliography.GetType().GetProperties())
                    dictionary.Add(p.Name, p);
                // Keys are visited in the dictionary's enumeration order. Several cases below read
                // values that other keys have already written, such as Authors, PageScope or dic1,
                // so their outcome depends on which key comes first.
                foreach (string key in wrapper.Keys)
                {
                    // A key that names a property is converted by the property's type. A dotted
                    // key can never match, because C# property names cannot contain '.'. All
                    // dotted keys, and any undotted name the bibliography type lacks, go to the
                    // special-case branch instead.
                    if (dictionary.ContainsKey(key))
                    {
                        #region 统一格式
                        // The type checks below are independent ifs rather than a chain. A string
                        // property first receives the raw text here, and the key-specific ifs
                        // further down (Language, PageScope, Issue, Volume, ISSN, ForeignTitle)
                        // then overwrite it with a cleaned value.
                        if (dictionary[key].PropertyType == typeof(string))//字符串类型.
                        {
                            dictionary[key].SetValue(bibliography, wrapper[dictionary[key].Name], null);
                        }
                        // Integer properties take the first run of digits, with leading zeros
                        // removed. For example, "Vol. 007" yields "007", then "7", then 7. Both
                        // int and int? properties are handled here.
                        if (dictionary[key].PropertyType == typeof(int) || dictionary[key].PropertyType == typeof(int?))//整数类型.
                        {
                            try
                            {
                                Match match = Regex.Match(wrapper[dictionary[key].Name], @"\d+");
                                if (match.Success)
                                {
                                    // A run made only of zeros trims to "", which int.Parse
                                    // rejects with FormatException. A run too long for int raises
                                    // OverflowException. Both are caught below and logged, and the
                                    // property keeps its earlier value.
                                    dictionary[key].SetValue(bibliography, int.Parse(match.Groups[0].Value.TrimStart('0')), null);
                                }
                            }
                            catch (Exception ex)
                            {
                                // Conversion failures go to the event log, and processing
                                // continues with the next type check and the next key.
                                EventLogProcess.Write(ex);
                            }
                        }
                        // Dates are parsed by DateTime.Parse under the current culture.
                        // "2010-03-05" parses; text such as "unknown" throws FormatException,
                        // which is logged, and the property keeps its earlier value.
                        if (dictionary[key].PropertyType == typeof(DateTime) || dictionary[key].PropertyType == typeof(DateTime?))//时间类型.
                        {
                            try
                            {
                                dictionary[key].SetValue(bibliography, DateTime.Parse(wrapper[dictionary[key].Name]), null);
                            }
                            catch (Exception ex)
                            {
                                EventLogProcess.Write(ex);
                            }
                        }
                        // String arrays are split on both ',' and ';', and each piece is trimmed.
                        // Empty pieces are kept, so "a; b" gives "a","b" but "a;;b" gives
                        // "a","","b".
                        if (dictionary[key].PropertyType == typeof(string[]))//字符串数组类型.
                        {
                            string[] items = wrapper[dictionary[key].Name].Split(new char[] { ',', ';' });
                            for (int i = 0; i < items.Length; i++)
                            {
                                items[i] = items[i].Trim();
                            }
                            dictionary[key].SetValue(bibliography, items, null);
                        }
                        // Author arrays are rebuilt from text. Names are split on ';', and a
                        // single resulting entry is split again on the word "and" in any case, so
                        // "Li Wei and Wang Fang" gives two authors. The comma split is used only
                        // when the ';' split yields nothing, which requires text made of ';'
                        // characters alone.
                        if (dictionary[key].PropertyType == typeof(Ixririo.EvleVo.Model.Author[]))//作者数组类型.
                        {
                            string[] names = wrapper[dictionary[key].Name].Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                            string[] organZations = wrapper[dictionary[key].Name].Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                            Ixririo.EvleVo.Model.Author[] authors = null;
                            if (names.Length > 0)
                            {
                                if (names.Length == 1)
                                {
                                    names = Regex.Split(names[0], @" and ", RegexOptions.IgnoreCase | RegexOptions.Compiled);
                                }
                                authors = new Ixririo.EvleVo.Model.Author[names.Length];
                                for (int i = 0; i < names.Length; i++)
                                {
                                    // Each author gets a fresh Guid and the bibliography's
                                    // BibliographyId, so extracting the same page twice gives
                                    // different AuthorIds for the same names.
                                    authors[i] = new Ixririo.EvleVo.Model.Author { AuthorId = Guid.NewGuid(), BibliographyId = bibliography.BibliographyId, FullName = names[i].Trim() };
                                }
                            }
                            else if (organZations.Length > 0)
                            {
                                if (organZations.Length == 1)
                                {
                                    organZations = Regex.Split(organZations[0], @" and ", RegexOptions.IgnoreCase | RegexOptions.Compiled);
                                }
                                authors = new Ixririo.EvleVo.Model.Author[organZations.Length];
                                for (int i = 0; i < organZations.Length; i++)
                                {
                                    authors[i] = new Ixririo.EvleVo.Model.Author { AuthorId = Guid.NewGuid(), BibliographyId = bibliography.BibliographyId, FullName = organZations[i].Trim() };
                                }
                            }
                            dictionary[key].SetValue(bibliography, authors, null);
                        }
                        // Language is stored twice: first the raw text above, then the
                        // GetStandardLanuage result here, which is the value that remains.
                        if (key == "Language" && dictionary[key].PropertyType == typeof(string) && !string.IsNullOrEmpty(wrapper[dictionary[key].Name]))
                        {
                            dictionary[key].SetValue(bibliography, GetStandardLanuage(wrapper[dictionary[key].Name]), null);
                        }
                        // PageScope likewise ends as the GetStandardPageScope result. The
                        // PageStart/PageEnd case only fills PageScope while it is still null or
                        // empty, so this value wins if its key comes first.
                        if (key == "PageScope")
                        {
                            dictionary[key].SetValue(bibliography, GetStandardPageScope(wrapper[key]), null);
                        }
                        if (key == "Issue" || key == "Volume")
                        {
                            // Issue and Volume lose leading zeros and then surrounding double
                            // quotes. "007" becomes "7", while "\"007\"" only loses its quotes,
                            // because the zeros are not at the front when TrimStart runs.
                            dictionary[key].SetValue(bibliography, wrapper[key] != null ? wrapper[key].ToString().TrimStart('0').Trim('"') : string.Empty, null);
                        }
                        if (key == "ISSN")
                        {
                            // Every occurrence of the text "false" is removed from the ISSN, so
                            // "1234-5678false" becomes "1234-5678".
                            dictionary[key].SetValue(bibliography, wrapper[key] == null ? string.Empty : wrapper[key].ToString().Replace("false", ""), null);
                        }
                        // A foreign title without a Title entry to go with it is promoted: Title
                        // receives it and ForeignTitle is cleared. Independently, ForeignTitle is
                        // cleared whenever DataFormat.IsChineseCharacters accepts its text.
                        if (key == "ForeignTitle")
                        {
                            if (wrapper.ContainsKey("ForeignTitle") && wrapper["ForeignTitle"] != null)
                            {
                                if (!wrapper.ContainsKey("Title") || wrapper["Title"] == null)
                                {
                                    dictionary["Title"].SetValue(bibliography, wrapper["ForeignTitle"], null);
                                    dictionary["ForeignTitle"].SetValue(bibliography, string.Empty, null);
                                }
                            }
                            if (DataFormat.IsChineseCharacters(wrapper["ForeignTitle"].ToString()))
                            {
                                dictionary["ForeignTitle"].SetValue(bibliography, string.Empty, null);
                            }
                        }
                        #endregion
                    }
                    else
                    {
                        #region 特殊处理
                        // s.Title first removes anchors whose href is "#hit" plus digits and that
                        // wrap an image. It then turns every remaining tag into a space and writes
                        // the result to Title. "<b>Heat</b> flow" becomes " Heat  flow"; no
                        // trimming or space collapsing follows at this step.
                        if (key == "s.Title" && wrapper.ContainsKey("s.Title"))
                        {
                            string content = wrapper["s.Title"].ToString();
                            string strReg1 = "\\<a[^>]*href\\=\"?\\#hit\\d+\"?[^>]*\\>[^<]*\\<img[^>]*\\>\\<\\/a\\>";
                            Regex reg1 = new Regex(strReg1, RegexOptions.IgnoreCase);
                            if (Regex.IsMatch(content, strReg1, RegexOptions.IgnoreCase))
                                content = reg1.Replace(content, string.Empty);
                            // The lazy </?.*?> matches one opening or closing tag at a time.
                            // Replacing each tag with a space keeps the words on either side of it
                            // apart.
                            string strReg = "</?.*?>";
                            Regex reg = new Regex(strReg, RegexOptions.IgnoreCase);
                            if (Regex.IsMatch(content, strReg, RegexOptions.IgnoreCase))
                                content = reg.Replace(content, " ");
                            dictionary["Title"].SetValue(bibliography, content, null);
                        }
                        // WFR.DutyPerson puts each space-separated token on its own line in
                        // DutyPerson, so "Wang Li Zhang" becomes "Wang\nLi\nZhang". The split is
                        // on single spaces, so a name that contains a space is split as well.
                        if (key == "WFR.DutyPerson" && wrapper.ContainsKey("WFR.DutyPerson"))
                        {
                            string[] ss = wrapper["WFR.DutyPerson"].Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                            string str = "";
                            foreach (string sss in ss)
                            {
                                str += sss.ToString() + "\n";
                            }
                            // Removes the newline added after the last token. With no tokens, str
                            // stays empty and DutyPerson is set to "".
                            if (str.Length > 0)
                            {
                                str = str.Substring(0, str.Length - 1);
                            }
                            dictionary["DutyPerson"].SetValue(bibliography, str, null);
                        }
                        // CNKI.Place is copied to Place unchanged. It does not pass through the
                        // '+' and %2f handling that the Place field gets in the first pass.
                        if (key == "CNKI.Place" && wrapper.ContainsKey("CNKI.Place"))
                        {
                            string value = wrapper["CNKI.Place"];
                            dictionary["Place"].SetValue(bibliography, value, null);
                        }
                        // Keywords come from the text inside each anchor of the stored value, so
                        // the stored HTML must still contain its <A> elements. No trimming or
                        // de-duplication is done, and a value without anchors sets Keywords to an
                        // empty array.
                        if (key == "WFNewReport.Keywords" && wrapper.ContainsKey("WFNewReport.Keywords"))
                        {
                            string wy = wrapper["WFNewReport.Keywords"].ToString();
                            // '.' does not match a newline, so an anchor whose text spans lines is
                            // not captured.
                            string mm = "<A.*?>(?<Content>.*?)</A>";
                            MatchCollection mctt = Regex.Matches(wy, mm, RegexOptions.IgnoreCase);
                            List<string> wyu = new List<string>();
                            foreach (Match me in mctt)
                            {
                                wyu.Add(me.Groups["Content"].ToString());
                            }
                            dictionary["Keywords"].SetValue(bibliography, wyu.ToArray(), null);
                        }
                        // WFNewReport.FullName creates one Author per space-separated token. These
                        // authors get an AuthorId but no BibliographyId. Authors is replaced even
                        // when there are no tokens, which leaves an empty array.
                        if (key == "WFNewReport.FullName")
                        {
                            List<Ixririo.EvleVo.Model.Author> aus = new List<Ixririo.EvleVo.Model.Author>();
                            string[] arr = new string[0];
                            if (wrapper.ContainsKey("WFNewReport.FullName"))
                                arr = wrapper["WFNewReport.FullName"].Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                            if (arr.Length > 0)
                            {
                                foreach (string arr1 in arr)
                                {
                                    Ixririo.EvleVo.Model.Author au = new Ixririo.EvleVo.Model.Author();
                                    au.AuthorId = Guid.NewGuid();
                                    au.FullName = arr1.ToString();
                                    aus.Add(au);
                                }
                            }
                            dictionary["Authors"].SetValue(bibliography, aus.ToArray(), null);
                        }
                        // WF.DutyPerson joins the texts of successive anchors with newlines into
                        // DutyPerson, so anchors "Li" and "Wang" give "Li\nWang". [\s\S]*? lets an
                        // anchor's text span lines; the trailing newline is removed below.
                        if (key == "WF.DutyPerson" && wrapper.ContainsKey("WF.DutyPerson"))
                        {
                            string wtt = wrapper["WF.DutyPerson"].ToString();
                            string WAX = "<A.*?>(?<Content>[\\s\\S]*?)</A>";
                            MatchCollection mct = Regex.Matches(wtt, WAX, RegexOptions.IgnoreCase);
                            string ws = "";
                            foreach (Match httMatch in mct)
                            {
                                ws += httMatch.Groups["Content"].ToString() + "\n";
                            }
                            if (ws.Length > 0)
                            {
                                ws = ws.Substring(0, ws.Length - 1);
                            }
                            dictionary["DutyPerson"].SetValue(bibliography, ws, null);
                        }
                        // Creates one Author for each anchor that starts exactly with <A href="
                        // (any case). Anchors with other attributes before href are not matched.
                        // Authors is replaced even when nothing matches, which leaves an empty
                        // array.
                        if (key == "IEEE.Journal.Author.FullName")
                        {
                            List<Ixririo.EvleVo.Model.Author> list = new List<Ixririo.EvleVo.Model.Author>();
                            if (wrapper.ContainsKey("IEEE.Journal.Author.FullName"))
                            {
                                string strReg = "<A href=\".*?\">(?<Author>[\\s\\S]*?)</A>";
                                string str = wrapper["IEEE.Journal.Author.FullName"].ToString();
                                MatchCollection mcts = Regex.Matches(str, strReg, RegexOptions.IgnoreCase);
                                foreach (Match httMatch in mcts)
                                {
                                    Ixririo.EvleVo.Model.Author author = new Ixririo.EvleVo.Model.Author();
                                    author.AuthorId = Guid.NewGuid();
                                    author.BibliographyId = bibliography.BibliographyId;
                                    author.FullName = httMatch.Groups["Author"].ToString();
                                    list.Add(author);
                                }
                            }
                            dictionary["Authors"].SetValue(bibliography, list.ToArray(), null);
                        }
                        if (key == "Wiley.Collection.PublishDate" && wrapper.ContainsKey("Wiley.Collection.PublishDate"))
                        {
                            string value = wrapper["Wiley.Collection.PublishDate"].ToString();
                            // The first one- or two-digit number is read as the month and the
                            // first four-digit number as the year. Example: "12 2009" gives
                            // "2009-12". A value without either number is skipped.
                            Match mmMatch = Regex.Match(value, @"\b\d{1,2}\b", RegexOptions.IgnoreCase);
                            Match yyMatch = Regex.Match(value, @"\b\d{4}\b", RegexOptions.IgnoreCase);
                            if (mmMatch.Success && yyMatch.Success)
                            {
                                int mm = Convert.ToInt32(mmMatch.Groups[0].ToString());
                                int yy = Convert.ToInt32(yyMatch.Groups[0].ToString());
                                string result = yy + "-" + mm;
                                // A first short number above 12, as in "13 2009", gives "2009-13",
                                // which Convert.ToDateTime rejects with FormatException, and
                                // nothing in this method catches it. A valid pair yields the first
                                // day of that month.
                                DateTime PublishDate = Convert.ToDateTime(result.ToString());
                                dictionary["PublishDate"].SetValue(bibliography, PublishDate, null);
                            }
                        }
                        // WX.Authors splits names on ';'. Affiliations come from WX.Organization
                        // split on ';'. An affiliation entry containing a comma contributes only
                        // its second comma-separated piece, so "1,Tsinghua University" gives
                        // "Tsinghua University".
                        if (key == "WX.Authors")
                        {
                            string[] authors = wrapper["WX.Authors"].ToString().Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                            string[] Agencys = new string[0];
                            List<string> Agencyy = new List<string>();
                            List<Ixririo.EvleVo.Model.Author> lts = new List<Ixririo.EvleVo.Model.Author>();
                            // The affiliation entry is used only when it exists and is not blank.
                            // Otherwise every author is created without an affiliation.
                            if (wrapper.ContainsKey("WX.Organization") && wrapper["WX.Organization"].ToString().Trim() != "")
                            {
                                Agencys = wrapper["WX.Organization"].ToString().Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                                foreach (string Agencyys in Agencys)
                                {
                                    if (Agencyys.Contains(","))
                                    {
                                        string[] sss = Agencyys.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                                        // An entry whose only comma is its first or last character
                                        // leaves a single piece after RemoveEmptyEntries, and
                                        // sss[1] then throws IndexOutOfRangeException.
                                        Agencyy.Add(sss[1].ToString());
                                    }
                                    else
                                    {
                                        Agencyy.Add(Agencyys);
                                    }
                                }
                            }
                            if (authors.Length > 0)
                            {
                                int no = 0;
                                foreach (string author in authors)
                                {
                                    Ixririo.EvleVo.Model.Author au = new Ixririo.EvleVo.Model.Author();
                                    au.AuthorId = System.Guid.NewGuid();
                                    au.BibliographyId = bibliography.BibliographyId;
                                    au.FullName = author;
                                    if (Agencyy.Count > 0)
                                    {
                                        // A single affiliation, or an affiliation count different
                                        // from the author count, gives every author the first
                                        // affiliation. Only equal counts pair them by position, so
                                        // authors A;B with affiliations X;Y give A with X and B
                                        // with Y.
                                        if (Agencyy.Count == 1 || Agencyy.Count != authors.Length)
                                        {
                                            au.Organization = Agencyy[0];
                                        }
                                        else if (no <= Agencyy.Count - 1)
                                        {
                                            au.Organization = Agencyy[no];
                                        }
                                        // The counter advances once per author whenever any
                                        // affiliation exists, so it stays equal to the author's
                                        // position for the positional pairing.
                                        no++;
                                    }
                                    lts.Add(au);
                                }
                            }
                            dictionary["Authors"].SetValue(bibliography, lts.ToArray(), null);
                        }
                        // JZ.PageSocp holds the start page. With a non-blank JZ.PageCount, the end
                        // page is start + count - 1, so start 15 with 4 pages gives "15-18".
                        // Without a count, PageScope is just the start page. Non-numeric text,
                        // including several joined values, makes Convert.ToInt32 throw
                        // FormatException, which is not caught here.
                        if (key == "JZ.PageSocp")
                        {
                            int pagestart = Convert.ToInt32(wrapper["JZ.PageSocp"].ToString());
                            int pageend = 0;
                            string ended = pagestart.ToString();
                            if (wrapper.ContainsKey("JZ.PageCount") && wrapper["JZ.PageCount"].ToString().Trim() != "")
                            {
                                pageend = pagestart + Convert.ToInt32(wrapper["JZ.PageCount"].ToString()) - 1;
                                ended = pagestart + "-" + pageend;
                            }
                            dictionary["PageScope"].SetValue(bibliography, ended, null);
                        }
                        if (key == "BS.Authors")
                        {
                            List<Ixririo.EvleVo.Model.Author> lts = new List<Ixririo.EvleVo.Model.Author>();
                            string[] authors = new string[0];
                            // The separator is ';' when present, otherwise a space when present;
                            // otherwise the whole text is one name. Because ';' is tested first,
                            // "Li Wei;Wang Fang" keeps names that contain spaces intact. The
                            // ContainsKey guards always pass, because key was taken from wrapper.
                            if (wrapper["BS.Authors"].ToString().Contains(";"))
                                authors = wrapper.ContainsKey("BS.Authors") ? wrapper["BS.Authors"].Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries) : new string[0];
                            else if (wrapper["BS.Authors"].ToString().Contains(" "))
                                authors = wrapper.ContainsKey("BS.Authors") ? wrapper["BS.Authors"].Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries) : new string[0];
                            else
                                authors = wrapper.ContainsKey("BS.Authors") ? wrapper["BS.Authors"].Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries) : new string[0];
                            if (authors.Length > 0)
                            {
                                foreach (string author in authors)
                                {
                                    Ixririo.EvleVo.Model.Author au = new Ixririo.EvleVo.Model.Author();
                                    au.AuthorId = Guid.NewGuid();
                                    au.BibliographyId = bibliography.BibliographyId;
                                    au.FullName = author;
                                    lts.Add(au);
                                }
                            }
                            dictionary["Authors"].SetValue(bibliography, lts.ToArray(), null);
                        }
                        // Q.Author.FullName splits names on ';' and takes affiliations from
                        // Q.Author.Organization. One affiliation, or an affiliation count
                        // different from the name count, gives everyone the first affiliation.
                        // Only equal counts pair names and affiliations by position.
                        if (key == "Q.Author.FullName")
                        {
                            List<Ixririo.EvleVo.Model.Author> lt = new List<Ixririo.EvleVo.Model.Author>();
                            string Authors = wrapper["Q.Author.FullName"].ToString();
                            string[] aths = Authors.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                            List<string> ath = new List<string>();
                            foreach (string aths1 in aths)
                            {
                                ath.Add(aths1);
                            }
                            string[] Org = wrapper.ContainsKey("Q.Author.Organization") ? wrapper["Q.Author.Organization"].Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries) : new string[0];
                            int no = 0;
                            foreach (string s0 in ath)
                            {
                                Ixririo.EvleVo.Model.Author au = new Ixririo.EvleVo.Model.Author();
                                au.AuthorId = Guid.NewGuid();
                                au.BibliographyId = bibliography.BibliographyId;
                                au.FullName = s0;
                                if (Org.Length > 0)
                                {
                                    if (Org.Length == 1 || Org.Length != ath.Count)
                                    {
                                        au.Organization = Org[0];
                                    }
                                    else if (no <= Org.Length - 1)
                                    {
                                        au.Organization = Org[no];
                                        // The counter moves only in the positional branch, which
                                        // is the only branch that reads it.
                                        no++;
                                    }
                                }
                                lt.Add(au);
                            }
                            dictionary["Authors"].SetValue(bibliography, lt.ToArray(), null);
                        }
                        // news.FullName extracts bylines and drops staff labels. The appended
                        // space gives the last name a trailing separator, so the piece pattern
                        // below can match it.
                        if (key == "news.FullName")
                        {
                            List<Ixririo.EvleVo.Model.Author> lts = new List<Ixririo.EvleVo.Model.Author>();
                            string authors = wrapper["news.FullName"].ToString() + " ";
                            List<string> ll = new List<string>();
                            // When the text contains full-width parentheses, everything before the
                            // first "（" is kept as one candidate. That text is also what gets
                            // split next; the parenthesized part is discarded.
                            if (Regex.IsMatch(authors, @"(?<Content>.*?)（.*）"))
                            {
                                authors = Regex.Match(authors, @"(?<Content>.*?)\（.*\）").Groups["Content"].ToString();
                                ll.Add(authors);
                            }
                            // The brackets form a character class, so each lazy match runs up to
                            // and including the first ';', '|', '*' or whitespace character. "张三
                            // 李四 " gives "张三 " and "李四 ". A trailing ';' is removed from each
                            // piece; other separators stay.
                            if (Regex.IsMatch(authors, @".*?[;|\s*]"))
                            {
                                MatchCollection mcs = Regex.Matches(authors, @".*?[;|\s*]");
                                foreach (Match ms in mcs)
                                {
                                    string ls = ms.Groups[0].ToString();
                                    if (ls.EndsWith(";"))
                                    {
                                        ls = ls.Substring(0, ls.Length - 1);
                                    }
                                    ll.Add(ls);
                                }
                            }
                            foreach (string l in ll)
                            {
                                string t = l;
                                // A piece that contains 记者 (reporter) or 通讯员 (correspondent)
                                // followed by a non-separator character keeps only the text after
                                // that word. For example, "记者张三 " becomes "张三 ".
                                if (Regex.IsMatch(t, @"(?<Content>记者|通讯员)[^;|\s*]"))
                                {
                                    t = Regex.Match(l, @"(记者|通讯员)(?<Content>.*)").Groups["Content"].ToString();
                                }
                                // Pieces that are blank, or that still contain one of the listed
                                // staff labels (记者, 通讯员, 整理, 实习生, 本报, 特约), are skipped. The
                                // remaining pieces become authors as they are.
                                if (!(t.Contains("整理") || t.Contains("记者") || t.Contains("通讯员") || t.Trim() == "" || t.Contains("实习生") || t.Contains("本报") || t.Contains("特约")))
                                {
                                    Ixririo.EvleVo.Model.Author author = new Ixririo.EvleVo.Model.Author();
                                    author.AuthorId = Guid.NewGuid();
                                    author.BibliographyId = bibliography.BibliographyId;
                                    author.FullName = t;
                                    lts.Add(author);
                                }
                            }
                            dictionary["Authors"].SetValue(bibliography, lts.ToArray(), null);
                        }
                        // JZ.Authors takes names from SPAN elements with the exact class list
                        // "looklikelink authorname aqslistener". Affiliations and e-mail addresses
                        // come from JZ.Organization, or, when that key is absent, from
                        // j.JZ.Organization split on ';'.
                        if (key == "JZ.Authors")
                        {
                            List<string> targetss = new List<string>();
                            List<Ixririo.EvleVo.Model.Author> lts = new List<Ixririo.EvleVo.Model.Author>();
                            if (Regex.IsMatch(wrapper["JZ.Authors"].ToString(), "<SPAN class=\"looklikelink authorname aqslistener\".*?>(?<Content>.*?)</SPAN>", RegexOptions.IgnoreCase))
                            {
                                //作者
                                MatchCollection mcs = Regex.Matches(wrapper["JZ.Authors"].ToString(), "<SPAN class=\"looklikelink authorname aqslistener\".*?>(?<Content>.*?)</SPAN>", RegexOptions.IgnoreCase);
                                foreach (Match ms in mcs)
                                {
                                    targetss.Add(ms.Groups["Content"].ToString().Trim());
                                }
                            }
                            List<string> orgs = new List<string>();
                            List<string> ems = new List<string>();
                            if (wrapper.ContainsKey("JZ.Organization"))
                            {
                                //单位
                                MatchCollection mccs = Regex.Matches(wrapper["JZ.Organization"].ToString(), @"</SUP>(?<Content>.*?)<BR>", RegexOptions.IgnoreCase);
                                // Each affiliation is the text between a closing </SUP> and the
                                // next <BR>. When that text has the e-mail label followed by text
                                // and whitespace, the part after the label, running greedily up to
                                // the last whitespace, is also recorded as an e-mail.
                                foreach (Match ccs in mccs)
                                {
                                    if (Regex.IsMatch(ccs.Groups["Content"].ToString().Trim(), "E‐mail: (?<Content>.*)\\s.*", RegexOptions.IgnoreCase))
                                    {
                                        ems.Add(Regex.Match(ccs.Groups["Content"].ToString().Trim(), "E‐mail: (?<Content>.*)\\s.*").Groups["Content"].ToString());
                                    }
                                    // The whole affiliation text is kept even when it contained an
                                    // e-mail, so orgs and ems are filled independently of each
                                    // other and can differ in length.
                                    orgs.Add(ccs.Groups["Content"].ToString().Trim());
                                }
                            }
                            else
                            {
                                string[] sss = null;
                                // The fallback entry j.JZ.Organization is read only when it is
                                // present and not blank. E-mails taken from it are trimmed.
                                if (wrapper.ContainsKey("j.JZ.Organization") && wrapper["j.JZ.Organization"] != null && wrapper["j.JZ.Organization"].ToString().Trim() != "")
                                {
                                    sss = wrapper["j.JZ.Organization"].ToString().Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                                }
                                if (sss != null && sss.Length > 0)
                                {
                                    foreach (string tt in sss)
                                    {
                                        if (Regex.IsMatch(tt.ToString(), "E‐mail: (?<Content>.*)\\s.*", RegexOptions.IgnoreCase))
                                        {
                                            ems.Add(Regex.Match(tt.ToString(), "E‐mail: (?<Content>.*)\\s.*", RegexOptions.IgnoreCase).Groups["Content"].ToString().Trim());
                                        }
                                        orgs.Add(tt.ToString());
                                    }
                                }
                            }
                            // Separate cursors into orgs and ems. Each list is either shared, when
                            // it has exactly one entry, or handed out in order, one entry per
                            // author, until it runs out; authors after that get none.
                            int no = 0;
                            int nos = 0;
                            if (targetss.Count > 0)
                            {
                                foreach (string ttf in targetss)
                                {
                                    string sds = ttf;
                                    // A name ending in a digit 1–9 at a word boundary loses its
                                    // last such digit and everything after it, because the greedy
                                    // .* in the next pattern stops at the final digit. "Zhang
                                    // Wei1" becomes "Zhang Wei".
                                    if (Regex.IsMatch(ttf, @"(?<Content>\b.*[1-9]\b)", RegexOptions.IgnoreCase))
                                    {
                                        sds = Regex.Match(ttf, @"(?<Content>.*)[1-9]", RegexOptions.IgnoreCase).Groups["Content"].ToString();
                                    }
                                    Ixririo.EvleVo.Model.Author au = new Ixririo.EvleVo.Model.Author();
                                    au.AuthorId = Guid.NewGuid();
                                    au.BibliographyId = bibliography.BibliographyId;
                                    au.FullName = sds;
                                    if (orgs.Count == 1)
                                    {
                                        au.Organization = orgs[0];
                                    }
                                    else if (no <= orgs.Count - 1)
                                    {
                                        au.Organization = orgs[no];
                                        no++;
                                    }
                                    if (ems.Count == 1)
                                    {
                                        au.Email = ems[0];
                                    }
                                    else if (nos <= ems.Count - 1)
                                    {
                                        au.Email = ems[nos];
                                        nos++;
                                    }
                                    lts.Add(au);
                                }
                            }
                            dictionary["Authors"].SetValue(bibliography, lts.ToArray(), null);
                        }
                        // Runs only when wrapper has no non-empty Author.FullName entry. An
                        // Author.FullName field that matched nothing still stores its placeholder
                        // text, so any Author.FullName field with a pattern or a Replacement keeps
                        // this case from running.
                        if (key == "CNKI.Journal.Author.FullName")
                        {
                            if (!wrapper.ContainsKey("Author.FullName") || string.IsNullOrEmpty(wrapper["Author.FullName"]))
                            {
                                List<Ixririo.EvleVo.Model.Author> lt = new List<Ixririo.EvleVo.Model.Author>();
                                string[] Authors = wrapper["CNKI.Journal.Author.FullName"].Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                                // A single ';' entry is tried as a comma list. If any comma piece
                                // has three or fewer characters once '.', spaces and ideographic
                                // spaces are removed, the commas are treated as part of the names,
                                // as in "Smith, J.", and the text stays one entry. Otherwise each
                                // comma piece becomes a name.
                                if (Authors.Length == 1)
                                {
                                    string[] authors = wrapper["CNKI.Journal.Author.FullName"].Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                                    List<string> list = new List<string>();
                                    bool isSuccess = false;
                                    if (authors.Length > 1)
                                    {
                                        foreach (string name in authors)
                                        {
                                            if (!name.Trim().Equals(string.Empty))
                                            {
                                                // For example, "Smith, J., Brown, K." splits into
                                                // "Smith", " J.", …; " J." shrinks to "J", so the
                                                // loop stops and isSuccess keeps the original single
                                                // entry. "John Smith, Mary Brown" has no short piece
                                                // and becomes two names.
                                                if (name.Replace(".", "").Replace(" ", "").Replace("　", "").Length <= 3)
                                                {
                                                    isSuccess = true;
                                                    break;
                                                }
                                                if (name.ToLower().Contains(" and "))
                                                {
                                                    // A comma piece containing " and " is split on " and
                                                    // " and on the bare tokens "And" and "AND", and each
                                                    // part becomes a name.
                                                    string[] names = name.Split(new string[] { " and ", "And", "AND" }, StringSplitOptions.RemoveEmptyEntries);
                                                    if (names.Length > 0)
                                                    {
                                                        foreach (string name1 in names)
                                                        {
                                                            list.Add(name1);
                                                        }
                                                    }
                                                }
                                                else
                                                {
                                                    list.Add(name);
                                                }
                                            }
                                        }
                                        if (!isSuccess)
                                        {
                                            // Only the first piece exactly equal to "[Author
                                            // vitae]" is removed.
                                            list.Remove("[Author vitae]");
                                            Authors = list.ToArray();
                                        }
                                    }
                                    else if (wrapper["CNKI.Journal.Author.FullName"].ToLower().Contains(" and "))
                                    {
                                        // Without commas, text whose lower-case form contains "
                                        // and " is split on the three listed spellings, so "Li Wei
                                        // and Wang Fang" gives two names.
                                        Authors = wrapper["CNKI.Journal.Author.FullName"].Split(new string[] { " and ", " And ", " AND " }, StringSplitOptions.RemoveEmptyEntries);
                                    }
                                }
                                else if (Authors.Length > 0)
                                {
                                    // With several ';' entries, any entry containing a bracketed
                                    // tag of letters, digits, '_' or spaces, such as "[1]" or
                                    // "[Author vitae]", is dropped. When that would drop every
                                    // entry, the original entries are kept.
                                    List<string> list = new List<string>();
                                    foreach (string auth in Authors)
                                    {
                                        if (!Regex.Match(auth, @"\[[\w\s]*\]").Success)
                                        {
                                            list.Add(auth);
                                        }
                                    }
                                    if (list.Count > 0)
                                    {
                                        Authors = list.ToArray();
                                    }
                                }
                                // De-duplicates after trimming parentheses and spaces, and skips
                                // entries equal to "MISSING" in any case. The order of first
                                // appearance is kept.
                                List<string> au = new List<string>();
                                foreach (string s0 in Authors)
                                {
                                    if (!au.Contains(s0.Trim('(').Trim(')').Trim()) && !s0.Trim().ToUpper().Equals("MISSING"))
                                    {
                                        au.Add(s0.Trim('(').Trim(')').Trim());
                                    }
                                }
                                // Affiliations come from the first source that has any. The order
                                // is Author.Organization split on ';'; then
                                // Sciencedirect.Journal.Author.Organization split at single-letter
                                // superscripts; then Wanfangdata.Journal.Author.Organization; then
                                // Common.Author.Organization, the last two split on ';'. HTML
                                // sources are stripped and decoded, and blanks and duplicates are
                                // skipped.
                                List<string> org = new List<string>();
                                string[] organizations = wrapper.ContainsKey("Author.Organization") ? wrapper["Author.Organization"].Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries) : new string[0];
                                if (organizations.Length == 0 && wrapper.ContainsKey("Sciencedirect.Journal.Author.Organization"))
                                {
                                    // Splitting at marks like <sup>a</sup> (one lower-case letter,
                                    // tag in any case) separates one affiliation from the next.
                                    // "<sup>a</sup>Dept A<sup>b</sup>Dept B" gives "", "Dept A",
                                    // "Dept B", and the empty first piece is skipped below.
                                    string[] s = Regex.Split(wrapper["Sciencedirect.Journal.Author.Organization"], @"<sup>[a-z]</sup>", RegexOptions.IgnoreCase);
                                    for (int i = 0; i < s.Length; i++)
                                    {
                                        s[i] = Regex.Replace(s[i], "(<[a-zA-Z]+[^>]*>)|(</[a-zA-Z\\d]+>)|(<!--[a-zA-Z\\d]*[^>]*-->)|(<[^>]+>)", string.Empty, RegexOptions.IgnoreCase | RegexOptions.ExplicitCapture);
                                        s[i] = System.Web.HttpUtility.HtmlDecode(s[i]).Trim();
                                    }
                                    if (s.Length > 0)
                                    {
                                        for (int i = 0; i < s.Length; i++)
                                        {
                                            if (!s[i].Trim().Equals(string.Empty) && !org.Contains(s[i].Trim()))
                                            {
                                                org.Add(s[i]);
                                            }
                                        }
                                    }
                                }
                                else if (organizations.Length == 0 && wrapper.ContainsKey("Wanfangdata.Journal.Author.Organization"))
                                {
                                    // The Wanfangdata text is split on plain ';', and each piece
                                    // is stripped of tags and decoded in the same way.
                                    string[] s = Regex.Split(wrapper["Wanfangdata.Journal.Author.Organization"], @";", RegexOptions.IgnoreCase);
                                    for (int i = 0; i < s.Length; i++)
                                    {
                                        s[i] = Regex.Replace(s[i], "(<[a-zA-Z]+[^>]*>)|(</[a-zA-Z\\d]+>)|(<!--[a-zA-Z\\d]*[^>]*-->)|(<[^>]+>)", string.Empty, RegexOptions.IgnoreCase | RegexOptions.ExplicitCapture);
                                        s[i] = System.Web.HttpUtility.HtmlDecode(s[i]).Trim();
                                    }
                                    if (s.Length > 0)
                                    {
                                        for (int i = 0; i < s.Length; i++)
                                        {
                                            if (!s[i].Trim().Equals(string.Empty) && !org.Contains(s[i].Trim()))
                                            {
                                                org.Add(s[i]);
                                            }
                                        }
                                    }
                                }
                                else if (organizations.Length == 0 && wrapper.ContainsKey("Common.Author.Organization"))
                                {
                                    string[] s = Regex.Split(wrapper["Common.Author.Organization"], @";", RegexOptions.IgnoreCase);
                                    for (int i = 0; i < s.Length; i++)
                                    {
                                        s[i] = Regex.Replace(s[i], "(<[a-zA-Z]+[^>]*>)|(</[a-zA-Z\\d]+>)|(<!--[a-zA-Z\\d]*[^>]*-->)|(<[^>]+>)", string.Empty, RegexOptions.IgnoreCase | RegexOptions.ExplicitCapture);
                                        s[i] = System.Web.HttpUtility.HtmlDecode(s[i]).Trim();
                                    }
                                    if (s.Length > 0)
                                    {
                                        for (int i = 0; i < s.Length; i++)
                                        {
                                            if (!s[i].Trim().Equals(string.Empty) && !org.Contains(s[i].Trim()))
                                            {
                                                org.Add(s[i]);
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    // No HTML source applied: the Author.Organization list is
                                    // used, trimmed, with blank and repeated entries skipped. It
                                    // can be empty, which leaves every author without an
                                    // affiliation.
                                    foreach (string s0 in organizations)
                                    {
                                        if (s0.Trim() != string.Empty && !org.Contains(s0.Trim()))
                                        {
                                            org.Add(s0.Trim());
                                        }
                                    }
                                }
                                // E-mail addresses are split on ',' only. They are used by
                                // position, and only when their count equals Authors.Length.
                                string[] emails = wrapper.ContainsKey("Author.Email") ? wrapper["Author.Email"].Split(',') : new string[0];
                                int no = 0;
                                // au can be shorter than Authors after de-duplication, but the
                                // affiliation and e-mail rules below compare against
                                // Authors.Length, the count before de-duplication.
                                for (int i = 0; i < au.Count; i++)
                                {
                                    // The name is trimmed of surrounding spaces and then of ';'
                                    // and ',' at either end, so " ;Li Wei, " becomes "Li Wei".
                                    Ixririo.EvleVo.Model.Author author = new Ixririo.EvleVo.Model.Author
                                    {
                                        AuthorId = Guid.NewGuid(),
                                        BibliographyId = bibliography.BibliographyId,
                                        FullName = au[i].Trim().Trim(';').Trim(',')
                                    };
                                    // An entry that trims to empty produces no author but still
                                    // uses up its index i, which keeps the e-mail pairing aligned
                                    // with au.
                                    if (!string.IsNullOrEmpty(author.FullName))
                                    {
                                        // Cuts a leftover leading "and " or trailing " and" (four
                                        // characters each) from an "A, B and C" list, so "and Wang
                                        // Fang" becomes "Wang Fang".
                                        if (author.FullName.StartsWith("and ") || author.FullName.StartsWith("And ") || author.FullName.StartsWith("AND "))
                                        {
                                            author.FullName = author.FullName.Substring(4, author.FullName.Length - 4).Trim();
                                        }
                                        if (author.FullName.EndsWith(" and") || author.FullName.EndsWith(" And") || author.FullName.EndsWith(" AND"))
                                        {
                                            author.FullName = author.FullName.Substring(0, author.FullName.Length - 4).Trim();
                                        }
                                        // One affiliation goes to every author. Otherwise, when
                                        // there are at least as many affiliations as original
                                        // entries, they are handed out in order, and any author
                                        // still without one gets the first. Authors A;B;C with
                                        // affiliations X;Y all get X; with X;Y;Z, A gets X, B gets
                                        // Y and C gets Z.
                                        if (org.Count == 1)
                                        {
                                            author.Organization = org[0].Trim();
                                        }
                                        else if (Authors.Length <= org.Count && !string.IsNullOrEmpty(author.FullName) && org.Count > no)
                                        {
                                            author.Organization = org[no].Trim();
                                            no++;
                                        }
                                        if (string.IsNullOrEmpty(author.Organization) && org.Count > 0)
                                        {
                                            author.Organization = org[0].Trim();
                                        }
                                        // E-mails pair by index i. The index stays in range,
                                        // because au never has more entries than Authors and
                                        // Authors.Length equals the e-mail count.
                                        if (Authors.Length == emails.Length)
                                        {
                                            author.Email = emails[i].Trim();
                                        }
                                        lt.Add(author);
                                    }
                                }
                                dictionary["Authors"].SetValue(bibliography, lt.ToArray(), null);
                            }
                        }
                        // Author.FullName is the main author parser. It resolves names, possibly
                        // from AuthorEn or from affiliations, then affiliations, e-mails and
                        // English names. Authors is always set, to an empty array when nothing is
                        // found.
                        if (key == "Author.FullName")
                        {
                            List<Ixririo.EvleVo.Model.Author> authors = new List<Ixririo.EvleVo.Model.Author>();
                            string[] Authors = wrapper["Author.FullName"].Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                            //过滤掉作者未知的文章
                            if (Authors.Length == 1 && Authors[0] == "Author.FullName")
                            {
                                // The placeholder written in the first pass means no names
                                // matched. Emptying the array sends control to the AuthorEn and
                                // affiliation fallback below.
                                Authors = new string[0];
                            }
                            // A single entry gets the same comma test as the CNKI case, except
                            // that each accepted piece is trimmed before it is stored.
                            if (Authors.Length == 1)
                            {
                                string[] splitNames = wrapper["Author.FullName"].Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                                List<string> list = new List<string>();
                                bool isSuccess = false;
                                if (splitNames.Length > 1)
                                {
                                    foreach (string name in splitNames)
                                    {
                                        if (!name.Trim().Equals(string.Empty))
                                        {
                                            if (name.Replace(".", "").Replace(" ", "").Replace("　", "").Length <= 3)
                                            {
                                                isSuccess = true;
                                                break;
                                            }
                                            if (name.ToLower().Contains(" and "))
                                            {
                                                string[] names = name.Split(new string[] { " and ", "And", "AND" }, StringSplitOptions.RemoveEmptyEntries);
                                                if (names.Length > 0)
                                                {
                                                    foreach (string name1 in names)
                                                    {
                                                        list.Add(name1.Trim());
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                list.Add(name.Trim());
                                            }
                                        }
                                    }
                                    if (!isSuccess)
                                    {
                                        list.Remove("[Author vitae]");
                                        Authors = list.ToArray();
                                    }
                                }
                                else if (wrapper["Author.FullName"].ToLower().Contains(" and "))
                                {
                                    Authors = wrapper["Author.FullName"].Split(new string[] { " and ", " And ", " AND " }, StringSplitOptions.RemoveEmptyEntries);
                                }
                            }
                            else if (Authors.Length > 0)
                            {
                                // Several entries: an entry with a bracketed tag is dropped, and
                                // all entries are kept when every one of them has such a tag.
                                List<string> list = new List<string>();
                                foreach (string auth in Authors)
                                {
                                    if (!Regex.Match(auth, @"\[[\w\s]*\]").Success)
                                    {
                                        list.Add(auth.Trim());
                                    }
                                }
                                if (list.Count > 0)
                                {
                                    Authors = list.ToArray();
                                }
                            }
                            else
                            {
                                // No names: the English names from AuthorEn, read through
                                // GetRealAuthorEn, are used when there are any. Otherwise each
                                // affiliation becomes an Author flagged IsOrganization. Filling
                                // authors here makes the name-based block below skip.
                                List<string> author = wrapper.ContainsKey("AuthorEn") ? GetRealAuthorEn(wrapper["AuthorEn"]) : new List<string>();
                                if (author.Count == 0)
                                {
                                    // Author.Organization is tried first, and
                                    // Common.Author.Organization only when the first gives
                                    // nothing.
                                    string[] Agencys = wrapper.ContainsKey("Author.Organization") ? wrapper["Author.Organization"].Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries) : new string[0];
                                    if (Agencys.Length == 0)
                                    {
                                        Agencys = wrapper.ContainsKey("Common.Author.Organization") ? wrapper["Common.Author.Organization"].Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries) : new string[0];
                                    }
                                    for (int i = 0; i < Agencys.Length; i++)
                                    {
                                        Ixririo.EvleVo.Model.Author author1 = new Ixririo.EvleVo.Model.Author
                                        {
                                            AuthorId = Guid.NewGuid(),
                                            BibliographyId = bibliography.BibliographyId,
                                            FullName = Agencys[i].Trim(),
                                            IsOrganization = true
                                        };
                                        authors.Add(author1);
                                    }
                                }
                                else
                                {
                                    // The English names become the names processed below. The
                                    // FullNameEn pairing at the end uses the same list, so
                                    // FullName and FullNameEn can end up identical.
                                    Authors = author.ToArray();
                                }
                            }
                            // Runs unless the affiliation fallback above already created authors.
                            if (authors.Count == 0)
                            {
                                List<string> au = new List<string>();
                                foreach (string s0 in Authors)
                                {
                                    if (!au.Contains(s0.Trim('(').Trim(')').Trim()) && !s0.Trim().ToUpper().Equals("MISSING"))
                                    {
                                        // Stored names lose every parenthesized part, so "Li Wei
                                        // (Tsinghua)" becomes "Li Wei".
                                        au.Add(Regex.Replace(s0, @"\([\s\S]*?\)", string.Empty, RegexOptions.IgnoreCase | RegexOptions.Compiled).Trim('(').Trim(')').Trim());
                                    }
                                }
                                List<string> org = new List<string>();
                                string[] organizations = wrapper.ContainsKey("Author.Organization") ? wrapper["Author.Organization"].Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries) : new string[0];
                                // A Q.Author.Organization entry replaces the Author.Organization
                                // list whenever the key exists, even if its text splits into
                                // nothing.
                                if (wrapper.ContainsKey("Q.Author.Organization"))
                                {
                                    organizations = wrapper.ContainsKey("Q.Author.Organization") ? wrapper["Q.Author.Organization"].Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries) : new string[0];
                                }
                                // When the chosen list is empty, the HTML and common sources are
                                // tried in the same order as in the CNKI case.
                                if (organizations.Length == 0 && wrapper.ContainsKey("Sciencedirect.Journal.Author.Organization"))
                                {
                                    string[] s = Regex.Split(wrapper["Sciencedirect.Journal.Author.Organization"], @"<sup>[a-z]</sup>", RegexOptions.IgnoreCase);
                                    for (int i = 0; i < s.Length; i++)
                                    {
                                        s[i] = Regex.Replace(s[i], "(<[a-zA-Z]+[^>]*>)|(</[a-zA-Z\\d]+>)|(<!--[a-zA-Z\\d]*[^>]*-->)|(<[^>]+>)", string.Empty, RegexOptions.IgnoreCase | RegexOptions.ExplicitCapture);
                                        s[i] = System.Web.HttpUtility.HtmlDecode(s[i]).Trim();
                                    }
                                    if (s.Length > 0)
                                    {
                                        for (int i = 0; i < s.Length; i++)
                                        {
                                            if (!s[i].Trim().Equals(string.Empty) && !org.Contains(s[i].Trim()))
                                            {
                                                org.Add(s[i]);
                                            }
                                        }
                                    }
                                }
                                else if (organizations.Length == 0 && wrapper.ContainsKey("Wanfangdata.Journal.Author.Organization"))
                                {
                                    string[] s = Regex.Split(wrapper["Wanfangdata.Journal.Author.Organization"], @";", RegexOptions.IgnoreCase);
                                    for (int i = 0; i < s.Length; i++)
                                    {
                                        s[i] = Regex.Replace(s[i], "(<[a-zA-Z]+[^>]*>)|(</[a-zA-Z\\d]+>)|(<!--[a-zA-Z\\d]*[^>]*-->)|(<[^>]+>)", string.Empty, RegexOptions.IgnoreCase | RegexOptions.ExplicitCapture);
                                        s[i] = System.Web.HttpUtility.HtmlDecode(s[i]).Trim();
                                    }
                                    if (s.Length > 0)
                                    {
                                        for (int i = 0; i < s.Length; i++)
                                        {
                                            if (!s[i].Trim().Equals(string.Empty) && !org.Contains(s[i].Trim()))
                                            {
                                                org.Add(s[i]);
                                            }
                                        }
                                    }
                                }
                                else if (organizations.Length == 0 && wrapper.ContainsKey("Common.Author.Organization"))
                                {
                                    string[] s = Regex.Split(wrapper["Common.Author.Organization"], @";", RegexOptions.IgnoreCase);
                                    for (int i = 0; i < s.Length; i++)
                                    {
                                        s[i] = Regex.Replace(s[i], "(<[a-zA-Z]+[^>]*>)|(</[a-zA-Z\\d]+>)|(<!--[a-zA-Z\\d]*[^>]*-->)|(<[^>]+>)", string.Empty, RegexOptions.IgnoreCase | RegexOptions.ExplicitCapture);
                                        s[i] = System.Web.HttpUtility.HtmlDecode(s[i]).Trim();
                                    }
                                    if (s.Length > 0)
                                    {
                                        for (int i = 0; i < s.Length; i++)
                                        {
                                            // Neither this source nor the final branch checks for
                                            // duplicates, so a repeated affiliation appears twice
                                            // in org and counts twice in the positional pairing.
                                            if (!s[i].Trim().Equals(string.Empty))
                                            {
                                                org.Add(s[i]);
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    foreach (string s0 in organizations)
                                    {
                                        if (s0.Trim() != string.Empty)
                                        {
                                            org.Add(s0.Trim());
                                        }
                                    }
                                }
                                string[] emails = wrapper.ContainsKey("Author.Email") ? wrapper["Author.Email"].Split(',') : new string[0];
                                // English names for the FullNameEn pairing at the end of this
                                // case.
                                List<string> authorsEn = wrapper.ContainsKey("AuthorEn") ? GetRealAuthorEn(wrapper["AuthorEn"]) : new List<string>();
                                int no = 0;
                                for (int i = 0; i < au.Count; i++)
                                {
                                    Ixririo.EvleVo.Model.Author author = new Ixririo.EvleVo.Model.Author
                                    {
                                        AuthorId = Guid.NewGuid(),
                                        BibliographyId = bibliography.BibliographyId,
                                        FullName = au[i].Trim().TrimStart(';').TrimEnd(';').TrimStart(',').TrimEnd(',')
                                    };
                                    if (!string.IsNullOrEmpty(author.FullName))
                                    {
                                        if (author.FullName.StartsWith("and ") || author.FullName.StartsWith("And ") || author.FullName.StartsWith("AND "))
                                        {
                                            author.FullName = author.FullName.Substring(4, author.FullName.Length - 4).Trim();
                                        }
                                        if (author.FullName.EndsWith(" and") || author.FullName.EndsWith(" And") || author.FullName.EndsWith(" AND"))
                                        {
                                            author.FullName = author.FullName.Substring(0, author.FullName.Length - 4).Trim();
                                        }
                                        // In the first two branches, an affiliation equal to the
                                        // author's own name is skipped, so an organization listed
                                        // as an author is not given itself as an affiliation. The
                                        // positional branch advances its cursor even when it
                                        // skips. The last branch gives the first affiliation
                                        // without that check.
                                        if (org.Count == 1)
                                        {
                                            if (author.FullName != org[0].Trim())
                                            {
                                                author.Organization = org[0].Trim();
                                            }
                                        }
                                        else if (Authors.Length <= org.Count && !string.IsNullOrEmpty(author.FullName) && org.Count > no)
                                        {
                                            if (author.FullName != org[no].Trim())
                                            {
                                                author.Organization = org[no].Trim();
                                            }
                                            no++;
                                        }
                                        else if (string.IsNullOrEmpty(author.Organization) && org.Count == 1 && author.FullName != org[0].Trim())
                                        {
                                            author.Organization = org[0].Trim();
                                        }
                                        else if (org.Count > 0)
                                        {
                                            author.Organization = org[0].Trim();
                                        }
                                        // E-mails pair by index only when their count equals the
                                        // number of entries before de-duplication.
                                        if (Authors.Length == emails.Length)
                                        {
                                            author.Email = emails[i].Trim();
                                        }
                                        // Byline labels are cut. "记者" (reporter) followed by a
                                        // space or an ideographic space is three characters, and
                                        // the labels 本报记者, 实习记者 and 本版编辑 are cut by four
                                        // characters. Every branch adds the author; only the
                                        // prefix removal differs.
                                        if (author.FullName.StartsWith("记者 ") || author.FullName.StartsWith("记者　"))
                                        {
                                            author.FullName = author.FullName.Substring(3, author.FullName.Length - 3);
                                            authors.Add(author);
                                        }
                                        else if (author.FullName.StartsWith("本报记者 ") || author.FullName.StartsWith("本报记者　") || author.FullName.StartsWith("实习记者 ") || author.FullName.StartsWith("实习记者　") || author.FullName.StartsWith("本版编辑 ") || author.FullName.StartsWith("本版编辑　"))
                                        {
                                            author.FullName = author.FullName.Substring(4, author.FullName.Length - 4);
                                            authors.Add(author);
                                        }
                                        else if (!author.FullName.Contains("记者") && !author.FullName.Contains("本报记者") && !author.FullName.Contains("实习记者") && !author.FullName.Contains("本版编辑"))
                                        {
                                            authors.Add(author);
                                        }
                                        else
                                        {
                                            authors.Add(author);
                                        }
                                    }
                                }
                                //如果作者和作者外文长度相同，相互对应
                                if (au.Count == authorsEn.Count)
                                {
                                    // Pairs by position with authorsEn. authors can be shorter
                                    // than au when a name trimmed to empty, and the index still
                                    // stays within authorsEn.
                                    for (int i = 0; i < authors.Count; i++)
                                    {
                                        authors[i].FullNameEn = authorsEn[i].Trim();
                                    }
                                }
                            }
                            dictionary["Authors"].SetValue(bibliography, authors.ToArray(), null);
                        }
                        // In Sciencedirect.Journal.Author.FullName the stored value still holds
                        // HTML, with single-letter superscripts marking affiliations. Splitting at
                        // those marks uses them as author boundaries.
                        if (key == "Sciencedirect.Journal.Author.FullName")
                        {
                            List<Ixririo.EvleVo.Model.Author> list = new List<Ixririo.EvleVo.Model.Author>();
                            string[] Authors = Regex.Split(wrapper["Sciencedirect.Journal.Author.FullName"], @"<sup>[a-z]</sup>", RegexOptions.IgnoreCase);
                            // Without letter superscripts, numeric or comma superscripts and all
                            // tags are removed. The text is then tried as a comma list with the
                            // short-piece rule, which here removes only '.' and outer spaces
                            // before counting.
                            if (Authors.Length == 1)
                            {
                                // Superscripts holding one digit or one comma, such as
                                // <sup>1</sup> or <sup>,</sup>, are removed together with their
                                // content.
                                Authors[0] = Regex.Replace(Authors[0], @"<sup>\s*[,\d]\s*</sup>", string.Empty, RegexOptions.IgnoreCase);
                                Authors[0] = Regex.Replace(Authors[0], "(<[a-zA-Z]+[^>]*>)|(</[a-zA-Z\\d]+>)|(<!--[a-zA-Z\\d]*[^>]*-->)|(<[^>]+>)", string.Empty, RegexOptions.IgnoreCase | RegexOptions.ExplicitCapture);
                                string[] authors = Authors[0].Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                                List<string> authorNames = new List<string>();
                                bool isSuccess = false;
                                if (authors.Length > 1)
                                {
                                    foreach (string name in authors)
                                    {
                                        if (!name.Trim().Equals(string.Empty))
                                        {
                                            if (name.Replace(".", "").Trim().Length <= 3)
                                            {
                                                isSuccess = true;
                                                break;
                                            }
                                            if (name.ToLower().Contains(" and "))
                                            {
                                                string[] names = name.Split(new string[] { " and ", "And", "AND" }, StringSplitOptions.RemoveEmptyEntries);
                                                if (names.Length > 0)
                                                {
                                                    foreach (string name1 in names)
                                                    {
                                                        authorNames.Add(name1);
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                authorNames.Add(name);
                                            }
                                        }
                                    }
                                    if (!isSuccess)
                                    {
                                        authorNames.Remove("[Author vitae]");
                                        Authors = authorNames.ToArray();
                                    }
                                }
                                else if (wrapper["Sciencedirect.Journal.Author.FullName"].ToLower().Contains(" and "))
                                {
                                    // This branch splits the raw wrapper value rather than the
                                    // cleaned Authors[0], so each " and " piece is cleaned of
                                    // superscripts and tags here. Pieces with bracketed tags or
                                    // left blank are dropped.
                                    Authors = wrapper["Sciencedirect.Journal.Author.FullName"].Split(new string[] { " and ", " And ", " AND " }, StringSplitOptions.RemoveEmptyEntries);
                                    for (int i = 0; i < Authors.Length; i++)
                                    {
                                        Authors[i] = Regex.Replace(Authors[i], @"<sup>\s*[,\d]\s*</sup>", string.Empty, RegexOptions.IgnoreCase);
                                        Authors[i] = Regex.Replace(Authors[i], "(<[a-zA-Z]+[^>]*>)|(</[a-zA-Z\\d]+>)|(<!--[a-zA-Z\\d]*[^>]*-->)|(<[^>]+>)", string.Empty, RegexOptions.IgnoreCase | RegexOptions.ExplicitCapture);
                                        if (!Regex.Match(Authors[i], @"\[[\w\s]*\]").Success && !Authors[i].Trim().Equals(string.Empty))
                                        {
                                            authorNames.Add(Authors[i].Trim());
                                        }
                                    }
                                    if (authorNames.Count > 0)
                                    {
                                        Authors = authorNames.ToArray();
                                    }
                                }
                                else
                                {
                                    // Neither commas nor " and ": the single name only loses its
                                    // "[Author vitae]" label.
                                    for (int i = 0; i < Authors.Length; i++)
                                    {
                                        Authors[i] = Authors[i].Replace("[Author vitae]", "").Trim();
                                    }
                                }
                            }
                            else
                            {
                                // Several pieces: each loses numeric superscripts, tags and its
                                // "[Author vitae]" label. Blank or bracket-tagged pieces are
                                // dropped unless every piece would go.
                                List<string> ss = new List<string>();
                                for (int i = 0; i < Authors.Length; i++)
                                {
                                    Authors[i] = Regex.Replace(Authors[i], @"<sup>\s*[,\d]\s*</sup>", string.Empty, RegexOptions.IgnoreCase);
                                    Authors[i] = Regex.Replace(Authors[i], "(<[a-zA-Z]+[^>]*>)|(</[a-zA-Z\\d]+>)|(<!--[a-zA-Z\\d]*[^>]*-->)|(<[^>]+>)", string.Empty, RegexOptions.IgnoreCase | RegexOptions.ExplicitCapture);
                                    if (!Regex.Match(Authors[i], @"\[[\w\s]*\]").Success && !Authors[i].Trim().Equals(string.Empty))
                                    {
                                        ss.Add(Authors[i].Replace("[Author vitae]", "").Trim());
                                    }
                                }
                                if (ss.Count > 0)
                                {
                                    Authors = ss.ToArray();
                                }
                            }
                            List<string> au = new List<string>();
                            foreach (string authorName in Authors)
                            {
                                // The footnote symbols "*,", "†," and "†" are removed before
                                // de-duplication, so "Li Wei†" becomes "Li Wei".
                                if (!au.Contains(authorName.Replace("*,", "").Replace("†,", "").Replace("†", "").Trim()))
                                {
                                    au.Add(authorName.Replace("*,", "").Replace("†,", "").Replace("†", "").Trim());
                                }
                            }
                            List<string> org = new List<string>();
                            // Only Author.Organization and the Sciencedirect affiliation HTML are
                            // used as sources in this case.
                            string[] organizations = wrapper.ContainsKey("Author.Organization") ? wrapper["Author.Organization"].Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries) : new string[0];
                            if (organizations.Length == 0 && wrapper.ContainsKey("Sciencedirect.Journal.Author.Organization"))
                            {
                                string[] s = Regex.Split(wrapper["Sciencedirect.Journal.Author.Organization"], @"<sup>[a-z]</sup>", RegexOptions.IgnoreCase);
                                for (int i = 0; i < s.Length; i++)
                                {
                                    s[i] = Regex.Replace(s[i], "(<[a-zA-Z]+[^>]*>)|(</[a-zA-Z\\d]+>)|(<!--[a-zA-Z\\d]*[^>]*-->)|(<[^>]+>)", string.Empty, RegexOptions.IgnoreCase | RegexOptions.ExplicitCapture);
                                    s[i] = System.Web.HttpUtility.HtmlDecode(s[i]).Trim();
                                }
                                if (s.Length > 0)
                                {
                                    for (int i = 0; i < s.Length; i++)
                                    {
                                        // The Sciencedirect source is not de-duplicated here,
                                        // unlike the Author.Organization branch below.
                                        if (!s[i].Trim().Equals(string.Empty))
                                        {
                                            org.Add(s[i].Trim());
                                        }
                                    }
                                }
                            }
                            else
                            {
                                foreach (string s0 in organizations)
                                {
                                    if (!org.Contains(s0.Trim()))
                                    {
                                        org.Add(s0.Trim());
                                    }
                                }
                            }
                            // E-mails are split on ';'. A single resulting entry that contains
                            // commas is split on ',' instead.
                            string[] emails = wrapper.ContainsKey("Author.Email") ? wrapper["Author.Email"].Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries) : new string[0];
                            if (emails.Length == 1 && emails[0].Contains(","))
                            {
                                emails = emails[0].Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                            }
                            int no = 0;
                            for (int i = 0; i < au.Count; i++)
                            {
                                Ixririo.EvleVo.Model.Author author = new Ixririo.EvleVo.Model.Author
                                {
                                    AuthorId = Guid.NewGuid(),
                                    BibliographyId = bibliography.BibliographyId,
                                    FullName = au[i].Trim().TrimStart(';').TrimEnd(';').TrimStart(',').TrimEnd(',')
                                };
                                if (!string.IsNullOrEmpty(author.FullName))
                                {
                                    if (author.FullName.StartsWith("and ") || author.FullName.StartsWith("And ") || author.FullName.StartsWith("AND "))
                                    {
                                        author.FullName = author.FullName.Substring(4, author.FullName.Length - 4).Trim();
                                    }
                                    if (author.FullName.EndsWith(" and") || author.FullName.EndsWith(" And") || author.FullName.EndsWith(" AND"))
                                    {
                                        author.FullName = author.FullName.Substring(0, author.FullName.Length - 4).Trim();
                                    }
                                    // The positional pairing here compares au.Count, the
                                    // de-duplicated count, with the affiliation count. Any author
                                    // left without an affiliation gets the first one when any
                                    // exists.
                                    if (au.Count <= org.Count && !string.IsNullOrEmpty(author.FullName) && org.Count > no)
                                    {
                                        author.Organization = org[no].Trim();
                                        no++;
                                    }
                                    if (string.IsNullOrEmpty(author.Organization) && org.Count > 0)
                                    {
                                        author.Organization = org[0].Trim();
                                    }
                                    if (Authors.Length == emails.Length)
                                    {
                                        author.Email = emails[i].Trim();
                                    }
                                    // Names containing the reporter or page-editor labels (本报记者,
                                    // 本版编辑, 记者) are left out of Authors.
                                    if (!author.FullName.Contains("本报记者") && !author.FullName.Contains("本版编辑") && !author.FullName.Contains("记者"))
                                        list.Add(author);
                                }
                            }
                            dictionary["Authors"].SetValue(bibliography, list.ToArray(), null);
                        }
                        // For Wanfangdata.Patent.Authors the separator is ';' if present, else
                        // ','; otherwise the whole text is one name. Pieces are trimmed and
                        // de-duplicated in order.
                        if (key == "Wanfangdata.Patent.Authors" && wrapper.ContainsKey("Wanfangdata.Patent.Authors") && !string.IsNullOrEmpty(wrapper["Wanfangdata.Patent.Authors"]))
                        {
                            List<Ixririo.EvleVo.Model.Author> aus = new List<Ixririo.EvleVo.Model.Author>();
                            List<string> list = new List<string>();
                            //使用“;”分割
                            if (wrapper["Wanfangdata.Patent.Authors"].Contains(";"))
                            {
                                string[] arr = wrapper["Wanfangdata.Patent.Authors"].Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                                foreach (string arr1 in arr)
                                {
                                    if (!string.IsNullOrEmpty(arr1.Trim()) && !list.Contains(arr1.Trim()))
                                    {
                                        list.Add(arr1.Trim());
                                    }
                                }
                            }
                            //使用“,”分割
                            else if (wrapper["Wanfangdata.Patent.Authors"].Contains(","))
                            {
                                string[] arr = wrapper["Wanfangdata.Patent.Authors"].Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                                foreach (string arr1 in arr)
                                {
                                    if (!string.IsNullOrEmpty(arr1.Trim()) && !list.Contains(arr1.Trim()))
                                    {
                                        list.Add(arr1.Trim());
                                    }
                                }
                            }
                            //仅仅有一个作者的情况
                            else
                            {
                                list.Add(wrapper["Wanfangdata.Patent.Authors"].Trim());
                            }
                            foreach (string arr1 in list)
                            {
                                Ixririo.EvleVo.Model.Author author = new Ixririo.EvleVo.Model.Author
                                {
                                    AuthorId = Guid.NewGuid(),
                                    BibliographyId = bibliography.BibliographyId,
                                    FullName = arr1
                                };
                                aus.Add(author);
                            }
                            dictionary["Authors"].SetValue(bibliography, aus.ToArray(), null);
                        }
                        // The value holds the abstract and its foreign-language version separated
                        // by "...". The first piece goes to Abstract and the second, if any, to
                        // ForeignAbstract; any later pieces are ignored. "摘要...Summary" gives
                        // Abstract "摘要" and ForeignAbstract "Summary".
                        if (key == "AbstractAndForeignAbstract" && wrapper.ContainsKey("AbstractAndForeignAbstract") && !string.IsNullOrEmpty(wrapper["AbstractAndForeignAbstract"]))
                        {
                            string value1 = wrapper["AbstractAndForeignAbstract"];
                            if (value1.Contains("..."))
                            {
                                string[] values = value1.Split(new string[] { "..." }, StringSplitOptions.RemoveEmptyEntries);
                                if (values.Length > 1)
                                {
                                    dictionary["Abstract"].SetValue(bibliography, values[0], null);
                                    dictionary["ForeignAbstract"].SetValue(bibliography, values[1], null);
                                }
                                else if (values.Length > 0)
                                {
                                    dictionary["Abstract"].SetValue(bibliography, values[0], null);
                                }
                            }
                            else
                            {
                                dictionary["Abstract"].SetValue(bibliography, value1, null);
                            }
                        }
                        // Month names are replaced by numbers only when a month abbreviation
                        // appears. Each space-separated token that IsInt accepts and that has four
                        // characters then sets Year, and the last such token wins. "JUN 2010"
                        // gives Year 2010.
                        if (key == "IEEEConferenceYear" && wrapper.ContainsKey("IEEEConferenceYear") && !string.IsNullOrEmpty(wrapper["IEEEConferenceYear"]))
                        {
                            string value1 = wrapper["IEEEConferenceYear"];
                            Match match = Regex.Match(value1, "(JAN|FEB|MAR|APR|MAY|JUN|JUL|AUG|SEP|OCT|NOV|DEC)", RegexOptions.IgnoreCase);
                            if (match.Success)
                            {
                                // The replacement works on substrings, so longer month names are
                                // altered too, e.g. "MARCH" becomes "3CH". Only the four-character
                                // numeric tokens are used afterward.
                                value1 = value1.ToUpper().Replace("JAN", "1").Replace("FEB", "2").Replace("MAR", "3").Replace("APR", "4").Replace("MAY", "5").Replace("JUN", "6").Replace("JUL", "7").Replace("AUG", "8").Replace("SEP", "9").Replace("OCT", "10").Replace("NOV", "11").Replace("DEC", "12");
                                string[] values = value1.Split(new string[] { " " }, StringSplitOptions.RemoveEmptyEntries);
                                foreach (string vv1 in values)
                                {
                                    if (IsInt(vv1) && vv1.Length == 4)
                                    {
                                        dictionary["Year"].SetValue(bibliography, int.Parse(vv1), null);
                                    }
                                }
                            }
                        }
                        // This case runs once for the PageStart key and once for the PageEnd key.
                        // It writes PageScope only while the property is null or empty, so after
                        // the first write the second run changes nothing. A PageScope already set,
                        // by its own key or before the call, is kept. The value "-1" counts as
                        // missing.
                        if (key == "PageStart" || key == "PageEnd")
                        {
                            // Start page present. The end page is used as well when it is also
                            // present and not "-1".
                            if (wrapper.ContainsKey("PageStart") && !string.IsNullOrEmpty(wrapper["PageStart"]) && wrapper["PageStart"] != "-1")
                            {
                                if (wrapper.ContainsKey("PageEnd") && !string.IsNullOrEmpty(wrapper["PageEnd"]) && wrapper["PageEnd"] != "-1")
                                {
                                    // GetValue reads the current PageScope; only null or "" lets
                                    // the range below be written.
                                    if (dictionary["PageScope"].GetValue(bibliography, null) != null)
                                    {
                                        if (dictionary["PageScope"].GetValue(bibliography, null).ToString() == "")
                                        {
                                            // Leading zeros are dropped from both ends, so "007"
                                            // and "012" give GetStandardPageScope("7-12"). Equal
                                            // start and end pages give a single page.
                                            if (wrapper["PageStart"] != wrapper["PageEnd"])
                                                dictionary["PageScope"].SetValue(bibliography, GetStandardPageScope(string.Format("{0}-{1}", wrapper["PageStart"].TrimStart('0'), wrapper["PageEnd"].TrimStart('0'))), null);
                                            else
                                                dictionary["PageScope"].SetValue(bibliography, GetStandardPageScope(wrapper["PageStart"].TrimStart('0')), null);
                                        }
                                    }
                                    else
                                    {
                                        if (wrapper["PageStart"] != wrapper["PageEnd"])
                                            dictionary["PageScope"].SetValue(bibliography, GetStandardPageScope(string.Format("{0}-{1}", wrapper["PageStart"].TrimStart('0'), wrapper["PageEnd"].TrimStart('0'))), null);
                                        else
                                            dictionary["PageScope"].SetValue(bibliography, GetStandardPageScope(wrapper["PageStart"].TrimStart('0')), null);
                                    }
                                }
                                else
                                {
                                    if (dictionary["PageScope"].GetValue(bibliography, null) != null)
                                    {
                                        if (dictionary["PageScope"].GetValue(bibliography, null).ToString() == "")
                                            dictionary["PageScope"].SetValue(bibliography, GetStandardPageScope(wrapper["PageStart"].TrimStart('0')), null);
                                    }
                                    else
                                        dictionary["PageScope"].SetValue(bibliography, GetStandardPageScope(wrapper["PageStart"].TrimStart('0')), null);
                                }
                            }
                            else if (wrapper.ContainsKey("PageEnd") && !string.IsNullOrEmpty(wrapper["PageEnd"]) && wrapper["PageEnd"] != "-1")
                            {
                                // Only an end page is known. It is stored with leading zeros
                                // removed, without passing through GetStandardPageScope.
                                if (dictionary["PageScope"].GetValue(bibliography, null) != null)
                                {
                                    if (dictionary["PageScope"].GetValue(bibliography, null).ToString() == "")
                                    {
                                        dictionary["PageScope"].SetValue(bibliography, wrapper["PageEnd"].TrimStart('0'), null);
                                    }
                                }
                                else
                                    dictionary["PageScope"].SetValue(bibliography, wrapper["PageEnd"].TrimStart('0'), null);
                            }
                        }
                        // A trailing two-character "还原" is cut from the conference abstract before
                        // it is stored in Abstract.
                        if (key == "CNKIConferneceAbstract" && wrapper.ContainsKey("CNKIConferneceAbstract") && wrapper["CNKIConferneceAbstract"] != null)
                        {
                            if (wrapper["CNKIConferneceAbstract"].EndsWith("还原"))
                            {
                                dictionary["Abstract"].SetValue(bibliography, wrapper["CNKIConferneceAbstract"].Substring(0, wrapper["CNKIConferneceAbstract"].Length - 2), null);
                            }
                            else
                            {
                                dictionary["Abstract"].SetValue(bibliography, wrapper["CNKIConferneceAbstract"], null);
                            }
                        }
                        // The same cut for the foreign abstract, which also loses every "...更多"
                        // (an ellipsis followed by "more").
                        if (key == "CNKIConferneceForeignAbstract" && wrapper.ContainsKey("CNKIConferneceForeignAbstract") && wrapper["CNKIConferneceForeignAbstract"] != null)
                        {
                            if (wrapper["CNKIConferneceForeignAbstract"].EndsWith("还原"))
                            {
                                dictionary["ForeignAbstract"].SetValue(bibliography, wrapper["CNKIConferneceForeignAbstract"].Substring(0, wrapper["CNKIConferneceForeignAbstract"].Length - 2).Replace("...更多", ""), null);
                            }
                            else
                            {
                                dictionary["ForeignAbstract"].SetValue(bibliography, wrapper["CNKIConferneceForeignAbstract"].Replace("...更多", ""), null);
                            }
                        }
                        // "<正>本报讯" is six characters and "<正>" three. The longer prefix is tested
                        // first, so it is removed whole.
                        if (key == "CNKINewpaperAbstract" && wrapper.ContainsKey("CNKINewpaperAbstract") && wrapper["CNKINewpaperAbstract"] != null)
                        {
                            if (wrapper["CNKINewpaperAbstract"].StartsWith("<正>本报讯"))
                            {
                                dictionary["Abstract"].SetValue(bibliography, wrapper["CNKINewpaperAbstract"].Substring(6, wrapper["CNKINewpaperAbstract"].Length - 6), null);
                            }
                            else if (wrapper["CNKINewpaperAbstract"].StartsWith("<正>"))
                            {
                                dictionary["Abstract"].SetValue(bibliography, wrapper["CNKINewpaperAbstract"].Substring(3, wrapper["CNKINewpaperAbstract"].Length - 3), null);
                            }
                            else
                            {
                                dictionary["Abstract"].SetValue(bibliography, wrapper["CNKINewpaperAbstract"], null);
                            }
                        }
                        // Wanfangdata.Journal.Keywords: when ';' is present, each trimmed piece
                        // that has a CJK character, or that IsAllUpper accepts, goes to Keywords,
                        // and every other piece goes to ForeignKeywords. "热传导; heat conduction"
                        // gives Keywords "热传导" and ForeignKeywords "heat conduction". Several
                        // matches joined in the first pass always contain ';'.
                        if (key == "Wanfangdata.Journal.Keywords" && wrapper.ContainsKey("Wanfangdata.Journal.Keywords") && wrapper["Wanfangdata.Journal.Keywords"] != null)
                        {
                            List<string> keywords = new List<string>();
                            List<string> foreignkeywords = new List<string>();
                            if (wrapper["Wanfangdata.Journal.Keywords"].Contains(";"))
                            {
                                string[] keyword = wrapper["Wanfangdata.Journal.Keywords"].Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                                foreach (string words in keyword)
                                {
                                    // [一-龥] is a character range covering the basic CJK
                                    // ideographs; one such character anywhere marks the piece as a
                                    // native keyword.
                                    if (Regex.Match(words, @"[一-龥]+", RegexOptions.IgnoreCase).Success && !keywords.Contains(words.Trim()))
                                    {
                                        keywords.Add(words.Trim());
                                    }
                                    else if (IsAllUpper(words.Trim()))
                                    {
                                        keywords.Add(words.Trim());
                                    }
                                    else if (!foreignkeywords.Contains(words.Trim()))
                                    {
                                        foreignkeywords.Add(words.Trim());
                                    }
                                }
                                if (keywords.Count > 0)
                                {
                                    dictionary["Keywords"].SetValue(bibliography, keywords.ToArray(), null);
                                }
                                if (foreignkeywords.Count > 0)
                                {
                                    dictionary["ForeignKeywords"].SetValue(bibliography, foreignkeywords.ToArray(), null);
                                }
                            }
                            else if (wrapper["Wanfangdata.Journal.Keywords"].Contains(" "))
                            {
                                // Without ';', space-separated tokens all go to Keywords, without
                                // trimming or de-duplication. Text with neither separator becomes
                                // one keyword.
                                string[] keyword = wrapper["Wanfangdata.Journal.Keywords"].Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                                foreach (string words in keyword)
                                {
                                    keywords.Add(words.ToString());
                                }
                                dictionary["Keywords"].SetValue(bibliography, keywords.ToArray(), null);
                            }
                            else
                            {
                                keywords.Add(wrapper["Wanfangdata.Journal.Keywords"]);
                                dictionary["Keywords"].SetValue(bibliography, keywords.ToArray(), null);
                            }
                        }
                        // StandardPriteDate normalizes the text first. A failed parse, or the
                        // default DateTime, leaves PublishDate unchanged.
                        if (key == "Sciencedirect.Book.PublishDate" && wrapper.ContainsKey("Sciencedirect.Book.PublishDate") && wrapper["Sciencedirect.Book.PublishDate"] != null)
                        {
                            DateTime PublishDate = new DateTime();
                            if (DateTime.TryParse(StandardPriteDate(wrapper["Sciencedirect.Book.PublishDate"], 0), out PublishDate))
                            {
                                if (PublishDate != new DateTime())
                                {
                                    dictionary["PublishDate"].SetValue(bibliography, PublishDate, null);
                                }
                            }
                        }
                        // The ISSN takes the text as it is. When the text begins with two letters,
                        // they also become Country, so "CN1012345A" gives "CN".
                        if (key == "Wanfangdata.Patent.ISSN" && wrapper.ContainsKey("Wanfangdata.Patent.ISSN") && !string.IsNullOrEmpty(wrapper["Wanfangdata.Patent.ISSN"]))
                        {
                            dictionary["ISSN"].SetValue(bibliography, wrapper["Wanfangdata.Patent.ISSN"], null);
                            Match match = Regex.Match(wrapper["Wanfangdata.Patent.ISSN"].Trim(), "^[a-z]{2}", RegexOptions.IgnoreCase);
                            if (match.Success)
                            {
                                dictionary["Country"].SetValue(bibliography, match.Value, null);
                            }
                        }
                        // cqvip.Author.FullName pairs authors with affiliations through bracketed
                        // numbers. Here dic1 is a local that maps affiliation text to its mark,
                        // such as "[1]", and dic2 maps each author name to its marks, such as
                        // "[1,2]".
                        if (key == "cqvip.Author.FullName")
                        {
                            List<Ixririo.EvleVo.Model.Author> author = new List<Ixririo.EvleVo.Model.Author>();
                            Dictionary<string, string> dic1 = new Dictionary<string, string>();
                            Dictionary<string, string> dic2 = new Dictionary<string, string>();
                            if (wrapper.ContainsKey("cqvip.Author.Organization") && wrapper["cqvip.Author.Organization"] != null)
                            {
                                string[] orgn = wrapper["cqvip.Author.Organization"].Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                                string orgnString = wrapper["cqvip.Author.Organization"].ToString();
                                List<string> orgnList = new List<string>();
                                // With brackets, each affiliation is a run from "[digits]" lazily
                                // to the next "China". "[1]Tsinghua Univ, Beijing, China [2]Fudan
                                // Univ, Shanghai, China" gives two runs, and text that does not
                                // reach a "China" is not found. Without brackets the whole text is
                                // one affiliation.
                                if (orgnString.Contains("["))
                                {
                                    if (Regex.IsMatch(orgnString, @"\[\d{1,}\].*?China"))
                                    {
                                        foreach (Match match in Regex.Matches(orgnString, @"\[\d{1,}\].*?China"))
                                        {
                                            orgnList.Add(match.Groups[0].ToString());
                                        }
                                    }
                                    orgn = orgnList.ToArray();
                                }
                                else
                                {
                                    orgnList.Add(orgnString.ToString());
                                    orgn = orgnList.ToArray();
                                }
                                // Each run is split at its first ']': "[1]Tsinghua Univ, Beijing,
                                // China" gives key "Tsinghua Univ, Beijing, China" with mark
                                // "[1]". A repeated affiliation text keeps its first mark.
                                if (orgn.Length > 0 && orgn[0].Contains("]"))
                                {
                                    foreach (string org in orgn)
                                    {
                                        string[] oors = org.Split(new char[] { ']' });
                                        if (oors.Length > 1 && oors[0].Contains("[") && !dic1.ContainsKey(oors[1]))
                                        {
                                            dic1.Add(oors[1], oors[0] + "]");
                                        }
                                    }
                                }
                                else if (orgn.Length > 0)
                                {
                                    // When the first run has no ']', only that first entry is
                                    // kept, with an empty mark. It then matches authors whose mark
                                    // is also empty.
                                    dic1.Add(orgn[0], string.Empty);
                                }
                            }
                            // Bracketed runs of CJK characters are removed from the names before
                            // any splitting.
                            string aths = Regex.Replace(wrapper["cqvip.Author.FullName"], @"\[[\u4e00-\u9fa5]+\]", string.Empty, RegexOptions.IgnoreCase);
                            string[] authors = aths.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                            List<string> aths1 = new List<string>();
                            // Names with marks are split after each ']', giving pieces like "Li
                            // Wei[1]". Unmarked names in the form "LI Wei ZHANG San" (upper-case
                            // run, space, capitalized word) are matched as "LI Wei" and "ZHANG
                            // San". Other text keeps the plain space split above.
                            if (aths.Contains("]"))
                            {
                                string[] athors = aths.Split(new char[] { ']' }, StringSplitOptions.RemoveEmptyEntries);
                                foreach (string athor in athors)
                                {
                                    string atman = athor + "]";
                                    aths1.Add(atman);
                                }
                                authors = aths1.ToArray();
                            }
                            else if (Regex.IsMatch(aths, @"[A-Z]{1,}\s{1,}[A-Z][a-z|/-]{0,}"))
                            {
                                foreach (Match auth in Regex.Matches(aths, @"[A-Z]{1,}\s{1,}[A-Z][a-z|/-]{0,}"))
                                {
                                    aths1.Add(auth.Groups[0].ToString());
                                }
                                authors = aths1.ToArray();
                            }
                            // A marked piece splits at '[': "Li Wei[1,2]" gives key "Li Wei" with
                            // marks "[1,2]". Unmarked names get an empty mark, and repeated names
                            // are dropped.
                            if (authors.Length > 0 && authors[0].Contains("["))
                            {
                                foreach (string authorss in authors)
                                {
                                    string[] s = authorss.Split(new char[] { '[' });
                                    if (s.Length > 1 && s[1].Contains("]") && !dic2.ContainsKey(s[0]))
                                    {
                                        dic2.Add(s[0], "[" + s[1]);
                                    }
                                }
                            }
                            else
                            {
                                foreach (string auth in authors)
                                {
                                    if (!dic2.ContainsKey(auth))
                                    {
                                        dic2.Add(auth, string.Empty);
                                    }
                                }
                            }
                            // Each author is compared with every affiliation. An identical mark
                            // adds the author with that affiliation at once. Otherwise each
                            // comma-separated number in the author's mark that equals an
                            // affiliation's number adds that affiliation to a ';' list. An author
                            // "[1,2]" gets "A;B", and an author whose marks match no affiliation
                            // is left out.
                            if (dic1.Count > 0)
                            {
                                foreach (var d in dic2)
                                {
                                    StringBuilder sb = new StringBuilder();
                                    foreach (var v in dic1)
                                    {
                                        // Exact mark equality, including two empty marks, assigns
                                        // the affiliation directly.
                                        if (d.Value == v.Value)
                                        {
                                            author.Add(new Ixririo.EvleVo.Model.Author { AuthorId = Guid.NewGuid(), BibliographyId = bibliography.BibliographyId, FullName = d.Key, Organization = v.Key });
                                        }
                                        else
                                        {
                                            string[] no = d.Value.Trim('[').Trim(']').Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                                            foreach (string s in no)
                                            {
                                                if (s == v.Value.Trim('[').Trim(']'))
                                                    sb.Append(v.Key + ";");
                                            }
                                        }
                                    }
                                    if (sb.Length > 0)
                                    {
                                        author.Add(new Ixririo.EvleVo.Model.Author { AuthorId = Guid.NewGuid(), BibliographyId = bibliography.BibliographyId, FullName = d.Key, Organization = sb.ToString().Trim(';') });
                                    }
                                }
                            }
                            else
                            {
                                // Without affiliations, every name becomes an author with no
                                // affiliation.
                                foreach (var c in dic2)
                                {
                                    author.Add(new Ixririo.EvleVo.Model.Author { AuthorId = Guid.NewGuid(), BibliographyId = bibliography.BibliographyId, FullName = c.Key });
                                }
                            }
                            List<string> authorsEn = wrapper.ContainsKey("AuthorEn") ? GetRealAuthorEn(wrapper["AuthorEn"]) : new List<string>();
                            // English names from AuthorEn are assigned by position when their
                            // count equals the number of distinct names.
                            if (dic2.Count == authorsEn.Count)
                            {
                                for (int i = 0; i < author.Count; i++)
                                {
                                    author[i].FullNameEn = authorsEn[i];
                                }
                            }
                            dictionary["Authors"].SetValue(bibliography, author.ToArray(), null);
                        }
                        // Author.OrganizationName holds institutions. The same comma and "and"
                        // splitting as in the name cases is applied, and every result is flagged
                        // IsOrganization.
                        if (key == "Author.OrganizationName")
                        {
                            List<Ixririo.EvleVo.Model.Author> authors = new List<Ixririo.EvleVo.Model.Author>();
                            string[] Authors = wrapper["Author.OrganizationName"].Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                            if (Authors.Length == 1)
                            {
                                string[] authors1 = wrapper["Author.OrganizationName"].Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                                List<string> authorNames = new List<string>();
                                bool isSuccess = false;
                                if (authors1.Length > 1)
                                {
                                    foreach (string name in authors1)
                                    {
                                        if (!name.Trim().Equals(string.Empty))
                                        {
                                            if (name.Replace(".", "").Replace(" ", "").Replace("　", "").Length <= 3)
                                            {
                                                isSuccess = true;
                                                break;
                                            }
                                            if (name.ToLower().Contains(" and "))
                                            {
                                                string[] names = name.Split(new string[] { " and ", "And", "AND" }, StringSplitOptions.RemoveEmptyEntries);
                                                if (names.Length > 0)
                                                {
                                                    foreach (string name1 in names)
                                                    {
                                                        authorNames.Add(name1);
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                authorNames.Add(name);
                                            }
                                        }
                                    }
                                    if (!isSuccess)
                                    {
                                        authorNames.Remove("[Author vitae]");
                                        Authors = authorNames.ToArray();
                                    }
                                }
                                else if (wrapper["Author.OrganizationName"].ToLower().Contains(" and "))
                                {
                                    Authors = wrapper["Author.OrganizationName"].Split(new string[] { " and ", " And ", " AND " }, StringSplitOptions.RemoveEmptyEntries);
                                }
                            }
                            // Each piece is trimmed of ';' and ',' at both ends and loses a stray
                            // leading "and " or trailing " and". Pieces that end up empty are
                            // skipped.
                            for (int i = 0; i < Authors.Length; i++)
                            {
                                Ixririo.EvleVo.Model.Author author = new Ixririo.EvleVo.Model.Author
                                {
                                    AuthorId = Guid.NewGuid(),
                                    BibliographyId = bibliography.BibliographyId,
                                    FullName = Authors[i].Trim().TrimStart(';').TrimEnd(';').TrimStart(',').TrimEnd(','),
                                    IsOrganization = true
                                };
                                if (!string.IsNullOrEmpty(author.FullName))
                                {
                                    if (author.FullName.StartsWith("and ") || author.FullName.StartsWith("And ") || author.FullName.StartsWith("AND "))
                                    {
                                        author.FullName = author.FullName.Substring(4, author.FullName.Length - 4).Trim();
                                    }
                                    if (author.FullName.EndsWith(" and") || author.FullName.EndsWith(" And") || author.FullName.EndsWith(" AND"))
                                    {
                                        author.FullName = author.FullName.Substring(0, author.FullName.Length - 4).Trim();
                                    }
                                    authors.Add(author);
                                }
                            }
                            dictionary["Authors"].SetValue(bibliography, authors.ToArray(), null);
                        }
                        // The value of Author.FullNameAndFullNameEn mixes Chinese and English
                        // names. They are separated by double spaces, by a space with two no-break
                        // spaces, or by either semicolon. The first pass left this field's
                        // whitespace untouched so that these separators survive.
                        if (key == "Author.FullNameAndFullNameEn")
                        {
                            List<Ixririo.EvleVo.Model.Author> list = new List<Ixririo.EvleVo.Model.Author>();
                            List<string> ss = new List<string>();
                            string[] Authors = wrapper["Author.FullNameAndFullNameEn"].Split(new string[] { "  ", " \u00A0\u00A0 ", ";", "；" }, StringSplitOptions.RemoveEmptyEntries);
                            // When splitting gives one piece, the fallbacks are tried in order,
                            // and the first that applies is used: ';' with the short-piece test,
                            // then " and ", then single spaces, then ideographic spaces.
                            if (Authors.Length == 1)
                            {
                                string[] authors = wrapper["Author.FullNameAndFullNameEn"].Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                                List<string> authorNames = new List<string>();
                                bool isSuccess = false;
                                if (authors.Length > 1)
                                {
                                    foreach (string name in authors)
                                    {
                                        if (!name.Trim().Equals(string.Empty))
                                        {
                                            if (name.Replace(".", "").Replace(" ", "").Replace("　", "").Length <= 3)
                                            {
                                                isSuccess = true;
                                                break;
                                            }
                                            if (name.ToLower().Contains(" and "))
                                            {
                                                string[] names = name.Split(new string[] { " and ", "And", "AND" }, StringSplitOptions.RemoveEmptyEntries);
                                                if (names.Length > 0)
                                                {
                                                    foreach (string name1 in names)
                                                    {
                                                        authorNames.Add(name1);
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                authorNames.Add(name);
                                            }
                                        }
                                    }
                                    if (!isSuccess)
                                    {
                                        authorNames.Remove("[Author vitae]");
                                        Authors = authorNames.ToArray();
                                    }
                                }
                                else if (wrapper["Author.FullNameAndFullNameEn"].ToLower().Contains(" and "))
                                {
                                    Authors = wrapper["Author.FullNameAndFullNameEn"].Split(new string[] { " and ", " And ", " AND " }, StringSplitOptions.RemoveEmptyEntries);
                                }
                                else if (wrapper["Author.FullNameAndFullNameEn"].Trim().Contains(" "))
                                {
                                    Authors = wrapper["Author.FullNameAndFullNameEn"].Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                                }
                                else if (wrapper["Author.FullNameAndFullNameEn"].Trim().Contains("\u3000"))
                                {
                                    Authors = wrapper["Author.FullNameAndFullNameEn"].Split(new char[] { '\u3000' }, StringSplitOptions.RemoveEmptyEntries);
                                }
                            }
                            else if (Authors.Length > 0)
                            {
                                // Several pieces: a piece with no Latin letter and no whitespace
                                // is a Chinese name and stays in Authors; any other piece is an
                                // English name and goes to ss. "张三  李四  Zhang San  Li Si" gives
                                // Authors "张三", "李四" and ss "Zhang San", "Li Si".
                                List<string> authorch = new List<string>();
                                List<string> authoren = new List<string>();
                                foreach (string author1 in Authors)
                                {
                                    if (!Regex.Match(author1, @"[a-zA-Z\s]+").Success)
                                    {
                                        authorch.Add(author1);
                                    }
                                    else
                                    {
                                        authoren.Add(author1);
                                    }
                                }
                                if (authorch.Count > 0)
                                {
                                    Authors = authorch.ToArray();
                                }
                                if (authoren.Count > 0)
                                {
                                    ss = authoren;
                                }
                            }
                            List<string> au = new List<string>();
                            foreach (string s0 in Authors)
                            {
                                if (!au.Contains(s0.Trim('(').Trim(')').Trim()) && !s0.Trim().ToUpper().Equals("MISSING"))
                                {
                                    au.Add(s0.Trim('(').Trim(')').Trim());
                                }
                            }
                            List<string> org = new List<string>();
                            string[] organizations = wrapper.ContainsKey("Author.Organization") ? wrapper["Author.Organization"].Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries) : new string[0];
                            if (organizations.Length == 0 && wrapper.ContainsKey("Sciencedirect.Journal.Author.Organization"))
                            {
                                string[] s = Regex.Split(wrapper["Sciencedirect.Journal.Author.Organization"], @"<sup>[a-z]</sup>", RegexOptions.IgnoreCase);
                                for (int i = 0; i < s.Length; i++)
                                {
                                    s[i] = Regex.Replace(s[i], "(<[a-zA-Z]+[^>]*>)|(</[a-zA-Z\\d]+>)|(<!--[a-zA-Z\\d]*[^>]*-->)|(<[^>]+>)", string.Empty, RegexOptions.IgnoreCase | RegexOptions.ExplicitCapture);
                                    s[i] = System.Web.HttpUtility.HtmlDecode(s[i]).Trim();
                                }
                                if (s.Length > 0)
                                {
                                    for (int i = 0; i < s.Length; i++)
                                    {
                                        if (!s[i].Trim().Equals(string.Empty) && !org.Contains(s[i].Trim()))
                                        {
                                            org.Add(s[i]);
                                        }
                                    }
                                }
                            }
                            else if (organizations.Length == 0 && wrapper.ContainsKey("Wanfangdata.Journal.Author.Organization"))
                            {
                                string[] s = Regex.Split(wrapper["Wanfangdata.Journal.Author.Organization"], @";", RegexOptions.IgnoreCase);
                                for (int i = 0; i < s.Length; i++)
                                {
                                    s[i] = Regex.Replace(s[i], "(<[a-zA-Z]+[^>]*>)|(</[a-zA-Z\\d]+>)|(<!--[a-zA-Z\\d]*[^>]*-->)|(<[^>]+>)", string.Empty, RegexOptions.IgnoreCase | RegexOptions.ExplicitCapture);
                                    s[i] = System.Web.HttpUtility.HtmlDecode(s[i]).Trim();
                                }
                                if (s.Length > 0)
                                {
                                    for (int i = 0; i < s.Length; i++)
                                    {
                                        if (!s[i].Trim().Equals(string.Empty) && !org.Contains(s[i].Trim()))
                                        {
                                            org.Add(s[i]);
                                        }
                                    }
                                }
                            }
                            else if (organizations.Length == 0 && wrapper.ContainsKey("Common.Author.Organization"))
                            {
                                string[] s = Regex.Split(wrapper["Common.Author.Organization"], @";", RegexOptions.IgnoreCase);
                                for (int i = 0; i < s.Length; i++)
                                {
                                    s[i] = Regex.Replace(s[i], "(<[a-zA-Z]+[^>]*>)|(</[a-zA-Z\\d]+>)|(<!--[a-zA-Z\\d]*[^>]*-->)|(<[^>]+>)", string.Empty, RegexOptions.IgnoreCase | RegexOptions.ExplicitCapture);
                                    s[i] = System.Web.HttpUtility.HtmlDecode(s[i]).Trim();
                                }
                                if (s.Length > 0)
                                {
                                    for (int i = 0; i < s.Length; i++)
                                    {
                                        if (!s[i].Trim().Equals(string.Empty) && !org.Contains(s[i].Trim()))
                                        {
                                            org.Add(s[i]);
                                        }
                                    }
                                }
                            }
                            else
                            {
                                foreach (string s0 in organizations)
                                {
                                    if (s0.Trim() != string.Empty && !org.Contains(s0.Trim()))
                                    {
                                        org.Add(s0.Trim());
                                    }
                                }
                            }
                            string[] emails = wrapper.ContainsKey("Author.Email") ? wrapper["Author.Email"].Split(',') : new string[0];
                            // An AuthorEn entry, when present, replaces the English names that
                            // were found in the value itself.
                            ss = wrapper.ContainsKey("AuthorEn") ? GetRealAuthorEn(wrapper["AuthorEn"]) : ss;
                            int no = 0;
                            for (int i = 0; i < au.Count; i++)
                            {
                                Ixririo.EvleVo.Model.Author author = new Ixririo.EvleVo.Model.Author
                                {
                                    AuthorId = Guid.NewGuid(),
                                    BibliographyId = bibliography.BibliographyId,
                                    FullName = au[i].Trim().TrimStart(';').TrimEnd(';').TrimStart(',').TrimEnd(',')
                                };
                                if (!string.IsNullOrEmpty(author.FullName))
                                {
                                    if (author.FullName.StartsWith("and ") || author.FullName.StartsWith("And ") || author.FullName.StartsWith("AND "))
                                    {
                                        author.FullName = author.FullName.Substring(4, author.FullName.Length - 4).Trim();
                                    }
                                    if (author.FullName.EndsWith(" and") || author.FullName.EndsWith(" And") || author.FullName.EndsWith(" AND"))
                                    {
                                        author.FullName = author.FullName.Substring(0, author.FullName.Length - 4).Trim();
                                    }
                                    // Affiliations: a single one is shared, and enough of them are
                                    // handed out in order. This case has no first-affiliation
                                    // fallback for the remaining authors.
                                    if (org.Count == 1)
                                    {
                                        author.Organization = org[0].Trim();
                                    }
                                    else if (Authors.Length <= org.Count && !string.IsNullOrEmpty(author.FullName) && org.Count > no)
                                    {
                                        author.Organization = org[no].Trim();
                                        no++;
                                    }
                                    if (Authors.Length == emails.Length)
                                    {
                                        author.Email = emails[i].Trim();
                                    }
                                    // Names containing the reporter or page-editor labels are left
                                    // out, so list can be shorter than au.
                                    if (!author.FullName.Contains("本报记者") && !author.FullName.Contains("本版编辑") && !author.FullName.Contains("记者"))
                                    {
                                        list.Add(author);
                                    }
                                }
                            }
                            //如果作者和作者外文长度相同，相互对应
                            if (au.Count == ss.Count)
                            {
                                // Pairs by position after those names were dropped, so ss[i] goes
                                // to the i-th kept name.
                                for (int i = 0; i < list.Count; i++)
                                {
                                    list[i].FullNameEn = ss[i];
                                }
                            }
                            dictionary["Authors"].SetValue(bibliography, list.ToArray(), null);
                        }
                        // The first pass already turned WanFang keyword spacing into ';'. The
                        // pieces are stored untrimmed, so every piece after the first keeps the
                        // space that follows ';' in the "; " join.
                        if (key == "WanFang.Keywords" && wrapper.ContainsKey("WanFang.Keywords") && wrapper["WanFang.Keywords"] != null)
                        {
                            string[] datas = wrapper["WanFang.Keywords"].Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                            if (datas != null && datas.Length > 0)
                            {
                                dictionary["Keywords"].SetValue(bibliography, datas, null);
                            }
                        }
                        //处理外文关键词
                        if (key == "WanFang.ForeignKeywords" && wrapper.ContainsKey("WanFang.ForeignKeywords") && wrapper["WanFang.ForeignKeywords"] != null)
                        {
                            string value = wrapper["WanFang.ForeignKeywords"];
                            // The lazy {4}? still requires exactly four whitespace characters, so
                            // each run of four becomes ';'. "heat transfer    fluid" becomes "heat
                            // transfer;fluid"; runs of two or three are left alone.
                            if (Regex.IsMatch(wrapper["WanFang.ForeignKeywords"], @"\s{4}?", RegexOptions.IgnoreCase))
                            {
                                value = Regex.Replace(wrapper["WanFang.ForeignKeywords"], @"\s{4}?", ";");
                            }
                            string[] datas = value.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                            if (datas != null && datas.Length > 0)
                            {
                                dictionary["ForeignKeywords"].SetValue(bibliography, datas, null);
                            }
                        }
                        // Degree.Media is a fallback source for Media, used only when wrapper has
                        // no Media key, since wrapper values are never null.
                        if (key == "Degree.Media" && wrapper.ContainsKey("Degree.Media") && wrapper["Degree.Media"] != null)
                        {
                            if ((wrapper.ContainsKey("Media") && wrapper["Media"] == null) || !wrapper.ContainsKey("Media"))
                            {
                                dictionary["Media"].SetValue(bibliography, wrapper["Degree.Media"], null);
                            }
                        }
                        // Same fallback for MediaEn, used only when wrapper has no MediaEn key.
                        if (key == "OldCNKI.Journal.MediaEn" && wrapper.ContainsKey("OldCNKI.Journal.MediaEn") && wrapper["OldCNKI.Journal.MediaEn"] != null)
                        {
                            if ((wrapper.ContainsKey("MediaEn") && wrapper["MediaEn"] == null) || !wrapper.ContainsKey("MediaEn"))
                            {
                                dictionary["MediaEn"].SetValue(bibliography, wrapper["OldCNKI.Journal.MediaEn"], null);
                            }
                        }
                        // Same fallback for Media from the old CNKI collection field.
                        if (key == "OldCNKI.Collection.Media" && wrapper.ContainsKey("OldCNKI.Collection.Media") && wrapper["OldCNKI.Collection.Media"] != null)
                        {
                            if ((wrapper.ContainsKey("Media") && wrapper["Media"] == null) || !wrapper.ContainsKey("Media"))
                            {
                                dictionary["Media"].SetValue(bibliography, wrapper["OldCNKI.Collection.Media"], null);
                            }
                        }
                        // NewCNKI.Patent.Author.FullName: parenthesized two-letter codes such as
                        // "(CN)" are removed before the ';' split. Names are then resolved as in
                        // the CNKI case and paired with Author.Organization, Author.Email and
                        // AuthorEn.
                        if (key == "NewCNKI.Patent.Author.FullName" && wrapper.ContainsKey("NewCNKI.Patent.Author.FullName") && wrapper["NewCNKI.Patent.Author.FullName"] != null)
                        {
                            List<string> list = new List<string>();
                            List<Ixririo.EvleVo.Model.Author> author = new List<Ixririo.EvleVo.Model.Author>();
                            List<string> authorOrganization = new List<string>();
                            string authorText = Regex.Replace(wrapper["NewCNKI.Patent.Author.FullName"], @"\([a-z]{2}\)", string.Empty, RegexOptions.IgnoreCase);
                            string[] authors = authorText.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                            if (authors.Length == 1)
                            {
                                string[] authorss = wrapper["NewCNKI.Patent.Author.FullName"].Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                                List<string> authorNames = new List<string>();
                                bool isSuccess = false;
                                if (authorss.Length > 1)
                                {
                                    foreach (string name in authorss)
                                    {
                                        if (!name.Trim().Equals(string.Empty))
                                        {
                                            if (name.Replace(".", "").Replace(" ", "").Replace("　", "").Length <= 3)
                                            {
                                                isSuccess = true;
                                                break;
                                            }
                                            if (name.ToLower().Contains(" and "))
                                            {
                                                string[] names = name.Split(new string[] { " and ", "And", "AND" }, StringSplitOptions.RemoveEmptyEntries);
                                                if (names.Length > 0)
                                                {
                                                    foreach (string name1 in names)
                                                    {
                                                        authorNames.Add(name1);
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                authorNames.Add(name);
                                            }
                                        }
                                    }
                                    if (!isSuccess)
                                    {
                                        authors = authorNames.ToArray();
                                    }
                                }
                                else if (wrapper["NewCNKI.Patent.Author.FullName"].ToLower().Contains(" and "))
                                {
                                    authors = wrapper["NewCNKI.Patent.Author.FullName"].Split(new string[] { " and ", " And ", " AND " }, StringSplitOptions.RemoveEmptyEntries);
                                }
                            }
                            else if (authors.Length > 0)
                            {
                                List<string> authorNames = new List<string>();
                                foreach (string auth in authors)
                                {
                                    if (!Regex.Match(auth, @"\[[\w\s]*\]").Success)
                                    {
                                        authorNames.Add(auth);
                                    }
                                }
                                if (authorNames.Count > 0)
                                {
                                    authors = authorNames.ToArray();
                                }
                            }
                            foreach (string author11 in authors)
                            {
                                if (!list.Contains(author11.Trim('(').Trim(')').Trim()) && !author11.Trim().ToUpper().Equals("MISSING"))
                                {
                                    list.Add(author11.Trim('(').Trim(')').Trim());
                                }
                            }
                            // Affiliations come only from Author.Organization, trimmed and
                            // de-duplicated.
                            string[] org = wrapper.ContainsKey("Author.Organization") ? wrapper["Author.Organization"].Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries) : new string[0];
                            foreach (string s0 in org)
                            {
                                if (s0.Trim() != string.Empty && !authorOrganization.Contains(s0.Trim()))
                                {
                                    authorOrganization.Add(s0.Trim());
                                }
                            }
                            string[] emails = wrapper.ContainsKey("Author.Email") ? wrapper["Author.Email"].Split(',') : new string[0];
                            List<string> authorsEn = wrapper.ContainsKey("AuthorEn") ? GetRealAuthorEn(wrapper["AuthorEn"]) : new List<string>();
                            int pt = 0;
                            for (int i = 0; i < list.Count; i++)
                            {
                                Ixririo.EvleVo.Model.Author author1 = new Ixririo.EvleVo.Model.Author
                                {
                                    AuthorId = Guid.NewGuid(),
                                    BibliographyId = bibliography.BibliographyId,
                                    FullName = list[i].Trim().TrimStart(';').TrimEnd(';').TrimStart(',').TrimEnd(',')
                                };
                                if (!string.IsNullOrEmpty(author1.FullName))
                                {
                                    if (author1.FullName.StartsWith("and ") || author1.FullName.StartsWith("And ") || author1.FullName.StartsWith("AND "))
                                    {
                                        author1.FullName = author1.FullName.Substring(4, author1.FullName.Length - 4).Trim();
                                    }
                                    if (author1.FullName.EndsWith(" and") || author1.FullName.EndsWith(" And") || author1.FullName.EndsWith(" AND"))
                                    {
                                        author1.FullName = author1.FullName.Substring(0, author1.FullName.Length - 4).Trim();
                                    }
                                    // One affiliation is shared; enough affiliations are handed
                                    // out in order through pt; any remaining author gets the first
                                    // affiliation.
                                    if (authorOrganization.Count == 1)
                                        author1.Organization = authorOrganization[0].Trim();
                                    else if (authors.Length <= authorOrganization.Count && !string.IsNullOrEmpty(author1.FullName) && authorOrganization.Count > pt)
                                    {
                                        author1.Organization = authorOrganization[pt].Trim();
                                        pt++;
                                    }
                                    if (string.IsNullOrEmpty(author1.Organization) && authorOrganization.Count > 0)
                                        author1.Organization = authorOrganization[0].Trim();
                                    if (authors.Length == emails.Length)
                                        author1.Email = emails[i].Trim();
                                    author.Add(author1);
                                }
                            }
                            if (list.Count == authorsEn.Count)
                            {
                                for (int i = 0; i < author.Count; i++)
                                {
                                    author[i].FullNameEn = authorsEn[i];
                                }
                            }
                            dictionary["Authors"].SetValue(bibliography, author.ToArray(), null);
                        }
                        // OldCNKI.Conference.Author uses the same name splitting but has no
                        // MISSING filter or de-duplication, takes affiliations only from
                        // Author.Organization, and shares at most a single affiliation once the
                        // ordered ones run out.
                        if (key == "OldCNKI.Conference.Author")
                        {
                            List<Ixririo.EvleVo.Model.Author> list = new List<Ixririo.EvleVo.Model.Author>();
                            string[] Authorss = wrapper["OldCNKI.Conference.Author"].Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                            if (Authorss.Length == 1)
                            {
                                string[] authors = wrapper["OldCNKI.Conference.Author"].Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                                List<string> authorNames = new List<string>();
                                bool isSuccess = false;
                                if (authors.Length > 1)
                                {
                                    foreach (string name in authors)
                                    {
                                        if (!name.Trim().Equals(string.Empty))
                                        {
                                            if (name.Replace(".", "").Replace(" ", "").Replace("　", "").Length <= 3)
                                            {
                                                isSuccess = true;
                                                break;
                                            }
                                            if (name.ToLower().Contains(" and "))
                                            {
                                                string[] names = name.Split(new string[] { " and ", "And", "AND" }, StringSplitOptions.RemoveEmptyEntries);
                                                if (names.Length > 0)
                                                {
                                                    foreach (string name1 in names)
                                                    {
                                                        authorNames.Add(name1);
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                authorNames.Add(name);
                                            }
                                        }
                                    }
                                    if (!isSuccess)
                                    {
                                        Authorss = authorNames.ToArray();
                                    }
                                }
                                else if (wrapper["OldCNKI.Conference.Author"].ToLower().Contains(" and "))
                                {
                                    Authorss = wrapper["OldCNKI.Conference.Author"].Split(new string[] { " and ", " And ", " AND " }, StringSplitOptions.RemoveEmptyEntries);
                                }
                            }
                            List<string> org = new List<string>();
                            string[] organizations = wrapper.ContainsKey("Author.Organization") ? wrapper["Author.Organization"].Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries) : new string[0];
                            foreach (string s0 in organizations)
                            {
                                if (s0.Trim() != string.Empty && !org.Contains(s0.Trim()))
                                {
                                    org.Add(s0.Trim());
                                }
                            }
                            string[] emails = wrapper.ContainsKey("Author.Email") ? wrapper["Author.Email"].Split(',') : new string[0];
                            int pt = 0;
                            for (int i = 0; i < Authorss.Length; i++)
                            {
                                Ixririo.EvleVo.Model.Author author = new Ixririo.EvleVo.Model.Author
                                {
                                    AuthorId = Guid.NewGuid(),
                                    BibliographyId = bibliography.BibliographyId,
                                    FullName = Authorss[i].Trim().TrimStart(';').TrimEnd(';').TrimStart(',').TrimEnd(',')
                                };
                                if (!string.IsNullOrEmpty(author.FullName))
                                {
                                    if (author.FullName.StartsWith("and ") || author.FullName.StartsWith("And ") || author.FullName.StartsWith("AND "))
                                    {
                                        author.FullName = author.FullName.Substring(4, author.FullName.Length - 4).Trim();
                                    }
                                    if (author.FullName.EndsWith(" and") || author.FullName.EndsWith(" And") || author.FullName.EndsWith(" AND"))
                                    {
                                        author.FullName = author.FullName.Substring(0, author.FullName.Length - 4).Trim();
                                    }
                                    if (org.Count == 1)
                                    {
                                        author.Organization = org[0].Trim();
                                    }
                                    else if (Authorss.Length <= org.Count && !string.IsNullOrEmpty(author.FullName) && org.Count > pt)
                                    {
                                        author.Organization = org[pt].Trim();
                                        pt++;
                                    }
                                    else if (string.IsNullOrEmpty(author.Organization) && org.Count == 1)
                                    {
                                        author.Organization = org[0].Trim();
                                    }
                                    if (Authorss.Length == emails.Length)
                                    {
                                        author.Email = emails[i].Trim();
                                    }
                                    list.Add(author);
                                }
                            }
                            dictionary["Authors"].SetValue(bibliography, list.ToArray(), null);
                        }
                        // OriginalKeywords is split on ';' or the full-width '；' into trimmed
                        // keywords, but only when wrapper has no Keywords key.
                        if (key == "OriginalKeywords" && wrapper.ContainsKey("OriginalKeywords") && wrapper["OriginalKeywords"] != null)
                        {
                            if ((wrapper.ContainsKey("Keywords") && wrapper["Keywords"] == null) || !wrapper.ContainsKey("Keywords"))
                            {
                                List<string> keywords = new List<string>();
                                foreach (string keyword in wrapper["OriginalKeywords"].Split(new char[] { ';', '；' }, StringSplitOptions.RemoveEmptyEntries))
                                {
                                    keywords.Add(keyword.Trim());
                                }
                                dictionary["Keywords"].SetValue(bibliography, keywords.ToArray(), null);
                            }
                        }
                        // The same fallback for EIKeywords, applied only when no Keywords key
                        // exists.
                        if (key == "EIKeywords" && wrapper.ContainsKey("EIKeywords") && wrapper["EIKeywords"] != null)
                        {
                            if ((wrapper.ContainsKey("Keywords") && wrapper["Keywords"] == null) || !wrapper.ContainsKey("Keywords"))
                            {
                                List<string> keywords = new List<string>();
                                foreach (string keyword in wrapper["EIKeywords"].Split(new char[] { ';', '；' }, StringSplitOptions.RemoveEmptyEntries))
                                {
                                    keywords.Add(keyword.Trim());
                                }
                                dictionary["Keywords"].SetValue(bibliography, keywords.ToArray(), null);
                            }
                        }
                        // The EI date fields fill PrintDate or PublishDate only when no wrapper
                        // entry of that name exists.
                        if (key == "EIPrintDate" && wrapper.ContainsKey("EIPrintDate") && wrapper["EIPrintDate"] != null)
                        {
                            if ((wrapper.ContainsKey("PrintDate") && wrapper["PrintDate"] == null) || !wrapper.ContainsKey("PrintDate"))
                            {
                                DateTime printDate = GetEIStandardPrintDate(wrapper["EIPrintDate"]);
                                // A default DateTime returned by GetEIStandardPrintDate is treated
                                // as "no date" and written nowhere.
                                if (printDate > new DateTime())
                                {
                                    dictionary["PrintDate"].SetValue(bibliography, printDate, null);
                                }
                            }
                        }
                        if (key == "EIPublishDate" && wrapper.ContainsKey("EIPublishDate") && wrapper["EIPublishDate"] != null)
                        {
                            if ((wrapper.ContainsKey("PublishDate") && wrapper["PublishDate"] == null) || !wrapper.ContainsKey("PublishDate"))
                            {
                                DateTime publishDate = GetEIStandardPublishDate(wrapper["EIPublishDate"]);
                                if (publishDate > new DateTime())
                                {
                                    dictionary["PublishDate"].SetValue(bibliography, publishDate, null);
                                }
                            }
                        }
                        // EIAuthors matches each author's mark list, such as "1,2", against the
                        // affiliation marks. organizationMarks maps mark to affiliation text, and
                        // authorMarks maps name to mark list. Both Add calls throw on a repeated
                        // key.
                        if (key == "EIAuthors" && wrapper.ContainsKey("EIAuthors") && wrapper["EIAuthors"] != null)
                        {
                            if ((wrapper.ContainsKey("Authors") && wrapper["Authors"] == null) || !wrapper.ContainsKey("Authors"))
                            {
                                Dictionary<string, string> authorMarks = new Dictionary<string, string>();
                                Dictionary<string, string> organizationMarks = new Dictionary<string, string>();
                                List<Ixririo.EvleVo.Model.Author> list = new List<Ixririo.EvleVo.Model.Author>();
                                string[] organizations = null;
                                string[] marks = null;
                                Match match = null;
                                if (wrapper.ContainsKey("EIAuthor.Organization") && !string.IsNullOrEmpty(wrapper["EIAuthor.Organization"]))
                                {
                                    // Splitting on '[' and putting it back gives pieces like "[1]
                                    // Dept A". The first bracketed run of digits, commas and
                                    // spaces is the mark, stored without brackets or spaces ("[1,
                                    // 2]" becomes "1,2"), and the rest, trimmed, is the
                                    // affiliation.
                                    organizations = wrapper["EIAuthor.Organization"].Split(new char[] { '[' }, StringSplitOptions.RemoveEmptyEntries);
                                    foreach (string organization in organizations)
                                    {
                                        match = Regex.Match("[" + organization, @"\[[\s,\d]+\]");
                                        if (match.Success)
                                        {
                                            organizationMarks.Add(match.Value.Replace("[", string.Empty).Replace(" ", string.Empty).Replace("]", string.Empty), ("[" + organization).Replace(match.Value, string.Empty).Trim());
                                        }
                                    }
                                }
                                string[] authors = wrapper["EIAuthors"].Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                                foreach (string author in authors)
                                {
                                    // Authors without a bracket mark are not recorded, so they
                                    // appear only through the fallback below.
                                    match = Regex.Match(author, @"\[[\s,\d]+\]");
                                    if (match.Success)
                                    {
                                        authorMarks.Add(author.Replace(match.Value, string.Empty).Trim(), match.Value.Replace("[", string.Empty).Replace(" ", string.Empty).Replace("]", string.Empty));
                                    }
                                }
                                // Only the first affiliation is checked for an exact match with
                                // the author's whole mark list. Otherwise each number in the
                                // author's list is looked up among all affiliations, and the names
                                // found are joined with ';'. Every path leaves the inner loop
                                // after this first step. Marks "1,2" with affiliations 1=A and 2=B
                                // give "A;B".
                                foreach (var authorMark in authorMarks)
                                {
                                    foreach (var organizationMark in organizationMarks)
                                    {
                                        if (authorMark.Value.Equals(organizationMark.Key))
                                        {
                                            list.Add(new Ixririo.EvleVo.Model.Author { BibliographyId = bibliography.BibliographyId, AuthorId = Guid.NewGuid(), FullName = authorMark.Key, Organization = organizationMark.Value });
                                            break;
                                        }
                                        string organizationNames = string.Empty;
                                        marks = authorMark.Value.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                                        foreach (string mark in marks)
                                        {
                                            foreach (var item in organizationMarks)
                                            {
                                                if (mark.Equals(item.Key))
                                                {
                                                    organizationNames = organizationNames + item.Value + ";";
                                                    break;
                                                }
                                            }
                                        }
                                        // When no affiliation number matched, the author is left
                                        // out of list.
                                        if (organizationNames.Equals(string.Empty))
                                        {
                                            break;
                                        }
                                        list.Add(new Ixririo.EvleVo.Model.Author { BibliographyId = bibliography.BibliographyId, AuthorId = Guid.NewGuid(), FullName = authorMark.Key, Organization = organizationNames.Trim(';').Trim() });
                                        break;
                                    }
                                }
                                if (list.Count == 0)
                                {
                                    // No author could be paired. Affiliations are then paired by
                                    // position when the counts match; otherwise names are kept
                                    // alone. These affiliation pieces are the raw '['-split text,
                                    // such as "1] Dept A".
                                    if (organizations != null && organizations.Length == authors.Length)
                                    {
                                        for (int i = 0; i < authors.Length; i++)
                                        {
                                            list.Add(new Ixririo.EvleVo.Model.Author { BibliographyId = bibliography.BibliographyId, AuthorId = Guid.NewGuid(), FullName = authors[i].Trim(), Organization = organizations[i].Trim() });
                                        }
                                    }
                                    else
                                    {
                                        foreach (string author in authors)
                                        {
                                            list.Add(new Ixririo.EvleVo.Model.Author { BibliographyId = bibliography.BibliographyId, AuthorId = Guid.NewGuid(), FullName = author.Trim() });
                                        }
                                    }
                                }
                                dictionary["Authors"].SetValue(bibliography, list.ToArray(), null);
                            }
                        }
                        // EIMedia fills Media only when no non-empty Media entry exists.
                        if (key == "EIMedia")
                        {
                            if ((wrapper.ContainsKey("Media") && string.IsNullOrEmpty(wrapper["Media"])) || !wrapper.ContainsKey("Media"))
                            {
                                if (wrapper.ContainsKey("EIMedia") && !string.IsNullOrEmpty(wrapper["EIMedia"]))
                                {
                                    dictionary["Media"].SetValue(bibliography, wrapper["EIMedia"], null);
                                }
                            }
                        }
                        // EIAbbreviateMedia is the last choice: it is used only when neither Media
                        // nor EIMedia has a non-empty entry.
                        if (key == "EIAbbreviateMedia")
                        {
                            if ((wrapper.ContainsKey("Media") && string.IsNullOrEmpty(wrapper["Media"])) || !wrapper.ContainsKey("Media"))
                            {
                                if ((wrapper.ContainsKey("EIMedia") && string.IsNullOrEmpty(wrapper["EIMedia"])) || !wrapper.ContainsKey("EIMedia"))
                                {
                                    dictionary["Media"].SetValue(bibliography, wrapper["EIAbbreviateMedia"], null);
                                }
                            }
                        }
                        // The IEEE book names were made ';'-separated in the first pass; commas
                        // are used only when no ';' exists. Text with neither separator sets
                        // Authors to an empty array.
                        if (key == "IEEE.Book.Author.FullName" && wrapper.ContainsKey("IEEE.Book.Author.FullName") && wrapper["IEEE.Book.Author.FullName"] != null)
                        {
                            if ((wrapper.ContainsKey("Authors") && wrapper["Authors"] == null) || !wrapper.ContainsKey("Authors"))
                            {
                                List<Ixririo.EvleVo.Model.Author> list = new List<Ixririo.EvleVo.Model.Author>();
                                if (wrapper["IEEE.Book.Author.FullName"].Contains(";"))
                                {
                                    foreach (string name in wrapper["IEEE.Book.Author.FullName"].Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
                                    {
                                        list.Add(new Ixririo.EvleVo.Model.Author { AuthorId = Guid.NewGuid(), BibliographyId = bibliography.BibliographyId, FullName = name.Trim() });
                                    }
                                }
                                else if (wrapper["IEEE.Book.Author.FullName"].Contains(","))
                                {
                                    foreach (string name in wrapper["IEEE.Book.Author.FullName"].Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
                                    {
                                        list.Add(new Ixririo.EvleVo.Model.Author { AuthorId = Guid.NewGuid(), BibliographyId = bibliography.BibliographyId, FullName = name.Trim() });
                                    }
                                }
                                dictionary["Authors"].SetValue(bibliography, list.ToArray(), null);
                            }
                        }
                        // WanFang.KeywordsWithHtml is split on either semicolon into trimmed
                        // keywords, only when no Keywords key exists.
                        if (key == "WanFang.KeywordsWithHtml" && wrapper.ContainsKey("WanFang.KeywordsWithHtml") && wrapper["WanFang.KeywordsWithHtml"] != null)
                        {
                            if ((wrapper.ContainsKey("Keywords") && wrapper["Keywords"] == null) || !wrapper.ContainsKey("Keywords"))
                            {
                                string[] keywords = wrapper["WanFang.KeywordsWithHtml"].Split(new char[] { ';', '；' }, StringSplitOptions.RemoveEmptyEntries);
                                for (int i = 0; i < keywords.Length; i++)
                                {
                                    keywords[i] = keywords[i].Trim();
                                }
                                dictionary["Keywords"].SetValue(bibliography, keywords, null);
                            }
                        }
                        // WanFang.AuthorsWithHtml: text that contains any brace-enclosed run
                        // yields no names, only when no Authors key exists.
                        if (key == "WanFang.AuthorsWithHtml" && wrapper.ContainsKey("WanFang.AuthorsWithHtml") && wrapper["WanFang.AuthorsWithHtml"] != null)
                        {
                            if ((wrapper.ContainsKey("Authors") && wrapper["Authors"] == null) || !wrapper.ContainsKey("Authors"))
                            {
                                List<Ixririo.EvleVo.Model.Author> list = new List<Ixririo.EvleVo.Model.Author>();
                                string[] names = wrapper["WanFang.AuthorsWithHtml"].Split(new char[] { ';', '；' }, StringSplitOptions.RemoveEmptyEntries);
                                if (Regex.IsMatch(wrapper["WanFang.AuthorsWithHtml"].ToString(), "\\{.*?\\}", RegexOptions.IgnoreCase))
                                {
                                    names = new string[0];
                                }
                                for (int i = 0; i < names.Length; i++)
                                {
                                    list.Add(new Ixririo.EvleVo.Model.Author { AuthorId = Guid.NewGuid(), BibliographyId = bibliography.BibliographyId, FullName = names[i].Trim() });
                                }
                                List<string> orgList = new List<string>();
                                string[] organizations = wrapper.ContainsKey("Author.Organization") ? wrapper["Author.Organization"].Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries) : new string[0];
                                for (int i = 0; i < organizations.Length; i++)
                                {
                                    // Affiliations shorter than three characters once digits are
                                    // removed, such as "1" or "12", are discarded as bare marks.
                                    if (Regex.Replace(organizations[i], "\\d+", string.Empty).Trim().Length >= 3)
                                    {
                                        orgList.Add(organizations[i]);
                                    }
                                }
                                organizations = orgList.ToArray();
                                // One affiliation goes to all authors, and equal counts pair
                                // authors and affiliations by position. A single author with
                                // several affiliations gets them joined with ','. Any other mix
                                // leaves the authors without an affiliation.
                                if (organizations.Length == 1)
                                {
                                    for (int i = 0; i < list.Count; i++)
                                    {
                                        list[i].Organization = organizations[0].Trim();
                                    }
                                }
                                else if (organizations.Length == list.Count)
                                {
                                    for (int i = 0; i < list.Count; i++)
                                    {
                                        list[i].Organization = organizations[i].Trim();
                                    }
                                }
                                else if (list.Count == 1 && organizations.Length >= 1)
                                {
                                    StringBuilder sb = new StringBuilder();
                                    foreach (string organization in organizations)
                                    {
                                        sb.Append(organization);
                                        sb.Append(',');
                                    }
                                    list[0].Organization = sb.ToString().Trim(',');
                                }
                                dictionary["Authors"].SetValue(bibliography, list.ToArray(), null);
                            }
                        }
                        // Media from WanFang.MediaWithHtml is the distinct trimmed names joined
                        // with ';', so "A; B; A" becomes "A;B".
                        if (key == "WanFang.MediaWithHtml" && wrapper.ContainsKey("WanFang.MediaWithHtml") && wrapper["WanFang.MediaWithHtml"] != null)
                        {
                            if ((wrapper.ContainsKey("Media") && wrapper["Media"] == null) || !wrapper.ContainsKey("Media"))
                            {
                                List<string> medias = new List<string>();
                                string[] arr = wrapper["WanFang.MediaWithHtml"].Split(new char[] { ';', '；' }, StringSplitOptions.RemoveEmptyEntries);
                                foreach (string media in arr)
                                {
                                    if (!medias.Contains(media.Trim()))
                                    {
                                        medias.Add(media.Trim());
                                    }
                                }
                                StringBuilder sb = new StringBuilder();
                                foreach (string media in medias)
                                {
                                    sb.Append(media);
                                    sb.Append(';');
                                }
                                dictionary["Media"].SetValue(bibliography, sb.ToString().TrimEnd(';'), null);
                            }
                        }
                        // Author.FullNameOnlySplitByFenHao works like Author.FullName, but a
                        // single entry is never split on commas. It is kept only if it has more
                        // than three characters once dots and spaces are removed, and it is split
                        // only on " and ".
                        if (key == "Author.FullNameOnlySplitByFenHao")
                        {
                            List<Ixririo.EvleVo.Model.Author> authors = new List<Ixririo.EvleVo.Model.Author>();
                            string[] Authors = wrapper["Author.FullNameOnlySplitByFenHao"].Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                            // Same placeholder test as in Author.FullName. The first pass writes a
                            // placeholder only for Author.FullName, so here it applies only if a
                            // Replacement produces this text.
                            if (Authors.Length == 1 && Authors[0] == "Author.FullNameOnlySplitByFenHao")
                            {
                                Authors = new string[0];
                            }
                            if (Authors.Length == 1)
                            {
                                List<string> list = new List<string>();
                                if (!string.IsNullOrEmpty(Authors[0].Trim()) && Authors[0].Replace(".", "").Replace(" ", "").Replace("　", "").Length > 3)
                                {
                                    if (Authors[0].ToLower().Contains(" and "))
                                    {
                                        string[] names = Authors[0].Split(new string[] { " and ", "And", "AND" }, StringSplitOptions.RemoveEmptyEntries);
                                        if (names.Length > 0)
                                        {
                                            foreach (string name1 in names)
                                            {
                                                list.Add(name1.Trim());
                                            }
                                        }
                                    }
                                    else
                                    {
                                        list.Add(Authors[0].Trim());
                                    }
                                }
                                list.Remove("[Author vitae]");
                                Authors = list.ToArray();
                            }
                            else if (Authors.Length > 0)
                            {
                                List<string> list = new List<string>();
                                foreach (string auth in Authors)
                                {
                                    if (!Regex.Match(auth, @"\[[\w\s]*\]").Success)
                                    {
                                        list.Add(auth.Trim());
                                    }
                                }
                                if (list.Count > 0)
                                {
                                    Authors = list.ToArray();
                                }
                            }
                            else
                            {
                                List<string> author = wrapper.ContainsKey("AuthorEn") ? GetRealAuthorEn(wrapper["AuthorEn"]) : new List<string>();
                                if (author.Count == 0)
                                {
                                    string[] Agencys = wrapper.ContainsKey("Author.Organization") ? wrapper["Author.Organization"].Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries) : new string[0];
                                    if (Agencys.Length == 0)
                                    {
                                        Agencys = wrapper.ContainsKey("Common.Author.Organization") ? wrapper["Common.Author.Organization"].Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries) : new string[0];
                                    }
                                    for (int i = 0; i < Agencys.Length; i++)
                                    {
                                        Ixririo.EvleVo.Model.Author author1 = new Ixririo.EvleVo.Model.Author
                                        {
                                            AuthorId = Guid.NewGuid(),
                                            BibliographyId = bibliography.BibliographyId,
                                            FullName = Agencys[i].Trim(),
                                            IsOrganization = true
                                        };
                                        authors.Add(author1);
                                    }
                                }
                                else
                                {
                                    Authors = author.ToArray();
                                }
                            }
                            if (authors.Count == 0)
                            {
                                List<string> au = new List<string>();
                                foreach (string s0 in Authors)
                                {
                                    if (!au.Contains(s0.Trim('(').Trim(')').Trim()) && !s0.Trim().ToUpper().Equals("MISSING"))
                                    {
                                        au.Add(s0.Trim('(').Trim(')').Trim());
                                    }
                                }
                                List<string> org = new List<string>();
                                string[] organizations = wrapper.ContainsKey("Author.Organization") ? wrapper["Author.Organization"].Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries) : new string[0];
                                if (organizations.Length == 0 && wrapper.ContainsKey("Sciencedirect.Journal.Author.Organization"))
                                {
                                    string[] s = Regex.Split(wrapper["Sciencedirect.Journal.Author.Organization"], @"<sup>[a-z]</sup>", RegexOptions.IgnoreCase);
                                    for (int i = 0; i < s.Length; i++)
                                    {
                                        s[i] = Regex.Replace(s[i], "(<[a-zA-Z]+[^>]*>)|(</[a-zA-Z\\d]+>)|(<!--[a-zA-Z\\d]*[^>]*-->)|(<[^>]+>)", string.Empty, RegexOptions.IgnoreCase | RegexOptions.ExplicitCapture);
                                        s[i] = System.Web.HttpUtility.HtmlDecode(s[i]).Trim();
                                    }
                                    if (s.Length > 0)
                                    {
                                        for (int i = 0; i < s.Length; i++)
                                        {
                                            if (!s[i].Trim().Equals(string.Empty) && !org.Contains(s[i].Trim()))
                                            {
                                                org.Add(s[i]);
                                            }
                                        }
                                    }
                                }
                                else if (organizations.Length == 0 && wrapper.ContainsKey("Wanfangdata.Journal.Author.Organization"))
                                {
                                    string[] s = Regex.Split(wrapper["Wanfangdata.Journal.Author.Organization"], @";", RegexOptions.IgnoreCase);
                                    for (int i = 0; i < s.Length; i++)
                                    {
                                        s[i] = Regex.Replace(s[i], "(<[a-zA-Z]+[^>]*>)|(</[a-zA-Z\\d]+>)|(<!--[a-zA-Z\\d]*[^>]*-->)|(<[^>]+>)", string.Empty, RegexOptions.IgnoreCase | RegexOptions.ExplicitCapture);
                                        s[i] = System.Web.HttpUtility.HtmlDecode(s[i]).Trim();
                                    }
                                    if (s.Length > 0)
                                    {
                                        for (int i = 0; i < s.Length; i++)
                                        {
                                            if (!s[i].Trim().Equals(string.Empty) && !org.Contains(s[i].Trim()))
                                            {
                                                org.Add(s[i]);
                                            }
                                        }
                                    }
                                }
                                else if (organizations.Length == 0 && wrapper.ContainsKey("Common.Author.Organization"))
                                {
                                    string[] s = Regex.Split(wrapper["Common.Author.Organization"], @";", RegexOptions.IgnoreCase);
                                    for (int i = 0; i < s.Length; i++)
                                    {
                                        s[i] = Regex.Replace(s[i], "(<[a-zA-Z]+[^>]*>)|(</[a-zA-Z\\d]+>)|(<!--[a-zA-Z\\d]*[^>]*-->)|(<[^>]+>)", string.Empty, RegexOptions.IgnoreCase | RegexOptions.ExplicitCapture);
                                        s[i] = System.Web.HttpUtility.HtmlDecode(s[i]).Trim();
                                    }
                                    if (s.Length > 0)
                                    {
                                        for (int i = 0; i < s.Length; i++)
                                        {
                                            if (!s[i].Trim().Equals(string.Empty))
                                            {
                                                org.Add(s[i]);
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    foreach (string s0 in organizations)
                                    {
                                        if (s0.Trim() != string.Empty)
                                        {
                                            org.Add(s0.Trim());
                                        }
                                    }
                                }
                                string[] emails = wrapper.ContainsKey("Author.Email") ? wrapper["Author.Email"].Split(',') : new string[0];
                                List<string> authorsEn = wrapper.ContainsKey("AuthorEn") ? GetRealAuthorEn(wrapper["AuthorEn"]) : new List<string>();
                                int no = 0;
                                for (int i = 0; i < au.Count; i++)
                                {
                                    Ixririo.EvleVo.Model.Author author = new Ixririo.EvleVo.Model.Author
                                    {
                                        AuthorId = Guid.NewGuid(),
                                        BibliographyId = bibliography.BibliographyId,
                                        FullName = au[i].Trim().TrimStart(';').TrimEnd(';').TrimStart(',').TrimEnd(',')
                                    };
                                    if (!string.IsNullOrEmpty(author.FullName))
                                    {
                                        if (author.FullName.StartsWith("and ") || author.FullName.StartsWith("And ") || author.FullName.StartsWith("AND "))
                                        {
                                            author.FullName = author.FullName.Substring(4, author.FullName.Length - 4).Trim();
                                        }
                                        if (author.FullName.EndsWith(" and") || author.FullName.EndsWith(" And") || author.FullName.EndsWith(" AND"))
                                        {
                                            author.FullName = author.FullName.Substring(0, author.FullName.Length - 4).Trim();
                                        }
                                        // The affiliation rules are those of Author.FullName
                                        // without the final first-affiliation fallback.
                                        if (org.Count == 1)
                                        {
                                            if (author.FullName != org[0].Trim())
                                            {
                                                author.Organization = org[0].Trim();
                                            }
                                        }
                                        else if (Authors.Length <= org.Count && !string.IsNullOrEmpty(author.FullName) && org.Count > no)
                                        {
                                            if (author.FullName != org[no].Trim())
                                            {
                                                author.Organization = org[no].Trim();
                                            }
                                            no++;
                                        }
                                        else if (string.IsNullOrEmpty(author.Organization) && org.Count == 1 && author.FullName != org[0].Trim())
                                        {
                                            author.Organization = org[0].Trim();
                                        }
                                        if (Authors.Length == emails.Length)
                                        {
                                            author.Email = emails[i].Trim();
                                        }
                                        // A leading reporter or editor label followed by a
                                        // separator is cut, and the author kept. A name containing
                                        // a label anywhere else is dropped, unlike in
                                        // Author.FullName.
                                        if (author.FullName.StartsWith("记者 ") || author.FullName.StartsWith("记者　"))
                                        {
                                            author.FullName = author.FullName.Substring(3, author.FullName.Length - 3);
                                            authors.Add(author);
                                        }
                                        else if (author.FullName.StartsWith("本报记者 ") || author.FullName.StartsWith("本报记者　") || author.FullName.StartsWith("实习记者 ") || author.FullName.StartsWith("实习记者　") || author.FullName.StartsWith("本版编辑 ") || author.FullName.StartsWith("本版编辑　"))
                                        {
                                            author.FullName = author.FullName.Substring(4, author.FullName.Length - 4);
                                            authors.Add(author);
                                        }
                                        else if (!author.FullName.Contains("记者") && !author.FullName.Contains("本报记者") && !author.FullName.Contains("实习记者") && !author.FullName.Contains("本版编辑"))
                                        {
                                            authors.Add(author);
                                        }
                                    }
                                }
                                // English names pair by position when their count equals the
                                // de-duplicated name count.
                                if (au.Count == authorsEn.Count)
                                {
                                    for (int i = 0; i < authors.Count; i++)
                                    {
                                        authors[i].FullNameEn = authorsEn[i].Trim();
                                    }
                                }
                            }
                            dictionary["Authors"].SetValue(bibliography, authors.ToArray(), null);
                        }
                        // AuthorsWithSuperscript pairs "Name[marks]" entries with
                        // "[mark]Affiliation" entries from JAP.AIP.Author.Organization.
                        // organizationMarks maps affiliation text to its bracketed mark, and
                        // authorMarks maps each name to its marks.
                        if (key == "AuthorsWithSuperscript")
                        {
                            List<Ixririo.EvleVo.Model.Author> list = new List<Ixririo.EvleVo.Model.Author>();
                            Dictionary<string, string> organizationMarks = new Dictionary<string, string>();
                            Dictionary<string, string> authorMarks = new Dictionary<string, string>();
                            if (wrapper.ContainsKey("JAP.AIP.Author.Organization") && wrapper["JAP.AIP.Author.Organization"] != null)
                            {
                                string[] orgs = wrapper["JAP.AIP.Author.Organization"].Split(new string[] { ";" }, StringSplitOptions.RemoveEmptyEntries);
                                // "[1]Dept A;[2]Dept B" gives Dept A with "[1]" and Dept B with
                                // "[2]". If the first piece has no ']', only that first piece is
                                // kept, with an empty mark.
                                if (orgs.Length > 0 && orgs[0].Contains("]"))
                                {
                                    foreach (string org in orgs)
                                    {
                                        string[] parts = org.Split(new char[] { ']' });
                                        if (parts.Length > 1 && parts[0].Contains("[") && !organizationMarks.ContainsKey(parts[1]))
                                        {
                                            organizationMarks.Add(parts[1], parts[0] + "]");
                                        }
                                    }
                                }
                                else
                                {
                                    organizationMarks.Add(orgs[0], string.Empty);
                                }
                            }
                            // Every standalone word "and " (any case) is removed.
                            string names = Regex.Replace(wrapper["AuthorsWithSuperscript"], @"\band ", string.Empty, RegexOptions.IgnoreCase | RegexOptions.Compiled);
                            string[] authors = names.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                            // Marks are read only when the first entry contains '[', and entries
                            // without a bracket are then skipped. Otherwise every name is kept
                            // with an empty mark, which equals the empty mark of an unmarked
                            // affiliation, so every author receives it.
                            if (authors.Length > 0 && authors[0].Contains("["))
                            {
                                foreach (string author in authors)
                                {
                                    string[] parts = author.Split(new char[] { '[' });
                                    if (parts.Length > 1 && parts[1].Contains("]") && !authorMarks.ContainsKey(parts[0]))
                                    {
                                        authorMarks.Add(parts[0], "[" + parts[1]);
                                    }
                                }
                            }
                            else
                            {
                                foreach (string author in authors)
                                {
                                    if (!authorMarks.ContainsKey(author))
                                    {
                                        authorMarks.Add(author, string.Empty);
                                    }
                                }
                            }
                            // Same matching as in the cqvip case: an identical mark assigns at
                            // once; otherwise each number in the author's list collects the
                            // affiliations with that number into a ';' list. Authors that match
                            // nothing are left out.
                            if (organizationMarks.Count > 0)
                            {
                                foreach (var authorMark in authorMarks)
                                {
                                    StringBuilder sb = new StringBuilder();
                                    foreach (var organizationMark in organizationMarks)
                                    {
                                        if (authorMark.Value == organizationMark.Value)
                                        {
                                            list.Add(new Ixririo.EvleVo.Model.Author { AuthorId = Guid.NewGuid(), BibliographyId = bibliography.BibliographyId, FullName = authorMark.Key, Organization = organizationMark.Key });
                                        }
                                        else
                                        {
                                            string[] marks = authorMark.Value.Trim('[').Trim(']').Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                                            foreach (string mark in marks)
                                            {
                                                if (mark == organizationMark.Value.Trim('[').Trim(']'))
                                                    sb.Append(organizationMark.Key + ";");
                                            }
                                        }
                                    }
                                    if (sb.Length > 0)
                                    {
                                        list.Add(new Ixririo.EvleVo.Model.Author { AuthorId = Guid.NewGuid(), BibliographyId = bibliography.BibliographyId, FullName = authorMark.Key, Organization = sb.ToString().Trim(';') });
                                    }
                                }
                            }
                            else
                            {
                                foreach (var authorMark in authorMarks)
                                {
                                    list.Add(new Ixririo.EvleVo.Model.Author { AuthorId = Guid.NewGuid(), BibliographyId = bibliography.BibliographyId, FullName = authorMark.Key });
                                }
                            }
                            // English names pair by position when their count equals the number of
                            // distinct names.
                            List<string> authorsEn = wrapper.ContainsKey("AuthorEn") ? GetRealAuthorEn(wrapper["AuthorEn"]) : new List<string>();
                            if (authorMarks.Count == authorsEn.Count)
                            {
                                for (int i = 0; i < list.Count; i++)
                                {
                                    list[i].FullNameEn = authorsEn[i];
                                }
                            }
                            dictionary["Authors"].SetValue(bibliography, list.ToArray(), null);
                        }
                        // KeywordsWithHtml is split on either semicolon, without trimming, only
                        // when no Keywords key exists.
                        if (key == "KeywordsWithHtml" && wrapper.ContainsKey("KeywordsWithHtml") && wrapper["KeywordsWithHtml"] != null)
                        {
                            if ((wrapper.ContainsKey("Keywords") && wrapper["Keywords"] == null) || !wrapper.ContainsKey("Keywords"))
                            {
                                dictionary["Keywords"].SetValue(bibliography, wrapper["KeywordsWithHtml"].Split(new char[] { ';', '；' }, StringSplitOptions.RemoveEmptyEntries), null);
                            }
                        }
                        //处理Wanfang 医药和工程技术类论文（作者之间以空格作为分割符）
                        if (key == "Wanfang.medicine.Author")
                        {
                            // Wanfang.medicine.Author splits entries on '；'. An entry containing
                            // '(' has the form "name(affiliation)"; an entry without it is read
                            // two words at a time.
                            List<Ixririo.EvleVo.Model.Author> _authors = new List<Ixririo.EvleVo.Model.Author>();
                            string[] s1 = wrapper["Wanfang.medicine.Author"].Split(new char[] { '；' }, StringSplitOptions.RemoveEmptyEntries);
                            foreach (string s in s1)
                            {
                                string _au = s;
                                string name = string.Empty;
                                string org = string.Empty;
                                // "Li Wei(Tsinghua University)" gives name "Li Wei" and
                                // affiliation "Tsinghua University" once the parentheses are
                                // removed. These authors get no AuthorId or BibliographyId.
                                if (_au.IndexOf('(') >= 0)
                                {
                                    Ixririo.EvleVo.Model.Author author = new Ixririo.EvleVo.Model.Author();
                                    name = _au.Substring(0, _au.IndexOf('('));
                                    org = _au.Substring(_au.IndexOf('('));
                                    if (!string.IsNullOrEmpty(name) && !(name.Trim() == ""))
                                    {
                                        author.FullName = name.Trim().Replace("(", "").Replace(")", "");
                                        author.Organization = org.Trim().Replace("(", "").Replace(")", "");
                                    }
                                    if (!string.IsNullOrEmpty(author.FullName) && !_authors.Contains(author))
                                        _authors.Add(author);
                                }
                                else
                                {
                                    // Each match is one "word whitespace word" pair, removed from
                                    // the text wherever it occurs. "Zhang San Li Si" gives "Zhang
                                    // San" and then "Li Si"; a leftover without a partner becomes
                                    // one more name.
                                    Regex re = new Regex(@"\w+\s+\w+");
                                    List<string> names = new List<string>();
                                    while (re.IsMatch(_au.Trim()))
                                    {
                                        names.Add(re.Match(_au).Value);
                                        _au = _au.Replace(re.Match(_au).Value.Trim(), "");
                                    }
                                    for (int i = 0; i < names.Count; i++)
                                    {
                                        Ixririo.EvleVo.Model.Author author = new Ixririo.EvleVo.Model.Author();
                                        author.FullName = names[i];
                                        if (!_authors.Contains(author))
                                            _authors.Add(author);
                                    }
                                    if (!string.IsNullOrEmpty(_au.Trim()))
                                    {
                                        Ixririo.EvleVo.Model.Author author = new Ixririo.EvleVo.Model.Author();
                                        author.FullName = _au.Trim();
                                        if (!_authors.Contains(author))
                                            _authors.Add(author);
                                    }
                                }
                            }
                            // Authors is set even when no entry produced a name, leaving an empty
                            // array.
                            dictionary["Authors"].SetValue(bibliography, _authors.ToArray(), null);
                        }
                        // Keywords come from the anchors the first pass left intact. Each anchor's
                        // inner text is what lies between its first '>' and its last '<', trimmed
                        // and de-duplicated.
                        if (key == "Wanfang.medicine.Keywords" && wrapper.ContainsKey("Wanfang.medicine.Keywords") && wrapper["Wanfang.medicine.Keywords"] != null)
                        {
                            string str = wrapper["Wanfang.medicine.Keywords"];
                            MatchCollection mm = Regex.Matches(str, @"<A href=[\s\S]*?>[\s\S]*?</A>", RegexOptions.IgnoreCase);
                            List<string> d2 = new List<string>();
                            for (int i = 0; i < mm.Count; i++)
                            {
                                string matchvalue = mm[i].Value;
                                // For "<A href=x>heart</A>" the first '>' is at 9 and the last '<'
                                // at 15, so the length is 15 - 9 - 1 = 5 and Substring(10, 5)
                                // gives "heart".
                                int lastindex = matchvalue.LastIndexOf('<');
                                int firstindex = matchvalue.IndexOf('>');
                                lastindex = lastindex - firstindex - 1;
                                matchvalue = matchvalue.Substring(matchvalue.IndexOf('>') + 1, lastindex);
                                //去除关键词两边的空白
                                if (!d2.Contains(matchvalue.Trim()))
                                    d2.Add(matchvalue.Trim());
                            }
                            if (d2 != null && d2.Count > 0)
                            {
                                dictionary["Keywords"].SetValue(bibliography, d2.ToArray(), null);
                            }
                        }
                        // Wanfangdata.AuthorsByBigFenHao splits names on the full-width '；',
                        // keeping empty pieces, or on ';' when that appears. Authors carry names
                        // only, without ids.
                        if (key == "Wanfangdata.AuthorsByBigFenHao")
                        {
                            List<Ixririo.EvleVo.Model.Author> wyu = new List<Ixririo.EvleVo.Model.Author>();
                            if (wrapper.ContainsKey("Wanfangdata.AuthorsByBigFenHao") && wrapper["Wanfangdata.AuthorsByBigFenHao"] != null)
                            {
                                string value = wrapper["Wanfangdata.AuthorsByBigFenHao"];
                                string[] arr = value.Split(new char[] { '；' });
                                if (wrapper["Wanfangdata.AuthorsByBigFenHao"].Contains(";"))
                                    arr = value.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                                // When no '；' appears and O.Wanfangdata.AuthorsByBigFenHao exists,
                                // the SPAN contents of that entry replace the names, provided any
                                // SPAN is found.
                                if (!wrapper["Wanfangdata.AuthorsByBigFenHao"].Contains("；") && wrapper.ContainsKey("O.Wanfangdata.AuthorsByBigFenHao"))
                                {
                                    string O1 = wrapper["O.Wanfangdata.AuthorsByBigFenHao"].ToString();
                                    string AU = "<SPAN>(?<Content>.*?)</SPAN>";
                                    if (Regex.IsMatch(O1, AU, RegexOptions.IgnoreCase))
                                    {
                                        List<string> AU0 = new List<string>();
                                        foreach (Match author in Regex.Matches(O1, AU, RegexOptions.IgnoreCase))
                                        {
                                            AU0.Add(author.Groups["Content"].ToString());
                                        }
                                        arr = AU0.ToArray();
                                    }
                                }
                                for (int i = 0; i < arr.Length; i++)
                                {
                                    Ixririo.EvleVo.Model.Author author1 = new Ixririo.EvleVo.Model.Author();
                                    author1.FullName = arr[i];
                                    wyu.Add(author1);
                                }
                                if (wyu != null && wyu.Count > 0)
                                {
                                    dictionary["Authors"].SetValue(bibliography, wyu.ToArray(), null);
                                }
                            }
                        }
                        // The first pass removed SPAN and A elements from ACS.Authors. The
                        // remaining text is split on ',' and then on " and ", "And" or "AND", and
                        // each non-empty piece becomes an author with a trimmed name. Authors is
                        // left as it was when nothing results.
                        if (key == "ACS.Authors")
                        {
                            List<Ixririo.EvleVo.Model.Author> wyt = new List<Ixririo.EvleVo.Model.Author>();
                            if (wrapper.ContainsKey("ACS.Authors") && wrapper["ACS.Authors"] != null)
                            {
                                string[] _sstr = wrapper["ACS.Authors"].ToString().Split(',');
                                foreach (string _sstr1 in _sstr)
                                {
                                    string[] _sstr2 = _sstr1.ToString().Split(new string[] { " and ", "And", "AND" }, StringSplitOptions.RemoveEmptyEntries);
                                    if (_sstr2.Length > 0)
                                    {
                                        foreach (string arr2 in _sstr2)
                                        {
                                            if (!string.IsNullOrEmpty(arr2))
                                            {
                                                Ixririo.EvleVo.Model.Author author = new Ixririo.EvleVo.Model.Author();
                                                author.FullName = arr2.Trim();
                                                wyt.Add(author);
                                            }
                                        }
                                    }
                                }
                                if (wyt != null && wyt.Count > 0)
                                {
                                    dictionary["Authors"].SetValue(bibliography, wyt.ToArray(), null);
                                }
                            }
                        }
                        // ACS.Organization gives every author the same affiliation. If Authors
                        // already has entries, for example from an ACS.Authors key visited
                        // earlier, they are updated in place. Otherwise names are rebuilt from
                        // ACS.Authors, or, without that entry, the affiliation itself becomes the
                        // only author, flagged IsOrganization.
                        if (key == "ACS.Organization" && wrapper.ContainsKey("ACS.Organization") && wrapper["ACS.Organization"] != null)
                        {
                            Ixririo.EvleVo.Model.Author[] authors1 = new Ixririo.EvleVo.Model.Author[0];
                            Ixririo.EvleVo.Model.Author[] authorsGet = dictionary["Authors"].GetValue(bibliography, authors1) as Ixririo.EvleVo.Model.Author[];
                            if (authorsGet.Length > 0)
                            {
                                for (int i = 0; i < authorsGet.Length; i++)
                                {
                                    authorsGet[i].Organization = wrapper["ACS.Organization"].ToString().Trim();
                                }
                            }
                            else if (wrapper.ContainsKey("ACS.Authors") && wrapper["ACS.Authors"] != null)
                            {
                                List<Ixririo.EvleVo.Model.Author> w = new List<Ixririo.EvleVo.Model.Author>();
                                //只有作者姓名，没有带单位
                                string[] _sstr = wrapper["ACS.Authors"].ToString().Split(',');
                                // Each comma piece is split on "and", and every part becomes its
                                // own author carrying the affiliation.
                                for (int i = 0; i < _sstr.Length; i++)
                                {
                                    Ixririo.EvleVo.Model.Author author = new Ixririo.EvleVo.Model.Author();
                                    Ixririo.EvleVo.Model.Author _author = null;
                                    author.FullName = _sstr[i];
                                    string[] _sstr2 = _sstr[i].ToString().Split(new string[] { " and ", "And", "AND" }, StringSplitOptions.RemoveEmptyEntries);
                                    if (_sstr2.Length > 0)
                                    {
                                        foreach (string _sstr3 in _sstr2)
                                        {
                                            _author = new Ixririo.EvleVo.Model.Author();
                                            _author.FullName = _sstr3;
                                            _author.Organization = wrapper["ACS.Organization"].ToString().Trim();
                                            w.Add(_author);
                                        }
                                    }
                                    // author holds the unsplit piece and is added only when the
                                    // split produced nothing, which leaves _author null.
                                    author.Organization = wrapper["ACS.Organization"].ToString().Trim();
                                    if (_author == null)
                                    {
                                        w.Add(author);
                                    }
                                }
                                if (w != null && w.Count > 0)
                                {
                                    dictionary["Authors"].SetValue(bibliography, w.ToArray(), null);
                                }
                            }
                            else if (!wrapper.ContainsKey("ACS.Authors") || wrapper["ACS.Authors"] == null)
                            {
                                //当作者为空的时候，将单位赋值给作者
                                List<Ixririo.EvleVo.Model.Author> _s = new List<Ixririo.EvleVo.Model.Author>();
                                Ixririo.EvleVo.Model.Author author = new Ixririo.EvleVo.Model.Author();
                                author.IsOrganization = true;
                                author.FullName = wrapper["ACS.Organization"].ToString().Trim();
                                _s.Add(author);
                                dictionary["Authors"].SetValue(bibliography, _s.ToArray(), null);
                            }
                        }
                        // Wanfangdata.Journal.Author.Organization updates the Authors already on
                        // the bibliography, so it has an effect only if an author case ran first.
                        // Text without a "names(affiliation)" group is given whole to every
                        // author.
                        if (key == "Wanfangdata.Journal.Author.Organization")
                        {
                            Ixririo.EvleVo.Model.Author[] authorsGet = dictionary["Authors"].GetValue(bibliography, null) as Ixririo.EvleVo.Model.Author[];
                            if (authorsGet != null && authorsGet.Length > 0 && wrapper["Wanfangdata.Journal.Author.Organization"] != null && wrapper.ContainsKey("Wanfangdata.Journal.Author.Organization"))
                            {
                                string org = wrapper["Wanfangdata.Journal.Author.Organization"].ToString().Trim();
                                if (Regex.Match(org, @"(?<name>.*?)\([\S\s]*?[\d\bcom]*?\)", RegexOptions.IgnoreCase).Groups["name"].Value == "" || Regex.Match(org, @"(?<name>.*?)\([\S\s]*?[\d\bcom]*?\)", RegexOptions.IgnoreCase).Groups["name"].Value == null)
                                {
                                    foreach (Ixririo.EvleVo.Model.Author author in authorsGet)
                                    {
                                        author.Organization = org;
                                    }
                                }
                                else
                                {
                                    // Each "names(affiliation)" group gives its comma-separated
                                    // names the text inside the parentheses, matched against
                                    // existing authors by trimmed full name. "Li Wei,Wang
                                    // Fang(Tsinghua University)" gives both authors that
                                    // affiliation.
                                    MatchCollection matc = Regex.Matches(org, @".*?\((?<Content>[\S\s]*?[\d\bcom]*?)\)", RegexOptions.IgnoreCase);
                                    string[] Organization = new string[matc.Count];
                                    string[] Email = new string[matc.Count];
                                    for (int i = 0; i < matc.Count; i++)
                                    {
                                        Organization[i] = matc[i].Value;
                                        Email[i] = matc[i].Groups["Content"].Value;
                                    }
                                    for (int i = 0; i < Email.Length; i++)
                                    {
                                        string eString = Email[i];
                                        string[] _as = Regex.Match(Organization[i], @"(?<name>.*?)\([\S\s]*?[\d\bcom]*?\)", RegexOptions.IgnoreCase).Groups["name"].Value.Split(',');
                                        foreach (Ixririo.EvleVo.Model.Author author in authorsGet)
                                        {
                                            for (int j = 0; j < _as.Length; j++)
                                            {
                                                if (_as[j].Trim() == author.FullName.Trim())
                                                {
                                                    author.Organization = eString;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        //解析Wanfang 获取作者和对应的单位序号
                        if (key == "Wanfang.AuthorWithOrgnizationNo")
                        {
                            // Author names come from the text between an absMiddle image and the
                            // closing anchor. Affiliations are the <LI> items, numbered from 1 in
                            // document order.
                            string pattern1 = "<IMG ((src=\".*?\" align=['\"]?absMiddle[\"']?)|(align=['\"]?absMiddle[\"']? src=\".*?\"))>(?<Name>[\\s\\S]*?)</A>";
                            string pattern2 = "<LI>(?<Content>.*?)(?=<)";
                            Dictionary<Ixririo.EvleVo.Model.Author, int> dic = new Dictionary<Ixririo.EvleVo.Model.Author, int>();
                            if (wrapper.ContainsKey("Wanfang.AuthorWithOrgnizationNo") && wrapper["Wanfang.AuthorWithOrgnizationNo"] != null)
                            {
                                List<Ixririo.EvleVo.Model.Author> authors = new List<Ixririo.EvleVo.Model.Author>();
                                string input = wrapper["Wanfang.AuthorWithOrgnizationNo"];
                                // Only the part before the first ';' is read, so of several
                                // matches joined in the first pass only the first is used.
                                string value = input.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries)[0];
                                MatchCollection mc1 = Regex.Matches(value, pattern1, RegexOptions.IgnoreCase);
                                for (int i = 0; i < mc1.Count; i++)
                                {
                                    Ixririo.EvleVo.Model.Author author = new Ixririo.EvleVo.Model.Author();
                                    author.FullName = mc1[i].Groups["Name"].Value;
                                    if (mc1[i].Groups["No"].Value.Trim() != "")
                                    {
                                        int No = Convert.ToInt32(mc1[i].Groups["No"].Value);
                                        //表示没有序号
                                        if (No <= 0)
                                        {
                                            dic.Add(author, -1);
                                        }
                                        dic.Add(author, No);
                                    }
                                    authors.Add(author);
                                }
                                if (wrapper.ContainsKey("Wanfang.OrganizationWithNo") && wrapper["Wanfang.OrganizationWithNo"] != null)
                                {
                                    string input2 = wrapper["Wanfang.OrganizationWithNo"];
                                    MatchCollection mc2 = Regex.Matches(input2, pattern2, RegexOptions.IgnoreCase);
                                    if (dic.Count > 0)
                                    {
                                        if (dic.ContainsValue(-1))
                                        {
                                            foreach (Ixririo.EvleVo.Model.Author auth in dic.Keys)
                                            {
                                                // When any author is marked unnumbered, every
                                                // numbered author gets the first list item. mc2[0]
                                                // throws ArgumentOutOfRangeException when the
                                                // affiliation text has no <LI> item.
                                                auth.Organization = mc2[0].Groups["Content"].Value.Trim();
                                            }
                                        }
                                        else
                                        {
                                            // The list item at position i goes to every author
                                            // numbered i + 1, so authors numbered 1 and 2 with
                                            // items A, B get A and B respectively.
                                            int organizationNumber = 1;
                                            for (int i = 0; i < mc2.Count; i++)
                                            {
                                                foreach (Ixririo.EvleVo.Model.Author auth in dic.Keys)
                                                {
                                                    int k = Convert.ToInt32(dic[auth]);
                                                    if (k == organizationNumber)
                                                    {
                                                        auth.Organization = mc2[i].Groups["Content"].Value.Trim();
                                                    }
                                                }
                                                organizationNumber++;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        //处理序号为空的情况
                                        foreach (Ixririo.EvleVo.Model.Author author in authors)
                                        {
                                            // Without numbers, every author gets the whole raw
                                            // affiliation text.
                                            author.Organization = input2;
                                        }
                                    }
                                }
                                dictionary["Authors"].SetValue(bibliography, authors.ToArray(), null);
                            }
                        }
                        //解析sciencedirect 获取作者及其对应的标记信息
                        if (key == "Sciencedirect.Journal.Author.Organization" && wrapper.ContainsKey("Sciencedirect.Journal.Author.Organization") && wrapper["Sciencedirect.Journal.Author.Organization"] != null)
                        {
                            // The rows of a TBODY table, each with an authorSup cell holding the
                            // mark and an authorAddr cell holding the affiliation, fill dic keyed
                            // by affiliation text. A repeated affiliation makes Add throw.
                            Dictionary<string, string> dic = new Dictionary<string, string>();
                            string input = wrapper["Sciencedirect.Journal.Author.Organization"];
                            string Shorts = "<TBODY>\\s*?<tr>\\s*?<td class=[\"|']*?authorSup[\"|']*?>\\s*?<sup>\\s*?(?<No>\\w+)\\s*?(<!--Comment-->)??</sup>\\s*?</td>\\s*?<td class=[\"|']*?authorAddr[\"|']*?>\\s*?<!--Comment-->(?<Organization>[\\s\\S]*?)</td>\\s*?</tr>\\s*?</TBODY>";
                            MatchCollection matchs = Regex.Matches(input, Shorts, RegexOptions.IgnoreCase);
                            if (matchs.Count > 0)
                            {
                                for (int i = 0; i < matchs.Count; i++)
                                {
                                    dic.Add(matchs[i].Groups["Organization"].Value, matchs[i].Groups["No"].Value);
                                }
                            }
                            if (dic.Count > 0)
                            {
                                // dic1 here is not the local from the cqvip case, whose scope has
                                // ended; it resolves to a member of the class that maps author
                                // name to mark. When it has entries, existing authors whose names
                                // match get the affiliation that carries their mark.
                                if (dic1.Count > 0)
                                {
                                    Ixririo.EvleVo.Model.Author[] aa = dictionary["Authors"].GetValue(bibliography, null) as Ixririo.EvleVo.Model.Author[];
                                    if (aa != null && aa.Length > 0)
                                    {
                                        foreach (string _names in dic1.Keys)
                                        {
                                            foreach (string _selections in dic.Keys)
                                            {
                                                if (dic1[_names].Trim() == dic[_selections].Trim())
                                                {
                                                    foreach (Ixririo.EvleVo.Model.Author author in aa)
                                                    {
                                                        if (author.FullName.Trim() == _names.Trim())
                                                        {
                                                            author.Organization = _selections.Trim();
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                                else if (wrapper.ContainsKey("Sciencedirect.Journal.Author.FullNameByLi") && wrapper["Sciencedirect.Journal.Author.FullNameByLi"] != null)
                                {
                                    //单位标记和单位的映射
                                    Dictionary<string, string> dic_ = new Dictionary<string, string>();
                                    // Otherwise authors are rebuilt from the <LI> list, and
                                    // affiliations are read with a <table>-form pattern into dic_,
                                    // which maps mark to affiliation. Filling dic1 below also
                                    // keeps the FullNameByLi case from rebuilding Authors later in
                                    // the loop.
                                    string _selection = wrapper["Sciencedirect.Journal.Author.Organization"];
                                    string firstpath = "<table><tr><td class=[\"|']*?authorSup[\"|']*?><sup>(?<No>\\w+)</sup></td><td class=[\"|']*?authorAddr[\"|']*?><!--Comment-->(?<Organization>[\\s\\S]*?)</td></tr></table>";
                                    MatchCollection mcs = Regex.Matches(_selection, firstpath, RegexOptions.IgnoreCase);
                                    for (int i = 0; i < mcs.Count; i++)
                                    {
                                        // dic_.Add throws when two rows carry the same mark.
                                        dic_.Add(mcs[i].Groups["No"].Value, mcs[i].Groups["Organization"].Value);
                                    }
                                    List<Ixririo.EvleVo.Model.Author> author = new List<Ixririo.EvleVo.Model.Author>();
                                    string input1 = wrapper["Sciencedirect.Journal.Author.FullNameByLi"];
                                    // The greedy .* makes a match run to the last </LI> on its
                                    // line, so authors written on one line form a single match. A
                                    // name followed by an <A> keeps only the text before its first
                                    // tag.
                                    MatchCollection matchs1 = Regex.Matches(input1, "<LI>(?<Author>.*)<\\/LI>", RegexOptions.IgnoreCase);
                                    for (int k = 0; k < matchs1.Count; k++)
                                    {
                                        string FullName = matchs1[k].Groups["Author"].Value.Trim();
                                        if (FullName.Contains("<A>"))
                                        {
                                            FullName = FullName.Substring(0, FullName.IndexOf("<"));
                                        }
                                        FullName = FullName.TrimStart(',').TrimEnd(',').Trim();
                                        // The k-th listed author takes the mark of the k-th
                                        // organization row matched above, or no mark when there
                                        // are fewer rows. A repeated name makes Add throw.
                                        string orgMark = k < matchs.Count ? matchs[k].Groups["No"].Value.Trim() : string.Empty;
                                        dic1.Add(FullName, orgMark);
                                        Ixririo.EvleVo.Model.Author _author = new Ixririo.EvleVo.Model.Author();
                                        if (dic_.ContainsKey(orgMark))
                                            _author.Organization = dic_[orgMark];
                                        _author.FullName = FullName;
                                        author.Add(_author);
                                    }
                                    dictionary["Authors"].SetValue(bibliography, author.ToArray(), null);
                                }
                            }
                        }
                        //解析sciencedirect 获取作者
                        if (key == "Sciencedirect.Journal.Author.FullNameByLi" && dic1.Count <= 0 && wrapper.ContainsKey("Sciencedirect.Journal.Author.FullNameByLi") && wrapper["Sciencedirect.Journal.Author.FullNameByLi"] != null)
                        {
                            // Runs only while dic1 is empty. Each <LI> element gives one author:
                            // its text up to the next '<', with the &#xA0; entity turned into a
                            // space.
                            List<Ixririo.EvleVo.Model.Author> author = new List<Ixririo.EvleVo.Model.Author>();
                            string input1 = wrapper["Sciencedirect.Journal.Author.FullNameByLi"];
                            MatchCollection matchs1 = Regex.Matches(input1, "<LI[\\s\\S]*?>(?<Author>.*?)<", RegexOptions.IgnoreCase);
                            for (int k = 0; k < matchs1.Count; k++)
                            {
                                string FullName = matchs1[k].Groups["Author"].Value.Trim().Replace("&#xA0;", " ");
                                Ixririo.EvleVo.Model.Author _author = new Ixririo.EvleVo.Model.Author();
                                _author.AuthorId = Guid.NewGuid();
                                _author.FullName = FullName;
                                _author.BibliographyId = bibliography.BibliographyId;
                                author.Add(_author);
                            }
                            dictionary["Authors"].SetValue(bibliography, author.ToArray(), null);
                        }
                        // nstl.Keywords: trimmed, non-empty, distinct keywords split on ';'.
                        if (key == "nstl.Keywords" && wrapper.ContainsKey("nstl.Keywords") && wrapper["nstl.Keywords"] != null)
                        {
                            string str = wrapper["nstl.Keywords"];
                            string[] keywords = str.Split(';');
                            List<string> list = new List<string>();
                            for (int j = 0; j < keywords.Length; j++)
                            {
                                string s = keywords[j].Trim();
                                if (!string.IsNullOrEmpty(s) && !list.Contains(s.Trim()))
                                {
                                    list.Add(s.Trim());
                                }
                            }
                            if (list != null && list.Count > 0)
                            {
                                dictionary["Keywords"].SetValue(bibliography, list.ToArray(), null);
                            }
                        }
                        // The text was normalized by StandardPriteDate(value, 1) in the first
                        // pass. Convert.ToDateTime throws FormatException on text it cannot read,
                        // and nothing in this method catches it.
                        if (key == "ncbi.PrintDate" && wrapper.ContainsKey("ncbi.PrintDate") && wrapper["ncbi.PrintDate"] != null)
                        {
                            DateTime printDate = Convert.ToDateTime(wrapper["ncbi.PrintDate"]);
                            if (printDate > new DateTime())
                            {
                                dictionary["PrintDate"].SetValue(bibliography, printDate, null);
                            }
                        }
                        //解析informs 获取关键词
                        if (key == "Informs.Keywords" && wrapper.ContainsKey("Informs.Keywords") && wrapper["Informs.Keywords"] != null)
                        {
                            // Informs.Keywords gives one keyword for each <LI class=kwd> item
                            // holding a SPAN and an anchor; the optional sizcache and sizset
                            // attributes are allowed. Blank and repeated keywords are dropped.
                            string str = wrapper["Informs.Keywords"];
                            MatchCollection mcs = new Regex("<LI\\s*?class=[\"']?kwd[\"']?\\s*?(sizcache=[\"']?\\d+[\"']?\\s*?sizset=[\"']?\\d+[\"']?)?>\\s*?" + "<SPAN\\s*?(sizcache=[\"']?\\d+[\"']?\\s*?sizset=[\"']?\\d+[\"']?)?><A[^<>]*?>(?<Content>[\\s\\S]*?)</A>\\s*?</SPAN>", RegexOptions.IgnoreCase).Matches(str);
                            string[] strArray = new string[mcs.Count];
                            int i = 0;
                            foreach (Match m in mcs)
                            {
                                strArray[i] = m.Groups["Content"].Value.Trim();
                                i++;
                            }
                            List<string> list = new List<string>();
                            //去除空白关键词及其重复关键词
                            for (int j = 0; j < strArray.Length; j++)
                            {
                                string s = strArray[j].Trim();
                                if (!string.IsNullOrEmpty(s) && !list.Contains(s.Trim()))
                                {
                                    list.Add(s.Trim());
                                }
                            }
                            if (list != null && list.Count > 0)
                            {
                                dictionary["Keywords"].SetValue(bibliography, list.ToArray(), null);
                            }
                        }
                        //解析《期刊名》期 和《期刊名》增刊
                        if (key == "Lib.Issue" && wrapper.ContainsKey(key) && wrapper[key] != null)
                        {
                            // "Supplement 2" becomes "S2". "Number 03" becomes "03", and then "3"
                            // after the leading zeros are removed below.
                            string issue = wrapper[key];
                            if (issue != null && issue != "")
                            {
                                if (issue.Contains("Supplement"))
                                {
                                    issue = issue.Replace("Supplement", "S").Replace(" ", "").Trim();
                                }
                                else if (issue.Contains("Number"))
                                {
                                    issue = issue.Replace("Number", "").Replace(" ", "").Trim();
                                }
                            }
                            // Leading zeros and surrounding double quotes are trimmed before Issue
                            // is set; an empty issue is stored as "".
                            dictionary["Issue"].SetValue(bibliography, wrapper[key] != null ? issue.TrimStart('0').Trim('"') : string.Empty, null);
                        }
                        // ACS.PublishDate splits into tokens on spaces, ideographic spaces, '/',
                        // '-' and ','. Three tokens give year-month-day and two give year-month.
                        // Tokens are scanned from the last, and each kind is recognized by its
                        // form rather than its position.
                        if (key == "ACS.PublishDate" && wrapper.ContainsKey("ACS.PublishDate") && wrapper["ACS.PublishDate"] != null)
                        {
                            //月份转数字
                            string montht1 = string.Empty;
                            string datet = string.Empty;
                            string yeart = string.Empty;
                            Regex regparten = new Regex(@"\d{4}", RegexOptions.IgnoreCase);
                            // Day pattern: 1–31 as a whole word, with an optional leading zero.
                            // Only tokens shorter than three characters are tested, so a year
                            // never counts as a day.
                            Regex regday = new Regex(@"\b(0?[1-9]|[12]\d|3[01])\b", RegexOptions.IgnoreCase);
                            string DateInformation = wrapper[key].Trim();
                            string[] ss1 = DateInformation.Split(new char[] { ' ', '　', '/', '-', ',' }, StringSplitOptions.RemoveEmptyEntries);
                            if (ss1.Length == 3)
                            {
                                for (int k = ss1.Length - 1; k >= 0; k--)
                                {
                                    if (regparten.IsMatch(ss1[k].Trim()))
                                        yeart = Convert.ToString(regparten.Match(ss1[k].Trim()).Value.Trim());
                                    if (ss1[k].Length < 3 && regday.IsMatch(ss1[k]))
                                    {
                                        datet = Convert.ToString(regday.Match(ss1[k].Trim()).Value.Trim());
                                        // 0 + datet is int-plus-string concatenation, so "5"
                                        // becomes "0" + "5" = "05".
                                        if (datet.Length < 2)
                                            datet = 0 + datet;
                                    }
                                    switch (ss1[k].ToUpper())
                                    {
                                        case "JAN":
                                        case "JANUARY":
                                            montht1 = "-01-";
                                            break;
                                        case "FEB":
                                        case "FEBRUARY":
                                            montht1 = "-02-";
                                            break;
                                        case "MAR":
                                        case "MARCH":
                                            montht1 = "-03-";
                                            break;
                                        case "APR":
                                        case "APRIL":
                                            montht1 = "-04-";
                                            break;
                                        case "MAY":
                                            montht1 = "-05-";
                                            break;
                                        case "JUN":
                                        case "JUNE":
                                            montht1 = "-06-";
                                            break;
                                        case "JUL":
                                        case "JULY":
                                            montht1 = "-07-";
                                            break;
                                        case "AUG":
                                        case "AUGUST":
                                            montht1 = "-08-";
                                            break;
                                        case "SEP":
                                        case "SEPTEMBER":
                                            montht1 = "-09-";
                                            break;
                                        case "OCT":
                                        case "OCTOBER":
                                            montht1 = "-10-";
                                            break;
                                        case "NOV":
                                        case "NOVEMBER":
                                            montht1 = "-11-";
                                            break;
                                        case "DEC":
                                        case "DECEMBER":
                                            montht1 = "-12-";
                                            break;
                                    }
                                }
                                if (!string.IsNullOrEmpty(montht1) && !string.IsNullOrEmpty(yeart) && !string.IsNullOrEmpty(datet))
                                {
                                    // "March 5, 2010" gives tokens March, 5 and 2010, hence "2010"
                                    // + "-03-" + "05" = "2010-03-05". A missing month, day or year
                                    // leaves PublishDate unchanged.
                                    string DateInformations = yeart + montht1 + datet;
                                    DateTime PublishDate = Convert.ToDateTime(DateInformations);
                                    dictionary["PublishDate"].SetValue(bibliography, PublishDate, null);
                                }
                            }
                            else if (ss1.Length == 2)
                            {
                                for (int k = ss1.Length - 1; k >= 0; k--)
                                {
                                    if (regparten.IsMatch(ss1[k].Trim()))
                                        yeart = Convert.ToString(regparten.Match(ss1[k].Trim()).Value.Trim());
                                    if (ss1[k].Length < 3 && regday.IsMatch(ss1[k]))
                                    {
                                        datet = Convert.ToString(regday.Match(ss1[k].Trim()).Value.Trim());
                                        if (datet.Length < 2)
                                            datet = 0 + datet;
                                    }
                                    switch (ss1[k].ToUpper())
                                    {
                                        case "JAN":
                                        case "JANUARY":
                                            montht1 = "-01";
                                            break;
                                        case "FEB":
                                        case "FEBRUARY":
                                            montht1 = "-02";
                                            break;
                                        case "MAR":
                                        case "MARCH":
                                            montht1 = "-03";
                                            break;
                                        case "APR":
                                        case "APRIL":
                                            montht1 = "-04";
                                            break;
                                        case "MAY":
                                            montht1 = "-05";
                                            break;
                                        case "JUN":
                                        case "JUNE":
                                            montht1 = "-06";
                                            break;
                                        case "JUL":
                                        case "JULY":
                                            montht1 = "-07";
                                            break;
                                        case "AUG":
                                        case "AUGUST":
                                            montht1 = "-08";
                                            break;
                                        case "SEP":
                                        case "SEPTEMBER":
                                            montht1 = "-09";
                                            break;
                                        case "OCT":
                                        case "OCTOBER":
                                            montht1 = "-10";
                                            break;
                                        case "NOV":
                                        case "NOVEMBER":
                                            montht1 = "-11";
                                            break;
                                        case "DEC":
                                        case "DECEMBER":
                                            montht1 = "-12";
                                            break;
                                    }
                                }
                                // Two tokens, such as "March 2010", give "2010-03"; a day found
                                // here is not used.
                                if (!string.IsNullOrEmpty(montht1) && !string.IsNullOrEmpty(yeart))
                                {
                                    string DateInformations = yeart + montht1;
                                    DateTime PublishDate = Convert.ToDateTime(DateInformations);
                                    dictionary["PublishDate"].SetValue(bibliography, PublishDate, null);
                                }
                            }
                        }
                        #endregion
                    }
                }
                return true;
            }
            return false;
        }
    }
}
