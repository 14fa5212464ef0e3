/*
 * Wraps data access for online database records and the link rows that tie them to fields. It
 * offers queries that list, filter and sort by rating, search count, favorite, language or field,
 * lookups by either of two ids, and create, update and delete operations that keep the link rows
 * in step. Every method goes through three static data-access objects shared by all instances,
 * building QueryTerms and SortOrder values and passing them to SelectItemSetByQueryTerms. Updates
 * and deletes remove link rows by first selecting the linked fields and then removing one id pair
 * per field. Only the Delete methods run inside a TransactionScope.
 */
using System;
using System.Collections.Generic;
using Ixririo.EvleVo.Model;
using System.Transactions;
using EvleVo.KMS.Clients.Configuration;
using EvleVo.KMS.Clients;
using EvleVo.KMS.Clients.Resources;
using EvleVo.KMS.Clients.Model;
using System.Text.RegularExpressions;
using OnlineDatabase = EvleVo.KMS.Clients.Model.OnlineDatabase;
using MetadataPattern = EvleVo.KMS.Clients.Model.MetadataPattern;
using UrlTemplatePattern = EvleVo.KMS.Clients.Model.UrlTemplatePattern;

namespace EvleVo.KMS.Clients.Business
{
    public class OnlineDatabaseBLL
    {
        /// <summary>
        /// Static initializers run once per type, so UserContext.Current.UserId is read the first
        /// time the class is touched, and every instance afterwards keeps using these same objects
        /// and that user id.
        /// </summary>
        static PhysicalData<OnlineDatabase> onlineDatabaseDAL = PhysicalData<OnlineDatabase>.GetInstance(UserContext.Current.UserId);
        static PhysicalData<Field> fieldDAL = PhysicalData<Field>.GetInstance(UserContext.Current.UserId);
        static RelationshipData<FieldXOnlineDatabase> fieldXOnlineDatabaseDAL = RelationshipData<FieldXOnlineDatabase>.GetInstance(UserContext.Current.UserId);

        /// <summary>
        /// Used only to list child fields in GetClientsOnlineDatabasesByFieldID.
        /// </summary>
        static FieldBLL fieldBll = new FieldBLL();

        /// <summary>
        /// 获取几乎全部的在线数据库。
        /// </summary>
        /// <returns>全部的在线数据库。</returns>

        public List<OnlineDatabase> GetOnlineDatabases()
        {
            // No filter term is added; results come back ordered by Rating, highest first.
            SortOrder sortOrder = new SortOrder(
               new SortField(typeof(OnlineDatabase), OnlineDatabase.FieldName.Rating, SortDirection.Descending));

            return onlineDatabaseDAL.SelectItemSetByQueryTerms(new QueryTerms(), sortOrder);
        }

        /// <summary>
        /// 获取常用的在线数据库。
        /// </summary>
        /// <returns>常用的在线数据库。</returns>
        public List<OnlineDatabase> GetUsedOnlineDatabases()
        {
            SortOrder sortOrder = new SortOrder(
         new SortField(typeof(OnlineDatabase), OnlineDatabase.FieldName.SearchTimes, SortDirection.Descending));

            // Two conditions are built: SearchTimes above zero and IsAlert equal to 1. The second
            // is added with the one-argument Add, not the Add(term, true) form used for the
            // language and child-field terms elsewhere.
            QueryTerms queryTerms = new QueryTerms(new Term(typeof(OnlineDatabase), OnlineDatabase.FieldName.SearchTimes, 0, MatchMode.Greater));
            queryTerms.Add(new Term(typeof(OnlineDatabase), OnlineDatabase.FieldName.IsAlert, 1, MatchMode.Equals));
            //取得常用的在线数据库
            return onlineDatabaseDAL.SelectItemSetByQueryTerms(queryTerms, sortOrder, null);
        }

        /// <summary>
        /// 获取全部常用在线数据库
        /// </summary>
        /// <returns></returns>
        public List<OnlineDatabase> GetUsedOnlineDatabasesAll()
        {
            SortOrder sortOrder = new SortOrder(
         new SortField(typeof(OnlineDatabase), OnlineDatabase.FieldName.SearchTimes, SortDirection.Descending));

            // This is GetUsedOnlineDatabases without the SearchTimes above zero condition, so rows
            // never searched are also returned, after those with higher counts.
            QueryTerms queryTerms = new QueryTerms(new Term(typeof(OnlineDatabase), OnlineDatabase.FieldName.IsAlert, 1, MatchMode.Equals));

            return onlineDatabaseDAL.SelectItemSetByQueryTerms(queryTerms, sortOrder, null);
        }

