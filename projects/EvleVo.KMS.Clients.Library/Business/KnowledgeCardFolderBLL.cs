/*
 * Manages knowledge card folders for the current user through one static data-access instance: it
 * checks names, creates, renames and deletes folders, and applies server-side changes. CheckData
 * validates a name by cutting it to 50 characters and raising RepeatFolderNameException when
 * IsExistRepeatName finds a sibling with the same name under the same ParentId.
 * AddKnowledgeCardFolder turns that exception into an automatic rename through
 * CreatKnowledgeCardFolderName and GetMaxNum. CreatKnowledgeCardFolder and UpdateFolder let the
 * exception reach the caller. The user-facing writes pair the DAL call with
 * Synchronization.Synchronize inside one TransactionScope, while SynchronizeKnowledgeCardFolder
 * writes server data straight to the DAL.
 */
using System;
using System.Collections.Generic;
using System.Security;
using System.Transactions;
using System.Text.RegularExpressions;
using EvleVo.KMS.Clients.Configuration;
using EvleVo.KMS.Clients.Model;
using Ixririo.EvleVo.Model;
using KnowledgeCardFolder = EvleVo.KMS.Clients.Model.KnowledgeCardFolder;

namespace EvleVo.KMS.Clients.Business
{
    public class KnowledgeCardFolderBLL
    {
        public KnowledgeCardFolderBLL()
        {
        }

        ///<summary>
        /// 添加文件夹，同目录下重名时自动改名
        ///</summary>
        ///<param name="child"></param>
        ///<exception cref="ArgumentNullException">child不能为空</exception>
        public void AddKnowledgeCardFolder(KnowledgeCardFolder child, KnowledgeCardFolder parentsFolder)
        {
            if (child == null)
                throw new ArgumentNullException("folder");
            // The name is captured before CheckData and taken again after it, so the name that is
            // restored at insert time is the one cut to 50 characters.
            string newname = child.FolderName; ;
            // A null parent makes the folder top-level with Guid.Empty as ParentId, which is the
            // case where IsExistRepeatName also rejects the reserved name 未分类.
            if (parentsFolder != null)
                child.ParentId = parentsFolder.FolderId;
            else
                child.ParentId = Guid.Empty;
            child.CreatedDate = DateTime.Now;
            child.LastUpdateDate = DateTime.Now;
            // A null value becomes an empty string, and a non-empty value is kept as is.
            child.ReservedFieldString = string.IsNullOrEmpty(child.ReservedFieldString) ? "" : child.ReservedFieldString;
            try
            {
                // CheckData changes child in place before it can throw, so in the catch below
                // child.FolderName is already cut to 50 characters and the rename starts from the
                // cut name.
                child = CheckData(child, System.Guid.Empty);
                newname = child.FolderName;
            }
            catch (RepeatFolderNameException ex)
            {
                // Only the duplicate-name case is handled here, because an empty name raises
                // ArgumentNullException from CheckData and leaves the method. Example: adding
                // "Notes" where "Notes" and "Notes(1)" already exist under the parent gives
                // "Notes(2)".
                if (ex.Message == "在当前目录中不允许出现重名的文件夹")
                {
                    newname = CreatKnowledgeCardFolderName(child.FolderName, child.ParentId);
                }
            }
            // If Insert or Synchronize throws, Complete is never reached, so disposing the scope
            // rolls back the work enlisted in it.
            using (TransactionScope ts = new TransactionScope())
            {
                child.FolderName = newname;
                knowledgeCardFolderDAL.Insert(child);
                Synchronization.Synchronize(ItemType.KnowledgeCardFolder, child.FolderId, OperationType.Insert);
                ts.Complete();
            }
        }

        public KnowledgeCardFolder GetKnowledgeCardFolderModel(Guid folderId)
        {
            return knowledgeCardFolderDAL.SelectItemByItemId(folderId);
        }

