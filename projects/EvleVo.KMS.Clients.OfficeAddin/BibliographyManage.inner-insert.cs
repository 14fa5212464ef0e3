/*
 * Inserts citations at the Word selection and keeps the per-document citation cache, the
 * bibliography table and the reference list in step. Insert checks the cursor position and the
 * allowed count, then picks the style. CreateReferencesInner then appends to the EvleVo field
 * under the cursor or creates one, registers the bibliographies, and builds cache rows for the
 * coded or author-year system. CreateaReferencesList finally rewrites the reference list and
 * proofread fields, and both row builders fall back to a full ReadAllField when the cache holds
 * fewer than 30 rows. UpdateFieldsBibliography rebuilds the cache after bibliographies change id,
 * rewriting each field's data as it goes.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Collections;
using EvleVo.KMS.Clients.Model;
using Ixririo.EvleVo.Model.RefStyle;
using EvleVo.KMS.Clients;
using Word = Microsoft.Office.Interop.Word;

namespace EvleVo.KMS.Clients.OfficeAddin
{
    public partial class BibliographyManage
    {

        private FieldProcesser ModelFieldProcess = new FieldProcesser();
        private FieldProcessor OfficeRegionProcess = new FieldProcessor();
        private JsonParser Jsonparser = new JsonParser();
        private FieldShowDataTreat fieldShowDataTreat = new FieldShowDataTreat();
        private BibliographiesFormat FormatProcess = new BibliographiesFormat();
        /// <summary>
        /// This server connection handles the style lookups and the insertion limit; some calls go
        /// through ButtonEventController.Connection instead.
        /// </summary>
        private RemotingClient Connection = new RemotingClient();

        /// <summary>
        /// Filled by ComputeReferenceOrder through ref during coded-order formatting, and emptied
        /// at the start of each Insert.
        /// </summary>
        private Dictionary<Guid, string> _dict_Computed = new Dictionary<Guid, string>();
        /// <summary>
        /// Holds the style that the last format or insert applied. fieldTreatWith reads it, so it
        /// must be set before that call.
        /// </summary>
        public Journal JournalStyle;

        // The members AbstractBibliographyManage leaves open (BibliographyFactory hands this class out as one).
        public override AbstractUpdateBibliography GetUpdateBibliographyInstance()
        {
            // Hands out the same FieldShowDataTreat instance this class uses to write field text.
            return fieldShowDataTreat;
        }

        public override void DeleteField()
        {
            DeleteReferenceField();
        }

        public override void CreateInnerReference(FieldData fieldData, List<Bibliography> bibliographies, Journal journalStyle, Dictionary<Guid, string> _dict_Computed = null)
        {
            // Every reference system other than CodeOrder goes through the author-year path.
            if (journalStyle.General.RefSystem == ReferenceSystem.CodeOrder)
            {
                CreateInnerReferenceCode(fieldData, bibliographies, journalStyle);
            }
            else
            {
                CreateInnerReferenceAuthorYear(fieldData, bibliographies, journalStyle);
            }
        }

        /// <summary>
        /// 校对指定格式下，参考文献表数据
        /// </summary>
        public void Proofread()
        {

            // The reference list is built with the style named in the proofread settings, or the
            // default style if that one is not found. The document's current style name is passed
            // alongside, and the result goes only into the proofread field.
            ProofReadStyleSetting setting = null;
            Journal useStyle = null;
            string useStyleName = string.Empty;

            WordStyle temStyle;
            try
            {
                temStyle = new WordStyle();
                useStyleName = temStyle.UsingStyleName;

                setting = ButtonEventController.Connection.GetProofReadSetting();//读入校对设置
                useStyle = Connection.GetStyleByName(setting.UseStyle);//读入样式设置
                if (useStyle == null)
                {
                    useStyle = Connection.GetStyle(GetStyleMode.Default);
                }
            }
            catch (Exception ex)
            {
                // Errors while loading settings are shown to the user, and the method goes on with
                // whatever was loaded before the failure.
                System.Windows.Forms.MessageBox.Show(Globals.ActiveWindow, string.Format("应用样式出错，详细信息。\n {0}", ex.Message),
                    "EvleVo", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            ProofreadSetting pfread = new ProofreadSetting();
            string refListText = string.Empty;

            ReferenceListGenerator builder = new ReferenceListGenerator();
            // The builder reads the static VirtualCache, so the current document's rows are put
            // there first. Duplicate table entries are removed by id before the list is built.
            ReferenceListGenerator.VirtualCache = Globals.DictMemoryData[Globals.MemoryDataKey];
            List<Model.Bibliography> tmpBibs = GetUniqueBibliographies(Globals.BibTableAccessor._dictBibs[Globals.MemoryDataKey]);
            builder.RTFBuilder(tmpBibs.ToArray(), useStyle, setting, false, true, ref refListText, useStyleName);

            // An empty result leaves any existing proofread field as it is.
            if (!string.IsNullOrEmpty(refListText))
            {
                FieldProcessor process = new FieldProcessor();
                process.SetTextToNFRefField(refListText, "ADDIN EvleVo.Proofread");
            }
        }

        private bool IsSpillReferencesCount(Bibliography[] bibliographies, ref string message)
        {
            // Returns true with a message when inserting would pass the allowed count; -1 from
            // AddInNumber means there is no limit. This first check looks at the batch alone.
            int addIncount = Connection.AddInNumber();
            if (addIncount != -1)
            {
                if (bibliographies.Length > addIncount)
                {
                    message = string.Format("您采用的EvleVo版本为{0}，只能插入{1}条题录，如需提升权限，请访问：http://www.notes.example 。", Connection.GetVersion(), addIncount);
                    return true;
                }
            }

            // offset counts the new bibliographies already in the document's table, matched by id.
            // If the document has no table entry yet, an empty one is created so the total below
            // can be read.
            int offset = 0;
            foreach (Bibliography newBibData in bibliographies)
            {
                if (Globals.BibTableAccessor._dictBibs.ContainsKey(Globals.MemoryDataKey))
                {
                    foreach (Bibliography bib in Globals.BibTableAccessor._dictBibs[Globals.MemoryDataKey])
                    {
                        if (newBibData.BibliographyId.Equals(bib.BibliographyId))
                        {
                            offset++;
                            break;
                        }
                    }
                }
                else
                {
                    Globals.BibTableAccessor._dictBibs.Add(Globals.MemoryDataKey, new List<Bibliography>());
                }
            }

            if (addIncount != -1)
            {
                // Total after the insert = distinct existing + new − already present. Example:
                // with a limit of 10, 8 distinct in the document and 3 new of which 1 is present,
                // 8 + 3 − 1 = 10, which is not over, so the insert is allowed.
                if (GetUniqueBibliographies(Globals.BibTableAccessor._dictBibs[Globals.MemoryDataKey]).Count + bibliographies.Length - offset > addIncount)
                {
                    message = string.Format("您采用的EvleVo版本为{0}，只能插入{1}条题录，如需提升权限，请访问：http://www.notes.example 。", Connection.GetVersion(), addIncount);
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// 基于域ID排序缓存数据
        /// </summary>
        /// <param name="cachies"></param>
        /// <param name="start"></param>
        /// <param name="offset"></param>
        private void SortByFieldLogicId(List<MemoryData> cachies, int start, int offset)
        {
            // Despite its name this only shifts numbers. Every row whose FieldLogicID is at least
            // start moves up by offset, opening a slot; for example, start 3 with offset 1 turns
            // 1, 3, 4 into 1, 4, 5, so a new field can take 3.
            foreach (MemoryData cache in cachies)
            {
                if (cache.FieldLogicID >= start)
                {
                    cache.FieldLogicID += offset;
                }
            }
        }

        public int GetFieldLogicId(string fieldCode)
        {
            // Returns the zero-based index of the first field in the active document whose code
            // text matches. Every field is counted, not only EvleVo ones, and int.MinValue means
            // no match.
            int outId = int.MinValue;
            int i = 0;
            foreach (Word.Field field in Globals.WordApplication.ActiveDocument.Fields)
            {
                if (field.Code != null)
                {
                    if (field.Code.Text == fieldCode)
                    {
                        outId = i;
                        break;
                    }
                }
                i++;
            }
            return outId;
        }

        /// <summary>
        /// 创建编码制文内引文
        /// </summary>
        /// <param name="fieldData"></param>
        /// <param name="bibliographies"></param>
        /// <param name="journal"></param>
        public void CreateInnerReferenceCode(FieldData fieldData, List<Bibliography> bibliographies, Journal journal)
        {
            List<MemoryData> cache = Globals.DictMemoryData[Globals.MemoryDataKey];
            // Below 30 rows the whole cache is rebuilt and renumbered, every citation field is
            // rewritten, and the method returns. Larger caches take the incremental path below,
            // which rewrites only this field's text.
            if (cache.Count < 30)
            {
                ReadAllField();
                Globals.MemoryDataProcessor.Sort(Globals.MemoryDataKey);
                FormatProcess.ComputeReferenceOrder(journal.CodedOrder, journal.PageFormat, ref _dict_Computed, Globals.BibTableAccessor);
                fieldShowDataTreat.WriteDataToNFField(journal.CodedOrder.UseSuperScript, Globals.MemoryDataKey);
                return;
            }

            List<MemoryData> codedOrderCaches = Globals.DictMemoryData[Globals.MemoryDataKey];
            // Rows are sorted with the BPhysicsID-in-field sorter so SetInsertFieldPhysicsId sees
            // them in that order when it picks a number for each new bibliography.
            codedOrderCaches.Sort(new MemoryDataProcessor.MemoryDataBPhysicsIDInFieldIDSorter());
            MemoryDataProcessor mProcessor = new MemoryDataProcessor();
            for (int i = 0; i < bibliographies.Count; i++)
            {
                MemoryData codedOrderCache = new MemoryData();
                codedOrderCache.FieldID = fieldData.FieldID;
                codedOrderCache.BibliographyID = bibliographies[i].BibliographyId;
                codedOrderCache.FieldCode = fieldData.FieldCode;
                // The field's logic id comes from the processor, and UpdataMemoryFieldLogicId then
                // adjusts the existing rows for it. BLogicID mirrors the physics id, and a row
                // that IsRepeat finds already present is not added twice.
                codedOrderCache.FieldLogicID = mProcessor.SetInsertFieldLogicId(fieldData.FieldCode);
                codedOrderCache.BOrderInField = i;
                codedOrderCache.BPhysicsID = mProcessor.SetInsertFieldPhysicsId(codedOrderCaches, bibliographies[i].BibliographyId);
                codedOrderCache.BLogicID = codedOrderCache.BPhysicsID;
                mProcessor.UpdataMemoryFieldLogicId(codedOrderCache.FieldLogicID);
                if (!mProcessor.IsRepeat(Globals.DictMemoryData[Globals.MemoryDataKey], codedOrderCache))
                {
                    Globals.DictMemoryData[Globals.MemoryDataKey].Add(codedOrderCache);
                }
                // Re-reads the list from the dictionary so the next bibliography's number takes
                // the row just added into account.
                codedOrderCaches = Globals.DictMemoryData[Globals.MemoryDataKey];
            }

            codedOrderCaches.Sort(new MemoryDataProcessor.MemoryDataBPhysicsIDInFieldIDSorter());
            // The field's numbers are sorted ascending, turned into display text by the
            // coded-order settings, and written into this field with the style's superscript
            // choice.
            List<int> serialNums = GetSerialNumsByFieldID(fieldData.FieldID);
            serialNums.Sort();
            CorrectIntextBibId correctTool = new CorrectIntextBibId();
            InTextCodedOrder codedOrderSetting = journal.CodedOrder;
            string displayText = correctTool.OrderedArrangementBibLogicId(serialNums, codedOrderSetting);
            OfficeRegionProcess.UpdateForDispText(fieldData.FieldCode, displayText, journal.CodedOrder.UseSuperScript);
        }

        /// <summary>
        /// 创建著者-出版年制文内引文
        /// </summary>
        /// <param name="fieldData"></param>
        /// <param name="bibliographies"></param>
        /// <param name="journal"></param>
        public void CreateInnerReferenceAuthorYear(FieldData fieldData, List<Bibliography> bibliographies, Journal journal)
        {
            // Sorting first makes the last row the starting point for the next order and number
            // taken below.
            Globals.MemoryDataProcessor.Sort(Globals.MemoryDataKey);
            List<MemoryData> cache = Globals.DictMemoryData[Globals.MemoryDataKey];

            // ReadAllField refills the same list object in place, so cache still points at the
            // rebuilt rows.
            if (cache.Count < 30)
            {
                ReadAllField();
            }

            // Each new row continues from the last row: BOrderInField counts up from its order and
            // BPhysicsID from its number. Because each new row is appended, the next one builds on
            // it. Example: if the last row has order 2 and number 5, two new bibliographies get
            // orders 3 and 4 and numbers 6 and 7.
            int i = cache.Count > 0 ? cache[cache.Count - 1].BOrderInField : 0;
            for (int j = 0; j < bibliographies.Count; j++)
            {
                MemoryData cacheTem = new MemoryData();
                cacheTem.BibliographyID = bibliographies[j].BibliographyId;
                cacheTem.BOrderInField = ++i;
                cacheTem.FieldCode = fieldData.FieldCode;
                cacheTem.FieldID = fieldData.FieldID;
                cacheTem.BPhysicsID = cache.Count > 0 ? (cache[cache.Count - 1].BPhysicsID + 1) : 1;
                // A missing or zero year is stored as an empty string.
                cacheTem.PublishYear = (bibliographies[j].Year ?? 0).ToString();
                if (cacheTem.PublishYear.Equals("0"))
                {
                    cacheTem.PublishYear = string.Empty;
                }
                cacheTem.BLogicID = cacheTem.BPhysicsID;
                // FieldLogicID is the field's index from GetFieldLogicId. New rows show the author
                // and year but no page range.
                cacheTem.FieldLogicID = GetFieldLogicId(fieldData.FieldCode);
                cacheTem.IsShowAuthor = true;
                cacheTem.IsShowPageScope = false;
                cacheTem.IsShowYear = true;

                // Any existing row for the same bibliography in the same field is removed, so
                // inserting it again replaces that row rather than duplicating it.
                MemoryData query = cache.Find((example) => (example.BibliographyID == cacheTem.BibliographyID  && example.FieldID == cacheTem.FieldID));
                if (query!=null)
                {
                    cache.Remove(query);
                }

                // The shift runs once, for the first bibliography, since every new row shares one
                // field. Rows at or after that field's index move up by one.
                if (j == 0)
                {
                    SortByFieldLogicId(cache, cacheTem.FieldLogicID, 1);
                }
                cache.Add(cacheTem);

            }
            // After re-sorting, the author-year texts are regenerated for the whole document, not
            // only for this field.
            Globals.MemoryDataProcessor.Sort(Globals.MemoryDataKey);
            FormatProcess.GenerateInTextAYDispText(Globals.MemoryDataKey, journal, Globals.BibTableAccessor,false);
        }

        public void CreateReferencesInner(List<MemoryData> cache, List<Bibliography> bibliographies, Journal journalStyle)
        {
            // Nothing is registered if CreateOrAppendRegionSource returns null because of
            // unreadable field data. Bibliographies are added to the table before rows are built,
            // and other reference systems stop after that table update.
            ReferenceSystem refSystem = journalStyle.General.RefSystem;
            FieldData fieldData = CreateOrAppendRegionSource(bibliographies);
            if (fieldData == null)
            {
                return;
            }
            for (int i = 0; i < bibliographies.Count; i++)
            {
                Globals.BibTableAccessor.Add(Globals.MemoryDataKey, bibliographies[i]);
            }

            switch (refSystem)
            {
                case ReferenceSystem.CodeOrder:
                    CreateInnerReferenceCode(fieldData, bibliographies, journalStyle);
                    break;
                case ReferenceSystem.AuthorYear:
                    CreateInnerReferenceAuthorYear(fieldData, bibliographies, journalStyle);
                    break;
                default:
                    break;
            }
        }

        public override void CreateaReferencesList(List<MemoryData> cache, List<Bibliography> bibliographies, Journal journalStyle, WordStyle wordStyle)
        {
            //重新生成参考文献列表
            ProofReadStyleSetting pSetting = Connection.GetProofReadSetting();//读入校对设置

            // The proper noun table is static and loaded once per process. Confirmed nouns are
            // skipped, keys are lower case, and the first spelling for a key wins.
            if (ReferenceListGenerator.properNounHashtable == null)
            {
                System.Collections.Hashtable hs = new System.Collections.Hashtable();
                ProperNoun[] properNouns = ButtonEventController.Connection.GetProperNounList();
                foreach (var noun in properNouns)
                {
                    if (noun.IsConfirmation) { continue; }
                    if (!hs.ContainsKey(noun.ProperNounName.ToLower()))
                    {
                        hs.Add(noun.ProperNounName.ToLower(), noun.ProperNounName);
                    }
                }
                ReferenceListGenerator.properNounHashtable = hs;
            }
            // The lookup delegates let the builder ask the server for journal names,
            // abbreviations, and the English names of cities, countries, degree-granting units and
            // publishers while it formats.
            ReferenceListGenerator builder = new ReferenceListGenerator(new GetJournalNameHandler(ButtonEventController.Connection.GetJournalName));
            builder.GetCityDelegate = new ReferenceListGenerator.GetCityHandler(ButtonEventController.Connection.GetCityEnName);
            builder.GetCountryDelegate = new ReferenceListGenerator.GetCountryHandler(ButtonEventController.Connection.GetCountryEnName);
            builder.GetGrantDrgreeUnitDelegate = new ReferenceListGenerator.GetGrantDrgreeUnitHandler(ButtonEventController.Connection.GetGrantDrgreeUnitEnName);
            builder.GetPublisherDelegate = new ReferenceListGenerator.GetPublisherHandler(ButtonEventController.Connection.GetPublisherEnName);
            builder.IsFindAbbr = new IsFindAbbrHandler(ButtonEventController.Connection.IsFindAbbr);
            //校对模块
            ReferenceListGenerator.VirtualCache = Globals.DictMemoryData[Globals.MemoryDataKey];
            string refListText = string.Empty;
            // The return value is the reference list text, while refListText comes back through
            // ref holding the proofread text.
            string result = builder.RTFBuilder(bibliographies.ToArray(), journalStyle, pSetting, true, wordStyle.UsingStyle.IsUseMissingWarn, ref refListText, journalStyle.General.StyleName);
            if (!string.IsNullOrEmpty(result))
            {
                OfficeRegionProcess.SetTextToNFRefField(result, "ADDIN EvleVo.Bib");
            }
            else
            {
                // With an empty list, the field is deleted by its code. The last field still
                // carrying that code, if any, is then deleted as well.
                OfficeRegionProcess.Delete("ADDIN EvleVo.Bib");
                List<Word.Field> fields = OfficeRegionProcess.GetFieldsByCode("ADDIN EvleVo.Bib");
                if (fields.Count > 0)
                {
                    fields[fields.Count - 1].Delete();
                }
            }

            // The proofread field is kept only when warnings are on and there is proofread text;
            // otherwise it is removed the same way.
            if (wordStyle.UsingStyle.IsUseMissingWarn && !string.IsNullOrEmpty(refListText))
            {
                OfficeRegionProcess.SetTextToNFRefField(refListText, "ADDIN EvleVo.Proofread");
            }
            else
            {
                OfficeRegionProcess.Delete("ADDIN EvleVo.Proofread");
                List<Word.Field> fields = OfficeRegionProcess.GetFieldsByCode("ADDIN EvleVo.Proofread");
                if (fields.Count > 0)
                {
                    fields[fields.Count - 1].Delete();
                }
            }
        }

        /// <summary>
        /// 插入引文
        /// </summary>
        /// <param name="bibliograpy">待插入题录</param>
        /// <returns></returns>
        public int Insert(Bibliography[] bibliograpy)
        {
            // Clears the computed numbers so a coded-order pass starts from scratch.
            if (_dict_Computed != null && _dict_Computed.Count > 0)
            {
                _dict_Computed.Clear();
            }
            List<Bibliography> newBibDatas = new List<Bibliography>(bibliograpy);

            // 增加domain，防止Document退出，selection.document对象没有释放，未初始化新document，致使新打开的Document的domain未初始化
            if (!Globals.DictMemoryData.ContainsKey(Globals.MemoryDataKey))
            {
                FormatFullDocument(false);
            }

            // Citations cannot go inside or after the reference list. This refusal and the count
            // check below both return 0 without changing the document.
            if (OfficeRegionProcess.CursorInnerOrLastReferenceList())
            {
                MessageBox.Show(Globals.ActiveWindow, "不能在参考文献列表范围内或者之后插入引文。", "EvleVo", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return 0;
            }

            string message = string.Empty;
            if (IsSpillReferencesCount(newBibDatas.ToArray(), ref message))
            {
                MessageBox.Show(Globals.ActiveWindow, message, "EvleVo", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return 0;
            }

            // The cache list is also set as the builder's static VirtualCache; it is the same list
            // object stored for the document.
            List<MemoryData> cache = ReferenceListGenerator.VirtualCache = Globals.DictMemoryData[Globals.MemoryDataKey];
            WordStyle wStyle = new WordStyle();
            Journal journalStyle = Connection.GetStyleByName(wStyle.UsingStyleName);//读入样式设置
            if (journalStyle == null)
            {
                journalStyle = Connection.GetStyle(GetStyleMode.Default);
            }
            // Stored in JournalStyle so that later fieldTreatWith calls use the style this insert
            // applied.
            this.JournalStyle = journalStyle;
            CreateReferencesInner(cache, newBibDatas, journalStyle);
            // After the rows are built, the list is regenerated from the unique bibliographies of
            // the whole document, not just the inserted ones.
            if (Globals.BibTableAccessor._dictBibs.ContainsKey(Globals.MemoryDataKey))
            {
                List<Bibliography> tmpBibs = GetUniqueBibliographies(Globals.BibTableAccessor._dictBibs[Globals.MemoryDataKey]);
                CreateaReferencesList(cache, tmpBibs, journalStyle, wStyle);
            }
            else
            {
                System.Windows.Forms.MessageBox.Show(Globals.ActiveWindow, "当前没有活动的 Word 文档。"
                    , "EvleVo", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            // Returns 0 on every path.
            return 0;
        }

        /// <summary>
        /// 更新修改的引文
        /// </summary>
        /// <param name="up_Bib_list"></param>
        public void UpdateFieldsBibliography(List<Bibliography> up_Bib_list)
        {
            // Null or empty input returns before the lock and leaves the cache as it is.
            if (up_Bib_list == null || up_Bib_list.Count == 0)
            {
                return;
            }
            lock (Globals.DictMemoryData)
            {
                // Same clear-and-refill pass as ReadAllField. The difference is that each
                // bibliography whose id equals an updated entry's BibliographyOldId is swapped for
                // that updated entry before rows are built.
                List<MemoryData> cache = Globals.DictMemoryData[Globals.MemoryDataKey];
                cache.Clear();
                int logicId = 1;
                int fieldLogicId = logicId;
                int bibPhysicsId = logicId;
                Dictionary<Guid, string> dictLogicIDPhysicsID = new Dictionary<Guid, string>();
                Dictionary<Guid, string> dictFieldResults = new Dictionary<Guid, string>();
                List<Word.Field> NF_Fields = Globals.Fields[Globals.MemoryDataKey];
                Word.Field field = null;

                //改变题录缓存
                List<Bibliography> Bib_List = new List<Bibliography>();
                for (int i = 0; i < NF_Fields.Count; i++)
                {
                    field = NF_Fields[i];
                    if (FieldProcess.IsEvleVoField(ref field))
                    {
                        FieldData fieldData = null;
                        try
                        {
                            fieldData = Jsonparser.ParseToFieldData(field.Data);
                        }
                        catch
                        {
                            field.Data = "";
                        }
                        if (fieldData == null)
                        {
                            FieldProcessor fieldProcess = new FieldProcessor();
                            Word.Field temfield = null;
                            fieldProcess.GetFieldByCode(field.Code.Text, ref temfield);
                            if (!fieldProcess.Delete(field.Code.Text) && temfield != null)
                            {
                                temfield.Delete();
                            }
                            continue;
                        }
                        List<Bibliography> bibList = new List<Bibliography>();
                        foreach (Bibliography _Bibliography in fieldData.Bibliographys)
                        {
                            if (!bibList.Contains(_Bibliography))
                            {
                                bibList.Add(_Bibliography);
                            }
                        }
                        for (int j = 0; j < bibList.Count; j++)
                        {
                            try
                            {
                                Bibliography bibliography = up_Bib_list.Find(temp => temp.BibliographyOldId == bibList[j].BibliographyId);
                                if (bibliography != null)
                                {
                                    bibList[j] = bibliography;
                                }
                            }
                            catch (Exception ex)
                            {
                                EventLogProcess.Write(ex);
                            }
                        }
                        for (int j = 0; j < bibList.Count; j++)
                        {
                            // For each kept bibliography, the table entry under its
                            // BibliographyOldId is removed and the bibliography added again, so
                            // the table ends up under the current ids.
                            Globals.BibTableAccessor.Remove(Globals.MemoryDataKey, bibList[j].BibliographyOldId);
                            Globals.BibTableAccessor.Add(Globals.MemoryDataKey, bibList[j]);
                        }
                        fieldData.Bibliographys = bibList;
                        // Show models are rebuilt from those whose BibId equals a bibliography's
                        // BibliographyOldId, each retargeted to that bibliography's
                        // BibliographyId. Models with no match are dropped, and the field's JSON
                        // is then rewritten.
                        List<ShowModel> show_Models = new List<ShowModel>();
                        foreach (Bibliography bibliography in fieldData.Bibliographys)
                        {
                            ShowModel showModel = fieldData.ShowModels.Find(show_M => show_M.BibId.Equals(bibliography.BibliographyOldId));
                            if (showModel != null)
                            {
                                showModel.BibId = bibliography.BibliographyId;
                                show_Models.Add(showModel);
                            }
                        }
                        fieldData.ShowModels = show_Models;
                        field.Data = Jsonparser.ParseToString(fieldData);

                        List<Bibliography> bib_List = new List<Bibliography>();
                        foreach (Bibliography _Bibliography in fieldData.Bibliographys)
                        {
                            if (!bib_List.Contains(_Bibliography))
                            {
                                bib_List.Add(_Bibliography);
                            }
                        }

                        for (int j = 0; j < bib_List.Count; j++)
                        {
                            if (!Bib_List.Contains(bib_List[j]))
                            {
                                Bib_List.Add(bib_List[j]);
                            }
                        }

                        Globals.BibTableAccessor._dictBibs[Globals.MemoryDataKey] = Bib_List;

                        for (int j = 0; j < bib_List.Count; j++)
                        {
                            MemoryData memoryData = new MemoryData();
                            memoryData.FieldID = fieldData.FieldID;
                            memoryData.BibliographyID = bib_List[j].BibliographyId;
                            memoryData.FieldLogicID = fieldLogicId;
                            memoryData.BOrderInField = j;
                            memoryData.FieldCode = fieldData.FieldCode;
                            memoryData.BPhysicsID = bibPhysicsId;
                            memoryData.PublishYear = bib_List[j].Year.ToString();
                            ShowModel showModel = fieldData.ShowModels.Find(showModel2 => showModel2.BibId.Equals(bib_List[j].BibliographyId));
                            memoryData.IsShowAuthor = showModel.IsShowAuthor;
                            memoryData.IsShowPageScope = showModel.IsShowPageScope;
                            memoryData.IsShowYear = showModel.IsShowYear;
                            memoryData.PageText = showModel.PageText;

                            // Numbering follows ReadAllField: a bibliography's first appearance
                            // sets its number, and later fields reuse it.
                            if (dictLogicIDPhysicsID.ContainsKey(bib_List[j].BibliographyId))
                            {
                                string[] IDs = dictLogicIDPhysicsID[bib_List[j].BibliographyId].Split(new string[] { ";" }, StringSplitOptions.RemoveEmptyEntries);
                                memoryData.BLogicID = int.Parse(IDs[0]);
                                memoryData.BPhysicsID = int.Parse(IDs[1]);
                            }
                            else
                            {
                                dictLogicIDPhysicsID.Add(bib_List[j].BibliographyId, string.Format("{0};{1}", bibPhysicsId, bibPhysicsId));
                                memoryData.BLogicID = bibPhysicsId;
                                bibPhysicsId++;
                            }

                            if (dictFieldResults.ContainsKey(memoryData.FieldID))
                            {
                                memoryData.ResultText = dictFieldResults[memoryData.FieldID];
                            }
                            else
                            {
                                Word.Field tempField = null;
                                OfficeRegionProcess.GetFieldByCode(memoryData.FieldCode, ref tempField);
                                if (tempField == null)
                                {
                                    continue;
                                }

                                dictFieldResults.Add(memoryData.FieldID, tempField.Result.Text);
                                memoryData.ResultText = dictFieldResults[memoryData.FieldID];
                            }

                            bool newBib = true;
                            if (cache.Count > 0)
                            {
                                foreach (MemoryData _m in cache)
                                {
                                    if (_m.BibliographyID.Equals(memoryData.BibliographyID))
                                    {
                                        if (_m.FieldID.Equals(memoryData.FieldID))
                                        {
                                            newBib = false;
                                            break;
                                        }
                                    }
                                }
                            }
                            else
                            {
                                if (!cache.Contains(memoryData))
                                {
                                    cache.Add(memoryData);
                                }
                                continue;
                            }

                            if (newBib && !cache.Contains(memoryData))
                            {
                                cache.Add(memoryData);
                            }
                        }
                        fieldLogicId++;
                    }
                }

                Globals.DictMemoryData[Globals.MemoryDataKey] = cache;
                dictLogicIDPhysicsID.Clear();
            }
        }

        public EvleVo.KMS.Clients.Model.FieldData CreateOrAppendRegionSource(List<Bibliography> bibliographies)
        {
            // Returns the FieldData for the citation: the field under the selection with the
            // bibliographies appended, or new data when the selection is not in an EvleVo field or
            // that field cannot be found by its code.
            string fieldCode = null;
            FieldData fieldData = null;
            bool isAppend = false;

            if (FieldProcess.JudgeCursorIsInNFDomain(Globals.WordApplication.Selection.Start, Globals.WordApplication.Selection.End, ref fieldCode))
            {
                Word.Field field = null;
                if (OfficeRegionProcess.GetFieldByCode(fieldCode, ref field))
                {
                    fieldData = null;
                    try
                    {
                        fieldData = Jsonparser.ParseToFieldData(field.Data);
                    }
                    catch
                    {
                    }
                    // ParseToFieldData gives null for data it cannot read. After this message null
                    // is returned and the insert is abandoned.
                    if (fieldData == null)
                    {
                        MessageBox.Show(Globals.ActiveWindow, "光标所在域中部分引文数据损坏，插入失败，请重现打开文档。"
                                , "EvleVo", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return null;
                    }
                    bool repeat = false;
                    // A show model is added for every bibliography, including ones already cited.
                    // A bibliography is added to the field only if its id is not already there;
                    // otherwise repeat is set.
                    foreach (Bibliography item in bibliographies)
                    {
                        fieldData.ShowModels.Add(OfficeRegionProcess.CreateShows(item));
                        if (fieldData.Bibliographys.Find(example => item.BibliographyId == example.BibliographyId) == null)
                        {
                            fieldData.Bibliographys.Add(item);
                        }
                        else
                        {
                            repeat = true;
                        }
                    }
                    // The merged data is written back to the field before any notice is shown.
                    OfficeRegionProcess.UpdateForData(fieldCode, fieldData);
                    isAppend = true;
                    if (repeat)
                    {
                        // A tray balloon tells the user that some bibliographies were already
                        // cited here. The thread then sleeps 1.5 seconds before hiding the icon,
                        // which blocks the caller for that time.
                        System.Windows.Forms.NotifyIcon MyIcon = new System.Windows.Forms.NotifyIcon();
                        MyIcon.Icon = Resources.Resources.EvleVo;
                        MyIcon.Visible = true;
                        MyIcon.ShowBalloonTip(5000, "引文插入", "您插入的一条或多条引文已在该处引用。", ToolTipIcon.Info);
                        System.Threading.Thread.Sleep(1500);
                        MyIcon.Visible = false;
                    }
                }
            }

            if (!isAppend)
            {
                // New field data is built from the bibliographies, and a new field is created from
                // it.
                fieldData = OfficeRegionProcess.InitlizationFieldData(bibliographies);
                OfficeRegionProcess.Create(fieldData);
            }
            return fieldData;
        }
    }
}
