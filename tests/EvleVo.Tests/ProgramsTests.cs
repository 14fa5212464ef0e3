using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Http;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using EvleVo.KMS.Clients;
using EvleVo.Proofread.SubServer.PageSourceCodeDotNet4;
using Ixririo.EvleVo.Model;
using Ixririo.EvleVo.Model.RefStyle;
using Xunit;
using File = System.IO.File;

namespace EvleVo.Tests
{
    /// <summary>The small programs and hosted parts: HtmlSearch, BrowerExt, the local server (HttpListenServiceConfig
    /// and EvleVo.KMS.Client.ServiceProcess), the sign-in module (Ixririo.EvleVo.Authentication), the page fetcher
    /// (EvleVo.Proofread.SubServer.PageSourceCodeDotNet4), the shortcut action (EvleVo.KMS.Clients.Interop).</summary>
    public class ProgramsTests
    {
        /// <summary>
        /// Folder of the test assembly; it is the base for program paths and for the AppDomains
        /// that Domain creates.
        /// </summary>
        static readonly string Bin = Path.GetDirectoryName(typeof(ProgramsTests).Assembly.Location);
        /// <summary>
        /// A constant, so code running in another AppDomain, such as SearchByTitle, uses it without
        /// any data crossing domains.
        /// </summary>
        const string Title = "缺电子联吡啶环蕃与富电子苯醚链的结合能";

        /// <summary>Answers each request on 127.0.0.1:port with answer's bytes, one thread a request.</summary>
        internal static HttpListener Serve(int port, Func<HttpListenerRequest, byte[]> answer)
        {
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            new Thread(() =>
            {
                // After Stop, IsListening turns false and the pending GetContext throws. The
                // exception is swallowed and the loop ends.
                while (listener.IsListening)
                {
                    try
                    {
                        HttpListenerContext context = listener.GetContext();
                        new Thread(() =>
                        {
                            byte[] body = answer(context.Request);
                            // Every answer is labelled as UTF-8 HTML, whatever bytes it carries.
                            context.Response.ContentType = "text/html; charset=utf-8";
                            context.Response.OutputStream.Write(body, 0, body.Length);
                            context.Response.Close();
                        }) { IsBackground = true }.Start();
                    }
                    catch (Exception)
                    {
                    }
                }
            }) { IsBackground = true }.Start();
            return listener;
        }

        /// <summary>An AppDomain of the test's folder whose .config holds configuration (the programs read their settings from it).</summary>
        static AppDomain Domain(string configuration)
        {
            // A fresh temp file per domain; its name is also used as the domain's name.
            string config = Path.GetTempFileName();
            File.WriteAllText(config, "<?xml version=\"1.0\" encoding=\"utf-8\"?><configuration>" + configuration + "</configuration>");
            // ApplicationBase is the test folder, so the domain loads the programs' assemblies
            // from there and reads its settings from the written configuration.
            return AppDomain.CreateDomain(Path.GetFileName(config), null, new AppDomainSetup { ApplicationBase = Bin, ConfigurationFile = config });
        }

