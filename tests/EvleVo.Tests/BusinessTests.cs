/*
 * Checks business-layer rules that need no database. The sync test runs an HttpListener on a
 * background thread that records each request's OPTYPE and PROVER headers and body, and it answers
 * with a RECODE header and two encoded parameter lines. It sends three NFHTTPClientRequest calls
 * and checks both the parsed reply and the third request's wire form. Other tests cover title
 * similarity and title reduction for duplicates, pinyin spelling and splitting, feed category
 * equality by id, and a ResolverUpdate run with an empty server path. Shared static state is
 * restored in finally blocks or set only when absent.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using EvleVo.KMS.Clients;
using EvleVo.KMS.Clients.Business;
using EvleVo.KMS.Clients.Configuration;
using EvleVo.KMS.Clients.HttpClient;
using Ixririo.EvleVo.Analyzer;
using Ixririo.EvleVo.Model.Synchronization;
using User = Ixririo.EvleVo.Model.User;
using Xunit;

namespace EvleVo.Tests
{
    /// <summary>The business layer's rules that run without a database: the sync protocol, duplicate titles, pinyin.</summary>
    public class BusinessTests
    {
        [Fact]
        public void SyncRequestSendsHeadersAndBase64LinesAndReadsTheReply()
        {
            int port = TestServer.FreePort();
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/sync/");
            listener.Start();
            List<string> seen = new List<string>();
            // Serves one request per GetContext until the listener stops; the thread is
            // background, so it cannot hold the test process open.
            new Thread(() =>
            {
                while (listener.IsListening)
                {
                    try
                    {
                        // After Stop, GetContext throws and IsListening turns false, so the empty
                        // catch ends the loop quietly.
                        HttpListenerContext context = listener.GetContext();
                        string body = new StreamReader(context.Request.InputStream).ReadToEnd();
                        lock (seen)
                        {
                            // Fields are joined with '|', which base64 never produces, so the
                            // later Split('|') yields exactly three parts.
                            seen.Add(context.Request.Headers["OPTYPE"] + "|" + context.Request.Headers["PROVER"] + "|" + body);
                        }
                        // The reply: the status in RECODE, one parameter a line as the client writes them.
                        context.Response.Headers["RECODE"] = "Success";
                        // Each line is flag:base64(name):value; text values (False) are base64 of
                        // UTF-8, and binary ones (True) are base64 of the raw bytes.
                        byte[] reply = Encoding.UTF8.GetBytes("False:" + B64("echo") + ":" + B64("收到 " + body.Length) + "\r\n"
                            + "True:" + B64("blob") + ":" + Convert.ToBase64String(new byte[] { 1, 2, 3 }) + "\r\n");
                        context.Response.OutputStream.Write(reply, 0, reply.Length);
                        context.Response.Close();
                    }
                    catch (Exception)
                    {
                    }
                }
            }) { IsBackground = true }.Start();
            try
            {
                // Three calls in a row: each reply must free its connection (Mono allows two a host).
                for (int i = 0; i < 3; i++)
                {
                    NFHTTPClientRequest request = new NFHTTPClientRequest("http://127.0.0.1:" + port + "/sync/", 10000);
                    request.OperationType = OperationType.UpdateBibliography;
                    request.ProtocolVersion = ProtocolVersion.V1;
                    request.Parameters.Add(new NFParameter("title", "标题 " + i));
                    request.Parameters.Add(new NFParameter("data", new byte[] { 0, 255 }));
                    NFClientResponse response = request.GetResponse();

                    Assert.Equal(ServerStatus.Success, response.Status);
                    Assert.StartsWith("收到 ", response.Parameters["echo"].ParameterValueString);
                    Assert.Equal(new byte[] { 1, 2, 3 }, response.Parameters["blob"].ParameterValueBinaryData);
                }
                Assert.Equal(3, seen.Count);
                // The third request, i = 2, so its title is 标题 2.
                string[] parts = seen[2].Split('|');
                Assert.Equal("UpdateBibliography", parts[0]);
                Assert.Equal("V1", parts[1]);
                // Both line endings are accepted, and the empty piece after the final CRLF is
                // dropped.
                string[] lines = parts[2].Split(new[] { "\r\n", "\n" }, StringSplitOptions.RemoveEmptyEntries);
                // Parameters go out in the order added, the string as a False line and the byte
                // array as a True line.
                Assert.Equal(new[] { "False:" + B64("title") + ":" + B64("标题 2"), "True:" + B64("data") + ":" + Convert.ToBase64String(new byte[] { 0, 255 }) }, lines);
            }
            finally
            {
                listener.Stop();
            }
        }

        [Fact]
        public void NearIdenticalTitlesAreDuplicatesAndOthersAreNot()
        {
            // The duplicate finder's test (DuplicateBibliographyProcessor.Search): similarity of the titles' terms at 0.998.
            Document first = new Document("Deep learning for reference managers: a survey.");
            Document second = new Document("Deep Learning for Reference Managers - A Survey");
            Document other = new Document("Deep learning for reference managers: a review");
            // Case and punctuation differences stay at or above the 0.998 threshold, while survey
            // versus review falls below it.
            Assert.True(first.SimilitudeValueToDocumentUsingGeneralizedJaccardCoefficient(second, 0.998) >= 0.998);
            Assert.True(first.SimilitudeValueToDocumentUsingGeneralizedJaccardCoefficient(other, 0.998) < 0.998);
            // A trailing ideographic full stop does not break the match.
            Assert.True(new Document("文献管理软件的设计").SimilitudeValueToDocumentUsingGeneralizedJaccardCoefficient(new Document("文献管理软件的设计。"), 0.998) >= 0.998);
            // The title hash index keys on the same reduced form.
            Assert.Equal(DataFormat.ProcessTitle("Deep learning for reference managers: a survey."), DataFormat.ProcessTitle("DEEP LEARNING FOR REFERENCE MANAGERS — A SURVEY"));
        }

        [Fact]
        public void PinYinSpellsNamesAndFindsHomophones()
        {
            // Full spelling capitalizes each syllable; the true flag gives initials only, and the
            // string overload puts the separator between syllables.
            Assert.Equal("ZhangXiaoMing", PinYin.GetChinesePY("张小明"));
            Assert.Equal("XM", PinYin.GetChinesePY("小明", true));
            Assert.Equal("zhang san", PinYin.GetChinesePY("张三", " ").ToLower());
            Assert.Contains('章', PinYin.GetSamePinYinHanZiFromHanZi('张'));
            // A hyphenated romanized name counts as several pinyin syllables; an English name does
            // not.
            Assert.True(PinYin.IsManyPinyin("Xiao-Ming Zhang"));
            Assert.False(PinYin.IsManyPinyin("Smith John"));
            Dictionary<int, string[]> ways = PinYin.GetManyCompositePinYin("xiaoming");
            // The entry at key Count - 1 splits xiaoming into xiao and ming.
            Assert.Equal(new[] { "xiao", "ming" }, ways[ways.Count - 1]);
        }

        [Fact]
        public void FeedCategoriesWithTheSameIdAreEqual()
        {
            // Sets a current user only when none exists, since UserContext.Current is shared
            // across tests.
            if (UserContext.Current == null)
                UserContext.Current = new User { UserId = Guid.NewGuid() };
            Guid id = Guid.NewGuid();
            List<RSSSourceType> categories = new List<RSSSourceType> { new RSSSourceType(id, "News") };
            Assert.Contains(new RSSSourceType(id, "News"), categories);
            Assert.DoesNotContain(new RSSSourceType(Guid.NewGuid(), "News"), categories);
            // Remove succeeds though the name differs, so equality rests on the id alone.
            Assert.True(categories.Remove(new RSSSourceType(id, "Renamed")));
        }

        [Fact]
        public void ResolverUpdateWithoutAServerPathFindsNothingAndGoesOn()
        {
            // The timer's first run comes 10 s after Start.
            ManualResetEvent ran = new ManualResetEvent(false);
            ResoleverChangeHandle changed = delegate { ran.Set(); };
            // With no server path the run finds nothing but must still raise Change, and SaveData
            // does nothing here.
            ResolverUpdate.GetServerPath = delegate { return ""; };
            ResolverUpdate.SaveData = delegate { };
            ResolverUpdate.Change += changed;
            try
            {
                ResolverUpdate.Start();
                // Twenty seconds leaves room past the ten-second first run.
                Assert.True(ran.WaitOne(20000));
            }
            finally
            {
                // Unhooks the handler and clears both delegates so the static ResolverUpdate
                // leaves no state for later tests.
                ResolverUpdate.Change -= changed;
                ResolverUpdate.SaveData = null;
                ResolverUpdate.GetServerPath = null;
                ResolverUpdate.Stop();
            }
        }

        /// <summary>
        /// UTF-8 then base64, the form the client uses for names and text values.
        /// </summary>
        private static string B64(string text)
        {
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(text));
        }
    }
}
