/*
 * Keeps local resolvers, their configurations, URL prefixes and the linked online databases in
 * step with the server, on a named background thread that Process starts. ProcessResolversRenewal
 * first removes resolvers older than a fixed cutoff and replaces the local URL prefix table once,
 * and each of these steps swallows its own errors. It then loops forever. On each pass it fetches
 * resolvers with their configurations, finds or creates the matching OnlineDatabase through
 * CheckDataBase and CreateDataBase, upserts each resolver, replaces its configurations and empties
 * BibliographyAutoUpdateProcess.ResolvesCache, then waits 500 seconds. The login-mode rules for
 * search and full text appear both in the update path and in CreateDataBase, and the two copies
 * need to stay in agreement.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Threading;
using EvleVo.KMS.Clients.Configuration;
using EvleVo.KMS.Clients.EsriUlity;
using EvleVo.KMS.Clients.Model;
using Ixririo.EvleVo.Model;
using OnlineDatabase = EvleVo.KMS.Clients.Model.OnlineDatabase;
using Resolvers = EvleVo.KMS.Clients.Model.Resolvers;
using ResolverConfigures = EvleVo.KMS.Clients.Model.ResolverConfigures;
using Field = Ixririo.EvleVo.Model.Field;
using OnlineDatabaseUrlProfix = Ixririo.EvleVo.Model.OnlineDatabaseUrlProfix;

namespace EvleVo.KMS.Clients.Business
{
    public class ResolversRenewal
    {
        
        private static SynchronizeProcess synchronizeProcess = new SynchronizeProcess();
        private static OnlineDatabaseBLL onlineDatabaseBll = new OnlineDatabaseBLL();

        private static void ProcessResolversRenewal()
        {
            try
            {
                List<Resolvers> res = ResolversBLL.GetAllResolvers();
                if (res != null && res.Count > 0)
                {
                    foreach (Resolvers item in res)
                    {
                        // Resolvers whose UpdateTime is earlier than the fixed cutoff are deleted,
                        // and any error silently ends the rest of this cleanup.
                        if (item.UpdateTime.CompareTo(DateTime.Parse("2013-01-01")) < 0)
                        {
                            ResolversBLL.DelResolver(item);
                        }
                    }
                    
                }
            }
            catch { }
            #region
            try
            {
                IsIEByResolver isResolvers = new IsIEByResolver();
                // The local prefix ordering is sent along with the session. The local table is
                // cleared only when the server returns at least one prefix, so a null or empty
                // reply keeps the current prefixes.
                List<OnlineDatabaseUrlProfix> urlList = synchronizeProcess.GetResolveUrlProfixses(isResolvers.GetDICByOrder(), UserContext.SessionId);
                if (urlList != null && urlList.Count > 0)
                {
                    isResolvers.DelAllProfix();
                    
                    foreach (OnlineDatabaseUrlProfix onlineDatabaseUrlProfix in urlList)
                    {
                        // Even after DelAllProfix, each prefix is checked by its main prefix and
                        // ResolverID, and Update is chosen when a matching row exists while
                        // InserProfix is chosen otherwise.
                        if (isResolvers.isUserResolver(onlineDatabaseUrlProfix.UrlMainProfix,onlineDatabaseUrlProfix.ResolverID))
                        {
                            isResolvers.Update(onlineDatabaseUrlProfix);
                        }
                        else
                        {
                            isResolvers.InserProfix(onlineDatabaseUrlProfix);
                        }
                    }
                    
                }
            }
            catch (Exception) { }
            #endregion
            while (true)
            {
                try
                {
                    // The whole pass is inside one try, so an exception for one resolver skips the
                    // remaining resolvers and the cache reset. The exception is logged, and the
                    // next pass runs after the wait.
                    Dictionary<Resolvers, List<ResolverConfigures>> resolves = synchronizeProcess.GetResolves(ResolversBLL.GetAllResolvers());
                    List<OnlineDatabase> onlineDatabasesList = new OnlineDatabaseBLL().GetOnlineDatabases();
                    if (resolves != null && resolves.Count > 0)
                    {
                        foreach (var resolver in resolves)
                        {
                            // Within each list element the id is compared first and then the
                            // case-insensitive name; see CheckDataBase for how the list order
                            // decides between them.
                            if (CheckDataBase(onlineDatabasesList, resolver.Key) != null)
                            {
                                OnlineDatabase onlineDatabase = CheckDataBase(onlineDatabasesList, resolver.Key);
                                //开启了 自动登录，同时也是支持原文续借,则修改为检索认证
                                int IsAutoBibLogin = resolver.Key.IsAutoBibLogin;
                                int SearchLogin = -1;
                                // SearchLogin stays -1 unless the resolver supports bibliography
                                // renewal or HoldIntData is 1. In that case an IsAutoBibLogin of 0
                                // gives Not, while otherwise user and IP approval together give
                                // Both, one of them gives User or IP, and neither leaves -1.
                                // Example: renewal supported, IsAutoBibLogin 1 and user approval
                                // only give User.
                                if (resolver.Key.IsSupportBibRenew || resolver.Key.HoldIntData == 1)
                                {
                                    if (IsAutoBibLogin == 0)
                                    {
                                        SearchLogin = (int)IsSearchLogin.Not; //不支持两个customer
                                    }
                                    else
                                    {
                                        if (resolver.Key.IsSupportUserApprove && resolver.Key.IsSupportIPApprove)
                                        {
                                            SearchLogin = (int)IsSearchLogin.Both; //支持两个customer
                                        }
                                        else if (resolver.Key.IsSupportUserApprove)
                                        {
                                            SearchLogin = (int)IsSearchLogin.User; //一个customer 
                                        }
                                        else if (resolver.Key.IsSupportIPApprove)
                                        {
                                            SearchLogin = (int)IsSearchLogin.IP; //一个customer
                                        }
                                    }
                                }
                                onlineDatabase.IsSearchLogin = SearchLogin;

                                //开启了 自动登录，同时也是支持全文下载,则修改为全文认证
                                IsAutoBibLogin = resolver.Key.IsLogin == true ? (int)IsBibLogin.Login : (int)IsBibLogin.Not;

                                // IsAutoBibLogin was just derived again from IsLogin, so the
                                // full-text mode ignores the resolver's own IsAutoBibLogin. When
                                // full-file download is supported, IsLogin false gives Not, and
                                // otherwise the same approval rules as for search give Both, User
                                // or IP, or leave -1.
                                int FullTextLogin = -1;
                                if (resolver.Key.IsSupportFullFileDownload)
                                {
                                    if (IsAutoBibLogin == (int)IsBibLogin.Not)
                                    {
                                        FullTextLogin = (int)IsFullTextLogin.Not; //不支持两个customer
                                    }
                                    else
                                    {
                                        if (resolver.Key.IsSupportUserApprove && resolver.Key.IsSupportIPApprove)
                                        {
                                            FullTextLogin = (int)IsFullTextLogin.Both; //支持两个customer
                                        }
                                        else if (resolver.Key.IsSupportUserApprove)
                                        {
                                            FullTextLogin = (int)IsSearchLogin.User; //一个customer 
                                        }
                                        else if (resolver.Key.IsSupportIPApprove)
                                        {
                                            FullTextLogin = (int)IsSearchLogin.IP; //一个customer
                                        }
                                    }
                                }
                                onlineDatabase.IsFullTextLogin = FullTextLogin;
                                // ResolverID is turned into a string and parsed back as a Guid, so
                                // a value that does not parse throws FormatException and ends this
                                // pass.
                                onlineDatabase.ResolversId = new Guid(resolver.Key.ResolverID.ToString());
                                onlineDatabase.IsAlert = resolver.Key.HoldIntData;
                                onlineDatabase.Website = resolver.Key.DatabaseAddress;
                                //改变全文完整，如应用选择，solver 里该属性不一样。。不然点击打开顺序会错乱
                                
                                onlineDatabase.MoreSearch = resolver.Key.MoreSearch;
                                onlineDatabase.SimpleSearch = resolver.Key.SimpleSearch;

                                // The found database keeps its own id and name, and only the
                                // fields set above are taken from the resolver before it is saved.
                                onlineDatabaseBll.UpdateSearchTimesAndCollect(onlineDatabase);

                                
                            }
                            else
                            {
                                CreateDataBase(resolver.Key);
                            }
                            // The resolver is upserted whether its database was found or newly
                            // created.
                            ResolversBLL.InsertOrUpdate(resolver.Key);
                            //添加新增加的属性

                            ResolverConfiguresBLL.DeleteResolverConfiguresByResolverId(resolver.Key.ResolverID);
                            // The configurations for this resolver were deleted just before, so
                            // the loop writes the server's full set and entries no longer on the
                            // server are gone.
                            foreach (ResolverConfigures configure in resolver.Value)
                            {
                                
                                ResolverConfiguresBLL.InsertOrUpdate(configure);
                            }

                            
                        }

                        // This runs only when the server returned at least one resolver, and it
                        // replaces the cache with an empty dictionary, which drops entries built
                        // from the old resolver data.
                        lock (BibliographyAutoUpdateProcess.ResolvesCache)
                        {
                            BibliographyAutoUpdateProcess.ResolvesCache = new Dictionary<Resolvers, NameValueCollection>();
                        }

                    }

                }
                catch (Exception ex)
                {
                    EvleVo.KMS.Clients.EventLogProcess.Write(ex);
                }
                // The wait stands outside the catch: at exit Mono aborts this background thread and
                // waits for it, and a wait inside the catch would hold the process for its length.
                System.Threading.Thread.Sleep(500000);

            }
        }

        /// <summary>
        /// 在数据库中检查解析器是否有相应的数据库
        /// </summary>
        /// <param name="onlineDatabasesList"></param>
        /// <param name="resolver"></param>
        /// <returns></returns>
        public static OnlineDatabase CheckDataBase(List<OnlineDatabase> onlineDatabasesList, Resolvers resolver)
        {
            // Returns the first database in list order that matches by ResolverID or by
            // case-insensitive name, or null when nothing matches. A name match earlier in the
            // list therefore wins over an id match later in it.
            foreach (OnlineDatabase _other in onlineDatabasesList)
            {
                if (_other.ResolversId == resolver.ResolverID)
                {
                    return _other;
                }
                else if (_other.Name.ToLower() == resolver.ResolverName.ToLower())
                {
                    return _other;
                }
            }
            return null;
        }
        
        /// <summary>
        /// 新建数据库
        /// </summary>
        /// <param name="resolver"></param>
        public static void CreateDataBase(Resolvers resolver) 
        {
            List<Field> _otherFieldsList = new List<Field>();
            // Builds a new database from the resolver fields with a freshly generated
            // OnlineDatabaseId. It then applies the same search and full-text login rules as the
            // update path in ProcessResolversRenewal and calls Create.
            OnlineDatabase _other = new OnlineDatabase();
            _other.Name = resolver.ResolverName;
            _other.ResolversId = new Guid(resolver.ResolverID.ToString());
            _other.IsAlert = resolver.HoldIntData;
            _other.IsSelf = false;
            _other.OnlineDatabaseId = Guid.NewGuid();
            _other.Description = "";
            _other.Website = resolver.DatabaseAddress;
            _other.MoreSearch = resolver.MoreSearch;
            
            //只有开启资源续借口令才能设置为 资源续借且全文
            _other.SimpleSearch = resolver.SimpleSearch;

            //开启了 自动登录，同时也是支持原文续借
            //设置检索
            int IsAutoBibLogin = resolver.IsAutoBibLogin;
            int SearchLogin = -1;
            if (resolver.IsSupportBibRenew || resolver.HoldIntData == 1)
            {
                if (IsAutoBibLogin == 0)
                {
                    SearchLogin = (int)IsSearchLogin.Not; //不支持两个customer
                }
                else
                {
                    if (resolver.IsSupportUserApprove && resolver.IsSupportIPApprove)
                    {
                        SearchLogin = (int)IsSearchLogin.Both; //支持两个customer
                    }
                    else if (resolver.IsSupportUserApprove)
                    {
                        SearchLogin = (int)IsSearchLogin.User; //一个customer 
                    }
                    else if (resolver.IsSupportIPApprove)
                    {
                        SearchLogin = (int)IsSearchLogin.IP; //一个customer
                    }
                }
            }
            _other.IsSearchLogin = SearchLogin;

            //开启了 自动登录，同时也是支持全文下载
            //设置全文
            IsAutoBibLogin = resolver.IsLogin == true ? (int)IsBibLogin.Login : (int)IsBibLogin.Not;
            
            int FullTextLogin = -1;
            if (resolver.IsSupportFullFileDownload)
            {
                if (IsAutoBibLogin == (int)IsBibLogin.Not)
                {
                    FullTextLogin = (int)IsFullTextLogin.Not; //不支持两个customer
                }
                else
                {
                    if (resolver.IsSupportUserApprove && resolver.IsSupportIPApprove)
                    {
                        FullTextLogin = (int)IsFullTextLogin.Both; //支持两个customer
                    }
                    else if (resolver.IsSupportUserApprove)
                    {
                        FullTextLogin = (int)IsSearchLogin.User; //一个customer 
                    }
                    else if (resolver.IsSupportIPApprove)
                    {
                        FullTextLogin = (int)IsSearchLogin.IP; //一个customer
                    }
                }
            }
            _other.IsFullTextLogin = FullTextLogin;
            onlineDatabaseBll.Create(_other);
        }

        /// <summary>
        /// Returns right after starting the thread. The thread is a background thread, so it does
        /// not keep the process alive, and each call starts another independent loop.
        /// </summary>
        public static void Process()
        {
            Thread thread = new Thread(new ThreadStart(ProcessResolversRenewal));
            thread.Name = "解析器更新";
            thread.IsBackground = true;
            thread.Start();
            
        }

    }
}
