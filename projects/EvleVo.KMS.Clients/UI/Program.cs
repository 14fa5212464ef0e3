/*
 * Starts the desktop client. It sets up a log file and handles command-line switches. A named
 * FileMutex lets only one visible instance run. The startup steps then run in a fixed order: offer
 * any pending setup package, load the sort model in the background, optionally launch the silent
 * updater, sign in, check the system data, prepare per-user data and the database, run first-login
 * RSS setup, copy styles, and run the main form. A second instance brings the first one's window
 * to the front instead. State is shared through the static UpdateService and through
 * application-wide objects such as EvleVoApplication.Application and UserContext.Current.
 */
namespace EvleVo.KMS.Clients.UI
{
    using EvleVo.KMS.Clients.Configuration;
    using EvleVo.KMS.Clients.Resources;
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.IO;
    using System.Linq;
    using System.Text;
    using System.Threading;
    using System.Windows.Forms;
    using EvleVo.KMS.Clients.Business;
    using EvleVo.KMS.Clients.Model;
    using EvleVo.KMS.Clients.Updating;
    using Ixririo.EvleVo.Tool;
	using System.Security.Principal;
	using Application = System.Windows.Forms.Application;
	using User = Ixririo.EvleVo.Model.User;
    internal static class Program
    {
        private const string ARG_AGREEMENT = "evlevo://";
        /// <summary>
        /// Shared updating service; SetupPackage asks it whether a setup package is waiting.
        /// </summary>
        public static Updating.Service UpdateService = new Service();

        /// <summary>
        /// Returns true when startup should go on, which is when no package exists or the user
        /// declines the prompt. On Yes it starts Updating.exe with "setup" and requests
        /// Application.Exit, then returns false so Main stops before signing in.
        /// </summary>
        private static bool SetupPackage()
        {
            var flag = false;
            if (UpdateService.ExistsSP())
            {
                var tip = new SetupSpTip();
                if (tip.ShowDialog() == DialogResult.Yes)
                {
                    var path = Path.Combine(Application.StartupPath, "Updating.exe");
                    // The updater is started only if its file exists, but the exit below happens
                    // either way.
                    if (File.Exists(path)) Process.Start(path, "setup");
                    Application.Exit();
                }
                else
                    flag = true;
            }
            else
                flag = true;

            return flag;
        }

        /// <summary>
        /// Builds a sharded path under C:\ from the first six characters of the user id, split into
        /// three two-character folders, followed by the full user id folder and the card file.
        /// Example: a user id beginning 1a2b3c4d, card id X and cardType "pdf" give
        /// C:\1a\2b\3c\&lt;userId&gt;\X.pdf.
        /// </summary>
        public static string GetPath(Guid userId, Guid cardId, string cardType)
        {
            var n = "." + cardType;
            var root = @"C:\";
            // Guid.ToString() always yields 36 characters, so Remove(6) always leaves exactly the
            // first six hex digits.
            var firstsix = userId.ToString().Remove(6);
            var file = firstsix.Substring(0, 2) + @"\" + firstsix.Substring(2, 2) + @"\" + firstsix.Substring(4, 2)
                       + @"\" + userId + @"\" + cardId + n;
            root += file;
            return root;

        }
        /// <summary>
        /// 应用程序的主入口点。
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
			AutoSetSystemEventSynContext.Run();
            Application.EnableVisualStyles();
            // Windows Forms requires this call before any window is created, otherwise it throws
            // InvalidOperationException.
            Application.SetCompatibleTextRenderingDefault(false);

            //在主线程的 try...catch 语句在捕获未处理异常 
            Application.ThreadException += new ThreadExceptionEventHandler(Application_ThreadException);

