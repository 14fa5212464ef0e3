/*
 * Runs searches against a library through a search plug-in built from assembly bytes stored with
 * the library record, doing the work on background threads and reporting through two events.
 * SimpleSearch, AdvSearch and MoreResult first settle access through CheckAccess, or through the
 * GetAccount dialog and a plug-in login, and then start a processing thread. That thread runs the
 * plug-in search or next page and hands the raw page to a fill thread, which turns it into
 * NFSearchResult items, appends them to Results and raises the data and status events. The caller
 * and both threads share SearcherStatus, SearcherErrorCode, SearcherOpertionType, Results and
 * TotalResult, and Stop and ReInit abort running threads before new work starts. ChangeDataBase
 * switches library and plug-in only after access on the new library is confirmed.
 */
using System;
using System.Net;
using EvleVo.Proofread.Server.Common.Interface;
using System.Windows.Forms;
using System.Threading;
using EvleVo.Proofread.Server.Common.Model;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Web;
using System.Reflection;
using System.Runtime.CompilerServices;
using EvleVo.KMS.Clients.Model;
using EvleVo.KMS.Clients.Configuration;
using SearchResult = EvleVo.Proofread.Server.Common.Model.SearchResult;

namespace EvleVo.KMS.Clients.Business
{
    /// <summary>
    /// 定义 搜索器类
    /// 能： 简单/高级 搜索 、更新拉取
    /// 可以主动 停止、切换资源库、更改参数
    /// </summary>
    public class Searcher
    {
        /// <summary>
        /// Static, so its initializer runs once, when the class is first used, and every Searcher
        /// shares a store bound to the user id current at that moment. CheckAccess and
        /// CheckFullTextAccess read the saved accounts for a library from it.
        /// </summary>
        private static PhysicalData<LoginInfo> loginDAL = PhysicalData<LoginInfo>.GetInstance(UserContext.Current.UserId);
        /// <summary>
        /// 是否已经登录过
        /// 首次搜索
        /// 更改资源库
        /// 修改加密参数
        /// 分别算首次搜索，首次搜索之后的搜索
        /// </summary>
        public bool isLogin = false;
        /// <summary>
        /// Backing field for SearcherNotifyEvent. Each notification passes the Searcher itself, so
        /// handlers read the status, error code and counters from it, and handlers run on whichever
        /// thread raises it, often a processing or fill thread.
        /// </summary>
        private SearcherNotify searcherNotifyEvent;
        /// <summary>
        /// Backing field for SearcherDataChangeEvent, which FillBibThread raises with the items
        /// added from one page.
        /// </summary>
        private SearcherDataChangeHandle dataChangeEvent;
        /// <summary>
        /// InnerSimpleSearch holds this lock around the plug-in search, so two simple-search
        /// threads never run it at once. The lock is released once the fill thread is started, so
        /// filling runs outside it.
        /// </summary>
        private object lockObj = new object();


        /// <summary>
        /// 初始化一下相应的字段
        /// </summary>
        public Searcher(Resolvers resolver)
        {
            // Each instance gets a new id, so code that holds several searchers can tell them
            // apart.
            this.SearcherID = Guid.NewGuid();
            this.CurrentResolver = resolver;
            try
            {
                // The plug-in type named by ClassType is created from the library's assembly
                // bytes. Any failure here is swallowed and leaves DatabaseProcess null, including
                // a library with no assembly data, for which LoadResolverAssembly returns null and
                // CreateInstance throws. InnerSimpleSearch and InnerAdvSearch then do nothing,
                // because they check DatabaseProcess first.
                this.DatabaseProcess = LoadResolverAssembly(resolver).CreateInstance(resolver.ClassType) as IDatabaseProcess;
            }
            catch
            {
            }
            // While this is false, the next SimpleSearch, AdvSearch or MoreResult runs CheckAccess
            // before it searches.
            this.isLogin = false;
        }


        /// <summary>
        /// 资源登录信息
        /// </summary>
        public LoginInfo SearchLoginInfo { get; set; }

        /// <summary>
        /// 全文登录信息
        /// </summary>
        public LoginInfo FullTextLoginInfo { get; set; }
        private EvleVo.KMS.Clients.Model.AdvSeacherParam advSearch { get; set; }

        /// <summary>
        /// 用于记录更改数据库时的数据库操作对象
        /// </summary>
        public IDatabaseProcess TempDatabaseProcess { get; set; }



        /// <summary>
        /// 检索状态
        /// </summary>
        public virtual EnumSearcherStatus SearcherStatus { get; protected set; }

        /// <summary>
        /// 分页统计
        /// </summary>
        public int PageCount { get; set; }

        /// <summary>
        /// 总共检索出的结果数
        /// </summary>
        public virtual int TotalResult { get; protected set; }

        /// <summary>
        /// 最大检索结果数
        /// </summary>
        public virtual int MaxResult { get; protected set; }

        /// <summary>
        /// 当前使用的资源库
        /// </summary>
        public virtual Resolvers CurrentResolver { get; set; }

        /// <summary>
        /// 数据库操作
        /// </summary>
        private IDatabaseProcess DatabaseProcess { get; set; }

        /// <summary>
        /// 检索器使用过的cookies用于书库操作
        /// </summary>
        public virtual CookieCollection SearcherCookie { get; protected set; }

        /// <summary>
        /// 当前检索器ID，有可能外部知道多个检索器的ID，需要对检索器管理使用
        /// </summary>
        public virtual Guid SearcherID { get; protected set; }

        /// <summary>
        /// 检索器返回的检索结果，有可能需要和Control进行捆绑
        /// </summary>
        public virtual List<NFSearchResult> Results { get; protected set; }

        /// <summary>
        /// 参数变化事件，变化的参数用Sender传出
        /// </summary>
        public event SearcherNotify SearcherNotifyEvent
        {
            // Synchronized on an instance accessor locks the Searcher object, so concurrent add
            // and remove calls cannot lose a handler while the delegate is combined and stored
            // back.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { searcherNotifyEvent = (SearcherNotify)Delegate.Combine(searcherNotifyEvent, value); }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { searcherNotifyEvent = (SearcherNotify)Delegate.Remove(searcherNotifyEvent, value); }
        }

        /// <summary>
        /// 检索器操作类型
        /// </summary>
        public virtual EnumSearcherOpertionType SearcherOpertionType { get; protected set; }

        /// <summary>
        /// 错误代码
        /// </summary>
        public virtual EnumSearcherErrorCode SearcherErrorCode { get; protected set; }

        /// <summary>
        /// 错误扩展代码
        /// </summary>
        public virtual String ErrorMessage { get; protected set; }

        /// <summary>
        /// 当为需要进行登录资源库使用是，调用此函数
        /// </summary>
        public virtual GetAccountHandle GetAccount { get; set; }

        /// <summary>
        /// 当检索出结果后，返回结构
        /// </summary>
        public event SearcherDataChangeHandle SearcherDataChangeEvent
        {
            // These accessors lock the Searcher object in the same way as the SearcherNotifyEvent
            // accessors.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { dataChangeEvent = (SearcherDataChangeHandle)Delegate.Combine(dataChangeEvent, value); }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { dataChangeEvent = (SearcherDataChangeHandle)Delegate.Remove(dataChangeEvent, value); }
        }

        /// <summary>
        /// 用于异步搜索
        /// </summary>
        private Thread processingThread { get; set; }

        /// <summary>
        /// 用于记录待补充的书目信息
        /// </summary>
        private Queue<NFSearchResult> waitForFillBibligraphy;
        /// <summary>
        /// Holds the fill thread started by the latest search or page. Stop aborts it together with
        /// processingThread.
        /// </summary>
        private Thread backgrounpFillThread;

