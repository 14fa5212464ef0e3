// Local replacement of the licence server that the Library's ClientMessage asks over UDP: it ALWAYS refuses.
using System;
using System.Net;
using System.Net.Sockets;
using Ixririo.EvleVo.Tool;

namespace EvleVo.LocalServer
{
    public static class Licence
    {
        public static void Run()
        {
            using (var udp = new UdpClient(new IPEndPoint(IPAddress.Loopback, Program.LicencePort)))
            {
                // The reply's first byte is the flag ClientMessage.GetPermission checks; 0 is a refusal, whatever was asked.
                byte[] refusal = DataCompress.GzipCompress(new byte[] { 0 });
                while (true)
                {
                    var from = new IPEndPoint(IPAddress.Any, 0);
                    try
                    {
                        udp.Receive(ref from);
                        udp.Send(refusal, refusal.Length, from);
                    }
                    catch (SocketException e)
                    {
                        Console.Error.WriteLine("licence: " + e.Message);
                    }
                }
            }
        }
    }
}
