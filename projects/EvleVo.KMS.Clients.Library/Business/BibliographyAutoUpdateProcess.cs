using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Text;
using EvleVo.KMS.Clients.Model;
using System.Transactions;
using System.Collections.Specialized;
using Ixririo.EvleVo.Model;
using Ixririo.EvleVo.Tool;
using EvleVo.KMS.Clients.AutoUpdateBibliography;
using System.Threading;
using System.Text.RegularExpressions;
using EvleVo.KMS.Clients.Delegates;
using System.Linq;
using System.Collections.Concurrent;
using Bibliography = EvleVo.KMS.Clients.Model.Bibliography;

namespace EvleVo.KMS.Clients.Business
{
    /// <summary>
    /// 题录自动更新
    /// </summary>
    public class BibliographyAutoUpdateProcess
    {
        #region 公开属性
        /// <summary>
        /// 登录失败
        /// </summary>
        public static LoginFailureItemHandler LoginFailure;

        /// <summary>
        /// 登录验证
        /// </summary>
        public static LoginValidateItemHandler LoginValidate;

        /// <summary>
        /// 登录验证错误
        /// </summary>
        public static LoginValidateItemHandler LoginValidateError;

        /// <summary>
        /// 显示后台任务状态
        /// </summary>
        public static DownLoadFullTextOrAutoBibEvent IsShowEvent;

        /// <summary>
        /// 开始后台任务
        /// </summary>
        public static event StartBackMissionItemHandler StartBackMission = new StartBackMissionItemHandler(delegate { });

        /// <summary>
        /// 完成后台任务
        /// </summary>
        public static event CompleteBackMissionItemHandler CompleteBackMission = new CompleteBackMissionItemHandler(delegate { });

        /// <summary>
        ///更新后台任务
        /// </summary>
        public static event UpdateBackMissinItemHandler UpdateBackMission = new UpdateBackMissinItemHandler(delegate { });

        /// <summary>
        /// 数据库配置缓存
        /// </summary>
        public static Dictionary<Resolvers, NameValueCollection> ResolvesCache
        {
            // Reading fills the cache from the database on first use. If no resolvers are
            // configured, the cache stays empty, so every read queries the database again.
            get
            {
                if (resolvesCache.Count == 0)
                {
                    LoadResolvers();
                }
                return resolvesCache;
            }
            set
            {
                // Replaces the whole dictionary. LoadResolvers and GetConfigureResolvers lock on
                // the dictionary object itself, so a thread holding the lock on the old instance
                // does not exclude a thread working on the new one.
                resolvesCache = value;
            }
        }
        //=========================================================================================================================================
        #endregion
        #region 主要业务
        /// <summary>
        /// 自动更新题录
        /// </summary>
        public static void AutoUpdateBibliography(List<Model.BibliographyAutoUpdate> bibs,BibliographyAutoUpdateRule rule,int isDownLoadFullFile)
        {
            // Every record is stored as B_WaitProcess with the given rule, so the polling loop in
            // Process picks it up on a later pass.
            AutoInsertOrUpdate(bibs, rule,BibliographyAutoUpdateState.B_WaitProcess);
            // Only the value 1 queues full-text downloads; 0 or any other value skips them.
            if (isDownLoadFullFile==1)
            {
                AutoInsertOrUpdateDownLoad(bibs);
            }
        }
          /// <summary>
        /// 自动更新添加题录事务
        /// </summary>
        /// <param name="bibs"></param>
        /// <returns></returns>
        private static void AutoInsertOrUpdate(List<Model.BibliographyAutoUpdate> bibs,
            BibliographyAutoUpdateRule rule,BibliographyAutoUpdateState state)
        {
            // One transaction covers every record. If any insert or update throws, Complete is
            // never reached and none of the writes from this call are kept. The rule and state
            // already assigned to the objects in memory remain, however.
            using (TransactionScope ts = new TransactionScope())
            {
                foreach (Model.BibliographyAutoUpdate autoUpdate in bibs)
                {
                    // Every record gets the same rule and state, overwriting whatever it carried
                    // before.
                    autoUpdate.Rule = rule;
                    autoUpdate.State = state;
                    // There are three cases. An empty id gets a fresh Guid and is inserted, a
                    // stored id is updated, and a non-empty id that is not found is inserted under
                    // that id. For example, AutoUpdateTask always assigns new ids, so its records
                    // take the third path after one lookup each.
                    if (autoUpdate.BibliographyAutoUpdateID == System.Guid.Empty)
                    {
                        autoUpdate.BibliographyAutoUpdateID = System.Guid.NewGuid();
                        bibliographyAutoUpdateDAL.Insert(autoUpdate);
                    }
                    else if (bibliographyAutoUpdateDAL.SelectItemByItemId(autoUpdate.BibliographyAutoUpdateID) != null)
                    {
                        bibliographyAutoUpdateDAL.Update(autoUpdate);
                    }
                    else
                    {
                        bibliographyAutoUpdateDAL.Insert(autoUpdate);
                    }
                }
                // Reached only after every record has been written, so the batch commits as a
                // whole.
                ts.Complete();
            }
        }

        /// <summary>
        /// 自动添加  自动下全文且纳入到全文索引
        /// </summary>
        /// <param name="bibs"></param>
        /// <returns></returns>
        public static void AutoInsertOrUpdateDownLoad(List<Model.BibliographyAutoUpdate> bibs)
        {
            // Each bibliography gets a new DownLoadFullFile request with a fresh id, the current
            // time and state F_UnSubmit. The request carries the record's AccessDatabase resolver
            // list so the download can use the same databases.
            using (TransactionScope ts = new TransactionScope())
            {
                foreach (Model.BibliographyAutoUpdate autoUpdate in bibs)
                {
                    DownLoadFullFile downLoadFullFile = new DownLoadFullFile()
                    {
                        BibliographyID = autoUpdate.BibliographyID,
                        DownLoadFullFileID = System.Guid.NewGuid(),
                        ReferDate=DateTime.Now,

                        State = DownLoadFullFileState.F_UnSubmit,
                        AccessDatabase=autoUpdate.AccessDatabase
                    };
                    // The request is handed to FullTextSearch.AddForSearch, so the downloaded file
                    // can be added to the full-text index.
                    FullTextSearch.AddForSearch(downLoadFullFile);
                }
                // Complete is called only after every record has been handed over; an exception on
                // any item skips it.
                ts.Complete();
            }
        }
        /// <summary>
        /// 删除任务存在的题录
        /// </summary>
        /// <param name="id"></param>
        public static bool DeleteBibliographyAutoUpdate(Guid bauID)
        {
            // Stays false for an empty id or an id with no stored record, so false means nothing
            // was deleted.
            bool IsDone = false;
            if (bauID != Guid.Empty)
            {
                using (TransactionScope ts = new TransactionScope())
                {
                    Model.BibliographyAutoUpdate bibliographyAutoUpdate = bibliographyAutoUpdateDAL.SelectItemByItemId(bauID);
                    if (bibliographyAutoUpdate != null)
                    {
                        // Records still being processed or waiting for manual handling are
                        // refused. Returning here disposes the scope without Complete, which has
                        // no effect because nothing has been written yet.
                        if (bibliographyAutoUpdate.State == BibliographyAutoUpdateState.B_Processing || bibliographyAutoUpdate.State == BibliographyAutoUpdateState.B_WaitForArtificialRegeneration)
                        {
                            return false;
                        }
                        // The official copy holds the fetched metadata and the primary copy is the
                        // backup taken before the update. Both are separate bibliographies created
                        // during processing, so they are deleted before the record that points at
                        // them. An empty id, or a copy that no longer exists, is skipped.
                        if (bibliographyAutoUpdate.OfficialBibliographyId != Guid.Empty)
                        {
                            Bibliography officialBibliography = bibliographyBLL.GetBibliographyByBibliograpyId(bibliographyAutoUpdate.OfficialBibliographyId, true);
                            if (officialBibliography != null)
                            {
                                // Deleted through BibliographyBLL with true as the second
                                // argument, the same value used when it was loaded.
                                bibliographyBLL.Delete(officialBibliography, true);
                            }
                        }
                        if (bibliographyAutoUpdate.PrimaryBibliographyId != Guid.Empty)
                        {
                            Bibliography primaryBibliography = bibliographyBLL.GetBibliographyByBibliograpyId(bibliographyAutoUpdate.PrimaryBibliographyId, true);
                            if (primaryBibliography != null)
                            {
                                // The backup copy created by ProcessBibAutoUpdate or
                                // SubmitUpdateTask is removed the same way.
                                bibliographyBLL.Delete(primaryBibliography, true);
                            }

                        }
                        // The queue record goes last, after the bibliographies it refers to.
                        bibliographyAutoUpdateDAL.Delete(bibliographyAutoUpdate.BibliographyAutoUpdateID);
                        IsDone = true;
                    }

                    // Complete also runs when no record was found, which commits an empty
                    // transaction.
                    ts.Complete();
                }
            }
            return IsDone;
        }
        /// <summary>
        /// 修改自动更新题录的状态
        /// </summary>
        /// <param name="id"></param>
        public static void ChangeBibliographyAutoUpdateState(Guid bauID,BibliographyAutoUpdateState state)
        {
            // Not wrapped in a transaction. An unknown id is ignored silently, and no other field,
            // such as CompleteDate, is changed.
            Model.BibliographyAutoUpdate bibliographyAutoUpdate = bibliographyAutoUpdateDAL.SelectItemByItemId(bauID);
            if (bibliographyAutoUpdate != null)
            {
                bibliographyAutoUpdate.State = state;
                bibliographyAutoUpdateDAL.Update(bibliographyAutoUpdate);
            }
        }

