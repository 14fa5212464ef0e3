/*
 * Keeps an index that maps bibliography titles to their string hash codes, stored through one
 * static per-user PhysicalData instance that every method shares. The query methods fetch records
 * by index id, by hash code, or all at once. CreateIndex normalizes a title, hashes it and inserts
 * it through InsertIndex, which first assigns the next IndexId by scanning every record.
 * UpdateIndex(Bibliography) rebuilds a bibliography's entry: it removes the old record, then
 * recreates it unless the bibliography is fully deleted.
 */
#region using
using System;
using System.Collections.Generic;
using EvleVo.KMS.Clients.Configuration;
using EvleVo.KMS.Clients.Model;
#endregion

namespace EvleVo.KMS.Clients.Business
{
    /// <summary>
    /// 索引
    /// </summary>
    public class BibliographyXHashCodeIndexBLL
    {
        /// <summary>
        /// Static, so it is built once when the type is initialized, using the user id current at
        /// that moment, and all instances share it.
        /// </summary>
        static PhysicalData<BibliographyXHashCodeIndex> indexDAL = PhysicalData<BibliographyXHashCodeIndex>.GetInstance(UserContext.Current.UserId);

        #region 查询

        /// <summary>
        /// 根据索引表ID查询索引
        /// </summary>
        /// <param name="indexID"></param>
        /// <returns></returns>
        public BibliographyXHashCodeIndex getListByIndexID(int indexID)
        {
            return indexDAL.SelectItemByItemId(indexID);
        }

        /// <summary>
        /// 返回索引表中的所有索引
        /// </summary>
        /// <returns></returns>
        public List<BibliographyXHashCodeIndex> getaAllIndexList()
        {
            // Empty query terms and a null sort order return every record, in whatever order the
            // data layer yields.
            return indexDAL.SelectItemSetByQueryTerms(new QueryTerms(), null);
        }

        /// <summary>
        /// 通过hashcode查询所有的索引表
        /// </summary>
        /// <param name="Code"></param>
        /// <returns></returns>
        public List<BibliographyXHashCodeIndex> getAllIndexListByTitleCode(int Code)
        {
            // Different titles can produce the same hash code, so the list can hold records for
            // more than one title.
            QueryTerms qTerms = new QueryTerms(new EvleVo.KMS.Clients.Term(typeof(BibliographyXHashCodeIndex), "TitleHashCode", Code));
            return indexDAL.SelectItemSetByQueryTerms(qTerms, null);
        }

        /// <summary>
        /// 根据hashcode 得到具体的题目名称
        /// </summary>
        /// <param name="Code"></param>
        /// <returns></returns>
        public string getTitleByTitleCode(int Code)
        {
            QueryTerms qTerms = new QueryTerms(new EvleVo.KMS.Clients.Term(typeof(BibliographyXHashCodeIndex), "TitleHashCode", Code));
            List<BibliographyXHashCodeIndex> indexList = indexDAL.SelectItemSetByQueryTerms(qTerms, null);
            // With no match the result is null; with several matches only the first record's title
            // is returned.
            if (indexList.Count > 0)
            {
                return indexList[0].BibliographyTitle;
            }
            return null;
        }

        /// <summary>
        /// 根据IndexId得到具体的题目名称
        /// </summary>
        /// <param name="IndexID"></param>
        /// <returns></returns>
        public string getTitleByIndexID(int IndexID)
        {
            QueryTerms qTerms = new QueryTerms(new EvleVo.KMS.Clients.Term(typeof(BibliographyXHashCodeIndex), "IndexId", IndexID));
            List<BibliographyXHashCodeIndex> indexList = indexDAL.SelectItemSetByQueryTerms(qTerms, null);
            if (indexList.Count > 0)
            {
                return indexList[0].BibliographyTitle;
            }
            return null;
        }
        #endregion

        #region 插入
        /// <summary>
        /// 插入一条索引
        /// </summary>
        /// <param name="index"></param>
        public void InsertIndex(EvleVo.KMS.Clients.Model.BibliographyXHashCodeIndex index)
        {
            // Any IndexId the caller set is overwritten with the next free id before the insert.
            index.IndexId = GetMaxIndexID();
            indexDAL.Insert(index);
        }
        #endregion

        #region 更新
        /// <summary>
        /// 更新索引
        /// </summary>
        /// <param name="index"></param>
        public void UpdateIndex(EvleVo.KMS.Clients.Model.BibliographyXHashCodeIndex index)
        {
            indexDAL.Update(index);
        }
        #endregion


        /// <summary>
        /// 删除索引
        /// </summary>
        /// <param name="uid"></param>
        public void DelIndex(Guid uid)
        {
            indexDAL.Delete(uid);
        }

        /// <summary>
        /// 得到当前最大的索引ID
        /// </summary>
        /// <returns></returns>
        public int GetMaxIndexID()
        {
            // Sorts all records by IndexId ascending, so the last one holds the largest id, and
            // returns that id plus one. For example, ids 1, 3 and 7 give 8, and an empty table
            // gives 1.
            SortOrder order = new SortOrder(new SortField(typeof(BibliographyXHashCodeIndex), "IndexId", SortDirection.Ascending));
            List<BibliographyXHashCodeIndex> indexList = indexDAL.SelectItemSetByQueryTerms(new QueryTerms(), order);
            List<int> listIndex = new List<int>();
            foreach (BibliographyXHashCodeIndex index in indexList)
            {
                listIndex.Add(index.IndexId);
            }
            if (indexList.Count == 0)
            {
                return 1;
            }
            return listIndex[listIndex.Count - 1] + 1;
        }

        #region 方法
        public void CreateIndex(string title, Guid bibliographyId, EnumBibligraphyStatus status)
        {
            // The stored title and its hash both come from the processed form, so a lookup by hash
            // code must hash a title processed the same way. A null or empty result inserts
            // nothing.
            title = DataFormat.ProcessTitle(title);
            if (string.IsNullOrEmpty(title))
            {
                return;
            }
            BibliographyXHashCodeIndex index = new BibliographyXHashCodeIndex()
            {
                BibliographyId = bibliographyId,
                BibliographyTitle = title,
                Status = status,
                TitleHashCode = title.GetHashCode()
            };
            InsertIndex(index);
        }
        #endregion


        /// <summary>
        /// 在回收站里还原和更新时进行操作
        /// </summary>
        /// <param name="bibliography"></param>
        public void UpdateIndex(Bibliography bibliography)
        {
            // A null bibliography leaves the index unchanged.
            if (bibliography == null)
            {
                return;
            }
            //先删除在本批中操作过的文献
            DelIndex(bibliography.BibliographyId);
            // A fully deleted bibliography only loses its entry. One in the recycle bin is
            // re-indexed with status RecycleBin, and any other state is re-indexed with None.
            if (bibliography.Deleted != Ixririo.EvleVo.Model.ItemDeleted.Deleted)//没有被彻底删除的文献 重新生成索引
            {
                EnumBibligraphyStatus status = EnumBibligraphyStatus.None;
                if (bibliography.Deleted == Ixririo.EvleVo.Model.ItemDeleted.RecycleBin)//回收的文献
                {
                    status = EnumBibligraphyStatus.RecycleBin;
                }
                CreateIndex(bibliography.Title, bibliography.BibliographyId, status);
            }
        }
    }
}
