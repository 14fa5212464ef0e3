/*
 * Wraps one HttpWebRequest for a single URL and reads its response body as bytes or text. Create
 * is the only way to build it. The constructor copies the static DefaultMethod, DefaultAccept and
 * DefaultUserAgent into the request, so changing them affects only clients created afterwards. The
 * instance properties read and write the request directly and must be set before GetBytes or
 * GetString.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Net;
using System.IO;
using System.Globalization;

namespace EvleVo.KMS.Clients.Business
{
    class HttpClient : IDisposable
    {
        private static string defaultMethod = "GET";
        private static string defaultAccept = "*/*";
        private static string defaultUserAgent = "sampleuser's Crawler";

        private HttpWebRequest httpWebRequest;

        private byte[] bytes;

        public static string DefaultMethod
        {
            get { return defaultMethod; }
            set { defaultMethod = value; }
        }

        public static string DefaultAccept
        {
            get { return defaultAccept; }
            set { defaultAccept = value; }
        }

        public static string DefaultUserAgent
        {
            get { return defaultUserAgent; }
            set { defaultUserAgent = value; }
        }

        public string Method
        {
            get { return httpWebRequest.Method; }
            set { httpWebRequest.Method = value; }
        }

        public string Accept
        {
            get { return httpWebRequest.Accept; }
            set { httpWebRequest.Accept = value; }
        }

        public string UserAgent
        {
            get { return httpWebRequest.UserAgent; }
            set { httpWebRequest.UserAgent = value; }
        }

        public CultureInfo Culture
        {
            // The getter needs Accept-Language to have been set. With no header, the CultureInfo
            // constructor receives null and throws.
            get { return new CultureInfo(httpWebRequest.Headers.Get("Accept-Language")); }
            set { httpWebRequest.Headers.Add("Accept-Language", value.Name); }
        }

        public string Referer
        {
            get { return httpWebRequest.Referer; }
            set { httpWebRequest.Referer = value; }
        }

        private HttpClient(string requestUriString)
        {
            httpWebRequest = (HttpWebRequest)HttpWebRequest.Create(requestUriString);
            httpWebRequest.Method = DefaultMethod;
            httpWebRequest.Accept = DefaultAccept;
            httpWebRequest.UserAgent = DefaultUserAgent;
        }

        public static HttpClient Create(string requestUriString)
        {
            return new HttpClient(requestUriString);
        }

        public HttpWebRequest GetHttpWebRequst()
        {
            return httpWebRequest;
        }

        private byte[] GetBytesFromResponse()
        {
            int x = 0;
            using (HttpWebResponse response = (HttpWebResponse)httpWebRequest.GetResponse())
            {
                using (Stream stream = response.GetResponseStream())
                {
                    List<byte> lstByte = new List<byte>();
                    byte[] b = new byte[512];
                    // Reads 512-byte chunks until Read returns 0; the response and stream are
                    // disposed when the using blocks end.
                    do
                    {
                        x = stream.Read(b, 0, 512);
                        for (int i = 0; i < x; i++)
                        {
                            lstByte.Add(b[i]);
                        }
                    } while (x > 0);
                    return lstByte.ToArray();
                }
            }
        }

        /// <summary>
        /// Each call runs GetBytesFromResponse and does not fill the cache that GetString uses.
        /// </summary>
        public byte[] GetBytes()
        {
            return GetBytesFromResponse();
        }


        public string GetString(Encoding encoding)
        {
            // The body is fetched once and kept in bytes. Later calls decode that cached copy,
            // possibly with another encoding.
            if (bytes == null) bytes = GetBytes();
            return encoding.GetString(bytes);
        }

        ~HttpClient()
        {
            this.Dispose();
        }

        /// <summary>
        /// Holds nothing to release. It only stops the finalizer, which in turn only calls Dispose.
        /// </summary>
        public void Dispose()
        {
            GC.SuppressFinalize(this);
        }
    }
}
