/*
 * Gives a browser-extension helper process two entry points that hand a web page to a separately
 * running main program over .NET Remoting on the local machine. Each entry point follows the same
 * order: set up Windows Forms rendering, have the program manager start the main program, get a
 * remote proxy, restore and focus the main program's window, and then make one remote call. The
 * proxy is rebuilt on every property access from a port read from shared data. Failures are turned
 * into message boxes, chosen by exception type.
 */
using System;
using System.CodeDom;
using System.Runtime.Remoting;
using System.Security.Cryptography;
using System.Windows.Forms;
using Microsoft.Win32;

namespace EvleVo.KMS.Clients.BrowerExt
{
    /// <summary>
    /// Holds one program manager and exposes the remote proxy that both public methods use.
    /// </summary>
    public class Extractor
    {
        /// <summary>
        /// Returns null if the remote object does not cast to IEvleVoService.
        /// </summary>
        public IEvleVoService proxy
        {
            get
            {
                // Default port, used only when reading the shared port throws.
                int port = 5130;
                try
                {
                    port = ShareDataRW.ClientServicesPort;
                }
                catch { }
                // The URL comes from formatting ClientService.ServiceUrl with the IPv4 loopback
                // address and the port. Each read of this property calls Activator.GetObject
                // again, so the two proxy uses in each method below are separate proxy objects.
                return Activator.GetObject(typeof(IEvleVoService),
                    string.Format(ClientService.ServiceUrl, System.Net.IPAddress.Loopback.ToString(), port)) as IEvleVoService;
            }
        }

        /// <summary>
        /// Shared by both methods, so a second call on the same Extractor reuses this manager.
        /// </summary>
        MainProgramManager programManager = new MainProgramManager();

        /// <summary>
        /// Sends the browser description, cookie, URL and page HTML to the main program. If the
        /// remote call returns false, an information box is shown; otherwise nothing is shown.
        /// </summary>
        public void CreateBibliography(string browserNameXVersion, string cookieValue, string url, string htmlString)
        {
            // SetCompatibleTextRenderingDefault throws InvalidOperationException once a window
            // exists in the process, so this setup is kept in its own try and any failure is
            // ignored.
            try
            {
                // Make the controls standard for OS.
                Application.EnableVisualStyles();
                // Use compatible TextRenderer defaults.
                Application.SetCompatibleTextRenderingDefault(false);
            }
            catch { }

            try
            {
                // Runs before any proxy call. Its failures reach the typed catch blocks below.
                programManager.Start(5);

                IntPtr mainWindow = proxy.GetMainWindowHandle();
                // A minimized window is first restored without activating it. SetForegroundWindow
                // then runs in every case.
                if ((int)Win32APIs.IsIconic(mainWindow) != 0)
                {
                    Win32APIs.ShowWindow(mainWindow, Win32APIs.WindowState.SW_SHOWNOACTIVATE);
                }
                Win32APIs.SetForegroundWindow(mainWindow);
                if (!proxy.CreateBibliography(browserNameXVersion, cookieValue, url, htmlString))
                {
                    MessageBox.Show("抱歉，客户端无法完成对此网页的解析，可能在线数据库尚未配置与此网页相关的解析规则。", "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            catch (EvleVo.KMS.Clients.DisruptionException)
            {
            }
            catch (EvleVo.KMS.Clients.MainProgramNotFoundException)
            {
                MessageBox.Show(@"无法找到EvleVo客户端程序的位置，请先尝试重新安装EvleVo客户端软件，如果问题依旧，请联系我们的技术支持人员寻求帮助。", "EvleVo", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch (EvleVo.KMS.Clients.MainProgramFailsToStartException)
            {
                MessageBox.Show(@"EvleVo客户端启动失败，请先尝试重新安装EvleVo客户端软件，如果问题依旧，请联系我们的技术支持人员寻求帮助。", "EvleVo", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch (EvleVo.KMS.Clients.ServiceFailsToStartException)
            {
                MessageBox.Show(@"无法连接到EvleVo客户端，请确认您启动并且已经登录到EvleVo客户端，如果问题依旧，请联系我们的技术支持人员寻求帮助。", "EvleVo", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch (Exception ex)
            {
                // Any other exception gets the generic start-failure box, followed by a second box
                // with the raw message and stack trace.
                MessageBox.Show(@"EvleVo客户端启动失败，请先尝试重新安装EvleVo客户端软件，如果问题依旧，请联系我们的技术支持人员寻求帮助。", "EvleVo", MessageBoxButtons.OK, MessageBoxIcon.Error);
                MessageBox.Show(ex.Message + "\n" + ex.StackTrace);
            }
        }
        #region Save Source Begin
        /// <summary>
        /// Follows the same startup and focus steps as CreateBibliography, then passes the page
        /// text to GetSourceFileBySaveType. The remote result is not checked, and saveTypeInt is
        /// not forwarded.
        /// </summary>
        public void SaveSourceFileBySaveType(string savePageInfoText, int saveTypeInt)
        {
            try
            {
                // Make the controls standard for OS.
                Application.EnableVisualStyles();
                // Use compatible TextRenderer defaults.
                Application.SetCompatibleTextRenderingDefault(false);
            }
            catch { }

            try
            {
                programManager.Start(5);

                IntPtr mainWindow = proxy.GetMainWindowHandle();
                if ((int)Win32APIs.IsIconic(mainWindow) != 0)
                {
                    Win32APIs.ShowWindow(mainWindow, Win32APIs.WindowState.SW_SHOWNOACTIVATE);
                }
                Win32APIs.SetForegroundWindow(mainWindow);
                proxy.GetSourceFileBySaveType(savePageInfoText);
            }
            catch (EvleVo.KMS.Clients.DisruptionException)
            {
            }
            catch (EvleVo.KMS.Clients.MainProgramNotFoundException)
            {
                MessageBox.Show(@"无法找到EvleVo客户端程序的位置，请先尝试重新安装EvleVo客户端软件，如果问题依旧，请联系我们的技术支持人员寻求帮助。", "EvleVo", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch (EvleVo.KMS.Clients.MainProgramFailsToStartException)
            {
                MessageBox.Show(@"EvleVo客户端启动失败，请先尝试重新安装EvleVo客户端软件，如果问题依旧，请联系我们的技术支持人员寻求帮助。", "EvleVo", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch (EvleVo.KMS.Clients.ServiceFailsToStartException)
            {
                MessageBox.Show(@"无法连接到EvleVo客户端，请确认您启动并且已经登录到EvleVo客户端，如果问题依旧，请联系我们的技术支持人员寻求帮助。", "EvleVo", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch (Exception ex)
            {
                MessageBox.Show(@"EvleVo客户端启动失败，请先尝试重新安装EvleVo客户端软件，如果问题依旧，请联系我们的技术支持人员寻求帮助。", "EvleVo", MessageBoxButtons.OK, MessageBoxIcon.Error);
                MessageBox.Show(ex.Message + "\n" + ex.StackTrace);
            }
        }
        #endregion
    }

    /// <summary>
    /// Its values 0 and 1 match the integer that Program parses from the command line.
    /// </summary>
    public enum SaveType
    {
        FullPage = 0,
        Selection = 1,
    }
}
