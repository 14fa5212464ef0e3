/*
 * Produces footnote-style citations in Word: for each citation field it formats that field's
 * bibliographies into RTF and writes the result into the field's footnote. CreateaReferencesList
 * depends on shared Globals state keyed by MemoryDataKey: the cached field list, memory data,
 * current field, cursor position and partial-update flag. It restores the saved cursor when it is
 * done. Inner references are dispatched by the journal's reference system to a footnote factory,
 * while reading fields and removing footnotes are handled by separate members.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using EvleVo.KMS.Clients.Model;
using Ixririo.EvleVo.Model;
using Ixririo.EvleVo.Model.RefStyle;
using Microsoft.Office.Interop.Word;
using System;
using Bibliography = EvleVo.KMS.Clients.Model.Bibliography;
using Journal = Ixririo.EvleVo.Model.RefStyle.Journal;
using Field = Microsoft.Office.Interop.Word.Field;

namespace EvleVo.KMS.Clients.OfficeAddin
{
    public class FootNoteBibliographyManage : AbstractBibliographyManage
    {
        public override AbstractUpdateBibliography GetUpdateBibliographyInstance()
        {
            return new FieldShowDataTreatFootNote();
        }

        public override void CreateaReferencesList(List<MemoryData> cache, List<Bibliography> bibliographies, Journal journalStyle, WordStyle wordStyle)
        {
            // The proper-noun table is static and built only once. It maps each lowercased name
            // not marked as confirmed to its original spelling, and the first name wins when two
            // differ only in case.
            if (ReferenceListGenerator.properNounHashtable == null)
            {
                Hashtable table = new Hashtable();
                ProperNoun[] proper_noun_tables = ButtonEventController.Connection.GetProperNounList();
                foreach (ProperNoun noun in proper_noun_tables)
                {
                    if ((!noun.IsConfirmation) && (!table.ContainsKey(noun.ProperNounName.ToLower())))
                    {
                        table.Add(noun.ProperNounName.ToLower(), noun.ProperNounName);
                    }
                }
                ReferenceListGenerator.properNounHashtable = table;
            }


            // The generator resolves journal names, cities, countries, degree-granting units,
            // publishers and abbreviations through the server connection while formatting.
            ReferenceListGenerator _listGenerator = new ReferenceListGenerator
                                                                                                       (   
                                                                                                           new GetJournalNameHandler(ButtonEventController.Connection.GetJournalName)
                                                                                                       );
            _listGenerator.GetCityDelegate = new ReferenceListGenerator.GetCityHandler(ButtonEventController.Connection.GetCityEnName);
            _listGenerator.GetCountryDelegate = new ReferenceListGenerator.GetCountryHandler(ButtonEventController.Connection.GetCountryEnName);
            _listGenerator.GetGrantDrgreeUnitDelegate = new ReferenceListGenerator.GetGrantDrgreeUnitHandler(ButtonEventController.Connection.GetGrantDrgreeUnitEnName);
            _listGenerator.GetPublisherDelegate = new ReferenceListGenerator.GetPublisherHandler(ButtonEventController.Connection.GetPublisherEnName);
            _listGenerator.IsFindAbbr = new IsFindAbbrHandler(ButtonEventController.Connection.IsFindAbbr);
            //当算法将期刊引用格式化处理时，需要用到当期全文字符预览区替换虚拟缓存
            ReferenceListGenerator.VirtualCache = Globals.DictMemoryData[Globals.MemoryDataKey];

            string messageSTR = string.Empty;
            DeleteReferenceField();//清空参考文献域内的字符，避免重复生成字符串
            List<int> indexToBeRemoved = new List<int>();
            List<Field> Fields = Globals.Fields[Globals.MemoryDataKey];
            // Removes bibliography-list and proofread fields from the cached list so that only
            // citation fields are processed below. A field whose Code cannot be read throws; its
            // index is recorded and removed afterwards through a snapshot, so removing by
            // reference does not disturb positions in the list.
            for (int f = 0; f < Fields.Count; f++)
            {
                try
                {
                    if (Fields[f].Code.Text == "ADDIN EvleVo.Bib" || Fields[f].Code.Text == "ADDIN EvleVo.Proofread")
                    {
                        if (Fields[f] != null)
                            Fields.RemoveAt(f);
                    }
                }
                catch
                {
                    indexToBeRemoved.Add(f);
                }
            }
            Field[] fields_before = Fields.ToArray();
            foreach (int i in indexToBeRemoved)
                Fields.Remove(fields_before[i]);

            var coll_bibs = WordTools.SearchNFFields(Globals.Fields[Globals.MemoryDataKey], 0, 0);
            // In a partial update only the field whose code matches Globals.CurrentField is
            // rebuilt; otherwise every citation field is rebuilt.
            if (Globals.IsFootNoteStartPartialUpdate.ContainsKey(Globals.MemoryDataKey) && Globals.IsFootNoteStartPartialUpdate[Globals.MemoryDataKey])
            {

                string fieldCode = Globals.CurrentField[Globals.MemoryDataKey];
                coll_bibs = coll_bibs.Where(f => f.Code.Text == fieldCode);
            }
            int[] position = Globals.CurrentCursor[Globals.MemoryDataKey];
            for (int i = 0; i < coll_bibs.Count(); i++)
            {
                #region 生成脚注
                Field fd = coll_bibs.ToList()[i];
                string fieldCode = fd.Code.Text;
                // Only memory entries flagged IsCreateFootNote contribute. SingleOrDefault below
                // throws if two bibliographies share an id, and ids with no matching bibliography
                // are skipped.
                IEnumerable<MemoryData> mds = cache.Where(b => b.FieldCode == fieldCode && b.IsCreateFootNote);

                List<Bibliography> fieldBibs = new List<Bibliography>();
                if (mds != null)
                {
                    foreach (MemoryData item in mds)
                    {
                        Bibliography bib = bibliographies.SingleOrDefault(b => b.BibliographyId == item.BibliographyID);
                        if (bib != null)
                            fieldBibs.Add(bib);
                    }
                }
                string resultString = _listGenerator.RTFBuilder(fieldBibs.ToArray(), journalStyle, null, false, false, ref messageSTR, journalStyle.General.StyleName, mds, Globals.IsFootNote);
                // An empty result means the field has nothing left to show, so its existing first
                // footnote, if any, is removed; Word collections are 1-based.
                if (!string.IsNullOrEmpty(resultString))
                {
                    try
                    {
                        OfficeRegionProcess.SetTextToFootNote(resultString, fieldCode);
                    }
                    catch (Exception ex)
                    {
                        // A failure writing one footnote is only logged to the console, and the
                        // loop moves on to the next field.
                        Console.WriteLine(ex.Message);
                    }
                }
                else
                {
                    if (fd.Result.Footnotes.Count > 0)
                        fd.Result.Footnotes[1].Delete();
                }
                #endregion
            }
            WordTools.ResetCursor(position);
        }

        public override void DeleteField()
        {
            // Deletes from the last footnote down because the collection is 1-based and renumbers
            // after each delete; counting upward would skip entries.
            for (int i = Globals.ActiveDocument.Footnotes.Count; i >= 1; i--)
            {
                Globals.ActiveDocument.Footnotes[i].Delete();
            }
        }


        /// <summary>
        /// 生成对意引文
        /// </summary>
        public override void CreateInnerReference(FieldData fieldData, List<Bibliography> bibliographies, Journal journalStyle, Dictionary<Guid, string> _dict_Computed = null)
        {
            ReferenceSystem style = journalStyle.General.RefSystem;
            InnerReferenceFootNoteFactory factory = new InnerReferenceFootNoteFactory();
            // Any reference system other than CodeOrder or AuthorYear creates nothing, and
            // _dict_Computed is passed only to the coded-order path.
            if (style == ReferenceSystem.CodeOrder)
            {
                factory.GetInnerReferenceCodeInstance().CreateInnerReferenceCode(fieldData, bibliographies, journalStyle, _dict_Computed);

            }
            if (style == ReferenceSystem.AuthorYear)
            {
                factory.GetInnerReferenceAuthorYearInstance().CreateInnerReferenceAuthorYear(fieldData, bibliographies, journalStyle);
            }
        }
        /// <summary>
        /// 读取所有域内数据
        /// </summary>
        public override bool ReadAllField(bool isSync = false)
        {
            // Reading is delegated to FootNoteMemoryDataManage, and its returned flag is passed
            // back unchanged.
            FootNoteMemoryDataManage memoryManage = new FootNoteMemoryDataManage();
            return memoryManage.ReadAllField(isSync);
        }
    }
}
;
