/*
 * Drives SaveWebPage against an MSHTML document written from one fixed page. The first test serves
 * the page's stylesheet and image from a minimal HTTP server on loopback, running on a background
 * thread, so GetSourceFile can fetch them while building the MHT text; the test then checks that
 * text for the parts, the base64 image and the stylesheet, and for the script's absence. The
 * second test checks only AnalysisHTMLDocument's title, URL, resource list and script-free HTML.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using EvleVo.KMS.Clients;
using EvleVo.KMS.Clients.Model;
using MSHTML;
using Xunit;

namespace EvleVo.Tests
{
    /// <summary>The IE add-on (EvleVo.KMS.Clients.HtmlExtractor) as IE calls it, with the page as an MSHTML document. SaveWebPage needs a display (its progress form).</summary>
    public class HtmlExtractorTests
    {
        /// <summary>
        /// The page links a stylesheet, an img, a CSS background image in an inline style and a
        /// script, so each kind of resource and the dropping of scripts can be checked.
        /// </summary>
        private const string Page = "<html><head><title>Page</title><link rel=\"stylesheet\" type=\"text/css\" href=\"style.css\"></head>"
            + "<body><p>Text</p><img src=\"pic.png\"><div style=\"background-image:url(bg.png)\">x</div><script>alert(1)</script></body></html>";

        [Fact]
        public void SaveWebPageWritesAnMhtWithTheImagesOfAPageOnLoopback()
        {
            string folder = Path.Combine(Path.GetTempPath(), "HtmlExtractorTests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            using (Bitmap bitmap = new Bitmap(3, 2))
            {
                bitmap.SetPixel(1, 1, Color.Red);
                bitmap.Save(Path.Combine(folder, "pic.png"), ImageFormat.Png);
            }
            File.WriteAllText(Path.Combine(folder, "style.css"), "p { color: red; }");

            // Port 0 lets the system choose a free port, read back on the next line so the
            // document's URL points at this server.
            TcpListener server = new TcpListener(IPAddress.Loopback, 0);
            server.Start();
            int port = ((IPEndPoint)server.LocalEndpoint).Port;
            // The accept loop runs until server.Stop in the finally block makes AcceptTcpClient
            // throw; the empty catch then ends the background thread.
            new Thread(() =>
            {
                try
                {
                    while (true)
                    {
                        using (TcpClient client = server.AcceptTcpClient())
                        using (NetworkStream stream = client.GetStream())
                        {
                            StreamReader reader = new StreamReader(stream);
                            // A request line such as "GET /pic.png HTTP/1.1" gives "pic.png",
                            // taken within the test folder; the loop after it reads and discards
                            // the header lines up to the blank line.
                            string file = Path.Combine(folder, reader.ReadLine().Split(' ')[1].TrimStart('/'));
                            while (reader.ReadLine().Length > 0)
                            {
                            }
                            // A missing file gets 404 with an empty body; any name not ending in
                            // .css is labelled image/png.
                            byte[] data = File.Exists(file) ? File.ReadAllBytes(file) : new byte[0];
                            byte[] head = Encoding.ASCII.GetBytes((File.Exists(file) ? "HTTP/1.0 200 OK" : "HTTP/1.0 404 Not Found") + "\r\nContent-Type: "
                                + (file.EndsWith(".css") ? "text/css" : "image/png") + "\r\nContent-Length: " + data.Length + "\r\n\r\n");
                            stream.Write(head, 0, head.Length);
                            stream.Write(data, 0, data.Length);
                        }
                    }
                }
                catch (Exception)
                {
                }
            }) { IsBackground = true }.Start();
            try
            {
                HTMLDocument document = new HTMLDocument { url = "http://127.0.0.1:" + port + "/page.html" };
                document.write(Page);
                string mhtFile = Path.Combine(folder, "page.mht");
                File.WriteAllText(mhtFile, new SaveWebPage().GetSourceFile(document));

                string mht = File.ReadAllText(mhtFile);
                Assert.Contains("Content-Type: multipart/related", mht);
                Assert.Contains("Content-Location: http://127.0.0.1:" + port + "/page.html", mht);
                Assert.Contains("Content-Location: http://127.0.0.1:" + port + "/pic.png", mht);
                // The image bytes must appear base64-encoded with a line break every 76
                // characters, as InsertLineBreaks produces.
                Assert.Contains(Convert.ToBase64String(File.ReadAllBytes(Path.Combine(folder, "pic.png")), Base64FormattingOptions.InsertLineBreaks), mht);
                Assert.Contains("p { color: red; }", mht);
                Assert.DoesNotContain("alert(1)", mht);
            }
            finally
            {
                server.Stop();
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void PageAnalysisListsTheResourcesAndDropsScripts()
        {
            HTMLDocument document = new HTMLDocument { url = "http://127.0.0.1/dir/page.html" };
            document.write(Page);

            SavePageInfo info = new SaveWebPage().AnalysisHTMLDocument(document, SaveWebPage.SaveType.FullPage);

            Assert.Equal("Page", info.Title);
            Assert.Equal("http://127.0.0.1/dir/page.html", info.Url);
            // Relative links in link and img are resolved against the document URL's directory,
            // while the background image from the inline style is keyed by "bg.png" exactly as
            // written.
            Assert.Equal("text/css", info.RootPage.Resouces["http://127.0.0.1/dir/style.css"]);
            Assert.Equal("image/png", info.RootPage.Resouces["http://127.0.0.1/dir/pic.png"]);
            Assert.Equal("image/png", info.RootPage.Resouces["bg.png"]);
            Assert.Contains("<img src=\"pic.png\">", info.RootPage.HTML);
            Assert.DoesNotContain("<script", info.RootPage.HTML);
        }
    }
}
