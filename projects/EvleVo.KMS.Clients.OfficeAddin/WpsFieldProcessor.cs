/*
 * Manages the add-in's Word fields in the active document. Each citation is an ADDIN field whose
 * code starts with "ADDIN EvleVo." and whose Data holds the FieldData serialized as JSON. The
 * reference list and the proofread text each get one field, appended at the document end when
 * absent. Lookups by code go through the per-document cache in WpsGlobals.Fields under
 * WpsGlobals.MemoryDataKey, which GetFieldByCode builds on demand and prunes of dead entries.
 * Field results are filled by pasting RTF from the clipboard, so those calls need an STA thread,
 * and every Data write is rechecked by CheckFieldData, which removes a field whose data will not
 * parse.
 */
using EvleVo.KMS.Clients.Exceptions;
using EvleVo.KMS.Clients.Model;
using Ixririo.EvleVo.Model;
using System;
using Word = Microsoft.Office.Interop.Word;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Linq;
using System.Threading;
using System.Diagnostics;
using System.Windows.Forms;
using Bibliography = EvleVo.KMS.Clients.Model.Bibliography;


namespace EvleVo.KMS.Clients.OfficeAddin
{
    public partial class WpsFieldProcessor
    {
        /// <summary>
        /// Builds the code "ADDIN EvleVo.Ref." plus the FieldID as 32 hex digits without hyphens,
        /// the same format InitlizationFieldData stores in FieldCode. It then creates the field
        /// over the selection, stores the JSON and returns whether that JSON parses back; on
        /// failure CheckFieldData removes the new field again.
        /// </summary>
        public bool Create(FieldData fieldData)
        {
            string fieldCode = "ADDIN EvleVo.Ref." + fieldData.FieldID.ToString("N");
            Word.Field fd_Field = null;
            if (!CreateField(fieldCode, ref fd_Field))
            { return false; }
            JsonParser json = new JsonParser();
            fd_Field.Data = json.ParseToString(fieldData);
            return this.CheckFieldData(fd_Field);
        }

        /// <summary>
        /// Fills the reference-list or proofread field with RTF content. The cache is tried first;
        /// on a miss the document's own field collection is scanned. Only the two fixed codes
        /// "ADDIN EvleVo.Bib" and "ADDIN EvleVo.Proofread" get a new field appended when neither
        /// search finds one.
        /// </summary>
        [STAThread]
        public bool SetTextToNFRefField(string str_Content, string fieldCode)
        {
            Word.Field Fd = null;
            if (!GetFieldByCode(fieldCode, ref Fd))
            {
                List<Word.Field> list_field = new List<Word.Field>();
                bool isFind = false;
                // Word field collections are 1-based, so the scan runs from Count down to 1, last
                // field first.
                for (int i = WpsGlobals.WordApplication.ActiveDocument.Fields.Count; i > 0; i--)
                {
                    Word.Field Ff = WpsGlobals.WordApplication.ActiveDocument.Fields[i];
                    if (Ff.Type == Word.WdFieldType.wdFieldAddin && Ff.Code.Text.Contains("ADDIN EvleVo."))
                    {
                        // Only exact equality of the code counts; any other add-in field just
                        // moves the scan on.
                        if (Ff.Code.Text.Equals(fieldCode))
                        {
                            Fd = Ff;
                            isFind = true;
                            break;
                        }
                        else
                        {
                            isFind = false;
                            continue;
                        }
                    }
                }
                if (!isFind)
                {
                    if (fieldCode.Equals("ADDIN EvleVo.Bib"))
                    {
                        if (!CreateRefListField(str_Content))
                        { return false; }
                    }
                    else if (fieldCode.Equals("ADDIN EvleVo.Proofread"))
                    {
                        if (!CreateProofreadField(str_Content))
                        {
                            return false;
                        }
                    }

                }
                // This reads the cache again. GetFieldByCode never resets its ref argument, so a
                // field found by the scan above stays in Fd while the cache still lacks it.
                GetFieldByCode(fieldCode, ref Fd);
            }
            PasteByClipboard(Fd.Result, str_Content);

            return true;
        }

