/*
 * Static helpers that work on the document held in WpsGlobals. They turn citation and
 * reference-list fields into plain text, clear their displayed text, move the selection to the
 * next or previous citation field, decide whether a position touches one, and find a field by
 * name. Field tests go through WpsFieldProcess. The footnote-pane branch of LocationField reads
 * page numbers and order from WpsGlobals.DictMemoryData and takes fields from WpsGlobals.Fields.
 * The type parameter T is used only by GetSpecFieldData.
 */
using Microsoft.Win32;
using EvleVo.KMS.Clients.Model;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using KC_Field = Microsoft.Office.Interop.Word.Field;
using Word = Microsoft.Office.Interop.Word;


namespace EvleVo.KMS.Clients.OfficeAddin
{
    internal class WpsCommonUtil<T> where T : class
    {
        /// <summary>
        /// Turns every add-in citation field and every "ADDIN EvleVo.Bib" add-in field into plain
        /// text. Other fields stay as they are.
        /// </summary>
        public static void AnalysisAllNFFieldAndUnLink()
        {
            int iCount = 1;
            if (WpsGlobals.ActiveDocument.Fields.Count > 0)
            {
                do
                {
                    bool isNF_BibField = false;
                    // The index starts at 1 and is post-incremented, so the first pass reads
                    // Fields[1] and the next one reads Fields[2].
                    KC_Field fd_Field = WpsGlobals.ActiveDocument.Fields[iCount++];
                    isNF_BibField = WpsFieldProcess.IsEvleVoField(ref fd_Field);
                    if (isNF_BibField == false && fd_Field.Type == Word.WdFieldType.wdFieldAddin)
                    {
                        isNF_BibField = fd_Field.Code.Text.Contains("ADDIN EvleVo.Bib");
                    }


                    if (isNF_BibField)
                    {
                        fd_Field.Unlink();
                        // An unlinked field leaves the Fields collection, so the next field moves
                        // into the slot just read, and stepping back reads that slot again. With a
                        // citation at 1 and another field at 2, the first pass unlinks the
                        // citation, iCount returns to 1, and the other field, now at index 1, is
                        // checked next.
                        --iCount;
                    }
                } while (iCount > 0 && iCount <= WpsGlobals.ActiveDocument.Fields.Count);
            }
        }


        //分析当前选中域,并将该域从Range中剔除
        public static void AnalysisAllNFFieldAndDeleteDispText(ref Word.Fields fdList)
        {

            Word.Field fdField = null;
            int ifdNum = 1;
            // The count is read on every pass. Only the result text is emptied, so matching fields
            // stay in the collection and the index simply moves forward.
            while (ifdNum <= fdList.Count)
            {
                 fdField = fdList[ifdNum++];
                if (WpsFieldProcess.IsEvleVoField(ref fdField) || WpsFieldProcess.IsEvleVoBibField(ref fdField) || WpsFieldProcess.IsEvleVoProoreadField(ref fdField))
                {

                    fdField.Result.Text = string.Empty;
                }
            }
        }


        /// <summary>
        /// Selects the next (Direction true) or previous add-in citation field relative to the
        /// selection. Returns 0 when a field was selected (or, in the footnote pane, forward does
        /// nothing) and 2 when no field was found.
        /// </summary>
        public static int LocationField(bool Direction,ref Word.Field fd_Location)
        {
            bool isInFootnote = WpsTools.IsCursorInFootnotePanel();
            if (Direction)
            {
                if (WpsGlobals.IsFootNote)
                {
                    if (isInFootnote)
                    {
                        return 0;
                    }
                }
                // Forward search covers the range from the selection's end to the content end and
                // selects the first field there that IsEvleVoField accepts.
                object start = WpsGlobals.WordApplication.Selection.End;
                object end = WpsGlobals.ActiveDocument.Content.End;
                Word.Range fdScopeRange = WpsGlobals.ActiveDocument.Range(ref start, ref end);
                if (fdScopeRange == null)
                    return 2;
                {
                    Word.Fields fds = fdScopeRange.Fields;
                    if (fds == null || fds.Count == 0)
                        return 2;
                    for (int Index = 1; Index <= fds.Count; Index++)
                    {
                        fd_Location = fds[Index];
                        if (WpsFieldProcess.IsEvleVoField(ref fd_Location))
                        {
                            fd_Location.Select();
                            return 0;
                        }

                    }
                }
            }
            else
            {
                if (WpsGlobals.IsFootNote)
                {
                    if (isInFootnote)
                    {
                        // In the footnote pane, backward search takes memory entries on the
                        // current page and sorts them with MemoryDataFieldLogicSorter. It then
                        // maps each to a cached field by code without duplicates and selects the
                        // last one that passes IsEvleVoField.
                        int currentPage = WpsTools.GetCurrentPageNum();
                        List<MemoryData> data = WpsGlobals.DictMemoryData[WpsGlobals.MemoryDataKey];
                        var fields = data.Where(m => m.PageNo == currentPage);
                        List<Word.Field> filedCodes = new List<Word.Field>();
                        if (fields == null)
                            return 2;
                        List<MemoryData> memorys = fields.ToList();
                        memorys.Sort(new MemoryDataProcessor.MemoryDataFieldLogicSorter());
                        List<KC_Field> flist = WpsGlobals.Fields[WpsGlobals.MemoryDataKey];
                        foreach (MemoryData item in memorys)
                        {
                            Word.Field f = flist.Find(m => m.Code.Text == item.FieldCode);
                            if (f != null && filedCodes.Contains(f) == false)
                                filedCodes.Add(f);
                        }
                        if (filedCodes.Count == 0)
                            return 2;
                        for (int i = filedCodes.Count - 1; i >= 0; i--)
                        {
                            fd_Location = filedCodes[i];
                            if (WpsFieldProcess.IsEvleVoField(ref fd_Location))
                            {
                                fd_Location.Select();
                                return 0;
                            }

                        }
                    }
                }
                // Reached outside the footnote pane, or when none of that page's fields passed the
                // check. Scans the range from the content start to the selection start, from the
                // last field backward.
                object start = WpsGlobals.ActiveDocument.Content.Start;
                object end = WpsGlobals.WordApplication.Selection.Start;
                Word.Range fdScopeRange = WpsGlobals.ActiveDocument.Range(ref start, ref end);
                if (fdScopeRange == null)
                    return 2;
                {
                    Word.Fields fds = fdScopeRange.Fields;

                    if (fds == null || fds.Count == 0)
                        return 2;
                    for (int Index = fds.Count; Index >= 1; Index--)
                    {

                        fd_Location = fds[Index];
                        if (WpsFieldProcess.IsEvleVoField(ref fd_Location))
                        {
                            fd_Location.Select();
                            return 0;
                        }

                    }
                }
            }

            // fd_Location still holds the last field inspected when 2 is returned.
            return 2;
        }


