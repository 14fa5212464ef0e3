/*
 * WPS subclass of AbstractWpsUpdateBibliography that writes computed results into the active
 * document. WriteRefListTo takes the current document's bibliographies and removes duplicates,
 * then records their count and builds the reference list as RTF with ReferenceListGenerator, using
 * connection lookups and the document's memory data. It puts that RTF into the "ADDIN EvleVo.Bib"
 * field, then either writes proofreading text into the Proofread field or removes that field.
 * WriteDataToNFField writes each citation field's display text once per FieldID.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Word = Microsoft.Office.Interop.Word;
using Ixririo.EvleVo.Model.RefStyle;
using Ixririo.EvleVo.Model;
using EvleVo.KMS.Clients.Model;
using Journal = Ixririo.EvleVo.Model.RefStyle.Journal;


namespace EvleVo.KMS.Clients.OfficeAddin
{
    public class WpsFieldShowDataTreat : AbstractWpsUpdateBibliography
    {
        #region —— AbstractWordUpdateBibliography 实现

        /// <summary>
        /// Wps特定的写入参考文献列表到文档中的方法
        /// </summary>
        /// <param name="fullFormat">文献引用格式设置</param>
        /// <param name="bibTableAccessor">词典内存数据加载访问类</param>
        /// <param name="memoryDataProcessor">参照文献域手动输入Bookmark操作类</param>
        /// <param name="memoryDataKey">文档内存数据集合Key</param>
        public override void WriteRefListTo(bool fullFormat, Journal journal, BibTableAccessor bibTableAccessor, string memoryDataKey,
            WpsMemoryDataProcessor memoryDataProcessor, bool isAlarm)
        {
            List<Model.Bibliography> bibliographies = new List<Model.Bibliography>();
            // Reads WpsGlobals directly under MemoryDataKey; a missing entry throws
            // KeyNotFoundException, so DocumentChange must already have created the key.
            bibliographies = WpsBibliographyExtension.GetUniqueBibliographies(WpsGlobals.BibTableAccessor._dictBibs[WpsGlobals.MemoryDataKey]);
            if (WpsGlobals.BibTotalInDoc.ContainsKey(WpsGlobals.MemoryDataKey))
                WpsGlobals.BibTotalInDoc[WpsGlobals.MemoryDataKey] = bibliographies.Count;//记录文档中文献的数量
            else
                WpsGlobals.BibTotalInDoc.Add(WpsGlobals.MemoryDataKey, bibliographies.Count);

            Ixririo.EvleVo.Model.RefStyle.ProofReadStyleSetting _FootNoteEditPaperCheckStyleSetting = null; //【校对样式】
            try
            {
                // If loading the proofreading setting fails, the setting stays null, the error is
                // logged, and null is passed on to RTFBuilder.
                _FootNoteEditPaperCheckStyleSetting = ButtonEventController.Connection.GetProofReadSetting();
            }
            catch
            {
                EventLogProcess.Write("应用样式出错！");
            }

            //获取参考文献列表
            ReferenceListGenerator _refListGenerator = new ReferenceListGenerator(
                ButtonEventController.Connection.GetJournalName);

            _refListGenerator.GetCityDelegate = ButtonEventController.Connection.GetCityEnName;
            _refListGenerator.GetCountryDelegate = ButtonEventController.Connection.GetCountryEnName;
            _refListGenerator.GetGrantDrgreeUnitDelegate = ButtonEventController.Connection.GetGrantDrgreeUnitEnName;
            _refListGenerator.GetPublisherDelegate = ButtonEventController.Connection.GetPublisherEnName;

            // 将文档内存数据传递到参考文献生成器中
            ReferenceListGenerator.VirtualCache = WpsGlobals.DictMemoryData[WpsGlobals.MemoryDataKey];
            string proofReadString = string.Empty;
            //将n个Bibliography对象生成列表
            string refListText = _refListGenerator.RTFBuilder(bibliographies.ToArray(), journal, _FootNoteEditPaperCheckStyleSetting, true, isAlarm, ref proofReadString,
                journal.General.StyleName, null, false);

            // Rewrites each group that opens with the hidden-text control before bkmkstart or
            // bkmkend so that it opens with the \* destination marker instead.
            refListText = refListText.Replace("{\\v\\bkmkstart", "{\\*\\bkmkstart").Replace("{\\v\\bkmkend", "{\\*\\bkmkend");//暂时用来去掉书签
            _FieldProcessor.SetTextToNFRefField(refListText, "ADDIN EvleVo.Bib");

            // Proofreading text is written only when alarming is on and RTFBuilder produced some;
            // otherwise the Proofread field is removed.
            if (isAlarm && !string.IsNullOrEmpty(proofReadString))
            {
                _FieldProcessor.SetTextToNFRefField(proofReadString, "ADDIN EvleVo.Proofread");
            }
            else
            {
                _FieldProcessor.Delete("ADDIN EvleVo.Proofread");

                Word.Field proofreadField = null;
                // Word field collections are 1-based. The loop runs from Count down to 1 without
                // breaking, so the field kept is the matching one with the lowest index, that is,
                // the first in document order.
                for (int i = WpsGlobals.WordApplication.ActiveDocument.Fields.Count; i > 0; i--)
                {
                    if (WpsGlobals.WordApplication.ActiveDocument.Fields[i].Type == Word.WdFieldType.wdFieldAddin
                        && WpsGlobals.WordApplication.ActiveDocument.Fields[i].Code.Text.Contains("ADDIN EvleVo.Proofread"))
                    {
                        proofreadField = WpsGlobals.WordApplication.ActiveDocument.Fields[i];
                    }
                }

                //根据是否校验进行文档的删除
                if (proofreadField != null)
                {
                    proofreadField.Delete();
                }
            }
        }

        //在本类中添加的脚注数据处理过程，部分重排和全部重排调用
        public override bool WriteDataToNFField(bool isSuperScript, string memroyDataKey)
        {
            // Throws KeyNotFoundException if the key has no memory data.
            List<MemoryData> _sorted_mds = WpsGlobals.DictMemoryData[memroyDataKey];

            Dictionary<Guid, string> dict_computed = new Dictionary<Guid, string>();
            for (int i = 0; i < _sorted_mds.Count; i++)
            {
                // Only the first entry per FieldID is written, so list order decides which text a
                // field shows. Example: entries (field1,"[1]"), (field1,"[2]"), (field2,"[3]")
                // give field1 "[1]" and field2 "[3]".
                if (!dict_computed.ContainsKey(_sorted_mds[i].FieldID))
                {
                    dict_computed.Add(_sorted_mds[i].FieldID, _sorted_mds[i].ResultText);

                    //参照计数
                    _FieldProcessor.UpdateForDispText(_sorted_mds[i].FieldCode, dict_computed[_sorted_mds[i].FieldID], isSuperScript);
                }
            }

            // Always returns true; any failure inside surfaces as an exception instead.
            return true;
        }

        #endregion
    }
}
