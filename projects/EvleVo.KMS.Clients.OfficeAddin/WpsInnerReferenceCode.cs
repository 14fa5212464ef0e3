/*
 * Places coded-order citations for WPS documents, choosing between a full rebuild and an
 * incremental update of one field. Both paths work on the shared memory-data list in WpsGlobals
 * under MemoryDataKey. The full path rereads every field, recomputes the numbering and rewrites
 * all field texts. The incremental path adds entries for the given bibliographies and rewrites
 * only this field's display text.
 */
using System.Collections.Generic;
using EvleVo.KMS.Clients.Model;
using Ixririo.EvleVo.Model.RefStyle;
using Ixririo.EvleVo.Model;
using System.Linq;
using System;
using Bibliography = EvleVo.KMS.Clients.Model.Bibliography;
using Journal = Ixririo.EvleVo.Model.RefStyle.Journal;

namespace EvleVo.KMS.Clients.OfficeAddin
{
    /// <summary>
    /// 编码制算法
    /// </summary>
    public class WpsInnerReferenceCode : IInnerReferenceCode
    {
        /// <summary>
        /// 创建编码制引用
        /// </summary>
        /// <param name="fieldData">APPDATA</param>
        /// <param name="bibliographies">所有参考文献信息</param>
        /// <param name="journalStyle">期刊参数</param>
        public void CreateInnerReferenceCode(FieldData fieldData, List<Bibliography> bibliographies, Journal journalStyle, Dictionary<Guid, string> _dict_Computed)
        {
            #region 性能优化
            var MaxMemCount = Globals.MaxMemCount;

            var MemoryDatas = WpsGlobals.DictMemoryData[WpsGlobals.MemoryDataKey];
            // Below Globals.MaxMemCount entries, everything is rebuilt and the method returns.
            // Sorting runs before numbering, and numbering runs before the field texts are
            // rewritten.
            if (MemoryDatas .Count < MaxMemCount)
            {
                var wbm = BibliographyFactory.CreateBibliographyManageInstanceForWps(false);
                wbm.ReadAllField(false);

                WpsGlobals.MemoryDataProcessor.Sort(WpsGlobals.MemoryDataKey); 
                new WpsBibliographiesFormat().ComputeReferenceOrder(journalStyle.CodedOrder, journalStyle.PageFormat, ref _dict_Computed, WpsGlobals.BibTableAccessor);
                new WpsFieldShowDataTreat().WriteDataToNFField(journalStyle.CodedOrder.UseSuperScript, WpsGlobals.MemoryDataKey);
                return;
            }

            var all = WpsGlobals.DictMemoryData[WpsGlobals.MemoryDataKey];
            all.Sort(new MemoryDataProcessor.MemoryDataBPhysicsIDInFieldIDSorter());
            var memoryDataProc = new  WpsMemoryDataProcessor();
            for (int i = 0; i < bibliographies.Count; i++)
            {
                // Each bibliography gets an entry carrying the field's logical id, a physical id
                // computed from the sorted list, and its position i. Entries that IsRepeat reports
                // as already present are not added again.
                var m = MemoryDataFactory.GetInstance(fieldData, bibliographies[i].BibliographyId, memoryDataProc.SetInsertFieldLogicId(fieldData.FieldCode), memoryDataProc.SetInsertFieldPhysicsId(all, bibliographies[i].BibliographyId), i);
                memoryDataProc.UpdataMemoryFieldLogicId(m.FieldLogicID);
                if (!memoryDataProc.IsRepeat(WpsGlobals.DictMemoryData[WpsGlobals.MemoryDataKey], m))
                {
                    WpsGlobals.DictMemoryData[WpsGlobals.MemoryDataKey].Add(m);
                }
                all = WpsGlobals.DictMemoryData[WpsGlobals.MemoryDataKey];
            }
            all.Sort(new MemoryDataProcessor.MemoryDataBPhysicsIDInFieldIDSorter());
            // The serial numbers held by this field are sorted ascending before
            // OrderedArrangementBibLogicId turns them into the citation text according to the
            // journal's coded-order settings.
            List<int> serialNums = MemoryDataFactory.GetSerialNumsByFieldID(fieldData.FieldID);
            serialNums.Sort();
            var NF_Fomatter = new WpsCorrectIntextBibId();
            InTextCodedOrder codedOrder = journalStyle.CodedOrder;
            var arrangedBibIDString = NF_Fomatter.OrderedArrangementBibLogicId(serialNums, codedOrder);
            //二次生成wps参考文献域
            var field_proc = new WpsFieldProcessor();
            field_proc.UpdateForDispText(fieldData.FieldCode,arrangedBibIDString, journalStyle.CodedOrder.UseSuperScript);
            #endregion
        }
        }
    }
