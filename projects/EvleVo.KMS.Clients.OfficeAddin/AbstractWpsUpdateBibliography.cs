/*
 * Builds the parenthesised author-year text shown inside an in-text citation field and writes it
 * back to that field. ConcatAuthorYearInField loads the memory-data records stored for one field,
 * asks IsShowAuthorAndYear for each record's piece, joins the pieces with the journal's
 * multi-reference separator, and hands the result to the shared _FieldProcessor. Both methods
 * choose the in-text author-year style from the bibliography's language and fall back to the
 * style's default language when none is configured. Subclasses supply the two abstract writers and
 * may override GenerateInTextAuthorDispText.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using EvleVo.KMS.Clients;
using EvleVo.KMS.Clients.Model;
using Ixririo.EvleVo.Model;
using Ixririo.EvleVo.Model.RefStyle;
using Word = Microsoft.Office.Interop.Word;
using Journal = Ixririo.EvleVo.Model.RefStyle.Journal;
using Bibliography = EvleVo.KMS.Clients.Model.Bibliography;

namespace EvleVo.KMS.Clients.OfficeAddin
{
    public abstract class AbstractWpsUpdateBibliography
    {
        /// <summary>
        /// _FieldProcessor
        /// </summary>
        protected WpsFieldProcessor _FieldProcessor = new WpsFieldProcessor();
        /// <summary>
        /// WriteDataToNFField
        /// </summary>
        /// <returns>bool</returns>
        public abstract bool WriteDataToNFField(bool isUseSuperScript, string memoryDataKey);

        /// <summary>
        /// WriteRefListTo
        /// </summary>
        public abstract void WriteRefListTo(bool fullformat, Journal JournalStyle, BibTableAccessor bibTableAccessor, string memoryDataKey, WpsMemoryDataProcessor memoryDataprocessor, bool isAlarm);

        /// <summary>
        /// Returns only the author and/or year part for one citation, without parentheses. Example:
        /// author "Smith", separator ",", year "2001" gives "Smith, 2001"; if "Smith" already
        /// appears just before the field and IsShowAuthor is false, the result is just "2001".
        /// </summary>
        private StringBuilder IsShowAuthorAndYear(string docName, MemoryData memData, Journal journal, BibTableAccessor bibTableAccessor)
        {
            StringBuilder sb = new StringBuilder();

            Bibliography bib = bibTableAccessor.GetBibById(docName, memData.BibliographyID);
            string langName = PublicMethod.JudgeBibLang(bib.Language, journal);

            // The language systems are looked up under the style's own language, not the
            // bibliography's language; this list is only used to find the default-language entry
            // for the fallback.
            List<LanguageSystem> ls_BibLssStyle = journal.MutilLanguageSystem[journal.General.StyleLanguage.LanguageName];

            InTextAuthorYear ay = journal.AuthorYearInText[langName];
            // If no language system is marked IsDefaultLanguage, ay stays null and a later year
            // append with a separator would fail on ay.
            if (ay == null)//判断当前语言正文中作者年是否有配置，如果没有配置则使用默认语言的作者年配置
            {
                foreach (LanguageSystem lls in ls_BibLssStyle)
                {
                    if (lls.IsDefaultLanguage)
                    {
                        langName = lls.ISOLanguageName;
                        ay = journal.AuthorYearInText[langName];
                        break;
                    }
                }
            }

            {
                Word.Field f = null;

                if (!memData.IsShowAuthor)
                {
                    // When the author is not forced on, the author name is added only if the text
                    // just before the citation does not already contain it. This avoids "Smith
                    // (Smith, 2001)".
                    this._FieldProcessor.GetFieldByCode(memData.FieldCode, ref f);

                    var CorRng = f.Result;
                    //向前截取80个字符的字符串
                    if (CorRng.Start > 80)
                    {
                        // The range is moved to end at the old start of the field result. The
                        // window is the 80 characters before the citation, or everything from the
                        // document start when fewer than 80 precede it.
                        CorRng.SetRange(CorRng.Start - 80, CorRng.Start);
                    }
                    else
                    {
                        CorRng.SetRange(0, CorRng.Start);
                    }
                    if (!CorRng.Text.Contains(memData.AuthorDisplayText))//如果引用位置之前没有作者名称，那么就插入作者名称
                    {
                        sb.AppendFormat("{0}", memData.AuthorDisplayText);
                    }

                }
                else
                {
                    sb.AppendFormat("{0}", memData.AuthorDisplayText);
                }

                if (memData.IsShowYear)
                {
                    // With no author text, the year stands alone and no separator is written in
                    // front of it.
                    if (sb.Length == 0)
                    {
                        sb.AppendFormat("{0}", memData.PublishYearDisplayText);
                    }
                    else
                    {
                        // The format puts the separator directly after the author and a space
                        // before the year, e.g. "Smith" + "," + " 2001".
                        sb = sb.AppendFormat("{0} {1}", ay.AuthorYearSeparater, memData.PublishYearDisplayText);
                    }
                }

                return sb;
            }
        }

        /// <summary>
        /// 合成作者年并且替换掉field中的作者年
        /// </summary>
        /// <param name="docName"></param>
        /// <param name="guid_FieldId"></param>
        public void ConcatAuthorYearInField(string docName, Guid guid_FieldId, Journal journal, BibTableAccessor bibTableAccessor, WpsMemoryDataProcessor memoryDataProcessor)
        {

            // Expects at least one record for the field; indexing [0] on an empty list throws
            // ArgumentOutOfRangeException. The first record's bibliography decides the language
            // used for the style lookup.
            List<MemoryData> ls_MemData = memoryDataProcessor.GetMemoryDataReocrd(docName, guid_FieldId);
            List<LanguageSystem> ls_BibLssStyle = journal.MutilLanguageSystem[journal.General.StyleLanguage.LanguageName];

            StringBuilder sb = new StringBuilder();

            Bibliography bib = bibTableAccessor.GetBibById(docName, ls_MemData[0].BibliographyID);
            string langName = PublicMethod.JudgeBibLang(bib.Language, journal);
            InTextAuthorYear ayStyle = journal.AuthorYearInText[langName];
            if (ayStyle == null)//当前语言没有配置正文中作者年时，使用默认语言的配置
            {
                foreach (LanguageSystem lls in ls_BibLssStyle)
                {
                    if (lls.IsDefaultLanguage)
                    {
                        langName = lls.ISOLanguageName;
                        ayStyle = journal.AuthorYearInText[langName];
                        break;
                    }
                }
            }
            if (ls_MemData.Count == 1)
            {

                sb.Append(IsShowAuthorAndYear(docName, ls_MemData[0], journal, bibTableAccessor));

                if (ls_MemData[0].IsShowPageScope)
                {
                }

            }
            else
            {
                // Each piece is followed by the separator, so three records give "A, 2001;B,
                // 2002;C, 2003;" before the trim below.
                for (int i = 0; i < ls_MemData.Count; i++)
                {
                    sb.AppendFormat("{0}{1}", IsShowAuthorAndYear(docName, ls_MemData[i], journal, bibTableAccessor), journal.AuthorYearGeneral.MutilRefSeparater);
                }

                // Drops only the last character, which is the whole trailing separator when the
                // separator is a single character.
                sb = sb.Remove(sb.Length - 1, 1);// Remove the last char
            }

            // The second Insert reads sb.Length after "(" is already in place, so ")" lands at the
            // very end: "Smith, 2001" becomes "(Smith, 2001)".
            sb = sb.Insert(0, "(").Insert(sb.Length, ")");

            // The whole text replaces the display of the field named by the first record's code;
            // every record of one field shares that field.
            this._FieldProcessor.UpdateForDispText(ls_MemData[0].FieldCode, sb.ToString(), false);
        }

        /// <summary>
        /// 生成正文中作者的显示文本
        /// </summary>
        /// <param name="str_DocName"></param>
        /// <param name="style"></param>
        /// <param name="bibTableAccessor"></param>
        /// <param name="isUseDoubleLanguage"></param>
        public virtual bool GenerateInTextAuthorDispText(string str_DocName, Journal style, BibTableAccessor bibTableAccessor, bool isUseDoubleLanguage)
        {
            // The base version delegates fully to WpsBibliographiesFormat; the footnote subclass
            // overrides it to route updates into footnotes.
            var formatInterface = new WpsBibliographiesFormat();
            return formatInterface.GenerateInTextAuthorDispText(str_DocName, style, bibTableAccessor, isUseDoubleLanguage);
        }
    }

}
