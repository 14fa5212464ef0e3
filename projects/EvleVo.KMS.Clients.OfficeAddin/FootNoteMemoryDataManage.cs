/*
 * Rebuilds the in-memory citation table for the current document key from the Word fields that
 * carry citation data. InitMemory builds it when a document opens, numbering bibliographies across
 * the whole document. ReadAllField rebuilds it after edits, either numbering straight through the
 * document or restarting on each page, and it can refresh each bibliography from the server first.
 * Both hold a lock on Globals.DictMemoryData, parse each field's JSON Data into FieldData, delete
 * fields whose data cannot be parsed, and turn each distinct bibliography into a MemoryData entry.
 * Both also refill the bibliography list in Globals.BibTableAccessor during the same pass.
 */
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Word;
using EvleVo.KMS.Clients.Model;
using System;
using System.Collections.Generic;
using System.Linq;
using EvleVo.KMS.Clients.Resources;
using System.Windows.Forms;

namespace EvleVo.KMS.Clients.OfficeAddin
{
    public class FootNoteMemoryDataManage
    {
        /// <summary>
        /// The global field list serves both as the fields to scan and as the filter list, with
        /// readBib false and the numbering mode taken from Globals.IsCrossPageNum.
        /// </summary>
        public bool ReadAllField(bool isSync = false)
        {
            return ReadAllField(isSync, false, Globals.Fields[Globals.MemoryDataKey], Globals.IsCrossPageNum);
        }

