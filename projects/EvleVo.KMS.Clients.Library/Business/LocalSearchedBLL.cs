/*
 * Keeps a user's search history, where each LocalSearched record is either a recent search or a
 * saved one, told apart by IsSave. Insert, Edit and Delete pass single records straight to the
 * data object. GetLatelySearch and GetSaveSearch each load every record, sort the whole list in
 * memory and then keep one kind.
 */
using System;
using System.Collections.Generic;
using EvleVo.KMS.Clients;
using EvleVo.KMS.Clients.Model;
using EvleVo.KMS.Clients.Configuration;

namespace EvleVo.KMS.Clients.Business
{
    public class LocalSearchedBLL
    {
        /// <summary>
        /// RefLib数据访问
        /// </summary>
        private static PhysicalData<LocalSearched> LocalSearchedDAL = PhysicalData<LocalSearched>.GetInstance(UserContext.Current.UserId);

        /// <summary>
        /// 获得用户搜索的历史记录
        /// </summary>
        /// <returns></returns>
        public List<LocalSearched> GetLocalSearchedAll()
        {
            // Null terms and order fetch every record, unfiltered and in no requested order.
            return LocalSearchedDAL.SelectItemSetByQueryTerms(null,null);
        }

        /// <summary>
        /// 插入一条搜索记录
        /// </summary>
        /// <param name="local"></param>
        public void Insert(LocalSearched local)
        {
            if (local == null)
            {
                throw new ArgumentNullException("localSearched");
            }
            try
            {
                LocalSearchedDAL.Insert(local);
            }
            catch
            {
                throw;
            }
        }
        /// <summary>
        /// 编辑一条收藏记录
        /// </summary>
        /// <param name="local"></param>
        public void Edit(LocalSearched local)
        {
            if (local == null)
            {
                throw new ArgumentNullException("localSearched");
            }
            try
            {
                LocalSearchedDAL.Update(local);
            }
            catch
            {
                throw;
            }
        }
        /// <summary>
        /// 删除一条搜索记录
        /// </summary>
        /// <param name="headId"></param>
        public void Delete(Guid headId)
        {
            // An empty id is rejected with ArgumentNullException, the same exception used for null
            // records.
            if (headId == Guid.Empty)
            {
                throw new ArgumentNullException("localSearched");
            }
            try
            {
                LocalSearchedDAL.Delete(headId);
            }
            catch
            {
                throw;
            }
        }


        /// <summary>
        /// 获得近期搜索的记录
        /// </summary>
        /// <returns></returns>
        public List<LocalSearched> GetLatelySearch()
        {
            List<LocalSearched> localSearchedList = GetLocalSearchedAll();
            // No records gives null here, not an empty list.
            if (localSearchedList == null || localSearchedList.Count <= 0)
                return null;

            // A single record is returned alone only if it is unsaved, and null otherwise.
            if (localSearchedList.Count == 1)
            {
                if (!localSearchedList[0].IsSave)
                    return localSearchedList;
                return null;    
            }

            //排序
            for (Int32 i = 1; i < localSearchedList.Count; i++)
            {
                // Entries with a later SearchTime are swapped toward the front. Times 1, 3, 2
                // become 3, 1, 2 when i is 1, and 3, 2, 1 when i is 2.
                for (Int32 j = 0; j < localSearchedList.Count; j++)
                {
                    if (localSearchedList[i].SearchTime.CompareTo(localSearchedList[j].SearchTime) > 0)
                    {
                        LocalSearched localSearched = localSearchedList[i];
                        localSearchedList[i] = localSearchedList[j];
                        localSearchedList[j] = localSearched;
                    }
                }
            }

            List<LocalSearched> list = new List<LocalSearched>();
            // Filtering after the sort keeps the newest-first order; if every record is saved, an
            // empty list is returned.
            foreach (LocalSearched localSearched in localSearchedList)
            {
                if (!localSearched.IsSave)
                {
                    list.Add(localSearched);
                }
            }
            return list;
        }

        /// <summary>
        /// 获得收藏的搜索条件
        /// </summary>
        /// <returns></returns>
        public List<LocalSearched> GetSaveSearch()
        {
            List<LocalSearched> localSearchedList = GetLocalSearchedAll();
            if (localSearchedList == null) localSearchedList = LocalSearchedDAL.SelectItemSetByQueryTerms(null,null);
                
            // An empty list gets past this check and ends as an empty result list.
            if (localSearchedList == null || localSearchedList.Count < 0)
                return null;

            if (localSearchedList.Count == 1)
            {
                if (localSearchedList[0].IsSave)
                {
                    return localSearchedList;
                }
                return null;
            }

            //排序
            for (Int32 i = 1; i < localSearchedList.Count; i++)
            {
                for (Int32 j = 0; j < localSearchedList.Count; j++)
                {
                    // Sorts ascending by Name through string.CompareTo; names "b", "a" end as "a",
                    // "b".
                    if (localSearchedList[i].Name.CompareTo(localSearchedList[j].Name) < 0)
                    {
                        LocalSearched localSearched = localSearchedList[i];
                        localSearchedList[i] = localSearchedList[j];
                        localSearchedList[j] = localSearched;
                    }
                }
            }

            List<LocalSearched> list = new List<LocalSearched>();
            foreach (LocalSearched localSearched in localSearchedList)
            {
                if (localSearched.IsSave)
                {
                    list.Add(localSearched);
                }
            }
            return list;
        
        }

        





    }
}
