/*
 * Downloads the body of one HTTP request into a byte array, optionally serving it from or storing
 * it to a per-URL file in a shared cache directory, then decodes it to a string or writes it to a
 * file. Each instance wraps one HttpWebRequest made in the constructor, and the header properties
 * forward to that request, so they must be set before the first fetch. GetBytes chooses between
 * GetBytesFromCache and GetBytesFromResponse by CacheDuration. GetString and SaveFile keep the
 * first result in the bytes field so later calls reuse it. Progress text goes to subscribers of
 * the static MessageOutput event.
 */
using System;
using System.Web.Security;
using System.Net;
using System.IO;
using System.Text;
using System.Collections.Generic;
using System.Globalization;

namespace HtmlSearch
{
    /// <summary>
    /// Carries one progress line, such as a size or speed report, raised through
    /// HttpClient.MessageOutput.
    /// </summary>
    public class MessageOutputEventArgs : EventArgs
    {
        public string Message
        {
            get;
            private set;
        }

        public MessageOutputEventArgs(string message)
        {
            Message = message;
        }
    }

    public delegate void MessageOutputEventHandler(object sender, MessageOutputEventArgs e);

    /// <summary>
    /// HttpClient类提供了用于通过HTTP协议接收数据的高级方法。
    /// </summary>
    public class HttpClient:IDisposable
    {
        /// <summary>
        /// Shared by every instance. It must be set before GetBytes runs with a positive
        /// CacheDuration, because it is the first argument to Path.Combine there.
        /// </summary>
        private static string cacheDirectory;
        private HttpWebRequest httpWebRequest;
        /// <summary>
        /// Response body kept by GetString and SaveFile. GetBytes does not fill it, so calling
        /// GetBytes directly fetches again each time.
        /// </summary>
        private byte[] bytes;

        /// <summary>
        /// Static, so one subscriber receives the messages of all instances.
        /// </summary>
        public static event MessageOutputEventHandler MessageOutput;

        /// <summary>
        /// HttpMethod默认值，GET。
        /// </summary>
        public static string DefaultMethod { get; set; } = "GET";

        /// <summary>
        /// Accept默认值，*/*。
        /// </summary>
        public static string DefaultAccept { get; set; } = "*/*";

        /// <summary>
        /// 获取或设置用于缓存文件的路径。
        /// </summary>
        public static string CacheDirectory
        {
            get { return cacheDirectory; }
            // Creating the directory here lets the cache writer in GetBytes open files in it
            // without checking first.
            set { if (!Directory.Exists(value)) { Directory.CreateDirectory(value); } cacheDirectory = value; }
        }

        /// <summary>
        /// 获取或设置HttpMethod，如GET、HEAD等。
        /// </summary>
        public string Method
        {
            get { return httpWebRequest.Method; }
            set { httpWebRequest.Method = value; }
        }

        /// <summary>
        /// 获取或设置HTTP Accept标头的值。
        /// </summary>
        public string Accept
        {
            get { return httpWebRequest.Accept; }
            set { httpWebRequest.Accept = value; }
        }

        /// <summary>
        /// 获取或设置HTTP User-agent标头的值。
        /// </summary>
        public string UserAgent
        {
            get { return httpWebRequest.UserAgent; }
            set { httpWebRequest.UserAgent = value; }
        }

        /// <summary>
        /// 获取或设置缓存时间，单位是分钟。
        /// </summary>
        public int CacheDuration { get; set; }

        /// <summary>
        /// 获取或设置HTTP Accept-Language标头的值。
        /// </summary>
        public CultureInfo Culture
        {
            // The setter adds the culture's Name as the Accept-Language value, and the getter
            // parses that header back into a CultureInfo.
            get { return new CultureInfo(httpWebRequest.Headers.Get("Accept-Language")); }
            set { httpWebRequest.Headers.Add("Accept-Language", value.Name); }
        }

        /// <summary>
        /// 获取或设置HTTP Referer标头的值。
        /// </summary>
        public string Referer
        {
            get { return httpWebRequest.Referer; }
            set { httpWebRequest.Referer = value; }
        }

