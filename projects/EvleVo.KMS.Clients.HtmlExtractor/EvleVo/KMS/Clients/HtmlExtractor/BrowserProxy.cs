/*
 * Lets a browser hand the current page (URL, cookies, HTML and the N_V value) to the desktop
 * client through COM. When Internet Explorer reports a protected-mode process and BrowerExt.exe
 * exists in the install folder, the HTML is written to a file and the helper is started with
 * quoted arguments. Otherwise a thread-pool work item starts the main program, brings its window
 * forward and forwards the page over the remoting proxy. Each error type ends in its own message
 * box.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;

namespace EvleVo.KMS.Clients.HtmlExtractor
{
    /// <summary>
    /// This GUID must equal ClassId in the installer, which rewrites the InprocServer32 key under
    /// this CLSID.
    /// </summary>
    [GuidAttribute("DCA4FF81-B81E-4ADF-B6A8-886DEEFE3250")]
    [ComVisibleAttribute(true)]
    public class BrowserProxy
    {
        /// <summary>
        /// Each read builds a new remoting proxy. The cast uses "as", so a type mismatch yields
        /// null rather than an exception.
        /// </summary>
        public IEvleVoService proxy
        {
            get
            {
                // Fallback used only when reading the shared port throws.
                var port = 5130;
                try
                {
                    port = ShareDataRW.ClientServicesPort;
                }
                catch
                { }

                // The host is the loopback address, so the proxy only reaches a service on this
                // machine.
                return Activator.GetObject(
                    typeof(IEvleVoService),
                    string.Format(ClientService.ServiceUrl, IPAddress.Loopback.ToString(), port)) as IEvleVoService;
            }
        }

        private MainProgramManager programManager = new MainProgramManager();

        public void CreateBibliography(string N_V, string cookieCoolect, string url, string htmlString)
        {
            #region  获取高级信任模式进程状态

            // The helper path is taken only when the call returns 0, the flag is true and the exe
            // exists; any other case uses the in-process path.
            bool isProtect = false;
            var extentPath = Path.Combine(Configuration.Configuration.InstallPath, "BrowerExt.exe");
            int errRtn = Win32Wrapper.IEIsProtectedModeProcess(out isProtect);
            if (errRtn == 0 && isProtect != false && File.Exists(extentPath))
            {
                try
                {
                    //写缓存文件
                    string fileName = DateTime.Now.Minute.ToString() + DateTime.Now.Second.ToString() + DateTime.Now.Millisecond.ToString() + ".txt";
                    // Protected-mode processes can only write to low-integrity locations such as
                    // the Low cache folder. The file name joins minute, second and millisecond, so
                    // 5, 7 and 42 give "5742.txt".
                    string filePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.InternetCache) + "\\Low", fileName);
                    File.WriteAllText(filePath, htmlString);
                    // The URL, cookies and N_V go through EscapeArgument, but the file path is
                    // only quoted.
                    string arguments = string.Format("BibExtrator \"{0}\" \"{1}\" \"{2}\" \"{3}\"", EscapeArgument(url), filePath, EscapeArgument(cookieCoolect), EscapeArgument(N_V));
                    ProcessStartInfo processStartInfo = new ProcessStartInfo(extentPath, arguments);
                    using (Process process = new Process())
                    {
                        process.StartInfo = processStartInfo;
                        process.Start();
                        // Waits at most 60 seconds. On timeout the method returns and the Process
                        // object is disposed without ending the helper.
                        process.WaitForExit(60000);
                    }
                }
                catch { MessageBox.Show("IE插件异常，请稍后再试！", "EvleVo", MessageBoxButtons.OK, MessageBoxIcon.Error); }
            }
            else
            {
                #region 调用Dll处理
                try
                {
                    // SetCompatibleTextRenderingDefault throws once a window exists in the
                    // process, so repeat calls land in the empty catch.
                    Application.EnableVisualStyles();
                    Application.SetCompatibleTextRenderingDefault(false);
                }
                catch { }
                // Runs on a pool thread, so the COM call returns to the browser at once and the
                // message boxes are raised from that thread.
                ThreadPool.QueueUserWorkItem((e) =>
                {
                    try
                    {
                        programManager.Start(5);
                        var handle = proxy.GetMainWindowHandle();
                        // A minimized window is first restored without activation, then brought to
                        // the foreground.
                        if (Win32APIs.IsIconic(handle) != System.IntPtr.Zero)
                            Win32APIs.ShowWindow(handle, Win32APIs.WindowState.SW_SHOWNOACTIVATE);
                        Win32APIs.SetForegroundWindow(handle);
                        // A false result means the client could not parse the page, which produces
                        // the information box rather than an error.
                        if (!proxy.CreateBibliography(N_V, cookieCoolect, url, htmlString))
                        {
                            MessageBox.Show("抱歉，客户端无法完成对此网页的解析，可能在线数据库尚未配置与此网页相关的解析规则。", "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                    }
                    catch (DisruptionException)
                    {

                    }
                    catch (MainProgramNotFoundException)
                    {
                        MessageBox.Show("无法找到EvleVo客户端程序的位置，请先尝试重新安装EvleVo客户端软件，如果问题依旧，请联系我们的技术支持人员寻求帮助。", "EvleVo", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    catch (MainProgramFailsToStartException)
                    {
                        MessageBox.Show("EvleVo客户端启动失败，请先尝试重新安装EvleVo客户端软件，如果问题依旧，请联系我们的技术支持人员寻求帮助。", "EvleVo", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    catch (ServiceFailsToStartException)
                    {
                        MessageBox.Show("无法连接到EvleVo 客户端，请将软件和IE浏览器以管理员身份进行运行重试。如果问题依旧，请联系我们的技术支持人员寻求帮助。", "EvleVo", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show("EvleVo客户端启动失败，请先尝试重新安装EvleVo客户端软件，如果问题依旧，请联系我们的技术支持人员寻求帮助。", "EvleVo", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        // A second box shows the exception message and stack trace.
                        MessageBox.Show(ex.Message + "\n" + ex.StackTrace);
                    }
                });
                #endregion
            }

            #endregion
        }

        /// <summary>
        /// 转义命令行参数中的引号及结尾的反斜杠
        /// </summary>
        private static string EscapeArgument(string value)
        {
            // Null and empty input are returned unchanged.
            if (string.IsNullOrEmpty(value))
                return value;
            // Doubles backslashes that precede a quote and escapes the quote, so `x\"` becomes
            // `x\\\"` and `say "hi"` becomes `say \"hi\"`.
            var escaped = Regex.Replace(value, @"(\\*)""", @"$1$1\""");
            // Doubles trailing backslashes so the caller's closing quote stays a delimiter:
            // `C:\dir\` becomes `C:\dir\\`.
            return Regex.Replace(escaped, @"(\\+)$", "$1$1");
        }
    }
}
