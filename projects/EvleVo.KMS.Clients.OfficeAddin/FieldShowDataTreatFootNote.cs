/*
 * Implements footnote-mode citations, in which in-text field text and each citation field's
 * formatted reference are written into that field's footnote. WriteRefListTo works from the
 * Globals caches keyed by Globals.MemoryDataKey. It counts unique bibliographies and hands the
 * memory records to ReferenceListGenerator through its static VirtualCache. It then removes the
 * old reference-list and proofread fields, rebuilds every EvleVo field's footnote and reselects
 * the field the cursor was in. WriteDataToNFField and GenerateInTextAuthorDispText both send their
 * text through _FieldProcessor.UpdateForFootNoteDispText.
 */
using Word = Microsoft.Office.Interop.Word;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;

using EvleVo.KMS.Clients.Model;
using Ixririo.EvleVo.Model;
using EvleVo.KMS.Clients;
using Bibliography = EvleVo.KMS.Clients.Model.Bibliography;


namespace EvleVo.KMS.Clients.OfficeAddin
{
    /// <summary>
    /// 操作域中显示数据，对脚注的情况进行的处理类
    /// </summary>
    public class FieldShowDataTreatFootNote : AbstractUpdateBibliography
    {
        /// <summary>
        /// 写参考文献数据到标题域中
        /// </summary>
        /// <param name="fullformat"></param>
        /// <param name="JournalStyle"></param>
        public override void WriteRefListTo(bool fullformat, Ixririo.EvleVo.Model.RefStyle.Journal JournalStyle, BibTableAccessor bibTableAccessor, string memoryDataKey, MemoryDataProcessor memoryDataprocessor, bool isAlarm)
        {
            List<Bibliography> ls_Bibs = new List<Bibliography>();
            ls_Bibs = BibliographyExtension.GetUniqueBibliographies(Globals.BibTableAccessor._dictBibs[Globals.MemoryDataKey]);
            // Stores the unique count per document key, overwriting any earlier value.
            if (Globals.BibTotalInDoc.ContainsKey(Globals.MemoryDataKey))
            {
                Globals.BibTotalInDoc[Globals.MemoryDataKey] = ls_Bibs.Count;
            }
            else
            {
                Globals.BibTotalInDoc.Add(Globals.MemoryDataKey, ls_Bibs.Count);
            }

            //调用格式化对象
            ReferenceListGenerator rlg = new ReferenceListGenerator(ButtonEventController.Connection.GetJournalName);
            rlg.GetCityDelegate = ButtonEventController.Connection.GetCityEnName;
            rlg.GetCountryDelegate = ButtonEventController.Connection.GetCountryEnName;
            rlg.GetGrantDrgreeUnitDelegate = ButtonEventController.Connection.GetGrantDrgreeUnitEnName;
            rlg.GetPublisherDelegate = ButtonEventController.Connection.GetPublisherEnName;

            // Static, so the records set here are visible to every ReferenceListGenerator until
            // replaced; the per-field query below also reads from it.
            ReferenceListGenerator.VirtualCache = Globals.DictMemoryData[Globals.MemoryDataKey];

            string proofRead = string.Empty;
            // Removes the old reference-list and proofread title fields from the document; the
            // loop below then drops them from the cached field list.
            WordTools.DeleteReferenceField();
            List<int> l_IndexRemove = new List<int>();
            List<Microsoft.Office.Interop.Word.Field> ls = Globals.Fields[Globals.MemoryDataKey];

            for (int i = 0; i < ls.Count; i++)
            {
                try
                {
                    if (ls[i].Code.Text == "ADDIN EvleVo.Bib" || ls[i].Code.Text == "ADDIN EvleVo.Proofread")
                    {
                        if (ls[i] != null)
                        {
                            ls.RemoveAt(i);
                        }
                    }
                }
                catch
                {
                    // A field whose Code can no longer be read throws here. Its index is noted and
                    // the entry is removed after the loop, by object reference, through the
                    // snapshot array.
                    l_IndexRemove.Add(i);
                }
            }

            Microsoft.Office.Interop.Word.Field[] arr_Field = ls.ToArray();
            foreach (int removeIndex in l_IndexRemove)
            {
                ls.Remove(arr_Field[removeIndex]);
            }

            // A deferred query: each Count() and ToList() in the loop reruns the EvleVo-field
            // filter over the cached list.
            IEnumerable<Microsoft.Office.Interop.Word.Field> nffields = WordTools.SearchNFFields(Globals.Fields[Globals.MemoryDataKey]);
            for (int i = 0; i < nffields.Count(); i++)
            {
                Word.Field field = nffields.ToList()[i];
                string fieldCode = field.Code.Text;
                // Only this field's records flagged IsCreateFootNote contribute. Each is matched
                // to a bibliography by id, and SingleOrDefault throws if two bibliographies share
                // that id.
                IEnumerable<MemoryData> mdata = ReferenceListGenerator.VirtualCache.Where(b => b.FieldCode == fieldCode && b.IsCreateFootNote);
                List<Bibliography> bibInField = new List<Bibliography>();
                if (mdata != null)
                {
                    foreach (MemoryData item in mdata)
                    {
                        Bibliography itemBib = ls_Bibs.SingleOrDefault(b => b.BibliographyId == item.BibliographyID);
                        if (itemBib != null)
                        {
                            bibInField.Add(itemBib);
                        }
                    }
                }
                string dispText = rlg.RTFBuilder(bibInField.ToArray(), JournalStyle, null, false, false, ref proofRead, JournalStyle.General.StyleName
                    , mdata, Globals.IsFootNote);

                // Non-empty text is written into the field's footnote, and a failure is printed to
                // the console so the remaining fields are still processed. Empty text removes the
                // field's existing footnote; Word's collections are 1-based.
                if (!string.IsNullOrEmpty(dispText))
                {
                    try
                    {
                        this._FieldProcessor.SetTextToFootNote(dispText, fieldCode);
                    }
                    catch (System.Exception ex)
                    {
                        System.Console.WriteLine(ex.Message);
                    }
                }
                else if (field.Result.Footnotes.Count > 0)
                {
                    field.Result.Footnotes[1].Delete();
                }
            }

            //如果当前光标点的field 不为空，设置文档光标到域的界面中，避免格式化后光标跳转到文档开始
            if (Globals.CurrentField.ContainsKey(Globals.MemoryDataKey))
            {
                string currentFieldCode = Globals.CurrentField[Globals.MemoryDataKey];
                // Matched by field code text. If no EvleVo field has that code, the selection
                // stays where formatting left it.
                Microsoft.Office.Interop.Word.Field currentField = nffields.ToList().Find((Microsoft.Office.Interop.Word.Field f) => { return f.Code.Text == currentFieldCode; });
                if (currentField != null)
                {
                    currentField.Select();
                }
            }
        }