        /// <summary>
        /// 编译脚注内存数据(新增, 修改, 粘贴插入)
        /// </summary>
        public bool ReadAllField(bool isSync, bool readBib, List<Microsoft.Office.Interop.Word.Field> footNote_Field , bool isCrossPageNum = true)
        {
            // The lock stops InitMemory or another ReadAllField call from rebuilding the same
            // table at the same time; the entry for MemoryDataKey is read here without the
            // missing-key check that InitMemory makes.
            lock (Globals.DictMemoryData)
            {   
                Globals.CurrentCursor[Globals.MemoryDataKey] = WordTools.RecordCursor();
                List<MemoryData> memList = Globals.DictMemoryData[Globals.MemoryDataKey];
                // Clearing the old list in place also empties it for anything still holding that
                // reference; the rebuilt list is stored back at the end.
                memList.Clear();
                // bl_Logic_id counts parsed citation fields and is passed to the factory;
                // bl_Physics_id is the next number for a bibliography not yet seen on its page.
                int bl_Logic_id = 1;      // 文献在文档中的顺序
                int bl_Physics_id = 1;
                int pageNo = 1;
                // Maps page number to bibliography id to "number;number", recording the number
                // already given so repeats on a page can be recognised.
                Dictionary<int, Dictionary<Guid, string>> pagenoBibIdsp = new Dictionary<int, Dictionary<Guid, string>>();
                // Caches result text per FieldID, so a field with several bibliographies is looked
                // up in the document only once.
                Dictionary<Guid, string> bibIdBLogicAndPhysics = new Dictionary<Guid, string>();

                EvleVo.KMS.Clients.Model.FieldData data;
                Microsoft.Office.Interop.Word.Field field = null; ;
                List<EvleVo.KMS.Clients.Model.Bibliography> bib_List_tmp = new List<Bibliography>();
                List<Microsoft.Office.Interop.Word.Field> fields;
            
                // Cross-page mode scans every field in the global list; otherwise only the list
                // passed in is scanned.
                if (isCrossPageNum)
                {
                    fields = Globals.Fields[Globals.MemoryDataKey];
                }
                else
                {
                    fields = footNote_Field;
                }
                for (int i = 0; i < fields.Count; i++)
                {

                    List<Bibliography> bib_List;
                    field = fields[i];
                    // Fields that are not citation fields are skipped without advancing either
                    // counter.
                    if (!FieldProcess.IsEvleVoField(ref field))
                    {
                        continue;
                    }
                    data = null;

                    // If parsing throws, data stays null and the field's Data is emptied; the
                    // field is then deleted below.
                    try
                    {
                        data = Jsonparser.ParseToFieldData(field.Data);
                        data.FieldCode = field.Code.Text;
                    }
                    catch
                    {
                        field.Data = "";
                    }

                    if (data == null)
                    {
                        Deletefield(field);
                        continue;
                    }

                    // Sync replaces data.Bibliographys, so bib_List below is built from the
                    // refreshed records.
                    if (isSync)
                    {
                        SyncBibliographyList(field, data);
                    }
                    //更新后的文献，然后找到对应的index，把文献列表加入进去，进去是数据修改后的文献列表
                    bib_List = new List<Bibliography>(data.Bibliographys.Distinct());
                    // With readBib the accessor gets each bibliography through Add; otherwise
                    // every field's bibliographies pile up in one list that becomes the accessor's
                    // list for the key, keeping repeats across fields.
                    if (readBib)
                    {
                        for (int j = 0; j < bib_List.Count; j++)
                        {
                            Globals.BibTableAccessor.Add(Globals.MemoryDataKey, bib_List[j]);       //读文档，将数据和文档同步（OfficeAddin文件Globals.cs）
                        }
                    }
                    else
                    {
                        bib_List_tmp.AddRange(bib_List);
                        Globals.BibTableAccessor._dictBibs[Globals.MemoryDataKey] = bib_List_tmp;
                    }

                    // When numbering restarts per page, the first field on a new page resets both
                    // counters to 1; pageNo starts at 1, so fields on page 1 cause no reset.
                    int pageNoOfField = WordTools.GetPageNoOfField(field);
                    if (!isCrossPageNum && pageNoOfField != pageNo)
                    {
                        pageNo = pageNoOfField;
                        bl_Logic_id = 1;
                        bl_Physics_id = 1;
                    }
                    var data1 = data;
                    for (int bi = 0; bi < bib_List.Count; bi++)
                    {
                        // bi is the bibliography's position inside its field.
                        var memData = MemoryDataFactory.GetInstance(data1, bib_List[bi].BibliographyId, bl_Logic_id, bl_Physics_id, bi);
                        memData.PageNo = pageNoOfField;
                        memData.PublishYear = bib_List[bi].Year.ToString();
                        var showModel2 = data.ShowModels.Find(showModel => showModel.BibId.Equals(bib_List[bi].BibliographyId));
                        if (showModel2 != null)
                        {
                            memData.IsShowAuthor = showModel2.IsShowAuthor;
                            memData.IsShowPageScope = showModel2.IsShowPageScope;
                            memData.IsShowYear = showModel2.IsShowYear;
                            memData.PageText = showModel2.PageText;
                        }

                        bool isExistRepeatBibId = false; // 重复文献标识
                        // Repeats are only matched on the same page, in both numbering modes,
                        // because the outer key is the field's page number.
                        if (pagenoBibIdsp.ContainsKey(memData.PageNo) && pagenoBibIdsp[memData.PageNo].ContainsKey(bib_List[bi].BibliographyId))           //存在该脚注号、存在该脚注号下的该文献
                        {
                            string[] bl_logic_physic = pagenoBibIdsp[memData.PageNo][bib_List[bi].BibliographyId].Split(new string[] { ";" }, StringSplitOptions.RemoveEmptyEntries);
                            memData.BLogicID = Int32.Parse(bl_logic_physic[0]);
                            memData.BPhysicsID = Int32.Parse(bl_logic_physic[1]);
                            // Example with merging on: on page 1, field A cites X and Y and field
                            // B cites X. X gets 1 and Y gets 2. B's X then finds "1;1", takes
                            // BLogicID 1 and BPhysicsID 1 and gets no footnote, and the counter
                            // stays at 3.
                            if (Globals.IsHandleRepeatBib)                  //合并重复文献，配置设置的
                            {
                                memData.IsCreateFootNote = false;   // 表示不需要有脚注
                                isExistRepeatBibId = true;
                            }
                        }
                        // This branch runs for a first sighting, and also for a repeat when
                        // merging is off. For such a repeat, BLogicID takes a new number while
                        // BPhysicsID keeps the stored one, and the stored entry is left as it was.
                        if (!isExistRepeatBibId)
                        {
                            if (!pagenoBibIdsp.ContainsKey(memData.PageNo))
                            {
                                pagenoBibIdsp.Add(memData.PageNo, new Dictionary<Guid, string>());
                            }
                            if (!pagenoBibIdsp[memData.PageNo].ContainsKey(bib_List[bi].BibliographyId))
                            {
                                // Both halves of the stored string hold the same number.
                                pagenoBibIdsp[memData.PageNo].Add(bib_List[bi].BibliographyId, string.Format("{0};{1}", bl_Physics_id, bl_Physics_id));
                            }

                            memData.BLogicID = bl_Physics_id;
                            bl_Physics_id++;
                            memData.IsCreateFootNote = true;     // 表示需要有脚注
                        }
                        if (bibIdBLogicAndPhysics.ContainsKey(memData.FieldID))                 //避免重复跳转
                        {
                            memData.ResultText = bibIdBLogicAndPhysics[memData.FieldID];
                        }
                        else
                        {
                            Microsoft.Office.Interop.Word.Field fd = null;
                            FieldProcessor fdProcess = new FieldProcessor();
                            // When no field matches the code, this bibliography gets no entry,
                            // although the counter above has already advanced for it.
                            fdProcess.GetFieldByCode(memData.FieldCode, ref fd);
                            if (null == fd)
                            {
                                continue;
                            }
                            bibIdBLogicAndPhysics.Add(memData.FieldID, fd.Result.Text);
                            memData.ResultText = bibIdBLogicAndPhysics[memData.FieldID];
                        }
                        // Duplicates are judged by MemoryData.Equals.
                        bool isExist = memList.Exists(d => d.Equals(memData));                                          //去重
                        if (!isExist)
                        {
                            memList.Add(memData);
                        }
                    }
                    // Advanced once per parsed field, after all of that field's bibliographies.
                    bl_Logic_id++;
                }
           
                List<MemoryData> listDatasNew = new List<MemoryData>();
                // In cross-page mode an entry is kept only if its FieldCode equals the code text
                // of a field in footNote_Field; with the one-argument overload that list is the
                // same global list scanned above.
                if (isCrossPageNum)
                {
                    foreach (var item in memList)
                    {
                        if (footNote_Field.Exists(f => f.Code.Text == item.FieldCode))
                        {
                            listDatasNew.Add(item);
                        }
                    }
                }
                else
                {
                    listDatasNew = memList;
                }
                
                Globals.DictMemoryData[Globals.MemoryDataKey] = listDatasNew;
                pagenoBibIdsp.Clear();
                // The method only ever returns true; exceptions from Word or parsing propagate to
                // the caller.
                return true;

            }

        }