        /// <summary>
        /// The record server holds three titles that contain Title. Only the exact one has two
        /// authors, so the result "Title|2" shows that the exact title was picked over the two
        /// longer ones.
        /// </summary>
        [Fact]
        public void HtmlSearchPicksTheClosestTitleOnTheResultPage()
        {
            int port = TestServer.FreePort();
            string root = Path.Combine(Path.GetTempPath(), "htmlsearch" + port), systemData = Path.Combine(EvleVo.KMS.Clients.Configuration.ConfigurationTools.GetSystemData(), "SystemData.nfdb");
            Directory.CreateDirectory(Path.Combine(root, "records"));
            // The online database's records: three titles holding the title; the title itself has two authors.
            using (FileStream file = File.Create(Path.Combine(root, "records", "records.xml")))
                new System.Xml.Serialization.XmlSerializer(typeof(Bibliography[])).Serialize(file, new[]
                {
                    new Bibliography { Title = Title + "研究进展", Authors = new[] { new Author { FullName = "王明" } } },
                    new Bibliography { Title = Title, Authors = new[] { new Author { FullName = "李华" }, new Author { FullName = "张强" } } },
                    new Bibliography { Title = Title + "及其理论计算", Authors = new[] { new Author { FullName = "陈刚" } } }
                });
            // Records are served from root/records, and the server's data folder is root/data.
            Process server = TestServer.Start(string.Format("--data \"{0}/data\" --user demo:demo --records \"{0}/records\" --port {1} --licence-port 0", root, port), port);
            File.Copy(Path.Combine(Bin, "Data", "SystemData.nfdb"), systemData, true);
            try
            {
                AppDomain domain = Domain(string.Empty);
                // DoCallBack runs a static method with no arguments in the other domain, so the
                // port is passed as domain data.
                domain.SetData("port", port);
                domain.DoCallBack(SearchByTitle);
                // The result comes back as a plain string (or null), which crosses the domain
                // boundary.
                Assert.Equal(Title + "|2", domain.GetData("found"));
            }
            finally
            {
                server.Kill();
                File.Delete(systemData);
                Directory.Delete(root, true);
            }
        }