        /// <summary>
        /// 获取含有关联文件10个常用在线数据库列表
        /// </summary>
        /// <param name="onlineDatabaseId"></param>
        /// <returns></returns>
        public List<OnlineDatabase> GetUsedOnlineDatabasesTen(Guid onlineDatabaseId)
        {
            SortOrder sortOrder = new SortOrder(
                new SortField(typeof(OnlineDatabase), OnlineDatabase.FieldName.SearchTimes, SortDirection.Descending));

            QueryTerms queryTerms = new QueryTerms(new Term(typeof(OnlineDatabase), OnlineDatabase.FieldName.IsAlert, 1, MatchMode.Equals));
            //取得常用的在线数据库
            List<OnlineDatabase> resultSet = onlineDatabaseDAL.SelectItemSetByQueryTerms(queryTerms, sortOrder,null);

            // results ends up as either the fetched list itself or a new list of exactly ten.
            List<OnlineDatabase> results = new List<OnlineDatabase>();
            int max = 10;

            // With ten or fewer rows, the fetched list is returned as is and onlineDatabaseId
            // plays no part.
            if (resultSet.Count <= 10)
            {
                results = resultSet;
                return results;
            }

            // An empty Guid skips matching, so the result is simply the first ten rows by
            // SearchTimes.
            if (onlineDatabaseId != Guid.Empty)
            {
                foreach (OnlineDatabase onlineDatabase in resultSet)
                {
                    // Matching compares ResolversId, not OnlineDatabaseId, with the argument. Once
                    // ten matches are taken, further matches are skipped, though the loop still
                    // scans the whole list.
                    if (onlineDatabase.ResolversId == onlineDatabaseId && results.Count < max)
                    {
                        results.Add(onlineDatabase);
                    }
                }
            }

            // The matches come first and the top entries by SearchTimes fill the list up to max,
            // each once; for example, 15 frequent entries and one match give the match plus nine
            // others. The earlier check guarantees more than ten rows here, so the list fills
            // before indexing runs past the end.
            for (int i = 0; results.Count < max; i++)
            {
                // Contains skips rows already taken as matches; both lists hold the same objects
                // from resultSet.
                if (!results.Contains(resultSet[i]))
                {
                    results.Add(resultSet[i]);
                }
            }

            return results;
        }

        /// <summary>
        /// 获取含有关联文件10个常用在线数据库列表
        /// </summary>
        /// <param name="count"></param>
        /// <returns></returns>
        public List<OnlineDatabase> GetUsedOnlineDatabasesTen(out int count)
        {
            SortOrder sortOrder = new SortOrder(
                new SortField(typeof(OnlineDatabase), OnlineDatabase.FieldName.SearchTimes, SortDirection.Descending));

            QueryTerms queryTerms = new QueryTerms(new Term(typeof(OnlineDatabase), OnlineDatabase.FieldName.IsAlert, 1, MatchMode.Equals));
            //取得常用的在线数据库
            List<OnlineDatabase> resultSet = onlineDatabaseDAL.SelectItemSetByQueryTerms(queryTerms, sortOrder, null);
            // count receives the number of IsAlert rows before trimming, so callers can tell
            // whether more exist. For example, 23 rows give count 23 and a list of the first ten.
            count = resultSet.Count;
            List<OnlineDatabase> results = new List<OnlineDatabase>();
            int max = 10;

            if (resultSet.Count <= 10)
            {
                results = resultSet;
                return results;
            }

            // Only reached with at least eleven rows, so indexes 0 to 9 all exist.
            for (int i = 0; i < max; i++)
            {
                results.Add(resultSet[i]);
            }

            return results;
        }

        /// <summary>
        /// 获取全部收藏的在线数据库。
        /// </summary>
        /// <returns>全部收藏在线数据库。</returns>
        public List<OnlineDatabase> GetCollectOnlineDatabase()
        {
            // Filters on IsFavorite true and passes no sort order.
            QueryTerms queryTerms = new QueryTerms(new Term(typeof(OnlineDatabase), OnlineDatabase.FieldName.IsFavorite, true, MatchMode.Equals));
            return onlineDatabaseDAL.SelectItemSetByQueryTerms(queryTerms, null, null);
        }

