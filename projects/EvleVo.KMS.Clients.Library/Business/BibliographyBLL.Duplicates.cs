/*
 * Handles deletion, sharing, folder placement and duplicate-title detection for bibliographies.
 * Folder membership is stored as BibliographyXFolder link rows. Most write methods change rows
 * inside a TransactionScope, call a synchronization helper, complete the scope, and only then
 * update the CacheData singleton, so the cache is touched only after the scope has been left
 * without an exception. The duplicate helpers compare titles by string equality: some group a list
 * against itself, others compare against non-deleted stored bibliographies or the
 * CacheBibliographyIndex, and the GetAddBibList variants then remove the grouped titles from a
 * selection. GetFullPoint scores how complete a record is, and the search methods turn key/value
 * pairs into StartsWith query terms.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Transactions;
using EvleVo.KMS.Clients;
using EvleVo.KMS.Clients.Model;
using Ixririo.EvleVo.Model;
using EvleVo.KMS.Clients.Resources;
using Bibliography = EvleVo.KMS.Clients.Model.Bibliography;


namespace EvleVo.KMS.Clients.Business
{
    public partial class BibliographyBLL
    {
        /// <summary>
        /// 删除成果及相关并发关系
        /// </summary>
        /// <param name="bibliography"></param>
        private void DeleteSyn(Bibliography bibliography)
        {
            // All deletions share one TransactionScope. Complete is called only after the last
            // delete, so an exception in any step leaves the scope uncompleted and the cache call
            // at the end is never reached.
            using (TransactionScope transactionScope = new TransactionScope())
            {
                #region

                // Selects every folder link of this bibliography, with an empty sort order, and
                // removes the links one by one, detaching the bibliography from all folders before
                // its own row is deleted.
                QueryTerms qt = new QueryTerms();
                qt.Add(new Term(typeof(BibliographyXFolder), "BibliographyId", bibliography.BibliographyId, MatchMode.Equals));
                SortOrder so = new SortOrder();
                List<BibliographyXFolder> bibliogrphyXFolderSet = bibliographyXFolderDAL.SelectItemSetByQueryTerms(qt, so);
                foreach (BibliographyXFolder item in bibliogrphyXFolderSet)
                {
                    bibliographyXFolderDAL.Remove(item);
                }

                #endregion

                #region noteBLL.GetNotesByBibliographyId(bibliography.BibliographyId);
                // Notes, attachments and authors are fetched through their BLLs and deleted by id
                // through the matching DAL.
                List<Note> notes = noteBLL.GetNotesByBibliographyId(bibliography.BibliographyId);
                foreach (Note note in notes)
                {
                    noteDAL.Delete(note.NoteId);
                }
                #endregion

                #region attachmentBLL.GetAttachmentsByBibliographyId(bibliography.BibliographyId);
                List<Attachment> attachments = attachmentBLL.GetAttachmentsByBibliographyId(bibliography.BibliographyId);
                foreach (Attachment attachment in attachments)
                {
                    attachmentDAL.Delete(attachment.AttachmentId);
                }

                #endregion
                
                #region authorBLL.GetAuthorsByBibliographyId(bibliography.BibliographyId);
                List<Author> authors = authorBLL.GetAuthorsByBibliographyId(bibliography.BibliographyId);
                foreach (Author author in authors)
                {
                    authorDAL.Delete(author.AuthorId);
                }
                #endregion

                #region bibTagBLL.GetBibliographyXTagsByBibliographyId(bibliography.BibliographyId)
                // Tag links are removed, but the tags themselves stay in place, unlike the
                // keywords handled below.
                List<BibliographyXBibTag> xTags = bibTagBLL.GetBibliographyXTagsByBibliographyId(bibliography.BibliographyId);
                foreach (BibliographyXBibTag xTag in xTags)
                {
                    bibliographyXTagDAL.Remove(xTag);
                }

                #endregion
                
                #region keywordBLL.GetBibliographyXKeywordsByBibliographyId(bibliography.BibliographyId)
                List<BibliographyXKeyword> xKeywords = keywordBLL.GetBibliographyXKeywordsByBibliographyId(bibliography.BibliographyId);
                foreach (BibliographyXKeyword xKeyword in xKeywords)
                {
                    bibliographyXKeywordDAL.Remove(xKeyword);
                    // The link count is taken after this link was removed, so a keyword is deleted
                    // only when no other bibliography still refers to it. For example, a keyword
                    // linked to this and one other bibliography has a count of 1 here and
                    // survives.
                    if (keywordBLL.GetBibliographyXKeywordsByKeywordId(xKeyword.KeywordId).Count <= 0)
                        keywordDAL.Delete(xKeyword.KeywordId);
                }

                #endregion

                #region bibliographyDAL.Delete(bibliography.BibliographyId);
               
                // The bibliography row goes last, after every dependent row handled above.
                bibliographyDAL.Delete(bibliography.BibliographyId);

                transactionScope.Complete();
                #endregion
            }
            // Runs after the scope is disposed and removes the entry from all cached folders.
            CacheData.GetInstance().DelBibliographyFromAll(bibliography.BibliographyId);
        }

        /// <summary>
        /// 分享成果
        /// </summary>
        /// <param name="bibliography"></param>
        public void ShareBibliography(Bibliography bibliography)
        {
            if (bibliography == null)
            {
                throw (new ArgumentNullException("bibliography"));
            }
            // Shared is set on the caller's object before the write, so the same instance is both
            // persisted and handed to the cache afterwards.
            bibliography.Shared = true;

            using (TransactionScope transactionScope = new TransactionScope())
            {
                bibliographyDAL.Update(bibliography);

                // Synchronization runs inside the same scope as the update, before Complete is
                // called.
                SynchronizationBibliography(OperationType.Update, bibliography.BibliographyId);

                transactionScope.Complete();
            }
            CacheData.GetInstance().UpdateBibliography(bibliography);
        }

        /// <summary>
        ///  返回值为false时 ,返回该成果所在被分享文件夹名
        /// </summary>
        /// <param name="bibliography"></param>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public bool UnShareBibliography(Bibliography bibliography, out string fileName)
        {

            if (bibliography == null)
            {
                throw (new ArgumentNullException("bibliography"));
            }
            // fileName is assigned before any return, so the out parameter is set on every path
            // that does not throw.
            fileName = "";
            // Unsharing is refused while any folder containing the bibliography is shared. The
            // first such folder found ends the search, and its Name is returned through fileName.
            List<Folder> folderList = FolderBLL.SearchByBibliographyId(bibliography.BibliographyId);
            bool isUnShare = true;
            if (folderList != null && folderList.Count > 0)
            {
                foreach (Folder folder in folderList)
                {
                    if (folder != null)
                    {
                        if (folder.Shared == true)
                        {
                            isUnShare = false;
                            fileName = folder.Name;
                            break;
                        }
                    }
                }
            }
            // On refusal nothing is written, and neither the row nor the cache changes.
            if (isUnShare == false)
            {
                return false;
            }

            // Only after the folder check passes is the flag cleared, then saved and synchronized
            // in one scope and pushed to the cache.
            bibliography.Shared = false;

            using (TransactionScope transactionScope = new TransactionScope())
            {
                bibliographyDAL.Update(bibliography);
                SynchronizationBibliography(OperationType.Update, bibliography.BibliographyId);
 
                transactionScope.Complete();
            }

            CacheData.GetInstance().UpdateBibliography(bibliography);
            return true;
        }

        /// <summary>
        /// 将成果添加到一个文件夹中
        /// </summary>
        /// <param name="bibliography"></param>
        /// <param name="folderId"></param>
        public void CopyToFolder(Bibliography bibliography, Guid folderId,bool isEdit)
        {
            if (bibliography == null)
            {
                throw (new ArgumentNullException("bibliography"));
            }

            using (TransactionScope transactionScope = new TransactionScope())
            {
                // An empty folderId skips linking, but the isEdit update and the cache calls below
                // still run.
                if (folderId != Guid.Empty)
                {
                    // The link row is added only when Contains returns false for this pair, so
                    // copying into a folder that already holds the bibliography adds no second
                    // link.
                    if (!Contains(bibliography.BibliographyId, folderId))
                    {
                        BibliographyXFolder bibliographyFolder = new BibliographyXFolder();
                        bibliographyFolder.BibliographyId = bibliography.BibliographyId;
                        bibliographyFolder.FolderId = folderId;
                        bibliographyXFolderDAL.Add(bibliographyFolder);
                        SynchronBibliographyXFolder(OperationType.Update, bibliography.BibliographyId);
                    }
                }
                // With isEdit, the bibliography's own fields are also saved and synchronized in
                // the same transaction.
                if (isEdit)
                {
                    bibliographyDAL.Update(bibliography);
                    SynchronBibliographyXFolder(OperationType.Update, bibliography.BibliographyId);
                }
                transactionScope.Complete();
            }
            if (isEdit)
            {
                CacheData.GetInstance().UpdateBibliography(bibliography);
            }
            // AddBibliography is called with folderId even when folderId is Guid.Empty or the link
            // already existed.
            CacheData.GetInstance().AddBibliography(bibliography,folderId);
        }

        /// <summary>
        /// Links the bibliography the same way as the overload above, but always saves it through
        /// this class's Update inside the scope, and the cache only receives AddBibliography.
        /// </summary>
        public void CopyToFolder(Bibliography bibliography, Guid folderId)
        {
            if (bibliography == null)
            {
                throw (new ArgumentNullException("bibliography"));
            }

            using (TransactionScope transactionScope = new TransactionScope())
            {
                if (folderId != Guid.Empty)
                {
                    if (!Contains(bibliography.BibliographyId, folderId))
                    {
                        BibliographyXFolder bibliographyFolder = new BibliographyXFolder();
                        bibliographyFolder.BibliographyId = bibliography.BibliographyId;
                        bibliographyFolder.FolderId = folderId;
                        bibliographyXFolderDAL.Add(bibliographyFolder);
                        SynchronBibliographyXFolder(OperationType.Update, bibliography.BibliographyId);
                    }
                }
                this.Update(bibliography);
                transactionScope.Complete();
            }
            CacheData.GetInstance().AddBibliography(bibliography,folderId);
        }
        /// <summary>
        /// 将成果从旧文件夹中移除添加到新文件夹中
        /// </summary>
        /// <param name="bibliography"></param>
        /// <param name="baseFolderId"></param>
        /// <param name="movedFolderId"></param>

        public void MoveToFolder(Bibliography bibliography, Guid baseFolderId, Guid movedFolderId,bool isEdit)
        {
            if (bibliography == null)
            {
                throw (new ArgumentNullException("bibliography"));
            }
            // When no source folder is given, the first folder link found for the bibliography is
            // taken as the source. This lookup runs before the transaction starts, and
            // baseFolderId stays Guid.Empty when no link exists.
            if (baseFolderId == Guid.Empty)
            {
                QueryTerms qt = new QueryTerms();
                qt.Add(new Term(typeof(BibliographyXFolder), "BibliographyId", bibliography.BibliographyId, MatchMode.Equals));
                SortOrder so = new SortOrder();
                List<BibliographyXFolder> bibliogrphyXFolderSet = bibliographyXFolderDAL.SelectItemSetByQueryTerms(qt, so);
                if(bibliogrphyXFolderSet!=null&&bibliogrphyXFolderSet.Count>0)
                    baseFolderId = bibliogrphyXFolderSet[0].FolderId; 
            }

            using (TransactionScope transactionScope = new TransactionScope())
            {
                if (baseFolderId != Guid.Empty)
                {
                    // The link to remove is built from the two ids rather than loaded, so Remove
                    // receives a fresh BibliographyXFolder carrying only BibliographyId and
                    // FolderId.
                    BibliographyXFolder bibliographyFolder = new BibliographyXFolder();
                    bibliographyFolder.BibliographyId = bibliography.BibliographyId;
                    bibliographyFolder.FolderId = baseFolderId;
                    bibliographyXFolderDAL.Remove(bibliographyFolder);
                }
                // Folder-link synchronization runs even when no link was removed.
                SynchronBibliographyXFolder(OperationType.Update, bibliography.BibliographyId);
                if (movedFolderId != Guid.Empty)
                {
                    if (!Contains(bibliography.BibliographyId, movedFolderId))
                    {
                        BibliographyXFolder bibliographyFolder = new BibliographyXFolder();
                        bibliographyFolder.BibliographyId = bibliography.BibliographyId;
                        bibliographyFolder.FolderId = movedFolderId;
                        bibliographyXFolderDAL.Add(bibliographyFolder);
                        // Adding to the target folder is synchronized as an Insert of the
                        // bibliography, while an edit below is synchronized as an Update.
                        SynchronizationBibliography(OperationType.Insert, bibliography.BibliographyId);

                    }
                }
                if (isEdit)
                {
                    bibliographyDAL.Update(bibliography);
                    SynchronizationBibliography(OperationType.Update, bibliography.BibliographyId);
                }
                transactionScope.Complete();
            }
            // The cache steps follow the database steps: drop from the source folder, refresh the
            // entry if it was edited, then add it under movedFolderId.
            CacheData.GetInstance().DelBibliographyFromCurrnt(bibliography.BibliographyId, baseFolderId);
            if (isEdit)
            {
                CacheData.GetInstance().UpdateBibliography(bibliography);
            }
            CacheData.GetInstance().AddBibliography(bibliography,movedFolderId);
        }

        /// <summary>
        /// 将成果从回收站中恢复到文件夹中
        /// </summary>
        /// <param name="bibliography"></param>
        /// <param name="folderId"></param>
        public void RevertToFolder(Bibliography bibliography, Guid folderId)
        {
            if (bibliography == null)
            {
                throw (new ArgumentNullException("bibliography"));
            }

            using (TransactionScope transactionScope = new TransactionScope())
            {
                if (folderId != Guid.Empty)
                {
                    // The restore link is added only when Contains returns false, so restoring
                    // into a folder that already holds the bibliography adds no second link.
                    if (!Contains(bibliography.BibliographyId, folderId))
                    {
                        BibliographyXFolder bibliographyFolder = new BibliographyXFolder();
                        bibliographyFolder.BibliographyId = bibliography.BibliographyId;
                        bibliographyFolder.FolderId = folderId;
                        bibliographyXFolderDAL.Add(bibliographyFolder);
                        SynchronBibliographyXFolder(OperationType.Update, bibliography.BibliographyId);
                    }
                }
                // Setting Deleted to 0 and stamping LastUpdate with local time is what restores
                // the record. This update runs even when folderId is empty.
                bibliography.Deleted = 0;
                bibliography.LastUpdate = DateTime.Now;
                bibliographyDAL.Update(bibliography);
                transactionScope.Complete();
            }
            CacheData.GetInstance().AddBibliography(bibliography,folderId);
        }

        /// <summary>
        /// Groups bibliographies that share an identical title and loads authors, keywords, foreign
        /// keywords and tags onto each grouped item. A null argument means every bibliography
        /// returned by GetAllBibliographies.
        /// </summary>
        public List<List<Bibliography>> getSameTitleBib(List<Bibliography> DeBibList)
        {
            List<List<Bibliography>> listmoreList = new List<List<Bibliography>>(); 
            List<Bibliography> sameBibList=new List<Bibliography>();
            Dictionary<Guid, Bibliography> duchList = new Dictionary<Guid, Bibliography>();
            if (DeBibList == null)
            { 
                sameBibList = this.GetAllBibliographies();
            }
            else
            {
                sameBibList = DeBibList;
            }
            List<Bibliography> oneList = null;
            // A list with fewer than two items cannot hold a duplicate, so an empty result is
            // returned.
            if (sameBibList.Count > 1)
            {
                for (int i = 0; i < sameBibList.Count; i++)
                { 
                    oneList=new List<Bibliography>();
                    Bibliography b0 = sameBibList[i];
                    // Related data is written onto the objects themselves, so the caller's
                    // instances come back enriched.
                    b0.Authors = authorBLL.GetAuthorsByBibliographyId(b0.BibliographyId).ToArray();
                    b0.Keywords = KeywordBLL.GetKeywordContextByBibliographyId(b0.BibliographyId, false);
                    b0.ForeignKeywords = KeywordBLL.GetKeywordContextByBibliographyId(b0.BibliographyId, true);
                    b0.Tags = bibTagBLL.GetTagsByBibliographyId(b0.BibliographyId).ToArray();
                    oneList.Add(b0);
                    for (int j = i+1; j < sameBibList.Count; j++)
                    {
                        // Titles are compared with ordinal string equality, so any difference in
                        // case or whitespace makes two titles distinct.
                        if (sameBibList[i].Title.ToString() == sameBibList[j].Title.ToString())
                        {
                            Bibliography b =sameBibList[j];
                            b.Authors = authorBLL.GetAuthorsByBibliographyId(b.BibliographyId).ToArray();
                            b.Keywords = KeywordBLL.GetKeywordContextByBibliographyId(b.BibliographyId, false);
                            b.ForeignKeywords = KeywordBLL.GetKeywordContextByBibliographyId(b.BibliographyId, true);
                            b.Tags = bibTagBLL.GetTagsByBibliographyId(b.BibliographyId).ToArray();
                            // duchList records items already placed as a later match, so they are
                            // not added twice. For titles A, A, A, the pass at i = 0 builds one
                            // group of three, and the passes at i = 1 and i = 2 find only recorded
                            // items, so they yield groups of one that are dropped.
                            if (!duchList.ContainsKey(b.BibliographyId))
                            {
                                oneList.Add(b);
                                duchList.Add(b.BibliographyId,b);
                            }
                        } 
                    }
                    // Only groups with at least one match beyond their first item are kept.
                    if (oneList.Count > 1)
                    {
                        listmoreList.Add(oneList);
                    }                  
                }
            }
            return listmoreList;
        }

        /// <summary>
        /// Groups titles the same way but without loading related data. Matched items are removed
        /// from the passed list itself, which must not be null.
        /// </summary>
        public List<List<Bibliography>> getSameTitleBibByIndex(List<Bibliography> DeBibList)
        {
            List<List<Bibliography>> listmoreList = new List<List<Bibliography>>();
            List<Bibliography> sameBibList = DeBibList;
            List<Bibliography> oneList = null;
            for (int i = 0; i < sameBibList.Count; i++)
            {
                oneList = new List<Bibliography>();
                Bibliography b0 = sameBibList[i];
                oneList.Add(b0);
                for (int j = i + 1; j < sameBibList.Count; j++)
                {
                    if (sameBibList[i].Title.ToString() == sameBibList[j].Title.ToString())
                    {
                        Bibliography b = sameBibList[j];
                        oneList.Add(b);
                        // After a removal the following items shift down, so j is decremented to
                        // test the item that now sits at the same index. For [A, B, A, A], the
                        // pass at i = 0 collects all three A entries and leaves [A, B].
                        sameBibList.Remove(sameBibList[j]);
                        j--;
                    }
                }
                if (oneList.Count > 1)
                {
                    listmoreList.Add(oneList);
                }
            }
            return listmoreList;
        }

        /// <summary>
        /// Flattens the groups into one list in group order and keeps any item that appears in more
        /// than one group.
        /// </summary>
        public List<Bibliography> getSameTitleBibNoGroup(List<List<Bibliography>> repeatList)
        {
            List<Bibliography> rtnList=new List<Bibliography>();
            foreach(List<Bibliography> bibLists in repeatList){
                foreach(Bibliography bibs in bibLists){
                    rtnList.Add(bibs);
                }
            }
            return rtnList;
        }

        /// <summary>
        /// Flattens groups of index entries in the same way, for the index-based helpers below.
        /// </summary>
        public List<BibliographyXHashCodeIndex> getSameTitleBibNoGroupByIndex(List<List<BibliographyXHashCodeIndex>> repeatList)
        {
            List<BibliographyXHashCodeIndex> rtnList = new List<BibliographyXHashCodeIndex>();
            foreach (List<BibliographyXHashCodeIndex> bibLists in repeatList)
            {
                foreach (BibliographyXHashCodeIndex bibs in bibLists)
                {
                    rtnList.Add(bibs);
                }
            }
            return rtnList;
        }

        //获得数据库中和选择要添加的成果，返回这一部分成果集
        public List<List<Bibliography>> getSameTitleBibWithDataBase(List<Bibliography> selBibList)
        {
            // For each non-deleted stored bibliography, moves every selected item with the same
            // title into a new group. The groups hold only selected items, not the stored ones.
            List<List<Bibliography>> TitleBibList = new List<List<Bibliography>>();
            List<Bibliography> DeBibList = this.GetBibliographiesByNoDeleted();
            List<Bibliography> list;
            int k;
            foreach (Bibliography DeBib in DeBibList)
            {
                list = new List<Bibliography>();
                for (k = 0; k < selBibList.Count;k++ )
                {
                    if (DeBib.Title == selBibList[k].Title)
                    {
                        list.Add(selBibList[k]);
                        // Removing the item and decrementing k means each selected item joins at
                        // most one group, the one for the first stored match. The caller's list is
                        // left holding only unmatched items.
                        selBibList.Remove(selBibList[k]);
                        k--;
                    }
                }
                if (list.Count > 0)
                {
                    TitleBibList.Add(list);
                    
                }                     
            }
            return TitleBibList;
        }

        /// <summary>
        /// For each selected bibliography and each index group, adds the bibliography once per
        /// index entry in that group that carries its BibliographyId. Every non-empty list becomes
        /// a separate result entry, ordered by selection and then by group.
        /// </summary>
        public List<List<Bibliography>> changeBibToIndex(List<List<BibliographyXHashCodeIndex>> repeatBibList, List<Bibliography> selBibList)
        {
            List<Bibliography> list = null;
            List<List<Bibliography>> resultList = new List<List<Bibliography>>();
            List<BibliographyXHashCodeIndex> NoRepeatList = getSameTitleBibNoGroupByIndex(repeatBibList);

            foreach (Bibliography BibTemp in selBibList)
            { 
                List<Bibliography> resultsub = new List<Bibliography>();
                foreach (List<BibliographyXHashCodeIndex> listIndex in repeatBibList)
                {
                    list = new List<Bibliography>();
                    foreach (BibliographyXHashCodeIndex index in listIndex)
                    {
                        if (index.BibliographyId == BibTemp.BibliographyId)
                        {
                            list.Add(BibTemp);
                        }
                    }
                    if (list.Count > 0)
                        resultList.Add(list);
                }
            }
            return resultList;
        }
        //IndexCache
        public List<Bibliography> getSameTitleBibWithDataBaseByIndex(List<Bibliography> selBibList, out List<Bibliography> noRepeatList)
        {
            List<Bibliography> repeatList = new List<Bibliography>();
            List<Bibliography> noRepList = new List<Bibliography>();
            foreach (Bibliography bib in selBibList)
            {
                if (CacheBibliographyIndex.GetInstance().isRepeat(bib.Title))
                {
                    repeatList.Add(bib);
                }
                else
                {
                    noRepList.Add(bib);
                }
            }
            noRepeatList = noRepList;
            return repeatList;
        }

        /// <summary>
        /// Scores completeness: 100 for non-blank local full text, 50 if any note exists, and 10
        /// each for authors, a non-zero year, page scope, media and title, so the maximum is 200. A
        /// record with full text, two authors and a title but nothing else scores 120.
        /// </summary>
        public int GetFullPoint(Bibliography bib)
        {
            int point = 0;
            // Full text made only of whitespace earns nothing because of Trim.
            if (bib.LocalFulltext != null && bib.LocalFulltext.ToString().Trim() != "")
            {
                point = point + 100;
            }
            // Only the note count is read from storage; authors and the other fields are taken
            // from the object as passed.
            if (noteBLL.GetNoteCountByBibId(bib.BibliographyId) > 0)
            {
                point = point + 50;
            }
            if (bib.Authors != null && bib.Authors.Length >= 1)
            {
                point = point + 10;
            }
            // A year of 0 is treated the same as a missing year.
            if (bib.Year.HasValue)
            {
                if (bib.Year != 0)
                {
                    point = point + 10;
                }
            }
            if (bib.PageScope != null && bib.PageScope != "")
            {
                point = point + 10;
            }
            if (bib.Media != null && bib.Media != "")
            {
                point = point + 10;
            }
            if (bib.Title != null && bib.Title != "")
            {
                point = point + 10;
            }
            return point;
        }

        /// <summary>
        /// 然后得到要添加的不重复的成果的集合
        /// </summary>
        /// <param name="SelList"></param>
        /// <param name="RepeatList"></param>
        /// <returns></returns>
        public List<EvleVo.KMS.Clients.Model.Bibliography> GetAddBibList(List<Bibliography> SelList, List<List<Bibliography>> RepeatList)
        {
            // Selected items whose title equals any title in the flattened repeat groups are
            // dropped, and the rest are returned in selection order.
            List<Bibliography> tempList = this.getSameTitleBibNoGroup(RepeatList);
            List<Bibliography> AddList = new List<Bibliography>();
            bool isAdd = true;
            foreach (Bibliography BibSel in SelList)
            {
                isAdd = true;
                foreach (Bibliography BibTemp in tempList)
                {
                    if (BibSel.Title == BibTemp.Title)
                    {
                        isAdd = false;
                    } 
                }
                if(isAdd){
                    AddList.Add(BibSel);
                }         
            } 
            return AddList;
        }

        public List<Bibliography> GetAddBibListByIndexID(List<Bibliography> SelList, List<List<BibliographyXHashCodeIndex>> RepeatList)
        {
            // Filters the selection the same way, matching against the BibliographyTitle of the
            // index entries.
            List<BibliographyXHashCodeIndex> tempList = this.getSameTitleBibNoGroupByIndex(RepeatList);
            List<Bibliography> AddList = new List<Bibliography>();
            bool isAdd = true;
            foreach (Bibliography BibSel in SelList)
            {
                isAdd = true;
                foreach (BibliographyXHashCodeIndex BibTemp in tempList)
                {
                    if (BibSel.Title == BibTemp.BibliographyTitle)
                    {
                        isAdd = false;
                    } 
                }
                if (isAdd)
                {
                    AddList.Add(BibSel);
                }
            }
            return AddList;
        }

        public bool IsSameByTitle(Bibliography bibliography)
        {
            List<Bibliography> list;
            try
            {
                // Returns true as soon as a non-deleted stored bibliography has exactly the same
                // title as the one passed.
                list = GetBibliographiesByNoDeleted();
                foreach (Bibliography b in list)
                {
                    if (b.Title.ToString() == bibliography.Title.ToString())
                    {
                        return true;
                    }
                }
                return false;
            }
            catch (Exception)
            {
                // Any exception in the lookup or comparison, including one raised by a null title,
                // becomes a TitleNotFoundException whose message says the title must not be empty.
                throw new TitleNotFoundException("标题不能为空");
            }
        }

        public List<Bibliography> SearchByIdXLastupdate(List<KeyValuePair<Guid, DateTime>> condition)
        {
            List<Bibliography> bibliographies = new List<Bibliography>();
            Bibliography bibliography;

            // Loads each bibliography by the Guid key of each pair, fills its related data through
            // LoadExtraData, and returns the bibliographies in input order.
            foreach (KeyValuePair<Guid, DateTime> kvp in condition)
            {
                bibliography = bibliographyDAL.SelectItemByItemId(kvp.Key);
                LoadExtraData(ref bibliography);
                bibliographies.Add(bibliography);
            }

            return bibliographies;
        }

        public List<Bibliography> SearchInAllFolder(Dictionary<string, string> searchTerm)
        {
            // An empty dictionary is rejected the same way as null, with an ArgumentNullException.
            if (searchTerm == null || searchTerm.Count == 0)
            {
                throw (new ArgumentNullException("bibliography"));
            }
            QueryTerms q1 = new QueryTerms();
            Term term;
            foreach (KeyValuePair<string, string> kvp in searchTerm)
            {
                // Each key names a Bibliography field and its value becomes a StartsWith term, so
                // the pair Title/"Ti" matches titles beginning with "Ti".
                term = new Term(typeof(Bibliography), kvp.Key, kvp.Value, MatchMode.StartsWith);
                q1.Add(term);
            }
            SortOrder so = new SortOrder();
           
            
            return bibliographyDAL.SelectItemSetByQueryTerms(q1, so);
        }

        public List<Bibliography> SearchInCurrentFolder(Dictionary<string, string> searchTerm, Guid folderId)
        {
            if (searchTerm == null || searchTerm.Count == 0)
            {
                throw (new ArgumentNullException("bibliography"));
            }

            QueryTerms q1 = new QueryTerms();

            // The first term restricts BibliographyId with MatchMode.In against a nested term on
            // BibliographyXFolder.FolderId equal to folderId, which limits results to
            // bibliographies linked to that folder.
            q1.Add(new Term(
                typeof(Bibliography),
                "BibliographyId",
                new Term(
                typeof(BibliographyXFolder),
                "FolderId",
                 folderId,
                MatchMode.Equals),
                MatchMode.In)
                );

            foreach (KeyValuePair<string, string> kvp in searchTerm)
            {
                // The user's StartsWith terms are added after the folder restriction, in
                // dictionary order.
                q1.Add(new Term(typeof(Bibliography), kvp.Key, kvp.Value, MatchMode.StartsWith));
            }


            SortOrder so = new SortOrder();
            
            return bibliographyDAL.SelectItemSetByQueryTerms(q1, so);
        }
    }
}
