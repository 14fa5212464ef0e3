/*
 * Hosts the local endpoint that passes reference insertions to the add-in.
 * StartRemotingForWordServer finds a free TCP port, opens an HTTP remoting channel on the loopback
 * address serving a singleton WpsServiceImplement, and starts the worker thread created in the
 * static constructor. The proxy callback for an incoming reference stream stores it in Source and
 * signals Manual. The STA worker then wakes, converts Source to a Bibliography array and runs the
 * insert through the "wps" assistant.
 */
using System;
using System.Collections;
using System.Linq;
using System.Runtime.Serialization.Formatters;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels.Http;
using EvleVo.KMS.Clients.Model;
using System.Threading;
using EvleVo.KMS.Clients;
using System.Windows.Forms;
using System.Net.Sockets;
using System.Net;

namespace EvleVo.KMS.Clients.OfficeAddin
{
    [Serializable]
    public class WpsService
    {
        public const string CHANNEL_NAME = "WpsOfficeService";
        public const string OBJECT_URI = CHANNEL_NAME + ".rem";

        /// <summary>
        /// TypeFilterLevel.Low restricts which types the SOAP formatter deserializes for remote
        /// calls.
        /// </summary>
        public static SoapServerFormatterSinkProvider Provider = new SoapServerFormatterSinkProvider()
        {
            TypeFilterLevel = TypeFilterLevel.Low
        };

        public static Thread ProcessorDelegate = null;

        public static Bibliography[] Cache;
        public static string Source;
        /// <summary>
        /// AutoResetEvent releases one waiter per Set and then resets. Two Sets before the worker
        /// wakes leave it signaled once, so only the latest Source is inserted.
        /// </summary>
        public static AutoResetEvent Manual = new AutoResetEvent(false);
        static NotifyIcon Notify = new NotifyIcon()
        {
            Icon = global::EvleVo.KMS.Clients.Resources.Resources.EvleVo
        };
        public static HttpServerChannel channel = null;

        /// <summary>
        /// The worker is created as STA here but only started by StartRemotingForWordServer. A
        /// second Thread.Start would throw, so that method runs once per process.
        /// </summary>
        static WpsService()
        {
            ProcessorDelegate = new Thread(new ThreadStart(InitalicationDeletegate));

            ProcessorDelegate.SetApartmentState(ApartmentState.STA);
        }

        public static void Insert(Bibliography[] bibliographies)
        {
            IWordAddInAssistant wordAddInAssistant = WordFactory.GetWordAddInAssistant("wps");

            wordAddInAssistant.InsertBibilography();
        }

        public static void InitalicationDeletegate()
        {
            while (true)
            {
                Manual.WaitOne();
                if (Thread.CurrentThread.GetApartmentState() != ApartmentState.STA) Thread.CurrentThread.SetApartmentState(ApartmentState.STA);
                try
                {
                    // Conversion or insertion errors are shown to the user, and the loop goes back
                    // to waiting.
                    Insert(EvleVoConvert.ConvertToObject(Source, typeof(Bibliography[])) as Bibliography[]);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(string.Format("插入过程中程序出现异常,详细信息。\n{0}", ex.Message), "错误", MessageBoxButtons.OK,MessageBoxIcon.Error);
                }


            }
        }

        [STAThread]
        public static void StartRemotingForWordServer()
        {
            try
            {
                IDictionary properties = new Hashtable();
                properties["name"] = CHANNEL_NAME;
                // The port is probed on IPAddress.Any, while the channel binds only to the
                // loopback address.
                properties["port"] = GetEnablePort();
                properties["bindTo"] = IPAddress.Loopback.ToString();
                channel = new HttpServerChannel(properties, Provider);
                RemotingConfiguration.RegisterWellKnownServiceType(typeof(WpsServiceImplement), OBJECT_URI, WellKnownObjectMode.Singleton);
            }
            catch (Exception ex)
            {
                // Channel errors are only logged; the worker and the proxy callbacks are still set
                // up afterwards.
                EventLogProcess.Write(ex);
            }
            ProcessorDelegate.Start();
            WpsOfficeServiceProxy.OnInsertReferencesStream = (stream) =>
            {
                Source = stream;
                Manual.Set();
            };
            WpsOfficeServiceProxy.OnGetActiveDocumentWindowHandle = () =>
            {
                return Win32APIs.FindWindow(null, string.Format("{0} - WPS 文字", WpsGlobals.WordApplication.ActiveWindow.Caption));
            };
            WpsOfficeServiceProxy.OnGetDateTimeOfActivedDocument = () =>
            {
                return (!WpsGlobals.DocumentActivedTime.ContainsKey(WpsGlobals.MemoryDataKey)) ? DateTime.MinValue : WpsGlobals.DocumentActivedTime[WpsGlobals.MemoryDataKey];
            };
            
        }

        /// <summary>
        /// Starts at 4311 and tries each port in turn with bind, listen and close. The first
        /// success is stored in ShareDataRW.WpsAddinServicesPort and returned, so if 4311 and 4312
        /// are taken the result is 4313.
        /// </summary>
        static int GetEnablePort()
        {
            Socket Sokcet = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            int guardPort = 4311;
            while (true)
            {
                try
                {
                    Sokcet.Bind(new IPEndPoint(IPAddress.Any, guardPort));
                    Sokcet.Listen(100);
                    Sokcet.Close();
                    ShareDataRW.WpsAddinServicesPort = guardPort;
                    break;
                }
                catch
                {
                    guardPort++;
                    continue;
                }
            }
            return guardPort;
        }

        /// <summary>
        /// timeout counts attempts, with a one-second sleep after each failure. A timeout of 3
        /// allows tries while timeout is 2, 1 and 0; 0 or less allows none.
        /// </summary>
        public static void StopRemotingService(int timeout)
        {
            while (((--timeout) > -1))
            {
                try
                {
                    channel.StopListening(null);
                    break;
                }
                catch (Exception ex)
                {
                    EventLogProcess.Write(ex);
                }
                Thread.Sleep(1000);
            }
        }
    }

}
