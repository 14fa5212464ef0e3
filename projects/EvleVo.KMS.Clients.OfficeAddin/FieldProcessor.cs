/*
 * Manages the add-in fields that carry citation data in the active Word document: it creates them,
 * finds them by their code text, stores serialized FieldData in each field's Data, rewrites their
 * visible result and deletes them. Lookups go through GetFieldByCode. It reads a per-document list
 * in Globals.Fields under Globals.MemoryDataKey, builds that list through the document-open
 * handler when the key is absent, and prunes entries whose code can no longer be read. Writes to
 * Data are followed by CheckFieldData, which parses the data back and removes the field when that
 * yields null. Rich text for the reference list, the proofreading record and footnotes reaches the
 * document through the clipboard.
 */
using Microsoft.Office.Interop.Word;
using EvleVo.KMS.Clients.Exceptions;
using EvleVo.KMS.Clients.Model;
using Ixririo.EvleVo.Model;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using Field = Microsoft.Office.Interop.Word.Field;
using Bibliography = EvleVo.KMS.Clients.Model.Bibliography;

namespace EvleVo.KMS.Clients.OfficeAddin
{
    public partial class FieldProcessor
    {
        /// <summary>
        /// 创建引文域,并插入FieldData(应该由调用端惊醒异常捕获,因为异常需要进行相应的处理,信息已经被打印到日志.) 
        /// </summary>
        public bool Create(FieldData fieldData)
        {
            // The code is the fixed prefix plus the id in "N" format, which is 32 hex digits with
            // no hyphens. This is the same form InitlizationFieldData puts into
            // FieldData.FieldCode.
            string fieldCode = "ADDIN EvleVo.Ref." + fieldData.FieldID.ToString("N");
            Field field = null;

            // When CreateField fails, nothing is written to Data and false is returned.
            if (!this.CreateField(fieldCode, ref field))
            {
                return false;
            }
            JsonParser parser = new JsonParser();
            field.Data = parser.ParseToString(fieldData);
            // Returns false, after the new field has been removed, when the stored JSON does not
            // parse back into a FieldData.
            return CheckFieldData(field);
        }

        /// <summary>
        /// 对于参考列表和校对记录来说，只能修改存储的内存数据
        /// </summary>
        /// <param name="str_Content">参考列表或者校对记录的富文本格式正文</param>
        /// <param name="fieldCode">域代码名称</param>
        /// <returns></returns>
        [STAThread]
        public bool SetTextToNFRefField(string str_Content, string fieldCode)
        {
            Field field = null;
            // When the field is not in the cached list, the document is scanned from the end. The
            // scan checks every add-in field whose code has the EvleVo prefix, and the
            // field counts as present only if one of those codes matches exactly.
            if (!this.GetFieldByCode(fieldCode, ref field))
            {
                bool isExit = false;
                for (int i = Globals.WordApplication.ActiveDocument.Fields.Count; i > 0; i--)
                {
                    var item = Globals.WordApplication.ActiveDocument.Fields[i];
                    if (item.Type == WdFieldType.wdFieldAddin
                        && item.Code.Text.Contains("ADDIN EvleVo."))
                    {
                        if (item.Code.Text.Equals(fieldCode))
                        {
                            field = item;
                            isExit = true;
                            break;
                        }
                        else
                        {
                            isExit = false;
                            continue;
                        }

                    }
                }
                if (!isExit)
                {
                    // Only these two codes get a field created here; for any other code the method
                    // goes on without creating one.
                    if (fieldCode.Equals("ADDIN EvleVo.Bib"))
                    {
                        if (!this.CreateRefListField(str_Content))
                        {
                            return false;
                        }
                    }
                    else if (fieldCode.Equals("ADDIN EvleVo.Proofread"))
                    {
                        if (!this.CreateProofreadField(str_Content))
                        {
                            return false;
                        }
                    }
                }

                // The field is read from the cache again, so it is found whether it came from the
                // scan above or was just created.
                GetFieldByCode(fieldCode, ref field);
            }
            // The whole result range is replaced by the pasted rich text, so the visible list or
            // record becomes exactly the RTF passed in.
            PasteByClipboard(field.Result, str_Content);
            return true;
        }

        //脚注、尾注