            {
                // Any exception escaping startup lands in this catch: it shows the message and
                // stack trace, then a generic error box, and logs the exception.
                try
                {
                    var bret = false;

                    // The log goes under the user's Personal (Documents) folder.
                    var logfile = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), @"EvleVo\ClientLog.txt");
                    EvleVoApplication.Application.Logger = new Business.EZLogger(logfile, true);
                    var log = EvleVoApplication.Application.Logger;
                    log.Start();
                    log.Warning("客户端日志启动成功");

                    // Runs after the logger exists because the loglevel switch writes to it; the
                    // uninstall and homepage switches may end the process here.
                    ExecuteArgs(args);

                    EvleVo.KMS.Clients.Configuration.ConfigurationTools.SingleProducte = Productes.NF;
                    // Unlike ExecuteArgs, this is an exact, case-sensitive match on a whole
                    // argument; with "hidden" present Main does nothing more.
                    bool hidden = new List<string>(args).Contains("hidden");
                    if (!hidden)
                    {
                        // When bret comes back true, this process continues the full startup;
                        // otherwise the else branch reuses the running instance. The using block
                        // keeps the mutex until Application.Run returns.
                        using (var m = new FileMutex(true, "EvleVo", out bret))
                        {
                            if (bret)
                            {
                                // A downloaded update packet is offered for setup before anything else starts.
                                if (!SetupPackage())
                                    return;
                                // Turns off the cross-thread access check for every control, so
                                // worker threads can touch controls without raising
                                // InvalidOperationException.
                                Control.CheckForIllegalCrossThreadCalls = false;
                                var thread = new Thread(BibliographySortCache.LoadSortModel);
                                // A background thread does not keep the process alive after the
                                // main form closes.
                                thread.IsBackground = true;
                                thread.Start();

                                // The silent updater runs only when both settings match exactly.
                                // LastUpdate is stamped before the process is started.
                                if (global::EvleVo.KMS.Clients.Configuration.Configuration.GetUpgrade(Productes.NF).UpdateType == "Autorun" && global::EvleVo.KMS.Clients.Configuration.Configuration.GetUpgrade(Productes.NF).UpdateOn == "Login")
                                {
                                    global::EvleVo.KMS.Clients.Configuration.Configuration.GetUpgrade(Productes.NF).LastUpdate = System.DateTime.Now;
                                    var process = new ProcessStartInfo(Path.Combine(Application.StartupPath, "Updating.exe"))
                                    {
                                        Arguments = "/q"
                                    };
                                    Process.Start(process);
                                }
                                {
                                    // When IsArmy is set, the sign-in dialog is skipped; otherwise
                                    // only DialogResult.OK continues, and any other result ends
                                    // Main.
                                    if (global::EvleVo.KMS.Clients.Configuration.Configuration.IsArmy || new SignIn().ShowDialog() == DialogResult.OK)
                                    {

                                        // System data is checked before any per-user data is
                                        // touched.
                                        IsExistsSystemData();

                                        if (global::EvleVo.KMS.Clients.Configuration.Configuration.IsArmy)
                                        {
                                            SignIn.OpenServicesOnStart();

                                            // In this mode the offline user is used, yet
                                            // Setting.IsOffline is set to false.
                                            UserContext.Current = User.OfflineUser;
                                            Setting.IsOffline = false;

                                            Loading.SendMessage("正在验证客户端配置信息...");

                                            var signInFilePath = new DirectoryInfo(Application.StartupPath).FullName + "\\Data\\SignIn.xml";
                                            // Permissions are fetched from the server only when
                                            // the sign-in file validates. If fetching fails,
                                            // GetPopedomFromService.Start runs instead, and the
                                            // user is told that only basic-edition permissions
                                            // apply.
                                            if (Validate.ValiDateFile(signInFilePath))
                                            {
                                                Loading.SendMessage("正在连接服务器验证您的帐号信息...");
                                                try
                                                {
                                                    Business.GetPopedomFromService.GetPopedomServer();
                                                    UserContext.IsAramy = true;
                                                }
                                                catch
                                                {
                                                    Loading.SendMessage("获取权限失败，只能享有普及版权限");
                                                    Business.GetPopedomFromService.Start();
                                                }
                                            }
                                            else
                                            {

                                                Loading.SendMessage("客户端配置信息发生改变，只能享有普及版权限");

                                            }
                                        }


                                        // On first use the user's data is created, then the
                                        // database user is exported.
                                        if (!UserContext.Current.Exists())
                                        {
                                            Loading.SendMessage("请稍候,正在为首次使用 EvleVo 初始化数据文件...");

                                            UserContext.Current.Create();//初始化

                                            Business.InitialData.ExportDatabaseUser();
                                        }

                                        Loading.SendMessage("正在为启动 EvleVo 客户端做准备...");
                                        // The version is read before the renewal step, so the
                                        // check below sees the version from before any upgrade.
                                        VersionModel version = VersionBLL.GetCurrntVersion(Path.Combine(ConfigurationTools.GetUserData(UserContext.Current.UserId), "Database.nfdb"));
                                        try
                                        {
                                            // A renewal failure is fatal: it is shown, logged, and
                                            // the application exits.
                                            RenewDatabase.RenewDatabaseProcess.Process();// Renew Database版本执行升级
                                        }
                                        catch (Exception ex)
                                        {
                                            MessageBox.Show("更新数据库..." + ex.Message + "\r\n" + ex.StackTrace);
                                            EvleVo.KMS.Clients.EventLogProcess.Write(ex);
                                            Application.Exit();
                                            return;
                                        }
                                        // For any version other than this exact string,
                                        // IEExtractor.htm is rewritten from embedded resources;
                                        // any I/O error is ignored.
                                        if (version.Version != "4.0.2015.0318")
                                        {
                                            try
                                            {
                                                var style = Path.Combine(global::EvleVo.KMS.Clients.Configuration.Configuration.InstallPath, @"BrowserExt\IEExtractor.htm");
                                                if (File.Exists(style))
                                                {
                                                    File.Delete(style);
                                                }
                                                File.WriteAllText(style, EvleVo.KMS.Clients.Resources.Resources.IEExtractor, Encoding.UTF8);
                                            }
                                            catch
                                            { }
                                        }
                                        EvleVo.KMS.Clients.Business.InitialData.ExportDatabase(); 

                                        // Only on first login and only when the user has no RSS
                                        // sources. Loading.Complete is called before the
                                        // source-selection dialog may appear; all errors here are
                                        // swallowed.
                                        if (EvleVoApplication.Application.IsFirstLogin)
                                        {
                                            try
                                            {
                                                int rssCnt = RSSSourceSynBLL.GetRssCountByUserID(UserContext.Current.UserId);
                                                if (rssCnt <= 0)
                                                {
                                                    List<RssSourceInstallBLL> rssInfos = RSSSourceSynBLL.GetRssInfoProcess(1);
                                                    Loading.Complete();
                                                    if (rssInfos.Count > 0)
                                                    {
                                                        FistLoginSetting fistLoginSetting = new FistLoginSetting(rssInfos);
                                                        fistLoginSetting.ShowDialog();
                                                    }
                                                }
                                            }
                                            catch (Exception) { }
                                        }

                                        Business.StyleBLL.CopyStyleToData(); //复制样式 

                                        Loading.SendMessage("正在启动 EvleVo 客户端...");
                                        try
                                        {
                                            // The form is stored on the application object before
                                            // the message loop starts, so other code can reach it.
                                            // Exceptions escaping Application.Run are reported and
                                            // logged, and then Main returns.
                                            var main = new MainForm_New();
                                            EvleVoApplication.Application.EvleVoMainForm = main;
                                            Application.Run(main);
                                        }
                                        catch (Exception ex)
                                        {
                                            MessageBox.Show("抱歉,EvleVo应用现在程序发生异常，现在强制退出。请联系我们的技术支持帮您解决问题。", "错误",
                                                             MessageBoxButtons.OK, MessageBoxIcon.Error);
                                            EvleVo.KMS.Clients.EventLogProcess.Write(ex);
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // A second instance takes the main window handle from shared data
                                // and brings that window to the front, maximized.
                                IntPtr MainHandle = new IntPtr(ShareDataRW.MainWindowsHandle);
                                Win32APIs.SetForegroundWindow(MainHandle);
                                Win32APIs.ShowWindow(MainHandle, Win32APIs.WindowState.SW_SHOWMAXIMIZED);
                            }
                        }
                    }
                    
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message + "\r\n" + ex.StackTrace);
                    MessageBox.Show("抱歉,EvleVo应用现在程序发生异常，现在强制退出。请联系我们的技术支持帮您解决问题。", "错误",
                     MessageBoxButtons.OK, MessageBoxIcon.Error);
                    EvleVo.KMS.Clients.EventLogProcess.Write(ex);
                }
            }
        }

