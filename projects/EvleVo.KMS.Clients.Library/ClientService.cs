/*
 * Hosts a .NET Remoting HTTP service on the loopback interface and keeps checking that it answers.
 * A lazily created shared instance builds one HttpServerChannel on the first free port from 5130
 * upward and records that port in ShareDataRW. StarListening registers the channel and publishes a
 * given type at EvleVoService.rem. StartChecking then calls TestConnection through the recorded
 * port on a pool thread and shows tray balloons on failure and recovery. The port is recorded only
 * when the channel is built, so the channel must exist before StartChecking runs.
 */
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Http;
using System.Collections;
using System.Net;
using System.Net.Sockets;
using System;

using System.Threading;
using System.Runtime.Remoting;
using System.Windows.Forms;

using Ixririo.EvleVo.Tool;
using System.Runtime.Serialization.Formatters;
using EvleVo.KMS.Clients.Resources;

namespace EvleVo.KMS.Clients
{
    [Serializable]
    public class ClientService
    {
        private static ClientService Instance;
        public static string ServiceUrl = "http://{0}:{1}/EvleVoService.rem";        
        public HttpServerChannel channel;
        /// <summary>
        /// The Low filter level limits which types the SOAP formatter will deserialize from
        /// incoming calls.
        /// </summary>
        public SoapServerFormatterSinkProvider Provider = new SoapServerFormatterSinkProvider() { TypeFilterLevel = TypeFilterLevel.Low };

        /// <summary>
        /// Counts consecutive failed checks. A successful check resets it to 0, and the check loop
        /// ends once it reaches 5.
        /// </summary>
        private int CheckFieled = 0;

        /// <summary>
        /// Tray icon used only by the check loop. A NotifyIcon starts hidden and is shown here when
        /// a check fails.
        /// </summary>
        private NotifyIcon Notify = new NotifyIcon() { Icon = Resources.Resources.EvleVo };

        private ClientService()
        {

        }

        /// <summary>
        /// Creates the instance on the first call and returns that same object on every later call.
        /// </summary>
        public static ClientService GetInstance()
        {
            if (Instance == null)
            {
                Instance = new ClientService();
            }
            return Instance;
        }

        public HttpServerChannel Channel
        {
            get
            {
                if (channel == null)
                {
                    IDictionary properties = new Hashtable();
                    properties["name"] = "EvleVoService";
                    properties["port"] = GetEnablePort();
                    properties["bindTo"] = IPAddress.Loopback.ToString();
                    channel = new HttpServerChannel(properties, Provider);                    
                }
                return channel;
            }
            set { channel = value; }
        }

        public void StopListening(int timeout)
        {
            // Reading Channel builds the channel if it does not exist yet.
            if (Channel != null)
            {
                // timeout is decremented before the test, so timeout n gives at most n-1 attempts.
                // For example, 3 means attempts while it is 2 and then 1, with a 500 ms pause
                // after each failure.
                while ((timeout = timeout - 1) > 0)
                {
                    try
                    {
                        Channel.StopListening(null);
                    }
                    catch
                    {
                        Thread.Sleep(500);
                        continue;
                    }
                    break;
                }
            }
        }

        /// <summary>
        /// Probes ports from 5130 upward by binding and listening on loopback, and closes the probe
        /// on success. For example, with 5130 and 5131 taken it returns 5132 and stores it in
        /// ShareDataRW.ClientServicesPort.
        /// </summary>
        public int GetEnablePort()
        {
            Socket socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            int port = 5130;
            while (true)
            {
                try
                {
                    socket.Bind(new IPEndPoint(IPAddress.Loopback, port));
                    socket.Listen(100);
                    socket.Close();
                    ShareDataRW.ClientServicesPort = port;                    
                }
                catch (Exception e)
                {
                    // Each failed bind writes its message to a new temp file before moving on to
                    // the next port.
                    System.IO.File.WriteAllText(System.IO.Path.GetTempFileName(), e.Message);
                    port++;
                    continue;
                }
                break;
            }
            return port;
        }

        public void StarListening(Type proxyType)
        {
            try
            {
                // The object URI matches the path in ServiceUrl, which StartChecking connects to.
                // Failures are written to the event log and are not rethrown.
                ChannelServices.RegisterChannel(Channel, false);
                RemotingConfiguration.RegisterWellKnownServiceType(proxyType, "EvleVoService.rem", WellKnownObjectMode.Singleton);
            }
            catch (Exception e)
            {
                EventLogProcess.Write(e);
            }
        }

        public void RestarListening(Type proxyType)
        {            
        }

        /// <summary>
        /// 检测服务端是否正常工作
        /// </summary>
        public void StartChecking(int sleep, Type proxyType)
        {            
            ThreadPool.QueueUserWorkItem(delegate
            {
                // Runs until five checks in a row fail. Any success resets the count, so a service
                // that keeps answering keeps this loop alive.
                while (CheckFieled < 5)
                {

                    try
                    {
                        string url = string.Format(ServiceUrl, IPAddress.Loopback.ToString(), ShareDataRW.ClientServicesPort);
                        IEvleVoService evlevoService = (IEvleVoService)Activator.GetObject(typeof(IEvleVoService),url);
                        // Any exception from getting the proxy or from the call itself counts as a
                        // failed check.
                        evlevoService.TestConnection();
                        //检测有异常，恢复正常
                        if (CheckFieled != 0)
                        {
                            // Shown only when a check succeeds after earlier failures; the icon is
                            // hidden again three seconds later.
                            Notify.ShowBalloonTip(5000, "EvleVo修复程序", "EvleVo异常已经修复完成。", ToolTipIcon.Info);
                            CheckFieled = 0;
                            Thread.Sleep(3000);
                            Notify.Visible = false;
                        }
                    }
                    catch
                    {
                        Notify.Visible = true;
                        Notify.ShowBalloonTip(5000, "EvleVo检测程序", "注意。目前EvleVo 服务程序检测到异常,可能会导致您的 Word 操作不能正常工作。EvleVo程序正在后台修复该部分。", ToolTipIcon.Info);
                        RestarListening(proxyType);
                        CheckFieled++;
                    }
                    // sleep is in milliseconds and applies after every check, whether it passed or
                    // failed.
                    Thread.Sleep(sleep);
                }
                // Reached only after five straight failures, and warns that references cannot be
                // inserted into Word.
                MessageBox.Show("由于您本地安全设置的问题,某些服务不能正常运行，这会导致您不能够将文献插入到Word文档当中。","提示",MessageBoxButtons.OK,MessageBoxIcon.Asterisk);
                return;                
            }
            );            
        }
    }
}