        /// <summary>
        /// 更新检索次数、收藏是否、同步接可标识。
        /// </summary>
        /// <param name="oldItem"></param>
        public void UpdateSearchTimesAndCollect(object oldItem)
        {
            // Writes the whole object through UpdateId with a null first argument. This is the
            // same call AddFavorite and DeleteFavorite make after setting IsFavorite.
            onlineDatabaseDAL.UpdateId(null,oldItem);
        }

        /// <summary>
        /// 获取指定语言的在线数据库
        /// </summary>
        /// <param name="language"></param>
        /// <param name="includeInvariantCulture">获取能够适用所有语言的在线数据库</param>
        /// <returns></returns>
        public List<OnlineDatabase> GetOnlineDatabasesByLanguage(string language, bool includeInvariantCulture)
        {
            // Selects rows whose Language equals the argument. With includeInvariantCulture set,
            // terms for a null Language and an empty Language are added through Add(term, true).
            // Results are ordered by Rating, highest first.
            QueryTerms queryTerms = new QueryTerms(new Term(typeof(OnlineDatabase), OnlineDatabase.FieldName.Language, language, MatchMode.Equals));

            if (includeInvariantCulture)
            {
                queryTerms.Add(new Term(typeof(OnlineDatabase), OnlineDatabase.FieldName.Language, null, MatchMode.IsNull), true);
                queryTerms.Add(new Term(typeof(OnlineDatabase), OnlineDatabase.FieldName.Language, string.Empty, MatchMode.Equals), true);
            }

            SortOrder sortOrder = new SortOrder(
               new SortField(typeof(OnlineDatabase), OnlineDatabase.FieldName.Rating, SortDirection.Descending));

            return onlineDatabaseDAL.SelectItemSetByQueryTerms(queryTerms, sortOrder);
        }

        /// <summary>
        /// 根据ID获取具体用户在线数据库信息。
        /// </summary>
        /// <param name="NFonlineDatabaseId">在线数据库ID</param>
        /// <returns>在线数据库信息。</returns>
        public OnlineDatabase GetOnlineDatabase(Guid NFonlineDatabaseId)
        {
            OnlineDatabase onlineDatabase = null;

            // The argument is matched against NFOnlineDatabaseId rather than OnlineDatabaseId. The
            // first row is returned, or null when none match, and Delete(Guid, bool) finds its
            // target through this lookup.
            QueryTerms queryTerms = new QueryTerms(new Term(typeof(OnlineDatabase), OnlineDatabase.FieldName.NFOnlineDatabaseId, NFonlineDatabaseId, MatchMode.Equals));

            List<OnlineDatabase> onlineDatabases = onlineDatabaseDAL.SelectItemSetByQueryTerms(queryTerms, new SortOrder());

            if (onlineDatabases.Count > 0)
            {
                onlineDatabase = onlineDatabases[0];
            }

            return onlineDatabase;
        }

        /// <summary>
        /// Runs the same NFOnlineDatabaseId query as GetOnlineDatabase; the empty list created
        /// first is replaced by the query result.
        /// </summary>
        public OnlineDatabase GetOnlineDatabaseByNFId(Guid onlineDatabaseId)
        {
            OnlineDatabase onlineDatabase = null;

            QueryTerms queryTerms = new QueryTerms(new Term(typeof(OnlineDatabase), OnlineDatabase.FieldName.NFOnlineDatabaseId, onlineDatabaseId, MatchMode.Equals));

            List<OnlineDatabase> onlineDatabases = new List<OnlineDatabase>();

            onlineDatabases = onlineDatabaseDAL.SelectItemSetByQueryTerms(queryTerms, new SortOrder());
            if (onlineDatabases.Count > 0)
            {
                onlineDatabase = onlineDatabases[0];
            }

            return onlineDatabase;
        }

