using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;

namespace EvleVo.Tests
{
    /// <summary>A free loopback port, the local server replacement (EvleVo.LocalServer.exe beside the tests) started on one, and the appSettings and addresses that point the client at a server.</summary>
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

        /// <summary>Sets (null: removes) an appSettings value of this process, in Mono's configuration the client reads.</summary>
        public static void Setting(string key, string value)
        {
            Assembly configuration = Assembly.Load("System.Configuration, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a");
            Type manager = configuration.GetType("System.Configuration.ConfigurationManager");
            object system = manager.GetField("configSystem", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
            PropertyInfo client = system.GetType().GetProperty("Configuration", BindingFlags.Instance | BindingFlags.NonPublic);
            if (client == null)
            {
                // Once System.Web's runtime has started in this process, its configuration system keeps one appSettings collection.
                System.Collections.Specialized.NameValueCollection web = (System.Collections.Specialized.NameValueCollection)manager.GetProperty("AppSettings").GetValue(null, null);
                typeof(System.Collections.Specialized.NameObjectCollectionBase).GetProperty("IsReadOnly", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(web, false, null);
                web.Remove(key);
                if (value != null) web.Add(key, value);
                return;
            }
            object config = client.GetValue(system, null);
            object section = config.GetType().GetMethod("GetSection").Invoke(config, new object[] { "appSettings" });
            object settings = section.GetType().GetProperty("Settings").GetValue(section, null);
            settings.GetType().GetMethod("Remove", new[] { typeof(string) }).Invoke(settings, new object[] { key });
            if (value != null) settings.GetType().GetMethod("Add", new[] { typeof(string), typeof(string) }).Invoke(settings, new object[] { key, value });
        }

        /// <summary>Runs the steps with the full-text downloads (DownLoad) pointed at a file service on the port, for a signed-in account.</summary>
        public static void DownLoadFrom(int port, Action steps)
        {
            FieldInfo address = typeof(EvleVo.KMS.Clients.Business.DownLoad).GetField("requestAddress", BindingFlags.Static | BindingFlags.NonPublic);
            object given = address.GetValue(null);
            address.SetValue(null, "http://127.0.0.1:" + port + "/FileTransfer.ashx");
            EvleVo.KMS.Clients.Configuration.UserContext.Current.Account = EvleVo.KMS.Clients.Configuration.UserContext.Current.Account ?? "jobs";
            EvleVo.KMS.Clients.Configuration.UserContext.Current.Password = EvleVo.KMS.Clients.Configuration.UserContext.Current.Password ?? "pw";
            try { steps(); }
            finally { address.SetValue(null, given); }
        }
    }
}
