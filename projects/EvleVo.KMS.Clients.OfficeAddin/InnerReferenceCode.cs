/*
 * Brings cached citation data up to date for an inserted citation field, then refreshes the
 * displayed numbers. While the memory list for the current key holds fewer than
 * Globals.MaxMemCount entries, it rereads every field, sorts, recomputes reference order and
 * rewrites all field texts. At or above that size it adds entries only for this field's
 * bibliographies, re-sorts, and rewrites just this field's text from its sorted serial numbers.
 */
namespace EvleVo.KMS.Clients.OfficeAddin
{
    using EvleVo.KMS.Clients.Model;
    using Ixririo.EvleVo.Model.RefStyle;
    using System;
    using System.Collections.Generic;

    public class InnerReferenceCode : IInnerReferenceCode
    {
        public void CreateInnerReferenceCode(FieldData fieldData, List<Bibliography> bibliographies, Journal journalStyle, Dictionary<Guid, string> _dict_Computed)
        {
            int maxMemCount = Globals.MaxMemCount;
            List<MemoryData> list = Globals.DictMemoryData[Globals.MemoryDataKey];
            if (list.Count < maxMemCount)
            {
                AbstractBibliographyManage manage = BibliographyFactory.CreateBibliographyManageInstance(new bool?(false));
                manage.ReadAllField(false);
                Globals.MemoryDataProcessor.Sort(Globals.MemoryDataKey);
                new BibliographiesFormat().ComputeReferenceOrder(journalStyle.CodedOrder, journalStyle.PageFormat, ref _dict_Computed, Globals.BibTableAccessor);
                new FieldShowDataTreat().WriteDataToNFField(journalStyle.CodedOrder.UseSuperScript, Globals.MemoryDataKey);
            }
            else
            {
                List<MemoryData> memoryEntries = Globals.DictMemoryData[Globals.MemoryDataKey];
                memoryEntries.Sort(new MemoryDataProcessor.MemoryDataBPhysicsIDInFieldIDSorter());
                MemoryDataProcessor processor = new MemoryDataProcessor();
                for (int i = 0; i < bibliographies.Count; i++)
                {
                    // The logic ID comes from the field code, the physics ID from the sorted
                    // existing entries, and i gives the position within the field. Entries that
                    // IsRepeat reports as already present are not added.
                    MemoryData item = MemoryDataFactory.GetInstance(fieldData, bibliographies[i].BibliographyId, processor.SetInsertFieldLogicId(fieldData.FieldCode), processor.SetInsertFieldPhysicsId(memoryEntries, bibliographies[i].BibliographyId), i);
                    processor.UpdataMemoryFieldLogicId(item.FieldLogicID);
                    if (!processor.IsRepeat(Globals.DictMemoryData[Globals.MemoryDataKey], item))
                    {
                        Globals.DictMemoryData[Globals.MemoryDataKey].Add(item);
                    }
                    // This is the same list held in Globals, so the next physics ID lookup sees
                    // entries added in earlier iterations.
                    memoryEntries = Globals.DictMemoryData[Globals.MemoryDataKey];
                }
                memoryEntries.Sort(new MemoryDataProcessor.MemoryDataBPhysicsIDInFieldIDSorter());
                List<int> serialNumsByFieldID = MemoryDataFactory.GetSerialNumsByFieldID(fieldData.FieldID);
                // Sorted ascending before being turned into text, so a field citing 5 and 2 is
                // rendered from [2, 5].
                serialNumsByFieldID.Sort();
                string text = new CorrectIntextBibId().OrderedArrangementBibLogicId(serialNumsByFieldID, journalStyle.CodedOrder);
                new FieldProcessor().UpdateForDispText(fieldData.FieldCode, text, journalStyle.CodedOrder.UseSuperScript);
            }
        }
    }
}