        /// <summary>
        /// Looks up by OnlineDatabaseId, the id that link rows and deletes use, and returns null
        /// when no row matches.
        /// </summary>
        public OnlineDatabase GetOnlineDatabaseById(Guid onlineDatabaseId)
        {
            OnlineDatabase onlineDatabase = null;

            QueryTerms queryTerms = new QueryTerms(new Term(typeof(OnlineDatabase), OnlineDatabase.FieldName.OnlineDatabaseId, onlineDatabaseId, MatchMode.Equals));

            List<OnlineDatabase> onlineDatabases = onlineDatabaseDAL.SelectItemSetByQueryTerms(queryTerms, new SortOrder());
            if (onlineDatabases.Count > 0)
            {
                onlineDatabase = onlineDatabases[0];
            }

            return onlineDatabase;
        }

        /// <summary>
        /// 创建在线数据库。
        /// </summary>
        /// <param name="example">创建在线数据库对象。</param>
        /// <param name="fields">在线数据库关联的领域列表。</param>
        public void Create(OnlineDatabase example, List<Field> fields)
        {

            if (example == null)
            {
                // The exception carries "OnlineDB" as its parameter name.
                throw new ArgumentNullException("OnlineDB");
            }
            FieldXOnlineDatabase fxo;

            // DateCreated and LastUpdate come from two separate DateTime.Now reads, so they can
            // differ slightly. IsSelf true is what lets the Delete methods remove this row later
            // without the override flag.
            example.DateCreated = DateTime.Now;
            example.LastUpdate = DateTime.Now;
            example.IsSelf = true;

            // Description must not be null, since Regex.Replace throws on null input, before
            // anything is stored.
            example.Description = RealDescription(example.Description);

            // The row is inserted before any link row, outside a transaction, so a failure in the
            // loop leaves the record with only the links added so far. fields must not be null.
            onlineDatabaseDAL.Insert(example);

            //保存领域文件关联
            foreach (Field field in fields)
            {
                fxo = new FieldXOnlineDatabase();
                fxo.FieldId = field.FieldId;
                fxo.OnlineDatabaseId = example.OnlineDatabaseId;

                fieldXOnlineDatabaseDAL.Add(fxo);
            }
        }

        /// <summary>
        /// Unlike the two-argument Create, only LastUpdate is set. DateCreated, IsSelf and
        /// Description are stored as given, and no link rows are written.
        /// </summary>
        public void Create(OnlineDatabase example)
        {

            if (example == null)
            {
                throw new ArgumentNullException("OnlineDB");
            }

            example.LastUpdate = DateTime.Now;
            onlineDatabaseDAL.Insert(example);
        }

        /// <summary>
        /// Collapses each run of carriage returns, line feeds and tabs into one
        /// Environment.NewLine. For example, "a\r\n\tb" becomes "a", NewLine, "b", and a single tab
        /// between two words also turns into a line break.
        /// </summary>
        private string RealDescription(string description)
        {
            description = Regex.Replace(description, @"[\r\n\t]+", Environment.NewLine);

            return description;
        }

