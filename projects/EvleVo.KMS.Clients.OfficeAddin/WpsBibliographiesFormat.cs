/*
 * Builds author–year in-text citation text and numbered citation results for WPS document fields
 * from the shared memory-data list in WpsGlobals. GenerateInTextAYDispText first scans every
 * record to count the distinct bibliographies that share the same author text and year. It then
 * walks each field code, assigns year suffixes, joins that field's citations and writes the
 * parenthesised text through either the field processor or a writer passed in by the caller.
 * GetStyle picks the per-language author–year style that supplies the author–year separator.
 * ComputeReferenceOrder fills each record's ResultText, caching one result per field ID in the
 * caller's dictionary, and the footnote variant reuses the author–year path with a footnote
 * writer.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Ixririo.EvleVo.Model;
using EvleVo.KMS.Clients.Model;
using EvleVo.KMS.Clients;
using Ixririo.EvleVo.Model.RefStyle;
using Bibliography = EvleVo.KMS.Clients.Model.Bibliography;
using Journal = Ixririo.EvleVo.Model.RefStyle.Journal;


namespace EvleVo.KMS.Clients.OfficeAddin
{
    public class WpsBibliographiesFormat
    {
         FieldProcess ProcessField = new FieldProcess();
       /// <summary>
       /// Performs the display-text writes into fields, for both normal and footnote citations.
       /// </summary>
       private FieldProcessor ProcessorField = new FieldProcessor();
       private JsonParser ProcessJson = new JsonParser();
      
       /// <summary>
       /// Runs author–year generation with the default field writer and returns true whatever
       /// happens inside.
       /// </summary>
       public bool GenerateInTextAuthorDispText(string docName, Journal journal, BibTableAccessor bibTableAccessor, bool isUseDoubleLanguage)
       {
           GenerateInTextAYDispText(docName, journal, bibTableAccessor, isUseDoubleLanguage);
           return true;
       }

       /// <summary>
       /// Suffix letters indexed by the per-key counter: index 0 gives A or a, so at most 26 works
       /// sharing an author and year get a letter.
       /// </summary>
       private string[] UpperNumbers = new string[] { "A", "B", "C", "D", "E", "F", "G", "H", "I", "J", "K", "L", "M", "N", "O", "P", "Q", "R", "S", "T", "U", "V", "W", "X", "Y", "Z" };
       private string[] LowerNumbers = new string[] { "a", "b", "c", "d", "e", "f", "g", "h", "i", "j", "k", "l", "m", "n", "o", "p", "q", "r", "s", "t", "u", "v", "w", "x", "y", "z" };
       /// <summary>
       /// Builds author display strings; its static mapping also receives each bibliography's final
       /// year text.
       /// </summary>
       private ReferenceListGenerator referenceListGenerator = new ReferenceListGenerator(ButtonEventController.Connection.GetJournalName);

       /// <summary>
       /// Looks the style up first by the language mark derived from the bibliography's language
       /// and the journal. When that entry is null, it uses the language marked as default in the
       /// style language's system list, and the result stays null if no language is marked as
       /// default.
       /// </summary>
       public InTextAuthorYear GetStyle(Bibliography bibliography, Journal journal)
       {
           // 参考文献语言系统
           string languageMark = PublicMethod.JudgeBibLang(bibliography.Language, journal);

           // 多语言系统表
           List<LanguageSystem> journleLanguageList = journal.MutilLanguageSystem[journal.General.StyleLanguage.LanguageName];
           // 参考文献样式
           InTextAuthorYear refType = journal.AuthorYearInText[languageMark];
           // 判断参考文献语言系统是否在样式语言系统内
           if (refType == null)
           {
               foreach (var item in journleLanguageList)
               {
                   if (item.IsDefaultLanguage == true)
                   {
                       languageMark = item.ISOLanguageName;
                       refType = journal.AuthorYearInText[languageMark];
                       break;
                   }
               }
           }
           return refType;
       }

       public MemoryData GetCacheByFieldid(Guid fieldId, List<MemoryData> source)
       {
           // List.Find gives the first record with this field ID, or null when none matches.
           return source.Find(example => example.FieldID == fieldId);
       }

       public MemoryData GetCacheByFieldcode(string fieldCode, List<MemoryData> source)
       {
           // Gives the first record with this field code, or null when none matches.
           return source.Find(example => example.FieldCode == fieldCode);
       }

       /// <summary>
       /// 内容引用 作者年份 内容排序
       /// </summary>
       /// <param name="documentName"></param>
       /// <returns></returns>
       public bool GenerateInTextAYDispText(string documentName, Journal journal, BibTableAccessor accessor, bool isUseDoubleLanguage,Func<string,string,bool,bool> WriteTo=null)
       {
           #region 排序 标识同一作者不同时间  相同添加字母
           List<MemoryData> notencontrol = WpsGlobals.DictMemoryData[WpsGlobals.MemoryDataKey];
           // Sorting the shared list in place by FieldLogicID fixes the order in which field codes
           // are found and suffixes are handed out below.
           notencontrol.Sort((x, y) => x.FieldLogicID.CompareTo(y.FieldLogicID));
           // Keyed by author text plus year: -1 means one bibliography so far, and each further
           // distinct bibliography adds one, so two works sharing a key end at 0.
           Dictionary<string, int> _dict_FieldId_Sort = new Dictionary<string, int>();
           List<string> fieldCodes = new List<string>();
           // Running suffix index per key, starting at -1 and raised before each use in the second
           // pass.
           Dictionary<string, int> _dict_FieldId_Lower = new Dictionary<string, int>();
           Dictionary<Guid, InTextAuthorYear> yearFormatMap = new Dictionary<Guid, InTextAuthorYear>();
           Dictionary<Guid, string> BibIdPublishYear = new Dictionary<Guid, string>();
           // Bibliographies already counted, so a work cited in several fields raises its key only
           // once.
           List<Guid> checkExitsBibList = new List<Guid>();
           foreach (MemoryData md in WpsGlobals.DictMemoryData[WpsGlobals.MemoryDataKey])
           {
               Bibliography bibliography = accessor.GetBibById(documentName, md.BibliographyID);
               // Author text is regenerated and stored on every record, because both the grouping
               // key and the final output read it.
               md.AuthorDisplayText = this.referenceListGenerator.GenerateAuthorDisplayString(bibliography.Authors, journal, bibliography, true, isUseDoubleLanguage, AuthorShowType.All);
               string info = md.AuthorDisplayText + md.PublishYear;
               if (!yearFormatMap.ContainsKey(md.BibliographyID))
               {
                   // Style is resolved once per bibliography and reused later for the separator.
                   yearFormatMap.Add(md.BibliographyID, this.GetStyle(bibliography, journal));
               }
               if (_dict_FieldId_Sort.ContainsKey(info))
               {
                   if (!checkExitsBibList.Contains(md.BibliographyID))
                   {
                       _dict_FieldId_Sort[info] = _dict_FieldId_Sort[info] + 1;
                   }
               }
               else
               {
                   _dict_FieldId_Sort.Add(info, -1);
                   _dict_FieldId_Lower.Add(info, -1);
               }
               if (!fieldCodes.Contains(md.FieldCode))
               {
                   fieldCodes.Add(md.FieldCode);
               }
               if (!checkExitsBibList.Contains(md.BibliographyID))
               {
                   checkExitsBibList.Add(md.BibliographyID);
               }
           }
           #endregion
           // 更改插入域
           for (int i = 0; i < fieldCodes.Count; i++)
           {
               String fieldCode = fieldCodes[i];
               // 每个域所管理的文献记录
               List<MemoryData> memorydatas = WpsGlobals.DictMemoryData[WpsGlobals.MemoryDataKey].FindAll(memoryData => memoryData.FieldCode == fieldCode);
               StringBuilder sb = new StringBuilder();
               for (int j = 0; j < memorydatas.Count; j++)
               {
                   MemoryData cache = memorydatas[j];
                   Bibliography bi = accessor.GetBibById(documentName, cache.BibliographyID);
                   // 判断是否有着同一个年份，添加后缀
                   // 先判断作者是同一个再判断年份
                   #region
                   if (BibIdPublishYear.ContainsKey(cache.BibliographyID))
                   {
                       cache.PublishYearDisplayText = BibIdPublishYear[bi.BibliographyId];
                   }
                   else
                   {
                       String tempFieldInfo = cache.AuthorDisplayText + cache.PublishYear;
                       if (_dict_FieldId_Sort.ContainsKey(tempFieldInfo))
                       {
                           // Only one work has this author and year, so the plain year is shown.
                           if (_dict_FieldId_Sort[tempFieldInfo] == -1)
                           {
                               cache.PublishYearDisplayText = cache.PublishYear;
                           }
                           else
                           {
                               int sortNum;
                               // Example: two distinct works share the same author text and the
                               // year 2020; the first one met gets index 0 and the second index 1,
                               // giving 2020a and 2020b, or 2020A and 2020B under the journal's
                               // suffix setting.
                               sortNum = _dict_FieldId_Lower[tempFieldInfo] = _dict_FieldId_Lower[tempFieldInfo] + 1;
                               // Past the 26th work there is no letter, and this branch leaves
                               // PublishYearDisplayText as it was.
                               if (sortNum < LowerNumbers.Length)
                               {
                                   String value = (journal.AuthorYearGeneral.SameAuthorYearAppendSuffix == SameAuthorYearAppedSuffix.AppedLower ? LowerNumbers[sortNum] : UpperNumbers[sortNum]);

                                   cache.PublishYearDisplayText = cache.PublishYear + value;
                               }
                           }
                       }
                       BibIdPublishYear.Add(cache.BibliographyID, cache.PublishYearDisplayText);
                   }
                   #endregion
                   // The separator goes in only when author and year are both shown and both
                   // non-empty.
                   bool isShowContent = (cache.IsShowYear) && !string.IsNullOrEmpty(cache.PublishYearDisplayText) && cache.IsShowAuthor && !string.IsNullOrEmpty(cache.AuthorDisplayText);

                   // Publishes the final year text, suffix included, into the shared static
                   // mapping keyed by bibliography ID, overwriting any earlier value.
                   if (ReferenceListGenerator.mapping.ContainsKey(bi.BibliographyId))
                   {
                       ReferenceListGenerator.mapping[bi.BibliographyId] = cache.PublishYearDisplayText;
                   }
                   else
                   {
                       ReferenceListGenerator.mapping.Add(bi.BibliographyId, cache.PublishYearDisplayText);
                   }
                   // Joins author, separator and year, leaving out each hidden part; a null style
                   // also leaves out the separator.
                   string info = string.Format("{0}{1}{2}", cache.IsShowAuthor ? cache.AuthorDisplayText : string.Empty, isShowContent && yearFormatMap[bi.BibliographyId] != null ? yearFormatMap[bi.BibliographyId].AuthorYearSeparater : string.Empty, cache.IsShowYear ? cache.PublishYearDisplayText : string.Empty);
                   // The multi-reference separator follows each non-empty entry except the field's
                   // last one.
                   if ((j != memorydatas.Count - 1) && !string.IsNullOrEmpty(info))
                   {
                       info = info + journal.AuthorYearGeneral.MutilRefSeparater;
                   }
                   sb.Append(info);
               }
               // Without a writer the text goes to the normal field update; in both cases it is
               // wrapped in parentheses and passed with superscript off.
               if (WriteTo==null)
               {
                     ProcessorField.UpdateForDispText(fieldCode, "(" + sb.ToString() + ")", false);
               }
               else
               {
                   WriteTo(fieldCode,"("+sb.ToString()+")",false);
               }
           }
           return true;
       }

       /// <summary>
       /// Sets ResultText on every shared record; records sharing a field ID reuse the text cached
       /// in _dict_Computed, and the method returns true.
       /// </summary>
       public bool ComputeReferenceOrder(InTextCodedOrder itco, PageFormat pf, ref Dictionary<Guid, String> _dict_Computed, BibTableAccessor bibTableAccessor)
       {
           List<MemoryData> memdatas = WpsGlobals.DictMemoryData[WpsGlobals.MemoryDataKey];
           for (int i = 0; i < memdatas.Count; i++)
           {
               memdatas[i].ResultText = this.ComputePagescope(memdatas[i],
                                                         itco, pf, ref _dict_Computed, bibTableAccessor);
           }

           return true;
       }

       /// <summary>
       /// 公共页码处理方法
       /// </summary>
       /// <param name="memData"></param>
       /// <param name="itco"></param>
       /// <param name="pf"></param>
       /// <param name="_dict_Computed"></param>
       /// <returns></returns>
       private String ComputePagescope(MemoryData memData,
           InTextCodedOrder itco, PageFormat pf,
           ref Dictionary<Guid, String> _dict_Computed, BibTableAccessor bibTableAccessor)
       {

           // Results are cached per field ID, so each field's text is built once for a given
           // dictionary.
           if (_dict_Computed.ContainsKey(memData.FieldID))
           {
               return _dict_Computed[memData.FieldID];
           }

           List<MemoryData> tempMemoryDatas = WpsGlobals.MemoryDataProcessor.GetMemoryDataReocrd(WpsGlobals.MemoryDataKey, memData.FieldID);

           // A field with no records yields empty text, and that empty text is not cached.
           if (tempMemoryDatas.Count == 0)
           {
               return string.Empty;
           }

           // Sorting by order within the field makes the logic-ID list follow the citation order
           // before it is arranged by the coded-order settings.
           tempMemoryDatas.Sort(new WpsMemoryDataProcessor.MemoryDataBOrderInFieldIDSorter());

           List<int> blogicIds = new List<int>();
           for (int i = 0; i < tempMemoryDatas.Count; i++)
           {
               blogicIds.Add(tempMemoryDatas[i].BLogicID);
           }

           FieldProcesser fp = new FieldProcesser();
           WpsCorrectIntextBibId cib = new WpsCorrectIntextBibId();
           string fieldResult = cib.OrderedArrangementBibLogicId(blogicIds, itco);

           #region 单文献时 处理页码信息
           // Page scope is added only for a single-citation field whose record asks for it, after
           // PageProcess formats it for the page format.
           if (tempMemoryDatas.Count == 1 && tempMemoryDatas[0].IsShowPageScope)
           {
               Bibliography bi = bibTableAccessor.GetBibById(WpsGlobals.MemoryDataKey, tempMemoryDatas[0].BibliographyID);
               string pageScope = bi.PageScope;
               fp.PageProcess(pf, ref pageScope);
               fieldResult += pageScope;
           }
           #endregion

           _dict_Computed.Add(memData.FieldID, fieldResult);
           return fieldResult;

       }

       /// <summary>
       /// Same author–year generation, but each field is written through the footnote display-text
       /// update.
       /// </summary>
       public void GenerateInTextAYDispTextFootNote(string documentName, Journal journal, BibTableAccessor accessor, bool isUseDoubleLanguage)
       {

           GenerateInTextAYDispText(documentName, journal, accessor, isUseDoubleLanguage, (string fieldCode, string dispText, bool isSuperScript) => { return ProcessorField.UpdateForFootNoteDispText(fieldCode, dispText, isSuperScript); });
       }
    }
  
}