        static void SearchByTitle()
        {
            // Under Mono, System.Web (SearchData's HttpUtility) takes this domain's configuration over with appSettings of its own, without the
            // domain's file: the setting goes there.
            Type.GetType("System.Web.HttpUtility, System.Web, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a").GetMethod("UrlEncode", new[] { typeof(string) }).Invoke(null, new object[] { Title });
            // AppSettings is reached by assembly-qualified name through reflection and read inside
            // this domain, after the System.Web call above.
            System.Collections.Specialized.NameValueCollection settings = (System.Collections.Specialized.NameValueCollection)Type.GetType("System.Configuration.ConfigurationManager, System.Configuration, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a").GetProperty("AppSettings").GetValue(null, null);
            // The collection is read-only, and its indexer would throw. Clearing the non-public
            // IsReadOnly flag lets the test write a setting at runtime.
            typeof(System.Collections.Specialized.NameObjectCollectionBase).GetProperty("IsReadOnly", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(settings, false, null);
            settings["HtmlSearchUrl"] = "http://127.0.0.1:" + AppDomain.CurrentDomain.GetData("port") + "/";
            // A user with an online database of the local server's record pages on this port (its rule as the seed's).
            EvleVo.KMS.Clients.Configuration.UserContext.Current = new User { UserId = Guid.NewGuid() };
            string user = EvleVo.KMS.Clients.Configuration.ConfigurationTools.GetUserData(EvleVo.KMS.Clients.Configuration.UserContext.Current.UserId);
            // Copied without overwrite, since the new user's folder starts empty.
            File.Copy(Path.Combine(Bin, "Data", "Database.nfdb"), Path.Combine(user, "Database.nfdb"));
            EvleVo.KMS.Clients.Model.WebsitePattern extractor;
            using (FileStream file = File.OpenRead(Path.Combine(Bin, "..", "stubs", "EvleVo.LocalServer", "LocalOnlineDatabase.Extractor.xml")))
                extractor = (EvleVo.KMS.Clients.Model.WebsitePattern)new System.Xml.Serialization.XmlSerializer(typeof(EvleVo.KMS.Clients.Model.WebsitePattern)).Deserialize(file);
            // As in the search test, the extractor's 8731 becomes the port handed over as domain
            // data.
            extractor.UrlTemplates[0].Pattern = extractor.UrlTemplates[0].Pattern.Replace("8731", AppDomain.CurrentDomain.GetData("port").ToString());
            // The search URL template is empty; the address comes from the HtmlSearchUrl setting
            // written above.
            new EvleVo.KMS.Clients.Business.OnlineDatabaseBLL().Create(new EvleVo.KMS.Clients.Model.OnlineDatabase { OnlineDatabaseId = Guid.NewGuid(), Name = "Local", Description = string.Empty, Language = "zh",
                Encoding = "utf-8", DepthOfDiscovery = 1, IsSelf = true, DateCreated = DateTime.Now, SearchUrlTemplate = string.Empty, Extractor = extractor });

            // Called with the title, not a URL.
            Bibliography found = new HtmlSearch.SearchData().GetBibliographyByUrl(Title);
            // Encodes the match as "title|author count", or null when nothing was found.
            AppDomain.CurrentDomain.SetData("found", found == null ? null : found.Title + "|" + found.Authors.Length);
            Directory.Delete(user, true);
        }

        /// <summary>
        /// Runs BrowerExt as a child process against a client service hosted in this test, and
        /// checks that the page's citation meta tags become a saved reference.
        /// </summary>
        [Fact]
        public void BrowserExtensionHandsThePageToTheRunningClient()
        {
            // The signed-in user's library, and the system data with the seed's online databases and their extractor rules.
            if (EvleVo.KMS.Clients.Configuration.UserContext.Current == null)
                EvleVo.KMS.Clients.Configuration.UserContext.Current = new User { UserId = Guid.NewGuid() };
            string library = EvleVo.KMS.Clients.Configuration.ConfigurationTools.GetUserData(EvleVo.KMS.Clients.Configuration.UserContext.Current.UserId);
            string systemData = Path.Combine(EvleVo.KMS.Clients.Configuration.ConfigurationTools.GetSystemData(), "SystemData.nfdb");
            File.Copy(Path.Combine(Bin, "Data", "Database.nfdb"), Path.Combine(library, "Database.nfdb"), true);
            File.Copy(Path.Combine(Bin, "Data", "SystemData.nfdb"), systemData, true);
            EvleVo.KMS.Clients.Business.InitialData.ExportDatabase();

            // The running client: its main window's handlers behind its service (EvleVoService.rem) on the port in the shared block.
            int port = TestServer.FreePort();
            // The shared port is saved here and restored in the finally block, so other users of
            // it see the value it had before.
            int oldPort = ShareDataRW.ClientServicesPort;
            // An HTTP remoting channel on the free port, bound to loopback.
            System.Collections.Hashtable properties = new System.Collections.Hashtable { { "name", "ProgramsTests" }, { "port", port }, { "bindTo", "127.0.0.1" } };
            HttpServerChannel channel = new HttpServerChannel(properties, null);
            ChannelServices.RegisterChannel(channel, false);
            EvleVoService service = new EvleVoService();
            // Publishes this service object under EvleVoService.rem on the channel.
            RemotingServices.Marshal(service, "EvleVoService.rem");
            EvleVo.KMS.Clients.UI.MainForm_New window = new EvleVo.KMS.Clients.UI.MainForm_New();
            IntPtr handle = window.Handle; // Invoke reaches the window on this thread, which pumps below.
            EvleVo.KMS.Clients.UI.MainForm_New.StateList.Add(EvleVoRunstate.Running);
            // Both delegates are bound by method name to this window instance, so the service's
            // static hooks call into the window built here. They are cleared in the finally block.
            EvleVoService.OnGetStateList = (GetStateListHandler)Delegate.CreateDelegate(typeof(GetStateListHandler), window, "GetStateListService");
            EvleVoService.OnCreateBibliography = (CreateBibliographyHandler)Delegate.CreateDelegate(typeof(CreateBibliographyHandler), window, "CreateBibliography");
            bool created;
            // The FileMutex is held for the whole exchange and released when the using block ends.
            using (new FileMutex(true, "EvleVo", out created))
            {
                try
                {
                    // BrowerExt reads the client's port from the shared block, so it is pointed at
                    // this test's channel.
                    ShareDataRW.ClientServicesPort = port;
                    // BrowerExt as the browser starts it, with a record page of the seed's online databases; the window saves on its
                    // own thread, pumped here (a page it cannot take leaves BrowerExt in a message box: it is ended).
                    string page = Path.GetTempFileName();
                    File.WriteAllText(page, "<html><head><meta name=\"citation_title\" content=\"" + Title + "\"><meta name=\"citation_author\" content=\"Zhang San\">"
                        + "<meta name=\"citation_journal_title\" content=\"化学学报\"><meta name=\"citation_year\" content=\"2012\"></head><body></body></html>");
                    Process browser = Process.Start(new ProcessStartInfo("mono", "\"" + Path.Combine(Bin, "BrowerExt.exe") + "\" BibExtrator http://127.0.0.1:8731/record/7 \"" + page + "\" sid=1 \"Firefox 60\"") { UseShellExecute = false });
                    // Waits up to 1200 × 50 ms = 60 s while pumping messages, so the window's work
                    // on this thread can run while BrowerExt is waiting on the service.
                    for (int i = 0; i < 1200 && !browser.WaitForExit(50); i++) System.Windows.Forms.Application.DoEvents();
                    // Still running means BrowerExt is stuck, so it is ended.
                    if (!browser.HasExited) browser.Kill();
                    File.Delete(page);

                    // Single also checks that exactly one reference with that title was saved.
                    EvleVo.KMS.Clients.Model.Bibliography saved = new EvleVo.KMS.Clients.Business.BibliographyBLL().GetAllBibliographies().Single(b => b.Title == Title);
                    Assert.Equal("化学学报", saved.Media);
                    Assert.Equal(2012, saved.Year);
                    // The stored Url is the URL argument given to BrowerExt, not the temp file
                    // path of the page.
                    Assert.Equal("http://127.0.0.1:8731/record/7", saved.Url);
                }
                finally
                {
                    EvleVoService.OnGetStateList = null;
                    EvleVoService.OnCreateBibliography = null;
                    EvleVo.KMS.Clients.UI.MainForm_New.StateList.Remove(EvleVoRunstate.Running);
                    window.Dispose();
                    ShareDataRW.ClientServicesPort = oldPort;
                    ChannelServices.UnregisterChannel(channel);
                    RemotingServices.Disconnect(service);
                    Directory.Delete(library, true);
                    File.Delete(systemData);
                }
            }
        }

        /// <summary>The client's side of a page saved from the browser (MainForm_New.GetSourceFileBySaveType): SavePageUtil
        /// packs the page the IE add-on analysed, with its image fetched from the page's site.</summary>
        [Fact]
        public void SavedPageIsPackedWithItsImage()
        {
            int port = TestServer.FreePort();
            // The bytes the stub returns for every request; the test expects them packed into the
            // output as Base64.
            byte[] image = { 137, 80, 78, 71, 13, 10, 26, 10, 1, 2 };
            HttpListener server = Serve(port, request => image);
            try
            {
                // The document's url is the base that the relative dot.png resolves against, which
                // gives the expected Content-Location.
                MSHTML.HTMLDocument document = new MSHTML.HTMLDocument { url = "http://127.0.0.1:" + port + "/gauges.html" };
                document.write("<html><head><title>Gauges</title></head><body><p>Spring readings</p><img src=\"dot.png\"></body></html>");
                EvleVo.KMS.Clients.Business.SavePageUtil util = new EvleVo.KMS.Clients.Business.SavePageUtil(new SaveWebPage().AnalysisHTMLDocument(document, SaveWebPage.SaveType.FullPage));
                // DownLoad fetches the page's resources. It must run before ConvertToMHT, or the
                // image bytes would be missing from the output.
                util.DownLoad();
                string mht = util.ConvertToMHT();
                Assert.Contains("Spring readings", mht);
                Assert.Contains("Content-Location: http://127.0.0.1:" + port + "/dot.png", mht);
                Assert.Contains(Convert.ToBase64String(image), mht);
            }
            finally
            {
                server.Stop();
            }
        }

        [Fact]
        public void LocalServerServesTheImagesOfTheInstallFolder()
        {
            int port = TestServer.FreePort();
            string install = Path.Combine(Path.GetTempPath(), "images" + port);
            // The image sits under Data/images of the folder named by the InstallPath setting.
            Directory.CreateDirectory(Path.Combine(install, "Data", "images"));
            byte[] gif = Encoding.ASCII.GetBytes("GIF89a-test");
            File.WriteAllBytes(Path.Combine(install, "Data", "images", "logo.gif"), gif);
            // The client's section (the main client's UI/App.config) with the images route, on a free port.
            AppDomain domain = Domain("<configSections><section name=\"HTTPListenServiceConfiguration\" type=\"HttpListenServiceConfig.HTTPListenServiceConfigurationSection, HttpListenServiceConfig\" /></configSections>"
                + "<HTTPListenServiceConfiguration><OperationProcess><Add AccessPath=\"/Images/\" Type=\"EvleVo.KMS.Client.ServiceProcess.GetImageDataProcess, EvleVo.KMS.Client.ServiceProcess\" /></OperationProcess></HTTPListenServiceConfiguration>"
                + "<appSettings><add key=\"ListenerPath\" value=\"http://127.0.0.1:" + port + "/\" /><add key=\"MaxPool\" value=\"50\" /><add key=\"InstallPath\" value=\"" + install + "\" /></appSettings>");
            // The listener starts inside the domain, so it reads that domain's configuration.
            domain.DoCallBack(HttpListenServiceConfig.ClientServices.Start);
            try
            {
                using (WebClient client = new WebClient())
                {
                    Assert.Equal(gif, client.DownloadData("http://127.0.0.1:" + port + "/Images/logo.gif"));
                    // The content type is checked as one exact header string.
                    Assert.Equal("image/gif;charset=utf-8", client.ResponseHeaders[HttpResponseHeader.ContentType]);
                }
            }
            finally
            {
                // Stop runs in the same domain, where the listener was started.
                domain.DoCallBack(HttpListenServiceConfig.ClientServices.Stop);
                Directory.Delete(install, true);
            }
        }

        [Fact]
        public void SignInModuleTurnsTheTokenIntoItsCookieAndTheUserIn()
        {
            int sitePort = TestServer.FreePort(), authPort = TestServer.FreePort();
            // The web app of Ixririo.EvleVo.Authentication (built into bin/Authentication), its sign-in server on a free port.
            string site = Path.Combine(Path.GetTempPath(), "site" + sitePort);
            Directory.CreateDirectory(Path.Combine(site, "bin"));
            foreach (string file in Directory.GetFiles(Path.Combine(Bin, "Authentication"), "*", SearchOption.AllDirectories))
                File.Copy(file, site + file.Substring(Path.Combine(Bin, "Authentication").Length));
            // The site's configured sign-in server address is rewritten to the free port of the
            // server started next.
            File.WriteAllText(Path.Combine(site, "web.config"), File.ReadAllText(Path.Combine(site, "web.config")).Replace("127.0.0.1:8734", "127.0.0.1:" + authPort));
            Process auth = Process.Start(new ProcessStartInfo("mono", "\"" + Path.Combine(Bin, "EvleVo.AuthenticationServer.exe") + "\" --port " + authPort + " --user reader@example.org") { UseShellExecute = false });
            Process web = Process.Start(new ProcessStartInfo("mono", "\"" + Path.Combine(Bin, "xsp4.exe") + "\" --root \"" + site + "\" --address 127.0.0.1 --port " + sitePort) { UseShellExecute = false });
            try
            {
                // The sign-in site's token: "UserId|UserIdInt" of the user, DES under the site's secret key.
                Guid userId = new Guid(MD5.Create().ComputeHash(Encoding.UTF8.GetBytes("EvleVo.LocalServer user reader@example.org")));
                // Takes the first 8 characters of the uppercase hex MD5 of the secret text. As
                // ASCII they make 8 bytes, the DES key size, and they are used as the IV too.
                string key = string.Concat(MD5.Create().ComputeHash(Encoding.UTF8.GetBytes("EvleVoSiteSecret")).Select(b => b.ToString("X2"))).Substring(0, 8);
                DES des = DES.Create();
                des.Key = des.IV = Encoding.ASCII.GetBytes(key);
                byte[] plain = Encoding.UTF8.GetBytes(userId + "|1");
                // The token is the uppercase hex of the DES ciphertext of "id|1".
                string token = string.Concat(des.CreateEncryptor().TransformFinalBlock(plain, 0, plain.Length).Select(b => b.ToString("X2")));
                HttpWebResponse response = null;
                // Retries only connection failures, every 500 ms while i is below 60 (about 30 s),
                // while the web host starts. Any other error, or a later connection failure,
                // propagates.
                for (int i = 0; response == null; i++)
                {
                    try
                    {
                        HttpWebRequest request = (HttpWebRequest)WebRequest.Create("http://127.0.0.1:" + sitePort + "/Default.aspx?.token=" + token);
                        // Redirects are not followed, so the Set-Cookie header of the first
                        // response is the one that is read.
                        request.AllowAutoRedirect = false;
                        request.Timeout = 30000;
                        response = (HttpWebResponse)request.GetResponse();
                    }
                    catch (WebException e) when (e.Status == WebExceptionStatus.ConnectFailure && i < 60)
                    {
                        Thread.Sleep(500);
                    }
                }
                using (response)
                {
                    Assert.Contains("EvleVoAuth=" + token, response.Headers[HttpResponseHeader.SetCookie]);
                    Assert.Equal("reader@example.org", new StreamReader(response.GetResponseStream()).ReadToEnd().Trim());
                }
            }
            finally
            {
                web.Kill();
                auth.Kill();
                Directory.Delete(site, true);
            }
        }

        [Fact]
        public void PageFetcherLetsAtMostFiveRequestsAtATimeToAHost()
        {
            // running counts requests in flight, and most records the highest count the stub ever
            // saw.
            int port = TestServer.FreePort(), running = 0, most = 0;
            object gate = new object();
            HttpListener listener = Serve(port, request =>
            {
                int now = Interlocked.Increment(ref running);
                lock (gate) most = Math.Max(most, now);
                // Each answer is held for 500 ms so that concurrent requests overlap.
                Thread.Sleep(500);
                Interlocked.Decrement(ref running);
                return Encoding.UTF8.GetBytes("第" + request.QueryString["n"] + "页");
            });
            try
            {
                string[] pages = new string[8];
                // Eight requests start at once. With a cap of five per host, the in-flight count
                // reaches exactly 5, and the other three wait for free slots.
                Thread[] threads = Enumerable.Range(0, 8).Select(n => new Thread(() =>
                    pages[n] = PageSourceCodeProcess.RequestWebServer("http://127.0.0.1:" + port + "/page?n=" + n))).ToArray();
                foreach (Thread thread in threads) thread.Start();
                foreach (Thread thread in threads) thread.Join();
                // Each page is compared with its own index n, so no answer went to the wrong
                // caller.
                Assert.Equal(Enumerable.Range(0, 8).Select(n => "第" + n + "页"), pages);
                Assert.Equal(5, most);
            }
            finally
            {
                listener.Stop();
            }
        }

        [Fact]
        public void PageFetcherReportsAPageCutOffMidwayAsAnError()
        {
            // Port 0 lets the system pick a free port, which is then read back from the endpoint.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            new Thread(() =>
            {
                // The connection drops in the middle of the page's second chunk.
                using (TcpClient client = listener.AcceptTcpClient())
                {
                    NetworkStream stream = client.GetStream();
                    // Reads the request once and ignores it.
                    stream.Read(new byte[4096], 0, 4096);
                    // The first chunk declares hex c = 12 bytes, exactly "<html><p>The". The
                    // second declares hex 400 = 1024 bytes, but only " first" (6 bytes) is sent
                    // before the connection closes.
                    byte[] reply = Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Type: text/html; charset=utf-8\r\nTransfer-Encoding: chunked\r\n\r\nc\r\n<html><p>The\r\n400\r\n first");
                    stream.Write(reply, 0, reply.Length);
                    // The short pause before the socket closes lets the partial reply reach the
                    // fetcher.
                    Thread.Sleep(200);
                }
            }) { IsBackground = true }.Start();
            try
            {
                Assert.Throws<WebException>(() => PageSourceCodeProcess.RequestWebServer("http://127.0.0.1:" + port + "/page.html"));
            }
            finally
            {
                listener.Stop();
            }
        }

