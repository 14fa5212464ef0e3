/*
 * Builds and refreshes the reference list in the Word document through two fields, "ADDIN
 * EvleVo.Bib" for the formatted list and "ADDIN EvleVo.Proofread" for missing-information
 * warnings. CreateaReferencesList first fills a shared proper-noun table once and wires remote
 * lookups into a ReferenceListGenerator. It then renders RTF and writes it into the list field, or
 * removes that field when nothing is produced. Inline citations are routed by the style's
 * reference system to a factory-made builder. Field reading and update handling are handed to
 * MemoryDataManage and FieldShowDataTreat.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using EvleVo.KMS.Clients;
using EvleVo.KMS.Clients.Model;
using Ixririo.EvleVo.Model.RefStyle;
using Microsoft.Office.Interop.Word;
using System.Xml.Serialization;
namespace EvleVo.KMS.Clients.OfficeAddin
{
    /// <summary>
    /// 文献管理类
    /// </summary>
    public class BibliographyManage : AbstractBibliographyManage
    {
        #region 生成参考文献列表

        /// <summary>
        /// 生成参考文献列表
        /// </summary>
        /// <param name="cache">已经引用的文献缓存</param>
        /// <param name="bibliographies">文献集合</param>
        /// <param name="journalStyle">文献样式</param>
        public override void CreateaReferencesList(List<MemoryData> cache, List<Bibliography> bibliographies, Journal journalStyle, WordStyle wordStyle)
        {
            //变种文件
            ProofReadStyleSetting variantStyleSetting = Connection.GetProofReadSetting();

            //返回专有名词。
            if (ReferenceListGenerator.properNounHashtable == null)
            {
                // The table is static on ReferenceListGenerator, so it is built only on the first
                // call and reused afterwards. Keys are lower-cased names and values keep the
                // original spelling. Confirmed nouns are skipped, and the first spelling wins, so
                // "DNA" then "dna" store one entry, "dna" mapped to "DNA".
                Hashtable hashtable = new Hashtable();

                ProperNoun[] proplist = ButtonEventController.Connection.GetProperNounList();

                foreach (ProperNoun noun in proplist)
                {
                    if (!noun.IsConfirmation && !hashtable.ContainsKey(noun.ProperNounName.ToLower()))
                    {
                        hashtable.Add(noun.ProperNounName.ToLower(), noun.ProperNounName);
                    }
                }
                ReferenceListGenerator.properNounHashtable = hashtable;
            }

            //拼装参考文献列表RTF文本。
            ReferenceListGenerator createReferenceList = new ReferenceListGenerator(ButtonEventController.Connection.GetJournalName);
            // These delegates let the generator ask the main program, over the remoting client,
            // for English names of cities, countries, degree-granting units and publishers, and
            // whether a journal abbreviation exists.
            createReferenceList.GetCityDelegate = ButtonEventController.Connection.GetCityEnName;
            createReferenceList.GetCountryDelegate = ButtonEventController.Connection.GetCountryEnName;
            createReferenceList.GetGrantDrgreeUnitDelegate = ButtonEventController.Connection.GetGrantDrgreeUnitEnName;
            createReferenceList.GetPublisherDelegate = ButtonEventController.Connection.GetPublisherEnName;
            createReferenceList.IsFindAbbr = ButtonEventController.Connection.IsFindAbbr;
            // VirtualCache is static, so every generator instance sees the memory data stored
            // under Globals.MemoryDataKey.
            ReferenceListGenerator.VirtualCache = Globals.DictMemoryData[Globals.MemoryDataKey];
            string missingInfos = string.Empty;
                // missingInfos is passed by ref and collects the warnings the builder reports; it
                // is only consumed below when the missing-warning option is on.
                string rtfReferenceList = createReferenceList.RTFBuilder(bibliographies.ToArray(), journalStyle, variantStyleSetting, true, wordStyle.UsingStyle.IsUseMissingWarn, ref missingInfos, journalStyle.General.StyleName, null, false);

            //生成参考文献列表。
            if (!string.IsNullOrEmpty(rtfReferenceList))
            {
                // A non-empty result replaces the text of the reference-list field.
                OfficeRegionProcess.SetTextToNFRefField(rtfReferenceList, "ADDIN EvleVo.Bib");
            }
            else
            {
                //删除域
                OfficeRegionProcess.Delete("ADDIN EvleVo.Bib");
                //删除整个域
                List<Field> fields = OfficeRegionProcess.GetFieldsByCode("ADDIN EvleVo.Bib");
                // After the field's content is removed, only the last field with this code is
                // deleted; earlier duplicates stay.
                if (fields.Count > 0)
                {
                    fields[fields.Count - 1].Delete();
                }
            }
            // The warning field is filled only when warnings are enabled and text was produced;
            // otherwise it is cleared and removed in the same way as the list field.
            if (wordStyle.UsingStyle.IsUseMissingWarn && !string.IsNullOrEmpty(missingInfos))
            {
                OfficeRegionProcess.SetTextToNFRefField(missingInfos, "ADDIN EvleVo.Proofread");
            }
            else
            {
                //删除域
                OfficeRegionProcess.Delete("ADDIN EvleVo.Proofread");
                //删除整个域
                List<Field> fields = OfficeRegionProcess.GetFieldsByCode("ADDIN EvleVo.Proofread");
                if (fields.Count > 0)
                {
                    fields[fields.Count - 1].Delete();
                }
            }
            
        }     
        #endregion

        #region 获取更新题录的实例
        /// <summary>
        /// 获取更新题录的实例
        /// </summary>
        /// <returns></returns>
        public override AbstractUpdateBibliography GetUpdateBibliographyInstance()
        {
            // A new FieldShowDataTreat is created on each call.
            return new FieldShowDataTreat();
        }
        #endregion

        #region 删除无用域
        /// <summary>
        /// 删除无用域
        /// </summary>
        public override void DeleteField()
        {
            // Delegates to the inherited DeleteReferenceField.
            DeleteReferenceField(); 
        }
        #endregion

        #region 插入内部引证
        /// <summary>
        /// 插入内部引证
        /// </summary>
        /// <param name="fieldData">域实体</param>
        /// <param name="bibliographies">文献实体集合</param>
        /// <param name="journalStyle">期刊样式</param>
        public override void CreateInnerReference(FieldData fieldData, List<Bibliography> bibliographies, Journal journalStyle, Dictionary<Guid, string> _dict_Computed = null)
        {
            // Only DocumentCode and AuthorYears produce a citation; any other reference system
            // leaves the field unchanged, and _dict_Computed reaches only the numbered-code
            // builder.
            ReferenceSystem refSystem = journalStyle.General.RefSystem;
            InnerReferenceEndNoteFactory factory = new InnerReferenceEndNoteFactory();
            if (refSystem == ReferenceSystem.DocumentCode)
            {
                factory.GetInnerReferenceCodeInstance().CreateInnerReferenceCode(fieldData, bibliographies, journalStyle, _dict_Computed);
            }
            if (refSystem == ReferenceSystem.AuthorYears)
            {
                factory.GetInnerReferenceAuthorYearInstance().CreateInnerReferenceAuthorYear(fieldData, bibliographies, journalStyle);
            }
        }
        #endregion

        #region 读取域数据
        /// <summary>
        /// 读取域数据
        /// </summary>
        /// <returns></returns>
        public override bool ReadAllField(bool isSync = false)
        {
            // A fresh MemoryDataManage performs the read, and its success flag is returned
            // unchanged.
            MemoryDataManage manage = new MemoryDataManage();
            return manage.ReadAllField(isSync);
        }
        #endregion
    }
}
