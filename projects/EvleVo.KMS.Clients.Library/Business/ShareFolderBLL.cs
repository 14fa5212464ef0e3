/*
 * Manages shared folders in the local store and keeps them in step with a remote synchronization
 * service. Folder trees hang off a root folder, which is one whose ParentId is empty. Each root
 * owns a Group and the creator's GroupXUserRole row, and child folders inherit the root's GroupId.
 * Create, rename, delete and quit first call the shared SynchronizeProcess with the session id.
 * They write locally, inside a TransactionScope, only when that call returns 0, and otherwise
 * return false. The two Synchronize overloads and DownDeleteShareFolder apply changes arriving
 * from synchronization without calling the service again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using EvleVo.KMS.Clients.Model;
using EvleVo.KMS.Clients.Configuration;
using System.Transactions;
using Ixririo.EvleVo.Model;
using EvleVo.Proofread.Server.Common.Model;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using System.Text.RegularExpressions;
using Group = Ixririo.EvleVo.Model.Group;
namespace EvleVo.KMS.Clients.Business
{
    public class ShareFolderBLL
    {
        /// <summary>
        /// Static initializers run once per type, so every data-access field is bound to the user
        /// id current when ShareFolderBLL is first used, and all instances share them.
        /// </summary>
        private static PhysicalData<ShareFolder> ShareFolderDAL = PhysicalData<ShareFolder>.GetInstance(UserContext.Current.UserId);
        private static PhysicalData<Group> GroupDAL = PhysicalData<Group>.GetInstance(UserContext.Current.UserId);
        private static RelationshipData<GroupXUserRole> GroupXUserRoleDAL = RelationshipData<GroupXUserRole>.GetInstance(UserContext.Current.UserId);
        private static RelationshipData<ShareFolderXBibliography> ShareFolderXBibliographyDAL = RelationshipData<ShareFolderXBibliography>.GetInstance(UserContext.Current.UserId);
        private static PhysicalData<InviteInfos> InviteUserInfosDAL = PhysicalData<InviteInfos>.GetInstance(UserContext.Current.UserId);
        private static PhysicalData<EvleVo.KMS.Clients.Model.Bibliography> bibliographyDAL = PhysicalData<EvleVo.KMS.Clients.Model.Bibliography>.GetInstance(UserContext.Current.UserId);
        /// <summary>
        /// One synchronization client shared by all instances. Callers here treat a return value of
        /// 0 from its update and delete calls as permission to change local data.
        /// </summary>
        private static SynchronizeProcess temp_SynchronizeProcess = new SynchronizeProcess();

        /// <summary>
        /// 通过主键获取对像
        /// </summary>
        /// <param name="shareFolderId">主键ID</param>
        /// <returns></returns>
        public ShareFolder GetItemByItemId(Guid shareFolderId)
        {
            // An empty Guid is rejected with ArgumentNullException even though a Guid cannot be
            // null, so callers that catch by exception type must expect this type.
            if (shareFolderId == Guid.Empty)
            {
                throw new ArgumentNullException("shareFolderId");
            }
            return ShareFolderDAL.SelectItemByItemId(shareFolderId);
        }
        /// <summary>
        /// 添加共享文件夹
        /// </summary>
        /// <param name="child">子共享文件夹对象</param>
        /// <param name="index">文件夹顺序</param>
        /// <param name="parentsFolder">父共享文件夹对象</param>
        /// <returns>创建结果</returns>
        public bool CreatShareFolder(ShareFolder child, int index, ShareFolder parentsFolder)
        {
            // The result turns false only when the remote update returns nonzero. Validation and
            // data-access exceptions propagate to the caller.
            bool result = true;
            if (child == null)
            {
                throw new ArgumentNullException("shareFolder");
            }
            //设置子文件夹的groupid和parentid
            if (parentsFolder.GroupId != Guid.Empty)
            {
                child.GroupId = parentsFolder.GroupId;
                child.ParentId = parentsFolder.ShareFolderId;
            }
            else
            {
                child.GroupId = Guid.NewGuid();
                child.ParentId = Guid.Empty;
            }
            // These fields are set before CheckData, so the duplicate-name lookup below already
            // sees the ParentId chosen above.
            child.DateCreated = DateTime.Now;
            child.UserId = UserContext.Current.UserId;
            child.LastUpdate = DateTime.Now;
            child.Order = index;
            child.Deleted = ItemDeleted.None;
            child.Description = "";
            // CheckData throws on an empty or duplicate name and may shorten the name to 100
            // characters. That is why the group below takes its Name from the checked child.
            child = CheckData(child, Guid.Empty);
            // The group and the membership row are built on every call, but only a root stores
            // them. Group.ShareFolderId links the group back to its root folder.
            Group group = new Group();
            group.GroupId = child.GroupId;
            group.Name = child.ShareFolderName;
            group.Type = GroupType.PrivateGroup;
            group.UserId = child.UserId;
            group.AuthRequired = false;
            group.ShareFolderId = child.ShareFolderId;
            group.DateCreated = child.DateCreated;
            group.LastUpdate = child.DateCreated;
            group.Deleted = ItemDeleted.None;
            // The current user is recorded as the group's Creator.
            GroupXUserRole groupXUser = new GroupXUserRole();
            groupXUser.CreatorID = UserContext.Current.UserId;
            groupXUser.Deleted = ItemDeleted.None;
            groupXUser.GroupId = child.GroupId;
            groupXUser.UserId = UserContext.Current.UserId;
            groupXUser.UserRole = UserRole.Creator;
            // The remote update runs first. If it returns nonzero, nothing is inserted and the
            // scope completes with no local writes.
            using (TransactionScope tran = new TransactionScope())
            {
                int number = temp_SynchronizeProcess.UpdateShareFolder(UserContext.SessionId, child, child.GroupId);
                if (number == 0)
                {
                    ShareFolderDAL.Insert(child);
                    // Only a root inserts a Group and a creator membership. Children rely on the
                    // group their root already owns.
                    if (child.ParentId == Guid.Empty)
                    {
                        GroupDAL.Insert(group);
                        GroupXUserRoleDAL.Add(groupXUser);
                    }
                }
                else
                {
                    result = false;
                }
                tran.Complete();
            }
            return result;
        }
        /// <summary>
        /// 删除共享文件夹
        /// </summary>
        /// <param name="parentFolder">共享文件夹对象</param>
        /// <returns>删除结果</returns>
        public bool Delete(ShareFolder parentFolder)
        {
            bool result = true;
            if (parentFolder == null)
            {
                throw new ArgumentNullException("shareFolder");
            }
            // The remote delete must return 0 before anything local changes. Otherwise the method
            // returns false and leaves local data as it was.
            if (temp_SynchronizeProcess.DeleteShareFolder(UserContext.SessionId, 
                        parentFolder.ShareFolderId, parentFolder.GroupId) == 0)
            {
                // GetChildren appends the subtree depth-first, and the folder itself is added
                // last. For root R with children A and C, where A has child B, the list becomes A,
                // C, B, R.
                List<ShareFolder> folders = new List<ShareFolder>();
                GetChildren(parentFolder.ShareFolderId, folders);
                folders.Add(parentFolder);
                List<Guid> shareFolderIds = new List<Guid>();
                foreach (ShareFolder shareFolder in folders)
                {
                    shareFolderIds.Add(shareFolder.ShareFolderId);
                }
                QueryTerms shareFolderXBibliographyQueryTerms;
                List<ShareFolderXBibliography> shareFolderBibliographys;
                EvleVo.KMS.Clients.Model.Bibliography bibliography;
                List<InviteInfos> inviteInfos;
                List<GroupXUserRole> groups;
                int j, index;
                using (TransactionScope tran = new TransactionScope())
                {
                    // A single In query fetches the bibliography links of every folder in the
                    // subtree.
                    QueryTerms terms = new QueryTerms(new Term(typeof(ShareFolderXBibliography),
                    "ShareFolderId", shareFolderIds.ToArray(), MatchMode.In));
                    List<ShareFolderXBibliography> shareFolderXBibliographys = ShareFolderXBibliographyDAL.SelectItemSetByQueryTerms(terms, new SortOrder());
                    foreach (ShareFolderXBibliography ssb in shareFolderXBibliographys)
                    {
                        // Each link is removed before the query by BibliographyId. That query
                        // therefore counts only links still held by other folders.
                        ShareFolderXBibliographyDAL.Remove(ssb);
                        shareFolderXBibliographyQueryTerms = new QueryTerms(new Term(typeof(ShareFolderXBibliography),
                        "BibliographyId", ssb.BibliographyId, MatchMode.Equals));
                        shareFolderBibliographys = ShareFolderXBibliographyDAL.SelectItemSetByQueryTerms(shareFolderXBibliographyQueryTerms, new SortOrder());
                        // A bibliography with no remaining link is written back. It is flagged
                        // Deleted only when another user owns it, so the current user's own items
                        // keep their state.
                        if (shareFolderBibliographys.Count == 0)
                        {
                            bibliography = bibliographyDAL.SelectItemByItemId(ssb.BibliographyId);
                            if (bibliography.UserId != UserContext.Current.UserId)
                            {
                                bibliography.Deleted = ItemDeleted.Deleted;
                            }
                            bibliographyDAL.Update(bibliography);
                        }
                    }
                    // Group cleanup runs only for a folder with an empty ParentId. Deleting a
                    // subfolder therefore removes just its subtree and links and leaves the group,
                    // invitations and memberships in place.
                    foreach (ShareFolder folder in folders)
                    {
                        if (folder.ParentId == Guid.Empty)
                        {
                            // Invitations and memberships are looked up by parentFolder.GroupId,
                            // which for a root equals folder.GroupId.
                            inviteInfos = GetInviteInfosByGroupId(parentFolder.GroupId);
                            if (inviteInfos.Count > 0)
                            {
                                for (index = 0; index < inviteInfos.Count; index++)
                                {
                                    InviteUserInfosDAL.Delete(inviteInfos[index].InviteID);
                                }
                            }
                            groups = GetGroupXUserRoleByGroupId(parentFolder.GroupId);
                            if (groups.Count > 0)
                            {
                                for (j = 0; j < groups.Count; j++)
                                {
                                    GroupXUserRoleDAL.Remove(groups[j]);
                                }
                            }
                            GroupDAL.Delete(folder.GroupId);
                        }
                        // Every folder row of the subtree is deleted, children before the folder
                        // passed in.
                        ShareFolderDAL.Delete(folder.ShareFolderId);
                    }
                    // Without Complete the scope rolls back, and the removals above would not
                    // persist.
                    tran.Complete();
                }
            }
            else
            {
                result = false;
            }
            return result;
        }
        /// <summary>
        /// 通过父节点查询子共享文件夹名称
        /// </summary>
        /// <param name="ParentId"></param>
        /// <returns></returns>
        public List<ShareFolder> GetShareFolderByParentId(Guid ParentId)
        {
            // Returns direct children only. Deleted rows are not filtered out, and passing
            // Guid.Empty returns the roots.
            QueryTerms terms = new QueryTerms(new Term(typeof(ShareFolder),
                    "ParentId", ParentId, MatchMode.Equals));
            return ShareFolderDAL.SelectItemSetByQueryTerms(terms, new SortOrder());
        }

        /// <summary>
        /// 通过groupId查询GroupXUserRole
        /// </summary>
        /// <param name="groupId">组ID</param>
        /// <returns>返回GroupXUserRole对象集合</returns>
        private List<GroupXUserRole> GetGroupXUserRoleByGroupId(Guid groupId)
        {
            //获取用户组对应关系
            QueryTerms terms = new QueryTerms(new Term(typeof(GroupXUserRole), "GroupId", groupId, MatchMode.Equals));
            // Returns every membership row of the group, whatever its role. Delete and
            // DownDeleteShareFolder remove all of them.
            return GroupXUserRoleDAL.SelectItemSetByQueryTerms(terms, new SortOrder());
        }

        /// <summary>
        /// 通过groupId查询InviteInfos
        /// </summary>
        /// <param name="groupId">组ID</param>
        /// <returns>返回InviteInfos对象集合</returns>
        private List<InviteInfos> GetInviteInfosByGroupId(Guid groupId)
        {
            //获取邀请对应关系
            QueryTerms terms = new QueryTerms(new Term(typeof(InviteInfos), "GroupId", groupId, MatchMode.Equals));
            // Returns the group's invitations, which Delete and DownDeleteShareFolder delete by
            // InviteID.
            return InviteUserInfosDAL.SelectItemSetByQueryTerms(terms, new SortOrder());
        }
        /// <summary>
        /// 通过父文件夹获取子文件夹集合
        /// </summary>
        /// <param name="parentId">父文件夹ID</param>
        /// <returns>子文件夹集合</returns>
        public List<ShareFolder> GetChildren(Guid parentId)
        {
            // Direct children only. The overload below walks the whole subtree.
            QueryTerms queryTerms = new QueryTerms(new Term(typeof(ShareFolder), "ParentId", parentId, MatchMode.Equals));
            return ShareFolderDAL.SelectItemSetByQueryTerms(queryTerms, new SortOrder());
        }
        /// <summary>
        /// 获取文件夹下所有子文件夹
        /// </summary>
        /// <param name="parentId">要获取子文件夹的父文件夹ID</param>
        /// <param name="folders">子文件夹集合</param>
        public void GetChildren(Guid parentId, List<ShareFolder> folders)
        {
            // Recursive depth-first walk. Each level's children are appended to the caller's list,
            // and then each child is descended into, so recursion depth equals tree depth.
            QueryTerms queryTerms = new QueryTerms(new Term(typeof(ShareFolder), "ParentId", parentId, MatchMode.Equals));
            List<ShareFolder> parentFolders = ShareFolderDAL.SelectItemSetByQueryTerms(queryTerms, new SortOrder());
            if (folders != null)
            {
                folders.AddRange(parentFolders);
            }
            else
            {
                folders = new List<ShareFolder>(parentFolders);
            }
            foreach (ShareFolder folder in parentFolders)
            {
                GetChildren(folder.ShareFolderId, folders);
            }
        }
        /// <summary>
        /// 修改共享文件夹
        /// </summary>
        /// <param name="shareFolder">共享文件夹对象</param>
        /// <returns>修改结果</returns>
        public bool UpdateFolder(ShareFolder shareFolder)
        {
            bool result = true;
            if (shareFolder == null)
            {
                throw new ArgumentNullException("shareFolder");
            }
            // LastUpdate is stamped before validation. CheckData receives the folder's own id so
            // that its current name is not counted as a duplicate of itself.
            shareFolder.LastUpdate = DateTime.Now;
            shareFolder = CheckData(shareFolder, shareFolder.ShareFolderId);
            using (TransactionScope tran = new TransactionScope())
            {
                // A root also renames its Group so that Group.Name keeps matching the folder name,
                // as CreatShareFolder first set it. Child folders update only their own row.
                if (temp_SynchronizeProcess.UpdateShareFolder(UserContext.SessionId, shareFolder, shareFolder.GroupId) == 0)
                {
                    if (shareFolder.ParentId == Guid.Empty)
                    {
                        Group group = new Group();
                        // The group is loaded by the folder's GroupId and must exist locally.
                        group = GroupDAL.SelectItemByItemId(shareFolder.GroupId);
                        group.Name = shareFolder.ShareFolderName;
                        GroupDAL.Update(group);
                    }
                    ShareFolderDAL.Update(shareFolder);
                }
                else
                {
                    result = false;
                }
                tran.Complete();
            }
            return result;
        }
        /// <summary>
        /// 通过组ID查询共享文件夹
        /// </summary>
        /// <param name="groupId">组ID</param>
        /// <returns></returns>
        public List<ShareFolder> GetSharefoldersByGroupId(Guid groupId)
        {
            // Children carry their root's GroupId, so this returns every folder of the group at
            // all levels, deleted rows included.
            QueryTerms queryTerms = new QueryTerms(new Term(typeof(ShareFolder), "GroupId", groupId, MatchMode.Equals));
            return ShareFolderDAL.SelectItemSetByQueryTerms(queryTerms, new SortOrder());
        }
        /// <summary>
        /// 查询木有删除的文件夹
        /// </summary>
        /// <returns></returns>
        public int GetFolderCount()
        {
            // Loads every row whose Deleted value is not Deleted and returns the list's Count.
            QueryTerms queryTerms = new QueryTerms(new Term(typeof(ShareFolder), "Deleted", ItemDeleted.Deleted, MatchMode.Unequals));
            return ShareFolderDAL.SelectItemSetByQueryTerms(queryTerms, new SortOrder()).Count;
        }
        /// <summary>
        /// 创建不重复的文件夹名称
        /// </summary>
        /// <param name="parentFolderGuid">父文件夹ID</param>
        /// <returns>新名称</returns>
        public string CreatFolderName(Guid parentFolderGuid)
        {
            // Siblings are matched with Contains, so any sibling name containing the default
            // literal anywhere takes part in the numbering.
            string result = "";
            QueryTerms terms = new QueryTerms(new Term(typeof(ShareFolder),
                 "ParentId", parentFolderGuid, MatchMode.Equals));
            terms.Add(new Term(typeof(ShareFolder), "ShareFolderName", "新建共享文件夹", MatchMode.Contains));
            List<ShareFolder> listFolder = ShareFolderDAL.SelectItemSetByQueryTerms(terms, new SortOrder());
            if (listFolder.Count <= 0)
            {
                result = "新建共享文件夹";
            }
            else
            {
                // For example, siblings named with the bare literal and with the literal plus 2
                // give numbers 0 and 2, so the new name gets suffix 1.
                result = "新建共享文件夹" + GetMaxNum(listFolder);

            }
            return result;
        }
        /// <summary>
        /// 获取最大的编号
        /// </summary>
        /// <returns></returns>
        private int GetMaxNum(List<ShareFolder> listFolder)
        {
            // Collects one number per sibling, taken from the digits at the end of its name.
            List<int> listNum = new List<int>();
            Match match;
            foreach (ShareFolder folder in listFolder)
            {
                // Regex.Match returns a Match object, not null, even when nothing matches. A name
                // without trailing digits gives an empty Value.
                match = Regex.Match(folder.ShareFolderName, @"\d+$");//已数字结尾
                if (match != null)
                {
                    try
                    {
                        // An empty value, or digits beyond int range, make int.Parse throw. The
                        // catch then records 0, so a name without a parsable suffix counts as
                        // number 0.
                        listNum.Add(int.Parse(match.Value));
                    }
                    catch
                    {
                        listNum.Add(0);
                    }
                }
            }
            // Every folder contributes one entry, so this branch is reached only for an empty
            // list, which CreatFolderName never passes.
            if (listNum.Count == 0)
            {
                return 1;
            }
            else
            {
                int[] numbers = listNum.ToArray();
                //排序
                int j;
                int temp;
                // In-place ascending sort. Each position i is compared with every later position,
                // and smaller values are swapped forward.
                for (int i = 0; i < numbers.Length; i++)
                {
                    for (j = i; j < numbers.Length; j++)
                    {
                        if (numbers[i] > numbers[j])
                        {
                            temp = numbers[j];
                            numbers[j] = numbers[i];
                            numbers[i] = temp;
                        }
                    }
                }
                // Finds the first gap. For sorted numbers 0, 1, 3 the gap after 1 gives 2. For 0,
                // 1 there is no gap, so the last value plus one gives 2.
                int nextNum = 0;

                for (int i = 0; i < numbers.Length; i++)
                {
                    if (i + 1 == numbers.Length)
                    {
                        nextNum = numbers[i] + 1;
                        break;
                    }
                    else
                    {
                        if (numbers[i + 1] - numbers[i] > 1)
                        {
                            nextNum = numbers[i] + 1;
                            break;
                        }
                    }
                }
                // Keeps the result from being 0, so the smallest suffix returned is 1.
                if (nextNum == 0)
                {
                    nextNum = 1;
                }
                return nextNum;
            }
        }

        /// <summary>
        /// 验证文件夹名称是否有效且不重名
        /// </summary>
        /// <param name="shareFolder">要验证的共享文件夹</param>
        /// <param name="shareFolderId">当前文件夹ID</param>
        /// <returns>验证后的共享文件夹</returns>
        public ShareFolder CheckData(ShareFolder shareFolder, Guid shareFolderId)
        {
            // A null or empty name is rejected with ArgumentNullException.
            if (string.IsNullOrEmpty(shareFolder.ShareFolderName))
            {
                throw new ArgumentNullException("sharefolder");
            }
            // Names over 100 characters are cut to 100. The duplicate lookup sits in the else
            // branch, so it runs only for names of 100 characters or fewer.
            if (shareFolder.ShareFolderName.Length > 100)
            {
                shareFolder.ShareFolderName = shareFolder.ShareFolderName.Substring(0, 100);
            }
            else if (IsExistRepeatName(shareFolder.ParentId, shareFolder.ShareFolderName, shareFolderId))
            {
                // Callers creating or renaming a folder must handle RepeatFolderNameException.
                throw new RepeatFolderNameException("在当前目录中不允许出现重名的文件夹");
            }
            return shareFolder;
        }
        /// <summary>
        /// Returns true when a sibling under parentFolderGuid has exactly folderName. A non-empty
        /// folderId excludes that folder, which lets a rename keep its own name; create passes
        /// Guid.Empty.
        /// </summary>
        public bool IsExistRepeatName(Guid parentFolderGuid, string folderName, Guid folderId)
        {
            QueryTerms terms = new QueryTerms(new Term(typeof(ShareFolder),
                  "ParentId", parentFolderGuid, MatchMode.Equals));
            terms.Add(new Term(typeof(ShareFolder), "ShareFolderName", folderName, MatchMode.Equals));
            if (folderId != Guid.Empty)
            {
                terms.Add(new Term(typeof(ShareFolder), "ShareFolderId", folderId, MatchMode.Unequals));
            }
            List<ShareFolder> listFolder = ShareFolderDAL.SelectItemSetByQueryTerms(terms, new SortOrder());
            if (listFolder.Count == 0)
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// 更新子文件夹的顺序
        /// </summary>
        /// <param name="shareFolder">更改文件夹排序的文件夹</param>
        /// <param name="index">更改后的顺序</param>
        public void UpdateOrder(ShareFolder shareFolder, int index)
        {
            // Only this folder's Order changes, and siblings are not renumbered here. The local
            // update and Synchronization.Synchronize share one scope, and the remote service is
            // not asked first.
            if (shareFolder == null)
            {
                throw new ArgumentNullException("ShareFolder");
            }
            shareFolder.Order = index;
            shareFolder.LastUpdate = DateTime.Now;
            using (TransactionScope tran = new TransactionScope())
            {
                ShareFolderDAL.Update(shareFolder);
                // Records the update so that the change is propagated.
                Synchronization.Synchronize(Model.ItemType.ShareFolder, shareFolder.ShareFolderId, Model.OperationType.Update);//添加同步
                tran.Complete();
            }
        }
        /// <summary>
        /// 获取文件夹顺序
        /// </summary>
        /// <returns>返回排序后的文件夹集合</returns>
        public List<ShareFolder> Display()
        {
            // Returns non-deleted folders from every parent, not one tree level, ordered by Order
            // ascending.
            QueryTerms terms = new QueryTerms(new Term(typeof(ShareFolder), "Deleted", ItemDeleted.Deleted, MatchMode.Unequals));
            SortOrder sortOrder = new SortOrder(new SortField(typeof(ShareFolder), "Order", SortDirection.Ascending));
            return ShareFolderDAL.SelectItemSetByQueryTerms(terms, sortOrder);
        }
        /// <summary>
        /// 通过文件夹名排序
        /// </summary>
        /// <param name="folderID">文件夹id</param>
        /// <param name="sort">排序方式</param>
        /// <returns></returns>
        public List<ShareFolder> SortByShareFolderName(Guid folderID, SortDirection sort)
        {
            // Direct children of folderID sorted by name in the requested direction. Passing
            // Guid.Empty sorts the roots.
            QueryTerms terms = new QueryTerms(new Term(typeof(ShareFolder), "ParentId", folderID, MatchMode.Equals));
            SortOrder sortOrder = new SortOrder(new SortField(typeof(ShareFolder), "ShareFolderName", sort));
            return ShareFolderDAL.SelectItemSetByQueryTerms(terms, sortOrder);
        }
        /// <summary>
        /// 通过id获取对像
        /// </summary>
        /// <param name="shareFolderId">共享文件夹GUID</param>
        /// <returns></returns>
        public ShareFolder GetShareFolderByItemId(Guid shareFolderId)
        {
            // Same lookup as GetItemByItemId but without the empty-id check.
            return ShareFolderDAL.SelectItemByItemId(shareFolderId);
        }

        /// <summary>
        /// 退出共享文件夹
        /// </summary>
        /// <param name="groupId">组ID</param>
        /// <param name="userId">用户ID</param>
        /// <returns>退出结果</returns>
        public bool QuitGroup(Guid groupId, Guid userId)
        {
            // Both ids must be non-empty. After a 0 from the remote membership delete, local
            // cleanup runs. Any other value returns false with no local change.
            bool result = true;
            if (groupId == Guid.Empty)
            {
                throw new ArgumentNullException("groupId");
            }
            if (userId == Guid.Empty)
            {
                throw new ArgumentNullException("userId");
            }
            if (temp_SynchronizeProcess.DeleteGroupXUserRole(UserContext.SessionId,
                groupId, userId) == 0)
            {
                // Memberships, the group's root folder id and the group's links are all read
                // before the transaction. The group must exist locally, because its ShareFolderId
                // is read directly.
                QueryTerms queryTerms = new QueryTerms(new Term(typeof(GroupXUserRole), "GroupId", groupId, MatchMode.Equals));
                List<GroupXUserRole> groupList = GroupXUserRoleDAL.SelectItemSetByQueryTerms(queryTerms, new SortOrder());
                Guid sharedFolderId = GroupDAL.SelectItemByItemId(groupId).ShareFolderId;
                QueryTerms shareFolderXBibliographyQueryTerms = new QueryTerms(new Term(typeof(ShareFolderXBibliography), "GroupId", groupId, MatchMode.Equals));
                List<ShareFolderXBibliography> shareFolderXBibliographys = ShareFolderXBibliographyDAL.SelectItemSetByQueryTerms(shareFolderXBibliographyQueryTerms, new SortOrder());
                using (TransactionScope tran = new TransactionScope())
                {
                    // With no membership rows nothing local changes and the method still returns
                    // true. Otherwise every membership of the group is removed, not only userId's,
                    // and the group and its root folder row are deleted.
                    if (groupList.Count > 0)
                    {
                        for (int i = 0; i < groupList.Count; i++)
                        {
                            GroupXUserRoleDAL.Remove(groupList[i]);
                        }

                        GroupDAL.Delete(groupId);
                        ShareFolderDAL.Delete(sharedFolderId);

                        // Each of the group's links is removed. Its bibliography is then deleted
                        // when no link from another group remains and another user owns it, so the
                        // current user's items survive.
                        for (int index = 0; index < shareFolderXBibliographys.Count; index++)
                        {
                            ShareFolderXBibliographyDAL.Remove(shareFolderXBibliographys[index]);
                            QueryTerms terms2 = new QueryTerms(new Term(typeof(ShareFolderXBibliography), "BibliographyId", shareFolderXBibliographys[index].BibliographyId, MatchMode.Equals));
                            // Combines both conditions: links to the same bibliography that belong
                            // to a different group.
                            terms2.Add(new QueryTerms(new Term(typeof(ShareFolderXBibliography), "GroupId", shareFolderXBibliographys[index].GroupId, MatchMode.Unequals)));
                            List<ShareFolderXBibliography> sss = ShareFolderXBibliographyDAL.SelectItemSetByQueryTerms(terms2, new SortOrder());
                            if (sss.Count == 0)
                            {
                                if (bibliographyDAL.SelectItemByItemId(shareFolderXBibliographys[index].BibliographyId).UserId != UserContext.Current.UserId)
                                {
                                    bibliographyDAL.Delete(shareFolderXBibliographys[index].BibliographyId);
                                }
                            }
                        }
                    }
                    tran.Complete();
                }
            }
            else
            {
                result = false;
            }
            return result;
        }
        /// <summary>
        /// 通过文献id获得共享文件夹
        /// </summary>
        /// <param name="bibliographyId">文献id</param>
        /// <returns></returns>
        public List<ShareFolder> GetShareFoldersByBibliographyId(Guid bibliographyId)
        {
            // The inner Term over ShareFolderXBibliography is passed as the In value. Folders are
            // thus matched against the ids in link rows for the bibliography.
            QueryTerms queryTerms = new QueryTerms(
                new Term(typeof(ShareFolder), "ShareFolderId",
                    new Term(typeof(ShareFolderXBibliography), "BibliographyId", bibliographyId, MatchMode.Equals),
                MatchMode.In));
           return ShareFolderDAL.SelectItemSetByQueryTerms(queryTerms, new SortOrder());
        }
        /// <summary>
        /// 同步共享文件夹
        /// </summary>
        /// <param name="shareFolder">共享文件夹</param>
        public void Synchronize(ShareFolder shareFolder)
        {
            // A null folder is ignored rather than rejected.
            if (shareFolder == null)
            {
                return;
            }
            // A folder unknown locally is inserted, unless it arrives already deleted, in which
            // case it is dropped.
            if (ShareFolderDAL.SelectItemByItemId(shareFolder.ShareFolderId) == null)
            {
                if (shareFolder.Deleted != ItemDeleted.Deleted)
                {
                    ShareFolderDAL.Insert(shareFolder);
                }
            }
            else
            {
                // A known folder that arrives deleted is removed together with its subtree.
                // Otherwise the local row is overwritten with the incoming one.
                if (shareFolder.Deleted == ItemDeleted.Deleted)
                {
                    DownDeleteShareFolder(shareFolder);
                }
                else
                {
                    ShareFolderDAL.Update(shareFolder);
                }
            }
        }
        /// <summary>
        /// 删除共享文件夹
        /// </summary>
        /// <param name="parentFolder">共享文件夹对象</param>
        public void DownDeleteShareFolder(ShareFolder parentFolder)
        {
            // Local counterpart of Delete. It collects the same subtree and clears the same links
            // and group, but makes no remote call and leaves bibliographies unchanged.
            if (parentFolder == null)
            {
                throw new ArgumentNullException("shareFolder");
            }
            List<ShareFolder> folders = new List<ShareFolder>();
            GetChildren(parentFolder.ShareFolderId, folders);
            folders.Add(parentFolder);
            List<Guid> shareFolderIds = new List<Guid>();
            foreach (ShareFolder shareFolder in folders)
            {
                shareFolderIds.Add(shareFolder.ShareFolderId);
            }
            using (TransactionScope tran = new TransactionScope())
            {
                List<ShareFolderXBibliography> shareFolderBibliographys;
                // All links of the subtree are fetched in one In query and removed.
                shareFolderBibliographys = ShareFolderXBibliographyDAL.SelectItemSetByQueryTerms(
                    new QueryTerms(new Term(typeof(ShareFolderXBibliography),
                    "ShareFolderId", shareFolderIds.ToArray(), MatchMode.In)), new SortOrder());
                foreach (ShareFolderXBibliography shareFolderXBibliography in shareFolderBibliographys)
                {
                    ShareFolderXBibliographyDAL.Remove(shareFolderXBibliography);
                }
                foreach (ShareFolder folder in folders)
                {
                    // As in Delete, only a folder with an empty ParentId removes invitations,
                    // memberships and the group, and every folder row is then deleted.
                    if (folder.ParentId == Guid.Empty)
                    {
                        List<InviteInfos> inviteInfos = GetInviteInfosByGroupId(parentFolder.GroupId);
                        if (inviteInfos.Count > 0)
                        {
                            for (int index = 0; index < inviteInfos.Count; index++)
                            {
                                InviteUserInfosDAL.Delete(inviteInfos[index].InviteID);
                            }
                        }
                        List<GroupXUserRole> groups = GetGroupXUserRoleByGroupId(parentFolder.GroupId);
                        foreach (GroupXUserRole group in groups)
                        {
                            GroupXUserRoleDAL.Remove(group);
                        }
                        GroupDAL.Delete(folder.GroupId);
                    }
                    ShareFolderDAL.Delete(folder.ShareFolderId);
                }
                tran.Complete();
            }
        }

        /// <summary>
        /// 同步文件夹，供异步更新使用
        /// </summary>
        /// <param name="shareFolderId"></param>
        /// <returns></returns>
        public ShareFolder Synchronize(Guid shareFolderId, Guid groupId, string keepData, ChangeType changeType)
        {
            // Returns the resulting folder state so the caller can tell what happened, or null
            // when nothing was found.
            ShareFolder snapshotShareFolder = null;
            // A delete removes only this folder's row, without a subtree or group cascade. It
            // returns the loaded copy with Deleted set, or null when the row was absent.
            if (changeType == ChangeType.Delete)//删除
            {
                snapshotShareFolder = ShareFolderDAL.SelectItemByItemId(shareFolderId);
                if (snapshotShareFolder != null)
                {
                    ShareFolderDAL.Delete(shareFolderId);
                    snapshotShareFolder.Deleted = ItemDeleted.Deleted;
                }
                return snapshotShareFolder;
            }

            ShareFolder shareFolder = null;
            // keepData holds the folder serialized as XML. The reader prohibits DTDs and has no
            // resolver, so a document with a DTD fails with an exception instead of being
            // processed.
            if (!String.IsNullOrEmpty(keepData))
            {
                XmlSerializer xml = new XmlSerializer(typeof(ShareFolder));
                using (MemoryStream mes = new MemoryStream(Encoding.UTF8.GetBytes(keepData)))
                {
                    mes.Position = 0;
                    XmlReaderSettings settings = new XmlReaderSettings();
                    settings.DtdProcessing = DtdProcessing.Prohibit;
                    settings.XmlResolver = null;
                    using (XmlReader reader = XmlReader.Create(mes, settings))
                    {
                        // Malformed XML throws from Deserialize. The as cast yields null for a
                        // different root type, which sends the lookup to the remote fetch below.
                        shareFolder = xml.Deserialize(reader) as ShareFolder;
                    }
                }
            }
            // Without usable keepData, the folder is fetched from the synchronization service.
            if (shareFolder == null)
            {
                shareFolder = temp_SynchronizeProcess.GetShareFolder(UserContext.SessionId, shareFolderId, groupId);
            }
            // A missing or deleted folder writes nothing and is returned as it was.
            if (shareFolder != null && shareFolder.Deleted != ItemDeleted.Deleted)
            {
                // A root needs its group locally. A missing group is fetched remotely and
                // inserted, and an existing one is updated. Either way its ShareFolderId is
                // pointed at this folder, using the groupId argument.
                if (shareFolder.ParentId == Guid.Empty)
                {
                    Group group =
                        GroupDAL.SelectItemByItemId(groupId);
                    if (group == null)
                    {
                        group = temp_SynchronizeProcess.GetGroup(UserContext.SessionId, groupId);
                        if (group != null)
                        {
                            group.ShareFolderId = shareFolder.ShareFolderId;
                            GroupDAL.Insert(group);
                        }
                    }
                    else
                    {
                        group.ShareFolderId = shareFolder.ShareFolderId;
                        GroupDAL.Update(group);
                    }
                }
                // Upsert: the row is updated when it exists locally and inserted otherwise. Unlike
                // the user-facing methods, no TransactionScope wraps these writes.
                if (ShareFolderDAL.SelectItemByItemId(shareFolderId) != null)
                {
                    ShareFolderDAL.Update(shareFolder);
                }
                else
                {
                    ShareFolderDAL.Insert(shareFolder);
                }
            }

            return shareFolder;
        }
    }
}
