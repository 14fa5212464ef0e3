/*
 * Rebuilds the in-memory citation index, Globals.DictMemoryData under Globals.MemoryDataKey, from
 * the cached Word fields, with one MemoryData for each distinct bibliography in each citation
 * field. Both builders walk the fields in order, parse each field's JSON data, delete fields whose
 * data does not parse, and number bibliographies by first appearance. InitMemory creates or
 * replaces the list for the key and refills the bibliography table. ReadAllField clears and
 * refills the existing list in place, so an entry for the key must already exist. Both hold a lock
 * on Globals.DictMemoryData for the whole rebuild.
 */
namespace EvleVo.KMS.Clients.OfficeAddin
{
    using Microsoft.Office.Interop.Word;
    using EvleVo.KMS.Clients.Model;
    using Ixririo.EvleVo.Model;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;
    using Bibliography = EvleVo.KMS.Clients.Model.Bibliography;
    using Field = Microsoft.Office.Interop.Word.Field;

    public class MemoryDataManage
    {
        private JsonParser Jsonparser = new JsonParser();

        /// <summary>
        /// Reads without adding bibliographies to the table one by one. See the two-argument
        /// overload.
        /// </summary>
        public bool ReadAllField(bool isSync = false)
        {
            return this.ReadAllField(isSync, false);
        }

        /// <summary>
        /// Returns true when the pass finishes. Any exception propagates after the lock is
        /// released, so the method never returns false.
        /// </summary>
        public bool ReadAllField(bool isSync, bool readBib)
        {
            bool succeeded;
            bool lockTaken = false;
            Dictionary<string, List<MemoryData>> syncRoot = null;
            try
            {
                // Locks the same object as InitMemory, so the two rebuilds cannot interleave.
                // lockTaken makes sure Exit runs only if Enter succeeded.
                Monitor.Enter(syncRoot = Globals.DictMemoryData, ref lockTaken);
                // Indexing a Dictionary throws KeyNotFoundException when no list exists for the
                // key yet, so InitMemory must have run first.
                List<MemoryData> memoryEntries = Globals.DictMemoryData[Globals.MemoryDataKey];
                memoryEntries.Clear();
                int firstNumber = 1;
                // fieldNumber counts the citation fields that parse, starting at 1. bibNumber counts distinct
                // bibliographies in order of first appearance, also starting at 1.
                int fieldNumber = firstNumber;
                int bibNumber = firstNumber;
                // Maps a bibliography ID to "logicId;physicsId" for bibliographies already
                // numbered in this pass.
                Dictionary<Guid, string> dictionary = new Dictionary<Guid, string>();
                // Caches each field's displayed result text by FieldID, so the Word field is
                // looked up only until its text is found.
                Dictionary<Guid, string> resultTexts = new Dictionary<Guid, string>();
                List<Field> fields = Globals.Fields[Globals.MemoryDataKey];
                Field field = null;
                List<Bibliography> bibList = new List<Bibliography>();
                for (int i = 0; i < fields.Count; i++)
                {
                    List<Bibliography> bib_List;
                    field = fields[i];
                    if (FieldProcess.IsEvleVoField(ref field))
                    {
                        FieldData fData = null;
                        try
                        {
                            // A parse failure clears the field's data and leaves fData null, so
                            // the field is deleted just below.
                            fData = this.Jsonparser.ParseToFieldData(field.Data);
                            fData.FieldCode = field.Code.Text;
                        }
                        catch
                        {
                            field.Data = "";
                        }
                        if (fData == null)
                        {
                            Deletefield(field);
                            continue;
                        }
                        if (isSync)
                        {
                            // Sync runs before bib_List is built, so the refreshed bibliographies
                            // it writes into fData are the ones indexed here.
                            this.SyncBibliographyList(field, fData);
                        }
                        // Distinct removes repeats within this one field. The same bibliography in
                        // another field is handled through dictionary below.
                        bib_List = new List<Bibliography>(fData.Bibliographys.Distinct<Bibliography>());
                        // With readBib, each bibliography goes through the table's Add. Otherwise,
                        // after each field, the growing list of all bibliographies so far replaces
                        // the table entry for the key.
                        if (readBib)
                        {
                            for (int j = 0; j < bib_List.Count; j++)
                            {
                                Globals.BibTableAccessor.Add(Globals.MemoryDataKey, bib_List[j]);
                            }
                        }
                        else
                        {
                            bibList.AddRange(bib_List);
                            Globals.BibTableAccessor._dictBibs[Globals.MemoryDataKey] = bibList;
                        }
                        for (int j = 0; j < bib_List.Count; j++)
                        {
                            MemoryData memData = MemoryDataFactory.GetInstance(fData, bib_List[j].BibliographyId, fieldNumber, bibNumber, j);
                            memData.PublishYear = bib_List[j].Year.ToString();
                            // Display options come from this bibliography's ShowModel if the field
                            // has one. Without it, the entry keeps the values the factory gave it.
                            ShowModel model = fData.ShowModels.Find(showModel2 => showModel2.BibId.Equals(bib_List[j].BibliographyId));
                            if (model != null)
                            {
                                memData.IsShowAuthor = model.IsShowAuthor;
                                memData.IsShowPageScope = model.IsShowPageScope;
                                memData.IsShowYear = model.IsShowYear;
                                memData.PageText = model.PageText;
                            }
                            // A bibliography cited again reuses the number from its first
                            // citation. If A is cited in field 1 and again in field 3, both
                            // entries get BLogicID 1, and later new bibliographies continue from
                            // 2. The stored string is "bibNumber;bibNumber", so the logic and physics IDs
                            // start out equal.
                            if (dictionary.ContainsKey(bib_List[j].BibliographyId))
                            {
                                string[] strArray = dictionary[bib_List[j].BibliographyId].Split(new string[] { ";" }, StringSplitOptions.RemoveEmptyEntries);
                                memData.BLogicID = int.Parse(strArray[0]);
                                memData.BPhysicsID = int.Parse(strArray[1]);
                            }
                            else
                            {
                                dictionary.Add(bib_List[j].BibliographyId, string.Format("{0};{1}", bibNumber, bibNumber));
                                memData.BLogicID = bibNumber;
                                bibNumber++;
                            }
                            if (resultTexts.ContainsKey(memData.FieldID))
                            {
                                memData.ResultText = resultTexts[memData.FieldID];
                            }
                            else
                            {
                                Field field2 = null;
                                new FieldProcessor().GetFieldByCode(memData.FieldCode, ref field2);
                                // If the Word field cannot be found by its code, this entry is
                                // skipped and not listed, even though a new bibliography has
                                // already taken its number.
                                if (field2 == null)
                                {
                                    continue;
                                }
                                resultTexts.Add(memData.FieldID, field2.Result.Text);
                                memData.ResultText = resultTexts[memData.FieldID];
                            }
                            // Entries that are equal by MemoryData.Equals are listed once.
                            bool alreadyListed = memoryEntries.Exists(d => d.Equals(memData));
                            if (!alreadyListed)
                            {
                                memoryEntries.Add(memData);
                            }
                        }
                        fieldNumber++;
                    }
                }
                // memoryEntries is the list fetched at the start, so this stores the same object
                // back under the key.
                Globals.DictMemoryData[Globals.MemoryDataKey] = memoryEntries;
                dictionary.Clear();
                succeeded = true;
            }
            finally
            {
                if (lockTaken)
                {
                    Monitor.Exit(syncRoot);
                }
            }
            return succeeded;
        }

