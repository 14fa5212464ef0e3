/*
 * Classifies Word add-in fields by the text of their field code and maps a cursor or selection
 * position to a citation field, a bibliography entry or a field record. The cursor tests cut the
 * active document into a slice after the cursor and a slice before it, and check the field nearest
 * the cursor in each. The bibliography lookups find the list field, turn the position into a
 * paragraph index, and use that index in the bibliography list held in Globals under
 * Globals.MemoryDataKey. UpdateField rebuilds the memory records of one field inside
 * Globals.DictMemoryData while holding a lock on it. Every method reads the live active document
 * through Globals, so results follow the document's current state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

using Word = Microsoft.Office.Interop.Word;
using EvleVo.KMS.Clients.Model;
using Ixririo.EvleVo.Model.RefStyle;
using Ixririo.EvleVo.Model;

namespace EvleVo.KMS.Clients.OfficeAddin
{
    class FieldProcess
    {
        /// <summary>
        /// 是否为EvleVo域
        /// </summary>
        /// <param name="fieldObj">域对象</param>
        /// <returns>true为EvleVo的域，否则为false</returns>
        public static bool IsEvleVoField(ref Word.Field fieldObj)
        {
            // This is a substring test, so any add-in field whose code contains the marker passes.
            // Proofread and bibliography codes do not contain "Ref." and so fail here.
            if (fieldObj.Type == Word.WdFieldType.wdFieldAddin && fieldObj.Code.Text.Contains("ADDIN EvleVo.Ref."))
                return true;
            return false;
        }
 
        public static bool IsEvleVoProoreadField(ref Word.Field fieldObj)
        {
            // Same test as IsEvleVoField, with the proofread marker.
            if (fieldObj.Type == Word.WdFieldType.wdFieldAddin && fieldObj.Code.Text.Contains("ADDIN EvleVo.Proofread"))
                return true;
            return false;
        }
        public static bool IsEvleVoBibField(ref Word.Field fieldObj)
        {
            // Substring match, so a code with more text after "ADDIN EvleVo.Bib" also passes. The
            // list lookups below instead need the code to equal this text exactly.
            if (fieldObj.Type == Word.WdFieldType.wdFieldAddin && fieldObj.Code.Text.Contains("ADDIN EvleVo.Bib"))
                return true;
            return false;
        }

        /// <summary>
        /// 通过特性值在文档中找到对应的域
        /// </summary>
        /// <param name="fieldCode">特性值</param>
        /// <param name="field"> out 找到的域</param>
        /// <returns></returns>
        public static bool GetFieldByCode(string fieldCode, ref Word.Field @field)
        {
            // GoTo receives fieldCode as its Name argument and leaves Count missing, with
            // wdGoToFirst as the direction.
            object gotoItem = Word.WdGoToItem.wdGoToField;
            object direction = Word.WdGoToDirection.wdGoToFirst;  
            object destination = fieldCode;
            object unit = Missing.Value;

            //1、按照特性值到域的Code里面查找域
            Word.Range range = Globals.WordApplication.ActiveDocument.GoTo(ref gotoItem, ref direction, ref unit, ref destination);
            if (range == null)
                return false;

            //保险起见，将查找出来的域的范围搞大点
            range.SetRange(range.Start, Globals.WordApplication.ActiveDocument.Content.End);
            if (range.Fields.Count == 0)
                return false;

            // Word collections are 1-based, so index 1 is the first field in the widened range.
            @field = range.Fields[1];
            if (@field == null)
                return false;
            return true;
        }

        /// <summary>
        /// 判断光标是否在域上
        /// </summary>
        /// <param name="start">光标起始位置</param>
        /// <param name="end">光标结束位置</param>
        /// <returns></returns>
        public static bool JudgeCursorIsInNFDomain(int start, int end, ref string fieldCode)
        {
            // Uses IsEvleVoField as the validator, so only reference citation fields are
            // accepted, not proofread or bibliography fields.
            return JudgeCursorIsInNFDomain(start, end, ref fieldCode, delegate(ref Word.Field fd_Field)
            {
                return IsEvleVoField(ref fd_Field);
            });
        }
        
        /// <summary>
        /// 判断光标是否在域上
        /// </summary>
        /// <param name="start">光标起始位置</param>
        /// <param name="end">光标结束位置</param>
        /// <returns></returns>
        public static bool JudgeCursorIsInNFDomain(int start, int end, ref string fieldCode, ValidateNFField validate)
        {
            //取光标开始点到文档结尾的这段文本，然后分析这段文本是否包含域
            Word.Range evleVoRange = null;
            Word.Field field = null;
            int prePartModifyCount = 0;
            int nextPartModifyCount = 0;
            int adjustedStart = 0;
            int adjustedEnd = 0;

            //方案三：
            object rangeS = start;
            object rangeE = Globals.ActiveDocument.Content.End;
            evleVoRange = Globals.ActiveDocument.Range(ref rangeS, ref rangeE);
            if (evleVoRange.Fields.Count > 0)
            {
                bool isLinkNumberBefore = false;
                // The field counts of both slices are kept for the fallback check at the end,
                // which compares them with the document's total.
                prePartModifyCount = evleVoRange.Fields.Count;
                field = evleVoRange.Fields[1];

                //针对从插件跳出之后文献引文域前面又连续插入了一个链接序号域的情况
                if (field.Code.Text.Contains("ADDIN EvleVo.PublicStore"))
                {
                    // When the nearest field is a PublicStore field that touches end, or sits one
                    // position past it, the field after it is tested instead. end is moved past
                    // the skipped field by its code length plus 3. Example: end = 100 and the
                    // PublicStore code spans 101..121, so adjustedEnd = 100 + 20 + 3 = 123.
                    if (evleVoRange.Fields.Count > 1)
                    {
                        if (field.Code.Start == end || field.Code.Start - 1 == end
                            || field.Result.Start == end || field.Result.Start - 1 == end)
                        {
                            field = evleVoRange.Fields[2];
                            adjustedEnd = end + evleVoRange.Fields[1].Code.End - evleVoRange.Fields[1].Code.Start + 3;
                            isLinkNumberBefore = true;
                        }
                    }
                }
                // The delegate decides which kinds of field count. The overload above accepts only
                // reference fields.
                if (validate(ref field))
                {
                    if (isLinkNumberBefore)
                    {
                        // The same ±1 window as the non-adjusted case, measured from adjustedEnd.
                        if (field.Code.Start - 1 == adjustedEnd || field.Code.End + 1 == adjustedEnd
                            || (field.Code.End + 1 > adjustedEnd && field.Code.Start - 1 < adjustedEnd)
                            || (field.Result.Start - 1 == adjustedEnd
                            || field.Result.End + 1 == adjustedEnd || (field.Result.End + 1 > adjustedEnd && field.Result.Start - 1 < adjustedEnd)))
                        {
                            fieldCode = field.Code.Text;
                            return true;
                        }
                    }
                    else
                    {
                        //加1、减1：是为了在域的开始处和结尾出的光标情况仍然认为是在域上
                        if (field.Code.Start - 1 == end || field.Code.End + 1 == end
                            || (field.Code.End + 1 > end && field.Code.Start - 1 < end)
                            || (field.Result.Start - 1 == end
                            || field.Result.End + 1 == end || (field.Result.End + 1 > end && field.Result.Start - 1 < end)))
                        {
                            fieldCode = field.Code.Text;
                            return true;
                        }
                    }
                }
            }

            //方案四：
            rangeS = 0;
            rangeE = end;
            evleVoRange = Globals.ActiveDocument.Range(ref rangeS, ref rangeE);
            if (evleVoRange.Fields.Count > 0)
            {
                bool isLinkNumberAfter = false;
                nextPartModifyCount = evleVoRange.Fields.Count;
                field = evleVoRange.Fields[evleVoRange.Fields.Count];

                //针对从插件跳出之后文献引文域前面又连续插入了一个链接序号域的情况
                if (field.Code.Text.Contains("ADDIN EvleVo.PublicStore"))
                {
                    if (evleVoRange.Fields.Count > 1)
                    {
                        // Mirror of the first slice: a PublicStore field ending at start or one
                        // before it is skipped in favour of the field before it. Example: start =
                        // 130 and the code spans 105..125, so adjustedStart = 130 − 125 + 105 − 3
                        // = 107.
                        if (field.Code.End == start || field.Code.End + 1 == start
                            || field.Result.End == start || field.Result.End + 1 == start)
                        {
                            field = evleVoRange.Fields[evleVoRange.Fields.Count - 1];
                            adjustedStart = start - evleVoRange.Fields[evleVoRange.Fields.Count].Code.End
                                + evleVoRange.Fields[evleVoRange.Fields.Count].Code.Start - 3;
                            isLinkNumberAfter = true;
                        }
                    }
                }
                if (validate(ref field))
                {
                    if (isLinkNumberAfter)
                    {
                        // This slice only accepts a field whose code or result ends exactly one
                        // position before the cursor. It makes no containment test.
                        if (
                            (field.Code.End + 1 == adjustedStart)
                            || (field.Result.End + 1 == adjustedStart))
                        {
                            fieldCode = field.Code.Text;
                            return true;
                        }
                    }
                    else
                    {
                        //加1、减1：是为了在域的开始处和结尾出的光标情况仍然认为是在域上
                        if (
                            (field.Code.End + 1 == start)
                            || (field.Result.End + 1 == start))
                        {
                            fieldCode = field.Code.Text;
                            return true;
                        }
                    }
                }
            }

            // If the whole document holds more fields than the two slices counted together, a
            // field straddles the cursor and was missed by both slices. The field right after the
            // ones counted back from end is then taken if it passes validation. When neither slice
            // held fields, both counts stay 0 and this is field 1.
            if (Globals.ActiveDocument.Fields.Count > prePartModifyCount + nextPartModifyCount)
            {
                field = Globals.ActiveDocument.Fields[nextPartModifyCount + 1];
                if (validate(ref field))
                {
                    fieldCode = field.Code.Text;
                    return true;
                }
            }

            // fieldCode is left unchanged when no field matches.
            return false;
        }

        /// <summary>
        /// 获取在参考文献列表上的域
        /// </summary>
        /// <param name="start"></param>
        /// <param name="end"></param>
        /// <returns></returns>
        public static Word.Field GetFieldInReferenceList(int start, int end)
        {
            Word.Field fieldRes = null;
            Word.Field refListField = null;
            foreach (Word.Field field in Globals.ActiveDocument.Fields)
            {
                // Only a field whose code text is exactly this string is taken as the bibliography
                // list, unlike the substring test in IsEvleVoBibField. The first such field
                // wins.
                if (field.Code.Text.Equals("ADDIN EvleVo.Bib"))
                {
                    refListField = field;
                    break;
                }
            }
            // The given span must lie inside the list field's result. Otherwise no lookup is made.
            if (refListField == null ||
                 !(start >= refListField.Result.Start && end <= refListField.Result.End))//保证start到end的区间需要在文献列表中
            {
                return fieldRes;
            }

            // refPos is the 0-based paragraph index inside the list, as text. Empty and "0" are
            // treated as no hit.
            string refPos = RefFieldProcess(Globals.ActiveDocument, refListField, start, ref end);
            if (string.IsNullOrEmpty(refPos) || refPos.Equals("0"))
            {
                return fieldRes;
            }

            try
            {
                // Any exception in this block, such as a missing dictionary key, an index past the
                // list or a bad parse, leaves the result null.
                List<Bibliography> bibs = Globals.BibTableAccessor._dictBibs[Globals.MemoryDataKey];
                Journal journalStyle = Globals.Journals[Globals.MemoryDataKey];
                // For ReferenceSystem.na, the bibliography list is reordered using the document's
                // memory records before the final list is built.
                if (journalStyle.General.RefSystem == ReferenceSystem.na)
                {
                    List<MemoryData> memoryDataList = Globals.DictMemoryData[Globals.MemoryDataKey];
                    bibs = PublicMethod.GetOrderlyBibList(bibs, memoryDataList, journalStyle);
                }
                bibs = PublicMethod.GetBibliographies(bibs);
                // Paragraph index n maps to entry n−1. Example: a cursor in the third paragraph
                // gives refPos "2" and selects bibs[1].
                Bibliography bib = bibs[int.Parse(refPos) - 1];
                JsonParser parser = new JsonParser();
                FieldData fieldData = null;
                // The cached fields for this key are scanned in order. Each field's Data is
                // parsed, and the first field whose bibliography list holds the chosen entry's id
                // is returned.
                foreach (Word.Field field in Globals.Fields[Globals.MemoryDataKey])
                {
                    fieldData = parser.ParseToFieldData(field.Data);
                    if (fieldData != null && HasElement(fieldData.Bibliographys, bib.BibliographyId))
                    {
                        fieldRes = field;
                        break;
                    }
                }
            }
            catch { }

            return fieldRes;
        }

        /// <summary>
        /// Linear scan by BibliographyId that stops at the first match. An empty list gives false,
        /// and a null list throws inside foreach.
        /// </summary>
        private static bool HasElement(List<Bibliography> bibList, Guid bibId)
        {
            bool flag = false;
            foreach (Bibliography bib in bibList)
            {
                if (bib.BibliographyId == bibId)
                {
                    flag = true;
                    break;
                }
            }
            return flag;
        }

        /// <summary>
        /// 获取在参考文献列表上的引文域所对应的文献
        /// </summary>
        /// <param name="start"></param>
        /// <param name="end"></param>
        /// <returns></returns>
        public static Bibliography GetBibliographyInReferenceList(int start, int end)
        {
            Bibliography bibRes = null;
            Word.Field refListField = null;
            foreach (Word.Field field in Globals.ActiveDocument.Fields)
            {
                if (field.Code.Text.Equals("ADDIN EvleVo.Bib"))
                {
                    refListField = field;
                    break;
                }
            }
            if (refListField == null ||
                 !(start >= refListField.Result.Start && end <= refListField.Result.End))//保证start到end的区间需要在文献列表中
            {
                return bibRes;
            }

            string refPos = RefFieldProcess(Globals.ActiveDocument, refListField, start, ref end);
            if (string.IsNullOrEmpty(refPos) || refPos.Equals("0"))
            {
                return bibRes;
            }

            try
            {
                List<Bibliography> bibs = Globals.BibTableAccessor._dictBibs[Globals.MemoryDataKey];
                Journal journalStyle = Globals.Journals[Globals.MemoryDataKey];
                if (journalStyle.General.RefSystem == ReferenceSystem.na)
                {
                    List<MemoryData> memoryDataList = Globals.DictMemoryData[Globals.MemoryDataKey];
                    bibs = PublicMethod.GetOrderlyBibList(bibs, memoryDataList, journalStyle);
                }
                bibs = PublicMethod.GetBibliographies(bibs);
                bibRes = bibs[int.Parse(refPos) - 1];
            }
            catch { }

            return bibRes;
        }

        /// <summary>
        /// 解析参考文献域，初始化段落Range的ID和Start
        /// </summary>
        /// <param name="doc"></param>
        /// <param name="field"></param>
        /// <param name="start"></param>
        /// <param name="end"></param>
        private static string RefFieldProcess(Word.Document doc, Word.Field field, int start, ref int end)
        {
            string res = string.Empty;

            try
            {
                List<KeyValuePair<string, KeyValuePair<int, int>>> paraRangeList = new List<KeyValuePair<string, KeyValuePair<int, int>>>();
                Word.Range fieldRang = null;
                object rangeS = field.Result.Start;
                object rangeE = field.Result.End;
                fieldRang = doc.Range(ref rangeS, ref rangeE);
                int i = 0;
                foreach (Word.Paragraph para in fieldRang.Paragraphs)
                {
                    KeyValuePair<int, int> paraRange = new KeyValuePair<int, int>(para.Range.Start, para.Range.End);
                    KeyValuePair<string, KeyValuePair<int, int>> paraRangeWithIndex = new KeyValuePair<string, KeyValuePair<int, int>>(i.ToString(), paraRange);
                    paraRangeList.Add(paraRangeWithIndex);
                    i++;
                }
                int paraRangeStart = 0;
                int paraRangeEnd = 0;
                // A collapsed selection is widened by one so it still has to fit inside a
                // paragraph. Example: start = end = 200 and a paragraph spanning 180..210 gives
                // end 201 ≤ 210, a hit. The caller's end changes as well, because end is passed by
                // ref.
                if (start == end)
                {
                    end = end + 1;
                }
                foreach (KeyValuePair<string, KeyValuePair<int, int>> pair in paraRangeList)
                {
                    KeyValuePair<int, int> value = pair.Value;
                    paraRangeStart = value.Key;
                    paraRangeEnd = pair.Value.Value;
                    if (start >= paraRangeStart && end <= paraRangeEnd)
                    {
                        res = pair.Key;
                        break;
                    }
                }
            }
            catch { }

            return res;
        }

        public static void UpdateField(FieldData fieldData)
        {
            // The lock only serializes against other code that locks the same dictionary object.
            lock (Globals.DictMemoryData)
            {
                MemoryDataProcessor memProcess = new MemoryDataProcessor();
                // Earlier records stored for this field's id. They supply every value not taken
                // from fieldData.
                List<MemoryData> oldDataList = memProcess.GetMemoryDataReocrd(Globals.MemoryDataKey, fieldData.FieldID);
                List<MemoryData> newDataList = new List<MemoryData>();

                // Repeats are dropped using List.Contains, so each bibliography pairs with an old
                // record at most once per loop.
                List<Bibliography> bibList = new List<Bibliography>();
                foreach (Bibliography bib in fieldData.Bibliographys)
                {
                    if (!bibList.Contains(bib))
                    {
                        bibList.Add(bib);
                    }
                }
                // A new record is made for each old record whose bibliography is still in the
                // field. Old records for removed bibliographies are dropped, and a bibliography
                // with no old record gets no record. The output keeps the order of the old
                // records.
                foreach (MemoryData oldData in oldDataList)
                {
                    foreach (Bibliography bib in bibList)
                    {
                        if (oldData.BibliographyID == bib.BibliographyId)
                        {
                            MemoryData newData = new MemoryData();
                            newData.BibliographyID = bib.BibliographyId;
                            newData.BLogicID = oldData.BLogicID;
                            newData.BOrderInField = oldData.BOrderInField;
                            newData.BPhysicsID = oldData.BPhysicsID;
                            newData.CitationText = oldData.CitationText;
                            newData.FieldCode = fieldData.FieldCode;
                            newData.FieldID = fieldData.FieldID;
                            newData.FieldLogicID = oldData.FieldLogicID;
                            newData.IsFirstAppear = oldData.IsFirstAppear;
                            // Each kept bibliography needs a ShowModel whose BibId equals its id,
                            // because Find returns null when there is none.
                            ShowModel showModel= fieldData.ShowModels.Find(st => bib.BibliographyId.Equals(st.BibId));
                            newData.IsShowAuthor = showModel.IsShowAuthor;
                            newData.IsShowPageScope = showModel.IsShowPageScope;
                            newData.IsShowYear = showModel.IsShowYear;
                            newData.PublishYear = oldData.PublishYear;
                            newData.PublishYearDisplayText = oldData.PublishYearDisplayText;
                            newDataList.Add(newData);
                        }
                    }
                }

                // The records of this field replace its earlier records in the document's list, at
                // the same position; the list is created when the key is absent.
                if (!Globals.DictMemoryData.ContainsKey(Globals.MemoryDataKey))
                {
                    Globals.DictMemoryData.Add(Globals.MemoryDataKey, newDataList);
                }
                else
                {
                    List<MemoryData> storedList = Globals.DictMemoryData[Globals.MemoryDataKey];
                    int pos = storedList.FindIndex(m => fieldData.FieldID.Equals(m.FieldID));
                    storedList.RemoveAll(m => fieldData.FieldID.Equals(m.FieldID));
                    // Example: the stored list is [A1, B1, B2, C1] and this field is B. pos is 1,
                    // removal leaves [A1, C1], and the new B records are inserted at index 1. When
                    // the field had no records, pos is −1 and they are appended.
                    storedList.InsertRange(pos < 0 ? storedList.Count : pos, newDataList);
                }
            }
        }

        /// <summary>
        /// 获取当前选择区间的域对象，如果不到EvleVo的域，返回null
        /// </summary>
        /// <param name="fieldObj">out 域对象</param>
        /// <returns></returns>
        public static Word.Range AnalysisCurrentSelectionField(ref Word.Field fieldObj)
        {
            object range_start = 0;
            object range_end = 0;

            Word.Range fieldTmpRange = null;

            //1、对选中文本进行域分析，看是否含有域；
            if (Globals.WordApplication.Selection.Fields.Count > 0)
            {
                //但对选中的文本，只取第一个域
                fieldObj = Globals.WordApplication.Selection.Fields[1];
                // Only the first field in the selection is checked. It is rejected if it is not a
                // reference field or if its result starts exactly at the selection start.
                if (!IsEvleVoField(ref fieldObj) || fieldObj.Result.Start == Globals.WordApplication.Selection.Start)
                {
                    fieldObj = null;
                }
            }

            //2、如果没有获取到域，则分析选取之后的全文内容，看光标后面是否含有域；
            if (fieldObj == null)
            {
                range_start = Globals.WordApplication.Selection.Range.Start;
                range_end = Globals.ActiveDocument.Content.End;
                fieldTmpRange = Globals.ActiveDocument.Range(ref range_start, ref range_end); ;
                if (fieldTmpRange.Fields.Count > 0)
                {
                    fieldObj = fieldTmpRange.Fields[1];
                    // The first field after the selection start is kept if it is a reference field
                    // and either its code starts one position past the selection start or the
                    // selection lies within its result.
                    if (!IsEvleVoField(ref fieldObj) 
                        || (fieldObj.Code.Start != Globals.WordApplication.Selection.Start + 1 
                        && (Globals.WordApplication.Selection.Start < fieldObj.Result.Start 
                        || Globals.WordApplication.Selection.End > fieldObj.Result.End)))
                    {
                        fieldObj = null;
                    }
                }
            }

            //3、如果还没找到域，则分析选取之前的全文内容，看光标前面是否含有域；
            if (fieldObj == null)
            {
                range_start = 0;
                range_end = Globals.WordApplication.Selection.Start;
                fieldTmpRange = Globals.ActiveDocument.Range(ref range_start, ref range_end); ;
                if (fieldTmpRange.Fields.Count > 0)
                {
                    fieldObj = fieldTmpRange.Fields[fieldTmpRange.Fields.Count];
                    // The last field before the selection is kept only if it is a reference field
                    // whose result ends one position before the selection start.
                    if (!IsEvleVoField(ref fieldObj)
                        || fieldObj.Result.End != Globals.WordApplication.Selection.Start - 1)
                    {
                        fieldObj = null;
                    }
                }
            }
            return fieldTmpRange;
        }

        /// <summary>
        /// Exact code-text match with no early exit, so the last matching field in the list wins.
        /// Returns null when none matches.
        /// </summary>
        public Word.Field GetFieldByCodeInFields(List<Word.Field> fieldsList, string code)
        {
            Word.Field field = null;
            foreach (Word.Field field_ in fieldsList)
            {
                if (field_.Code.Text.Equals(code))
                {
                    field = field_;
                }
            }
            return field;
        }




    }
}