        /// <summary>
        /// 创建系统数据库
        /// </summary>
        /// <param name="example"></param>
        /// <param name="fields"></param>
        public void CreateSystem(OnlineDatabase example, List<Field> fields)
        {

            if (example == null)
            {
                throw new ArgumentNullException("OnlineDB");
            }

            FieldXOnlineDatabase fxo;
            // Stores the record exactly as given, with no timestamps, no IsSelf change and no
            // description cleanup.
            onlineDatabaseDAL.Insert(example);

            //保存领域文件关联
            foreach (Field field in fields)
            {
                fxo = new FieldXOnlineDatabase();
                fxo.FieldId = field.FieldId;
                fxo.OnlineDatabaseId = example.OnlineDatabaseId;
                //查询是否已存在关联记录
                QueryTerms qts = new QueryTerms(new Term(typeof(FieldXOnlineDatabase), FieldXOnlineDatabase.FieldName.FieldId, field.FieldId, MatchMode.Equals));
                // Together with the FieldId term, this selects any link row for this exact pair.
                // Add runs only when none is found, so repeated calls or a field listed twice
                // still call Add once per pair.
                qts.Add(new Term(typeof(FieldXOnlineDatabase), FieldXOnlineDatabase.FieldName.OnlineDatabaseId, example.OnlineDatabaseId, MatchMode.Equals));
                //存在则不插入
                if (fieldXOnlineDatabaseDAL.SelectItemSetByQueryTerms(qts, new SortOrder()).Count == 0)
                {
                    fieldXOnlineDatabaseDAL.Add(fxo);
                }

            }

        }
        /// <summary>
        /// 更新在线数据库对象。
        /// </summary>
        /// <param name="example">更新在线数据库对象。</param>
        /// <param name="fields">在线数据库关联的领域列表。</param>
        public void Update(OnlineDatabase example, List<Field> fields)
        {

            //更新领域关联
            if (example == null)
            {
                throw new ArgumentNullException("example");
            }

            example.LastUpdate = DateTime.Now;

            // The row is written before links are touched, and the link replacement below runs
            // outside any transaction.
            onlineDatabaseDAL.UpdateByOldId(example);

            // Selects the fields whose FieldId appears in this database's link rows, giving the
            // current links so each can be removed by its id pair.
            QueryTerms queryTerms =
              new QueryTerms(
                  new Term(
                      typeof(Field),
                      Field.FieldName.FieldId,
                      new Term(
                          typeof(FieldXOnlineDatabase),
                          FieldXOnlineDatabase.FieldName.OnlineDatabaseId,
                          example.OnlineDatabaseId,
                          MatchMode.Equals),
                     MatchMode.In));

            List<Field> fieldSet = fieldDAL.SelectItemSetByQueryTerms(queryTerms, new SortOrder());

            foreach (Field field in fieldSet)
            {
                FieldXOnlineDatabase fxo = new FieldXOnlineDatabase();
                fxo.FieldId = field.FieldId;
                fxo.OnlineDatabaseId = example.OnlineDatabaseId;

                // Remove gets a new object carrying only FieldId and OnlineDatabaseId.
                fieldXOnlineDatabaseDAL.Remove(fxo);
            }
            FieldXOnlineDatabase fxon;
            //保存领域文件关联
            foreach (Field field in fields)
            {
                // All old links are removed before these are added, so the final set is the given
                // fields. There is no existence check, so a field listed twice reaches Add twice.
                // fields must not be null.
                fxon = new FieldXOnlineDatabase();
                fxon.FieldId = field.FieldId;
                fxon.OnlineDatabaseId = example.OnlineDatabaseId;

                fieldXOnlineDatabaseDAL.Add(fxon);
            }
        }

        /// <summary>
        /// 更新在线数据库对象。
        /// </summary>
        /// <param name="example">更新在线数据库对象。</param>
        public void Update(OnlineDatabase example)
        {
            //更新领域关联
            if (example == null)
            {
                throw new ArgumentNullException("example");
            }

            example.LastUpdate = DateTime.Now;

            // Updates the row only; links are left unchanged.
            onlineDatabaseDAL.UpdateByOldId(example);

        }

        /// <summary>
        /// 删除在线数据库对象。
        /// </summary>
        /// <param name="example">删除在线数据库对象。</param>
        public void Delete(List<OnlineDatabase> example)
        {
            if (example == null)
            {
                throw new ArgumentNullException("example");
            }

            // Complete is reached only if every item passes. A throw for any system entry (IsSelf
            // false) leaves the scope uncompleted, so work enlisted in it, including removals for
            // earlier items, is rolled back.
            using (TransactionScope scope = new TransactionScope())
            {
                QueryTerms queryTerms;

                foreach (OnlineDatabase onlineDatabase in example)
                {
                    if (onlineDatabase.IsSelf == false)
                    {
                        throw new NotSupportedException("不允许删除系统在线数据库。");
                    }

                    // Each entry's links are removed before the row itself, the same pattern
                    // Update uses.
                    queryTerms =
               new QueryTerms(
                   new Term(
                       typeof(Field),
                       Field.FieldName.FieldId,
                       new Term(
                           typeof(FieldXOnlineDatabase),
                           FieldXOnlineDatabase.FieldName.OnlineDatabaseId,
                           onlineDatabase.OnlineDatabaseId,
                           MatchMode.Equals),
                      MatchMode.In));

                    List<Field> fieldSet = fieldDAL.SelectItemSetByQueryTerms(queryTerms, new SortOrder());

                    foreach (Field field in fieldSet)
                    {
                        FieldXOnlineDatabase fxo = new FieldXOnlineDatabase();
                        fxo.FieldId = field.FieldId;
                        fxo.OnlineDatabaseId = onlineDatabase.OnlineDatabaseId;

                        fieldXOnlineDatabaseDAL.Remove(fxo);
                    }

                    onlineDatabaseDAL.Delete(onlineDatabase.OnlineDatabaseId);
                }

                scope.Complete();
            }
        }


