/*
 * Checks bibliography records against a journal's style settings and renders template items into
 * RTF or plain text. The proofing checks, TitleProcess, AuthorsProcess, PageScopeProcess and the
 * author handlers, return or append Chinese warning messages, and the handlers write into a shared
 * errorBuilder that is also scanned to avoid duplicates. A template is an EditorGroups sequence of
 * field items and punctuation (Character) items. Each field is filled by a caller-supplied
 * ReplaceTempleate delegate and styled by FieldStyleProcess. A punctuation item is emitted only
 * when the neighbor found by FindPreAdjacentItem or FindPostAdjacentItem is punctuation or a field
 * that produces text. GetReferenceList picks the journal's per-language reference list and falls
 * back to "zh-CHS" or "en".
 */
using System;
using System.Linq;
using System.Text;
using EvleVo.KMS.Clients.Resources;
using EvleVo.KMS.Clients.Configuration;
using System.Reflection;
using System.Windows.Forms;
using Ixririo.EvleVo;
using Ixririo.EvleVo.Tool;
using Ixririo.EvleVo.Model.RefStyle;
using EvleVo.KMS.Clients.Model;
using Ixririo.EvleVo.Model;
using EvleVo.Proofread.Server.Common.Interface;
using Bibliography = EvleVo.KMS.Clients.Model.Bibliography;
using Journal = Ixririo.EvleVo.Model.RefStyle.Journal;

namespace EvleVo.KMS.Clients
{
    public class SymbolFieldHandle
    {
        /// <summary>
        /// 查找前置邻近元素：标点或者字段
        /// </summary>
        /// <param name="editorGroups"></param>
        /// <param name="index"></param>
        /// <returns></returns>
        public static EditorGroup FindPreAdjacentItem(EditorGroups editorGroups, int index)
        {
            // Scans forward from index + 1 to the end and returns the first Character or
            // BibliographyField item. It returns null if none follows.
            EditorGroup adjacentItem = null;
            for (int t = index + 1; t < editorGroups.Count; t++)
            {
                if (editorGroups[t].Type.Equals(ItemType.Character) || editorGroups[t].Type.Equals(ItemType.BibliographyField))
                {
                    adjacentItem = editorGroups[t];
                    break;
                }
            }
            return adjacentItem;
        }


        /// <summary>
        /// 查找后置邻近元素：标点或者字段
        /// </summary>
        /// <param name="editorGroups"></param>
        /// <param name="index"></param>
        /// <returns></returns>
        public static EditorGroup FindPostAdjacentItem(EditorGroups editorGroups, int index)
        {
            EditorGroup adjacentItem = null;
            // Scans backward from index itself down to index 1, so the item at index is a
            // candidate, while element 0 is never examined. It returns null if nothing matches.
            for (int t = index; t > 0; t--)
            {
                if (editorGroups[t].Type.Equals(ItemType.Character) || editorGroups[t].Type.Equals(ItemType.BibliographyField))
                {
                    adjacentItem = editorGroups[t];
                    break;
                }
            }
            return adjacentItem;
        }

        public static string TitleProcess(Bibliography bib)
        {
            string result = string.Empty;
            if (bib == null)
                return string.Empty;
            string title = bib.Title;
            bool isInCheck = false;
            // Only these seven bibliography types are checked; every other type returns an empty
            // string.
            if (bib.Type == BibliographyType.ConferenceArticle)
                isInCheck = true;
            if (bib.Type == BibliographyType.ConferenceMonograph)
                isInCheck = true;
            if (bib.Type == BibliographyType.DegreeThesis)
                isInCheck = true;
            if (bib.Type == BibliographyType.Monograph)
                isInCheck = true;
            if (bib.Type == BibliographyType.Patent)
                isInCheck = true;
            if (bib.Type == BibliographyType.StandardDocument)
                isInCheck = true;
            if (bib.Type == BibliographyType.Report)
                isInCheck = true;
            if (isInCheck)
            {
                // An empty title counts as too short.
                if (string.IsNullOrEmpty(title))
                    result = "标题太短，有些可疑";
                else if (PublicMethod.IsEnglish(title))
                {
                    // Titles judged English need at least 14 characters, others at least 7. For
                    // example, a 10-character English title is flagged, while a 10-character
                    // non-English title passes.
                    if (title.Length < 14)
                        result = "标题太短，有些可疑";
                    else
                        result = string.Empty;
                }
                else
                {
                    if (title.Length < 7)
                        result = "标题太短，有些可疑";
                    else
                        result = string.Empty;
                }
            }
            return result;
        }



