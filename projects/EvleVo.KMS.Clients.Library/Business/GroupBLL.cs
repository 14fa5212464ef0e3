/*
 * Reads and stores groups, and the links between groups, share folders and bibliographies, for the
 * current user. The static data-access objects are bound to the user id current when the class is
 * first used. AddInOrUpdateGroup either deletes a group's share folder through ShareFolderBLL or
 * inserts or updates the group row. GetFolderBibMapping turns the flat link rows into a nested
 * lookup.
 */
using System;
using System.Collections.Generic;
using Ixririo.EvleVo.Model;
using EvleVo.KMS.Clients;
using EvleVo.KMS.Clients.Configuration;

namespace EvleVo.KMS.Clients.Business
{
    public class GroupBLL
    {
        private static readonly RelationshipData<ShareFolderXBibliography> ShareFolderXBibliographyDAL = RelationshipData<ShareFolderXBibliography>.GetInstance(UserContext.Current.UserId);
        private static readonly PhysicalData<Group> GroupDAL = PhysicalData<Group>.GetInstance(UserContext.Current.UserId);
        private static readonly ShareFolderBLL shareFolderBLL = new ShareFolderBLL();

        public List<Group> GetLocalGroups()
        {
            // Returns groups whose Deleted flag is not ItemDeleted.Deleted, newest Timestamp first.
            return GroupDAL.SelectItemSetByQueryTerms(new QueryTerms(new Term(typeof(Group), "Deleted", ItemDeleted.Deleted, MatchMode.Unequals)),
                                new SortOrder(new SortField(typeof(Group), "Timestamp", SortDirection.Descending)));
        }
        public static Group SelectGroupByGroupID(Guid groupID)
        {
            return GroupDAL.SelectItemByItemId(groupID);
        }
        /// <summary>
        /// A null group is ignored.
        /// </summary>
        public static void AddInOrUpdateGroup(Group group)
        {
            if (group != null)
            {
                // A group marked deleted is not written to the group table. Instead, its share
                // folder, if found, is marked deleted and passed to DownDeleteShareFolder.
                if (group.Deleted == ItemDeleted.Deleted) { 
                    ShareFolder shareFolder = shareFolderBLL.GetItemByItemId(group.ShareFolderId);
                    if (shareFolder != null) 
                    {
                        shareFolder.Deleted = ItemDeleted.Deleted;
                        shareFolderBLL.DownDeleteShareFolder(shareFolder);
                    }
                }
                else
                {
                    // Inserts the group when no row has its GroupId, and updates the existing row
                    // otherwise.
                    Group tempGroup = GroupDAL.SelectItemByItemId(group.GroupId);
                    if (tempGroup == null)
                    {
                        GroupDAL.Insert(group);
                    }
                    else
                    {
                        GroupDAL.Update(group);
                    }
                }
            }
        }
        /// <summary>
        /// Builds group id → share folder id → bibliography ids from every link row. Rows
        /// (G1,F1,B1) and (G1,F1,B2) give G1 → {F1 → [B1, B2]}; a repeated row adds its
        /// bibliography id twice.
        /// </summary>
        public Dictionary<Guid, Dictionary<Guid, List<Guid>>> GetFolderBibMapping()
        {
            Dictionary<Guid, Dictionary<Guid, List<Guid>>> result = new Dictionary<Guid, Dictionary<Guid, List<Guid>>>();
            List<ShareFolderXBibliography> list = new List<ShareFolderXBibliography>();
            list = ShareFolderXBibliographyDAL.SelectItemSetByQueryTerms(new QueryTerms(), new SortOrder());
            foreach (ShareFolderXBibliography temp in list)
            {
                if (!result.ContainsKey(temp.GroupId))
                {
                    result.Add(temp.GroupId, new Dictionary<Guid, List<Guid>>());
                }
                if (!result[temp.GroupId].ContainsKey(temp.ShareFolderId))
                {
                    result[temp.GroupId].Add(temp.ShareFolderId, new List<Guid>());
                }
                result[temp.GroupId][temp.ShareFolderId].Add(temp.BibliographyId);
            }
            return result;
        }

        /// <summary>
        /// Stores the group by updating its row, without checking that the row exists.
        /// </summary>
        public static void AddGroupVersion(Group group)
        {
            if (group != null)
            {
                GroupDAL.Update(group);
            }
        }

        /// <summary>
        /// Only Delete changes anything: it removes the group row. Every other change type does
        /// nothing.
        /// </summary>
        public static void Synchronize(Guid groupId, ChangeType changeType)
        {
            switch (changeType)
            {
                case ChangeType.Delete:
                    //将指定的群组删除
                    GroupDAL.Delete(groupId);
                    break;
            }
        }
    }
}
