/*
 * Builds in-text footnote citation data for a field when references are inserted. If the current
 * document has fewer memory entries than Globals.MaxMemCount, it does a full update: it rereads
 * all fields, sorts, recomputes reference order and rewrites every field's text. Otherwise it does
 * a partial update. It finds the field's page and gives each inserted bibliography logical and
 * physical ids, per page or document-wide depending on WpsGlobals.IsCrossPageNum. It then appends
 * new MemoryData and rewrites only this field's display text. A per-page map of bibliographies
 * already cited decides whether a repeat reuses ids and, under the Merge rule, skips a new
 * footnote.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ixririo.EvleVo.Model.RefStyle;
using EvleVo.KMS.Clients.Model;

namespace EvleVo.KMS.Clients.OfficeAddin
{
    public class WpsInnerNoteFootRerenceCode : IInnerReferenceCode
    {
        /// <summary>
        /// 创建脚注内文参照代码
        /// </summary>
        /// <param name="fieldData"></param>
        /// <param name="bibliographies"></param>
        /// <param name="journalStyle"></param>
        /// <param name="_dict_Computed"></param>
        public void CreateInnerReferenceCode(FieldData fieldData, List<EvleVo.KMS.Clients.Model.Bibliography> bibliographies, Journal journalStyle, Dictionary<Guid, string> _dict_Computed = null)
        {
            /***********************************************************************************/
            //文献数量小于某个数字的时候 进行全局更新，大于的时候进行局部更新区分开来     
            int maxFCIC = Globals.MaxMemCount;

            List<MemoryData> _mds = WpsGlobals.DictMemoryData[WpsGlobals.MemoryDataKey];
            // The comparison is strict: with a limit of 50, 49 entries take the full path and 50
            // take the partial one.
            if (_mds.Count < maxFCIC)//WPS2016兼容上一条的全文重排逻辑 是长度比较递补
            {
                /************************全部更新*******************************/
                WpsGlobals.IsFootNoteStartPartialUpdate[WpsGlobals.MemoryDataKey] = false;

                WpsBibliographyManageAbstract _bibManage = BibliographyFactory.CreateBibliographyManageInstanceForWps(true);
                _bibManage.ReadAllField(false);//此步更新filedata中的编号 对其进行正确填值 方便使用 把插入的文献读到文档的内存中
                // Sorting must follow ReadAllField so that ordering and numbering are computed
                // from the freshly read field data.
                WpsGlobals.MemoryDataProcessor.Sort(WpsGlobals.MemoryDataKey);
                new WpsBibliographiesFormat().ComputeReferenceOrder(journalStyle.CodedOrder, journalStyle.PageFormat,
                    ref _dict_Computed, WpsGlobals.BibTableAccessor);

                new WpsFieldShowDataTreatFootNote().WriteDataToNFField(journalStyle.CodedOrder.UseSuperScript, WpsGlobals.MemoryDataKey);
                /************************全部更新*******************************/
            }
            else
            {
                /**************************局部更新***************************/
                WpsGlobals.IsFootNoteStartPartialUpdate[WpsGlobals.MemoryDataKey] = true;

                WpsGlobals.CurrentCursor[WpsGlobals.MemoryDataKey] = WpsTools.RecordCursor();//记录光标位置。
                List<MemoryData> _mds_sorted = WpsGlobals.DictMemoryData[WpsGlobals.MemoryDataKey];
                // _mds_sorted is the same List object stored in DictMemoryData, so this sort
                // reorders the stored list in place.
                _mds_sorted.Sort(new MemoryDataProcessor.MemoryDataBPhysicsIDInFieldIDSorter());
                /***********文献插入，以文献为单位，循环写入内存***********/
                WpsMemoryDataProcessor _mdProcessor = new WpsMemoryDataProcessor();
                /******************************获取参照域的页码******************************/
                WpsFieldProcessor _fieldProcessor_FCF = new WpsFieldProcessor();
                Microsoft.Office.Interop.Word.Field _currentfield_for_FCF = null;
                _fieldProcessor_FCF.GetFieldByCode(fieldData.FieldCode, ref _currentfield_for_FCF);
                // Defaults to page 1 when no field with this code is found.
                int pageNo = 1;
                if (_currentfield_for_FCF != null)
                {
                    pageNo = WpsTools.GetPageNoOfField(_currentfield_for_FCF);
                }


                /******************************获取参照域的页码  end******************************/


                //● 获取 当前页 已出现的文献信息
                Dictionary<int, Dictionary<Guid, string>> existBibsInOnePage = new Dictionary<int, Dictionary<Guid, string>>();

                // Seeds the page map with every existing entry before the new ones are processed.
                _mds_sorted.ForEach(x =>
                {
                    GetExistBibsInOnePage(existBibsInOnePage, x);
                });
                //在by文献编写时候，对内存的更改只是插在文档末尾，不会影响到之前的参照
                for (int i = 0; i < bibliographies.Count; i++)
                {
                    /*A.计算需要插入的参照域的参照逻辑编号,参照物理编号*/
                    //(1)计算参照逻辑id 
                    int id_FieldLocalLogic = 1;//在当前域中的次序..
                    int id_FieldGlobalLogic = 1;//获取参照的逻辑id 
                    // Without cross-page numbering, ids are computed within the field's page; with
                    // it, they are computed across the whole document.
                    if (!WpsGlobals.IsCrossPageNum)
                    {

                        // 非跨页码起始
                        var mds = _mds_sorted
                          .Where(c => c.PageNo == pageNo);
                        // No existing entry on this page means the inserted reference is the first
                        // there, so both ids start at 1.
                        if (mds == null || mds.Count() == 0)
                        {
                            //同一页无重复参照
                            id_FieldLocalLogic = 1;
                            id_FieldGlobalLogic = 1;
                        }
                        else
                        {
                            //在某页之中出现重复参照


                            //获取当前域所在页的全局逻辑号
                            id_FieldLocalLogic = _mdProcessor.SetInsertFieldLogicIdOnePage(fieldData.FieldCode, pageNo);
                            //获取当前页内参照对应的物理号
                            id_FieldGlobalLogic = _mdProcessor.SetInsertFieldPhysicsIdOnePage(_mds_sorted,
                                bibliographies[i].BibliographyId,
                                pageNo,
                                fieldData.FieldCode);
                        }
                    }
                    else
                    {
                        //跨页码起始


                        //获取当前域所在页的全局逻辑号
                        id_FieldLocalLogic = _mdProcessor.SetInsertFieldLogicId(fieldData.FieldCode);
                        //获取当前页内参照对应的物理号
                        id_FieldGlobalLogic = _mdProcessor.SetInsertFieldPhysicsId(_mds_sorted,
                            bibliographies[i].BibliographyId);
                    }

                    /**B.构建内文参照内存数据*/
                    MemoryData _curFieldMemoryData = MemoryDataFactory.GetInstance(fieldData, bibliographies[i].BibliographyId, id_FieldLocalLogic, id_FieldGlobalLogic, i);



                    _curFieldMemoryData.PageNo = pageNo;
                    /***********文献插入，以文献为单位，循环写入内存***********/
                    /***************获取此时参照的兼代参照属性*************/
                    bool doNotAddToMemory = false;
                    // A bibliography already cited on this page reuses the ids stored in the map.
                    // The map string has the form "a;b", and its first and second parts become
                    // BLogicID and BPhysicsID. Because GetExistBibsInOnePage stores BPhysicsID in
                    // both parts, an earlier entry with BPhysicsID 3 yields "3;3", so both ids
                    // become 3.
                    if (existBibsInOnePage.ContainsKey(_curFieldMemoryData.PageNo)
                        && existBibsInOnePage[_curFieldMemoryData.PageNo].ContainsKey(bibliographies[i].BibliographyId))
                    {
                        string[] strs = existBibsInOnePage[_curFieldMemoryData.PageNo][bibliographies[i].BibliographyId].Split(new string[] { ";" },
                            StringSplitOptions.RemoveEmptyEntries);
                        _curFieldMemoryData.BLogicID = int.Parse(strs[0]);
                        _curFieldMemoryData.BPhysicsID = int.Parse(strs[1]);
                        // Under Merge, the repeat does not get its own footnote.
                        if (journalStyle.FootNote.RefRepeatRule == FootNoteRepeatRule.Merge)
                        {
                            _curFieldMemoryData.IsCreateFootNote = false;
                            doNotAddToMemory = true;
                        }
                    }

                    // The flag only governs the page map and IsCreateFootNote; whether the entry
                    // is stored is decided separately by IsRepeat below. Adding to the map does
                    // nothing for a pair that is already present, so a non-merged repeat keeps the
                    // first entry's ids.
                    if (!doNotAddToMemory)
                    {
                        GetExistBibsInOnePage(existBibsInOnePage, _curFieldMemoryData);
                        _curFieldMemoryData.IsCreateFootNote = true;
                    }
                    /***************获取此时参照的兼代参照属性end*************/

                    //写入二进制文件
                    _mdProcessor.UpdataMemoryFieldLogicId(_curFieldMemoryData.FieldLogicID);

                    // Physical ids on this page are updated only in per-page mode; in cross-page
                    // mode only the logical id update above applies.
                    if (!WpsGlobals.IsCrossPageNum)
                    {
                        // 非跨页码起始
                        _mdProcessor.UpdataMemoryBibPhysicsId(_curFieldMemoryData.BPhysicsID, pageNo, fieldData.FieldCode);
                    }
                    /*C.存储数据*/
                    if (!_mdProcessor.IsRepeat(WpsGlobals.DictMemoryData[WpsGlobals.MemoryDataKey], _curFieldMemoryData))
                    {
                        WpsGlobals.DictMemoryData[WpsGlobals.MemoryDataKey].Add(_curFieldMemoryData);//更改整个域插入文献的内存
                    }
                    // Re-reading the entry keeps _mds_sorted pointing at the stored list after the
                    // Add.
                    _mds_sorted = WpsGlobals.DictMemoryData[WpsGlobals.MemoryDataKey];
                }
                /*D.修改文档及内存中的参照编号*/
                //● 分拣打乱以文档为顺序排列
                _mds_sorted.Sort(new MemoryDataProcessor.MemoryDataBPhysicsIDInFieldIDSorter());
                List<int> docInsertSerNums = MemoryDataFactory.GetSerialNumsByFieldID(fieldData.FieldID);
                // The field's serial numbers are sorted ascending, then formatted into display
                // text according to the journal's coded-order rules.
                docInsertSerNums.Sort();////参照编号->集合

                WpsCorrectIntextBibId _CorrectTool = new WpsCorrectIntextBibId();
                Ixririo.EvleVo.Model.RefStyle.InTextCodedOrder _InTCodedOrder = journalStyle.CodedOrder;

                string dispInfo = _CorrectTool.OrderedArrangementBibLogicId(docInsertSerNums, _InTCodedOrder);

                /***********更新dispInfo***********/
                //更改当前域的文献参照编号
                new WpsFieldProcessor().UpdateForFootNoteDispText(fieldData.FieldCode, dispInfo, journalStyle.CodedOrder.UseSuperScript);

                /*D.修改文档及内存中的参照编号*/
                /**************************局部更新***************************/
            }
        }

        /// <summary>
        /// 获取限于范围内已经插入的文献.
        /// 以页码为Key，内存数据为Value的结构返回
        /// </summary>
        /// <param name="existBibsInOnePage">以页码为Key的已插入文献集合</param>
        /// <param name="item">内存数据</param>
        private static void GetExistBibsInOnePage(Dictionary<int, Dictionary<Guid, string>> existBibsInOnePage, MemoryData item)
        {
            // The first entry for a page and bibliography wins; later entries for the same pair
            // leave the stored string unchanged.
            if (!existBibsInOnePage.ContainsKey(item.PageNo))
            {
                existBibsInOnePage.Add(item.PageNo, new Dictionary<Guid, string>());
            }
            if (!existBibsInOnePage[item.PageNo].ContainsKey(item.BibliographyID))
            {
                existBibsInOnePage[item.PageNo].Add(item.BibliographyID, string.Format("{0};{1}", item.BPhysicsID, item.BPhysicsID));
            }
        }
    }
}
