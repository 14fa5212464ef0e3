/*
 * Builds query-term trees for bibliography records, runs them through bibliographyDAL, and tallies
 * property values over a list of records. Each keyword search follows the same steps: a group of
 * Type terms, then a group of field terms derived from the keyword, then Deleted and Reserve
 * filters, then a scope (no scope, one folder, a folder and its children, or the share rows),
 * sorted by Title ascending. If no field term could be built, a search returns an empty list
 * without calling the DAL. Stat reads a named property through reflection and asks authorBLL and
 * keywordBLL for author and keyword values. It then counts each distinct string and turns each
 * count into a percentage of the source size.
 */
namespace EvleVo.KMS.Clients.Business
{
    using Bibliography = EvleVo.KMS.Clients.Model.Bibliography;
    using System;
    using System.Collections.Generic;

    using EvleVo.KMS.Clients.Model;
    using Ixririo.EvleVo.Model;
    using System.Reflection;

    public partial class BibliographyBLL
    {
        /// <summary>
        /// Scope for one folder: a record matches when its BibliographyId is among those the
        /// BibliographyXFolder term selects for folderId, it has no Deleted flag and its Reserve is
        /// 0.
        /// </summary>
        static QueryTerms GetQueryOnSearchBibliographies(Guid folderId)
        {
            // The inner Term is passed as the value of the outer one with MatchMode.In, so the id
            // is compared with the set the inner term selects, not with folderId itself.
            QueryTerms queryOnFolderId = new QueryTerms(new Term(typeof(Bibliography), "BibliographyId",
                new Term(typeof(BibliographyXFolder), "FolderId", folderId, MatchMode.Equals), MatchMode.In)); ;

            // These two filters are added after the folder term, so all three terms apply to the
            // same query.
            queryOnFolderId.Add(new Term(typeof(Bibliography), "Deleted", ItemDeleted.None, MatchMode.Equals));
            queryOnFolderId.Add(new Term(typeof(Bibliography), "Reserve", 0, MatchMode.Equals));

            return queryOnFolderId;
        }
		
        /// <summary>
        /// Static entry point: builds the folder query from GetQueryOnSearchBibliographies and
        /// gives the caller's handler to the DAL together with the query.
        /// </summary>
        public static List<Bibliography> SearchBibliographiesByFolderID(Guid folderID, SearchedItemHandler OnSearchedItem)
        {
            // Newest records come first, since DateCreated is sorted descending.
            SortOrder sortOrder = new SortOrder(new SortField(typeof(Bibliography), "DateCreated", SortDirection.Descending));
			return bibliographyDAL.SelectItemSetByQueryTerms(GetQueryOnSearchBibliographies(folderID), sortOrder, OnSearchedItem);
        }
        /// <summary>
        /// Handler shaped to match SearchedItemHandler. It casts the value with as, so a value that
        /// is not a Bibliography reaches LoadExtraData as null.
        /// </summary>
        public void OnSearchedItem(object value)
        {
            Bibliography bibliography = value as Bibliography;
            // The variable passed by ref is a local copy of the reference. If LoadExtraData
            // assigns a new object to it, the caller's value is not replaced.
            LoadExtraData(ref bibliography);
        }

