/*
 * Static helpers read and write resolver configuration entries identified by resolver id and key,
 * through one data object created once for the user current at type initialization. InsertOrUpdate
 * depends on GetResolverConfiguresByIdAndKey to choose between insert and update.
 */
using System;
using System.Collections.Generic;
using EvleVo.KMS.Clients.Model;
using EvleVo.KMS.Clients.Configuration;

namespace EvleVo.KMS.Clients.Business
{
    public class ResolverConfiguresBLL
    {
        /// <summary>
        /// 通过解析器ID查询解析器的配置项集合
        /// </summary>
        /// <param name="resolverId">解析器ID</param>
        /// <returns>解析器的配置项集合</returns>
        public static List<ResolverConfigures> GetResolverConfiguresByResolverId(Guid resolverId)
        {
            // Filters on the ResolverID field with an exact match; the result is not sorted in any
            // particular order.
            QueryTerms terms = new QueryTerms(new Term(typeof(ResolverConfigures), "ResolverID", resolverId, MatchMode.Equals));
            return resolverConfiguresDAL.SelectItemSetByQueryTerms(terms, new SortOrder());
        }

        /// <summary>
        /// 移除解析器的所有配置信息
        /// </summary>
        /// <param name="resolverId">解析器ID</param>
        public static void DeleteResolverConfiguresByResolverId(Guid resolverId)
        {
            resolverConfiguresDAL.Delete(resolverId);
        }

        /// <summary>
        /// 获取指定解析器的指定配置项
        /// </summary>
        /// <param name="resolverId">解析器ID</param>
        /// <param name="key">配置项标识名</param>
        /// <returns>解析器的配置项对象</returns>
        public static ResolverConfigures GetResolverConfiguresByIdAndKey(Guid resolverId, string key)
        {
            QueryTerms terms = new QueryTerms(new Term(typeof(ResolverConfigures), "ResolverID", resolverId, MatchMode.Equals));
            // Adds a Key term to the ResolverID term, and the combined terms go into a single
            // select.
            terms.Add(new Term(typeof(ResolverConfigures), "Key", key, MatchMode.Equals));
            List<ResolverConfigures> resolverConfiguresList = resolverConfiguresDAL.SelectItemSetByQueryTerms(terms, new SortOrder());
            // Returns the first match, or null when the list is null or empty.
            if (resolverConfiguresList != null && resolverConfiguresList.Count > 0)
            {
                return resolverConfiguresList[0];
            }
            return null;
        }

        /// <summary>
        /// 当数据不存在时，保存数据
        /// </summary>
        /// <param name="item">解析器</param>
        public static void InsertOrUpdate(ResolverConfigures item)
        {
            // A null item is ignored without error.
            if (item != null)
            {
                // Existence is checked by ResolverID and Key. The check and the write are separate
                // calls with no transaction around them.
                if (GetResolverConfiguresByIdAndKey(item.ResolverID, item.Key) == null)
                {
                    resolverConfiguresDAL.Insert(item);
                }
                else
                {
                    resolverConfiguresDAL.Update(item);
                }
            }
        }

        #region 私有对象
        /// <summary>
        /// 解析器配置信息数据源对象
        /// </summary>
        private static PhysicalData<ResolverConfigures> resolverConfiguresDAL = PhysicalData<ResolverConfigures>.GetInstance(UserContext.Current.UserId);

        #endregion
    }
}
