/*
 * Holds an in-memory index that maps a title hash code to the bibliography index rows carrying
 * that hash. Inside each bucket the rows are keyed by bibliography id, so one bibliography appears
 * at most once per bucket. The index lives in static fields shared by every instance, and
 * GetInstance returns one lazily created instance. Lookups first make sure the full database load
 * has run, then normalize the title with DataFormat.ProcessTitle and use its string hash code as
 * the bucket key. The add, update, delete and AddHashCode methods keep the buckets current between
 * loads, and each of them takes the same lock.
 */
#region

using System;
using System.Collections.Generic;
using EvleVo.KMS.Clients.Model;
using EvleVo.KMS.Clients.Business;
using Ixririo.EvleVo.Model;

#endregion

namespace EvleVo.KMS.Clients.Business
{
    public class CacheBibliographyIndex
    {
        #region 构造方法
        /// <summary>
        /// A string literal is interned, so every instance locks the same object, which matches the
        /// static cache that the lock guards.
        /// </summary>
        private string Lock = "CacheIndex";
        BibliographyXHashCodeIndexBLL indexBll = new BibliographyXHashCodeIndexBLL();
        private BibliographyBLL bibliographyBll = new BibliographyBLL();
        /// <summary>
        /// The outer key is the title hash code and the inner key is BibliographyId. Different
        /// titles can share a bucket, which is why isRepeat compares the titles again.
        /// </summary>
        static Dictionary<int, Dictionary<Guid, BibliographyXHashCodeIndex>> SouceCache = new Dictionary<int, Dictionary<Guid, BibliographyXHashCodeIndex>>();
        static CacheBibliographyIndex SingleCache = null;
        /// <summary>
        /// Static, so once any instance has loaded, LoadData does nothing on every instance.
        /// </summary>
        static bool Loaded = false;
        public static CacheBibliographyIndex GetInstance()
        {
            if (SingleCache == null)
            {
                SingleCache = new CacheBibliographyIndex();
            }
            return SingleCache;
        }
        #endregion

        #region 加载数据
        /// <summary>
        /// Loads from the database once per process; entries added before the load are kept,
        /// and a later call will not reload.
        /// </summary>
        public void LoadData()
        {
            lock (Lock)
            {
                // The full load runs once, even after an earlier AddHashCode or
                // AddBibliographyXHashCodeIndex; existing entries are kept.
                if (!Loaded)
                {
                    List<BibliographyXHashCodeIndex> a_indexList = indexBll.getaAllIndexList();
                    foreach (BibliographyXHashCodeIndex item in a_indexList)
                    {
                        // Rows whose BibliographyId is already in the bucket are skipped. Entries
                        // added earlier by the add methods therefore survive the load, and the
                        // first database row wins over later duplicates.
                        if (SouceCache.ContainsKey(item.TitleHashCode))
                        {
                            if (!SouceCache[item.TitleHashCode].ContainsKey(item.BibliographyId))
                            {
                                SouceCache[item.TitleHashCode].Add(item.BibliographyId, item);
                            }
                        }
                        else
                        {
                            SouceCache.Add(item.TitleHashCode, new Dictionary<Guid, BibliographyXHashCodeIndex>());
                            SouceCache[item.TitleHashCode].Add(item.BibliographyId, item);
                        }
                    }
                    Loaded = true;
                }
            }
        }

        public void AddHashCode(int titleHashCode)
        {
            lock (Lock)
            {
                // Replaces the whole bucket for this hash with a fresh read from the database,
                // which drops any in-memory entries the database does not return; duplicate ids
                // keep the first row. Unlike LoadData, this method does not set Loaded.
                List<BibliographyXHashCodeIndex> a_indexList = new List<BibliographyXHashCodeIndex>();
                a_indexList = indexBll.getAllIndexListByTitleCode(titleHashCode);
                Dictionary<Guid, BibliographyXHashCodeIndex> dic = new Dictionary<Guid, BibliographyXHashCodeIndex>();
                foreach (BibliographyXHashCodeIndex item in a_indexList)
                {
                    if (!dic.ContainsKey(item.BibliographyId))
                    {
                        dic.Add(item.BibliographyId, item);
                    }
                }
                if (SouceCache.ContainsKey(titleHashCode))
                {
                    SouceCache[titleHashCode] = dic;
                }
                else
                {
                    SouceCache.Add(titleHashCode, dic);
                }
            }
        }
        /// <summary>
        /// 添加索引
        /// </summary>
        public void AddBibliographyXHashCodeIndex(BibliographyXHashCodeIndex item)
        {
            lock (Lock)
            {
                // Insert-only: an entry already present for the same hash and id is left as it is;
                // the update method replaces entries.
                if (SouceCache.ContainsKey(item.TitleHashCode))
                {
                    if (!SouceCache[item.TitleHashCode].ContainsKey(item.BibliographyId))
                    {
                        SouceCache[item.TitleHashCode].Add(item.BibliographyId, item);
                    }
                }
                else
                {
                    SouceCache.Add(item.TitleHashCode, new Dictionary<Guid, BibliographyXHashCodeIndex>());
                    SouceCache[item.TitleHashCode].Add(item.BibliographyId, item);
                }
            }
        }
        /// <summary>
        /// 更新索引
        /// </summary>
        public void UpdateBibliographyXHashCodeIndex(BibliographyXHashCodeIndex item)
        {
            lock (Lock)
            {
                // Upserts within the item's own bucket: an existing entry is overwritten, and a
                // missing entry or bucket is created.
                if (SouceCache.ContainsKey(item.TitleHashCode))
                {
                    if (SouceCache[item.TitleHashCode].ContainsKey(item.BibliographyId))
                    {
                        SouceCache[item.TitleHashCode][item.BibliographyId] = item;
                    }
                    else
                    {
                        SouceCache[item.TitleHashCode].Add(item.BibliographyId, item);
                    }
                }
                else
                {
                    SouceCache.Add(item.TitleHashCode, new Dictionary<Guid, BibliographyXHashCodeIndex>());
                    SouceCache[item.TitleHashCode].Add(item.BibliographyId, item);
                }
            }
        }
        /// <summary>
        /// 删除索引
        /// </summary>
        public void DelBibliographyXHashCodeIndex(BibliographyXHashCodeIndex item)
        {
            lock (Lock)
            {
                // Nothing is removed when the hash or id is absent. A bucket emptied this way
                // stays in the cache with a count of zero.
                if (SouceCache.ContainsKey(item.TitleHashCode) && SouceCache[item.TitleHashCode].ContainsKey(item.BibliographyId))
                {
                    SouceCache[item.TitleHashCode].Remove(item.BibliographyId);
                }
            }
        }
        #endregion

