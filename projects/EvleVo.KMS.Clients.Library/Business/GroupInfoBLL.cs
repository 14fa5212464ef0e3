/*
 * Maintains local group records through a shared PhysicalData<GroupInfo> provider: listing, lookup
 * by integer id, rename, delete, and applying incoming group changes. Synchronize looks up the
 * existing row first, then deletes, updates or inserts. The group count comes from the provider
 * only when it also implements IGroupInfo.
 */
using System;
using System.Collections.Generic;

using EvleVo.KMS.Clients;
using EvleVo.KMS.Clients.IDataAccess;
using EvleVo.KMS.Clients.Model;

using Configuration = EvleVo.KMS.Clients.Configuration;

namespace EvleVo.KMS.Clients.Business
{
    public class GroupInfoBLL
    {
        /// <summary>
        /// Static, so the user id is read once when the class is first touched; all instances and
        /// the static GetGroupCount share this provider.
        /// </summary>
        private static PhysicalData<GroupInfo> GroupInfoDAL = PhysicalData<GroupInfo>.GetInstance(Configuration.UserContext.Current.UserId);
        private TeamWorkSynchronization teamWorkSynchronization = new TeamWorkSynchronization(Configuration.UserContext.SessionId);

        public static int GetGroupCount()
        {
            // A provider that does not implement IGroupInfo gives a count of 0 rather than an
            // error.
            IGroupInfo idao = GroupInfoDAL as IGroupInfo;
            if (idao != null)
            {
                return idao.GroupCount();
            }
            return 0;
        }

        public List<GroupInfo> getGroupList()
        {
            List<GroupInfo> groupInfoList = new List<GroupInfo>();
            groupInfoList = GroupInfoDAL.SelectItemSetByQueryTerms(new QueryTerms(), new SortOrder());
            return groupInfoList;
        }
        /// <summary>
        /// select group info by groupID
        /// </summary>
        public List<GroupInfo> getGroupListByGroupID(int GroupID)
        {
            List<GroupInfo> groupInfoList = new List<GroupInfo>();
            QueryTerms queryTerms = new QueryTerms(new Term(typeof(GroupInfo), "GroupIdInt", GroupID, MatchMode.Equals));
            groupInfoList = GroupInfoDAL.SelectItemSetByQueryTerms(queryTerms, new SortOrder());
            return groupInfoList;
        }

        /// <summary>
        /// update group info
        /// </summary>
        public bool ReName(GroupInfo groupInfo)
        {
            if (groupInfo != null)
                GroupInfoDAL.Update(groupInfo);
            // Returns true whether or not an update ran; a null group is simply ignored.
            return true;
        }

        public void Synchronize(GroupInfo group, int changeType)
        {
            if (group == null) { return; }

            List<GroupInfo> groupInfoList = getGroupListByGroupID(group.GroupIdInt);

            GroupInfo newGroupInfo = null;

            if (groupInfoList.Count > 0)
            {
                newGroupInfo = groupInfoList[0];
            }
            // A changeType of 3 takes the delete branch, which deletes only when a row with the
            // same GroupIdInt exists. Every other value upserts: it updates when a row was found
            // and inserts otherwise.
            switch (changeType)
            {
                case 3:
                    if (newGroupInfo != null) { GroupInfoDAL.Delete(group.GroupIdInt); }
                    break;
                default:
                    if (group != null)
                    {
                        if (newGroupInfo != null) { GroupInfoDAL.Update(group); }
                        else { GroupInfoDAL.Insert(group); }
                    }
                    break;
            }
        }

        /// <summary>
        /// delete group info
        /// </summary>
        public void DelGroupByID(int groupID)
        {
            GroupInfoDAL.Delete(groupID);
        }

        public Guid GetGroupIdByInt(int groupID)
        {
            // Looks up by integer id; an unknown id yields Guid.Empty.
            GroupInfo groupInfo = GroupInfoDAL.SelectItemByItemId(groupID);
            if (groupInfo != null)
            {
                return groupInfo.GroupId;
            }
            return Guid.Empty;
        }
    }
}
