/*
 * Manages a user's folder tree in the local store, and the links between folders and
 * bibliographies. Every create, rename, reorder, move, share or delete runs inside a
 * TransactionScope, and a Synchronization call follows each changed row. Deletes do not remove
 * bibliographies: they move them to the recycle bin and drop their folder links. The data-access
 * properties are resolved for UserContext.Current.UserId on each access, so every query works on
 * the current user's data. Incoming changes come from the two Synchronize overloads, which insert,
 * update or delete local rows depending on whether the folder exists locally and whether it is
 * marked deleted.
 */
using System;
using System.Collections.Generic;
using System.Text;
using EvleVo.KMS.Clients;
using EvleVo.KMS.Clients.Model;
using Ixririo.EvleVo.Model;
using EvleVo.KMS.Clients.Configuration;
using System.Transactions;
using System.IO;
using System.Xml.Serialization;
using System.Text.RegularExpressions;
using HtmlSearch;
namespace EvleVo.KMS.Clients.Business
{
    /// <summary>
    /// Instance methods share only static state, so every FolderBLL instance works on the same
    /// current user's stores. The recursive helpers (GetChildren, GetParentFolder,
    /// GetFolderPathByFolder) query once per tree level.
    /// </summary>
    public class FolderBLL
    {
        /// <summary>
        /// These data-access instances are obtained on each use for the user who is current at
        /// that moment.
        /// </summary>
        static PhysicalData<Folder> folderDAL { get { return PhysicalData<Folder>.GetInstance(UserContext.Current.UserId); } }
        static PhysicalData<EvleVo.KMS.Clients.Model.Bibliography> bibliographyDAL { get { return PhysicalData<EvleVo.KMS.Clients.Model.Bibliography>.GetInstance(UserContext.Current.UserId); } }
        static RelationshipData<EvleVo.KMS.Clients.Model.BibliographyXFolder> bibliographyXFolderDAL { get { return RelationshipData<EvleVo.KMS.Clients.Model.BibliographyXFolder>.GetInstance(UserContext.Current.UserId); } }
        static BibliographyBLL BLLBibliograpy = new BibliographyBLL();
        /// <summary>
        /// Public hook, set to an empty delegate so it is never null by default. DeleteFolder calls
        /// it once per affected bibliography, with type 1, after its transaction scope has been
        /// disposed. Callers may replace it to refresh their views.
        /// </summary>
        public static UpdateBibliography RefurbishBibliography = new UpdateBibliography(
               delegate(EvleVo.KMS.Clients.Model.Bibliography bibliography, int type)
               {
               }
            );
        /// <summary>
        /// Used only by Synchronize(UserDataChangeLog), to fetch a folder by session id when the
        /// change log carries no XML payload.
        /// </summary>
        static SynchronizeProcess temp_SynchronizeProcess = new SynchronizeProcess();
        /// <summary>
        /// 添加文件夹
        /// </summary>
        /// <param name="folder"></param>

        public void CreatFolder(Folder child, int index, Folder parentsFolder)
        {
            // The parameter name given to the exception ("folder") differs from the argument name.
            if (child == null)
            {
                throw new ArgumentNullException("folder");
            }
            if (parentsFolder != null)
            {
                // ParentId must be set before CheckData, because the duplicate-name check is
                // scoped to the parent. A null parent puts the folder at the root, marked by
                // Guid.Empty.
                child.ParentId = parentsFolder.FolderId;
            }
            else
            {
                child.ParentId = Guid.Empty;
            }
            child.UserId = UserContext.Current.UserId;
            child.DateCreated = DateTime.Now;
            child.LastUpdate = DateTime.Now;
            child.Order = index;
            child.Description = "";
            // Passing Guid.Empty excludes no folder from the duplicate check, so any sibling with
            // the same name throws RepeatFolderNameException. Names longer than 100 characters are
            // cut to 100 instead.
            child = CheckData(child, Guid.Empty);//数据验证
            using (TransactionScope scope = new TransactionScope())
            {
                folderDAL.Insert(child);
                // A new folder is announced to synchronization as an Update, not a separate insert
                // operation.
                Synchronization.Synchronize(ItemType.Folder, child.FolderId, OperationType.Update);//同步
                scope.Complete();
            }
        }


