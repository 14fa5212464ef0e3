/*
 * Manages the current user's tags and their links to bibliographies and knowledge cards, reading
 * and writing through per-user data objects for the tag table and the two link tables. Lookups
 * build a QueryTerms filter on one id column and pass it to SelectItemSetByQueryTerms, and the
 * name lists then resolve each link's BibTagId back to a tag row. CreateTag reuses a tag with the
 * same name and raises its Frequency, or inserts a new tag, then adds the link, all inside one
 * TransactionScope. Deletion comes in separate calls: DeleteTagXBibBibliography removes links and
 * returns their tags, and DeleteBibTag removes a tag row by id.
 */
using System;
using System.Collections.Generic;
using System.Transactions;
using EvleVo.KMS.Clients.Configuration;
using EvleVo.KMS.Clients.Model;
using Ixririo.EvleVo.Model;
using Bibliography = EvleVo.KMS.Clients.Model.Bibliography;
using KnowledgeCard = EvleVo.KMS.Clients.Model.KnowledgeCard;

namespace EvleVo.KMS.Clients.Business
{
    /// <summary>
    /// Holds no per-instance state: every field is static, so each instance works against the data
    /// objects of whichever user is current when a method runs.
    /// </summary>
    public class BibTagBLL
    {
        /// <summary>
        /// These static data objects are obtained for the user id current at each use, so a later
        /// change of UserContext.Current is followed.
        /// </summary>
        private static PhysicalData<BibTag> bibTagDAL { get { return PhysicalData<BibTag>.GetInstance(UserContext.Current.UserId); } }
        /// <summary>
        /// Link table between bibliographies and tags, resolved per access like bibTagDAL; rows are
        /// matched here on BibliographyId and BibTagId.
        /// </summary>
        private static RelationshipData<BibliographyXBibTag> bibliographyXTagDAL { get { return RelationshipData<BibliographyXBibTag>.GetInstance(UserContext.Current.UserId); } }
        /// <summary>
        /// Link table between knowledge cards and tags, matched here on CardId and BibTagId.
        /// </summary>
        private static RelationshipData<KnowledgeCardXBBibTag> knowledgecardXTagDAL { get { return RelationshipData<KnowledgeCardXBBibTag>.GetInstance(UserContext.Current.UserId); } }
        /// <summary>
        /// Created once when the type is initialised and shared by all instances, unlike the data
        /// objects above.
        /// </summary>
        private static SystemTagBLL systagBll = new SystemTagBLL(); //系统标签业务
        private static GroupInfoBLL groupInfoBll = new GroupInfoBLL(); //协作业务对象

        /// <summary>
        /// 通过参考文献Id获取此文献与标签的连接
        /// </summary>
        /// <param name="bibliographyId">参考文献Id</param>
        /// <returns>与参考文献连接的标签</returns>
        public List<BibliographyXBibTag> GetBibliographyXTagsByBibliographyId(Guid bibliographyId)
        {
            // A single Equals term on BibliographyId; the empty SortOrder leaves the row order to
            // the data layer.
            var qts = new QueryTerms
                          {
                              new Term(typeof(BibliographyXBibTag), "BibliographyId", bibliographyId, MatchMode.Equals)
                          };
            return bibliographyXTagDAL.SelectItemSetByQueryTerms(qts, new SortOrder());
        }

        /// <summary>
        /// 获取制定Tag所有与它连接的文献
        /// </summary>
        /// <param name="bibTagId">标签Id</param>
        /// <returns>标签集合</returns>
        public List<BibliographyXBibTag> GetBibliographyXTagsByBibTagId(Guid bibTagId)
        {
            // Filters the same link table by tag rather than by bibliography, giving one row for
            // every bibliography the tag is attached to.
            var qts = new QueryTerms
            {
                new Term(typeof(BibliographyXBibTag), "BibTagId", bibTagId, MatchMode.Equals)
            };
            return bibliographyXTagDAL.SelectItemSetByQueryTerms(qts, new SortOrder());
        }

