// Written for the add-in (no file held it): builds the reference list of a citation style as RTF from the style's templates, and the in-text author text; keeps what proofreading reads.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using EvleVo.KMS.Clients.Model;
using Ixririo.EvleVo.Model;
using Ixririo.EvleVo.Model.RefStyle;
using Ixririo.EvleVo.Tool;
using Bibliography = EvleVo.KMS.Clients.Model.Bibliography;
using Journal = Ixririo.EvleVo.Model.RefStyle.Journal;
using ItemType = Ixririo.EvleVo.Model.RefStyle.ItemType;

namespace EvleVo.KMS.Clients
{
    /// <summary>作者显示方式：按样式省略，或列出全部</summary>
    public enum AuthorShowType
    {
        ByStyle,
        All
    }

    /// <summary>
    /// 参考文献列表生成
    /// </summary>
    public class ReferenceListGenerator
    {
        /// <summary>
        /// Lookup signatures for the public delegate fields below, which callers assign.
        /// </summary>
        public delegate City GetCityHandler(string cityName);
        public delegate Country GetCountryHandler(string countryName);
        public delegate Publisher GetPublisherHandler(string publisherName);
        public delegate GrantDrgreeUnit GetGrantDrgreeUnitHandler(string grantDrgreeUnitName);

        /// <summary>专有名词（小写 -> 写法）</summary>
        public static Hashtable properNounHashtable;
        /// <summary>当前文档的引文内存数据</summary>
        public static List<MemoryData> VirtualCache = new List<MemoryData>();
        /// <summary>题录 -> 正文中显示的年份（含同作者同年的后缀）</summary>
        public static Dictionary<Guid, string> mapping = new Dictionary<Guid, string>();
        /// <summary>上次生成时缺失的必备项</summary>
        public static List<string> proofread = new List<string>();
        public static string UrlProofread = string.Empty;
        /// <summary>上次生成的题录及其纯文本，供后台校对</summary>
        public static Bibliography[] BackgroundProofreadList = new Bibliography[0];
        public static Dictionary<Guid, string> BackgroundProoFread = new Dictionary<Guid, string>();

        /// <summary>
        /// Null after the parameterless constructor, in which case "Media" always prints the full
        /// bib.Media.
        /// </summary>
        private GetJournalNameHandler getJournalName;
        public GetCityHandler GetCityDelegate;
        public GetCountryHandler GetCountryDelegate;
        public GetPublisherHandler GetPublisherDelegate;
        public GetGrantDrgreeUnitHandler GetGrantDrgreeUnitDelegate;
        public IsFindAbbrHandler IsFindAbbr;

        public ReferenceListGenerator()
        {
        }

        public ReferenceListGenerator(GetJournalNameHandler getJournalName)
        {
            this.getJournalName = getJournalName;
        }

