/*
 * Adds author-year citations for one Word field, in footnote mode, to the in-memory citation list
 * and rebuilds their display text. For each bibliography it builds a MemoryData with the next
 * physical id and order number. If an entry already exists for the same bibliography and field, it
 * keeps that entry's footnote flag and page number and then replaces it. The field's entries are
 * re-sorted after each addition. After the loop the list is sorted, and BibliographiesFormat
 * regenerates the footnote display text for the current key.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EvleVo.KMS.Clients.Model;
using Ixririo.EvleVo.Model.RefStyle;
using EvleVo.KMS.Clients.Resources;

namespace EvleVo.KMS.Clients.OfficeAddin
{
    /// <summary>
    /// 脚注引用_作者年份制 的具体格式化类
    /// </summary>
    public class InnerNoteFootReferenceAuthorYear : IInnerReferenceAuthorYear
    {

        #region IInnerReferenceAuthorYear 成员

        public void CreateInnerReferenceAuthorYear(FieldData fieldData, List<Bibliography> bibliographies, Journal journalStyle)
        {
            Globals.MemoryDataProcessor.Sort(Globals.MemoryDataKey);
            List<MemoryData> mmList = Globals.DictMemoryData[Globals.MemoryDataKey];
            //如果文档中引用数量小于30条，同步内存数据和数据库
            AbstractBibliographyManage bibliographyManager;
            // With fewer than 30 entries, all document fields are read again before new citations
            // are added.
            if (mmList.Count < 30)
            {
                //重新构建内存中的数据                
                bibliographyManager = BibliographyFactory.CreateBibliographyManageInstance(true);

                bibliographyManager.ReadAllField(false);
            }
           

            // Order numbers continue from the last entry's. With a last BOrderInField of 4, two
            // new bibliographies get 5 and 6.
            int maxBOrderInField = mmList.Count > 0 ? mmList[mmList.Count - 1].BOrderInField : 0;
            for (int i = 0; i < bibliographies.Count; i++)
            {
                // BPhysicsID is recomputed on each pass from whichever entry is last in mmList at
                // that moment, or is 1 when the list is empty.
                MemoryData cache = MemoryDataFactory.GetInstance
                    (fieldData,
                    bibliographies[i].BibliographyId,
                    MemoryDataFactory.GetFieldLogicId(fieldData.FieldCode),
                    mmList.Count > 0 ? mmList[mmList.Count - 1].BPhysicsID + 1 : 1,
                    ++maxBOrderInField);
                cache.PublishYear = (bibliographies[i].Year.HasValue ? bibliographies[i].Year.Value : 0).ToString();

                // A missing year and a year of 0 both end up as an empty string.
                if (cache.PublishYear.Equals("0"))
                {
                    cache.PublishYear = string.Empty;
                }
                cache.BLogicID = cache.BPhysicsID;
                //作者年份制比较特殊，默认为显示作者和年份
                cache.IsShowAuthor = true;
                cache.IsShowPageScope = false;
                cache.IsShowYear = true;

                //有可能只重置引用状态或者格式，为了防止重置后修改为默认状态
                MemoryData m = mmList.Find(example => example.BibliographyID == cache.BibliographyID && example.FieldID == cache.FieldID);
                // Keeping IsCreateFootNote and PageNo means that re-adding a citation does not
                // reset them to defaults.
                if (m != null)
                {
                    //作者年份制也需要考虑脚注情况
                    cache.IsCreateFootNote = m.IsCreateFootNote;
                    cache.PageNo = m.PageNo;
                    mmList.Remove(m);
                }
                mmList.Add(cache);
                //同一领域按序号排序
                MemoryDataFactory.SortByFieldLogicId(mmList, cache.FieldLogicID, 1);
            }

            Globals.MemoryDataProcessor.Sort(Globals.MemoryDataKey);
            BibliographiesFormat bibfomate = new BibliographiesFormat();
            bibfomate.GenerateInTextAYDispTextFootNote
                (Globals.MemoryDataKey, journalStyle, Globals.BibTableAccessor, false);
        }

        #endregion
    }
 

}