        /// <summary>
        /// 复制文件夹，并且加载文件夹内的题录
        /// </summary>
        /// <param name="childFolder"></param>
        /// <param name="parentFolder"></param>
        public void CopyFolder(Folder childFolder, Folder parentFolder,Guid copyFolderID)
        {
            using (TransactionScope scope = new TransactionScope())
            {
                // The bibliographies are read from the source folder before the copy is inserted.
                // The copy therefore only receives what the source held at that moment.
                List<EvleVo.KMS.Clients.Model.Bibliography> listBibliography = BibliographyBLL.SearchBibliographiesByFolderID(copyFolderID);
                // CreatFolder opens its own TransactionScope. Created inside this one, it joins
                // the ambient transaction, so the new folder and its links commit or roll back
                // together. CheckData can still throw here if a sibling already has the copy's
                // name.
                CreatFolder(childFolder, childFolder.Order, parentFolder);//添加文件夹（即复制文件夹）         
                foreach (EvleVo.KMS.Clients.Model.Bibliography bibliography in listBibliography)//将复制文件夹里的题录加入新的文件夹
                {
                    // A link is written only when the new folder has a non-empty id. The
                    // bibliography sync call below runs for every bibliography either way.
                    if (childFolder.FolderId != Guid.Empty) //添加文件夹和题录的关系
                    {
                        BibliographyXFolder cafolder = new BibliographyXFolder { BibliographyId = bibliography.BibliographyId, FolderId = childFolder.FolderId };
                        bibliographyXFolderDAL.Add(cafolder);                     
                    }
                    BibliographyBLL.SynchronBibliographyXFolder(OperationType.Update, bibliography.BibliographyId);//同步
                }
                scope.Complete();
            }
        }

        /// <summary>
        /// 删除文件夹
        /// </summary>
        /// <param name="folder"></param>
        public void Delete(Folder parentFolder)
        {
            if (parentFolder == null)
            {
                throw new ArgumentNullException("folder");
            }
            using (TransactionScope scope = new TransactionScope())
            {
                List<Folder> folderList = new List<Folder>();
                // GetChildren fills the list with every descendant. The parent is appended last,
                // so the later delete loop removes children before their parent.
                GetChildren(parentFolder.FolderId, folderList);//获取当前文件夹和子文件夹
                folderList.Add(parentFolder);
                List<Guid> folderId = new List<Guid>();
                List<EvleVo.KMS.Clients.Model.Bibliography> bibliographyList;
                foreach (Folder folder in folderList)
                {
                    folderId.Add(folder.FolderId);
                    // Bibliographies are kept and moved to the recycle bin rather than deleted, so
                    // they survive the loss of their folders.
                    bibliographyList = BibliographyBLL.SearchBibliographiesByFolderID(folder.FolderId);//根据文件夹Id搜索题录
                    foreach (EvleVo.KMS.Clients.Model.Bibliography bibliography in bibliographyList)
                    {
                        bibliography.Deleted = ItemDeleted.RecycleBin;//题录设置为删除状态
                        bibliography.LastUpdate = DateTime.Now;
                        bibliographyDAL.Update(bibliography);
                        BibliographyBLL.SynchronizationBibliography(OperationType.Update, bibliography.BibliographyId);//题录信息，同步
                    }
                }
                // A single In query collects the links for every folder in the subtree at once,
                // instead of querying each folder separately.
                QueryTerms queryTerms = new QueryTerms(new Term(typeof(EvleVo.KMS.Clients.Model.BibliographyXFolder), "FolderId", folderId.ToArray(), MatchMode.In));
                foreach (EvleVo.KMS.Clients.Model.BibliographyXFolder bibliographyXFolder in bibliographyXFolderDAL.SelectItemSetByQueryTerms(queryTerms, new SortOrder()))
                {
                    bibliographyXFolderDAL.Remove(bibliographyXFolder);
                    Synchronization.Synchronize(ItemType.Bibliography, bibliographyXFolder.BibliographyId, OperationType.Update); //题录和文件夹关系同步
                }
                // Folders are deleted only after their links are removed, and each deletion is
                // sent to synchronization as a Delete.
                foreach (Folder folder in folderList)
                {
                    folderDAL.Delete(folder.FolderId);
                    Synchronization.Synchronize(ItemType.Folder, folder.FolderId, OperationType.Delete);//文件夹同步
                }
                scope.Complete();
            }
        }