        /// <summary>
        /// Builds a new list rather than clearing the old one, resets the bibliography table for
        /// the key, and creates dictionary entries that are missing. It returns nothing, and
        /// exceptions propagate after the lock is released.
        /// </summary>
        public void InitMemory()
        {
            bool lockTaken = false;
            Dictionary<string, List<MemoryData>> syncRoot = null;
            try
            {
                Monitor.Enter(syncRoot = Globals.DictMemoryData, ref lockTaken);
                List<MemoryData> list = new List<MemoryData>();
                list.Clear();
                int firstNumber = 1;
                int fieldNumber = firstNumber;
                int bibNumber = firstNumber;
                Dictionary<Guid, string> dictionary = new Dictionary<Guid, string>();
                Dictionary<Guid, string> resultTexts = new Dictionary<Guid, string>();
                List<Field> fields = new List<Field>(Globals.Fields[Globals.MemoryDataKey]);
                Field field = null;
                // Clearing the table's list first means the AddRange calls below rebuild it from
                // this pass alone.
                if (Globals.BibTableAccessor._dictBibs.ContainsKey(Globals.MemoryDataKey))
                {
                    Globals.BibTableAccessor._dictBibs[Globals.MemoryDataKey].Clear();
                }
                for (int i = 0; i < fields.Count; i++)
                {
                    List<Bibliography> bibList;
                    field = fields[i];
                    try
                    {
                        // Reading Code.Text only probes whether the COM field can still be used.
                        // The value is not kept.
                        string textCode = field.Code.Text;
                    }
                    catch
                    {
                        // On a stale field, the cached field list is reloaded from the document.
                        // The loop keeps using the old fields reference, so the rest of this pass
                        // still walks the stale list.
                        Globals.Fields[Globals.MemoryDataKey].Clear();
                        FieldProcessor bfieldProcessor = new FieldProcessor();
                        Globals.Fields[Globals.MemoryDataKey] = bfieldProcessor.GetDocFields();
                        continue;
                    }
                    if (!FieldProcess.IsEvleVoField(ref field))
                    {
                        continue;
                    }
                    // ParseToFieldData returns null rather than throwing on data it cannot parse,
                    // so such a field is deleted just below, as in ReadAllField.
                    FieldData fData = this.Jsonparser.ParseToFieldData(field.Data);
                    if (fData == null)
                    {
                        Deletefield(field);
                        continue;
                    }
                    bibList = new List<Bibliography>(fData.Bibliographys.Distinct<Bibliography>());
                    // Distinct works on one field at a time, so a bibliography cited in several
                    // fields is appended to the table once per field.
                    if (Globals.BibTableAccessor._dictBibs.ContainsKey(Globals.MemoryDataKey))
                    {
                        Globals.BibTableAccessor._dictBibs[Globals.MemoryDataKey].AddRange(bibList);
                    }
                    else
                    {
                        Globals.BibTableAccessor._dictBibs.Add(Globals.MemoryDataKey, bibList);
                    }
                    for (int j = 0; j < bibList.Count; j++)
                    {
                        MemoryData memData = MemoryDataFactory.GetInstance(fData, bibList[j].BibliographyId, fieldNumber, bibNumber, j);
                        memData.PublishYear = bibList[j].Year.ToString();
                        ShowModel data = fData.ShowModels.Find(showModel2 => showModel2.BibId.Equals(bibList[j].BibliographyId));
                        if (data != null)
                        {
                            memData.IsShowAuthor = data.IsShowAuthor;
                            memData.IsShowPageScope = data.IsShowPageScope;
                            memData.IsShowYear = data.IsShowYear;
                            memData.PageText = data.PageText;
                        }
                        // Numbering works as in ReadAllField: the first citation of a bibliography
                        // fixes its numbers for later fields.
                        if (dictionary.ContainsKey(bibList[j].BibliographyId))
                        {
                            string[] strArray = dictionary[bibList[j].BibliographyId].Split(new string[] { ";" }, StringSplitOptions.RemoveEmptyEntries);
                            memData.BLogicID = int.Parse(strArray[0]);
                            memData.BPhysicsID = int.Parse(strArray[1]);
                        }
                        else
                        {
                            dictionary.Add(bibList[j].BibliographyId, string.Format("{0};{1}", bibNumber, bibNumber));
                            memData.BLogicID = bibNumber;
                            bibNumber++;
                        }
                        if (resultTexts.ContainsKey(memData.FieldID))
                        {
                            memData.ResultText = resultTexts[memData.FieldID];
                        }
                        else
                        {
                            Field field2 = null;
                            new FieldProcessor().GetFieldByCode(memData.FieldCode, ref field2);
                            if (field2 == null)
                            {
                                // As in ReadAllField, an entry whose Word field cannot be found by
                                // its code is left out of the list.
                                continue;
                            }
                            resultTexts.Add(memData.FieldID, field2.Result.Text);
                            memData.ResultText = resultTexts[memData.FieldID];
                        }
                        bool alreadyListed = list.Exists(d => d.Equals(memData));
                        if (!alreadyListed)
                        {
                            list.Add(memData);
                        }
                    }
                    fieldNumber++;
                }
                // The old list is emptied before it is replaced, so any code still holding a
                // reference to it sees an empty list.
                if (Globals.DictMemoryData.ContainsKey(Globals.MemoryDataKey))
                {
                    Globals.DictMemoryData[Globals.MemoryDataKey].Clear();
                    Globals.DictMemoryData[Globals.MemoryDataKey] = list;
                }
                else
                {
                    Globals.DictMemoryData.Add(Globals.MemoryDataKey, list);
                }
                dictionary.Clear();
            }
            finally
            {
                if (lockTaken)
                {
                    Monitor.Exit(syncRoot);
                }
            }
        }

