/*
 * Builds filtered, sorted queries over Bibliography records and passes each one to
 * bibliographyDAL.SelectItemSetByQueryTerms, or loads a single record by id through
 * bibliographyDAL.SelectItemByItemId. Most list methods build a QueryTerms tree in the same way: a
 * first Term, more Terms added to it, and sometimes nested QueryTerms groups whose extra terms are
 * added with the true flag. Most then sort by DateCreated, newest first. Many filters read
 * UserContext.Current.UserId at call time, so their results depend on who is signed in at that
 * moment. The author and organization lookups work differently: they query authorDAL first, then
 * load and filter each bibliography in memory through GetBibliographyByBibliograpyId.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EvleVo.KMS.Clients.Model;
using System.IO.IsolatedStorage;
using Ixririo.EvleVo.Model;
using Ixririo.EvleVo.Tool;
using System.Web;
using Ixririo.EvleVo.Analyzer;
using System.Data.Sql;
using EvleVo.KMS.Clients;
using EvleVo.KMS.Clients.Configuration;
using System.Transactions;
using HtmlSearch;
using Bibliography = EvleVo.KMS.Clients.Model.Bibliography;
namespace EvleVo.KMS.Clients.Business
{
    /// <summary>
    /// 文献BLL
    /// </summary>
    public partial class BibliographyBLL
    {
        #region Session.Search
        /// <summary>
        /// 搜索文献
        /// </summary>
        /// <param name="searchTerm">The text to search for.</param>
        /// <returns></returns>
        public List<Bibliography> Search(Dictionary<string, string> searchTerm, Guid folderId)
        {

            // A dictionary with no entries is rejected the same as null, so every search carries
            // at least one text condition besides the folder scope.
            if (searchTerm == null || searchTerm.Count == 0)
            {
                throw (new ArgumentNullException("bibliography"));
            }
            // GetChildren fills a list supplied by the caller rather than returning one, so the
            // list is created before the call. The folders it collects for folderId become the
            // search scope.
            List<Folder> lstFolder = new List<Folder>();
            folderBLL.GetChildren(folderId, lstFolder);
            // If no folders were collected, the method throws instead of running a query that has
            // no folder condition.
            if (lstFolder == null || lstFolder.Count == 0)
            {
                throw (new ArgumentNullException("folder"));
            }

            QueryTerms queryTerms = new QueryTerms();
            // The folder terms are collected in their own group and nested into queryTerms as one
            // unit, which keeps them apart from the text conditions added afterwards.
            QueryTerms folderTerms = new QueryTerms();
            foreach (Folder item in lstFolder)
            {
                // Each folder contributes an Exists sub-term on the BibliographyXFolder link,
                // matched exactly by FolderId; a record linked to any of the folders matches.
                folderTerms.Add(new Term(typeof(Bibliography), "BibliographyId", new Term(typeof(BibliographyXFolder), "FolderId", item.FolderId, MatchMode.Equals), MatchMode.In), true);
            }
            queryTerms.Add(folderTerms);

            foreach (KeyValuePair<string, string> data in searchTerm)
            {
                // Each key names a Bibliography column and its value is matched with Contains. For
                // example, {"Title": "soil"} adds the condition Title Contains "soil" next to the
                // folder group.
                queryTerms.Add(new Term(typeof(Bibliography), data.Key, data.Value, MatchMode.Contains));
            }

            // An empty SortOrder gives no sort field, so the DAL decides the order of the results.
            SortOrder s = new SortOrder();
            return bibliographyDAL.SelectItemSetByQueryTerms(queryTerms, s);
        }

        #endregion

        #region 获取所有文献
        /// <summary>
        /// 获取所有文献
        /// </summary>
        /// <returns></returns>
        public List<Bibliography> GetAllBibliographies()
        {
            // Unequals Deleted keeps every ItemDeleted value except Deleted. There is no owner
            // condition, so records from all users are returned.
            QueryTerms us = new QueryTerms(new Term(typeof(Bibliography), "Deleted", ItemDeleted.Deleted, MatchMode.Unequals));
            // Reserved records are left out only when Reserve equals 1, unlike the Reserve == 0
            // tests used elsewhere in this class.
            us.Add(new Term(typeof(Bibliography), "Reserve", 1, MatchMode.Unequals), false);
            return bibliographyDAL.SelectItemSetByQueryTerms(us, new SortOrder());
        }
        #endregion

        #region 获取所有未删除文献
        /// <summary>
        /// 获得所有未删除的文献
        /// </summary>
        /// <returns></returns>
        public List<Bibliography> GetAllBibliographiesNotDeleted(Guid userId)
        {
            // There is no Reserve condition here, so the user's reserved records are included. The
            // userId comes from the caller, not from UserContext.
            QueryTerms queryTerm = new QueryTerms(new Term(typeof(Bibliography), "Deleted", ItemDeleted.None, MatchMode.Equals));
            queryTerm.Add(new QueryTerms(new Term(typeof(Bibliography), "UserId", userId, MatchMode.Equals)));
            // Sorting by DateCreated descending puts the newest records first. Most list methods
            // below use the same sort.
            SortOrder so = new SortOrder(new SortField(typeof(Bibliography), "DateCreated", SortDirection.Descending));
            return bibliographyDAL.SelectItemSetByQueryTerms(queryTerm, so);
        }
        #endregion

        #region 获取所有未删除文献和回收站文献
        /// <summary>
        /// 获得所有未删除的文献和回收站文献
        /// </summary>
        /// <returns></returns>
        public List<Bibliography> GetAllBibliographiesNotDeletedAndRecycleBin(Guid userId)
        {
            // Unequals Deleted admits every ItemDeleted value except Deleted. That is the only
            // difference from GetAllBibliographiesNotDeleted, which requires None.
            QueryTerms queryTerm = new QueryTerms(new Term(typeof(Bibliography), "Deleted", ItemDeleted.Deleted, MatchMode.Unequals));
            queryTerm.Add(new QueryTerms(new Term(typeof(Bibliography), "UserId", userId, MatchMode.Equals)));
            SortOrder so = new SortOrder(new SortField(typeof(Bibliography), "DateCreated", SortDirection.Descending));
            return bibliographyDAL.SelectItemSetByQueryTerms(queryTerm, so);
        }
        #endregion

        #region 获取所有未删除文献、预约文献、有全文
        /// <summary>
        /// 获得所有未删除且非预约文献且有全文的文献
        /// </summary>
        /// <returns></returns>
        public List<Bibliography> GetUploadFileBibliographies()
        {
            // There is no owner condition, so records from every user with Deleted None and
            // Reserve 0 qualify.
            QueryTerms queryTerm = new QueryTerms(new Term(typeof(Bibliography), "Deleted", ItemDeleted.None, MatchMode.Equals));
            queryTerm.Add(new Term(typeof(Bibliography), "Reserve", 0, MatchMode.Equals));

            // The LocalFulltext condition is wrapped in its own group before being added to the
            // main query.
            QueryTerms queryTerm2 = new QueryTerms();
            queryTerm2.Add(new Term(typeof(Bibliography), "LocalFulltext", string.Empty, MatchMode.Unequals), true);

            queryTerm.Add(queryTerm2);

            // An empty SortOrder leaves the order to the DAL.
            return bibliographyDAL.SelectItemSetByQueryTerms(queryTerm, new SortOrder());
        }
        #endregion

        #region 获取未删除的文献
        /// <summary>
        /// 获得所有未删除的文献
        /// </summary>
        /// <returns></returns>
        public List<Bibliography> GetBibliographiesByNoDeleted()
        {
            QueryTerms queryTerm = new QueryTerms(new Term(typeof(Bibliography), "Deleted", ItemDeleted.None, MatchMode.Equals));
            queryTerm.Add(new Term(typeof(Bibliography), "Reserve", 0, MatchMode.Equals));

            // This nested group pairs the current user's id with Guid.Empty. These are the same
            // two owner values that the in-memory check in GetBibliographiesByAuthor accepts.
            QueryTerms queryTermEmpty = new QueryTerms(new Term(typeof(Bibliography), "UserId", UserContext.Current.UserId, MatchMode.Equals));

            queryTermEmpty.Add(new Term(typeof(Bibliography), "UserId", Guid.Empty, MatchMode.Equals), true);

            queryTerm.Add(queryTermEmpty);

            SortOrder so = new SortOrder(new SortField(typeof(Bibliography), "DateCreated", SortDirection.Descending));
            return bibliographyDAL.SelectItemSetByQueryTerms(queryTerm, so);
        }
        #endregion

        #region 获取有全文的未删除的文献
        /// <summary>
        /// 获得所有有全文的未删除的文献
        /// </summary>
        /// <returns></returns>
        public List<Bibliography> GetBibliographiesByNoDeletedHaveFullText()
        {
            QueryTerms queryTerm = new QueryTerms(new Term(typeof(Bibliography), "Deleted", ItemDeleted.None, MatchMode.Equals));
            queryTerm.Add(new Term(typeof(Bibliography), "Reserve", 0, MatchMode.Equals));

            QueryTerms queryTermEmpty = new QueryTerms(new Term(typeof(Bibliography), "UserId", UserContext.Current.UserId, MatchMode.Equals));

            queryTermEmpty.Add(new Term(typeof(Bibliography), "UserId", Guid.Empty, MatchMode.Equals), true);

            queryTerm.Add(queryTermEmpty);

            // Compared with GetBibliographiesByNoDeleted, the only extra condition is this
            // LocalFulltext group.
            queryTerm.Add(new QueryTerms(new Term(typeof(Bibliography), "LocalFulltext", string.Empty, MatchMode.Unequals)));

            SortOrder so = new SortOrder(new SortField(typeof(Bibliography), "DateCreated", SortDirection.Descending));
            return bibliographyDAL.SelectItemSetByQueryTerms(queryTerm, so);
        }
        #endregion

        #region 通过Delete = 0 AND Reserve = 0获得文献集合(异步)
        /// <summary>
        /// 通过Delete = 0 AND Reserve = 0获得文献集合(异步)
        /// </summary>
        /// <param name="OnSearchItem">搜素事件</param>
        /// <returns></returns>
        public List<Bibliography> GetBibliographiesByNoDeleted(SearchedItemHandler OnSearchItem)
        {
            //获取Delete为0的文献

            QueryTerms queryTerm = new QueryTerms(new Term(typeof(Bibliography), "Deleted", ItemDeleted.None, MatchMode.Equals));
            // Unlike the overload without a handler, no owner condition is added, so all users'
            // records qualify.
            queryTerm.Add(new Term(typeof(Bibliography), "Reserve", 0, MatchMode.Equals));

            SortOrder so = new SortOrder(new SortField(typeof(Bibliography), "DateCreated", SortDirection.Descending));

            // OnSearchItem is passed to the DAL together with the query and the sort.
            return bibliographyDAL.SelectItemSetByQueryTerms(queryTerm, so, OnSearchItem);
        }
        #endregion

        #region 通过文献类型获取文献集合
        /// <summary>
        /// 通过文献类型获取文献集合
        /// </summary>
        /// <param name="type">文献类型</param>
        /// <returns>文献集合</returns>
        public List<Bibliography> GetBibliograpiesByType(BibliographyType type)
        {
            // type.ToString() gives the enum member's name, so the Type column is compared with
            // that text.
            QueryTerms querterms = new QueryTerms(new Term(typeof(Bibliography), "Type", type.ToString(), MatchMode.Equals));
            querterms.Add(new Term(typeof(Bibliography), "Deleted", ItemDeleted.None, MatchMode.Equals));
            querterms.Add(new Term(typeof(Bibliography), "Reserve", 0, MatchMode.Equals));
            QueryTerms queryTermEmpty = new QueryTerms(new Term(typeof(Bibliography), "UserId", UserContext.Current.UserId, MatchMode.Equals));

            queryTermEmpty.Add(new Term(typeof(Bibliography), "UserId", Guid.Empty, MatchMode.Equals), true);

            querterms.Add(queryTermEmpty);
            SortOrder so = new SortOrder(new SortField(typeof(Bibliography), "DateCreated", SortDirection.Descending));

            return bibliographyDAL.SelectItemSetByQueryTerms(querterms, so);
        }
        #endregion

        #region 根据作者姓名查询文献集合
        /// <summary>
        /// 根据作者姓名查询文献集合
        /// </summary>
        /// <param name="author">作者</param>
        /// <returns>文献</returns>
        public List<Bibliography> GetBibliographiesByAuthor(Author author)
        {
            // A null author gives null, while an author with no matching rows gives an empty list.
            if (author == null)
            {
                return null;
            }
            // Authors match on an exact FullName with IsOrganization false, so organization
            // entries with the same name are skipped.
            QueryTerms queryTerm = new QueryTerms(new Term(typeof(Author), "FullName", author.FullName, MatchMode.Equals));
            queryTerm.Add(new Term(typeof(Author), "IsOrganization", false, MatchMode.Equals));
            List<Author> authors = authorDAL.SelectItemSetByQueryTerms(queryTerm, new SortOrder());
            List<Bibliography> bList = new List<Bibliography>();
            foreach (Author a in authors)
            {
                if (a == null)
                {
                    continue;
                }
                // This overload already returns null for records whose Deleted is not None. The
                // Deleted test below therefore repeats that filter for the records that do come
                // back.
                Bibliography b = GetBibliographyByBibliograpyId(a.BibliographyId);
                if (b != null)
                {
                    if ((b.Deleted == ItemDeleted.None) && (b.Reserve == 0))
                    {
                        // A bibliography is kept only if the current user owns it or its UserId is
                        // Guid.Empty.
                        if ((b.UserId == EvleVo.KMS.Clients.Configuration.UserContext.Current.UserId) || (b.UserId == Guid.Empty))
                        {
                            // Nothing removes repeats, so a bibliography reached through two
                            // matching author rows is added twice. The list follows the order of
                            // the author query, not DateCreated.
                            bList.Add(b);
                        }
                    }
                }
            }
            return bList;
        }
        #endregion

        #region 通过关键词获得所有文献(异步)
        /// <summary>
        /// 通过关键词获得所有文献(异步)
        /// </summary>
        /// <param name="keyword">当前关键词</param>
        /// <param name="OnSearchItem">搜素事件</param>
        /// <returns></returns>
        public List<Bibliography> GetBibliographiesByKeyword(Keyword keyword, SearchedItemHandler OnSearchItem)
        {

            if (keyword == null)
            {
                return null;
            }
            QueryTerms queryTerm = new QueryTerms(new Term(typeof(Bibliography), "BibliographyId", new Term(typeof(BibliographyXKeyword), "KeywordId", keyword.KeywordId, MatchMode.Equals), MatchMode.In));

            queryTerm.Add(new Term(typeof(Bibliography), "Deleted", ItemDeleted.None, MatchMode.Equals));

            queryTerm.Add(new Term(typeof(Bibliography), "Reserve", 0, MatchMode.Equals));

            // Only the current user's records qualify here, whereas the overload without a handler
            // also accepts Guid.Empty owners.
            queryTerm.Add(new Term(typeof(Bibliography), "UserId", UserContext.Current.UserId, MatchMode.Equals));


            SortOrder so = new SortOrder(new SortField(typeof(Bibliography), "DateCreated", SortDirection.Descending));

            // OnSearchItem goes to the DAL along with the query.
            return bibliographyDAL.SelectItemSetByQueryTerms(queryTerm, so, OnSearchItem);
        }
        #endregion

        #region 通过关键词Id获得所有文献
        /// <summary>
        /// 通过关键词获得所有文献
        /// </summary>
        /// <param name="keyword">当前关键词</param>
        /// <returns></returns>
        public List<Bibliography> GetBibliographiesByKeyword(Keyword keyword)
        {

            if (keyword == null)
            {
                return null;
            }

            // The In term selects bibliographies whose id appears in BibliographyXKeyword rows
            // with this KeywordId.
            QueryTerms queryTerm = new QueryTerms(new Term(typeof(Bibliography), "BibliographyId", new Term(typeof(BibliographyXKeyword), "KeywordId", keyword.KeywordId, MatchMode.Equals), MatchMode.In));

            queryTerm.Add(new Term(typeof(Bibliography), "Deleted", ItemDeleted.None, MatchMode.Equals));
            queryTerm.Add(new Term(typeof(Bibliography), "Reserve", 0, MatchMode.Equals));

            QueryTerms queryTermEmpty = new QueryTerms(new Term(typeof(Bibliography), "UserId", UserContext.Current.UserId, MatchMode.Equals));

            queryTermEmpty.Add(new Term(typeof(Bibliography), "UserId", Guid.Empty, MatchMode.Equals), true);

            queryTerm.Add(queryTermEmpty);

            SortOrder so = new SortOrder(new SortField(typeof(Bibliography), "DateCreated", SortDirection.Descending));

            return bibliographyDAL.SelectItemSetByQueryTerms(queryTerm, so);
        }
        #endregion

        #region 根据机构名获取文献集合
        /// <summary>
        /// 根据机构名获取文献集合
        /// </summary>
        /// <param name="organName">机构名</param>
        /// <returns>文献</returns>
        public List<Bibliography> GetBibliograpiesByOrgan(string organName)
        {

            // Uses the same pipeline as GetBibliographiesByAuthor, but IsOrganization must be true
            // and organName is matched exactly.
            QueryTerms queryTerm = new QueryTerms(new Term(typeof(Author), "FullName", organName, MatchMode.Equals));
            queryTerm.Add(new Term(typeof(Author), "IsOrganization", true, MatchMode.Equals));
            List<Author> authors = authorDAL.SelectItemSetByQueryTerms(queryTerm, new SortOrder());
            List<Bibliography> bList = new List<Bibliography>();
            Bibliography b;
            foreach (Author a in authors)
            {
                // Records that are deleted or missing come back as null here and are skipped by
                // the null check.
                b = GetBibliographyByBibliograpyId(a.BibliographyId);
                if (b != null)
                {
                    if ((b.Deleted == ItemDeleted.None) && (b.Reserve == 0))
                    {
                        if ((b.UserId == EvleVo.KMS.Clients.Configuration.UserContext.Current.UserId) || (b.UserId == Guid.Empty))
                        {
                            bList.Add(b);
                        }
                    }
                }
            }
            return bList;
        }
        #endregion

        #region 通过文献id获取文献
        /// <summary>
        /// 通过文献id获取文献(不包含作者和关键词信息)
        /// </summary>
        /// <param name="bibliograpyId">文献的id</param>
        /// <returns></returns>
        public Bibliography GetBibliographyByBibliograpyId(Guid bibliograpyId)
        {
            // The record is loaded without authors and keywords. Any record whose Deleted is not
            // None becomes null, so callers see a deleted record the same way as an unknown id.
            Bibliography bibliography = GetBibliographyByBibliograpyId(bibliograpyId, false);
            if (bibliography != null)
            {
                if (bibliography.Deleted != ItemDeleted.None)
                {
                    return null;
                }
            }
            return bibliography;
        }

        /// <summary>
        /// 去掉是否未删除了限制
        /// </summary>
        /// <param name="bibliograpyId">文献的id</param>
        /// <returns>文献</returns>
        public Bibliography GetBibliographyByBibliograpy(Guid bibliograpyId)
        {

            // Returns the record whatever its Deleted value, without authors and keywords.
            return GetBibliographyByBibliograpyId(bibliograpyId, false);
        }

        /// <summary>
        /// 通过文献id获取文献(不包含作者和关键词信息)
        /// </summary>
        /// <param name="bibliograpyId">文献的id</param>
        /// <returns>文献</returns>
        public Bibliography GetBibliographyByBibliograpyIdNoDel(Guid bibliograpyId)
        {

            // Makes the same call as GetBibliographyByBibliograpy, so the Deleted value is not
            // checked here either.
            return GetBibliographyByBibliograpyId(bibliograpyId, false);
        }
        #endregion

        #region 通过文献id获取文献(包含作者和关键词)
        /// <summary>
        /// 通过文献id获取文献(包含作者和关键词)
        /// </summary>
        /// <param name="bibliograpyId">文献的id</param>
        /// <param name="withAuthorsAndKeywords">包含作者与关键词</param>
        /// <returns></returns>
        public Bibliography GetBibliographyByBibliograpyId(Guid bibliograpyId, bool withAuthorsAndKeywords)
        {
            // A missing id gives null, and the method returns that null without loading extra
            // data.
            Bibliography bibliography = bibliographyDAL.SelectItemByItemId(bibliograpyId);
            if (withAuthorsAndKeywords && bibliography != null)
            {
                // LoadExtraData runs only when the flag is set and a record was found. It takes
                // the record by ref, so the local variable may refer to a different object
                // afterwards.
                LoadExtraData(ref bibliography);
            }
            return bibliography;
        }
        #endregion

        #region 通过AND Reserve = 0获取文献绿色OA集合
        /// <summary>
        /// 通过AND Reserve = 0获取文献绿色OA集合
        /// </summary>
        /// <returns>文献绿色OA集合</returns>       
        public List<Bibliography> GetBibliographiesByGreenOA()
        {
            // The green OA lists select records with IsAuthor true that belong to the current user
            // only.
            QueryTerms queryTerms = new QueryTerms(new Term(typeof(Bibliography), "IsAuthor", true, MatchMode.Equals));

            queryTerms.Add(new Term(typeof(Bibliography), "Deleted", ItemDeleted.None, MatchMode.Equals));
            queryTerms.Add(new Term(typeof(Bibliography), "Reserve", 0, MatchMode.Equals));
            queryTerms.Add(new Term(typeof(Bibliography), "UserId", UserContext.Current.UserId, MatchMode.Equals));
            SortOrder so = new SortOrder(new SortField(typeof(Bibliography), "DateCreated", SortDirection.Descending));

            return bibliographyDAL.SelectItemSetByQueryTerms(queryTerms, so);
        }
        #endregion

        /// <summary>
        /// Filtered green OA list. The type, year range and sort column come from the caller, and
        /// each result has its authors loaded afterwards.
        /// </summary>
        public List<Bibliography> GetBibliographiesByGreenOA(string type, int StartYear, int EndYear, string order)
        {
            QueryTerms queryTerms = new QueryTerms(new Term(typeof(Bibliography), "IsAuthor", true, MatchMode.Equals));

            queryTerms.Add(new Term(typeof(Bibliography), "Deleted", ItemDeleted.None, MatchMode.Equals));
            queryTerms.Add(new Term(typeof(Bibliography), "Reserve", 0, MatchMode.Equals));
            queryTerms.Add(new Term(typeof(Bibliography), "UserId", UserContext.Current.UserId, MatchMode.Equals));

            // The literal "全部类型" means no Type condition. Any other value is compared with the
            // Type column.
            if (type != "全部类型")
            {
                queryTerms.Add(new Term(typeof(Bibliography), "Type", type.ToString(), MatchMode.Equals));
            }
            // The pair 1 and 9999 means no year limit. Otherwise the strict Greater and Lesser
            // terms are widened by one: StartYear 2000 and EndYear 2005 become Year > 1999 and
            // Year < 2006, so both end years are included.
            if (!(StartYear == 1 && EndYear == 9999))
            {
                queryTerms.Add(new Term(typeof(Bibliography), "Year", StartYear - 1, MatchMode.Greater));
                queryTerms.Add(new Term(typeof(Bibliography), "Year", EndYear + 1, MatchMode.Lesser));
            }
            // order names the Bibliography column to sort by, and the direction is always
            // descending.
            SortOrder so = new SortOrder(new SortField(typeof(Bibliography), order, SortDirection.Descending));
            List<Bibliography> bibliographies = bibliographyDAL.SelectItemSetByQueryTerms(queryTerms, so);
            if (bibliographies != null && bibliographies.Count > 0)
            {
                for (int i = 0; i < bibliographies.Count; i++)
                {
                    // Authors are fetched through authorBLL with one call per record and stored on
                    // the record as an array.
                    bibliographies[i].Authors = authorBLL.GetAuthorsByBibliographyId(bibliographies[i].BibliographyId).ToArray<Author>();
                }
            }
            return bibliographies;
        }
        #region 通过sample获取文献
        /// <summary>
        /// 通过sample获取文献
        /// </summary>
        /// <param name="IsSample">是否为样本</param>
        /// <returns>文献集合</returns>
        public List<Bibliography> GetBibliographiesByIsSample(bool IsSample)
        {
            // There is no owner condition. The IsSample column must equal the flag, so true and
            // false select opposite sets.
            QueryTerms queryTerms = new QueryTerms(new Term(typeof(Bibliography), "IsSample", IsSample, MatchMode.Equals));
            queryTerms.Add(new Term(typeof(Bibliography), "Deleted", ItemDeleted.None, MatchMode.Equals));
            queryTerms.Add(new Term(typeof(Bibliography), "Reserve", 0, MatchMode.Equals));

            SortOrder so = new SortOrder(new SortField(typeof(Bibliography), "DateCreated", SortDirection.Descending));

            return bibliographyDAL.SelectItemSetByQueryTerms(queryTerms, so);
        }
        #endregion

        #region GetBibliographiesByDelete获取文献
        /// <summary>
        /// 通过 delete为1(被删除的文件)
        /// </summary>
        /// <returns>文献集合</returns>
        public List<Bibliography> GetBibliographiesByDelete()
        {
            // Selects records marked Deleted with Reserve 0, from all users, newest first.
            QueryTerms queryTerms = new QueryTerms(new Term(typeof(Bibliography), "Deleted", ItemDeleted.Deleted, MatchMode.Equals));
            queryTerms.Add(new Term(typeof(Bibliography), "Reserve", 0, MatchMode.Equals));
            SortOrder so = new SortOrder(new SortField(typeof(Bibliography), "DateCreated", SortDirection.Descending));

            return bibliographyDAL.SelectItemSetByQueryTerms(queryTerms, so);
        }
        #endregion

        /// <summary>
        /// 通过AND Reserve = 0获取文献绿色OA集合
        /// </summary>
        /// <param name="OnSearchItem">搜素事件</param>
        /// <returns>文献绿色OA集合</returns>   
        public List<Bibliography> GetBibliographiesByGreenOA(SearchedItemHandler OnSearchItem)
        {
            // Uses the same conditions as the parameterless green OA overload, and OnSearchItem is
            // passed to the DAL with the query.
            QueryTerms queryTerms = new QueryTerms(new Term(typeof(Bibliography), "IsAuthor", true, MatchMode.Equals));

            queryTerms.Add(new Term(typeof(Bibliography), "Deleted", ItemDeleted.None, MatchMode.Equals));
            queryTerms.Add(new Term(typeof(Bibliography), "Reserve", 0, MatchMode.Equals));
            queryTerms.Add(new Term(typeof(Bibliography), "UserId", UserContext.Current.UserId, MatchMode.Equals));

            SortOrder so = new SortOrder(new SortField(typeof(Bibliography), "DateCreated", SortDirection.Descending));

            return bibliographyDAL.SelectItemSetByQueryTerms(queryTerms, so, OnSearchItem);
        }
    }
}