        /// <summary>
        /// 生成参考文献列表的 RTF 串；isWarn 时必备项缺失记入 proofreadText。
        /// </summary>
        public string RTFBuilder(Bibliography[] bibliographies, Journal journal, ProofReadStyleSetting setting, bool isList, bool isWarn,
            ref string proofreadText, string styleName, IEnumerable<MemoryData> memoryDatas = null, bool isFootNote = false)
        {
            // The static results are reset before the input is checked, so an empty or invalid
            // call leaves no stale proofreading data.
            proofread.Clear();
            BackgroundProoFread.Clear();
            BackgroundProofreadList = bibliographies ?? new Bibliography[0];
            if (bibliographies == null || bibliographies.Length == 0 || journal == null)
            {
                return string.Empty;
            }
            // RTF header using code page 936. The font table comes from Rtf.DefaultFont, and
            // colour 1 in the colour table is red.
            StringBuilder rtf = new StringBuilder(@"{\rtf1\ansi\ansicpg936\deff0{\fonttbl");
            rtf.Append(Rtf.DefaultFont(journal, new List<string>()));
            rtf.Append(@"}{\colortbl;\red255\green0\blue0;}");
            StringBuilder missing = new StringBuilder();
            // Each entry is one paragraph made of a bookmark start, an optional number label, the
            // template's items, and the bookmark end.
            for (int i = 0; i < bibliographies.Length; i++)
            {
                Bibliography bib = bibliographies[i];
                StringBuilder plain = new StringBuilder();
                rtf.Append(@"\pard");
                // Each entry is bookmarked _nf<id> (locating a citation's entry goes to that bookmark).
                string mark = "_nf" + bib.BibliographyId.ToString("N");
                rtf.Append(@"{\*\bkmkstart ").Append(mark).Append("}");
                // The number is i + 1, so the labels follow the array's order; footnote output
                // gets no labels.
                if (journal.General.RefSystem == ReferenceSystem.CodeOrder && !isFootNote)
                {
                    string label = NumberStringTool.MappingFromNumber(i + 1, journal.RefListSerialNumberType);
                    // With neither format set, entry 3 is "[3]". With "(" and ")" it is "(3)".
                    // With only an after format of ".", it is "3.".
                    label = string.IsNullOrEmpty(journal.RefListSerialBrforeFormat) && string.IsNullOrEmpty(journal.RefListSerialAfterFormat)
                        ? "[" + label + "]" : journal.RefListSerialBrforeFormat + label + journal.RefListSerialAfterFormat;
                    rtf.Append(Styled(journal, null, label));
                    plain.Append(label);
                }
                EditorGroups template = GetTempleate(bib, journal);
                // A null template still produces the bookmark and label, with no body.
                for (int j = 0; template != null && j < template.Count; j++)
                {
                    EditorGroup item = template[j];
                    if (item == null) continue;
                    string text;
                    if (item.Type == ItemType.Field || item.Type == ItemType.Parameter)
                    {
                        text = FieldText(item, bib, journal);
                        // Only Field and Parameter items marked necessary are reported, as "Title:
                        // item context", and the messages are joined by \r.
                        if (string.IsNullOrEmpty(text) && item.IsNecessary && isWarn)
                        {
                            string message = string.Format("{0}: {1}", bib.Title, item.Context);
                            proofread.Add(message);
                            missing.Append(message).Append("\r");
                        }
                    }
                    else if (item.Type == ItemType.Enter_Char)
                    {
                        // The break stays inside the same paragraph and adds nothing to the plain
                        // text.
                        rtf.Append(@"\line ");
                        continue;
                    }
                    else
                    {
                        // A prefix stands only before a field that has text, a suffix only after one.
                        EditorGroup adjacent = item.Type == ItemType.Pre_Char ? Adjacent(template, j, 1)
                            : item.Type == ItemType.Post_Char ? Adjacent(template, j, -1) : null;
                        text = adjacent == null || !string.IsNullOrEmpty(FieldText(adjacent, bib, journal)) ? item.Context : string.Empty;
                    }
                    if (!string.IsNullOrEmpty(text))
                    {
                        rtf.Append(Styled(journal, item, text));
                        plain.Append(text);
                    }
                }
                // The indexer overwrites, so a bibliography that appears twice keeps its last
                // text.
                BackgroundProoFread[bib.BibliographyId] = plain.ToString();
                rtf.Append(@"{\*\bkmkend ").Append(mark).Append("}");
                rtf.Append(@"\par");
            }
            rtf.Append("}");
            // Set only on this path; the early return leaves the caller's proofreadText unchanged.
            proofreadText = missing.ToString();
            return rtf.ToString();
        }

        /// <summary>
        /// 取得题录在样式中的著录模板（按样式体系、语言、文献类型）
        /// </summary>
        public EditorGroups GetTempleate(Bibliography bibliography, Journal journal)
        {
            if (bibliography == null || journal == null) return null;
            string language = Language(bibliography);
            // If the style has no list for the bibliography's language, "en" falls back to
            // "zh-CHS" and every other language falls back to "en".
            ReferenceList list = journal.ReferenceList[language] ?? journal.ReferenceList[language == "en" ? "zh-CHS" : "en"];
            if (list == null) return null;
            NFList<NFList<EditorGroups>> bySystem = list.CitationTempleate[journal.General.RefSystem];
            NFList<EditorGroups> byLanguage = bySystem == null ? null : bySystem[language];
            // The document type's template is used if present, otherwise the General template.
            return byLanguage == null ? null : byLanguage[bibliography.Type] ?? byLanguage[BibliographyType.General];
        }

