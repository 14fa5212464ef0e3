/*
 * Builds author-year in-text citation text, such as "(Smith, 2001a)", for each cited field of the
 * current document, and computes numbered citation text for coded-order styles.
 * GenerateInTextAYDispText sorts the global records for Globals.MemoryDataKey and then makes two
 * passes. The first pass sets each record's author text and counts the distinct works per
 * author-plus-year key. The second pass goes field by field: it assigns year suffixes, joins the
 * entries and hands the text to a writer delegate or the field processor. ComputeReferenceOrder
 * walks the same global records and fills ResultText through ComputePagescope, whose results are
 * cached by field id in a dictionary the caller owns. Both paths change the shared MemoryData
 * records, and the author-year path also writes to the static ReferenceListGenerator.mapping.
 */
using EvleVo.KMS.Clients.Model;
using Ixririo.EvleVo.Model.RefStyle;
using System;
using System.Collections.Generic;
using System.Text;

namespace EvleVo.KMS.Clients.OfficeAddin
{
    public class BibliographiesFormat
    {
        FieldProcess ProcessField = new FieldProcess();
        FieldProcessor ProcessorField = new FieldProcessor();
        JsonParser ProcessJson = new JsonParser(); 
        /// <summary>
        /// Suffix tables are read with a zero-based counter for each author-year key: index 0 gives
        /// "a" or "A", and index 25 gives "z" or "Z". From the 27th work sharing one key onward,
        /// the index check fails, no suffix is assigned and PublishYearDisplayText is left as it
        /// was.
        /// </summary>
        string[] UpperNumbers = { "A", "B", "C", "D", "E", "F", "G", "H", "I", "J", "K", "L", "M", "N", "O", "P", "Q", "R", "S", "T", "U", "V", "W", "X", "Y", "Z"};
        string[] LowerNumbers = { "a", "b", "c", "d", "e", "f", "g", "h", "i", "j", "k", "l", "m", "n", "o", "p", "q", "r", "s", "t", "u", "v", "w", "x", "y", "z" };

        /// <summary>
        /// In this class it only builds each record's author display string; the journal-name
        /// lookup of the shared connection is passed to it as a delegate.
        /// </summary>
        ReferenceListGenerator referenceListGenerator = new ReferenceListGenerator(ButtonEventController.Connection.GetJournalName);

        /// <summary>
        /// 在文档中生成著者出版年角标格式的参考文献
        /// </summary>
        public bool GenerateInTextAuthorDispText(string docName, Journal journal, BibTableAccessor bibTableAccessor, bool isUseDoubleLanguage)
        {
            // The worker's result is not passed on and this wrapper returns true; since no
            // delegate is given, the text goes through the default field processor.
            GenerateInTextAYDispText(docName, journal, bibTableAccessor, isUseDoubleLanguage);
            return true;
        }

        /// <summary>
        /// Picks the author-year in-text settings for the bibliography's language as judged against
        /// the journal. When the journal has no entry for that language, it scans the language
        /// systems of the style's own language and takes the first one marked default. If there is
        /// no default, or the default also has no entry, null is returned, and the caller then
        /// leaves out the author-year separator.
        /// </summary>
        public InTextAuthorYear GetStyle(Bibliography bibliography, Journal journal)
        {
            string isoLanguageName = PublicMethod.JudgeBibLang(bibliography.Language, journal);
            List<LanguageSystem> languageLst = journal.MutilLanguageSystem[journal.General.StyleLanguage.LanguageName];
            
            InTextAuthorYear output = journal.AuthorYearInText[isoLanguageName];
            if (output == null)
            {
                foreach (LanguageSystem language in languageLst)
                {
                    if (language.IsDefaultLanguage)
                    {
                        isoLanguageName = language.ISOLanguageName;
                        output = journal.AuthorYearInText[isoLanguageName];
                        break;
                    }
                }
            }
            return output;
        }

        /// <summary>
        /// List.Find returns the first record with this FieldID, or null when none matches.
        /// </summary>
        public MemoryData GetCacheByFieldid(Guid fieldId, List<MemoryData> source)
        {
            MemoryData cache = source.Find(delegate(MemoryData example)
            {
                return example.FieldID == fieldId;
            });
            return cache;
        }

