/*
 * Builds the in-memory citation table for the current document from its citation fields, and keeps
 * the shared bibliography table in step with it. ReadAllField and InitMemory both walk the cached
 * field list for WpsGlobals.MemoryDataKey. For each recognised field they parse its JSON data into
 * a FieldData and emit one MemoryData per distinct bibliography, numbering fields in order and
 * giving each bibliography a number when it first appears. Both hold a lock on
 * WpsGlobals.DictMemoryData while they rebuild the entry for the key. Fields whose data yields no
 * FieldData are removed through Deletefield, and ReadAllField can first refresh a field's
 * bibliographies from the server through SyncBibliographyList.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EvleVo.KMS.Clients.Model;
using Word = Microsoft.Office.Interop.Word;
using Ixririo.EvleVo.Model;
using Bibliography = EvleVo.KMS.Clients.Model.Bibliography;

namespace EvleVo.KMS.Clients.OfficeAddin
{
    /// <summary>
    /// 用因存储数据管理
    /// </summary>
    public class WpsMemoryDataManage
    {
        /// <summary>
        /// 读取文档中的字段到到内存中
        /// </summary>
        /// <param name="isSync">是否同步文献数据</param>
        /// <returns>是否成功</returns>
        public bool ReadAllField(bool isSync = false)
        {
            // Delegates with readBib false, so bibliographies are collected into the table entry
            // rather than added one by one through the accessor.
            return ReadAllField(isSync, false);
        }

        /// <summary>
        /// 读取文档中的字段到到内存中
        /// </summary>
        /// <param name="isSync">是否同步文献数据</param>
        /// <param name="readBib">
        /// 是否从文档中重新读取文献到文献表
        /// true：是
        /// false：至读取当前文献表中存在的文献
        /// </param>
        /// <returns>是否成功</returns>
        public bool ReadAllField(bool isSync, bool readBib)
        {
            lock (WpsGlobals.DictMemoryData)
            {
                // Indexes the entry directly, so this method expects the entry for MemoryDataKey
                // to exist already, as InitMemory creates it. The same list is cleared and
                // refilled in place, so holders of that list see the rebuilt contents.
                var memList = WpsGlobals.DictMemoryData[WpsGlobals.MemoryDataKey];
                memList.Clear();
                // logicID counts recognised fields and physicsID counts distinct bibliographies
                // across the document; both start at 1.
                int order = 1;
                int logicID = order;
                int physicsID = order;

                //<key:bibliography;value:bLogicID;bPhysicsID>
                var bibMap = new Dictionary<Guid, string>();

                //<key:FieldID;value:Text>
                var physicsMap = new Dictionary<Guid, string>();

                var FieldResult = WpsGlobals.Fields[WpsGlobals.MemoryDataKey];
                Word.Field fd_Field = null;
                
                // Accumulates bibliographies over all fields when readBib is false. Distinct is
                // applied per field only, so a bibliography cited by two fields appears twice
                // here.
                var bibs = new List<Bibliography>();
                
                for (int j = 0; j < FieldResult.Count; j++)
                {
                    List<Bibliography> bib_List = new List<Bibliography>();
                    fd_Field = FieldResult[j];
                    // Fields that fail this test are skipped without advancing logicID.
                    if (WpsFieldProcess.IsEvleVoField(ref fd_Field))
                    {
                        EvleVo.KMS.Clients.Model.FieldData fd = null;
                        try
                        {
                            // A parse exception leaves fd null and clears the field's data, which
                            // then sends the field to Deletefield below.
                            fd = this.Jsonparser.ParseToFieldData(fd_Field.Data);
                            fd.FieldCode = fd_Field.Code.Text;
                        }
                        catch
                        {
                            fd_Field.Data = "";
                        }
                        if (null == fd)
                        {
                            Deletefield(fd_Field);
                            continue;
                        }

                        // Syncing runs before the bibliography list is copied, so the refreshed
                        // records feed both the table and the MemoryData entries.
                        if(isSync)
                        {
                            SyncBibliographyList(fd_Field, fd);
                        }

                        // Duplicates within one field are dropped before numbering, so the index i
                        // passed to the factory counts distinct entries of this field.
                        bib_List = new List<Bibliography>(fd.Bibliographys.Distinct());
                        if (readBib)
                        {
                            for (int i = 0; i < bib_List.Count; ++i)
                            {
                                WpsGlobals.BibTableAccessor.Add(WpsGlobals.MemoryDataKey, bib_List[i]);
                            }
                        }
                        else
                        {
                            bibs.AddRange(bib_List);
                            // The same bibs list is stored on every pass. After the loop, the
                            // table entry holds the bibliographies of all recognised fields,
                            // replacing whatever it held before.
                            WpsGlobals.BibTableAccessor._dictBibs[WpsGlobals.MemoryDataKey] = bibs;
                        }

                        for (int i = 0; i < bib_List.Count; ++i)
                        {
                            var memData = MemoryDataFactory.GetInstance(fd, bib_List[i].BibliographyId, logicID, physicsID, i);
                            memData.PublishYear = bib_List[i].Year.ToString();
                            var showModel1 = fd.ShowModels.Find(showModel2 => showModel2.BibId.Equals(bib_List[i].BibliographyId));
                            if (null != showModel1)
                            {
                                memData.IsShowAuthor = showModel1.IsShowAuthor;
                                memData.IsShowPageScope = showModel1.IsShowPageScope;
                                memData.IsShowYear = showModel1.IsShowYear;
                                memData.PageText = showModel1.PageText;
                            }

                            // Example: field A cites X and Y, field B cites Y and Z. While reading
                            // A, X gets 1 and Y gets 2. In B, Y is found and reuses 2, parsed from
                            // "2;2", and Z gets 3. Both halves of the stored string are always the
                            // same number.
                            if (bibMap.ContainsKey(bib_List[i].BibliographyId))
                            {
                                //bLogicId,bPhysicsId
                                var str = bibMap[bib_List[i].BibliographyId].Split(new string[] { ";" }, StringSplitOptions.RemoveEmptyEntries);
                                memData.BLogicID = int.Parse(str[0]);
                                memData.BPhysicsID = int.Parse(str[1]);
                            }
                            else
                            {
                                // Only this branch advances physicsID, so bibliography numbers
                                // follow first appearance in field order.
                                bibMap.Add(bib_List[i].BibliographyId, string.Format("{0};{0}", physicsID));
                                memData.BLogicID = physicsID;
                                physicsID++;
                            }

                            // Result text is cached per FieldID, so a successful lookup by code
                            // runs once per field rather than once per bibliography.
                            if (physicsMap.ContainsKey(memData.FieldID))
                            {
                                memData.ResultText = physicsMap[memData.FieldID];
                            }
                            else
                            {
                                Word.Field resField = null;
                                WpsFieldProcessor docWps = new WpsFieldProcessor();
                                docWps.GetFieldByCode(memData.FieldCode, ref resField);
                                if (resField == null)
                                {
                                    // When no field matches the code, this bibliography gets no
                                    // MemoryData entry and nothing is cached, so later
                                    // bibliographies of the same field retry the lookup.
                                    continue;
                                }
                                physicsMap.Add(memData.FieldID, resField.Result.Text);
                                memData.ResultText = physicsMap[memData.FieldID];
                            }

                            // Relies on MemoryData.Equals to drop entries already present in the
                            // list.
                            var isExist = memList.Exists(d=>d.Equals(memData));
                            if (!isExist)
                                memList.Add(memData);
                        }
                        // Advanced once per recognised field, including a field whose
                        // bibliographies were all skipped.
                        logicID++;
                    }
                }
                WpsGlobals.DictMemoryData[WpsGlobals.MemoryDataKey] = memList;
                bibMap.Clear();
                return true;
            }
        }

        /// <summary>
        /// 初始化文档内存数据
        /// </summary>
        public void InitMemory()
        {
            lock (WpsGlobals.DictMemoryData)
            {
                var memList = new List<MemoryData>();
                memList.Clear();
                int order = 1;
                int logicID = order;
                int physicsID = order;

                //<key:bibliography;value:bLogicID;bPhysicsID>
                var dictBib = new Dictionary<Guid, string>();

                //<key:FieldID;value:Text>
                var dictPhysics = new Dictionary<Guid, string>();

                // ToList takes a snapshot, so replacing the global field list in the catch below
                // does not change the list being walked.
                var FieldResult = WpsGlobals.Fields[WpsGlobals.MemoryDataKey].ToList();
                Word.Field fd_Field = null;

                // The bibliography table entry is emptied up front and refilled from the fields
                // below.
                if (WpsGlobals.BibTableAccessor._dictBibs.ContainsKey(WpsGlobals.MemoryDataKey))
                {
                    WpsGlobals.BibTableAccessor._dictBibs[WpsGlobals.MemoryDataKey].Clear();
                }
                for (int j = 0; j < FieldResult.Count; j++)
                {
                    List<Bibliography> bibList1 = new List<Bibliography>();
                    fd_Field = FieldResult[j];
                    try
                    {
                        // Reading Code.Text probes whether the field object is still usable. If it
                        // throws, the cached field list is reloaded from the document and this
                        // field is skipped, while the loop continues over the old snapshot.
                        var codeText = fd_Field.Code.Text;
                    }
                    catch
                    {
                        WpsGlobals.Fields[WpsGlobals.MemoryDataKey].Clear();
                        WpsFieldProcessor docWps = new WpsFieldProcessor();
                        WpsGlobals.Fields[WpsGlobals.MemoryDataKey] = docWps.GetDocFields();
                        continue;
                    }
                    if (WpsFieldProcess.IsEvleVoField(ref fd_Field))
                    {
                        // No try wraps this parse, so an exception here leaves the method; only a
                        // null result deletes the field.
                        var fd = this.Jsonparser.ParseToFieldData(fd_Field.Data);
                        if (null == fd)
                        {
                            Deletefield(fd_Field);
                            continue;
                        }

                        bibList1 = new List<Bibliography>(fd.Bibliographys.Distinct());
                        // When the entry is missing, bibList1 itself becomes the table entry, and
                        // later fields append to that same list.
                        if (WpsGlobals.BibTableAccessor._dictBibs.ContainsKey(WpsGlobals.MemoryDataKey))
                        {
                            WpsGlobals.BibTableAccessor._dictBibs[WpsGlobals.MemoryDataKey].AddRange(bibList1);
                        }
                        else
                        {
                            WpsGlobals.BibTableAccessor._dictBibs.Add(WpsGlobals.MemoryDataKey, bibList1);
                        }
                        for (int i = 0; i < bibList1.Count; ++i)
                        {
                            var memData = MemoryDataFactory.GetInstance(fd, bibList1[i].BibliographyId, logicID, physicsID, i);
                            memData.PublishYear = bibList1[i].Year.ToString();

                            var showModel1 = fd.ShowModels.Find(showModel2 => showModel2.BibId.Equals(bibList1[i].BibliographyId));
                            if (null != showModel1)
                            {
                                memData.IsShowAuthor = showModel1.IsShowAuthor;
                                memData.IsShowPageScope = showModel1.IsShowPageScope;
                                memData.IsShowYear = showModel1.IsShowYear;
                                memData.PageText = showModel1.PageText;
                            }

                            // Numbering follows the same scheme as ReadAllField: a bibliography
                            // takes physicsID on first appearance, and later citations reuse that
                            // number.
                            if (dictBib.ContainsKey(bibList1[i].BibliographyId))
                            {
                                //bLogicId,bPhysicsId
                                var str = dictBib[bibList1[i].BibliographyId].Split(new string[] { ";" }, StringSplitOptions.RemoveEmptyEntries);
                                memData.BLogicID = int.Parse(str[0]);
                                memData.BPhysicsID = int.Parse(str[1]);
                            }
                            else
                            {
                                dictBib.Add(bibList1[i].BibliographyId, string.Format("{0};{0}", physicsID));
                                memData.BLogicID = physicsID;
                                physicsID++;
                            }

                            if (dictPhysics.ContainsKey(memData.FieldID))
                            {
                                memData.ResultText = dictPhysics[memData.FieldID];
                            }
                            else
                            {
                                Word.Field resField = null;
                                WpsFieldProcessor docWps = new WpsFieldProcessor();
                                docWps.GetFieldByCode(memData.FieldCode, ref resField);
                                if (resField == null)
                                {
                                    continue;
                                }
                                dictPhysics.Add(memData.FieldID, resField.Result.Text);
                                memData.ResultText = dictPhysics[memData.FieldID];
                            }

                            var isExist = memList.Exists(d => d.Equals(memData));
                            if (!isExist)
                                memList.Add(memData);
                        }
                        logicID++;
                    }
                }
                // Clearing the old list before replacing it empties it for anyone still holding a
                // reference; the new list then becomes the entry.
                if (WpsGlobals.DictMemoryData.ContainsKey(WpsGlobals.MemoryDataKey))
                {
                    WpsGlobals.DictMemoryData[WpsGlobals.MemoryDataKey].Clear();
                    WpsGlobals.DictMemoryData[WpsGlobals.MemoryDataKey] = memList;
                }
                else
                {
                    WpsGlobals.DictMemoryData.Add(WpsGlobals.MemoryDataKey, memList);
                }
                dictBib.Clear();
            }
        }

        /// <summary>
        /// Shared by both readers for parsing field data and by SyncBibliographyList for writing
        /// the data back.
        /// </summary>
        private JsonParser Jsonparser = new JsonParser();
        /// <summary>
        /// 删除文档内有错别的域
        /// </summary>
        /// <param name="fd_Field">域名字</param>
        static void Deletefield(Word.Field fd_Field)
        {
            WpsFieldProcessor docWps = new WpsFieldProcessor();
            Word.Field resField = null;
            // The field is resolved by its code before Delete is called with the same code, so the
            // object found beforehand can still be deleted if there was one.
            docWps.GetFieldByCode(fd_Field.Code.Text, ref resField);
            docWps.Delete(fd_Field.Code.Text);
            if (resField != null)
            {
                resField.Delete();
            }
        }

        /// <summary>
        /// Replaces each distinct bibliography of the field with the server copy fetched by
        /// BibliographyId. The local copy is kept when the server returns null or throws, and the
        /// exception is logged. The bibliography table is updated from the resulting list, which is
        /// then serialized back into the field's Data so the document stores the refreshed records.
        /// </summary>
        private void SyncBibliographyList(Word.Field fd_Field, FieldData fData)
        {
            var bibs = new List<Bibliography>(fData.Bibliographys.Distinct());

            for (var i = 0; i < bibs.Count; i++)
            {
                try
                {
                    var bib = ButtonEventController.Connection.GetBibliography(bibs[i].BibliographyId);
                    if (bib != null)
                    {
                        bibs[i] = bib;
                    }
                }
                catch (Exception ex)
                {
                    EventLogProcess.Write(ex);
                }
            }

            // Runs after every fetch has finished, so the table receives the same list that is
            // written into the field.
            for (var i = 0; i < bibs.Count; i++)
            {
                WpsGlobals.BibTableAccessor.Update(WpsGlobals.MemoryDataKey, bibs[i], bibs[i].BibliographyId);
            }

            fData.Bibliographys = bibs;
            fd_Field.Data = Jsonparser.ParseToString(fData);
        }
    }
}
