/*
 * Hosts a .NET Remoting HTTP server channel on the loopback address and sets three
 * OfficeServiceProxy handlers: one accepts a references stream, one reports the active Word window
 * handle, and one reports when the current document was activated. StartRemotingForWordServer
 * picks a free port, registers the channel and a singleton OfficeServiceImplement, then starts a
 * dedicated STA worker thread. Streams reach that worker through the shared static Source field
 * and the Manual event. The handler stores the string and signals; the worker wakes, converts it
 * to a Bibliography array and runs the insert. StopRemotingService retries stopping the listener
 * on the shared channel field.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.IO;

using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Http;
using System.Runtime.Serialization.Formatters.Binary;
using System.Net.Sockets;
using System.Net;
using System.Threading;
using System.Runtime.Remoting;



namespace EvleVo.KMS.Clients.OfficeAddin
{
    [Serializable]
    public class Service
    {
        public const string CHANNEL_NAME = "OfficeService";
        /// <summary>
        /// OfficeServiceImplement is registered at this URI on the channel, on whichever port
        /// GetEnablePort chose.
        /// </summary>
        public const string OBJECT_URI = "OfficeService.rem";
        /// <summary>
        /// This provider is passed to the server channel. TypeFilterLevel.Low limits the SOAP
        /// formatter to deserialising only the basic set of types on incoming calls.
        /// </summary>
        public static System.Runtime.Remoting.Channels.SoapServerFormatterSinkProvider Provider
            = new System.Runtime.Remoting.Channels.SoapServerFormatterSinkProvider() { TypeFilterLevel= System.Runtime.Serialization.Formatters.TypeFilterLevel.Low};
        public static Thread ProcessorDelegate=null;

        public static EvleVo.KMS.Clients.Model.Bibliography[] Cache;
        public static string Source;

        /// <summary>
        /// An AutoResetEvent releases one waiter per Set and then resets. Several Sets made before
        /// the worker waits produce a single wake-up, and because Source is overwritten each time,
        /// only the last stream is inserted.
        /// </summary>
        public static AutoResetEvent Manual = new AutoResetEvent(false);
        static NotifyIcon Notify = new NotifyIcon()
        {
            Icon = EvleVo.KMS.Clients.Resources.Resources.EvleVo,
        };

        public static System.Runtime.Remoting.Channels.Http.HttpServerChannel channel = null;
        static Service()
        {

            // The thread is created here but not started; SetApartmentState only works before
            // Start, so the STA setting has to happen now, ahead of StartRemotingForWordServer.
            ProcessorDelegate = new Thread(InitalicationDeletegate);
            ProcessorDelegate.SetApartmentState(ApartmentState.STA);
        }

        /// <summary>
        /// Runs on the STA worker thread: it obtains a fresh Word-flavoured assistant from
        /// WordFactory and runs its insert.
        /// </summary>
        public static void Insert(EvleVo.KMS.Clients.Model.Bibliography[] bibliographies)
        {
            IWordAddInAssistant _assis = WordFactory.GetWordAddInAssistant("word");
            _assis.InsertBibilography();
        }

        public static void InitalicationDeletegate()
        {
            while (true)
            {
                // Blocks until a stream arrives; a push that arrives while an insert is running
                // stays signalled for the next turn.
                Manual.WaitOne();
                // 【线程安全】公共信号堵塞
                if (Thread.CurrentThread.GetApartmentState() != ApartmentState.STA) Thread.CurrentThread.SetApartmentState(ApartmentState.STA);
                try
                {
                    Insert(EvleVo.KMS.Clients.EvleVoConvert.ConvertToObject(Service.Source, typeof(EvleVo.KMS.Clients.Model.Bibliography[])) as EvleVo.KMS.Clients.Model.Bibliography[]);
                }
                catch (Exception e)
                {
                    // Any conversion or insert failure is shown to the user in a message box, and
                    // the loop goes back to waiting for the next stream.
                    MessageBox.Show(string.Format("插入过程中程序出现异常,详细信息。\n{0}", e.Message), "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }


        /// <summary>
        /// 必须在STA状态下开启线程
        /// </summary>
        [STAThread]
        public static void StartRemotingForWordServer()
        {
            
            
            try
            {
                //初始化换算后的webservice端口
                //服务端通道注册
                System.Collections.IDictionary channelProperties = new System.Collections.Hashtable();
                channelProperties["name"] = CHANNEL_NAME;
                // Besides returning the port, GetEnablePort stores it in
                // ShareDataRW.OfficeAddinServicesPort.
                channelProperties["port"] = GetEnablePort();
                // Binding to the loopback address means the channel accepts connections only from
                // the same machine.
                channelProperties["bindTo"] = IPAddress.Loopback.ToString();
                Service.channel = new HttpServerChannel(channelProperties, Provider);
                ChannelServices.RegisterChannel(Service.channel, false);

                //服务类型注册
                System.Runtime.Remoting.RemotingConfiguration.RegisterWellKnownServiceType(typeof(OfficeServiceImplement),
                    OBJECT_URI, WellKnownObjectMode.Singleton);
                
            }
            catch (Exception ex)
            {
                // A registration failure is only logged; the worker thread and the handlers below
                // are still set up.
                EvleVo.KMS.Clients.EventLogProcess.Write(ex);
            }
            // A thread can be started only once, so a second call of this method throws here.
            Service.ProcessorDelegate.Start();
            OfficeServiceProxy.OnInsertReferencesStream =
                new InsertReferencesStreamHandler((string stream) =>
                {
                    // This runs on the remoting call's thread and only hands the string over; the
                    // actual insert happens on the STA worker.
                    Service.Source = stream;
                    Manual.Set();

                });
           
            OfficeServiceProxy.OnGetActiveDocumentWindowHandle =
                new GetActiveDocumentWindowHandleHandler(() =>
                {
                    // 利用出WORD属性确定要发送给哪个运行中的WORD
                    IntPtr windowHandler = Win32APIs.FindWindow(null, string.Format("{0} - Microsoft Word", Globals.WordApplication.ActiveWindow.Caption));
                    // Worked example: for caption "Doc1", the handler first looks for "Doc1 -
                    // Microsoft Word" and then for "Doc1 - Word". If neither window exists,
                    // IntPtr.Zero is returned.
                    if (windowHandler.ToInt32() == 0)
                    {
                        windowHandler = Win32APIs.FindWindow(null, string.Format("{0} - Word", Globals.WordApplication.ActiveWindow.Caption));
                    }
                    return windowHandler;
                });

            OfficeServiceProxy.OnGetDateTimeOfActivedDocument = 
                new GetDateTimeOfActivedDocumentHandler(() =>
                {
                    // DateTime.MinValue is returned when no activation time has been recorded for
                    // the current key.
                    return Globals.DocumentActivedTime.ContainsKey(Globals.MemoryDataKey) ?
                        Globals.DocumentActivedTime[Globals.MemoryDataKey] : DateTime.MinValue;
                });
        }


        private static int GetEnablePort()
        {
            Socket socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            // Probing starts at 4211 and goes up by one on each failed bind. If 4211 is in use and
            // 4212 is free, the result is 4212. The loop has no upper bound and stops only when a
            // bind succeeds.
            int port = 4211;
            while (true)
            {
                try
                {
                    socket.Bind(new IPEndPoint(IPAddress.Any, port));
                    socket.Listen(100);
                    socket.Close();
                    EvleVo.KMS.Clients.ShareDataRW.OfficeAddinServicesPort = port;
                    break;
                }
                catch
                {
                    port++;
                }
            }
            return port;
        }

        public static void StopRemotingService( int timeout )
        {
            // The pre-decrement allows exactly timeout attempts. With 3, the value goes 2, 1, 0,
            // so there are three tries with a one-second sleep after each failure; with 0 there
            // are no tries. The first successful StopListening ends the loop.
            while( (timeout = timeout - 1) > -1 )
            {
                try
                {
                    channel.StopListening( null );
                    break;
                }
                catch( Exception e )
                {
                    EventLogProcess.Write( e );
                }

                Thread.Sleep( 1000 );
            }
        }
    }
}
