/*
 * Keeps a process-wide, in-memory cache of bibliographies grouped by folder. Each folder id maps
 * to a dictionary keyed by bibliography id, and Guid.Empty stands for the collection of all
 * non-deleted entries. Folders are filled from BibliographyBLL queries by
 * GetBibliographiesByFolderId, AddFolder and AddBibliography. Later edits are pushed into every
 * folder that already holds the entry. Adding to a specific folder also adds to the Guid.Empty
 * collection, while removal works either on one folder or across all folders. Every method that
 * touches the cache takes the same lock, and nested calls rely on that lock being re-entrant.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EvleVo.KMS.Clients.Model;

namespace EvleVo.KMS.Clients.Business
{
    public class CacheData
    {
        #region 参数
        /// <summary>
        /// The outer key is a folder id, with Guid.Empty for the all-entries collection, and the
        /// inner key is BibliographyId. Because the field is static, it is shared by every
        /// CacheData instance, not only the one GetInstance returns.
        /// </summary>
        static Dictionary<Guid, Dictionary<Guid, Bibliography>> SouceCache = new Dictionary<Guid, Dictionary<Guid, Bibliography>>();
        static BibliographyBLL BllBibliography = new BibliographyBLL();
        static CacheData SingleCache = null;
        /// <summary>
        /// This is the lock target. Because it holds a string literal, which the runtime interns,
        /// every instance locks the same object, matching the static cache it guards.
        /// </summary>
        private string Lock = "Cache";
        #endregion

        public static List<DocumentStyle> SouceDocument { get; set; }

        /// <summary>
        /// Creates the shared instance on the first call and returns that same instance on later
        /// calls.
        /// </summary>
        public static CacheData GetInstance()
        {
            if (SingleCache == null)
            {
                SingleCache = new CacheData();
            }
            return SingleCache;
        }

        /// <summary>
        /// 得到当前文件夹下所有带全文数据
        /// </summary>
        /// <param name="folderId"></param>
        /// <returns></returns>
        public List<Bibliography> GetBibliographiesByFolderId(Guid folderId)
        {
            lock (Lock)
            {
                List<Bibliography> bibliographies = new List<Bibliography>();
                if (SouceCache.ContainsKey(folderId))
                {
                    //从缓存数据库中得到文件集合
                    Dictionary<Guid, Bibliography> sourceBibs = SouceCache[folderId];
                    if (sourceBibs != null)
                    {
                        foreach (KeyValuePair<Guid, Bibliography> vKeyValuePair in sourceBibs)
                        {
                            // Only entries with a non-empty LocalFulltext are returned from the
                            // cache; the others stay cached but are skipped.
                            if (string.IsNullOrEmpty(vKeyValuePair.Value.LocalFulltext)) continue;
                            bibliographies.Add(vKeyValuePair.Value);
                        }
                    }

                }
                else
                {
                    // An unknown folder gets an empty entry here. The reload below then always
                    // overwrites it, because the result list is still empty at that point.
                    SouceCache.Add(folderId, new Dictionary<Guid, Bibliography>());
                }
                //如果文件数据库中没有数据则从数据库中查询之后放入缓存中
                if (bibliographies == null || bibliographies.Count <= 0)
                {
                    // This runs when the folder was uncached or held no full-text entry. For
                    // example, a cached folder with three entries and no full text yields an empty
                    // list, so the full-text query runs and its result replaces all three cached
                    // entries.
                    if (folderId == Guid.Empty)
                    {
                        bibliographies = BllBibliography.GetBibliographiesByNoDeletedHaveFullText();
                    }
                    else
                    {
                        bibliographies = BibliographyBLL.SearchBibliographiesByFolderIDHaveFullText(folderId);
                    }
                    Dictionary<Guid, Bibliography> sourceBibs = new Dictionary<Guid, Bibliography>();
                    if (bibliographies != null)
                    {
                        foreach (Bibliography vBibliography in bibliographies)
                        {
                            // When the query result holds duplicate ids, the first occurrence is
                            // kept.
                            if (!sourceBibs.ContainsKey(vBibliography.BibliographyId))
                            {
                                sourceBibs.Add(vBibliography.BibliographyId, vBibliography);
                            }
                        }
                    }
                    // If the query returned null, the folder is cached as empty and null is
                    // returned to the caller.
                    SouceCache[folderId] = sourceBibs;

                }

                return bibliographies;
            }
        }

        /// <summary>
        /// Queries the store directly without reading or filling the cache. Guid.Empty selects all
        /// non-deleted bibliographies, and any other id selects that folder's bibliographies.
        /// </summary>
        public List<Bibliography> getNoDeledateHaveFullText(Guid folderID)
        {
            List<Bibliography> NoDeleteBibliographies = new List<Bibliography>();
            if (folderID == Guid.Empty)
            {
                NoDeleteBibliographies = BllBibliography.GetBibliographiesByNoDeleted();
            }
            else
            {
                NoDeleteBibliographies = BibliographyBLL.SearchBibliographiesByFolderID(folderID);
            }
            return NoDeleteBibliographies;
        }
        /// <summary>
        /// Also bypasses the cache. Guid.Empty asks for all entries whose sample flag is false, and
        /// any other id goes to SearchNoDelNoSampleByFolderID for that folder.
        /// </summary>
        public List<Bibliography> getNoDeleteNoSampleBiFolderID(Guid foderID)
        {
            List<Bibliography> NodeleNoSampleBibs = new List<Bibliography>();
            if (foderID == Guid.Empty)
            {
                NodeleNoSampleBibs = BllBibliography.GetBibliographiesByIsSample(false);
            }
            else
            {
                NodeleNoSampleBibs = BibliographyBLL.SearchNoDelNoSampleByFolderID(foderID);
            }
            return NodeleNoSampleBibs;
        }
        /// <summary>
        /// 创建当前文件夹缓存
        /// </summary>
        /// <param name="folderID"></param>
        public void AddFolder(Guid folderID)
        {
            lock (Lock)
            {

                //从数据库中查询该文件夹下的文献集合
                List<Bibliography> bibliographies = new List<Bibliography>();
                // Unlike GetBibliographiesByFolderId, this loads entries regardless of full text.
                // The result always replaces whatever the folder held before.
                if (folderID == Guid.Empty)
                {
                    bibliographies = BllBibliography.GetBibliographiesByNoDeleted();
                }
                else
                {
                    bibliographies = BibliographyBLL.SearchBibliographiesByFolderID(folderID);
                }
                Dictionary<Guid, Bibliography> sourceBibs = new Dictionary<Guid, Bibliography>();

                foreach (Bibliography vBibliography in bibliographies)
                {
                    if (!sourceBibs.ContainsKey(vBibliography.BibliographyId))
                    {
                        sourceBibs.Add(vBibliography.BibliographyId, vBibliography);
                    }
                }
                //添加到当前缓存数据库中
                if (SouceCache.ContainsKey(folderID))
                {
                    SouceCache[folderID] = sourceBibs;
                }
                else
                {
                    SouceCache.Add(folderID, sourceBibs);
                }
            }
        }
        /// <summary>
        /// 删除当前文件夹缓存
        /// </summary>
        /// <param name="folderID"></param>
        public void DelFolder(Guid folderID)
        {
            lock (Lock)
            {
                // The Guid.Empty collection is never dropped here, so the all-entries cache
                // survives folder deletions.
                if (folderID == Guid.Empty)
                {
                    return;
                }
                if (SouceCache.ContainsKey(folderID))
                {
                    SouceCache.Remove(folderID);
                }
            }
        }

        /// <summary>
        /// 更新当前修改的文献，用于编辑和更改文献
        /// </summary>
        /// <param name="bibliography"></param>
        public void UpdateBibliography(Bibliography bibliography)
        {
            lock (Lock)
            {
                if (bibliography == null) return;
                //遍历所有的文件夹找到该文件夹 存在该文献则更新否则不处理
                foreach (KeyValuePair<Guid, Dictionary<Guid, Bibliography>> vKeyValuePair in SouceCache)
                {
                    // Only folders that already contain the id are touched, and a folder cached as
                    // empty is skipped. Nothing is added when no folder holds the id.
                    if (vKeyValuePair.Value != null && vKeyValuePair.Value.Count > 0 && vKeyValuePair.Value.ContainsKey(bibliography.BibliographyId))
                    {
                        vKeyValuePair.Value[bibliography.BibliographyId] = bibliography;
                    }

                }
            }
        }
        /// <summary>
        /// 更新文献，如果没有就添加
        /// </summary>
        /// <param name="bibliography"></param>
        public void UpdateSynBibliography(Bibliography bibliography)
        {
            lock (Lock)
            {
                if (bibliography == null) return;
                bool isUpdate = false;
                //遍历所有的文件夹找到该文件夹 存在该文献则更新否则不处理
                foreach (KeyValuePair<Guid, Dictionary<Guid, Bibliography>> vKeyValuePair in SouceCache)
                {
                    if (vKeyValuePair.Value != null && vKeyValuePair.Value.Count > 0 && vKeyValuePair.Value.ContainsKey(bibliography.BibliographyId))
                    {
                        vKeyValuePair.Value[bibliography.BibliographyId] = bibliography;
                        isUpdate = true;
                    }

                }
                // When no folder held the entry, it goes into the Guid.Empty collection.
                // AddBibliography takes the same lock again, which works because C# locks are
                // re-entrant for the owning thread.
                if (!isUpdate)
                {
                    AddBibliography(bibliography, Guid.Empty);
                }
            }
        }

        /// <summary>
        /// 往该文件夹下或所有下添加文献
        /// </summary>
        /// <param name="bibliography"></param>
        /// <param name="folderId"></param>
        public void AddBibliography(Bibliography bibliography, Guid folderId)
        {
            // The recursion at the end mirrors the entry into the Guid.Empty collection. For
            // example, adding to folder F runs once for F and then once for Guid.Empty, where it
            // stops because that folder id is empty.
            lock (Lock)
            {
                // An uncached folder is first loaded in full from the store, so the new entry
                // joins the existing data rather than forming a one-entry folder.
                if (!SouceCache.ContainsKey(folderId))
                {
                    AddFolder(folderId);
                }
                if (SouceCache[folderId] == null)
                {
                    SouceCache[folderId] = new Dictionary<Guid, Bibliography>();
                }
                if (!SouceCache[folderId].ContainsKey(bibliography.BibliographyId))
                {
                    SouceCache[folderId].Add(bibliography.BibliographyId, bibliography);
                }
                else
                {
                    // An existing entry with the same id is replaced, so repeated adds leave a
                    // single copy in the folder.
                    SouceCache[folderId][bibliography.BibliographyId] = bibliography;
                }
                //添加到所有中
                if (folderId != Guid.Empty)
                    AddBibliography(bibliography, Guid.Empty);
            }
        }
        /// <summary>
        /// 在当前文件夹下删除一个文献，因为可能有其他文件夹里面也有该文件所以不能madeleted
        /// </summary>
        /// <param name="bibliographyId"></param>
        /// <param name="folderId"></param>
        public void DelBibliographyFromCurrnt(Guid bibliographyId, Guid folderId)
        {
            lock (Lock)
            {
                // Passing Guid.Empty removes the entry only from the all-entries collection, and
                // other folders keep it. A missing folder or id is ignored.
                if (SouceCache.ContainsKey(folderId) && SouceCache[folderId] != null && SouceCache[folderId].ContainsKey(bibliographyId))
                {
                    SouceCache[folderId].Remove(bibliographyId);
                }

            }
        }
        /// <summary>
        /// 彻底删除一个文献 
        /// </summary>
        /// <param name="bibliographyId"></param>
        public void DelBibliographyFromAll(Guid bibliographyId)
        {
            lock (Lock)
            {
                // Removes the id from every cached folder, the Guid.Empty collection included.
                // Only the inner dictionaries change, so enumerating the outer one stays valid.
                foreach (KeyValuePair<Guid, Dictionary<Guid, Bibliography>> vKeyValuePair in SouceCache)
                {
                    if (SouceCache.Values != null && vKeyValuePair.Value.ContainsKey(bibliographyId))
                    {
                        vKeyValuePair.Value.Remove(bibliographyId);
                    }
                }
            }
        }
    }
}
