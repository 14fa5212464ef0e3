/*
 * Builds and runs bibliography searches for the client library. Both share-folder searches
 * assemble a tree of QueryTerms from the requested types and search fields, getting matching ids
 * from AuthorBLL and KeywordBLL, and pass it with a title sort to the class's bibliographyDAL.
 * SearchResult does a similar match in memory over an already loaded list, using
 * CheckBibliographyType for the type test. The list methods at the end build fixed queries with a
 * newest-first sort, and three of them are scoped through UserContext.Current.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EvleVo.KMS.Clients.Model;
using Ixririo.EvleVo.Model;
using EvleVo.KMS.Clients.Configuration;
using Bibliography = EvleVo.KMS.Clients.Model.Bibliography;

namespace EvleVo.KMS.Clients.Business
{
    public partial class BibliographyBLL
    {
        #region 成员变量

        #endregion
        # region 检索
        /// <summary>
        /// 检索自己的分享库，
        /// </summary>
        /// <param name="keyword"></param>
        /// <returns></returns>
        public List<Bibliography> SearchTermCurrentShareFolder(string[] type,string[] searchFields, string keyword, Guid folderId)
        {
            // ct is the top-level condition: the type group, the search-field group, the Deleted
            // and Reserve filters and the share-folder membership term all end up in it.
            var ct = new QueryTerms(); //总检索条件
            QueryTerms types = new QueryTerms(); //文献类型
            // A null type array throws here; null or empty entries are skipped, so they add no
            // type term.
            foreach (string t in type)
            {
                if (!string.IsNullOrEmpty(t))
                    types.Add(new Term(typeof(Bibliography), "Type", t, MatchMode.Equals), true);
            }
            // The type terms go into ct as one nested group, even when every entry was skipped and
            // the group is empty.
            ct.Add(types);
            QueryTerms qt = new QueryTerms(); //检索条件
            // Field names other than the four cases fall through the switch and add nothing to qt.
            foreach (string s in searchFields)
            {
                switch (s)
                {
                    case "Authors":
                        var cqt = new QueryTerms();
                        var authorbll = new AuthorBLL();
                        // Authors are looked up by full name; the BibliographyId of each author
                        // found is copied into aid, so one Contains term matches every
                        // bibliography those authors belong to.
                        List<Author> aus = authorbll.GetAuthorsByFullName(keyword);
                        // When no author matches, the Authors field contributes no term at all,
                        // unlike Keywords below.
                        if (aus != null && aus.Count > 0)
                        {
                            Guid[] aid = new Guid[aus.Count];
                            for (int i = 0; i < aus.Count; i++)
                            {
                                aid[i] = aus[i].BibliographyId;
                            }
                            qt.Add(new Term(typeof(Bibliography), "BibliographyId", aid, MatchMode.Contains), true);
                        }
                        break;
                    case "Title": //标题
                        qt.Add(new Term(typeof(Bibliography), "Title", keyword, MatchMode.Contains), true);
                        break;
                    case "Keywords": //关键词
                        KeywordBLL keywordbll = new KeywordBLL();
                        // Every keyword whose name contains the search text yields its own term
                        // that matches bibliographies through a nested BibliographyXKeyword term
                        // on that KeywordId, each added to qt with the flag true.
                        List<Keyword> keywords = keywordbll.GetKeywordByNameContains(keyword);
                        // If no keyword is found, a term comparing BibliographyId with Guid.Empty
                        // is added instead, so qt still gets an entry for this field.
                        if (keywords != null && keywords.Count > 0)
                        {
                            foreach (Keyword kw in keywords)
                            {
                                qt.Add(new Term(typeof(Bibliography), "BibliographyId", new Term(typeof(BibliographyXKeyword), "KeywordId", kw.KeywordId, MatchMode.Equals), MatchMode.Contains), true);
                            }
                        }
                        else
                            qt.Add(new Term(typeof(Bibliography), "BibliographyId", Guid.Empty, MatchMode.Equals), true);
                        break;
                    case "Abstract":
                        qt.Add(new Term(typeof(Bibliography), "Abstract", keyword, MatchMode.Contains), true);
                        break;
                }
            }
            // With no usable search terms the database is not queried. Example: searchFields
            // {"Authors"} and a keyword no author name matches gives qt.Count 0 and an empty list.
            if (qt.Count > 0)
                ct.Add(qt);
            else
                return new List<Bibliography>();
            // Only bibliographies with Deleted equal to ItemDeleted.None and Reserve equal to 0
            // are returned.
            ct.Add(new Term(typeof(Bibliography), "Deleted", ItemDeleted.None, MatchMode.Equals));
            ct.Add(new Term(typeof(Bibliography), "Reserve", 0, MatchMode.Equals));
            // Membership is tested through ShareFolderXBibliography rows for folderId alone; child
            // folders are not included here.
            ct.Add(new Term(typeof(Bibliography), "BibliographyId", new Term(typeof(ShareFolderXBibliography), "ShareFolderId", folderId, MatchMode.Equals), MatchMode.Contains));
            SortOrder so = new SortOrder();
            so.Add(new SortField(typeof(Bibliography), "Title", SortDirection.Ascending));
            return bibliographyDAL.SelectItemSetByQueryTerms(ct, so);
        }

        /// <summary>
        /// 检索当前共享文件夹下自己的分享子库
        /// </summary>
        /// <param name="type"></param>
        /// <param name="searchFields"></param>
        /// <param name="keyword"></param>
        /// <returns></returns>
        public List<Bibliography> SearchByTermInCurrentFolderChildrenShareBibliographies(string[] type, string[] searchFields, string keyword, ShareFolder sharefolder)
        {
            // ct, types and qt are built exactly as in SearchTermCurrentShareFolder, including the
            // early empty return when qt stays empty; only the folder scope differs.
            var ct = new QueryTerms(); //总检索条件
            QueryTerms types = new QueryTerms(); //文献类型
            foreach (string t in type)
            {
                if (!string.IsNullOrEmpty(t))
                    types.Add(new Term(typeof(Bibliography), "Type", t, MatchMode.Equals), true);
            }
            ct.Add(types);
            QueryTerms qt = new QueryTerms(); //检索条件
            foreach (string s in searchFields)
            {
                switch (s)
                {
                    case "Authors":
                        var cqt = new QueryTerms();
                        var authorbll = new AuthorBLL();
                        List<Author> aus = authorbll.GetAuthorsByFullName(keyword);
                        if (aus != null && aus.Count > 0)
                        {
                            Guid[] aid = new Guid[aus.Count];
                            for (int i = 0; i < aus.Count; i++)
                            {
                                aid[i] = aus[i].BibliographyId;
                            }
                            qt.Add(new Term(typeof(Bibliography), "BibliographyId", aid, MatchMode.Contains), true);
                        }
                        break;
                    case "Title": //标题
                        qt.Add(new Term(typeof(Bibliography), "Title", keyword, MatchMode.Contains), true);
                        break;
                    case "Keywords": //关键词
                        KeywordBLL keywordbll = new KeywordBLL();
                        List<Keyword> keywords = keywordbll.GetKeywordByNameContains(keyword);
                        if (keywords != null && keywords.Count > 0)
                        {
                            foreach (Keyword kw in keywords)
                            {
                                qt.Add(new Term(typeof(Bibliography), "BibliographyId", new Term(typeof(BibliographyXKeyword), "KeywordId", kw.KeywordId, MatchMode.Equals), MatchMode.Contains), true);
                            }
                        }
                        else
                            qt.Add(new Term(typeof(Bibliography), "BibliographyId", Guid.Empty, MatchMode.Equals),true);
                        break;
                    case "Abstract":
                        qt.Add(new Term(typeof(Bibliography), "Abstract", keyword, MatchMode.Contains), true);
                        break;
                }
            }
            if (qt.Count > 0)
                ct.Add(qt);
            else
                return new List<Bibliography>();
            ct.Add(new Term(typeof(Bibliography), "Deleted", ItemDeleted.None, MatchMode.Equals));
            ct.Add(new Term(typeof(Bibliography), "Reserve", 0, MatchMode.Equals));
            QueryTerms shareterms = new QueryTerms();
            FolderBLL folderbll = new FolderBLL();
            SortOrder so = new SortOrder();
            // shares is seeded with the folder passed in and then handed to GetChildren with its
            // id; a null sharefolder throws at that call.
            List<ShareFolder> shares = new List<ShareFolder>();
            shares.Add(sharefolder);
            shareFolderBll.GetChildren(sharefolder.ShareFolderId, shares);
            // Because the passed folder is already in the list, a count above one means
            // GetChildren added at least one child folder.
            if (shares.Count > 1) //当前文件夹中有子库
            {
                QueryTerms shareterm = new QueryTerms();
                foreach (ShareFolder sf in shares)
                {
                    // One membership term per folder, each added to shareterm with the flag true,
                    // is combined into a single group added to ct.
                    shareterm.Add(new Term(typeof(Bibliography), "BibliographyId", new Term(typeof(ShareFolderXBibliography), "ShareFolderId", sf.ShareFolderId, MatchMode.Equals), MatchMode.Contains), true);
                }
                ct.Add(shareterm);
            }
            else
                ct.Add(new Term(typeof(Bibliography), "BibliographyId", new Term(typeof(ShareFolderXBibliography), "ShareFolderId", shares[0].ShareFolderId, MatchMode.Equals), MatchMode.Contains));

            // Results are ordered by Title ascending, as in the single-folder search.
            so.Add(new SortField(typeof(Bibliography), "Title", SortDirection.Ascending));
            return bibliographyDAL.SelectItemSetByQueryTerms(ct, so);
        }


        /// <summary>
        /// 根据输入关键词检索满足条件的文献记录（检索获得满足检索条件的文献记录在客户端实现）
        /// 检索的结果集只有作者固定： 3
        ///                            关键词：1
        ///                            文献标题： 文献摘要： 2
        /// </summary>
        /// <param name="keyword">关键词</param>
        /// <param name="BSearchFields">检索字段</param>
        /// <param name="BType">文献类型</param>
        /// <param name="list">待检索的结果集</param>
        /// <param name="list">返回的结果集</param>
        /// <returns></returns>
        public List<Bibliography> SearchResult(string keyword, String[] BSearchFields, String[] BType, List<Bibliography> list)
        {
            // Matches collect here once per matching field, so one bibliography can appear several
            // times before the duplicate pass below.
            List<Bibliography> bibliographylist = new List<Bibliography>();
            foreach (Bibliography bib in list)
            {
                // Null entries and those marked ItemDeleted.Deleted are skipped; a null list
                // argument throws at the foreach.
                if (((bib != null) && (bib.Deleted != ItemDeleted.Deleted)))
                {
                    // Each field is tested on its own with a case-insensitive substring test done
                    // by lowering both sides. An empty keyword makes IndexOf return 0, so every
                    // non-empty field of a matching type passes; a null keyword throws once a
                    // comparison is reached.
                    for (int i = 0; i != BSearchFields.Length; i++)
                    {
                        switch (BSearchFields[i])
                        {
                            case "Authors":
                                if (bib.Authors == null)
                                    break;
                                foreach (Author au in bib.Authors)
                                {
                                    // The type check runs inside each field test, so a
                                    // bibliography whose Type is not in BType is never added,
                                    // whichever field matches.
                                    if (((au != null) && (au.FullName != null) && (au.FullName.ToLower().IndexOf(keyword.ToLower()) != -1)) && CheckBibliographyType(BType, bib))
                                    {
                                        bibliographylist.Add(bib);
                                        // Leaving the author loop after the first hit adds the
                                        // bibliography at most once for the Authors field.
                                        break;
                                    }
                                }
                                break;
                            case "Title":
                                if (((bib.Title != null) && (string.IsNullOrEmpty(bib.Title) == false) && (bib.Title.ToLower().IndexOf(keyword.ToLower()) != -1)) && (CheckBibliographyType(BType, bib) == true))
                                {
                                    bibliographylist.Add(bib);
                                }
                                break;
                            case "Keywords":
                                if (bib.Keywords == null)
                                    break;
                                foreach (String kw in bib.Keywords)
                                {
                                    // Keywords here are the strings held on the bibliography
                                    // itself, not the KeywordBLL lookup used by the database
                                    // searches.
                                    if (((string.IsNullOrEmpty(kw) == false) && (kw.ToLower().IndexOf(keyword.ToLower()) != -1)) && CheckBibliographyType(BType, bib))
                                    {
                                        bibliographylist.Add(bib);
                                        break;
                                    }
                                }

                                break;
                            case "Abstract":
                                // Abstract, like Title, matches only when non-empty and containing
                                // the keyword.
                                if (((string.IsNullOrEmpty(bib.Abstract) == false) && (bib.Abstract.ToLower().IndexOf(keyword.ToLower()) != -1)) && CheckBibliographyType(BType, bib))
                                {
                                    bibliographylist.Add(bib);
                                }
                                break;
                        }

                    }
                }
            }

            //删除集合中重复的bibliography记录
            List<Bibliography> bibliographylistall = new List<Bibliography>();
            // Duplicates are removed with List.Contains, keeping first-seen order. Example:
            // keyword "net" with fields Title and Abstract, and a bibliography matching in both,
            // is added twice above and kept once here.
            foreach (Bibliography bibl in bibliographylist)
            {
                if (!bibliographylistall.Contains(bibl))
                {
                    bibliographylistall.Add(bibl);
                }
            }
            return bibliographylistall;
        }
        #endregion

        #region 获得指定的文献类型的所有文献列表
        /// <summary>
        /// 获得所有的赞文献列表
        /// </summary>
        /// <returns></returns>
        public List<Bibliography> GetBibliographiesByStar()
        {
            // 1. 创建查询条件对象
            QueryTerms query = new QueryTerms(new Term(typeof(Ixririo.EvleVo.Model.Bibliography), "Star", 0, MatchMode.Greater));
            // Stars must be greater than 0, and the item must be undeleted with Reserve 0.
            query.Add(new Term(typeof(Ixririo.EvleVo.Model.Bibliography), "Deleted", ItemDeleted.None, MatchMode.Equals));
            query.Add(new Term(typeof(Bibliography), "Reserve", 0, MatchMode.Equals));
            // The user group holds two alternatives, the current user's id and Guid.Empty, the
            // second added with the flag true; UserContext.Current must be set before this runs.
            QueryTerms userIdFilter = new QueryTerms(new Term(typeof(Bibliography), "UserId", UserContext.Current.UserId, MatchMode.Equals));
            userIdFilter.Add(new Term(typeof(Bibliography), "UserId", Guid.Empty, MatchMode.Equals), true);
            query.Add(userIdFilter);

            // 2. 创建用于排序的SortOrder对象
            SortOrder sort = new SortOrder(new SortField(typeof(Bibliography), "DateCreated", SortDirection.Descending));

            // 3. 调用DAL方法，进行查询
            return bibliographyDAL.SelectItemSetByQueryTerms(query, sort);
        }
        /// <summary>
        /// 获得精文献列表
        /// </summary>
        /// <returns></returns>
        public List<Bibliography> GetBibliographiesByNicety()
        {
            // 1. 创建查询条件对象
            QueryTerms query = new QueryTerms(new Term(typeof(Ixririo.EvleVo.Model.Bibliography), "Deleted", ItemDeleted.None, MatchMode.Equals));
            query.Add(new Term(typeof(Bibliography), "Reserve", 0, MatchMode.Equals));
            // Integerity must equal 11 or 12; the two terms form their own group so they combine
            // as one condition beside the status and user filters.
            QueryTerms Integerities = new QueryTerms(new Term(typeof(Ixririo.EvleVo.Model.Bibliography), "Integerity", 11, MatchMode.Equals));
            Integerities.Add(new Term(typeof(Ixririo.EvleVo.Model.Bibliography), "Integerity", 12, MatchMode.Equals), true);
            QueryTerms userIdFilter = new QueryTerms(new Term(typeof(Bibliography), "UserId", UserContext.Current.UserId, MatchMode.Equals));
            userIdFilter.Add(new Term(typeof(Bibliography), "UserId", Guid.Empty, MatchMode.Equals), true);

            query.Add(Integerities);
            query.Add(userIdFilter);

            // 2. 创建用于排序的SortOrder对象
            SortOrder sort = new SortOrder(new SortField(typeof(Bibliography), "DateCreated", SortDirection.Descending));

            // 3. 调用DAL方法，进行查询
            return bibliographyDAL.SelectItemSetByQueryTerms(query, sort);
        }
        /// <summary>
        /// 获得新加入的文献列表
        /// </summary>
        /// <returns></returns>
        public List<Bibliography> GetBibliographiesByNew()
        {
            // 1. 创建查询条件对象
            QueryTerms query = new QueryTerms(new Term(typeof(Ixririo.EvleVo.Model.Bibliography), "Deleted", ItemDeleted.None, MatchMode.Equals));
            query.Add(new Term(typeof(Bibliography), "Reserve", 0, MatchMode.Equals));
            // The cutoff from DataFormat.ConvertTime() is sent as text in yyyy-MM-dd HH:mm:ss
            // form, fixed width with the largest unit first, so text order follows time order.
            query.Add(new Term(typeof(Bibliography), "DateCreated", DataFormat.ConvertTime().ToString("yyyy-MM-dd HH:mm:ss"), MatchMode.Greater));
            QueryTerms userIdFilter = new QueryTerms(new Term(typeof(Bibliography), "UserId", UserContext.Current.UserId, MatchMode.Equals));
            userIdFilter.Add(new Term(typeof(Bibliography), "UserId", Guid.Empty, MatchMode.Equals), true);
            query.Add(userIdFilter);

            // 2. 创建用于排序的SortOrder对象
            SortOrder sort = new SortOrder(new SortField(typeof(Bibliography), "DateCreated", SortDirection.Descending));

            // 3. 调用DAL方法，进行查询
            return bibliographyDAL.SelectItemSetByQueryTerms(query, sort);
        }
        #endregion
        /// <summary>
        /// 检查bibliography的类型是否满足检索条件要求
        /// </summary>
        /// <param name="type"></param>
        /// <param name="bibliography"></param>
        /// <returns></returns>
        public bool CheckBibliographyType(String[] BType, Bibliography bibliography)
        {
            // Compares each requested type with bibliography.Type.ToString() by exact,
            // case-sensitive string equality and returns on the first hit; an empty BType array
            // gives false, so SearchResult then matches nothing.
            for (int i = 0; i != BType.Length; i++)
            {

                if (BType[i] == bibliography.Type.ToString())
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 计算回收站文献的总个数
        /// </summary>
        /// <returns></returns>
        public int GetBibliographiesCount()
        {
            // 1. 创建用于回收站查询的查询条件对象
            QueryTerms query = new QueryTerms(new Term(typeof(Bibliography), "Deleted", ItemDeleted.None, MatchMode.Greater));
            // Counts rows whose Deleted value is greater than ItemDeleted.None with Reserve 0; the
            // whole result list is loaded and its Count taken, with an empty SortOrder since order
            // does not matter.
            query.Add(new Term(typeof(Bibliography), "Reserve", 0, MatchMode.Equals));
            // 2. 执行查询，返回回收站文献的总个数
            return bibliographyDAL.SelectItemSetByQueryTerms(query, new SortOrder()).Count;
        }

    }
}
