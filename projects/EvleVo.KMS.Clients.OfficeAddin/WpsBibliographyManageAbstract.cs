/*
 * Inserts, renumbers and reformats citation fields and the reference list in the active WPS/Word
 * document, with shared state kept in the WpsGlobals dictionaries under WpsGlobals.MemoryDataKey.
 * Insert formats the whole document if no memory data exists for that key yet, checks where the
 * cursor is and how many references there are, then calls CreateReferencesInner. That method
 * creates or extends a citation field, registers its bibliographies and has the subclass write the
 * in-text mark; CreateaReferencesList then builds the list. FormatFullDocument clears the caches,
 * re-reads every field and dispatches on the reference system through fieldTreatWith.
 * UpdateFieldsBibliography swaps replaced bibliographies into each field's JSON data and rebuilds
 * the memory list; it takes the same lock as FormatFullDocument.
 */
using EvleVo.KMS.Clients.Model;
using Ixririo.EvleVo.Model.RefStyle;
using System;
using System.Collections.Generic;
using System.Linq;
using Word = Microsoft.Office.Interop.Word;

namespace EvleVo.KMS.Clients.OfficeAddin
{
    /// <summary>
    /// Subclasses supply field reading, deletion, in-text marks, list writing and the update
    /// helper, and this base class calls them in order.
    /// </summary>
    public abstract class WpsBibliographyManageAbstract
    {
        internal WpsFieldProcessor OfficeRegionProcess = new WpsFieldProcessor();
        internal JsonParser Jsonparser = new JsonParser();
        internal WpsBibliographiesFormat FormatProcess = new WpsBibliographiesFormat();
        internal RemotingClient Connection = new RemotingClient();
        /// <summary>
        /// Maps bibliography ids to computed text; CreateInnerReference receives it,
        /// ComputeReferenceOrder fills it by ref, and Insert empties it first.
        /// </summary>
        internal Dictionary<Guid, string> _dict_Computed = new Dictionary<Guid, string>();
        /// <summary>
        /// Insert and fieldTreatWith read this without a null check, so FormatFullDocument or the
        /// caller must set it first.
        /// </summary>
        public Journal JournalStyle;
        /// <summary>
        /// Replaced with a new instance from GetUpdateBibliographyInstance on every fieldTreatWith
        /// call.
        /// </summary>
        internal AbstractWpsUpdateBibliography fieldShowDataTreat;

        public abstract AbstractWpsUpdateBibliography GetUpdateBibliographyInstance();

        public abstract void CreateInnerReference(FieldData fieldData, List<Bibliography> bibliographies, Journal journalStyle, Dictionary<Guid, string> _dict_Computed = null);
        public abstract void CreateaReferencesList(List<MemoryData> cache, List<Bibliography> bibliographies, Journal journalStyle, WpsStyle wordStyle);
        public abstract bool ReadAllField(bool isSync = false);
        public abstract void DeleteField();

