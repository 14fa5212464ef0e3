using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace EvleVo.Tests
{
    /// <summary>A free loopback port, and the local server replacement (EvleVo.LocalServer.exe beside the tests) started on one.</summary>
    static class TestServer
    {
        public static int FreePort()
        {
            TcpListener free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            int port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            return port;
        }

        /// <summary>Starts the server with the arguments (which name its port) and waits until the port answers.</summary>
        public static Process Start(string arguments, int port)
        {
            Process server = Process.Start(new ProcessStartInfo("mono", "\"" + Path.Combine(Path.GetDirectoryName(typeof(TestServer).Assembly.Location), "EvleVo.LocalServer.exe") + "\" " + arguments) { UseShellExecute = false });
            for (int i = 0; i < 100; i++)
                try { new TcpClient("127.0.0.1", port).Close(); break; }
                catch (SocketException) { Thread.Sleep(100); }
            return server;
        }
    }
}