        #region 获取HashCode
        /// <summary>
        /// 根据书名 查询
        /// </summary>
        /// <param name="title">书名</param>
        /// <returns></returns>
        public List<BibliographyXHashCodeIndex> GetBibXHashCodeIndex(string title)
        {
            // A null or empty title returns an empty list without loading the cache.
            if (String.IsNullOrEmpty(title))
            {
                return new List<BibliographyXHashCodeIndex>();
            }
            else
            {
                lock (Lock)
                {
                    // LoadData takes the same lock again, but Monitor locks are reentrant, so this
                    // nested call does not block.
                    LoadData();
                    title = DataFormat.ProcessTitle(title);
                    // The bucket key is the hash of the normalized title, so stored TitleHashCode
                    // values must be computed the same way for lookups to find them.
                    int titleHashCode = title.GetHashCode();
                    List<BibliographyXHashCodeIndex> list = new List<BibliographyXHashCodeIndex>();
                    if (SouceCache.ContainsKey(titleHashCode))
                    {
                        foreach (KeyValuePair<Guid, BibliographyXHashCodeIndex> item in SouceCache[titleHashCode])
                        {
                            list.Add(item.Value);
                        }
                    }
                    return list;
                }
            }
        }
        /// <summary>
        /// 判断书名是否已经存在 在文题型数据库中
        /// </summary>
        /// <param name="title"></param>
        /// <returns></returns>
        public bool isRepeat(string title)
        {
            if (String.IsNullOrEmpty(title))
            {
                return false;
            }
            else
            {
                lock (Lock)
                {
                    LoadData();
                    title = DataFormat.ProcessTitle(title);
                    int titleHashCode = title.GetHashCode();
                    List<BibliographyXHashCodeIndex> list = new List<BibliographyXHashCodeIndex>();
                    // The Count check skips buckets that deletes have emptied. A hash match alone
                    // is not enough, so each candidate's stored BibliographyTitle is compared with
                    // the normalized title.
                    if (SouceCache.ContainsKey(titleHashCode) && SouceCache[titleHashCode].Count > 0)
                    {
                        list = GetBibXHashCodeIndex(title);
                        foreach (BibliographyXHashCodeIndex item in list)
                        {
                            if (title == item.BibliographyTitle)
                            {
                                return true;
                            }
                        }
                    }
                    return false;
                }
            }
        }
        /// <summary>
        /// 根据书名 查询
        /// </summary>
        /// <param name="title">书名</param>
        /// <returns></returns>
        public List<List<BibliographyXHashCodeIndex>> GetBibXHashCodeIndex1(string title)
        {
            lock (Lock)
            {
                LoadData();
                List<List<BibliographyXHashCodeIndex>> a_list = new List<List<BibliographyXHashCodeIndex>>();
                // With no title, this returns every bucket holding two or more entries, that is,
                // groups of bibliographies whose titles share a hash, or null when there are none.
                // With a title, it returns a one-element list wrapping that title's bucket.
                if (string.IsNullOrEmpty(title))
                {
                    foreach (KeyValuePair<int, Dictionary<Guid, BibliographyXHashCodeIndex>> item in SouceCache)
                    {
                        List<BibliographyXHashCodeIndex> list = new List<BibliographyXHashCodeIndex>();
                        foreach (KeyValuePair<Guid, BibliographyXHashCodeIndex> icontent in item.Value)
                        {
                            list.Add(icontent.Value);
                        }
                        // Single-entry buckets are not reported, because they have nothing to be
                        // grouped with.
                        if (list.Count > 1)
                        {
                            a_list.Add(list);
                        }
                    }
                    if (a_list.Count > 0)
                    {
                        return a_list;
                    }
                    else
                    {
                        return null;
                    }
                }
                else
                {
                    title = DataFormat.ProcessTitle(title);
                    int titleHashCode = title.GetHashCode();
                    List<BibliographyXHashCodeIndex> list = new List<BibliographyXHashCodeIndex>();
                    if (SouceCache.ContainsKey(titleHashCode))
                    {
                        foreach (KeyValuePair<Guid, BibliographyXHashCodeIndex> item in SouceCache[titleHashCode])
                        {
                            list.Add(item.Value);
                        }
                    }
                    // Exactly one inner list is always added here, and it is empty when no bucket
                    // matched.
                    a_list.Add(list);
                    return a_list;
                }
            }
        }
        #endregion
    }
}