        public static string AuthorsProcess(Bibliography bib, Journal journal, string proofReadJustInTimeCheck)
        {
            // A null flag string is treated as empty, so neither "Nameabbreviation" nor
            // "NameSpell" matches and the method returns an empty string.
            proofReadJustInTimeCheck = proofReadJustInTimeCheck ?? "";
            string reason = string.Empty;
            // Null or empty author arrays return immediately, so the checks below always have at
            // least one author.
            if (bib == null || bib.Authors == null || bib.Authors.Length == 0)
                return string.Empty;
            if (bib != null && bib.Authors != null && bib.Authors.Length > 0)
            {
                // The flag string is matched by substring, so one string can switch on both
                // checks.
                if (proofReadJustInTimeCheck.Contains("Nameabbreviation"))
                {
                    for (int index = 0; index < bib.Authors.Length; index++)
                    {
                        if (PublicMethod.IsEnglish(bib.Authors[index].FullName))
                        {
                            try
                            {
                                // Any exception in this block, including one from the "en" list
                                // lookup or a null name part, is swallowed, and that author adds
                                // no message.
                                ReferenceList list = journal.ReferenceList["en"];
                                if (list.AuthorNameAbbr == AuthorNameAbbreviations.NoAbbr)
                                {
                                    if (!string.IsNullOrEmpty(bib.Authors[index].MiddleName) || !string.IsNullOrEmpty(bib.Authors[index].FirstName))
                                    {
                                        // Flags the first English author with a given-name part
                                        // shorter than 3 characters, such as "J", when the English
                                        // list forbids abbreviation. The loop then stops, so at
                                        // most one such message is added.
                                        if (bib.Authors[index].MiddleName.Length < 3 || bib.Authors[index].FirstName.Length < 3)
                                        {
                                            reason += "作者姓名采用了缩写，需要完善。";
                                            break;
                                        }
                                    }
                                }
                            }
                            catch
                            {
                            }
                        }
                    }
                    // The pinyin checks run only inside the "Nameabbreviation" branch. Each author
                    // marked IsSpell must pass one of the four name-shape cases below, and the
                    // first failing author adds one message and ends the loop.
                    if (journal.General.AuthorNameIsChineseSpell)
                    {
                        for (int index = 0; index < bib.Authors.Length; index++)
                        {
                            if (bib.Authors[index].IsSpell)
                            {
                                if (!string.IsNullOrEmpty(bib.Authors[index].MiddleName) && !string.IsNullOrEmpty(bib.Authors[index].FirstName))
                                {
                                    // With both parts present, a single-letter part in either one
                                    // fails. For example, "Xiao" with "M" fails, while "Xiao" with
                                    // "Ming" passes.
                                    if (bib.Authors[index].MiddleName.Length != 1 && bib.Authors[index].FirstName.Length != 1)
                                        continue;
                                    reason += "汉语拼音作者不得缩写，需要完善。";
                                    break;
                                }
                                if (!string.IsNullOrEmpty(bib.Authors[index].MiddleName) && string.IsNullOrEmpty(bib.Authors[index].FirstName))
                                {
                                    // A lone given-name part passes at 3 or more letters. At 2
                                    // letters it passes only if the second letter is a lowercase
                                    // vowel: "Yu" passes, "ZH" fails. One letter always fails.
                                    if (bib.Authors[index].MiddleName.Length >= 3)
                                        continue;
                                    if (bib.Authors[index].MiddleName.Length == 2)
                                    {
                                        string secChar = bib.Authors[index].MiddleName.Substring(1, 1);
                                        if (secChar.Equals("a") || secChar.Equals("e") || secChar.Equals("i") || secChar.Equals("o") || secChar.Equals("u"))
                                            continue;
                                        reason += "汉语拼音作者不得缩写，需要完善。";
                                        break;
                                    }
                                    else
                                    {
                                        reason += "汉语拼音作者不得缩写，需要完善。";
                                        break;
                                    }
                                }
                                if (string.IsNullOrEmpty(bib.Authors[index].MiddleName) && !string.IsNullOrEmpty(bib.Authors[index].FirstName))
                                {
                                    // Same rule as above, applied when only FirstName is present.
                                    if (bib.Authors[index].FirstName.Length >= 3)
                                        continue;
                                    if (bib.Authors[index].FirstName.Length == 2)
                                    {
                                        string secChar = bib.Authors[index].FirstName.Substring(1, 1);
                                        if (secChar.Equals("a") || secChar.Equals("e") || secChar.Equals("i") || secChar.Equals("o") || secChar.Equals("u"))
                                            continue;
                                        reason += "汉语拼音作者不得缩写，需要完善。";
                                        break;
                                    }
                                    else
                                    {
                                        reason += "汉语拼音作者不得缩写，需要完善。";
                                        break;
                                    }
                                }
                                // An IsSpell author with neither a middle nor a first name gets
                                // the missing-given-name message.
                                if (string.IsNullOrEmpty(bib.Authors[index].MiddleName) && string.IsNullOrEmpty(bib.Authors[index].FirstName))
                                {
                                    reason += "汉语拼音作者姓名中缺少名字或姓名不分。";
                                    break;
                                }
                            }
                        }
                    }
                }
                // Authors not marked as pinyin are flagged, the first one only, when their last
                // name is recognized as pinyin. This runs only if the journal expects pinyin
                // names.
                if (proofReadJustInTimeCheck.Contains("NameSpell"))
                {
                    if (journal.General.AuthorNameIsChineseSpell)
                    {
                        for (int index = 0; index < bib.Authors.Length; index++)
                        {
                            if (!bib.Authors[index].IsSpell)
                            {
                                if (bib.Authors[index].LastName != null && PinYin.IsPinyin(bib.Authors[index].LastName))
                                {
                                    reason += "作者姓疑为中文姓氏的汉语拼音，但是没有被作为汉语拼音处理。";
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            // Messages are concatenated with no separator, one from each check that fired, so up
            // to three can appear.
            return reason;
        }


        public static void AuthorHandle(Bibliography bib, Journal journal, string proofReadJustInTimeCheck, EditorGroups templeate_edps, System.Text.StringBuilder errorBuilder, int i)
        {
            if (bib.Authors == null || bib.Authors.Length == 0)
            {
                // The missing-author message is added only when template item i is required. It is
                // also skipped when errorBuilder already contains "作者", and the author messages
                // from AuthorsProcess contain that word too.
                if (((EditorGroups)templeate_edps)[i].IsNecessary && !errorBuilder.ToString().Contains("作者"))
                {
                    errorBuilder.AppendFormat("{0}；", "未发现作者");
                    return;
                }
            }
            else
            {
                // Each non-empty result is appended with a full-width semicolon, the separator
                // used throughout errorBuilder.
                string authorsError = AuthorsProcess(bib, journal, proofReadJustInTimeCheck);
                if (!string.IsNullOrEmpty(authorsError))
                {
                    errorBuilder.AppendFormat("{0}；", authorsError);
                }
                foreach (Author author in bib.Authors)
                {
                    if (author.IsOrganization)
                    {
                        if (string.IsNullOrEmpty(author.FullName))
                        {
                            // Rebuilds an organization's empty FullName from its parts, joined
                            // with spaces and skipping empty ones. For example, LastName "Ab" and
                            // FirstName "Cd" give "Ab Cd".
                            author.FullName = ((string.IsNullOrEmpty(author.LastName) ? string.Empty : author.LastName) + (string.IsNullOrEmpty(author.MiddleName) ? string.Empty : (" " + author.MiddleName))) + (string.IsNullOrEmpty(author.FirstName) ? string.Empty : (" " + author.FirstName));
                            // Reports a missing organization name at most once, by checking
                            // errorBuilder for "机构名称" first.
                            if (string.IsNullOrEmpty(author.FullName) && !errorBuilder.ToString().Contains("机构名称"))
                            {
                                errorBuilder.Append("未发现机构名称；");
                            }
                        }

                    }
                }
            }

        }

        public static void DoubleLanguageAuthorHandle(Bibliography bib, Journal journal, string proofReadJustInTimeCheck, EditorGroups templeate_edps, System.Text.StringBuilder errorBuilder, int i)
        {
            // Uses the same missing-author and AuthorsProcess handling as AuthorHandle. The
            // difference lies in the per-author pass, which works on the English name.
            if (bib.Authors == null || bib.Authors.Length == 0)
            {
                if (((EditorGroups)templeate_edps)[i].IsNecessary && !errorBuilder.ToString().Contains("作者"))
                {
                    errorBuilder.AppendFormat("{0}；", "未发现作者");
                    return;
                }
            }
            else
            {
                string authorsError = AuthorsProcess(bib, journal, proofReadJustInTimeCheck);
                if (!string.IsNullOrEmpty(authorsError))
                {
                    errorBuilder.AppendFormat("{0}；", authorsError);
                }
                foreach (Author author in bib.Authors)
                {
                    if (author.IsOrganization)
                    {
                        // Organizations need an English name; a missing one is reported once, and
                        // nothing is generated for it.
                        if (string.IsNullOrEmpty(author.FullNameEn) && !errorBuilder.ToString().Contains("机构外文名称"))
                        {
                            errorBuilder.Append("未发现机构外文名称；");
                        }
                    }
                    else if ((string.IsNullOrEmpty(author.FullNameEn) && !string.IsNullOrEmpty(author.FullName)) && NumberStringTool.IsChineseCharacters(author.FullName))
                    {
                        // Persons whose FullName is Chinese and who lack an English name get a
                        // pinyin FullNameEn. This changes the author object in place.
                        author.FullNameEn = PinYin.GetChinesePY(author.FullName);
                    }
                }
            }
        }

        /// <summary>
        /// 页面范围
        /// </summary>
        /// <param name="bib"></param>
        /// <param name="journal"></param>
        /// <returns></returns>
        public static string PageScopeProcess(Bibliography bib, Journal journal)
        {
            string result = string.Empty;
            if (bib == null || journal == null)
                return string.Empty;
            if (string.IsNullOrEmpty(bib.PageScope))
                return string.Empty;
            // When the journal's PageFormat is not Yes, a page scope with no "-", "–" or "~" is
            // treated as a lone start page. For example, "15" gives the message and "15-20" does
            // not.
            if (!journal.PageFormat.Equals(PageFormat.Yes) && !bib.PageScope.Contains("-") && !bib.PageScope.Contains("–") && !bib.PageScope.Contains("~"))
                result = "只有起始页码，需补充结束页码";
            return result;
        }


        /// <summary>
        /// 参考文献大标题
        /// </summary>
        /// <param name="referenceTitle"></param>
        /// <param name="language"></param>
        /// <returns></returns>
        public static string ReferenceTitleProcess(ReferenceTitle referenceTitle, string language)
        {
            // A null title returns an empty string. Otherwise the language rules of
            // Rtf.GenerateRTitleFText apply.
            if (referenceTitle == null) return string.Empty;
            string result = string.Empty;
            result = Rtf.GenerateRTitleFText(referenceTitle, language);
            return result;
        }


        /// <summary>
        /// 参考文献字段格式处理
        /// </summary>
        /// <param name="journal"></param>
        /// <param name="editItem"></param>
        /// <param name="bibField"></param>
        /// <returns></returns>
        public static string FieldStyleProcess(Journal journal, EditorGroup editItem, string bibField)
        {
            System.Text.StringBuilder lb_up_down = new System.Text.StringBuilder();
            lb_up_down.Append("{");
            // Text judged English uses font 1 and all other text uses font 0, matching the
            // numbering DefaultFont produces for an empty font list.
            if (PublicMethod.IsEnglish(bibField))
                lb_up_down.AppendFormat("\\f1");
            else
                lb_up_down.AppendFormat("\\f0");
            // Point size is doubled into RTF half-points. The exact 10.5 case is forced to 11,
            // because Math.Round rounds half to even and would give 10. For example, FontSize 9
            // gives \fs18.
            float itemFontSize = journal.ReferenceListFormat.FontSize * 2;
            double itemSize = 0;
            if (itemFontSize == 10.5f)
                itemSize = 11;
            else
                itemSize = Math.Round(itemFontSize, 0);
            lb_up_down.AppendFormat("\\fs{0}", itemSize.ToString());
            if (editItem.Bold)
                lb_up_down.Append("\\b");
            if (editItem.Italic)
                lb_up_down.Append("\\i");
            if (editItem.Underline)
                lb_up_down.Append("\\ul");
            // A field whose trimmed text is exactly the missing-year marker is colored with \cf1,
            // the red entry in RTFBuilder's color table.
            if (bibField.Trim() == "出版年度缺失")
            {
                lb_up_down.Append("\\cf1");
            }
            lb_up_down.Append(Rtf.ParseTextToRTF(bibField));
            lb_up_down.Append("}");
            return lb_up_down.ToString();
        }


        public static string CharItemProcessForPureText(
            EditorGroup charItem,
            EditorGroup adjacentItem,
            Bibliography bibliography,
            Journal journal,
            Func<EditorGroup, Bibliography, Journal, string> ReplaceTempleate
            )
        {
            System.Text.StringBuilder lb_up_down = new System.Text.StringBuilder();
            string ls_up_down = string.Empty;
            // Without a neighbor the punctuation is dropped. This plain-text variant returns
            // charItem.Context unstyled.
            if (adjacentItem == null)
                return ls_up_down;
            string adjItemResult = string.Empty;
            // These checks run before the delegate. An optional Place or publisher neighbor with
            // no data suppresses the punctuation, and both English publisher contexts look at
            // bibliography.Press.
            if (adjacentItem.Context.Contains("Place") && string.IsNullOrEmpty(bibliography.Place) && !adjacentItem.IsNecessary)
                return string.Empty;
            if (adjacentItem.Context.Contains("Press") && string.IsNullOrEmpty(bibliography.Press) && !adjacentItem.IsNecessary)
                return string.Empty;
            if (adjacentItem.Context.Contains("PublisherAddressEn") && string.IsNullOrEmpty(bibliography.Press) && !adjacentItem.IsNecessary)
                return string.Empty;
            if (adjacentItem.Context.Contains("PublisherEn") && string.IsNullOrEmpty(bibliography.Press) && !adjacentItem.IsNecessary)
                return string.Empty;
            // Only field neighbors are filled through the delegate. A failure is logged and leaves
            // adjItemResult empty, which then drops the punctuation.
            if (adjacentItem.Type == ItemType.BibliographyField)
            {
                try
                {
                    adjItemResult = ReplaceTempleate(adjacentItem, bibliography, journal);
                }
                catch (Exception ex)
                {
                    EventLogProcess.Write(ex);
                }
            }
            // Punctuation is kept when the neighbor is itself punctuation or a field that produced
            // text.
            if (!string.IsNullOrEmpty(adjItemResult) || adjacentItem.Type == ItemType.Character)
            {
                lb_up_down.Append(charItem.Context);
                ls_up_down = lb_up_down.ToString();
            }
            return ls_up_down;
        }

        /// <summary>
        /// 字段模板处理
        /// </summary>
        /// <param name="bibliography"></param>
        /// <param name="journal"></param>
        /// <param name="editItem"></param>
        /// <returns></returns>
        public static string BibliographyFieldProcess(Bibliography bibliography, Journal journal
            , EditorGroup editItem, Func<EditorGroup, Bibliography, Journal, string> ReplaceTempleate)
        {
            string ls_result = string.Empty;
            string itemResult = string.Empty;
            // A null Context returns an empty string with no RTF group at all.
            if (editItem.Context == null)
                return ls_result;
            try
            {
                PropertyInfo pinfo = typeof(Bibliography).GetProperty(editItem.Context);
                if (pinfo != null)
                {
                    object tempvalue = pinfo.GetValue(bibliography, null);
                }
                // Any exception from the delegate or the lookup above is swallowed, leaving
                // itemResult empty.
                itemResult = ReplaceTempleate(editItem, bibliography, journal);
            }
            catch
            {
            }
            // Even an empty result is wrapped in a styled group, with font and size control words
            // but no text.
            ls_result = FieldStyleProcess(journal, editItem, itemResult);
            return ls_result;
        }

        /// <summary>
        /// 标点模板处理
        /// </summary>
        /// <param name="charItem">标点</param>
        /// <param name="adjacentItem">邻近标点或者字段</param>
        /// <param name="bibliography"></param>
        /// <param name="journal"></param>
        /// <param name="ReplaceTempleate"></param>
        /// <returns></returns>
        public static string CharItemProcess(
            EditorGroup charItem,
            EditorGroup adjacentItem,
            Bibliography bibliography,
            Journal journal,
            Func<EditorGroup, Bibliography, Journal, string> ReplaceTempleate
            )
        {
            System.Text.StringBuilder lb_up_down = new System.Text.StringBuilder();
            string ls_up_down = string.Empty;
            // Follows the same suppression rules as CharItemProcessForPureText, but the kept
            // punctuation is styled through FieldStyleProcess using the punctuation item's bold,
            // italic and underline flags.
            if (adjacentItem == null)
                return ls_up_down;
            string adjItemResult = string.Empty;
            if (adjacentItem.Context.Contains("Place") && string.IsNullOrEmpty(bibliography.Place) && !adjacentItem.IsNecessary)
                return string.Empty;
            if (adjacentItem.Context.Contains("Press") && string.IsNullOrEmpty(bibliography.Press) && !adjacentItem.IsNecessary)
                return string.Empty;
            if (adjacentItem.Context.Contains("PublisherAddressEn") && string.IsNullOrEmpty(bibliography.Press) && !adjacentItem.IsNecessary)
                return string.Empty;
            if (adjacentItem.Context.Contains("PublisherEn") && string.IsNullOrEmpty(bibliography.Press) && !adjacentItem.IsNecessary)
                return string.Empty;
            if (adjacentItem.Type == ItemType.BibliographyField)
            {
                try
                {
                    adjItemResult = ReplaceTempleate(adjacentItem, bibliography, journal);
                }
                catch (Exception ex)
                {
                    EventLogProcess.Write(ex);
                }
            }
            if (!string.IsNullOrEmpty(adjItemResult) || adjacentItem.Type == ItemType.Character)
            {
                lb_up_down.Append(FieldStyleProcess(journal, charItem, charItem.Context));
                ls_up_down = lb_up_down.ToString();
            }
            return ls_up_down;
        }

        /// <summary>
        /// 获取指定参考文献列表,主要针对 “著录型的 "GB/T 7156/2003" 与 著录格式标准（"GB/T 17711-1999 ）
        /// </summary>
        /// <param name="bibliography"></param>
        /// <param name="str_Lang"></param>
        /// <param name="journal"></param>
        /// <returns></returns>
        public static ReferenceList GetReferenceList(Bibliography bibliography, ref string str_Lang, Journal journal)
        {
            string language = string.Empty;
            ReferenceList rLoacl = null;

            // An empty Language is worked out from the title text by Recognizer. str_Lang reports
            // the language actually used.
            if (bibliography.Language != null && bibliography.Language != "")
                language = bibliography.Language;
            else
            {
                Recognizer recog = new Recognizer(bibliography.Title);
                language = recog.Analyzing().Language;
            }
            str_Lang = language;
            // When this lookup yields null, a fallback list is chosen below, and str_Lang is
            // changed to the fallback key.
            rLoacl = journal.ReferenceList[language];
            if (rLoacl == null)
            {
                // The listed East Asian and related codes fall back to the "zh-CHS" list; every
                // other language falls back to "en". For example, "ja" with no "ja" list uses
                // "zh-CHS".
                if (language.Equals("zh-CHS") || language.Equals("zh-CHT") || language.Equals("ja") || language.Equals("ko") || language.Equals("mn") || language.Equals("bo"))
                {
                    rLoacl = journal.ReferenceList["zh-CHS"];
                    str_Lang = "zh-CHS";
                }
                else
                {
                    rLoacl = journal.ReferenceList["en"];
                    str_Lang = "en";
                }
            }
            return rLoacl;
        }
    }
}