        /// <summary>
        /// 对于脚注的设置
        /// </summary>
        /// <param name="str_Content">脚注的富文本格式正文</param>
        /// <param name="fieldCode">域代码名称</param>
        /// <returns></returns>
        [STAThread]
        public bool SetTextToFootNote(string str_Content, string fieldCode)
        {
            Field field = null;
            if (!this.GetFieldByCode(fieldCode, ref field))
            {
                return false;
            }
            // Only the first footnote inside the field's result is written. With no footnote the
            // method changes nothing and still returns true.
            if (field.Result.Footnotes.Count > 0)
            {
                Range footNoteRange = field.Result.Footnotes[1].Range;


                //防止段落撑满页面
                str_Content = Regex.Replace(str_Content, @"\\par}$", "}");
                //防止换页符去掉书签
                str_Content = Regex.Replace(str_Content, @"\\v\\bkmkend", @"\v\par\bkmkend");

                // The id of the MemoryData entry with this field code is appended to bookmark
                // names below. With no entry, that id part is empty.
                List<MemoryData> memoryDatas;
                memoryDatas = Globals.DictMemoryData[Globals.MemoryDataKey];
                MemoryData md = memoryDatas.Find(m => m.FieldCode == fieldCode);
                string md_Id = string.Empty;
                if (md != null)
                {
                    md_Id = md.FieldID.ToString("N");
                }

                // Each "\bkmkstart _name}" or "\bkmkend _name}" gets "_" plus the id appended to
                // the name. For example, "_ab12" becomes "_ab12_" followed by 32 hex digits, or
                // just "_ab12_" when no entry was found.
                str_Content = Regex.Replace(str_Content, @"\\bkmk(start|end) _(\w+)}", @"\bkmk$1 _$2_" + md_Id + "}",
                        RegexOptions.Multiline);

                // Pasting replaces the footnote text with the edited RTF.
                this.PasteByClipboard(footNoteRange, str_Content);

                //  对脚注中的书签进行设置
                //  用正则找出来
                MatchCollection listID = Regex.Matches(str_Content, @"\\bkmkstart _(\w+)}", RegexOptions.Multiline);
                // The name captured by the i-th start bookmark, which now includes the appended
                // "_" and id, becomes the ID of the i-th paragraph in footNoteRange. Paragraphs
                // beyond the number of matches keep their ID.
                for (int i = 1; i <= footNoteRange.Paragraphs.Count; i++)
                {
                    if (listID.Count >= i && listID[i - 1].Success && listID[i - 1].Groups.Count > 0)
                        footNoteRange.Paragraphs[i].ID = listID[i - 1].Groups[1].Value;
                }

                //  去掉脚注内容中的前面字符 例如:　"   "
                try
                {
                    // The deleted span is the countStart characters plus one just before the
                    // footnote text. With footNoteRange.Start 500 and a reference text of length
                    // 2, the span runs from 497 to 499; the start is clamped at 0.
                    var countStart = field.Result.Footnotes[1].Reference.Text.Length;
                    var deleteStart = footNoteRange.Start - countStart - 1 <= 0 ? 0 : footNoteRange.Start - countStart - 1;
                    var deleteEnd = footNoteRange.Start - 1;
                    WordTools.DeleteFootNoteContentStartChars(deleteStart, deleteEnd);

                }
                catch
                {
                    // Any failure in this block, including one inside WordTools, surfaces as a
                    // plain Exception with a fixed message, and the inner exception is not
                    // attached.
                    throw new Exception("对脚注操作无效");
                }
            }
            return true;
        }

        //执行粘贴操作
        private void PasteByClipboard(Microsoft.Office.Interop.Word.Range range, string str_Content)
        {

            // Clipboard calls need a single-threaded apartment, so a change to STA is requested
            // when the thread is in another state.
            Thread thread = Thread.CurrentThread;
            if (thread.GetApartmentState() != ApartmentState.STA) thread.SetApartmentState(ApartmentState.STA);
            // Whatever the user had on the clipboard is replaced by this RTF string.
            Clipboard.Clear();
            Clipboard.SetData(DataFormats.Rtf, str_Content);
            // The range is first set to a single space, and Paste then replaces that range with
            // the clipboard's rich text.
            range.Text = " ";
            try
            {
                range.Paste();
            }
            catch
            {

                // A failed paste is reported as a FieldDataException telling the user the field
                // cannot hold that much data and should be trimmed.
                throw new FieldDataException("该域不能容纳大容量信息,请适当删减数据后重试");
            }
        }