        //判定是否在域区间
        public static bool JudgeCursorIsInNFDomain(int start, int end, ref string fieldCode)
        {
            // Decides whether a position touches a citation field and writes its code to
            // fieldCode. Three checks run in order and the first hit wins.
            Word.Range range = null;
            Word.Field field = null;
            object st = start;
            object ed = WpsGlobals.ActiveDocument.Content.End;

            int fildCount = 0;
            int fieldCountTwo = 0;

            //插入光标的起始位置
            range = WpsGlobals.ActiveDocument.Range(ref st, ref ed);
            if (range.Fields.Count > 0)
            {
                fildCount = range.Fields.Count;
                field = range.Fields[1];
                if (WpsFieldProcess.IsEvleVoField(ref field))
                {
                    var codeStart = field.Code.Start;
                    var codeEnd = field.Code.End;
                    var resultStart = field.Result.Start;
                    var resultEnd = field.Result.End;
                    // end counts when it is one position before or after the code or result
                    // bounds, or inside them. With the code spanning 100 to 130, every end from 99
                    // to 131 matches.
                    if (codeStart - 1 == end || codeEnd + 1 == end || (codeEnd + 1) > end && (codeStart - 1) < end
                        || resultStart - 1 == end || resultEnd + 1 == end || (resultEnd + 1) > end && (resultStart - 1) < end)
                    {
                        fieldCode = field.Code.Text;
                        return true;
                    }
                }
            }

            //插入光标的结束位置
            st = 0;
            ed = end;
            range = WpsGlobals.ActiveDocument.Range(ref st, ref ed);
            if (range.Fields.Count > 0)
            {
                fieldCountTwo = range.Fields.Count;
                // The second check takes the last field between the document start and end, and
                // matches only when end sits just past its code or its result.
                field = range.Fields[range.Fields.Count];
                if (WpsFieldProcess.IsEvleVoField(ref field))
                {
                    var codeEnd = field.Code.End;
                    var resultEnd = field.Result.End;
                    if (codeEnd + 1 == end || resultEnd + 1 == end)
                    {
                        fieldCode = field.Code.Text;
                        return true;
                    }
                }
            }


            //插入光标只有start没有end
            if (WpsGlobals.ActiveDocument.Fields.Count > (fildCount + fieldCountTwo))
            {
                // When the document has more fields than both counts together, the field right
                // after those counted before end is taken with no position test.
                field = WpsGlobals.ActiveDocument.Fields[fieldCountTwo + 1];
                if (WpsFieldProcess.IsEvleVoField(ref field))
                {
                    fieldCode = field.Code.Text;
                    return true;
                }
            }

            return false;
        }


        public static T GetSpecFieldData(Word.Field fdField)
        {
            // Data is read as Base64 text, decoded to bytes and deserialized as T. Text that is
            // not valid Base64 makes Convert.FromBase64String throw.
            return Formatter<T>.Deserializer(Convert.FromBase64String(fdField.Data));
        }

        //查找文本并返回域
        public static bool FindField(string fieldCode, ref Word.Field field)
        {
            object item = Word.WdGoToItem.wdGoToField;
            object direction = Word.WdGoToDirection.wdGoToFirst;
            Object name = fieldCode;
            object which = System.Reflection.Missing.Value;
            // Word's GoTo is asked for the first field, with the code passed as the name argument.
            Word.Range SelRange = WpsGlobals.WordApplication.ActiveDocument.GoTo(ref item, ref direction,
                        ref which, ref name);
            if (SelRange == null)
                return false;
            // The returned range is stretched to the content end, and its first field is taken
            // when that field's code contains fieldCode. Because field is not reset, the result
            // relies on callers passing null.
            SelRange.SetRange(SelRange.Start, WpsGlobals.WordApplication.ActiveDocument.Content.End);

            if (SelRange.Fields.Count == 0)
                return false;

            if (SelRange.Fields[1].Code.Text.Contains(fieldCode))
                field = SelRange.Fields[1];
            return field != null;

        }
    }
}
