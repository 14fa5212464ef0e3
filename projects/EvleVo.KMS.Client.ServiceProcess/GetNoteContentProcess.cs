/*
 * Serves note content for request URLs that carry a bibliography GUID and a note id. The content
 * type comes from the URL's extension. The note is then read from a per-user ".nf" cache file.
 * When that file is absent, NoteContentCovert builds it through the native converter and the loop
 * retries the read. If conversion fails, the fixed HTML page built once in the static constructor
 * is sent instead. Output is buffered in a memory stream so the content length can be set before
 * writing, and errors are traced and become a 500 while headers are still unsent.
 */
using System;
using System.Net;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using System.Linq;

using Ixririo.EvleVo.Model;
using EvleVo.KMS.Clients.Business;

using EvleVo.KMS.Clients;
using EvleVo.KMS.Clients.Model;
using EvleVo.KMS.Clients.Configuration;
using Configuration = EvleVo.KMS.Clients.Configuration;
using File = System.IO.File;

namespace EvleVo.KMS.Client.ServiceProcess
{
    public class GetNoteContentProcess : IOperationProcess
    {
        /// <summary>
        /// Built once by the static constructor and reused by every failed conversion.
        /// </summary>
        static Byte[] tipBytes = null;

        static GetNoteContentProcess()
        {
            var sb = new StringBuilder();
            // Each character becomes a hexadecimal entity such as "&#x4E2D;", so the page bytes
            // are plain ASCII whatever charset the response declares.
            foreach (Char c in "该笔记内容已删除或丢失！")
                sb.AppendFormat("&#x{0};", ((int)c).ToString("X"));
            tipBytes = Encoding.UTF8.GetBytes(string.Format("<html><head><title></title></head><body><H1>{0}</H1></body></html>", sb));
        }

        public void Process(HttpListenerRequest Request, HttpListenerResponse Response)
        {
            try
            {
                String requestUrl = Request.Url.ToString();
                Match match = guidRegex.Match(requestUrl);
                String fileType = String.Empty;
                // The extension is the text after the last dot, so ".../1.png" gives "png". An
                // extension not listed in the switch leaves ContentType unset.
                int position = requestUrl.LastIndexOf('.');
                if (position > 0 && position < requestUrl.Length)
                    fileType = requestUrl.Substring(position + 1);
                switch (fileType)
                {
                    case "html":
                        Response.ContentType = "text/html; charset=gb2312";
                        break;
                    case "jpeg":
                        Response.ContentType = "image/jpeg;charset=gb2312";
                        break;
                    case "png":
                        Response.ContentType = "image/png;charset=gb2312";
                        break;
                    case "ico":
                        Response.ContentType = "image/ico;charset=gb2312";
                        break;
                    case "gif":
                        Response.ContentType = "image/gif;charset=gb2312";
                        break;
                }
                // When the URL does not match the pattern, nothing is written and the response
                // body stays empty.
                if (match != null && String.IsNullOrEmpty(match.Value) == false)
                {
                    String noteId = match.Groups["NoteId"].Value;

                    // The cache file is named by the full note id, including any "_(...)" suffix,
                    // so each PDF annotation gets its own file.
                    String cachePath = Path.Combine(ConfigurationTools.GetUserNoteData(Configuration.UserContext.Current.UserId), noteId + ".nf");
                    String pageIndex = String.Empty;
                    using (var sw = new MemoryStream())
                    {
                        sw.Position = 0;
                        // If the cache file exists, it is loaded and the loop ends. Otherwise a
                        // successful conversion loops back to load the newly written file. A
                        // failed conversion has already put the tip page in sw, so the loop stops.
                        while (true)
                        {
                            if (File.Exists(cachePath))
                            {
                                // pageIndex is the final URL segment after the last slash and is
                                // passed to the loader unchanged.
                                position = requestUrl.LastIndexOf('/');
                                if (position > 0 && position < requestUrl.Length)
                                    pageIndex = requestUrl.Substring(position + 1);
                                NoteNativeMethods.LoadNoteContent(cachePath, pageIndex, sw);
                                break;
                            }
                            else if (NoteContentCovert(match, noteId, cachePath, sw) == false)
                            {
                                GC.Collect();
                                break;
                            }
                            GC.Collect();
                        }
                        Response.ContentLength64 = sw.Length;
                        var d = sw.ToArray();
                        Response.OutputStream.Write(d, 0, d.Length);
                    }
                }
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.TraceError("GetNoteContentProcess failed for {0}: {1}", Request.Url, ex);
                try
                {
                    Response.StatusCode = (int)HttpStatusCode.InternalServerError;
                }
                catch (InvalidOperationException)
                {
                    // Headers were already sent; the status can no longer be changed.
                }
            }
        }

        private static Regex guidRegex = new Regex(@"http://localhost:9191/Bibliography/(?<BibId>[0-9|a-z|A-Z]{8}\-[0-9|a-z|A-Z]{4}\-[0-9|a-z|A-Z]{4}\-[0-9|a-z|A-Z]{4}\-[0-9|a-z|A-Z]{12})/Note/(?<NoteId>[0-9|a-z|A-Z]{8}\-[0-9|a-z|A-Z]{4}\-[0-9|a-z|A-Z]{4}\-[0-9|a-z|A-Z]{4}\-[0-9|a-z|A-Z]{12}(_\((\d|A)+\))?)/");

        static NoteBLL noteBll = new NoteBLL();

        private static bool NoteContentCovert(Match match, String noteId, String notePath, Stream sw)
        {
            var bibId = Guid.Empty;
            var realNoteId = Guid.Empty;

            // A PDF annotation id has the form "<guid>_(PageIndexACoordXACoordY)". Cutting at the
            // last underscore leaves the plain GUID, for example "<guid>_(3A120A45)" becomes
            // "<guid>".
            var tempNoteId = noteId;
            if (noteId.Contains("_"))
                tempNoteId = noteId.Substring(0, noteId.LastIndexOf('_'));
 
            // The Guid constructor throws on malformed text, and that exception reaches the catch
            // in Process.
            bibId = new Guid(match.Groups["BibId"].Value);
            realNoteId = new Guid(tempNoteId);
            var note = noteBll.GetNote(realNoteId);
            // For a PDF note, the stored record is replaced by the parsed entry whose composed id
            // equals the requested id. If no entry matches, the base note is converted.
            if (note != null && note.IsPDFNote)
            {
                var list = FDFParser.GetNoteList(new List<Note> { note });
                foreach (var item in list)
                {
                    // With PageIndex 3, CoordX 120 and CoordY 45, this gives
                    // "<NoteId>_(3A120A45)".
                    var itemId = item.NoteId + "_(" + item.PageIndex + "A" + item.CoordX + "A" + item.CoordY + ")";
                    if (noteId == itemId)
                    {
                        note = item;
                        break;
                    }
                }
            }
            // Only a return value of 1 counts as success. Any other value writes the tip page into
            // the stream and returns false.
            if (NoteNativeMethods.ConvertSaveNoteContent(note, notePath) == 1)
                return true;
            sw.Write(tipBytes, 0, tipBytes.Length);
            return false;
        }
    }
}