        /// <summary>
        /// Replaces the JSON in the Data of the field with this code. Returns false when the field
        /// is not cached, when CheckFieldData rejects and removes the field, or when any step
        /// throws; a thrown error is also logged through Trace.
        /// </summary>
        public bool UpdateForData(string fieldCode, FieldData fieldData)
        {
            try
            {
                Field field = null;
                if (!this.GetFieldByCode(fieldCode, ref field))
                {
                    return false;
                }
                JsonParser parser = new JsonParser();
                field.Data = string.Empty;
                field.Data = parser.ParseToString(fieldData);
                return CheckFieldData(field);
            }
            catch (Exception ex)
            {

                Trace.TraceError("{0}\t\n{1}", ex.Message, ex.StackTrace);
                return false;
            }
        }

        /// <summary>
        /// 对于非脚注类文章
        /// </summary>
        /// <param name="fieldCode"></param>
        /// <param name="dispText"></param>
        /// <param name="isSuperScript"></param>
        /// <returns></returns>
        public bool UpdateForDispText(string fieldCode, string dispText, bool isSuperScript)
        {
            try
            {
                Field field = null;
                if (!this.GetFieldByCode(fieldCode, ref field))
                {
                    return false;
                }
                string dispTextNoSup = string.Empty;
                FieldData currentFieldData = new FieldData();
                this.GetFieldDataByCode(fieldCode, ref currentFieldData);
                // Page text is appended only when the field shows exactly one reference with page
                // scope on. For dispText "[3]" and PageText "p. 12", the result reads "[3]p. 12".
                if (currentFieldData.ShowModels.Count == 1
                    && currentFieldData.ShowModels[0].IsShowPageScope)
                {
                    dispTextNoSup = currentFieldData.ShowModels[0].PageText;
                    // Formatting with "{0}" yields the same string, or an empty one when PageText
                    // is null.
                    dispTextNoSup = string.Format("{0}", dispTextNoSup);
                }

                field.Result.Text = dispText + dispTextNoSup;
                // Superscript is applied to the whole result, page text included.
                if (isSuperScript)
                {
                    field.Result.Font.Superscript = 1;
                }
                else
                {
                    field.Result.Font.Superscript = 0;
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
        /// 脚注
        /// </summary>
        /// <param name="fieldCode"></param>
        /// <param name="dispText"></param>
        /// <param name="isSuperScript"></param>
        /// <returns></returns>
        public bool UpdateForFootNoteDispText(string fieldCode, string dispText, bool isSuperScript)
        {
            try
            {
                Field field = null;
                if (!this.GetFieldByCode(fieldCode, ref field))
                {
                    return false;
                }
                string dispTextNoSup = string.Empty;
                FieldData currentFieldData = new FieldData();
                this.GetFieldDataByCode(fieldCode, ref currentFieldData);
                if (currentFieldData.ShowModels.Count == 1
                    && currentFieldData.ShowModels[0].IsShowPageScope)
                {
                    dispTextNoSup = currentFieldData.ShowModels[0].PageText;
                    dispTextNoSup = string.Format("{0}", dispTextNoSup);
                }
                // A footnote is rebuilt when any bibliography in the field has a MemoryData entry,
                // matched by bibliography id and this field code, with IsCreateFootNote set.
                List<MemoryData> memoryDatas = Globals.DictMemoryData[Globals.MemoryDataKey];
                bool isCreateFootNote = false;
                foreach (var item in currentFieldData.Bibliographys)
                {
                    MemoryData findData = memoryDatas.Where(d => d.BibliographyID == item.BibliographyId
                                                              && d.FieldCode == fieldCode).FirstOrDefault();
                    if (findData.IsCreateFootNote)
                    {
                        isCreateFootNote = true;
                        break;
                    }
                }

                if (isCreateFootNote)
                {
                    object referenceMark = "";
                    object noteText = "";

                    //修改文本
                    field.Result.Text = dispText + dispTextNoSup;
                    for (int i = 1; i <= field.Result.Footnotes.Count; i++)
                    {
                        field.Result.Footnotes[i].Delete();
                    }
                    // The new footnote gets this fixed reference mark and an empty note text, and
                    // its reference mark is set to font size 1.
                    referenceMark = "\uF020 ";
                    Footnote fnNote = field.Result.Footnotes.Add(field.Result,
                                                                 ref referenceMark, ref noteText); //插入正文脚注
                    fnNote.Reference.Font.Size = 1;
                }
                else
                {
                    // Without the footnote flag only the text is replaced, and no footnote is
                    // added or removed.
                    field.Result.Text = dispText + dispTextNoSup;
                }
                if (isSuperScript)
                {
                    field.Result.Font.Superscript = 1;
                }
                else
                {
                    field.Result.Font.Superscript = 0;
                }
                return true;
            }
            catch (Exception ex)
            {

                Trace.TraceError("{0}\t\n{1}", ex.Message, ex.StackTrace);
                return false;
            }
        }

        public bool Delete(string fieldCode)
        {
            try
            {
                // The field is looked up in the cached list first, then removed from that list
                // and from the document.
                Field field = null;
                if (!this.GetFieldByCode(fieldCode, ref field))
                {
                    return false;
                }
                // Only the first cached entry with this exact code is removed from the list; after
                // that the field itself is deleted.
                var fds = Globals.Fields[Globals.MemoryDataKey];
                int i;
                for (i = 0; i < fds.Count; i++)
                {
                    if (fds[i].Code.Text.Equals(fieldCode))
                    {
                        fds.RemoveAt(i); break;
                    }
                }

                field.Delete();
                return true;
            }
            catch (Exception ex)
            {

                Trace.TraceError("{0}\t\n{1}", ex.Message, ex.StackTrace);
                return false;
            }
        }

        /// <summary>
        /// Walks from the field at the selection in the given direction, skipping fields that
        /// IsEvleVoField rejects. It returns the logic id MemoryDataProcessor holds for the first
        /// accepted field. It returns 0 when the selection holds no field or the walk runs out of
        /// fields.
        /// </summary>
        public int GetPreviousAnchorLogicNum(GetFieldLogicIdWay getFieldLogicIdWay)
        {
            int logicNum = 0;
            Field preOrNextField;
            Field currentField = null;
            FieldProcess.AnalysisCurrentSelectionField(ref currentField);
            if (currentField != null)
            {
                preOrNextField = currentField;
            }
            else
            {
                return logicNum;
            }
            MemoryDataProcessor processor = new MemoryDataProcessor();
            while (true)
            {
                if (getFieldLogicIdWay == GetFieldLogicIdWay.PreviousWay)
                {
                    preOrNextField = preOrNextField.Previous;
                }
                else if (getFieldLogicIdWay == GetFieldLogicIdWay.NextWay)
                {
                    preOrNextField = preOrNextField.Next;
                }
                if (preOrNextField != null)
                {
                    if (FieldProcess.IsEvleVoField(ref preOrNextField))
                    {
                        // The FieldID comes from the field's Data through Formatter<FieldData> and
                        // is looked up under the current document key.
                        FieldData thisPreFieldData = Formatter<FieldData>.Deserializer(preOrNextField.Data);

                        logicNum = processor.GetFieldLogicIdByFieldId(Globals.MemoryDataKey, thisPreFieldData.FieldID);
                    }
                    else
                    {
                        continue;
                    }
                }
                break;
            }
            return logicNum;
        }


        /// <summary>
        /// Uses the same walk as GetPreviousAnchorLogicNum, but the first accepted field is
        /// selected and true is returned. False means there was no field at the selection or none
        /// in that direction.
        /// </summary>
        public bool LocateAdjentAnchor(GetFieldLogicIdWay direction)
        {
            Field preOrNextField;
            Field currentField = null;
            FieldProcess.AnalysisCurrentSelectionField(ref currentField);
            if (currentField != null)
            {
                preOrNextField = currentField;
            }
            else
            {
                return false;
            }
            while (true)
            {
                if (direction == GetFieldLogicIdWay.PreviousWay)
                {
                    preOrNextField = preOrNextField.Previous;
                }
                else if (direction == GetFieldLogicIdWay.NextWay)
                {
                    preOrNextField = preOrNextField.Next;
                }
                if (preOrNextField != null)
                {
                    if (FieldProcess.IsEvleVoField(ref preOrNextField))
                    {
                        preOrNextField.Select();
                        return true;
                    }
                    else
                    {
                        continue;
                    }
                }
                break;
            }
            return false;
        }

        /// <summary>
        /// Finds a field in the cached list by exact code text. The result is field != null and
        /// field is never reset, so callers must pass it in as null; every call in this file does.
        /// </summary>
        public bool GetFieldByCode(string fieldCode, ref Field field)
        {
            var fds = new List<Field>();
            // A missing cache entry for the current key is filled by running the document-open
            // handler on the active document.
            if (!Globals.Fields.ContainsKey(Globals.MemoryDataKey))
            {
                WordAddInAssistant word = new WordAddInAssistant();
                word.WordApplication_DocumentOpen(Globals.ActiveDocument);
            }
            fds = Globals.Fields[Globals.MemoryDataKey];
            List<int> delIndex = new List<int>();
            int i;
            for (i = 0; i < fds.Count; i++)
            {
                try
                {
                    if (fds[i].Code.Text.Equals(fieldCode))
                    {
                        field = fds[i];
                        break;
                    }
                }
                catch
                {
                    // An entry whose Code access throws is recorded so it can be dropped from the
                    // cache.
                    delIndex.Add(i);
                }
            }
            // Removal goes through a snapshot array, so each recorded index still points at the
            // right object while the list shrinks. The scan stops at the first match, so only
            // entries up to that point are checked.
            var dArray = fds.ToArray();
            foreach (var di in delIndex)
            {
                fds.Remove(dArray[di]);
            }

            return field != null;
        }

        public bool GetFieldDataByCode(string fieldCode, ref FieldData fieldData)
        {
            Field field = null;
            if (!this.GetFieldByCode(fieldCode, ref field))
            {
                return false;
            }
            JsonParser parser = new JsonParser();

            try
            {
                fieldData = parser.ParseToFieldData(field.Data);
            }
            catch
            {
                // When Data does not parse, it is cleared, fieldData receives the parse of the
                // empty string, and false is returned.
                field.Data = "";
                fieldData = parser.ParseToFieldData(field.Data);
                return false;
            }
            // After a successful parse, CheckFieldData parses the data again and removes the field
            // if that gives null.
            return CheckFieldData(field);
        }

        private bool CheckFieldData(Field fd_Field)
        {
            JsonParser parser = new JsonParser();
            FieldData fieldData = parser.ParseToFieldData(fd_Field.Data);
            if (fieldData == null)
            {
                // Removal uses a fresh FieldProcessor. Its Delete drops the cache entry and the
                // field. The direct Delete on trueField runs only when that call reports false and
                // a field was found.
                FieldProcessor processor = new FieldProcessor();

                Field trueField = null;
                processor.GetFieldByCode(fd_Field.Code.Text, ref trueField);
                if (!processor.Delete(fd_Field.Code.Text) && trueField != null)
                {
                    trueField.Delete();
                }
                return false;
            }
            return true;
        }


        /// <summary>
        /// Builds new FieldData with a fresh GUID and its Ref code, plus one ShowModel per
        /// bibliography in the same order, so ShowModels[i] belongs to Bibliographys[i]. The list
        /// passed in is stored as is.
        /// </summary>
        public FieldData InitlizationFieldData(List<Bibliography> bibliographies)
        {
            FieldData fieldData = new FieldData();
            //基本操作
            fieldData.FieldID = Guid.NewGuid();
            fieldData.FieldCode = "ADDIN EvleVo.Ref." + fieldData.FieldID.ToString("N");
            fieldData.Bibliographys = bibliographies;
            fieldData.ShowModels = new List<ShowModel>();
            //ShowModel和Bibliography对应
            foreach (var item in bibliographies)
            {
                fieldData.ShowModels.Add(CreateShows(item));
            }
            return fieldData;

        }

        public ShowModel CreateShows(Bibliography bibliography)
        {
            // Each reference starts with author and year shown and page range hidden. The
            // UpdateFor*DispText methods add page text only once IsShowPageScope is turned on.
            ShowModel showModel = new ShowModel()
            {
                IsShowAuthor = true,
                IsShowPageScope = false,
                IsShowYear = true,
                BibId = bibliography.BibliographyId,

            };

            return showModel;
        }

        public bool CreateField(string str_FieldCode, ref Field fd_Field)
        {
            bool rev = false;
            // Codes containing PublicStore, Bib or Proofread reuse a cached field with the same
            // code, so a repeat call returns the existing field. Any other code, or one not yet
            // cached, gets a new field over the current selection.
            if (str_FieldCode.Contains("PublicStore")
                || str_FieldCode.Contains("Bib") || str_FieldCode.Contains("Proofread"))
            {
                rev = this.GetFieldByCode(str_FieldCode, ref fd_Field);
            }
            if (rev)
            {
                return rev;
            }
            return this.CreateField(str_FieldCode, Globals.WordApplication.Selection.Range.Start,
                                                Globals.WordApplication.Selection.Range.End, ref fd_Field);
        }


        private bool CreateRefListField(string str_Content)
        {
            Field field = null;
            //获取当前文档，并在尾部创建一个段落
            Globals.ActiveDocument.Content.InsertParagraphAfter();
            //获取范围
            int intStartRange = Globals.ActiveDocument.Content.End - 1;
            // Start and end are both Content.End - 1, an empty position just before the final
            // paragraph mark of the paragraph added above; the Bib field is created there.
            int intEndRange = Globals.ActiveDocument.Content.End - 1;
            if (!this.CreateField("ADDIN EvleVo.Bib", intStartRange, intEndRange, ref field))
            {
                return false;
            }
            return true;
        }

        private bool CreateProofreadField(string str_Content)
        {
            Field field = null;

            Globals.ActiveDocument.Content.InsertParagraphAfter();

            // Uses the same placement as CreateRefListField: a new final paragraph and an empty
            // range just before the last paragraph mark.
            int intStartRange = Globals.ActiveDocument.Content.End - 1;
            int intEndRange = Globals.ActiveDocument.Content.End - 1;
            if (!this.CreateField("ADDIN EvleVo.Proofread", intStartRange, intEndRange, ref field))
            {
                return false;
            }
            return true;
        }

        #region 新加

        internal FieldData CreateDefault(List<Bibliography> bibliographies)
        {
            // Only Bibliographys is set; FieldID, FieldCode and ShowModels keep their default
            // values.
            return new FieldData() { Bibliographys = bibliographies };
        }



        //光标是否在内置参考文献列表之中或者之后
        public bool CursorInnerOrLastReferenceList()
        {
            Field field = null;
            if (this.GetFieldByCode("ADDIN EvleVo.Bib", ref field))
            {
                int cursorLocation = Globals.WordApplication.Selection.End;
                // Any selection end at or after the start of the Bib field's code counts, so
                // positions after the list also return true. With no cached Bib field the answer
                // is false.
                if (cursorLocation >= field.Code.Start)
                {
                    return true;
                }
            }
            return false;
        }

        //判断光标是否在脚注区域
        public bool CursorInFootNotePanel()
        {
            return WordTools.IsCursorInFootnotePanel();
        }

        //获得指定代码的所有域
        public List<Field> GetFieldsByCode(string code)
        {
            List<Field> fieldCodes = new List<Field>();
            foreach (Field item in Globals.WordApplication.ActiveDocument.Fields)
            {
                // Matching is by substring, so passing the prefix "ADDIN EvleVo.Ref." returns
                // every citation field in the document.
                if (item.Type == WdFieldType.wdFieldAddin && item.Code.Text.Contains(code))
                {
                    fieldCodes.Add(item);
                }
            }
            return fieldCodes;
        }

        public List<Field> GetDocFields()
        {
            List<Field> docFields = new List<Field>();

            foreach (Field item in Globals.WordApplication.ActiveDocument.Fields)
            {
                // Unlike GetFieldsByCode, this requires the code to start with the EvleVo prefix.
                // It reads the document's fields directly rather than the cache.
                if (item.Type == WdFieldType.wdFieldAddin && item.Code.Text.StartsWith("ADDIN EvleVo."))
                {
                    docFields.Add(item);
                }
            }
            return docFields;
        }
        #endregion
    }


}
