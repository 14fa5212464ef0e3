/*
 * Keeps the local store of bibliography entries in step with group share folders held on a server.
 * The methods that change sharing (AddShareBibliography, DeleteShareBibliography, and the unshare
 * path of DownDeleteShareBibliography) call the server through a SynchronizeProcess first. They
 * change local link rows only when that call returns zero, and each runs inside a
 * TransactionScope. DownloadSynchronizeShareBibliography applies an entry received from the
 * server: it inserts, updates or deletes the local row, queues a file download, rebuilds authors
 * and keyword links, and re-adds share folder links. The query methods read
 * ShareFolderXBibliography link rows and Bibliography rows through static data-access objects that
 * every instance of the class shares.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Transactions;
using Ixririo.EvleVo.Model;
using EvleVo.KMS.Clients;
using EvleVo.KMS.Clients.Model;
using EvleVo.KMS.Clients.Configuration;
using Bibliography = EvleVo.KMS.Clients.Model.Bibliography;
using BibliographyXFolder = EvleVo.KMS.Clients.Model.BibliographyXFolder;
using BibliographyXKeyword = EvleVo.KMS.Clients.Model.BibliographyXKeyword;
using AutoDownloadFile = EvleVo.KMS.Clients.Model.AutoDownloadFile;
using ShareFolder = Ixririo.EvleVo.Model.ShareFolder;
using ShareFolderXBibliography = Ixririo.EvleVo.Model.ShareFolderXBibliography;
using GroupXUserRole = Ixririo.EvleVo.Model.GroupXUserRole;
using Author = Ixririo.EvleVo.Model.Author;
using Attachment = Ixririo.EvleVo.Model.Attachment;
using Note = Ixririo.EvleVo.Model.Note;
using Keyword = Ixririo.EvleVo.Model.Keyword;
using Folder = Ixririo.EvleVo.Model.Folder;
using ItemDeleted = Ixririo.EvleVo.Model.ItemDeleted;

namespace EvleVo.KMS.Clients.Business
{
    /// <summary>
    /// The data-access and business-logic fields below are static, so they are created once per
    /// process and shared by every instance; only the SynchronizeProcess field is per instance. The
    /// data-access objects are obtained with the user id that UserContext holds when the class is
    /// first used, and they are not obtained again afterwards.
    /// </summary>
    public class ShareBibliographyBLL
    {
       
        /// <summary>
        /// Client for the server calls. The results of UpdateShareBibliography,
        /// RemoveShareBibliographyFromShareFolders and DeleteShareBibliography are each compared
        /// with 0, which this class treats as success before it touches local link rows.
        /// </summary>
        SynchronizeProcess temp_SynchronizeProcess = new SynchronizeProcess();
        /// <summary>
        /// BibliographyDAL to access database
        /// </summary>
        private static PhysicalData<Bibliography> BibliographyDAL = PhysicalData<Bibliography>.GetInstance(UserContext.Current.UserId);

        /// <summary>
        /// ShareFolderXBibliographyDAL to access relationship
        /// </summary>
        private static RelationshipData<ShareFolderXBibliography> ShareFolderXBibliographyDAL = RelationshipData<ShareFolderXBibliography>.GetInstance(UserContext.Current.UserId);

        /// <summary>
        /// Read by GetGroupXUserRole to find a user's role row in the group that owns a share
        /// folder.
        /// </summary>
        private static RelationshipData<GroupXUserRole> GroupXUserRoleDAL = RelationshipData<GroupXUserRole>.GetInstance(UserContext.Current.UserId);
        /// <summary>
        /// BibliographyXFolderDAL to access relationship
        /// </summary>
        private static RelationshipData<BibliographyXFolder> BibliographyXFolderDAL = RelationshipData<BibliographyXFolder>.GetInstance(UserContext.Current.UserId);

        /// <summary>
        /// AutoDownloadFileDAL to access database
        /// </summary>
        private static PhysicalData<AutoDownloadFile> AutoDownloadFileDAL = PhysicalData<AutoDownloadFile>.GetInstance(UserContext.Current.UserId);

        /// <summary>
        /// AuthorDAL to access database
        /// </summary>
        private static PhysicalData<Author> AuthorDAL = PhysicalData<Author>.GetInstance(UserContext.Current.UserId);

        /// <summary>
        /// AttachmentDAL to access database
        /// </summary>
        private static PhysicalData<Attachment> AttachmentDAL = PhysicalData<Attachment>.GetInstance(UserContext.Current.UserId);

        /// <summary>
        /// NoteDAL to access database
        /// </summary>
        private static PhysicalData<Note> NoteDAL = PhysicalData<Note>.GetInstance(UserContext.Current.UserId);

        /// <summary>
        /// KeywordDAL to access database
        /// </summary>
        private static PhysicalData<Keyword> KeywordDAL = PhysicalData<Keyword>.GetInstance(UserContext.Current.UserId);

        /// <summary>
        /// BibliographyXKeywordDAL to access relationship
        /// </summary>
        private static RelationshipData<BibliographyXKeyword> BibliographyXKeywordDAL = RelationshipData<BibliographyXKeyword>.GetInstance(UserContext.Current.UserId);

        /// <summary>
        /// AuthorBLL to handle Author business logic
        /// </summary>
        private static AuthorBLL AuthorBLL = new AuthorBLL();

        /// <summary>
        /// AttachmentBLL to handle Attachment business logic
        /// </summary>
        private static AttachmentBLL AttachmentBLL = new AttachmentBLL();

        /// <summary>
        /// NoteBLL to handle Note business logic
        /// </summary>
        private static NoteBLL NoteBLL = new NoteBLL();

        /// <summary>
        /// KeywordBLL to handle Keyword business logic
        /// </summary>
        private static KeywordBLL keywordBLL = new KeywordBLL();

        /// <summary>
        /// Used by DownDeleteShareBibliography to remove keyword links and to save the entry when
        /// it is marked deleted rather than removed.
        /// </summary>
        private static BibliographyBLL BibliographyBLL = new BibliographyBLL();

        /// <summary>
        /// Add a shareBibliography
        /// </summary>
        /// <param name="bibliography">one bibliography</param>
        /// <param name="shareFolder">folder info</param>
        /// <returns>is successful</returns>
        public bool AddShareBibliography(Bibliography bibliography, ShareFolder shareFolder)
        {
            // Stays true unless the server call returns non-zero; the guard exceptions below are
            // thrown before any transaction is opened.
            bool IsSuccess = true;
            // An empty id is rejected with ArgumentNullException even though the value itself is
            // not null; a null bibliography or shareFolder fails on these property reads with
            // NullReferenceException instead.
            if (bibliography.BibliographyId == Guid.Empty)
            {
                throw new ArgumentNullException("BibliographyId");
            }

            if (shareFolder.ShareFolderId == Guid.Empty)
            {
                throw new ArgumentNullException("shareFolderId");
            }
            // The local link insert, the row update and the Synchronize call share one
            // transaction, so they are committed together when Complete is reached.
            using (TransactionScope scope = new TransactionScope())
            {
                // Both creator fields are set on the caller's object before conversion so the
                // server receives them. They stay set on that object even if the server call
                // fails, although nothing is then written locally.
                bibliography.ShareCreator = UserContext.Current.Username;

                bibliography.Creator = UserContext.Current.UserId;

                // The entry is sent with a one-element array holding only this folder, together
                // with that folder's GroupId.
                if (temp_SynchronizeProcess.UpdateShareBibliography(UserContext.SessionId, ModelConvertor.ConvertClientsBibliography(bibliography),
                    shareFolder.GroupId, (new ShareFolder[] { shareFolder })) == 0)
                {
                    ShareFolderXBibliography shareBibXFolder = new ShareFolderXBibliography()
                    {
                        BibliographyId = bibliography.BibliographyId,
                        ShareFolderId = shareFolder.ShareFolderId,
                        GroupId = shareFolder.GroupId
                    };
                    // Adds the link row without first looking for an existing one;
                    // IsExistsShareBibliography performs that lookup.
                    ShareFolderXBibliographyDAL.Add(shareBibXFolder);
                    //update data
                    BibliographyDAL.Update(bibliography);
                    // Runs after the local update, so the entry just saved with its Creator and
                    // ShareCreator is the one passed on as an Update.
                    Synchronization.Synchronize(ItemType.Bibliography, bibliography.BibliographyId, OperationType.Update);
                }
                else
                {
                    IsSuccess = false;
                }
                // Complete is called on both branches; on failure nothing was written inside the
                // scope, so the commit has no local effect.
                scope.Complete();
            }
            return IsSuccess;

        }
       
       
        /// <summary>
        /// Select share bibliography by share folder
        /// </summary>
        /// <param name="shareFolderId">the share folder id</param>
        /// <returns>the bibliography list</returns>
        public List<Bibliography> SelectShareBibliographyByQueryTerms(Guid shareFolderId)
        {
            // Performs one row lookup per link, so a folder with n links costs n+1 queries.
            List<Bibliography> bibliographies = new List<Bibliography>();
            QueryTerms queryTerms = new QueryTerms(new Term(typeof(ShareFolderXBibliography), "ShareFolderId", shareFolderId, MatchMode.Equals));
            
            // An empty SortOrder leaves the order of the links to the data layer, and the result
            // list follows that order.
            List<ShareFolderXBibliography> shareFolderXBibliographies = ShareFolderXBibliographyDAL.SelectItemSetByQueryTerms(queryTerms, new SortOrder());
            for (int index = 0; index < shareFolderXBibliographies.Count; index++)
            {
                Bibliography temp_Bibliography = BibliographyDAL.SelectItemByItemId(shareFolderXBibliographies[index].BibliographyId);
                // Links whose entry row is missing are skipped rather than reported.
                if(temp_Bibliography != null)
                {
                    // Only entries with Reserve 0 and Deleted None are returned. Contains relies
                    // on Bibliography's equality, so two separate loads of the same row count as
                    // duplicates only if that equality compares values rather than references.
                    if (temp_Bibliography.Reserve == 0 && temp_Bibliography.Deleted == ItemDeleted.None && !bibliographies.Contains(temp_Bibliography))
                    {
                       bibliographies.Add(temp_Bibliography);
                    }
                }               
            }
            
            return bibliographies;
        }

        /// <summary>
        /// Delete a shareBibliography
        /// </summary>
        /// <param name="bibliography">bibliography</param>
        /// <param name="shareFolder">share folder</param>
        public bool DeleteShareBibliography(Bibliography bibliography, ShareFolder shareFolder)
        {
           bool IsSuccess = true;
            // Unlike AddShareBibliography, these guards test for null references, not for empty
            // ids.
            if (bibliography == null)
            {
                throw new ArgumentNullException("bibliography");
            }

            if (shareFolder == null)
            {
                throw new ArgumentNullException("shareFolder");
            }


            using (TransactionScope scope = new TransactionScope())
            {
                // The server is asked to remove the entry from this one folder in its group; local
                // rows change only when the call returns 0.
                if (temp_SynchronizeProcess.RemoveShareBibliographyFromShareFolders(UserContext.SessionId, bibliography.BibliographyId, (new ShareFolder[] { shareFolder }), shareFolder.GroupId) == 0)
                {
                    // Remove receives a newly built object holding the entry id, folder id and
                    // group id, not a row read from the store.
                    ShareFolderXBibliography temp_ShareFolderXBibliography = new ShareFolderXBibliography()
                    {
                        BibliographyId = bibliography.BibliographyId,
                        ShareFolderId = shareFolder.ShareFolderId,
                        GroupId = shareFolder.GroupId
                    };
                    //Remove data
                    ShareFolderXBibliographyDAL.Remove(temp_ShareFolderXBibliography);

                    // Any remaining link in another folder keeps the entry shared. For example, an
                    // entry shared to folders A and B keeps its creator fields when it is removed
                    // from A, and has them cleared only when it is removed from B as well.
                    QueryTerms terms = new QueryTerms(new Term(typeof(ShareFolderXBibliography), "BibliographyId", bibliography.BibliographyId, MatchMode.Equals));
                    if (ShareFolderXBibliographyDAL.SelectItemSetByQueryTerms(terms, new SortOrder()).Count == 0)
                    {
                        // Guid.Empty in Creator is the value that other methods here test when
                        // deciding whether an entry is shared, such as the Creator terms in
                        // GetBibliographiesByQueryTerms and the check in
                        // DownDeleteShareBibliography.
                        bibliography.Creator = Guid.Empty;
                        bibliography.ShareCreator = string.Empty;
                        BibliographyDAL.Update(bibliography);
                        Synchronization.Synchronize(ItemType.Bibliography, bibliography.BibliographyId, OperationType.Update);
                    }
                }
                else
                {
                    IsSuccess = false;
                }
                // As in AddShareBibliography, the scope completes on both branches.
                scope.Complete();
            }
            return IsSuccess;
        }

        /// <summary>
        /// 共享文献中该文献是否存在
        /// </summary>
        /// <param name="temp_Bibliography"></param>
        /// <param name="shareFolder"></param>
        /// <returns></returns>
        public bool IsExistsShareBibliography(Bibliography temp_Bibliography, ShareFolder shareFolder)
        {
            bool Exists = false;
            QueryTerms queryTerms = new QueryTerms();
            // Both terms go into one query, so a match needs a link row that carries both this
            // folder id and this entry id.
            if (temp_Bibliography.BibliographyId != Guid.Empty && shareFolder.ShareFolderId != Guid.Empty)
            {
                queryTerms = new QueryTerms(new Term(typeof(ShareFolderXBibliography), "ShareFolderId", shareFolder.ShareFolderId, MatchMode.Equals));
                queryTerms.Add(new QueryTerms(new Term(typeof(ShareFolderXBibliography), "BibliographyId", temp_Bibliography.BibliographyId, MatchMode.Equals)));
            }
            List<ShareFolderXBibliography> temp_ShareFolderXBibliographyList = ShareFolderXBibliographyDAL.SelectItemSetByQueryTerms(queryTerms,
                        new SortOrder());
            // Any non-zero count means present; duplicate link rows are not distinguished.
            if (temp_ShareFolderXBibliographyList.Count != 0)
            {
                Exists = true;
            }

            return Exists;

        }

        public GroupXUserRole GetGroupXUserRole(ShareFolder shareFolder, Guid UserId)
        {

            if (shareFolder == null)
            {
                throw new ArgumentNullException("shareFolder");
            }

            // An empty user id is rejected before any query is made.
            if (UserId == Guid.Empty)
            {
                throw new ArgumentNullException("UserId");
            }

            // This default object is returned when no row or more than one row matches, so the
            // result is never null. For example, two role rows for the same group and user also
            // yield the empty default.
            GroupXUserRole groupXUserRole = new GroupXUserRole();
            // Filters on the folder's GroupId, not its ShareFolderId, so every folder in one group
            // gives the same answer for a given user.
            QueryTerms queryterms = new QueryTerms(new Term(typeof(GroupXUserRole), "GroupId", shareFolder.GroupId, MatchMode.Equals));
            queryterms.Add(new QueryTerms(new Term(typeof(GroupXUserRole), "UserId", UserId, MatchMode.Equals)));
            List<GroupXUserRole> grouprRoles = GroupXUserRoleDAL.SelectItemSetByQueryTerms(queryterms, new SortOrder());
            if (grouprRoles.Count == 1)
            {
                groupXUserRole = grouprRoles[0];
            }
            return groupXUserRole;

        }

        /// <summary>
        /// 是否存在相同文献
        /// </summary>
        /// <param name="temp_Bibliography"></param>
        /// <param name="folder"></param>
        /// <returns></returns>
        public bool IsExistsSameBibliographyInFolder(Bibliography temp_Bibliography, Folder folder)
        {
            bool Exists = false;
            //如果所属文件夹为全部文献库根节点
            if (folder.FolderId == Guid.Empty)
            {
                // With an empty folder id the check covers the whole library: an entry counts as a
                // duplicate when Title, Media and Type all match and it belongs to the current
                // user, whatever folder it is in.
                QueryTerms terms = new QueryTerms();
                terms = new QueryTerms(new Term(typeof(Bibliography), "Title", temp_Bibliography.Title, MatchMode.Equals));
                terms.Add(new QueryTerms(new Term(typeof(Bibliography), "Media", temp_Bibliography.Media, MatchMode.Equals)));
                terms.Add(new QueryTerms(new Term(typeof(Bibliography), "Type", temp_Bibliography.Type, MatchMode.Equals)));
                terms.Add(new QueryTerms(new Term(typeof(Bibliography), "UserId", UserContext.Current.UserId, MatchMode.Equals)));


                List<Bibliography> list_Bibliographies = BibliographyDAL.SelectItemSetByQueryTerms(terms, new SortOrder());
                if (list_Bibliographies.Count != 0)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }

            //查找是否存在相同的文献
            QueryTerms queryTerms = new QueryTerms();
            if (temp_Bibliography.BibliographyId != Guid.Empty)
            {
                // For a real folder, candidates are matched only on Title, Media and Type, with no
                // UserId term, and are then filtered by folder membership below.
                queryTerms = new QueryTerms(new Term(typeof(Bibliography), "Title", temp_Bibliography.Title, MatchMode.Equals));
                queryTerms.Add(new QueryTerms(new Term(typeof(Bibliography), "Media", temp_Bibliography.Media, MatchMode.Equals)));
                queryTerms.Add(new QueryTerms(new Term(typeof(Bibliography), "Type", temp_Bibliography.Type, MatchMode.Equals)));

            }

            // The candidate set includes the passed entry itself when it is stored, so an entry
            // already in the folder reports true because of itself.
            List<Bibliography> temp_Bibliographies = BibliographyDAL.SelectItemSetByQueryTerms(queryTerms,
                        new SortOrder());
            //查找该文献是否在该文件夹下
            foreach (Bibliography item in temp_Bibliographies)
            {
                // Each candidate costs one more query, for its folder links.
                QueryTerms terms = new QueryTerms();
                terms.Add(new QueryTerms(new Term(typeof(BibliographyXFolder), "BibliographyId", item.BibliographyId, MatchMode.Equals)));
                List<BibliographyXFolder> temp_BibliographyXFolders = BibliographyXFolderDAL.SelectItemSetByQueryTerms(terms,
                        new SortOrder());
                for (int index = 0; index < temp_BibliographyXFolders.Count; index++)
                {
                    // Only FolderId is compared, so links to any other folder are ignored.
                    if (temp_BibliographyXFolders[index].FolderId == folder.FolderId)
                    {
                        Exists = true;
                        break;
                    }
                }
                // Ends the outer loop on the first hit; the inner break alone ends only the scan
                // of one candidate's links.
                if (Exists)
                {
                    break;
                }
            }
            return Exists;
        }

        /// <summary>
        /// 通过共享文献获取文献列表
        /// </summary>
        /// <returns></returns>
        public List<Bibliography> GetBibliographiesByShareBib()
        {
            List<Bibliography> bibliographies = new List<Bibliography>();
            // Returns entries that are not deleted and whose SourceType equals 1; unlike
            // GetBibliographiesByQueryTerms, no Reserve filter or ordering is applied.
            QueryTerms terms = new QueryTerms(new Term(typeof(Ixririo.EvleVo.Model.Bibliography), "Deleted", ItemDeleted.None, MatchMode.Equals));
            terms.Add(new Term(typeof(Bibliography), "SourceType", 1, MatchMode.Equals));

            return BibliographyDAL.SelectItemSetByQueryTerms(terms, new SortOrder());
        }

        /// <summary>
        /// Get bibliographies in different tree node
        /// </summary>
        /// <returns>bibliographies</returns>
        public List<Bibliography> GetBibliographiesByQueryTerms(string operationType)
        {
            List<Bibliography> bibliographies = new List<Bibliography>();
            //Undeleted
            QueryTerms queryTerms = new QueryTerms(new Term(typeof(Ixririo.EvleVo.Model.Bibliography), "Deleted", ItemDeleted.None, MatchMode.Equals));
            // Every node starts from undeleted entries with Reserve 0 and the switch adds terms.
            // An operationType that matches no case leaves just these two terms, so all such
            // entries are returned.
            queryTerms.Add(new Term(typeof(Bibliography), "Reserve", 0, MatchMode.Equals));

            // Newest first by DateCreated, for every case.
            SortOrder orders = new SortOrder(new SortField(typeof(Bibliography), "DateCreated", SortDirection.Descending));

            switch (operationType)
            {
                // This cutoff comes from DataFormat.ConvertTime and is formatted with a time part,
                // while the other date cases use date-only strings.
                case "NodeShareByNew":
                    queryTerms.Add(new Term(typeof(Bibliography), "DateCreated", DataFormat.ConvertTime().ToString("yyyy-MM-dd HH:mm:ss"), MatchMode.Greater));
                    // A non-empty Creator selects entries that carry a sharer: sharing sets
                    // Creator, and unsharing resets it to Guid.Empty.
                    queryTerms.Add(new Term(typeof(Bibliography), "Creator", Guid.Empty, MatchMode.Unequals));
                    // Sample entries are excluded in every named case.
                    queryTerms.Add(new Term(typeof(Bibliography), "IsSample", true, MatchMode.Unequals));
                    break;
                case "NodeShareByOwn":
                    // Own shares: the entry belongs to the current user and that user is also its
                    // Creator.
                    queryTerms.Add(new Term(typeof(Bibliography), "UserId", UserContext.Current.UserId, MatchMode.Equals));
                    queryTerms.Add(new Term(typeof(Bibliography), "Creator", UserContext.Current.UserId, MatchMode.Equals));
                    queryTerms.Add(new Term(typeof(Bibliography), "IsSample", true, MatchMode.Unequals));
                    break;
                case "NodeShareByOther":
                    // Shares by others: both the owner and the Creator must differ from the
                    // current user. An entry whose Creator is Guid.Empty also satisfies the
                    // Creator term.
                    queryTerms.Add(new Term(typeof(Bibliography), "UserId", UserContext.Current.UserId, MatchMode.Unequals));
                    queryTerms.Add(new Term(typeof(Bibliography), "Creator", UserContext.Current.UserId, MatchMode.Unequals));
                    queryTerms.Add(new Term(typeof(Bibliography), "IsSample", true, MatchMode.Unequals));
                    break;
                case "ShareLatestTen":
                    // DateTime.MinValue as the lower bound admits every dated entry, which leaves
                    // Creator and IsSample as the effective filters.
                    queryTerms.Add(new Term(typeof(Bibliography), "DateCreated",DateTime.MinValue.ToString("yyyy-MM-dd"), MatchMode.Greater));
                    queryTerms.Add(new Term(typeof(Bibliography), "Creator", Guid.Empty, MatchMode.Unequals));
                    queryTerms.Add(new Term(typeof(Bibliography), "IsSample", true, MatchMode.Unequals));
                    break;
                case "ShareLatestWeek":
                     // The cutoff is the local date seven days back, formatted without a time
                     // part; how that string is compared with DateCreated is left to the data
                     // layer.
                     queryTerms.Add(new Term(typeof(Bibliography), "DateCreated", DateTime.Now.AddDays(-7).ToString("yyyy-MM-dd"), MatchMode.Greater));
                     queryTerms.Add(new Term(typeof(Bibliography), "Creator", Guid.Empty, MatchMode.Unequals));
                     queryTerms.Add(new Term(typeof(Bibliography), "IsSample", true, MatchMode.Unequals));
                    break;
                
                case "ShareLatestMonth":
                    // AddMonths keeps the day number where it can and otherwise clamps to the
                    // month's last day, so running on the 31st after a 30-day month gives a cutoff
                    // on the 30th.
                    queryTerms.Add(new Term(typeof(Bibliography), "DateCreated", DateTime.Now.AddMonths(-1).ToString("yyyy-MM-dd"), MatchMode.Greater));
                    queryTerms.Add(new Term(typeof(Bibliography), "Creator", Guid.Empty, MatchMode.Unequals));
                    queryTerms.Add(new Term(typeof(Bibliography), "IsSample", true, MatchMode.Unequals));
                    break;
            }

            return BibliographyDAL.SelectItemSetByQueryTerms(queryTerms, orders);
        }

        /// <summary>
        /// 获取共享文献库路径所属的文献列表
        /// </summary>
        /// <param name="shareFolderId"></param>
        /// <returns></returns>
        public List<Bibliography> GetBibliographiesByShareFolderId(Guid shareFolderId)
        {
            // An empty id is rejected. Unlike SelectShareBibliographyByQueryTerms, this method
            // also returns deleted and reserved entries and keeps duplicates.
            if (shareFolderId == Guid.Empty)
            {
                throw new ArgumentNullException("shareFolderId");
            }

            List<ShareFolderXBibliography> temp_ShareFolderXBibliographyList = new List<ShareFolderXBibliography>();
            List<Bibliography> bibliographyList = new List<Bibliography>();
            QueryTerms queryTerms = new QueryTerms(new Term(typeof(ShareFolderXBibliography), "ShareFolderId", shareFolderId, MatchMode.Equals));
            temp_ShareFolderXBibliographyList = ShareFolderXBibliographyDAL.SelectItemSetByQueryTerms(queryTerms,
                        new SortOrder());
            if (temp_ShareFolderXBibliographyList.Count > 0)
            {
                for (int index = 0; index < temp_ShareFolderXBibliographyList.Count; index++)
                {
                    // One lookup per link; a link whose entry row is missing is skipped.
                    Bibliography temp_Bibliography = BibliographyDAL.SelectItemByItemId(temp_ShareFolderXBibliographyList[index].BibliographyId);
                    if (temp_Bibliography != null)
                    {
                        bibliographyList.Add(temp_Bibliography);
                    }
                }

            }
            return bibliographyList;
        }

        public void DownloadSynchronizeShareBibliography(Ixririo.EvleVo.Model.Bibliography bibliography, ShareFolder[] shareFolders, string shareCreator)
        {
            // A null entry is ignored without error.
            if (bibliography==null)
            {
                return;
            }
            //update bibliography
            Bibliography tempBibliography = BibliographyDAL.SelectItemByItemId(bibliography.BibliographyId);
            // The local copy is read before the transaction opens, and whether it exists decides
            // between the insert branch and the update-or-delete branch.
            using (TransactionScope scope = new TransactionScope())
            {
                // FileId stays Guid.Empty unless a branch below sets it, and that value decides
                // whether a download job is queued.
                AutoDownloadFile temp_AutoDownloadFile = new AutoDownloadFile();
                if (tempBibliography == null)
                {
                    // An entry that is unknown locally and already deleted on the server needs no
                    // work. The early return leaves the scope without Complete, and nothing has
                    // been written by then.
                    if (bibliography.Deleted == ItemDeleted.Deleted)
                    {
                        return;
                    }
                    // A new entry with a file always queues a download.
                    if (bibliography.FileId != Guid.Empty)
                    {
                        temp_AutoDownloadFile.FileId = bibliography.FileId;
                    }

                    tempBibliography = ModelConvertor.ConvertBibliography(bibliography);
                    if (tempBibliography != null)
                    {
                        // A null or empty shareCreator keeps whatever value the conversion
                        // produced.
                        if (!string.IsNullOrEmpty(shareCreator))
                        {
                            tempBibliography.ShareCreator = shareCreator;
                        }
                        BibliographyDAL.Insert(tempBibliography);
                    }

                }
                else
                {
                    if (!string.IsNullOrEmpty(shareCreator))
                    {
                        tempBibliography.ShareCreator = shareCreator;
                    }

                    // An existing entry queues a download only for a non-empty FileId that differs
                    // from the stored one. The comparison runs before ConvertBibliography receives
                    // tempBibliography by ref, so it reads the local value. For example, stored
                    // file X with incoming X queues nothing, while incoming Y queues Y.
                    if (bibliography.FileId != Guid.Empty && bibliography.FileId != tempBibliography.FileId)
                    {
                        temp_AutoDownloadFile.FileId = bibliography.FileId;
                    }

                    ModelConvertor.ConvertBibliography(bibliography, ref tempBibliography);
                    // A delete from the server removes the local copy and its dependants, then
                    // commits and returns, skipping the file, author, keyword and folder steps
                    // below.
                    if (bibliography.Deleted == ItemDeleted.Deleted)
                    {
                        // This call opens its own TransactionScope. With the default option that
                        // scope joins the ambient transaction here, so its Complete does not
                        // commit on its own and the outer Complete is still needed.
                        DownDeleteShareBibliography(tempBibliography, true);
                        BibliographyDAL.Delete(tempBibliography.BibliographyId);
                        scope.Complete();
                        return;                       
                    }
                    else
                    {
                        // A non-deleted update falls through to the file, author, keyword and
                        // folder steps.
                        BibliographyDAL.Update(tempBibliography);
                    }

                }
                //update file
                if (temp_AutoDownloadFile.FileId != Guid.Empty)
                {
                    // The job is tied to the entry's id, gets a fresh id and the current local
                    // time, and is marked as a manual-priority download.
                    temp_AutoDownloadFile.BibliographyId = bibliography.BibliographyId;
                    temp_AutoDownloadFile.AutoDownLoadFileId = System.Guid.NewGuid();
                    temp_AutoDownloadFile.DateCreated = DateTime.Now;
                    temp_AutoDownloadFile.OperationType = OperateType.DownLoad;
                    temp_AutoDownloadFile.Priority = PriorityType.ManualDownLoad;
                    AutoDownloadFileDAL.Insert(temp_AutoDownloadFile);
                }


                //update Authors
                List<Author> authors = AuthorBLL.GetAuthorsByBibliographyId(bibliography.BibliographyId);
                // Authors are replaced, not merged: every stored author of the entry is deleted
                // before the converted list is written back.
                foreach (var item in authors)
                {
                    AuthorDAL.Delete(item.AuthorId);
                }
                // A null or empty Authors array leaves the entry with no authors after the deletes
                // above.
                if (tempBibliography.Authors != null && tempBibliography.Authors.Length > 0)
                {
                    foreach (Author author in tempBibliography.Authors)
                    {
                        // An author id still found after the deletes above is updated; otherwise
                        // the author is inserted.
                        if (AuthorDAL.SelectItemByItemId(author.AuthorId) == null)
                        {
                            AuthorDAL.Insert(author);
                        }
                        else
                        {
                            AuthorDAL.Update(author);
                        }
                    }
                }

                //update Keywords
                List<BibliographyXKeyword> bibliographyXKeywords = keywordBLL.GetBibliographyXKeywordsByBibliographyId(bibliography.BibliographyId);
                // Every keyword link of the entry is dropped first, and a keyword left with no
                // links to any entry is deleted as well.
                foreach (BibliographyXKeyword item in bibliographyXKeywords)
                {
                    BibliographyXKeywordDAL.Remove(item);
                    List<BibliographyXKeyword> temp_BibliographyXKeywords = keywordBLL.GetBibliographyXKeywordsByKeywordId(item.KeywordId);
                    // Count <= 0 is the orphan test, so a keyword still linked from another entry
                    // survives.
                    if (temp_BibliographyXKeywords.Count <= 0)
                    {
                        KeywordDAL.Delete(item.KeywordId);
                    }
                }

                // Null or empty Keywords leaves the entry without plain keyword links, because all
                // its links were removed above.
                if (tempBibliography.Keywords != null && tempBibliography.Keywords.Length > 0)
                {
                    // index is the position in the Keywords array and is stored as Order; it
                    // advances for every name, including names for which no link is added. For
                    // Keywords ["a","b"], a gets Order 0 and b gets Order 1.
                    int index = 0;
                    foreach (string keyWord in tempBibliography.Keywords)
                    {
                        QueryTerms terms = new QueryTerms(new Term(typeof(Keyword), "Name", keyWord, MatchMode.Equals));
                        Keyword keyWordModel = null;
                        List<Keyword> keyWords = KeywordDAL.SelectItemSetByQueryTerms(terms, new SortOrder());
                        // The lookup is by name across all keywords and the first match is reused,
                        // so entries share keyword rows by name.
                        if (keyWords.Count > 0)
                        {
                            keyWordModel = keyWords[0];
                        }
                        // A new keyword always gets a link. An existing keyword gets a link only
                        // when none is found for this entry and keyword.
                        if (keyWordModel == null)
                        {
                            keyWordModel = new Keyword() { KeywordId = System.Guid.NewGuid(), Name = keyWord };
                            KeywordDAL.Insert(keyWordModel);
                            BibliographyXKeyword bibliographyXKeyword = new BibliographyXKeyword() { BibliographyId = tempBibliography.BibliographyId, IsForeign = false, KeywordId = keyWordModel.KeywordId, Order = index };
                            BibliographyXKeywordDAL.Add(bibliographyXKeyword);
                        }
                        else if (keywordBLL.GetBibliographyXkeyword(tempBibliography.BibliographyId, keyWordModel.KeywordId) == null)
                        {
                            BibliographyXKeyword bibliographyXKeyword = new BibliographyXKeyword() { BibliographyId = tempBibliography.BibliographyId, KeywordId = keyWordModel.KeywordId, IsForeign = false, Order = index };
                            BibliographyXKeywordDAL.Add(bibliographyXKeyword);
                        }

                        index++;
                    }
                }

                // Same steps as the plain keywords, but with IsForeign true and a separate Order
                // counter that starts again at 0.
                if (tempBibliography.ForeignKeywords != null && tempBibliography.ForeignKeywords.Length > 0)
                {
                    int index = 0;
                    //insert bibliograhy keywords
                    foreach (string foreignKeyWords in tempBibliography.ForeignKeywords)
                    {
                        QueryTerms terms = new QueryTerms(new Term(typeof(Keyword), "Name", foreignKeyWords, MatchMode.Equals));
                        Keyword keyWordModel = null;
                        List<Keyword> keyWords = KeywordDAL.SelectItemSetByQueryTerms(terms, new SortOrder());
                        if (keyWords.Count > 0)
                        {
                            keyWordModel = keyWords[0];
                        }
                        if (keyWordModel == null)
                        {
                            keyWordModel = new Keyword() { KeywordId = System.Guid.NewGuid(), Name = foreignKeyWords };
                            KeywordDAL.Insert(keyWordModel);
                            BibliographyXKeyword bibliographyXKeyword = new BibliographyXKeyword() { BibliographyId = tempBibliography.BibliographyId, KeywordId = keyWordModel.KeywordId, IsForeign = true, Order = index };
                            BibliographyXKeywordDAL.Add(bibliographyXKeyword);
                        }
                        else if (keywordBLL.GetBibliographyXkeyword(tempBibliography.BibliographyId, keyWordModel.KeywordId) == null)
                        {
                            BibliographyXKeyword bibliographyXKeyword = new BibliographyXKeyword() { BibliographyId = tempBibliography.BibliographyId, KeywordId = keyWordModel.KeywordId, IsForeign = true, Order = index };
                            BibliographyXKeywordDAL.Add(bibliographyXKeyword);
                        }

                        index++;
                    }
                }


                //Insert or update sharefolders

                foreach (ShareFolder item in shareFolders)
                {
                    // Removing before adding means that delivering the same entry again still
                    // leaves one link per folder. Links to folders that are not in shareFolders
                    // are left as they are. shareFolders must not be null, because a foreach over
                    // a null array throws.
                    ShareFolderXBibliography temp_ShareFolderXBibliography = new ShareFolderXBibliography()
                    {
                        BibliographyId = bibliography.BibliographyId,
                        ShareFolderId = item.ShareFolderId,
                        GroupId = item.GroupId
                    };
                    //Remove data
                    ShareFolderXBibliographyDAL.Remove(temp_ShareFolderXBibliography);


                    ShareFolderXBibliographyDAL.Add(temp_ShareFolderXBibliography);


                }

                // Commits the whole apply step together: the entry row, the download job, authors,
                // keywords and folder links.
                scope.Complete();



            }
        }

        /// <summary>
        /// With isPhsicsyDelete true, removes every local share link of an entry and deletes the
        /// notes, attachments, authors, keywords and the entry itself. Otherwise it unshares the
        /// entry on the server group by group and marks it completely deleted.
        /// </summary>
        public void DownDeleteShareBibliography(Bibliography bibliography, bool isPhsicsyDelete)
        {           
               
            // Both modes run in one transaction; when this method is called from
            // DownloadSynchronizeShareBibliography, the scope joins that caller's transaction.
            using (TransactionScope scope = new TransactionScope())
            {
                // Selects every link of the entry, across all folders and groups.
                QueryTerms terms = new QueryTerms(new Term(typeof(ShareFolderXBibliography), "BibliographyId", bibliography.BibliographyId, MatchMode.Equals));
                                
                List<ShareFolderXBibliography> shareFolderXBibliographies =  ShareFolderXBibliographyDAL.SelectItemSetByQueryTerms(terms, new SortOrder());
                foreach (ShareFolderXBibliography item in shareFolderXBibliographies)
                {
                    // Only a physical delete removes all links here; otherwise the else branch
                    // removes each link once the server has deleted the share in its group.
                    if (isPhsicsyDelete)
                    {
                        ShareFolderXBibliographyDAL.Remove(item);
                    }
                }
                if (isPhsicsyDelete)
                {
                   
                    // Notes, attachments, authors and keyword links are removed through their
                    // business classes before the entry row; notes and attachments are also given
                    // the entry itself.
                    List<Note> notes = NoteBLL.GetNotesByBibliographyId(bibliography.BibliographyId);
                    foreach (Note item in notes)
                    {
                        NoteBLL.Delete(item, bibliography);
                    }
                    List<Attachment> attachments = AttachmentBLL.GetAttachmentsByBibliographyId(bibliography.BibliographyId);
                    foreach (Attachment item in attachments)
                    {
                        AttachmentBLL.Delete(item, bibliography);
                    }
                    List<Author> authors = AuthorBLL.GetAuthorsByBibliographyId(bibliography.BibliographyId);
                    foreach (Author item in authors)
                    {
                        AuthorBLL.Delete(item);
                    }
                    List<BibliographyXKeyword> bibliographyXKeywords = keywordBLL.GetBibliographyXKeywordsByBibliographyId(bibliography.BibliographyId);
                    foreach (BibliographyXKeyword item in bibliographyXKeywords)
                    {
                        // Keyword links are removed through BibliographyBLL.RemoveKeyword with the
                        // entry id and keyword id.
                        BibliographyBLL.RemoveKeyword(bibliography.BibliographyId, item.KeywordId);
                    }

                    
                    // The entry row is deleted last, after everything that refers to it.
                    BibliographyDAL.Delete(bibliography.BibliographyId);
                }
                else
                {
                    // Only entries with a Creator set are unshared on the server. The creator
                    // fields are cleared in memory before the loop and saved below, even if some
                    // server calls fail.
                    if (bibliography.Creator != Guid.Empty)
                    {
                        bibliography.Creator = Guid.Empty;
                        bibliography.ShareCreator = string.Empty;
                        terms = new QueryTerms(new Term(typeof(ShareFolderXBibliography), "BibliographyId", bibliography.BibliographyId, MatchMode.Equals));
                        
                        List<ShareFolderXBibliography> sharefolders =  ShareFolderXBibliographyDAL.SelectItemSetByQueryTerms(terms, new SortOrder());
                        foreach (ShareFolderXBibliography item in sharefolders)
                        {
                            // One server call per link, keyed by group, and a link stays in the
                            // local store when its call returns non-zero. With links in two
                            // folders of the same group, the call is made twice for that group.
                            if (temp_SynchronizeProcess.DeleteShareBibliography(UserContext.SessionId, bibliography.BibliographyId,item.GroupId)==0)
                            {
                                ShareFolderXBibliographyDAL.Remove(item);
                            } 
                            
                        }
                    }
                    // Set whether or not Creator was set, so in this mode the entry is marked
                    // deleted rather than removed, and it is saved through BibliographyBLL.Update.
                    bibliography.Deleted = ItemDeleted.Deleted;
                    BibliographyBLL.Update(bibliography);

                }

                scope.Complete();
            }
        }


    }
}