        /// <summary>
        /// Returns null without registering anything when the target field data is corrupt.
        /// Otherwise each bibliography is added to BibTableAccessor under the current document key
        /// before the subclass writes the in-text reference.
        /// </summary>
        public FieldData CreateReferencesInner(List<MemoryData> cache, List<Bibliography> bibliographies, Journal journalStyle)
        {
            FieldData fieldsData = CreateOrAppendRegionSource(bibliographies);
            if (fieldsData == null)
                return null;
            for (int i = 0; i < bibliographies.Count; i++)
            {
                WpsGlobals.BibTableAccessor.Add(WpsGlobals.MemoryDataKey, bibliographies[i]);
            }
            CreateInnerReference(fieldsData, bibliographies, journalStyle, _dict_Computed);
            return fieldsData;
        }
        /// <summary>
        /// 参考文献加载方式
        /// </summary>
        /// <param name="bibliograpy"></param>
        /// <returns></returns>
        public int Insert(Bibliography[] bibliograpy)
        {
            //在进行每一次插入的时候都得清除前一次的缓存
            if (_dict_Computed != null && _dict_Computed.Count > 0)
                _dict_Computed.Clear();

            List<Bibliography> bibliographies = new List<Bibliography>(bibliograpy);
            //在插入的时候，如果文章没有格式化则先格式化
            if (!WpsGlobals.DictMemoryData.ContainsKey(WpsGlobals.MemoryDataKey))
            {
                // Formatting always creates a DictMemoryData entry for the key, because
                // ClearDesignationDoc adds an empty list. The lookup below therefore succeeds even
                // if the document has no citations.
                FormatFullDocument(false);
            }
            // These cursor checks run after formatting, so a refused insert still leaves the
            // document formatted.
            if (OfficeRegionProcess.CursorInnerOrLastReferenceList())
            {
                System.Windows.Forms.MessageBox.Show(WpsGlobals.ActiveWindow, "不能在参考文献列表范围内或者之后插入引文。", "EvleVo",System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                return 0;
            }
            if (OfficeRegionProcess.CursorInFootNotePanel())
            {
                System.Windows.Forms.MessageBox.Show(WpsGlobals.ActiveWindow, "不能在脚注内插入引文。", "EvleVo", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                return 0;
            }
            string spllWordMsg = string.Empty;
            // On true the helper fills spllWordMsg with the text to show, and the insert stops.
            if (WpsBibliographyExtension.IsSpillReferencesCount(Connection, bibliographies.ToArray(), ref spllWordMsg))
            {
                System.Windows.Forms.MessageBox.Show(WpsGlobals.ActiveWindow, spllWordMsg, "EvleVo", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                return 0;
            }
            // The same list object becomes the generator's VirtualCache and the local cache.
            List<MemoryData> cache = ReferenceListGenerator.VirtualCache = WpsGlobals.DictMemoryData[WpsGlobals.MemoryDataKey];
            WpsStyle WordStyle = new WpsStyle();
            // Stores the style for this document so a later GetJoural finds it instead of asking
            // the server.
            WpsGlobals.Journals[WpsGlobals.MemoryDataKey] = this.JournalStyle;
            FieldData fieldsData = CreateReferencesInner(cache, bibliographies, this.JournalStyle);
            if (fieldsData == null)
                return 0;
            if (WpsGlobals.BibTableAccessor._dictBibs.ContainsKey(WpsGlobals.MemoryDataKey))
            {
                var UniqueBibliographies = WpsGlobals.BibTableAccessor._dictBibs[WpsGlobals.MemoryDataKey].GetUniqueBibliographies();
                // When the footnote partial-update flag is on for this document, only the current
                // field's bibliographies go to the list builder instead of the document's unique
                // set.
                if (WpsGlobals.IsFootNoteStartPartialUpdate.ContainsKey(WpsGlobals.MemoryDataKey))
                {
                    var isFootNoteStartPartialUpdate = WpsGlobals.IsFootNoteStartPartialUpdate[WpsGlobals.MemoryDataKey];
                    if (isFootNoteStartPartialUpdate)
                    {
                        UniqueBibliographies = fieldsData.Bibliographys;
                    }
                }
                CreateaReferencesList(cache, UniqueBibliographies, this.JournalStyle, WordStyle);
            }
            else
                System.Windows.Forms.MessageBox.Show(WpsGlobals.ActiveWindow, "当前没有活动的 Wps 文档。", "EvleVo", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
            return 0;
        }
        #region   Update

        /// <summary>
        /// A null or empty update list leaves everything untouched. Otherwise an existing
        /// bibliography is replaced when an update's BibliographyOldId equals its BibliographyId,
        /// and the memory data is rebuilt from the fields in WpsGlobals.Fields.
        /// </summary>
        public void UpdateFieldsBibliography(List<Bibliography> up_Bib_list)
        {
            if (up_Bib_list == null || up_Bib_list.Count == 0)
            {
                return;
            }
            lock (WpsGlobals.DictMemoryData)
            {
                #region 初始化新更新的列表
                // Cleared in place and written back under the same key at the end, so holders of
                // this list see the rebuilt contents.
                List<MemoryData> oldLst = WpsGlobals.DictMemoryData[WpsGlobals.MemoryDataKey];
                oldLst.Clear();
                // j counts accepted fields in order; k is the next logical number to hand out.
                int index = 1;
                int j = index;
                int k = index;
                #endregion 初始化新更新的列表
                #region 初始化新更新的共享数据
                // Maps a bibliography id to "logic;physics". Example: field 1 cites A,B, so A gets
                // 1 and B gets 2. Field 2 cites B,C, so B reuses 2 and C gets 3.
                Dictionary<Guid, string> dic_log_Phy = new Dictionary<Guid, string>();
                // Caches each field's result text by field id, so the document field is looked up
                // once per field.
                Dictionary<Guid, string> dic_Result = new Dictionary<Guid, string>();
                List<Word.Field> fs = WpsGlobals.Fields[WpsGlobals.MemoryDataKey];
                Word.Field f = null;
                // Collects distinct bibliographies across all fields processed so far.
                List<Bibliography> bibliographyLogListLogop = new List<Bibliography>();
                #endregion 初始化新更新的共享数据
                for (int i = 0; i < fs.Count; i++)
                {
                    f = fs[i];
                    // Non-EvleVo fields are skipped before j++, so they do not consume an ordinal.
                    if (!WpsFieldProcess.IsEvleVoField(ref f))
                    {
                        continue;
                    }
                    FieldData fData = null;
                    try
                    {
                        fData = Jsonparser.ParseToFieldData(f.Data);
                    }
                    catch
                    {
                        // Unparseable data is blanked, and the null fData then sends the field to
                        // deletion.
                        f.Data = "";
                    }
                    if (fData == null )
                    {
                        // The processor's record for the code and the document field itself are
                        // both removed; j is not advanced.
                        var fieldProcessor = new WpsFieldProcessor();
                        Word.Field field = null;
                        fieldProcessor.GetFieldByCode(f.Code.Text, ref field);
                        fieldProcessor.Delete(f.Code.Text);
                        if (field != null)
                        {
                            field.Delete();
                        }

                        continue;
                    }
                    // Removes repeats by the list's equality check while keeping first-seen order.
                    List<Bibliography> bibList = new List<Bibliography>();
                    foreach (var item in fData.Bibliographys)
                    {
                        if (!bibList.Contains(item))
                        {
                            bibList.Add(item);
                        }
                    }
                    for (int a = 0; a < bibList.Count; a++)
                    {
                        try
                        {
                            var up_Bib=up_Bib_list.Find(temp => temp.BibliographyOldId == bibList[a].BibliographyId);
                            if(up_Bib!=null)
                                bibList[a]=up_Bib;
                        }
                        catch (Exception ex)
                        {
                            EvleVo.KMS.Clients.EventLogProcess.Write(ex);
                        }
                    }
                    for (int a = 0; a < bibList.Count; a++)
                    {
                       
                            // Each entry is removed under its old id and re-added, so replacements
                            // take the place of their predecessors in the table.
                            WpsGlobals.BibTableAccessor.Remove(WpsGlobals.MemoryDataKey, bibList[a].BibliographyOldId);
                            WpsGlobals.BibTableAccessor.Add(WpsGlobals.MemoryDataKey, bibList[a]);
                      
                    }
                    fData.Bibliographys = bibList;

                    // Only show models whose BibId matches a bibliography's old id are kept, and
                    // they are re-keyed to the new id; all others are dropped.
                    var showModels_new = new List<ShowModel>();
                    foreach (var bibliography in fData.Bibliographys)
                    {
                        ShowModel show_M = fData.ShowModels.Find(model => model.BibId.Equals(bibliography.BibliographyOldId));
                        if (show_M != null)
                        {
                            show_M.BibId = bibliography.BibliographyId;
                            showModels_new.Add(show_M);
                        }
                    }
                    fData.ShowModels = showModels_new;
                    // Writes the rewritten bibliographies and show models back into the field's
                    // stored JSON.
                    f.Data= Jsonparser.ParseToString(fData);
                    List<Bibliography> bib_List = new List<Bibliography>();
                    foreach (var item in fData.Bibliographys)
                    {
                        if (!bib_List.Contains(item))
                        {
                            bib_List.Add( item);
                        }
                    }
                    for (int a = 0; a < bib_List.Count; a++)
                    {
                        if (!bibliographyLogListLogop.Contains(bib_List[a]))
                            bibliographyLogListLogop.Add(bib_List[a]);
                    }

                    // Reassigned after every field, so after the loop the table holds the union of
                    // all fields.
                    WpsGlobals.BibTableAccessor._dictBibs[WpsGlobals.MemoryDataKey] = bibliographyLogListLogop;

                    for (int a= 0; a < bib_List.Count; a++)
                    {
                        // The factory receives the field's ordinal j, the current logical counter
                        // k and the position a inside this field.
                        MemoryData memData = MemoryDataFactory.GetInstance(fData, bib_List[a].BibliographyId, j, k, a);
                        memData.PublishYear = bib_List[a].Year.ToString();
                        // Display flags and page text come from this field's show model for the
                        // bibliography.
                        var showModel2 = fData.ShowModels.Find(model => model.BibId.Equals(bib_List[a].BibliographyId));
                        memData.IsShowAuthor = showModel2.IsShowAuthor;
                        memData.IsShowPageScope = showModel2.IsShowPageScope;
                        memData.IsShowYear = showModel2.IsShowYear;
                        memData.PageText = showModel2.PageText;
                        //logic
                        if (dic_log_Phy.ContainsKey(bib_List[a].BibliographyId))
                        {
                            // A repeated bibliography takes both numbers from its first
                            // appearance. The first appearance sets only BLogicID here and uses up
                            // one k.
                            var rr = dic_log_Phy[bib_List[a].BibliographyId].Split(new string[] { ";" }, StringSplitOptions.RemoveEmptyEntries);
                            memData.BLogicID = int.Parse(rr[0]);
                            memData.BPhysicsID = int.Parse(rr[1]);
                        }
                        else
                        {
                            dic_log_Phy.Add(bib_List[a].BibliographyId, string.Format("{0};{1}", k, k));
                            memData.BLogicID = k;
                            k++;
                        }
                        //result
                        if (dic_Result.ContainsKey(memData.FieldID))
                        {
                            memData.ResultText = dic_Result[memData.FieldID];
                        }
                        else
                        {
                            Word.Field field = null;
                            OfficeRegionProcess.GetFieldByCode(memData.FieldCode, ref field);
                            if (field == null)
                            {
                                // If the field can no longer be found, this entry is not added,
                                // but the number it took from k stays used.
                                continue;
                            }
                            dic_Result.Add(memData.FieldID, field.Result.Text);
                            memData.ResultText = dic_Result[memData.FieldID];
                        }

                        // An entry equal to one already in the list is not added twice.
                        var itemExist = oldLst.Exists(d => d.Equals(memData));
                        if (!itemExist)
                        {
                            oldLst.Add(memData);
                        }
                    }
                    j++;
                }
                WpsGlobals.DictMemoryData[WpsGlobals.MemoryDataKey] = oldLst;
                dic_log_Phy.Clear();
            }
        }
        #endregion

        /// <summary>
        /// If the selection lies inside an existing citation field, the bibliographies are appended
        /// to that field's data. Otherwise, or when that field cannot be found by its code, a new
        /// field is created. Null is returned only when the existing field's data cannot be parsed.
        /// </summary>
        public FieldData CreateOrAppendRegionSource(List<Bibliography> bibliographies)
        {
            string fieldCodeText = null;
            FieldData fieldsData = null;
            bool isInDomain = false;
            if (WpsFieldProcess.JudgeCursorIsInNFDomain(WpsGlobals.WordApplication.Selection.Start, WpsGlobals.WordApplication.Selection.End, ref fieldCodeText))
            {
                Word.Field field = null;
                if (OfficeRegionProcess.GetFieldByCode(fieldCodeText, ref field))
                {
                    try
                    {
                        // If parsing fails (the parser gives null), the error message is shown
                        // and no field data is returned, so the insert stops.
                        fieldsData = Jsonparser.ParseToFieldData(field.Data);
                    }
                    catch
                    {
                        fieldsData = null;
                    }
                    if (fieldsData == null)
                    {
                        System.Windows.Forms.MessageBox.Show(WpsGlobals.ActiveWindow, "光标所在域中部分引文数据损坏，插入失败，请重现打开文档。", "EvleVo", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                        return null;
                    }

                    // Example: the field holds A and the insert is A,B. Show models are added for
                    // both, only B joins Bibliographys, and the repeat flag triggers the balloon
                    // tip.
                    bool tempRepeated = false;
                    foreach (var bibliography in bibliographies)
                    {
                        fieldsData.ShowModels.Add(OfficeRegionProcess.CreateShows(bibliography));
                        if (fieldsData.Bibliographys.Find(example => bibliography.BibliographyId == example.BibliographyId) == null)
                        {
                            fieldsData.Bibliographys.Add(bibliography);
                        }
                        else
                        {
                            tempRepeated = true;
                        }
                    }

                    // Persists the changed data to the field and marks it as the current field for
                    // the document.
                    OfficeRegionProcess.UpdateForData(fieldCodeText, fieldsData);
                    WpsGlobals.CurrentField[WpsGlobals.MemoryDataKey] = fieldsData.FieldCode;
                    isInDomain = true;
                    if(tempRepeated)
                    {
                        // The balloon is shown, the calling thread sleeps 1.5 seconds, and then
                        // the icon is hidden.
                        var notifyIcon = new System.Windows.Forms.NotifyIcon();
                        notifyIcon.Icon = EvleVo.KMS.Clients.Resources.Resources.EvleVo;
                        notifyIcon.Visible = true;
                        notifyIcon.ShowBalloonTip(5000, "引文插入", "您插入的一条或多条引文已在该处引用。", System.Windows.Forms.ToolTipIcon.Info);
                        System.Threading.Thread.Sleep(1500);
                        notifyIcon.Visible = false;
                    }
                }
            }
            if (!isInDomain)
            {
                // If Create fails, the new field data is still returned but CurrentField is not
                // updated.
                fieldsData = OfficeRegionProcess.InitlizationFieldData(bibliographies);
                if (OfficeRegionProcess.Create(fieldsData))
                {
                    WpsGlobals.CurrentField[WpsGlobals.MemoryDataKey] = fieldsData.FieldCode;
                }

            }
            return fieldsData;

        }

       
    
        /// <summary>
        /// Takes the warning switch from the style settings in use.
        /// </summary>
        public bool FormatFullDocument(bool isSync)
        {
            WpsStyle wordStyle = new WpsStyle();
            StyleInfo style = wordStyle.UsingStyle;
            return FormatFullDocument(isSync, style.IsUseMissingWarn);

        }

        /// <summary>
        /// 是否提示提纲文字丢失
        /// </summary>
        /// <param name="isSync"></param>
        /// <param name="isWarn"></param>
        /// <returns></returns>
        public bool FormatFullDocument(bool isSync, bool isWarn)
        {
            // Uses the same lock as UpdateFieldsBibliography, so a rebuild and an id update cannot
            // interleave.
            lock (WpsGlobals.DictMemoryData)
            {
                string docName = WpsGlobals.MemoryDataKey;
                Journal journalStyle = null;

                #region 获取原来的格式
                // The style is read before the caches are cleared.
                journalStyle = GetJoural();
                #endregion
                ClearDesignationDoc(docName);
                WpsGlobals.MemoryDataProcessor.ReadFieldsInDoc();
                // Set before dispatch because fieldTreatWith reads this.JournalStyle, not the
                // local variable.
                this.JournalStyle = journalStyle;
                WpsGlobals.BibTotalInDoc[docName] = 0;

                //数据全部格式化处理
                ReadAllField(isSync);
                // When no citation data is found, the subclass deletes the field and formatting
                // reports false.
                if (WpsGlobals.DictMemoryData[docName].Count == 0)
                {
                    DeleteField();
                    return false;
                }
                // Entries are sorted before numbering and list output, which depend on their
                // order.
                WpsGlobals.MemoryDataProcessor.Sort(docName);
                fieldTreatWith(journalStyle.General.RefSystem, docName, WpsGlobals.BibTableAccessor, WpsGlobals.MemoryDataProcessor, false, isWarn);
                return true;
            }
        }

        /// <summary>
        /// Lists are cleared in place, not replaced, so references held elsewhere (such as
        /// VirtualCache) see them emptied. A missing bibliography table entry is not created here.
        /// </summary>
        private static void ClearDesignationDoc(string str_DocName)
        {
            // 清空相应文档的缓存数据
            if (WpsGlobals.DictMemoryData.ContainsKey(str_DocName))
                WpsGlobals.DictMemoryData[str_DocName].Clear();
            else
                WpsGlobals.DictMemoryData[str_DocName] = new List<MemoryData>();
            if (WpsGlobals.BibTableAccessor._dictBibs.ContainsKey(str_DocName))
            {
                // 清空当前文档的所有参考文献数据
                WpsGlobals.BibTableAccessor._dictBibs[str_DocName].Clear();
            }
            // 清空相应文档的数据域
            if (WpsGlobals.Fields.ContainsKey(str_DocName))
                WpsGlobals.Fields[str_DocName].Clear();
            else
                WpsGlobals.Fields[str_DocName] = new List<Word.Field>();
        }

        /// <summary>
        /// Prefers the style stored for this document. If that lookup throws, it asks the server
        /// for the style named in the settings; if the result is still null, it uses the default
        /// style.
        /// </summary>
        private static Journal GetJoural()
        {
            RemotingClient remoting_client = new RemotingClient();
            Journal journalStyle = null;
            try
            {
                journalStyle = WpsGlobals.Journals[WpsGlobals.MemoryDataKey];
            }
            catch
            {
                WordStyle wordStyle = new WordStyle();
                journalStyle = remoting_client.GetStyleByName(wordStyle.UsingStyleName);
            }
            //如果还是没有获得期刊格式，就使用通用格式
            if (journalStyle == null)
            {
                journalStyle = remoting_client.GetStyle(GetStyleMode.Default);
            }
            return journalStyle;
        }


        /// <summary>
        /// Delegates reference-field deletion to WpsTools.
        /// </summary>
        public void DeleteReferenceField()
        {
            WpsTools.DeleteReferenceField();
        }


        /// <summary>
        /// Branches on this.JournalStyle's reference system, not on the referenceSystem argument.
        /// Coded order computes numbering, writes superscript-aware in-text marks and then the
        /// list. Author-year builds author text and then the list. Any other system does nothing.
        /// </summary>
        public void fieldTreatWith(ReferenceSystem referenceSystem, string str_DocName, BibTableAccessor bibTableAccessor, WpsMemoryDataProcessor memoryDataprocessor, bool isUseDoubleLanguage, bool isAlarm)
        {
            fieldShowDataTreat = GetUpdateBibliographyInstance();
            switch (JournalStyle.General.RefSystem)
            {
                case Ixririo.EvleVo.Model.RefStyle.ReferenceSystem.CodeOrder: //顺序引用
                    FormatProcess.ComputeReferenceOrder(JournalStyle.CodedOrder, JournalStyle.PageFormat, ref _dict_Computed, bibTableAccessor);
                    fieldShowDataTreat.WriteDataToNFField(JournalStyle.CodedOrder.UseSuperScript, WpsGlobals.MemoryDataKey);
                    fieldShowDataTreat.WriteRefListTo(true, JournalStyle, bibTableAccessor, WpsGlobals.MemoryDataKey, WpsGlobals.MemoryDataProcessor,isAlarm);
                    break;
                case Ixririo.EvleVo.Model.RefStyle.ReferenceSystem.AuthorYear: //著者引用
                    fieldShowDataTreat.GenerateInTextAuthorDispText(str_DocName, JournalStyle, bibTableAccessor, isUseDoubleLanguage);
                    fieldShowDataTreat.WriteRefListTo(true, JournalStyle, bibTableAccessor, WpsGlobals.MemoryDataKey, WpsGlobals.MemoryDataProcessor, isAlarm);
                    break;
                default:
                    break;
            }
        }

        
    }

    
}