        /// <summary>
        /// 删除文件夹
        /// </summary>
        /// <param name="folder"></param>
        public void DeleteFolder(Folder delFolder)
        {
            // Unlike Delete, a null folder is silently ignored here. This method also affects only
            // the given folder: its subfolders are neither collected nor deleted.
            if (delFolder == null)
            {
                return;
            }
            // Declared outside the scope so the list is still available to the
            // RefurbishBibliography loop after the transaction ends.
            List<EvleVo.KMS.Clients.Model.Bibliography> bibliographyList = new List<EvleVo.KMS.Clients.Model.Bibliography>();
            using (TransactionScope scope = new TransactionScope())
            {
                //获取该文件夹内的题录信息
                bibliographyList = BibliographyBLL.SearchBibliographiesByFolderID(delFolder.FolderId);
                //对题录信息进行处理状态
                foreach (EvleVo.KMS.Clients.Model.Bibliography bibliography in bibliographyList)
                {
                    bibliography.Deleted = ItemDeleted.RecycleBin;//题录设置为删除状态
                    bibliography.LastUpdate = DateTime.Now;
                    bibliographyDAL.Update(bibliography);
                    BibliographyBLL.SynchronizationBibliography(OperationType.Update, bibliography.BibliographyId);//题录信息，同步
                }

                //题录与文件夹间的关系信息
                QueryTerms queryTerms = new QueryTerms(new Term(typeof(EvleVo.KMS.Clients.Model.BibliographyXFolder), "FolderId", delFolder.FolderId, MatchMode.Equals));
                foreach (EvleVo.KMS.Clients.Model.BibliographyXFolder bibliographyXFolder in bibliographyXFolderDAL.SelectItemSetByQueryTerms(queryTerms, new SortOrder()))
                {
                    bibliographyXFolderDAL.Remove(bibliographyXFolder);
                    Synchronization.Synchronize(ItemType.Bibliography, bibliographyXFolder.BibliographyId, OperationType.Update); //题录和文件夹关系同步
                }

                folderDAL.Delete(delFolder.FolderId);
                Synchronization.Synchronize(ItemType.Folder, delFolder.FolderId, OperationType.Delete);//文件夹同步
                scope.Complete();
            }

            //处理题录信息
            if (RefurbishBibliography != null)
            {
                foreach (EvleVo.KMS.Clients.Model.Bibliography bibliography in bibliographyList)
                {
                    RefurbishBibliography(bibliography, 1);
                }
            }
        }

        /// <summary>
        /// 修改文件夹
        /// </summary>
        /// <param name="folder"></param>
        public void UpdateFolder(Folder folder)
        {
            if (folder == null)
            {
                throw new ArgumentNullException("folder");
            }
            // Unlike CreatFolder, the ParentId is left as the caller set it. The duplicate check
            // below then uses the folder's current parent.
            folder.LastUpdate = DateTime.Now;
            // Passing the folder's own id keeps the folder from clashing with itself when its name
            // is unchanged.
            folder = CheckData(folder, folder.FolderId);//数据验证
            using (TransactionScope scope = new TransactionScope())
            {
                folderDAL.Update(folder);
                Synchronization.Synchronize(ItemType.Folder, folder.FolderId, OperationType.Update);//同步
                scope.Complete();
            }
        }

        /// <summary>
        /// 修改文件夹顺序
        /// </summary>
        /// <param name="folder"></param>
        public void UpdateOrder(Folder folder, int index)
        {
            if (folder == null)
            {
                throw new ArgumentNullException("folder");
            }

            // No name validation happens here. MoveLeft relies on this method to persist a changed
            // ParentId together with the new order.
            folder.Order = index;
            folder.LastUpdate = DateTime.Now;
            using (TransactionScope scope = new TransactionScope())
            {
                folderDAL.Update(folder);
                Synchronization.Synchronize(ItemType.Folder, folder.FolderId, OperationType.Update);//同步
                scope.Complete();
            }
        }

        /// <summary>
        /// 获取文件夹总数（不含已删除）
        /// </summary>
        /// <returns></returns>
        public int GetFolderCount()
        {
            // Counts every folder not marked Deleted, across the whole tree rather than under one
            // parent.
            QueryTerms queryTerms = new QueryTerms(new Term(typeof(Folder), "Deleted", ItemDeleted.Deleted, MatchMode.Unequals));
            return folderDAL.SelectItemSetByQueryTerms(queryTerms, new SortOrder()).Count;
        }

        /// <summary>
        /// 根据父文件夹排名排序
        /// </summary>
        /// <param name="parentId"></param>
        /// <param name="sort"></param>
        /// <returns></returns>
        public List<Folder> SortByFolderName(Guid folderID, SortDirection sort)
        {
            // Returns only the direct children of folderID, ordered by Name in the requested
            // direction.
            QueryTerms queryTerms = new QueryTerms(new Term(typeof(Folder), "ParentId", folderID, MatchMode.Equals));
            SortOrder sortOrder = new SortOrder(new SortField(typeof(Folder), "Name", sort));
            return folderDAL.SelectItemSetByQueryTerms(queryTerms, sortOrder);
        }