        /// <summary>
        /// 每次打开文档的时候，初始化内存数据
        /// </summary>
        public void InitMemory()
        {
            // Unlike ReadAllField, repeats here are matched by bibliography id alone across the
            // whole document. No page number is set, and IsHandleRepeatBib is not consulted, so a
            // repeat keeps the IsCreateFootNote value the factory gave it.
            lock (Globals.DictMemoryData)
            {
                List<MemoryData> memList = new List<MemoryData>();           // 存放第一次读出的域名
                memList.Clear();
                int bl_Logic_id = 1;                                         // 文献在文档中的顺序
                int bl_Physics_id = bl_Logic_id;
                int pageNo = bl_Logic_id;
                Dictionary<Guid, string> pagenoBibIdsp = new Dictionary<Guid, string>();
                Dictionary<Guid, string> bibIdBLogicAndPhysics = new Dictionary<Guid, string>();

                EvleVo.KMS.Clients.Model.FieldData data;
                List<EvleVo.KMS.Clients.Model.Bibliography> bib_List1;
                Microsoft.Office.Interop.Word.Field field, fd = null; ;
                // The copy means that replacing Globals.Fields in the catch below does not change
                // the list being walked.
                List<Microsoft.Office.Interop.Word.Field> fields = new List<Microsoft.Office.Interop.Word.Field>(Globals.Fields[Globals.MemoryDataKey]);
                field = null;

                // The bibliography list for the key is emptied here and refilled field by field
                // below.
                if(Globals.BibTableAccessor._dictBibs.ContainsKey(Globals.MemoryDataKey))
                {
                    Globals.BibTableAccessor._dictBibs[Globals.MemoryDataKey].Clear();
                }
                for (int i = 0; i < fields.Count; i++)
                {
                    field = fields[i];
                    // Reading Code.Text checks whether the field object is still usable. If it
                    // throws, the global field list is reloaded from the document and this field
                    // is skipped, while the loop carries on over the snapshot.
                    try
                    {
                        string test = field.Code.Text;
                    }
                    catch
                    {
                        Globals.Fields[Globals.MemoryDataKey].Clear();
                        var fp = new FieldProcessor();
                        Globals.Fields[Globals.MemoryDataKey] = fp.GetDocFields();

                        continue;
                    }
                    if (!FieldProcess.IsEvleVoField(ref field) )
                    {
                        continue;
                    }
                    // ParseToFieldData returns null rather than throwing on data it cannot parse,
                    // so such a field is deleted just below, as in ReadAllField.
                    data = Jsonparser.ParseToFieldData(field.Data);
                    if (data == null)
                    {
                        Deletefield(field);
                        continue;
                    }

                    // Distinct drops repeats within one field, using Bibliography's equality.
                    bib_List1 = new List<Bibliography>(data.Bibliographys.Distinct());

                    // When the key is absent, bib_List1 itself becomes the stored list, and later
                    // fields are appended to that same list.
                    if (Globals.BibTableAccessor._dictBibs.ContainsKey(Globals.MemoryDataKey))
                    {
                        Globals.BibTableAccessor._dictBibs[Globals.MemoryDataKey].AddRange(bib_List1);
                    }
                    else
                    {
                        Globals.BibTableAccessor._dictBibs.Add(Globals.MemoryDataKey, bib_List1);
                    }


                    for (int bi = 0; bi < bib_List1.Count; bi++)
                    {
                        var memData = MemoryDataFactory.GetInstance(data, bib_List1[bi].BibliographyId, bl_Logic_id, bl_Physics_id, bi);
                        memData.PublishYear = bib_List1[bi].Year.ToString();

                        var showModel2 = data.ShowModels.Find(showModel => showModel.BibId.Equals(bib_List1[bi].BibliographyId));
                        if (showModel2 != null)
                        {
                            memData.IsShowAuthor = showModel2.IsShowAuthor;
                            memData.IsShowPageScope = showModel2.IsShowPageScope;
                            memData.IsShowYear = showModel2.IsShowYear;
                            memData.PageText = showModel2.PageText;
                        }
                        // A bibliography seen in any earlier field reuses its stored number for
                        // both IDs; a new one takes the next number. For example, fields citing X,
                        // then Y, then X give X 1, Y 2, and X 1 again.
                        if (pagenoBibIdsp.ContainsKey(bib_List1[bi].BibliographyId))
                        {
                            string[] bl_logic_physic = pagenoBibIdsp[bib_List1[bi].BibliographyId].Split(new string[] { ";" }, StringSplitOptions.RemoveEmptyEntries);
                            memData.BLogicID = Int32.Parse(bl_logic_physic[0]);
                            memData.BPhysicsID = Int32.Parse(bl_logic_physic[1]);
                        }
                        else
                        {
                            pagenoBibIdsp.Add(bib_List1[bi].BibliographyId, string.Format("{0};{1}", bl_Physics_id, bl_Physics_id));
                            memData.BLogicID = bl_Physics_id;
                            bl_Physics_id++;
                        }

                        if (bibIdBLogicAndPhysics.ContainsKey(memData.FieldID))
                        {
                            memData.ResultText = bibIdBLogicAndPhysics[memData.FieldID];
                        }
                        else
                        {
                            fd = null;
                            FieldProcessor fdProcess = new FieldProcessor();
                            // When no field matches the code, this bibliography is skipped with no
                            // entry, but its number has already been used up.
                            fdProcess.GetFieldByCode(memData.FieldCode, ref fd);
                            if (null == fd)
                            {
                                continue;
                            }
                            bibIdBLogicAndPhysics.Add(memData.FieldID, fd.Result.Text);
                            memData.ResultText = bibIdBLogicAndPhysics[memData.FieldID];
                        }
                        bool isExist = memList.Exists(d => d.Equals(memData));
                        if (!isExist)
                        {
                            memList.Add(memData);
                        }
                    }
                    bl_Logic_id++;
                }


                // The previous list is cleared before it is replaced, so anything holding the old
                // reference sees it empty.
                if (Globals.DictMemoryData.ContainsKey(Globals.MemoryDataKey))
                {
                    Globals.DictMemoryData[Globals.MemoryDataKey].Clear();
                    Globals.DictMemoryData[Globals.MemoryDataKey] = memList;
                } else
                {
                    Globals.DictMemoryData.Add(Globals.MemoryDataKey, memList);
                }


                pagenoBibIdsp.Clear();
            }
        }

