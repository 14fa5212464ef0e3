/*
 * Saves a web page, its resources and its nested pages as a single MHTML string. DownLoad must run
 * first: it walks the HTMLPage tree from SavePageInfo and resolves each resource key against its
 * page's URL. It fetches the bytes from the WinINet cache when present, else over HTTP, converting
 * text to UTF-8, and stores them in _resouces keyed by absolute URL. ConvertToMHT then builds a
 * CDO multipart/related message from the root HTML, each inner page's HTML and each cached
 * resource, each part labeled with a Content-Location, and returns the serialized text.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using EvleVo.KMS.Clients.Model;
using ADODB;
using HtmlSearch;
using Stream = System.IO.Stream;
namespace EvleVo.KMS.Clients.Business
{
    public class SavePageUtil
    {
        /// <summary>
        /// Supplies RootPage, Url and Title, which are read in both DownLoad and ConvertToMHT.
        /// </summary>
        SavePageInfo _spi;
        /// <summary>
        /// Cache shared by the two phases, keyed by absolute URI string. DownLoadInner fills it,
        /// with text stored as string and images as byte[], and skips keys already present; the
        /// page-processing methods only read it.
        /// </summary>
        Dictionary<string, ResoucesInfo> _resouces=new Dictionary<string, ResoucesInfo>();

        public SavePageUtil(SavePageInfo spi)
        {
            _spi = spi;
        }

        public void DownLoad()
        {
            DownLoadInner(_spi.RootPage, _spi.Url);
        }
        /// <summary>
        /// Serializes whatever DownLoad has cached; if called before DownLoad, it yields only HTML
        /// parts, because every resource lookup finds nothing.
        /// </summary>
        public string ConvertToMHT()
        {
            CDO.Message cdoMessage = new CDO.Message();
            //初始化
            cdoMessage.From = _spi.Title;
            CDO.IBodyPart cdoBodyPart;
            cdoBodyPart = cdoMessage as CDO.IBodyPart;
            // The top part is a multipart/related container whose child parts hold the actual
            // content, so 7bit applies only to the container's own framing.
            cdoBodyPart.ContentMediaType = "multipart/related;type=\"text/html\"";
            cdoBodyPart.ContentTransferEncoding = "7bit";

            RootProcessPage(_spi.RootPage, cdoBodyPart, _spi.Url);

            // GetStream serializes the whole MIME message, headers included, and ReadText(-1) then
            // reads all of it as one string.
            ADODB.Stream outStream = cdoMessage.GetStream();
            //设置流的编码为Unicode
            outStream.Charset = Encoding.UTF8.HeaderName;
            //定义一个字符串变量，将该流传递给该变量来读取该流
            string body = outStream.ReadText(-1);
            return body;
        }

      

        /// <summary>
        /// Adds one inner page's HTML with its own URL as Content-Location, then each cached
        /// resource it references, then recurses into its inner pages using their keys as URLs. A
        /// resource referenced by several pages is added once per referencing page, because the
        /// cache is consulted but not marked.
        /// </summary>
        private void ProcessPage(HTMLPage page, CDO.IBodyPart tmpIBP,string url)
        {
            //处理正文
            AddContent(tmpIBP, //
                 "text/html", //
                 url, //
                 page.HTML);

            //处理子页面
            foreach (string key in page.Resouces.Keys)
            {
                Uri uri = null;
                // url must be absolute or new Uri throws. Relative keys resolve against it, e.g.
                // key img/a.png on a page at /dir/p.html gives /dir/img/a.png on the same host,
                // while absolute keys stay as they are.
                if (Uri.TryCreate(new Uri(url),key, out uri))
                {
                    ResoucesInfo ri = null;
                    if (_resouces.ContainsKey(uri.ToString()))
                    {
                        ri = _resouces[uri.ToString()];
                        // String data becomes a quoted-printable UTF-8 text part; anything else is
                        // treated as bytes and encoded as base64.
                        if (ri.Data is string)
                        {
                            AddContent(tmpIBP, ri.ContentType, uri.ToString(), ri.Data as string);
                        }
                        else
                        {
                            AddContent(tmpIBP, ri.ContentType, uri.ToString(), ri.Data as byte[]);
                        }
                    }
                }
            }


            foreach(string sub in page.InnerPage.Keys)
            {
                ProcessPage(page.InnerPage[sub], tmpIBP, sub);
            }




        }
        /// <summary>
        /// Works like ProcessPage, except that the root HTML and its Content-Location always come
        /// from _spi rather than from the page and url arguments; ConvertToMHT passes matching
        /// values.
        /// </summary>
        private void RootProcessPage(HTMLPage page, CDO.IBodyPart tmpIBP, string url)
        {
            //根页面
            AddContent(tmpIBP, //
               "text/html", //
               _spi.Url, //
               _spi.RootPage.HTML);

            foreach (string key in page.Resouces.Keys)
            {
                Uri uri = null;
                if (Uri.TryCreate(new Uri(url), key, out uri))
                {
                    ResoucesInfo ri = null;
                    if (_resouces.ContainsKey(uri.ToString()))
                    {
                        ri = _resouces[uri.ToString()];
                        if (ri.Data is string)
                        {
                            AddContent(tmpIBP, ri.ContentType, uri.ToString(), ri.Data as string);
                        }
                        else
                        {
                            AddContent(tmpIBP, ri.ContentType, uri.ToString(), ri.Data as byte[]);
                        }
                    }
                }
            }


            foreach (string sub in page.InnerPage.Keys)
            {
                ProcessPage(page.InnerPage[sub], tmpIBP, sub);
            }


        }

        /// <summary>
        /// Adds a base64 child part holding raw bytes, such as an image; callers here ignore the
        /// returned part.
        /// </summary>
        static CDO.IBodyPart AddContent(CDO.IBodyPart parent, //
            string ContentMediaType, //
            string localtion, //
            byte[] data)
        {
            //添加网页代码
            CDO.IBodyPart newbp = parent.BodyParts.Add(-1);
            newbp.ContentMediaType = ContentMediaType;
            newbp.ContentTransferEncoding = "base64";
            // The Content-Location header lets an MHTML reader match a URL in the HTML to this
            // part. Fields.Update must follow Append, or the header is not stored.
            newbp.Fields.Append("urn:schemas:mailheader:content-location",
                ADODB.DataTypeEnum.adBSTR,
                0,
                ADODB.FieldAttributeEnum.adFldUnspecified,
                localtion);
            newbp.Fields.Update();
            // Content is written in decoded form and CDO applies the base64 encoding when the
            // message is serialized. Flush commits the written data back to the body part.
            ADODB.Stream stream = newbp.GetDecodedContentStream();
            stream.Write(data);
            stream.Flush();
            return newbp;

        }
        static CDO.IBodyPart AddContent(CDO.IBodyPart parent, //
            string ContentMediaType, //
            string localtion, //
            string data)
        {
            // A null string is written as an empty part rather than failing.
            if (data == null)
            {
                data = string.Empty;
            }

            //添加网页代码
            CDO.IBodyPart newbp = parent.BodyParts.Add(-1);
            newbp.ContentMediaType = ContentMediaType;
            newbp.ContentTransferEncoding = "quoted-printable";
            newbp.Fields.Append("urn:schemas:mailheader:content-location",
                ADODB.DataTypeEnum.adBSTR,
               0,
                ADODB.FieldAttributeEnum.adFldUnspecified,
                localtion);
            newbp.Fields.Update();
            ADODB.Stream stream = newbp.GetDecodedContentStream();
            // Charset and Type are set before WriteText so the characters are stored as UTF-8
            // text, and adWriteChar appends no line separator.
            stream.Charset = "utf-8";
            stream.Type = ADODB.StreamTypeEnum.adTypeText;
            stream.WriteText(data, ADODB.StreamWriteEnum.adWriteChar);
            stream.Flush();
            return newbp;

        }

        /// <summary>
        /// Uses the same writing steps as the string AddContent, but fills parent itself instead of
        /// adding a child part.
        /// </summary>
        static void SetContent(CDO.IBodyPart parent, //
             string ContentMediaType, //
             string localtion, //
             string data)
        {

            if (data == null)
            {
                data = string.Empty;
            }

            //添加网页代码
            parent.ContentMediaType = ContentMediaType;
            parent.ContentTransferEncoding = "quoted-printable";
            parent.Fields.Append("urn:schemas:mailheader:content-location",
                ADODB.DataTypeEnum.adBSTR,
               0,
                ADODB.FieldAttributeEnum.adFldUnspecified,
                localtion);
            parent.Fields.Update();
            ADODB.Stream stream = parent.GetDecodedContentStream();
            stream.Charset = "utf-8";
            stream.Type = ADODB.StreamTypeEnum.adTypeText;
            stream.WriteText(data, ADODB.StreamWriteEnum.adWriteChar);
            stream.Flush();

        }

        /// <summary>
        /// pagePah must be absolute. Each resource is fetched once per absolute URL across the
        /// whole tree. Types starting with text are stored decoded and types starting with image as
        /// bytes; any other type is not cached and so never reaches the archive. A failed fetch
        /// yields an empty array, which is cached like any other result.
        /// </summary>
        private void DownLoadInner(HTMLPage page, string pagePah)
        {
            foreach (string resouce in page.Resouces.Keys)
            {
                Uri uri = null;

                //判断是否是绝对地址
                if (Uri.TryCreate(new Uri(pagePah), resouce, out uri))
                {
                    //判断是否已经加入了缓存
                    if (_resouces.ContainsKey(uri.ToString()))
                    {
                        continue;
                    }
                    // The type comes from the page's resource map, not from the fetched response,
                    // and the StartsWith checks are case-sensitive.
                    string type = page.Resouces[resouce];
                    byte[] data = DownLoadUrl(uri.ToString());
                    if (type.StartsWith("text"))
                    {
                        using (MemoryStream ms = new MemoryStream(data))
                        {
                            // DownLoadUrl already converts text to UTF-8, and with BOM detection
                            // on, StreamReader falls back to UTF-8 when no byte order mark is
                            // present.
                            using (StreamReader sr = new StreamReader(ms, true))
                            {
                                _resouces.Add(uri.ToString(),//
                                            new ResoucesInfo//
                                            {
                                                ContentType = type,//
                                            Data=sr.ReadToEnd(),//
                                            Url=uri.ToString()//
                                            }
                                            );
                            }
                        }

                    }
                    else if (type.StartsWith("image"))
                    {
                        _resouces.Add(uri.ToString(),//
                                          new ResoucesInfo//
                                          {
                                              ContentType = type,//
                                              Data = data,//
                                            Url=uri.ToString()//
                                          }
                                          );
                    }
                }
            }

            foreach (string subpage in page.InnerPage.Keys)
            {
                // Each inner page's key is its URL and becomes the base for resolving its own
                // resources.
                DownLoadInner(page.InnerPage[subpage], subpage);
            }
        }

        /// <summary>
        /// Returns the resource bytes, preferring the local WinINet cache and falling back to HTTP.
        /// Both paths convert text to UTF-8 when a different charset is declared. On failure it
        /// returns the bytes written so far, usually an empty array.
        /// </summary>
        byte[] DownLoadUrl(string url)
        {
            string contentType;
            string charSet;
            using (MemoryStream ms = new MemoryStream())
            {
                // The 80 KB buffer receives the INTERNET_CACHE_ENTRY_INFO together with its
                // strings; len passes the buffer size in and gets the needed size back.
                IntPtr buf = Marshal.AllocHGlobal(1024*80);
                int len = 1024 * 80;
                try
                {
                    IntPtr strm = RetrieveUrlCacheEntryStream(url, buf, ref len, false, 0);
                    // A non-zero handle means the URL is in the cache; zero sends the request down
                    // the HTTP path.
                    if (strm != IntPtr.Zero)
                    {
                        INTERNET_CACHE_ENTRY_INFO info = (INTERNET_CACHE_ENTRY_INFO)Marshal.PtrToStructure(buf, typeof(INTERNET_CACHE_ENTRY_INFO));
                        string s = string.Empty;
                        // These are the raw response headers stored with the cache entry; without
                        // them no charset conversion happens.
                        if (info.lpHeaderInfo != IntPtr.Zero)
                        {
                            // The header text gives the charset of cached text resources.
                            s = Marshal.PtrToStringAnsi(info.lpHeaderInfo, info.dwHeaderInfoSize);
                         
                        }
                        byte[] bt = new byte[1024];
                        IntPtr ip = Marshal.AllocHGlobal(1024);
                        int pos = 0;
                        int ln = 0;
                        // Reads 1024-byte chunks at offset pos and stops on the first short read.
                        // For example, a 2500-byte entry reads 1024, 1024 and 452 bytes, while a
                        // 2048-byte entry needs a third read that returns 0.
                        do
                        {
                            ln = 1024;
                            ReadUrlCacheEntryStream(strm, pos, ip, ref ln, 0);
                            if (ln > 0)
                            {

                                Marshal.Copy(ip, bt, 0, ln);
                                ms.Write(bt, 0, ln);
                                pos += ln;
                            }



                        } while (ln == 1024);
                        Marshal.FreeHGlobal(ip);
                        // Releases the cache entry handle opened by RetrieveUrlCacheEntryStream.
                        UnlockUrlCacheEntryStream(strm, 0);
                        string cs = CachedTextCharset(s);
                        // Only text entries with a declared non-UTF-8 charset are re-encoded;
                        // iso-8859-1 bytes, for example, are decoded as Latin-1 and rewritten as
                        // UTF-8. An unknown charset name makes GetEncoding throw
                        // ArgumentException, and the bytes stay unchanged.
                        if (cs != string.Empty && cs != "utf-8")
                        {
                            try
                            {
                                byte[] u = Encoding.UTF8.GetBytes(Encoding.GetEncoding(cs).GetString(ms.ToArray()));
                                ms.SetLength(0);
                                ms.Write(u, 0, u.Length);
                            }
                            catch (ArgumentException)
                            {
                            }
                        }
                    }
                    else
                    {
                        try
                        {
                            byte[] data = DownLoadDataUri(new Uri(url), out contentType, out charSet);
                            // Non-text bodies, and bodies declared as utf-8, are copied unchanged.
                            // Otherwise, with no declared charset, a BOM decides the decoding with
                            // UTF-8 as the fallback, and with a declared charset that charset is
                            // used; the text is then rewritten as UTF-8.
                            if (contentType.ToLower().StartsWith("text"))
                            {
                                if (charSet.ToLower() != "utf-8")
                                {
                                    using (MemoryStream ms2 = new MemoryStream(data))
                                    {
                                        if (string.IsNullOrEmpty(charSet))
                                        {
                                            using (StreamReader sr = new StreamReader(ms2, true))
                                            {
                                                byte[] bt=Encoding.UTF8.GetBytes(sr.ReadToEnd());
                                                ms.Write(bt, 0, bt.Length);
                                            }
                                        }
                                        else
                                        {
                                            using (StreamReader sr = new StreamReader(ms2, Encoding.GetEncoding(charSet)))
                                            {
                                                byte[] bt = Encoding.UTF8.GetBytes(sr.ReadToEnd());
                                                ms.Write(bt, 0, bt.Length);
                                            }
                                        }

                                    }
                                }
                                else
                                {
                                    ms.Write(data, 0, data.Length);
                                }
                            }
                            else
                            {
                                ms.Write(data, 0, data.Length);
                            }
                        }
                        catch (Exception)
                        {


                        }

                    }
                }
                finally
                {
                    // The cache-info buffer is freed on every path, including exceptions.
                    Marshal.FreeHGlobal(buf);
                }
                return ms.ToArray();
            }
        }

        /// <summary>
        /// Performs a GET and returns the body bytes, splitting the Content-Type header into media
        /// type and charset. For example, text/html; charset=utf-8 gives contentType text/html and
        /// charSet utf-8, and without a semicolon the whole header becomes contentType and charSet
        /// stays empty. Only the parameter right after the first semicolon is read for a value.
        /// </summary>
        byte[] DownLoadDataUri(Uri uri, out string contentType, out string charSet)
        {

            charSet = string.Empty;
            contentType = string.Empty;
            HttpWebRequest request = WebRequest.Create(uri) as HttpWebRequest;
            // With decompression turned off, the body bytes are returned exactly as received.
            request.AutomaticDecompression = DecompressionMethods.None;
            WebResponse rp=null;
            try
            {
                // Allows 10 seconds for each read or write on the response stream; GetResponse
                // itself is bounded by the separate Timeout property.
                request.ReadWriteTimeout = 10000;
                rp = request.GetResponse();
                if (rp.ContentType.Contains(";"))
                {
                    string[] arr1 = rp.ContentType.Split(';');
                    if (arr1.Length > 1)
                    {
                        contentType = arr1[0];
                        string[] arr2 = arr1[1].Split('=');
                        if (arr2.Length > 1)
                        {
                            charSet = arr2[1];
                        }
                    }
                    else
                    {
                        contentType = rp.ContentType;
                    }
                }
                else
                {
                    contentType = rp.ContentType;
                }

                Stream strm = rp.GetResponseStream();
                using (MemoryStream ms = new MemoryStream())
                {
                    int i = 0;
                    byte[] bt = new byte[1024];
                    do
                    {
                        i = strm.Read(bt, 0, 1024);
                        if (i > 0)
                        {
                            ms.Write(bt, 0, i);
                        }

                    } while (i > 0);
                    ms.Position = 0;
                    return ms.ToArray();


                }
            }
            catch (WebException ex)
            {
                // When there is no response at all, such as a name resolution failure or a
                // timeout, the error is printed to the console and an empty array is returned.
                if (ex.Response == null)
                {
                    Console.WriteLine(ex.Message);
                    Console.WriteLine(ex.StackTrace);
                    return new byte[0];
                }
                else
                {
                    // An HTTP error status still carries a response, which is parsed and read the
                    // same way as a success, so callers receive the error page's bytes.
                    rp = ex.Response;
                    if (rp.ContentType.Contains(";"))
                    {
                        string[] arr1 = rp.ContentType.Split(';');
                        if (arr1.Length > 1)
                        {
                            contentType = arr1[0];
                            string[] arr2 = arr1[1].Split('=');
                            if (arr2.Length > 1)
                            {
                                charSet = arr2[1];
                            }
                        }
                        else
                        {
                            contentType = rp.ContentType;
                        }
                    }
                    else
                    {
                        contentType = rp.ContentType;
                    }


                    Stream strm = rp.GetResponseStream();
                    using (MemoryStream ms = new MemoryStream())
                    {
                        int i = 0;
                        byte[] bt = new byte[1024];
                        do
                        {
                            i = strm.Read(bt, 0, 1024);
                            if (i > 0)
                            {
                                ms.Write(bt, 0, i);
                            }

                        } while (i > 0);
                        ms.Position = 0;
                        return ms.ToArray();
                    }
                }

            }
            catch (Exception)
            {
                // Any other failure returns an empty array.
                return new byte[0];
            }
            finally
            {
                // Closes the response from either the success path or the error path.
                if (rp != null)
                {
                    rp.Close();
                }

            }

        }

        /// <summary>
        /// Downloads the body and decodes it into content using the declared charset, or BOM
        /// detection with UTF-8 fallback, then returns the media type. An unknown charset name
        /// makes GetEncoding throw ArgumentException to the caller.
        /// </summary>
        string DownLoadDataUriString(Uri uri, out string content)
        {
            string contentType;
            string charSet;
            byte[] bt = DownLoadDataUri(uri, out contentType, out charSet);
            using (MemoryStream ms = new MemoryStream(bt))
            {
                if (string.IsNullOrEmpty(charSet))
                {
                    using (StreamReader sr = new StreamReader(ms, true))
                    {
                        content = sr.ReadToEnd();
                    }
                }
                else
                {
                    using (StreamReader sr = new StreamReader(ms, Encoding.GetEncoding(charSet)))
                    {
                        content = sr.ReadToEnd();
                    }
                }


            }

            return contentType;
        }

        static void DownLoadDataUriAsyncCallback(IAsyncResult ar)
        {
            // Signals the EventWaitHandle passed as the async state once the operation completes.
            if (ar.IsCompleted)
            {
                EventWaitHandle ewh = ar.AsyncState as EventWaitHandle;
                ewh.Set();
            }
        }

        /// <summary>
        /// Reads up to lpdwLen bytes starting at dwLocation into lpBuffer and writes back the
        /// number of bytes actually read.
        /// </summary>
        [DllImport("Wininet.dll")]
        public static extern bool ReadUrlCacheEntryStream( //
            [In] IntPtr hUrlCacheStream, //
            [In] Int32 dwLocation, //
            [In][Out] IntPtr lpBuffer, //
            [In][Out] ref Int32 lpdwLen, //
            Int32 dwReserved);

        /// <summary>
        /// With the default ANSI charset, the runtime binds this to the A variant of the export.
        /// The cache entry's strings and header text are therefore ANSI, which matches
        /// PtrToStringAnsi and the struct's string fields.
        /// </summary>
        [DllImport("Wininet.dll")]
        public extern static IntPtr RetrieveUrlCacheEntryStream( //
            [In][MarshalAs(UnmanagedType.LPTStr)] string lpszUrlName, //
            IntPtr lpCacheEntryInfo, //
            ref int lpcbCacheEntryInfo, //
            bool fRandomRead, //
            int dwReserved);

        [DllImport("Wininet.dll")]
        private static extern bool UnlockUrlCacheEntryStream(IntPtr hUrlCacheStream, int dwReserved);

        /// <summary>
        /// Finds the first Content-Type line in the lowercased headers and returns its charset only
        /// for text types. For example, Content-Type: text/html; charset="ISO-8859-1" gives
        /// iso-8859-1. A non-text type, a missing charset or no Content-Type line gives an empty
        /// string.
        /// </summary>
        private static string CachedTextCharset(string headers)
        {
            foreach (string line in headers.Split('\r', '\n'))
            {
                string l = line.Trim().ToLower();
                if (!l.StartsWith("content-type:")) continue;
                // 13 is the length of "content-type:".
                string v = l.Substring(13).Trim();
                int i = v.IndexOf("charset=");
                if (!v.StartsWith("text") || i < 0) return string.Empty;
                return v.Substring(i + 8).Split(';')[0].Trim().Trim('"', '\'');
            }
            return string.Empty;
        }

        //返回的类型
        public struct INTERNET_CACHE_ENTRY_INFO
        {
            /// <summary>
            /// Field order and types mirror the native WinINet structure that
            /// Marshal.PtrToStructure reads from the buffer, so reordering or retyping a field
            /// shifts every value after it.
            /// </summary>
            public int dwStructSize;
            public string lpszSourceUrlName;
            public string lpszLocalFileName;
            public int CacheEntryType;
            public int dwUseCount;
            public int dwHitRate;
            public int dwSizeLow;
            public int dwSizeHigh;
            public FILETIME LastModifiedTime;
            public FILETIME ExpireTime;
            public FILETIME LastAccessTime;
            public FILETIME LastSyncTime;
            /// <summary>
            /// Points into the same buffer at the header text, which is dwHeaderInfoSize characters
            /// long, and is valid only while buf is allocated.
            /// </summary>
            public IntPtr lpHeaderInfo;
            public int dwHeaderInfoSize;
            public string lpszFileExtension;
            public int dwReserved_dwExemptDelta;
        }

        /// <summary>
        /// A cached resource: Data is a string for text types and a byte[] for images, and the
        /// page-processing methods pick the MIME encoding from that runtime type.
        /// </summary>
        class ResoucesInfo
        {
            public string Url;
            public string ContentType;
            public object Data;
        }
    }
}