        /// <summary>
        /// 删除在线数据库对象。
        /// </summary>
        /// <param name="example">删除在线数据库对象。</param>
        public void Delete(OnlineDatabase example)
        {
            if (example == null)
            {
                throw new ArgumentNullException("example");
            }

            using (TransactionScope scope = new TransactionScope())
            {
                // The IsSelf check sits inside the scope, so a throw disposes the scope without
                // Complete before anything is removed.
                if (example.IsSelf == false)
                {
                    throw new NotSupportedException("不允许删除系统在线数据库。");
                }

                QueryTerms queryTerms =
               new QueryTerms(
                   new Term(
                       typeof(Field),
                       Field.FieldName.FieldId,
                       new Term(
                           typeof(FieldXOnlineDatabase),
                           FieldXOnlineDatabase.FieldName.OnlineDatabaseId,
                           example.OnlineDatabaseId,
                           MatchMode.Equals),
                      MatchMode.In));

                List<Field> fieldSet = fieldDAL.SelectItemSetByQueryTerms(queryTerms, new SortOrder());

                foreach (Field field in fieldSet)
                {
                    FieldXOnlineDatabase fxo = new FieldXOnlineDatabase();
                    fxo.FieldId = field.FieldId;
                    fxo.OnlineDatabaseId = example.OnlineDatabaseId;

                    fieldXOnlineDatabaseDAL.Remove(fxo);
                }

                onlineDatabaseDAL.Delete(example.OnlineDatabaseId);

                scope.Complete();
            }
        }

        /// <summary>
        /// 删除在线数据库对象。
        /// </summary>
        /// <param name="onlineDatabaseId">在线数据库对象ID。</param>
        public void Delete(Guid onlineDatabaseId)
        {
            // Passing false keeps system entries protected.
            Delete(onlineDatabaseId, false);
        }

        public void Delete(Guid onlineDatabaseId, bool enableDeleteSystemOnlineDatabase)
        {
            using (TransactionScope scope = new TransactionScope())
            {
                // GetOnlineDatabase matches this id against NFOnlineDatabaseId, while links and
                // the row are removed by the found record's OnlineDatabaseId. When nothing
                // matches, the method returns without error and the scope is never completed.
                OnlineDatabase example = GetOnlineDatabase(onlineDatabaseId);

                if (example != null)
                {
                    // Passing true for enableDeleteSystemOnlineDatabase lifts the IsSelf check, so
                    // system entries can be removed.
                    if ((enableDeleteSystemOnlineDatabase == false) && (example.IsSelf == false))
                    {
                        throw new NotSupportedException("不允许删除系统在线数据库。");
                    }

                    QueryTerms queryTerms =
                   new QueryTerms(
                       new Term(
                           typeof(Field),
                           Field.FieldName.FieldId,
                           new Term(
                               typeof(FieldXOnlineDatabase),
                               FieldXOnlineDatabase.FieldName.OnlineDatabaseId,
                               example.OnlineDatabaseId,
                               MatchMode.Equals),
                          MatchMode.In));

                    List<Field> fieldSet = fieldDAL.SelectItemSetByQueryTerms(queryTerms, new SortOrder());

                    foreach (Field field in fieldSet)
                    {
                        FieldXOnlineDatabase fxo = new FieldXOnlineDatabase();
                        fxo.FieldId = field.FieldId;
                        fxo.OnlineDatabaseId = example.OnlineDatabaseId;

                        fieldXOnlineDatabaseDAL.Remove(fxo);
                    }

                    onlineDatabaseDAL.Delete(example.OnlineDatabaseId);

                    scope.Complete();
                }
            }
        }

        /// <summary>
        /// 增加在线数据库收藏。
        /// </summary>
        /// <param name="example">增加收藏在线数据库对象。</param>
        public void AddFavorite(List<OnlineDatabase> example)
        {
            if (example == null)
            {
                throw new ArgumentNullException("example");
            }

            foreach (OnlineDatabase onlineDatabase in example)
            {
                // The caller's objects are changed in place, and each is written separately with
                // no transaction. A failure partway leaves earlier items already stored as
                // favorites.
                onlineDatabase.IsFavorite = true;
                onlineDatabaseDAL.UpdateId(null, onlineDatabase);
            }
        }

