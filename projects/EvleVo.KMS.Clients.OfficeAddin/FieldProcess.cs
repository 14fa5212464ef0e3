/*
 * Finds the add-in's Word fields around a cursor or selection, and maps positions inside a
 * reference list back to bibliography records. A field counts as the add-in's when it is an add-in
 * field type and its code contains a text marker. Cursor lookups scan the range after the position
 * and the range before it, and treat a neighbouring field with the PublicStore marker specially.
 * Reference-list lookups find the paragraph holding the position inside either the Bib list field
 * or a citation's footnote. They use that paragraph's 0-based index into the bibliography list for
 * Globals.MemoryDataKey, reordered when the journal uses code order. UpdateField rewrites one
 * field's in-memory records under a lock on Globals.DictMemoryData.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Office.Interop.Word;
using System.Reflection;
using EvleVo.KMS.Clients.Model;

namespace EvleVo.KMS.Clients.OfficeAddin
{
    /// <summary>
    /// 域处理类
    /// </summary>
    class FieldProcess
    {
        public static bool IsEvleVoField(ref Microsoft.Office.Interop.Word.Field fieldObj)
        {
            // The marker may appear anywhere in the code text, not only at its start.
            return fieldObj.Type == WdFieldType.wdFieldAddin && fieldObj.Code.Text.Contains("ADDIN EvleVo.Ref.");
        }

        public static bool IsEvleVoProoreadField(ref Microsoft.Office.Interop.Word.Field fieldObj)
        {
            return fieldObj.Type == WdFieldType.wdFieldAddin && fieldObj.Code.Text.Contains("ADDIN EvleVo.Proofread");
        }

        public static bool IsEvleVoBibField(ref Microsoft.Office.Interop.Word.Field fieldObj)
        {
            // This matches by containment, whereas the end-list lookups below require the code to
            // equal the Bib marker exactly.
            return fieldObj.Type == WdFieldType.wdFieldAddin && fieldObj.Code.Text.Contains("ADDIN EvleVo.Bib");
        }

        /// <summary>
        /// 根据域代码获取域
        /// </summary>
        /// <param name="fieldCode"></param>
        public static bool GetFieldByCode(string fieldCode, ref Microsoft.Office.Interop.Word.Field field)
        {
            // The locals are passed in order to Document.GoTo's What, Which, Count and Name
            // parameters, so the field code is the name looked for and Missing leaves the count at
            // its default.
            object These = WdGoToItem.wdGoToField;
            object What = WdGoToDirection.wdGoToFirst;
            object Which = fieldCode;
            object Count = Missing.Value;
            Range tmpRange = Globals.WordApplication.ActiveDocument.GoTo(ref These, ref What, ref Count, ref Which);

            if (tmpRange == null)
                return false;

            // The range is widened to the end of the document so its Fields collection reaches the
            // field at the GoTo position. Word collections are 1-based, so Fields[1] is the first
            // field from there onward.
            tmpRange.SetRange(tmpRange.Start, Globals.WordApplication.ActiveDocument.Content.End);
            if (tmpRange.Fields.Count == 0)
                return false;

            field = tmpRange.Fields[1];
            return field == null ? false : true;
        }

        /// <summary>
        /// 判断光标位置是否处于组件域内部
        /// </summary>
        /// <param name="start">当前选区开始位置</param>
        /// <param name="end">当前选区结束位置</param>
        /// <param name="fieldCode">返回组件域的Code值</param>
        /// <returns></returns>
        public static bool JudgeCursorIsInNFDomain(int start, int end, ref string fieldCode)
        {
            // The default validator accepts only fields that IsEvleVoField accepts.
            return JudgeCursorIsInNFDomain(start, end, ref fieldCode, defaultValidate);
        }

        /// <summary>
        /// 判断光标位置是否处于组件域内部
        /// </summary>
        /// <param name="start"></param>
        /// <param name="end"></param>
        /// <param name="fieldCode"></param>
        /// <param name="validate"></param>
        /// <returns></returns>
        public static bool JudgeCursorIsInNFDomain(int start, int end, ref string fieldCode, ValidateNFField validate)
        {
            // Up to three checks run in order: the first field from start onward, the last field
            // before end, and a field that spans the position. fieldCode is written only when a
            // field passes validate and the position test. The +1/-1 offsets let the cursor sit
            // one character outside a field's code or result and still count as inside.
            Range fieldRange = null;
            Field field = null;

            // i and j keep the field counts of the forward and backward ranges for the spanning
            // check at the end.
            int i = 0, j = 0;
            int startNew = 0;
            int endNew = 0;

            #region 第一部分：(Start,End)

            object startTmp = start;
            object endTmp = Globals.ActiveDocument.Content.End; ;

            fieldRange = Globals.ActiveDocument.Range(ref startTmp, ref endTmp);

            if (fieldRange.Fields.Count > 0)
            {
                bool isPublicStore = false;
                i = fieldRange.Fields.Count;

                field = fieldRange.Fields[1];
                // When the first field is a PublicStore field touching end, the test moves to the
                // next field and shifts the position past the PublicStore code. Example: end 100
                // and a PublicStore code from 101 to 121 give startNew = 100 + (121 - 101) + 3 =
                // 123.
                if (field.Code.Text.Contains("ADDIN EvleVo.PublicStore"))
                {
                    if (fieldRange.Fields.Count > 1)
                    {
                        if ((field.Code.Start == end) || (field.Code.Start - 1 == end) ||
                        (field.Result.Start == end) || (field.Result.Start - 1 == end))
                        {
                            field = fieldRange.Fields[2];
                            startNew = end + fieldRange.Fields[1].Code.End - fieldRange.Fields[1].Code.Start + 3;
                            isPublicStore = true;
                        }
                    }
                }

                if (validate(ref field))
                {
                    if (isPublicStore)
                    {
                        // The position counts as inside when it is one past either edge of the
                        // code or the result, or lies strictly between those widened edges.
                        if ((field.Code.Start - 1 == startNew) || (field.Code.End + 1 == startNew) || (field.Code.End + 1 > startNew && field.Code.Start - 1 < startNew) ||
                            (field.Result.Start - 1 == startNew) || (field.Result.End + 1 == startNew) || (field.Result.End + 1 > startNew && field.Result.Start - 1 < startNew))
                        {
                            fieldCode = field.Code.Text;
                            return true;
                        }
                    }
                    else
                    {
                        if ((field.Code.Start - 1 == end) || (field.Code.End + 1 == end) || (field.Code.End + 1 > end && field.Code.Start - 1 < end) ||
                            (field.Result.Start - 1 == end) || (field.Result.End + 1 == end) || (field.Result.End + 1 > end && field.Result.Start - 1 < end))
                        {
                            fieldCode = field.Code.Text;
                            return true;
                        }
                    }
                }
                
            }
            #endregion

            #region 第二部分：(0,End)
            // The second pass covers the document from 0 up to end; the last field in that range
            // is the nearest field before the cursor.
            startTmp = 0;
            endTmp = end;
            fieldRange = Globals.ActiveDocument.Range(ref startTmp, ref endTmp);

            if (fieldRange.Fields.Count > 0)
            {
                bool isPublicStore = false;
                j = fieldRange.Fields.Count;

                field = fieldRange.Fields[fieldRange.Fields.Count];
                if (field.Code.Text.Contains("ADDIN EvleVo.PublicStore"))
                {
                    if (fieldRange.Fields.Count > 1)
                    {
                        if ((field.Code.End == start) || (field.Code.End + 1 == start) ||
                        (field.Result.End == start) || (field.Result.End + 1 == start))
                        {
                            field = fieldRange.Fields[fieldRange.Fields.Count - 1];
                            // This mirrors the forward case: it moves start back by the
                            // PublicStore code length plus 3. Example: start 200 and a PublicStore
                            // code from 170 to 190 give endNew = 200 - 190 + 170 - 3 = 177.
                            endNew = start - fieldRange.Fields[fieldRange.Fields.Count].Code.End + fieldRange.Fields[fieldRange.Fields.Count].Code.Start - 3;
                            isPublicStore = true;
                        }
                    }
                }


                if (validate(ref field))
                {
                    if (isPublicStore)
                    {
                        // Looking backwards, only a position exactly one past the end of the
                        // field's code or result counts; a position inside the field is left to
                        // the other checks.
                        if ((field.Code.End + 1 == endNew) || (field.Result.End + 1 == endNew))
                        {
                            fieldCode = field.Code.Text;
                            return true;
                        }
                    }
                    else
                    {
                        if ((field.Code.End + 1 == start) || (field.Result.End + 1 == start))
                        {
                            fieldCode = field.Code.Text;
                            return true;
                        }
                    }
                }
                
            }

            #endregion

            // i and j count the fields after and before the cursor. A document total above i + j
            // means one field spans the cursor without being counted by either scan, and Fields[j
            // + 1] is read as that field. Its code is returned only when validate accepts it.
            if (Globals.ActiveDocument.Fields.Count > (i + j))//如果当前位置包含除了引用域之外的域
            {
                field = Globals.ActiveDocument.Fields[j + 1];
                if (validate(ref field))
                {
                    fieldCode = field.Code.Text;
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// 获取文档某个位置所在的脚注中的文献引用
        /// </summary>
        /// <param name="start"></param>
        /// <param name="end"></param>
        /// <param name="field"></param>
        /// <returns></returns>
        private static Bibliography GetBibliographyInFootNote(int start, int end, ref Microsoft.Office.Interop.Word.Field field)
        {
            // Finds the citation field whose footnote holds the position, reads the position's
            // paragraph index within that footnote, and picks that entry from the bibliographies
            // this field cites. The field argument receives the found field even when no
            // bibliography is resolved.
            Bibliography bibli = null;
            Field crtField = GetFieldInReferenceListOfFootNote(start, end);
            field = crtField;
            if (crtField != null)
            {
                string index = GetIndexOfFootNote(Globals.ActiveDocument, crtField, start, ref end);
                if (!String.IsNullOrEmpty(index))
                {
                    try
                    {
                        List<Bibliography> biblis = Globals.BibTableAccessor._dictBibs[Globals.MemoryDataKey];
                        List<Bibliography> intBiblis = new List<Bibliography>();
                        List<MemoryData> mds = Globals.DictMemoryData[Globals.MemoryDataKey];
                        // Only records whose FieldCode equals this field's code are kept, so the
                        // index refers to this citation's bibliographies in record order.
                        mds = mds.FindAll(m => m.FieldCode == crtField.Code.Text);
                        if (mds != null)
                        {
                            foreach (MemoryData md in mds)
                            {
                                Bibliography bibstr = biblis.Find(b => b.BibliographyId == md.BibliographyID);
                                if (bibstr != null)
                                {
                                    intBiblis.Add(bibstr);
                                }
                            }
                        }
                        //按引文顺制格式时,对文献重新排序
                        Ixririo.EvleVo.Model.RefStyle.Journal journal = Globals.Journals[Globals.MemoryDataKey];
                        if (journal.General.RefSystem == Ixririo.EvleVo.Model.RefStyle.ReferenceSystem.CodeOrder)
                        {
                            intBiblis = PublicMethod.GetOrderlyBibList(intBiblis, Globals.DictMemoryData[Globals.MemoryDataKey], journal);
                        }
                        // The index is 0-based. A missing dictionary key or an index past the list
                        // throws inside the try, and bibli stays null.
                        bibli = intBiblis[int.Parse(index)];
                    }
                    catch
                    {
                    }
                }
            }
            return bibli;
        }

        /// <summary>
        /// 获取当前位置处的脚注文献引用域
        /// </summary>
        /// <returns></returns>
        private static Microsoft.Office.Interop.Word.Field GetFieldInReferenceListOfFootNote(int start, int end)
        {
            Microsoft.Office.Interop.Word.Field crtField = null;
            try
            {
                // The search runs only while the cursor is in the footnote pane; otherwise null is
                // returned.
                bool InFootNote = WordTools.IsCursorInFootnotePanel();
                if (InFootNote)
                {
                    List<Microsoft.Office.Interop.Word.Field> fields = new List<Microsoft.Office.Interop.Word.Field>();
                    #region 获取当前文档中含有脚注的所有域集合
                    foreach (Field field in Globals.ActiveDocument.Fields)
                    {
                        // Only fields whose result contains at least one footnote are candidates.
                        if (field.Result.Footnotes.Count > 0)
                        {
                            fields.Add(field);
                        }
                    }
                    #endregion

                    foreach (Field field in fields)
                    {
                        bool inFootNote = false;
                        // Only the first footnote of each field's result is tested.
                        Footnote fn = field.Result.Footnotes[1];
                        // A collapsed cursor matches when it lies inside the footnote range or one
                        // character before it. A selection matches with one character of slack at
                        // each end. Example: footnote 500..520 matches selection 499..521, since
                        // 500 >= 500 and 520 <= 520.
                        if (start == end)//光标位置
                        {
                            if (start + 1 == fn.Range.Start)//引文域丢失丢到脚注的情况
                            {
                                inFootNote = true;
                            }
                            else if (start >= fn.Range.Start && end <= fn.Range.End)
                            {
                                inFootNote = true;
                            }
                        }
                        else if (start + 1 >= fn.Range.Start && end - 1 <= fn.Range.End)
                        {
                            inFootNote = true;
                        }

                        if (inFootNote)
                        {
                            crtField = field;
                            break;
                        }
                    }
                }
            }
            catch
            { }
            return crtField;
        }

        /// <summary>
        /// 判断光标位置处于文末文献列表的哪一域
        /// </summary>
        /// <param name="start"></param>
        /// <param name="end"></param>
        /// <returns></returns>
        public static Field GetFieldInReferenceList(int start, int end)
        {
            // Globals.IsFootNote picks between footnote mode and end-of-document list mode; the
            // method below makes the same choice.
            if (Globals.IsFootNote)
            {
                return GetFieldInReferenceListOfFootNote(start, end);
            }
            else
            {
                return GetFieldInReferenceListOfEndNote(start, ref end);
            }
        }

        /// <summary>
        /// 获取文档某个位置所在的文献引用
        /// </summary>
        /// <param name="start"></param>
        /// <param name="end"></param>
        /// <param name="field"></param>
        /// <returns></returns>
        public static Bibliography GetBibliographyInReferenceList(int start, int end, ref Microsoft.Office.Interop.Word.Field field)
        {
            if (Globals.IsFootNote)
            {
                return GetBibliographyInFootNote(start, end, ref field);
            }
            else
            {
                return GetBibInReferenceListOfEndNote(start, ref end);
            }
        }

        /// <summary>
        /// 文末文献列表中的每一项是个域, 此方法用来获取包含此位置的域, 如果此位置在文本中, 返回null
        /// </summary>
        /// <param name="start"></param>
        /// <returns></returns>
        private static Field GetFieldInReferenceListOfEndNote(int start, ref int end)
        {
            // Goes from the position to a bibliography entry in the end list, then to the first
            // citation field for the current key whose data lists that entry. It returns null when
            // the position is outside the list or nothing matches.
            Field outField = null;

            Field refListField = null;
            foreach (Field field in Globals.ActiveDocument.Fields)
            {
                // The list field is the first field whose code equals the Bib marker exactly.
                if (field.Code.Text.Equals("ADDIN EvleVo.Bib"))
                {
                    refListField = field;
                    break;
                }
            }

            if (refListField != null && (start >= refListField.Result.Start && end <= refListField.Result.End))
            {
                // end is passed by ref, and GetIndex may increase it by one for a collapsed
                // cursor.
                string index = RefFieldProcess(Globals.ActiveDocument, refListField, start, ref end);
                // The paragraph index starts at 0, as the list result starts with its first entry.
                if (!String.IsNullOrEmpty(index))
                {
                    try
                    {
                        List<Bibliography> biblis = Globals.BibTableAccessor._dictBibs[Globals.MemoryDataKey];
                        Ixririo.EvleVo.Model.RefStyle.Journal journal = Globals.Journals[Globals.MemoryDataKey];
                        if (journal.General.RefSystem == Ixririo.EvleVo.Model.RefStyle.ReferenceSystem.CodeOrder)
                        {
                            biblis = PublicMethod.GetOrderlyBibList(biblis, Globals.DictMemoryData[Globals.MemoryDataKey], journal);
                        }
                        // The index is applied after both the code-order sorting and
                        // GetBibliographies, in that order.
                        biblis = PublicMethod.GetBibliographies(biblis);
                        Bibliography bib = biblis[int.Parse(index)];
                        JsonParser jsonParser = new JsonParser();
                        FieldData data = null;
                        // The loop stops at the first match, so when several citations cite the
                        // same entry, the earliest field in Globals.Fields for the key is
                        // returned.
                        foreach (Field field in Globals.Fields[Globals.MemoryDataKey])
                        {
                            // Fields whose data parses to null are skipped.
                            data = jsonParser.ParseToFieldData(field.Data);
                            //判断文末文献列表和此field的data一致，在找到后break，减少比较的次数，提高效率
                            if (data != null && HasElement(data.Bibliographys, bib.BibliographyId))
                            {
                                outField = field;
                                break;
                            }
                        }
                    }
                    catch
                    { }
                }
            }

            return outField;
        }

        /// <summary>
        /// 判断是否存在数组元素
        /// </summary>
        /// <param name="bibList"></param>
        /// <param name="bibId"></param>
        /// <returns></returns>
        private static bool HasElement(List<Bibliography> bibList, Guid bibId)
        {
            // This is a linear scan by BibliographyId; an empty list gives false.
            bool blResult = false;
            foreach (Bibliography bib in bibList)
            {
                if (bib.BibliographyId == bibId)
                {
                    blResult = true;
                    break;
                }
            }
            return blResult;
        }

        /// <summary>
        /// 文末文献列表中的每一项是个域，此方法用来获取包含此位置的文献，如果此位置在文本中，返回null
        /// </summary>
        /// <param name="start"></param>
        /// <returns></returns>
        private static Bibliography GetBibInReferenceListOfEndNote(int start, ref int end)
        {
            // Follows the same lookup as GetFieldInReferenceListOfEndNote, but stops at the
            // bibliography entry and returns it instead of a citation field.
            Bibliography bibli = null;
            Field refListField = null;
            foreach (Field field in Globals.ActiveDocument.Fields)
            {
                if (field.Code.Text.Equals("ADDIN EvleVo.Bib"))
                {
                    refListField = field;
                    break;
                }
            }

            if (refListField != null && (start >= refListField.Result.Start && end <= refListField.Result.End))
            {
                string index = RefFieldProcess(Globals.ActiveDocument, refListField, start, ref end);
                if (!String.IsNullOrEmpty(index))
                {
                    try
                    {
                        List<Bibliography> biblis = Globals.BibTableAccessor._dictBibs[Globals.MemoryDataKey];

                        //按引文顺制格式时,对文献重新排序
                        Ixririo.EvleVo.Model.RefStyle.Journal journal = Globals.Journals[Globals.MemoryDataKey];
                        if (journal.General.RefSystem == Ixririo.EvleVo.Model.RefStyle.ReferenceSystem.CodeOrder)
                        {
                            biblis = PublicMethod.GetOrderlyBibList(biblis, Globals.DictMemoryData[Globals.MemoryDataKey], journal);
                        }

                        biblis = PublicMethod.GetBibliographies(biblis);

                        bibli = biblis[int.Parse(index)];
                    }
                    catch
                    { }
                }
            }

            return bibli;

        }

        private static string RefFieldProcess(Document doc, Field field, int start, ref int end)
        {
            // The range covers only the list field's result, so paragraph numbering starts at the
            // first list entry.
            object startTmp1 = field.Result.Start;
            object endTmp1 = field.Result.End;
            Range fieldInFootnote = doc.Range(ref startTmp1, ref endTmp1);

            return GetIndex(doc, fieldInFootnote, start, ref end);
        }

        private static string GetIndexOfFootNote(Document doc, Field field, int start, ref int end)
        {
            // Only the first footnote in the field's result is searched.
            return GetIndex(doc, field.Result.Footnotes[1].Range, start, ref end);
        }

        private static string GetIndex(Document doc, Range range, int start, ref int end)
        {
            // Numbers the paragraphs of the range from 0 and returns, as a string, the number of
            // the first paragraph that fully contains start..end. It returns an empty string when
            // none does or when reading the paragraphs throws.
            string index = string.Empty;
            try
            {
                List<KeyValuePair<string, KeyValuePair<int, int>>> paraRangeList = new List<KeyValuePair<string, KeyValuePair<int, int>>>();
                int i = 0;
                foreach (Paragraph para in range.Paragraphs)
                {
                    KeyValuePair<int, int> range2 = new KeyValuePair<int, int>(para.Range.Start, para.Range.End);
                    KeyValuePair<string, KeyValuePair<int, int>> item = new KeyValuePair<string, KeyValuePair<int, int>>(i.ToString(), range2);
                    paraRangeList.Add(item);
                    i++;
                }

                int paraStart;
                int paraEnd;

                {
                    paraStart = 0;
                    paraEnd = 0;
                    // A collapsed cursor is widened to one character so it can fall inside a
                    // paragraph. Because end is by ref, the caller's end grows too. Example:
                    // cursor 300 becomes 300..301 and matches paragraph 280..310.
                    if (start == end)
                    {
                        end = end + 1;
                    }
                    foreach (KeyValuePair<string, KeyValuePair<int, int>> kvp in paraRangeList)
                    {
                        paraStart = kvp.Value.Key;
                        paraEnd = kvp.Value.Value;
                        // A selection that crosses a paragraph boundary fits no single paragraph
                        // and yields an empty index.
                        if (start >= paraStart && end <= paraEnd)
                        {
                            index = kvp.Key;
                            break;
                        }
                    }
                }

            }
            catch
            { }

            return index;
        }

        /// <summary>
        /// 描述内存区域域的信息
        /// </summary>
        /// <param name="fieldData"></param>
        public static void UpdateField(FieldData fieldData)
        {
            // Holding the dictionary lock keeps the read, remove and insert of this field's
            // records together.
            lock (Globals.DictMemoryData)
            {
                MemoryDataProcessor memoryProcess = new MemoryDataProcessor();
                // These are the records previously stored for this field ID under the current key.
                List<MemoryData> dataList = memoryProcess.GetMemoryDataReocrd(Globals.MemoryDataKey, fieldData.FieldID);
                List<MemoryData> tempDataList = new List<MemoryData>();
                List<Bibliography> bibs = new List<Bibliography>();

                // Repeated bibliographies in the field data collapse to one entry via Contains
                // before matching.
                foreach (Bibliography bibli in fieldData.Bibliographys)
                {
                    if (!bibs.Contains(bibli))
                    {
                        bibs.Add(bibli);
                    }
                }

                // A new record is built only where an old record and a bibliography share an ID.
                // Bibliographies without an old record get none, and old records for
                // bibliographies no longer in the field disappear.
                foreach (MemoryData dataTemp in dataList)
                {
                    foreach (Bibliography bib in bibs)
                    {
                        if (dataTemp.BibliographyID == bib.BibliographyId)
                        {
                            MemoryData data = new MemoryData();
                            data.BibliographyID = bib.BibliographyId;
                            data.BLogicID = dataTemp.BLogicID;
                            data.BOrderInField = dataTemp.BOrderInField;
                            data.BPhysicsID = dataTemp.BPhysicsID;
                            data.CitationText = dataTemp.CitationText;
                            data.FieldCode = fieldData.FieldCode;
                            data.FieldID = fieldData.FieldID;
                            data.FieldLogicID = dataTemp.FieldLogicID;
                            data.IsFirstAppear = dataTemp.IsFirstAppear;
                            // The show flags come from the field's ShowModel with the same BibId.
                            // FieldCode and FieldID take the new field's values, and the remaining
                            // values are copied from the old record.
                            ShowModel showModel = fieldData.ShowModels.Find(showModel2 => bib.BibliographyId.Equals(showModel2.BibId));
                            data.IsShowAuthor = showModel.IsShowAuthor;
                            data.IsShowPageScope = showModel.IsShowPageScope;
                            data.IsShowYear = showModel.IsShowYear;
                            data.PublishYear = dataTemp.PublishYear;
                            data.PublishYearDisplayText = dataTemp.PublishYearDisplayText;
                            tempDataList.Add(data);
                        }
                    }
                }
                // The records of this field replace its earlier records in the stored list, at the
                // same position; the list is created when MemoryDataKey is absent.
                List<MemoryData> storedList = Globals.DictMemoryData.ContainsKey(Globals.MemoryDataKey) ? Globals.DictMemoryData[Globals.MemoryDataKey] : null;
                if (storedList == null)
                {
                    Globals.DictMemoryData[Globals.MemoryDataKey] = tempDataList;
                }
                else
                {
                    // Example: stored [A1, B1, B2, C1] with field B updated to two records gives
                    // pos 1, then [A1, C1], then [A1, B', B'', C1]. A field with no earlier
                    // records has pos -1 and is appended.
                    int pos = storedList.FindIndex(m => fieldData.FieldID.Equals(m.FieldID));
                    storedList.RemoveAll(m => fieldData.FieldID.Equals(m.FieldID));
                    storedList.InsertRange(pos < 0 ? storedList.Count : pos, tempDataList);
                }
            }
        }

        /// <summary>
        /// Tries three ways to find a Ref field at the selection: a field inside the selection,
        /// then the first field from the selection start onward, then the last field before it.
        /// When a step rejects its candidate, fieldObj becomes null and the next step runs. The
        /// return value is the last range searched, or null when the first step succeeds. A
        /// non-null fieldObj passed in skips the searches when the selection has no fields.
        /// </summary>
        public static Range AnalysisCurrentSelectionField(ref Microsoft.Office.Interop.Word.Field fieldObj)
        {
            object startTmp;
            object endTmp;
            Range fieldArea = null;

            if (Globals.WordApplication.Selection.Fields.Count > 0)
            {
                fieldObj = Globals.WordApplication.Selection.Fields[1];
                // A field whose result begins exactly at the selection start is rejected here and
                // left to the later searches.
                if (!IsEvleVoField(ref fieldObj) || fieldObj.Result.Start == Globals.WordApplication.Selection.Start)
                    fieldObj = null;
            }

            if (fieldObj == null)
            {
                startTmp = Globals.WordApplication.Selection.Range.Start;
                endTmp = Globals.ActiveDocument.Content.End;

                fieldArea = Globals.ActiveDocument.Range(ref startTmp, ref endTmp);
                if (fieldArea.Fields.Count > 0)
                {
                    fieldObj = fieldArea.Fields[1];
                    // The forward candidate is kept when its code starts one past the selection
                    // start, or when the selection lies within its result.
                    if (
                        !IsEvleVoField(ref fieldObj) ||
                        (
                        fieldObj.Code.Start != (Globals.WordApplication.Selection.Start + 1) &&
                        (Globals.WordApplication.Selection.Start < fieldObj.Result.Start || Globals.WordApplication.Selection.End > fieldObj.Result.End)
                        )
                    )

                        fieldObj = null;
                }
            }

            if (fieldObj == null)
            {
                startTmp = 0;
                endTmp = Globals.WordApplication.Selection.Start;
                fieldArea = Globals.ActiveDocument.Range(ref startTmp, ref endTmp);
                if (fieldArea.Fields.Count > 0)
                {
                    fieldObj = fieldArea.Fields[fieldArea.Fields.Count];
                    // The backward candidate is kept only when its result ends exactly one
                    // character before the selection start.
                    if (!IsEvleVoField(ref fieldObj) || fieldObj.Result.End != (Globals.WordApplication.Selection.Start - 1))
                        fieldObj = null;
                }
            }

            return fieldArea;
        }

        public Field GetFieldByCodeInFields(List<Field> fieldsList, string code)
        {
            // There is no break, so the last field with matching code is returned; null when none
            // matches.
            Field docField=null;
            foreach (Field field in fieldsList)
            {
                if (field.Code.Text.Equals(code))
                {
                    docField = field;
                }
            }

            return docField;
        }

        /// <summary>
        /// This delegate is the validator the two-argument JudgeCursorIsInNFDomain passes to the
        /// full overload.
        /// </summary>
        private static ValidateNFField defaultValidate = new ValidateNFField(ValidateEvleVoField);
        private static bool ValidateEvleVoField(ref Microsoft.Office.Interop.Word.Field fd_Field)
        {
           return  IsEvleVoField(ref fd_Field);
        }
        
    }
}