        /// <summary>
        /// 移动文件夹
        /// </summary>
        /// <param name="childFolder"></param>
        /// <returns></returns>
        public bool MoveLeft(Folder childFolder, Folder topFolder, int index)
        {
            if (childFolder == null || topFolder == null)
            {
                throw new ArgumentNullException("folder");
            }
            // The current folder's own id is excluded, so moving a folder never clashes with
            // itself. On a clash the method returns false and nothing changes.
            if (IsExistRepeatName(topFolder.FolderId, childFolder.Name, childFolder.FolderId))
            {
                return false;
            }
            // The new parent is only set in memory here. UpdateOrder writes it together with the
            // new index and triggers the sync.
            childFolder.ParentId = topFolder.FolderId;
            UpdateOrder(childFolder, index);
            return true;
        }

        /// <summary>
        /// 文件夹共享
        /// </summary>
        /// <param name="folder"></param>
        public void ShareFolder(Folder folder, int shared)
        {
            // There is no null check, so a null folder throws NullReferenceException before any
            // transaction starts. The sharing flag is applied to the folder and its whole subtree.
            List<Folder> folderList = new List<Folder>();
            GetChildren(folder.FolderId, folderList);//获取当前文件夹和子文件夹
            folderList.Add(folder);
            // Any nonzero value counts as shared. For example, 0 gives false, while 1 or -1 gives
            // true.
            bool isShared = shared == 0 ? false : true;
            using (TransactionScope scope = new TransactionScope())
            {
                List<EvleVo.KMS.Clients.Model.Bibliography> bibliographyList;
                for (int i = 0; i < folderList.Count; i++)
                {
                    // Skips null entries in the list.
                    if (folderList[i] != null)
                    {
                        folderList[i].Shared = isShared;
                        folderList[i].LastUpdate = DateTime.Now;
                        folderDAL.Update(folderList[i]);
                        Synchronization.Synchronize(ItemType.Folder, folderList[i].FolderId, OperationType.Update);//同步
                        bibliographyList = BibliographyBLL.SearchBibliographiesByFolderID(folderList[i].FolderId);//根据文件夹Id搜索题录
                        foreach (EvleVo.KMS.Clients.Model.Bibliography bibliography in bibliographyList)
                        {
                            // Bibliographies already at the target state are skipped. This avoids
                            // needless writes and sync calls when a bibliography is shared through
                            // several folders.
                            if (bibliography.Shared != isShared)
                            {
                                bibliography.Shared = isShared;
                                bibliography.LastUpdate = DateTime.Now;
                                bibliographyDAL.Update(bibliography);
                                Synchronization.Synchronize(ItemType.Bibliography, bibliography.BibliographyId, OperationType.Update);//文件夹下的题录，同步
                            }
                        }
                    }
                }
                scope.Complete();
            }
        }

        /// <summary>
        /// 获取子文件夹
        /// </summary>
        /// <param name="parentId"></param>
        /// <returns></returns>
        public List<Folder> GetChildren(Guid parentId)
        {
            // Non-recursive: returns only the direct children, in no explicit order.
            QueryTerms queryTerms = new QueryTerms(new Term(typeof(Folder), "ParentId", parentId, MatchMode.Equals));
            return folderDAL.SelectItemSetByQueryTerms(queryTerms, new SortOrder());
        }

        /// <summary>
        /// 获取子文件夹(递归)
        /// </summary>
        /// <param name="parentId"></param>
        /// <returns></returns>
        public void GetChildren(Guid parentId, List<Folder> folders)
        {
            // Each level is sorted by Order ascending. All direct children are appended before
            // descending, so the result is level by level within each branch. For example, if A
            // holds B and C, and B holds D, the list for A becomes B, C, D.
            QueryTerms queryTerms = new QueryTerms(new Term(typeof(Folder), "ParentId", parentId, MatchMode.Equals));
            SortOrder sortOrder = new SortOrder(new SortField(typeof(Folder), "Order", SortDirection.Ascending));
            List<Folder> _folders = folderDAL.SelectItemSetByQueryTerms(queryTerms, sortOrder);
            if (folders != null)
            {
                folders.AddRange(_folders);
            }
            else
            {
                // This branch only replaces the local parameter. The caller's variable still holds
                // null, and recursion continues with the new list.
                folders = new List<Folder>(_folders);
            }

            foreach (Folder folder in _folders)
            {
                GetChildren(folder.FolderId, folders);
            }
        }