        /// <summary>
        /// Writes one text per field: records are keyed by FieldID and the first record's
        /// ResultText wins. Records with FieldIDs A, A, B give two updates, with A using its first
        /// record's text. Always returns true.
        /// </summary>
        public override bool WriteDataToNFField(bool isUseSuperScript, string memoryDataKey)
        {
            List<MemoryData> listMemoryData = Globals.DictMemoryData[memoryDataKey];
            Dictionary<System.Guid, string> dicShowText = new Dictionary<System.Guid, string>();//key: FieldID;value:showtext
            for (int i = 0; i < listMemoryData.Count; i++)
            {
                if (!dicShowText.ContainsKey(listMemoryData[i].FieldID))
                {
                    dicShowText.Add(listMemoryData[i].FieldID, listMemoryData[i].ResultText);
                    this._FieldProcessor.UpdateForFootNoteDispText(listMemoryData[i].FieldCode, dicShowText[listMemoryData[i].FieldID], isUseSuperScript);
                }
            }

            return true;
        }

        public override bool GenerateInTextAuthorDispText(string str_DocName, Ixririo.EvleVo.Model.RefStyle.Journal style, BibTableAccessor bibTableAccessor, bool isUseDoubleLanguage)
        {
            // Generates the text the same way as the base version, but writes each field's text
            // through the footnote-specific update and passes the superscript flag along.
            return new BibliographiesFormat().GenerateInTextAYDispText(str_DocName, style, bibTableAccessor,isUseDoubleLanguage, (fieldCode, dispText, isSuperScript) =>
            {
                return this._FieldProcessor.UpdateForFootNoteDispText(fieldCode, dispText, isSuperScript);
            });
        }
    }
}