        /// <summary>
        /// 简单检索——线程执行单元
        /// </summary>
        /// <param name="ParObject">关键字参数</param>
        public void ThreadMethod(object ParObject)
        {
            // Exceptions are written to the console and not rethrown, so a failing search ends
            // only this thread. A ThreadAbortException raised by Stop, which InnerSimpleSearch
            // lets through, is also logged here, and then the runtime raises it again at the end
            // of the catch block and the thread ends.
            try
            {
                InnerSimpleSearch(ParObject);
            }
            catch (Exception ex)
            {
                Console.WriteLine("简单搜索失败！" + ex.Message);
                Console.WriteLine(ex.StackTrace);
            }
        }

        /// <summary>
        /// 高级检索——线程执行单元
        /// </summary>
        public void ThreadMethodAdv(object ParObject)
        {
            // As in ThreadMethod, exceptions are only written to the console, so a failing
            // advanced search ends its thread quietly instead of ending the process.
            try
            {
                InnerAdvSearch(ParObject);
            }
            catch (Exception ex)
            {
                Console.WriteLine("高级搜索失败！" + ex.Message);
                Console.WriteLine(ex.StackTrace);
            }
        }

        #region 提供的公共方法
        /// <summary>
        /// 简单检索
        /// </summary>
        /// <param name="keyword">关键字</param>
        public virtual void SimpleSearch(string keyword)
        {
            // Once a login has succeeded, searches skip CheckAccess and start at once. Every path
            // calls ReInit first, which aborts earlier threads and raises a reset notification
            // before any new thread starts.
            if (this.isLogin == true)
            {
                this.ReInit();
                // The thread is a background thread, so it does not keep the process alive on
                // exit. The keyword is the thread argument, and ThreadMethod passes it on to
                // InnerSimpleSearch.
                ParameterizedThreadStart start = new ParameterizedThreadStart(ThreadMethod);
                this.processingThread = new Thread(start);
                this.processingThread.Name = "SimpleSearch";
                this.processingThread.IsBackground = true;
                this.processingThread.Start(keyword);
            }
            else
            {
                this.ReInit();
                // Codes from CheckAccess: 0 starts the search, 1 or 3 asks the user for an
                // account, and 2 or 7 report AccessDenied. For example, a library with HoldIntData
                // 1 and IsAutoBibLogin 0 gives 0, so the search starts and isLogin is set for
                // later searches.
                int ret = this.CheckAccess(CurrentResolver);
                if (ret == 0)
                {
                    // isLogin is set before the thread starts, so a second SimpleSearch made while
                    // this one runs also skips CheckAccess.
                    this.isLogin = true;
                    ParameterizedThreadStart start = new ParameterizedThreadStart(ThreadMethod);
                    this.processingThread = new Thread(start);
                    this.processingThread.Name = "SimpleSearch";
                    this.processingThread.IsBackground = true;
                    this.processingThread.Start(keyword);
                }
                else if (ret == 1 || ret == 3)
                {
                    // 获取账号
                    if (GetAccount != null)
                    {
                        string user = string.Empty;
                        string pwd = string.Empty;
                        string validate = string.Empty;
                        byte[] imageByte = null;
                        // For code 3, the plug-in that searches supplies the validation image shown
                        // in the account dialog, so the code entered is one for its own login.
                        if (ret == 3)
                        {
                            IDatabaseProcess tempDatbaseProcess = this.DatabaseProcess;
                            if ((tempDatbaseProcess is IDatabaseProcessLoginEx))
                            {
                                IDatabaseProcessLoginEx process = tempDatbaseProcess as IDatabaseProcessLoginEx;
                                imageByte = process.GetValidateImage();
                            }
                        }
                        // The dialog fills user, pwd and validate by reference, and the plug-in
                        // that searches logs in with them. If the dialog returns false, the login
                        // is refused or GetAccount is null, no search starts and no notification
                        // is raised.
                        IDatabaseProcessLoginEx login = this.DatabaseProcess as IDatabaseProcessLoginEx;
                        if (GetAccount(ref user, ref pwd, ref validate, imageByte, string.Empty, 0, CurrentResolver)
                            && (ret == 3 ? login.Login(user, pwd, validate) : login.Login(user, pwd)) == 0)
                        {
                            this.isLogin = true;
                            // This second ReInit raises another reset notification after the
                            // dialog has closed, and then the search starts as on the code-0 path.
                            this.ReInit();
                            ParameterizedThreadStart start = new ParameterizedThreadStart(ThreadMethod);
                            this.processingThread = new Thread(start);
                            this.processingThread.Name = "SimpleSearch";
                            this.processingThread.IsBackground = true;
                            this.processingThread.Start(keyword);
                        }
                    }
                }
                else if (ret == 7 || ret == 2)
                {
                    // isLogin stays false, so the next search runs CheckAccess again.
                    // SearcherErrorCode holds AccessDenied only while handlers run and is set back
                    // to Sucess straight after, so handlers must read it inside the callback.
                    this.isLogin = false;
                    this.SearcherErrorCode = EnumSearcherErrorCode.AccessDenied;
                    if (this.searcherNotifyEvent != null)
                    {
                        this.searcherNotifyEvent(this);
                    }
                    this.SearcherErrorCode = EnumSearcherErrorCode.Sucess;
                }
            }
        }

        /// <summary>
        /// 获取书目的线程
        /// 拿完结果后，线程通知
        /// </summary>
        private void FillBibThread(object sr1)
        {
            // The argument is the page a processing thread got from GetResult. A null page or any
            // other object ends the thread with no notification, and SearcherStatus stays at the
            // Processing value set before the search.
            SearchResults sr = sr1 as SearchResults;
            if (sr == null)
            {
                return;
            }
            // If the plug-in cannot search, nothing is filled and no notification is raised.
            IDatabaseProcessSearch idps = this.DatabaseProcess as IDatabaseProcessSearch;
            if (idps == null)
            {
                return;
            }
            try
            {
                // The plug-in decides whether items are filled one at a time or as a batch. In the
                // per-item mode each SearchResult gives one NFSearchResult, in page order.
                if (idps.EachEveryItem)
                {
                    // Results is null until ReInit first runs, so the list is created here when
                    // needed.
                    if (this.Results == null)
                        this.Results = new List<NFSearchResult>();

                    List<NFSearchResult> tep = new List<NFSearchResult>();
                    foreach (SearchResult result in sr)
                    {
                        // The plug-in fills one item per call. If any item throws, the whole page
                        // goes to the catch below, and the items already added stay in Results
                        // with no data event.
                        NFSearchResult nf = idps.FillBibligrahyp(result);
                        this.Results.Add(nf);
                        tep.Add(nf);
                    }
                    // The event carries only this page's items (tep), not the whole list, so a
                    // subscriber appends them to what it already holds.
                    if (dataChangeEvent != null)
                    {
                        dataChangeEvent(this, EnumDataChangeType.Add, tep);
                    }
                    this.SearcherErrorCode = EnumSearcherErrorCode.Sucess;
                    // In this mode NoRecode means this page was empty, even when earlier pages
                    // added items.
                    if (sr.Count == 0)
                    {
                        this.SearcherErrorCode = EnumSearcherErrorCode.NoRecode;
                    }
                    // Done is set before the notification. Unlike the failure paths, the code is
                    // not set back to Sucess afterwards, so NoRecode can still be read after the
                    // callback.
                    this.SearcherStatus = EnumSearcherStatus.Done;
                    if (searcherNotifyEvent != null)
                    {
                        searcherNotifyEvent(this);
                    }
                }
                else
                {
                    if (this.Results == null)
                        this.Results = new List<NFSearchResult>();

                    List<NFSearchResult> tep = new List<NFSearchResult>();
                    // The batch call returns the filled list for the whole page at once, and its
                    // items are appended to Results in the order returned.
                    tep = idps.FillBibligrahyps(sr);
                    foreach (NFSearchResult item in tep)
                    {
                        this.Results.Add(item);
                    }
                    if (dataChangeEvent != null)
                    {
                        dataChangeEvent(this, EnumDataChangeType.Add, tep);
                    }
                    this.SearcherErrorCode = EnumSearcherErrorCode.Sucess;
                    // Here NoRecode depends on the whole Results list, so an empty later page
                    // after earlier items still reports Sucess.
                    if (this.Results.Count == 0)
                    {
                        this.SearcherErrorCode = EnumSearcherErrorCode.NoRecode;
                    }
                    this.SearcherStatus = EnumSearcherStatus.Done;
                    if (searcherNotifyEvent != null)
                    {
                        searcherNotifyEvent(this);
                    }

                }
            }
            catch
            {
                // Any exception, from the plug-in fill or from a handler of either event, is
                // reported as Done with AccessDenied. The return skips the automatic fetch of more
                // pages.
                this.SearcherStatus = EnumSearcherStatus.Done;
                this.SearcherErrorCode = EnumSearcherErrorCode.AccessDenied;
                if (searcherNotifyEvent != null)
                {
                    searcherNotifyEvent(this);
                }
                this.SearcherErrorCode = EnumSearcherErrorCode.Sucess;
                return;
            }
            // TotalResult grows by the whole Results count after each fill. With 5 items per page,
            // the first fill takes TotalResult from 0 to 5 and, being under 20, fetches another
            // page. The second fill adds the 10 items now in Results and makes 15. The third adds
            // 15 and makes 30, so the chain stops. A first page with no items leaves TotalResult
            // at 0 and fetches nothing more.
            this.TotalResult += this.Results.Count;
            if (this.TotalResult != 0 && this.TotalResult < 20)
            {
                // InnerMoreResult runs here on the fill thread, not on processingThread, and it
                // stores the thread it starts for the next page in backgrounpFillThread.
                this.InnerMoreResult();
            }
        }