        /// <summary>
        /// One field code can belong to several records; only the first match is returned, or null
        /// if there is none.
        /// </summary>
        public MemoryData GetCacheByFieldcode(string fieldCode, List<MemoryData> source)
        {
            MemoryData cache = source.Find(delegate(MemoryData example)
            {
                return example.FieldCode == fieldCode;
            });
            return cache;
        }

        /// <summary>
        /// WriteTo receives the field code, the display text and a flag passed as false; when
        /// WriteTo is null the text goes to ProcessorField.UpdateForDispText. Always returns true.
        /// </summary>
        public bool GenerateInTextAYDispText(string documentName, Journal journal, BibTableAccessor accessor, bool isUseDoubleLanguage, Func<string,string,bool,bool> WriteTo = null)
        {
            #region 生成正文角标
            //按前后顺序重新排定当前的数据
            Globals.DictMemoryData[Globals.MemoryDataKey].Sort(
                delegate(MemoryData cache1, MemoryData cache2)
                {
                    // Sorting by FieldLogicID makes both passes follow document order, so of two
                    // works with the same author and year the one cited earlier gets the earlier
                    // suffix.
                    return cache1.FieldLogicID.CompareTo(cache2.FieldLogicID);
                }
            );
            //取得文档中参考文献, 将作者名字相同，年份相同，顺序在其后的情况 添加后缀“a”, "b" 区别
            Dictionary<string, int> _dictAuthor_Count = new Dictionary<string, int>();//key:同作者同年份， value: 计数
            List<string> fir = new List<string>();//存储FirlID, 唯一的取到它的各种信息
            Dictionary<string, int> _dictAuthor_Suffix = new Dictionary<string, int>();//key: 同作者同年份, value:后缀标识
            // In-text style for each bibliography, filled once per bibliography id so GetStyle
            // runs only once for each work.
            Dictionary<Guid, InTextAuthorYear> dictionary = new Dictionary<Guid, InTextAuthorYear>();
            // Year text already settled for each bibliography, so every later citation of the same
            // work reuses the same suffixed year.
            Dictionary<Guid, string> yearDisplayTexts = new Dictionary<Guid, string>();
            // Bibliographies already counted; this keeps a second citation of one work from
            // raising its author-year count.
            List<Guid> _list_Written = new List<Guid>();
            foreach (MemoryData cf in Globals.DictMemoryData[Globals.MemoryDataKey])
            {
                Bibliography bib = accessor.GetBibById(documentName, cf.BibliographyID);
                // Author text is rebuilt for every record, not once per work, and stored on the
                // record for the second pass.
                cf.AuthorDisplayText = referenceListGenerator.GenerateAuthorDisplayString(bib.Authors, journal, bib, true, isUseDoubleLanguage);

                // The key joins author text and year with no separator, e.g. "Smith" and "2001"
                // give "Smith2001".
                string AuthorYear_1 = cf.AuthorDisplayText + cf.PublishYear;

                if (!dictionary.ContainsKey(cf.BibliographyID))
                {
                    dictionary.Add(cf.BibliographyID, this.GetStyle(bib, journal));
                }

                //统计作者同年份参考文献
                if (_dictAuthor_Count.ContainsKey(AuthorYear_1))
                {
                    if (!_list_Written.Contains(cf.BibliographyID))
                    {
                        _dictAuthor_Count[AuthorYear_1] += 1;
                    }
                }
                else
                {
                    // A new key starts at -1 in both maps, and a count of -1 means only one
                    // distinct work has that key. Example: two different Smith 2001 works leave
                    // the count at 0. In the second pass the first of them gets suffix index 0
                    // ("a") and the second gets index 1 ("b").
                    _dictAuthor_Count.Add(AuthorYear_1, -1);
                    _dictAuthor_Suffix.Add(AuthorYear_1, -1);
                }
                //唯一参考文献统计
                if (!fir.Contains(cf.FieldCode))
                {
                    // Field codes are kept in order of first appearance, so each field is written
                    // once even when it holds several citations.
                    fir.Add(cf.FieldCode);
                }

                if (!_list_Written.Contains(cf.BibliographyID))
                {
                    _list_Written.Add(cf.BibliographyID);
                }
            }

                //按文献记录唯一ID，到_dictAuthor_Count中查询，
                for (int i = 0; i < fir.Count; i++)
                {
                    string fieldCode = fir[i];
                    // All records of this field, in the sorted order, form one bracketed citation.
                    List<MemoryData> exists = Globals.DictMemoryData[Globals.MemoryDataKey].FindAll(
                        delegate(MemoryData memoryData)
                        {
                            return memoryData.FieldCode == fieldCode;
                        }
                    );
                    StringBuilder valueBuilder = new StringBuilder(); //插入的值
                    for (int j = 0; j < exists.Count; j++)
                    {
                        MemoryData cache = exists[j];
                        {
                            Bibliography bib = accessor.GetBibById(documentName, cache.BibliographyID);
                            if (yearDisplayTexts.ContainsKey(cache.BibliographyID))
                            {
                                cache.PublishYearDisplayText = yearDisplayTexts[bib.BibliographyId];
                            }
                            else
                            {
                                string author_ID = cache.AuthorDisplayText + cache.PublishYear;
                                if (_dictAuthor_Count.ContainsKey(author_ID))
                                {
                                    // Only one work has this author and year, so the plain year is
                                    // shown without a suffix.
                                    if (_dictAuthor_Count[author_ID] == -1)
                                    {
                                        cache.PublishYearDisplayText = cache.PublishYear;
                                    }
                                    else
                                    {
                                        // The counter is raised before it is used, so the first
                                        // work to reach this line gets index 0.
                                        int index = _dictAuthor_Suffix[author_ID] = (_dictAuthor_Suffix[author_ID] + 1);
                                        if (index < LowerNumbers.Length)
                                        {
                                            // The journal setting picks lower-case letters only
                                            // for AppedLower; any other value gives upper case.
                                            string value = journal.AuthorYearGeneral.SameAuthorYearAppendSuffix == SameAuthorYearAppedSuffix.AppedLower ? LowerNumbers[index] : UpperNumbers[index];
                                            cache.PublishYearDisplayText = cache.PublishYear + value;
                                        }
                                    }
                                }
                                // Stored whether or not a suffix was set, so a work's year text is
                                // decided by its first citation alone.
                                yearDisplayTexts.Add(cache.BibliographyID, cache.PublishYearDisplayText);
                            }
                            //拼接输入文本
                            bool showsAuthorAndYear = cache.IsShowYear && !string.IsNullOrEmpty(cache.PublishYearDisplayText) && cache.IsShowAuthor && !string.IsNullOrEmpty(cache.AuthorDisplayText);
                            // The static map is overwritten for each citation, so it ends up
                            // holding the latest year text, suffix included, for each
                            // bibliography.
                            Dictionary<Guid, string> mapping = ReferenceListGenerator.mapping;
                            if (mapping.ContainsKey(bib.BibliographyId))
                            {
                                mapping[bib.BibliographyId] = cache.PublishYearDisplayText;
                            }
                            else
                            {
                                mapping.Add(bib.BibliographyId, cache.PublishYearDisplayText);
                            }
                            string author2 = cache.IsShowAuthor ? cache.AuthorDisplayText : string.Empty;
                            // The style's separator goes between author and year only when both
                            // are shown and non-empty and a style was found. Otherwise the parts
                            // are joined directly, e.g. only "Smith" when the year is hidden.
                            string seaparater = showsAuthorAndYear && dictionary[bib.BibliographyId] != null ? dictionary[bib.BibliographyId].AuthorYearSeparater : string.Empty;
                            string year = cache.IsShowYear ? cache.PublishYearDisplayText : string.Empty;


                            //值的格式: 作者\分隔符]年份
                            string value2 = string.Format("{0}{1}{2}", author2, seaparater, year);

                            // Each non-empty entry except the last gets the journal's
                            // multi-reference separator. With separators ", " and "; ", two works
                            // give "(Smith, 2001a; Lee, 2003)".
                            if (j != exists.Count - 1 && !string.IsNullOrEmpty(value2))
                            {
                                value2 = value2 + journal.AuthorYearGeneral.MutilRefSeparater;
                            }

                            valueBuilder.Append(value2);
                        }
                    }
                    if (WriteTo == null)
                    {
                        // The parentheses are added here rather than by the style, so a field
                        // whose entries are all empty still gets "()".
                        ProcessorField.UpdateForDispText(fieldCode, "(" + valueBuilder.ToString() + ")", false);
                    }
                    else
                    {
                        WriteTo(fieldCode, "(" + valueBuilder.ToString() + ")", false);
                    }
                }
            #endregion
            return true;
        }

