/*
 * Sends a batch of cards to the share service as one multipart/form-data POST and reports the
 * outcome through lists the caller supplies. The body is assembled in memory with the UpLoad
 * helpers, then written to the request stream, and the reply text is parsed by regular expressions
 * into four comma-separated lists. Each of the three stages catches every exception and returns,
 * so a failure before parsing leaves IsBusy at 0 and the lists untouched.
 */
using System;
using System.Text;
using System.IO;
using System.Text.RegularExpressions;

using EvleVo.KMS.Clients.Configuration;


namespace EvleVo.KMS.Clients.Business
{
    public class ShareCardSyn
    {
        #region 分享共享卡

        /// <summary>
        /// The four lists are appended to, never cleared. IsBusy is 1 only when a reply other than
        /// "0" was received and parsed; it is 0 for a "0" reply or any error.
        /// </summary>
        public static void ShareCardProcess(Guid[] list, int groupId, int folderId,
            System.Collections.Generic.List<string> successShareCount,
            System.Collections.Generic.List<string> combCount,
            System.Collections.Generic.List<string> fullSize,
            System.Collections.Generic.List<string> sharedCards,
            out int IsBusy)
        {
            IsBusy = 0;

            string url = Application.ServiceUris.ShareknowledgeCardSyn;
            // The body delimiter has 29 dashes before boundary, while the Content-Type parameter
            // has 27. A multipart delimiter is "--" plus the boundary parameter, so the two
            // strings must keep that two-dash difference.
            string boundary = "7d" + UpLoad.RandomString();
            string delimited = "-----------------------------" + boundary;
            byte[] boundarybytes = System.Text.Encoding.UTF8.GetBytes(delimited);
            string cardIds = string.Empty;
            // Ids are joined with commas, so two cards give "id1,id2". The trailing comma is
            // trimmed, and an empty array sends an empty CardId.
            foreach (Guid id in list)
            {
                cardIds += id.ToString() + ",";
            }

            cardIds = cardIds.TrimEnd(',');

            var webRequest = System.Net.WebRequest.Create(url) as System.Net.HttpWebRequest;
            var memoryStream = new System.IO.MemoryStream();
            try
            {
                // The body holds the fields in this order: FolderId, CardId, GroupId and
                // cookieValue, followed by the closing delimiter from WriteEnd.
                UpLoad.WriteItem(memoryStream, "form-data; name=\"FolderId\"",
                    System.Text.Encoding.UTF8.GetBytes(folderId + ""), boundarybytes);
                UpLoad.WriteItem(memoryStream, "form-data; name=\"CardId\"",
                    System.Text.Encoding.UTF8.GetBytes(cardIds), boundarybytes);
                UpLoad.WriteItem(memoryStream, "form-data; name=\"GroupId\"",
                    System.Text.Encoding.UTF8.GetBytes(groupId.ToString()), boundarybytes);
                UpLoad.WriteItem(memoryStream, "form-data; name=\"cookieValue\"",
                    System.Text.Encoding.UTF8.GetBytes(Configuration.UserContext.CookieValue), boundarybytes);
                UpLoad.WriteEnd(memoryStream, boundarybytes);
            }
            catch
            {
                return;
            }

            byte[] fileBytes;
            try
            {
                memoryStream.Position = 0;
                // ToArray copies the whole buffer regardless of Position; ContentLength must equal
                // the number of bytes written below.
                fileBytes = memoryStream.ToArray();
                webRequest.ContentLength = fileBytes.Length;
                webRequest.Referer = url;
                webRequest.KeepAlive = true;
                webRequest.AutomaticDecompression = System.Net.DecompressionMethods.GZip | System.Net.DecompressionMethods.Deflate;
                webRequest.Headers.Add(System.Net.HttpRequestHeader.CacheControl, "no-cache");
                webRequest.UserAgent = "Mozilla/4.0 (compatible; MSIE 8.0; Windows NT 5.2; Trident/4.0; .NET CLR 1.1.4322)";
                webRequest.ContentType = " multipart/form-data; boundary=---------------------------" + boundary;
                webRequest.Method = "POST";

                // Turns off the Expect: 100-continue handshake, so the body is sent with the
                // headers without waiting for an interim reply.
                webRequest.ServicePoint.Expect100Continue = false;

                using (Stream request = webRequest.GetRequestStream())
                {
                    request.Write(fileBytes, 0, fileBytes.Length);
                }
            }
            catch
            {
                return;
            }

            try
            {
                // A reply of exactly "0" leaves the lists empty and IsBusy at 0.
                System.Net.WebResponse response = webRequest.GetResponse();
                string responseStr = new StreamReader(response.GetResponseStream()).ReadToEnd();
                response.Close();
                if (responseStr != "0")
                {
                    // Each pattern takes the text between "name=" and the next ";", ignoring case.
                    // For example, "successShareCount=a,b;" adds a and b, while a missing key or
                    // an empty value adds nothing. The reply is searched separately for each key,
                    // so the order of the keys does not matter.
                    Regex WebRequestSuccessShareCountReg = new Regex("successShareCount=(?<Content>.*?);", RegexOptions.IgnoreCase);
                    Regex WebRequestCombCountReg = new Regex("combCount=(?<Content>.*?);", RegexOptions.IgnoreCase);
                    Regex WebRequestFullSizeReg = new Regex("fullSize=(?<Content>.*?);", RegexOptions.IgnoreCase);
                    Regex WebRequestSharedCardsReg = new Regex("sharedCards=(?<Content>.*?);", RegexOptions.IgnoreCase);

                    string Content = WebRequestFullSizeReg.Match(responseStr).Groups["Content"].Value;
                    if (!string.IsNullOrEmpty(Content))
                    {
                        string[] cid = Content.Split(',');
                        for (int i = 0; i < cid.Length; i++)
                        {
                            fullSize.Add(cid[i]);
                        }
                    }
                    Content = WebRequestSuccessShareCountReg.Match(responseStr).Groups["Content"].Value;
                    if (!string.IsNullOrEmpty(Content))
                    {
                        string[] cid = Content.Split(','); 
                        for (int i = 0; i < cid.Length; i++)
                        {
                            successShareCount.Add(cid[i]);
                        }
                    }
                    Content = WebRequestCombCountReg.Match(responseStr).Groups["Content"].Value;
                    if (!string.IsNullOrEmpty(Content))
                    {
                        string[] cid = Content.Split(',');
                        for (int i = 0; i < cid.Length; i++)
                        {
                            combCount.Add(cid[i]);
                        }
                    }
                    Content = WebRequestSharedCardsReg.Match(responseStr).Groups["Content"].Value;
                    if (!string.IsNullOrEmpty(Content))
                    {
                        string[] cid = Content.Split(',');
                        for (int i = 0; i < cid.Length; i++)
                        {
                            sharedCards.Add(cid[i]);
                        }
                    }

                    // Set only after all four keys have been processed.
                    IsBusy = 1;
                }
            }
            catch
            {
            }
        }

        #endregion  
    }

}
