/*
 * Stores per-user settings as key and value pairs in UserConfigures records, read with
 * GetValueByKey and written with SetValueByKey.
 */
using System.Collections.Generic;
using EvleVo.KMS.Clients;
using EvleVo.KMS.Clients.Model;
using EvleVo.KMS.Clients.Configuration;

namespace EvleVo.KMS.Clients.Business
{
    /// <summary>
    /// 处理用户配置相关业务
    /// </summary>
    public class UserConfiguresBLL
    {

        /// <summary>
        /// 用户配置数据库操作
        /// </summary>
        private static PhysicalData<UserConfigures> userConfiguresDAL = PhysicalData<UserConfigures>.GetInstance(UserContext.Current.UserId);

        /// <summary>
        /// 通过键获取值
        /// </summary>
        /// <param name="key">键</param>
        /// <returns></returns>
        public static string GetValueByKey(string key)
        {
            // A null or empty key returns an empty string, the same result as a missing key or a
            // stored empty value.
            if (string.IsNullOrEmpty(key))
            {
                return string.Empty;
            }

            QueryTerms terms = new QueryTerms(new Term(typeof(UserConfigures), "Key", key, MatchMode.Equals));
            List<UserConfigures> list = userConfiguresDAL.SelectItemSetByQueryTerms(terms, new SortOrder());
            if (list != null && list.Count > 0)
            {
                // When several records share the key, the first is used.
                return list[0].Value;
            }
            return string.Empty;
        }

        /// <summary>
        /// 通过键设置值
        /// </summary>
        /// <param name="key">键</param>
        /// <param name="value">值</param>
        public static void SetValueByKey(string key, string value)
        {
            QueryTerms terms = new QueryTerms(new Term(typeof(UserConfigures), "Key", key, MatchMode.Equals));
            List<UserConfigures> list = userConfiguresDAL.SelectItemSetByQueryTerms(terms, new SortOrder());
            UserConfigures config = new UserConfigures();
            // Updates the value of the first record with this key, or inserts a new record when
            // there is none; the key is not checked for null or empty here.
            if (list != null && list.Count > 0)
            {
                config = list[0];
                config.Value = value;
                userConfiguresDAL.Update(config);
            }
            else
            {
                config.Key = key;
                config.Value = value;
                userConfiguresDAL.Insert(config);
            }
        }    
    }
}
