/*
 * Rebuilds the in-memory citation list for the document key WpsGlobals.MemoryDataKey from the
 * document's fields. Both ReadAllField and InitMemory lock WpsGlobals.DictMemoryData and walk the
 * fields in order. They parse each recognized field's JSON data into a FieldData and make one
 * MemoryData per distinct bibliography, numbered with running counters. The finished list replaces
 * the entry in WpsGlobals.DictMemoryData. ReadAllField can restart numbering on each page and can
 * refresh bibliographies from the server first, while InitMemory numbers across the whole
 * document. Fields whose data yields no FieldData are removed through Deletefield.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Word = Microsoft.Office.Interop.Word;
using EvleVo.KMS.Clients;
using EvleVo.KMS.Clients.Model;

namespace EvleVo.KMS.Clients.OfficeAddin
{
    public class WpsFootNoteMemoryDataManage
    {

        /// <summary>
        /// 读取所有的Field,并将数据添加到内存
        /// </summary>
        /// <param name="isSync">是否自动与服务器数据校准</param>
        /// <returns></returns>
        public bool ReadAllField(bool isSync = false)
        {
            // Passes readBib as false, so bibliographies go into the cached list rather than
            // through BibTableAccessor.Add, and uses the global cross-page setting.
            List<Word.Field> footNote_Field = WpsGlobals.Fields[WpsGlobals.MemoryDataKey];
            var isCrossPageNum = WpsGlobals.IsCrossPageNum;
            return ReadAllField(isSync,false, footNote_Field, isCrossPageNum);
        }

        /// <summary>
        /// 读取所有的Field,并将数据添加到内存
        /// </summary>
        /// <param name="isSync">是否自动与服务器数据校准</param>
        /// <param name="readBib">读取文档中使用了文献数据</param>
        /// <param name="footNote_Field">需要读取的Field</param>
        /// <param name="isCrossPageNum">是否跨页编号</param>
        /// <returns></returns>
        public bool ReadAllField(bool isSync, bool readBib, List<Word.Field> footNote_Field, bool isCrossPageNum = true)
        {
            // The lock object is the dictionary itself, so replacing its entry at the end of the
            // method does not change what later callers lock on.
            lock (WpsGlobals.DictMemoryData)
            {
                //记录光标位置
                WpsGlobals.CurrentCursor[WpsGlobals.MemoryDataKey] = WpsTools.RecordCursor();

                // The existing list is emptied in place before it is refilled, so anyone holding a
                // reference to it sees it empty.
                List<MemoryData> memoryData = WpsGlobals.DictMemoryData[WpsGlobals.MemoryDataKey];
                memoryData.Clear();

                // Running number given to each new citation as BLogicID. When numbering is per
                // page it returns to 1 whenever the page changes.
                int pysicsID = 1;
                // Passed to MemoryDataFactory as the logic argument and advanced once per
                // processed field, not once per bibliography.
                int pageNoForCrossPage = 1;
                // Maps page number to bibliography id to a "logic;physics" string. It lets a
                // bibliography cited again on the same page reuse its numbers.
                Dictionary<int, Dictionary<Guid, string>> dicLogicIDToPysicsID = new Dictionary<int, Dictionary<Guid, string>>();
                // Despite its name, this is keyed by memData.FieldID and caches the field's result
                // text, so the field lookup runs once per field id.
                Dictionary<Guid, string> dicBibIDToPhysicsID = new Dictionary<Guid, string>();
                Word.Field fd_Field = null;
                List<Bibliography> bibsForCrossPage = new List<Bibliography>();
                // With cross-page numbering every document field is walked so the counters cover
                // the whole document. The result is narrowed to footNote_Field after the loop.
                List<Word.Field> filed_Collection = isCrossPageNum ? WpsGlobals.Fields[WpsGlobals.MemoryDataKey] : footNote_Field;
                int footNote_pageNo = 1;
                for (int fieldIndex = 0; fieldIndex < filed_Collection.Count; fieldIndex++)
                {

                    fd_Field = filed_Collection[fieldIndex];
                    // Fields not accepted here are skipped entirely and consume no numbers.
                    if (WpsFieldProcess.IsEvleVoField(ref fd_Field))
                    {
                        FieldData fData = null;
                        // If parsing or reading the code text throws, the field data is blanked.
                        // The field is deleted below only when fData is still null.
                        try
                        {
                            fData = Jsonparser.ParseToFieldData(fd_Field.Data);
                            fData.FieldCode = fd_Field.Code.Text;
                        }
                        catch
                        {
                            fd_Field.Data = "";
                        }
                        if (fData == null)
                        {
                            Deletefield(fd_Field);
                            continue;
                        }
                        if (isSync)
                        {
                            //添加域中使用的文献时，先和服务器数据做对比
                            SyncBibliographyList(fd_Field, fData);
                        }
                        // Distinct drops repeated bibliographies within one field, so each is
                        // numbered once per field.
                        var bib_List = new List<Bibliography>(fData.Bibliographys.Distinct());
                        if (readBib)
                        {
                            for (var k = 0; k < bib_List.Count; k++)
                            {
                                WpsGlobals.BibTableAccessor.Add(WpsGlobals.MemoryDataKey, bib_List[k]);
                            }
                        }
                        else
                        {
                            // Entries accumulate across fields, and the same growing list is
                            // stored as the cache entry each time.
                            bibsForCrossPage.AddRange(bib_List);
                            WpsGlobals.BibTableAccessor._dictBibs[WpsGlobals.MemoryDataKey] = bibsForCrossPage;

                        }

                        var pageNo = WpsTools.GetPageNoOfField(fd_Field);
                        // Example with per-page numbering: a field on page 1 with bibliographies A
                        // and B gives them 1 and 2. The first field found on page 2 resets the
                        // counter, so its first bibliography gets 1 again.
                        if (!isCrossPageNum && pageNo != footNote_pageNo)
                        {
                            footNote_pageNo = pageNo;
                            pysicsID = 1;
                            pageNoForCrossPage = 1;
                        }

                        for (var j = 0; j < bib_List.Count; j++)
                        {
                            var memData = MemoryDataFactory.GetInstance(fData, bib_List[j].BibliographyId, pageNoForCrossPage, pysicsID, j);
                            //更新页码
                            memData.PageNo = pageNo;

                            memData.PublishYear = bib_List[j].Year.ToString();

                            //更新ShowModel
                            var showModel = fData.ShowModels.Find(showModel2 => showModel2.BibId.Equals(bib_List[j].BibliographyId));
                            if (showModel != null)
                            {
                                memData.IsShowAuthor = showModel.IsShowAuthor;
                                memData.IsShowPageScope = showModel.IsShowPageScope;
                                memData.IsShowYear = showModel.IsShowYear;
                                memData.PageText = showModel.PageText;
                            }
                            var isRepeat = false;
                            // A repeat is the same bibliography already numbered on the same page.
                            // It takes the stored numbers, and with IsHandleRepeatBib on, no
                            // footnote is created and the counter does not advance.
                            if (dicLogicIDToPysicsID.ContainsKey(memData.PageNo) && dicLogicIDToPysicsID[memData.PageNo].ContainsKey(bib_List[j].BibliographyId))
                            {
                                var split = dicLogicIDToPysicsID[memData.PageNo][bib_List[j].BibliographyId].Split(new string[] { ";" }, StringSplitOptions.RemoveEmptyEntries);
                                memData.BLogicID = int.Parse(split[0]);
                                memData.BPhysicsID = int.Parse(split[1]);
                                if (WpsGlobals.IsHandleRepeatBib)
                                {
                                    memData.IsCreateFootNote = false;
                                    isRepeat = true;
                                }
                            }
                            // With IsHandleRepeatBib off, a repeat also reaches this block. It
                            // keeps the stored BPhysicsID but gets a new BLogicID, and the map
                            // entry is not overwritten. For example, A first gets 1;1, and a
                            // second A on that page gets BPhysicsID 1 and BLogicID 2.
                            if (!isRepeat)
                            {
                                if (!dicLogicIDToPysicsID.ContainsKey(memData.PageNo))
                                {
                                    dicLogicIDToPysicsID.Add(memData.PageNo, new Dictionary<Guid, string>());
                                }
                                if (!dicLogicIDToPysicsID[memData.PageNo].ContainsKey(bib_List[j].BibliographyId))
                                {
                                    // Both halves hold the same counter value when first stored.
                                    dicLogicIDToPysicsID[memData.PageNo].Add(bib_List[j].BibliographyId, string.Format("{0};{1}", pysicsID, pysicsID));
                                }
                                memData.BLogicID = pysicsID;
                                pysicsID++;
                                memData.IsCreateFootNote = true;
                            }

                            if (dicBibIDToPhysicsID.ContainsKey(memData.FieldID))
                            {
                                memData.ResultText = dicBibIDToPhysicsID[memData.FieldID];
                            }
                            else
                            {
                                // The field is looked up again by its code to read the displayed
                                // result text.
                                Word.Field field = null;
                                new WpsFieldProcessor().GetFieldByCode(memData.FieldCode, ref field);
                                if (field == null)
                                {
                                    // This continue skips only this bibliography, and the counter
                                    // has already advanced, so a number is used without a list
                                    // entry.
                                    continue;
                                }

                                dicBibIDToPhysicsID.Add(memData.FieldID, field.Result.Text);
                                memData.ResultText = dicBibIDToPhysicsID[memData.FieldID];
                            }
                            // Existence is judged by MemoryData.Equals, so an equal entry is added
                            // only once.
                            var isContains = memoryData.Exists(d => d.Equals(memData));
                            if (!isContains)
                            {
                                memoryData.Add(memData);
                            }
                        }
                        pageNoForCrossPage++;
                    }
                }

                List<MemoryData> memoryData1 = new List<MemoryData>();
                // Only entries whose FieldCode matches the code text of a field in footNote_Field
                // are kept. The numbering still reflects all document fields.
                if (isCrossPageNum)
                {
                    foreach (var item in memoryData) {
                        if (footNote_Field.Exists(f => { return f.Code.Text == item.FieldCode; }))
                        {
                            memoryData1.Add(item);
                        }
                    }
                }
                else {
                    memoryData1 = memoryData;
                }
                    // The list is swapped into the dictionary while still under the lock. The
                    // method returns true on every path that finishes without an exception.
                    WpsGlobals.DictMemoryData[WpsGlobals.MemoryDataKey] = memoryData1;
                dicLogicIDToPysicsID.Clear();
                return true;
            }
        }

        /// <summary>
        /// 初始化内存
        /// </summary>
        /// <returns></returns>
        public void InitMemory()
        {
            // Uses the same lock as ReadAllField, so the two rebuilds cannot interleave.
            lock (WpsGlobals.DictMemoryData)
            {
                List<MemoryData> memoryData = new List<MemoryData>();
                memoryData.Clear();

                // Advanced once per recognized field and passed to the factory as the logic
                // argument.
                int logicID = 1;
                // Numbering runs across the whole document here, with no reset per page.
                int pysicsID = 1;

                // Keyed by bibliography id, so a bibliography cited in several fields reuses the
                // numbers from its first citation. For example, A in fields 1 and 3 gets BLogicID
                // 1 and BPhysicsID 1 both times.
                Dictionary<Guid, string> dicBibIDToPhysicsID = new Dictionary<Guid, string>();
                Dictionary<Guid, string> dicBibIDToResultText = new Dictionary<Guid, string>();
                // The loop walks a copy, so replacing WpsGlobals.Fields in the catch below does
                // not change the list being iterated.
                List<Word.Field> filed_Collection = new List<Word.Field>(WpsGlobals.Fields[WpsGlobals.MemoryDataKey]);
                Word.Field fd_Field = null;

                // The cached bibliographies for this key are emptied first so the loop can refill
                // them from scratch.
                if (WpsGlobals.BibTableAccessor._dictBibs.ContainsKey(WpsGlobals.MemoryDataKey))
                {
                    WpsGlobals.BibTableAccessor._dictBibs[WpsGlobals.MemoryDataKey].Clear();
                }

                for (int fieldIndex = 0; fieldIndex < filed_Collection.Count; fieldIndex++)
                {
                    fd_Field = filed_Collection[fieldIndex];
                    try
                    {
                        // Reading the code text probes whether the field is still usable. If it
                        // throws, the global field list is rebuilt from the document and this
                        // field is skipped.
                        string s = fd_Field.Code.Text;
                    }
                    catch
                    {
                        WpsGlobals.Fields[WpsGlobals.MemoryDataKey].Clear();
                        WpsFieldProcessor wpsFieldProcess = new WpsFieldProcessor();
                        WpsGlobals.Fields[WpsGlobals.MemoryDataKey] = wpsFieldProcess.GetDocFields();
                        continue;
                    }


                    if (WpsFieldProcess.IsEvleVoField(ref fd_Field))
                    {
                        // ParseToFieldData returns null for data it cannot read (it throws
                        // nothing), and such a field is deleted just below.
                        FieldData fData = Jsonparser.ParseToFieldData(fd_Field.Data);
                        if (fData == null)
                        {
                            Deletefield(fd_Field);
                            continue;
                        }
                        var bibList1 = new List<Bibliography>(fData.Bibliographys.Distinct());
                        // The first field's deduplicated list becomes the cache entry itself, and
                        // later fields append to it.
                        if (WpsGlobals.BibTableAccessor._dictBibs.ContainsKey(WpsGlobals.MemoryDataKey))
                        {
                            WpsGlobals.BibTableAccessor._dictBibs[WpsGlobals.MemoryDataKey].AddRange(bibList1);
                        }
                        else
                        {
                            WpsGlobals.BibTableAccessor._dictBibs.Add(WpsGlobals.MemoryDataKey, bibList1);
                        }

                        for (int i = 0; i < bibList1.Count; i++)
                        {
                            var memData = MemoryDataFactory.GetInstance(fData, bibList1[i].BibliographyId, logicID, pysicsID, i);

                            memData.PublishYear = bibList1[i].Year.ToString();
                            //更新ShowModel
                            var showModel = fData.ShowModels.Find(showModel2 => showModel2.BibId.Equals(bibList1[i].BibliographyId));
                            if (showModel != null)
                            {
                                memData.IsShowAuthor = showModel.IsShowAuthor;
                                memData.IsShowPageScope = showModel.IsShowPageScope;
                                memData.IsShowYear = showModel.IsShowYear;
                                memData.PageText = showModel.PageText;
                            }

                            // Unlike ReadAllField, a repeated bibliography only reuses its
                            // numbers. IsCreateFootNote is not set here, so it keeps the factory's
                            // value.
                            if (dicBibIDToPhysicsID.ContainsKey(bibList1[i].BibliographyId))
                            {
                                var split = dicBibIDToPhysicsID[bibList1[i].BibliographyId].Split(new string[] { ";" }, StringSplitOptions.RemoveEmptyEntries);
                                memData.BLogicID = int.Parse(split[0]);
                                memData.BPhysicsID = int.Parse(split[1]);
                            }
                            else
                            {
                                dicBibIDToPhysicsID.Add(bibList1[i].BibliographyId, string.Format("{0};{1}", pysicsID, pysicsID));
                                memData.BLogicID = pysicsID;
                                pysicsID++;
                            }

                            // Caches result text by field id, as in ReadAllField. An entry whose
                            // field cannot be found by code is skipped after its number is taken.
                            if (dicBibIDToResultText.ContainsKey(memData.FieldID))
                            {
                                memData.ResultText = dicBibIDToResultText[memData.FieldID];
                            }
                            else
                            {
                                Word.Field field = null;
                                new WpsFieldProcessor().GetFieldByCode(memData.FieldCode, ref field);
                                if (field == null)
                                {
                                    continue;
                                }

                                dicBibIDToResultText.Add(memData.FieldID, field.Result.Text);
                                memData.ResultText = dicBibIDToResultText[memData.FieldID];
                            }
                            var isContains = memoryData.Exists(d => d.Equals(memData));
                            if (!isContains)
                            {
                                memoryData.Add(memData);
                            }
                        }
                        logicID++;
                    }
                }

                // The old list is cleared before it is replaced, so earlier references to it see
                // it empty. The key is added if it was absent.
                if (WpsGlobals.DictMemoryData.ContainsKey(WpsGlobals.MemoryDataKey))
                {
                    WpsGlobals.DictMemoryData[WpsGlobals.MemoryDataKey].Clear();
                    WpsGlobals.DictMemoryData[WpsGlobals.MemoryDataKey] = memoryData;
                }
                else
                {
                    WpsGlobals.DictMemoryData.Add(WpsGlobals.MemoryDataKey, memoryData);
                }
                dicBibIDToPhysicsID.Clear();
            }
        }

        /// <summary>
        /// 删除Filed，包括数据
        /// </summary>
        /// <param name="fd_Field"></param>
        private static void Deletefield(Word.Field fd_Field)
        {
            // The Word field deleted is the one found again by code, not the object passed in. If
            // no field is found, only the processor's Delete for that code runs.
            WpsFieldProcessor wpsFieldProcess = new WpsFieldProcessor();
            Word.Field obj_field = null;
            wpsFieldProcess.GetFieldByCode(fd_Field.Code.Text, ref obj_field);

            wpsFieldProcess.Delete(fd_Field.Code.Text);
            if (obj_field != null)
            {
                obj_field.Delete();
            }
        }

        /// <summary>
        /// 与服务器的数据做对应
        /// </summary>
        /// <param name="fd_Field"></param>
        /// <param name="fData"></param>
        private void SyncBibliographyList(Word.Field fd_Field, FieldData fData)
        {
            // Each distinct bibliography is replaced by the server's copy when GetBibliography
            // returns one. On an exception it is logged and the local copy stays.
            var bib_List = new List<Bibliography>(fData.Bibliographys.Distinct());
            for (int i = 0; i < bib_List.Count; i++)
            {
                try
                {
                    var obj_Bib2 = ButtonEventController.Connection.GetBibliography(bib_List[i].BibliographyId);
                    if (obj_Bib2 != null)
                    {
                        bib_List[i] = obj_Bib2;
                    }
                }
                catch (Exception exp)
                {
                    EventLogProcess.Write(exp);
                }
            }

            // The cache is updated after all server lookups, using each bibliography's id as the
            // key.
            for (int i = 0; i < bib_List.Count; i++)
            {
                WpsGlobals.BibTableAccessor.Update(WpsGlobals.MemoryDataKey, bib_List[i], bib_List[i].BibliographyId);
            }
            // The field data is re-serialized, so the refreshed and deduplicated list is stored in
            // the document field itself.
            fData.Bibliographys = bib_List;
            fd_Field.Data = Jsonparser.ParseToString(fData);
        }

        /// <summary>
        /// This one parser instance is shared by both rebuild methods and by the server sync.
        /// </summary>
        private JsonParser Jsonparser = new JsonParser();
    }
}
