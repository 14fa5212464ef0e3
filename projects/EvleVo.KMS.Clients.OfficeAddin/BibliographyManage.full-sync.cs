/*
 * Rebuilds the per-document citation cache (Globals.DictMemoryData under Globals.MemoryDataKey)
 * and the bibliography table from the JSON stored in each EvleVo Word field. Each distinct
 * bibliography is numbered by its first appearance. ReadAllField and InitMemory walk
 * Globals.Fields, delete fields whose data cannot be parsed, and write MemoryData rows.
 * FormatFullDocument sorts those rows and hands them to fieldTreatWith, which renders the in-text
 * citations and the reference list. FormatFullDocument must re-read the field list and set
 * JournalStyle before that rebuild. A separate group of methods saves and loads the per-document
 * style list as XML in the user's Documents folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using EvleVo.KMS.Clients.Model;
using Ixririo.EvleVo.Model.RefStyle;
using EvleVo.KMS.Clients;
using Word = Microsoft.Office.Interop.Word;

namespace EvleVo.KMS.Clients.OfficeAddin
{
    public partial class BibliographyManage : AbstractBibliographyManage
    {
        /// <summary>
        /// 读取所有域
        /// </summary>
        public bool ReadAllField()
        {
            // Same as ReadAllField(false, false). Nothing is fetched from the server, and the
            // document's entry in BibTableAccessor._dictBibs is replaced by the combined
            // bibliographies of all fields.
            return ReadAllField(false);
        }
        /// <summary>
        /// 读取所有域
        /// </summary>
        public override bool ReadAllField(bool isSync)
        {
            // With readBib false, the document's bibliography table entry is overwritten with the
            // union of the fields' bibliographies rather than added to entry by entry.
            return ReadAllField(isSync, false);
        }
        /// <summary>
        /// 读取所有域
        /// </summary>
        public bool ReadAllField(bool isSync, bool readBib)
        {
            // Locking on the shared dictionary keeps this clear-and-refill from interleaving with
            // other cache rebuilds. C# locks are re-entrant, so FormatFullDocument can call this
            // while it already holds the same lock.
            lock (Globals.DictMemoryData)
            {
                // The existing list is cleared and refilled in place. Any caller holding this list
                // reference, such as the local cache in CreateInnerReferenceAuthorYear, therefore
                // sees the rebuilt rows.
                List<MemoryData> cache = Globals.DictMemoryData[Globals.MemoryDataKey];
                cache.Clear();
                // Both counters start at 1. fieldLogicId numbers the parsed EvleVo fields in list
                // order, and bibPhysicsId numbers the distinct bibliographies by first appearance.
                int logicId = 1;
                int fieldLogicId = logicId;
                int bibPhysicsId = logicId;
                // This maps a bibliography id to "logic;physics", so a bibliography cited again in
                // a later field reuses its first number. dictFieldResults caches each field's
                // displayed result text by field id.
                Dictionary<Guid, string> dictLogicIDPhysicsID = new Dictionary<Guid, string>();
                Dictionary<Guid, string> dictFieldResults = new Dictionary<Guid, string>();
                List<Word.Field> NF_Fields = Globals.Fields[Globals.MemoryDataKey];
                Word.Field field = null;

                //改变题录缓存
                List<Bibliography> Bib_List = new List<Bibliography>();
                // Numbering follows the order of this list, so reordering Globals.Fields changes
                // every citation number.
                for (int i = 0; i < NF_Fields.Count; i++)
                {
                    field = NF_Fields[i];
                    if (FieldProcess.IsEvleVoField(ref field))
                    {
                        FieldData fieldData = null;
                        try
                        {
                            // Any exception while parsing wipes the field's data. fieldData then
                            // stays null, and the field is removed just below.
                            fieldData = Jsonparser.ParseToFieldData(field.Data);
                            fieldData.FieldCode = field.Code.Text;
                        }
                        catch
                        {
                            field.Data = "";
                        }
                        if (fieldData == null)
                        {
                            // The field is first deleted through FieldProcessor by its code; only
                            // if that reports failure is the field found by the same code deleted
                            // directly. The continue leaves fieldLogicId unchanged, so removed
                            // fields take no number.
                            FieldProcessor fieldProcess = new FieldProcessor();
                            Word.Field temfield = null;
                            fieldProcess.GetFieldByCode(field.Code.Text, ref temfield);
                            if (!fieldProcess.Delete(field.Code.Text) && temfield != null)
                            {
                                temfield.Delete();
                            }
                            continue;
                        }
                        // In sync mode each distinct bibliography is re-read from the server by
                        // id. A null reply, or an exception (which is logged), keeps the copy from
                        // the field, so one failed lookup does not stop the rest.
                        if (isSync)
                        {
                            List<Bibliography> bibList = new List<Bibliography>();
                            foreach (Bibliography _Bibliography in fieldData.Bibliographys)
                            {
                                if (!bibList.Contains(_Bibliography))
                                {
                                    bibList.Add(_Bibliography);
                                }
                            }
                            //根据题录是否更新update更新引文信息
                            for (int j = 0; j < bibList.Count; j++)
                            {
                                try
                                {
                                    Bibliography bibliography = ButtonEventController.Connection.GetBibliography(bibList[j].BibliographyId);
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
                            // The refreshed copies go into the bibliography table and are written
                            // back into the field's JSON, so the stored field data matches what
                            // the server returned.
                            for (int j = 0; j < bibList.Count; j++)
                            {
                                Globals.BibTableAccessor.Update(Globals.MemoryDataKey, bibList[j], bibList[j].BibliographyId);
                            }
                            fieldData.Bibliographys = bibList;
                            field.Data = Jsonparser.ParseToString(fieldData);
                        }

                        // Duplicates are dropped with List.Contains, that is by Bibliography
                        // equality, before rows are built. A bibliography repeated inside one
                        // field therefore yields a single row.
                        List<Bibliography> bib_List = new List<Bibliography>();
                        foreach (Bibliography _Bibliography in fieldData.Bibliographys)
                        {
                            if (!bib_List.Contains(_Bibliography))
                            {
                                bib_List.Add(_Bibliography);
                            }
                        }
                        // With readBib set, each bibliography is added through
                        // BibTableAccessor.Add. Otherwise the running union Bib_List, kept across
                        // all fields, is reassigned as the table entry after every field, so its
                        // final value covers every parsed field.
                        if (readBib)
                        {
                            for (int j = 0; j < bib_List.Count; j++)
                            {
                                Globals.BibTableAccessor.Add(Globals.MemoryDataKey, bib_List[j]);
                            }
                        }
                        else
                        {
                            for (int j = 0; j < bib_List.Count; j++)
                            {
                                if (!Bib_List.Contains(bib_List[j]))
                                {
                                    Bib_List.Add(bib_List[j]);
                                }
                            }

                            Globals.BibTableAccessor._dictBibs[Globals.MemoryDataKey] = Bib_List;
                        }

                        for (int j = 0; j < bib_List.Count; j++)
                        {
                            // One MemoryData row is made per bibliography per field. BOrderInField
                            // is the bibliography's zero-based position in this field's
                            // deduplicated list.
                            MemoryData memoryData = new MemoryData();
                            memoryData.FieldID = fieldData.FieldID;
                            memoryData.BibliographyID = bib_List[j].BibliographyId;
                            memoryData.FieldLogicID = fieldLogicId;
                            memoryData.BOrderInField = j;
                            memoryData.FieldCode = fieldData.FieldCode;
                            memoryData.BPhysicsID = bibPhysicsId;
                            memoryData.PublishYear = bib_List[j].Year.ToString();
                            // The display flags and page text come from the field's show model for
                            // this bibliography id. If none is found, they keep MemoryData's
                            // defaults.
                            ShowModel showModel = fieldData.ShowModels.Find(showModel2 => showModel2.BibId.Equals(bib_List[j].BibliographyId));
                            if (showModel != null)
                            {
                                memoryData.IsShowAuthor = showModel.IsShowAuthor;
                                memoryData.IsShowPageScope = showModel.IsShowPageScope;
                                memoryData.IsShowYear = showModel.IsShowYear;
                                memoryData.PageText = showModel.PageText;
                            }

                            // Worked example: field 1 cites A and B, field 2 cites B and C. A gets
                            // 1 and B gets 2; in field 2, B reuses "2;2" and C gets 3. BPhysicsID
                            // was preset to the counter, so for a new id it equals BLogicID.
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
                                // The result text is read once per field id from the Word field
                                // found by code. If no field matches, the row is not added,
                                // although its bibliography has already taken a number above.
                                Word.Field tempField = null;
                                OfficeRegionProcess.GetFieldByCode(memoryData.FieldCode, ref tempField);
                                if (tempField == null)
                                {
                                    continue;
                                }

                                dictFieldResults.Add(memoryData.FieldID, tempField.Result.Text);
                                memoryData.ResultText = dictFieldResults[memoryData.FieldID];
                            }

                            // A row is skipped when the cache already holds one with the same
                            // bibliography id and field id. The very first row goes straight in.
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
                        // Only fields that got this far advance the field counter.
                        fieldLogicId++;
                    }
                }

                // This stores the list back under the document key; it is the same list object
                // fetched at the start.
                Globals.DictMemoryData[Globals.MemoryDataKey] = cache;
                dictLogicIDPhysicsID.Clear();
                // The method reports true on every path. Problems inside show up only as deleted
                // fields or skipped rows.
                return true;
            }
        }

        /// <summary>
        /// Writes Globals.DocumentStyles unchanged as XML to DocAndStyleInfo.txt under the user's
        /// Documents folder. FileMode.Create truncates an existing file, and any error, such as a
        /// missing folder, is swallowed.
        /// </summary>
        public void DocAndStyleInfoSerialization(bool isAdd)
        {
            string fullPath = string.Format("{0}\\EvleVo\\Data\\DocAndStyleInfo.txt", Environment.GetFolderPath(Environment.SpecialFolder.Personal));
            try
            {
                System.Xml.Serialization.XmlSerializer xs = new System.Xml.Serialization.XmlSerializer(typeof(List<DocumentStyle>));
                using (FileStream writer = new FileStream(fullPath, FileMode.Create))
                {
                    xs.Serialize(writer, Globals.DocumentStyles);
                }
            }
            catch { }
        }

        /// <summary>
        /// Makes the active document the current entry. Its record is built from the document name,
        /// the full path, the style WordStyle reports and the active window handle, and the list is
        /// then saved.
        /// </summary>
        public void DocAndStyleInfoSerialization()
        {
            string fullPath = string.Format("{0}\\EvleVo\\Data\\DocAndStyleInfo.txt", Environment.GetFolderPath(Environment.SpecialFolder.Personal));
            List<DocumentStyle> documentStyles = new List<DocumentStyle>();
            DocumentStyle docStyle = new DocumentStyle();
            WordStyle styleManager = new WordStyle();
            docStyle.DocumentName = Globals.ActiveDocument.Name;
            docStyle.DocumentPath = Globals.ActiveDocument.FullName;
            docStyle.CurrentStyle = styleManager.GetDocStyle();
            docStyle.DocumentIntPtr = Globals.ActiveWindowHandle.ToString();
            docStyle.IsCurrentDocument = true;
            // Every stored entry is marked not current, and any entry matching both name and path
            // is dropped. Example: a list [X, D], with D the active document, becomes [new D, X].
            foreach (var item in Globals.DocumentStyles)
            {
                item.IsCurrentDocument = false;
                if (!item.DocumentName.Equals(docStyle.DocumentName) || !item.DocumentPath.Equals(docStyle.DocumentPath))
                {
                    documentStyles.Add(item);
                }
            }
            Globals.DocumentStyles.Clear();
            Globals.DocumentStyles.AddRange(documentStyles);
            // Inserting at index 0 keeps the current document first in both memory and the saved
            // file.
            Globals.DocumentStyles.Insert(0, docStyle);
            {
                try
                {
                    System.Xml.Serialization.XmlSerializer xs = new System.Xml.Serialization.XmlSerializer(typeof(List<DocumentStyle>));
                    using (FileStream writer = new FileStream(fullPath, FileMode.Create))
                    {
                        xs.Serialize(writer, Globals.DocumentStyles);
                    }
                }
                catch { }
            }
        }

        /// <summary>
        /// Loads the saved list back into Globals.DocumentStyles. With no file, an unreadable file
        /// or a non-list result, the in-memory list is left as it was.
        /// </summary>
        public void DocAndStyleInfoDeserialization()
        {
            string fullPath = string.Format("{0}\\EvleVo\\Data\\DocAndStyleInfo.txt", Environment.GetFolderPath(Environment.SpecialFolder.Personal));
            List<DocumentStyle> documentStyles = new List<DocumentStyle>();
            try
            {
                System.Xml.Serialization.XmlSerializer xs = new System.Xml.Serialization.XmlSerializer(typeof(List<DocumentStyle>));
                if (System.IO.File.Exists(fullPath))
                {
                    using (XmlTextReader reader = new XmlTextReader(fullPath))
                    {
                        // DTD processing is refused and no resolver is set, so the XML cannot pull
                        // in external entities.
                        reader.DtdProcessing = DtdProcessing.Prohibit;
                        reader.XmlResolver = null;
                        documentStyles = xs.Deserialize(reader) as List<DocumentStyle>;
                        if (documentStyles != null)
                        {
                            Globals.DocumentStyles.Clear();
                            Globals.DocumentStyles.AddRange(documentStyles);
                        }
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// 初始化缓存
        /// </summary>
        public void InitMemory()
        {
            // Unlike ReadAllField, this method builds a new list and swaps it in at the end, and
            // creates the document key if it is absent. It appends every field's bibliographies to
            // the table instead of replacing or syncing them.
            lock (Globals.DictMemoryData)
            {
                List<MemoryData> cache = new List<MemoryData>();
                cache.Clear();
                int logicId = 1;
                int fieldLogicId = logicId;
                int bibPhysicsId = logicId;
                Dictionary<Guid, string> dictLogicIDPhysicsID = new Dictionary<Guid, string>();
                Dictionary<Guid, string> dictFieldResults = new Dictionary<Guid, string>();
                // The loop walks its own copy, so reloading the document's field list below does
                // not cut it short.
                List<Word.Field> NF_Fields = new List<Word.Field>(Globals.Fields[Globals.MemoryDataKey]);
                Word.Field field = null;

                // The table entry is emptied first because each field's list is appended with
                // AddRange below. The entry can then hold the same bibliography more than once
                // across fields, and GetUniqueBibliographies removes those repeats where the list
                // is read.
                if (Globals.BibTableAccessor._dictBibs.ContainsKey(Globals.MemoryDataKey))
                {
                    Globals.BibTableAccessor._dictBibs[Globals.MemoryDataKey].Clear();
                }

                for (int i = 0; i < NF_Fields.Count; i++)
                {
                    field = NF_Fields[i];
                    // Reading Code.Text throws once the Word field no longer exists. The shared
                    // field list is then reloaded from the document, and this stale entry is
                    // skipped.
                    try
                    {
                        string temp = field.Code.Text;
                    }
                    catch
                    {
                        Globals.Fields[Globals.MemoryDataKey].Clear();
                        FieldProcessor fieldProcess = new FieldProcessor();
                        Globals.Fields[Globals.MemoryDataKey] = fieldProcess.GetDocFields();
                        continue;
                    }
                    if (FieldProcess.IsEvleVoField(ref field))
                    {
                        // There is no try here, so an exception from the parser leaves this
                        // method. A null result has the field deleted, as in ReadAllField.
                        FieldData fieldData = Jsonparser.ParseToFieldData(field.Data);

                        List<Bibliography> bibList = new List<Bibliography>();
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
                        foreach (Bibliography _Bibliography in fieldData.Bibliographys)
                        {
                            if (!bibList.Contains(_Bibliography))
                            {
                                bibList.Add(_Bibliography);
                            }
                        }
                        if (Globals.BibTableAccessor._dictBibs.ContainsKey(Globals.MemoryDataKey))
                        {
                            Globals.BibTableAccessor._dictBibs[Globals.MemoryDataKey].AddRange(bibList);
                        }
                        else
                        {
                            Globals.BibTableAccessor._dictBibs.Add(Globals.MemoryDataKey, bibList);
                        }

                        // Numbering, result-text caching and duplicate checks follow the same
                        // rules and worked example as in ReadAllField.
                        for (int j = 0; j < bibList.Count; j++)
                        {
                            MemoryData memoryData = new MemoryData();
                            memoryData.FieldID = fieldData.FieldID;
                            memoryData.BibliographyID = bibList[j].BibliographyId;
                            memoryData.FieldLogicID = fieldLogicId;
                            memoryData.BOrderInField = j;
                            memoryData.FieldCode = fieldData.FieldCode;
                            memoryData.BPhysicsID = bibPhysicsId;
                            memoryData.PublishYear = bibList[j].Year.ToString();
                            ShowModel showModel = fieldData.ShowModels.Find(showModel2 => showModel2.BibId.Equals(bibList[j].BibliographyId));
                            if (showModel != null)
                            {
                                memoryData.IsShowAuthor = showModel.IsShowAuthor;
                                memoryData.IsShowPageScope = showModel.IsShowPageScope;
                                memoryData.IsShowYear = showModel.IsShowYear;
                                memoryData.PageText = showModel.PageText;
                            }

                            if (dictLogicIDPhysicsID.ContainsKey(bibList[j].BibliographyId))
                            {
                                string[] IDs = dictLogicIDPhysicsID[bibList[j].BibliographyId].Split(new string[] { ";" }, StringSplitOptions.RemoveEmptyEntries);
                                memoryData.BLogicID = int.Parse(IDs[0]);
                                memoryData.BPhysicsID = int.Parse(IDs[1]);
                            }
                            else
                            {
                                dictLogicIDPhysicsID.Add(bibList[j].BibliographyId, string.Format("{0};{1}", bibPhysicsId, bibPhysicsId));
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

                // The old list is cleared before the swap, so anyone still holding it sees an
                // empty list rather than stale rows.
                if (Globals.DictMemoryData.ContainsKey(Globals.MemoryDataKey))
                {
                    Globals.DictMemoryData[Globals.MemoryDataKey].Clear();
                    Globals.DictMemoryData[Globals.MemoryDataKey] = cache;
                }
                else
                {
                    Globals.DictMemoryData.Add(Globals.MemoryDataKey, cache);
                }
                dictLogicIDPhysicsID.Clear();
            }
        }

        /// <summary>
        /// 获取指定域文内引文的顺序号
        /// </summary>
        /// <param name="fieldId"></param>
        /// <returns></returns>
        public List<int> GetSerialNumsByFieldID(Guid fieldId)
        {
            // Collects the BPhysicsID of every row for the field, in cache order;
            // CreateInnerReferenceCode sorts the result. A field id with no rows gives an empty
            // list.
            List<MemoryData> caches = Globals.DictMemoryData[Globals.MemoryDataKey];
            List<int> serialNums = new List<int>();
            for (int i = 0; i < caches.Count; i++)
            {
                if (caches[i].FieldID.Equals(fieldId))
                {
                    serialNums.Add(caches[i].BPhysicsID);
                }
            }
            return serialNums;
        }

        public bool FormatFullDocument(bool isSync)
        {
            // The current style's missing-data warning setting is used as isWarn.
            WordStyle wordStyle = new WordStyle();
            StyleInfo styleInfo = wordStyle.UsingStyle;
            return FormatFullDocument(isSync, styleInfo.IsUseMissingWarn);
        }
        /// <summary>
        /// 格式化文档内的所有内容
        /// </summary>
        /// <returns></returns>
        public bool FormatFullDocument(bool isSync, bool isWarn)
        {
            // Full reformat, where the order of steps matters. The style is fetched before the
            // clear, and the field list is re-read before ReadAllField walks it. JournalStyle is
            // set before fieldTreatWith, which switches on JournalStyle and not on its first
            // argument.
            lock (Globals.DictMemoryData)
            {
                string str_DocName = Globals.MemoryDataKey;
                Journal journal = null;
                journal = GetJoural();
                ClearDesignationDoc(str_DocName);

                Globals.MemoryDataProcessor.ReadFieldsInDoc();
                this.JournalStyle = journal;
                Globals.BibTotalInDoc[str_DocName] = 0;
                ReadAllField(isSync);
                //获取域
                if (Globals.DictMemoryData[str_DocName].Count == 0)
                {
                    // With no citation rows left, the reference list and proofread fields are
                    // removed and false is returned, so nothing is formatted.
                    DeleteBibAndProofreadField();
                    return false;
                }
                Globals.MemoryDataProcessor.Sort(str_DocName);
                fieldTreatWith(journal.General.RefSystem, str_DocName, Globals.BibTableAccessor, Globals.MemoryDataProcessor, false, isWarn);
                return true;
            }
        }

        /// <summary>
        /// Uses the indexer on all three collections, so each must already hold an entry for the
        /// document.
        /// </summary>
        private static void ClearDesignationDoc(string str_DocName)
        {
            Globals.DictMemoryData[str_DocName].Clear();
            Globals.BibTableAccessor._dictBibs[str_DocName].Clear();
            Globals.Fields[str_DocName].Clear();
        }

        /// <summary>
        /// Prefers the journal already held for the document. If that lookup throws, the style
        /// named by WordStyle is fetched, and a null result falls back to the server's default
        /// style.
        /// </summary>
        private static Ixririo.EvleVo.Model.RefStyle.Journal GetJoural()
        {
            RemotingClient Connection = new RemotingClient();
            Journal journal = null;
            try
            {
                journal = Globals.Journals[Globals.MemoryDataKey];
            }
            catch
            {
                WordStyle wordStyle = new WordStyle();
                journal = Connection.GetStyleByName(wordStyle.UsingStyleName);
            }
            if (journal == null)
            {
                journal = Connection.GetStyle(GetStyleMode.Default);
            }
            return journal;
        }

        /// <summary>
        /// Removes the first field found with each code. The two lookups are independent, so a
        /// missing reference list field does not stop removal of the proofread field.
        /// </summary>
        private static void DeleteBibAndProofreadField()
        {
            //清空纯文本引文
            FieldProcessor fieldProcess = new FieldProcessor();
            Word.Field temfield = null;
            if (fieldProcess.GetFieldByCode("ADDIN EvleVo.Bib", ref temfield))
            {
                temfield.Delete();
            }

            Word.Field temProfield = null;
            if (fieldProcess.GetFieldByCode("ADDIN EvleVo.Proofread", ref temProfield))
            {
                temProfield.Delete();
            }
        }

        /// <summary>
        /// 格式化文档内的引文
        /// </summary>
        /// <param name="referenceSystem"></param>
        /// <param name="str_DocName"></param>
        /// <param name="bibTableAccessor"></param>
        /// <param name="memoryDataprocessor"></param>
        /// <param name="isUseDoubleLanguage"></param>
        public void fieldTreatWith(ReferenceSystem referenceSystem, string str_DocName, BibTableAccessor bibTableAccessor, MemoryDataProcessor memoryDataprocessor, bool isUseDoubleLanguage, bool isAlarm)
        {
            // CodeOrder computes numbers into _dict_Computed, writes them into the citation fields
            // (superscript as the style says) and rewrites the reference list. AuthorYear builds
            // the author-year citation text and then the list. Any other system leaves the
            // document untouched.
            switch (this.JournalStyle.General.RefSystem)
            {
                case ReferenceSystem.CodeOrder:
                    FormatProcess.ComputeReferenceOrder(this.JournalStyle.CodedOrder, this.JournalStyle.PageFormat, ref _dict_Computed, bibTableAccessor) ;
                    fieldShowDataTreat.WriteDataToNFField(this.JournalStyle.CodedOrder.UseSuperScript, Globals.MemoryDataKey);
                    fieldShowDataTreat.WriteRefListTo(true, this.JournalStyle, bibTableAccessor, Globals.MemoryDataKey, Globals.MemoryDataProcessor, isAlarm);
                    break;
                case ReferenceSystem.AuthorYear:
                    FormatProcess.GenerateInTextAuthorDispText(str_DocName, this.JournalStyle, bibTableAccessor, isUseDoubleLanguage);
                    fieldShowDataTreat.WriteRefListTo(true, this.JournalStyle, bibTableAccessor, Globals.MemoryDataKey, Globals.MemoryDataProcessor, isAlarm);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Keeps the first bibliography for each BibliographyId, in input order. For example, [A,
        /// B, A2], where A2 shares A's id, gives [A, B]. This deduplicates by id, unlike the
        /// Contains checks elsewhere.
        /// </summary>
        public List<Bibliography> GetUniqueBibliographies(List<Bibliography> bibliographies)
        {
            List<Bibliography> uniqueBibliographies = new List<Bibliography>();
            List<Guid> guids = new List<Guid>();
            foreach (Bibliography bibliography in bibliographies)
            {
                if (!guids.Contains(bibliography.BibliographyId))
                {
                    uniqueBibliographies.Add(bibliography);
                    guids.Add(bibliography.BibliographyId);
                }
            }
            return uniqueBibliographies;
        }

    }
}