        /// <summary>
        /// 参考文献统计
        /// </summary>
        /// <param name="source">文献源</param>
        /// <param name="property">文献属性名称</param>
        public List<FolderStat> Stat(List<Bibliography> source, string property)
        {
            // One pass over source fills a dictionary from display string to count. A second pass
            // turns each entry into a FolderStat with a count and a percentage string. A null or
            // empty source leaves the dictionary empty, so the result is an empty list.
            List<FolderStat> stats = new List<FolderStat>();
            FolderStat folderStat;
            Type typeTemp;
            int sourceCount = 0;
            // Key is the final display string after trimming and yes/no mapping. A null property
            // value in the default case stays string.Empty, so such items are counted under the
            // empty key.
            Dictionary<string, int> bibliographyStat = new Dictionary<string, int>();

            if (source != null)
            {
                // The percentage divisor is the full list size. Null items and items without the
                // property still count here, so the percentages can add up to less than 100.
                sourceCount = source.Count;

                foreach (Bibliography item in source)
                {
                    if (item == null)
                    {
                        continue;
                    }

                    typeTemp = item.GetType();
                    // Type.GetProperty(string) matches the name case-sensitively among public
                    // properties. A name that does not match gives null, and the item is skipped.
                    PropertyInfo propertyInfo = typeTemp.GetProperty(property);

                    if (propertyInfo == null)
                    {
                        continue;
                    }

                    // 获取属性值
                    string propertyValue = string.Empty;
                    // The name found equals the property argument, because the lookup is exact.
                    // Each of the three named cases builds a comma-joined string from a lookup
                    // instead of reading the property.
                    switch (propertyInfo.Name)//针对一些特殊字段的特殊统计
                    {
                        // All author names of one record become one key. With authors A and B, the
                        // key is "A,B" after trimming, so each distinct combination is counted,
                        // not each author.
                        case "Authors":
                            {
                                //作者
                                var authors = authorBLL.GetAuthorsByBibliographyId(item.BibliographyId);
                                foreach (var model in authors)
                                {
                                    // Authors that are null or have no FullName add nothing. A
                                    // record whose authors all lack names ends up under the empty
                                    // key.
                                    if (model!=null && (!string.IsNullOrEmpty(model.FullName)))//有作者显示，没有为空
                                    {
                                    propertyValue += model.FullName + ",";
                                    }
                                }
                                break;
                            }
                        case "Keywords":
                            {
                                //关键字
                                var keywords= keywordBLL.GetKeywordsByBibliographyId(item.BibliographyId, KeywordLanguageType.Native);
                                // Only native-language keywords with a non-empty Name are joined,
                                // in the order the lookup returns them.
                                foreach (var model in keywords)
                                {
                                    if (!string.IsNullOrEmpty(model.Name))
                                    {
                                        propertyValue += model.Name + ",";
                                    }
                                }
                                break;
                            }
                        // Same joining as Keywords, but for the foreign-language keyword set.
                        case "ForeignKeywords":
                            {
                                //外文关键字
                                var Fkeywords = keywordBLL.GetKeywordsByBibliographyId(item.BibliographyId, KeywordLanguageType.Foreign);
                                 foreach (var model in Fkeywords)
                                {
                                      if (!string.IsNullOrEmpty(model.Name))//有外文关键字显示，没有为空
                                      {
                                     propertyValue += model.Name + ",";
                                      }
                                }
                                break;
                            }
                        // Every other property uses its ToString value. A bool gives "True" or
                        // "False", which the checks below then map.
                        default:
                            {
                                //通用的
                                object value = propertyInfo.GetValue(item, null);
                                if (value != null)
                                {
                                    propertyValue = value.ToString();
                                }
                                break;
                            }
                    }


                    //去除字符串尾部逗号
                    if (propertyValue.EndsWith(","))
	                    {
                            // TrimEnd removes every trailing comma, so "a,b," becomes "a,b".
                            propertyValue = propertyValue.TrimEnd(',');
	                    }  


                    //布尔类型
                    if (propertyValue.ToLower() == "false")
                    {
                        // The check is case-insensitive, so "False" from bool.ToString matches.
                        // Any property value spelled that way, string or bool, gets the same
                        // display value.
                        propertyValue = "否";
                    }
                    else if (propertyValue.ToLower() == "true")
                    {
                        propertyValue = "是";
                    }

                    // The first occurrence of a string adds it with 1. Later occurrences raise the
                    // count by one, since the inner self-assignment on the next line leaves the
                    // value unchanged.
                    if (bibliographyStat.ContainsKey(propertyValue))
                    {
                        bibliographyStat[propertyValue] =
                         (bibliographyStat[propertyValue] = bibliographyStat[propertyValue]) + 1;
                    }
                    else
                    {
                        bibliographyStat.Add(propertyValue, 1);
                    }
                }
            }

            // Keys are copied out before the loop. The output order follows the dictionary's key
            // enumeration, not the order of the source list.
            string[] statKeys = new string[bibliographyStat.Keys.Count];
            bibliographyStat.Keys.CopyTo(statKeys, 0);

            foreach (string name in statKeys)
            {
                folderStat = new FolderStat();
                folderStat.Count = bibliographyStat[name];
                String name2 = name;
                // Only the displayed text changes for Type. Counting has already used the raw
                // stored value.
                if (property == "Type")
                {
                    name2 = GetDisplayName(name);
                }
                folderStat.SearchValue = name2;

                // Percent as a double string, truncated rather than rounded to two decimals. For 1
                // of 3: "33.3333333333333", the dot is at index 2, so pos is 5 and Remove(5) gives
                // "33.33". For 1 of 2: "50" has no dot, IndexOf gives -1, and the string is kept.
                string count = ((double)folderStat.Count / sourceCount * 100).ToString();
                int pos = count.IndexOf('.') + 3;
                // The dot test relies on ToString using the current culture. If that culture
                // writes another decimal separator, the full digit string is kept.
                if (count.Contains(".") && count.Length > pos)
                {
                    count = count.Remove(pos);
                }

                folderStat.Percentum = count + "%";
                stats.Add(folderStat);
            }

            return stats;
        }

