using System;
using System.Net;
using EvleVo.KMS.Clients.Configuration;

namespace EvleVo.KMS.Clients.EsriUlity
{
    // Written for the build from its caller (RemedySyn): the full-text object store, reached over
    // HTTP under the file-transfer service address; an object is addressed by its key.
    public static class AliyunClient
    {
        /// <summary>
        /// The object's size in bytes, or -1 when it does not exist.
        /// </summary>
        public static long GetFileSize(string key)
        {
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(GetUri(key));
            request.Method = "HEAD";
            try
            {
                using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
                {
                    return response.ContentLength;
                }
            }
            catch (WebException ex)
            {
                HttpWebResponse response = ex.Response as HttpWebResponse;
                if (response != null && response.StatusCode == HttpStatusCode.NotFound)
                {
                    return -1;
                }
                throw;
            }
        }

        public static void DeleteFile(string key)
        {
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(GetUri(key));
            request.Method = "DELETE";
            request.GetResponse().Close();
        }

        private static Uri GetUri(string key)
        {
            return new Uri(Application.ServiceUris.FileTransfer.TrimEnd('/') + "/" + key);
        }
    }
}
