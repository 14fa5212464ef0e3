// Stand-in for the PhantomJS headless browser, which no registry serves for these machines. Selenium's
// PhantomJSDriverService starts it with --webdriver=[ADDRESS:]PORT; it answers the WebDriver (JSON Wire)
// calls that HighCrawler makes: a session, loading a URL over HTTP, finding an element (id, name,
// class name, tag name, xpath), whether it is displayed, the page source, quit, and the service's status
// and shutdown. Pages are parsed with HtmlAgilityPack; scripts are not run.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Xml.XPath;
using HtmlAgilityPack;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace PhantomJS
{
    public static class Program
    {
        // JSON Wire status codes.
        const int Success = 0, NoSuchElement = 7, UnknownCommand = 9, StaleElement = 10, UnknownError = 13,
            NoSuchSession = 6, InvalidSelector = 32;

        class Session
        {
            public HtmlDocument Page = new HtmlDocument();
            public List<HtmlNode> Elements = new List<HtmlNode>();
        }

        class Failure : Exception
        {
            public int Status;
            public Failure(int status, string message) : base(message) { Status = status; }
        }

        static readonly Dictionary<string, Session> Sessions = new Dictionary<string, Session>();

        public static int Main(string[] args)
        {
            string webdriver = args.Where(a => a.StartsWith("--webdriver=")).Select(a => a.Substring("--webdriver=".Length)).FirstOrDefault() ?? "8910";
            int colon = webdriver.LastIndexOf(':');
            string address = colon < 0 ? "localhost" : webdriver.Substring(0, colon);
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add("http://" + address + ":" + webdriver.Substring(colon + 1) + "/");
            listener.Start();
            while (true)
            {
                HttpListenerContext context = listener.GetContext();
                string[] path = context.Request.Url.AbsolutePath.Trim('/').Split('/');
                string body = new StreamReader(context.Request.InputStream, Encoding.UTF8).ReadToEnd();
                string sessionId = path.Length > 1 && path[0] == "session" ? path[1] : null;
                object value;
                int status = Success;
                try
                {
                    value = Answer(context.Request.HttpMethod, path, body.Length > 0 ? JObject.Parse(body) : new JObject(), ref sessionId);
                }
                catch (Failure failure)
                {
                    status = failure.Status;
                    value = new { message = failure.Message };
                }
                catch (Exception ex)
                {
                    status = UnknownError;
                    value = new { message = ex.Message };
                }
                byte[] answer = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(new { sessionId, status, value }));
                context.Response.StatusCode = status == Success ? 200 : status == UnknownCommand ? 404 : 500;
                context.Response.ContentType = "application/json;charset=UTF-8";
                context.Response.OutputStream.Write(answer, 0, answer.Length);
                context.Response.Close();
                if (path[0] == "shutdown")
                {
                    listener.Close();
                    return 0;
                }
            }
        }

        static object Answer(string method, string[] path, JObject parameters, ref string sessionId)
        {
            string command = method + " " + string.Join("/", path.Select((part, i) => i == 1 && path[0] == "session" || i == 3 && path[2] == "element" ? "*" : part));
            if (command == "GET status") return new { build = new { version = "2.1.1" } };
            if (command == "GET shutdown") return null;
            if (command == "POST session")
            {
                sessionId = Guid.NewGuid().ToString();
                Sessions[sessionId] = new Session();
                // Reports javascriptEnabled false because pages are only parsed; real PhantomJS
                // runs scripts and reports true.
                return new { browserName = "phantomjs", version = "2.1.1", platform = "linux", javascriptEnabled = false };
            }
            Session session;
            if (sessionId == null || !Sessions.TryGetValue(sessionId, out session)) throw new Failure(NoSuchSession, "No session " + sessionId);
            switch (command)
            {
                case "DELETE session/*":
                    Sessions.Remove(sessionId);
                    return null;
                case "POST session/*/url":
                    // Each load uses a fresh WebClient, so no cookies carry over between pages,
                    // unlike PhantomJS, which keeps cookies for the session.
                    session.Page = Load((string)parameters["url"]);
                    session.Elements.Clear();
                    return null;
                case "GET session/*/source":
                    return session.Page.DocumentNode.OuterHtml;
                case "POST session/*/element":
                    HtmlNode found = Find(session.Page, (string)parameters["using"], (string)parameters["value"]);
                    if (found == null) throw new Failure(NoSuchElement, "Unable to find element with " + parameters["using"] + " '" + parameters["value"] + "'");
                    session.Elements.Add(found);
                    return new Dictionary<string, string> { { "ELEMENT", (session.Elements.Count - 1).ToString() } };
                case "GET session/*/element/*/displayed":
                    int index;
                    if (!int.TryParse(path[3], out index) || index >= session.Elements.Count) throw new Failure(StaleElement, "Element " + path[3] + " is not on the page");
                    return Displayed(session.Elements[index]);
            }
            // Commands other than those above, such as clicking, typing, running scripts or
            // finding several elements, get UnknownCommand and a 404 here, whereas PhantomJS
            // carries them out.
            throw new Failure(UnknownCommand, "Unknown command " + method + " /" + string.Join("/", path));
        }

        /// <summary>Fetches the page over HTTP and parses it, decoded by the charset of its Content-Type,
        /// else of its meta tag, else as UTF-8.</summary>
        static HtmlDocument Load(string url)
        {
            using (WebClient client = new WebClient())
            {
                byte[] body = client.DownloadData(url);
                string type = client.ResponseHeaders[HttpResponseHeader.ContentType] ?? "";
                int charset = type.IndexOf("charset=", StringComparison.OrdinalIgnoreCase);
                HtmlDocument page = new HtmlDocument();
                Encoding encoding = charset >= 0 ? Encoding.GetEncoding(type.Substring(charset + 8).Split(';')[0].Trim('"', ' '))
                    : page.DetectEncodingHtml(Encoding.GetEncoding(28591).GetString(body)) ?? Encoding.UTF8;
                page.LoadHtml(encoding.GetString(body));
                return page;
            }
        }

        static HtmlNode Find(HtmlDocument page, string by, string value)
        {
            IEnumerable<HtmlNode> elements = page.DocumentNode.Descendants().Where(node => node.NodeType == HtmlNodeType.Element);
            switch (by)
            {
                case "id": return elements.FirstOrDefault(node => node.GetAttributeValue("id", null) == value);
                case "name": return elements.FirstOrDefault(node => node.GetAttributeValue("name", null) == value);
                case "class name": return elements.FirstOrDefault(node => node.GetAttributeValue("class", "").Split(' ', '\t', '\r', '\n').Contains(value));
                case "tag name": return elements.FirstOrDefault(node => node.Name == value.ToLowerInvariant());
                case "xpath":
                    try
                    {
                        return page.DocumentNode.SelectSingleNode(value);
                    }
                    catch (XPathException ex)
                    {
                        throw new Failure(InvalidSelector, ex.Message);
                    }
            }
            throw new Failure(InvalidSelector, "Finding elements by " + by + " is not supported");
        }

        /// <summary>Shown unless the element or an ancestor is never rendered (head and its kind), carries
        /// the hidden attribute, is a hidden input, or has display:none or visibility:hidden in its style.</summary>
        static bool Displayed(HtmlNode element)
        {
            // Visibility comes only from element kinds and inline attributes, checked up the
            // ancestors; stylesheets, layout and script changes are ignored, while PhantomJS
            // judges from the rendered page.
            for (HtmlNode node = element; node != null && node.NodeType == HtmlNodeType.Element; node = node.ParentNode)
            {
                string style = node.GetAttributeValue("style", "").Replace(" ", "").ToLowerInvariant();
                if (new[] { "head", "script", "style", "title", "meta", "link", "noscript", "template" }.Contains(node.Name)
                    || node.Attributes["hidden"] != null
                    || node.Name == "input" && node.GetAttributeValue("type", "").ToLowerInvariant() == "hidden"
                    || style.Split(';').Any(rule => rule == "display:none" || rule == "visibility:hidden"))
                    return false;
            }
            return true;
        }
    }
}
