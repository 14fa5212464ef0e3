/*
 * Keeps the citation fields of a Word document and their in-memory caches in step when citations
 * are inserted, renumbered or formatted. Insert makes sure the document's cache exists by running
 * FormatFullDocument, and refuses to insert when the cursor is in the reference list, in a
 * footnote or over the limit that IsSpillReferencesCount checks. Otherwise CreateReferencesInner
 * and CreateOrAppendRegionSource either append to the field under the cursor or create a new
 * field, and the abstract CreateaReferencesList then redraws the list. All shared state is held in
 * Globals dictionaries keyed by Globals.MemoryDataKey, and work on them is serialised by locking
 * Globals.DictMemoryData. UpdateFieldsBibliography rebuilds that cache after bibliographies get
 * new ids.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using EvleVo.KMS.Clients.Model;
using Ixririo.EvleVo.Model.RefStyle;
using Field = Microsoft.Office.Interop.Word.Field;

namespace EvleVo.KMS.Clients.OfficeAddin
{
    /// <summary>
    /// Base for the citation workflow; a subclass supplies the update strategy, the rendering of
    /// in-text and list output, field reading and field deletion.
    /// </summary>
    public abstract class AbstractBibliographyManage
    {
        /// <summary>
        /// Shared helper for locating fields by code, checking the cursor position and creating
        /// fields or rewriting their data.
        /// </summary>
        internal FieldProcessor OfficeRegionProcess = new FieldProcessor();
        internal JsonParser Jsonparser=new JsonParser();

        internal BibliographiesFormat FormatProcess = new BibliographiesFormat();
       
        internal RemotingClient Connection = new RemotingClient();
        
        /// <summary>
        /// Computed citation numbers keyed by Guid. fieldTreatWith fills it by ref in code-order
        /// mode, so the call may replace this instance. Insert clears it first, and
        /// CreateReferencesInner passes it on to CreateInnerReference.
        /// </summary>
        internal Dictionary<Guid, string> _dict_Computed = new Dictionary<Guid, string>();

        /// <summary>
        /// Set by FormatFullDocument from GetJoural and stored back into Globals.Journals by
        /// Insert; fieldTreatWith reads its RefSystem to choose the formatting path.
        /// </summary>
        public Journal JournalStyle;

        /// <summary>
        /// Replaced with a fresh instance from GetUpdateBibliographyInstance on every
        /// fieldTreatWith call.
        /// </summary>
        internal AbstractUpdateBibliography fieldShowDataTreat;
        #region 抽象方法

        public abstract AbstractUpdateBibliography GetUpdateBibliographyInstance();
        /// <summary>
        /// 在新创建的域中创建引文
        /// </summary>
        /// <param name="fieldData">完整的域数据模型</param>
        /// <param name="bibliographies">需要插入的引文列表</param>
        /// <param name="journalStyle">期刊模型</param>
        /// <param name="_dict_Computed">(仅用于著者-出版年制)顺序编码制下计算出的编号</param>
        public abstract void CreateInnerReference(FieldData fieldData, List<Bibliography> bibliographies,
             Journal journalStyle, Dictionary<Guid, string> _dict_Computed = null);

        public abstract void CreateaReferencesList(List<MemoryData> cache, List<Bibliography> bibliographies,
             Journal journalStyle, WordStyle wordStyle);
        /// <summary>
        /// FormatFullDocument calls this after clearing the document's caches, then judges its
        /// outcome by whether Globals.DictMemoryData holds any entries for the document.
        /// </summary>
        public abstract bool ReadAllField(bool isSync = false);
        /// <summary>
        /// Called by FormatFullDocument when reading finds no cached citation data.
        /// </summary>
        public abstract void DeleteField();
        #endregion
        #region 虚方法
        /// <summary>
        /// Resolves the target field, registers each bibliography in the document's table, then
        /// lets the subclass render the citation into that field.
        /// </summary>
        public FieldData CreateReferencesInner(List<MemoryData> cache, List<Bibliography> bibliographies,
             Journal journalStyle)
        {
            FieldData fieldData = CreateOrAppendRegionSource(bibliographies);
            if (fieldData == null)
            {
                // Null means the field under the cursor held unreadable data; the user has already
                // been told, so nothing is registered.
                return null;
            }

            //添加到缓存
            for (int i = 0; i < bibliographies.Count; i++)
            {
                // Every passed bibliography is added, including ones the field already cited.
                Globals.BibTableAccessor.Add(Globals.MemoryDataKey, bibliographies[i]);
            }

            CreateInnerReference(fieldData, bibliographies, journalStyle,_dict_Computed);

            return fieldData;
        }

        /// <summary>
        /// 插入引文域
        /// </summary>
        /// <param name="bibliograpy">插入多条引文时，引文数组</param>
        public int Insert(Bibliography[] bibliograpy)
        {
            // Stale numbers from an earlier formatting pass must not reach CreateInnerReference;
            // FormatFullDocument below may refill the dictionary.
            if (_dict_Computed != null && _dict_Computed.Count > 0)
            {
                _dict_Computed.Clear();
            }

            List<Bibliography> bibliographies = new List<Bibliography>(bibliograpy);
            if (!Globals.DictMemoryData.ContainsKey(Globals.MemoryDataKey))
            {

                // First insertion into a document with no cache: a full format reads all fields
                // and builds the cache, the journal and the numbering before anything is added.
                FormatFullDocument(false);

            }

            // The position checks run before anything is written, so a refused insert leaves the
            // document unchanged.
            if (OfficeRegionProcess.CursorInnerOrLastReferenceList())
            {
                MessageBox.Show(Globals.ActiveWindow, "不能在参考文献列表范围内或者之后插入引文。", "EvleVo", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return 0;
            }

            if (OfficeRegionProcess.CursorInFootNotePanel())
            {
                MessageBox.Show(Globals.ActiveWindow, "不能在脚注内插入引文。", "EvleVo", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return 0;
            }

            string alert = string.Empty;

            // When this returns true it has filled alert with the text that is shown, and the
            // insert stops.
            if (BibliographyExtension.IsSpillReferencesCount(Connection, bibliographies.ToArray(), ref alert))
            {
                MessageBox.Show(Globals.ActiveWindow, alert, "EvleVo", MessageBoxButtons.OK,
                    MessageBoxIcon.Information);
                return 0;
            }

            // The key is present here because FormatFullDocument creates the list through
            // ClearDesignationDoc; the same list is also published as
            // ReferenceListGenerator.VirtualCache.
            List<MemoryData> cache = ReferenceListGenerator.VirtualCache = Globals.DictMemoryData[Globals.MemoryDataKey];

            WordStyle wordStyle = new WordStyle();
            // Recording the journal lets GetJoural find this document's style on the next full
            // format without asking the server.
            Globals.Journals[Globals.MemoryDataKey] = JournalStyle;

            //创建域

            FieldData fieldData = CreateReferencesInner(cache, bibliographies, JournalStyle);
            // Every exit of Insert returns 0.
            if (fieldData == null)
            {
                return 0;
            }

            // The list is normally rebuilt from all unique bibliographies of the document; when
            // the footnote partial-update flag is set for it, only the bibliographies of the field
            // just edited are passed.
            if (Globals.BibTableAccessor._dictBibs.ContainsKey(Globals.MemoryDataKey))
            {
                var uniqueBibliographies = Globals.BibTableAccessor._dictBibs[Globals.MemoryDataKey].GetUniqueBibliographies();
                if (Globals.IsFootNoteStartPartialUpdate.ContainsKey(Globals.MemoryDataKey))
                {
                    var isFootNoteStartPartialUpdate = Globals.IsFootNoteStartPartialUpdate[Globals.MemoryDataKey];
                    if (isFootNoteStartPartialUpdate)
                    {
                        uniqueBibliographies = fieldData.Bibliographys;
                    }
                }
                CreateaReferencesList(cache, uniqueBibliographies, JournalStyle, wordStyle);
            }
            else
            {
                MessageBox.Show(Globals.ActiveWindow, "当前没有活动的 Word 文档。", "EvleVo", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            return 0;
        }

        /// <summary>
        /// 添加引文时，更改所有Field的数据
        /// </summary>
        /// <param name="up_Bib_list"> 添加的文献</param>
        public void UpdateFieldsBibliography(List<Bibliography> up_Bib_list)
        {
            //如果不存在域的话，返回
            if (up_Bib_list == null || up_Bib_list.Count == 0)
            {
                // For each plugin field this swaps in any updated bibliography whose
                // BibliographyOldId equals a cited BibliographyId, writes the field data back, and
                // rebuilds the document's MemoryData list with fresh numbering.
                return;
            }
            //域集合
            List<MemoryData> dict_data;
            //开始更新域的ID
            int start_fieldID = 1;
            // BID_PID starts at 1 and grows once for each distinct BibliographyId seen. Example:
            // field 1 cites A and B, field 2 cites B and C; A gets 1, B gets 2, C gets 3, and B in
            // field 2 reuses "2;2" from dnewidoldid.
            int start_BID_PID = start_fieldID;
            // Same lock object as FormatFullDocument, so a rebuild and a full format cannot
            // interleave on the cache.
            lock (Globals.DictMemoryData)
            {
                //清空缓存
                dict_data = Globals.DictMemoryData[Globals.MemoryDataKey];
                // The list is emptied in place, so the entry in Globals.DictMemoryData stays the
                // same object until it is refilled below.
                dict_data.Clear();
                int field_id = start_fieldID, BID_PID = start_BID_PID;
                //存放原ID与新ID的字典
                Dictionary<Guid, string> dnewidoldid = new Dictionary<Guid, string>();
                //根据原来域代码的ID去寻找相对应的替换后的引文信息
                Dictionary<Guid, string> dict_computedID = new Dictionary<Guid, string>();

                // This field list is filled by ReadFieldsInDoc during a full format.
                var fields = Globals.Fields[Globals.MemoryDataKey];
                Field f = null;
                //所有域中去重后的文献
                List<Bibliography> allBibs = new List<Bibliography>();
                for (int i = 0; i < fields.Count; i++)
                {
                    // 针对修改之后的引文，重新替换原先的fieldData; 
                    f = fields[i];
                    if (FieldProcess.IsEvleVoField(ref f))
                    {
                        FieldData _fieldData = null;
                        try
                        {
                            _fieldData = Jsonparser.ParseToFieldData(f.Data);
                        }
                        catch
                        {
                            // A parse exception blanks the field's data; _fieldData stays null, so
                            // the deletion branch below runs.
                            f.Data = "";
                        }
                        //解析json结构体失败时删除该域，并继续遍历
                        if (_fieldData == null)
                        {
                            FieldProcessor processor = new FieldProcessor();
                            Field brokenField = null;
                            // Deleting by code is tried first; only when that fails is the located
                            // field deleted directly.
                            processor.GetFieldByCode(f.Code.Text, ref brokenField);
                            if (!processor.Delete(f.Code.Text) && brokenField != null)
                            {
                                brokenField.Delete();
                            }
                            continue;
                        }
                        //被修改的文献与未修改的文献被替换为新的文献放在这个集合里面
                        List<Bibliography> bibList = new List<Bibliography>();
                        // Contains uses Bibliography equality, so only entries that equality
                        // treats as the same are merged.
                        for(int N_KClients = 0; N_KClients < _fieldData.Bibliographys.Count; N_KClients++)
                        {
                            if(!bibList.Contains(_fieldData.Bibliographys[N_KClients]))
                            {
                                bibList.Add(_fieldData.Bibliographys[N_KClients]);
                            }
                        }
                        for (int j = 0; j < bibList.Count; j++)
                        {

                            try
                            {
                                // A failed lookup is logged and the entry is kept unchanged, so
                                // one bad item does not stop the field from updating.
                                Bibliography item = up_Bib_list.Find(temp => temp.BibliographyOldId == bibList[j].BibliographyId);
                                if (item != null)
                                {
                                    bibList[j] = item;
                                }
                            }
                            catch (Exception e)
                            {
                                EventLogProcess.Write(e);
                            }
                        }
                        for (int N_KClients = 0; N_KClients < bibList.Count; N_KClients++)
                        {
                            // Removing under the old id and adding again leaves the table holding
                            // the replacement object.
                            Globals.BibTableAccessor.Remove(Globals.MemoryDataKey, bibList[N_KClients].BibliographyOldId);
                            Globals.BibTableAccessor.Add(Globals.MemoryDataKey, bibList[N_KClients]);
                        }
                        _fieldData.Bibliographys = bibList;
                        List<ShowModel> showModels = new List<ShowModel>();

                        foreach (Bibliography bibliography in _fieldData.Bibliographys)
                        {

                            // Show models are matched by the old id and retargeted to the new one;
                            // models with no matching bibliography are dropped, and the order
                            // follows Bibliographys.
                            var mi = _fieldData.ShowModels.Find(show_M => show_M.BibId.Equals(bibliography.BibliographyOldId));
                            if (mi != null)
                            {
                                //更改文献的RowGuid
                                mi.BibId = bibliography.BibliographyId;
                                showModels.Add(mi);
                            }
                        }
                        _fieldData.ShowModels = showModels;
                        //存储解析Field域之后的Bibliography
                        f.Data = Jsonparser.ParseToString(_fieldData);
                        List<Bibliography> bib_List = new List<Bibliography>();
                        for(int N_KClients = 0; N_KClients < _fieldData.Bibliographys.Count; N_KClients++)
                        {
                            if (!bib_List.Contains(_fieldData.Bibliographys[N_KClients]))
                            {
                                bib_List.Add(_fieldData.Bibliographys[N_KClients]);
                            }
                        }
                        //去重
                        for (int k = 0; k < bib_List.Count; k++)
                        {
                            if (!allBibs.Contains(bib_List[k]))
                            {
                                allBibs.Add(bib_List[k]);
                            }
                        }
                        // The same allBibs list is assigned after each field, so it ends as the
                        // union of all fields in first-seen order.
                        Globals.BibTableAccessor._dictBibs[Globals.MemoryDataKey] = allBibs;
                        for (int k = 0; k < bib_List.Count; k++)
                        {
                            // k is the citation's position within this field, while field_id and
                            // BID_PID count across the document.
                            var memData = MemoryDataFactory.GetInstance(_fieldData, bib_List[k].BibliographyId, field_id, BID_PID, k);
                            memData.PublishYear = bib_List[k].Year.ToString();
                            // The lookup uses the new BibliographyId, which the retargeting loop
                            // above has already set on the matching show model.
                            var showModel = _fieldData.ShowModels.Find(showModel2 => showModel2.BibId.Equals(bib_List[k].BibliographyId));
                            memData.IsShowAuthor = showModel.IsShowAuthor;
                            memData.IsShowPageScope = showModel.IsShowPageScope;
                            memData.IsShowYear = showModel.IsShowYear;
                            memData.PageText = showModel.PageText;
                            if (dnewidoldid.ContainsKey(bib_List[k].BibliographyId))
                            {
                                // Stored as "logic;physics"; both parts are the same BID_PID when
                                // first recorded.
                                string[] strBLogicIDandBPhysicsID = dnewidoldid[bib_List[k].BibliographyId].Split(new string[] { ";" }, StringSplitOptions.RemoveEmptyEntries);
                                memData.BLogicID = int.Parse(strBLogicIDandBPhysicsID[0]);
                                memData.BPhysicsID = int.Parse(strBLogicIDandBPhysicsID[1]);
                            }
                            else
                            {
                                dnewidoldid.Add(bib_List[k].BibliographyId, string.Format("{0};{1}", BID_PID, BID_PID));
                                //memData.BibLogicID 是 fieldData.Bibliographys 里面被修改之后的Bibliography的BibLogicID
                                //不能直接赋值
                                memData.BLogicID = BID_PID;

                                BID_PID++;
                            }

                            //计算域结果信息：如果已经在前面的域里面被计算过，则直接取值，否则将相应的域结果文本写入到MemoryData的ResultText
                            if (dict_computedID.ContainsKey(memData.FieldID))
                            {
                                memData.ResultText = dict_computedID[memData.FieldID];
                            }
                            else
                            {
                                Field fi = null;
                                OfficeRegionProcess.GetFieldByCode(memData.FieldCode, ref fi);
                                if (fi == null)
                                {
                                    // When the field can't be found the entry is not cached, but
                                    // the numbers already handed out are kept.
                                    continue;
                                }
                                dict_computedID.Add(memData.FieldID, fi.Result.Text);
                                memData.ResultText = dict_computedID[memData.FieldID];

                            }

                            // Duplicates are judged by MemoryData equality.
                            var m = dict_data.Exists(d => d.Equals(memData));
                            if (m == false)
                            {
                                dict_data.Add(memData);
                            }
                        }

                        // Only fields that parsed are counted; deleted broken fields use no
                        // number.
                        field_id++;
                    }
                }

                Globals.DictMemoryData[Globals.MemoryDataKey] = dict_data;
                dnewidoldid.Clear();
            }
        }

        /// <summary>
        /// 创建或出入域
        /// </summary>
        /// <param name="bibliographies">引文集合</param>
        public FieldData CreateOrAppendRegionSource(List<Bibliography> bibliographies)
        {

            // Appends to the field under the selection when one is found by code, otherwise
            // creates a new field; the selection's start and end decide which.
            string code = null;
            FieldData fieldData = null;
            bool isAppended = false;

            if (FieldProcess.JudgeCursorIsInNFDomain(Globals.WordApplication.Selection.Start, Globals.WordApplication.Selection.End, ref code))
            {
                Field field = null;

                if (OfficeRegionProcess.GetFieldByCode(code, ref field))
                {
                    try
                    {
                        fieldData = Jsonparser.ParseToFieldData(field.Data);
                    }
                    catch
                    {
                    }
                    // ParseToFieldData gives null for data it cannot read.
                    if (fieldData == null)
                    {
                        System.Windows.Forms.MessageBox.Show(Globals.ActiveWindow, "光标所在域中部分引文数据损坏，插入失败，请重现打开文档。", "EvleVo", System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return null;
                    }

                    // Set when any passed bibliography is already cited in this field; its show
                    // model is still added, but it is not listed twice.
                    bool canInsert = false;

                    foreach (Bibliography bibliography in bibliographies)
                    {
                        //移动之后但还没有同步，该域的BibliographyShowModel还是原先的，新插入的Bib集合的Shows的添加一定要在Bibliographys之前
                        //不然会导致GetVerticalBrackets得到的会加1,或者减1
                        fieldData.ShowModels.Add(OfficeRegionProcess.CreateShows(bibliography));
                        if (fieldData.Bibliographys.Find(example => bibliography.BibliographyId == example.BibliographyId) == null)
                        {
                            fieldData.Bibliographys.Add(bibliography);
                        }
                        else
                        {
                            canInsert = true;
                        }
                    }

                    // Persists the merged data into the field identified by code before the cursor
                    // key is updated.
                    OfficeRegionProcess.UpdateForData(code, fieldData);
                    //更新当前光标的FieldKey
                    Globals.CurrentField[Globals.MemoryDataKey] = fieldData.FieldCode;
                    //创建条件合法
                    isAppended = true;

                    if (canInsert)
                    {
                        NotifyIcon notifyIcon = new NotifyIcon();
                        notifyIcon.Icon = EvleVo.KMS.Clients.Resources.Resources.EvleVo;
                        notifyIcon.Visible = true;
                        //气泡提示显示
                        notifyIcon.ShowBalloonTip(5000, "引文插入", "您插入的一条或多条引文已在该处引用。", ToolTipIcon.Info);
                        // Blocks the calling thread for 1500 ms so the balloon is visible before
                        // the icon is hidden.
                        System.Threading.Thread.Sleep(1500);//提示短暂的停留                    
                        notifyIcon.Visible = false;
                    }

                }
            }

            //不满足创建条件则创建新的
            if (!isAppended)
            {
                // A new field is built from all passed bibliographies; CurrentField is updated
                // only if creation succeeds, but fieldData is returned in either case.
                fieldData = OfficeRegionProcess.InitlizationFieldData(bibliographies);
                //创建完成
                if (OfficeRegionProcess.Create(fieldData))
                {
                    Globals.CurrentField[Globals.MemoryDataKey] = fieldData.FieldCode;
                }
            }

            return fieldData;
        }

        /// <summary>
        /// Takes the missing-data warning setting from the style currently in use.
        /// </summary>
        public bool FormatFullDocument(bool isSync)
        {
            var wordStyle = new WordStyle();
            var usingStyle = wordStyle.UsingStyle;
            return FormatFullDocument(isSync, usingStyle.IsUseMissingWarn);
        }

        /// <summary>
        /// Order matters: the journal is fetched, the caches are cleared, fields are read,
        /// JournalStyle is set, ReadAllField fills the cache, and then it is sorted and formatted.
        /// Returns false after deleting fields when no data was read.
        /// </summary>
        public bool FormatFullDocument(bool isSync, bool isWarn)
        {
            //如果格式化的过程中用户退出了，程序就会出错
            //添加锁
            lock (Globals.DictMemoryData)
            {
                string documentName = Globals.MemoryDataKey;
                Journal journal = null;
                // Fetched before the caches are cleared; GetJoural does not read them.
                journal = GetJoural();
                ClearDesignationDoc(documentName);
                Globals.MemoryDataProcessor.ReadFieldsInDoc();
                JournalStyle = journal;
                Globals.BibTotalInDoc[documentName] = 0;
                ReadAllField(isSync);
                // Indexing is safe because ClearDesignationDoc made sure the key exists.
                if (Globals.DictMemoryData[documentName].Count == 0)
                {
                    DeleteField();
                    return false;
                }
                //通过GetDataFromDocument获取的缓存，需要按照FieldID来排序
                Globals.MemoryDataProcessor.Sort(documentName);

                // Double-language display is always off for a full format.
                fieldTreatWith(journal.General.RefSystem, documentName, Globals.BibTableAccessor, Globals.MemoryDataProcessor, false, isWarn);

                return true;

            }
        }

        /// <summary>
        /// Lists are cleared in place rather than replaced, so other holders of the same list see
        /// them empty; the bibliography table gets no new entry when the key is missing.
        /// </summary>
        private static void ClearDesignationDoc(string str_DocName)
        {
            //清空 待显示数据list
            if (Globals.DictMemoryData.ContainsKey(str_DocName))
            {
                Globals.DictMemoryData[str_DocName].Clear();
            }
            else
            {
                Globals.DictMemoryData[str_DocName] = new List<MemoryData>();
            }
            if (Globals.BibTableAccessor._dictBibs.ContainsKey(str_DocName))
            {
                //清空 引文缓存
                Globals.BibTableAccessor._dictBibs[str_DocName].Clear();
            }

            //清空 域缓存
            if (Globals.Fields.ContainsKey(str_DocName))
            {
                Globals.Fields[str_DocName].Clear();
            }
            else
            {
                Globals.Fields[str_DocName] = new List<Field>();
            }
        }

        /// <summary>
        /// 获取期刊格式
        /// </summary>
        private static Journal GetJoural()
        {
            // Any exception from the per-document journal lookup falls back to fetching the style
            // by name from WordStyle; a null from either route falls back to the server's default
            // style.
            var connection = new RemotingClient();

            Journal journal = null;

            try
            {
                journal = Globals.Journals[Globals.MemoryDataKey];
            }
            catch
            {
                WordStyle wordStyle = new WordStyle();
                journal = connection.GetStyleByName(wordStyle.UsingStyleName);
            }

            if (journal == null)
            {
                journal = connection.GetStyle(GetStyleMode.Default);
            }
            return journal;
        }

        public void DeleteReferenceField()
        {
            // Delegates directly to WordTools.
            WordTools.DeleteReferenceField();
        }

        /// <summary>
        /// 域值处理
        /// </summary>
        /// <param name="referenceSystem"></param>
        /// <param name="str_DocName"></param>
        /// <param name="bibTableAccessor"></param>
        /// <param name="memoryDataprocessor"></param>
        /// <param name="isUseDoubleLanguage">是否使用双语显示</param>
        /// <param name="isAlarm">是否报警</param>
        public void fieldTreatWith(ReferenceSystem referenceSystem, string str_DocName, BibTableAccessor bibTableAccessor, MemoryDataProcessor memoryDataprocessor, bool isUseDoubleLanguage, bool isAlarm)
        {
            // The switch reads JournalStyle rather than referenceSystem, so JournalStyle must be
            // set first, as FormatFullDocument does.
            fieldShowDataTreat = GetUpdateBibliographyInstance();
            switch (JournalStyle.General.RefSystem)
            {
                case ReferenceSystem.CodeOrder:
                    // Code-order: numbers are computed into _dict_Computed first, then written
                    // into the fields with the superscript setting, then the reference list is
                    // written.
                    FormatProcess.ComputeReferenceOrder(JournalStyle.CodedOrder, JournalStyle.PageFormat, ref _dict_Computed, bibTableAccessor);
                    fieldShowDataTreat.WriteDataToNFField(JournalStyle.CodedOrder.UseSuperScript, Globals.MemoryDataKey);
                    fieldShowDataTreat.WriteRefListTo(true, JournalStyle, bibTableAccessor, Globals.MemoryDataKey, Globals.MemoryDataProcessor, isAlarm);
                    break;
                case ReferenceSystem.AuthorYear:
                    // Author-year: the in-text author display is generated for str_DocName before
                    // the list is written.
                    fieldShowDataTreat.GenerateInTextAuthorDispText(str_DocName, JournalStyle, bibTableAccessor, isUseDoubleLanguage);
                    fieldShowDataTreat.WriteRefListTo(true, JournalStyle, bibTableAccessor, Globals.MemoryDataKey, Globals.MemoryDataProcessor, isAlarm);
                    break;
                // Any other reference system writes nothing.
                default:
                    break;
            }
        }

        #endregion
    }
}
