/*
 * Builds author–year in-text citation text for Word fields and defines the members each citation
 * mode must supply. ConcatAuthorYearInField loads a field's memory records and asks
 * IsShowAuthorAndYear for one fragment per record. It then joins and brackets the fragments and
 * writes the result back through the shared _FieldProcessor. Subclasses implement
 * WriteDataToNFField and WriteRefListTo, may replace GenerateInTextAuthorDispText, and reuse the
 * same _FieldProcessor instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Microsoft.Office.Interop.Word;
using EvleVo.KMS.Clients.Model;
using Ixririo.EvleVo.Model;
using Ixririo.EvleVo.Model.RefStyle;
using Word = Microsoft.Office.Interop.Word;

using EvleVo.KMS.Clients;
using Bibliography = EvleVo.KMS.Clients.Model.Bibliography;
using Field = Microsoft.Office.Interop.Word.Field;

namespace EvleVo.KMS.Clients.OfficeAddin
{
    public abstract class AbstractUpdateBibliography
    {
        /// <summary>
        /// Implemented per citation mode; the footnote subclass writes each field's display text
        /// into that field's footnote.
        /// </summary>
        public abstract bool WriteDataToNFField(bool isUseSuperScript, string memoryDataKey);

        public abstract void WriteRefListTo(
            bool fullformat,
            Ixririo.EvleVo.Model.RefStyle.Journal JournalStyle,
            BibTableAccessor bibTableAccessor,
            string memoryDataKey,
            MemoryDataProcessor memoryDataprocessor,
            bool isAlarm);
        /// <summary>
        /// Shared by this class's helpers and by subclasses, both to find fields by code and to
        /// rewrite their displayed text.
        /// </summary>
        protected FieldProcessor _FieldProcessor = new FieldProcessor();

        /// <summary>
        /// 判断是否显示作者和年份
        /// </summary>
        /// <param name="docName"></param>
        /// <param name="memData"></param>
        /// <param name="journal"></param>
        /// <param name="bibTableAccessor"></param>
        /// <returns></returns>
        private StringBuilder IsShowAuthorAndYear(string docName, MemoryData memData, Ixririo.EvleVo.Model.RefStyle.Journal journal, BibTableAccessor bibTableAccessor)
        {
            StringBuilder sb = new StringBuilder();
            Bibliography bib = bibTableAccessor.GetBibById(docName, memData.BibliographyID);
            string bibLanguage = PublicMethod.JudgeBibLang(bib.Language, journal);
            List<LanguageSystem> systemLangList = journal.MutilLanguageSystem[journal.General.StyleLanguage.LanguageName];
            // When the style has no author–year settings for the bibliography's language (the
            // lookup gives null), the first entry in the style's language list marked
            // IsDefaultLanguage supplies the language instead.
            InTextAuthorYear inAuthor = journal.AuthorYearInText[bibLanguage];
            if (inAuthor == null)
            {
                foreach (LanguageSystem l in systemLangList)
                {
                    if (l.IsDefaultLanguage)
                    {
                        bibLanguage = l.ISOLanguageName;
                        inAuthor = journal.AuthorYearInText[bibLanguage];
                        break;
                    }
                }
            }

            Field field = null;
            if (!memData.IsShowAuthor)
            {
                // With IsShowAuthor false, the author is still written unless it already appears
                // in the document text just before the field result, at most 80 characters back.
                // For a result starting at 50 the window is 0–50; for one starting at 300 it is
                // 220–300.
                this._FieldProcessor.GetFieldByCode(memData.FieldCode, ref field);
                Range range = field.Result;
                if (range.Start > 80)
                {
                    range.SetRange(range.Start - 80, range.Start);
                }
                else
                {
                    range.SetRange(0, range.Start);
                }
                if (!range.Text.Contains(memData.AuthorDisplayText))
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
                // The year gets the style's author–year separator in front only when an author was
                // written. If 'Smith' already appears in the preceding text, the fragment is just
                // the year.
                if (sb.Length == 0)
                {
                    sb.AppendFormat("{0}", memData.PublishYearDisplayText);
                }
                else
                {
                    sb.AppendFormat("{0} {1}", inAuthor.AuthorYearSeparater, memData.PublishYearDisplayText);
                }
            }

            return sb;
        }

        /// <summary>
        /// 连接作者和年份在域中
        /// </summary>
        /// <param name="docName"></param>
        /// <param name="guid_FieldId"></param>
        /// <param name="journal"></param>
        /// <param name="bibTableAccessor"></param>
        /// <param name="memoryDataProcessor">memory data processor</param>
        public void ConcatAuthorYearInField(string docName, Guid guid_FieldId, Ixririo.EvleVo.Model.RefStyle.Journal journal, BibTableAccessor bibTableAccessor, MemoryDataProcessor memoryDataProcessor)
        {
            // All records for the field are loaded. The first record supplies the bibliography for
            // the language lookup and the field code that is updated at the end, so at least one
            // record is required.
            List<MemoryData> listMemoryData = memoryDataProcessor.GetMemoryDataReocrd(docName, guid_FieldId);
            List<LanguageSystem> systemLangList = journal.MutilLanguageSystem[journal.General.StyleLanguage.LanguageName];
            StringBuilder sb = new StringBuilder();
            Bibliography bib = bibTableAccessor.GetBibById(docName, listMemoryData[0].BibliographyID);
            string bibLanguage = PublicMethod.JudgeBibLang(bib.Language, journal);
            InTextAuthorYear inAuthor = journal.AuthorYearInText[bibLanguage];
            if (inAuthor == null)
            {
                foreach (LanguageSystem l in systemLangList)
                {
                    if (l.IsDefaultLanguage)
                    {
                        bibLanguage = l.ISOLanguageName;
                        inAuthor = journal.AuthorYearInText[bibLanguage];
                        break;
                    }
                }
            }


            //处理域内文字的在文引文模式和作者年份模式
            if (listMemoryData.Count == 1)
            {
                sb.Append(IsShowAuthorAndYear(docName, listMemoryData[0], journal, bibTableAccessor));
            }
            else
            {
                // With several records, each fragment is followed by the multi-reference
                // separator. The last character, the end of the trailing separator, is then
                // dropped.
                for (int i = 0; i < listMemoryData.Count; i++)
                {
                    sb.AppendFormat("{0}{1}", IsShowAuthorAndYear(docName, listMemoryData[i], journal, bibTableAccessor), journal.AuthorYearGeneral.MutilRefSeparater);
                }
                sb = sb.Remove(sb.Length - 1, 1);
            }

            //添加括号
            sb = sb.Insert(0, "(").Insert(sb.Length, ")");
            //修改域内文字
            this._FieldProcessor.UpdateForDispText(listMemoryData[0].FieldCode, sb.ToString(), false);
        }

        /// <summary>
        /// Delegates to BibliographiesFormat. The footnote subclass overrides this so that
        /// display-text writes go into footnotes.
        /// </summary>
        public virtual bool GenerateInTextAuthorDispText(string str_DocName, Ixririo.EvleVo.Model.RefStyle.Journal style, BibTableAccessor bibTableAccessor, bool isUseDoubleLanguage)
        {
            return new BibliographiesFormat().GenerateInTextAuthorDispText(str_DocName, style, bibTableAccessor, isUseDoubleLanguage);
        }
    }
}
