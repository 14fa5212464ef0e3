/*
 * Manages keywords and their links to bibliographies through three static data-access objects that
 * every instance shares. Insert and Delete run their reads and writes inside a TransactionScope.
 * Insert reuses a stored keyword with the same name, adds the link only when Contains finds none,
 * and queues the bibliography for synchronisation. The query methods filter the link table with
 * QueryTerms and SortOrder, then load each keyword by id. CreatKeyWordXBibBibliography moves the
 * links of a bibliography's old id onto its current id, native links first and then foreign ones.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EvleVo.KMS.Clients.IDataAccess;
using Ixririo.EvleVo.Model;
using EvleVo.KMS.Clients.Configuration;
using System.Transactions;
using EvleVo.KMS.Clients.Model;
using Bibliography = EvleVo.KMS.Clients.Model.Bibliography;

namespace EvleVo.KMS.Clients.Business
{
    public class KeywordBLL
    {
        /// <summary>
        /// These initialisers run once, when the type is initialised, so all three objects keep the
        /// user id current at that moment; later changes to UserContext.Current do not reach them.
        /// </summary>
        private static PhysicalData<Keyword> keywordDAL = PhysicalData<Keyword>.GetInstance(UserContext.Current.UserId);
        private static PhysicalData<Bibliography> bibliographyDAL = PhysicalData<Bibliography>.GetInstance(UserContext.Current.UserId);
        private static RelationshipData<BibliographyXKeyword> bibliographyXKeywordDAL = RelationshipData<BibliographyXKeyword>.GetInstance(UserContext.Current.UserId);
        public void Insert(Keyword keyword, BibliographyXKeyword bibliographyXKeyword)
        {
            // Passes true for isShow, so this overload always queues a bibliography update.
            Insert(keyword, bibliographyXKeyword, true);
        }
        public void Insert(Keyword keyword, BibliographyXKeyword bibliographyXKeyword, bool isShow)
        {
            if (keyword == null)
            {
                throw new ArgumentNullException("keyword");
            }

            if (bibliographyXKeyword == null)
            {
                throw new ArgumentNullException("bibliographyXKeyword");
            }

            // Every lookup and write below shares this scope, and nothing is committed unless
            // Complete at the end is reached; an exception leaves the scope uncompleted.
            using (TransactionScope transactionScope = new TransactionScope())
            {
                // The name must match exactly (MatchMode.Equals), and only the first hit from
                // GetKeywordByName is used.
                var item = this.GetKeywordByName(keyword.Name);
                if (item != null)
                {
                    // When the name already exists, the link is pointed at the stored keyword and
                    // the passed keyword object is not saved.
                    bibliographyXKeyword.KeywordId = item.KeywordId;
                }
                else
                {
                    //创建关键词
                    keywordDAL.Insert(keyword);
                }
                //同步
                if (isShow)
                {
                    // Synchronisation is queued when isShow is true, whether the keyword is new
                    // or an existing one is reused.
                    Synchronization.Synchronize(ItemType.Bibliography, bibliographyXKeyword.BibliographyId, OperationType.Update);
                }

                //创建关键词和文献之间的关系
                if (!Contains(bibliographyXKeyword.KeywordId, bibliographyXKeyword.BibliographyId))
                {
                    // The Contains check keeps this method from linking a given keyword and
                    // bibliography pair twice.
                    bibliographyXKeywordDAL.Add(bibliographyXKeyword);
                }

                transactionScope.Complete();
            }
        }

        public void Delete(Guid keywordID)
        {
            // An empty Guid is rejected before any transaction is opened.
            if (keywordID == Guid.Empty)
            {
                throw new ArgumentNullException("keyword");
            }
            using (TransactionScope transactionScope = new TransactionScope())
            {

                //删除当前关键词所关联的用户文献关系
                var termss = new QueryTerms();
                // The inner term selects links carrying this keyword id, and the outer term
                // matches Bibliography.BibliographyId against them with MatchMode.In, which yields
                // the bibliographies linked to the keyword.
                termss.Add(new Term(typeof(Bibliography), "BibliographyId", new Term(typeof(BibliographyXKeyword), "KeywordId", keywordID, MatchMode.Equals), MatchMode.In));
                var sortOrder = new SortOrder();
                var bibliographies = bibliographyDAL.SelectItemSetByQueryTerms(termss, sortOrder);

                if (bibliographies != null && bibliographies.Count > 0)
                {
                    foreach (var bibliography in bibliographies)
                    {
                        if (bibliography != null)
                        {
                            //先关联，因为删除了，可能会使得同步失败
                            bibliographyXKeywordDAL.Remove(new BibliographyXKeyword() { KeywordId = keywordID, BibliographyId = bibliography.BibliographyId });
                            // Each affected bibliography is queued for an update right after its
                            // own link is removed, before the keyword itself is deleted.
                            Synchronization.Synchronize(ItemType.Bibliography, bibliography.BibliographyId, OperationType.Update);
                        }
                    }
                }

                //删除关键词
                keywordDAL.Delete(keywordID);
                // The keyword row is deleted only after every link has been handled, and the whole
                // sequence commits here as one unit.
                transactionScope.Complete();
            }


        }

        /// <summary>
        /// 获取关键词
        /// </summary>
        /// <returns>关键词集合</returns>
        public List<Keyword> GetKeywords()
        {

            List<Keyword> listResult = new List<Keyword>();
            // Holds the names already returned, so keywords that share a name appear once and the
            // first one met wins.
            List<string> listtemp = new List<string>();
            //查询被 没有删除的 文献  关联的 关键词
            var bibliographyXKeyWords = bibliographyXKeywordDAL.SelectItemSetByQueryTerms(new QueryTerms(), new SortOrder());
            foreach (var item in bibliographyXKeyWords)
            {
                var findBibliography = bibliographyDAL.SelectItemByItemId(item.BibliographyId);
                if (findBibliography != null && findBibliography.Deleted == ItemDeleted.None)
                {
                    // This uses UserContext.Current at call time, not the id captured by the
                    // static fields. A bibliography with an empty user id counts as visible to
                    // every user.
                    if (findBibliography.UserId == UserContext.Current.UserId || findBibliography.UserId == Guid.Empty)
                    {
                        var findKeyWord = keywordDAL.SelectItemByItemId(item.KeywordId);
                        if (findKeyWord != null && !listtemp.Contains(findKeyWord.Name))
                        {
                            listtemp.Add(findKeyWord.Name);
                            listResult.Add(findKeyWord);
                        }
                    }
                }
            }
            return listResult;
        }
        /// <summary>
        /// 根据文献的id查询和他关联的关键词的名称集合
        /// </summary>
        /// <param name="bibliographyId">文献的ID</param>
        /// <param name="IsForeign">表示这个关键词是中文的还是拉丁文的</param>
        public static String[] GetKeywordContextByBibliographyId(Guid bibliographyId, Boolean IsForeign)
        {

            // The array has one entry per keyword found, in ascending link Order; links whose
            // keyword is missing are left out, so the array can be shorter than the link count.
            List<Keyword> listResult = KeywordBLL.GetKeywordsByBibliographyID(bibliographyId, IsForeign);
            String[] resultStrings = new String[listResult.Count];
            for (int i = 0; i < listResult.Count; i++)
            {
                resultStrings[i] = listResult[i].Name;
            }
            return resultStrings;

        }
        [Obsolete]
        public static List<Keyword> GetKeywordsByBibliographyID(Guid bibliograpyID, Boolean isForeign)
        {
            // Both terms are applied to the link table: the bibliography id and the IsForeign
            // flag, which selects one language group.
            var termss = new QueryTerms(new Term(typeof(BibliographyXKeyword), "BibliographyId", bibliograpyID, MatchMode.Equals));
            termss.Add(new Term(typeof(BibliographyXKeyword), "IsForeign", isForeign, MatchMode.Equals));
            var sortOrder = new SortOrder(new SortField(typeof(BibliographyXKeyword), "Order", SortDirection.Ascending));
            var bibliographyXKeywords = bibliographyXKeywordDAL.SelectItemSetByQueryTerms(termss, sortOrder);
            List<Keyword> resultKeywords = new List<Keyword>();
            foreach (var item in bibliographyXKeywords)
            {
                var keyword = keywordDAL.SelectItemByItemId(item.KeywordId);
                // A link whose keyword no longer exists is skipped instead of adding null.
                if (keyword != null)
                {
                    resultKeywords.Add(keyword);
                }
            }
            return resultKeywords;
        }

        /// <summary>
        /// 根据名字查找关键词
        /// </summary>
        public Keyword GetKeywordByName(string name)
        {
            //查询数据库是否存在同名的关键词
            var termss = new QueryTerms(new Term(typeof(Keyword), "Name", name, MatchMode.Equals));
            var sortOrder = new SortOrder();
            var keywordResults = keywordDAL.SelectItemSetByQueryTerms(termss, sortOrder);
            // With an empty SortOrder, the data layer decides which of several keywords with the
            // same name comes first.
            if (keywordResults.Count > 0)
            {
                return keywordResults[0];
            }
            else
            {
                return null;
            }

        }

        /// <summary>
        /// 根据名称查询关键词 名称相似的容易
        /// </summary>
        public List<Keyword> GetKeywordByNameContains(string name)
        {
            //查询数据库是否存在同名的关键词
            var termss = new QueryTerms(new Term(typeof(Keyword), "Name", name, MatchMode.Contains));
            var sortOrder = new SortOrder();
            return keywordDAL.SelectItemSetByQueryTerms(termss, sortOrder);
        }

        /// <summary>
        /// 判断一个关键词和文献是否是已经存在了关系
        /// </summary>
        /// <param name="keywordId">关键词ID</param>
        /// <param name="bibliographyId">文献ID</param>
        public Boolean Contains(Guid keywordId, Guid bibliographyId)
        {
            // The parameter order is keywordId first, then bibliographyId, which is the reverse of
            // GetBibliographyXkeyword.
            var termss = new QueryTerms(new Term(typeof(BibliographyXKeyword), "KeywordId", keywordId, MatchMode.Equals));
            termss.Add(new Term(typeof(BibliographyXKeyword), "BibliographyId", bibliographyId, MatchMode.Equals));
            if (bibliographyXKeywordDAL.SelectItemSetByQueryTerms(termss, new SortOrder()).Count > 0)
            {
                return true;
            }
            return false;

        }


        /// <summary>
        /// 根据文献ID查询当前文献关联的关键词和文献的关系
        /// </summary>
        /// <param name="bibliographyId">文献id</param>
        /// <returns>文献和关键词的关系集合</returns>
        public List<BibliographyXKeyword> GetBibliographyXKeywordsByBibliographyId(Guid bibliographyId)
        {
            var termss = new QueryTerms(new Term(typeof(BibliographyXKeyword), "BibliographyId", bibliographyId, MatchMode.Equals));
            return bibliographyXKeywordDAL.SelectItemSetByQueryTerms(termss, new SortOrder());
        }


        /// <summary>
        /// 根据关键词ID查找文献和关键词的关系
        /// </summary>
        /// <param name="keywordId">关键词ID</param>
        /// <returns>文献和关键词的关系集合</returns>
        public List<BibliographyXKeyword> GetBibliographyXKeywordsByKeywordId(Guid keywordId)
        {
            var termss = new QueryTerms(new Term(typeof(BibliographyXKeyword), "KeywordId", keywordId, MatchMode.Equals));
            return bibliographyXKeywordDAL.SelectItemSetByQueryTerms(termss, new SortOrder());
        }

        /// <summary>
        /// Takes bibliographyId first and returns the first matching link, or null when the pair
        /// has none.
        /// </summary>
        public BibliographyXKeyword GetBibliographyXkeyword(Guid bibliographyId, Guid keywordId)
        {
            var termss = new QueryTerms(new Term(typeof(BibliographyXKeyword), "KeywordId", keywordId, MatchMode.Equals));
            termss.Add(new Term(typeof(BibliographyXKeyword), "BibliographyId", bibliographyId, MatchMode.Equals));
            var result = bibliographyXKeywordDAL.SelectItemSetByQueryTerms(termss, new SortOrder());
            if (result.Count > 0)
            {
                return result[0];
            }
            return null;
        }
        public List<Keyword> GetKeywordsByBibliographyId(Guid bibliographyId, KeywordLanguageType langType)
        {
            var list = new List<Keyword>();

            switch (langType)
            {
                // Native selects links with IsForeign false, ordered by Order ascending.
                case KeywordLanguageType.Native:
                    var termss1 = new QueryTerms(new Term(typeof(BibliographyXKeyword), "BibliographyId", bibliographyId, MatchMode.Equals));
                    termss1.Add(new Term(typeof(BibliographyXKeyword), "IsForeign", false, MatchMode.Equals));
                    var sortOrder1 = new SortOrder(new SortField(typeof(BibliographyXKeyword), "Order", SortDirection.Ascending));
                    var bibliographyXKeywords1 = bibliographyXKeywordDAL.SelectItemSetByQueryTerms(termss1, sortOrder1);
                    foreach (var bibliographyXKeyword in bibliographyXKeywords1)
                    {
                        // Unlike GetKeywordsByBibliographyID, this adds whatever
                        // SelectItemByItemId returns, so a link to a missing keyword puts null
                        // into the list.
                        list.Add(keywordDAL.SelectItemByItemId(bibliographyXKeyword.KeywordId));
                    }
                    break;
                // Foreign repeats the Native query with IsForeign true.
                case KeywordLanguageType.Foreign:
                    var termss2 = new QueryTerms(new Term(typeof(BibliographyXKeyword), "BibliographyId", bibliographyId, MatchMode.Equals));
                    termss2.Add(new Term(typeof(BibliographyXKeyword), "IsForeign", true, MatchMode.Equals));
                    var sortOrder2 = new SortOrder(new SortField(typeof(BibliographyXKeyword), "Order", SortDirection.Ascending));
                    var bibliographyXKeywords2 = bibliographyXKeywordDAL.SelectItemSetByQueryTerms(termss2, sortOrder2);
                    foreach (var bibliographyXKeyword in bibliographyXKeywords2)
                    {
                        list.Add(keywordDAL.SelectItemByItemId(bibliographyXKeyword.KeywordId));
                    }
                    break;
                default:
                    // Any other language value selects keywords of both languages in one
                    // MatchMode.In query on KeywordId, with no ordering.
                    var termss = new QueryTerms(new Term(typeof(Keyword), "KeywordId", new Term(typeof(BibliographyXKeyword), "BibliographyId", bibliographyId, MatchMode.Equals), MatchMode.In));
                    list = keywordDAL.SelectItemSetByQueryTerms(termss, new SortOrder());
                    break;
            }

            return list;
        }


        /// <summary>
        /// 根据 文献的历史id 对新文献的关联表的拷贝
        /// </summary>
        public void CreatKeyWordXBibBibliography(Bibliography bib)
        {
            // Loads the keywords linked to the old bibliography id; the foreign group is handled
            // in the second block below.
            var liktb = GetKeywordsByBibliographyId(bib.BibliographyOldId, KeywordLanguageType.Native);

            if (liktb.Count > 0)
            {
                foreach (var k in liktb)
                {
                    // The existing link is loaded, so the original keyword order and language
                    // flag are carried over.
                    var b = GetBibliographyXkeyword(bib.BibliographyOldId, k.KeywordId);
                    // The old ids are set back on the loaded link so that Remove targets the
                    // existing row for the old bibliography.
                    b.BibliographyId = bib.BibliographyOldId;
                    b.KeywordId = k.KeywordId;
                    bibliographyXKeywordDAL.Remove(b);

                    b.BibliographyId = bib.BibliographyId;
                    // The same object is added again under the current id, so only BibliographyId
                    // changes between the removed row and the new one.
                    bibliographyXKeywordDAL.Add(b);
                }
            }
            {
                // Repeats the same remove-and-add move for the foreign-language links.
                var liktb1 = GetKeywordsByBibliographyId(bib.BibliographyOldId, KeywordLanguageType.Foreign);

                if (liktb1.Count > 0)
                {
                    foreach (var k in liktb1)
                    {
                        var b = GetBibliographyXkeyword(bib.BibliographyOldId, k.KeywordId);
                        b.BibliographyId = bib.BibliographyOldId;
                        b.KeywordId = k.KeywordId;
                        bibliographyXKeywordDAL.Remove(b);

                        b.BibliographyId = bib.BibliographyId;
                        bibliographyXKeywordDAL.Add(b);
                    }
                }
            }

        }
    }
}
