/*
 * Sends reference ids to the share service as one multipart POST and splits the reply into id
 * lists and id-to-folder maps. ShareBibProcess builds the body with UpLoad's writers and posts it.
 * ReadList then cuts each named field out of the reply text, and ReadPairs uses ReadList for the
 * fields whose entries carry a folder after a colon. The form carries UserContext.CookieValue, so
 * that must be set before a call.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;

using EvleVo.KMS.Clients.Configuration;

namespace EvleVo.KMS.Clients.Business
{
    // Written for the build from its callers (the share command of the main window, the group
    // recovery in Synchronization), after ShareCardSyn: shares references into a group folder.
    public class ShareBibliographySyn
    {
        /// <summary>
        /// Posts the reference ids to the share service. The reply holds "name=value;" fields:
        /// lists of ids (successShareCount, fullSize, bigFile) and lists of id:folderId pairs
        /// (combCount: shared by someone else, sharedBibs: shared before). Lists stay empty when
        /// nothing could be sent or read.
        /// </summary>
        public static void ShareBibProcess(Guid[] list, int groupId, int folderId,
            out string[] successShare, out Dictionary<string, string> combined,
            out string[] fullSize, out string[] bigFile, out Dictionary<string, string> sharedBefore)
        {
            // Out parameters must be assigned on every path, the swallowed exception included, so
            // they start empty here.
            successShare = new string[0];
            fullSize = new string[0];
            bigFile = new string[0];
            combined = new Dictionary<string, string>();
            sharedBefore = new Dictionary<string, string>();

            string url = Application.ServiceUris.ShareBibliographySyn;
            string boundary = "7d" + UpLoad.RandomString();
            // These bytes delimit the parts inside the body. The Content-Type names the boundary
            // with two dashes fewer, since a multipart delimiter is two dashes followed by the
            // boundary.
            byte[] boundarybytes = Encoding.UTF8.GetBytes("-----------------------------" + boundary);
            List<string> ids = new List<string>();
            foreach (Guid id in list)
            {
                ids.Add(id.ToString());
            }

            var webRequest = System.Net.WebRequest.Create(url) as System.Net.HttpWebRequest;
            var memoryStream = new MemoryStream();
            try
            {
                // The whole body is built in memory first so that ContentLength can be set from
                // its finished size before the request stream opens.
                UpLoad.WriteItem(memoryStream, "form-data; name=\"FolderId\"", Encoding.UTF8.GetBytes(folderId + ""), boundarybytes);
                UpLoad.WriteItem(memoryStream, "form-data; name=\"BibId\"", Encoding.UTF8.GetBytes(string.Join(",", ids.ToArray())), boundarybytes);
                UpLoad.WriteItem(memoryStream, "form-data; name=\"GroupId\"", Encoding.UTF8.GetBytes(groupId.ToString()), boundarybytes);
                UpLoad.WriteItem(memoryStream, "form-data; name=\"cookieValue\"", Encoding.UTF8.GetBytes(UserContext.CookieValue), boundarybytes);
                UpLoad.WriteEnd(memoryStream, boundarybytes);

                byte[] bytes = memoryStream.ToArray();
                webRequest.ContentLength = bytes.Length;
                webRequest.Referer = url;
                webRequest.ContentType = " multipart/form-data; boundary=---------------------------" + boundary;
                webRequest.Method = "POST";
                // With Expect100Continue off, the body goes out right after the headers instead of
                // waiting for the server's 100 Continue reply.
                webRequest.ServicePoint.Expect100Continue = false;
                using (Stream request = webRequest.GetRequestStream())
                {
                    request.Write(bytes, 0, bytes.Length);
                }
                string responseStr;
                using (System.Net.WebResponse response = webRequest.GetResponse())
                {
                    responseStr = new StreamReader(response.GetResponseStream()).ReadToEnd();
                }
                // Each field is looked up on its own, so a field missing from the reply leaves
                // only that result empty.
                successShare = ReadList(responseStr, "successShareCount");
                fullSize = ReadList(responseStr, "fullSize");
                bigFile = ReadList(responseStr, "bigFile");
                combined = ReadPairs(responseStr, "combCount");
                sharedBefore = ReadPairs(responseStr, "sharedBibs");
            }
            catch
            {
            }
        }

        private static string[] ReadList(string response, string name)
        {
            // The lazy group stops at the first semicolon after "name=". For
            // "fullSize=a,b;bigFile=;" the name fullSize yields "a,b". No match gives an empty
            // value. The name goes into the pattern unescaped.
            string content = new Regex(name + "=(?<Content>.*?);", RegexOptions.IgnoreCase).Match(response).Groups["Content"].Value;
            // RemoveEmptyEntries turns an empty value into an empty array and drops blanks left by
            // stray commas.
            return content.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
        }

        private static Dictionary<string, string> ReadPairs(string response, string name)
        {
            Dictionary<string, string> pairs = new Dictionary<string, string>();
            foreach (string pair in ReadList(response, name))
            {
                // "id1:5" maps id1 to "5". An entry with no colon maps to an empty string, text
                // after a second colon is dropped, and a repeated id keeps its last folder.
                string[] parts = pair.Split(':');
                pairs[parts[0]] = parts.Length > 1 ? parts[1] : string.Empty;
            }
            return pairs;
        }
    }
}