        /// <summary>
        /// 删除文件收藏。
        /// </summary>
        /// <param name="example">删除收藏在线数据库对象。</param>
        public void DeleteFavorite(List<OnlineDatabase> example)
        {
            if (example == null)
            {
                throw new ArgumentNullException("example");
            }

            foreach (OnlineDatabase onlineDatabase in example)
            {
                // Mirrors AddFavorite, with IsFavorite set to false.
                onlineDatabase.IsFavorite = false;

                onlineDatabaseDAL.UpdateId(null, onlineDatabase);
            }
        }

        /// <summary>
        /// 根据领域ID获取所关联的在线数据库（含有子领域的在线数据库）
        /// </summary>
        /// <param name="fieldId"></param>
        /// <returns></returns>
        public List<OnlineDatabase> GetClientsOnlineDatabasesByFieldID(Guid fieldId)
        {
            // Child fields come from FieldBLL. The query below combines databases linked to
            // fieldId with those linked to each returned child.
            List<Field> childfield = fieldBll.GetChildrenFields(fieldId);

            QueryTerms queryTerms = new QueryTerms();

            //取出子领域的数据库信息
            Term term = new Term(
                       typeof(OnlineDatabase),
                       OnlineDatabase.FieldName.OnlineDatabaseId,
                               new Term(
                                   typeof(FieldXOnlineDatabase),
                                   FieldXOnlineDatabase.FieldName.FieldId,
                                   fieldId,
                                   MatchMode.Equals),
                              MatchMode.In);
            // The field's own IN term is added first, then each child term goes in with Add(term,
            // true). For example, a field with two children gives three IN terms.
            queryTerms.Add(term);

            //更具子领域的FeildId取得OnlineDatabaseId
            if (childfield.Count > 0)
            {
                foreach (Field field in childfield)
                {
                    Term childTerm = new Term(
                                   typeof(OnlineDatabase),
                                   OnlineDatabase.FieldName.OnlineDatabaseId,
                                           new Term(
                                               typeof(FieldXOnlineDatabase),
                                               FieldXOnlineDatabase.FieldName.FieldId,
                                               field.FieldId,
                                               MatchMode.Equals),
                                          MatchMode.In);

                    queryTerms.Add(childTerm, true);
                }
            }

            SortOrder sortOrder = new SortOrder();
            sortOrder.Add(new SortField(typeof(OnlineDatabase), OnlineDatabase.FieldName.Rating, SortDirection.Descending));

            return onlineDatabaseDAL.SelectItemSetByQueryTerms(queryTerms, sortOrder);
        }

        public List<OnlineDatabase> GetFavoriteClientsOnlineDatabases()
        {
            // Same shape as the IsSelf and EnabledInSearch queries below: one boolean term,
            // ordered by Rating descending.
            Term term = new Term(typeof(OnlineDatabase), OnlineDatabase.FieldName.IsFavorite, true, MatchMode.Equals);

            QueryTerms queryTerms = new QueryTerms(term);

            SortOrder sortOrder = new SortOrder();

            sortOrder.Add(new SortField(typeof(OnlineDatabase), OnlineDatabase.FieldName.Rating, SortDirection.Descending));

            return onlineDatabaseDAL.SelectItemSetByQueryTerms(queryTerms, sortOrder);
        }

        public List<OnlineDatabase> GetSelfClientsOnlineDatabases()
        {
            Term term = new Term(typeof(OnlineDatabase), OnlineDatabase.FieldName.IsSelf, true, MatchMode.Equals);

            QueryTerms queryTerms = new QueryTerms(term);

            SortOrder sortOrder = new SortOrder();

            sortOrder.Add(new SortField(typeof(OnlineDatabase), OnlineDatabase.FieldName.Rating, SortDirection.Descending));

            return onlineDatabaseDAL.SelectItemSetByQueryTerms(queryTerms, sortOrder);
        }