        /// <summary>
        /// 高级检索
        /// </summary>
        /// <param name="parameter">参数</param>
        public virtual void AdvSearch(Ixririo.EvleVo.Model.AdvSeacherParam parameter)
        {
            // Same flow as SimpleSearch, but the thread is not named. The parameter object goes
            // through ThreadMethodAdv to InnerAdvSearch, which ignores anything that is not of
            // this parameter type.
            if (this.isLogin == true)
            {
                this.ReInit();
                ParameterizedThreadStart start = new ParameterizedThreadStart(ThreadMethodAdv);
                this.processingThread = new Thread(start);
                this.processingThread.IsBackground = true;
                this.processingThread.Start(parameter);
            }
            else
            {
                this.ReInit();
                // CheckAccess codes are handled as in SimpleSearch: 0 starts at once, 1 or 3
                // prompts for an account, and 2 or 7 report AccessDenied.
                int ret = this.CheckAccess(CurrentResolver);
                if (ret == 0)
                {
                    this.isLogin = true;
                    ParameterizedThreadStart start = new ParameterizedThreadStart(ThreadMethodAdv);
                    this.processingThread = new Thread(start);
                    this.processingThread.IsBackground = true;
                    this.processingThread.Start(parameter);
                }
                else if (ret == 1 || ret == 3)
                {
                    // If GetAccount is null or returns false, or the plug-in refuses the account,
                    // the advanced search is dropped without any notification.
                    if (GetAccount != null)
                    {
                        string user = string.Empty;
                        string pwd = string.Empty;
                        string validate = string.Empty;
                        byte[] imageByte = null;
                        if (ret == 3)
                        {
                            // The plug-in that searches gives the validation image, as in
                            // SimpleSearch.
                            IDatabaseProcess tempDatbaseProcess = this.DatabaseProcess;
                            if ((tempDatbaseProcess is IDatabaseProcessLoginEx))
                            {
                                IDatabaseProcessLoginEx process = tempDatbaseProcess as IDatabaseProcessLoginEx;
                                imageByte = process.GetValidateImage();
                            }
                        }
                        IDatabaseProcessLoginEx login = this.DatabaseProcess as IDatabaseProcessLoginEx;
                        if (GetAccount(ref user, ref pwd, ref validate, imageByte, string.Empty, 0, CurrentResolver)
                            && (ret == 3 ? login.Login(user, pwd, validate) : login.Login(user, pwd)) == 0)
                        {
                            this.isLogin = true;
                            this.ReInit();
                            ParameterizedThreadStart start = new ParameterizedThreadStart(ThreadMethodAdv);
                            this.processingThread = new Thread(start);
                            this.processingThread.IsBackground = true;
                            this.processingThread.Start(parameter);
                        }
                    }
                }
                else if (ret == 2 || ret == 7)
                {
                    // As in SimpleSearch, AccessDenied is visible only during the notification,
                    // and isLogin stays false so the next call checks access again.
                    this.isLogin = false;
                    this.SearcherErrorCode = EnumSearcherErrorCode.AccessDenied;
                    if (this.searcherNotifyEvent != null)
                    {
                        this.searcherNotifyEvent(this);
                    }
                    this.SearcherErrorCode = EnumSearcherErrorCode.Sucess;
                }
            }
        }

        /// <summary>
        /// 更多结果
        /// </summary>
        public virtual void MoreResult()
        {
            // MoreResult calls Stop, not ReInit, so Results, the counters and SearcherOpertionType
            // are kept. InnerMoreResult picks its branch from SearcherOpertionType, and
            // FillBibThread appends to the existing Results. Stop first sets UserStop and aborts
            // any running processing or fill thread.
            if (this.isLogin == true)
            {
                this.Stop();
                // InnerMoreResult takes no argument, so the plain ThreadStart overload is used and
                // Start gets no argument.
                this.processingThread = new Thread(InnerMoreResult);
                this.processingThread.IsBackground = true;
                this.processingThread.Start();
            }
            else
            {
                // Before a login has succeeded, the codes and the prompt follow SimpleSearch, but
                // no path here calls ReInit, so results already found survive a prompted login.
                int ret = this.CheckAccess(CurrentResolver);
                if (ret == 0)
                {
                    this.isLogin = true;
                    this.Stop();
                    this.processingThread = new Thread(InnerMoreResult);
                    this.processingThread.IsBackground = true;
                    this.processingThread.Start();
                }
                else if (ret == 1 || ret == 3)
                {
                    if (GetAccount != null)
                    {
                        string user = string.Empty;
                        string pwd = string.Empty;
                        string validate = string.Empty;
                        byte[] imageByte = null;
                        if (ret == 3)
                        {
                            IDatabaseProcess tempDatbaseProcess = this.DatabaseProcess;
                            if ((tempDatbaseProcess is IDatabaseProcessLoginEx))
                            {
                                IDatabaseProcessLoginEx process = tempDatbaseProcess as IDatabaseProcessLoginEx;
                                imageByte = process.GetValidateImage();
                            }
                        }
                        IDatabaseProcessLoginEx login = this.DatabaseProcess as IDatabaseProcessLoginEx;
                        if (GetAccount(ref user, ref pwd, ref validate, imageByte, string.Empty, 0, CurrentResolver)
                            && (ret == 3 ? login.Login(user, pwd, validate) : login.Login(user, pwd)) == 0)
                        {
                            this.isLogin = true;
                            this.Stop();
                            this.processingThread = new Thread(InnerMoreResult);
                            this.processingThread.IsBackground = true;
                            this.processingThread.Start();
                        }
                    }
                }
                else if (ret == 2 || ret == 7)
                {
                    this.isLogin = false;
                    this.SearcherErrorCode = EnumSearcherErrorCode.AccessDenied;
                    if (this.searcherNotifyEvent != null)
                    {
                        this.searcherNotifyEvent(this);
                    }
                    this.SearcherErrorCode = EnumSearcherErrorCode.Sucess;
                }
            }
        }

