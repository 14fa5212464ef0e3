/*
 * Stores, queries and deletes shared folder records through a data object fetched on every use for
 * the current user id. Each lookup builds QueryTerms on GroupIdInt, ParentId or FolderId and
 * passes them to SelectItemSetByQueryTerms. Folders form a tree through ParentId, so deleting a
 * folder walks its children recursively. The sibling lookup by group and parent feeds both the
 * duplicate-name check and the search for a free "(n)" number. Synchronize updates a folder if it
 * is stored and inserts it if not.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EvleVo.KMS.Clients;
using EvleVo.KMS.Clients.Model;
using EvleVo.KMS.Clients.Configuration;
using System.Text.RegularExpressions;

namespace EvleVo.KMS.Clients.Business
{
    public class ShareFileFolderBLL
    {
        /// <summary>
        /// Obtained on each access, with the user id current at that moment, and shared by
        /// all instances.
        /// </summary>
        private static PhysicalData<ShareFileFolder> ShareFileFolderDAL { get { return PhysicalData<ShareFileFolder>.GetInstance(UserContext.Current.UserId); } }

        private bool isParent = true;

        /// <summary>
        /// 增加共享目录
        /// </summary>
        /// <param name="folder"></param>
        public void CreateFileFolder(ShareFileFolder folder)
        {
            if (folder != null)
            {
                ShareFileFolderDAL.Insert(folder);
            }
        }

        /// <summary>
        /// 删除共享目录
        /// </summary>
        /// <param name="folderID"></param>
        public void DelteFileFolde(int FolderID, bool isPar)
        {
            // When isPar is false, the folder itself is not deleted here, because the caller has
            // already removed it.
            if (isPar)
            {
                ShareFileFolderDAL.Delete(FolderID);
            }
            // Children are found by ParentId alone, so this lookup does not filter on group.
            List<ShareFileFolder> FolderList = getFolderByParentId(FolderID);
            if (FolderList.Count > 0)
            {
                foreach (ShareFileFolder folder in FolderList)
                {
                    ShareFileFolderDAL.Delete(folder.FolderId);
                    // Passing false stops the child from being deleted twice and deletes its whole
                    // subtree depth-first, one level at a time.
                    DelteFileFolde(folder.FolderId, false);
                }
            }
        }

        /// <summary>
        /// 根据ParentID获取folder
        /// </summary>
        /// <param name="folderID"></param>
        /// <returns></returns>
        public List<ShareFileFolder> getFolderByParentId(int folderID)
        {
            List<ShareFileFolder> list = new List<ShareFileFolder>();
            QueryTerms queryTerms = new QueryTerms(new Term(typeof(ShareFileFolder), "ParentId", folderID, MatchMode.Equals));


            list = ShareFileFolderDAL.SelectItemSetByQueryTerms(queryTerms, new SortOrder());

            return list;
        }

        /// <summary>
        /// 根据GroupID获取ShareFolder，目录是从大到小排序
        /// </summary>
        /// <param name="groupID">小组ID</param>
        /// <returns></returns>
        public List<ShareFileFolder> getFolderByGroupIdOrderSet(int groupID)
        {
            List<ShareFileFolder> list = new List<ShareFileFolder>();
            QueryTerms queryTerms = new QueryTerms(new Term(typeof(ShareFileFolder), "GroupIdInt", groupID, MatchMode.Equals));

            // Results come highest ShareFolderSet first.
            SortOrder sortOrder = new SortOrder(new SortField(typeof(ShareFileFolder), "ShareFolderSet", SortDirection.Descending));

            list = ShareFileFolderDAL.SelectItemSetByQueryTerms(queryTerms, sortOrder);

            return list;
        }

        /// <summary>
        /// 根据GroupID获取ShareFolder
        /// </summary>
        /// <param name="groupID">小组ID</param>
        /// <returns></returns>
        public List<ShareFileFolder> getFolderByGroupId(int groupID)
        {
            List<ShareFileFolder> list = new List<ShareFileFolder>();
            QueryTerms queryTerms = new QueryTerms(new Term(typeof(ShareFileFolder), "GroupIdInt", groupID, MatchMode.Equals));

            // An empty SortOrder supplies no sort field.
            list = ShareFileFolderDAL.SelectItemSetByQueryTerms(queryTerms, new SortOrder());

            return list;
        }

        /// <summary>
        /// 更新共享目录
        /// </summary>
        /// <param name="folder"></param>
        public void UpdateFileFolder(ShareFileFolder folder)
        {
            if (folder != null)
            {
                ShareFileFolderDAL.Update(folder);
            }
        }

        /// <summary>
        /// 判断文件夹名称是否重名
        /// </summary>
        /// <param name="folderID"></param>
        /// <returns></returns>
        public bool FileIsRepatName(string name, int folderParentID, int groupID)
        {
            // Only siblings are compared: folders in the same group that share the given parent.
            List<ShareFileFolder> list = GetFolderByGroupIDAndParentId(groupID, folderParentID);

            foreach (ShareFileFolder folder in list)
            {
                // Uses ordinal, case-sensitive string equality, so "Docs" and "docs" do not clash;
                // a match returns false, meaning the name is taken, and true means it is free.
                if (folder.FolderName == name)
                    return false;
            }
            return true;
        }

        /// <summary>
        /// 根据父ID和GroupId查问文件夹
        /// </summary>
        /// <param name="groupId">小组ID</param>
        /// <param name="folderId">父ID</param>
        /// <returns></returns>
        public List<ShareFileFolder> GetFolderByGroupIDAndParentId(int groupId, int folderId)
        {
            List<ShareFileFolder> list = new List<ShareFileFolder>();
            QueryTerms queryTerms = new QueryTerms(new Term(typeof(ShareFileFolder), "GroupIdInt", groupId, MatchMode.Equals));
            queryTerms.Add(new Term(typeof(ShareFileFolder), "ParentId", folderId, MatchMode.Equals));

            list = ShareFileFolderDAL.SelectItemSetByQueryTerms(queryTerms, new SortOrder());

            return list;
        }

        /// <summary>
        /// 获取可用的Num
        /// </summary>
        /// <param name="groupID"></param>
        /// <param name="folderID"></param>
        /// <returns></returns>
        public int getMaxNum(int groupID, int folderID)
        {
            List<int> numList = new List<int>();
            // Matches only a parenthesised run of digits at the very end of the name, such as
            // "Report(12)".
            Regex r = new Regex(@"\(\d+\)$");
            List<ShareFileFolder> list = GetFolderByGroupIDAndParentId(groupID, folderID);
            foreach (ShareFileFolder folder in list)
            {
                // Regex.Match never returns null; with no match, Value is empty, int.Parse throws
                // and the catch records 0. An unsuffixed name therefore counts as 0, and so does a
                // number too large for int.
                Match m = r.Match(folder.FolderName);
                if (m != null)
                {
                    try
                    {
                        numList.Add(int.Parse(m.Value.Replace("(", "").Replace(")", "")));
                    }
                    catch
                    {
                        numList.Add(0);
                    }
                }
            }
            // With no sibling folders, 1 is returned.
            if (numList.Count == 0)
            {
                return 1;
            }
            else
            {
                //冒泡法排序
                int[] zuidaNum = numList.ToArray();
                // Sorts ascending in place by swapping each later element that is smaller than
                // position i.
                for (int i = 0; i < zuidaNum.Length; i++)
                {
                    for (int j = i; j < zuidaNum.Length; j++)
                    {
                        if (zuidaNum[i] > zuidaNum[j])
                        {
                            int a;
                            a = zuidaNum[j];
                            zuidaNum[j] = zuidaNum[i];
                            zuidaNum[i] = a;
                        }
                    }
                }

                //获取可用的数字
                int maxNum = 0;
                // Returns one more than the last number before the first gap, or one more than the
                // largest number if there is no gap. For example, [1,2,4] gives 3, and [0,1,2]
                // (one unsuffixed name plus (1) and (2)) also gives 3. Duplicates leave a
                // difference of 0, so [1,1,3] gives 2. Because the scan starts at the smallest
                // value, [3,4] gives 5, not 1.
                for (int i = 0; i < zuidaNum.Length; i++)
                {
                    if (i + 1 == zuidaNum.Length)
                    {
                        maxNum = zuidaNum[i] + 1;
                        break;
                    }
                    else
                    {
                        if (zuidaNum[i + 1] - zuidaNum[i] > 1)
                        {
                            maxNum = zuidaNum[i] + 1;
                            break;
                        }
                    }
                }

                // Any zero result is raised to 1, the same value returned for an empty list.
                if (maxNum == 0) maxNum = 1;

                return maxNum;
            }
        }

        /// <summary>
        /// 根据群组ID及FolderId查询Folder
        /// </summary>
        /// <param name="groupId">小组ID</param>
        /// <param name="folderId">FolderId</param>
        /// <returns></returns>
        public ShareFileFolder GetFolderByGroupIDAndFolderId(int groupId, int folderId)
        {
            List<ShareFileFolder> list = new List<ShareFileFolder>();
            QueryTerms queryTerms = new QueryTerms(new Term(typeof(ShareFileFolder), "GroupIdInt", groupId, MatchMode.Equals));
            queryTerms.Add(new Term(typeof(ShareFileFolder), "FolderId", folderId, MatchMode.Equals));

            list = ShareFileFolderDAL.SelectItemSetByQueryTerms(queryTerms, new SortOrder());

            ShareFileFolder folder = null;
            // Only the first row is used; null means no folder with that id exists in the group.
            if (list.Count > 0)
            {
                folder = list[0];
            }
            return folder;

        }

        public void Synchronize(ShareFileFolder folder, int changeType)
        {
            // The existing copy is looked up by group and folder id, and the delete and the update
            // both use that same key.
            ShareFileFolder fileF = GetFolderByGroupIDAndFolderId(folder.GroupIdInt, folder.FolderId);
            // A changeType of 3 deletes the stored row, if there is one; any other value updates
            // or inserts.
            if (changeType == 3)
            {
                if (fileF != null)
                    ShareFileFolderDAL.Delete(folder.FolderId, folder.GroupIdInt);
            }
            else
            {
                if (folder != null)
                {
                    if (fileF != null)
                    {
                        // The stored ShareFolderSet overwrites the incoming value, so a sync never
                        // changes that field on an existing folder.
                        folder.ShareFolderSet = fileF.ShareFolderSet;
                        ShareFileFolderDAL.Update(folder);
                    }
                    else
                        ShareFileFolderDAL.Insert(folder);
                }
            }
        }

        /// <summary>
        /// 删除小组的所有目录
        /// </summary>
        /// <param name="groupID"></param>
        public void DelAllFolderByGroupID(int groupID)
        {
            // Deletes by id and group, one row at a time. Nested folders need no recursion here
            // because the query returns every folder in the group, whatever its parent.
            List<ShareFileFolder> list = getFolderByGroupId(groupID);
            foreach (ShareFileFolder folder in list)
            {
                ShareFileFolderDAL.Delete(folder.FolderId, folder.GroupIdInt);
            }
        }
    }
}
