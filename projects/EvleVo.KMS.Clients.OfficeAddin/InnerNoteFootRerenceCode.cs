/*
 * Creates or refreshes the display of one footnote-style citation field after bibliographies are
 * inserted into it. When the document holds fewer memory entries than Globals.MaxMemCount, it
 * rereads every field and renumbers the whole document. Otherwise it does a partial update that
 * numbers the new entries either per page or across pages, depending on Globals.IsCrossPageNum,
 * and reuses the number of a work already cited on the same page. New entries go into the shared
 * Globals.DictMemoryData list, and the field's text is rebuilt from the sorted numbers of its own
 * entries. GetExistBibsInOnePage maintains the page-to-work index used to find those repeats.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ixririo.EvleVo.Model.RefStyle;
using Word = Microsoft.Office.Interop.Word;
using EvleVo.KMS.Clients.Model;

namespace EvleVo.KMS.Clients.OfficeAddin
{
    public class InnerNoteFootRerenceCode : IInnerReferenceCode
    {
        /// <summary>
        /// 局部更新引用
        /// </summary>
        /// <param name="fieldData"></param>
        /// <param name="bibliographies"></param>
        /// <param name="journalStyle"></param>
        public void CreateInnerReferenceCode(FieldData fieldData, List<Bibliography> bibliographies, Journal journalStyle, Dictionary<Guid, string> _dict_Computed = null)
        {
            // Small documents take the full path: the partial-update flag is cleared, all fields
            // are read back, sorted, renumbered and their display text rewritten, and the method
            // returns.
            int maxCount = Globals.MaxMemCount;
            var allMemoryData = Globals.DictMemoryData[Globals.MemoryDataKey];
            if (allMemoryData.Count < maxCount)
            {
                Globals.IsFootNoteStartPartialUpdate[Globals.MemoryDataKey] = false;
                AbstractBibliographyManage bibliographyManage = BibliographyFactory.CreateBibliographyManageInstance(true);
                bibliographyManage.ReadAllField(false);
                Globals.MemoryDataProcessor.Sort(Globals.MemoryDataKey);
                new BibliographiesFormat().ComputeReferenceOrder(journalStyle.CodedOrder, journalStyle.PageFormat, ref _dict_Computed, Globals.BibTableAccessor);
                new FieldShowDataTreatFootNote().WriteDataToNFField(journalStyle.CodedOrder.UseSuperScript, Globals.MemoryDataKey);
                return;
            }
            // From here the partial path runs; the flag and the recorded cursor are stored per
            // document key in Globals.
            Globals.IsFootNoteStartPartialUpdate[Globals.MemoryDataKey] = true;
            Globals.CurrentCursor[Globals.MemoryDataKey] = WordTools.RecordCursor();
            var memoryDataCached = Globals.DictMemoryData[Globals.MemoryDataKey];
            memoryDataCached.Sort(new MemoryDataProcessor.MemoryDataBPhysicsIDInFieldIDSorter());
            MemoryDataProcessor processor = new MemoryDataProcessor();
            Word.Field currentField = null;
            new FieldProcessor().GetFieldByCode(fieldData.FieldCode, ref currentField);
            // Page 1 is the fallback when no field with this code is found.
            int pageNo = 1;
            if (currentField != null)
            {
                pageNo = WordTools.GetPageNoOfField(currentField);
            }

            // Index of works already cited on each page, built from every cached entry; each value
            // has the form "physics;physics" (see GetExistBibsInOnePage).
            var existBibsInOnePage =
                new Dictionary<int, Dictionary<Guid, string>>(); // dict<pageNo,dict<bibliographyID,bphysicsID.blogicid>>
            foreach (var item in memoryDataCached)
            {
                GetExistBibsInOnePage(existBibsInOnePage, item);
            }
            for (int i = 0; i < bibliographies.Count; i++)
            {
                int fID;
                int bPhysicsID = 1;
                // 同一页引用处理
                if (!Globals.IsCrossPageNum)
                {
                    var querys = memoryDataCached.Where(c => c.PageNo == pageNo);
                    if (querys == null || querys.Count() == 0)
                    {
                        fID = 1;
                        bPhysicsID = 1;
                    }
                    else
                    {
                        bPhysicsID = processor.SetInsertFieldLogicIdOnePage(fieldData.FieldCode, pageNo);
                        fID = processor.SetInsertFieldPhysicsIdOnePage(memoryDataCached,
                            bibliographies[i].BibliographyId, pageNo, fieldData.FieldCode);
                    }

                }
                // 跨页引用处理
                else
                {
                    // Cross-page numbering derives both numbers from the whole cached list and the
                    // field code.
                    bPhysicsID = processor.SetInsertFieldLogicId(fieldData.FieldCode);
                    fID = processor.SetInsertFieldPhysicsId(memoryDataCached,
                        bibliographies[i].BibliographyId);
                }

                // By position, the value from the SetInsertField...LogicId call becomes
                // FieldLogicID, and fID becomes both BPhysicsID and BLogicID; i records the work's
                // order within the field.
                var memoryData = MemoryDataFactory.GetInstance(fieldData,
                    bibliographies[i].BibliographyId, bPhysicsID, fID, i);
                memoryData.PageNo = pageNo;
                bool isRepeat = false;
                // A work already cited on this page reuses the earlier number: a stored "3;3" sets
                // both BLogicID and BPhysicsID to 3.
                if (existBibsInOnePage.ContainsKey(memoryData.PageNo) && existBibsInOnePage[memoryData.PageNo].ContainsKey(bibliographies[i].BibliographyId))
                {
                    string[] bIDs = existBibsInOnePage[memoryData.PageNo]
                        [bibliographies[i].BibliographyId]
                        .Split(new string[] { ";" }, StringSplitOptions.RemoveEmptyEntries);
                    memoryData.BLogicID = int.Parse(bIDs[0]);
                    memoryData.BPhysicsID = int.Parse(bIDs[1]);
                    // Only the Merge rule marks the entry as a repeat that creates no footnote;
                    // under other rules it keeps the reused number and still gets a footnote.
                    if (journalStyle.FootNote.RefRepeatRule == FootNoteRepeatRule.Merge)
                    {
                        memoryData.IsCreateFootNote = false;
                        isRepeat = true;
                    }
                }

                // New works are added to the page index so that later works in this same loop see
                // them; a key already present is left unchanged.
                if (!isRepeat)
                {
                    GetExistBibsInOnePage(existBibsInOnePage, memoryData);
                    memoryData.IsCreateFootNote = true;
                }

                // The processor is given the new entry's numbers before the entry is added; the
                // per-page update is called only under per-page numbering.
                processor.UpdataMemoryFieldLogicId(memoryData.FieldLogicID);
                if (!Globals.IsCrossPageNum)
                {
                    processor.UpdataMemoryBibPhysicsId(memoryData.BPhysicsID, pageNo, fieldData.FieldCode);
                }

                // The entry is appended to the shared list unless the processor reports it as a
                // repeat of one already there.
                if (!processor.IsRepeat(
                    Globals.DictMemoryData[Globals.MemoryDataKey], memoryData))
                {
                    Globals.DictMemoryData[Globals.MemoryDataKey].Add(memoryData);
                }
                memoryDataCached = Globals.DictMemoryData[Globals.MemoryDataKey];
            }
            // The list is re-sorted after all additions, before this field's numbers are read
            // back.
            memoryDataCached.Sort(new MemoryDataProcessor.MemoryDataBPhysicsIDInFieldIDSorter());

            // The numbers are the BPhysicsID of every entry with this FieldID, including those
            // added above; sorting turns 5, 2, 3 into 2, 3, 5 before formatting.
            List<int> serialNums = MemoryDataFactory.GetSerialNumsByFieldID(fieldData.FieldID);//获取文档中当前规则下的所有题录引用序号
            serialNums.Sort();//排序
            var bibIdCor = new CorrectIntextBibId();
            InTextCodedOrder orderType = journalStyle.CodedOrder;
            // The coded-order rules turn the sorted numbers into the field text, which is then
            // written with or without superscript.
            string result = bibIdCor.OrderedArrangementBibLogicId(serialNums, orderType);
            new FieldProcessor().UpdateForFootNoteDispText(fieldData.FieldCode, result, journalStyle.CodedOrder.UseSuperScript);
        }

        /// <summary>
        /// 取得在当前页已经存在的题录信息
        /// </summary>
        /// <param name="existBibsInOnePage"></param>
        /// <param name="item"></param>
        private static void GetExistBibsInOnePage(
            Dictionary<int, Dictionary<Guid, string>> existBibsInOnePage, MemoryData item)
        {
            // A page gets an entry the first time it is seen, and a work is recorded only at its
            // first appearance there, so earlier entries win. The stored string repeats BPhysicsID
            // on both sides of the semicolon: 4 gives "4;4".
            if (!existBibsInOnePage.ContainsKey(item.PageNo))
            {
                existBibsInOnePage.Add(item.PageNo, new Dictionary<Guid, string>());
            }
            if (!existBibsInOnePage[item.PageNo].ContainsKey(item.BibliographyID))
            {
                existBibsInOnePage[item.PageNo].Add(item.BibliographyID, string.Format("{0};{1}", item.BPhysicsID, item.BPhysicsID));
            }
        }
    }
}