        /// <summary>
        /// 初始化HttpClient类的新实例，并指定Uri、缓存时间。
        /// </summary>
        /// <param name="requestUri">指定URI</param>
        public HttpClient(Uri requestUri, int cacheDuration)
        {
            // The cast requires an http or https URI: WebRequest.Create returns other request
            // types for other schemes, and the cast then throws InvalidCastException.
            httpWebRequest =(HttpWebRequest) WebRequest.Create(requestUri);
            // The defaults are read once here, so changing DefaultMethod or DefaultAccept later
            // affects only instances created afterwards.
            httpWebRequest.Method = DefaultMethod;
            httpWebRequest.Accept = DefaultAccept;
            CacheDuration = cacheDuration;
        }

        /// <summary>
        /// 创建一个HttpClient实例。
        /// </summary>
        /// <param name="requestUri">URI</param>
        /// <returns>一个没有响应的HttpClient实例</returns>
        public static HttpClient Create(Uri requestUri)
        {
            // A CacheDuration of 0 makes GetBytes skip the disk cache entirely.
            return new HttpClient(requestUri, 0);
        }

        /// <summary>
        /// 创建一个HttpClient实例。
        /// </summary>
        /// <param name="requestUri">URI</param>
        /// <param name="cacheDuration">缓存时间</param>
        /// <returns>一个没有响应的HttpClient实例</returns>
        public static HttpClient Create(Uri requestUri, int cacheDuration)
        {
            return new HttpClient(requestUri, cacheDuration);
        }

        /// <summary>
        /// 获取一个WebRequest对象。
        /// </summary>
        /// <returns></returns>
        public HttpWebRequest GetHttpWebRequst()
        {
            return httpWebRequest;
        }

