/*
 * Static helpers work on the document and window Selection held in WpsGlobals. They count and
 * navigate pages, work out a page's character range, pick fields by position and by
 * WpsFieldProcess.IsEvleVoField, save and restore the cursor, delete footnote text and named
 * fields, and load the journal style. Several methods move the live Selection as they work:
 * GoToPageNumber, GetOnePageRangePosition, GetCurrentPageField, both GetPageNoOfField overloads
 * and GotoOppositeLine. Callers can save the position with RecordCursor and restore it with
 * ResetCursor. GetJournal stores its journal in WpsGlobals.Journals under MemoryDataKey, and
 * GetFootNoteSettingByName reads it back from there.
 */
using EvleVo.KMS.Clients;
using EvleVo.KMS.Clients.OfficeAddin;
using Ixririo.EvleVo.Model.RefStyle;
using System;
using Word = Microsoft.Office.Interop.Word;
using System.Collections.Generic;
using System.Linq;

namespace EvleVo.KMS.Clients.OfficeAddin
{
    public class WpsTools
    {
        //得到文档的总页数
        public static int GetTotalPages()
        {
            // Missing.Value passed by ref leaves the optional second argument of ComputeStatistics
            // at its default.
            object missing = System.Reflection.Missing.Value;
            return WpsGlobals.ActiveDocument.ComputeStatistics(Word.WdStatistic.wdStatisticPages, ref missing);
        }

        //根据页码，调整光标到页面
        public static void GoToPageNumber(int pageIndex)
        {
            object type = Word.WdGoToItem.wdGoToPage;
            object missing = System.Reflection.Missing.Value;
            object direction = Word.WdGoToDirection.wdGoToNext;
            // The page number is passed as a string in the Name argument, with Count left missing.
            object strPageNumber = pageIndex.ToString();

            WpsGlobals.ActiveDocument.ActiveWindow.Selection.GoTo(ref type, ref direction, ref missing, ref strPageNumber);
        }

        //获取当前所在页码
        public static int GetCurrentPageNum()
        {
            // This is the page of the Selection's active end, so a selection that crosses pages
            // reports the page where it ends.
            return (int)WpsGlobals.WordApplication.Selection[Word.WdInformation.wdActiveEndPageNumber];
        }

        //获取某一页的起始范围
        public static RangePosition GetOnePageRangePosition(int pageIndex = 0)
        {
            // A pageIndex of 0 means the page the cursor is on now; either way the cursor is moved
            // to the page start.
            if (pageIndex == 0)
            {
                pageIndex = WpsTools.GetCurrentPageNum();                
            }
            WpsTools.GoToPageNumber(pageIndex); //调整当前光标到相应页
            Word.Selection selection = WpsTools.GetSelection();
            int start = selection.Start;
            Word.WdGoToItem type = Word.WdGoToItem.wdGoToPage;
            // GoToNext moves the Selection to the start of the following page, and that position
            // becomes the page's End.
            WpsGlobals.ActiveDocument.ActiveWindow.Selection.GoToNext(type);
            var startInt = int.Parse(start.ToString());
            // selection is the live window Selection, so after GoToNext moves it, selection.Start
            // reads the next page's start rather than the value captured before.
            var end = selection.Start;
            var endInt = int.Parse(end.ToString());
            // On the last page there is no next page, so Start does not change. Example: a last
            // page starting at 5000 in a 5400-character document gives the range 5000..5400.
            if (startInt == endInt)
            {
                endInt = WpsGlobals.ActiveDocument.Range().End;
            }
            return new RangePosition { Start = startInt, End = endInt };
        }

        //获取Word进程中Selection
        public static Word.Selection GetSelection()
        {
            return WpsGlobals.ActiveDocument.ActiveWindow.Selection;
        }

        //判断光标是否在脚注面版
        public static bool IsCursorInFootnotePanel()
        {
            Word.Selection selection=GetSelection();

            return selection[Word.WdInformation.wdInFootnoteEndnotePane];
        }

