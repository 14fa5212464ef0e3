/*
 * Holds shared state for a database resolver: its name, base URI, cookie container, configuration
 * table, paging counters and a bibliography cache keyed by result key. Initilization copies
 * configuration once per key, and PageCount turns MaxResult and ItemPerPage into a page count. The
 * cache methods add, look up and bulk-clear Bibliography entries. Its public members carry names
 * that IDatabaseProcess and IDatabaseProcessSearch also declare, though the class itself lists no
 * interfaces.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Net;
using EvleVo.Proofread.Server.Common;
using EvleVo.Proofread.Server.Common.Model;
using Ixririo.EvleVo.Model;


namespace EvleVo.Proofread.Server.Common.Interface
{
    public class ResolveCommon
    {
        /// <summary>
        /// Returned as is by GetName, so it stays empty unless a subclass assigns it.
        /// </summary>
        protected string resolverName = string.Empty;
        /// <summary>
        /// 该数据库的url
        /// </summary>
        protected string basePath = string.Empty;
        /// <summary>
        /// cookie信息
        /// </summary>
        protected CookieContainer cookieContainer = null;

        protected NameValueCollection inputParameter = null;
        protected string lastErrorMessage = string.Empty;

        protected int pageIndex = 1;
        protected int itemPerPage = 20;
        protected int resultCount = 0;

        /// <summary>
        /// 每页结果大小
        /// </summary>
        public int ItemPerPage
        {
            get { return itemPerPage; }
            set { itemPerPage = value; }
        }

        /// <summary>
        /// Threshold for AdjustCacheDict: with the default of 100, the cache is cleared only once
        /// it holds 101 or more entries.
        /// </summary>
        protected int cacheCount = 100;

        public int CacheCount
        {
            get { return cacheCount; }
            set { cacheCount = value; }
        }

        protected string pageSourceCode = string.Empty;

        /// <summary>
        /// 书目信息缓存字典
        /// </summary>
        protected Dictionary<string, Bibliography> bibCacheDict = null;
        /// <summary>
        /// 当前页的键列表
        /// </summary>
        protected List<string> currentKeyList = null;

        /// <summary>
        /// 配置文件信息
        /// </summary>
        protected Dictionary<string, string> configTable = null; 


        /// <summary>
        /// Creates every collection up front, so the members below can use them without null
        /// checks.
        /// </summary>
        public ResolveCommon()
        {
            inputParameter = new NameValueCollection();
            bibCacheDict = new Dictionary<string, Bibliography>();
            configTable = new Dictionary<string, string>();
            cookieContainer = new CookieContainer();
            currentKeyList = new List<string>();
        }


        /// <summary>
        ///  获取该数据库的url
        /// </summary>
        /// <returns></returns>
        public virtual string GetDatabaseUri()
        {
            return basePath;
        }

        /// <summary>
        /// 获取该数据库处理器名字
        /// </summary>
        /// <returns></returns>
        public virtual string GetName()
        {
            return resolverName;
        }

        /// <summary>
        /// 初始化处理模块
        /// </summary>
        /// <param name="nameValueCollection"></param>
        /// <returns></returns>
        public virtual void Initilization(NameValueCollection nameValueCollection)
        {
            // A null or empty collection leaves configTable unchanged.
            if (nameValueCollection != null&&nameValueCollection.Count>0)
            {
                NameValueCollection.KeysCollection keys = nameValueCollection.Keys;
                foreach (string key in keys)
                {
                    // Locking configTable keeps concurrent Initilization calls on one instance
                    // from adding to the dictionary at the same time.
                    lock (configTable)
                    {
                        // The first value stored for a key wins, and later calls never overwrite
                        // it. A key with several values arrives from the indexer as one
                        // comma-joined string.
                        if (!configTable.ContainsKey(key))
                        {
                            configTable.Add(key, nameValueCollection[key]);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 添加Cookie
        /// </summary>
        public virtual Cookie Cookie
        {
            // Both accessors throw NotImplementedException, so a subclass must override Cookie
            // before reading or setting it.
            set
            {
                throw new NotImplementedException();
            }
            get
            {
                throw new NotImplementedException();
            }
        }

        /// <summary>
        /// 最后一次失败的原因
        /// </summary>
        public string LastErrorMessag
        {
            set
            {
                lastErrorMessage = value;
            }
            get
            {
                return lastErrorMessage;
            }
        }
        /// <summary>
        /// 获取总的页数
        /// </summary>
        /// <returns>返回总页数</returns>
        public int PageCount()
        {
            // Ceiling division: MaxResult 45 with 20 items per page gives 2 full pages and a
            // remainder of 5, so 3 pages. MaxResult 0 or -1 yields 0.
            int pageCount = 0;
            if (MaxResult > 0)
            {
                pageCount = MaxResult / itemPerPage;
                if ((MaxResult % itemPerPage) > 0)
                {
                    pageCount++;
                }
            }
            return pageCount;
        }

        /// <summary>
        /// 每次搜索的最大结果数
        /// </summary>
        public int MaxResult
        {
            // Backed by resultCount, which PageCount divides by ItemPerPage.
            set
            {
                resultCount = value;
            }
            get
            {
                return resultCount;
            }
        }

        /// <summary>
        /// 检查缓存字典，如果缓存数>所定义的值，则清空缓存字典。
        /// </summary>
        public void AdjustCacheDict()
        {
            // Clears everything rather than evicting single entries. PushToCache does not call
            // this, so callers decide when to trim.
            if (bibCacheDict.Count > cacheCount)
            {
                bibCacheDict.Clear();
            }
        }

        /// <summary>
        /// 向缓存字典中添加书目键值对
        /// </summary>
        /// <param name="key">书目对应结果的键</param>
        /// <param name="bibItem">书目</param>
        /// <returns>true:添加成功,false:添加失败.如果键已存在.则添加失败.</returns>
        public bool PushToCache(string key, Bibliography bibItem)
        {
            bool res = false;
            // A duplicate key keeps the existing entry and returns false, and a null key makes
            // Dictionary throw ArgumentNullException.
            if (!bibCacheDict.ContainsKey(key))
            {
                bibCacheDict.Add(key, bibItem);
                res = true;
            }
            return res;
        }

        /// <summary>
        /// 从缓存字典中以结果的键获取对应的书目
        /// </summary>
        /// <param name="key">结果的键</param>
        /// <returns>存在，返回书目<see cref="Ixririo.EvleVo.Model.Bibliography"/>；不存在，返回null</returns>
        public Bibliography GetItemFromCache(string key)
        {
            Bibliography res = null;
            // A missing key and a stored null both come back as null.
            if (bibCacheDict.ContainsKey(key))
            {
                res = bibCacheDict[key];
            }
            return res;

        }
    }
}
