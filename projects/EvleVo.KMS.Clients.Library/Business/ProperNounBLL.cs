/*
 * Reads, adds and deletes proper nouns in the current user's local store through one static data
 * object. The read path sorts by name and fills each item's display text from its confirmation
 * flag.
 */
using System;
using System.Collections.Generic;
using EvleVo.KMS.Clients.Model;
using EvleVo.KMS.Clients.Configuration;

namespace EvleVo.KMS.Clients.Business
{
    public class ProperNounBLL
    {
        /// <summary>
        /// 获取全部专有名词项集合
        /// </summary>
        /// <returns>专有名词项集</returns>
        public List<ProperNoun> GetAllProperNounItems()
        {
            List<ProperNoun> pnItems = new List<ProperNoun>();
            // Every exception is swallowed. The caller gets the empty list if the select failed,
            // or the loaded list otherwise.
            try
            {
                SortOrder so = new SortOrder(new SortField(typeof(ProperNoun), "ProperNounName", SortDirection.Ascending));
                pnItems = properNounDAL.SelectItemSetByQueryTerms(new QueryTerms(), so);
                for (int i = 0; i < pnItems.Count; i++)
                {
                    // The mapping is: a true flag gets 不确定 and a false flag gets 确定.
                    if (pnItems[i].IsConfirmation == true)
                    {
                        pnItems[i].IsConfirmationShow = "不确定";
                    }
                    else
                    {
                        pnItems[i].IsConfirmationShow = "确定";
                    }
                }
            }
            catch
            {
            }
            return pnItems;
        }

        /// <summary>
        /// 添加专有名词
        /// </summary>
        public void AddProperNoun(ProperNoun properNoun)
        {
            if (properNoun == null)
                throw new ArgumentNullException("properNoun");
            properNounDAL.Insert(properNoun);
        }

        /// <summary>
        /// 删除专有名词
        /// </summary>
        public void DeleteProperNoun(List<int> delete_List)
        {
            if (delete_List == null)
                throw new ArgumentNullException("delete_List");

            // Each id is deleted in a separate call with no transaction, so a failure partway
            // through keeps the deletions already made.
            for (int i = 0; i < delete_List.Count; i++)
            {
                properNounDAL.Delete(delete_List[i]);
            }
        }

        #region 私有对象
        /// <summary>
        /// 专有名词数据源对象
        /// </summary>
        private static PhysicalData<ProperNoun> properNounDAL = PhysicalData<ProperNoun>.GetInstance(UserContext.Current.UserId);

        #endregion
    }
}
