/*
 * Keeps the local table of shared folders up to date, both for user actions and for incoming
 * changes applied through Synchronize. Folders form a tree through ParentId and belong to a group
 * through GroupIdInt; most reads are single queries on those two fields. The naming helpers
 * isRepatName and getMaxNum work on the children of one parent within one group. DelteCardFolde
 * walks the tree recursively to delete a folder and its descendants, and DelAllFolderByGroupID
 * clears a group. The data-access property asks PhysicalData for an instance on every access,
 * using the user current at that moment rather than a cached one.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using EvleVo.KMS.Clients.Model;
using EvleVo.KMS.Clients.Configuration;

using EvleVo.KMS.Clients;
using System.Text.RegularExpressions;

namespace EvleVo.KMS.Clients.Business
{
    public class ShareBibFolderBLL
    {
        private bool isParent = true;
        // 共享卡片分组
        private static PhysicalData<ShareBibFolder> ShareBibFolderFolderDAL { get { return PhysicalData<ShareBibFolder>.GetInstance(UserContext.Current.UserId); } }

        /// <summary>
        /// A null folder is ignored silently rather than rejected.
        /// </summary>
        public void CreateShareBibFolder(ShareBibFolder folder)
        {
            if (folder != null)
            {
                ShareBibFolderFolderDAL.Insert(folder);
            }
        }

        /// <summary>
        /// With isPar true, the folder itself is deleted first. The recursive calls pass false
        /// because the loop has already deleted each child before visiting that child's own
        /// children. Each call runs one ParentId query, so a folder with 5 descendants causes 6
        /// queries. Deletes here pass only the folder id, with no group.
        /// </summary>
        public void DelteCardFolde(int FolderID,bool isPar)
        {
            if (isPar)
            {
                ShareBibFolderFolderDAL.Delete(FolderID);
            }
            // Children are found by ParentId alone, across all groups.
            List<ShareBibFolder> arraylist = getFolderByParentId(FolderID);
            if (arraylist.Count > 0)
            {

                foreach (ShareBibFolder i in arraylist)
                {
                    ShareBibFolderFolderDAL.Delete(i.ShareFolderId);
                    DelteCardFolde(i.ShareFolderId, false);
                }


            }
        }



        /// <summary>
        /// Matches on ShareFolderId alone; GetFolderByGroupIDAndFolderId adds the group condition
        /// when one group's row is wanted.
        /// </summary>
        public List<ShareBibFolder> getFolderByFolderId(int folderID)
        {
            List<ShareBibFolder> arrayList = new List<ShareBibFolder>();
            QueryTerms queryTerms = new QueryTerms();
            Term t = new Term(typeof(ShareBibFolder), "ShareFolderId", folderID, MatchMode.Equals);
            queryTerms.Add(t);
            arrayList = ShareBibFolderFolderDAL.SelectItemSetByQueryTerms(queryTerms, new SortOrder());
            return arrayList;
        }

        /// <summary>
        /// Returns every folder of every group, unsorted.
        /// </summary>
        public List<ShareBibFolder> getAllFolder()
        {
            List<ShareBibFolder> arrayList = new List<ShareBibFolder>();
            arrayList = ShareBibFolderFolderDAL.SelectItemSetByQueryTerms(new QueryTerms(), new SortOrder());
            return arrayList;
        }

        public List<ShareBibFolder> getFolderByParentId(int folderID)
        {
            List<ShareBibFolder> arrayList = new List<ShareBibFolder>();
            QueryTerms queryTerms = new QueryTerms();
            Term t = new Term(typeof(ShareBibFolder), "ParentId", folderID, MatchMode.Equals);
            queryTerms.Add(t);
            arrayList = ShareBibFolderFolderDAL.SelectItemSetByQueryTerms(queryTerms, new SortOrder());
            return arrayList;
        }
        /// <summary>
        /// Returns the children of folderID within groupID; this sibling set is what isRepatName
        /// and getMaxNum examine.
        /// </summary>
        public List<ShareBibFolder> getFolderByParentIdAndGroupID(int folderID,int groupID)
        {
            List<ShareBibFolder> arrayList = new List<ShareBibFolder>();
            QueryTerms queryTerms = new QueryTerms();
            Term t = new Term(typeof(ShareBibFolder), "ParentId", folderID, MatchMode.Equals);
            queryTerms.Add(t);
            Term t2 = new Term(typeof(ShareBibFolder), "GroupIdInt", groupID, MatchMode.Equals);
            queryTerms.Add(t2);
            arrayList = ShareBibFolderFolderDAL.SelectItemSetByQueryTerms(queryTerms, new SortOrder());
            return arrayList;
        }
        public List<ShareBibFolder> getFolderByGroupID(int groupId)
        {
            List<ShareBibFolder> arrayList = new List<ShareBibFolder>();
            QueryTerms queryTerms = new QueryTerms();
            Term t = new Term(typeof(ShareBibFolder), "GroupIdInt", groupId, MatchMode.Equals);
            queryTerms.Add(t);
            arrayList = ShareBibFolderFolderDAL.SelectItemSetByQueryTerms(queryTerms, new SortOrder());
            return arrayList;
        }

        /// <summary>
        /// Returns the same rows as getFolderByGroupID, ordered by ShareFolderSet ascending.
        /// </summary>
        public List<ShareBibFolder> getFolderByGroupIDOrderSet(int groupId)
        {
            List<ShareBibFolder> arrayList = new List<ShareBibFolder>();
            QueryTerms queryTerms = new QueryTerms();
            Term t = new Term(typeof(ShareBibFolder), "GroupIdInt", groupId, MatchMode.Equals);
            queryTerms.Add(t);
            SortField sf = new SortField(typeof(ShareBibFolder), "ShareFolderSet", SortDirection.Ascending);
            SortOrder sortOrder = new SortOrder(sf);
            arrayList = ShareBibFolderFolderDAL.SelectItemSetByQueryTerms(queryTerms, sortOrder);
            return arrayList;
        }

        public ShareBibFolder GetFolderByGroupIDAndFolderId(int groupId, int folderId)
        {
            List<ShareBibFolder> arrayList = new List<ShareBibFolder>();
            QueryTerms queryTerms = new QueryTerms();
            Term t = new Term(typeof(ShareBibFolder), "GroupIdInt", groupId, MatchMode.Equals);
            Term t2 = new Term(typeof(ShareBibFolder), "ShareFolderId", folderId, MatchMode.Equals);
            queryTerms.Add(t);
            queryTerms.Add(t2);
            arrayList = ShareBibFolderFolderDAL.SelectItemSetByQueryTerms(queryTerms, new SortOrder());

            ShareBibFolder bibFolder = null;
            // Returns the first match or null; no sort order is given.
            if (arrayList.Count > 0)
            {
                bibFolder = arrayList[0];
            }
            return bibFolder;
        }

        public void updateBibFolder(ShareBibFolder folder)
        {
            if (folder != null)
            {
                ShareBibFolderFolderDAL.Update(folder);
            }
        }

        /// <summary>
        /// Returns false when a sibling under the same parent and group already has exactly this
        /// name (== is an ordinal, case-sensitive comparison). Returns true when the name is free,
        /// including when the parent has no children.
        /// </summary>
        public bool isRepatName(int FolderID,string name,int groupID)
        {
            List<ShareBibFolder> folders = getFolderByParentIdAndGroupID(FolderID, groupID);
             if (folders.Count > 0)
            {
            foreach (ShareBibFolder folder in folders)
            {
                if (folder.ShareFolderName == name)
                {
                    return false;
                }
            }
             }
                return true;
        }


        /// <summary>
        /// Suggests the next number for a "(n)" name suffix among siblings. It picks the lowest gap
        /// above an existing number, or one past the highest number.
        /// </summary>
        public int getMaxNum(int folderID, int GroupID)
        {
            List<int> arrayList = new List<int>();
            Regex regex = new Regex(@"\(\d+\)$");
            Match match;
            
            List<ShareBibFolder> folders = getFolderByParentIdAndGroupID(folderID, GroupID);
            foreach (ShareBibFolder folder in folders)
            {
                // Match never returns null. A name without a trailing "(digits)" gives an empty
                // Value, so Parse throws and the catch records 0; a number too large for Int32
                // also records 0. Each sibling therefore adds exactly one entry.
                match = regex.Match(folder.ShareFolderName);
                if (match != null)
                {
                    try
                    {
                        arrayList.Add(Int32.Parse(match.Value.Replace("(", "").Replace(")", "")));
                    }
                    catch
                    {
                        arrayList.Add(0);
                    }
                }
            }
            // A parent with no siblings in this group yields 1.
            if (arrayList.Count == 0)
            {
                 return 1;
            }
            int[]  array=arrayList.ToArray();
            // Swap sort into ascending order: after pass i, array[i] holds the smallest of the
            // values from i onward.
            for (int i = 0; i < array.Length; i++)
		    {
                for (int j = i; j < array.Length; j++)
                {
                        if(array[i] > array[j])
                        {
                            int t = array[j];
                            array[j] = array[i];
                            array[i] = t;
                        }
                }
            }
            // Finds the first gap. For an unnumbered name plus suffixes 1 and 3, array is [0,1,3]:
            // 0 to 1 has no gap, but 1 to 3 does, so k is 2. For [1,2] there is no gap, and the
            // last element gives 3. For [0] alone the result is 1.
            int k = 0;
            for (int i = 0; i < array.Length; i++)
            {
                if (i + 1 == array.Length)
                {
                    k= array[i] + 1;
                    break;
                }
                if (array[i+1] - array[i] > 1)
                {
                    k=array[i] + 1;
                    break;
                }
            }

            if (k == 0)
            {
               k = 1;
            }

            return k;
        }


        /// <summary>
        /// Applies one change, keyed by ShareFolderId and GroupIdInt. A changeType of 3 deletes the
        /// local row if one exists. Any other value inserts the folder, or overwrites the existing
        /// row, so repeating the same change leaves the same result.
        /// </summary>
        public void Synchronize(ShareBibFolder folder, int changeType)
        {
            ShareBibFolder local = GetFolderByGroupIDAndFolderId(folder.GroupIdInt, folder.ShareFolderId);

            if (changeType == 3) // Delete
            {
                if (local != null) ShareBibFolderFolderDAL.Delete(folder.ShareFolderId, folder.GroupIdInt);
            }
            else
            {
                if (folder != null)
                {
                    if (local != null)
                    {
                        ShareBibFolderFolderDAL.Update(folder);
                    }
                    else
                    {
                        ShareBibFolderFolderDAL.Insert(folder);
                    }
                }
            }
        }

        public void DelAllFolderByGroupID(int groupID)
        {
            // Only top-level rows of this group are found by GroupIdInt; each is deleted by folder
            // id and group.
            List<ShareBibFolder> folders = getFolderByGroupID(groupID);
            foreach (ShareBibFolder folder in folders)
            {
                ShareBibFolderFolderDAL.Delete(folder.ShareFolderId, folder.GroupIdInt);
            }
        }
    }

}
