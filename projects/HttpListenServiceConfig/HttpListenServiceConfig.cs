/*
 * Runs an HTTP listener that routes each request to a handler object named in the application
 * configuration. A configuration section holds "Add" items, and each item pairs a
 * regular-expression access path with a type name. HTTPListenServiceConfig reads these items once,
 * in its static constructor, and compiles one Regex and creates one handler instance per path.
 * ClientServices takes the listen prefix and pool size from appSettings and chains asynchronous
 * accepts. Each callback ends the accept, runs the matched handler, closes the response and then
 * queues the next accept. Start must be called before anything is served, and Stop clears the run
 * flag so that no further accept is queued.
 */
using System;
using System.Configuration;
using System.Net;
using System.Threading;
using HttpListenServiceConfig;


namespace HttpListenServiceConfig
{
    /// <summary>
    /// 该类用于部分配置文件对象化
    /// </summary>
    public class HTTPListenServiceOperationProcessConfigItem : System.Configuration.ConfigurationElement
    {
        /// <summary>
        /// 默认构造函数
        /// </summary>
        public HTTPListenServiceOperationProcessConfigItem()
        {
        }

        /// <summary>
        /// XML的一个属性名称
        /// </summary>
        [ConfigurationProperty("AccessPath")]
        public string AccessPath
        {
            // The value is both the regular-expression pattern and the lookup key in
            // HTTPListenServiceConfig, so items repeating a path share one entry there.
            get { return this["AccessPath"] as string; }
        }

        /// <summary>
        /// XML的一个属性名称
        /// </summary>
        [ConfigurationProperty("Type")]
        public string Type
        {
            get { return this["Type"] as string; }
        }

        /// <summary>
        /// 获得实现功能接口
        /// </summary>
        /// <returns></returns>
        public EvleVo.KMS.Clients.Model.IOperationProcess GetOperationProcess()
        {
            try
            {
                // GetType returns null for a name it cannot resolve, so the next line throws, and
                // the catch below turns that into null.
                System.Type type = System.Type.GetType(Type);
                // CreateInstance uses the type's public parameterless constructor.
                object objme = type.Assembly.CreateInstance(type.FullName);

                if (objme is EvleVo.KMS.Clients.Model.IOperationProcess)
                {
                    return (objme as EvleVo.KMS.Clients.Model.IOperationProcess);
                }
                else
                {
                    return null;
                }
            }
            catch
            {
                // Every failure here returns null: an unresolvable name, a missing constructor or
                // a throwing constructor. The caller then skips the item.
                return null;
            }
        }
    }

    /// <summary>
    /// 该类用于部分配置文件节点对象化
    /// </summary>
    public class HTTPListenServiceConfigurationSection : ConfigurationSection
    {
        /// <summary>
        /// XML的一个属性名称
        /// </summary>
        [ConfigurationProperty("OperationProcess")]
        public HTTPListenServiceOperationProcessConfigurationElementCollection OperationProcess
        {
            get { return this["OperationProcess"] as HTTPListenServiceOperationProcessConfigurationElementCollection; }
        }
    }

    /// <summary>
    /// 该类用于集合配置文件对象
    /// </summary>
    [ConfigurationCollection(typeof(HTTPListenServiceOperationProcessConfigItem), AddItemName = "Add", CollectionType = ConfigurationElementCollectionType.AddRemoveClearMap)]
    public class HTTPListenServiceOperationProcessConfigurationElementCollection : ConfigurationElementCollection
    {
        /// <summary>
        /// 创建新配置对象
        /// </summary>
        /// <returns></returns>
        protected override ConfigurationElement CreateNewElement()
        {
            return new HTTPListenServiceOperationProcessConfigItem();
        }

        /// <summary>
        /// 获取配置元素的键
        /// </summary>
        /// <param name="element"></param>
        /// <returns></returns>
        protected override object GetElementKey(ConfigurationElement element)
        {
            if (element is HTTPListenServiceOperationProcessConfigItem)
            {
                // The key joins path and type, for example "^/a" + "X.Y" gives "^/aX.Y", so one
                // path with two types makes two collection entries. ToString is called on both
                // attributes, so both must be present.
                return ((element as HTTPListenServiceOperationProcessConfigItem).AccessPath.ToString() + (element as HTTPListenServiceOperationProcessConfigItem).Type.ToString());
            }
            else
            {
                throw new ArgumentException("无效子节点类型");
            }
        }
    }


