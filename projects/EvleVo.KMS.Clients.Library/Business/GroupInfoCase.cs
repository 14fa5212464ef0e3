/*
 * Keeps a process-wide cache of groups keyed by GroupIdInt, filled from GroupInfoBLL when any
 * method finds it empty. After that, reads come from the cache, and adds or removals change only
 * the cache.
 */
using System.Collections.Generic;
using EvleVo.KMS.Clients.Model;

namespace EvleVo.KMS.Clients.Business
{
    public static class GroupInfoCase
    {
        static GroupInfoBLL groupInfoBLL = new GroupInfoBLL();

        /// <summary>
        /// Empty means not loaded, so if the store has no groups every call queries it again.
        /// </summary>
        public static Dictionary<int, GroupInfo> dicGroupInfo = new Dictionary<int, GroupInfo>();

        public static List<GroupInfo> GetGroupInfoList()
        {
            List<GroupInfo> groupInfoList = new List<GroupInfo>();
            if (dicGroupInfo.Count==0)
            {
                groupInfoList = groupInfoBLL.getGroupList();
                foreach (GroupInfo info in groupInfoList)
                {
                    // Add throws ArgumentException if two groups share a GroupIdInt.
                    dicGroupInfo.Add(info.GroupIdInt, info);
                }
                // The first load returns the store's list; later calls copy the dictionary values,
                // in no guaranteed order.
                return groupInfoList;
            }

            foreach (GroupInfo info in dicGroupInfo.Values)
            {
                groupInfoList.Add(info);
            }
            return groupInfoList;
        }

        public static void AddGroupInfo(GroupInfo group)
        {
            if (dicGroupInfo.Count == 0)
            {
                List<GroupInfo> groupInfoList = groupInfoBLL.getGroupList();
                foreach (GroupInfo info in groupInfoList)
                {
                    dicGroupInfo.Add(info.GroupIdInt, info);
                }
            }

            // Inserts or replaces, so the passed group overrides one loaded from the store.
            if (dicGroupInfo.ContainsKey(group.GroupIdInt))
            {
                dicGroupInfo[group.GroupIdInt] = group;
            }
            else
            {
                dicGroupInfo.Add(group.GroupIdInt, group);
            }
        }

        public static void DelGroupInfo(GroupInfo group)
        {
            if (dicGroupInfo.Count == 0)
            {
                List<GroupInfo> groupInfoList = groupInfoBLL.getGroupList();
                foreach (GroupInfo info in groupInfoList)
                {
                    dicGroupInfo.Add(info.GroupIdInt, info);
                }
            }

            // A null group or unknown id leaves the cache unchanged.
            if (group != null && dicGroupInfo.ContainsKey(group.GroupIdInt))
            {
                dicGroupInfo.Remove(group.GroupIdInt);
            }
        }
    }
}