        /// <summary>
        /// 根据题录ID获取文件夹
        /// </summary>
        /// <param name="bibliographyID"></param>
        /// <returns></returns>
        public static List<Folder> SearchByBibliographyId(Guid bibliographyID)
        {
            // A nested Term acts as a subquery: it selects the folders whose FolderId appears
            // among the link rows for this bibliography.
            QueryTerms queryTerms = new QueryTerms(new Term(typeof(Folder), "FolderId", new Term(typeof(EvleVo.KMS.Clients.Model.BibliographyXFolder), "BibliographyId", bibliographyID, MatchMode.Equals), MatchMode.In));
            return folderDAL.SelectItemSetByQueryTerms(queryTerms, new SortOrder());
        }


        /// <summary>
        /// 根据folderId获取对应的文件夹
        /// </summary>
        /// <param name="folderID">文件夹ID</param>
        /// <returns></returns>
        public Folder GetFolder(Guid folderID)
        {
            Folder folder = folderDAL.SelectItemByItemId(folderID);
            if (folder != null)
            {
                // The loaded folder is stamped with the current user's id before it is returned.
                folder.UserId = UserContext.Current.UserId;
            }
            return folder;
        }

        /// <summary>
        /// 获取文件夹位置全路径
        /// </summary>
        /// <param name="bibliographyId"></param>
        /// <returns></returns>
        public Dictionary<Folder, Folder[]> GetLoactionFullPath(Guid bibliographyId)
        {
            List<Folder> folders = FolderBLL.SearchByBibliographyId(bibliographyId);
            // Returns null, not an empty dictionary, when the bibliography is in no folder.
            if (folders == null || folders.Count <= 0) return null;
            Dictionary<Folder, Folder[]> _folderPath = new Dictionary<Folder, Folder[]>();
            foreach (Folder directFolder in folders)
            {
                List<Folder> ParentFolders = new List<Folder>();
                // Starts from the parent, so each value array lists ancestors nearest first and
                // excludes the folder itself. For example, X in B in root A gives the key X with
                // the value [B, A].
                GetParentFolder(directFolder.ParentId, ParentFolders);
                // A folder returned more than once is recorded only the first time.
                if (!_folderPath.ContainsKey(directFolder))
                {
                    _folderPath.Add(directFolder, ParentFolders.ToArray());
                }
            }
            return _folderPath;
        }

        /// <summary>
        /// 获取一个文件夹的所有父文件夹
        /// </summary>
        /// <param name="parentFolderGuid"></param>
        /// <returns></returns>
        public void GetParentFolder(Guid folderId, List<Folder> ParentFolders)
        {
            // Recursion stops at the root marker Guid.Empty, or when a folder cannot be loaded. A
            // missing ancestor therefore ends the chain without error.
            if (folderId == Guid.Empty)
            {
                return;
            }
            Folder folder = this.GetFolder(folderId);
            if (folder == null)
            {
                return;
            }
            ParentFolders.Add(folder);
            if (folder.ParentId != Guid.Empty)
            {
                this.GetParentFolder(folder.ParentId, ParentFolders);
            }
        }


        /// <summary>
        /// 加载目录树 GetChildren
        /// </summary>
        /// <returns></returns>
        public List<Folder> Display()
        {
            // Returns every non-deleted folder of the user as one flat list ordered by Order.
            // Callers rebuild the tree from ParentId.
            QueryTerms queryTerms = new QueryTerms(new Term(typeof(Folder), "Deleted", ItemDeleted.Deleted, MatchMode.Unequals));
            SortOrder sortOrder = new SortOrder(new SortField(typeof(Folder), "Order", SortDirection.Ascending));
            return folderDAL.SelectItemSetByQueryTerms(queryTerms, sortOrder);
        }

        /// <summary>
        /// 获取文件夹的父文件夹中最后一个子文件夹的sort
        /// </summary>
        /// <param name="parentFolderId"></param>
        /// <returns></returns>
        public int GetFolderLastSon(Guid parentFolderId)
        {
            QueryTerms queryTerms = new QueryTerms(new Term(typeof(Folder), "ParentId", parentFolderId, MatchMode.Equals));
            // Returns the number of direct children, 0 when there are none, rather than any stored
            // Order value. It can serve as the next index for a new child.
            return folderDAL.SelectItemSetByQueryTerms(queryTerms, new SortOrder()).Count;
        }