        /// <summary>
        /// This method prepares the folder in the same way as AddKnowledgeCardFolder, but it does
        /// not rename a duplicate: RepeatFolderNameException from CheckData reaches the caller and
        /// nothing is inserted.
        /// </summary>
        public void CreatKnowledgeCardFolder(KnowledgeCardFolder child, KnowledgeCardFolder parentsFolder)
        {
            if (child == null)
                throw new ArgumentNullException("folder");
            if (parentsFolder != null)
                child.ParentId = parentsFolder.FolderId;
            else
                child.ParentId = Guid.Empty;
            child.CreatedDate = DateTime.Now;
            child.LastUpdateDate = DateTime.Now;
            child.ReservedFieldString = string.IsNullOrEmpty(child.ReservedFieldString) ? "" : child.ReservedFieldString;
            child = CheckData(child, System.Guid.Empty);
            using (TransactionScope ts = new TransactionScope())
            {
                knowledgeCardFolderDAL.Insert(child);
                Synchronization.Synchronize(ItemType.KnowledgeCardFolder, child.FolderId, OperationType.Insert);
                ts.Complete();
            }
        }
        ///<summary>
        /// 更新文件夹名称
        ///</summary>
        ///<param name="folder"></param>
        ///<exception cref="ArgumentNullException">folder不能为空</exception>
        ///<exception cref="ArgumentOutOfRangeException"></exception>
        public void UpdateFolder(KnowledgeCardFolder folder)
        {
            if (folder == null)
                throw new ArgumentNullException("folder");
            // Passing the folder's own id to CheckData leaves the folder itself out of the
            // duplicate search, so saving it with an unchanged name does not clash with its stored
            // row.
            folder.LastUpdateDate = DateTime.Now;
            folder = CheckData(folder, folder.FolderId);
            using (TransactionScope ts = new TransactionScope())
            {
                knowledgeCardFolderDAL.Update(folder);
                Synchronization.Synchronize(ItemType.KnowledgeCardFolder, folder.FolderId, OperationType.Update);
                ts.Complete();
            }
        }

        /// <summary>
        /// Only FolderId is read from the passed object, both for the delete and for the sync
        /// record.
        /// </summary>
        public void DelKnowledgeCardFolder(KnowledgeCardFolder folder)
        {
            if (folder == null)
                throw new ArgumentNullException("KnowledgeCardFolder");
            using (TransactionScope ts = new TransactionScope())
            {
                knowledgeCardFolderDAL.Delete(folder.FolderId);
                Synchronization.Synchronize(ItemType.KnowledgeCardFolder, folder.FolderId, OperationType.Delete);
                ts.Complete();
            }
        }
        /// <summary>
        /// 同目录下文件夹名如果有重复，则自动更改
        /// </summary>
        /// <param name="oldfolderName"></param>
        /// <param name="parentFolderGuid"></param>
        public string CreatKnowledgeCardFolderName(string oldfolderName, Guid parentFolderGuid)
        {
            string newName = "";
            QueryTerms queryTerms = new QueryTerms(new Term(typeof(KnowledgeCardFolder), "ParentId", parentFolderGuid));
            queryTerms.Add(new Term(typeof(KnowledgeCardFolder), "FolderName", oldfolderName, MatchMode.StartsWith));
            List<KnowledgeCardFolder> list = knowledgeCardFolderDAL.SelectItemSetByQueryTerms(queryTerms, new SortOrder());
            // The StartsWith query also returns the exact name, so an empty list normally means
            // the name is free. IsExistRepeatName is still asked because it also rejects 未分类 at
            // top level. Example: a top-level "未分类" with no similar names gives an empty list,
            // GetMaxNum returns 1, and the result is "未分类(1)".
            if (list.Count <= 0 && !IsExistRepeatName(parentFolderGuid, oldfolderName, System.Guid.Empty))
            {
                newName = oldfolderName;
            }
            else
            {
                string suffix = "(" + GetMaxNum(oldfolderName, list) + ")";
                // If the suffix would push the name past 50 characters, the base is trimmed to
                // make room and the whole search runs again on the shorter base. Example: a
                // 49-character name with suffix "(2)" is 52 long, so the base is cut to 47
                // characters and queried again, which may pick a different number.
                newName = oldfolderName.Length + suffix.Length > 50 ? CreatKnowledgeCardFolderName(oldfolderName.Substring(0, 50 - suffix.Length), parentFolderGuid) : oldfolderName + suffix;
            }
            return newName;
        }
        /// <summary>
        /// 得到顶级文件夹
        /// </summary>
        /// <returns></returns>
        public List<KnowledgeCardFolder> GetKnowledgeCaredFolders()
        {
            // No filter terms are given, so every folder the DAL returns is listed, with the
            // newest CreatedDate first.
            return knowledgeCardFolderDAL.SelectItemSetByQueryTerms(new QueryTerms(), new SortOrder(new SortField(typeof(KnowledgeCardFolder), "CreatedDate", SortDirection.Descending)));
        }