        /// <summary>
        /// 作者显示串：正文（著者-出版年）用 isInText，否则按参考文献列表的作者格式
        /// </summary>
        public string GenerateAuthorDisplayString(Author[] authors, Journal journal, Bibliography bib, bool isInText, bool isUseDoubleLanguage)
        {
            return GenerateAuthorDisplayString(authors, journal, bib, isInText, isUseDoubleLanguage, AuthorShowType.ByStyle);
        }

        /// <summary>
        /// AuthorShowType.All 列出全部作者，不按样式省略
        /// </summary>
        public string GenerateAuthorDisplayString(Author[] authors, Journal journal, Bibliography bib, bool isInText, bool isUseDoubleLanguage, AuthorShowType showType)
        {
            if (authors == null || authors.Length == 0) return string.Empty;
            string language = Language(bib);
            AuthorFormat format = null;
            if (isInText)
            {
                // In-text authors use the author-year format and list entries use the reference
                // list's format; each falls back to "en" settings.
                InTextAuthorYear inText = journal.AuthorYearInText[language] ?? journal.AuthorYearInText["en"];
                if (inText != null) format = inText.AuthorFormat;
            }
            else
            {
                ReferenceList list = journal.ReferenceList[language] ?? journal.ReferenceList["en"];
                if (list != null) format = list.AuthorFormat;
            }
            if (format == null) format = new AuthorFormat();
            // Empty names are dropped before counting, so OutNumber is compared with the number of
            // authors that actually have a name.
            List<string> names = authors.Select(a => AuthorName(a, isInText, isUseDoubleLanguage)).Where(n => !string.IsNullOrEmpty(n)).ToList();
            if (names.Count == 0) return string.Empty;
            string omit = string.Empty;
            // With OutNumber 3 and OnlyShowNumber 1, four authors become the first author followed
            // by OmitWord. Math.Max keeps at least one name when OnlyShowNumber is 0 or less.
            if (showType != AuthorShowType.All && format.AuthorShowWayE == AuthorFormat.AuthorShowWay.OnlyPart && format.OutNumber > 0 && names.Count > format.OutNumber)
            {
                names = names.Take(Math.Max(1, format.OnlyShowNumber)).ToList();
                omit = format.OmitWord ?? string.Empty;
            }
            string separater = format.Separater ?? ", ";
            // For names A, B and C with separator ", " and last separator " and ", the result is
            // "A, B and C". After truncation every join uses the plain separator, and OmitWord is
            // appended directly.
            string last = format.LastSeparater ?? separater;
            StringBuilder sb = new StringBuilder(names[0]);
            for (int i = 1; i < names.Count; i++)
            {
                sb.Append(i == names.Count - 1 && omit.Length == 0 ? last : separater).Append(names[i]);
            }
            return sb.Append(omit).ToString();
        }

        private string AuthorName(Author author, bool isInText, bool isUseDoubleLanguage)
        {
            string name = isUseDoubleLanguage && !string.IsNullOrEmpty(author.FullNameEn) ? author.FullNameEn : author.FullName;
            // In running text a person with a Western name is shown by last name only.
            // Organizations and CJK names stay in full.
            if (isInText && !author.IsOrganization && !string.IsNullOrEmpty(author.LastName) && PublicMethod.IsEnglish(name))
            {
                return author.LastName;
            }
            // With no full name, the name is built as "Last First" and trimmed, so a blank first
            // name leaves no trailing space.
            return string.IsNullOrEmpty(name) ? (author.LastName + " " + author.FirstName).Trim() : name;
        }