        /// <summary>
        /// 获取指定知识卡片所有与它连接的标签
        /// </summary>
        /// <param name="knowledgecardid">知识卡片Id</param>
        /// <returns>标签集合</returns>
        public List<KnowledgeCardXBBibTag> GetKnowledgeCardXTagsByKnowledgeCardId(Guid knowledgecardid)
        {
            var qts = new QueryTerms
            {
                new Term(typeof(KnowledgeCardXBBibTag), "CardId", knowledgecardid, MatchMode.Equals)
            };
            return knowledgecardXTagDAL.SelectItemSetByQueryTerms(qts, new SortOrder());
        }

        /// <summary>
        /// 获取指定标签所有与它连接的文献
        /// </summary>
        /// <param name="tagId">标签Id</param>
        /// <returns>标签集合</returns>
        public List<BibliographyXBibTag> GetBibliographyXTagsByKeywordId(Guid tagId)
        {
            // Builds the same BibTagId query as GetBibliographyXTagsByBibTagId and returns the
            // same link rows.
            var qts = new QueryTerms
            {
                new Term(typeof(BibliographyXBibTag), "BibTagId", tagId, MatchMode.Equals)
            };
            return bibliographyXTagDAL.SelectItemSetByQueryTerms(qts, new SortOrder());
        }

        #region Create

        /// <summary>
        /// 创建Tag与文献连接
        /// </summary>
        /// <param name="bib">文献Model</param>
        public void CreatTagXBibBibliography(Bibliography bib)
        {
            // Reads every link of the bibliography, then removes each one and adds it back with
            // BibliographyId set from bib; with no links nothing is written.
            var bibliographyXTags = GetBibliographyXTagsByBibliographyId(bib.BibliographyId);
            if (bibliographyXTags.Count > 0)
            {
                foreach (BibliographyXBibTag bibliographyXTag in bibliographyXTags)
                {
                    bibliographyXTagDAL.Remove(bibliographyXTag);
                    bibliographyXTag.BibliographyId = bib.BibliographyId;
                    bibliographyXTagDAL.Add(bibliographyXTag);
                }
            }
        }

        /// <summary>
        /// 获取标签对:应文献model
        /// </summary>
        /// <param name="tagId">标签ID</param>
        /// <returns>文献List</returns>
        public List<Bibliography> GetBibModelByTagId(Guid tagId)
        {
            // Goes from tag to bibliographies in two steps: the link query on BibTagId, then one
            // BibliographyBLL lookup per link.
            var bibs = new List<Bibliography>();
            var qts = new QueryTerms
            {
                new Term(typeof(BibliographyXBibTag), "BibTagId", tagId, MatchMode.Equals)
            };
            List<BibliographyXBibTag> bibliographyXBibTags = bibliographyXTagDAL.SelectItemSetByQueryTerms(qts, new SortOrder());
            var bibliographBll = new BibliographyBLL();
            foreach (BibliographyXBibTag bibliographyXBibTag in bibliographyXBibTags)
            {
                Bibliography bibliography = bibliographBll.GetBibliographyByBibliograpyId(bibliographyXBibTag.BibliographyId);
                // Links whose bibliography lookup returns null are skipped, so the result can be
                // shorter than the link list; with no links it is empty.
                if (bibliography != null)
                {
                    bibs.Add(bibliography);
                }
            }
            return bibs;
        }

        /// <summary>
        /// 创建标签
        /// </summary>
        /// <param name="name">标签名称</param>
        /// <param name="bibliography">参考文献对象</param>
        public void CreateTag(string name, Bibliography bibliography)
        {
            // The null check sits inside the scope; returning there leaves without calling
            // Complete, and nothing has been written at that point.
            using (var scope = new TransactionScope())
            {
                if (bibliography == null)
                {
                    return;
                }
                // The name is looked up first because an existing tag decides whether this call
                // updates or inserts.
                BibTag bibTag = GetBibTagByName(name);
                // The link and the new tag share a fresh Guid, which survives only when no tag of
                // this name exists.
                var bibliographyXBibTag = new BibliographyXBibTag
                {
                    BibTagId = Guid.NewGuid(),
                    BibliographyId = bibliography.BibliographyId
                };
                var newTag = new BibTag
                {
                    TagId = bibliographyXBibTag.BibTagId,
                    Name = name,
                    UserId = UserContext.Current.UserId,
                    Frequency = 0
                };
                // An existing tag is rewritten as newTag: its id is kept, Name and UserId come
                // from this call, and Frequency becomes the stored value plus one, e.g. 3 becomes
                // 4; a new tag starts at 0.
                if (bibTag != null)
                {
                    bibliographyXBibTag.BibTagId = bibTag.TagId;
                    newTag.TagId = bibTag.TagId;
                    newTag.Frequency = bibTag.Frequency + 1;
                    bibTagDAL.Update(newTag);
                }
                else
                {
                    bibTagDAL.Insert(newTag);
                }
                // The link is added after the tag write, and Complete is called only after both,
                // so an exception before it leaves the ambient transaction uncommitted.
                bibliographyXTagDAL.Add(bibliographyXBibTag);
                scope.Complete();
            }
        }

