/*
 * Finds and reads the add-in's fields in a WPS document. It classifies fields by their add-in code
 * text and finds the citation field at or next to the cursor. It maps a cursor inside the rendered
 * reference list back to a paragraph index, then to a Bibliography and the field that cites it;
 * the list is the bibliography field's result in endnote mode, or a footnote in footnote mode. It
 * can also rewrite one field's records in the shared memory cache. All state comes from
 * WpsGlobals: the active document, plus dictionaries keyed by WpsGlobals.MemoryDataKey for
 * bibliographies, journal styles, cached MemoryData and fields. Positions are character offsets,
 * and Fields collections are 1-based, so Fields[1] is the first field in a range and Fields[Count]
 * the last.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Word = Microsoft.Office.Interop.Word;
using EvleVo.KMS.Clients.Model;
using System.Xml.Serialization;
using Ixririo.EvleVo.Model.RefStyle;
using EvleVo.KMS.Clients.Resources;
using Microsoft.Office.Interop.Word;
using MSApp = Microsoft.Office.Interop.Word.Application;
using Ixririo.EvleVo.Model;
using Bibliography = EvleVo.KMS.Clients.Model.Bibliography;
using Field = Microsoft.Office.Interop.Word.Field;
using Journal = Ixririo.EvleVo.Model.RefStyle.Journal;

namespace EvleVo.KMS.Clients.OfficeAddin
{
    /// <summary>
    /// wps中处理域代码的类
    /// </summary>
    class WpsFieldProcess
    {
        #region 域判断
        /// <summary>
        /// 是否为EvleVo域
        /// </summary>
        /// <param name="fieldObj"></param>
        /// <returns></returns>
        public static bool IsEvleVoField(ref Field fieldObj)
        {
            // Matches by substring, so any add-in field whose code contains "ADDIN EvleVo.Ref."
            // counts, whatever text follows it.
            return fieldObj.Type == WdFieldType.wdFieldAddin && fieldObj.Code.Text.Contains("ADDIN EvleVo.Ref.");
        }

        /// <summary>
        /// Substring test, so any add-in field whose code contains "ADDIN EvleVo.Proofread"
        /// matches, whatever follows it.
        /// </summary>
        public static bool IsEvleVoProoreadField(ref Field fieldObj)
        {
            return fieldObj.Type == WdFieldType.wdFieldAddin && fieldObj.Code.Text.Contains("ADDIN EvleVo.Proofread");
        }

        /// <summary>
        /// Substring test as well: any add-in code that contains "ADDIN EvleVo.Bib", including
        /// longer codes that start with it, counts as the bibliography field.
        /// </summary>
        public static bool IsEvleVoBibField(ref Field fieldObj)
        {
            return fieldObj.Type == WdFieldType.wdFieldAddin && fieldObj.Code.Text.Contains("ADDIN EvleVo.Bib");
        }

        /// <summary>
        /// GoTo with wdGoToField, wdGoToFirst and the code as the Name jumps to the first matching
        /// field. The returned range is then stretched to the end of the document and its first
        /// field is taken. The method returns false when GoTo gives null or the stretched range
        /// holds no fields.
        /// </summary>
        public static bool GetFieldByCode(string fieldCode, ref Field field)
        {
            object start = WdGoToItem.wdGoToField;
            object end = WdGoToDirection.wdGoToFirst;
            object name = fieldCode;
            object destPageNumber = Missing.Value;
            Word.Range rg = WpsGlobals.WordApplication.ActiveDocument.GoTo(ref start, ref end, ref destPageNumber, ref name);
            if (rg == null) return false;
            rg.SetRange(rg.Start, WpsGlobals.WordApplication.ActiveDocument.Content.End);
            if (rg.Fields.Count == 0) return false;
            field = rg.Fields[1];
            return field != null;
        }
        /// <summary>
        /// 判断光标是否在文献引用域内
        /// </summary>
        /// <param name="start">光标起始位置</param>
        /// <param name="end">光标结束位置</param>
        /// <param name="fieldCode">光标所在的ref域的fieldCode</param>
        /// <returns></returns>
        public static bool JudgeCursorIsInNFDomain(int start, int end, ref string fieldCode)
        {
            // Uses IsEvleVoField as the default check, so only citation fields are reported.
            return JudgeCursorIsInNFDomain(start, end, ref fieldCode, (ref Field fd_Field) => IsEvleVoField(ref fd_Field));
        }
        /// <summary>
        /// There are two passes and then a fallback. Pass one searches forward from start and takes
        /// the first field. It accepts that field when end lies inside its code or result span, or
        /// exactly one character outside it. Example: code 100..120 with end 99 matches through
        /// Code.Start - 1 == end, and end 110 matches through 121 &gt; 110 &amp;&amp; 99 &lt; 110.
        /// index and index2 keep the field counts of the two passes for the fallback.
        /// </summary>
        public static bool JudgeCursorIsInNFDomain(int start, int end, ref string fieldCode, WpsValidateNFField validate)
        {
            Range rgFind = null;
            Field field = null;
            /*
            * 此处为什么要这么做呢
            * 一段文献引用+(domain)，当在(domain)前后点击，两边是能到达同样的地方，
            * 但Find先后范围如果是从0开始的话，则会读取到两个field， 所以为了考虑此情况，故采用这种先后的方式。
            */
            //从光标起始位置到文档末尾
            object startSelect = start;
            object endSelect = WpsGlobals.ActiveDocument.Content.End;
            int index = 0;
            int index2 = 0;
            int decrement = 0;
            int data = 0;
            rgFind = WpsGlobals.ActiveDocument.Range(ref startSelect, ref endSelect);
            if (rgFind.Fields.Count > 0)
            {
                var isZh_CN = false;
                //基于两端情况，重新计算index，让index指向相应的data
                index = rgFind.Fields.Count;
                field = rgFind.Fields[1];
                //如果第一个域是可分拆域，并且如果后面还有一个域，则认为是可分拆再分拆后的域，需要继续寻找。
                if (field.Code.Text.Contains("ADDIN EvleVo.PublicStore") && rgFind.Fields.Count > 1 && (field.Code.Start == end || field.Code.Start - 1 == end || field.Result.Start == end || field.Result.Start - 1 == end))
                { field = rgFind.Fields[2]; decrement = end + rgFind.Fields[1].Code.End - rgFind.Fields[1].Code.Start + 3; isZh_CN = true; }
                //分析域的域代码是否为NF3.0的域代码
                if (validate(ref field))
                {
                    if (isZh_CN)
                    {
                        if (field.Code.Start - 1 == decrement || field.Code.End + 1 == decrement ||
                           (field.Code.End + 1 > decrement && field.Code.Start - 1 < decrement) ||
                           field.Result.Start - 1 == decrement || field.Result.End + 1 == decrement ||
                           (field.Result.End + 1 > decrement && field.Result.Start - 1 < decrement))
                        {
                            fieldCode = field.Code.Text;
                            return true;
                        }
                    }
                    else if (field.Code.Start - 1 == end || field.Code.End + 1 == end ||
                       (field.Code.End + 1 > end && field.Code.Start - 1 < end) ||
                       field.Result.Start - 1 == end || field.Result.End + 1 == end ||
                       (field.Result.End + 1 > end && field.Result.Start - 1 < end))
                    {
                        fieldCode = field.Code.Text;
                        return true;
                    }
                }
            }
            //从文档开始到光标末尾
            startSelect = 0;
            endSelect = end;
            rgFind = WpsGlobals.ActiveDocument.Range(ref startSelect, ref endSelect);
            if (rgFind.Fields.Count > 0)
            {
                var isZh_CN = false;
                //基于两端情况，重新计算index，让index指向相应的data
                index2 = rgFind.Fields.Count;
                field = rgFind.Fields[rgFind.Fields.Count];
                //如果第一个域是可分拆域，并且如果后面还有一个域，则认为是可分拆再分拆后的域，需要继续寻找。
                if (field.Code.Text.Contains("ADDIN EvleVo.PublicStore") && rgFind.Fields.Count > 1 && (field.Code.End == start || field.Code.End + 1 == start || field.Result.End == start || field.Result.End + 1 == start))
                { field = rgFind.Fields[rgFind.Fields.Count - 1]; data = start - rgFind.Fields[rgFind.Fields.Count].Code.End + rgFind.Fields[rgFind.Fields.Count].Code.Start - 3; isZh_CN = true; }
                //分析域的域代码是否为NF3.0的域代码
                if (validate(ref field))
                {
                    if (isZh_CN)
                    {
                        if (field.Code.End + 1 == data || field.Result.End + 1 == data)
                        {
                            fieldCode = field.Code.Text;
                            return true;
                        }
                    }
                    else if (field.Code.End + 1 == start || field.Result.End + 1 == start)
                    {
                        fieldCode = field.Code.Text;
                        return true;
                    }
                }
            }

            // Fallback: with no match, a document holding more fields than the two counts added
            // together has a field spanning the cursor, Fields[index2 + 1]; its code is returned
            // only when validate accepts it.
            if (WpsGlobals.ActiveDocument.Fields.Count > index + index2)
            {
                field = WpsGlobals.ActiveDocument.Fields[index2 + 1];
                if (validate(ref field))
                { fieldCode = field.Code.Text; return true; }
            }
            return false;
        }

        /// <summary>
        /// Uses exact equality rather than a substring test. The loop never stops early, so the
        /// last matching field in the list is returned, or null if none matches.
        /// </summary>
        public Field GetFieldByCodeInFields(List<Field> fieldsList, string code)
        {
            Field field = null;
            foreach (Field f in fieldsList)
            {
                if (f.Code.Text.Equals(code))
                {
                    field = f;
                }
            }
            return field;
        }
        #endregion


        #region 根据光标位置和是否是尾注模式判断光标处的Field
        /// <summary>
        /// 获取光标位置的bib
        /// </summary>
        /// <param name="start"></param>
        /// <param name="end"></param>
        /// <param name="field"></param>
        /// <returns></returns>
        private static Bibliography GetBibliographyInFootNote(int start, int end, ref Field field)
        {
            // The field out-parameter is set to the footnote field even when no bibliography is
            // found. The candidate list follows the cached records whose FieldCode equals this
            // field's code, in cache order, and skips ids with no known bibliography. Code-order
            // styles reorder that list. The footnote paragraph index then selects an entry: a
            // cursor in the second paragraph gives "1", which selects bibList[1]. A missing key, a
            // bad index or a failed parse is swallowed, and the method returns null.
            Bibliography bibliography = null;
            Field footNoteField = GetFieldInReferenceListOfFootNote(start, end);
            field = footNoteField;
            if (footNoteField != null)
            {
                string foonotetIndex = GetIndexOfFootNote(WpsGlobals.ActiveDocument, footNoteField, start, ref end);
                if (!string.IsNullOrEmpty(foonotetIndex))
                {
                    try
                    {
                        List<Bibliography> orgBibList = WpsGlobals.BibTableAccessor._dictBibs[WpsGlobals.MemoryDataKey];
                        List<Bibliography> bibList = new List<Bibliography>();
                        //通过域代码获取引用的文献,遍历缓存当前域对应的文献列表
                        List<MemoryData> cache = WpsGlobals.DictMemoryData[WpsGlobals.MemoryDataKey].FindAll(m => { return m.FieldCode == footNoteField.Code.Text; });
                        if (cache != null)
                        {
                            foreach (var item in cache)
                            {
                                Bibliography bib = orgBibList.Find(b => { return b.BibliographyId == item.BibliographyID; });
                                if (bib != null)
                                {
                                    bibList.Add(bib);
                                }
                            }
                        }
                        //处理字体风格不为引用次序的情况
                        var journal = WpsGlobals.Journals[WpsGlobals.MemoryDataKey];
                        if (journal.General.RefSystem == ReferenceSystem.CodeOrder)
                        {
                            bibList = PublicMethod.GetOrderlyBibList(bibList, WpsGlobals.DictMemoryData[WpsGlobals.MemoryDataKey], journal);
                        }
                        bibliography = bibList[int.Parse(foonotetIndex)];
                    }
                    catch
                    { }
                }
            }
            return bibliography;
        }

        /// <summary>
        /// 脚注模式根据光标获取引用列表中的域
        /// </summary>
        /// <param name="start"></param>
        /// <param name="end"></param>
        /// <returns></returns>
        private static Field GetFieldInReferenceListOfFootNote(int start, int end)
        {
            // Works only while the cursor is in the footnote pane. Every document field whose
            // result holds at least one footnote is a candidate, and only its first footnote is
            // compared. A collapsed cursor matches when it sits one character before the footnote
            // range or inside it. A selection gets one character of slack at each end. The first
            // matching field wins, and any exception gives null.
            Field field = null;
            try
            {
                bool isInFootnotePanel = WordTools.IsCursorInFootnotePanel();
                if (isInFootnotePanel)
                {
                    // 获取Wrod文档中的所有引用域，这里会在Word的脚注中收集域
                    List<Field> refFieldsCollection = new List<Field>();
                    foreach (Field wordField in WpsGlobals.ActiveDocument.Fields)
                    {
                        if (wordField.Result.Footnotes.Count > 0)
                        {
                            refFieldsCollection.Add(wordField);
                        }
                    }
                    // 根据光标位置找到域
                    foreach (var refField in refFieldsCollection)
                    {
                        bool isInRange = false;
                        Word.Footnote footnote = refField.Result.Footnotes[1];
                        // 如果光标不是选中的类型
                        if (start == end)
                        {
                            if (start + 1 == footnote.Range.Start)
                            {
                                isInRange = true;
                            }
                            // 光标可能会在数字的第一位但是却在脚注中
                            else if (start >= footnote.Range.Start && end <= footnote.Range.End)
                            {
                                isInRange = true;
                            }
                        }
                        // 如果光标是选中的类型
                        else if (start + 1 >= footnote.Range.Start && end - 1 <= footnote.Range.End)
                        {
                            isInRange = true;
                        }

                        if (isInRange)
                        {
                            field = refField;
                            break;
                        }
                    }
                }
            }
            catch
            { }
            return field;
        }

        /// <summary>
        /// Chooses the lookup by WpsGlobals.IsFootNote.
        /// </summary>
        public static Field GetFieldInReferenceList(int start, int end)
        {
            if (WpsGlobals.IsFootNote)
            {
                return GetFieldInReferenceListOfFootNote(start, end);

            }
            return GetFieldInReferenceListOfEndNote(start, ref end);
        }

        /// <summary>
        /// Only footnote mode writes to field. In endnote mode the caller's field is left as it
        /// was.
        /// </summary>
        public static Bibliography GetBibliographyInReferenceList(int start, int end, ref Field field)
        {
            if (WpsGlobals.IsFootNote)
            {
                return GetBibliographyInFootNote(start, end, ref field);
            }
            return GetBibInReferenceListOfEndNote(start, ref end);
        }

        /// <summary>
        /// 获取光标位置的域(尾注)
        /// </summary>
        /// <param name="start"></param>
        /// <param name="end"></param>
        /// <returns></returns>
        private static Field GetFieldInReferenceListOfEndNote(int start, ref int end)
        {
            // Uses the first field whose code is exactly "ADDIN EvleVo.Bib", and only when the
            // cursor lies within that field's result. The paragraph index is treated as 1-based:
            // "0", the result's first paragraph, is skipped, and index n selects usingBibs[n - 1].
            // The cursor in the third paragraph gives "2", which selects usingBibs[1]. The
            // returned field is the first entry in WpsGlobals.Fields for the key whose parsed Data
            // lists that bibliography's id.
            Field field = null;
            Field bibField = null;
            //先找到文档里的bib域
            foreach (Field f in WpsGlobals.ActiveDocument.Fields)
            {
                if (f.Code.Text.Equals("ADDIN EvleVo.Bib"))
                {
                    bibField = f;
                    break;
                }
            }
            //如果光标在bib域里面再进一步分析
            if (bibField != null && start >= bibField.Result.Start && end <= bibField.Result.End)
            {
                //获取转换后的引用序号
                string index = RefFieldProcess(WpsGlobals.ActiveDocument, bibField, start, ref end);
                if (!String.IsNullOrEmpty(index))
                {
                    if (!index.Equals("0"))
                    {
                        try
                        {
                            List<Bibliography> orgBibList = WpsGlobals.BibTableAccessor._dictBibs[WpsGlobals.MemoryDataKey];
                            Journal refStyle = WpsGlobals.Journals[WpsGlobals.MemoryDataKey];
                            if (refStyle.General.RefSystem == ReferenceSystem.CodeOrder)
                            {
                                orgBibList = PublicMethod.GetOrderlyBibList(orgBibList, WpsGlobals.DictMemoryData[WpsGlobals.MemoryDataKey], refStyle);
                            }

                            List<Bibliography> usingBibs = PublicMethod.GetBibliographies(orgBibList);
                            Bibliography bib = usingBibs[int.Parse(index) - 1];
                            JsonParser journalStyleParser = new JsonParser();
                            FieldData fieldData = null;
                            foreach (Field f in WpsGlobals.Fields[WpsGlobals.MemoryDataKey])
                            {
                                fieldData = journalStyleParser.ParseToFieldData(f.Data);
                                if (fieldData != null && HasElement(fieldData.Bibliographys, bib.BibliographyId))
                                {
                                    field = f;
                                    break;
                                }
                            }
                        }
                        catch
                        {
                        }
                    }
                }
            }
            return field;
        }

        /// <summary>
        /// 获取光标位置的bib
        /// </summary>
        /// <param name="start"></param>
        /// <param name="end"></param>
        /// <returns></returns>
        private static Bibliography GetBibInReferenceListOfEndNote(int start, ref int end)
        {
            // Does the same bibliography-field lookup and indexing as
            // GetFieldInReferenceListOfEndNote, but returns the bibliography itself. It returns
            // null when the cursor is outside the list, in its first paragraph, or when any step
            // throws.
            Bibliography bib = null;
            Field bibField = null;
            //先找到文档里的bib域
            foreach (Field f in WpsGlobals.ActiveDocument.Fields)
            {
                if (f.Code.Text.Equals("ADDIN EvleVo.Bib"))
                {
                    bibField = f;
                    break;
                }
            }
            //如果光标在bib域里面再进一步分析
            if (bibField != null && start >= bibField.Result.Start && end <= bibField.Result.End)
            {
                //获取转换后的引用序号
                string index = RefFieldProcess(WpsGlobals.ActiveDocument, bibField, start, ref end);
                if (!String.IsNullOrEmpty(index))
                {
                    if (!index.Equals("0"))
                    {
                        try
                        {
                            List<Bibliography> orgBibList = WpsGlobals.BibTableAccessor._dictBibs[WpsGlobals.MemoryDataKey];

                            Journal refStyle = WpsGlobals.Journals[WpsGlobals.MemoryDataKey];
                            if (refStyle.General.RefSystem == ReferenceSystem.CodeOrder)
                            {
                                orgBibList = PublicMethod.GetOrderlyBibList(orgBibList, WpsGlobals.DictMemoryData[WpsGlobals.MemoryDataKey], refStyle);
                            }

                            List<Bibliography> usingBibs = PublicMethod.GetBibliographies(orgBibList);
                            bib = usingBibs[int.Parse(index) - 1];
                        }
                        catch
                        { }
                    }
                }
            }
            return bib;
        }

        /// <summary>
        /// Plain linear search by BibliographyId that stops at the first hit.
        /// </summary>
        private static bool HasElement(List<Bibliography> bibList, Guid bibId)
        {
            bool hasBibId = false;
            foreach (Bibliography bib in bibList)
            {
                if (bib.BibliographyId == bibId)
                {
                    hasBibId = true;
                    break;
                }
            }
            return hasBibId;
        }

        /// <summary>
        /// 获取光标在域结果中所处段落的序号
        /// </summary>
        /// <param name="doc"></param>
        /// <param name="field"></param>
        /// <param name="start"></param>
        /// <param name="end"></param>
        /// <returns></returns>
        private static string RefFieldProcess(Word.Document doc, Field field, int start, ref int end)
        {
            // Builds a range spanning only the field's result text, so paragraph numbering starts
            // at the first paragraph of the rendered list.
            object objRS2 = field.Result.Start;
            object objRE2 = field.Result.End;
            Range rng = doc.Range(ref objRS2, ref objRE2);
            return GetIndex(doc, rng, start, ref end);
        }

        /// <summary>
        /// 根据脚注的位置获取选中文献在脚注中的位置索引
        /// </summary>
        /// <param name="doc"></param>
        /// <param name="field"></param>
        /// <param name="start"></param>
        /// <param name="end"></param>
        /// <returns></returns>
        private static string GetIndexOfFootNote(Word.Document doc, Field field, int start, ref int end)
        {
            // Uses only the first footnote in the field's result.
            return GetIndex(doc, field.Result.Footnotes[1].Range, start, ref end);
        }

        /// <summary>
        /// Numbers the range's paragraphs from 0 and returns, as a string, the number of the first
        /// paragraph that fully contains start..end. It returns an empty string when none does, for
        /// example when a selection crosses a paragraph break, or when an exception occurs.
        /// </summary>
        private static string GetIndex(Word.Document doc, Range range, int start, ref int end)
        {
            string resultContent = string.Empty;
            try
            {
                //获取转换后的引用的段落范围
                List<KeyValuePair<string, KeyValuePair<int, int>>> paragraphRequencyList = new List<KeyValuePair<string, KeyValuePair<int, int>>>();
                int frequencyOfParagraph = 0;//序号从0开始计算
                //将上述各段范围加入集合中
                foreach (Word.Paragraph para in range.Paragraphs)
                {
                    KeyValuePair<int, int> rangePair = new KeyValuePair<int, int>(para.Range.Start, para.Range.End);
                    KeyValuePair<string, KeyValuePair<int, int>> pair = new KeyValuePair<string, KeyValuePair<int, int>>(frequencyOfParagraph.ToString(), rangePair);
                    paragraphRequencyList.Add(pair);
                    frequencyOfParagraph++;
                }
                {
                    int begin = 0;
                    int finish = 0;
                    //如果起始位置就是终止位置，则需要将终止位置+1，让获取到正确的index值
                    if (start == end)
                    {
                        // A collapsed cursor is widened by one character so it still fits inside a
                        // paragraph. Because end is passed by ref, the caller's end also grows by
                        // one. Example: paragraphs 200..240 and 240..290 with start = end = 250
                        // gives end 251, which falls in the second paragraph and returns "1".
                        end = end + 1;
                    }
                    //根据条件查找当前选中的文献位于转换后的第几条引用
                    foreach (KeyValuePair<string, KeyValuePair<int, int>> pair in paragraphRequencyList)
                    {
                        KeyValuePair<int, int> keyValuePair = pair.Value;
                        begin = keyValuePair.Key;
                        finish = pair.Value.Value;
                        if (start >= begin && end <= finish)
                        {
                            resultContent = pair.Key;
                            break;
                        }
                    }
                }
            }
            catch
            { }
            return resultContent;
        }
        #endregion

        #region 更新单个域


        /// <summary>
        /// 更新光标所在的域
        /// </summary>
        /// <param name="fieldData"></param>
        public static void UpdateField(FieldData fieldData)
        {
            // Holds the lock on the shared dictionary object, so this update is serialised only
            // with other code that locks the same object.
            lock (WpsGlobals.DictMemoryData)
            {
                MemoryDataProcessor memoryCacheProcessor = new MemoryDataProcessor();
                List<MemoryData> orgReocrdList = memoryCacheProcessor.GetMemoryDataReocrd(WpsGlobals.MemoryDataKey, fieldData.FieldID);
                //重写一份新的文献集合
                var newOrgReocrdList = new List<MemoryData>();
                var newBibs = new List<Bibliography>();
                //查重
                foreach (var bib in fieldData.Bibliographys)
                {
                    // List.Contains uses Equals, so whether duplicate bibliographies are dropped
                    // depends on how Bibliography defines equality.
                    if (!newBibs.Contains(bib))
                    {
                        newBibs.Add(bib);
                    }
                }
                //更新缓存中域对应的文献
                foreach (var record in orgReocrdList)
                {
                    // New records are built only for bibliographies that already had a record for
                    // this field. Each keeps its old ids, order and year, and takes FieldCode and
                    // FieldID from fieldData. A bibliography with no existing record gets none.
                    // Output follows the order of the old records.
                    foreach (Bibliography bib in newBibs)
                    {
                        if (record.BibliographyID == bib.BibliographyId)
                        {
                            MemoryData reord = new MemoryData();
                            reord.BibliographyID = bib.BibliographyId;
                            reord.BLogicID = record.BLogicID;
                            reord.BOrderInField = record.BOrderInField;
                            reord.BPhysicsID = record.BPhysicsID;
                            reord.CitationText = record.CitationText;
                            reord.FieldCode = fieldData.FieldCode;
                            reord.FieldID = fieldData.FieldID;
                            reord.FieldLogicID = record.FieldLogicID;
                            reord.IsFirstAppear = record.IsFirstAppear;
                            // If no ShowModel matches the bibliography, Find returns null and the
                            // next line throws. The exception leaves the cache unchanged, because
                            // removal only happens further down.
                            ShowModel showModel = fieldData.ShowModels.Find(showModel2 => bib.BibliographyId.Equals(showModel2.BibId));
                            reord.IsShowAuthor = showModel.IsShowAuthor;
                            reord.IsShowPageScope = showModel.IsShowPageScope;
                            reord.IsShowYear = showModel.IsShowYear;
                            reord.PublishYear = record.PublishYear;
                            reord.PublishYearDisplayText = record.PublishYearDisplayText;
                            newOrgReocrdList.Add(reord);
                        }
                    }
                }
                // Replaces only this field's records, keeping the other cached records of the document.
                List<MemoryData> allRecords;
                // If the key is missing or maps to null, the key is set to hold only this field's
                // new records.
                if (WpsGlobals.DictMemoryData.TryGetValue(WpsGlobals.MemoryDataKey, out allRecords) && allRecords != null)
                {
                    allRecords.RemoveAll(m => Equals(m.FieldID, fieldData.FieldID));
                    allRecords.AddRange(newOrgReocrdList);
                }
                else
                {
                    WpsGlobals.DictMemoryData[WpsGlobals.MemoryDataKey] = newOrgReocrdList;
                }
            }
        }
        #endregion

        #region 鼠标在Toolstrip、文献库、以及其他非编辑区的时候进行域分析，
        /// <summary>
        /// 选中的或者是光标所在前面域或者后面域是EvleVo或可分拆域
        /// </summary>
        /// <param name="fieldObj"></param>
        /// <returns></returns>
        public static Range AnalysisCurrentSelectionField(ref Field fieldObj)
        {
            // Tries three checks in order. The first uses a field inside the selection, unless its
            // result starts exactly at the selection start. The second searches forward and takes
            // the first field when its code starts one past the selection start, or when the
            // selection lies within its result. The third searches backward and takes the last
            // field only when its result ends one character before the selection start. The
            // returned range belongs to the last search run, so it is null when the first check
            // succeeds.
            object objStart = 0;
            object objEnd = 0;
            Range rgFind = null;
            //域在选中的范围内
            if (WpsGlobals.WordApplication.Selection.Fields.Count > 0)
            {
                fieldObj = WpsGlobals.WordApplication.Selection.Fields[1];
                if (!IsEvleVoField(ref fieldObj) || fieldObj.Result.Start == WpsGlobals.WordApplication.Selection.Start)
                { fieldObj = null; }
            }
            //域和选中范围不是一一对应的关系，在左端或者右端
            if (fieldObj == null)
            {
                objStart = WpsGlobals.WordApplication.Selection.Range.Start;
                objEnd = WpsGlobals.ActiveDocument.Content.End;
                rgFind = WpsGlobals.ActiveDocument.Range(ref objStart, ref objEnd);
                if (rgFind.Fields.Count > 0)
                {
                    fieldObj = rgFind.Fields[1];
                    //域中的Field.Range包含光标的范围
                    if (!IsEvleVoField(ref fieldObj) ||
                        fieldObj.Code.Start != WpsGlobals.WordApplication.Selection.Start + 1 &&
                    (WpsGlobals.WordApplication.Selection.Start < fieldObj.Result.Start ||
                    WpsGlobals.WordApplication.Selection.End > fieldObj.Result.End)
                        )
                    { fieldObj = null; }
                }
            }
            if (fieldObj == null)
            {
                objStart = 0;
                objEnd = WpsGlobals.WordApplication.Selection.Start;
                rgFind = WpsGlobals.ActiveDocument.Range(ref objStart, ref objEnd);
                if (rgFind.Fields.Count > 0)
                {
                    fieldObj = rgFind.Fields[rgFind.Fields.Count];
                    if (!IsEvleVoField(ref fieldObj) ||
                        fieldObj.Result.End != WpsGlobals.WordApplication.Selection.Start - 1)
                    { fieldObj = null; }
                }
            }
            return rgFind;
        }
        #endregion
    }

}