        /// <summary>
        /// 判断是否会出现重名.return true  will Repeat name,return false  not will Repeat name.
        /// </summary>
        /// <param name="parentFolderGuid"></param>
        /// <param name="folderName"></param>
        /// <returns></returns>
        public bool IsExistRepeatName(Guid parentFolderGuid, string folderName, Guid folderId)
        {
            QueryTerms parentIdTerm = new QueryTerms(new Term(typeof(Folder), "ParentId", parentFolderGuid, MatchMode.Equals));
            // The Name term narrows the query to siblings whose name matches exactly.
            parentIdTerm.Add(new Term(typeof(Folder), "Name", folderName, MatchMode.Equals));
            if (folderId != Guid.Empty)
            {
                // Excludes the folder being checked, so renaming or moving a folder does not count
                // the folder itself as a duplicate.
                parentIdTerm.Add(new Term(typeof(Folder), "FolderId", folderId, MatchMode.Unequals));
            }
            List<Folder> folder = folderDAL.SelectItemSetByQueryTerms(parentIdTerm, new SortOrder());
            if (folder.Count == 0)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// 设置带有参数的文件夹名称
        /// </summary>
        /// <param name="folderName">文件夹名称</param>
        /// <param name="parentFolderGuid">父文件夹ID</param>
        /// <returns></returns>
        public string CreatFolderName(string folderName, Guid parentFolderGuid)
        {
            string realFolderName = "";
            QueryTerms queryParentFolderGuid = new QueryTerms(new Term(typeof(Folder), "ParentId", parentFolderGuid, MatchMode.Equals));
            // Contains also matches names that merely include folderName, such as a longer name
            // ending in "(5)". The numbers of those names are then counted by GetMaxNum.
            queryParentFolderGuid.Add(new Term(typeof(Folder), "Name", folderName, MatchMode.Contains));
            List<Folder> folder = folderDAL.SelectItemSetByQueryTerms(queryParentFolderGuid, new SortOrder());
            if (folder.Count <= 0)
            {
                realFolderName = folderName;
            }
            else
            {
                // Any existing match, including the bare name, leads to a numbered name. For
                // example, siblings "New" and "New(1)" produce "New(2)".
                realFolderName = folderName + "(" + GetMaxNum(folderName, folder) + ")";
            }
            return realFolderName;
        }

        private int GetMaxNum(string oldFolderName, List<Folder> listFolder)
        {
            List<int> listNum = new List<int>();
            // Only a parenthesised number at the very end of a name counts.
            Regex regex = new Regex(@"\(\d+\)$");
            Match match;
            foreach (var odolFolder in listFolder)
            {
                match = regex.Match(odolFolder.Name);
                // A Match object is always returned, so every folder contributes a value. A name
                // without a suffix gives an empty match value, int.Parse throws, and 0 is
                // recorded. Numbers too large for int also end up as 0.
                if (match != null)
                {
                    try
                    {
                        listNum.Add(int.Parse(match.Value.Replace("(", "").Replace(")", "")));
                    }
                    catch
                    {
                        listNum.Add(0);
                    }
                }
            }
            if (listNum.Count == 0)
            {
                return 1;
            }
            int tempInt;
            int[] arrayInt = listNum.ToArray();
            // Sorts the collected numbers ascending by swapping in place.
            for (int i = 0; i < arrayInt.Length; i++)
            {
                for (int j = i; j < arrayInt.Length; j++)
                {
                    if (arrayInt[i] > arrayInt[j])
                    {
                        tempInt = arrayInt[j];
                        arrayInt[j] = arrayInt[i];
                        arrayInt[i] = tempInt;
                    }
                }
            }
            int CItemCount = 0;
            // Finds the first gap in the sorted numbers, or else uses the largest number plus one.
            // For example, [0, 1, 3] gives 2, because 3 - 1 > 1, while [0, 1, 2] gives 3 and [0]
            // gives 1.
            for (int i = 0; i < arrayInt.Length; i++)
            {
                if (i + 1 != arrayInt.Length)
                {
                    if (arrayInt[i + 1] - arrayInt[i] > 1)
                    {
                        CItemCount = arrayInt[i] + 1;
                        break;
                    }
                }
                else
                {
                    CItemCount = arrayInt[i] + 1;
                    break;
                }
            }
            // Keeps the returned suffix at least 1.
            if (CItemCount == 0)
            {
                CItemCount = 1;
            }
            return CItemCount;
        }


        /// <summary>
        /// 检查数据库是否存在该目录；检查目录命名是否符合要求
        /// </summary>
        /// <param name="folder"></param>
        /// <param name="folderId"></param>
        /// <returns></returns>
        public Folder CheckData(Folder folder, Guid folderId)
        {
            // An empty or null name throws ArgumentNullException, naming "folder" as the
            // parameter.
            if (string.IsNullOrEmpty(folder.Name))
            {
                throw new ArgumentNullException("folder");
            }
            if (folder.Name.Length > 100)
            {
                // Names longer than 100 characters are cut to 100, and this branch skips the
                // duplicate-name check. Shorter names are checked against their siblings under
                // ParentId, excluding folderId.
                folder.Name = folder.Name.Substring(0, 100);
            }
            else if (IsExistRepeatName(folder.ParentId, folder.Name, folderId))
            {
                throw new RepeatFolderNameException("在当前目录中不允许出现重名的文件夹");
            }
            // Returns the same instance it was given, possibly with its Name shortened.
            return folder;
        }

        /// <summary>
        /// 同步文件夹
        /// </summary>
        /// <param name="folder"></param>
        public void Synchronize(Folder folder)
        {
            if (folder == null)
            {
                return;
            }

            // The incoming folder is matched to a local row by FolderId.
            Folder localFolder = folderDAL.SelectItemByItemId(folder.FolderId);
            if (localFolder == null)
            {
                // A folder that is missing locally and already deleted remotely is ignored.
                // Otherwise it is inserted as received, without name validation.
                if (folder.Deleted != ItemDeleted.Deleted)
                {
                    folderDAL.Insert(folder);
                }
            }
            else
            {
                if (folder.Deleted == ItemDeleted.Deleted)
                {
                    // A remote deletion goes through Delete, which removes the whole subtree,
                    // recycles its bibliographies and issues its own sync calls.
                    Delete(folder);//执行文件夹删除，题录修改状态的操作
                }
                else
                {
                    folderDAL.Update(folder);
                }
            }
        }

        /// <summary>
        /// 根据题录ID获取文件夹
        /// </summary>
        /// <param name="bibliographyId"></param>
        /// <returns></returns>
        public List<Folder> GetFoldersByBibliographyId(Guid bibliographyId)
        {
            // Uses the same subquery as SearchByBibliographyId, but stamps each folder with the
            // current user's id.
            QueryTerms queryTerms = new QueryTerms(
                        new Term(typeof(Folder), "FolderId",
                            new Term(typeof(EvleVo.KMS.Clients.Model.BibliographyXFolder), "BibliographyId",
                                bibliographyId,
                            MatchMode.Equals),
                        MatchMode.In)
                    );
            List<Folder> folders = new List<Folder>();
            foreach (Folder folder in folderDAL.SelectItemSetByQueryTerms(queryTerms, new SortOrder()))
            {
                folder.UserId = UserContext.Current.UserId;
                folders.Add(folder);
            }
            return folders;
        }

        /// <summary>
        /// 根据文件夹Id搜索文件夹
        /// </summary>
        /// <param name="parentId"></param>
        /// <returns></returns>
        public List<Folder> GetFolderByFolderId(Guid parentId)
        {
            QueryTerms queryTerms = new QueryTerms(new Term(typeof(Folder), "ParentId", parentId, MatchMode.Equals));
            // Deleted is compared with the string "None" here, whereas other queries compare it
            // with an ItemDeleted value.
            queryTerms.Add(new Term(typeof(Folder), "Deleted", "None", MatchMode.Equals));
            SortOrder sortOrder = new SortOrder(new SortField(typeof(Folder), "Order", SortDirection.Ascending));
            return folderDAL.SelectItemSetByQueryTerms(queryTerms, sortOrder);
        }

        /// <summary>
        /// 通过题录获取其文件夹路径
        /// </summary>
        ///<param name="bibliographyId">该题录的Id</param>
        /// <returns>list对象，加入文件夹路径</returns>
        public List<String> GetFolderPathsOfBibliography(Guid bibliographyId)
        {
            List<String> list = new List<string>();
            // Each path starts with the root label. The bare root label is always appended last,
            // so the list is never empty, even when the bibliography is in no folder.
            List<Folder> folderList = SearchByBibliographyId(bibliographyId);
            foreach (Folder folder in folderList)
            {
                list.Add("题录\\" + GetFolderPathByFolder(folder));
            }
            list.Add("题录");
            return list;
        }

        /// <summary>
        /// 通过文件夹路径获取其父文件夹路径
        /// </summary>
        ///<param name="folder">文件夹对象</param>
        /// <returns>string对象</returns>
        public string GetFolderPathsByFolder(Folder folder)
        {
            return "EvleVo\\题录\\" + GetFolderPathByFolder(folder);
        }

        #region 通过文件夹路径获取其父文件夹路径
        /// <summary>
        /// 获取该文件夹的的对象
        /// </summary>
        ///<param name="folderid">该文件夹对象Id</param>
        /// <returns>文件夹对象</returns>
        private string GetFolderPathByFolder(Folder folder)
        {
            // Walks up one GetFolder call per level and prepends each ancestor's name. For
            // example, X in B in root A gives A\B\X.
            string path = folder.Name;
            while (folder.ParentId != Guid.Empty)
            {
                folder = GetFolder(folder.ParentId);
                path = folder.Name + "\\" + path;
            }
            return path;
        }
        #endregion


        /// <summary>
        /// 检查该文件夹名称是否在该路径存在
        /// </summary>
        /// <param name="folderid">当前文件夹Id</param>
        /// <param name="foldername">欲查文件夹名称</param>
        /// <returns></returns>
        public List<Folder> CheckFolderByFolderName(String foldername, Guid folderid)
        {
            // Returns the folders named foldername directly under folderid, as an empty list when
            // there are none.
            QueryTerms queryTerms = new QueryTerms();
            queryTerms.Add(new Term(typeof(Folder), "Name", foldername, MatchMode.Equals));
            queryTerms.Add(new Term(typeof(Folder), "ParentId", folderid, MatchMode.Equals));
            return folderDAL.SelectItemSetByQueryTerms(queryTerms, new SortOrder());
        }



        #region 题录文件夹关系处理

        public Folder Synchronize(UserDataChangeLog folderChangeLog)
        {
            // The local row is looked up first. Both branches below use it to choose between
            // delete, insert and update.
            Folder record = folderDAL.SelectItemByItemId(folderChangeLog.DataId1);
            switch (folderChangeLog.Operation)
            {
                // A delete removes the local row and returns the old record marked Deleted, or
                // null when nothing existed locally. Unlike Synchronize(Folder), it does not touch
                // subfolders or bibliographies.
                case ChangeOperationType.Delete:
                    if (record != null)
                    {
                        folderDAL.Delete(folderChangeLog.DataId1);
                        record.Deleted = ItemDeleted.Deleted;
                    }
                    return record;
            }

            Folder folder = null;
            // The XML payload, read as UTF-8, takes precedence. Only without it is the folder
            // fetched through SynchronizeProcess by session id.
            if (!String.IsNullOrEmpty(folderChangeLog.AdditionalData))
            {
                XmlSerializer xmlSerializer = new XmlSerializer(typeof(Folder));
                using (MemoryStream stream = new MemoryStream(Encoding.UTF8.GetBytes(folderChangeLog.AdditionalData)))
                {
                    stream.Position = 0;
                    folder = xmlSerializer.Deserialize(stream) as Folder;
                }
            }
            else
            {
                folder = temp_SynchronizeProcess.GetFolder(UserContext.SessionId, folderChangeLog.DataId1);
            }
            // A folder that arrives already deleted, or cannot be obtained, is not written. It is
            // still returned to the caller, possibly as null.
            if (folder != null && folder.Deleted != ItemDeleted.Deleted)
            {
                if (record == null)
                {
                    folderDAL.Insert(folder);
                }
                else
                {
                    folderDAL.Update(folder);
                }
            }

            return folder;
        }


        /// <summary>
        /// 获得本地数据库里所有的题录文件夹关系
        /// </summary>
        /// <returns></returns>
        public List<BibliographyXFolder> GetBibliographyXFolder()
        {
            List<BibliographyXFolder> item = new List<BibliographyXFolder>();
            // Empty QueryTerms select every relationship row visible to the current user's
            // data-access instance.
            item = bibliographyXFolderDAL.SelectItemSetByQueryTerms(new QueryTerms(), new SortOrder());
            return item;
        }

        /// <summary>
        /// 移除题录文件夹关系
        /// </summary>
        /// <param name="relationship"></param>
        public void RemoveBibliographyXFolder(BibliographyXFolder relationship)
        {
            // This method and AddBibliographyXFolder change only the link table. Unlike the folder
            // operations above, they make no Synchronization call and open no transaction.
            bibliographyXFolderDAL.Remove(relationship);
        }

        /// <summary>
        /// 保存题录文件夹关系
        /// </summary>
        /// <param name="relationship"></param>
        public void AddBibliographyXFolder(BibliographyXFolder relationship)
        {
            bibliographyXFolderDAL.Add(relationship);
        }

        #endregion
    }
}