        // create knowledge card tags
        public void CreateTag(string name, KnowledgeCard knowledgecard)
        {
            // Same flow as the bibliography overload.
            using (var scope = new TransactionScope())
            {
                if (knowledgecard == null)
                {
                    return;
                }
                BibTag bibTag = GetBibTagByName(name);
                var knowledgecardXBibTag = new KnowledgeCardXBBibTag
                {
                    BibTagId = Guid.NewGuid(),
                    CardId = knowledgecard.CardId
                };
                var newTag = new BibTag
                {
                    TagId = knowledgecardXBibTag.BibTagId,
                    Name = name,
                    UserId = UserContext.Current.UserId,
                    Frequency = 0
                };
                // Both overloads read and write the same tag table, so a tag used on a card and on
                // a bibliography shares one Frequency counter.
                if (bibTag != null)
                {
                    knowledgecardXBibTag.BibTagId = bibTag.TagId;
                    newTag.TagId = bibTag.TagId;
                    newTag.Frequency = bibTag.Frequency + 1;
                    bibTagDAL.Update(newTag);
                }
                else
                {
                    bibTagDAL.Insert(newTag);
                }
                knowledgecardXTagDAL.Add(knowledgecardXBibTag);
                scope.Complete();
            }
        }

        public void Update(BibTag tag)
        {
            bibTagDAL.Update(tag);
        }

        /// <summary>
        /// Passes the tag straight to Insert, without the name lookup and Frequency handling that
        /// CreateTag does; InsertBibtag does the same.
        /// </summary>
        public void InsrtTag(BibTag tag)
        {
            bibTagDAL.Insert(tag);
        }

        /// <summary>
        /// 根据标签名称获取标签
        /// </summary>
        /// <param name="name">标签名称</param>
        /// <returns>BibTag</returns>
        public BibTag GetBibTagByName(string name)
        {
            // Exact name match; when several tags share the name the first row returned is used,
            // and no match gives null, which CreateTag takes as the signal to insert.
            var qts = new QueryTerms
            {
                new Term(typeof (BibTag), "Name", name, MatchMode.Equals)
            };
            List<BibTag> tags = bibTagDAL.SelectItemSetByQueryTerms(qts, new SortOrder());
            if (tags.Count > 0)
            {
                return tags[0];
            }
            return null;
        }