        //从nfFields中过滤出位于start和end之间的nf域
        public static List<Word.Field> SearchFields(IEnumerable<Word.Field> ls_Field, int start, int end, Func<IEnumerable<Word.Field>, IEnumerable<Word.Field>> filter = null)
        {
            // A field is kept only when its whole Result range lies inside start..end; a field
            // that crosses either bound is dropped. The optional filter runs after this, and a
            // null result from it gives an empty list.
            var fields = ls_Field.Where(f => f.Result.Start >= start && f.Result.End <= end);
            if (filter != null)
            {
                fields = filter(fields);
            }           
            return fields != null ? fields.ToList() : new List<Word.Field>();
        }

        //重载：从nfFields中过滤出位于页面范围p中的nf域
        public static List<Word.Field> SearchFields(IEnumerable<Word.Field> ls_Field, RangePosition p, Func<IEnumerable<Word.Field>, IEnumerable<Word.Field>> filter = null)
        {
            // Same rule as the overload above, with the bounds taken from the RangePosition.
            var fields = ls_Field.Where(f => f.Result.Start >= p.Start && f.Result.End <= p.End);
            if (filter != null)
            {
                fields = filter(fields);
            }           
            return fields != null ? fields.ToList() : new List<Word.Field>();
        }

        //获取当前所在页的nf域对象
        public static List<Word.Field> GetCurrentPageField(List<Word.Field> ls_Field)
        {
            // Leaves the cursor at the start of the page after the current one, or unchanged on
            // the last page.
            RangePosition pos = WpsTools.GetOnePageRangePosition();
            return SearchFields(ls_Field, pos);
        }

        //获取光标开始到文档结尾的Range
        public static Word.Range GetCursorToDocumentEnd()
        {
            object start = WpsTools.GetSelection().Start;
            object end = WpsGlobals.ActiveDocument.Range().End;
            // Runs from the cursor's start, so any selected text is included.
            return WpsGlobals.ActiveDocument.Range(ref start, ref end);
        }

        //获取文档开头到光标结尾的Range
        public static Word.Range GetDocumentStartToCursor()
        {
            Word.Selection selection = WpsTools.GetSelection();
            object start = WpsGlobals.ActiveDocument.Range().Start;
            // Ends at the selection's start, so selected text is not included.
            object end = selection.Start;
            return WpsGlobals.ActiveDocument.Range(ref start, ref end);
        }

        public static Word.Range GetRange(int startNum,int endNum)
        {
            object start = startNum;
            object end = endNum;
            return WpsGlobals.ActiveDocument.Range(ref start, ref end);
        }

        //读取光标后所有的有效nf域
        public static IEnumerable<Word.Field> SearchNFFields(IEnumerable<Word.Field> ls_Field, int start = 0, int end = 0)
        {
            // When start and end are both 0, no position check is done and every EvleVo field in
            // the list is returned as a lazy sequence.
            if (start == 0 && end == 0)
            {
                return ls_Field.Where(f =>
               {
                   return WpsFieldProcess.IsEvleVoField(ref f);
               });
            }
            return WpsTools.SearchFields(ls_Field, start, end, fields =>
            fields.Where(f =>
            {
                return WpsFieldProcess.IsEvleVoField(ref f);
            }));
        }

        public static List<Word.Field> GetAfterCursorFields(List<Word.Field> ls_Field)
        {
            int start = WpsTools.GetSelection().Start;
            int end = WpsGlobals.ActiveDocument.Range().End;
            var fields = new List<Word.Field>();
            var wpsFiledProcessor = new WpsFieldProcessor();
            // The current field's code is looked up under MemoryDataKey. If a matching field is
            // found, it goes first in the list, ahead of the EvleVo fields from the cursor to the
            // document end.
            var currentField = WpsGlobals.CurrentField[WpsGlobals.MemoryDataKey];
            Word.Field field = null;
            if (wpsFiledProcessor.GetFieldByCode(currentField, ref field))
            {
                fields.Add(field);
            }
            var otherFields = SearchNFFields(ls_Field, start, end);
            if (otherFields != null)
            {
                fields.AddRange(otherFields);
            }
            return fields;
        }

