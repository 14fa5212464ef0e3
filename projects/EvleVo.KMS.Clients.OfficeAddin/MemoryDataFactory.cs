/*
 * Static helpers for the cached citation entries (MemoryData) and the Word fields they belong to.
 * They shift field numbers, find a field's position among the document's fields, collect the
 * numbers of a field's entries, and build a new entry from field data and a bibliography id.
 * GetSerialNumsByFieldID reads the list for the current Globals.MemoryDataKey.
 */
using System;
using System.Collections.Generic;
using Word = Microsoft.Office.Interop.Word;
using Microsoft.Office.Interop.Word;
using Trace = System.Diagnostics.Trace;
using Ixririo.EvleVo.Model.RefStyle;
using EvleVo.KMS.Clients.Model;

namespace EvleVo.KMS.Clients.OfficeAddin
{
    public class MemoryDataFactory
    {
        public static void SortByFieldLogicId(List<MemoryData> cachies, int start, int offset)
        {
            // Entries whose FieldLogicID is at or above start are shifted by offset in place;
            // start 3 with offset 1 turns 1, 3, 4 into 1, 4, 5.
            foreach (var item in cachies)
            {
                if (item.FieldLogicID >= start)
                {
                    item.FieldLogicID += offset;
                }
            }
        }

        public static int GetFieldLogicId(string fieldCode)
        {
            int fID = int.MinValue;
            int count = 0;
            // Returns the zero-based position of the first field whose code text matches exactly,
            // so the third field gives 2; int.MinValue means no field matched.
            foreach (Word.Field field in Globals.WordApplication.ActiveDocument.Fields)
            {
                if (field.Code != null && field.Code.Text == fieldCode)
                {
                    fID = count;
                    break;
                }
                count++;
            }
            return fID;
        }

        public static List<int> GetSerialNumsByFieldID(Guid fieldId)
        {
            var memoryDatas = Globals.DictMemoryData[Globals.MemoryDataKey];
            List<int> serialNums = new List<int>();
            // Numbers are returned in list order and duplicates are kept.
            for (int i = 0; i < memoryDatas.Count; i++)
            {
                if (memoryDatas[i].FieldID.Equals(fieldId))
                {
                    serialNums.Add(memoryDatas[i].BPhysicsID);
                }
            }
            return serialNums;
        }

        public static MemoryData GetInstance(FieldData fieldData,
              Guid bibliographyId, int fieldLogicID, int bPhysicsID, int bOrderInField)
        {
            // BLogicID starts equal to BPhysicsID; callers may overwrite either afterwards.
            var memoryData = new MemoryData()
            {
                FieldID = fieldData.FieldID,
                BibliographyID = bibliographyId,
                FieldCode = fieldData.FieldCode,
                FieldLogicID = fieldLogicID,
                BOrderInField = bOrderInField,
                BPhysicsID = bPhysicsID,
                BLogicID = bPhysicsID
            };
            return memoryData;
        }
    }
}
