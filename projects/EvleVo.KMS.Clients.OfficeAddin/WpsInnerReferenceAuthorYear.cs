/*
 * Adds author-year citations for one WPS field to the global memory records and regenerates the
 * displayed author-year text. For each bibliography it creates a record with the next physical id
 * and in-field order and sets its year and display flags. It replaces any record for the same work
 * and field and keeps the list ordered by field logic id. A final sort and text generation follow.
 */
using Ixririo.EvleVo.Model.RefStyle;
using System;
using EvleVo.KMS.Clients.Model;
using System.Collections.Generic;

namespace EvleVo.KMS.Clients.OfficeAddin
{
    public class WpsInnerReferenceAuthorYear : IInnerReferenceAuthorYear
    {

        public void CreateInnerReferenceAuthorYear(FieldData fieldData,List<Bibliography> bibliographies, Journal journalStyle)
        {
            WpsGlobals.MemoryDataProcessor.Sort(WpsGlobals.MemoryDataKey);
            List<MemoryData> memCache = WpsGlobals.DictMemoryData[WpsGlobals.MemoryDataKey];
            // When fewer than 30 records are in memory, all fields are first read again from the
            // document.
            if (memCache.Count < 30)
            {
                WpsBibliographyManageAbstract cBMng = BibliographyFactory.CreateBibliographyManageInstanceForWps(false);
                cBMng.ReadAllField(false);
            }


            // In-field order continues from the last record's value, or from 0 for an empty list,
            // and rises by one for each added bibliography.
            int curBInField = memCache.Count > 0 ? memCache[memCache.Count - 1].BOrderInField : 0;

            for (int i = 0; i < bibliographies.Count; i++)
            {
                // The physical id is one past the id of the current last list entry, read again on
                // each step, or 1 for an empty list.
                MemoryData cache = MemoryDataFactory.GetInstance(fieldData, bibliographies[i].BibliographyId, MemoryDataFactory.GetFieldLogicId(fieldData.FieldCode), memCache.Count > 0 ? memCache[memCache.Count - 1].BPhysicsID + 1 : 1, ++curBInField);
               
                cache.PublishYear = (bibliographies[i].Year.HasValue ? bibliographies[i].Year.Value : 0).ToString();
                // A missing year or a year of 0 becomes an empty string, so no "0" appears in the
                // citation.
                if (cache.PublishYear.Equals("0")) { cache.PublishYear = string.Empty; }

                cache.BLogicID = cache.BPhysicsID;
                cache.IsShowAuthor = true;
                cache.IsShowPageScope = false;
                cache.IsShowYear = true;

                MemoryData exists = memCache.Find(delegate(MemoryData example) { return example.BibliographyID == cache.BibliographyID && example.FieldID == cache.FieldID; });
                // Citing the same work again in the same field replaces its old record instead of
                // adding a duplicate.
                if (exists != null) { memCache.Remove(exists); }
                memCache.Add(cache);
                MemoryDataFactory.SortByFieldLogicId(memCache, cache.FieldLogicID, 1);
            }
            WpsGlobals.MemoryDataProcessor.Sort(WpsGlobals.MemoryDataKey);
            WpsBibliographiesFormat format = new WpsBibliographiesFormat();
            format.GenerateInTextAYDispText(WpsGlobals.MemoryDataKey, journalStyle, WpsGlobals.BibTableAccessor, false);
        }

    }
}