        /// <summary>
        /// Fills ResultText for every record of the current document. Results are cached by
        /// FieldID, so records sharing a field get the same text, and entries left from earlier
        /// calls are reused rather than recomputed. Always returns true.
        /// </summary>
        public bool ComputeReferenceOrder(InTextCodedOrder itco, PageFormat pf, ref Dictionary<Guid,string> _dict_Computed, BibTableAccessor bibTableAccessor)
        {
            List<MemoryData> unique = Globals.DictMemoryData[Globals.MemoryDataKey];

            #region 计算每个正文编码的引文顺序码
            for (int i = 0; i < unique.Count; i++)
            {
                //计算顺序
                unique[i].ResultText = ComputePagescope(unique[i],itco, pf,ref _dict_Computed, bibTableAccessor);
            }
            #endregion

            return true;
        }


        /// <summary>
        /// 计算一个正文编码的引文序号
        /// </summary>
        /// <param name="memData"></param>
        /// <param name="itco"></param>
        /// <returns></returns>
        private string ComputePagescope(MemoryData memData, InTextCodedOrder itco, PageFormat pf, ref Dictionary<Guid, string> _dict_Computed, BibTableAccessor bibTableAccessor)
        {
            #region 如果已经计算过，不需要作任何事情
            // A field that is already cached returns its stored text, whichever record asked for
            // it.
            if (_dict_Computed.ContainsKey(memData.FieldID))
            {
                return _dict_Computed[memData.FieldID];
            }
            #endregion

            #region 取得相同正文编码，但出现过的数据。
            List<MemoryData> memDatas = Globals.MemoryDataProcessor.GetMemoryDataReocrd(Globals.MemoryDataKey, memData.FieldID);
            // An empty result is not cached, so such a field is looked up again on the next call.
            if (memDatas.Count == 0)
            {
                return string.Empty;
            }
            #endregion

            #region 按编码出现的顺序排序对应的索引关系
            // Sorting by order within the field puts the logic IDs in the order the citations
            // appear in that field before they are formatted.
            memDatas.Sort(new MemoryDataProcessor.MemoryDataBOrderInFieldIDSorter());
            #region 取得文档中该文献的顺序号大小
            List<int> list = new List<int>();
            for (int i = 0; i < memDatas.Count; i++)
            {
                list.Add(memDatas[i].BLogicID);
            }
            #endregion
            #endregion

           
            FieldProcesser fp = new FieldProcesser();
            //返回该文献在正文中出现的顺序号
            CorrectIntextBibId correctIntextBibId = new CorrectIntextBibId();
            // The logic IDs and the coded-order settings are turned into the number text by
            // CorrectIntextBibId.
            string result = correctIntextBibId.OrderedArrangementBibLogicId(list, itco);
            #region 如果是索引方式,对附加的引文页码进行格式化（预留处理格式）
            // Page scope is appended only when the field cites a single work that shows its page
            // scope. PageProcess reformats the text in place by the page format before it is added
            // after the number.
            if (memDatas.Count == 1 && memDatas[0].IsShowPageScope)
            {
                // The document key serves as the document name for this lookup.
                Bibliography bib = bibTableAccessor.GetBibById(Globals.MemoryDataKey, memDatas[0].BibliographyID);
                string pageScope = bib.PageScope;
                fp.PageProcess(pf, ref pageScope);
                result += pageScope;
            }
            #endregion

            _dict_Computed.Add(memData.FieldID, result);
            return result;
        }

        /// <summary>
        /// Runs the same generation as GenerateInTextAYDispText but writes each field's text
        /// through UpdateForFootNoteDispText, passing on the false flag unchanged.
        /// </summary>
        public void GenerateInTextAYDispTextFootNote(string documentName, Journal journal, BibTableAccessor accessor, bool isUseDoubleLanguage)
        {
            GenerateInTextAYDispText(documentName, journal, accessor, isUseDoubleLanguage, (string fieldCode, string dispText, bool isSuperScript) =>
            {
                return ProcessorField.UpdateForFootNoteDispText(fieldCode, dispText, isSuperScript);
            });
        }

    }
}
