/*
 * Helpers over Word's field collections for the add-in's own fields. They unlink or blank those
 * fields across the document, move the selection to the next or previous one, test whether a
 * position sits on one, locate one by code, and decode the Base64 payload stored in a field's
 * Data. Recognition goes through FieldProcess checks, and footnote mode and cached memory data
 * come from Globals keyed by MemoryDataKey. The type parameter matters only to GetSpecFieldData,
 * which deserializes into T.
 */
using Microsoft.Office.Interop.Word;
using Ixririo.EvleVo.Common.Helper;
using System;
using System.Collections.Generic;
using System.Linq;

namespace EvleVo.KMS.Clients.OfficeAddin
{
    /// <summary>
    /// 通用方法工具类
    /// </summary>
    internal class CommonUtil<T> where T : class
    {
        /// <summary>
        /// 分析文章内所有的EvleVo域
        /// </summary>
        public static void AnalysisAllNFFieldAndUnLink()
        {
            // Field indexes are 1-based. Unlink turns a field into plain text and drops it from
            // the collection, so the index is stepped back to revisit the same slot, which now
            // holds the next field. The loop ends once the index passes the current count.
            int index = 1;//ActiveDoc.Fields.Count是动态的
            if (Globals.ActiveDocument.Fields.Count <= 0)
                return;
            do
            {
                bool isEvleVoBib = false;
                Field field = Globals.ActiveDocument.Fields[index++];
                isEvleVoBib = FieldProcess.IsEvleVoField(ref field);
                // Besides FieldProcess's check, any add-in field whose code contains the
                // bibliography-list marker is also unlinked.
                if (!isEvleVoBib && field.Type == WdFieldType.wdFieldAddin)//检验是否添加插件域
                {
                    if (field.Code.Text.Contains("ADDIN EvleVo.Bib"))
                        isEvleVoBib = true;
                }
                if (isEvleVoBib)
                {
                    field.Unlink();
                    index -= 1;
                }
            }
            while (index > 0 && index <= Globals.ActiveDocument.Fields.Count);
           
        }


        /// <summary>
        /// 分析所有参考文献域并删除域显示字符
        /// </summary>
        public static void AnalysisAllNFFieldAndDeleteDispText(ref Fields fdList)
        {
            Field field = null;
            int index = 1;
            while(index <= fdList.Count)
            {
                field = fdList[index++];
                if (FieldProcess.IsEvleVoField(ref field) || FieldProcess.IsEvleVoBibField(ref field) || FieldProcess.IsEvleVoProoreadField(ref field))
                {
                    // Only the displayed result is cleared; the field and its code remain, so the
                    // count does not change and the index simply advances.
                    field.Result.Text = string.Empty;
                }
            }
        }


        /// <summary>
        /// 如果光标处没有域则循环查找方向域并定位到域前
        /// </summary>
        public static int LocationField(bool Direction, ref Field fd_Location)
        {
            // Returns 0 when a field was selected, or when searching forward in footnote mode with
            // the cursor already in the footnote pane. Returns 2 when no matching field was found.
            // The chosen field is also handed back through fd_Location.
            bool isCrsInFootnotePanel = WordTools.IsCursorInFootnotePanel();
            if (Direction)//自文上而下查找（左/下）
            {
                if (Globals.IsFootNote)
                {
                    if (isCrsInFootnotePanel)
                        return 0;
                }
                // Forward search covers the range from the selection end to the end of the content
                // and selects the first add-in field in that range.
                object currentRangStart = Globals.WordApplication.Selection.End;
                object documentContentEnd = Globals.ActiveDocument.Content.End;
                Range currentFindRange = Globals.ActiveDocument.Range(ref currentRangStart, ref documentContentEnd);
                if (currentFindRange == null)
                    return 2;
                Fields fields = currentFindRange.Fields;
                if (fields == null || fields.Count == 0)
                {
                    return 2;
                }
                for (int i = 1; i <= fields.Count; i++)
                {
                    fd_Location = fields[i];
                    if (FieldProcess.IsEvleVoField(ref fd_Location))
                    {
                        fd_Location.Select();
                        return 0;
                    }
                }
            }
            else//自底向上查找(右/上)
            {

                if (Globals.IsFootNote)
                {
                    if (isCrsInFootnotePanel)
                    {
                        // In the footnote pane, the candidate fields are those referenced by
                        // memory data on the current page, put in logical order and deduplicated,
                        // and the last recognised one is selected. If none qualifies, the search
                        // falls through to the body search below.
                        int pageNo = WordTools.GetCurrentPageNum();
                        List<MemoryData> cache = Globals.DictMemoryData[Globals.MemoryDataKey];
                        var mds_CurrentPageRefs = cache.Where(m => m.PageNo == pageNo);
                        List<Field> fields = new List<Field>();
                        if (mds_CurrentPageRefs == null)
                            return 2;
                        List<MemoryData> inOrderValueArray = mds_CurrentPageRefs.ToList();
                        inOrderValueArray.Sort(new MemoryDataProcessor.MemoryDataFieldLogicSorter());
                        List<Field> AllFields = Globals.Fields[Globals.MemoryDataKey];
                        foreach (MemoryData item in inOrderValueArray)
                        {
                            Field fd = AllFields.Find(f => f.Code.Text == item.FieldCode);
                            if (fd != null && !fields.Contains(fd))
                                fields.Add(fd);
                        }
                        if (fields.Count == 0)
                            return 2;
                        for (int i = fields.Count - 1; i >= 0; i--)
                        {
                            fd_Location = fields[i];
                            if (FieldProcess.IsEvleVoField(ref fd_Location))
                            {
                                fd_Location.Select();
                                return 0;
                            }
                        }
                    }
                }

                // Backward search covers the range from the start of the content up to the
                // selection start and scans from the last field toward the first, so the nearest
                // preceding field wins.
                object currentRangStart = Globals.ActiveDocument.Content.Start;
                object documentContentEnd =  Globals.WordApplication.Selection.Start;
                Range currentFindRange = Globals.ActiveDocument.Range(ref currentRangStart, ref documentContentEnd);
                if (currentFindRange == null)
                    return 2;
                Fields fields_Top = currentFindRange.Fields;
                if (fields_Top == null || fields_Top.Count == 0)
                {
                    return 2;
                }
                for (int i = fields_Top.Count; i >= 1; i--)
                {
                    fd_Location = fields_Top[i];
                    if (FieldProcess.IsEvleVoField(ref fd_Location))
                    {
                        fd_Location.Select();
                        return 0;
                    }
                }
            }
            return 2;
        }


