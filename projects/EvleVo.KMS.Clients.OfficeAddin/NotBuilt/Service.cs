/*
 * Runs a loopback-only HTTP remoting endpoint for the Word add-in and moves reference inserts onto
 * a dedicated STA thread. StartRemotingForWordServer picks a free port, opens the channel and
 * registers one OfficeServiceImplement instance under OBJECT_URI. It then starts the worker thread
 * built in the static constructor and wires the OfficeServiceProxy callbacks. An insert callback
 * stores its stream in Source and signals Manual; the worker wakes, converts Source to
 * Bibliography[] and calls Insert, and it reports any exception in a message box. Source and
 * Manual are the only hand-off between the remoting side and the worker, so Source holds just the
 * latest stream.
 */
namespace EvleVo.KMS.Clients.OfficeAddin {
    using EvleVo.KMS.Clients.Model;
    using System;
    using System.Windows.Forms;
    using Word = Microsoft.Office.Interop.Word;

    [Serializable]
    public class Service {
        public const string CHANNEL_NAME = "OfficeService";
        public const string OBJECT_URI = "OfficeService.rem";

        /// <summary>
        /// SOAP formatter sink passed to the channel, set to the Low type filter level for
        /// deserialized calls.
        /// </summary>
        public static System.Runtime.Remoting.Channels.SoapServerFormatterSinkProvider Provider = new System.Runtime.Remoting.Channels.SoapServerFormatterSinkProvider() { TypeFilterLevel = System.Runtime.Serialization.Formatters.TypeFilterLevel.Low };

        /// <summary>
        /// 线程
        /// </summary>
        public static System.Threading.Thread ProcessorDelegate = null;

        /// <summary>
        /// word插入缓存
        /// </summary>
        public static Bibliography[] Cache;

        /// <summary>
        /// 流的来源
        /// </summary>
        public static string Source;

        public static BibliographyManage Manager = new BibliographyManage();

        /// <summary>
        /// Starts unset, so the worker blocks until the first stream arrives; each Set releases one
        /// WaitOne and then resets itself.
        /// </summary>
        public static System.Threading.AutoResetEvent Manual = new System.Threading.AutoResetEvent(false);

        private static NotifyIcon Notify = new NotifyIcon() {
            Icon = EvleVo.KMS.Clients.Resources.Resources.EvleVo
        };

        /// <summary>
        ///   为远程服务提供回调功能
        /// </summary>
        public static System.Runtime.Remoting.Channels.Http.HttpServerChannel channel = null;

        //处理程序，隔离remoting对象
        static InsertReferencesStreamHandler ar;
        static GetActiveDocumentWindowHandleHandler at;
        /// <summary>
        /// The thread is only created here; its apartment must be set to STA before Start, which
        /// happens in StartRemotingForWordServer.
        /// </summary>
        static Service() {
            ProcessorDelegate = new System.Threading.Thread(InitalicationDeletegate);
            ProcessorDelegate.SetApartmentState(System.Threading.ApartmentState.STA);
        }

        public static void Insert(Bibliography[] bibliographies) {
            ButtonEventController.EvleVoWordAddIn_InsertBibilography();
        }

        public static void InitalicationDeletegate() {
            while (true) {
                Manual.WaitOne();

                System.Threading.Thread.CurrentThread.SetApartmentState(System.Threading.ApartmentState.STA);
                try {
                    // The as-cast yields null when the converted object is not a Bibliography[].
                    Insert(EvleVoConvert.ConvertToObject(Source, typeof(Bibliography[])) as Bibliography[]);
                }
                catch (Exception err) {
                    // After the message the loop goes on and waits for the next signal.
                    MessageBox.Show(string.Format("插入过程中程序出现异常,详细信息。\n{0}", err.Message), "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        /// <summary>
        /// 启动remoting
        /// </summary>
        [STAThread]
        public static void StartRemotingForWordServer() {
            try {
                System.Collections.Hashtable properties = new System.Collections.Hashtable();
                properties["name"] = CHANNEL_NAME;
                properties["port"] = GetEnablePort();
                // Binding to loopback accepts connections from this machine only.
                properties["bindTo"] = System.Net.IPAddress.Loopback.ToString();
                channel = new System.Runtime.Remoting.Channels.Http.HttpServerChannel(
                    properties, Provider);
                System.Runtime.Remoting.RemotingConfiguration.RegisterWellKnownServiceType(
                        typeof(OfficeServiceImplement), OBJECT_URI
                        , System.Runtime.Remoting.WellKnownObjectMode.Singleton);
            }
            catch (Exception err) { 
                // A failure is only logged; the worker and callbacks below are still set up.
                EventLogProcess.Write(err);
            }

            ProcessorDelegate.Start();

            //插入书目事件
            OfficeServiceProxy.OnInsertReferencesStream = (stream) => {
                // Source is written before Set so the woken worker reads this stream.
                Source = stream;
                Manual.Set();
            };

            //获取当前激活的word实例句柄
            OfficeServiceProxy.OnGetActiveDocumentWindowHandle = () => {
                // Finds the window titled with the active window's caption plus " - Microsoft
                // Word", e.g. "Report.docx - Microsoft Word".
                return Win32APIs.FindWindow(null, string.Format("{0} - Microsoft Word", ((Word._Application)Globals.WordApplication).ActiveWindow.Caption));
            }
            ;
        }

        private static int GetEnablePort() {
            System.Net.Sockets.Socket socket = new System.Net.Sockets.Socket(System.Net.Sockets.AddressFamily.InterNetwork, System.Net.Sockets.SocketType.Stream, System.Net.Sockets.ProtocolType.Tcp);

            // Tries ports from 4211 upward with no upper limit, reusing one socket.
            for (int port = 4211; ; ++port) {
                try {
                    socket.Bind(new System.Net.IPEndPoint(System.Net.IPAddress.Any, port));
                    // Closing right after a successful Bind and Listen frees the port for the
                    // channel, which then binds it on loopback.
                    socket.Listen(100);
                    socket.Close();
                    ShareDataRW.OfficeAddinServicesPort = port;
                    return port;
                }
                catch {

                    // Any bind or listen error moves on to the next port.
                    continue;
                }
            }
        }

        public static void StopRemotingService(int timeout) {
            // timeout counts attempts made one second apart: with 3 the loop runs at 2, 1 and 0,
            // so StopListening is called up to three times; 0 or less makes no call.
            while ((timeout -= 1) > -1) {
                try {
                    channel.StopListening(null);
                    break;
                }
                catch (Exception err) {
                    EventLogProcess.Write(err);
                }
                System.Threading.Thread.Sleep(1000);
            }
        }
    }
}