        /// <summary>
        /// 验算资源库使用账号是否可用
        /// 0 可用
        /// 1 要求登录
        /// 2 不可用
        /// 3 需要验证码登录
        /// </summary>
        private int CheckAccess(Resolvers resolver)
        {
            // Besides the codes listed above, 7 is returned when the library relies on IP
            // approval, the plug-in reports no session, and either user approval is off or the
            // account store returns no list. Callers treat 7 like 2. A null library gives 2.
            if (resolver == null)
            {
                return 2;
            }
            // The instance is kept in TempDatabaseProcess, so ChangeDataBase can use it after the
            // check. ChangeDataBase builds it again only when it is null.
            TempDatabaseProcess = LoadResolverAssembly(resolver).CreateInstance(resolver.ClassType) as IDatabaseProcess;
            // The as cast gives null when the created object does not implement IDatabaseProcess,
            // and that counts as unusable.
            if (TempDatabaseProcess == null)
            {
                return 2;
            }
            else
            {
                // Only HoldIntData 1 goes on to the login checks; any other value falls through to
                // the final return of 2. With HoldIntData 1 and IsAutoBibLogin other than 1, the
                // library needs no login and 0 is returned.
                if (resolver.HoldIntData == 1)
                {
                    if (resolver.IsAutoBibLogin == 1)
                    {
                        // With IP approval the plug-in's own session check comes first. A plug-in
                        // that does not implement IDatabaseProcessLoginEx falls through to 2.
                        if (resolver.IsSupportIPApprove)
                        {
                            if (TempDatabaseProcess is IDatabaseProcessLoginEx)
                            {
                                IDatabaseProcessLoginEx process = TempDatabaseProcess as IDatabaseProcessLoginEx;
                                if (process != null)
                                {
                                    bool isLoginEx = false;
                                    try
                                    {
                                        // An exception from the session check counts as unusable
                                        // and also clears isLogin.
                                        isLoginEx = process.IsLogined();
                                    }
                                    catch
                                    {
                                        this.isLogin = false;
                                        return 2;
                                    }
                                    if (isLoginEx)
                                    {
                                        return 0;
                                    }
                                    else
                                    {
                                        if (resolver.IsSupportUserApprove)
                                        {
                                            #region 支持用户自动登陆
                                            // Saved accounts are queried by ResolverID, and the
                                            // loop below checks ResolverID again and takes only
                                            // items whose HoldDataInt is 0.
                                            QueryTerms querTerm = new QueryTerms(new Term(typeof(LoginInfo), "ResolverID", resolver.ResolverID, MatchMode.Equals));
                                            List<LoginInfo> loginInfos = loginDAL.SelectItemSetByQueryTerms(querTerm, null);

                                            if (loginInfos != null)
                                            {
                                                SearchLoginInfo = null;
                                                foreach (LoginInfo item in loginInfos)
                                                {
                                                    // The first matching item wins. SearchLoginInfo is
                                                    // cleared before the loop, so an account from an
                                                    // earlier call is not reused when nothing matches.
                                                    if (item.ResolverID == resolver.ResolverID && item.HoldDataInt == 0)
                                                    {
                                                        SearchLoginInfo = item;
                                                        break;
                                                    }
                                                }
                                                if (SearchLoginInfo != null)
                                                {
                                                    // The plug-in's login result maps as 0 usable, 1
                                                    // needs a typed account, and any other value needs
                                                    // the validation-code login. For example, a stored
                                                    // account that the plug-in answers with 2 gives 3,
                                                    // so the caller fetches a validation image before it
                                                    // prompts.
                                                    int result = process.Login(SearchLoginInfo.UserName, SearchLoginInfo.Password);
                                                    if (result == 0)
                                                    {
                                                        return 0;
                                                    }
                                                    else if (result == 1)
                                                    {
                                                        return 1;
                                                    }
                                                    else
                                                    {
                                                        return 3;
                                                    }
                                                }
                                                else
                                                {
                                                    // A list with no usable item asks the user for an
                                                    // account.
                                                    return 1;
                                                }
                                            }
                                            return 7;
                                            #endregion
                                        }
                                        else
                                        {
                                            return 7;
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Without IP approval there is no session check, and a stored account
                            // is tried at once. A null or empty list gives 1 here, not 7. A
                            // plug-in without IDatabaseProcessLoginEx falls through to 2.
                            if (TempDatabaseProcess is IDatabaseProcessLoginEx)
                            {
                                IDatabaseProcessLoginEx process = TempDatabaseProcess as IDatabaseProcessLoginEx;
                                if (process != null)
                                {
                                    #region 支持用户自动登陆
                                    QueryTerms querTerm = new QueryTerms(new Term(typeof(LoginInfo), "ResolverID", resolver.ResolverID, MatchMode.Equals));
                                    List<LoginInfo> loginInfos = loginDAL.SelectItemSetByQueryTerms(querTerm, null);
                                    if (loginInfos == null || loginInfos.Count == 0)
                                    {
                                        return 1;
                                    }
                                    foreach (LoginInfo item in loginInfos)
                                    {
                                        if (item.ResolverID == resolver.ResolverID && item.HoldDataInt == 0)
                                        {
                                            SearchLoginInfo = item;
                                            break;
                                        }
                                    }
                                    if (SearchLoginInfo != null)
                                    {
                                        // The login result maps as in the IP-approved branch: 0
                                        // usable, 1 typed account, and anything else the
                                        // validation-code login.
                                        int result = process.Login(SearchLoginInfo.UserName, SearchLoginInfo.Password);
                                        if (result == 0)
                                        {
                                            return 0;
                                        }
                                        else if (result == 1)
                                        {
                                            return 1;
                                        }
                                        else
                                        {
                                            return 3;
                                        }
                                    }
                                    else
                                    {
                                        return 1;
                                    }
                                    #endregion
                                }
                            }
                        }
                    }
                    else
                    {
                        // With automatic login off, the library needs no account and counts as
                        // usable.
                        return 0;
                    }
                }
            }
            // Reached for HoldIntData other than 1 and for a plug-in without the login interface.
            return 2;
        }

        /// <summary>
        /// 检查全文下载账户是否可用
        /// 0 可用
        /// 1 要求登录
        /// 2 不可用
        /// 3 需要验证码登录
        /// </summary>
        /// <param name="resolver">资源库</param>
        /// <returns>检查结果</returns>
        public int CheckFullTextAccess(Resolvers resolver)
        {
            // Checks the current DatabaseProcess, not a newly built plug-in, against the library's
            // full-text flags. It returns only 0, 1, 2 or 7: a failed stored login gives 1, never
            // 3. Unlike in CheckAccess, an exception from IsLogined is not caught and goes to the
            // caller.
            if (resolver == null)
            {
                return 2;
            }
            // A library without full-file download gives 2 at once.
            if (resolver.IsSupportFullFileDownload)
            {
                if (resolver.IsLogin)
                {
                    if (resolver.IsSupportIPApprove)
                    {
                        // A plug-in without IDatabaseProcessLoginEx falls through to the final
                        // return of 2.
                        if (DatabaseProcess is IDatabaseProcessLoginEx)
                        {
                            IDatabaseProcessLoginEx process = DatabaseProcess as IDatabaseProcessLoginEx;
                            if (process != null)
                            {
                                if (process.IsLogined())
                                {
                                    return 0;
                                }
                                else
                                {
                                    if (resolver.IsSupportUserApprove)
                                    {
                                        #region 支持用户自动登录
                                        QueryTerms querTerm = new QueryTerms(new Term(typeof(LoginInfo), "ResolverID", resolver.ResolverID, MatchMode.Equals));
                                        List<LoginInfo> loginInfos = loginDAL.SelectItemSetByQueryTerms(querTerm, null);
                                        if (loginInfos != null)
                                        {
                                            SearchLoginInfo = null;
                                            foreach (LoginInfo item in loginInfos)
                                            {
                                                // The same first-match rule as CheckAccess,
                                                // including clearing an earlier SearchLoginInfo. The
                                                // result is stored in SearchLoginInfo, not
                                                // FullTextLoginInfo.
                                                if (item.ResolverID == resolver.ResolverID && item.HoldDataInt == 0)
                                                {
                                                    SearchLoginInfo = item;
                                                    break;
                                                }
                                            }
                                            if (SearchLoginInfo != null)
                                            {
                                                // Any non-zero login result asks for a typed
                                                // account, so the caller gets 1.
                                                int result = process.Login(SearchLoginInfo.UserName, SearchLoginInfo.Password);
                                                if (result == 0)
                                                {
                                                    return 0;
                                                }
                                                else
                                                {
                                                    return 1;
                                                }
                                            }
                                            else
                                            {
                                                return 1;
                                            }
                                        }
                                        return 7;
                                        #endregion
                                    }
                                    else
                                    {
                                        return 7;
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // Without IP approval a stored account is tried at once. A null or empty
                        // list gives 1.
                        if (DatabaseProcess is IDatabaseProcessLoginEx)
                        {
                            IDatabaseProcessLoginEx process = DatabaseProcess as IDatabaseProcessLoginEx;
                            if (process != null)
                            {
                                #region 支持用户自动登录
                                QueryTerms querTerm = new QueryTerms(new Term(typeof(LoginInfo), "ResolverID", resolver.ResolverID, MatchMode.Equals));
                                List<LoginInfo> loginInfos = loginDAL.SelectItemSetByQueryTerms(querTerm, null);
                                if (loginInfos == null || loginInfos.Count == 0)
                                {
                                    return 1;
                                }
                                foreach (LoginInfo item in loginInfos)
                                {
                                    if (item.ResolverID == resolver.ResolverID && item.HoldDataInt == 0)
                                    {
                                        SearchLoginInfo = item;
                                        break;
                                    }
                                }
                                if (SearchLoginInfo != null)
                                {
                                    int result = process.Login(SearchLoginInfo.UserName, SearchLoginInfo.Password);
                                    if (result == 0)
                                    {
                                        return 0;
                                    }
                                    else
                                    {
                                        return 1;
                                    }
                                }
                                else
                                {
                                    return 1;
                                }
                                #endregion
                            }
                        }
                    }
                }
                else
                {
                    // A library whose IsLogin flag is off needs no account for downloads and is
                    // usable at once.
                    return 0;
                }
            }
            else
            {
                return 2;
            }
            return 2;
        }

        /// <summary>
        /// 将状态初始化,准备开始新的查找
        /// </summary>
        private void ReInit()
        {
            // Stop runs first and aborts earlier processing and fill threads before the fields
            // they write are reset. Stop leaves SearcherStatus at UserStop, and the reset below
            // sets it to None.
            this.Stop();
            this.SearcherOpertionType = EnumSearcherOpertionType.None;
            this.PageCount = 0;
            this.MaxResult = 0;
            this.TotalResult = 0;
            this.ErrorMessage = string.Empty;
            this.SearcherCookie = null;
            // Results gets a new list instead of being cleared, so a reference taken from Results
            // earlier keeps its old items.
            this.Results = new List<NFSearchResult>();
            this.SearcherStatus = EnumSearcherStatus.None;
            this.SearcherOpertionType = EnumSearcherOpertionType.None;
            // The notification is raised on the calling thread, and handlers see status None, zero
            // counts and an empty Results.
            if (this.searcherNotifyEvent != null)
            {
                this.searcherNotifyEvent(this);
            }
        }

        /// <summary>
        /// 更改数据库
        /// </summary>
        /// <param name="DataBaseID">资源库ID</param>
        /// <returns>检查结果</returns>
        public virtual int ChangeDataBase(Guid DataBaseID)
        {
            // An unknown id gives 2 and does not touch the current library or isLogin.
            Resolvers resolver = ResolversBLL.GetResolverByResolverId(DataBaseID);
            if (resolver != null)
            {
                return ChangeDataBase(resolver);
            }
            else
            {
                return 2;
            }
        }

        /// <summary>
        /// 更改数据库
        /// </summary>
        /// <param name="resolver">资源库</param>
        /// <returns>检查结果</returns>
        public virtual int ChangeDataBase(Resolvers resolver)
        {
            // isLogin is cleared first, so even when the switch fails, the next search on the old
            // library runs CheckAccess again. CheckAccess leaves the new plug-in in
            // TempDatabaseProcess, already logged in when a stored account was accepted.
            int ret = -1;
            this.isLogin = false;
            ret = this.CheckAccess(resolver);
            // Builds the plug-in again only when CheckAccess left none, so the instance that
            // logged in is kept. If AssemblyData is empty, CreateInstance is called on null and
            // throws to the caller.
            if (TempDatabaseProcess == null)
            {
                TempDatabaseProcess = LoadResolverAssembly(resolver).CreateInstance(resolver.ClassType) as IDatabaseProcess;
            }
            // On code 0, ReInit runs before CurrentResolver changes, so its reset notification
            // still carries the old library, and then the new plug-in replaces DatabaseProcess.
            if (ret == 0)
            {
                this.isLogin = true;
                this.ReInit();
                CurrentResolver = resolver;
                if (TempDatabaseProcess != null)
                {
                    DatabaseProcess = TempDatabaseProcess;
                }
                return 0;
            }
            else if (ret == 1 || ret == 3)
            {
                // 获取账号
                this.ReInit();
                // ReInit has already run, so on this path the reset notification comes before the
                // dialog and nothing is reset after the switch. If GetAccount is null, the code
                // falls out to the final return of ret, 1 or 3, and the library is not switched.
                if (GetAccount != null)
                {
                    string user = string.Empty;
                    string pwd = string.Empty;
                    string validate = string.Empty;
                    byte[] imageByte = null;
                    if (ret == 3)
                    {
                        // The validation image comes from the new plug-in, because that is the one
                        // that logs in.
                        if (TempDatabaseProcess is IDatabaseProcessLoginEx)
                        {
                            IDatabaseProcessLoginEx process = TempDatabaseProcess as IDatabaseProcessLoginEx;
                            imageByte = process.GetValidateImage();
                        }
                    }
                    // The library and the plug-in are switched only when the dialog returns true
                    // and the new plug-in logs in with the account it gives. Otherwise 1 is
                    // returned and the old library is kept.
                    IDatabaseProcessLoginEx login = TempDatabaseProcess as IDatabaseProcessLoginEx;
                    if (GetAccount(ref user, ref pwd, ref validate, imageByte, string.Empty, 0, resolver)
                        && (ret == 3 ? login.Login(user, pwd, validate) : login.Login(user, pwd)) == 0)
                    {
                        CurrentResolver = resolver;
                        if (TempDatabaseProcess != null)
                        {
                            DatabaseProcess = TempDatabaseProcess;
                        }
                        this.isLogin = true;
                        return 0;
                    }
                    else
                    {
                        return 1;
                    }
                }
            }
            else if (ret == 2)
            {
                // The searcher state is reset and 2 is returned, while CurrentResolver and
                // DatabaseProcess stay as they were.
                this.ReInit();
                this.isLogin = false;
                return 2;
            }
            else
            {
                // Code 7 returns here without ReInit, so the old library and its results stay in
                // place.
                return ret;
            }
            return ret;
        }

        /// <summary>
        /// 加载解析器的Assembly
        /// </summary>
        private Assembly LoadResolverAssembly(Resolvers resolver)
        {
            // The plug-in assembly is loaded from raw bytes held in the library record, not from a
            // file. Null is returned when there are no bytes or the load throws, and a load error
            // is written to the Windows event log with its message and stack trace.
            Assembly assembly = null;
            try
            {
                if (resolver.AssemblyData != null && resolver.AssemblyData.Length > 0)
                {
                    #region 加载程序集程序集方式二
                    assembly = Assembly.Load(resolver.AssemblyData);
                    return assembly;
                    #endregion
                }
            }
            catch (Exception ex)
            {
                EventLog.WriteEntry("解析器程序集加载", string.Format("Message:{0}\r\nStackTrace:{1}", ex.Message, ex.StackTrace));
            }
            return null;
        }

        /// <summary>
        /// 用于停止处理
        /// </summary>
        public virtual void Stop()
        {
            // UserStop and Sucess are set first, and then the fill thread is aborted before the
            // processing thread. Each aborted thread gets a ThreadAbortException, and the fields
            // keep the thread objects after the abort.
            this.SearcherStatus = EnumSearcherStatus.UserStop;
            this.SearcherErrorCode = EnumSearcherErrorCode.Sucess;
            if (this.backgrounpFillThread != null)
            {
                this.backgrounpFillThread.Abort();
            }
            if (this.processingThread != null)
            {
                this.processingThread.Abort();
            }
        }


        /// <summary>
        /// 更新本地数据库中的搜索次数
        /// </summary>
        private void UpdateSearchTimes()
        {
            // Loads every online database record and takes the first whose ResolversId equals the
            // current library's id. If none matches, nothing is written.
            OnlineDatabaseBLL bll = new OnlineDatabaseBLL();
            OnlineDatabase targetDb = null;
            List<OnlineDatabase> dbs = bll.GetOnlineDatabases();
            foreach (OnlineDatabase db in dbs)
            {
                if (CurrentResolver.ResolverID == db.ResolversId)
                {
                    targetDb = db;
                    break;
                }
            }

            if (targetDb == null)
                return;

            // Called after each search and after each NextPage call, whether or not a page came
            // back, so paging also counts as a search. For example, SearchTimes 4 becomes 5 and is
            // saved.
            targetDb.SearchTimes++;

            bll.UpdateSearchTimesAndCollect(targetDb);
        }
        #endregion
        #region 内部方法
        /// <summary>
        /// Runs on the processing thread. When DatabaseProcess is null it does nothing and raises
        /// no notification.
        /// </summary>
        private void InnerSimpleSearch(object keyrowrds)
        {
            if (this.DatabaseProcess != null)
            {
                lock (lockObj)
                {
                    IDatabaseProcessSearch ids = this.DatabaseProcess as IDatabaseProcessSearch;
                    if (ids == null)
                    {
                        // If the plug-in cannot search, a fresh one is built from CurrentResolver.
                        // If that one cannot search either, ResolverError is reported below.
                        this.DatabaseProcess = LoadResolverAssembly(CurrentResolver).CreateInstance(CurrentResolver.ClassType) as IDatabaseProcess;
                        ids = this.DatabaseProcess as IDatabaseProcessSearch;
                    }
                    if (ids != null)
                    {
                        SearchResults results = null;
                        // Processing is announced before the plug-in call, so handlers can show
                        // that a search is under way.
                        this.SearcherStatus = EnumSearcherStatus.Processing;
                        if (searcherNotifyEvent != null)
                        {
                            searcherNotifyEvent(this);
                        }
                        try
                        {
                            // The keyword object is turned into text with ToString, so a null
                            // keyword throws here and goes to the general catch below. The plug-in
                            // keeps the page it found, and GetResult and PageCount read it
                            // afterwards.
                            ids.SimpleSearch(keyrowrds.ToString());
                            // The search is counted only when the plug-in call returns without
                            // throwing.
                            this.UpdateSearchTimes();
                            this.MaxResult = ids.MaxResult;
                            // SearcherOpertionType is set only after the search call returns, so
                            // after a failed search it stays None and a later MoreResult does
                            // nothing.
                            this.SearcherOpertionType = EnumSearcherOpertionType.SimpleSearch;
                            IDatabaseProcess dp = this.DatabaseProcess;
                            results = dp.GetResult();
                            this.PageCount = dp.PageCount();
                        }
                        catch (HttpException httpEx)
                        {
                            // Only 408 and 500 set a code. Any other HTTP status is reported as
                            // Done with whatever SearcherErrorCode already holds, which is Sucess
                            // after ReInit.
                            int i = httpEx.GetHttpCode();
                            if (i == 408)
                            {
                                this.SearcherErrorCode = EnumSearcherErrorCode.NetwordTimeout;
                            }
                            else if (i == 500)
                            {
                                this.SearcherErrorCode = EnumSearcherErrorCode.AccessDenied;
                            }
                            this.SearcherStatus = EnumSearcherStatus.Done;
                            if (searcherNotifyEvent != null)
                            {
                                searcherNotifyEvent(this);
                            }
                            this.SearcherErrorCode = EnumSearcherErrorCode.Sucess;
                            return;
                        }
                        //WebException message:远程服务器返回错误:(408)请求超时。下一次被搜索的服务器改进为请求超时
                        // 状态SearcherErrorCode.TimeOut

                        catch (WebException webEx)
                        {
                            // Only a timeout status sets a code. Other web errors are reported as
                            // Done with the code unchanged.
                            if (webEx.Status == WebExceptionStatus.Timeout)
                            {
                                this.SearcherErrorCode = EnumSearcherErrorCode.NetwordTimeout;
                            }
                            this.SearcherStatus = EnumSearcherStatus.Done;
                            if (searcherNotifyEvent != null)
                            {
                                searcherNotifyEvent(this);
                            }
                            this.SearcherErrorCode = EnumSearcherErrorCode.Sucess;
                            return;
                        }
                        catch (ThreadAbortException)
                        {
                            // Stop aborts this thread, and rethrowing here keeps the general catch
                            // below from logging the abort and announcing Done.
                            throw;
                        }
                        catch (Exception ex)
                        {
                            // Any other failure is logged and reported as Done, and no fill
                            // thread starts.
                            Console.WriteLine("简单搜索失败！" + ex.Message);
                            Console.WriteLine(ex.StackTrace);
                            this.SearcherStatus = EnumSearcherStatus.Done;
                            if (searcherNotifyEvent != null)
                            {
                                searcherNotifyEvent(this);
                            }
                            return;
                        }
                        // The page is filled on its own thread, while this thread leaves the lock
                        // and ends. The fill thread raises the final Done notification.
                        ParameterizedThreadStart start = new ParameterizedThreadStart(this.FillBibThread);
                        this.backgrounpFillThread = new Thread(start);
                        this.backgrounpFillThread.IsBackground = true;
                        this.backgrounpFillThread.Start(results);
                    }
                    else
                    {
                        // SearcherStatus is not set on this path, and ResolverError can be read
                        // only during this notification.
                        this.SearcherErrorCode = EnumSearcherErrorCode.ResolverError;
                        if (searcherNotifyEvent != null)
                        {
                            searcherNotifyEvent(this);
                        }
                        this.SearcherErrorCode = EnumSearcherErrorCode.Sucess;
                    }
                }
            }
        }

        private void InnerAdvSearch(object param)
        {
            // Null, or anything that is not an advanced-search parameter, ends the thread with no
            // notification.
            Ixririo.EvleVo.Model.AdvSeacherParam advSeacherPara = param as Ixririo.EvleVo.Model.AdvSeacherParam;
            if (advSeacherPara == null)
            {
                return;
            }
            // Same steps as InnerSimpleSearch, but without lockObj and without a general catch.
            // Any other exception, including a ThreadAbortException from Stop, goes to
            // ThreadMethodAdv, which logs it, and no Done notification is raised.
            if (this.DatabaseProcess != null)
            {
                IDatabaseProcessSearch ids = this.DatabaseProcess as IDatabaseProcessSearch;
                if (ids == null)
                {
                    this.DatabaseProcess = LoadResolverAssembly(CurrentResolver).CreateInstance(CurrentResolver.ClassType) as IDatabaseProcess;
                    ids = this.DatabaseProcess as IDatabaseProcessSearch;
                }

                if (ids != null)
                {
                    SearchResults results = null;
                    this.SearcherStatus = EnumSearcherStatus.Processing;
                    if (searcherNotifyEvent != null)
                    {
                        searcherNotifyEvent(this);
                    }
                    try
                    {
                        // The plug-in runs the search with the whole parameter object, and
                        // MaxResult, the page and PageCount are then read from it as in the simple
                        // search.
                        ids.AdvSearch(advSeacherPara);
                        this.UpdateSearchTimes();
                        this.MaxResult = ids.MaxResult;
                        // This value makes a later MoreResult take the advanced-search branch of
                        // InnerMoreResult.
                        this.SearcherOpertionType = EnumSearcherOpertionType.AdvSearch;
                        IDatabaseProcess dp = this.DatabaseProcess;
                        results = dp.GetResult();
                        this.PageCount = dp.PageCount();
                    }
                    catch (HttpException httpEx)
                    {
                        int i = httpEx.GetHttpCode();
                        if (i == 408)
                        {
                            this.SearcherErrorCode = EnumSearcherErrorCode.NetwordTimeout;
                        }
                        else if (i == 500)
                        {
                            this.SearcherErrorCode = EnumSearcherErrorCode.AccessDenied;
                        }
                        this.SearcherStatus = EnumSearcherStatus.Done;
                        if (searcherNotifyEvent != null)
                        {
                            searcherNotifyEvent(this);
                        }
                        this.SearcherErrorCode = EnumSearcherErrorCode.Sucess;
                        return;
                    }
                    //WebException message:远程服务器返回错误:(408)请求超时。下一次被搜索的服务器改进为请求超时
                    // 状态SearcherErrorCode.TimeOut
                    catch (WebException webEx)
                    {
                        if (webEx.Status == WebExceptionStatus.Timeout)
                        {
                            this.SearcherErrorCode = EnumSearcherErrorCode.NetwordTimeout;
                        }
                        this.SearcherStatus = EnumSearcherStatus.Done;
                        if (searcherNotifyEvent != null)
                        {
                            searcherNotifyEvent(this);
                        }
                        this.SearcherErrorCode = EnumSearcherErrorCode.Sucess;
                        return;
                    }
                    // As in the simple search, a separate thread fills the page and raises the
                    // final notification.
                    ParameterizedThreadStart start = new ParameterizedThreadStart(this.FillBibThread);
                    this.backgrounpFillThread = new Thread(start);
                    this.backgrounpFillThread.IsBackground = true;
                    this.backgrounpFillThread.Start(results);
                }
                else
                {
                    // ResolverError can be read only during this notification, and SearcherStatus
                    // is not changed.
                    this.SearcherErrorCode = EnumSearcherErrorCode.ResolverError;
                    if (searcherNotifyEvent != null)
                    {
                        searcherNotifyEvent(this);
                    }
                    this.SearcherErrorCode = EnumSearcherErrorCode.Sucess;
                    return;
                }
            }
        }

        /// <summary>
        /// Fetches the next page of the last search and hands it to a fill thread. It runs on a
        /// processing thread started by MoreResult or on a fill thread started by FillBibThread.
        /// The branch comes from SearcherOpertionType, and None, which ReInit sets and a failed
        /// first search keeps, hits default and does nothing, not even a notification.
        /// </summary>
        private void InnerMoreResult()
        {
            switch (this.SearcherOpertionType)
            {
                // NextPage takes no arguments, so the plug-in continues from its own state of the
                // last search. That is why the first two branches run the same steps.
                case EnumSearcherOpertionType.SimpleSearch:
                    {
                        IDatabaseProcess dp = this.DatabaseProcess;
                        SearchResults results = null;
                        this.SearcherStatus = EnumSearcherStatus.Processing;
                        if (searcherNotifyEvent != null)
                        {
                            searcherNotifyEvent(this);
                        }
                        bool ret = false;
                        try
                        {
                            // A false result from NextPage is taken as no further page.
                            // UpdateSearchTimes runs before that is checked, so a call that finds
                            // no page still counts.
                            ret = dp.NextPage();
                            this.UpdateSearchTimes();
                        }
                        catch (HttpException httpEx)
                        {
                            int i = httpEx.GetHttpCode();
                            if (i == 408)
                            {
                                this.SearcherErrorCode = EnumSearcherErrorCode.NetwordTimeout;
                            }
                            else if (i == 500)
                            {
                                this.SearcherErrorCode = EnumSearcherErrorCode.AccessDenied;
                            }
                            this.SearcherStatus = EnumSearcherStatus.Done;
                            if (searcherNotifyEvent != null)
                            {
                                searcherNotifyEvent(this);
                            }
                            this.SearcherErrorCode = EnumSearcherErrorCode.Sucess;
                            return;
                        }
                        //WebException message:远程服务器返回错误:(408)请求超时。下一次被搜索的服务器改进为请求超时
                        // 状态SearcherErrorCode.TimeOut

                        catch (WebException webEx)
                        {
                            if (webEx.Status == WebExceptionStatus.Timeout)
                            {
                                this.SearcherErrorCode = EnumSearcherErrorCode.NetwordTimeout;
                            }
                            this.SearcherStatus = EnumSearcherStatus.Done;
                            if (searcherNotifyEvent != null)
                            {
                                searcherNotifyEvent(this);
                            }
                            this.SearcherErrorCode = EnumSearcherErrorCode.Sucess;
                            return;
                        }
                        // GetResult is called only after NextPage returns true, and its HTTP and
                        // web errors are handled the same way.
                        if (ret)
                        {
                            try
                            {
                                results = dp.GetResult();
                            }
                            catch (HttpException httpEx)
                            {
                                int i = httpEx.GetHttpCode();
                                if (i == 408)
                                {
                                    this.SearcherErrorCode = EnumSearcherErrorCode.NetwordTimeout;
                                }
                                else if (i == 500)
                                {
                                    this.SearcherErrorCode = EnumSearcherErrorCode.AccessDenied;
                                }
                                this.SearcherStatus = EnumSearcherStatus.Done;
                                if (searcherNotifyEvent != null)
                                {
                                    searcherNotifyEvent(this);
                                }
                                this.SearcherErrorCode = EnumSearcherErrorCode.Sucess;
                                return;
                            }
                            //WebException message:远程服务器返回错误:(408)请求超时。下一次被搜索的服务器改进为请求超时
                            // 状态SearcherErrorCode.TimeOut
                            catch (WebException webEx)
                            {
                                if (webEx.Status == WebExceptionStatus.Timeout)
                                {
                                    this.SearcherErrorCode = EnumSearcherErrorCode.NetwordTimeout;
                                }
                                this.SearcherStatus = EnumSearcherStatus.Done;
                                if (searcherNotifyEvent != null)
                                {
                                    searcherNotifyEvent(this);
                                }
                                this.SearcherErrorCode = EnumSearcherErrorCode.Sucess;
                                return;
                            }
                            // From here on the state is MoreResult, so the next call takes the
                            // third branch.
                            this.SearcherOpertionType = EnumSearcherOpertionType.MoreResult;
                            ParameterizedThreadStart start = new ParameterizedThreadStart(this.FillBibThread);
                            this.backgrounpFillThread = new Thread(start);
                            this.backgrounpFillThread.IsBackground = true;
                            this.backgrounpFillThread.Start(results);
                        }
                        else
                        {
                            // With no further page, NoRecode is reported only while Results is
                            // still empty. With earlier items the search ends as Done with Sucess.
                            this.SearcherStatus = EnumSearcherStatus.Done;
                            if (this.Results.Count <= 0)
                            {
                                this.SearcherErrorCode = EnumSearcherErrorCode.NoRecode;
                            }
                            if (searcherNotifyEvent != null)
                            {
                                searcherNotifyEvent(this);
                            }
                            this.SearcherErrorCode = EnumSearcherErrorCode.Sucess;
                        }
                        break;
                    }

                case EnumSearcherOpertionType.AdvSearch:
                    {
                        // Same steps as the simple-search branch; only the operation type that led
                        // here differs.
                        IDatabaseProcess dp = this.DatabaseProcess;
                        SearchResults results = null;
                        this.SearcherStatus = EnumSearcherStatus.Processing;
                        if (searcherNotifyEvent != null)
                        {
                            searcherNotifyEvent(this);
                        }
                        bool ret = false;
                        try
                        {
                            ret = dp.NextPage();
                            this.UpdateSearchTimes();
                        }
                        catch (HttpException httpEx)
                        {
                            int i = httpEx.GetHttpCode();
                            if (i == 408)
                            {
                                this.SearcherErrorCode = EnumSearcherErrorCode.NetwordTimeout;
                            }
                            else if (i == 500)
                            {
                                this.SearcherErrorCode = EnumSearcherErrorCode.AccessDenied;
                            }
                            this.SearcherStatus = EnumSearcherStatus.Done;
                            if (searcherNotifyEvent != null)
                            {
                                searcherNotifyEvent(this);
                            }
                            this.SearcherErrorCode = EnumSearcherErrorCode.Sucess;
                            return;
                        }
                        //WebException message:远程服务器返回错误:(408)请求超时。下一次被搜索的服务器改进为请求超时
                        // 状态SearcherErrorCode.TimeOut

                        catch (WebException webEx)
                        {
                            if (webEx.Status == WebExceptionStatus.Timeout)
                            {
                                this.SearcherErrorCode = EnumSearcherErrorCode.NetwordTimeout;
                            }
                            this.SearcherStatus = EnumSearcherStatus.Done;
                            if (searcherNotifyEvent != null)
                            {
                                searcherNotifyEvent(this);
                            }
                            this.SearcherErrorCode = EnumSearcherErrorCode.Sucess;
                            return;
                        }
                        if (ret)
                        {
                            try
                            {
                                results = dp.GetResult();
                            }
                            catch (HttpException httpEx)
                            {
                                int i = httpEx.GetHttpCode();
                                if (i == 408)
                                {
                                    this.SearcherErrorCode = EnumSearcherErrorCode.NetwordTimeout;
                                }
                                else if (i == 500)
                                {
                                    this.SearcherErrorCode = EnumSearcherErrorCode.AccessDenied;
                                }
                                this.SearcherStatus = EnumSearcherStatus.Done;
                                if (searcherNotifyEvent != null)
                                {
                                    searcherNotifyEvent(this);
                                }
                                this.SearcherErrorCode = EnumSearcherErrorCode.Sucess;
                                return;
                            }
                            //WebException message:远程服务器返回错误:(408)请求超时。下一次被搜索的服务器改进为请求超时
                            // 状态SearcherErrorCode.TimeOut
                            catch (WebException webEx)
                            {
                                if (webEx.Status == WebExceptionStatus.Timeout)
                                {
                                    this.SearcherErrorCode = EnumSearcherErrorCode.NetwordTimeout;
                                }
                                this.SearcherStatus = EnumSearcherStatus.Done;
                                if (searcherNotifyEvent != null)
                                {
                                    searcherNotifyEvent(this);
                                }
                                this.SearcherErrorCode = EnumSearcherErrorCode.Sucess;
                                return;
                            }
                            this.SearcherOpertionType = EnumSearcherOpertionType.MoreResult;
                            ParameterizedThreadStart start = new ParameterizedThreadStart(this.FillBibThread);
                            this.backgrounpFillThread = new Thread(start);
                            this.backgrounpFillThread.IsBackground = true;
                            this.backgrounpFillThread.Start(results);
                        }
                        else
                        {
                            this.SearcherStatus = EnumSearcherStatus.Done;
                            if (this.Results.Count <= 0)
                            {
                                this.SearcherErrorCode = EnumSearcherErrorCode.NoRecode;
                            }
                            if (searcherNotifyEvent != null)
                            {
                                searcherNotifyEvent(this);
                            }
                            this.SearcherErrorCode = EnumSearcherErrorCode.Sucess;
                        }
                        break;
                    }

                // Reached for the third and later pages, since every fetched page leaves
                // MoreResult behind.
                case EnumSearcherOpertionType.MoreResult:
                    {
                        IDatabaseProcess dp = this.DatabaseProcess;
                        SearchResults results = null;
                        this.SearcherStatus = EnumSearcherStatus.Processing;
                        if (searcherNotifyEvent != null)
                        {
                            searcherNotifyEvent(this);
                        }
                        bool ret = false;
                        try
                        {
                            ret = dp.NextPage();
                            this.UpdateSearchTimes();
                        }
                        catch (HttpException httpEx)
                        {
                            int i = httpEx.GetHttpCode();
                            if (i == 408)
                            {
                                this.SearcherErrorCode = EnumSearcherErrorCode.NetwordTimeout;
                            }
                            else if (i == 500)
                            {
                                this.SearcherErrorCode = EnumSearcherErrorCode.AccessDenied;
                            }
                            this.SearcherStatus = EnumSearcherStatus.Done;
                            if (searcherNotifyEvent != null)
                            {
                                searcherNotifyEvent(this);
                            }
                            this.SearcherErrorCode = EnumSearcherErrorCode.Sucess;
                            return;
                        }
                        //WebException message:远程服务器返回错误:(408)请求超时。下一次被搜索的服务器改进为请求超时
                        // 状态SearcherErrorCode.TimeOut

                        catch (WebException webEx)
                        {
                            if (webEx.Status == WebExceptionStatus.Timeout)
                            {
                                this.SearcherErrorCode = EnumSearcherErrorCode.NetwordTimeout;
                            }
                            this.SearcherStatus = EnumSearcherStatus.Done;
                            if (searcherNotifyEvent != null)
                            {
                                searcherNotifyEvent(this);
                            }
                            this.SearcherErrorCode = EnumSearcherErrorCode.Sucess;
                            return;
                        }
                        if (ret)
                        {
                            try
                            {
                                results = dp.GetResult();
                            }
                            catch (HttpException httpEx)
                            {
                                int i = httpEx.GetHttpCode();
                                if (i == 408)
                                {
                                    this.SearcherErrorCode = EnumSearcherErrorCode.NetwordTimeout;
                                }
                                else if (i == 500)
                                {
                                    this.SearcherErrorCode = EnumSearcherErrorCode.AccessDenied;
                                }
                                this.SearcherStatus = EnumSearcherStatus.Done;
                                if (searcherNotifyEvent != null)
                                {
                                    searcherNotifyEvent(this);
                                }
                                this.SearcherErrorCode = EnumSearcherErrorCode.Sucess;
                                return;
                            }
                            //WebException message:远程服务器返回错误:(408)请求超时。下一次被搜索的服务器改进为请求超时
                            // 状态SearcherErrorCode.TimeOut
                            catch (WebException webEx)
                            {
                                if (webEx.Status == WebExceptionStatus.Timeout)
                                {
                                    this.SearcherErrorCode = EnumSearcherErrorCode.NetwordTimeout;
                                }
                                this.SearcherStatus = EnumSearcherStatus.Done;
                                if (searcherNotifyEvent != null)
                                {
                                    searcherNotifyEvent(this);
                                }
                                this.SearcherErrorCode = EnumSearcherErrorCode.Sucess;
                                return;
                            }
                            this.SearcherOpertionType = EnumSearcherOpertionType.MoreResult;
                            ParameterizedThreadStart start = new ParameterizedThreadStart(this.FillBibThread);
                            this.backgrounpFillThread = new Thread(start);
                            this.backgrounpFillThread.IsBackground = true;
                            this.backgrounpFillThread.Start(results);
                        }
                        else
                        {
                            this.SearcherStatus = EnumSearcherStatus.Done;
                            // Unlike the first two branches, NoRecode is reported whenever
                            // NextPage gives false, even when Results already holds items.
                            this.SearcherErrorCode = EnumSearcherErrorCode.NoRecode;
                            if (searcherNotifyEvent != null)
                            {
                                searcherNotifyEvent(this);
                            }
                            this.SearcherErrorCode = EnumSearcherErrorCode.Sucess;
                        }
                        break;
                    }

                // None, and any other operation type, does nothing and raises no notification.
                default:
                    break;
            }
        }
        #endregion
    }
}