    /// <summary>
    /// All state is static and is set once by the static constructor.
    /// </summary>
    public class ClientServices
    {
        private static string ListenerPath = string.Empty;
        private static int MaxPool = 50;
        private static long maxcontentlength = 1024 * 10;
        private static HttpListener listener = null;
        /// <summary>
        /// Read by Start(HttpListener) and by the accept callback to decide whether the accept
        /// chain goes on.
        /// </summary>
        private static bool run = false;

        static ClientServices()
        {
            ListenerPath = System.Configuration.ConfigurationManager.AppSettings["ListenerPath"];
            // Parse throws when the setting is missing or not an integer, which fails the type
            // initializer and makes every later use of ClientServices throw.
            MaxPool = System.Int32.Parse(System.Configuration.ConfigurationManager.AppSettings["MaxPool"]);

            //设置线程池创建的线程数量  
            ThreadPool.SetMaxThreads(MaxPool, Environment.ProcessorCount);             //默认CPU线程，最大线程池可以处理的线程               
            // Minimum worker and completion-port threads both equal the processor count, and the
            // completion-port maximum set above is the same value.
            ThreadPool.SetMinThreads(Environment.ProcessorCount, Environment.ProcessorCount); //设置最大线程，与最小线程相等

            listener = new HttpListener();
            //为丢失接收连接的请求抛出异常  
            listener.IgnoreWriteExceptions = false;
            // An HttpListener prefix must end with "/", otherwise Add throws.
            listener.Prefixes.Add(ListenerPath);
            listener.AuthenticationSchemes = AuthenticationSchemes.Anonymous;
        }
        /// <summary>
        /// run is set before the first accept, because Start(HttpListener) queues one only while
        /// run is true.
        /// </summary>
        public static void Start()
        {
            run = true;
            listener.Start();
            Start(listener);
        }

        /// <summary>
        /// Clearing run first keeps a callback that fails on the stopped listener from restarting
        /// it.
        /// </summary>
        public static void Stop()
        {
            run = false;
            listener.Stop();
        }

        public static void Start(HttpListener listener)
        {
            // When run is false nothing is queued and the chain of accepts ends.
            if (run)
            {
                listener.BeginGetContext(ListenerGetContextAsyncCallback, listener);
            }
            GC.Collect();
        }
        /// <summary>  
        /// 一个请求过来时，触发的异步处理  
        /// </summary>  
        /// <param name="ar"></param>  
        private static void ListenerGetContextAsyncCallback(IAsyncResult ar)
        {
            if (ar.IsCompleted)
            {
                try
                {
                    HttpListener listener = ar.AsyncState as HttpListener;
                    // EndGetContext throws once the listener has stopped, and the catch below
                    // handles it.
                    HttpListenerContext context = listener.EndGetContext(ar);
                    //线程池里面线程数量不足时发生异常Too many asynchronous IO operations outstanding.需要在服务端修改线程池配置文件  
                    ProcessRequest(context);
                    // The next accept is queued only after ProcessRequest returns, so this chain
                    // handles requests one at a time.
                    Start(listener);
                }
                catch
                {
                    // While run is still true, any failure restarts the listener. Stop clears run
                    // and stops it, then Start sets run, starts it again and queues a fresh
                    // accept.
                    if (run)
                    {
                        Stop();
                        Start();
                    }
                }
            }
        }

