/*
 * Runs the WPS endnote workflow. The reference list is built as RTF and written into the field
 * whose code is "ADDIN EvleVo.Bib", and missing-data warnings go into the "ADDIN EvleVo.Proofread"
 * field. Each field is removed when there is nothing to put in it. In-text citations come from
 * either the code-order generator or the author-year generator, chosen by the journal style's
 * reference system. CreateaReferencesList indexes WpsGlobals.DictMemoryData by
 * WpsGlobals.MemoryDataKey without checking, so the cache for the current document must hold that
 * key before a rebuild.
 */
using System;
using System.Windows.Forms;
using EvleVo.KMS.Clients.Model;
using System.Collections.Generic;
using Ixririo.EvleVo.Model;
using Ixririo.EvleVo.Model.RefStyle;
using Word = Microsoft.Office.Interop.Word;
using Microsoft.Office.Interop.Word;
using EvleVo.KMS.Clients.Resources;
using MSApp = Microsoft.Office.Interop.Word.Application;
using System.Collections;
using Bibliography = EvleVo.KMS.Clients.Model.Bibliography;
using Journal = Ixririo.EvleVo.Model.RefStyle.Journal;
using Field = Microsoft.Office.Interop.Word.Field;

namespace EvleVo.KMS.Clients.OfficeAddin
{
    /// <summary>
    /// wps中处理文献引用过程的类
    /// </summary>
    public class WpsBibliographyManage : WpsBibliographyManageAbstract
    {
        public override void CreateaReferencesList(List<MemoryData> cache, List<Bibliography> bibliographies, Journal journalStyle, WpsStyle wordStyle)
        {
            ProofReadStyleSetting SettingClass = Connection.GetProofReadSetting();
            //需要对特殊名词进行高亮处理
            if (ReferenceListGenerator.properNounHashtable == null)
            {
                Hashtable hash = new Hashtable();
                ProperNoun[] ProperNouns = WpsButtonEventController.Connection.GetProperNounList();
                foreach (ProperNoun pn in ProperNouns)
                {
                    if (pn.IsConfirmation == false)
                    {
                        if (hash.ContainsKey(pn.ProperNounName.ToLower()) == false)
                        {
                            hash.Add(pn.ProperNounName.ToLower(), pn.ProperNounName);
                        }
                    }
                }
                ReferenceListGenerator.properNounHashtable = hash;
            }
            // The delegates let the generator look up English names for cities, countries,
            // degree-granting units and publishers, and check abbreviations, all through the same
            // connection.
            ReferenceListGenerator ch = new ReferenceListGenerator(WpsButtonEventController.Connection.GetJournalName);
            ch.GetCityDelegate = new ReferenceListGenerator.GetCityHandler(WpsButtonEventController.Connection.GetCityEnName);
            ch.GetCountryDelegate = new ReferenceListGenerator.GetCountryHandler(WpsButtonEventController.Connection.GetCountryEnName);
            ch.GetGrantDrgreeUnitDelegate = new ReferenceListGenerator.GetGrantDrgreeUnitHandler(WpsButtonEventController.Connection.GetGrantDrgreeUnitEnName);
            ch.GetPublisherDelegate = new ReferenceListGenerator.GetPublisherHandler(WpsButtonEventController.Connection.GetPublisherEnName);
            ch.IsFindAbbr = new IsFindAbbrHandler(WpsButtonEventController.Connection.IsFindAbbr);
            // The generator's static VirtualCache is set from the global cache for the current
            // key, not from the cache argument. If the key is missing, this line throws before any
            // field is touched.
            ReferenceListGenerator.VirtualCache = WpsGlobals.DictMemoryData[WpsGlobals.MemoryDataKey];
            string missing = string.Empty;
            //获取转换后的文献字符串
            string bibString = ch.RTFBuilder(bibliographies.ToArray(), journalStyle, SettingClass, true, wordStyle.UsingStyle.IsUseMissingWarn, ref missing, journalStyle.General.StyleName);
            if (!string.IsNullOrEmpty(bibString))
            {
                // In RTF, \v marks hidden text and \* marks an ignorable destination. Rewriting
                // the bookmark start and end groups this way turns the generated hidden-text
                // bookmarks into ignorable destination groups.
                bibString = bibString.Replace("{\\v\\bkmkstart", "{\\*\\bkmkstart").Replace("{\\v\\bkmkend", "{\\*\\bkmkend");
                OfficeRegionProcess.SetTextToNFRefField(bibString, "ADDIN EvleVo.Bib");
            }
            else
            {
                // If the generator returns nothing, the region is cleared first. Then the last
                // field still carrying the bibliography code is deleted, so the field itself does
                // not remain.
                OfficeRegionProcess.Delete("ADDIN EvleVo.Bib");
                List<Field> fields = OfficeRegionProcess.GetFieldsByCode("ADDIN EvleVo.Bib");
                if (fields.Count > 0)
                {
                    fields[fields.Count - 1].Delete();
                }
            }
            // Warnings are written only when the style turns on missing-data warnings and the
            // generator reported something in missing. Otherwise the proofreading field is cleared
            // and removed in the same way as the bibliography field.
            if (wordStyle.UsingStyle.IsUseMissingWarn && !string.IsNullOrEmpty(missing))
            {
                OfficeRegionProcess.SetTextToNFRefField(missing, "ADDIN EvleVo.Proofread");
            }
            else
            {
                OfficeRegionProcess.Delete("ADDIN EvleVo.Proofread");
                List<Field> fields = OfficeRegionProcess.GetFieldsByCode("ADDIN EvleVo.Proofread");
                if (fields.Count > 0)
                {
                    fields[fields.Count - 1].Delete();
                }
            }
        }

        public override AbstractWpsUpdateBibliography GetUpdateBibliographyInstance()
        {
            return new WpsFieldShowDataTreat();
        }

        public override void DeleteField()
        {
            DeleteReferenceField();
        }

        /// <summary>
        /// Only CodeOrder and AuthorYear produce citation text. For any other reference system,
        /// fieldData is left unchanged. _dict_Computed is passed only to the code-order generator.
        /// </summary>
        public override void CreateInnerReference(FieldData fieldData, List<Bibliography> bibliographies, Journal journalStyle, Dictionary<Guid, string> _dict_Computed = null)
        {
            ReferenceSystem refSystem = journalStyle.General.RefSystem;
            var wpsFactory = new WpsInnerReferenceEndNoteFactory();
            //编码制
            if (refSystem == ReferenceSystem.CodeOrder)
            {
                //编码制内部域
                wpsFactory.GetInnerReferenceCodeInstance().CreateInnerReferenceCode(fieldData, bibliographies, journalStyle, _dict_Computed);
            }
            if (refSystem == ReferenceSystem.AuthorYear)
            {
                //著者出版年系统
                wpsFactory.GetInnerReferenceAuthorYearInstance().CreateInnerReferenceAuthorYear(fieldData, bibliographies, journalStyle);
            }
        }

        /// <summary>
        /// A new WpsMemoryDataManage is created on every call, and isSync is passed straight
        /// through to it.
        /// </summary>
        public override bool ReadAllField(bool isSync = false)
        {
            var memoryDataManage = new WpsMemoryDataManage();
            return memoryDataManage.ReadAllField(isSync);
        }
    }
}
