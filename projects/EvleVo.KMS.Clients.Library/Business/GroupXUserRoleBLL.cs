/*
 * Keeps the local store of group memberships in step with synchronized changes, and offers lookups
 * over memberships and share-folder bibliography links. Every store handle here is a static field
 * bound to the user id that is current when the class is first used, so all instances share them.
 * SynchronizeGroupXUserRole is the main path. A Delete change for the current user removes the
 * group's share folders, links, bibliographies left with no other link and the group row, and a
 * Delete for any user then drops the membership row. Any other change reads the new membership
 * from XML or the sync service, records the user's invite details if absent, and replaces the
 * membership in one transaction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using EvleVo.KMS.Clients.Configuration;
using System.IO;
using Ixririo.EvleVo.Model;
using System.Xml.Serialization;
using System.Transactions;
using EvleVo.KMS.Clients.Model;

namespace EvleVo.KMS.Clients.Business
{
    public class GroupXUserRoleBLL
    {
        /// <summary>
        /// This handle is bound once, at type initialization, to UserContext.Current.UserId. A
        /// later change of current user in the same process does not rebind it or the other static
        /// handles below.
        /// </summary>
        private static RelationshipData<GroupXUserRole> GroupXUserRoleDAL = RelationshipData<GroupXUserRole>.GetInstance(UserContext.Current.UserId);
        private static PhysicalData<InviteUserInfos> InviteUserInfosDAL = PhysicalData<InviteUserInfos>.GetInstance(UserContext.Current.UserId);
        /// <summary>
        /// This is the remote sync client, used to fetch a membership or a user's details when they
        /// are not supplied locally.
        /// </summary>
        private static SynchronizeProcess synchronizeProcess = new SynchronizeProcess(); 

        //For Group
        private static PhysicalData<Group> GroupDAL = PhysicalData<Group>.GetInstance(UserContext.Current.UserId);
        private static PhysicalData<ShareFolder> ShareFolderDAL = PhysicalData<ShareFolder>.GetInstance(UserContext.Current.UserId);
        private static RelationshipData<ShareFolderXBibliography> ShareFolderXBibliographyDAL =  RelationshipData<ShareFolderXBibliography>.GetInstance(UserContext.Current.UserId);
        /// <summary>
        /// The delete path uses this to update or delete bibliographies that no other share folder
        /// still links to.
        /// </summary>
        private static BibliographyBLL bibliographyBLL = new BibliographyBLL();

        #region Read

        /// <summary>
        /// Returns every membership row that matches both ids exactly. An empty Guid for either id
        /// raises ArgumentNullException instead of running a query. SynchronizeGroupXUserRole uses
        /// the count to decide whether an existing row must be removed.
        /// </summary>
        public List<GroupXUserRole> GetItemByGroupIdAndUserId(Guid groupId, Guid userId)
        {
            if (groupId == Guid.Empty)
            {
                throw new ArgumentNullException("groupId");
            }
            if (userId == Guid.Empty)
            {
                throw new ArgumentNullException("userId");
            }

            QueryTerms queryTerms = new QueryTerms(new Term(typeof(GroupXUserRole), "GroupId", groupId, MatchMode.Equals));
            queryTerms.Add(new Term(typeof(GroupXUserRole), "UserId", userId, MatchMode.Equals));
            return GroupXUserRoleDAL.SelectItemSetByQueryTerms(queryTerms, new SortOrder());
        }
        /// <summary>
        /// The universal function about GetItemByGroupIdAndUserId
        /// </summary>
        /// <param name="groupId">groupId</param>
        /// <returns>List of GroupXUserRole</returns>
        public List<GroupXUserRole> GetItemByGroupIdAndUserId(Guid groupId)
        {
            // This overload filters by group only and returns the rows of all members. An empty id
            // is refused in the same way.
            if (groupId == Guid.Empty)
            {
                throw new ArgumentNullException("groupId");
            }
            QueryTerms queryTerms = new QueryTerms(new Term(typeof(GroupXUserRole), "GroupId", groupId, MatchMode.Equals));
            return GroupXUserRoleDAL.SelectItemSetByQueryTerms(queryTerms, new SortOrder());
        }
        #endregion

        #region Write

        /// <summary>
        /// Add member into group.
        /// </summary>
        /// <param name="groupXUserRole"></param>
        public void AddUserToGroup(GroupXUserRole groupXUserRole)
        {
            if (groupXUserRole == null)
            {
                throw new ArgumentNullException("groupXUserRole");
            }
            
            GroupXUserRoleDAL.Add(groupXUserRole);
        }

        /// <summary>
        /// Remove member from group.
        /// </summary>
        /// <param name="groupXUserRole"></param>
        public void RemoveUserFromGroup(GroupXUserRole groupXUserRole)
        {
            if (groupXUserRole == null)
            {
                throw new ArgumentNullException("groupXUserRole");
            }

            GroupXUserRoleDAL.Remove(groupXUserRole);
        }
        /// <summary>
        /// Get ShareFolderXBibliography By GroupId
        /// </summary>
        /// <param name="groupId">groupId</param>
        /// <returns></returns>
        public List<ShareFolderXBibliography> GetShareFolderXBibliographyByGroupId(Guid groupId)
        {
            // There is no empty-id guard here, so Guid.Empty is queried like any other value.
            QueryTerms queryTerms = new QueryTerms(new Term(typeof(ShareFolderXBibliography), "GroupId", groupId, MatchMode.Equals));
            return ShareFolderXBibliographyDAL.SelectItemSetByQueryTerms(queryTerms, new SortOrder());
           
        }
        /// <summary>
        /// Judge whether bibliography in other share folder exist
        /// </summary>
        /// <param name="bibliographyId">bibliographyId</param>
        /// <returns>True:exist Flase:not exist</returns>
        public bool IsOtherExists(Guid bibliographyId)
        {
            QueryTerms queryTerms = new QueryTerms(new Term(typeof(ShareFolderXBibliography), "BibliographyId", bibliographyId, MatchMode.Equals));
            List<ShareFolderXBibliography> items= ShareFolderXBibliographyDAL.SelectItemSetByQueryTerms(queryTerms, new SortOrder());
            // Counts the link rows for this bibliography across all folders. When the delete path
            // calls this, the link being processed is still stored and accounts for one row.
            // Example: one row means only that link exists, so false is returned; two rows mean
            // another folder also holds the bibliography.
            if (items.Count > 1)
                return true;
            return false;
        }

        /// <summary>
        /// Applies one synchronized membership change for the group and user, and returns download
        /// events for share folders marked deleted. The list is filled only on a Delete for the
        /// current user and is empty otherwise. groupXUserRoleStr is read only on non-Delete
        /// changes.
        /// </summary>
        public List<ItemSynchronizedEventArgs> SynchronizeGroupXUserRole(Guid groupId, Guid userId, string groupXUserRoleStr, ChangeType changeType)
        {
            List<ItemSynchronizedEventArgs> synchronizedGroups = new List<ItemSynchronizedEventArgs>();

            if (changeType == ChangeType.Delete)
            {
                // Local group content is removed only when the current user leaves the group. For
                // any other user, only the membership row below is removed.
                if (userId == UserContext.Current.UserId)
                {
                    // Update old Groups.
                    QueryTerms queryTerms = new QueryTerms(new Term(typeof(ShareFolder), "GroupId", groupId, MatchMode.Equals));

                    List<ShareFolder> oldGroups = ShareFolderDAL.SelectItemSetByQueryTerms(queryTerms, new SortOrder());
                    foreach (ShareFolder group in oldGroups)
                    {
                        // The flag is set on the loaded objects that go into the returned events.
                        // A ShareFolder carrying only GroupId is then handed to UpdateByOldId
                        // after the loop.
                        group.Deleted = ItemDeleted.Deleted;
                        ItemSynchronizedEventArgs e = new ItemSynchronizedEventArgs(SynchronizeDirection.Download);
                        e.Item = group;
                        synchronizedGroups.Add(e);
                    }
                    ShareFolderDAL.UpdateByOldId(new ShareFolder() { GroupId = groupId });
                    //Delete NewGouprelElement and related Bibliography.
                    List<ShareFolderXBibliography> ShareFolderXBibliographys = GetShareFolderXBibliographyByGroupId(groupId);
                    foreach (ShareFolderXBibliography ShareFolderXBibliography in ShareFolderXBibliographys)
                    {
                        // A bibliography that is also linked from another folder is kept as it is,
                        // and only this link row is removed.
                        if (!IsOtherExists(ShareFolderXBibliography.BibliographyId))
                        {
                            EvleVo.KMS.Clients.Model.Bibliography bibliography = null;

                            // IsCurrentData also returns the bibliography through its out
                            // parameter. When it reports true, the record is kept and saved with
                            // Creator cleared to Guid.Empty; otherwise the record is deleted,
                            // passing true. A null bibliography is skipped on either branch.
                            if (bibliographyBLL.IsCurrentData(ShareFolderXBibliography.BibliographyId, out bibliography))
                            {
                                if (bibliography != null)
                                {
                                    bibliography.Creator = Guid.Empty;
                                    bibliographyBLL.UpdateBibliography(bibliography);
                                }
                            }
                            else
                            {
                                if (bibliography != null)
                                {
                                    bibliographyBLL.Delete(bibliography , true);
                                }
                            }
                        }
                        // The link is removed only after IsOtherExists has counted it. That order
                        // is why the check uses more than one as its threshold.
                        ShareFolderXBibliographyDAL.Remove(ShareFolderXBibliography);
                    }
                    //Delete old Group.
                    if (GroupDAL.SelectItemByItemId(groupId) != null)
                    {
                        // The group is deleted only if it is still present, so a repeated Delete
                        // change does not call Delete on a missing row.
                        GroupDAL.Delete(groupId);
                    }
                }
                //As a member of more than one department,user not need to update this relation.
                if (GetItemByGroupIdAndUserId(groupId, userId).Count > 0)
                {
                    // This runs for any user, current or not, and only when a row exists for the
                    // pair.
                    GroupXUserRoleDAL.Remove(new GroupXUserRole() { GroupId = groupId, UserId = userId });
                }

                return synchronizedGroups;
            }
            else
            {                
                //Add new group or update group.
                GroupXUserRole newGroupXUserRole = null;

                // A non-empty string is read as UTF-8 XML for GroupXUserRole. Malformed XML throws
                // from Deserialize, and the as-cast yields null if the result is not that type.
                if (!string.IsNullOrEmpty(groupXUserRoleStr))
                {
                    XmlSerializer xss = new XmlSerializer(typeof(GroupXUserRole));
                    using (MemoryStream mstream = new MemoryStream(Encoding.UTF8.GetBytes(groupXUserRoleStr)))
                    {
                        mstream.Position = 0;
                        newGroupXUserRole = xss.Deserialize(mstream) as GroupXUserRole;
                    }
                }
                if (newGroupXUserRole == null)
                {
                    // This fallback is reached when no string was given or deserialization
                    // produced null. If it also yields null, the membership step below is skipped.
                    newGroupXUserRole = synchronizeProcess.GetGroupXUserRole(UserContext.SessionId, groupId, userId);
                }

                // The invite-info insert and the membership replacement commit together. An
                // exception before Complete rolls both back when the scope is disposed.
                using (TransactionScope ts = new TransactionScope())
                {

                    User user;

                    InviteUserInfos newInviteUserInfos;
                    //check InviteUserInfos exits
                    if (InviteUserInfosDAL.SelectItemByItemId(userId) == null)
                    {

                        // Details are fetched only when no InviteUserInfos row exists for userId.
                        // A null reply inserts nothing and does not stop the membership step.
                        user = synchronizeProcess.GetUserBaseMessage(UserContext.SessionId, userId);
                        if (user != null)
                        {
                            newInviteUserInfos = new InviteUserInfos();
                            newInviteUserInfos.UserId = user.UserId;
                            newInviteUserInfos.UserName = user.Username;
                            newInviteUserInfos.Email = user.Email;
                            newInviteUserInfos.RealName = user.FullName;
                            newInviteUserInfos.Unit = user.Department;
                            InviteUserInfosDAL.Insert(newInviteUserInfos);
                        }

                    }


                    if (newGroupXUserRole != null)
                    {
                        //As a member of more than one department,user not need to update this relation.
                        if (GetItemByGroupIdAndUserId(groupId, userId).Count > 0)
                        {
                            // The membership is replaced rather than updated: any existing row for
                            // the pair is removed first, and the new row is added even when none
                            // existed.
                            GroupXUserRoleDAL.Remove(new GroupXUserRole() { GroupId = groupId, UserId = userId });
                        }
                        GroupXUserRoleDAL.Add(newGroupXUserRole);
                    }
                    ts.Complete();
                }

                return synchronizedGroups;

            }
        }
        #endregion
    }
}