        /// <summary>
        /// 字段模板项的文本：作者、年份（用正文中的后缀年份）、刊名（按刊名缩写方式）、其余取题录同名属性
        /// </summary>
        private string FieldText(EditorGroup item, Bibliography bib, Journal journal)
        {
            if (string.IsNullOrEmpty(item.Context)) return string.Empty;
            switch (item.Context)
            {
                case "Authors":
                    // In the list, authors always use the reference-list format in a single
                    // language.
                    return GenerateAuthorDisplayString(bib.Authors, journal, bib, false, false);
                case "Year":
                    return mapping.ContainsKey(bib.BibliographyId) && !string.IsNullOrEmpty(mapping[bib.BibliographyId])
                        ? mapping[bib.BibliographyId] : (bib.Year.HasValue ? bib.Year.Value.ToString() : string.Empty);
                case "Media":
                    // The abbreviated name is used only when a handler is set and the style does
                    // not ask for full names. An empty result from the handler falls back to
                    // bib.Media.
                    if (getJournalName != null && !string.IsNullOrEmpty(bib.Media) && journal.ShortStyleName != JournalNameType.FullName)
                    {
                        string name = getJournalName(bib.Media, journal.ShortStyleName);
                        if (!string.IsNullOrEmpty(name)) return name;
                    }
                    return bib.Media ?? string.Empty;
                case "Title":
                case "ForeignTitle":
                    return new EvleVo.KMS.Clients.OfficeAddin.FieldProcesser().BibTitleFormat(item.Context == "Title" ? bib.Title : bib.ForeignTitle, journal.RefTitleHandle) ?? string.Empty;
            }
            // Any other context is looked up as a public Bibliography property with exactly that
            // name; an unknown name or a null value gives empty text.
            System.Reflection.PropertyInfo property = typeof(Bibliography).GetProperty(item.Context);
            object value = property == null ? null : property.GetValue(bib, null);
            return value == null ? string.Empty : value.ToString();
        }

        private static EditorGroup Adjacent(EditorGroups template, int index, int step)
        {
            // Scans in the direction of step, skipping literal and null items, and stops at the
            // nearest Field or Parameter or at the end of the template.
            for (int k = index + step; k >= 0 && k < template.Count; k += step)
            {
                EditorGroup g = template[k];
                if (g != null && (g.Type == ItemType.Field || g.Type == ItemType.Parameter)) return g;
            }
            return null;
        }

        /// <summary>
        /// 一段带格式的文本：\f0 中文字体、\f1 西文字体，字号取参考文献列表字号
        /// </summary>
        private static string Styled(Journal journal, EditorGroup item, string text)
        {
            StringBuilder sb = new StringBuilder("{");
            // Font choice depends on this segment's text alone: \f1 for Western text, \f0
            // otherwise.
            sb.Append(PublicMethod.IsEnglish(text) ? @"\f1" : @"\f0");
            float size = item != null && item.Size > 0 ? item.Size : journal.ReferenceListFormat.FontSize;
            // RTF \fs counts half-points, so 10.5 pt becomes \fs21. A size of 0 leaves the default
            // size.
            if (size > 0) sb.AppendFormat(@"\fs{0}", Math.Round(size * 2));
            if (item != null && item.Bold) sb.Append(@"\b");
            if (item != null && item.Italic) sb.Append(@"\i");
            if (item != null && item.Underline) sb.Append(@"\ul");
            // The enclosing braces keep bold, italic and underline from spilling into the next
            // segment.
            sb.Append(" ").Append(Rtf.ParseTextToRTF(text)).Append("}");
            return sb.ToString();
        }

        private static string Language(Bibliography bib)
        {
            if (bib != null && !string.IsNullOrEmpty(bib.Language)) return bib.Language;
            // With no stated language, a title containing CJK text gives "zh-CHS". Everything
            // else, a null bibliography included, gives "en".
            return bib != null && !PublicMethod.IsEnglish(bib.Title) ? "zh-CHS" : "en";
        }
    }
}