        /// <summary>
        /// Builds a query from column sort choices, optionally limited to one folder. It returns
        /// null, not an empty list, when no sort choices are given.
        /// </summary>
        public List<Bibliography> SearchBySortField(Dictionary<PropertyInfo, System.Windows.Forms.SortOrder> DicsortOrder, Guid folderId)
        {
            if (DicsortOrder == null || DicsortOrder.Count <= 0)
                return null;

            QueryTerms qt = new QueryTerms();
            // Guid.Empty means no folder scope. Only the Reserve filter then applies.
            if (folderId != Guid.Empty)
            {
                qt.Add(new Term(typeof(Bibliography), "BibliographyId",
                    new Term(typeof(BibliographyXFolder), "FolderId", folderId, MatchMode.Equals), MatchMode.In));
            }
            
            //不是文献集文献也要显示出来
            qt.Add(new Term(typeof(Bibliography), "Reserve", 0, MatchMode.Equals));

            SortOrder so = new SortOrder();
            foreach (var item in DicsortOrder)
            {
                // The property name is used directly as the sort field name on Bibliography.
                string key = item.Key.Name;

                // Keywords and Authors get no sort field, so choosing only these columns gives an
                // empty SortOrder.
                if (key == "Keywords" ||key == "Authors")
                {
                    continue;
                }
                
                // Sort fields are added in the dictionary's enumeration order, which sets their
                // priority. None and any other value add nothing.
                switch (item.Value)
                {
                    case System.Windows.Forms.SortOrder.Ascending:
                        so.Add(new SortField(typeof(Bibliography), key, SortDirection.Ascending));
                        break;
                    case System.Windows.Forms.SortOrder.Descending:
                        so.Add(new SortField(typeof(Bibliography), key, SortDirection.Descending));
                        break;
                    case System.Windows.Forms.SortOrder.None:
                        break;
                    default:
                        break;
                }
            }
            return bibliographyDAL.SelectItemSetByQueryTerms(qt, so);
        }