        /// <summary>
        /// With a handler attached, Windows Forms shows no default error dialog for UI-thread
        /// exceptions; this handler only logs them and the application keeps running.
        /// </summary>
        private static void Application_ThreadException(object sender, ThreadExceptionEventArgs e)
        {
            EvleVo.KMS.Clients.EventLogProcess.Write(e.Exception);
        }          

        /// <summary>
        /// Each argument is lowercased and checked against all three rules. "unstall" anywhere in
        /// it starts msiexec and kills this process. "homepage" opens the site and kills this
        /// process; if opening fails, the kill is skipped and startup continues. "loglevel:N" sets
        /// the logger level.
        /// </summary>
        private static void ExecuteArgs(string[] args)
        {
            foreach (var cmd in args)
            {
                if (cmd.ToLower().Contains("unstall"))
                {
                    Process.Start("msiexec.exe", @"/x  {6279A481-1031-4B3E-A974-3666EEEE610B}");
                    Process.GetCurrentProcess().Kill();
                }
                if (cmd.ToLower().Contains("homepage"))
                {
                    try
                    {
                        Process.Start("http://www.vendor.example");
                        Process.GetCurrentProcess().Kill();
                    }
                    catch { }
                }
                if (cmd.ToLower().StartsWith("loglevel:"))
                {
                    try
                    {
                        var level = 0;
                        // Text after the first colon is parsed; if parsing fails, level becomes 0.
                        // A negative value wraps when cast to uint, so "loglevel:-1" gives
                        // 4294967295.
                        int.TryParse(cmd.Substring(cmd.IndexOf(":") + 1), out level);
                        EvleVoApplication.Application.Logger.Levels = (uint)level;
                        EvleVoApplication.Application.Logger.Info("LogLevel 修改为" + level);
                    }
                    catch { }
                }
            }
        }

        /// <summary>
        /// Makes sure the system data folder holds SystemData.nfdb. A missing file is copied from
        /// the install's Data folder. An existing file is replaced when its readable version
        /// differs from the expected string. A null version leaves the file as it is.
        /// </summary>
        private static void IsExistsSystemData()
        {
            string install = string.Format(@"{0}\Data\SystemData.nfdb", global::EvleVo.KMS.Clients.Configuration.Configuration.InstallPath);
            string system = string.Format(@"{0}\SystemData.nfdb", ConfigurationTools.GetSystemData());
            if (!File.Exists(system))
            {
                // This copy is outside any try, so a failure reaches Main's outer catch and stops
                // startup.
                File.Copy(install, system, true);
                return;
            }

            VersionModel version = VersionBLL.GetCurrntVersion(Path.Combine(ConfigurationTools.GetSystemData(), "SystemData.nfdb"));
            if (version != null && version.Version != "4.1.2015.0929")
            {
                // Failures while replacing are swallowed; if the delete succeeds but the copy
                // fails, the file stays missing until the next start copies it again.
                try
                {
                    File.Delete(system);
                    File.Copy(install, system, true);
                }
                catch
                { }
            }
        }

    }
}