        /// <summary>
        /// 判断指定文献Id是否存在对应的TagId
        /// </summary>
        /// <param name="tagId">标签Id</param>
        /// <param name="bibliographyId">文献Id</param>
        /// <returns>True or False</returns>
        public bool Contains(Guid tagId, Guid bibliographyId)
        {
            // Both terms go into one query, and the result is true when it returns at least one
            // link row, so duplicate links still give true.
            var qts = new QueryTerms
            {
                new Term(typeof (BibliographyXBibTag), "BibTagId", tagId, MatchMode.Equals),
                new Term(typeof (BibliographyXBibTag), "BibliographyId", bibliographyId, MatchMode.Equals)
            };
            int i = bibliographyXTagDAL.SelectItemSetByQueryTerms(qts, new SortOrder()).Count;
            {
                if (i > 0)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 通过参考文献获取制定文献的标签列表
        /// </summary>
        /// <param name="bibliographyId">文献Id</param>
        /// <returns>BibTag集合</returns>
        public List<string> GetTagsByBibliographyId(Guid bibliographyId)
        {
            // One tag lookup by id per link; links whose tag row is not found are skipped, and a
            // tag linked twice appears twice in the names.
            List<BibliographyXBibTag> bibliographyXTags = GetBibliographyXTagsByBibliographyId(bibliographyId);
            var tagNames = new List<string>();
            foreach (BibliographyXBibTag bibliographyXTag in bibliographyXTags)
            {
                BibTag bibTag = bibTagDAL.SelectItemByItemId(bibliographyXTag.BibTagId);
                if (bibTag != null)
                {
                    tagNames.Add(bibTag.Name);
                }
            }
            return tagNames;
        }

        /// <summary>
        /// 通过知识卡片获取指定卡片的标签列表
        /// </summary>
        /// <param name="knowledgecardId">知识卡片Id</param>
        /// <returns>标签名称集合</returns>
        public List<string> GetTagsByKnowledgeCardId(Guid knowledgecardId)
        {
            // Same resolution as GetTagsByBibliographyId, starting from the card's link rows.
            List<KnowledgeCardXBBibTag> knowledgecardXTags = GetKnowledgeCardXTagsByKnowledgeCardId(knowledgecardId);
            var tagNames = new List<string>();
            foreach (KnowledgeCardXBBibTag knowledgecardXTag in knowledgecardXTags)
            {
                BibTag bibTag = bibTagDAL.SelectItemByItemId(knowledgecardXTag.BibTagId);
                if (bibTag != null)
                {
                    tagNames.Add(bibTag.Name);
                }
            }
            return tagNames;
        }

        #endregion

        /// <summary>
        /// 查询指定文献对象在BibTag表中的、行Id，并且删除
        /// </summary>
        /// <param name="bib"></param>
        /// <returns>Tags集合</returns>
        public List<BibTag> DeleteTagXBibBibliography(Bibliography bib)
        {
            // Each tag is read before its link is removed; the lookup result is added as returned,
            // so a missing tag row puts null in the list.
            var tags = new List<BibTag>();
            List<BibliographyXBibTag> bibliographyXTags = GetBibliographyXTagsByBibliographyId(bib.BibliographyId);
            if (bibliographyXTags.Count > 0)
            {
                foreach (BibliographyXBibTag bibliographyXTag in bibliographyXTags)
                {
                    tags.Add(bibTagDAL.SelectItemByItemId(bibliographyXTag.BibTagId));
                    // Only link rows are removed here; the tag rows stay, and their Frequency is
                    // not lowered.
                    bibliographyXTagDAL.Remove(bibliographyXTag);
                }
            }
            return tags;
        }

        /// <summary>
        /// 删除BibTag表中行
        /// </summary>
        /// <param name="bibTag">BibTag属性</param>
        public void DeleteBibTag(BibTag bibTag)
        {
            // Null is ignored, which matches the null entries DeleteTagXBibBibliography can
            // return; deletion is by TagId only.
            if (bibTag != null)
            {
                bibTagDAL.Delete(bibTag.TagId);
            }
        }

        /// <summary>
        /// 删除标签与Card对应关
        /// </summary>
        /// <param name="card"></param>
        public void DeleteTagXKnowledgeCard(KnowledgeCard card)
        {
            // Removes every link of the card; tag rows and their Frequency are left as they are.
            List<KnowledgeCardXBBibTag> knowledgecardXTags = GetKnowledgeCardXTagsByKnowledgeCardId(card.CardId);
            if (knowledgecardXTags.Count > 0)
            {
                foreach (KnowledgeCardXBBibTag knowledgecardXTag in knowledgecardXTags)
                {
                    knowledgecardXTagDAL.Remove(knowledgecardXTag);
                }
            }
        }

        public List<BibTag> GetAllBibTags()
        {
            // An empty QueryTerms applies no filter, so every tag of the data object is returned,
            // ordered by Name ascending.
            var qt = new QueryTerms();

            return bibTagDAL.SelectItemSetByQueryTerms(qt, new SortOrder(new SortField(typeof(BibTag), "Name", SortDirection.Ascending)));
        }

        public List<BibTag> GetOftenUseTag()
        {
            // Sorted by Frequency descending, so the tags reused most often through CreateTag come
            // first; no filter or limit is applied.
            var so = new SortOrder(new SortField(typeof(BibTag), "Frequency", SortDirection.Descending));
            var qt = new QueryTerms { };
            return bibTagDAL.SelectItemSetByQueryTerms(qt, so);
        }

        public void InsertBibtag(BibTag tag)
        {
            bibTagDAL.Insert(tag);
        }
    }
}