        /// <summary>
        /// 查询全部文献文献集
        /// </summary>
        /// <param name="type">文献类型</param>
        /// <param name="searchFields">查询字段</param>
        /// <param name="keyword">关键词</param>
        public List<Bibliography> SearchByTermInAll(string[] type, string[] searchFields, string keyword)
        {
            // Search over all records. The type group, then the field group, then the Deleted and
            // Reserve terms are added to queryterms in this order.
            QueryTerms queryterms = new QueryTerms();
            //文献类型
            QueryTerms typeQT = new QueryTerms();
            // Empty or null type names are skipped. If every entry is skipped, typeQT is still
            // added, with no terms in it.
            foreach (string item in type)
            {
                if (string.IsNullOrEmpty(item))
                {
                    continue;
                }
                // Each type term is added with the second argument true, as are the field terms
                // below.
                typeQT.Add(new Term(typeof(Bibliography), "Type", item,
                    MatchMode.Equals), true);
            }

            queryterms.Add(typeQT);
            //查询条件
            QueryTerms researchtypeQT = new QueryTerms();
            //查询字段
            foreach (string item in searchFields)
            {
                switch (item)
                {
                    // Author matches are turned into a list of record ids. When no author matches,
                    // continue moves on to the next search field and adds no term.
                    case "Authors":
                        AuthorBLL at = new AuthorBLL();
                        List<Ixririo.EvleVo.Model.Author> models = at.GetAuthorsByFullName(keyword);
                        if (models == null || models.Count <= 0)
                        {
                            continue;
                        }
                        else
                        {
                            // Author rows whose BibliographyId is Guid.Empty are left out. If all
                            // of them are, an In term with an empty list is still added.
                            List<Guid> gardBibliography = new List<Guid>();
                            for (int i = 0; i < models.Count; i++)
                            {
                                if (Guid.Empty != models[i].BibliographyId)
                                {
                                    gardBibliography.Add(models[i].BibliographyId);
                                }
                            }
                            researchtypeQT.Add(new Term(typeof(Bibliography), "BibliographyId",
                                gardBibliography, MatchMode.In), true);
                        }
                        break;
                    case "Title":
                        researchtypeQT.Add(new Term(typeof(Bibliography), "Title", keyword,
                            MatchMode.Contains), true);
                        break;
                    // One In term per matched keyword, each matching records linked to that
                    // keyword through BibliographyXKeyword.
                    case "Keywords":
                        KeywordBLL kb = new KeywordBLL();
                        List<Keyword> kmodels = kb.GetKeywordByNameContains(keyword);
                        if (kmodels != null && kmodels.Count > 0)
                        {
                            foreach (Keyword key in kmodels)
                            {
                                researchtypeQT.Add(new Term(typeof(Bibliography), "BibliographyId",
                                        new Term(typeof(BibliographyXKeyword), "KeywordId", key.KeywordId, MatchMode.Equals),
                                        MatchMode.In), true);
                            }
                        }
                        else
                        {
                            // Without a keyword match a term is still added, so the group is never
                            // empty for Keywords and the early return below does not fire.
                            researchtypeQT.Add(new Term(typeof(Bibliography), "BibliographyId",
                                 Guid.Empty, MatchMode.Equals), true);
                        }
                        break;
                    case "Abstract":
                        researchtypeQT.Add(new Term(typeof(Bibliography), "Abstract", keyword,
                            MatchMode.Contains), true);
                        break;
                    // Field names other than these four are ignored.
                    default:
                        break;
                }
            }
            // Only the Authors case can leave the group empty. For example, searchFields of
            // {"Authors"} with no author match, or only unknown names, return an empty list
            // without a query.
            if (researchtypeQT.Count > 0)
            {
                queryterms.Add(researchtypeQT);
            }
            else
            {
                return new List<Bibliography>();
            }

            

            queryterms.Add(new Term(typeof(Bibliography), "Deleted", ItemDeleted.None, MatchMode.Equals));
            queryterms.Add(new Term(typeof(Bibliography), "Reserve", 0, MatchMode.Equals));

            SortOrder sortOrder = new SortOrder();
            // Results are ordered by Title, ascending.
            sortOrder.Add(new SortField(typeof(Bibliography), "Title", SortDirection.Ascending));
            return bibliographyDAL.SelectItemSetByQueryTerms(queryterms, sortOrder);
        }
        /// <summary>
        /// 查询当前文件夹中的文献
        /// </summary>
        /// <param name="type">文献类型</param>
        /// <param name="searchFields">查询字段</param>
        /// <param name="keyword">关键词</param>
        public List<Bibliography> SearchTermInCurrentFolder(string[] type, string[] searchFields, string keyword, Guid folderid)
        {
            // Same query as SearchByTermInAll, plus a scope term for one folder through
            // BibliographyXFolder.
            QueryTerms queryterms = new QueryTerms();
            //文献类型
            QueryTerms typeQT = new QueryTerms();
            foreach (string item in type)
            {
                if (string.IsNullOrEmpty(item))
                {
                    continue;
                }
                typeQT.Add(new Term(typeof(Bibliography), "Type", item,
                    MatchMode.Equals), true);
            }

            queryterms.Add(typeQT);
            //查询条件
            QueryTerms researchtypeQT = new QueryTerms();
            //查询字段
            foreach (string item in searchFields)
            {
                switch (item)
                {
                    case "Authors":
                        AuthorBLL at = new AuthorBLL();
                        List<Ixririo.EvleVo.Model.Author> models = at.GetAuthorsByFullName(keyword);
                        if (models == null || models.Count <= 0)
                        {
                            continue;
                        }
                        else
                        {
                            // Unlike SearchByTermInAll, every author's BibliographyId is copied,
                            // including Guid.Empty values, into an array sized to the match count.
                            Guid[] gardBibliography = new Guid[models.Count];
                            for (int i = 0; i < models.Count; i++)
                            {
                                gardBibliography[i] = models[i].BibliographyId;
                            }
                            researchtypeQT.Add(new Term(typeof(Bibliography), "BibliographyId",
                                gardBibliography, MatchMode.In), true);
                        }
                        break;
                    case "Title":
                        researchtypeQT.Add(new Term(typeof(Bibliography), "Title", keyword,
                            MatchMode.Contains), true);
                        break;
                    case "Keywords":
                        KeywordBLL kb = new KeywordBLL();
                        List<Keyword> kmodels = kb.GetKeywordByNameContains(keyword);
                        if (kmodels != null && kmodels.Count > 0)
                        {
                            foreach (Keyword key in kmodels)
                            {
                                researchtypeQT.Add(new Term(typeof(Bibliography), "BibliographyId",
                                        new Term(typeof(BibliographyXKeyword), "KeywordId", key.KeywordId, MatchMode.Equals),
                                        MatchMode.In), true);
                            }
                        }
                        else
                        {
                            // Keeps the field group non-empty when no keyword matches, as in the
                            // other searches.
                            researchtypeQT.Add(new Term(typeof(Bibliography), "BibliographyId",
                                 Guid.Empty, MatchMode.Equals), true);
                        }
                        break;
                    case "Abstract":
                        researchtypeQT.Add(new Term(typeof(Bibliography), "Abstract", keyword,
                            MatchMode.Contains), true);
                        break;
                    default:
                        break;
                }
            }
            // Returns an empty list when no field term was built, before the folder scope is
            // added.
            if (researchtypeQT.Count > 0)
            {
                queryterms.Add(researchtypeQT);
            }
            else
            {
                return new List<Bibliography>();
            }
           
            // The folder term is added last, after the Deleted and Reserve filters.
            queryterms.Add(new Term(typeof(Bibliography), "Deleted", ItemDeleted.None, MatchMode.Equals));
            queryterms.Add(new Term(typeof(Bibliography), "Reserve", 0, MatchMode.Equals));
            //查询当前文件夹下的参考文献
            queryterms.Add(new Term(typeof(Bibliography), "BibliographyId",new Term(typeof(BibliographyXFolder), "FolderId", folderid, MatchMode.Equals), MatchMode.In));

            SortOrder sortOrder = new SortOrder();
            sortOrder.Add(new SortField(typeof(Bibliography), "Title", SortDirection.Ascending));
            return bibliographyDAL.SelectItemSetByQueryTerms(queryterms, sortOrder);

        }
        /// <summary>
        /// 查询当前文件夹及其子文件夹中的文献
        /// </summary>
        /// <param name="type">文献类型</param>
        /// <param name="searchFields">查询字段</param>
        /// <param name="keyword">关键词</param>
        public List<Bibliography> SearchByTermInCurrentFolderChildren(string[] type, string[] searchFields, string keyword, Folder folder)
        {
            // Same query as the other searches, scoped to folder and every folder that GetChildren
            // adds below it. A null folder throws at folder.FolderId.
            QueryTerms queryterms = new QueryTerms();
            //文献类型
            QueryTerms typeQT = new QueryTerms();
            foreach (string item in type)
            {
                if (string.IsNullOrEmpty(item))
                {
                    continue;
                }
                typeQT.Add(new Term(typeof(Bibliography), "Type", item,
                    MatchMode.Equals), true);
            }

            queryterms.Add(typeQT);
            //查询条件
            QueryTerms researchtypeQT = new QueryTerms();
            //查询字段
            foreach (string item in searchFields)
            {
                switch (item)
                {
                    case "Authors":
                        AuthorBLL at = new AuthorBLL();
                        List<Ixririo.EvleVo.Model.Author> models = at.GetAuthorsByFullName(keyword);
                        if (models == null || models.Count <= 0)
                        {
                            continue;
                        }
                        else
                        {
                            // Guid.Empty ids are kept, as in SearchTermInCurrentFolder.
                            Guid[] gardBibliography = new Guid[models.Count];
                            for (int i = 0; i < models.Count; i++)
                            {
                                gardBibliography[i] = models[i].BibliographyId;
                            }
                            researchtypeQT.Add(new Term(typeof(Bibliography), "BibliographyId",
                                gardBibliography, MatchMode.In), true);
                        }
                        break;
                    case "Title":
                        researchtypeQT.Add(new Term(typeof(Bibliography), "Title", keyword,
                            MatchMode.Contains), true);
                        break;
                    case "Keywords":
                        KeywordBLL kb = new KeywordBLL();
                        List<Keyword> kmodels = kb.GetKeywordByNameContains(keyword);
                        if (kmodels != null && kmodels.Count > 0)
                        {
                            foreach (Keyword key in kmodels)
                            {
                                researchtypeQT.Add(new Term(typeof(Bibliography), "BibliographyId",
                                        new Term(typeof(BibliographyXKeyword), "KeywordId", key.KeywordId, MatchMode.Equals),
                                        MatchMode.In), true);
                            }
                        }
                        else
                        {
                            // Keeps the field group non-empty when no keyword matches.
                            researchtypeQT.Add(new Term(typeof(Bibliography), "BibliographyId",
                                 Guid.Empty, MatchMode.Equals), true);
                        }
                        break;
                    case "Abstract":
                        researchtypeQT.Add(new Term(typeof(Bibliography), "Abstract", keyword,
                            MatchMode.Contains), true);
                        break;
                    default:
                        break;
                }
            }
            // The early return comes before the folder list is read, so no folder lookup happens
            // for an empty field group.
            if (researchtypeQT.Count > 0)
            {
                queryterms.Add(researchtypeQT);
            }
            else
            {
                return new List<Bibliography>();
            }

            
            queryterms.Add(new Term(typeof(Bibliography), "Deleted", ItemDeleted.None, MatchMode.Equals));
            queryterms.Add(new Term(typeof(Bibliography), "Reserve", 0, MatchMode.Equals));
            // GetChildren appends to the list it is given, so the starting folder stays at index
            // 0.
            FolderBLL fb = new FolderBLL();
            SortOrder sortOrder = new SortOrder();
            List<Folder> folders = new List<Folder>();
            folders.Add(folder);
            //获取查询文件夹与子文件夹
            fb.GetChildren(folder.FolderId, folders);//自动填充folders
            // More than one folder puts one folder term per folder into its own group, each added
            // with true. A single folder adds one plain term for folders[0], which is the folder
            // passed in.
            if (folders.Count > 1)
            {
                QueryTerms queryTermIncludeChildren = new QueryTerms();
                //查找就增加到queryTermIncludeChildren中
                foreach (Folder item in folders)
                {
                    // The true flag here matches how the type and field terms are grouped, as the
                    // existing note stresses.
                    queryTermIncludeChildren.Add(new Term(typeof(Bibliography), "BibliographyId",
                                new Term(typeof(BibliographyXFolder), "FolderId", item.FolderId, MatchMode.Equals), MatchMode.In), true);//注意true
                }
                queryterms.Add(queryTermIncludeChildren);
            }
            else
            {
                queryterms.Add(new Term(typeof(Bibliography), "BibliographyId",
                            new Term(typeof(BibliographyXFolder), "FolderId", folders[0].FolderId, MatchMode.Equals), MatchMode.In));
            }
            // The sort is added only after the scope, but it is applied together with the whole
            // query.
            sortOrder.Add(new SortField(typeof(Bibliography), "Title", SortDirection.Ascending));
            return bibliographyDAL.SelectItemSetByQueryTerms(queryterms, sortOrder);

        }
        /// <summary>
        /// 查询共享文件中的参考文献
        /// </summary>
        /// <param name="type">文献类型</param>
        /// <param name="searchFields">查询字段</param>
        /// <param name="keyword">关键词</param>
        public List<Bibliography> SearchByTermInAllShareBibliographies(string[] type, string[] searchFields, string keyword)
        {
            // Runs the same keyword query as SearchByTermInAll, then keeps only records whose id
            // appears in the ShareFolderXBibliography rows.
            QueryTerms queryterms = new QueryTerms();
            //文献类型
            QueryTerms typeQT = new QueryTerms();
            foreach (string item in type)
            {
                if (string.IsNullOrEmpty(item))
                {
                    continue;
                }
                typeQT.Add(new Term(typeof(Bibliography), "Type", item,
                    MatchMode.Equals), true);
            }

            queryterms.Add(typeQT);
            //查询条件
            QueryTerms researchtypeQT = new QueryTerms();
            //查询字段
            foreach (string item in searchFields)
            {
                switch (item)
                {
                    case "Authors":
                        AuthorBLL at = new AuthorBLL();
                        List<Ixririo.EvleVo.Model.Author> models = at.GetAuthorsByFullName(keyword);
                        if (models == null || models.Count <= 0)
                        {
                            continue;
                        }
                        else
                        {
                            // Guid.Empty ids are dropped, as in SearchByTermInAll.
                            List<Guid> gardBibliography = new List<Guid>();
                            for (int i = 0; i < models.Count; i++)
                            {
                                if (Guid.Empty != models[i].BibliographyId)
                                {
                                    gardBibliography.Add(models[i].BibliographyId);
                                }
                            }
                            researchtypeQT.Add(new Term(typeof(Bibliography), "BibliographyId",
                                gardBibliography, MatchMode.In), true);
                        }
                        break;
                    case "Title":
                        researchtypeQT.Add(new Term(typeof(Bibliography), "Title", keyword,
                            MatchMode.Contains), true);
                        break;
                    case "Keywords":
                        KeywordBLL kb = new KeywordBLL();
                        List<Keyword> kmodels = kb.GetKeywordByNameContains(keyword);
                        if (kmodels != null && kmodels.Count > 0)
                        {
                            foreach (Keyword key in kmodels)
                            {
                                researchtypeQT.Add(new Term(typeof(Bibliography), "BibliographyId",
                                        new Term(typeof(BibliographyXKeyword), "KeywordId", key.KeywordId, MatchMode.Equals),
                                        MatchMode.In), true);
                            }
                        }
                        else
                        {
                            // Keeps the field group non-empty when no keyword matches.
                            researchtypeQT.Add(new Term(typeof(Bibliography), "BibliographyId",
                                 Guid.Empty, MatchMode.Equals), true);
                        }
                        break;
                    case "Abstract":
                        researchtypeQT.Add(new Term(typeof(Bibliography), "Abstract", keyword,
                            MatchMode.Contains), true);
                        break;
                    default:
                        break;
                }
            }
            // Returns an empty list before either DAL call when no field term was built.
            if (researchtypeQT.Count > 0)
            {
                queryterms.Add(researchtypeQT);
            }
            else
            {
                return new List<Bibliography>();
            }

            
            queryterms.Add(new Term(typeof(Bibliography), "Deleted", ItemDeleted.None, MatchMode.Equals));
            queryterms.Add(new Term(typeof(Bibliography), "Reserve", 0, MatchMode.Equals));

            SortOrder sortOrder = new SortOrder();
            sortOrder.Add(new SortField(typeof(Bibliography), "Title", SortDirection.Ascending));
            QueryTerms queryShareBibliography = new QueryTerms();
            // Share rows are read with a QueryTerms and a SortOrder that have no terms, so no
            // filter from this search is passed on to them.
            List<ShareFolderXBibliography> shareBibliographyList = ShareFolderXBibliographyDAL.SelectItemSetByQueryTerms(queryShareBibliography, new SortOrder());
            // The filter below compares each result with the share rows in turn, so its cost grows
            // with both list sizes.
            List<Bibliography> bibliographyList = bibliographyDAL.SelectItemSetByQueryTerms(queryterms, sortOrder);
            List<Bibliography> list = new List<Bibliography>();
            // The result keeps the title order of the search. A reference is added once when any
            // share row carries its id, even when several rows carry the same id.
            foreach (Bibliography item in bibliographyList)
            {
                foreach (ShareFolderXBibliography sitem in shareBibliographyList)
                {
                    if (sitem.BibliographyId == item.BibliographyId)
                    {
                        list.Add(item);
                        break;
                    }
                }
            }
            // An empty list comes back when there are no share rows or no search results.
            return list;
        }
    }
}