        /// <summary>
        /// 判断光标是否在NF域区域内
        /// </summary>
        public static bool JudgeCursorIsInNFDomain(int start, int end, ref string fieldCode)
        {
            Range currentRange = null;
            Field dp = null;
            object rangStart = start;
            object rangEnd = Globals.ActiveDocument.Content.End;
            int fieldCountBeforeCursor = 0;
            int fieldCountAfterCursor = 0;
            // First check: the earliest field from start onward counts if end lies within one
            // position of its code or result span. For example, with a code span of 10 to 20, an
            // end of 21 matches through Code.End + 1, and an end of 15 matches as inside the span.
            currentRange = Globals.ActiveDocument.Range(ref rangStart, ref rangEnd);
            if (currentRange.Fields.Count > 0)
            {
                fieldCountBeforeCursor = currentRange.Fields.Count;
                dp = currentRange.Fields[1];
                if (FieldProcess.IsEvleVoField(ref dp))
                {
                    if ((dp.Code.Start - 1 == end) || (dp.Code.End + 1 == end) || (dp.Code.End + 1 > end && dp.Code.Start - 1 < end) ||
                        (dp.Result.Start - 1 == end) || (dp.Result.End + 1 == end) || (dp.Result.End + 1 > end && dp.Result.Start - 1 < end))
                    {
                        fieldCode = dp.Code.Text;
                        return true;
                    }
                }
            }
            rangStart = 0;
            rangEnd = end;
            // Second check: the last field before end counts only if end lies directly after its
            // code or result.
            currentRange = Globals.ActiveDocument.Range(ref rangStart, ref rangEnd);
            if (currentRange.Fields.Count > 0)
            {
                fieldCountAfterCursor = currentRange.Fields.Count;
                dp = currentRange.Fields[currentRange.Fields.Count];
                if (FieldProcess.IsEvleVoField(ref dp))
                {
                    if ((dp.Code.End + 1 == end) || (dp.Result.End + 1 == end))
                    {
                        fieldCode = dp.Code.Text;
                        return true;
                    }
                }
            }
            // fieldCountAfterCursor counts the range (0, end), the fields before the cursor, so
            // the field spanning the cursor is the one after them.
            if (Globals.ActiveDocument.Fields.Count > fieldCountBeforeCursor + fieldCountAfterCursor)
            {
                fieldCode = Globals.ActiveDocument.Fields[fieldCountAfterCursor + 1].Code.Text;
                return true;
            }
            return false;
           
        }
        /// <summary>
        /// 将域内数据反序列化
        /// </summary>
        public static T GetSpecFieldData(Field fdField)
        {
            // Field.Data holds Base64 text; Convert.FromBase64String throws FormatException on
            // malformed data before deserialization is reached.
            return Ixririo.EvleVo.Common.Helper.Formatter<T>.Deserializer(System.Convert.FromBase64String(fdField.Data));
        }

        /// <summary>
        /// 根据域代码查找域，只查找第一个匹配的
        /// </summary>
        public static bool FindField(string fieldCode, ref Field field)
        {
            object goTo = WdGoToItem.wdGoToField;
            object first = WdGoToDirection.wdGoToFirst;
            object objrName = fieldCode;
            object missing = System.Reflection.Missing.Value;
            // GoTo jumps to the first field named by the code. The range is then stretched to the
            // end of the content so that its first field can be compared with fieldCode.
            Range rangefind = Globals.WordApplication.ActiveDocument.GoTo(ref goTo, ref first, ref missing, ref objrName);
            if (rangefind == null)
                return false;
            rangefind.SetRange(rangefind.Start, Globals.WordApplication.ActiveDocument.Content.End);
            if (rangefind.Fields.Count == 0)
                return false;
            if (rangefind.Fields[1].Code.Text.Contains(fieldCode))
            {
                field = rangefind.Fields[1];
            }
            // field is assigned only on a match, so a value that was passed in already set is left
            // as it was and decides the result.
            return field != null;
        }
    }
}
