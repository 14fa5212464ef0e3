/*
 * Reads and writes single string settings stored as key/value rows, through one static data-access
 * instance bound to the user current when the class is first used. GetValueByKey returns the value
 * of the first row for a key, or an empty string. SetValueByKey updates that first row or inserts
 * a new one.
 */
using System.Collections.Generic;

using EvleVo.KMS.Clients.Model;
using EvleVo.KMS.Clients.Configuration;

using EvleVo.KMS.Clients;

namespace EvleVo.KMS.Clients.Business
{
    /// <summary>
    /// 系统配置表
    /// </summary>
    public class SystemConfiguresBLL
    {
        // 系统配置数据操作层
        private static PhysicalData<SystemConfigures> systemConfiguresDAL = PhysicalData<SystemConfigures>.GetInstance(UserContext.Current.UserId);

        /// <summary>
        /// 获取系统配置表的相关Key的值
        /// </summary>
        /// <param name="key">Key</param>
        /// <returns>键值</returns>
        public static string GetValueByKey(string key)
        {
            // A null or empty key returns an empty string without querying. An unknown key also
            // returns an empty string, so callers cannot tell a missing key from an empty stored
            // value.
            if (string.IsNullOrEmpty(key))
            {
                return string.Empty;
            }

            QueryTerms queryTerms = new QueryTerms(
                                   new Term(typeof(UserConfigures), "Key", key, MatchMode.Equals));
            List<SystemConfigures> list = systemConfiguresDAL.SelectItemSetByQueryTerms(queryTerms, new SortOrder());

            if (list != null && list.Count > 0)
            {
                return list[0].Value;
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// 设置系统配置表的相关Key的值
        /// </summary>
        /// <param name="key">Key</param>
        /// <param name="value">键值</param>
        public static void SetValueByKey(string key, string value)
        {
            QueryTerms queryTerms = new QueryTerms(
                                   new Term(typeof(UserConfigures), "Key", key, MatchMode.Equals));
            List<SystemConfigures> list = systemConfiguresDAL.SelectItemSetByQueryTerms(queryTerms, new SortOrder());

            SystemConfigures item = new SystemConfigures();
            // If several rows share the key, only the first one returned is updated. When no row
            // exists, the new item gets the key and value and is inserted.
            if (list != null && list.Count > 0)
            {
                item = list[0];
                item.Value = value;
                systemConfiguresDAL.Update(item);
            }
            else
            {
                item.Key = key;
                item.Value = value;
                systemConfiguresDAL.Insert(item);
            }
        }
    }
}
