/*
 * Uploads a local file to the share-file sync service as a multipart form POST. The file name,
 * folder id, group id and session cookie value are sent as form fields alongside the file content.
 * The method returns true only when the response body is exactly "0"; a missing file or an
 * exception at any stage returns false.
 */
using System;
using System.IO;
using System.Net;
using System.Text;

using EvleVo.KMS.Clients.Configuration;

namespace EvleVo.KMS.Clients.Business
{
    public class ShareFileSyn
    {
        public static bool ShareFileProcess(string filePath, string fileName, int folderId, int groupId)
        {
            bool b = false;
            if (!File.Exists(filePath))
            {
                return b;
            }
            string url = Application.ServiceUris.ShareFileSyn;
            // The boundary token is a fixed prefix plus the UpLoad.RandomString result. The
            // delimiter written into the body has two more dashes than the boundary declared in
            // Content-Type, which matches the multipart rule that each delimiter is "--" followed
            // by the boundary.
            string et = "7d" + UpLoad.RandomString();
            string em = "-----------------------------" + et;
            byte[] fieldData = Encoding.UTF8.GetBytes(em);

            HttpWebRequest request = WebRequest.Create(url) as HttpWebRequest;
            // The whole body, file included, is built in memory so that its exact length can be
            // set as ContentLength before the request stream is opened.
            MemoryStream m = new MemoryStream();
            try
            {
                UpLoad.WriteItem(m, "form-data; name=\"fileName\"", Encoding.UTF8.GetBytes(fileName), fieldData);
                UpLoad.WriteItem(m, "form-data; name=\"folderId\"", Encoding.UTF8.GetBytes(folderId.ToString()), fieldData);
                UpLoad.WriteItem(m, "form-data; name=\"groupId\"", Encoding.UTF8.GetBytes(groupId.ToString()), fieldData);
                UpLoad.WriteItem(m, "form-data; name=\"cookieValue\"", Encoding.UTF8.GetBytes(UserContext.CookieValue), fieldData);
                UpLoad.WriteItem(m, String.Format("form-data; name=\"File\"; filename=\"{0}\"\r\nContent-Type: {1}", filePath, UpLoad.GetFileMIME(filePath)), File.ReadAllBytes(filePath), fieldData);
                UpLoad.WriteEnd(m, fieldData);
            }
            catch
            {
                return b;
            }

            byte[] b_buffer;
            try
            {
                m.Position = 0;
                b_buffer = m.ToArray();
                m.Close();
                request.ContentLength = b_buffer.Length;
                request.Referer = url;
                request.Accept = "image/gif, image/jpeg, image/pjpeg, image/pjpeg, */*";
                request.KeepAlive = true;
                request.AutomaticDecompression = DecompressionMethods.GZip | DecompressionMethods.Deflate;
                request.Headers.Add(HttpRequestHeader.CacheControl, "no-cache");
                request.UserAgent = "Mozilla/4.0 (compatible; MSIE 8.0; Windows NT 5.2; Trident/4.0; .NET CLR 1.1.4322)";
                request.ContentType = " multipart/form-data; boundary=---------------------------" + et;
                request.Method = "POST";
                // Turning off the Expect: 100-continue handshake sends the body at once instead of
                // waiting for the server's interim reply.
                request.ServicePoint.Expect100Continue = false;
                using (Stream stream = request.GetRequestStream())
                {
                    stream.Write(b_buffer, 0, b_buffer.Length);
                }
            }
            catch
            {
                return b;
            }

            try
            {
                WebResponse response = request.GetResponse();
                StreamReader reader = new StreamReader(response.GetResponseStream());
                string result = reader.ReadToEnd();
                response.Close();
                // Any other response text, including an empty body, leaves the result false.
                if (result == "0")
                {
                    b = true;
                }
            }
            catch
            {
                return b;
            }

            return b;
        }
    }
}
