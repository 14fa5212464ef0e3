/*
 * Writes citation output into the active Word document for one document key. WriteRefListTo
 * removes repeated bibliographies, records how many remain in Globals.BibTotalInDoc and fetches
 * the proof-read setting from the remoting connection. A ReferenceListGenerator then builds RTF
 * text that goes into the field coded "ADDIN EvleVo.Bib", and the proof-read text is either
 * written to its own field or that field is removed. WriteDataToNFField pushes each in-text
 * field's cached display text back into the document. Both read shared state from Globals, so the
 * memory data for the key must already be loaded.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Trace = System.Diagnostics.Trace;
using Ixririo.EvleVo.Model.RefStyle;
using System.Windows.Forms;
using Word = Microsoft.Office.Interop.Word;
using EvleVo.KMS.Clients.Model;

namespace EvleVo.KMS.Clients.OfficeAddin
{
    public class FieldShowDataTreat : AbstractUpdateBibliography
    {
        /// <summary>
        /// 更新参考文献条目
        /// </summary>
        public override void WriteRefListTo(bool fullFormat, Journal journal, BibTableAccessor bibTableAccessor, string memoryDataKey, MemoryDataProcessor memoryDataProcessor, bool isAlarm)
        {
            List<Bibliography> bibliographies = new List<Bibliography>();
            // Entries with the same BibliographyId count once, so the number stored below is of
            // distinct works: five citations of three works give 3.
            bibliographies = BibliographyExtension.GetUniqueBibliographies(Globals.BibTableAccessor._dictBibs[Globals.MemoryDataKey]);
            // The count is kept per document key; an existing entry is overwritten, because Add on
            // a key already present would throw.
            if (Globals.BibTotalInDoc.ContainsKey(Globals.MemoryDataKey))
            {
                Globals.BibTotalInDoc[Globals.MemoryDataKey] = bibliographies.Count;
            }
            else
            {
                Globals.BibTotalInDoc.Add(Globals.MemoryDataKey, bibliographies.Count);
            }
            #region 得到校对等级
            ProofReadStyleSetting proofReadStyleSetting = null;
            // A failure to fetch the setting is only logged, and proofReadStyleSetting then stays
            // null and is passed to RTFBuilder as is.
            try
            {
                proofReadStyleSetting = ButtonEventController.Connection.GetProofReadSetting();
            }
            catch
            {
                EventLogProcess.Write("应用样式出错！");
            }
            #endregion
            // Journal, city, country, degree-granting unit and publisher names are resolved
            // through delegates bound to ButtonEventController.Connection, so every such lookup
            // goes through that shared connection.
            var refListGenerator = new ReferenceListGenerator(new GetJournalNameHandler(ButtonEventController.Connection.GetJournalName));
            refListGenerator.GetCityDelegate = new ReferenceListGenerator.GetCityHandler(ButtonEventController.Connection.GetCityEnName);
            refListGenerator.GetCountryDelegate = new ReferenceListGenerator.GetCountryHandler(ButtonEventController.Connection.GetCountryEnName);
            refListGenerator.GetGrantDrgreeUnitDelegate = new ReferenceListGenerator.GetGrantDrgreeUnitHandler(ButtonEventController.Connection.GetGrantDrgreeUnitEnName);
            refListGenerator.GetPublisherDelegate = new ReferenceListGenerator.GetPublisherHandler(ButtonEventController.Connection.GetPublisherEnName);
            // VirtualCache is static, so it is pointed at this document's memory data before
            // building; the generator sees whichever list was assigned last.
            ReferenceListGenerator.VirtualCache = Globals.DictMemoryData[Globals.MemoryDataKey];
            string proofDisText = string.Empty;
            // RTFBuilder returns the formatted reference list and fills proofDisText through the
            // ref argument with the proof-read report text.
            string refListStr = refListGenerator.RTFBuilder(bibliographies.ToArray(), journal, proofReadStyleSetting, true, isAlarm, ref proofDisText, journal.General.StyleName);

            _FieldProcessor.SetTextToNFRefField(refListStr, "ADDIN EvleVo.Bib");
            // The proof-read field is written only when alarms are on and the builder produced
            // report text; in every other case any existing proof-read field is removed.
            if (isAlarm && !string.IsNullOrEmpty(proofDisText))
            {
                _FieldProcessor.SetTextToNFRefField(proofDisText, "ADDIN EvleVo.Proofread");
            }
            else
            {
                _FieldProcessor.Delete("ADDIN EvleVo.Proofread");
                Word.Field field = null;
                // Fields are scanned from last to first, and each match overwrites field, so the
                // one kept is the match with the lowest index; only that one is deleted by this
                // loop.
                for (int i = Globals.WordApplication.ActiveDocument.Fields.Count; i > 0; i--)
                {
                    if (Globals.WordApplication.ActiveDocument.Fields[i].Type == Word.WdFieldType.wdFieldAddin
                       && Globals.WordApplication.ActiveDocument.Fields[i].Code.Text.Contains("ADDIN EvleVo.Proofread"))
                    {
                        field = Globals.WordApplication.ActiveDocument.Fields[i];
                    }
                }
                if (field != null) field.Delete();
            }



        }
        /// <summary>
        /// 更新文档顺序编码引用
        /// </summary>
        /// <param name="isSuperScript"></param>
        /// <param name="memroyDataKey"></param>
        /// <returns></returns>
        public override bool WriteDataToNFField(bool isSuperScript, string memroyDataKey)
        {
            var memoryDatasCahed = Globals.DictMemoryData[memroyDataKey];
            Dictionary<Guid, String> dict_BFieldId_BResultText = new Dictionary<Guid, string>();
            // Only the first cached entry for each FieldID supplies the text, so a field that
            // cites several works is updated once. For example, entries F, F, G give two updates.
            for (int index = 0; index < memoryDatasCahed.Count; index++)
            {
                if (!dict_BFieldId_BResultText.ContainsKey(memoryDatasCahed[index].FieldID))
                {
                    dict_BFieldId_BResultText.Add(memoryDatasCahed[index].FieldID, memoryDatasCahed[index].ResultText);
                    _FieldProcessor.UpdateForDispText(memoryDatasCahed[index].FieldCode, dict_BFieldId_BResultText[memoryDatasCahed[index].FieldID], isSuperScript);
                }
            }
            // The result is always true; exceptions from the update calls propagate instead of
            // producing false.
            return true;


        }
    }
}
