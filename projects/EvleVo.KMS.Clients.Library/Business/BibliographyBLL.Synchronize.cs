/*
 * Merges a bibliography record from the Ixririo model into the local database and cache, and
 * formats author and keyword lists as text. Synchronize and SynchronizeShare follow the same path
 * inside one TransactionScope: insert or update (or delete) the record, queue a download when a
 * new file id arrives, rebuild the author rows, then the tag links, the plain and foreign keyword
 * links, and finally the folder or share-folder links. After the scope closes, a record that was
 * not deleted is added to the CacheData singleton once per folder, or under Guid.Empty when there
 * are no folders. The remaining methods are read-only helpers, except UpdateBibliographyId, which
 * swaps a record's current and old ids in one transaction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using EvleVo.KMS.Clients;
using Ixririo.EvleVo.Model;
using System.Transactions;
using Ixririo.EvleVo.Tool;


using EvleVo.KMS.Clients.Model;
using Bibliography = EvleVo.KMS.Clients.Model.Bibliography;

namespace EvleVo.KMS.Clients.Business
{
    /// <summary>
    /// 提供Bibliography资料的处理功能
    /// </summary>
    public partial class BibliographyBLL
    {
        /// <summary>
        /// 同步资料，如果存在则更新，不存在则插入
        /// </summary>
        /// <param name="bibliography">资料</param>
        public void Synchronize(Ixririo.EvleVo.Model.Bibliography bibliography, Folder[] folders,string shareCreator)
        {
            // A null input returns before any database read, so nothing is written and the cache
            // is not touched.
            if (bibliography == null)
                return;
            // The existing row is read before the TransactionScope opens, so this lookup is not
            // part of the transaction. Whether it is null decides between the insert path and the
            // update path below.
            var dbBibliography = bibliographyDAL.SelectItemByItemId(bibliography.BibliographyId);
                // Every write below must run inside this scope. Any return or exception that
                // leaves the block before scope.Complete() rolls back all the writes made so far.
                using (TransactionScope scope = new TransactionScope())
                {
                    //创建下载文档
                    AutoDownloadFile downloadFile = new AutoDownloadFile();
                    // Insert path: no row with this BibliographyId exists yet.
                    if (dbBibliography == null)
                    {//插入资料
                        //删除标志等于2代表此bibliography已经删除，则不处理
                        if (bibliography.Deleted == ItemDeleted.Deleted)
                        {
                            // The incoming record is new and already marked deleted, so there is
                            // nothing to store. Leaving without Complete writes nothing, and the
                            // method returns before the cache step.
                            return;
                        }
                        //如果下载文档id不为空，则创建下载文档
                        if (bibliography.FileId != Guid.Empty)
                            downloadFile.FileId = bibliography.FileId;
                        // The conversion builds the local model, including its Authors, Tags,
                        // Keywords and ForeignKeywords arrays. The rebuild steps further down read
                        // those arrays.
                        dbBibliography = ModelConvertor.ConvertBibliography(bibliography);
                        if (dbBibliography != null)
                        {
                            // In this method ShareCreator is assigned even when it is null or
                            // empty. SynchronizeShare keeps the old value in that case.
                            dbBibliography.ShareCreator = shareCreator;
                            bibliographyDAL.Insert(dbBibliography);
                        }
                    }
                    else
                    {
                        // The download check just below compares against the FileId loaded from
                        // the database. It runs before ConvertBibliography copies the incoming
                        // values into dbBibliography, so it sees the stored value, not the
                        // converted one.
                        dbBibliography.ShareCreator = shareCreator;
                        //下载文档id在数据库和同步文档中都不同，则创建下载文档
                        if (bibliography.FileId != Guid.Empty && bibliography.FileId != dbBibliography.FileId)
                        {
                            // Only a non-empty file id that differs from the stored one queues a
                            // download. For example, incoming F2 against stored F1 queues F2,
                            // while F1 against F1 queues nothing.
                            downloadFile.FileId = bibliography.FileId;
                        }
                        //更新资料
                        ModelConvertor.ConvertBibliography(bibliography,ref dbBibliography);
                        //删除标志等于2代表此bibliography已经删除，则不处理
                        if (bibliography.Deleted == ItemDeleted.Deleted)
                        {
                            // A record already in the database and now marked deleted is removed
                            // through Delete(…, true). The scope is completed here because the
                            // method returns early. That return skips the author, tag, keyword and
                            // folder rebuild and the cache update.
                            Delete(dbBibliography, true);
                            scope.Complete();
                            return;
                        }
                        // The update is written only for records that are not deleted.
                        bibliographyDAL.Update(dbBibliography);
                    }
                    //插入下载文档到数据库
                    if (downloadFile.FileId != Guid.Empty)
                    {
                        // The download row is filled only when one of the branches above assigned
                        // a FileId. The check above relies on FileId staying Guid.Empty otherwise.
                        // Each queued row gets a fresh id, the current local time, the DownLoad
                        // operation and AutoDownLoad priority.
                        downloadFile.BibliographyId = bibliography.BibliographyId;
                        downloadFile.AutoDownLoadFileId = Guid.NewGuid();
                        downloadFile.DateCreated = DateTime.Now;
                        downloadFile.OperationType = OperateType.DownLoad;
                        downloadFile.Priority = PriorityType.AutoDownLoad;
                        autoDownloadDAL.Insert(downloadFile);
                    }

                    //清除原有的Author
                    var dbAuthors = authorBLL.GetAuthorsByBibliographyId(bibliography.BibliographyId);
                    // Author rows are replaced, not merged. Every author the database lists for
                    // this bibliography is deleted first, and the converted list is written
                    // afterwards.
                    foreach (var item in dbAuthors)
                    {
                        authorDAL.Delete(item.AuthorId);
                    }
                    //插入Author
                    if (dbBibliography.Authors != null && dbBibliography.Authors.Length > 0)
                    {
                        foreach (var item in dbBibliography.Authors)
                        {
                            // Because the deletion above happened first, an AuthorId that still
                            // exists here is updated rather than inserted twice.
                            if (authorDAL.SelectItemByItemId(item.AuthorId) == null)
                            {
                                authorDAL.Insert(item);
                            }
                            else
                            {
                                authorDAL.Update(item);
                            }
                        }
                    }

                    //清除原有Tag与资料之间的关系
                    var dbBibXTags = bibTagBLL.GetBibliographyXTagsByBibliographyId(bibliography.BibliographyId);
                    // Removing every existing tag link first means a tag dropped from the incoming
                    // record loses its link. CreateTag then recreates a link for each current tag.
                    foreach (var item in dbBibXTags)
                    {
                        bibliographyXTagDAL.Remove(item);
                    }
                    //更新Tag及资料与Tag之间的关系
                    if (dbBibliography.Tags != null && dbBibliography.Tags.Length > 0)
                    {
                        foreach (var item in dbBibliography.Tags)
                        {
                            bibTagBLL.CreateTag(item, dbBibliography);
                        }
                    }


                    //清除原有Keyword与其他文献的关系
                    var dbBibXKeywords = keywordBLL.GetBibliographyXKeywordsByBibliographyId(bibliography.BibliographyId);
                    foreach (var item in dbBibXKeywords)
                    {
                        // The link is removed before the remaining links for the keyword are
                        // counted, so the count does not include the row being dropped.
                        bibliographyXKeywordDAL.Remove(item);
                        var tempBibXKeywords = keywordBLL.GetBibliographyXKeywordsByKeywordId(item.KeywordId);
                        // A keyword with no links left to any bibliography is deleted, so no
                        // orphan keyword rows remain. A keyword still linked elsewhere is kept.
                        if (tempBibXKeywords.Count <= 0)
                        {
                            keywordDAL.Delete(item.KeywordId);
                        }
                    }

                    //如果Keyword不在Keyword表中，要插入Keyword,并插入Keyword与文献的关系
                    if (dbBibliography.Keywords != null && dbBibliography.Keywords.Length > 0)
                    {
                        // order records each keyword's position in the incoming array. It is
                        // stored on the link row and restarts at 0 for foreign keywords.
                        int  order= 0;
                        foreach (var item in dbBibliography.Keywords)
                        {
                            QueryTerms qt = new QueryTerms();
                            qt.Add(new Term(typeof(Keyword), "Name", item, MatchMode.Equals));
                            Keyword dbKeyword = null;
                            // Keywords are shared by exact Name. When several rows match, the
                            // first returned row is reused.
                            List<Keyword> keywordList = keywordDAL.SelectItemSetByQueryTerms(qt, new SortOrder());
                            if (keywordList.Count > 0)
                            {
                                dbKeyword = keywordList[0];
                            }
                            if (dbKeyword == null)
                            {
                                // An unknown name gets a new Keyword row, and the link is added
                                // right away with IsForeign false.
                                dbKeyword = new Keyword() { KeywordId = Guid.NewGuid(), Name = item };
                                keywordDAL.Insert(dbKeyword);
                                BibliographyXKeyword relation = new BibliographyXKeyword()
                                {
                                    BibliographyId = dbBibliography.BibliographyId,
                                    IsForeign = false,
                                    KeywordId = dbKeyword.KeywordId,
                                    Order=order
                                };
                               
                                bibliographyXKeywordDAL.Add(relation);
                            }
                            else
                            {
                                // An existing keyword is linked only when this bibliography has no
                                // link to it yet. If the same name appears twice in the array, the
                                // second occurrence finds the link made by the first and adds
                                // nothing.
                                var bibliographyXKeyword = keywordBLL.GetBibliographyXkeyword(dbBibliography.BibliographyId, dbKeyword.KeywordId);
                                if (bibliographyXKeyword == null)
                                {
                                    var relation = new BibliographyXKeyword()
                                    {
                                        BibliographyId = dbBibliography.BibliographyId,
                                        KeywordId = dbKeyword.KeywordId,
                                        IsForeign = false,
                                        Order=order
                                    };
                                    bibliographyXKeywordDAL.Add(relation);
                                }
                            }
                            // order advances even when no link was added. For example, Keywords
                            // ["a","b","a"] gives links a=0 and b=1; the repeated "a" is skipped,
                            // and order ends at 3.
                            ++ order;
                        }
                    }

                    //如果ForeignKeyword不在ForeignKeyword表中，要插入ForeignKeyword,并插入ForeignKeyword与文献的关系
                    if (dbBibliography.ForeignKeywords != null && dbBibliography.ForeignKeywords.Length > 0)
                    {
                        // Foreign keywords use the same Keyword table and name lookup as plain
                        // keywords. Their link rows are marked IsForeign true, and they are
                        // numbered from 0 independently.
                        int order = 0;
                        foreach (var item in dbBibliography.ForeignKeywords)
                        {
                            QueryTerms qt = new QueryTerms();
                            qt.Add(new Term(typeof(Keyword), "Name", item, MatchMode.Equals));
                            Keyword dbKeyword = null;
                            List<Keyword> keywordList = keywordDAL.SelectItemSetByQueryTerms(qt, new SortOrder());
                            if (keywordList.Count > 0)
                            {
                                dbKeyword = keywordList[0];
                            }
                            if (dbKeyword == null)
                            {
                                dbKeyword = new Keyword() { KeywordId = Guid.NewGuid(), Name = item };
                                keywordDAL.Insert(dbKeyword);
                                BibliographyXKeyword relation = new BibliographyXKeyword()
                                {
                                    BibliographyId = dbBibliography.BibliographyId,
                                    KeywordId = dbKeyword.KeywordId,
                                    IsForeign = true,
                                    Order=order
                                };
                                bibliographyXKeywordDAL.Add(relation);
                            }
                            else
                            {
                                var bibliographyXKeyword = keywordBLL.GetBibliographyXkeyword(dbBibliography.BibliographyId, dbKeyword.KeywordId);
                                if (bibliographyXKeyword == null)
                                {
                                    var relation = new BibliographyXKeyword()
                                    {
                                        BibliographyId = dbBibliography.BibliographyId,
                                        KeywordId = dbKeyword.KeywordId,
                                        IsForeign = true,
                                        Order=order
                                    };
                                    bibliographyXKeywordDAL.Add(relation);
                                }
                            }
                            ++ order;;
                        }
                    }
                    //清除原有Bibliography与Folder之间的关系
                    QueryTerms queryTerms = new QueryTerms(
                      new Term(typeof(BibliographyXFolder), "BibliographyId", bibliography.BibliographyId, MatchMode.Equals)
                      );
                    // Folder links are also rebuilt from scratch: every BibliographyXFolder row
                    // for this id is removed, then one row is added per supplied folder.
                    List<BibliographyXFolder> dbBibFolders = bibliographyXFolderDAL.SelectItemSetByQueryTerms(queryTerms, new SortOrder());
                    foreach (var item in dbBibFolders)
                    {
                        bibliographyXFolderDAL.Remove(item);
                    }

                    //更新Bibliography与Folder之间的关系
                    if (folders != null)
                    foreach (var item in folders)
                    {
                        // A null folders array leaves the bibliography with no folder links at
                        // all. Duplicate folders in the array each produce an Add call.
                        var relation = new BibliographyXFolder()
                        {
                            BibliographyId = bibliography.BibliographyId,
                            FolderId = item.FolderId
                        };
                        bibliographyXFolderDAL.Add(relation);
                    }
                    // Reaching this point commits the record, the download row and all the rebuilt
                    // relations together.
                    scope.Complete();
                }
            //更新或插入资料后更新内存
            if (dbBibliography != null && dbBibliography.Deleted != ItemDeleted.Deleted)
            {
                // The cache is updated only after the transaction scope has been disposed, and
                // only for a converted record that is not marked deleted.
                if (folders == null || folders.Length <= 0)
                {
                    // With no folders, the record is cached once under Guid.Empty.
                    CacheData.GetInstance().AddBibliography(dbBibliography, Guid.Empty);
                    return;
                }
                foreach (var item in folders)
                {
                    // With folders, the record is cached once per FolderId. For example, two
                    // folders give two AddBibliography calls with the same record.
                    CacheData.GetInstance().AddBibliography(dbBibliography, item.FolderId);
                }
            }
        }

        ///<summary>
        /// 更新内存数据中的资料,如果folders为空，则将资料插入到目录guid.empty
        /// </summary>
        /// <param name="bibliography">资料</param>
        /// <param name="folders">文件夹集合</param>
        public void SynchronizeShare(Ixririo.EvleVo.Model.Bibliography bibliography, ShareFolder[] shareFolders, string shareCreator)
        {
            // Works the same way as Synchronize, with three differences: ShareCreator is written
            // only when it is non-empty, the links go to ShareFolderXBibliography rows, and the
            // cache is keyed by ShareFolderId. Null input returns without writing anything.
            if (bibliography == null)
                return;
            // Read outside the transaction, as in Synchronize. A null result selects the insert
            // path.
            var dbBibliography = bibliographyDAL.SelectItemByItemId(bibliography.BibliographyId);
            using (TransactionScope scope = new TransactionScope())
            {
                //创建下载文档
                AutoDownloadFile downloadFile = new AutoDownloadFile();
                if (dbBibliography == null)
                {//插入资料
                    //删除标志等于2代表此bibliography已经删除，则不处理
                    if (bibliography.Deleted == ItemDeleted.Deleted)
                    {
                        // The incoming record is new but deleted, so the scope ends without
                        // Complete and nothing is written or cached.
                        return;
                    }
                    //如果下载文档id不为空，则创建下载文档
                    if (bibliography.FileId != Guid.Empty)
                        downloadFile.FileId = bibliography.FileId;
                    dbBibliography = ModelConvertor.ConvertBibliography(bibliography);
                    if (dbBibliography != null)
                    {
                        // A null or empty shareCreator leaves whatever ShareCreator the conversion
                        // produced.
                        if (!string.IsNullOrEmpty(shareCreator))
                        {
                            dbBibliography.ShareCreator = shareCreator;
                        }
                        bibliographyDAL.Insert(dbBibliography);
                    }
                }
                else
                {
                    // On update, a null or empty shareCreator keeps the stored ShareCreator
                    // instead of clearing it.
                    if (!string.IsNullOrEmpty(shareCreator))
                    {
                        dbBibliography.ShareCreator = shareCreator;
                    }
                    //下载文档id在数据库和同步文档中都不同，则创建下载文档
                    if (bibliography.FileId != Guid.Empty && bibliography.FileId != dbBibliography.FileId)
                    {
                        // A download is queued only for a non-empty file id that differs from the
                        // stored FileId read before the conversion.
                        downloadFile.FileId = bibliography.FileId;
                    }
                    //更新资料
                    ModelConvertor.ConvertBibliography(bibliography, ref dbBibliography);
                    //删除标志等于2代表此bibliography已经删除，则不处理
                    if (bibliography.Deleted == ItemDeleted.Deleted)
                    {
                        // Removes the stored record and commits. The relation rebuild and the
                        // cache update are skipped.
                        Delete(dbBibliography, true);
                        scope.Complete();
                        return;
                    }
                    bibliographyDAL.Update(dbBibliography);
                }
                //插入下载文档到数据库
                if (downloadFile.FileId != Guid.Empty)
                {
                    downloadFile.BibliographyId = bibliography.BibliographyId;
                    downloadFile.AutoDownLoadFileId = Guid.NewGuid();
                    downloadFile.DateCreated = DateTime.Now;
                    downloadFile.OperationType = OperateType.DownLoad;
                    downloadFile.Priority = PriorityType.AutoDownLoad;
                    // Same download row as in Synchronize: fresh id, local time, DownLoad
                    // operation, AutoDownLoad priority.
                    autoDownloadDAL.Insert(downloadFile);
                }

                //清除原有的Author
                var dbAuthors = authorBLL.GetAuthorsByBibliographyId(bibliography.BibliographyId);
                foreach (var item in dbAuthors)
                {
                    // Existing author rows for this bibliography are deleted before the converted
                    // authors are written.
                    authorDAL.Delete(item.AuthorId);
                }
                //插入Author
                if (dbBibliography.Authors != null && dbBibliography.Authors.Length > 0)
                {
                    foreach (var item in dbBibliography.Authors)
                    {
                        // Insert when absent, otherwise update, so a surviving AuthorId is not
                        // inserted twice.
                        if (authorDAL.SelectItemByItemId(item.AuthorId) == null)
                        {
                            authorDAL.Insert(item);
                        }
                        else
                        {
                            authorDAL.Update(item);
                        }
                    }
                }

                //清除原有Tag与资料之间的关系
                var dbBibXTags = bibTagBLL.GetBibliographyXTagsByBibliographyId(bibliography.BibliographyId);
                foreach (var item in dbBibXTags)
                {
                    // All tag links are removed, then CreateTag recreates one for each current
                    // tag.
                    bibliographyXTagDAL.Remove(item);
                }
                //更新Tag及资料与Tag之间的关系
                if (dbBibliography.Tags != null && dbBibliography.Tags.Length > 0)
                {
                    foreach (var item in dbBibliography.Tags)
                    {
                        bibTagBLL.CreateTag(item, dbBibliography);
                    }
                }


                //清除原有Keyword与其他文献的关系
                var dbBibXKeywords = keywordBLL.GetBibliographyXKeywordsByBibliographyId(bibliography.BibliographyId);
                foreach (var item in dbBibXKeywords)
                {
                    // The link is removed before counting, so a keyword whose last link was this
                    // one is deleted below.
                    bibliographyXKeywordDAL.Remove(item);
                    var tempBibXKeywords = keywordBLL.GetBibliographyXKeywordsByKeywordId(item.KeywordId);
                    if (tempBibXKeywords.Count <= 0)
                    {
                        keywordDAL.Delete(item.KeywordId);
                    }
                }

                //如果Keyword不在Keyword表中，要插入Keyword,并插入Keyword与文献的关系
                if (dbBibliography.Keywords != null && dbBibliography.Keywords.Length > 0)
                {
                    // Position counter stored on each plain keyword link, starting at 0.
                    int order = 0;
                    foreach (var item in dbBibliography.Keywords)
                    {
                        QueryTerms qt = new QueryTerms();
                        qt.Add(new Term(typeof(Keyword), "Name", item, MatchMode.Equals));
                        Keyword dbKeyword = null;
                        // Exact name match. The first returned Keyword is reused.
                        List<Keyword> keywordList = keywordDAL.SelectItemSetByQueryTerms(qt, new SortOrder());
                        if (keywordList.Count > 0)
                        {
                            dbKeyword = keywordList[0];
                        }
                        if (dbKeyword == null)
                        {
                            dbKeyword = new Keyword() { KeywordId = Guid.NewGuid(), Name = item };
                            keywordDAL.Insert(dbKeyword);
                            BibliographyXKeyword relation = new BibliographyXKeyword()
                            {
                                BibliographyId = dbBibliography.BibliographyId,
                                IsForeign = false,
                                KeywordId = dbKeyword.KeywordId,
                                Order = order
                            };

                            bibliographyXKeywordDAL.Add(relation);
                        }
                        else
                        {
                            // Adds a link only when none exists yet for this bibliography and
                            // keyword, so repeated names produce one link.
                            var bibliographyXKeyword = keywordBLL.GetBibliographyXkeyword(dbBibliography.BibliographyId, dbKeyword.KeywordId);
                            if (bibliographyXKeyword == null)
                            {
                                var relation = new BibliographyXKeyword()
                                {
                                    BibliographyId = dbBibliography.BibliographyId,
                                    KeywordId = dbKeyword.KeywordId,
                                    IsForeign = false,
                                    Order = order
                                };
                                bibliographyXKeywordDAL.Add(relation);
                            }
                        }
                        // The counter advances on every element, including skipped repeats, so
                        // stored orders can have gaps.
                        ++order;
                    }
                }

                //如果ForeignKeyword不在ForeignKeyword表中，要插入ForeignKeyword,并插入ForeignKeyword与文献的关系
                if (dbBibliography.ForeignKeywords != null && dbBibliography.ForeignKeywords.Length > 0)
                {
                    // Foreign keywords are numbered from 0 on their own and stored with IsForeign
                    // true.
                    int order = 0;
                    foreach (var item in dbBibliography.ForeignKeywords)
                    {
                        QueryTerms qt = new QueryTerms();
                        qt.Add(new Term(typeof(Keyword), "Name", item, MatchMode.Equals));
                        Keyword dbKeyword = null;
                        // The same Keyword table serves foreign names, so one name can be shared
                        // by both lists.
                        List<Keyword> keywordList = keywordDAL.SelectItemSetByQueryTerms(qt, new SortOrder());
                        if (keywordList.Count > 0)
                        {
                            dbKeyword = keywordList[0];
                        }
                        if (dbKeyword == null)
                        {
                            dbKeyword = new Keyword() { KeywordId = Guid.NewGuid(), Name = item };
                            keywordDAL.Insert(dbKeyword);
                            BibliographyXKeyword relation = new BibliographyXKeyword()
                            {
                                BibliographyId = dbBibliography.BibliographyId,
                                KeywordId = dbKeyword.KeywordId,
                                IsForeign = true,
                                Order = order
                            };
                            bibliographyXKeywordDAL.Add(relation);
                        }
                        else
                        {
                            // An existing keyword is linked again only when this bibliography has
                            // no link to it.
                            var bibliographyXKeyword = keywordBLL.GetBibliographyXkeyword(dbBibliography.BibliographyId, dbKeyword.KeywordId);
                            if (bibliographyXKeyword == null)
                            {
                                var relation = new BibliographyXKeyword()
                                {
                                    BibliographyId = dbBibliography.BibliographyId,
                                    KeywordId = dbKeyword.KeywordId,
                                    IsForeign = true,
                                    Order = order
                                };
                                bibliographyXKeywordDAL.Add(relation);
                            }
                        }
                        ++order; ;
                    }
                }
                //清除原有Bibliography与Folder之间的关系
                QueryTerms queryTerms = new QueryTerms(
                  new Term(typeof(ShareFolderXBibliography), "BibliographyId", bibliography.BibliographyId, MatchMode.Equals)
                  );
                // Every existing share-folder link for this bibliography is removed before the new
                // set is added.
                List<ShareFolderXBibliography> dbBibFolders = bibliographyXShareFolderDAL.SelectItemSetByQueryTerms(queryTerms, new SortOrder());
                foreach (var item in dbBibFolders)
                {
                    bibliographyXShareFolderDAL.Remove(item);
                }

                //更新Bibliography与Folder之间的关系
                if (shareFolders != null)
                foreach (var item in shareFolders)
                {
                    // Each link also carries the share folder's GroupId. A null shareFolders array
                    // leaves no links.
                    var relation = new ShareFolderXBibliography()
                    {
                        BibliographyId = bibliography.BibliographyId,
                        ShareFolderId = item.ShareFolderId,
                        GroupId = item.GroupId
                    };
                    bibliographyXShareFolderDAL.Add(relation);
                }
                // Commits the record, the download row and all relations as one unit.
                scope.Complete();
                    }
            //更新或插入资料后更新内存
            if (dbBibliography != null && dbBibliography.Deleted != ItemDeleted.Deleted)
            {
                // Records that are null or deleted never reach the cache. With no share folders,
                // the record is cached under Guid.Empty.
                if (shareFolders == null || shareFolders.Length <= 0)
                {
                    CacheData.GetInstance().AddBibliography(dbBibliography, Guid.Empty);
                    return;
                }
                foreach (var item in shareFolders)
                {
                    // Cached once per ShareFolderId, so N share folders give N AddBibliography
                    // calls.
                    CacheData.GetInstance().AddBibliography(dbBibliography, item.ShareFolderId);
                }
            }
        }

        /// <summary>
        /// 获取作者名称
        /// </summary>
        /// <param name="bibliography">资料</param>
        /// <returns>作者名称</returns>
        public string GetAuthorsName(Bibliography bibliography)
        {
            // Joins one display name per author with "; ". Returns empty for a null bibliography
            // or when there are no authors.
            StringBuilder sb = new StringBuilder();
            if (bibliography == null)
                return string.Empty;
            if (bibliography.Authors == null || bibliography.Authors.Length == 0)
            {
                return string.Empty;
            }
        
            foreach (var author in bibliography.Authors)
            {
                string name = string.Empty;
                // Fallback order: FullName, then Organization, then DataFormat.GetAuthorFullName,
                // then the pinyin form. The first non-empty value wins.
                if (!string.IsNullOrEmpty(author.FullName))
                {
                    name = author.FullName;
                }
                else if (!string.IsNullOrEmpty(author.Organization))
                {
                    name = author.Organization;
                }
                if (string.IsNullOrEmpty(name))
                {
                    name = DataFormat.GetAuthorFullName(author, false);
                }
                if (string.IsNullOrEmpty(name))
                {
                    name = DataFormat.GetAuthorFullNameByPinyin(author);
                }
                // Authors whose every source is empty are skipped, so they add no empty separator.
                if (!string.IsNullOrEmpty(name))
                {
                    sb.Append(name + "; ");//分号后跟随一个空格
                }
            }
            if (sb.ToString().EndsWith("; "))
            {
                // Drops the final "; ". For example, authors "A" and "B" give "A; B".
                sb.Remove(sb.Length - 2, 2);
            }

            return sb.ToString();
        }

        /// <summary>
        /// 写sdf使用
        /// </summary>
        /// <param name="bibliography"></param>
        /// <returns></returns>
        public string GetAuthorNames(Bibliography bibliography, bool isOmission)
        {
            // Returns one author per line. A null bibliography or a null Authors array gives an
            // empty string.
            string authorName = string.Empty;
            if (bibliography == null || bibliography.Authors == null)
                return authorName;
            int count = 0;
            for (int i = 0; i < bibliography.Authors.Length; i++)
            {
                // count grows only for names built in the non-Chinese branch below. Organization
                // and spelled entries do not count, so with isOmission the stop comes after three
                // counted names, not after three lines.
                if (isOmission && (count > 2))
                {
                    break;
                }
                Author author = bibliography.Authors[i];
                // Organization and spelled authors contribute their FullName as-is, each followed
                // by CRLF.
                if (author.IsOrganization == true)
                        {
                            authorName += author.FullName + "\r\n";
                        }
                        else if (author.IsSpell == true)
                        {
                            authorName += author.FullName + "\r\n";
                        }
                        else
                        {
                            //判断是否为汉字，如果非汉字，取出作者中的名姓
                            if (!DataFormat.IsChineseCharacters(author.FullName))
                            {
                      String name = string.Empty;
                                // Builds labelled parts. For example, LastName "Smith" and
                                // FirstName "John" give "姓:Smith;名:John". Adding MiddleName "Q"
                                // gives "姓:Smith;名:John;中间名:Q".
                                if (!string.IsNullOrEmpty(author.LastName))
                                {
                         name += "姓:" + author.LastName + ";";
                                }
                                if (!string.IsNullOrEmpty(author.FirstName))
                                {
                         name += "名:" + author.FirstName + ";";
                                }
                                if (!string.IsNullOrEmpty(author.MiddleName))
                                {
                         name += "中间名:" + author.MiddleName;
                                }
                                if (name.EndsWith(";"))
                                {
                         // Removes the trailing ';' left when MiddleName is empty.
                         name = name.TrimEnd(';');
                                }
                                if (string.IsNullOrEmpty(name) && !string.IsNullOrEmpty(author.FullName))
                                {
                         // When all name parts are empty, the labelled FullName is used instead.
                         name = "全名:" + author.FullName;
                                }
                                if (!string.IsNullOrEmpty(name))
                                {
                         ++count;
                                    authorName += name;
                                }
                                // Ends the entry with CRLF unless the text is empty or already
                                // ends that way.
                                if (!authorName.EndsWith("\r\n") && !string.IsNullOrEmpty(authorName))
                                {
                                    authorName += "\r\n";
                                }
                            }
                        }
                    }
                    if (authorName.EndsWith("\r\n"))
                    {
                        // TrimEnd removes every trailing CR and LF character, so the result has no
                        // final line break.
                        authorName = authorName.TrimEnd('\n', '\r');
                    }
            return authorName;
        }

        /// <summary>
        /// Lists author names on separate lines. With IsOmit, at most three names are kept,
        /// followed by a suffix when more authors remain.
        /// </summary>
        public string GetAuthorNameMulitline(Bibliography bibliography,bool IsOmit)
        {
            StringBuilder sb = new StringBuilder();
            if (bibliography == null)
                return string.Empty;
            if (bibliography.Authors == null || bibliography.Authors.Length == 0)
            {
                return string.Empty;
            }
            int count=0;
            bool bIsAfterThree=false;
            for (int i = 0; i < bibliography.Authors.Length; i++)
            {
                // The flag is set only when a fourth index is reached after three counted names.
                // With exactly three authors, the loop ends normally and no suffix is added.
                if (IsOmit && count>2) { bIsAfterThree = true; break; }
                Author author=bibliography.Authors[i];
                string name = string.Empty;
                // FullName is used first. Organization is used only when IsOrganization is true,
                // and GetAuthorFullName is the last fallback.
                if (!string.IsNullOrEmpty(author.FullName))
                {
                    name = author.FullName;
                }
                else if (!string.IsNullOrEmpty(author.Organization) && author.IsOrganization)
                {
                    name = author.Organization;
                }
                if (string.IsNullOrEmpty(name))
                {
                    name = DataFormat.GetAuthorFullName(author, false);
                }
                // Empty names are skipped and not counted toward the limit of three.
                if (!string.IsNullOrEmpty(name))
                {
                    ++count;
                    sb.Append(name + "\r\n");
                }
            }
            if (sb.ToString().EndsWith("\r\n"))
            {
                // Removes the final CRLF before the suffix, so the suffix follows the last name on
                // the same line.
                sb.Remove(sb.Length - 2, 2);
            }
            if (IsOmit)
            { 
                if( bIsAfterThree)
                {
                    // A language code of 0 for the title appends ",等"; any other code appends ",et
                    // al". For example, five named authors with IsOmit give three lines followed
                    // by ",et al" or ",等".
                    if (StringTool.GetLanguage(bibliography.Title) == 0)//按标题的语言类型判断
                    {
                        sb.Append(",等");
                    }
                    else
                    {
                        sb.Append(",et al");
                    }
                }
            }
            return sb.ToString();
        }
        
        /// <summary>
        /// 获取关键词名称
        /// </summary>
        /// <param name="bibliography">资料</param>
        /// <returns>关键词名称</returns>
        public string GetKeywordsName(Bibliography bibliography)
        {
            // Joins the plain keywords with CRLF and removes the last one. A null or empty array
            // gives an empty string.
            StringBuilder KeywordsName = new StringBuilder();
            if (bibliography.Keywords != null && bibliography.Keywords.Length > 0)
            {
                foreach (var keyword in bibliography.Keywords)
                {
                    KeywordsName.Append(keyword + "\r\n");
                }
                if (KeywordsName.ToString().EndsWith("\r\n"))
                {
                    KeywordsName.Remove(KeywordsName.Length - 2, 2);
                }
            }
            return KeywordsName.ToString();
        }
        //获取关键词名称
        public string GetForeignKeywordsName(Bibliography bibliography)
        {
            // Same as GetKeywordsName, but reads ForeignKeywords.
            StringBuilder KeywordsName = new StringBuilder();
            if (bibliography.ForeignKeywords != null && bibliography.ForeignKeywords.Length > 0)
            {
                foreach (var keyword in bibliography.ForeignKeywords)
                {
                    KeywordsName.Append(keyword + "\r\n");
                }
                if (KeywordsName.ToString().EndsWith("\r\n"))
                {
                    KeywordsName.Remove(KeywordsName.Length - 2, 2);
                }
            }
            return KeywordsName.ToString();
        }
        //获取关键词名称
        public string GetKeywordsNameMulitline( string[] keywordSection )
        {
            // Joins the given strings with ";" on a single line, with no line breaks. For example,
            // ["a","b"] gives "a;b". A null or empty array gives an empty string.
            StringBuilder KeywordsName = new StringBuilder();
            if ( keywordSection != null && keywordSection.Length > 0)
            {
                foreach (var keyword in keywordSection)
                {
                    KeywordsName.Append(keyword + ";");
                }
                if (KeywordsName.ToString().EndsWith(";"))
                {
                    KeywordsName.Remove(KeywordsName.Length - 1, 1);
                }
            }
            return KeywordsName.ToString();
        }
        
        /// <summary>
        /// 根据老ID取得资料
        /// </summary>
        /// <param name="oldid"></param>
        /// <returns></returns>
        public Bibliography GetBibliographyByOldId(Guid oldid)
        {
            // Matches BibliographyOldId exactly. Returns the first row found, or null when there
            // is none.
            QueryTerms qt = new QueryTerms();
            
            qt.Add(new Term(typeof(Bibliography), "BibliographyOldId", oldid, MatchMode.Equals));

            List<Bibliography> items = bibliographyDAL.SelectItemSetByQueryTerms(qt, new SortOrder());
            if (items.Count > 0)
            {
                return items[0];
            }
            return null;
        }

        /// <summary>
        /// 交换ID
        /// </summary>
        /// <param name="bibliography"></param>
        /// <returns></returns>
        public Bibliography UpdateBibliographyId(Bibliography bib)
        {
            // Swaps BibliographyId and BibliographyOldId. Both DAL calls share one transaction, so
            // they commit together or not at all.
            using (TransactionScope scope = new TransactionScope())
            {
                // Trace with Id=X and OldId=Y. tempid takes Y, OldId becomes X, and Update runs
                // while Id is still X.
                var tempid = bib.BibliographyOldId;
                bib.BibliographyOldId = bib.BibliographyId;
                bibliographyDAL.Update(bib);
                
                // Id becomes Y, and UpdateByOldId runs with OldId holding X. The returned object
                // has Id=Y and OldId=X.
                bib.BibliographyId = tempid;
                bibliographyDAL.UpdateByOldId(bib);

                scope.Complete();
                return bib;

            }
        }

        /// <summary>
        /// 根据标题和期刊号取得资料
        /// </summary>
        /// <param name="title"></param>
        /// <param name="media"></param>
        /// <returns></returns>
        public Bibliography GetBibBibliographyByTitleAndMedia(string title, string media)
        {
            // All three terms must match: exact Title, exact Media, and Reserve equal to 0. The
            // first row found is returned, or null when none match.
            QueryTerms qt = new QueryTerms();

            qt.Add(new Term(typeof(Bibliography), "Title", title, MatchMode.Equals));

            qt.Add(new Term(typeof(Bibliography), "Media", media, MatchMode.Equals));

            qt.Add(new Term(typeof(Bibliography), "Reserve", 0, MatchMode.Equals));

            List<Bibliography> items = bibliographyDAL.SelectItemSetByQueryTerms(qt, new SortOrder());
            if (items.Count > 0)
            {
                return items[0];
            }
            return null;
        }
    }
}