        /// <summary>
        /// Mutates and returns the same folder object. A null or empty name throws
        /// ArgumentNullException, and a longer name is cut to its first 50 characters before the
        /// duplicate check, so two names that differ only after character 50 clash. folderId is the
        /// row to ignore in that check and is Guid.Empty for a new folder.
        /// </summary>
        public KnowledgeCardFolder CheckData(KnowledgeCardFolder folder, System.Guid folderId)
        {
            if (string.IsNullOrEmpty(folder.FolderName))
                throw new ArgumentNullException("KnowledgeCardFolder");
            if (folder.FolderName.Length > 50)
            {
                folder.FolderName = folder.FolderName.Substring(0, 50);
            }
            if (IsExistRepeatName(folder.ParentId, folder.FolderName, folderId))
                throw new RepeatFolderNameException("在当前目录中不允许出现重名的文件夹");
            return folder;
        }
        /// <summary>
        /// 同层目录结构中文件/文件夹相重名
        /// </summary>
        /// <param name="parentFolderGuid"></param>
        /// <param name="folderName"></param>
        /// <param name="folderId"></param>
        /// <returns></returns>
        public bool IsExistRepeatName(Guid parentFolderGuid, string folderName, System.Guid folderId)
        {
            //首先对“未分类”进行特殊性处理
            //若顶级文件夹的名称等于未分类，则直接返回true，不允许文件夹名称为未分类
            //未分类可加在到文件夹下与已有文件夹不重复就可以
            if (parentFolderGuid == Guid.Empty && folderName == "未分类")
                return true;
            // Any sibling under parentFolderGuid whose name equals folderName counts as a repeat,
            // however many such rows are found.
            QueryTerms queryTerms = new QueryTerms(new Term(typeof(KnowledgeCardFolder), "ParentId", parentFolderGuid));
            queryTerms.Add(new Term(typeof(KnowledgeCardFolder), "FolderName", folderName, MatchMode.Equals));
            if (folderId != System.Guid.Empty)
            {
                queryTerms.Add(new Term(typeof(KnowledgeCardFolder), "FolderId", folderId, MatchMode.Unequals));
            }
            List<KnowledgeCardFolder> list = knowledgeCardFolderDAL.SelectItemSetByQueryTerms(queryTerms, new SortOrder());
            if (list.Count == 0)
                return false;
            return true;
        }
        /// <summary>
        /// 同层目录结构中文件夹重名，自动命名
        /// </summary>
        /// <param name="oldFolderName"></param>
        /// <param name="listKnowledgeCardFolder"></param>
        /// <returns></returns>
        private int GetMaxNum(string oldFolderName, List<KnowledgeCardFolder> listKnowledgeCardFolder)
        {
            List<int> listnum = new List<int>();

            // The pattern is anchored at the end, so only a trailing "(n)" is read: "A(2)" yields
            // 2 and "A(2)B" yields nothing.
            Regex regex = new Regex("\\(\\d+\\)$");
            Match match;
            foreach (KnowledgeCardFolder folder in listKnowledgeCardFolder)
            {
                match = regex.Match(folder.FolderName);
                // Regex.Match returns a Match object even when nothing matches, so a name with no
                // suffix reaches int.Parse with an empty string, throws and is recorded as 0. A
                // number too large for int is recorded as 0 in the same way.
                if (match != null)
                {
                    try
                    {
                        listnum.Add(int.Parse(match.Value.Replace("(", "").Replace(")", "")));
                    }
                    catch
                    {
                        listnum.Add(0);
                    }
                }
            }
            if (listnum.Count == 0)
            {
                return 1;
            }
            //排序
            int[] arr = listnum.ToArray();
            // Sorts the numbers in ascending order in place by swapping whenever a later element
            // is smaller.
            for (int i = 0; i < arr.Length; i++)
            {
                for (int j = i; j < arr.Length; j++)
                {
                    if (arr[i] > arr[j])
                    {
                        int temp = arr[j];
                        arr[j] = arr[i];
                        arr[i] = temp;
                    }
                }

            }
            //找新数
            int maxnum = 0;
            // Picks one more than the first value that is followed by a gap, or one more than the
            // largest value. Example: [0, 1, 3] gives 2, [0, 1, 2] gives 3 and [0, 2] gives 1.
            for (int i = 0; i < arr.Length; i++)
            {
                if (i + 1 == arr.Length)
                {
                    maxnum = arr[i] + 1;
                    break;
                }
                else
                {
                    if (arr[i + 1] - arr[i] > 1)
                    {
                        maxnum = arr[i] + 1;
                        break;
                    }
                }
            }
            if (maxnum == 0)
            {
                maxnum = 1;
            }
            return maxnum;
        }
        /// <summary>
        /// 同步改变函数
        /// </summary>
        /// <param name="userDataChangeLog"></param>
        /// <returns></returns>