        /// <summary>
        /// 自动更新替换操作
        /// </summary>
        /// <param name="BibIDA">主元数据</param>
        /// <param name="BibIDB">从元数据</param>
        /// <param name="rule">更新规则</param>
        /// <param name="noReplase">不替换的列</param>
        public static bool BibliographyAutoUpdateReplase(Guid BibIDA, Guid BibIDB, BibliographyAutoUpdateRule rule, Hashtable noReplase)
        {
            // A null exclusion table is treated as an empty one.
            if (noReplase == null)
            {
                noReplase = new Hashtable();
            }
            // Both bibliographies are loaded by id before either is checked. A missing one throws
            // ArgumentNullException naming its id parameter.
            Bibliography bibA = bibliographyBLL.GetBibliographyByBibliograpyId(BibIDA, true);
            Bibliography bibB = bibliographyBLL.GetBibliographyByBibliograpyId(BibIDB, true);
            if (bibA == null)
            {
                throw new ArgumentNullException("BibIDA");
            }
            if (bibB == null)
            {
                throw new ArgumentNullException("BibIDB");
            }
            Type type = typeof(Bibliography);
            // Walks every public property of Bibliography and copies values from B into A one
            // property at a time. A is the record being updated and B is the source.
            PropertyInfo[] properties = type.GetProperties();
            foreach (PropertyInfo property in properties)
            {
                // Custom fields, Comments and any property whose name is a key in noReplase are
                // never touched.
                if (!property.Name.StartsWith("Custom") && property.Name != "Comments")
                {
                    if (noReplase != null && noReplase.Contains(property.Name))
                    {

                        continue;
                    }
                    // Only properties carrying FieldInfoAttribute take part in the merge.
                    FieldInfoAttribute[] pstructures = property.GetCustomAttributes(typeof(FieldInfoAttribute), false) as FieldInfoAttribute[];
                    if (pstructures != null && pstructures.Length > 0)
                    {
                        // The first attribute whose Type equals A's bibliography type decides:
                        // Layout.Main keeps the property and any other layout drops it. If no
                        // attribute names A's type, isFind stays true and the property is kept.
                        // For example, a property marked only for BibliographyType.Book is still
                        // merged when A is a Journal.
                        bool isFind = true;
                        foreach (FieldInfoAttribute fieldInfo in pstructures)
                        {
                            if (fieldInfo.Type == bibA.Type)
                            {
                                if (fieldInfo.Layout == Layout.Main)
                                {
                                    break;
                                }
                                else
                                {
                                    isFind = false;
                                    break;
                                }
                            }
                        }
                        if (isFind)
                        {
                            // A second filter: the first ControlAttribute found, inherited ones
                            // included, must be both Visiable and ReadOnly. A property without
                            // ControlAttribute is skipped.
                            object[] control = property.GetCustomAttributes(typeof(ControlAttribute), true);
                            if (control != null && control.Length > 0)
                            {

                                ControlAttribute controlValidate = control[0] as ControlAttribute;
                                if (controlValidate.Visiable && controlValidate.ReadOnly)
                                {
                                    Object value = property.GetValue(bibA, null);
                                    Object valueB = property.GetValue(bibB, null);
                                    // Boolean properties are never merged, because a bool value on
                                    // either side skips the property.
                                    if (!(value is bool) && !(valueB is bool))
                                    {
                                        // Authors from B are copied into new Author objects with
                                        // fresh AuthorId values, so A shares neither author
                                        // instances nor ids with B. The copy is field by field, so
                                        // any Author property not listed here keeps its default
                                        // value.
                                        if (valueB is Author[])
                                        {
                                            Author[] vali = valueB as Author[];
                                            Author[] authors = new Author[vali.Length];
                                            for (int j = 0; j < authors.Length; j++)
                                            {
                                                authors[j] = new Author()
                                                {
                                                    AuthorId = Guid.NewGuid(),
                                                    Email = vali[j].Email,
                                                    FirstName = vali[j].FirstName,
                                                    FullName = vali[j].FullName,
                                                    FullNameEn = vali[j].FullNameEn,
                                                    IsOrganization = vali[j].IsOrganization,
                                                    IsSpell = vali[j].IsSpell,
                                                    LastName = vali[j].LastName,
                                                    MiddleName = vali[j].MiddleName,
                                                    Order = vali[j].Order,
                                                    Organization = vali[j].Organization,
                                                    Spell_FirstName = vali[j].Spell_FirstName,
                                                    Spell_LastName = vali[j].Spell_LastName,
                                                    Spell_MiddleName = vali[j].Spell_MiddleName
                                                };
                                            }
                                            valueB = authors;
                                        }
                                        // An empty value on A, as ObjectTool.IsNull judges it, is
                                        // always filled from B whatever the rule. Otherwise
                                        // OfficialMetadate overwrites A with a non-empty B value,
                                        // OldMetadate stops the merge, and any other rule keeps A.
                                        // Example: A.Title "X" and B.Title "Y" give "Y" under
                                        // OfficialMetadate; if B.Title is empty, A keeps "X".
                                        if (ObjectTool.IsNull(value))
                                        {
                                            property.SetValue(bibA, valueB, null);
                                        }
                                        else
                                        {
                                            if (!ObjectTool.IsNull(valueB) && rule == BibliographyAutoUpdateRule.OfficialMetadate)
                                            {
                                                property.SetValue(bibA, valueB, null);
                                            }
                                            else if (rule == BibliographyAutoUpdateRule.OldMetadate)
                                            {
                                                // Returns before bibliographyBLL.Update, so the
                                                // first non-empty A value under OldMetadate ends the
                                                // walk. Properties already filled earlier in this
                                                // loop are changed on the A object in memory but not
                                                // saved here. Callers read false as needing manual
                                                // handling.
                                                return false;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // Saves A once, after all properties; true means the merge ran to the end.
            bibliographyBLL.Update(bibA);
            return true;
        }
        /// <summary>
        /// 自动更新替换操作
        /// </summary>
        /// <param name="BibIDA">主元数据</param>
        /// <param name="BibIDB">从元数据</param>
        /// <param name="rule">更新规则</param>
        /// <param name="noReplase">不替换的列</param>
        /// <returns></returns>
        public static bool BibliographyAutoUpdateReplase(Bibliography bibA, Bibliography bibB, BibliographyAutoUpdateRule rule, Hashtable noReplase)
        {
            // Same merge as the id overload, but on objects already in hand. This lets
            // ProcessBibAutoUpdate merge a freshly fetched record that is not yet stored.
            if (noReplase == null)
            {
                noReplase = new Hashtable();
            }
            // A null A or B throws ArgumentNullException before any property is read.
            if (bibA == null)
            {
                throw new ArgumentNullException("BibIDA");
            }
            if (bibB == null)
            {
                throw new ArgumentNullException("bibB");
            }
            Type type = typeof(Bibliography);
            PropertyInfo[] properties = type.GetProperties();
            foreach (PropertyInfo property in properties)
            {
                if (!property.Name.StartsWith("Custom") && property.Name != "Comments")
                {
                    if (noReplase != null && noReplase.Contains(property.Name))
                    {

                        continue;
                    }
                    FieldInfoAttribute[] pstructures = property.GetCustomAttributes(typeof(FieldInfoAttribute), false) as FieldInfoAttribute[];
                    if (pstructures != null && pstructures.Length > 0)
                    {
                        bool isFind = true;
                        foreach (FieldInfoAttribute fieldInfo in pstructures)
                        {

                            // Unlike the id overload, Layout.Reference also keeps the property, so
                            // reference-layout fields are merged here as well. A type with no
                            // matching attribute again keeps the property.
                            if (fieldInfo.Type == bibA.Type)
                            {
                                if (fieldInfo.Layout == Layout.Main || fieldInfo.Layout == Layout.Reference)
                                {
                                    break;
                                }
                                else
                                {
                                    isFind = false;
                                    break;
                                }
                            }

                        }
                        if (isFind)
                        {
                            object[] control = property.GetCustomAttributes(typeof(ControlAttribute), true);
                            if (control != null && control.Length > 0)
                            {

                                ControlAttribute controlValidate = control[0] as ControlAttribute;
                                if (controlValidate.Visiable && controlValidate.ReadOnly)
                                {
                                    // Values are compared and copied exactly as in the id
                                    // overload: bools are skipped, authors are cloned with new
                                    // ids, empty A values are filled, and then the rule decides.
                                    Object value = property.GetValue(bibA, null);
                                    Object valueB = property.GetValue(bibB, null);
                                    if (!(value is bool) && !(valueB is bool))
                                    {
                                        if (valueB is Author[])
                                        {
                                            Author[] vali = valueB as Author[];
                                            Author[] authors = new Author[vali.Length];
                                            for (int j = 0; j < authors.Length; j++)
                                            {
                                                authors[j] = new Author()
                                                {
                                                    AuthorId = Guid.NewGuid(),
                                                    Email = vali[j].Email,
                                                    FirstName = vali[j].FirstName,
                                                    FullName = vali[j].FullName,
                                                    FullNameEn = vali[j].FullNameEn,
                                                    IsOrganization = vali[j].IsOrganization,
                                                    IsSpell = vali[j].IsSpell,
                                                    LastName = vali[j].LastName,
                                                    MiddleName = vali[j].MiddleName,
                                                    Order = vali[j].Order,
                                                    Organization = vali[j].Organization,
                                                    Spell_FirstName = vali[j].Spell_FirstName,
                                                    Spell_LastName = vali[j].Spell_LastName,
                                                    Spell_MiddleName = vali[j].Spell_MiddleName
                                                };
                                            }
                                            valueB = authors;
                                        }
                                        if (ObjectTool.IsNull(value))
                                        {
                                            property.SetValue(bibA, valueB, null);
                                        }
                                        else
                                        {
                                            if (!ObjectTool.IsNull(valueB) && rule == BibliographyAutoUpdateRule.OfficialMetadate)
                                            {
                                                property.SetValue(bibA, valueB, null);
                                            }
                                            else if (rule == BibliographyAutoUpdateRule.OldMetadate)
                                            {
                                                // As in the id overload, OldMetadate returns false
                                                // without saving A. ProcessBibAutoUpdate and
                                                // GetResultProcess then set the record to
                                                // B_WaitForArtificialRegeneration.
                                                return false;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // A is saved only when the walk completes without an early return.
            bibliographyBLL.Update(bibA);
            return true;
        }
        /// <summary>
        /// 暂时保存题录
        /// </summary>
        /// <param name="bibIds"></param>
        public static void AutoUpdateBibliographyTemporaryKeep(List<Model.BibliographyAutoUpdate> bibs, BibliographyAutoUpdateRule rule)
        {
            // Stores the records as B_TemporaryKeep instead of B_WaitProcess. The polling loop in
            // Process queries only B_WaitProcess, so these records are handled by the pending
            // sweep at the start of Process, because GetRenewalsPending includes B_TemporaryKeep.
            AutoInsertOrUpdate(bibs, rule,BibliographyAutoUpdateState.B_TemporaryKeep);
        }

        /// <summary>
        /// 获取暂存数据
        /// </summary>
        /// <returns></returns>
        public static List<Model.BibliographyAutoUpdate> GetTemporaryKeepAutoUpdate()
        {

            // A one-element state array, so the result is every B_TemporaryKeep record ordered by
            // ReferDate.
            return GetBibliographyAutoUpdateByState(new BibliographyAutoUpdateState[1] { BibliographyAutoUpdateState.B_TemporaryKeep});
        }
        /// <summary>
        /// GetAutoUpdateByState
        /// </summary>
        /// <param name="state"></param>
        /// <returns></returns>
        public static List<Model.BibliographyAutoUpdate> GetBibliographyAutoUpdateByState(BibliographyAutoUpdateState[] states)
        {
            // Adds one State term per requested state, each with the flag true, the same way
            // GetRenewalsPending adds its three alternative states. Results are ordered by
            // ReferDate.
            QueryTerms qs = new QueryTerms();
            for (int i = 0; i < states.Length; i++)
            {
                Term term = new Term(typeof(Model.BibliographyAutoUpdate), "State", (int)states[i], MatchMode.Equals);
                qs.Add(term, true);
            }
            return bibliographyAutoUpdateDAL.SelectItemSetByQueryTerms(qs, new SortOrder(new SortField(typeof(Model.BibliographyAutoUpdate), "ReferDate")));
        }
        /// <summary>
        /// 获取所有更新题录
        /// </summary>
        /// <returns></returns>
        public static List<Model.BibliographyAutoUpdate> GetAllBibliographyAuto()
        {
            // An empty QueryTerms with ReferDate descending, so the newest requests come first.
            return bibliographyAutoUpdateDAL.SelectItemSetByQueryTerms(new QueryTerms(), new SortOrder(new SortField(typeof(Model.BibliographyAutoUpdate), "ReferDate", SortDirection.Descending)));

        }

        /// <summary>
        /// true 可以添加  false  不能再添加 正在队列并未完成则不能再添加
        /// </summary>
        /// <param name="bibID"></param>
        /// <returns></returns>
        public static bool CanCreateBibliographyAutoUpdate(Guid bibID)
        {
            // The answer is true only when the query returns no rows. The query pairs an equality
            // term on BibliographyID with a nested group of two Unequals terms on B_Complete and
            // B_NotFound, all added with the flag false.
            QueryTerms qs = new QueryTerms();
            Term term = new Term(typeof(Model.BibliographyAutoUpdate), "BibliographyID", bibID, MatchMode.Equals);
            qs.Add(term, false);
            QueryTerms optionQs = new QueryTerms();
            optionQs.Add(new Term(typeof(Model.BibliographyAutoUpdate), "State", (int)BibliographyAutoUpdateState.B_Complete, MatchMode.Unequals), false);
            optionQs.Add(new Term(typeof(Model.BibliographyAutoUpdate), "State", (int)BibliographyAutoUpdateState.B_NotFound, MatchMode.Unequals), false);
            qs.Add(optionQs,false);
            return bibliographyAutoUpdateDAL.SelectItemSetByQueryTerms(qs, new SortOrder(new SortField(typeof(Model.BibliographyAutoUpdate), "ReferDate"))).Count == 0;
        }

        /// <summary>
        /// 判断一题录的 自动更新状态
        /// </summary>
        /// <param name="bibID"></param>
        public static bool IsAutoUpdated(Guid bibID)
        {

            // Any record for the bibliography counts, whatever its state, including completed and
            // failed ones.
            QueryTerms qs = new QueryTerms(new Term(typeof(Model.BibliographyAutoUpdate), "BibliographyID", bibID, MatchMode.Equals));
            return bibliographyAutoUpdateDAL.SelectItemSetByQueryTerms(qs, new SortOrder()).Count > 0;


        }



        /// <summary>
        /// 获取自动更新的 日志
        /// </summary>
        /// <returns></returns>
        public static List<Model.BibliographyAutoUpdate> GetAutoUpdateLog()
        {
            QueryTerms qs = new QueryTerms();
            qs.Add(new Term(typeof(Model.BibliographyAutoUpdate), "State", 100, MatchMode.Contains));
            qs.Add(new Term(typeof(Model.BibliographyAutoUpdate), "State", 200, MatchMode.Equals));
            return bibliographyAutoUpdateDAL.SelectItemSetByQueryTerms(qs, new SortOrder());

        }

        /// <summary>
        /// 通过当前更新的RenewalId 查找 RenewalId队列的所有 题录
        /// </summary>
        /// <param name="renewalId"></param>
        /// <returns></returns>
        public static List<Model.BibliographyAutoUpdate> GetAutoUpdateBibByRenewalId(Guid renewalId)
        {
            QueryTerms qs = new QueryTerms();
            qs.Add(new Term(typeof(Model.BibliographyAutoUpdate), "BibliographyAutoUpdateID", 100, MatchMode.Contains));

            SortOrder sos = new SortOrder(new SortField(typeof(Model.BibliographyAutoUpdate), "ReferDate", SortDirection.Ascending));
            return bibliographyAutoUpdateDAL.SelectItemSetByQueryTerms(qs, sos);
        }
        /// <summary>
        /// 通过状态获取更新队列
        /// </summary>
        /// <param name="state"></param>
        /// <returns></returns>
        public static List<Model.BibliographyAutoUpdate> GetRenewalsByState(BibliographyAutoUpdateState state)
        {
            // A single-state query with the oldest ReferDate first. Process calls it with
            // B_WaitProcess on every polling pass.
            QueryTerms qs = new QueryTerms(new Term(typeof(Model.BibliographyAutoUpdate), "State", (int)state, MatchMode.Equals));
            SortOrder so = new SortOrder(new SortField(typeof(Model.BibliographyAutoUpdate), "ReferDate", SortDirection.Ascending));
            return bibliographyAutoUpdateDAL.SelectItemSetByQueryTerms(qs, so);
        }

        /// <summary>
        /// 获取作业中的集合  获取暂存的+待处理的+正在处理的
        /// </summary>
        /// <returns></returns>
        public static List<Model.BibliographyAutoUpdate> GetRenewalsPending()
        {
            // Three State terms added with the flag true, oldest first. Process runs this sweep
            // once at start, so records still in B_Processing when the thread starts, and records
            // kept as B_TemporaryKeep, are processed again.
            QueryTerms qs = new QueryTerms(new Term(typeof(Model.BibliographyAutoUpdate), "State", (int)BibliographyAutoUpdateState.B_TemporaryKeep, MatchMode.Equals));
            qs.Add(new Term(typeof(Model.BibliographyAutoUpdate), "State", (int)BibliographyAutoUpdateState.B_WaitProcess, MatchMode.Equals), true);
            qs.Add(new Term(typeof(Model.BibliographyAutoUpdate), "State", (int)BibliographyAutoUpdateState.B_Processing, MatchMode.Equals), true);
            SortOrder so = new SortOrder(new SortField(typeof(Model.BibliographyAutoUpdate), "ReferDate", SortDirection.Ascending));
            return bibliographyAutoUpdateDAL.SelectItemSetByQueryTerms(qs, so);
        }

        /// <summary>
        /// 获取正在更新的题录
        /// </summary>
        /// <returns></returns>
        public static List<Model.BibliographyAutoUpdate> GetRenewalsProcess()
        {
            // Like GetRenewalsPending, but without B_TemporaryKeep and without any ordering.
            QueryTerms qs = new QueryTerms(new Term(typeof(Model.BibliographyAutoUpdate), "State", (int)BibliographyAutoUpdateState.B_WaitProcess, MatchMode.Equals));
            qs.Add(new Term(typeof(Model.BibliographyAutoUpdate), "State", (int)BibliographyAutoUpdateState.B_Processing, MatchMode.Equals), true);
            return bibliographyAutoUpdateDAL.SelectItemSetByQueryTerms(qs, new SortOrder());
        }

        /// <summary>
        /// 按作业号分组正在传输的题录
        /// </summary>
        public static void BibliographyAutoUpdate()
        {
            List<Model.BibliographyAutoUpdate> transmissionAutoUpdates = GetRenewalsByState(BibliographyAutoUpdateState.B_Processing);
            if (transmissionAutoUpdates.Count > 0)
            {
                System.Collections.Generic.Dictionary<Int32, List<Model.BibliographyAutoUpdate>> dicNumbers = new System.Collections.Generic.Dictionary<Int32, List<Model.BibliographyAutoUpdate>>();
                foreach (Model.BibliographyAutoUpdate transmissionAutoUpdate in transmissionAutoUpdates)
                {
                    if (dicNumbers.ContainsKey(transmissionAutoUpdate.JobNumber))
                    {
                        dicNumbers[transmissionAutoUpdate.JobNumber].Add(transmissionAutoUpdate);
                    }
                    else
                    {
                        dicNumbers.Add(transmissionAutoUpdate.JobNumber, new List<Model.BibliographyAutoUpdate>());
                        dicNumbers[transmissionAutoUpdate.JobNumber].Add(transmissionAutoUpdate);
                    }
                }
            }
        }

        /// <summary>
        /// 题录自动更新主进程
        /// </summary>
        private static void Process()
        {
            //把所有待更新的设置为请求中
            List<Model.BibliographyAutoUpdate> waitingAutoUpdates = GetRenewalsPending();
            // First phase: one pass over everything pending. Setting.IsBackTaskAutoBib is raised
            // for its duration so other code can tell the bibliography task is busy.
            try
            {
                if (waitingAutoUpdates != null && waitingAutoUpdates.Count > 0)
                {
                    Setting.IsBackTaskAutoBib = true;
                    if (IsShowEvent != null)
                    {
                        // The UI is told a background task is running before the first record is
                        // processed.
                        IsShowEvent(true);
                    }
                    foreach (Model.BibliographyAutoUpdate waitingAutoUpdate in waitingAutoUpdates)
                    {
                        ProcessBibAutoUpdate(waitingAutoUpdate);
                    }
                    // IsShowEvent(false) is sent only when the full-text background task is not
                    // also running, so the shared indicator stays on while either task is busy.
                    Setting.IsBackTaskAutoBib = false;
                    if (IsShowEvent != null && Setting.IsBackTaskAutoFullText == false)
                    {
                        IsShowEvent(false);
                    }
                }
                else
                {
                    // With nothing pending, the flag is cleared and the indicator is turned off
                    // under the same full-text check.
                    Setting.IsBackTaskAutoBib = false;
                    if (IsShowEvent != null && Setting.IsBackTaskAutoFullText == false)
                    {
                        IsShowEvent(false);
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception in the first phase is logged, and the thread still continues to the
                // polling phase.
                EventLogProcess.Write(ex);
            }
            //循环处理待更新的题录
            try
            {
                waitingAutoUpdates = new List<Model.BibliographyAutoUpdate>();
                // Second phase: an endless loop that fetches B_WaitProcess records every 10000 ms.
                // Each path through ProcessBibAutoUpdate moves the record to another state or
                // deletes it. An exception escaping the loop, for example from the query, is
                // logged and ends the thread, after which no further polling happens.
                while (true)
                {
                    waitingAutoUpdates = GetRenewalsByState(BibliographyAutoUpdateState.B_WaitProcess);
                    if (waitingAutoUpdates != null && waitingAutoUpdates.Count > 0)
                    {
                        foreach (Model.BibliographyAutoUpdate waitingAutoUpdate in waitingAutoUpdates)
                        {
                            ProcessBibAutoUpdate(waitingAutoUpdate);
                        }
                    }
                    // The sleep runs after every pass, whether or not records were found.
                    Thread.Sleep(10000);
                }

            }
            catch (Exception ex)
            {
                EventLogProcess.Write(ex);
            }
        }

        /// <summary>
        /// 获取处理结果
        /// </summary>
        /// <param name="obj"></param>
        private static void GetResultProcess(object obj)
        {
            // Takes a list of records from one remote job as an object, matching the
            // ParameterizedThreadStart and WaitCallback signatures. The JobNumber of the first
            // record is used for the whole list. An empty argument, or one that is not such a
            // list, returns at once.
            List<Model.BibliographyAutoUpdate> transmissionAutoUpdates = obj as List<Model.BibliographyAutoUpdate>;
            List<Ixririo.EvleVo.Model.Bibliography> values = new List<Ixririo.EvleVo.Model.Bibliography>();
            if (transmissionAutoUpdates == null || transmissionAutoUpdates.Count <= 0)
            {
                return;
            }
            int jobNumber = transmissionAutoUpdates[0].JobNumber;
            try
            {

                // Requests the job's results using the current user's name and password. When
                // GetResult returns false, nothing is changed and the records keep their state.
                if (autoUpdateProcess.GetResult(Configuration.UserContext.Current.Username, Configuration.UserContext.Current.Password, jobNumber, out values))
                {
                    // All record updates and new bibliographies for the job share one transaction.
                    // Any exception, including ArgumentNullException from the merge when the
                    // original bibliography is gone, is logged below, and none of the job's writes
                    // commit.
                    using (TransactionScope ts = new TransactionScope())
                    {
                        foreach (Model.BibliographyAutoUpdate transmissionAutoUpdate in transmissionAutoUpdates)
                        {
                            Bibliography newBibliography = null;
                            // A returned bibliography is matched to the record by BibliographyId.
                            // The first match wins and is converted to the client model.
                            foreach (Ixririo.EvleVo.Model.Bibliography bibliography in values)
                            {
                                if (bibliography != null && bibliography.BibliographyId == transmissionAutoUpdate.BibliographyID)
                                {
                                    newBibliography = ModelConvertor.ConvertBibliography(bibliography);
                                    break;
                                }
                            }
                            Bibliography originalBibliography = bibliographyBLL.GetBibliographyByBibliograpyId(transmissionAutoUpdate.BibliographyID, true);
                            if (newBibliography == null)
                            {
                                // No match marks the record B_NotFound. The notification is shown
                                // only if the local bibliography still exists.
                                transmissionAutoUpdate.State = BibliographyAutoUpdateState.B_NotFound;
                                transmissionAutoUpdate.CompleteDate = DateTime.Now;
                                // UserDate is computed by DataFormat.ConvertTime from StartDate
                                // and CompleteDate, so StartDate must already have been set when
                                // processing began.
                                transmissionAutoUpdate.UserDate = DataFormat.ConvertTime(transmissionAutoUpdate.CompleteDate, transmissionAutoUpdate.StartDate);
                                bibliographyAutoUpdateDAL.Update(transmissionAutoUpdate);
                                if (ShowNotify != null && originalBibliography != null)
                                {
                                    ShowNotify("题录更新", "未找到官方题录");
                                }
                            }
                            else
                            {
                                // Follows the success path of ProcessBibAutoUpdate: authors are
                                // processed with the fetched id, then the record gets a fresh id
                                // and Reserve 1, is merged into the original, and is stored as the
                                // official copy.
                                if (newBibliography.Authors != null)
                                {
                                    newBibliography.Authors = AuthorNameProcess.AuthorDispostNew(newBibliography.Authors, newBibliography.BibliographyId);
                                }
                                newBibliography.BibliographyId = System.Guid.NewGuid();
                                newBibliography.Reserve = 1;

                                if (!BibliographyAutoUpdateReplase(originalBibliography,
                                    newBibliography, transmissionAutoUpdate.Rule, null))
                                {
                                    transmissionAutoUpdate.State = BibliographyAutoUpdateState.B_WaitForArtificialRegeneration;
                                }
                                else
                                {
                                    transmissionAutoUpdate.State = BibliographyAutoUpdateState.B_Complete;
                                }
                                if (!string.IsNullOrEmpty(newBibliography.CustomString1))
                                {
                                    transmissionAutoUpdate.Souce = newBibliography.CustomString1;
                                }
                                // The new id is recorded on the queue record before the official
                                // copy is created, so DeleteBibliographyAutoUpdate can find it
                                // later.
                                transmissionAutoUpdate.OfficialBibliographyId = newBibliography.BibliographyId;
                                transmissionAutoUpdate.CompleteDate = DateTime.Now;
                                transmissionAutoUpdate.UserDate = DataFormat.ConvertTime(transmissionAutoUpdate.CompleteDate, transmissionAutoUpdate.StartDate);
                                bibliographyAutoUpdateDAL.Update(transmissionAutoUpdate);
                                bibliographyBLL.Create(newBibliography, new Folder(), false);
                                if (ShowNotify != null && originalBibliography != null)
                                {
                                    if (transmissionAutoUpdate.State == BibliographyAutoUpdateState.B_WaitForArtificialRegeneration)
                                    {
                                        ShowNotify("题录更新" + '\uE666', "更新任务已完成，等待人工处理");
                                    }
                                    else
                                    {
                                        ShowNotify("题录更新", "更新任务已完成");
                                    }
                                }


                            }
                        }
                        ts.Complete();
                    }
                }
            }
            catch (Exception ex)
            {
                EventLogProcess.Write(ex);
            }
        }


        /// <summary>
        /// 提交更新任务
        /// </summary>
        /// <param name="bibliographyAutoUpdates"></param>
        private static void SubmitUpdateTask(List<Model.BibliographyAutoUpdate> bibliographyAutoUpdates)
        {
            // Null or empty input does nothing.
            if (bibliographyAutoUpdates != null && bibliographyAutoUpdates.Count > 0)
            {
                List<UpdateTask> tasks = new List<UpdateTask>();
                // Each original is loaded once per distinct BibliographyID and kept here for the
                // second pass.
                Dictionary<Guid, Bibliography> dicBibIDs = new Dictionary<Guid, Bibliography>();
                foreach (Model.BibliographyAutoUpdate bibliographyAutoUpdate in bibliographyAutoUpdates)
                {
                    Bibliography orginalBibliography = bibliographyBLL.GetBibliographyByBibliograpyId(bibliographyAutoUpdate.BibliographyID, true);
                    if (orginalBibliography != null)
                    {
                        UpdateTask task;
                        task = new UpdateTask()
                        {
                            Type = orginalBibliography.Type,
                            BibliographyId = orginalBibliography.BibliographyId,
                            BibliographyTitle = orginalBibliography.Title,
                            Language = StringTool.GetLanguage(orginalBibliography.Title).ToString(),
                            Authors = orginalBibliography.Authors,
                            SearchType = Ixririo.EvleVo.Model.SearchType.BibliographyAutoUpdate
                        };
                        tasks.Add(task);
                        if (!dicBibIDs.ContainsKey(orginalBibliography.BibliographyId))
                        {
                            dicBibIDs.Add(orginalBibliography.BibliographyId, orginalBibliography);
                        }
                    }
                }
                Bibliography tempBib;
                try
                {
                    // For every record, a copy of the original is saved under a new id with
                    // Reserve 1 as its backup, and the record moves to B_Processing with StartDate
                    // set. All of this is one transaction, so a failure is logged and nothing is
                    // committed.
                    using (TransactionScope ts = new TransactionScope())
                    {
                        foreach (Model.BibliographyAutoUpdate bibliographyAutoUpdate in bibliographyAutoUpdates)
                        {
                            tempBib = null;
                            if (dicBibIDs.ContainsKey(bibliographyAutoUpdate.BibliographyID))
                            {
                                tempBib = dicBibIDs[bibliographyAutoUpdate.BibliographyID];
                            }
                            if (tempBib == null)
                            {
                                tempBib = bibliographyBLL.GetBibliographyByBibliograpyId(bibliographyAutoUpdate.BibliographyID, true);
                            }
                            if (tempBib != null)
                            {
                                tempBib.BibliographyId = System.Guid.NewGuid();
                                tempBib.Reserve = 1;
                                bibliographyBLL.Create(tempBib, new Folder(), false);
                            }
                            // A record whose bibliography no longer exists still moves to
                            // B_Processing, with an empty PrimaryBibliographyId.
                            bibliographyAutoUpdate.PrimaryBibliographyId = tempBib == null ? Guid.Empty : tempBib.BibliographyId;
                            bibliographyAutoUpdate.State = BibliographyAutoUpdateState.B_Processing;
                            bibliographyAutoUpdate.StartDate = System.DateTime.Now;
                            bibliographyAutoUpdateDAL.Update(bibliographyAutoUpdate);
                        }
                        ts.Complete();
                    }
                }
                catch (Exception ex)
                {
                    EventLogProcess.Write(ex);
                }
            }
        }


        /// <summary>
        /// 题录更新
        /// </summary>
        /// <param name="autoUpdate"></param>
        private static void ProcessBibAutoUpdate(Model.BibliographyAutoUpdate autoUpdate)
        {
            try
            {
                // A record whose bibliography has been deleted is removed from the queue instead
                // of being processed.
                Bibliography transmissionBibliography = bibliographyBLL.GetBibliographyByBibliograpyId(autoUpdate.BibliographyID, true);
                if (transmissionBibliography == null)
                {
                    bibliographyAutoUpdateDAL.Delete(autoUpdate.BibliographyAutoUpdateID);
                    return;
                }
                // Makes sure resolver settings are cached before the manager and
                // GetConfigureResolvers read them.
                LoadResolvers();
                Bibliography newBib;
                if (transmissionBibliography != null)
                {
                    //创建一份备份到PrimaryBibliographyId
                    newBib = transmissionBibliography.Clone() as Bibliography;
                    // The clone gets a new id and Reserve 1 and is saved as the backup. Its id
                    // goes to PrimaryBibliographyId so DeleteBibliographyAutoUpdate can remove it
                    // later. Setting B_Processing and StartDate before the fetch means an
                    // interrupted run leaves the record where GetRenewalsPending finds it on the
                    // next start, and gives UserDate its starting time.
                    newBib.BibliographyId = System.Guid.NewGuid();
                    newBib.Reserve = 1;
                    bibliographyBLL.Create(newBib, new Folder(), false);
                    autoUpdate.PrimaryBibliographyId = newBib == null ? Guid.Empty : newBib.BibliographyId;
                    autoUpdate.State = BibliographyAutoUpdateState.B_Processing;
                    autoUpdate.StartDate = System.DateTime.Now;
                    bibliographyAutoUpdateDAL.Update(autoUpdate);
                }

                // The manager is built from the full resolver cache, while the Extractor call
                // below limits the search to the resolvers listed in the record's AccessDatabase
                // string.
                OfficialMetadataResolveManager compareManager = new OfficialMetadataResolveManager(ResolvesCache);
                List<OfficalMetaProcessData> datas = new List<OfficalMetaProcessData>();
                string url = string.Empty;
                //获取作者姓名   目前取作者列表的第一个作者
                List<string> searchWords = new List<string>();
                // Extra search words depend on the type. Book, Archive, Patent, Degree and Journal
                // use the first author's FullName, Database uses Media, and Standard uses ISSN.
                // Any other type, or a missing value, passes an empty array, so the search relies
                // on the title alone.
                switch (transmissionBibliography.Type)
                {
                    case BibliographyType.Book:
                    case BibliographyType.Archive:
                    case BibliographyType.Patent:
                    case BibliographyType.Degree:
                    case BibliographyType.Journal:
                        if (transmissionBibliography.Authors != null && transmissionBibliography.Authors.Length > 0)
                            searchWords.Add(transmissionBibliography.Authors[0].FullName);
                        break;
                    case BibliographyType.Database:
                        if (!string.IsNullOrEmpty(transmissionBibliography.Media))
                            searchWords.Add(transmissionBibliography.Media);
                        break;
                    case BibliographyType.Standard:
                        if (!string.IsNullOrEmpty(transmissionBibliography.ISSN))
                            searchWords.Add(transmissionBibliography.ISSN);
                        break;
                }




                // The login handlers are copied onto static fields of
                // OfficialMetadataResolveManager before every fetch, so the handlers assigned here
                // at that moment are the ones used.
                OfficialMetadataResolveManager.LoginFailure = LoginFailure;
                OfficialMetadataResolveManager.LoginValidate = LoginValidate;
                OfficialMetadataResolveManager.LoginValidateError = LoginValidateError;
                // The title's detected language is passed as text so the extractor can choose how
                // to search.
                string language = StringTool.GetLanguage(transmissionBibliography.Title).ToString();
                BibliographyAutoUpdateState errorType = BibliographyAutoUpdateState.B_NotFound;
                // GetConfigureResolvers returns null for an empty AccessDatabase string and drops
                // ids that are not in the cache.
                Bibliography newBibliography = compareManager.Extractor(
                    transmissionBibliography.Title, language, transmissionBibliography.Type, GetConfigureResolvers(autoUpdate.AccessDatabase),
                    transmissionBibliography.BibliographyId, out datas, out url, searchWords.ToArray(), out errorType);

                if (newBibliography == null)
                {
                    //更新状态为更新失败
                    switch (errorType)
                    {
                        // Only login and IP errors are kept as reported; every other error becomes
                        // B_NotFound.
                        case BibliographyAutoUpdateState.B_UserNameOrPassError:
                        case BibliographyAutoUpdateState.B_IPError:
                            autoUpdate.State = errorType;
                            break;
                        default:
                            autoUpdate.State = BibliographyAutoUpdateState.B_NotFound;
                            break;
                    }

                    autoUpdate.CompleteDate = DateTime.Now;
                    // Elapsed time is computed as in the other completion paths, from StartDate to
                    // CompleteDate.
                    autoUpdate.UserDate = DataFormat.ConvertTime(autoUpdate.CompleteDate, autoUpdate.StartDate);
                    bibliographyAutoUpdateDAL.Update(autoUpdate);
                    if (ShowNotify != null && transmissionBibliography != null)
                    {
                        // The notification names the bibliography's title so the user can tell
                        // which item failed.
                        ShowNotify("题录自动更新", "题录：“" + transmissionBibliography.Title + "” 未找到官方数据。");
                    }
                }
                else
                {
                    // Authors are processed with the id the fetched record arrived with, before
                    // that id is replaced by a new Guid. Reserve is set to 1, as on the backup
                    // copy.
                    if (newBibliography.Authors != null)
                    {
                        newBibliography.Authors = AuthorNameProcess.AuthorDispostNew(newBibliography.Authors, newBibliography.BibliographyId);
                    }
                    newBibliography.BibliographyId = System.Guid.NewGuid();
                    newBibliography.Reserve = 1;

                    //创建批量自动更新附件
                    if (!string.IsNullOrEmpty(newBibliography.Url) && string.IsNullOrEmpty(transmissionBibliography.Url))
                    {
                        // A web link attachment titled 网页 is added to the local bibliography only
                        // when the fetched record has a Url and the local one has none. A
                        // bibliography that already has a Url gets no attachment.
                        Attachment link = new Attachment()
                        {
                            AttachmentId = System.Guid.NewGuid(),
                            BibliographyId = transmissionBibliography.BibliographyId,
                            Address = newBibliography.Url,
                            DateCreated = DateTime.Now,
                            Deleted = ItemDeleted.None,
                            LastUpdate = DateTime.Now,
                            OpenCount = 0,
                            Size = 0,
                            Title = "网页",
                            Type = AttachmentType.URL
                        };
                        attachmentBll.Create(link, transmissionBibliography);
                    }
                    // Merges into the local bibliography with no exclusions. A false result, from
                    // OldMetadate meeting a non-empty local value, leaves the record for manual
                    // handling and skips the UI refresh.
                    if (!BibliographyAutoUpdateReplase(transmissionBibliography, newBibliography, autoUpdate.Rule, null))
                    {
                        autoUpdate.State = BibliographyAutoUpdateState.B_WaitForArtificialRegeneration;
                    }
                    else
                    {
                        autoUpdate.State = BibliographyAutoUpdateState.B_Complete;
                        //刷新题录UI  生僻字查询会用到
                        if (RefurbishBibliography != null)
                        {
                            // The UI is asked to refresh the merged bibliography, with 1 as
                            // isTreated.
                            RefurbishBibliography(transmissionBibliography, 1);
                        }
                      
                    }
                    // CustomString1 of the fetched record, when set, is recorded as the record's
                    // Souce.
                    if (!string.IsNullOrEmpty(newBibliography.CustomString1))
                    {
                        autoUpdate.Souce = newBibliography.CustomString1;
                    }
                    // The official copy's id is recorded in both outcomes, so a record waiting for
                    // manual handling still points at the fetched data.
                    autoUpdate.OfficialBibliographyId = newBibliography.BibliographyId;
                    autoUpdate.CompleteDate = DateTime.Now;
                    autoUpdate.UserDate = DataFormat.ConvertTime(autoUpdate.CompleteDate, autoUpdate.StartDate);
                    bibliographyAutoUpdateDAL.Update(autoUpdate);
                    
                    // The fetched record is stored as its own bibliography, separate from the
                    // local one, and is referenced only through OfficialBibliographyId.
                    bibliographyBLL.Create(newBibliography, new Folder(), false);
                    if (ShowNotify != null && transmissionBibliography != null)
                    {
                        // The notification wording differs for the manual-handling state and the
                        // completed state.
                        if (autoUpdate.State == BibliographyAutoUpdateState.B_WaitForArtificialRegeneration)
                        {
                            ShowNotify("题录自动更新" + '\uE666', "题录：“" + transmissionBibliography.Title + "” 已获取官方数据，等待人工处理。");
                        }
                        else
                        {
                            ShowNotify("题录自动更新", "题录：“" + transmissionBibliography.Title + "” 已更新完成。");
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception marks the record B_NotFound, so it drops out of the polling query.
                // If this Update also throws, the exception reaches Process.
                autoUpdate.State = BibliographyAutoUpdateState.B_NotFound;
                autoUpdate.CompleteDate = DateTime.Now;
                autoUpdate.UserDate = DataFormat.ConvertTime(autoUpdate.CompleteDate, autoUpdate.StartDate);
                bibliographyAutoUpdateDAL.Update(autoUpdate);
                EventLogProcess.Write(ex);
            }
        }

        /// <summary>
        /// 加载数据库配置
        /// </summary>
        private static void LoadResolvers()
        {
            // Double-checked loading. The unlocked count test skips the lock once the cache is
            // filled, and the second test inside the lock stops a thread that was waiting from
            // loading the data again.
            if (resolvesCache.Count == 0)
            {
                lock (resolvesCache)
                {
                    // The resolver list is read inside the lock, before the second count test.
                    List<Resolvers> resolvers = ResolversBLL.GetAllResolvers();
                    NameValueCollection nameValueCollection;
                    if (resolvesCache.Count == 0)
                    {
                        foreach (Resolvers resolver in resolvers)
                        {
                            List<ResolverConfigures> resolverConfigures = ResolverConfiguresBLL.GetResolverConfiguresByResolverId(resolver.ResolverID);
                            // Login details are looked up by the resolver's own id; a resolver
                            // without them gets no username or password entries.
                            LoginInfo loginInfo = LoginInfoDAL.SelectItemByItemId(resolver.ResolverID);

                            // Each resolver maps to a NameValueCollection. Its entries are the
                            // username and password when present, then every configured key that
                            // is not null or empty. NameValueCollection.Add keeps repeated keys as
                            // multiple values under one key.
                            nameValueCollection = new NameValueCollection();
                            if (loginInfo != null)
                            {
                                nameValueCollection.Add("username", loginInfo.UserName);
                                nameValueCollection.Add("password", loginInfo.Password);
                            }
                            foreach (ResolverConfigures configure in resolverConfigures)
                            {
                                if (!string.IsNullOrEmpty(configure.Key))
                                {
                                    nameValueCollection.Add(configure.Key, configure.Value);
                                }
                            }
                            // ContainsKey uses the equality defined for Resolvers objects, so a
                            // resolver already present keeps its first collection.
                            if (!resolvesCache.ContainsKey(resolver))
                            {
                                resolvesCache.Add(resolver, nameValueCollection);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 获取解析的数据库
        /// </summary>
        /// <returns></returns>
        public static List<Resolvers> GetConfigureResolvers(string resolversStr)
        {
            // Locks the cache while reading. LoadResolvers takes the same lock again, which is
            // allowed because Monitor locks are re-entrant on one thread.
            lock (resolvesCache)
            {
                if (resolvesCache.Count < 1)
                {
                    LoadResolvers();
                }
                List<Guid> resolverIdStrS = new List<Guid>();
                // A null or empty string returns null, not an empty list, so callers must accept
                // null.
                if (string.IsNullOrEmpty(resolversStr))
                {
                    return null;
                }
                List<Resolvers> resolvers = new List<Resolvers>();
                string[] resolverIdStrS2 = resolversStr.Split(new char[] { '\uE666' }, StringSplitOptions.RemoveEmptyEntries);
                foreach (string resolverId in resolverIdStrS2)
                {
                    foreach (KeyValuePair<Resolvers, NameValueCollection> dic in ResolvesCache)
                    {
                        if (dic.Key.ResolverID.ToString() == resolverId)
                        {
                            resolvers.Add(dic.Key);
                            break;
                        }
                    }
                }
                return resolvers;
            }

        }

        /// <summary>
        /// 题录自动更新进程
        /// </summary>
        public static void BibliographyAutoProcess()
        {
            // Each call starts a new background thread running Process. IsBackground lets the
            // application exit without waiting for the thread's endless loop.
            ThreadStart ts = new ThreadStart(Process);
            Thread t = new Thread(ts);
            t.IsBackground = true;
            t.Name = "题录自动更新";
            t.Start();
        }


        /// <summary>
        /// 提交任务
        /// </summary>
        /// <param name="bibliographies"></param>
        public static void AutoUpdateTask(List<Bibliography> bibliographies, BibliographyAutoUpdateRule autoRule)
        {
            // Null or empty input adds nothing.
            if (bibliographies == null || bibliographies.Count <= 0)
            {
                return;
            }
            List<Model.BibliographyAutoUpdate> bibliographyAutoUpdates = new List<Model.BibliographyAutoUpdate>();
            Model.BibliographyAutoUpdate bibliographyAutoUpdate;
            foreach (Bibliography bibliography in bibliographies)
            {
                // JudgeBibliographyIntegrality sets Integerity, and bibliographies with the value
                // 2 or 12 are left out of the queue.
                bibliographyBLL.JudgeBibliographyIntegrality(bibliography);
                if (bibliography.Integerity == 2 || bibliography.Integerity == 12)
                {
                    continue;
                }
                // Each queued record gets a new id, the current time as ReferDate, and the
                // resolver list chosen from the bibliography's Url and Title.
                bibliographyAutoUpdate = new Model.BibliographyAutoUpdate();
                bibliographyAutoUpdate.BibliographyAutoUpdateID = System.Guid.NewGuid();
                bibliographyAutoUpdate.BibliographyID = bibliography.BibliographyId;
                bibliographyAutoUpdate.ReferDate = DateTime.Now;
                bibliographyAutoUpdate.AccessDatabase= GetAccessDatabaseIdByBib(bibliography.Url,bibliography.Title);
                bibliographyAutoUpdates.Add(bibliographyAutoUpdate);
            }
            // Stored as B_WaitProcess with the caller's rule. Every id here is new and not yet
            // stored, so AutoInsertOrUpdate inserts them all after one lookup each.
            AutoInsertOrUpdate(bibliographyAutoUpdates, autoRule,BibliographyAutoUpdateState.B_WaitProcess);

        }

        /// <summary>
        /// 通过RSS 接收的数据添加更新题录
        /// </summary>
        /// <param name="bibliographies"></param>
        /// <param name="rssUrl"></param>
        public static void AddRssAutoUpdateTask(List<Bibliography> bibliographies, string rssUrl)
        {
            // RSS items are queued with OfficialMetadate, so non-empty fetched values overwrite
            // local ones.
            AutoUpdateTask(bibliographies, BibliographyAutoUpdateRule.OfficialMetadate);

        }
        /// <summary>
        /// 通过Address的值来判断 库名称
        /// </summary>
        /// <param name="resolver"></param>
        /// <returns></returns>
        private static string GetKeyByAddress(Resolvers resolver)
        {
            string url = string.Empty;
            string mainUrlRegExStr2 = @"http:[\s\S]*\.(?<Key>[\s\S]*)\.";
            System.Text.RegularExpressions.Regex urlRegEx2 = null;
            if (resolver.DatabaseAddress.LastIndexOf(".com") > 0)
            {
                urlRegEx2 = new System.Text.RegularExpressions.Regex(mainUrlRegExStr2 + "com", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                if (urlRegEx2.IsMatch(resolver.DatabaseAddress))
                    url = urlRegEx2.Match(resolver.DatabaseAddress).Groups["Key"].Value.ToString() + ".com";
            }
            else if (resolver.DatabaseAddress.LastIndexOf(".org") > 0)
            {
                urlRegEx2 = new System.Text.RegularExpressions.Regex(mainUrlRegExStr2 + "org", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                if (urlRegEx2.IsMatch(resolver.DatabaseAddress))
                    url = urlRegEx2.Match(resolver.DatabaseAddress).Groups["Key"].Value.ToString() + ".org";
            }
            else if (resolver.DatabaseAddress.LastIndexOf(".net") > 0)
            {
                urlRegEx2 = new System.Text.RegularExpressions.Regex(mainUrlRegExStr2 + "net", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                if (urlRegEx2.IsMatch(resolver.DatabaseAddress))
                    url = urlRegEx2.Match(resolver.DatabaseAddress).Groups["Key"].Value.ToString() + ".net";
            }
            else if (resolver.DatabaseAddress.LastIndexOf(".edu") > 0)
            {
                urlRegEx2 = new System.Text.RegularExpressions.Regex(mainUrlRegExStr2 + "edu", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                if (urlRegEx2.IsMatch(resolver.DatabaseAddress))
                    url = urlRegEx2.Match(resolver.DatabaseAddress).Groups["Key"].Value.ToString() + ".edu";
            }
            else if (resolver.DatabaseAddress.LastIndexOf(".gov") > 0)
            {
                urlRegEx2 = new System.Text.RegularExpressions.Regex(mainUrlRegExStr2 + "gov", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                if (urlRegEx2.IsMatch(resolver.DatabaseAddress))
                    url = urlRegEx2.Match(resolver.DatabaseAddress).Groups["Key"].Value.ToString() + ".gov";
            }
            else if (resolver.DatabaseAddress.LastIndexOf(".cn") > 0)
            {
                urlRegEx2 = new System.Text.RegularExpressions.Regex(mainUrlRegExStr2 + "cn", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                if (urlRegEx2.IsMatch(resolver.DatabaseAddress))
                    url = urlRegEx2.Match(resolver.DatabaseAddress).Groups["Key"].Value.ToString() + ".cn";
            }
            return url;
        }
        /// <summary>
        /// 断题录匹配的数据库
        /// </summary>
        /// <param name="bibliographies"></param>
        public static string GetAccessDatabaseIdByBib(string url, string title)
        {
            string strID = string.Empty;
            System.Collections.Generic.Dictionary<Guid, Resolvers> resolverIds = new System.Collections.Generic.Dictionary<Guid, Resolvers>();
            List<Guid> resolverIdStrS = new List<Guid>();
            // Collects the cached resolvers by id, keeping the first for any repeated id. Reading
            // ResolvesCache loads the cache if it is empty.
            foreach (KeyValuePair<Resolvers, NameValueCollection> dic in ResolvesCache)
            {
                if (!resolverIdStrS.Contains(dic.Key.ResolverID))
                {
                    resolverIdStrS.Add(dic.Key.ResolverID);
                    resolverIds.Add(dic.Key.ResolverID, dic.Key);
                }
            }
            // URL prefixes known for each resolver come from
            // IsIEByResolver.GetOnlineDatabaseUrlProfix.
            System.Collections.Generic.Dictionary<Guid, System.Collections.Generic.List<Ixririo.EvleVo.Model.OnlineDatabaseUrlProfix>> dicIEByResolvers =
               IsIEByResolver.GetOnlineDatabaseUrlProfix();
            bool IsFound = false;
            StringBuilder builder = new StringBuilder();
            // Every prefix contained in the Url adds its ResolverID followed by the separator. A
            // resolver with two matching prefixes is added twice, and matched resolvers do not
            // have to be in the cache.
            if (!string.IsNullOrEmpty(url))
            {
                foreach (KeyValuePair<Guid, List<OnlineDatabaseUrlProfix>> kvp in dicIEByResolvers)
                {
                    foreach (OnlineDatabaseUrlProfix profix in kvp.Value)
                    {
                        if (url.Contains(profix.UrlMainProfix))
                        {
                            builder.Append(profix.ResolverID.ToString());
                            builder.Append('\uE666');
                            IsFound = true;
                        }
                    }
                }
            }
            // Without a Url match, the title's language decides. CTSystem titles pick resolvers
            // whose HoldStringData contains zh-CHS, and all others pick those containing en,
            // matched as substrings.
            if (!IsFound)
            {
                string holdStr = string.Empty;
                if (StringTool.GetLanguage(title) == LanguageSystemEnum.CTSystem)
                {
                    holdStr = "zh-CHS";
                }
                else
                {
                    holdStr = "en";
                }
                foreach (KeyValuePair<Guid, Resolvers> kvp in resolverIds)
                {
                    if (kvp.Value.HoldStringData.Contains(holdStr))
                    {
                        builder.Append(kvp.Value.ResolverID.ToString());
                        builder.Append('\uE666');
                    }
                }
            }
            string id = builder.ToString();
            int index = id.LastIndexOf('\uE666');
            if (index != -1)
            {
                id = id.Remove(index, 1);
            }
            strID = id;
            return strID;
        }

        #endregion
        #region 成员变量
        /// <summary>
        /// 题录DAL
        /// </summary>
        private static PhysicalData<Bibliography> bibliographyDAL = PhysicalData<Bibliography>.GetInstance(Configuration.UserContext.Current.UserId);
        /// <summary>
        /// 题录自动更新DAL
        /// </summary>
        private static PhysicalData<Model.BibliographyAutoUpdate> bibliographyAutoUpdateDAL = PhysicalData<Model.BibliographyAutoUpdate>.GetInstance(Configuration.UserContext.Current.UserId);
        /// <summary>
        /// DownLoadFullFile
        /// </summary>
        private static PhysicalData<DownLoadFullFile> DownLoadFullFileDAL = PhysicalData<DownLoadFullFile>.GetInstance(Configuration.UserContext.Current.UserId);
         /// <summary>
        /// 登录信息DAL
        /// </summary>
        private static PhysicalData<LoginInfo> LoginInfoDAL = PhysicalData<LoginInfo>.GetInstance(Configuration.UserContext.Current.UserId);
        /// <summary>
        /// BibliographyBLL
        /// </summary>
        private static BibliographyBLL bibliographyBLL = new BibliographyBLL();

        /// <summary>
        /// AttachmentBll
        /// </summary>
        private static AttachmentBLL attachmentBll = new AttachmentBLL();


        /// <summary>
        /// dicMissionIds
        /// </summary>
        private static Dictionary<Guid, BackMissionEventArgs> dicEventArgs = new Dictionary<Guid, BackMissionEventArgs>();

        /// <summary>
        /// AutoUpdateBib
        /// </summary>
        private static AutoUpdateBib autoUpdateProcess = new AutoUpdateBib();

        /// <summary>
        /// 在Core类库中的实现再和UI交互一次，
        /// </summary>
        public static ShowNotifyIcon ShowNotify = new ShowNotifyIcon(delegate { });
        /// <summary>
        /// 刷新 Bibliography UI
        /// </summary>
        public static UpdateBibliography RefurbishBibliography = new UpdateBibliography(delegate { });
        /// <summary>
        /// 数据库配置缓存
        /// </summary>
        private static Dictionary<Resolvers, NameValueCollection> resolvesCache = new Dictionary<Resolvers, NameValueCollection>();
        //=============================================================================================================================================
        #endregion
    }


    /// <summary>
    /// Signature of ShowNotify. ProcessBibAutoUpdate and GetResultProcess pass a title and a
    /// message text.
    /// </summary>
    public delegate void ShowNotifyIcon(String msg, String msgDetail);

}

namespace EvleVo.KMS.Clients
{
    /// <summary>
    /// Signature of RefurbishBibliography. ProcessBibAutoUpdate passes the merged bibliography and
    /// 1 after a completed update.
    /// </summary>
    public delegate void UpdateBibliography(Bibliography bibliography, int isTreated);
}
