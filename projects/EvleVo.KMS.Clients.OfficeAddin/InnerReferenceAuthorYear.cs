/*
 * Builds author-year citation cache entries for one field from a list of bibliography records,
 * then redraws the in-text citations. All work happens in the shared list stored in
 * Globals.DictMemoryData under Globals.MemoryDataKey, which is changed in place. The list is
 * sorted, new entries are appended and re-sorted one by one, and the list is sorted again before
 * GenerateInTextAYDispText runs on that same key.
 */
using System.Collections.Generic;
using EvleVo.KMS.Clients.Model;
using Ixririo.EvleVo.Model;
using Ixririo.EvleVo.Model.RefStyle;
using Bibliography = EvleVo.KMS.Clients.Model.Bibliography;
using Journal = Ixririo.EvleVo.Model.RefStyle.Journal;
namespace EvleVo.KMS.Clients.OfficeAddin
{
    /// <summary>
    /// 重写CreateInnerReferenceAuthorYear函数所需接口
    /// </summary>
    public class InnerReferenceAuthorYear : IInnerReferenceAuthorYear
    {
        /// <summary>
        /// 根据文献的记录插入引文域的缓存数据列表中
        /// </summary>
        /// <param name="fieldData">域的信息</param>
        /// <param name="bibliographies">文献记录</param>
        /// <param name="journalStyle">引文域对应的期刊样式</param>
        public void CreateInnerReferenceAuthorYear(FieldData fieldData, List<Bibliography> bibliographies, Journal journalStyle)
        {
            //按照域的打开顺序排序
            Globals.MemoryDataProcessor.Sort(Globals.MemoryDataKey);
            //从dictMemoryData中取引文域的缓存
            List<MemoryData> memoryDatas = Globals.DictMemoryData[Globals.MemoryDataKey];
            // When the cache holds fewer than 30 entries, every field is read again through a
            // manager from the factory before any new entries are added.
            if (memoryDatas.Count < 30)
            {
                AbstractBibliographyManage manager = BibliographyFactory.CreateBibliographyManageInstance(false);
                manager.ReadAllField(false);
            }
            // Order numbers continue from the last entry's BOrderInField. For an empty list this
            // starts at 0, so the pre-increment below gives the first new entry 1.
            int bOrderInField = memoryDatas.Count > 0 ? memoryDatas[memoryDatas.Count - 1].BOrderInField : 0;

            for (int i = 0; i < bibliographies.Count; i++)
            {
                // The physics ID is one past the BPhysicsID of whichever entry is last at that
                // moment. For example, last ID 4 gives 5, and an empty list gives 1.
                MemoryData cache = MemoryDataFactory.GetInstance(
                    fieldData,
                    bibliographies[i].BibliographyId,
                    MemoryDataFactory.GetFieldLogicId(fieldData.FieldCode),
                    memoryDatas.Count > 0 ? memoryDatas[memoryDatas.Count - 1].BPhysicsID + 1 : 1,
                    ++bOrderInField);
                // A missing year becomes 0 and is then blanked, so a stored year of 0 also shows
                // as empty.
                cache.PublishYear = (bibliographies[i].Year.HasValue ? bibliographies[i].Year.Value : 0).ToString();
                if (cache.PublishYear.Equals("0"))
                {
                    cache.PublishYear = string.Empty;
                }
                cache.BLogicID = cache.BPhysicsID;
                cache.IsShowAuthor = true;
                cache.IsShowPageScope = false;
                cache.IsShowYear = true;
                //判断内存中是否已经存在一样的索引b，如果已经存在，则按最新的生成
                MemoryData existCache = memoryDatas.Find(example => example.BibliographyID == cache.BibliographyID
                                                            && example.FieldID == cache.FieldID);
                // Find returns only the first entry with the same bibliography and field IDs, so
                // at most one old entry is dropped here.
                if (existCache != null)
                {
                    memoryDatas.Remove(existCache);
                }
                //在内存中新增b
                memoryDatas.Add(cache);
                //按照FieldLogicID排序
                MemoryDataFactory.SortByFieldLogicId(memoryDatas, cache.FieldLogicID, 1);
            }
            //按照b在整个文档中的位置(开始位置)排序
            Globals.MemoryDataProcessor.Sort(Globals.MemoryDataKey);
            //刷新文档中的引文域
            new BibliographiesFormat().GenerateInTextAYDispText(
                        Globals.MemoryDataKey,
                        journalStyle, Globals.BibTableAccessor, false, null);
        }
    }
}
