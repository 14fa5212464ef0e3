/*
 * Writes formatted bibliography entries into the footnotes of the active WPS/Word document. The
 * main method fills a shared proper-noun table once and wires a reference list generator to
 * lookups on the controller's connection. It then drops bibliography and proofread fields, plus
 * unreadable ones, from the field list stored under the current memory-data key. Each remaining
 * citation field's references are formatted and written to that field's footnote. State is shared
 * through WpsGlobals dictionaries keyed by MemoryDataKey, and the cursor is saved before the
 * footnote edits and restored after them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Word = Microsoft.Office.Interop.Word;
using EvleVo.KMS.Clients.Model;
using Ixririo.EvleVo.Model.RefStyle;
using System.Collections.Concurrent;
using Ixririo.EvleVo.Model;
using Bibliography = EvleVo.KMS.Clients.Model.Bibliography;
using Journal = Ixririo.EvleVo.Model.RefStyle.Journal;

namespace EvleVo.KMS.Clients.OfficeAddin
{
    public class WpsFootNoteBibliographyManage : WpsBibliographyManageAbstract
    {
        /// <summary>
        /// Supplies the footnote variant of the field display updater.
        /// </summary>
        public override AbstractWpsUpdateBibliography GetUpdateBibliographyInstance()
        {

            return new WpsFieldShowDataTreatFootNote();
        }

        public override void CreateaReferencesList(List<MemoryData> cache, List<Bibliography> bibliographies, Journal journalStyle, WpsStyle wordStyle)
        {
            // The table is static, so it is built only while it is still null and then reused.
            // Confirmed nouns are skipped. Keys are lowercased, so names that differ only in case
            // keep the first spelling seen.
            if (ReferenceListGenerator.properNounHashtable == null)
            {
                Hashtable hashtable = new Hashtable();

                ProperNoun[] propernounlist = WpsButtonEventController.Connection.GetProperNounList();

                foreach (var pron in propernounlist)
                {
                    if (!pron.IsConfirmation && !hashtable.ContainsKey(pron.ProperNounName.ToLower()))
                    {
                        hashtable.Add(pron.ProperNounName.ToLower(), pron.ProperNounName);
                    }
                }

                ReferenceListGenerator.properNounHashtable = hashtable;
            }


            var refListGener = new ReferenceListGenerator(WpsButtonEventController.Connection.GetJournalName);
            refListGener.GetCityDelegate = WpsButtonEventController.Connection.GetCityEnName;
            refListGener.GetCountryDelegate = WpsButtonEventController.Connection.GetCountryEnName;
            refListGener.GetGrantDrgreeUnitDelegate = WpsButtonEventController.Connection.GetGrantDrgreeUnitEnName;
            refListGener.GetPublisherDelegate = WpsButtonEventController.Connection.GetPublisherEnName;

            refListGener.IsFindAbbr = WpsButtonEventController.Connection.IsFindAbbr;

            // The generator reads this static cache, so it must be set to the current document's
            // memory data before any formatting call.
            ReferenceListGenerator.VirtualCache = WpsGlobals.DictMemoryData[WpsGlobals.MemoryDataKey];

            var logMessage = string.Empty;

            this.DeleteReferenceField();


            #region 移除參考文獻及校對欄位與無法讀取的欄位
            var deleteIndex = new List<int>();
            var fieldCollection = WpsGlobals.Fields[WpsGlobals.MemoryDataKey];

            // RemoveAt(i--) steps the index back so the element that slides into slot i is still
            // checked. When reading Code throws, the index is only recorded, because removing
            // inside the catch would shift the positions still to be visited.
            for (int i = 0; i < fieldCollection.Count; i++)
            {
                try
                {
                    if (fieldCollection[i].Code.Text == "ADDIN EvleVo.Bib" || fieldCollection[i].Code.Text == "ADDIN EvleVo.Proofread")
                    {
                        if (fieldCollection[i] != null)
                            fieldCollection.RemoveAt(i--);
                    }
                }
                catch //若代碼讀取報錯就將其刪除
                {
                    deleteIndex.Add(i);
                }
            }

            // The recorded entries are removed through this snapshot by object rather than by
            // position.
            var fieldArray = fieldCollection.ToArray();

            foreach (var index in deleteIndex) fieldCollection.Remove(fieldArray[index]);
            #endregion

            var fields = WpsTools.SearchNFFields(WpsGlobals.Fields[WpsGlobals.MemoryDataKey], 0, 0);

            // During a partial update only the field whose code matches the current field is
            // rebuilt; all other footnotes stay as they are.
            if (WpsGlobals.IsFootNoteStartPartialUpdate.ContainsKey(WpsGlobals.MemoryDataKey) && WpsGlobals.IsFootNoteStartPartialUpdate[WpsGlobals.MemoryDataKey])
            {
                string fieldCode = WpsGlobals.CurrentField[WpsGlobals.MemoryDataKey];
                fields = fields.Where(f => f.Code.Text == fieldCode);
            }

            // The cursor position is captured here because writing footnotes moves the selection;
            // ResetCursor puts it back at the end.
            int[] tempCursorArray = WpsGlobals.CurrentCursor[WpsGlobals.MemoryDataKey];

            for (var r = 0; r < fields.Count(); r++)
            {
                var field = fields.ToList()[r];

                string fieldCode = field.Code.Text;

                // Only cache entries for this field that are flagged to create a footnote count.
                // Their order sets the order of referenceList.
                var memoryDatas = cache.Where(b => b.FieldCode == fieldCode && b.IsCreateFootNote);
                var referenceList = new List<Bibliography>();

                if (memoryDatas != null)
                {
                    foreach (var item in memoryDatas)
                    {
                        // SingleOrDefault throws if two bibliographies share the same id, and an
                        // id with no match is skipped.
                        var result = bibliographies.SingleOrDefault(b => b.BibliographyId == item.BibliographyID);

                        if (result != null)
                        {
                            referenceList.Add(result);
                        }

                    }
                }
               

                string strFormattedReference = refListGener.RTFBuilder(referenceList.ToArray(), journalStyle, null, false, false, ref logMessage, journalStyle.General.StyleName, memoryDatas, WpsGlobals.IsFootNote);

                if (!string.IsNullOrEmpty(strFormattedReference))
                {
                    try
                    {
                        OfficeRegionProcess.SetTextToFootNote(strFormattedReference, fieldCode);
                    }
                    catch (Exception ex)
                    {
                        // A failed write is only printed, so the loop carries on with the next
                        // field.
                        Console.WriteLine(ex.Message);
                    }
                }
                else
                {
                    // With nothing to show, the field's existing footnote is removed. Office
                    // collections start at index 1.
                    if (field.Result.Footnotes.Count > 0)
                    {
                        field.Result.Footnotes[1].Delete();
                    }

                }
            }

            WpsTools.ResetCursor(tempCursorArray);
        }

        public override void DeleteField()
        {
            // Deleting from the last footnote down to the first keeps the remaining indexes valid
            // while the collection shrinks.
            for (int i = WpsGlobals.ActiveDocument.Footnotes.Count; i >= 1; i--)
            {
                WpsGlobals.ActiveDocument.Footnotes[i].Delete();
            }
        }

        public override void CreateInnerReference(FieldData fieldData, List<Bibliography> bibliographies, Journal journalStyle, Dictionary<Guid, string> _dict_Computed = null)
        {
            ReferenceSystem referenceSystem = journalStyle.General.RefSystem;

            var innerReferenceFactory = new WpsInnerReferenceFootNoteFactory();

            // Any reference system other than CodeOrder or AuthorYear produces no inner reference.
            if (referenceSystem == ReferenceSystem.CodeOrder)
            {
                innerReferenceFactory.GetInnerReferenceCodeInstance().CreateInnerReferenceCode(fieldData, bibliographies, journalStyle, _dict_Computed);
            }

            if (referenceSystem == ReferenceSystem.AuthorYear)
            {
                innerReferenceFactory.GetInnerReferenceAuthorYearInstance().CreateInnerReferenceAuthorYear(fieldData, bibliographies, journalStyle);
            }
        }

        public override bool ReadAllField(bool isSync = false)
        {
            // Reading fields is handed to the footnote memory-data manager.
            return new WpsFootNoteMemoryDataManage().ReadAllField(isSync);
        }
    }
}