        //读取任意field所在的页码
        public static int GetPageNoOfField(Word.Field field)
        {
            // Select moves the cursor onto the field, so the page read next is the field's page
            // and the cursor stays there.
            field.Select();
            return WpsTools.GetCurrentPageNum();
        }

        //读取给定起始和结束位置的Field所在的页码
        public static int GetPageNoOfField(int start,int end)
        {
            // Every page is visited with GetOnePageRangePosition, so the cursor ends up moved.
            // Each page's End equals the next page's Start, so a span ending exactly on a boundary
            // matches the earlier page first.
            Dictionary<int, RangePosition> pages = new Dictionary<int, RangePosition>();
            int maxPageNum = WpsTools.GetTotalPages();
            for (int i = 1; i <= maxPageNum; i++)
            {
                pages.Add(i, WpsTools.GetOnePageRangePosition(i));
            }
            // Returns 0 when no page holds the whole span. Example: with page 1 as 0..1200 and
            // page 2 as 1200..2500, start 1100 and end 1300 match neither page.
            var pageNo = pages.FirstOrDefault(p => p.Value.Start <= start && p.Value.End >= end);
            return pageNo.Key;
        }

        //光标根据行移动，例如（-5，表示当前光标上移5行），可简单用于同页取证文献作者的比对
        public static void GotoOppositeLine(int lineNum,int pageNo)
        {
            Word.Selection selection = WpsTools.GetSelection();

            object missing = System.Reflection.Missing.Value;
            object Type = Word.WdGoToItem.wdGoToLine;

            if (pageNo == 1)
            {
                // On page 1 the line count is reduced by one before the move.
                lineNum--;
            }
            // Zero or negative counts move back and positive counts move forward, by the absolute
            // value of lineNum. Example: lineNum 3 on page 2 gives next with count 3; lineNum 1 on
            // page 1 becomes 0 and gives previous with count 1.
            object direction = lineNum <= 0 ? Word.WdGoToDirection.wdGoToPrevious : Word.WdGoToDirection.wdGoToNext;
            object Count = Math.Abs(lineNum) == 0 ? 1 : Math.Abs(lineNum);//如果为 0 光标所在行上一次的光标位置
            selection.GoTo(ref Type, ref direction, ref Count, ref missing);
        }

        //光标向左移动一个词
        public static void MoveLeft()
        {
            object ObjUnit = Word.WdUnits.wdWord;
            object ObjCount = 1;
            Word.Selection selection = WpsTools.GetSelection();
            object ObjMove = System.Reflection.Missing.Value;
            // The move is one word unit to the left; the Extend argument is left missing.
            selection.MoveLeft(ref ObjUnit, ref ObjCount, ref ObjMove); //左移一个词
        }

        //光标向右移动指定的字符数
        public static void MoveRight(int columnNumber)
        {
            object ObjMove = System.Reflection.Missing.Value;
            object ObjCount = columnNumber;
            object ObjUnit = Word.WdUnits.wdCharacter;
            Word.Selection selection = WpsTools.GetSelection();
            // The count is in characters; a count of 0 comes from a recorded column of 1.
            selection.MoveRight(ref ObjUnit, ref ObjCount, ref ObjMove);
        }

        //指定光标到一个区域的开始
        public static void ResetCursor(int[] cursorInfos)
        {
            // The page jump comes first because GotoOppositeLine moves relative to where the
            // cursor lands on that page. The 1-based column is a move right by one less.
            WpsTools.GoToPageNumber(cursorInfos[0]);
            // cursorInfos holds page, line and column in the order RecordCursor returns them, so
            // it needs at least three elements. The line number is the count passed to
            // GotoOppositeLine.
            WpsTools.GotoOppositeLine(cursorInfos[1], cursorInfos[0]);
            WpsTools.MoveRight(cursorInfos[2] - 1); //调整光标到Field结束标签开始处
        }

