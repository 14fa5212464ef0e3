/*
 * Locates and launches the client's main program and can wait for it to report that it is running.
 * The install folder is resolved once in the static constructor: first from the ApplicationPath
 * value under the 32-bit registry key, then under the WOW6432Node key, then from the folder of
 * this assembly's module. Start launches EvleVo.exe from that folder unless the named FileMutex
 * shows another holder. Start(int) then polls the client service once a second, reaching it
 * through .NET Remoting on the loopback address, until the latest reported state is Running or the
 * countdown runs out.
 */
using System;
using System.Diagnostics;
using System.Threading;
using System.IO;
using System.Runtime.Remoting;
using EvleVo.KMS.Clients.Configuration;

using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using System.Net;
using EvleVo.KMS.Clients.Model;
using System.Windows.Forms;
namespace EvleVo.KMS.Clients
{
    public class MainProgramManager
    {
        /// <summary>
        /// 获取客户端安装目录
        /// </summary>
        /// <returns></returns>
        public static string GetInstallPath()
        {
            return _InstallPath;
        }

        /// <summary>
        /// 启动客户端程序
        /// </summary>
        public void Start()
        {
            bool createNew;
            // The mutex is released as soon as it is created. createNew is true only if no other
            // process held "EvleVo", which is taken to mean the program is not already running.
            using (FileMutex mutex = new FileMutex(true, "EvleVo", out createNew))
            {
            }
            if (createNew)
            {
                Process.Start(GetApplicationPath());
            }
        }
        /// <summary>
        /// 启动客户端程序
        /// </summary>
        /// <param name="timeout">超时时间</param>
        public void Start(int timeout)
        {
            bool createNew;
            using (FileMutex mutex = new FileMutex(true, "EvleVo", out createNew))
            {
            }
            // If the program is already running, no new process is started and polling begins at
            // once.
            if (createNew)
            {
                // Only this overload keeps the started Process, in the process field.
                process = new Process();
                process.StartInfo = new ProcessStartInfo(GetApplicationPath());
                try
                {
                    Trace.WriteLine("正在启动客户端程序");
                    process.Start();
                }
                catch (Exception ex)
                {
                    Trace.TraceError(ex.Message);
                    throw new MainProgramFailsToStartException("主程序启动失败。", ex);
                }
            }

            // Holds the last state seen on a successful poll, so a later failed call can tell
            // whether the failure happened during login.
            EvleVoRunstate state = EvleVoRunstate.Closed;
            // Each Closed, Dialog or empty result, and each failed call outside Login, lowers
            // timeout by one, and every pass waits a second. With timeout 2, three counted passes
            // end in ServiceFailsToStartException. Any other state, such as Login, leaves timeout
            // unchanged, so polling continues for as long as that state is reported.
            while (timeout > -1)
            {
                try
                {
                    // Each read of proxy creates a new remote proxy. A call that fails here, for
                    // example because the service is not listening yet, is handled by the catch
                    // below.
                    proxy.TestConnection();

                    EvleVoRunstate[] results = EvleVoConvert.ConvertToObject(proxy.GetStateList(), typeof(EvleVoRunstate[])) as EvleVoRunstate[];
                    if (results.Length > 0)
                    {
                        // Only the last entry of the state list decides the outcome.
                        switch (results[results.Length - 1])
                        {
                            //主程序正在运行状态
                            case EvleVoRunstate.Running:
                                return;
                            //主程序正在启动中
                            case EvleVoRunstate.Closed:
                            case EvleVoRunstate.Dialog:
                                timeout--;
                                break;
                        }
                        state = results[results.Length - 1];
                    }
                    else
                    {
                        timeout--;
                    }
                }
                catch
                {
                    if (state == EvleVoRunstate.Login)//登录过程中中断动作，被取消等操作
                    {
                        throw new DisruptionException("登陆时中断操作");
                    }
                    //客户端主程序启动中出现异常
                    else
                    {
                        timeout--;
                    }
                }
                Thread.Sleep(1000);
            }
            throw new ServiceFailsToStartException();
        }
        /// <summary>
        /// 查找注册表
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        private static string FindRegKey(string path)
        {
            // Returns the ApplicationPath value under HKLM\path, or an empty string when the key
            // or the value is missing; the static constructor tests for that empty result.
            string Ppath = string.Empty;
            using (Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(path))
            {
                if (key != null)
                {
                    object val = key.GetValue("ApplicationPath");
                    if (val != null)
                        Ppath = val.ToString();
                }
            }
            return Ppath;
        }
        /// <summary>
        /// 静态构造函数
        /// </summary>
        static MainProgramManager()
        {
            //客户端安装目录
            string mag32 = @"SOFTWARE\EvleVo\KMS";
            string mag64 = @"SOFTWARE\WOW6432Node\EvleVo\KMS";
            // Any exception from the registry lookups falls back to the module's own folder.
            try
            {
                _InstallPath = new FileInfo(typeof(MainProgramManager).Module.FullyQualifiedName).DirectoryName;
                _InstallPath   = FindRegKey(mag32); 

                if (_InstallPath == "")
                    _InstallPath = FindRegKey(mag64);

                if (_InstallPath == "")
                    _InstallPath = new FileInfo(typeof(MainProgramManager).Module.FullyQualifiedName).DirectoryName;
            }
            catch
            {
                _InstallPath = _InstallPath = new FileInfo(typeof(MainProgramManager).Module.FullyQualifiedName).DirectoryName;
            }
        }

        #region 私有成员
        /// <summary>
        /// 获取客户端服务的服务地址
        /// </summary>
        public IEvleVoService proxy
        {
            // Builds the service URL from ClientService.ServiceUrl with the loopback address and
            // the port from ShareDataRW, so every read yields a fresh proxy to the local service.
            get
            {
                //取得远程对象  
                return Activator.GetObject(typeof(IEvleVoService),
                    string.Format(ClientService.ServiceUrl, IPAddress.Loopback.ToString(), ShareDataRW.ClientServicesPort)
                   ) as IEvleVoService;
            }
        }
        /// <summary>
        /// 获取客户端主程序路径
        /// </summary>
        /// <returns></returns>
        private string GetApplicationPath()
        {

            try
            {
                string path = string.Empty;
                // A trailing backslash lets the program name be appended directly.
                if (_InstallPath.EndsWith("\\"))
                    path = _InstallPath + "EvleVo.exe";
                else
                    // The separator of the platform: Mono takes the folder of the program it starts from its path.
                    path = Path.Combine(_InstallPath, "EvleVo.exe");
                // A missing file, or any exception (which is logged to the event log), ends in
                // MainProgramNotFoundException.
                if (File.Exists(path))
                    return path;
            }
            catch (Exception ex)
            {
                EventLogProcess.Write(ex);
            }
            throw new MainProgramNotFoundException();
        }
        //客户端主程序安装目录
        private static string _InstallPath;
        private Process process;
        #endregion
    }
}