        /// <summary>
        /// The field is first looked up by its code, then FieldProcessor.Delete is tried with that
        /// code. The field found by the lookup is deleted directly only if Delete returns false and
        /// the lookup found something.
        /// </summary>
        private static void Deletefield(Field fd_Field)
        {
            FieldProcessor fp = new FieldProcessor();
            Field field2 = null;
            fp.GetFieldByCode(fd_Field.Code.Text, ref field2);
            if (!fp.Delete(fd_Field.Code.Text) && field2 != null)
            {
                field2.Delete();
            }
        }
        /// <summary>
        /// Replaces each stored bibliography with a fresh copy fetched by ID from
        /// ButtonEventController.Connection. A null result keeps the stored copy, and a failed
        /// fetch is logged and also keeps it.
        /// </summary>
        private void SyncBibliographyList(Field fd_Field, FieldData fData)
        {
            List<Bibliography> list = new List<Bibliography>(fData.Bibliographys.Distinct<Bibliography>());
            for (int i = 0; i < list.Count; i++)
            {
                try
                {
                    Bibliography bibliography = ButtonEventController.Connection.GetBibliography(list[i].BibliographyId);
                    if (bibliography != null)
                    {
                        list[i] = bibliography;
                    }
                }
                catch (Exception e)
                {
                    EventLogProcess.Write(e);
                }
            }
            // Every bibliography, refreshed or not, is written to the table under the current key.
            for (int i = 0; i < list.Count; i++)
            {
                Globals.BibTableAccessor.Update(Globals.MemoryDataKey, list[i], list[i].BibliographyId);
            }
            // The deduplicated, refreshed list replaces the field's bibliographies and is
            // serialised back into the Word field's data, so the field itself keeps the refreshed
            // values.
            fData.Bibliographys = list;
            fd_Field.Data = Jsonparser.ParseToString(fData);
        }
    }
}
