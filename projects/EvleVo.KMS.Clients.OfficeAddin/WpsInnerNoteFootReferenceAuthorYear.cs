/*
 * Adds author–year citations for a set of bibliographies to the shared memory-data list and then
 * rebuilds the footnote citation text. Each bibliography becomes a new record for the given field.
 * A record already held for the same bibliography and field is replaced, and its footnote flag and
 * page number carry over. Once all records are added, the list is sorted again and footnote
 * display text is regenerated from it.
 */
using EvleVo.KMS.Clients.Model;
using Ixririo.EvleVo.Model;
using Ixririo.EvleVo.Model.RefStyle;
using System;
using System.Collections.Generic;
using System.Linq;
using Bibliography = EvleVo.KMS.Clients.Model.Bibliography;
using Journal = Ixririo.EvleVo.Model.RefStyle.Journal;

namespace EvleVo.KMS.Clients.OfficeAddin
{
    public class WpsInnerNoteFootReferenceAuthorYear : IInnerReferenceAuthorYear
    {

        public void CreateInnerReferenceAuthorYear(FieldData fieldData, List<Bibliography> bibliographies, Journal journalStyle)
        {
            WpsGlobals.MemoryDataProcessor.Sort(WpsGlobals.MemoryDataKey);
            List<MemoryData> list = WpsGlobals.DictMemoryData[WpsGlobals.MemoryDataKey];
            // With fewer than 30 records, the document's fields are read again before new records
            // are numbered.
            if (list.Count < 30)
            {
               WpsBibliographyManageAbstract BibliographiesManage = BibliographyFactory.CreateBibliographyManageInstanceForWps(true);
               BibliographiesManage.ReadAllField(false);                     
            }

            // New records continue the in-field order after the last record's BOrderInField, or
            // start from 1 on an empty list.
            int lastBOrderInField = (list.Count > 0 ? list[list.Count - 1].BOrderInField : 0);
            for (int i = 0; i < bibliographies.Count; i++)
            {
                // 获取文内引用
                MemoryData cache = MemoryDataFactory.GetInstance(fieldData, bibliographies[i].BibliographyId, MemoryDataFactory.GetFieldLogicId(fieldData.FieldCode),
                    (list.Count > 0 ? list[list.Count - 1].BPhysicsID + 1 : 1), ++lastBOrderInField);
                cache.PublishYear = (bibliographies[i].Year.HasValue ? bibliographies[i].Year.Value : 0).ToString();
                // A missing year is stored as 0 and then turned into empty text.
                if (cache.PublishYear.Equals("0"))
                {
                    cache.PublishYear = string.Empty;
                }
                cache.BLogicID = cache.BPhysicsID;
                cache.IsShowAuthor = true;
                cache.IsShowPageScope = false;
                cache.IsShowYear = true;
                MemoryData deleteCache = list.Find(example => example.BibliographyID == cache.BibliographyID && example.FieldID == cache.FieldID);
                if (deleteCache != null)
                {
                    cache.IsCreateFootNote = deleteCache.IsCreateFootNote;
                    cache.PageNo = deleteCache.PageNo;
                    list.Remove(deleteCache);
                }
                list.Add(cache);
                MemoryDataFactory.SortByFieldLogicId(list, cache.FieldLogicID, 1);
            }
            //生成

            WpsGlobals.MemoryDataProcessor.Sort(WpsGlobals.MemoryDataKey);
            new WpsBibliographiesFormat().GenerateInTextAYDispTextFootNote(WpsGlobals.MemoryDataKey, journalStyle, WpsGlobals.BibTableAccessor, false);
        }
    }
}