        [Fact]
        public void PlainPageRequestSendsTheCallersCookieAndThrowsWhenTheServerIsDown()
        {
            int port = TestServer.FreePort();
            // The stub echoes the request's Cookie header, or "no cookie" when there is none.
            HttpListener listener = Serve(port, request => Encoding.UTF8.GetBytes(request.Headers["Cookie"] ?? "no cookie"));
            try
            {
                Assert.Equal("session=reader", PageSourceCodeProcess.DoRequest("http://127.0.0.1:" + port + "/page.html", "session=reader"));
            }
            finally
            {
                listener.Stop();
            }
            // Nothing is started on this freshly chosen port, so the request must fail with a
            // WebException.
            Assert.Throws<WebException>(() => PageSourceCodeProcess.DoRequest("http://127.0.0.1:" + TestServer.FreePort() + "/page.html", "session=reader"));
        }

        [Fact]
        public void InstallerActionWritesTheDesktopShortcut()
        {
            string desktop = Path.Combine(Path.GetTempPath(), "desktop" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(desktop);
            // The desktop is redirected to a temp folder for the shortcut to land in; the variable
            // is cleared in the finally block.
            Environment.SetEnvironmentVariable("XDG_DESKTOP_DIR", desktop);
            // Mono has no start menu or startup folder: their shortcut and folder land at the root; removed below if new.
            string startMenuLink = Path.GetFullPath(@"\EvleVo 文献管理软件.lnk"), startupFolder = Path.GetFullPath(@"\EvleVo");
            // Records which of these already existed, so the finally block removes only what this
            // test created.
            bool hadLink = File.Exists(startMenuLink), hadFolder = Directory.Exists(startupFolder);
            try
            {
                // Passes the install folder, then the program path.
                EvleVo.KMS.Clients.Interop.Primary.CreateLink("/opt/EvleVo", "/opt/EvleVo/EvleVo.exe");
                string link = File.ReadAllText(Path.Combine(desktop, "EvleVo 文献管理软件.lnk"));
                Assert.Contains("Exec=\"/opt/EvleVo/EvleVo.exe\"", link);
                Assert.Contains("Path=/opt/EvleVo", link);
                // The start menu's shortcut starts the program too, not its folder.
                Assert.Contains("Exec=\"/opt/EvleVo/EvleVo.exe\"", File.ReadAllText(startMenuLink));
            }
            finally
            {
                Environment.SetEnvironmentVariable("XDG_DESKTOP_DIR", null);
                Directory.Delete(desktop, true);
                if (!hadLink && File.Exists(startMenuLink)) File.Delete(startMenuLink);
                if (!hadFolder && Directory.Exists(startupFolder)) Directory.Delete(startupFolder);
            }
        }

        [Fact]
        public void PageFetcherWaitsInTheHeadlessBrowserUntilTheElementIsShown()
        {
            int port = TestServer.FreePort();
            HttpListener listener = Serve(port, request => Encoding.UTF8.GetBytes(
                "<html><body><p id=\"found\">" + Title + "</p><p id=\"later\" style=\"display: none\">稍后</p></body></html>"));
            try
            {
                string url = "http://127.0.0.1:" + port + "/page.html", source = null;
                // Waits for the #found element. The callback captures the page source, and a true
                // result means the element was found.
                Assert.True(PageSourceCodeProcess.RequestWebServerForWait(url, OpenQA.Selenium.By.Id("found"), driver => source = driver.PageSource).Result);
                Assert.Contains("<p id=\"found\">" + Title + "</p>", source);
                Stopwatch watch = Stopwatch.StartNew();
                // The #later element is never shown, so the call gives false after the 2000 ms
                // limit. Its callback, which would clear source, does not run, and source keeps
                // the first page.
                Assert.False(PageSourceCodeProcess.RequestWebServerForWait(url, OpenQA.Selenium.By.XPath("//p[@id='later']"), driver => source = null, 2000).Result);
                // The upper bound of 10000 ms leaves room for the browser's start-up on top of the
                // 2 s wait.
                Assert.InRange(watch.ElapsedMilliseconds, 2000, 10000);
                Assert.NotNull(source);
            }
            finally
            {
                listener.Stop();
            }
        }
    }
}
