/*
 * Keeps a group's shared card folders in the local store. It creates, updates and deletes subtrees
 * or a whole group's folders, checks sibling names, numbers copies, and applies folder changes
 * from the server. Every query goes through GetFolders, which combines one or more equality terms
 * and optionally sorts. GetSiblings narrows that to one parent within one group. The store is a
 * static field shared by all instances.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using EvleVo.KMS.Clients.Configuration;
using EvleVo.KMS.Clients.Model;

namespace EvleVo.KMS.Clients.Business
{
    // Written for the build from its callers (the group tree, Synchronization), after
    // ShareBibFolderBLL: a group's shared knowledge-card folders.
    public class ShareCardFolderBLL
    {
        /// <summary>
        /// Created once, when the class is first used, for the user signed in at that moment, so
        /// UserContext.Current must already be set. A later change of user keeps this instance.
        /// </summary>
        private static PhysicalData<ShareCardFolder> shareCardFolderDAL = PhysicalData<ShareCardFolder>.GetInstance(UserContext.Current.UserId);

        public void CreateShareCardFolder(ShareCardFolder folder)
        {
            if (folder != null)
            {
                shareCardFolderDAL.Insert(folder);
            }
        }

        public void UpdateCardFolder(ShareCardFolder folder)
        {
            if (folder != null)
            {
                shareCardFolderDAL.Update(folder);
            }
        }

        /// <summary>
        /// isPar deletes the folder itself as well as its children.
        /// </summary>
        public void DelteCardFolde(int folderId, bool isPar)
        {
            if (isPar)
            {
                shareCardFolderDAL.Delete(folderId);
            }
            // Children are found by parent id alone, without the group. Each child is deleted and
            // then recursed with isPar false, which removes its whole subtree. The folder itself
            // is removed only when isPar is true.
            foreach (ShareCardFolder child in GetFolders(new Term(typeof(ShareCardFolder), "ShareCardParentFolderID", folderId, MatchMode.Equals), null))
            {
                shareCardFolderDAL.Delete(child.ShareCardFolderID);
                DelteCardFolde(child.ShareCardFolderID, false);
            }
        }

        public void DelAllFolderByGroupID(int groupId)
        {
            foreach (ShareCardFolder folder in GetFolders(new Term(typeof(ShareCardFolder), "GroupIDInt", groupId, MatchMode.Equals), null))
            {
                shareCardFolderDAL.Delete(folder.ShareCardFolderID, folder.GroupIDInt);
            }
        }

        public List<ShareCardFolder> getFolderByGroupIDOrderSet(int groupId)
        {
            return GetFolders(new Term(typeof(ShareCardFolder), "GroupIDInt", groupId, MatchMode.Equals), "ShareFolderSet");
        }

        public ShareCardFolder GetFolderByGroupIDAndFolderId(int groupId, int folderId)
        {
            List<ShareCardFolder> folders = GetFolders(new Term(typeof(ShareCardFolder), "GroupIDInt", groupId, MatchMode.Equals),
                null, new Term(typeof(ShareCardFolder), "ShareCardFolderID", folderId, MatchMode.Equals));
            return folders.Count > 0 ? folders[0] : null;
        }

        /// <summary>
        /// True when no sibling in the group has this name; false on a clash.
        /// </summary>
        public bool CardIsRepeat(string name, int parentId, int groupId)
        {
            // Names are compared with ordinal, case-sensitive equality, so "Notes" and "notes" do
            // not clash.
            foreach (ShareCardFolder folder in GetSiblings(parentId, groupId))
            {
                if (folder.ShareCardFolderName == name)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// The number for a new "(n)" name among the siblings: the first gap after a used number,
        /// or one past the highest.
        /// </summary>
        public int getMaxNum(int groupId, int parentId)
        {
            // Each sibling adds the number in its trailing "(n)", or 0 when there is none or it
            // does not parse. Siblings "A(1)", "A(2)", "A(4)" give [1,2,4], and the gap after 2
            // returns 3. "A" and "A(1)" give [0,1] and return 2. No siblings return 1.
            List<int> numbers = new List<int>();
            Regex regex = new Regex(@"\(\d+\)$");
            foreach (ShareCardFolder folder in GetSiblings(parentId, groupId))
            {
                int number;
                numbers.Add(int.TryParse(regex.Match(folder.ShareCardFolderName ?? "").Value.Trim('(', ')'), out number) ? number : 0);
            }
            numbers.Sort();
            for (int i = 0; i < numbers.Count; i++)
            {
                // The last element always ends the loop, so with siblings present the result is
                // one past some used number.
                if (i + 1 == numbers.Count || numbers[i + 1] - numbers[i] > 1)
                {
                    return numbers[i] + 1;
                }
            }
            return 1;
        }

        /// <summary>
        /// Applies a folder from the server: change type 3 deletes, any other inserts or updates.
        /// </summary>
        public void Synchronize(ShareCardFolder folder, int changeType)
        {
            if (folder == null)
            {
                return;
            }
            // The local copy, looked up by group and folder id, decides between update and insert.
            // A delete for a folder not held locally does nothing.
            ShareCardFolder local = GetFolderByGroupIDAndFolderId(folder.GroupIDInt, folder.ShareCardFolderID);
            if (changeType == 3)
            {
                if (local != null) shareCardFolderDAL.Delete(folder.ShareCardFolderID, folder.GroupIDInt);
            }
            else if (local != null)
            {
                shareCardFolderDAL.Update(folder);
            }
            else
            {
                shareCardFolderDAL.Insert(folder);
            }
        }

        private List<ShareCardFolder> GetSiblings(int parentId, int groupId)
        {
            return GetFolders(new Term(typeof(ShareCardFolder), "ShareCardParentFolderID", parentId, MatchMode.Equals), null,
                new Term(typeof(ShareCardFolder), "GroupIDInt", groupId, MatchMode.Equals));
        }

        /// <summary>
        /// The first term is required, and any further terms join the same query. A null sortField
        /// keeps the store's default order; otherwise that field sorts ascending.
        /// </summary>
        private List<ShareCardFolder> GetFolders(Term term, string sortField, params Term[] more)
        {
            QueryTerms terms = new QueryTerms(term);
            foreach (Term t in more)
            {
                terms.Add(t);
            }
            SortOrder sortOrder = sortField == null ? new SortOrder() : new SortOrder(new SortField(typeof(ShareCardFolder), sortField, SortDirection.Ascending));
            return shareCardFolderDAL.SelectItemSetByQueryTerms(terms, sortOrder);
        }
    }
}
