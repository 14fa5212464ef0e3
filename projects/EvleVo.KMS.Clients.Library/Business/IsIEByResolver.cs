/*
 * Finds the export resolvers that match a web page's domain and uses them to pull bibliography
 * export text from the page. isUserResolver matches the page's scheme-plus-host against stored
 * OnlineDatabaseUrlProfix rows that allow export. For each match it loads the resolver assembly
 * from its stored bytes and caches an IDatabaseProcessIEEx instance in a static dictionary keyed
 * by resolver id. It also appends the ids to the caller's list, which the caller then passes to
 * GetBibList. GetBibList turns a cookie string into cookies and tries each resolver in order until
 * one returns non-empty text. The URL-prefix store is static and bound to the user current at type
 * initialization.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Linq;

using EvleVo.KMS.Clients.Model;

namespace EvleVo.KMS.Clients.Business
{
    public class IsIEByResolver
    {
        /// <summary>
        /// Last resolver looked up by this instance; it is shared by isUserResolver and GetBibList.
        /// </summary>
        private Resolvers resolver;
        private static PhysicalData<Ixririo.EvleVo.Model.OnlineDatabaseUrlProfix> onlineDatabaseUrlProfixDAL = PhysicalData<Ixririo.EvleVo.Model.OnlineDatabaseUrlProfix>.GetInstance(EvleVo.KMS.Clients.Configuration.UserContext.Current.UserId);

        //缓存解析器实例化对象
        private static Dictionary<Guid, EvleVo.Proofread.Server.Common.Interface.IDatabaseProcessIEEx> cacheIEEX = new Dictionary<Guid, EvleVo.Proofread.Server.Common.Interface.IDatabaseProcessIEEx>();

        /// <summary>
        /// 获取本机客户端服务代理
        /// </summary>
        public EvleVo.KMS.Clients.IEvleVoService proxy
        {
            get
            {
                // Each get creates a new remoting proxy for the local client service at the
                // loopback address on the shared service port.
                return Activator.GetObject(typeof(EvleVo.KMS.Clients.IEvleVoService), string.Format(ClientService.ServiceUrl, IPAddress.Loopback.ToString(), ShareDataRW.ClientServicesPort)) as EvleVo.KMS.Clients.IEvleVoService;
            }
        }

        /// <summary>
        /// 判断当前URL可以导出题录
        /// </summary>
        public bool isUserResolver(string url, List<Guid> resolverIDS, out bool isSCI)
        {
            // isSCI defaults to false. Any exception, including a null resolverIDS or a resolver
            // that fails to load, ends in a false result.
            isSCI = false;
            try
            {
                string domainStr = GetDomainStr(url);
                //根据当前页面的域名查询数据库中可以导出题录的解析器
                QueryTerms query = new QueryTerms(
                    new Term(typeof(Ixririo.EvleVo.Model.OnlineDatabaseUrlProfix), "UrlMainProfix", domainStr, MatchMode.Equals));
                List<Ixririo.EvleVo.Model.OnlineDatabaseUrlProfix> profixs = onlineDatabaseUrlProfixDAL.SelectItemSetByQueryTerms(query, new SortOrder());
                if (profixs != null && profixs.Count > 0)
                {
                    foreach (Ixririo.EvleVo.Model.OnlineDatabaseUrlProfix profix in profixs)
                    {
                        // Only prefix rows marked ByExport count, and only if their resolver can
                        // still be found.
                        if (profix.ByExport)
                        {
                            //1.查找解析器
                            resolver = ResolversBLL.GetResolverByResolverId(profix.ResolverID);
                            //2.创建解析器对象
                            if (resolver != null)
                            {
                                // Ids are appended to the caller's list, so a match can add the
                                // same id twice, and ids already in the list still count at the
                                // check below.
                                resolverIDS.Add(profix.ResolverID);
                                if (!cacheIEEX.ContainsKey(profix.ResolverID))
                                {
                                    // The instance is created once per resolver id for the whole
                                    // process; a null result from the cast is dropped by
                                    // AddDicIeex.
                                    EvleVo.Proofread.Server.Common.Interface.IDatabaseProcessIEEx ieex = LoadResolverAssembly(resolver).CreateInstance(resolver.ClassType.ToString()) as EvleVo.Proofread.Server.Common.Interface.IDatabaseProcessIEEx;
                                    AddDicIeex(profix.ResolverID, ieex);
                                }
                                // A match on this fixed resolver id sets isSCI, which makes
                                // GetBibList load a fresh instance instead of using the cache.
                                if (profix.ResolverID == new Guid("116638e3-8517-4a5f-9191-236c8faf58aa"))
                                {
                                    isSCI = true;
                                }
                            }
                        }
                    }

                    // Returns true only when some prefix row matched and the list ends up
                    // non-empty.
                    if (resolverIDS != null && resolverIDS.Count > 0)
                    {
                        return true;
                    }
                }
            }
            catch (Exception)
            {

            }
            return false;

        }

        public string GetDomainStr(string url)
        {
            string domain = String.Empty;
            string domainStr = String.Empty;


            domain = url.Substring(0, url.IndexOf(":") + 3);
            domainStr = url.Substring(url.IndexOf(":") + 3);
            if (domainStr.IndexOf('/') > 0)
            {
                domainStr = domainStr.Substring(0, domainStr.IndexOf('/'));
            }
            return domain + domainStr;
        }

        /// <summary>
        /// 加载 解析器程序集
        /// </summary>
        private System.Reflection.Assembly LoadResolverAssembly(Resolvers resolver)
        {
            System.Reflection.Assembly assembly = null;

            try
            {
                // Loads only from the assembly bytes stored on the resolver. Without bytes, or
                // when loading fails, null is returned and the failure is written to the event
                // log.
                if (resolver.AssemblyData != null && resolver.AssemblyData.Length > 0)
                {
                    assembly = System.Reflection.Assembly.Load(resolver.AssemblyData);
                    return assembly;
                }
            }
            catch (Exception ex)
            {
                System.Diagnostics.EventLog.WriteEntry("解析器程序集加载", String.Format("Message:{0}\r\nStackTrace:{1}", ex.Message, ex.StackTrace));
            }
            return null;
        }

        /// <summary>
        /// 缓存所有实现ieex导出接口的解析器
        /// </summary>
        private static void AddDicIeex(Guid resolverID, EvleVo.Proofread.Server.Common.Interface.IDatabaseProcessIEEx ieex)
        {

            // Keeps the first instance for an id and ignores null, so a resolver whose class does
            // not implement the interface is never cached.
            if (cacheIEEX.ContainsKey(resolverID)) { return; }

            if (ieex != null)
            {
                cacheIEEX.Add(resolverID, ieex);
            }

        }



        /// <summary>
        /// 获取网页的题录信息
        /// </summary>
        public string GetBibList(string cookieValue, List<Guid> resolverIDs, string rul, string strHtml, out EvleVo.Proofread.Server.Common.Interface.ExportFileType type, bool isSCI)
        {
            System.Net.CookieCollection cookies = new System.Net.CookieCollection();
            Cookie ck = null;
            //如果当前有cookie传进来
            if (!String.IsNullOrEmpty(cookieValue))
            {
                // For "a=1; b=x=y" the pairs are split on the first '=' only, giving a=1 and
                // b=x=y. Parts without '=' are skipped, and every cookie gets path "/".
                string[] cks = cookieValue.Split(';');
                for (int i = 0; i < cks.Length; i++)
                {
                    if (cks[i].Contains("="))
                    {
                        string[] cksv = cks[i].Split(new char[] { '=' }, 2);
                        ck = new Cookie();
                        ck.Name = cksv[0].Trim();
                        ck.Value = cksv[1].Trim();
                        ck.Path = "/";
                        cookies.Add(ck);
                    }
                }
            }
            // With no resolver ids the method returns an empty string and type stays Text.
            type = EvleVo.Proofread.Server.Common.Interface.ExportFileType.Text;
            String bibString = String.Empty;
            if (resolverIDs != null && resolverIDs.Count > 0)
            {
                foreach (Guid resolverID in resolverIDs)
                {
                    try
                    {
                        // Step one, used only when isSCI is false: call the cached instance. Any
                        // failure is turned into an empty result so the later steps can try again.
                        if (cacheIEEX.ContainsKey(resolverID)&&!isSCI)
                        {
                            try
                            {
                                EvleVo.Proofread.Server.Common.Interface.IDatabaseProcessIEEx processIEEx = cacheIEEX[resolverID];
                                // The preset value is replaced by the resolver's out value
                                // whenever the call returns normally.
                                type = global::EvleVo.Proofread.Server.Common.Interface.ExportFileType.GetFilePath;
                                bibString = processIEEx.GetExportFile(cookies, new Uri(rul), strHtml, out type);
                            }
                            catch (Exception)
                            {
                                bibString = String.Empty;
                            }
                        }
                        if (cacheIEEX.ContainsKey(resolverID))
                        { 
                            // When isSCI is true and the id is cached, a new instance is loaded
                            // from the assembly on every call and its result is used.
                            if(isSCI)
                            {
                                resolver = ResolversBLL.GetResolverByResolverId(resolverID);
                                EvleVo.Proofread.Server.Common.Interface.IDatabaseProcessIEEx processIEEx = LoadResolverAssembly(resolver).CreateInstance(resolver.ClassType.ToString()) as EvleVo.Proofread.Server.Common.Interface.IDatabaseProcessIEEx;
                                type = EvleVo.Proofread.Server.Common.Interface.ExportFileType.Evlevo;
                                bibString = processIEEx.GetExportFile(cookies, new Uri(rul), strHtml, out type);
                            }
                        }                      
                        // Step three: if nothing came back yet, load a new instance, cache it if
                        // the id is not cached, and call it with the preset type Text.
                        if (String.IsNullOrEmpty(bibString))
                        {
                            //1.查找解析器
                            resolver = ResolversBLL.GetResolverByResolverId(resolverID);
                            //2.创建解析器对象                         
                            EvleVo.Proofread.Server.Common.Interface.IDatabaseProcessIEEx ieex = LoadResolverAssembly(resolver).CreateInstance(resolver.ClassType.ToString()) as EvleVo.Proofread.Server.Common.Interface.IDatabaseProcessIEEx;
                            AddDicIeex(resolverID, ieex);

                            type = global::EvleVo.Proofread.Server.Common.Interface.ExportFileType.Text;
                            bibString = ieex.GetExportFile(cookies, new Uri(rul), strHtml, out type);
                        }

                        // Stops at the first resolver that yields non-empty text, so the order of
                        // resolverIDs decides which resolver wins.
                        if (!String.IsNullOrEmpty(bibString))
                        {
                            break;
                        }
                    }
                    catch (Exception ex)
                    {
                        // Exceptions from steps two and three, such as a resolver that cannot be
                        // found or loaded, are passed to the caller and stop the loop.
                        throw ex;
                    }
                }
            }


            return bibString;
        }

        public Dictionary<Guid, DateTime> GetDICByOrder()
        {
            // Relies on the URL-prefix store also implementing IURLPRofix; the ordering comes from
            // that interface.
            return (onlineDatabaseUrlProfixDAL as EvleVo.KMS.Clients.IDataAccess.IURLPRofix).GetOnlineOrderByResolverID();
        }

        public bool isUserResolver(string profix, Guid resolverID)
        {
            //解析器首先匹配的是匹配域名,所以数据库产品中的域名是外网可识别的域名
            //在生成页面中的profix的时候,是根据intranetProfix和ExtranetProfix按域名处理的,发布上线的时候需要注意这里的版本差异
            //返回true表示匹配解析器的domain
            try
            {
                QueryTerms query = new QueryTerms(
                    new Term(typeof(Ixririo.EvleVo.Model.OnlineDatabaseUrlProfix), "UrlMainProfix", profix, MatchMode.Equals));
                // Adds a second term on ResolverID to the domain term before querying.
                query.Add(new QueryTerms(new Term(typeof(Ixririo.EvleVo.Model.Bibliography), "ResolverID", resolverID, MatchMode.Equals)));
                List<Ixririo.EvleVo.Model.OnlineDatabaseUrlProfix> profixs = onlineDatabaseUrlProfixDAL.SelectItemSetByQueryTerms(query, new SortOrder());

                // True when at least one row is returned; no rows or any exception gives false.
                if (profixs != null && profixs.Count > 0)
                {
                    return true;
                }
            }
            catch (Exception)
            {
            }
            return false;
        }

        public void InserProfix(Ixririo.EvleVo.Model.OnlineDatabaseUrlProfix profix)
        {
            onlineDatabaseUrlProfixDAL.Insert(profix);
        }

        public void Update(Ixririo.EvleVo.Model.OnlineDatabaseUrlProfix profix)
        {
            onlineDatabaseUrlProfixDAL.Update(profix);
        }
      
        public static Dictionary<Guid, List<Ixririo.EvleVo.Model.OnlineDatabaseUrlProfix>> GetOnlineDatabaseUrlProfix()
        {
            // Groups every prefix row by ResolverID while keeping store order. Rows A(r1), B(r2),
            // C(r1) become r1: [A, C] and r2: [B].
            List<Ixririo.EvleVo.Model.OnlineDatabaseUrlProfix> profixs = onlineDatabaseUrlProfixDAL.SelectItemSetByQueryTerms(new QueryTerms(), new SortOrder());
            Dictionary<Guid, List<Ixririo.EvleVo.Model.OnlineDatabaseUrlProfix>> dicProfix = new Dictionary<Guid, List<Ixririo.EvleVo.Model.OnlineDatabaseUrlProfix>>();
            foreach (var item in profixs)
            {
                if (!dicProfix.ContainsKey(item.ResolverID))
                {
                    dicProfix[item.ResolverID] = new List<Ixririo.EvleVo.Model.OnlineDatabaseUrlProfix>();
                }
                dicProfix[item.ResolverID].Add(item);
            }
            return dicProfix;
        }

        public void DelAllProfix()
        {
            onlineDatabaseUrlProfixDAL.Delete(Guid.Empty);
        }
    }
}
