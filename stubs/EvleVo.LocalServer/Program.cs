// Local replacement of the servers the client calls: starts the HTTP listener on 127.0.0.1 and routes each request.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;

namespace EvleVo.LocalServer
{
    public static class Program
    {
        public static string DataDir, FeedsDir, RecordsDir, UpdatesDir, StylesDir;
        public static int Port = 8731, LicencePort = 1098;

        public static int Main(string[] args)
        {
            var users = new List<string>();
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                string v = args[i + 1];
                switch (args[i])
                {
                    case "--data": DataDir = v; break;
                    case "--user": users.Add(v); break;
                    case "--feeds": FeedsDir = v; break;
                    case "--records": RecordsDir = v; break;
                    case "--updates": UpdatesDir = v; break;
                    case "--styles": StylesDir = v; break;
                    case "--templates": TemplateService.Dir = v; break;
                    case "--port": Port = int.Parse(v); break;
                    case "--licence-port": LicencePort = int.Parse(v); break;
                    default: return Usage();
                }
            }
            if (DataDir == null || users.Count == 0) return Usage();
            DataDir = Path.GetFullPath(DataDir);
            FeedsDir = Path.GetFullPath(FeedsDir ?? Path.Combine(DataDir, "feeds"));
            RecordsDir = Path.GetFullPath(RecordsDir ?? Path.Combine(DataDir, "records"));
            UpdatesDir = Path.GetFullPath(UpdatesDir ?? Path.Combine(DataDir, "updates"));
            StylesDir = Path.GetFullPath(StylesDir ?? Path.Combine(DataDir, "styles"));
            foreach (var d in new[] { DataDir, FeedsDir, RecordsDir, UpdatesDir, StylesDir }) Directory.CreateDirectory(d);

            Accounts.Init(users);
            SyncService.Register();
            TeamWorkService.Register();
            ExceptionReports.Register();
            RssService.Register();
            OnlineSearch.Register();
            TemplateService.Register();
            StyleService.Register();
            new Thread(Licence.Run) { IsBackground = true }.Start();

            var listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + Port + "/");
            listener.Start();
            Console.WriteLine("EvleVo.LocalServer listening on http://127.0.0.1:{0}/ (licence UDP 127.0.0.1:{1}), data {2}", Port, LicencePort, DataDir);
            while (true)
            {
                var context = listener.GetContext();
                ThreadPool.QueueUserWorkItem(_ => Handle(context));
            }
        }

        static int Usage()
        {
            Console.Error.WriteLine("usage: mono EvleVo.LocalServer.exe --data DIR --user NAME:PASSWORD [--user ...] [--feeds DIR] [--records DIR] [--updates DIR] [--styles DIR] [--templates DIR] [--port 8731] [--licence-port 1098]");
            return 2;
        }

        static void Handle(HttpListenerContext context)
        {
            var request = context.Request;
            string path = request.Url.AbsolutePath;
            string host = "http://" + request.Url.Authority;
            int status = 200;
            string contentType = "text/html; charset=utf-8";
            byte[] body = null;
            try
            {
                if (request.HttpMethod == "POST" && request.Headers["OPTYPE"] != null)
                {
                    byte[] data;
                    using (var ms = new MemoryStream()) { request.InputStream.CopyTo(ms); data = ms.ToArray(); }
                    var reply = NFProtocol.Dispatch(request.Headers["OPTYPE"], data, host);
                    context.Response.AddHeader("RECODE", reply.Status);
                    body = reply.ToBytes();
                    contentType = "application/octet-stream";
                }
                else if (path.StartsWith("/rss/", StringComparison.OrdinalIgnoreCase))
                    body = RssService.Feed(path.Substring(5), out contentType);
                else if (path.Equals("/search", StringComparison.OrdinalIgnoreCase) || path.Equals("/Paper.aspx", StringComparison.OrdinalIgnoreCase))
                    body = Encoding.UTF8.GetBytes(OnlineSearch.ResultPage(request.QueryString["q"], request.QueryString["page"], host));
                else if (path.StartsWith("/record/", StringComparison.OrdinalIgnoreCase))
                    body = OnlineSearch.RecordPage(path.Substring(8));
                else if (path.Equals("/GetVersion.ashx", StringComparison.OrdinalIgnoreCase))
                {
                    body = Encoding.UTF8.GetBytes(UpdateService.GetVersion(request.QueryString["Version"]));
                    contentType = "text/plain; charset=utf-8";
                }
                else if (path.Equals("/GetUpdate.ashx", StringComparison.OrdinalIgnoreCase))
                {
                    body = UpdateService.GetPackage(request.QueryString["Uri"]);
                    contentType = "application/octet-stream";
                }
                else if (path.Equals("/NoteTemplateSys.ashx", StringComparison.OrdinalIgnoreCase))
                    body = TemplateService.NoteTemplates(request.QueryString["timestamp"]);
                else
                    body = TeamWorkService.Web(request, out contentType);
                if (body == null)
                {
                    status = 404;
                    body = Encoding.UTF8.GetBytes("not found: " + path);
                }
            }
            catch (Exception ex)
            {
                status = 500;
                body = Encoding.UTF8.GetBytes(ex.ToString());
            }
            try
            {
                context.Response.StatusCode = status;
                context.Response.ContentType = contentType;
                context.Response.ContentLength64 = body.Length;
                if (request.HttpMethod != "HEAD") context.Response.OutputStream.Write(body, 0, body.Length);
                context.Response.Close();
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine(ex.Message);
            }
        }
    }
}
