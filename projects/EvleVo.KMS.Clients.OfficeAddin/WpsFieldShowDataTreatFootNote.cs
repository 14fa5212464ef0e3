/*
 * Writes citation output into footnotes instead of a reference list. WriteRefListTo works on the
 * document selected by WpsGlobals.MemoryDataKey. It counts the unique bibliographies and sets up a
 * ReferenceListGenerator with name-lookup delegates and the static VirtualCache of memory data. It
 * then prunes bibliography and proofread fields from the cached field list and renders each
 * citation field's footnote text with RTFBuilder. Empty output deletes the field's footnote.
 * WriteDataToNFField and the GenerateInTextAuthorDispText override both push text through
 * _FieldProcessor.UpdateForFootNoteDispText.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EvleVo.KMS.Clients.Model;
using Ixririo.EvleVo.Model;
using Ixririo.EvleVo.Model.RefStyle;
using Word = Microsoft.Office.Interop.Word;
using Journal = Ixririo.EvleVo.Model.RefStyle.Journal;
using Bibliography = EvleVo.KMS.Clients.Model.Bibliography;

namespace EvleVo.KMS.Clients.OfficeAddin
{
    /// <summary>
    /// 域显示数据加工处理（尾注）
    /// </summary>
    public class WpsFieldShowDataTreatFootNote : AbstractWpsUpdateBibliography
    {
        /// <summary>
        /// Reads its data from WpsGlobals under WpsGlobals.MemoryDataKey; per-document totals,
        /// memory data and field lists are all keyed by that value.
        /// </summary>
        public override void WriteRefListTo(bool fullformat, Journal JournalStyle, BibTableAccessor bibTableAccessor, string memoryDataKey, WpsMemoryDataProcessor memoryDataprocessor, bool isAlarm)
        {
            
            List<Bibliography> ls_BibNoRepeat = new List<Bibliography>();
            ls_BibNoRepeat = WpsBibliographyExtension.GetUniqueBibliographies(WpsGlobals.BibTableAccessor._dictBibs[WpsGlobals.MemoryDataKey]);

            if (WpsGlobals.BibTotalInDoc.ContainsKey(WpsGlobals.MemoryDataKey))
            {
                // Stores or replaces the per-document count of distinct bibliographies, so
                // repeated runs overwrite rather than add a duplicate key.
                WpsGlobals.BibTotalInDoc[WpsGlobals.MemoryDataKey] = ls_BibNoRepeat.Count;
            }
            else
            {
                WpsGlobals.BibTotalInDoc.Add(WpsGlobals.MemoryDataKey, ls_BibNoRepeat.Count);
            }

            
            // The delegates let the generator resolve journal, city, country, degree-granting unit
            // and publisher names through the current server connection while formatting.
            ReferenceListGenerator newReferenceListGenerator = new ReferenceListGenerator(WpsButtonEventController.Connection.GetJournalName);
            newReferenceListGenerator.GetCityDelegate = new ReferenceListGenerator.GetCityHandler(WpsButtonEventController.Connection.GetCityEnName);
            newReferenceListGenerator.GetCountryDelegate = new ReferenceListGenerator.GetCountryHandler(WpsButtonEventController.Connection.GetCountryEnName);
            newReferenceListGenerator.GetGrantDrgreeUnitDelegate = new ReferenceListGenerator.GetGrantDrgreeUnitHandler(WpsButtonEventController.Connection.GetGrantDrgreeUnitEnName);
            newReferenceListGenerator.GetPublisherDelegate = new ReferenceListGenerator.GetPublisherHandler(WpsButtonEventController.Connection.GetPublisherEnName);

            // VirtualCache is static, so it is shared by every generator and must be set before
            // the RTFBuilder calls below read it.
            ReferenceListGenerator.VirtualCache = WpsGlobals.DictMemoryData[WpsGlobals.MemoryDataKey];  //缓存数据


            string proofreadText = string.Empty;
            WpsTools.DeleteReferenceField();

           
            //把域里面不需要的域删除。
            #region remove the fields which do not need to
            List<Word.Field> fields2 = WpsGlobals.Fields[WpsGlobals.MemoryDataKey];
            List<int> errordata = new List<int>();
            // Entries whose Code cannot be read are recorded by index and removed after the loop,
            // so one broken field does not stop the scan.
            for (int i = 0; i < fields2.Count; i++)
            {
                try
                {
                    if (fields2[i].Code.Text == "ADDIN EvleVo.Bib" || fields2[i].Code.Text == "ADDIN EvleVo.Proofread")
                    {
                        if (fields2[i] != null)
                        {
                            fields2.RemoveAt(i);
                        }

                    }
                }
                catch
                { errordata.Add(i); }
            }
            //以下部分移除读取出错的域
            Word.Field[]  fields3 = fields2.ToArray();
            // Removal goes by object taken from the snapshot array, not by index into the
            // shrinking list.
            foreach (var item in errordata)
            {
                fields2.Remove(fields3[item]);
            }
            #endregion

            var fields = WpsTools.SearchNFFields(WpsGlobals.Fields[WpsGlobals.MemoryDataKey], 0, 0);

            for (int k = 0; k < fields.Count(); k++)
            {
                var field = fields.ToList()[k];
                string fieldCode = field.Code.Text;
                // Only records flagged IsCreateFootNote for this exact field code contribute; the
                // query runs again on each Count and enumeration.
                IEnumerable<MemoryData> memDatas = ReferenceListGenerator.VirtualCache.Where(b => b.FieldCode == fieldCode && b.IsCreateFootNote);

                List<Bibliography> ls_bib = new List<Bibliography>();
                if (memDatas != null && memDatas.Count() > 0)
                {
                    foreach (MemoryData item in memDatas)
                    {
                        // SingleOrDefault expects at most one bibliography per id; an id absent
                        // from the unique list is skipped.
                        Bibliography bib = ls_BibNoRepeat.SingleOrDefault(b => b.BibliographyId == item.BibliographyID);
                        if (bib != null)
                        {
                            ls_bib.Add(bib);
                        }
                    }
                }

                // With no matching bibliographies an empty array is passed, and an empty result
                // leads to the footnote being removed below.
                string dispTextStr = newReferenceListGenerator.RTFBuilder(ls_bib.ToArray(), JournalStyle, null, false, false, ref proofreadText, JournalStyle.General.StyleName, memDatas,WpsGlobals.IsFootNote);
                if (!string.IsNullOrEmpty(dispTextStr))
                {
                    try { 
                        _FieldProcessor.SetTextToFootNote(dispTextStr, fieldCode);
                }
                    catch (Exception ex)
                    {
                        // A failure to write one footnote is printed and the loop continues with
                        // the next field.
                        Console.WriteLine(ex.Message);
                    }
                }
                else {
                    if (field.Result.Footnotes.Count > 0)
                    {
                        // Word collections are 1-based, so index 1 is the field's first footnote.
                        field.Result.Footnotes[1].Delete();
                    }
                }
                    
            }

            //跳转到域

            if (WpsGlobals.CurrentField.ContainsKey(WpsGlobals.MemoryDataKey))
            {
                // Afterwards the field that was current before the rebuild is selected again,
                // matched by its code text.
                string currentFieldCode = WpsGlobals.CurrentField[WpsGlobals.MemoryDataKey];
                Microsoft.Office.Interop.Word.Field lastField = fields.ToList().Find(f => f.Code.Text == currentFieldCode);
                if (lastField != null)
                {
                    lastField.Select();
                }
            }

        }

        public override bool WriteDataToNFField(bool isUseSuperScript, string memoryDataKey)
        {
            // Each field gets one update. If several records share a FieldID, only the first
            // record's ResultText is written: records for f1, f1, f2 give two updates.
            List<MemoryData> ls_MemData = WpsGlobals.DictMemoryData[memoryDataKey];
            Dictionary<Guid, string> dictRefList = new Dictionary<Guid, string>();
            for (int i = 0; i < ls_MemData.Count; i++)
            {
                if (!dictRefList.ContainsKey(ls_MemData[i].FieldID))
                {
                    dictRefList.Add(ls_MemData[i].FieldID, ls_MemData[i].ResultText);
                    //更新尾注中的信息
                    this._FieldProcessor.UpdateForFootNoteDispText(ls_MemData[i].FieldCode, dictRefList[ls_MemData[i].FieldID], isUseSuperScript);
                }
            }
            // Returns true whenever the loop finishes; exceptions from the processor propagate.
            return true;
        }

        public override bool GenerateInTextAuthorDispText(string str_DocName, Journal style, BibTableAccessor bibTableAccessor, bool isUseDoubleLanguage)
        {
            var formatInterface = new WpsBibliographiesFormat();
            // The lambda routes every generated author-year text into the field's footnote rather
            // than the field itself.
            return formatInterface.GenerateInTextAYDispText(str_DocName, style, bibTableAccessor, isUseDoubleLanguage, (fieldCode, dispText, isSuperScript) => {
                return _FieldProcessor.UpdateForFootNoteDispText(fieldCode, dispText, isSuperScript);
            });
            
        }
    }
}