        /// <summary>
        /// 删除一个域，这个域是因为粗暴操作造成的数据缺陷
        /// </summary>
        private static void Deletefield(Microsoft.Office.Interop.Word.Field fd_Field)
        {
            // Looks the field up by its code and then asks FieldProcessor to delete by code. Only
            // if that returns false and the lookup found a field is the found field deleted
            // directly.
            FieldProcessor fdPr = new FieldProcessor();
            Microsoft.Office.Interop.Word.Field fd_zhu = null;
            fdPr.GetFieldByCode(fd_Field.Code.Text, ref fd_zhu);
            if (!fdPr.Delete(fd_Field.Code.Text) && fd_zhu != null)
            {
                fd_zhu.Delete();
            }
        }
        /// <summary>
        /// One parser instance both reads field Data and writes it back in SyncBibliographyList.
        /// </summary>
        private JsonParser Jsonparser = new JsonParser();
        private void SyncBibliographyList(Microsoft.Office.Interop.Word.Field fd_Field, EvleVo.KMS.Clients.Model.FieldData fData)
        {
            
            List<Bibliography> bibList = new List<Bibliography>(fData.Bibliographys.Distinct());
            for (int i = 0; i < bibList.Count; i++)
            {

                try
                {
                    // Each distinct bibliography is fetched again by id; a null result or an
                    // exception, which is logged, keeps the local copy at that position.
                    var updateBibliography = ButtonEventController.Connection.GetBibliography(bibList[i].BibliographyId);
                    if (updateBibliography != null)
                    {
                        bibList[i] = updateBibliography;
                    }
                }
                catch (Exception e)
                {
                    EvleVo.KMS.Clients.EventLogProcess.Write(e);
                }
            }

            // The accessor is updated with every entry, whether refreshed or not.
            for (int i = 0; i < bibList.Count; i++)
            {
                Globals.BibTableAccessor.Update(Globals.MemoryDataKey, bibList[i], bibList[i].BibliographyId);
            }
            // The refreshed list is written back to the FieldData and serialised into the field's
            // Data, so the document itself stores the updated bibliographies.
            fData.Bibliographys = bibList;
            fd_Field.Data = Jsonparser.ParseToString(fData);
            
        }
    }
}