        public KnowledgeCardFolder SynchronizeKnowledgeCardFolder(UserDataChangeLog userDataChangeLog)
        {
            // The local row is read first so that a delete can return the folder as it was before
            // removal, which is null if it was never stored locally.
            KnowledgeCardFolder localKnowledgeCardFolder = knowledgeCardFolderDAL.SelectItemByItemId(userDataChangeLog.DataId1);
            if (userDataChangeLog.Operation != ChangeOperationType.Delete)
            {
                // For inserts and updates the server copy wins: it is inserted when no local row
                // exists and otherwise written over the local row. A null server result writes
                // nothing and null is returned. This path uses no TransactionScope and makes no
                // Synchronization.Synchronize call.
                KnowledgeCardFolder newKnowledgeCardFolder = synchronizeProcess.GetKnowledgeCardFolder(UserContext.SessionId, userDataChangeLog.DataId1);
                if (newKnowledgeCardFolder != null)
                {
                    if (localKnowledgeCardFolder == null)
                    {
                        knowledgeCardFolderDAL.Insert(newKnowledgeCardFolder);
                    }
                    else
                    {
                        knowledgeCardFolderDAL.Update(newKnowledgeCardFolder);
                    }
                }
                return newKnowledgeCardFolder;

            }
            else
            {
                knowledgeCardFolderDAL.Delete(userDataChangeLog.DataId1);
                return localKnowledgeCardFolder;
            }

        }

        /// <summary>
        /// Static initializers run once when the type is first used, so this DAL stays bound to the
        /// UserId that is current at that moment and is shared by every instance.
        /// </summary>
        private static PhysicalData<KnowledgeCardFolder> knowledgeCardFolderDAL = PhysicalData<KnowledgeCardFolder>.GetInstance(UserContext.Current.UserId);
        private static SynchronizeProcess synchronizeProcess = new SynchronizeProcess();
    }
}