        //记录光标位置
        public static int[] RecordCursor()
        {
            Word.Selection selection = WpsTools.GetSelection();

            // Line and column belong to the first character, but the page belongs to the active
            // end. For a selection that crosses pages, these can refer to different pages.
            object lineNumber = selection[Word.WdInformation.wdFirstCharacterLineNumber];
            object pageNumber = selection[Word.WdInformation.wdActiveEndPageNumber];
            object columnNumber = selection[Word.WdInformation.wdFirstCharacterColumnNumber];

            return new int[] { int.Parse(pageNumber.ToString()), int.Parse(lineNumber.ToString()), int.Parse(columnNumber.ToString()) };
        }

        //删除脚注首字符上标和制表符
        //start：脚注起始位置
        //end：脚注结束位置
        public static void DeleteFootNoteContentStartChars(int start, int end)
        {
            // The pane is switched to the footnotes view before the Selection's range is taken, so
            // start and end are applied to the range obtained after the switch.
            WpsGlobals.WordApplication.ActiveWindow.ActivePane.View.SeekView = Word.WdSeekView.wdSeekFootnotes;
            Word.Range rg = WpsGlobals.WordApplication.Selection.Range;
            rg.SetRange(start, end);
            object unit = System.Reflection.Missing.Value;
            object count = System.Reflection.Missing.Value;
            // With unit and count missing, Delete removes the whole range set above.
            rg.Delete(ref unit, ref count);
        }

        //删除文档中“参考文献”与“NF证明性”域
        public static void DeleteReferenceField()
        {
            var wpsFieldProcessor = new WpsFieldProcessor();
            Word.Field fieldBIB = null;
            // Each field is looked up by its exact code and deleted only if GetFieldByCode finds
            // it; an absent field is skipped.
            if (wpsFieldProcessor.GetFieldByCode("ADDIN EvleVo.Bib", ref fieldBIB))
            {
                fieldBIB.Delete();
            }
            Word.Field fieldProofread = null;
            if (wpsFieldProcessor.GetFieldByCode("ADDIN EvleVo.Proofread", ref fieldProofread))
            {
                fieldProofread.Delete();
            }
        }

        //根据服务器当前数据获取journal对象，根据文档当前引注式样选择服务器当前数据
        public static Journal GetJournal()
        {
            Journal journal = null;
            var remotingClient = new RemotingClient();
            var wpsStyle = new WpsStyle();
            // The style named in the document is fetched first, and the default style is used only
            // when that lookup returns null.
            journal = remotingClient.GetStyleByName(wpsStyle.UsingStyleName);
            if (journal == null)
            {
                journal = remotingClient.GetStyle(GetStyleMode.Default);
            }

            WpsGlobals.Journals[WpsGlobals.MemoryDataKey] = journal;//保证临时变量为最新值

            return journal;
        }

        //获取字符串对应的脚注设置项的值
        public static bool GetFootNoteSettingByName(string name)
        {
            bool isFootNote = false;

            // An unknown name, a null journal or any exception while reading gives false.
            try
            {
                var journal = WpsGlobals.Journals[WpsGlobals.MemoryDataKey];
                if (journal != null)
                {
                    switch (name)
                    {
                        case "IsFootNote":
                            isFootNote = journal.General.IsFootNote;
                            break; 
                        case "IsHandleRepeatBib":    //尾注情况：引文重复文献处理方法，选择连续重复 ：从下一页尾注提取查找上一页出现引文最近部分
                            // True only when repeated references are set to merge.
                            isFootNote = journal.FootNote.RefRepeatRule == FootNoteRepeatRule.Merge; 
                            break;
                        case "IsCrossPageNum":
                            // True only when reference numbering uses the AgainNum rule.
                            isFootNote = journal.FootNote.RefNumRule == RefNumberRule.AgainNum; 
                            break;                        
                    }
                }
            }
            catch
            { }

            return isFootNote;
        }
    }
}