        /// <summary>  
        /// 处理每一个请求的具体方法  
        /// </summary>  
        /// <param name="obj"></param>  
        private static void ProcessRequest(object obj)
        {
            HttpListenerContext context = obj as HttpListenerContext;
            HttpListenerRequest request = context.Request;
            HttpListenerResponse response = context.Response;

            response.Headers[HttpResponseHeader.CacheControl] = "no-Cache";

            // The full URL, with scheme, host and query, is matched against the configured
            // patterns.
            EvleVo.KMS.Clients.Model.IOperationProcess op = HTTPListenServiceConfig.GetOperationProcess(request.Url.ToString());
            if (op != null)     //如果找到 该请求的解析器
            {
                try
                {
                    op.Process(request, response);
                }
                catch (Exception ex)
                {
                    System.Diagnostics.Trace.TraceError(ex.ToString());
                    try
                    {
                        // Setting the status throws InvalidOperationException once headers have
                        // been sent. That case is swallowed so the response can still be closed.
                        response.StatusCode = (int)HttpStatusCode.InternalServerError;
                    }
                    catch (InvalidOperationException)
                    {
                        // 响应头已发送，状态码无法再修改
                    }
                }
            }
            else
            {
                // The result is discarded, so an unmatched request is closed with the response's
                // default status and no body.
                HTTPListenServiceConfig.VerIsSupport(request.RawUrl);
            }


            // Every request ends here, whatever the handler did.
            context.Response.Close();
        }
    }

    public class HTTPListenServiceConfig
    {
        /// <summary>
        /// Maps each AccessPath to one handler instance, which then serves every request that
        /// matches that path.
        /// </summary>
        static System.Collections.Hashtable _vers = new System.Collections.Hashtable();
        /// <summary>
        /// Maps each AccessPath to its compiled Regex. A path can sit here without a handler in
        /// _vers.
        /// </summary>
        static System.Collections.Hashtable _RegexVers = new System.Collections.Hashtable();

        static HTTPListenServiceConfig()
        {
            HTTPListenServiceConfigurationSection server = System.Configuration.ConfigurationManager.GetSection("HTTPListenServiceConfiguration") as HTTPListenServiceConfigurationSection;
            if (server != null)
            {
                foreach (HTTPListenServiceOperationProcessConfigItem item in server.OperationProcess)
                {
                    // The first null item ends the loop, so any items after it are not read.
                    if (item == null) break;
                    {

                        // 防止重复添加列队
                        if (!_vers.Contains(item.AccessPath))
                        {
                            // An invalid pattern makes the Regex constructor throw inside this
                            // static constructor. The regex is stored even when handler creation
                            // then fails, and lookups skip such a path because _vers lacks the
                            // key.
                            if (!_RegexVers.Contains(item.AccessPath))
                            {
                                //正则
                                System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex(item.AccessPath);
                                _RegexVers.Add(item.AccessPath, regex);
                            }

                            EvleVo.KMS.Clients.Model.IOperationProcess verself = item.GetOperationProcess();
                            if (verself != null)
                            {
                                _vers.Add(item.AccessPath, verself);
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// 100%匹配的路由
        /// </summary>
        public static EvleVo.KMS.Clients.Model.IOperationProcess GetOperationProcess(string accessPath)
        {
            if (_RegexVers.Count > 0)
            {
                foreach (var item in _RegexVers)
                {
                    System.Collections.DictionaryEntry entry = (System.Collections.DictionaryEntry)item;
                    //正则
                    System.Text.RegularExpressions.Regex regex = entry.Value as System.Text.RegularExpressions.Regex;
                    // IsMatch is unanchored unless the pattern anchors itself, so a pattern "user"
                    // matches any URL containing "user".
                    if (regex.IsMatch(accessPath) && _vers.Contains(entry.Key))
                    {
                        return _vers[entry.Key] as EvleVo.KMS.Clients.Model.IOperationProcess;
                    }
                }
            }
            return null;
        }
        /// <summary>
        /// 100%匹配的路由
        /// </summary>
        /// <param name="accessPath"></param>
        /// <returns></returns>
        public static bool VerIsSupport(string accessPath)
        {
            if (_RegexVers.Count > 0)
            {
                foreach (var item in _RegexVers)
                {
                    System.Collections.DictionaryEntry entry = (System.Collections.DictionaryEntry)item;
                    //正则
                    System.Text.RegularExpressions.Regex regex = entry.Value as System.Text.RegularExpressions.Regex;
                    // The match needs accessPath itself to be a key in _vers. With a pattern "/a",
                    // the raw URL "/a" gives true, but "/a/b" gives false even though the regex
                    // matches.
                    if (regex.IsMatch(accessPath) && _vers.Contains(accessPath))
                    {
                        return true;
                    }
                }
            }
            return false;
        }
    }
}