        public List<OnlineDatabase> GetEnabledInSearchClientsOnlineDatabases()
        {
            Term term = new Term(typeof(OnlineDatabase), OnlineDatabase.FieldName.EnabledInSearch, true, MatchMode.Equals);

            QueryTerms queryTerms = new QueryTerms(term);

            SortOrder sortOrder = new SortOrder();

            sortOrder.Add(new SortField(typeof(OnlineDatabase), OnlineDatabase.FieldName.Rating, SortDirection.Descending));

            return onlineDatabaseDAL.SelectItemSetByQueryTerms(queryTerms, sortOrder);
        }

        /// <summary>
        /// 获取启用的常用的数据库
        /// </summary>
        /// <returns></returns>
        public List<OnlineDatabase> GetEnabledIsAlertClientsOnlineDatabases()
        {
            // Same filter and order as GetUsedOnlineDatabasesAll, called through the two-argument
            // SelectItemSetByQueryTerms.
            Term term = new Term(typeof(OnlineDatabase), OnlineDatabase.FieldName.IsAlert, 1, MatchMode.Equals);

            QueryTerms queryTerms = new QueryTerms(term);

            SortOrder sortOrder = new SortOrder();

            sortOrder.Add(new SortField(typeof(OnlineDatabase), OnlineDatabase.FieldName.SearchTimes, SortDirection.Descending));

            return onlineDatabaseDAL.SelectItemSetByQueryTerms(queryTerms, sortOrder);
        }

        /// <summary>
        /// 根据在线数据库ID获取所关联的领域
        /// </summary>
        /// <param name="OnlineDatabaseId"></param>
        /// <returns></returns>
        public List<Field> GetFieldsByOnlineDatabaseId(Guid OnlineDatabaseId)
        {
            // Selects the fields whose ids appear in this database's link rows, with no explicit
            // order.
            Term term = new Term(
                       typeof(Field),
                       Field.FieldName.FieldId,
                               new Term(
                                   typeof(FieldXOnlineDatabase),
                                   FieldXOnlineDatabase.FieldName.OnlineDatabaseId,
                                   OnlineDatabaseId,
                                   MatchMode.Equals),
                              MatchMode.In);

            QueryTerms queryTerms = new QueryTerms(term);

            return fieldDAL.SelectItemSetByQueryTerms(queryTerms, new SortOrder());
        }

        /// <summary>
        /// example must not be null; its OnlineDatabaseId drives the field lookup.
        /// </summary>
        public string ShowSameData(OnlineDatabase example)
        {
            // strfield starts null, and C# concatenation treats null as empty. With no linked
            // fields the text is "领域:" followed directly by a line break. Fields A and B give
            // "领域:A;B;", then "\r\n描述:" and the description. A literal \r\n is used here, not
            // Environment.NewLine.
            string strfield = null;
            List<Field> fieldList = GetFieldsByOnlineDatabaseId(example.OnlineDatabaseId);
            foreach (Field field in fieldList)
            {
                strfield = strfield + field.Name + ";";
            }
            return "领域:" + strfield + "\r\n描述:" + example.Description;
        }

        public Dictionary<UrlTemplatePattern, MetadataPattern[]> GetAllPatterns()
        {
            Dictionary<UrlTemplatePattern, MetadataPattern[]> results = new Dictionary<UrlTemplatePattern, MetadataPattern[]>();

            // The query keeps only rows with a non-null Extractor, and the check inside the loop
            // repeats that in memory.
            QueryTerms queryTerms = new QueryTerms(new Term(typeof(OnlineDatabase), OnlineDatabase.FieldName.Extractor, null, MatchMode.IsNotNull));

            List<OnlineDatabase> onlineDatabases = onlineDatabaseDAL.SelectItemSetByQueryTerms(queryTerms, new SortOrder());

            foreach (var onlineDatabase in onlineDatabases)
            {
                if (onlineDatabase.Extractor != null)
                {
                    // Each non-null template becomes a key mapped to its extractor's Metadatas
                    // array, so all templates of one extractor share the same array object.
                    foreach (var urlTemplate in onlineDatabase.Extractor.UrlTemplates)
                    {
                        if (urlTemplate != null)
                        {
                            // Dictionary.Add throws ArgumentException if an equal template key is
                            // already present, for example when two databases' extractors share a
                            // template under UrlTemplatePattern's equality.
                            results.Add(urlTemplate, onlineDatabase.Extractor.Metadatas);
                        }
                    }
                }
            }

            return results;
        }
    }

}