        /// <summary>
        /// 从缓存中获取响应数据。
        /// </summary>
        /// <returns>成功则返回数据，否则返回Null</returns>
        private byte[] GetBytesFromCache()
        {
            OnMessageOutput(new MessageOutputEventArgs("从本地缓存获取..."));
            // The cache file name is the hex MD5 hash of the request's original URI string, so the
            // same URL maps to the same file that GetBytes writes after a download.
            FileInfo file = new FileInfo(Path.Combine(CacheDirectory, FormsAuthentication.HashPasswordForStoringInConfigFile(httpWebRequest.RequestUri.OriginalString, "MD5")));

            if (CacheDuration > 0 && file.Exists)
            {
                // Freshness is the file's last write time plus CacheDuration minutes. A file
                // written at 10:00 with a duration of 30 is served until 10:30; after that, null
                // sends GetBytes to the server.
                if (file.LastWriteTime.AddMinutes(CacheDuration) > DateTime.Now)
                {
                    using (FileStream fileStream = file.OpenRead())
                    {
                        List<byte> responseBytes = new List<byte>();
                        byte[] buffer = new byte[512];
                        int length;

                        do
                        {
                            // Read may return fewer than 512 bytes, so only the first length bytes
                            // are copied. A return of 0 marks the end of the stream and ends the
                            // loop.
                            length = fileStream.Read(buffer, 0, 512);

                            for (int index = 0; index < length; index++)
                            {
                                responseBytes.Add(buffer[index]);
                            }
                        }
                        while (length > 0);

                        // Size is reported in kilobytes of 1024 bytes, formatted with the current
                        // culture's number format.
                        OnMessageOutput(new MessageOutputEventArgs("文件大小: " + (responseBytes.Count / 1024.0).ToString("N") + "KB。"));

                        return responseBytes.ToArray();
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// 从响应中获取数据。
        /// </summary>
        /// <returns>数据</returns>
        private byte[] GetBytesFromResponse()
        {
            OnMessageOutput(new MessageOutputEventArgs("从服务器获取..."));

            // GetResponse sends the request, and an error status surfaces as a WebException, which
            // SearchData catches.
            using (HttpWebResponse httpWebResponse = (HttpWebResponse)httpWebRequest.GetResponse())
            {
                using (Stream responseStream = httpWebResponse.GetResponseStream())
                {
                    DateTime start = DateTime.Now;

                    List<byte> responseBytes = new List<byte>();
                    byte[] buffer = new byte[512];
                    int length;

                    do
                    {
                        length = responseStream.Read(buffer, 0, 512);

                        for (int index = 0; index < length; index++)
                        {
                            responseBytes.Add(buffer[index]);
                        }
                    }
                    while (length > 0);

                    double totalSeconds = (DateTime.Now - start).TotalSeconds;
                    // A zero elapsed time is replaced by 0.01 s to avoid dividing by zero. For
                    // example, 2048 bytes over 0.5 s reports 2 KB at 4 KB/s.
                    OnMessageOutput(new MessageOutputEventArgs("文件大小: " + (responseBytes.Count / 1024.0).ToString("N") + "KB，下载用时: " + totalSeconds.ToString("N") + "S，速度: " + ((responseBytes.Count / 1024.0) / (totalSeconds == 0 ? 0.01 : totalSeconds)).ToString("N") + "KB/s"));

                    return responseBytes.ToArray();
                }
            }
        }

        /// <summary>
        /// 获取响应数据。
        /// </summary>
        /// <returns>数据</returns>
        public byte[] GetBytes()
        {
            // With caching on, a missing or stale cache file leads to a download whose bytes
            // overwrite the cache file through FileMode.Create. With caching off, the server is
            // always asked.
            if (CacheDuration > 0)
            {
                // This local shadows the bytes field, so the field is left untouched here.
                byte[] bytes = GetBytesFromCache();

                if (bytes == null)
                {
                    bytes = GetBytesFromResponse();

                    using (FileStream fileStream = new FileStream(Path.Combine(CacheDirectory, FormsAuthentication.HashPasswordForStoringInConfigFile(httpWebRequest.RequestUri.OriginalString, "MD5")), FileMode.Create, FileAccess.Write))
                    {
                        fileStream.Write(bytes, 0, bytes.Length);
                    }
                }

                return bytes;
            }
            else
            {
                return GetBytesFromResponse();
            }
        }

        /// <summary>
        /// 将响应数据保存到文件。
        /// </summary>
        /// <param name="filename">文件名</param>
        public void SaveFile(string filename)
        {
            SaveFile(filename, false);
        }

        /// <summary>
        /// 将响应数据保存到文件。
        /// </summary>
        /// <param name="filename">文件</param>
        /// <param name="overwrite">是否覆盖</param>
        public void SaveFile(string filename, bool overwrite)
        {
            if (bytes == null)
            {
                bytes = GetBytes();
            }

            // Without overwrite, FileMode.CreateNew throws IOException if the file already exists.
            using (FileStream fileStream = new FileStream(filename, overwrite ? FileMode.Create : FileMode.CreateNew, FileAccess.Write))
            {
                fileStream.Write(bytes, 0, bytes.Length);
            }
        }

        /// <summary>
        /// 获取响应的字符串。
        /// </summary>
        /// <param name="encoding">编码</param>
        /// <returns>响应数据组成的字符串</returns>
        public string GetString(Encoding encoding)
        {
            if (bytes == null)
            {
                bytes = GetBytes();
            }

            // The whole buffer is decoded with the caller's encoding; the charset in the response
            // headers is not consulted.
            return encoding.GetString(bytes);
        }

        /// <summary>
        /// Both the finalizer and Dispose only call GC.SuppressFinalize. Responses and streams are
        /// closed by the using blocks of the methods that open them.
        /// </summary>
        ~HttpClient()
        {
            Dispose();
        }

        public void Dispose()
        {
            GC.SuppressFinalize(this);
        }

        private void OnMessageOutput(MessageOutputEventArgs e)
        {
            // With no subscribers, the message is dropped.
            if (MessageOutput != null)
            {
                MessageOutput(this, e);
            }
        }
    }
}