        /// <summary>
        /// Pastes RTF into the first footnote of the field's result. The result is false only when
        /// the code is not found; a field without footnotes returns true with nothing pasted.
        /// </summary>
        [STAThread]
        public bool SetTextToFootNote(string str_Content, string fieldCode)
        {
            Word.Field refField = null;
            if (GetFieldByCode(fieldCode, ref refField))
            {
                if (refField.Result.Footnotes.Count > 0)
                {
                    var range = refField.Result.Footnotes[1].Range;

                    // Drops a trailing \par before the closing brace so the paste does not add an
                    // empty paragraph at the end of the footnote.
                    str_Content = Regex.Replace(str_Content, "\\\\par}$", "}");
                    // Turns hidden-text bookmark groups ({\v\bkmkstart ...}) into {\*\bkmkstart
                    // ...}, the form RTF uses for bookmark destinations.
                    str_Content = str_Content.Replace("{\\v\\bkmkstart", "{\\*\\bkmkstart")
                        .Replace("{\\v\\bkmkend", "{\\*\\bkmkend");
                    // Puts a \par in front of each \bkmkend so each bookmarked entry closes its
                    // own paragraph; the loop further down pairs paragraphs with bookmark starts
                    // by position.
                    str_Content = Regex.Replace(str_Content, "\\\\*\\\\bkmkend", "\\*\\par\\bkmkend");
                    //这里将fieldId把脚注的书签进行区分，避免同一个应用内文贴入两条或多条参考文献后，单个文献的脚注下其他标记的地方点击时出现只定位第一条参考文献的情况。
                    //具体表现为参考文献脚注下有多条参考文献，单点击其他参考文献的标记，却只定位了第一条参考文献。
                    List<MemoryData> wpsMemoryDatas = WpsGlobals.DictMemoryData[WpsGlobals.MemoryDataKey];
                    // The FieldID of this field's memory entry makes the bookmark names unique per
                    // field; with no entry the suffix stays empty.
                    MemoryData memoryData = wpsMemoryDatas.Find(m => m.FieldCode == fieldCode);
                    string identify = string.Empty;
                    if (memoryData != null)
                    {
                        identify = memoryData.FieldID.ToString("N");
                    }
                    // Example: "\bkmkstart _Ref5}" becomes "\bkmkstart _Ref5_" followed by the 32
                    // hex digits of the FieldID and "}"; with an empty identify it becomes
                    // "\bkmkstart _Ref5_}".
                    str_Content = Regex.Replace(str_Content, "\\\\bkmk(start|end) _(\\w+)}", "\\bkmk$1 _$2_"+
                        identify+"}", RegexOptions.Multiline);
                    PasteByClipboard(range, str_Content);

                    // The regex runs on the rewritten content, so the captured names already carry
                    // the FieldID suffix, since \w also matches the underscore.
                    Regex regex = new Regex("\\\\bkmkstart _(\\w+)}", RegexOptions.Multiline);
                    MatchCollection matchBkmkStartTags = regex.Matches(str_Content);
                    // Paragraph i gets the name of the i-th bookmark start. Paragraphs beyond the
                    // number of matches keep their ID: with three matches and four paragraphs,
                    // paragraphs 1 to 3 are named and 4 is left alone.
                    for (int i = 1; i <= range.Paragraphs.Count; i++)
                    {
                        if (matchBkmkStartTags.Count >= i && matchBkmkStartTags[i - 1].Success && matchBkmkStartTags[i - 1].Groups.Count > 0)
                        {
                            range.Paragraphs[i].ID = matchBkmkStartTags[i - 1].Groups[1].Value;
                        }
                    }
                    try
                    {
                        // The span just before the footnote text, one character longer than the
                        // reference mark's text, goes to WpsTools.DeleteFootNoteContentStartChars.
                        // The start is clamped at 0; for example range.Start 120 with a mark of
                        // length 1 gives 118 to 119.
                        int length = refField.Result.Footnotes[1].Reference.Text.Length;
                        int startPosition = range.Start - length - 1 <= 0 ? 0 : range.Start - length - 1;
                        int endPosition = range.Start - 1;
                        WpsTools.DeleteFootNoteContentStartChars(startPosition, endPosition);
                    }
                    catch
                    {
                        // Any failure in this step is rethrown as a plain Exception with a fixed
                        // message, and the original exception is not kept.
                        throw new Exception("对脚注操作无效");
                    }
                }
            }
            else
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Windows Forms clipboard access needs an STA thread, hence the apartment check. The
        /// user's clipboard is cleared and left holding the RTF. The range text is set to one
        /// space, and Paste then replaces that range. A paste failure becomes a FieldDataException
        /// saying the field cannot hold that much data.
        /// </summary>
        private void PasteByClipboard(Word.Range range, string str_Content)
        {
            if (Thread.CurrentThread.GetApartmentState() != System.Threading.ApartmentState.STA) Thread.CurrentThread.SetApartmentState(System.Threading.ApartmentState.STA);
            //复制前先清空剪切板

            Clipboard.Clear();
            Clipboard.SetData(DataFormats.Rtf, str_Content);
            range.Text = " ";
            try
            {
                range.Paste();
            }
            catch
            {
                throw new FieldDataException("该域不能容纳大容量信息,请适当删减数据后重试");
            }
        }

        /// <summary>
        /// Clears Data before writing the new JSON, then rechecks it through CheckFieldData. Any
        /// exception is traced and reported as false.
        /// </summary>
        public bool UpdateForData(string fieldCode, FieldData fieldData)
        {
            try
            {
                Word.Field fd_Field = null;
                if (!GetFieldByCode(fieldCode, ref fd_Field))
                {
                    return false;
                }
                JsonParser json = new JsonParser();
                fd_Field.Data = string.Empty;
                fd_Field.Data = json.ParseToString(fieldData);
                return this.CheckFieldData(fd_Field);
            }
            catch (Exception ex)
            {
                Trace.TraceError("{0}\t\n{1}", ex.Message, ex.StackTrace);
                return false;
            }
        }

        /// <summary>
        /// The new result is dispText plus the PageText of the single ShowModel when there is
        /// exactly one and IsShowPageScope is set; "[3]" and "p. 12" give "[3]p. 12", and two
        /// ShowModels never add page text. Superscript is set or cleared on the whole result.
        /// </summary>
        public bool UpdateForDispText(string fieldCode, string dispText, bool isSuperScript)
        {
            try
            {
                Word.Field refField = null;
                if (!GetFieldByCode(fieldCode, ref refField))
                {
                    return false;
                }
                string pageScope = string.Empty;
                FieldData fieldData = new FieldData();
                GetFieldDataByCode(fieldCode, ref fieldData);
                if (fieldData.ShowModels.Count == 1 && fieldData.ShowModels[0].IsShowPageScope)
                {
                    pageScope = fieldData.ShowModels[0].PageText;
                    pageScope = string.Format("{0}", pageScope);
                }
                refField.Result.Text = dispText + pageScope;

                if (isSuperScript)
                {
                    refField.Result.Font.Superscript = 1;
                }
                else
                {
                    refField.Result.Font.Superscript = 0;
                }
                return true;
            }
            catch (Exception ex)
            {
                Trace.TraceError("{0}\t\n{1}", ex.Message, ex.StackTrace);
                return false;
            }
        }

        /// <summary>
        /// Uses the same text rule as UpdateForDispText. When any of the field's bibliographies has
        /// a memory entry for this field code with IsCreateFootNote set, the footnotes of the
        /// result are replaced by one new footnote once the text is written.
        /// </summary>
        public bool UpdateForFootNoteDispText(string fieldCode, string dispText, bool isSuperScript)
        {
            try
            {
                Word.Field refField = null;
                if (!GetFieldByCode(fieldCode, ref refField))
                {
                    return false;
                }
                string pageScope = string.Empty;
                FieldData fieldData = new FieldData();
                this.GetFieldDataByCode(fieldCode, ref fieldData);
                if (fieldData.ShowModels.Count == 1 && fieldData.ShowModels[0].IsShowPageScope)
                {
                    pageScope = fieldData.ShowModels[0].PageText;
                    pageScope = string.Format("{0}", pageScope);
                }

                List<MemoryData> wpsMemoryDatas = WpsGlobals.DictMemoryData[WpsGlobals.MemoryDataKey];

                bool isContainFootNote = false;
                foreach (var item in fieldData.Bibliographys)
                {
                    // A bibliography with no matching memory entry yields null here; the resulting
                    // exception is caught below and the method returns false.
                    MemoryData wpsMemoryData = wpsMemoryDatas.
                        FirstOrDefault(d => d.BibliographyID == item.BibliographyId && d.FieldCode == fieldCode);
                    if (wpsMemoryData.IsCreateFootNote)
                    {
                        isContainFootNote = true;
                        break;
                    }
                }

                if (isContainFootNote)
                {
                    object missing = "";
                    object invisibleCharater = "";
                    refField.Result.Text = dispText + pageScope;
                    for (int i = 1; i <= refField.Result.Footnotes.Count; i++)
                    {
                        refField.Result.Footnotes[i].Delete();
                    }
                    missing = "\uF020 ";
                    // The new footnote is anchored on the whole result range with the fixed text
                    // set in missing just above, and its reference mark is shrunk to 1 point.
                    var footNote = refField.Result.Footnotes.Add(refField.Result, ref missing, ref invisibleCharater);
                    footNote.Reference.Font.Size = 1f;
                }
                else
                {
                    refField.Result.Text = dispText + pageScope;
                }

                if (isSuperScript)
                {
                    refField.Result.Font.Superscript = 1;
                }
                else
                {
                    refField.Result.Font.Superscript = 0;
                }
                return true;
            }
            catch (Exception ex)
            {
                Trace.TraceError("{0}\t\n{1}", ex.Message, ex.StackTrace);
                return false;
            }
        }

        /// <summary>
        /// Removes the first cache entry with this code, then looks the field up through
        /// GetFieldByCode and deletes it from the document. The result is false when the lookup
        /// fails or anything throws.
        /// </summary>
        public bool Delete(string fieldCode)
        {
            try
            {
                List<Word.Field> fieldlist = WpsGlobals.Fields[WpsGlobals.MemoryDataKey];
                for (int i = 0; i < fieldlist.Count; i++)
                {
                    if (fieldlist[i].Code.Text.Equals(fieldCode))
                    {
                        fieldlist.RemoveAt(i);
                        break;
                    }
                }
                Word.Field fd_Field = null;
                if (!GetFieldByCode(fieldCode, ref fd_Field))
                {
                    return false;
                }
                fd_Field.Delete();
            }
            catch (Exception ex)
            {
                Trace.TraceError("{0}\t\n{1}", ex.Message, ex.StackTrace);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Starting at the field under the selection, walks Previous or Next until it meets an
        /// add-in field. It deserializes that field's Data and returns the logic ID the memory data
        /// holds for its FieldID. The result is 0 when the selection is in no field or the walk
        /// runs past the last field.
        /// </summary>
        public int GetPreviousAnchorLogicNum(GetFieldLogicIdWay getFieldLogicIdWay)
        {
            int logicId = 0;
            Word.Field fd_Field = null;
            WpsFieldProcess.AnalysisCurrentSelectionField(ref fd_Field);
            if (fd_Field != null)
            {
                Word.Field activeField = fd_Field;
                WpsMemoryDataProcessor mmDataProcessor = new WpsMemoryDataProcessor();
                do
                {
                    if (getFieldLogicIdWay == GetFieldLogicIdWay.PreviousWay)
                    {
                        activeField = activeField.Previous;
                    }
                    else if (getFieldLogicIdWay == GetFieldLogicIdWay.NextWay)
                    {
                        activeField = activeField.Next;
                    }
                    if (activeField != null)
                    {
                        if (WpsFieldProcess.IsEvleVoField(ref activeField))
                        {
                            var fieldData = Formatter<FieldData>.Deserializer(activeField.Data);
                            logicId = mmDataProcessor.GetFieldLogicIdByFieldId(
                                              WpsGlobals.MemoryDataKey, fieldData.FieldID);
                            break;
                        }
                    }
                    else
                    {
                        break;
                    }
                } while (true);

            }
            return logicId;
        }

        /// <summary>
        /// Uses the same walk as GetPreviousAnchorLogicNum but selects the first add-in field found
        /// and returns true; it returns false when there is none in that direction.
        /// </summary>
        public bool LocateAdjentAnchor(GetFieldLogicIdWay direction)
        {
            Word.Field fd_Field = null;
            WpsFieldProcess.AnalysisCurrentSelectionField(ref fd_Field);
            if (fd_Field != null)
            {
                Word.Field activeField = fd_Field;

                do
                {
                    if (direction == GetFieldLogicIdWay.PreviousWay)
                    {
                        activeField = activeField.Previous;
                    }
                    else if (direction == GetFieldLogicIdWay.NextWay)
                    {
                        activeField = activeField.Next;
                    }
                    if (activeField != null)
                    {
                        if (WpsFieldProcess.IsEvleVoField(ref activeField))
                        {
                            activeField.Select();
                            return true;
                        }
                    }
                    else
                    {
                        break;
                    }
                } while (true);
            }
            return false;
        }

        /// <summary>
        /// 查找选择的域是否属于EvleVo,如果不是，返回NULL
        /// 这样避免在使用替换时，对非建立EvleVo的域进行处理，从而引发文档的未知更改。
        /// </summary>
        public bool GetFieldByCode(string fieldCode, ref Word.Field field)
        {
            // When the current document has no cache entry yet, the document-open handler is run
            // for the active document before the cache is read.
            List<Word.Field> list_field = new List<Word.Field>();
            if (!WpsGlobals.Fields.ContainsKey(WpsGlobals.MemoryDataKey))
            {
                WpsAddInAssistant wpsAddinAssistant = new WpsAddInAssistant();
                wpsAddinAssistant.WordApplication_DocumentOpen(WpsGlobals.ActiveDocument);
            }
            //存在这种情况。通过字段存储的引用字段，可能因用户操作失效。
            //1.用户选择多个参考文献，然后插入，此时资源管理器内有多个域。
            //2.用户想更换为其他参考文献，于是选中资源管理器上的所有域，进行删除。
            //3.通过剪切板操作，用键盘打出CTRL+Z，撤销刚才的操作，此时虽然系统出现多个增量文献，但是资源管理器上的域已经变化。
            //在这种情况下，会导致文档编辑过程中做不到“增量发生于具有参考文献域”，为了保险，我们把备份过来的域先检查一遍。
            list_field = WpsGlobals.Fields[WpsGlobals.MemoryDataKey];
            List<int> list_NullFieldIndex = new List<int>();
            // Reading Code of a field that no longer exists throws, so such entries are recorded
            // and dropped. The loop stops at the first match, so only dead entries before it are
            // pruned on this call.
            for (int i = 0; i < list_field.Count; i++)
            {
                try
                {
                    if (list_field[i].Code.Text.Equals(fieldCode))
                    {
                        field = list_field[i];
                        break;
                    }
                }
                catch
                {
                    list_NullFieldIndex.Add(i);
                    continue;
                }
            }
            // The snapshot array keeps the recorded indexes pointing at the right items while they
            // are removed from the live list.
            var list_Fields = list_field.ToArray();
            foreach (int nullIndex in list_NullFieldIndex)
            {
                list_field.Remove(list_Fields[nullIndex]);
            }
            // Because field is never reset, callers pass null; the result is true only when a
            // match set it.
            return field != null;
        }

        /// <summary>
        /// 根据FieldCode找到对应的域，然后返回域的数据
        /// </summary>
        public bool GetFieldDataByCode(string fieldCode, ref FieldData fieldData)
        {
            // On a parse failure the field's Data is cleared, fieldData is parsed again from the
            // cleared Data, and the method returns false. On success CheckFieldData parses the
            // same Data a second time.
            Word.Field refFd = null;
            if (!GetFieldByCode(fieldCode, ref refFd))
            {
                return false;
            }
            JsonParser json = new JsonParser();
            try
            {
                fieldData = json.ParseToFieldData(refFd.Data);
            }
            catch //如果解析发生异常，清空域数据
            {
                refFd.Data = "";
                fieldData = json.ParseToFieldData(refFd.Data);
                return false;
            }
            return CheckFieldData(refFd);
        }

        /// <summary>
        /// A null parse result drops the field from the cache and from the document and returns
        /// false. The lookup runs before Delete removes the cache entry, so fd still refers to the
        /// field for the final Delete.
        /// </summary>
        private bool CheckFieldData(Word.Field fd_Field)
        {
            JsonParser json = new JsonParser();
            var fieldData = json.ParseToFieldData(fd_Field.Data);
            if (fieldData == null)
            {
                WpsFieldProcessor fdProcessor = new WpsFieldProcessor();
                Word.Field fd = null;
                fdProcessor.GetFieldByCode(fd_Field.Code.Text, ref fd);
                fdProcessor.Delete(fd_Field.Code.Text);
                if (fd != null)
                {
                    fd.Delete();
                }
                return false;
            }
            return true;
        }

        /// <summary>
        /// Gives new citation data a fresh GUID, the matching "ADDIN EvleVo.Ref." code and one
        /// ShowModel per bibliography, in the same order.
        /// </summary>
        public FieldData InitlizationFieldData(List<Bibliography> bibliographies)
        {
            FieldData fieldData = new FieldData();
            fieldData.FieldID = Guid.NewGuid();
            fieldData.FieldCode = $"ADDIN EvleVo.Ref.{fieldData.FieldID.ToString("N")}";
            fieldData.Bibliographys = bibliographies;
            fieldData.ShowModels = new List<ShowModel>();
            foreach (var item in bibliographies)
            {
                fieldData.ShowModels.Add(CreateShows(item));
            }
            return fieldData;
        }

        /// <summary>
        /// The defaults show author and year but not the page scope, so UpdateForDispText adds no
        /// page text to a new field.
        /// </summary>
        public ShowModel CreateShows(Bibliography bibliography)
        {
            return new ShowModel
            {
                IsShowAuthor = true,
                IsShowPageScope = false,
                IsShowYear = true,
                BibId = bibliography.BibliographyId
            };
        }

        /// <summary>
        /// A code containing "PublicStore", "Bib" or "Proofread" reuses an existing field with that
        /// code. Any other code, such as "ADDIN EvleVo.Ref." plus hex digits, always gets a new
        /// field over the current selection through the overload that takes positions.
        /// </summary>
        public bool CreateField(string str_FieldCode, ref Word.Field fd_Field)
        {
            bool result = false;
            if (str_FieldCode.Contains("PublicStore") || str_FieldCode.Contains("Bib") || str_FieldCode.Contains("Proofread"))
            {
                result = GetFieldByCode(str_FieldCode, ref fd_Field);
            }
            if (result)
            { return result; }
            return CreateField(str_FieldCode,
                 WpsGlobals.WordApplication.Selection.Range.Start,
                 WpsGlobals.WordApplication.Selection.Range.End, ref fd_Field);
        }

        /// <summary>
        /// Appends a paragraph, then places an empty field range just before the document's final
        /// paragraph mark (Content.End - 1), so the list starts on its own paragraph at the end.
        /// </summary>
        private bool CreateRefListField(string str_Content)
        {
            Word.Field fd_Field = null;
            WpsGlobals.ActiveDocument.Content.InsertParagraphAfter();
            int field_start = WpsGlobals.ActiveDocument.Content.End - 1;
            int field_end = WpsGlobals.ActiveDocument.Content.End - 1;
            if (!CreateField("ADDIN EvleVo.Bib", field_start, field_end, ref fd_Field))
            { return false; }
            return true;
        }

        /// <summary>
        /// Uses the same placement as CreateRefListField, for the proofread field.
        /// </summary>
        private bool CreateProofreadField(string str_Content)
        {
            Word.Field fd_Field = null;
            WpsGlobals.ActiveDocument.Content.InsertParagraphAfter();
            int field_start = WpsGlobals.ActiveDocument.Content.End - 1;
            int field_end = WpsGlobals.ActiveDocument.Content.End - 1;
            if (!CreateField("ADDIN EvleVo.Proofread", field_start, field_end, ref fd_Field))
            { return false; }
            return true;
        }

        /// <summary>
        /// Only Bibliographys is set; FieldID, FieldCode and ShowModels keep their defaults, unlike
        /// InitlizationFieldData.
        /// </summary>
        internal FieldData CreateDefault(List<Bibliography> bibliographies)
        {
            return new FieldData { Bibliographys = bibliographies };
        }

        /// <summary>
        /// 确定光标在参考文献列表处
        /// </summary>
        public bool CursorInnerOrLastReferenceList()
        {
            // True when the selection ends at or after the start of the reference-list field's
            // code, so a cursor anywhere after the list also counts; false when the document has
            // no list field.
            Word.Field fd_Field = null;
            if (this.GetFieldByCode("ADDIN EvleVo.Bib", ref fd_Field))
            {
                int wordCursorLocation = WpsGlobals.WordApplication.Selection.End;
                if (wordCursorLocation >= fd_Field.Code.Start)
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// 光标是否在脚注窗格中
        /// </summary>
        public bool CursorInFootNotePanel()
        {
           return WpsTools.IsCursorInFootnotePanel();
        }

        /// <summary>
        /// Scans the document itself rather than the cache and matches the code as a substring, so
        /// "ADDIN EvleVo.Ref" returns every citation field.
        /// </summary>
        public List<Word.Field> GetFieldsByCode(string code)
        {
            List<Word.Field> fields = new List<Word.Field>();
            foreach (Word.Field field in WpsGlobals.WordApplication.ActiveDocument.Fields)
            {
                if (field.Type == Word.WdFieldType.wdFieldAddin && field.Code.Text.Contains(code))
                {
                    fields.Add(field);
                }
            }
            return fields;
        }

        /// <summary>
        /// Works like GetFieldsByCode but requires the "ADDIN EvleVo." prefix.
        /// </summary>
        public List<Word.Field> GetDocFields()
        {
            List<Word.Field> fields = new List<Word.Field>();
            foreach (Word.Field field in WpsGlobals.WordApplication.ActiveDocument.Fields)
            {
                if (field.Type == Word.WdFieldType.wdFieldAddin && field.Code.Text.StartsWith("ADDIN EvleVo."))
                {
                    fields.Add(field);
                }
            }
            return fields;
        }
    }
}
