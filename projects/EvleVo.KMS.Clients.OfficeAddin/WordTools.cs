/*
 * Static helpers over the active Word document and its selection. They cover page counting and
 * navigation, page boundary lookup, filtering citation fields by position, saving and restoring
 * the cursor, deleting footnote text and reference-list fields, and loading the citation style and
 * its footnote settings. Several helpers work by moving the live selection: GoToPageNumber,
 * GetOnePageRangePosition, GetCurrentPageField and both GetPageNoOfField overloads. RecordCursor
 * and ResetCursor save and replay a position as page, line and column. Document-wide state comes
 * from Globals: the active document, the Word application and the per-document caches keyed by
 * Globals.MemoryDataKey.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Word = Microsoft.Office.Interop.Word;
using System.Linq.Expressions;
using System.Resources;
using EvleVo.KMS.Clients.Resources;

namespace EvleVo.KMS.Clients.OfficeAddin
{
    public class WordTools
    {
        /// <summary>
        /// 获取文档总页数
        /// </summary>
        /// <returns></returns>
        public static int GetTotalPages()
        {
            // A missing value leaves IncludeFootnotesAndEndnotes at its default.
            object Unit = System.Reflection.Missing.Value;
            Microsoft.Office.Interop.Word.WdStatistic stat = Microsoft.Office.Interop.Word.WdStatistic.wdStatisticPages;

            return Globals.ActiveDocument.ComputeStatistics(stat, ref Unit);
        }
        /// <summary>
        /// 跳到指定页
        /// </summary>
        /// <param name="pageIndex"></param>
        public static void GoToPageNumber(int pageIndex)
        {
            object what = Microsoft.Office.Interop.Word.WdGoToItem.wdGoToPage;

            object which = Microsoft.Office.Interop.Word.WdGoToDirection.wdGoToNext;

            object add = System.Reflection.Missing.Value;

            // The page number goes as a string into GoTo's fourth parameter, Name, while the
            // third, Count, is left missing.
            object count = pageIndex.ToString();

            Microsoft.Office.Interop.Word.Selection eventSource = Globals.ActiveDocument.ActiveWindow.Selection;

            eventSource.GoTo(ref what, ref which, ref add, ref count);
        }

        /// <summary>
        /// 获取当前页码
        /// </summary>
        /// <returns></returns>
        public static int GetCurrentPageNum()
        {
            // Page on which the selection's active end lies.
            return Globals.WordApplication.Selection.Information[Microsoft.Office.Interop.Word.WdInformation.wdActiveEndPageNumber];
        }

        public static RangePosition GetOnePageRangePosition(int pageIndex = 0)
        {
            // 0 means the page that holds the selection.
            if (pageIndex == 0)
                pageIndex = GetCurrentPageNum();

            // The start is taken at the top of the requested page and the end at the top of the
            // next page. Both are read by moving the live selection, so the cursor is left on the
            // following page.
            WordTools.GoToPageNumber(pageIndex);

            Microsoft.Office.Interop.Word.Selection selection = WordTools.GetSelection();

            int pageStart = selection.Start;

            Microsoft.Office.Interop.Word.WdGoToItem gotoPage = Microsoft.Office.Interop.Word.WdGoToItem.wdGoToPage;
            Globals.ActiveDocument.ActiveWindow.Selection.GoToNext(gotoPage);
            int pageEnd = selection.Start;

            // On the last page GoToNext cannot move, so start equals end and the end of the whole
            // document is used instead. For example, a last page starting at 1200 gives 1200 to
            // the document end.
            if (int.Parse(pageStart.ToString()) == int.Parse(pageEnd.ToString()))
            {
                object Unit = System.Reflection.Missing.Value;
                object Extend = System.Reflection.Missing.Value;
                pageEnd = Globals.ActiveDocument.Range(ref Unit, ref Extend).End;
            }

            return new RangePosition { Start = pageStart, End = pageEnd };
        }

        public static Microsoft.Office.Interop.Word.Selection GetSelection()
        {
            return Globals.ActiveDocument.ActiveWindow.Selection;
        }

        public static bool IsCursorInFootnotePanel()
        {
            return GetSelection().Information[Microsoft.Office.Interop.Word.WdInformation.wdInFootnoteEndnotePane];
        }

        public static List<Microsoft.Office.Interop.Word.Field> SearchFields(IEnumerable<Microsoft.Office.Interop.Word.Field> ls_Field, int start, int end, Func<IEnumerable<Microsoft.Office.Interop.Word.Field>, IEnumerable<Microsoft.Office.Interop.Word.Field>> filter = null)
        {
            // A field matches when its result lies wholly inside [start, end], with both bounds
            // inclusive. The optional filter then narrows the matches, and a null filter result
            // becomes an empty list.
            IEnumerable<Microsoft.Office.Interop.Word.Field> fields = ls_Field.Where(f => f.Result.Start >= start && f.Result.End <= end);
            if (filter != null)
            {
                fields = filter(fields);
            }

            if (fields != null)
            {
                return fields.ToList();
            }
            else
            {
                return new List<Microsoft.Office.Interop.Word.Field>();
            }
        }

        public static List<Microsoft.Office.Interop.Word.Field> SearchFields(IEnumerable<Microsoft.Office.Interop.Word.Field> ls_Field, RangePosition p, Func<IEnumerable<Microsoft.Office.Interop.Word.Field>, IEnumerable<Microsoft.Office.Interop.Word.Field>> filter = null)
        {
            // Same test as the start/end overload, with the bounds taken from a RangePosition.
            IEnumerable<Microsoft.Office.Interop.Word.Field> fields = ls_Field.Where(f => f.Result.Start >= p.Start && f.Result.End <= p.End);
            if (filter != null)
            {
                fields = filter(fields);
            }

            if (fields != null)
            {
                return fields.ToList();
            }
            else
            {
                return new List<Microsoft.Office.Interop.Word.Field>();
            }
        }

        /// <summary>
        /// 获取当前页的域对象
        /// </summary>
        /// <param name="ls_Field"></param>
        /// <returns></returns>
        public static List<Microsoft.Office.Interop.Word.Field> GetCurrentPageField(List<Microsoft.Office.Interop.Word.Field> ls_Field)
        {
            // Moves the selection while it locates the page bounds.
            RangePosition p = WordTools.GetOnePageRangePosition();
            return WordTools.SearchFields(ls_Field, p);
        }

        /// <summary>
        /// 获取当前光标到文档结尾的Range对象
        /// </summary>
        /// <returns></returns>
        public static Microsoft.Office.Interop.Word.Range GetCursorToDocumentEnd()
        {
            object start = GetSelection().Start;
            object end;
            object Unit = System.Reflection.Missing.Value;
            object Extend = System.Reflection.Missing.Value;
            // A Range built with both bounds missing covers the whole document, so its End is the
            // document end.
            end = Globals.ActiveDocument.Range(ref Unit, ref Extend).End;

            return Globals.ActiveDocument.Range(ref start, ref end);
        }
        /// <summary>
        /// 获取文档开始到当前光标的Range对象
        /// </summary>
        /// <returns></returns>
        public static Microsoft.Office.Interop.Word.Range GetDocumentStartToCursor()
        {
            Microsoft.Office.Interop.Word.Selection selection = GetSelection();

            object start, end;
            object Unit = System.Reflection.Missing.Value;
            object Extend = System.Reflection.Missing.Value;
            start = Globals.ActiveDocument.Range(ref Unit, ref Extend).Start;
            end = selection.Start;

            return Globals.ActiveDocument.Range(ref start, ref end);
        }

        public static Microsoft.Office.Interop.Word.Range GetRange(int startNum, int endNum)
        {
            object start = startNum;
            object end = endNum;
            return Globals.ActiveDocument.Range(ref start, ref end);
        }

        public static IEnumerable<Microsoft.Office.Interop.Word.Field> SearchNFFields(IEnumerable<Microsoft.Office.Interop.Word.Field> ls_Field, int start = 0, int end = 0)
        {
            // Both bounds 0 means no position filter and returns a deferred query over the whole
            // list. Any other pair first filters by inclusive result position and returns a list.
            if (start == 0 && end == 0)
            {
                return ls_Field.Where(f => FieldProcess.IsEvleVoField(ref f));
            }
            else
            {
                return WordTools.SearchFields(ls_Field, start, end, fields => fields.Where(f => FieldProcess.IsEvleVoField(ref f)));
            }
        }

        /// <summary>
        /// 获取当前文档中，当前光标后的域对象
        /// </summary>
        /// <returns></returns>
        public static List<Microsoft.Office.Interop.Word.Field> GetAfterCursorFields(List<Microsoft.Office.Interop.Word.Field> ls_Field)
        {
            int start = WordTools.GetSelection().Start;

            int end;

            object Unit = System.Reflection.Missing.Value;
            object Extend = System.Reflection.Missing.Value;
            end = Globals.ActiveDocument.Range(ref Unit, ref Extend).End;

            List<Microsoft.Office.Interop.Word.Field> results = new List<Microsoft.Office.Interop.Word.Field>();
            // The field recorded as current for this document comes first, looked up by its code.
            // EvleVo fields from the cursor to the document end follow, in list order.
            string strCode = Globals.CurrentField[Globals.MemoryDataKey];
            Microsoft.Office.Interop.Word.Field currField = null;
            FieldProcessor processor = new FieldProcessor();
            if (processor.GetFieldByCode(strCode, ref currField))
            {
                results.Add(currField);
            }

            IEnumerable<Microsoft.Office.Interop.Word.Field> otherFieldsInRange = SearchNFFields(ls_Field, start, end);
            if (otherFieldsInRange != null)
            {
                results.AddRange(otherFieldsInRange);
            }

            return results;
        }

        public static int GetPageNoOfField(Microsoft.Office.Interop.Word.Field field)
        {
            // Selects the field, so the cursor is left on it.
            field.Select();
            return GetCurrentPageNum();
        }

        public static int GetPageNoOfField(int start, int end)
        {
            // Visits every page with GetOnePageRangePosition, moving the selection through the
            // whole document. It then returns the first page whose bounds contain the whole span.
            // A span of 1190–1210 that crosses a page break at 1200 matches no page and gives the
            // default key 0.
            Dictionary<int, RangePosition> dPages = new Dictionary<int, RangePosition>();
            int totalPages = WordTools.GetTotalPages();
            for (int i = 1; i <= totalPages; i++)
            {
                dPages.Add(i, WordTools.GetOnePageRangePosition(i));
            }
            KeyValuePair<int,RangePosition> p= dPages.FirstOrDefault(kvp=>kvp.Value.Start<=start&&kvp.Value.End>=end);
            return p.Key;
        }

        public static void GotoOppositeLine(int lineNum, int pageNo)
        {
            Word.Selection selection = WordTools.GetSelection();

            object what = Word.WdGoToItem.wdGoToLine;
            object which, count;
            object add = Type.Missing;
            if (pageNo == 1)
            {
                lineNum--;
            }
            if (lineNum <= 0)
            {
                which = Word.WdGoToDirection.wdGoToPrevious;
            }
            else
            {
                which = Word.WdGoToDirection.wdGoToNext;
            }
            count = Math.Abs(lineNum);
            if (lineNum == 0) count = 1;

            // Here the count goes into GoTo's Count parameter and the missing value into Name.
            selection.GoTo(ref what, ref which, ref count, ref add);
        }

        public static void MoveLeft()
        {
            //向左移动光标
            object moveUnit = Word.WdUnits.wdWord;
            object movecount = 1;
            Word.Selection selection = WordTools.GetSelection();
            object Extend = Type.Missing;

            // With Extend missing, the selection moves one word left instead of extending.
            selection.MoveLeft(ref moveUnit, ref movecount, ref Extend);
        }

        public static void MoveRight(int columnNumber)
        {
            object Extend = Type.Missing;
            object movecount = columnNumber;
            object moveUnit = Word.WdUnits.wdCharacter;
            Word.Selection selection = WordTools.GetSelection();

            // Moves the selection right by the given number of characters instead of extending it.
            selection.MoveRight(ref moveUnit, ref movecount, ref Extend);
        }

        /// <summary>
        /// Replays RecordCursor output in the order page, line, column. The 1-based column is
        /// applied as a move right by one less than that many characters.
        /// </summary>
        public static void ResetCursor(int[] cursorInfos)
        {
            WordTools.GoToPageNumber(cursorInfos[0]);
            WordTools.GotoOppositeLine(cursorInfos[1], cursorInfos[0]);
            WordTools.MoveRight(cursorInfos[2] - 1);
        }

        public static int[] RecordCursor()
        {
            Word.Selection selection = WordTools.GetSelection();

            // Information returns objects, so each value is parsed from its string form. The array
            // order page, line, column is the order ResetCursor reads back.
            object line = selection.Information[Word.WdInformation.wdFirstCharacterLineNumber];
            object page = selection.Information[Word.WdInformation.wdActiveEndPageNumber];
            object column = selection.Information[Word.WdInformation.wdFirstCharacterColumnNumber];
            return new int[] { int.Parse(page.ToString()), int.Parse(line.ToString()), int.Parse(column.ToString()) };
        }

        /// <summary>
        /// 清空脚注域内容
        /// </summary>
        /// <param name="start"></param>
        /// <param name="end"></param>
        public static void DeleteFootNoteContentStartChars(int start, int end)
        {
            // Switches the active pane to show the footnotes before taking the selection's range,
            // then narrows that range to the given positions and deletes its content. The pane is
            // left showing footnotes.
            Globals.WordApplication.ActiveWindow.ActivePane.View.SeekView = Microsoft.Office.Interop.Word.WdSeekView.wdSeekFootnotes;
            Microsoft.Office.Interop.Word.Range range = Globals.WordApplication.Selection.Range;
            range.SetRange(start, end);
            object Count = System.Reflection.Missing.Value;
            object Unit = System.Reflection.Missing.Value;
            range.Delete(ref Count, ref Unit);
        }

        /// <summary>
        /// 删除旧的参考文献域
        /// </summary>
        public static void DeleteReferenceField()
        {
            FieldProcessor processor = new FieldProcessor();

            Microsoft.Office.Interop.Word.Field bibListTitle = null;
            // Each title is deleted only when GetFieldByCode reports it was found.
            if (processor.GetFieldByCode("ADDIN EvleVo.Bib", ref bibListTitle))
            {
                bibListTitle.Delete();
            }

            Microsoft.Office.Interop.Word.Field proofreadTitle = null;
            if (processor.GetFieldByCode("ADDIN EvleVo.Proofread", ref proofreadTitle))
            {
                proofreadTitle.Delete();
            }
        }

        /// <summary>
        /// 获取文献格式样式
        /// </summary>
        /// <returns></returns>
        public static Ixririo.EvleVo.Model.RefStyle.Journal GetJournal()
        {
            EvleVo.KMS.Clients.OfficeAddin.RemotingClient remotingClient = new RemotingClient();

            // 获取用户的样式
            Ixririo.EvleVo.Model.RefStyle.Journal journalStyle = remotingClient.GetStyleByName(new WordStyle().UsingStyleName);
            // The user's selected style is requested by name, and the server's default style is
            // used when none comes back. The result is cached in Globals.Journals under the
            // current document key, replacing any earlier entry.
            if (journalStyle == null)
            {
                //从服务器获取默认样式
                journalStyle = remotingClient.GetStyle(EvleVo.KMS.Clients.GetStyleMode.Default);
            }

            Globals.Journals[Globals.MemoryDataKey] = journalStyle;

            return journalStyle;
        }

        /// <summary>
        /// 获取脚注设置信息
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public static bool GetFootNoteSettingByName(string name)
        {
            bool enabled = false;

            // Any exception, such as a null General or FootNote section, is swallowed and leaves
            // the result false.
            try
            {
                Ixririo.EvleVo.Model.RefStyle.Journal journal = Globals.Journals[Globals.MemoryDataKey];
                if (journal != null)
                {
                    // Three names are recognised, and any other name gives false.
                    // 'IsHandleRepeatBib' is true only for the Merge repeat rule, and
                    // 'IsCrossPageNum' only for serial numbering.
                    switch (name)
                    {
                        case "IsFootNote":
                            enabled = journal.General.IsFootNote;
                            break;
                        case "IsHandleRepeatBib":
                            enabled = (journal.FootNote.RefRepeatRule == Ixririo.EvleVo.Model.RefStyle.FootNoteRepeatRule.Merge);
                            break;
                        case "IsCrossPageNum":
                            enabled = (journal.FootNote.RefNumRule == Ixririo.EvleVo.Model.RefStyle.RefNumberRule.SerialNum);
                            break;

                        default:
                            break;
                    }

                }
            }
            catch
            { }

            return enabled;
        }
    }
}
